/* Stand-in for the Windows kernel32.dll on Linux: only the calls that the parts make, doing on
   this system what the code needs of them. Built to libkernel32.so, where Mono looks for
   "kernel32.dll". Strings come marshalled as UTF-8 (CharSet.Auto under Mono). */
#include <string.h>
#include <sys/stat.h>

/* GetLongPathName: the long form of an existing path. Linux has no 8.3 short names, so the long
   form is the path itself. Returns its length when it fits the buffer, the size needed when it
   does not, and 0 when the path does not exist. */
int GetLongPathName(const char *path, char *longPath, int longPathLength)
{
    struct stat st;
    int length;
    if (path == NULL || stat(path, &st) != 0)
        return 0;
    length = (int)strlen(path);
    if (length + 1 > longPathLength)
        return length + 1;
    memcpy(longPath, path, length + 1);
    return length;
}

/* The INI (profile) file calls. Windows paths are taken with '\' as '/'; section and key names
   match without regard to case, as on Windows. */
#include <stdio.h>
#include <stdlib.h>
#include <strings.h>

static void unix_path(const char *path, char *out, size_t size)
{
    size_t i;
    for (i = 0; path[i] != '\0' && i + 1 < size; i++)
        out[i] = path[i] == '\\' ? '/' : path[i];
    out[i] = '\0';
}

static char *trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t')
        s++;
    end = s + strlen(s);
    while (end > s && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r' || end[-1] == '\n'))
        *--end = '\0';
    return s;
}

/* GetPrivateProfileStringA: the value of key in [section] of the file, else the default; copies at
   most size-1 characters and returns the number copied. */
int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *buffer, int size, const char *file)
{
    char path[4096], line[4096], *s, *eq;
    const char *value = def ? def : "";
    int in_section = 0, length;
    FILE *f;
    unix_path(file, path, sizeof path);
    f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f))
    {
        s = trim(line);
        if (*s == '[')
        {
            eq = strchr(s, ']');
            if (eq) *eq = '\0';
            in_section = strcasecmp(s + 1, section) == 0;
        }
        else if (in_section && (eq = strchr(s, '=')) != NULL)
        {
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0)
            {
                value = trim(eq + 1);
                break;
            }
        }
    }
    length = (int)strlen(value);
    if (length > size - 1)
        length = size - 1;
    memcpy(buffer, value, length);
    buffer[length] = '\0';
    if (f) fclose(f);
    return length;
}

/* WritePrivateProfileStringA: sets key in [section] of the file, adding the section, key or file
   as needed. Returns nonzero on success. */
long WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *file)
{
    char path[4096], line[4096], copy[4096], *s, *eq, *out = NULL;
    size_t used = 0, cap = 0;
    int in_section = 0, done = 0;
    FILE *f;
    unix_path(file, path, sizeof path);
#define APPEND(text) do { size_t n = strlen(text); if (used + n + 1 > cap) { cap = (used + n + 1) * 2; out = realloc(out, cap); } memcpy(out + used, text, n + 1); used += n; } while (0)
    APPEND("");
    f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f))
    {
        strcpy(copy, line);
        s = trim(copy);
        if (*s == '[')
        {
            if (in_section && !done)
            {
                APPEND(key); APPEND("="); APPEND(value); APPEND("\n");
                done = 1;
            }
            eq = strchr(s, ']');
            if (eq) *eq = '\0';
            in_section = strcasecmp(s + 1, section) == 0;
        }
        else if (in_section && !done && (eq = strchr(s, '=')) != NULL)
        {
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0)
            {
                APPEND(key); APPEND("="); APPEND(value); APPEND("\n");
                done = 1;
                continue;
            }
        }
        APPEND(line);
    }
    if (f) fclose(f);
    if (!done)
    {
        if (!in_section)
        {
            APPEND("["); APPEND(section); APPEND("]\n");
        }
        APPEND(key); APPEND("="); APPEND(value); APPEND("\n");
    }
#undef APPEND
    f = fopen(path, "w");
    if (f == NULL)
    {
        free(out);
        return 0;
    }
    fputs(out, f);
    fclose(f);
    free(out);
    return 1;
}
