/* Stand-in for the mapping file writer library quaronix_store.dll (built as libquaronix_store.so).
 * It writes each data word's low 16 bits as a little-endian uint16 to the file named when the
 * stream is created, which is how MappingBuffer.Parse reads mapping files back. */
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef struct { FILE *file; } stream_t;

EXPORT int quaronix_register_plugin(const char *alias, const char *lib)
{
	(void)lib;
	/* Only the two plugins the writer has are known. */
	if (alias == NULL) return 1;
	return (strcmp(alias, "binary_file") == 0 || strcmp(alias, "mapping_buffer") == 0) ? 0 : 1;
}

EXPORT void *quaronix_create_stream(const char *parser, const char *writer, const char *fileName, const char *logger)
{
	(void)parser; (void)logger;
	if (writer == NULL || strcmp(writer, "binary_file") != 0 || fileName == NULL) return NULL;
	/* Windows separators are mapped for managed code only (MONO_IOMAP=all), so map them here. */
	char name[4096];
	snprintf(name, sizeof name, "%s", fileName);
	for (char *p = name; *p; p++) if (*p == '\\') *p = '/';
	FILE *f = fopen(name, "wb");
	if (f == NULL) return NULL;
	stream_t *s = malloc(sizeof(stream_t));
	s->file = f;
	return s;
}

EXPORT int quaronix_process_stream(void *handle, uint32_t byteLength, const uint32_t *data)
{
	stream_t *s = handle;
	if (s == NULL || s->file == NULL || (data == NULL && byteLength > 0)) return 1;
	uint32_t n = byteLength / 4;
	for (uint32_t i = 0; i < n; i++) {
		unsigned char w[2] = { (unsigned char)(data[i] & 0xFF), (unsigned char)((data[i] >> 8) & 0xFF) };
		if (fwrite(w, 1, 2, s->file) != 2) return 2;
	}
	return fflush(s->file) == 0 ? 0 : 2;
}

EXPORT int quaronix_destroy_stream(void **handle)
{
	if (handle == NULL || *handle == NULL) return 1;
	stream_t *s = *handle;
	int rc = fclose(s->file) == 0 ? 0 : 2;
	free(s);
	*handle = NULL;
	return rc;
}
