/* Stands in for the Windows kernel32 profile functions GetPrivateProfileString and
   WritePrivateProfileString that CYSANIX.Settings.IniSettingManager declares (CharSet Ansi:
   Mono hands UTF-8 strings). Reads and writes real INI files; '\' is a path separator, as on
   Windows; sections and keys match without regard to case; a NULL value deletes the key, a NULL
   key the section. Built as libkernel32.so by CYSANIX.Settings/CYSANIX.Settings.csproj. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *unix_path(const char *file)
{
    char *p = strdup(file), *c;
    for (c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    return p;
}

/* Reads the file into lines (without "\r\n"); returns the buffer to free, NULL if none. */
static char *load(const char *file, char ***lines, int *count)
{
    char *path = unix_path(file), *buf, *c;
    FILE *f = fopen(path, "rb");
    long size;
    free(path);
    *lines = NULL;
    *count = 0;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    size = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(size + 1);
    size = fread(buf, 1, size, f);
    fclose(f);
    buf[size] = 0;
    *lines = malloc(sizeof(char *) * (size + 1));
    for (c = buf; *c;) {
        char *end = strchr(c, '\n');
        (*lines)[(*count)++] = c;
        if (!end)
            break;
        *end = 0;
        if (end > c && end[-1] == '\r')
            end[-1] = 0;
        c = end + 1;
    }
    return buf;
}

static const char *trim(const char *s, size_t *len)
{
    while (isspace((unsigned char)*s))
        s++;
    *len = strlen(s);
    while (*len && isspace((unsigned char)s[*len - 1]))
        (*len)--;
    return s;
}

/* 1 if the line is a section header, 2 if it is the header of the named section. */
static int header(const char *line, const char *section)
{
    size_t len, name_len;
    const char *s = trim(line, &len), *name;
    if (len < 2 || s[0] != '[' || s[len - 1] != ']')
        return 0;
    name = trim(section, &name_len);
    return 1 + (len - 2 == name_len && !strncasecmp(s + 1, name, name_len));
}

/* The value of the line if it holds the named key, else NULL. */
static const char *key_value(const char *line, const char *key)
{
    const char *eq = strchr(line, '='), *name;
    size_t len, key_len;
    if (!eq)
        return NULL;
    name = trim(key, &key_len);
    line = trim(line, &len);
    while (eq > line && isspace((unsigned char)eq[-1]))
        eq--;
    return (size_t)(eq - line) == key_len && !strncasecmp(line, name, key_len)
        ? strchr(eq, '=') + 1 : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char **lines;
    int count, i, in = 0;
    char *buf = load(file, &lines, &count);
    const char *value = def ? def : "", *found;
    size_t len;
    for (i = 0; i < count; i++) {
        int h = header(lines[i], section);
        if (h)
            in = h == 2;
        else if (in && (found = key_value(lines[i], key))) {
            value = found;
            break;
        }
    }
    value = trim(value, &len);
    if (size <= 0)
        len = 0;
    else if (len > (size_t)size - 1)
        len = size - 1;
    if (size > 0) {
        memcpy(ret, value, len);
        ret[len] = 0;
    }
    free(lines);
    free(buf);
    return (int)len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *file)
{
    char **lines;
    int count, i, in = 0, done = !key || !value;
    char *buf = load(file, &lines, &count), *path;
    FILE *f;
    if (!buf && done)
        return 1;
    path = unix_path(file);
    f = fopen(path, "wb");
    free(path);
    if (!f) {
        free(lines);
        free(buf);
        return 0;
    }
    for (i = 0; i < count; i++) {
        int h = header(lines[i], section);
        if (h) {
            if (in && !done) {
                fprintf(f, "%s=%s\r\n", key, value);
                done = 1;
            }
            in = h == 2;
        }
        if (in && (!key || key_value(lines[i], key))) {
            if (key && !done) {
                fprintf(f, "%s=%s\r\n", key, value);
                done = 1;
            }
            continue;
        }
        fprintf(f, "%s\r\n", lines[i]);
    }
    if (!done) {
        if (!in)
            fprintf(f, "[%s]\r\n", section);
        fprintf(f, "%s=%s\r\n", key, value);
    }
    fclose(f);
    free(lines);
    free(buf);
    return 1;
}
