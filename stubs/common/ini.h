/* Windows INI file rules shared by the native stand-ins (GetPrivateProfileString and
   WritePrivateProfileString semantics): section and key names are case-insensitive,
   the default is copied when the key is absent, the buffer is always NUL-terminated
   and the count of bytes copied is returned. */
#ifndef STUB_INI_H
#define STUB_INI_H
#include <stddef.h>
int ini_get(const char *section, const char *key, const char *def, char *buf, int size, const char *path);
int ini_put(const char *section, const char *key, const char *value, const char *path);
/* a whole file, NUL-terminated, and its length in *len when len is given; NULL when unreadable */
char *read_all(const char *path, size_t *len);
/* the folder of the shared library that holds this code, with a trailing '/' */
const char *lib_dir(void);
#endif
