/* Stand-in for the Windows kernel32 calls the program makes (IniFile, PerformanceTimer):
 * GetPrivateProfileStringW / WritePrivateProfileStringW on .ini files, and
 * QueryPerformanceCounter / QueryPerformanceFrequency on the monotonic clock.
 * Strings come from Mono as UTF-16 (16-bit units); files are read and written as bytes (UTF-8).
 * Sections and keys are case-insensitive; the file keeps its line endings (CRLF for a new file).
 * The name lists that a null section or key asks for are left out: the program never asks. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <time.h>

/* UTF-16 to a malloc'd UTF-8 string; NULL stays NULL. */
static char *utf8(const uint16_t *w)
{
    size_t n = 0, o = 0;
    if (!w) return NULL;
    while (w[n]) n++;
    char *s = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) s[o++] = c;
        else if (c < 0x800) { s[o++] = 0xC0 | c >> 6; s[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { s[o++] = 0xE0 | c >> 12; s[o++] = 0x80 | (c >> 6 & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
        else { s[o++] = 0xF0 | c >> 18; s[o++] = 0x80 | (c >> 12 & 0x3F); s[o++] = 0x80 | (c >> 6 & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
    }
    s[o] = 0;
    return s;
}

/* UTF-8 bytes s[0..len) to at most max UTF-16 units in out; returns the units written. */
static int utf16(const char *s, size_t len, uint16_t *out, int max)
{
    const unsigned char *p = (const unsigned char *)s, *end = p + len;
    int o = 0;
    while (p < end) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && p < end) c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (o + 2 > max) break;
            out[o++] = 0xD800 + ((c - 0x10000) >> 10);
            out[o++] = 0xDC00 + ((c - 0x10000) & 0x3FF);
        } else {
            if (o + 1 > max) break;
            out[o++] = c;
        }
    }
    return o;
}

static char *file_path(const uint16_t *w)
{
    char *s = utf8(w);
    for (char *p = s; p && *p; p++)
        if (*p == '\\') *p = '/';
    return s;
}

/* Whole file as a NUL-terminated buffer; a missing file reads as empty. */
static char *load(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    char *buf = NULL;
    *len = 0;
    if (f) {
        fseek(f, 0, SEEK_END);
        long n = ftell(f);
        fseek(f, 0, SEEK_SET);
        buf = malloc(n + 1);
        *len = fread(buf, 1, n, f);
        fclose(f);
    } else {
        buf = malloc(1);
    }
    buf[*len] = 0;
    return buf;
}

/* s[*b..*e) trimmed of blanks on both sides */
static void trim(const char *s, size_t *b, size_t *e)
{
    while (*b < *e && isspace((unsigned char)s[*b])) (*b)++;
    while (*e > *b && isspace((unsigned char)s[*e - 1])) (*e)--;
}

static int same(const char *s, size_t b, size_t e, const char *name)
{
    return strlen(name) == e - b && strncasecmp(s + b, name, e - b) == 0;
}

/* Where a section and a key of it stand in the file (byte offsets). */
struct spot {
    int sec;            /* section header found */
    size_t sec_start;   /* start of the header line */
    size_t sec_end;     /* start of the next header line, or the file's end */
    size_t last_end;    /* end (after the line break) of the section's last non-blank line */
    int key;            /* key line found */
    size_t key_start, key_end, key_next; /* key line: start, end before the break, start of next line */
    size_t val_b, val_e;                 /* value, trimmed */
};

static void find(const char *s, size_t len, const char *app, const char *key, struct spot *sp)
{
    size_t pos = 0;
    int in = 0;
    memset(sp, 0, sizeof *sp);
    while (pos < len) {
        size_t start = pos, end, next;
        while (pos < len && s[pos] != '\n') pos++;
        next = pos < len ? pos + 1 : pos;
        end = pos > start && s[pos - 1] == '\r' ? pos - 1 : pos;
        pos = next;
        size_t b = start, e = end;
        trim(s, &b, &e);
        if (b < e && s[b] == '[') {
            if (in) { sp->sec_end = start; return; }
            const char *close = memchr(s + b, ']', e - b);
            size_t nb = b + 1, ne = close ? (size_t)(close - s) : e;
            trim(s, &nb, &ne);
            if (same(s, nb, ne, app)) {
                in = sp->sec = 1;
                sp->sec_start = start;
                sp->last_end = next;
            }
            continue;
        }
        if (!in || b == e) continue;
        sp->last_end = next;
        const char *eq = memchr(s + b, '=', e - b);
        if (!eq || sp->key || !key) continue;
        size_t kb = b, ke = eq - s;
        trim(s, &kb, &ke);
        if (same(s, kb, ke, key)) {
            sp->key = 1;
            sp->key_start = start;
            sp->key_end = end;
            sp->key_next = next;
            sp->val_b = eq - s + 1;
            sp->val_e = e;
            trim(s, &sp->val_b, &sp->val_e);
        }
    }
    if (in) sp->sec_end = len;
}

int GetPrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *def,
                             uint16_t *ret, int size, const uint16_t *file)
{
    char *a = utf8(app), *k = utf8(key), *d = utf8(def), *path = file_path(file);
    size_t len;
    char *s = load(path, &len);
    struct spot sp;
    const char *v = d ? d : "";
    size_t vb = 0, ve = strlen(v);
    int n = 0;

    find(s, len, a ? a : "", k, &sp);
    if (sp.key) {
        v = s; vb = sp.val_b; ve = sp.val_e;
        /* a value in matching quotes comes back without them */
        if (ve - vb >= 2 && (v[vb] == '"' || v[vb] == '\'') && v[ve - 1] == v[vb]) { vb++; ve--; }
    } else {
        while (ve > 0 && v[ve - 1] == ' ') ve--;   /* the default loses trailing blanks */
    }
    if (size > 0) {
        n = utf16(v + vb, ve - vb, ret, size - 1);
        ret[n] = 0;
    }
    free(a); free(k); free(d); free(path); free(s);
    return n;
}

