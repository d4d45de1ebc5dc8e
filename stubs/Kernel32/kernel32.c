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
