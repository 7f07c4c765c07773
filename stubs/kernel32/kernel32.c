/* Stand-in for the Windows kernel32 calls the suite makes (libkernel32.so):
   the INI profile calls with Windows rules, SetProcessWorkingSetSize and GetLastError. */
#include <string.h>
#include "../common/ini.h"

static int last_error;

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *path)
{
	return ini_get(section, key, def, buf, size, path);
}

int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *buf, int size, const char *path)
{
	return ini_get(section, key, def, buf, size, path);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
	int ok = ini_put(section, key, value, path);
	last_error = ok ? 0 : 2;
	return ok;
}

int WritePrivateProfileStringA(const char *section, const char *key, const char *value, const char *path)
{
	return WritePrivateProfileString(section, key, value, path);
}

int SetProcessWorkingSetSize(void *process, int min, int max)
{
	(void)process; (void)min; (void)max;
	return 1;
}

int GetLastError(void)
{
	return last_error;
}