int WritePrivateProfileStringW(const uint16_t *app, const uint16_t *key, const uint16_t *value,
                               const uint16_t *file)
{
    if (!app) return 0;
    char *a = utf8(app), *k = utf8(key), *v = utf8(value), *path = file_path(file);
    size_t len;
    char *s = load(path, &len);
    const char *nl = len == 0 || strstr(s, "\r\n") ? "\r\n" : "\n";
    struct spot sp;
    /* the file is rewritten as: s[0..cut), the new text, s[resume..len) */
    size_t cut = len, resume = len;
    char *add = malloc(strlen(a) + (k ? strlen(k) : 0) + (v ? strlen(v) : 0) + 16);
    add[0] = 0;

    find(s, len, a, k, &sp);
    if (!k) {                                  /* delete the whole section */
        if (sp.sec) { cut = sp.sec_start; resume = sp.sec_end; }
    } else if (!v) {                           /* delete the key */
        if (sp.key) { cut = sp.key_start; resume = sp.key_next; }
    } else if (sp.key) {                       /* replace the key's line */
        cut = sp.key_start; resume = sp.key_end;
        sprintf(add, "%s=%s", k, v);
    } else if (sp.sec) {                       /* add the key after the section's last line */
        cut = resume = sp.last_end;
        sprintf(add, "%s%s=%s%s", cut > 0 && s[cut - 1] != '\n' ? nl : "", k, v, nl);
    } else {                                   /* add the section at the end */
        sprintf(add, "%s[%s]%s%s=%s%s", len > 0 && s[len - 1] != '\n' ? nl : "", a, nl, k, v, nl);
    }

    int ok = 1;
    if (add[0] || cut != resume) {            /* nothing to delete leaves the file alone */
        FILE *f = fopen(path, "wb");
        ok = f && fwrite(s, 1, cut, f) == cut && fputs(add, f) >= 0
             && fwrite(s + resume, 1, len - resume, f) == len - resume;
        if (f && fclose(f) != 0) ok = 0;
    }
    free(a); free(k); free(v); free(path); free(s); free(add);
    return ok;
}

int QueryPerformanceCounter(int64_t *count)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    *count = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(int64_t *frequency)
{
    *frequency = 1000000000;
    return 1;
}
