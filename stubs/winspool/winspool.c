/* Stand-in for the Windows print spooler calls of vprtset (libwinspool.drv.so):
   OpenPrinterA, GetPrinterA, DocumentPropertiesA, SetPrinter and ClosePrinter.
   Each printer keeps a global (level 8) and a per-user (level 9) DEVMODE in files
   <printer>.8.devmode / <printer>.9.devmode in the folder named by VPS_SPOOL_DIR
   (default: spool/ beside this library), so a change can be read back. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>
#include "../common/ini.h"

#define DEVMODE_SIZE 124

typedef struct {
	char name[256];
	unsigned char info[2][sizeof(void *) + DEVMODE_SIZE];
} printer_t;

static const char *spool_dir(void)
{
	static char dir[4096];
	const char *env = getenv("VPS_SPOOL_DIR");
	if (env && *env)
		snprintf(dir, sizeof dir, "%s/", env);
	else
		snprintf(dir, sizeof dir, "%sspool/", lib_dir());
	mkdir(dir, 0777);
	return dir;
}

static void devmode_path(char *path, size_t n, const char *printer, int level)
{
	snprintf(path, n, "%s%s.%d.devmode", spool_dir(), printer, level);
}

/* the stored DEVMODE of a level; a new printer starts from the driver's defaults */
static void load_devmode(const char *printer, int level, unsigned char *dm)
{
	char path[4400];
	FILE *f;
	devmode_path(path, sizeof path, printer, level);
	f = fopen(path, "rb");
	if (f && fread(dm, 1, DEVMODE_SIZE, f) == DEVMODE_SIZE) {
		fclose(f);
		return;
	}
	if (f)
		fclose(f);
	memset(dm, 0, DEVMODE_SIZE);
	strncpy((char *)dm, printer, 31);
	*(short *)(dm + 36) = DEVMODE_SIZE;      /* dmSize */
	*(short *)(dm + 44) = 1;                 /* portrait */
	*(short *)(dm + 46) = 1;                 /* letter */
	*(short *)(dm + 54) = 1;                 /* copies */
	*(short *)(dm + 56) = 7;                 /* auto source */
	*(short *)(dm + 58) = 600;
	*(short *)(dm + 62) = 1;
	*(short *)(dm + 64) = 600;
}

int OpenPrinterA(const char *name, printer_t **handle, void *defaults)
{
	(void)defaults;
	if (!name || !*name || !handle)
		return 0;
	*handle = calloc(1, sizeof(printer_t));
	snprintf((*handle)->name, sizeof (*handle)->name, "%s", name);
	return 1;
}

int ClosePrinter(printer_t *h)
{
	free(h);
	return h != NULL;
}

/* levels 8 and 9 return a PRINTER_INFO_8/9: one pointer to the DEVMODE that follows it */
int GetPrinterA(printer_t *h, int level, unsigned char *buf, int size, int *needed)
{
	int need = (int)sizeof(void *) + DEVMODE_SIZE;
	if (!h || (level != 8 && level != 9))
		return 0;
	if (needed)
		*needed = need;
	if (!buf || size < need)
		return 0;
	load_devmode(h->name, level, buf + sizeof(void *));
	*(void **)buf = buf + sizeof(void *);
	return 1;
}

/* mode 0 answers the DEVMODE size; DM_OUT_BUFFER (2) copies the current one:
   the per-user settings where there are any, else the global ones */
int DocumentPropertiesA(void *hwnd, printer_t *h, const char *name, unsigned char *out, void **in, int mode)
{
	char path[4400];
	const char *printer = name ? name : h ? h->name : "";
	(void)hwnd; (void)in;
	if (!h)
		return -1;
	if (mode == 0)
		return DEVMODE_SIZE;
	if ((mode & 2) && out) {
		devmode_path(path, sizeof path, printer, 9);
		load_devmode(printer, access(path, F_OK) == 0 ? 9 : 8, out);
	}
	return 1;
}

int SetPrinter(printer_t *h, int level, unsigned char **info, int command)
{
	char path[4400];
	FILE *f;
	(void)command;
	if (!h || !info || !*info || (level != 8 && level != 9))
		return 0;
	devmode_path(path, sizeof path, h->name, level);
	f = fopen(path, "wb");
	if (!f)
		return 0;
	fwrite(*info, 1, DEVMODE_SIZE, f);
	fclose(f);
	return 1;
}
