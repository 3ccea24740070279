/* Stand-in for the Windows shell32 call FindExecutable (Win32API.CanOpenFileType): finds the
 * program a file type is associated with, through the desktop's association files: the file's
 * extension gives its MIME type (/etc/mime.types), the MIME type gives a .desktop entry
 * (/usr/share/applications/mimeinfo.cache), whose Exec line names the program.
 * Strings are UTF-8 (Mono's Ansi); returns > 32 on success, 2 for a missing file, 31 for no
 * association, as Windows does. */
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define MAX_PATH 260
#define SE_ERR_FNF 2
#define SE_ERR_NOASSOC 31

/* Copies into out the first word of the MIME type whose extension list holds ext. */
static int mime_type(const char *ext, char *out, size_t size)
{
    char line[1024];
    FILE *f = fopen("/etc/mime.types", "r");
    int found = 0;
    while (f && !found && fgets(line, sizeof line, f)) {
        if (line[0] == '#') continue;
        char *type = strtok(line, " \t\r\n"), *e;
        while (type && (e = strtok(NULL, " \t\r\n")))
            if (strcasecmp(e, ext) == 0) {
                snprintf(out, size, "%s", type);
                found = 1;
                break;
            }
    }
    if (f) fclose(f);
    return found;
}

/* Copies into out the value of the first "key=value" line of file, up to the first of stop. */
static int value_of(const char *file, const char *key, const char *stop, char *out, size_t size)
{
    char line[4096];
    size_t n = strlen(key);
    FILE *f = fopen(file, "r");
    int found = 0;
    while (f && !found && fgets(line, sizeof line, f))
        if (strncmp(line, key, n) == 0 && line[n] == '=') {
            line[n + 1 + strcspn(line + n + 1, stop)] = 0;
            snprintf(out, size, "%s", line + n + 1);
            found = out[0] != 0;
        }
    if (f) fclose(f);
    return found;
}

int FindExecutable(const char *file, const char *directory, char *result)
{
    char path[4096], type[256], desktop[512], entry[1024], exec[MAX_PATH];
    if (file[0] == '/' || !directory || !directory[0])
        snprintf(path, sizeof path, "%s", file);
    else
        snprintf(path, sizeof path, "%s/%s", directory, file);
    for (char *p = path; *p; p++)
        if (*p == '\\') *p = '/';
    result[0] = 0;
    if (access(path, F_OK) != 0)
        return SE_ERR_FNF;

    const char *slash = strrchr(path, '/'), *dot = strrchr(path, '.');
    if (!dot || (slash && dot < slash)
        || !mime_type(dot + 1, type, sizeof type)
        || !value_of("/usr/share/applications/mimeinfo.cache", type, ";\r\n", desktop, sizeof desktop))
        return SE_ERR_NOASSOC;
    snprintf(entry, sizeof entry, "/usr/share/applications/%s", desktop);
    if (!value_of(entry, "Exec", " \r\n", exec, sizeof exec))
        return SE_ERR_NOASSOC;
    strcpy(result, exec);
    return 42;
}
