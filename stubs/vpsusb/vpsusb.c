/* Stand-in for vpsusb.dll, the VPad driver and agent library (libvpsusb.so).
   A plain device stand-in: it answers the calls the suite makes from config.ini
   beside the programs (VPSIGN_CONFIG may name another file) and its [StandIn]
   section, which describes the stand-in pad. Messages go to vpsusb.log beside
   the settings file. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <sys/wait.h>
#include "../common/ini.h"

typedef void (*callback_t)(int cmd, int p1, int p2, const char *from_app);

static callback_t app_callback;

const char *config_path(void)
{
	static char path[4400];
	const char *env = getenv("VPSIGN_CONFIG");
	if (env && *env)
		return env;
	snprintf(path, sizeof path, "%sconfig.ini", lib_dir());
	return path;
}

/* a file beside the settings file */
static void beside_config(char *path, size_t n, const char *name)
{
	const char *cfg = config_path(), *s = strrchr(cfg, '/');
	snprintf(path, n, "%.*s%s", s ? (int)(s - cfg + 1) : 0, cfg, name);
}

static const char *standin(const char *key, const char *def)
{
	static char buf[8][1024];
	static int next;
	char *b = buf[next++ & 7];
	ini_get("StandIn", key, def, b, sizeof buf[0], config_path());
	return b;
}

/* ---- settings ---- */

int VpsGetConfig(const char *section, const char *key, const char *def, char *buf, int size)
{
	return ini_get(section, key, def, buf, size, config_path());
}

typedef struct pending { char *section, *key, *value; struct pending *next; } pending_t;
static pending_t *batch, **batch_end = &batch;
static int batching;

void StartWriteIni(int restart)
{
	(void)restart;
	batching = 1;
}

void VpsSetConfig(const char *section, const char *key, const char *value)
{
	pending_t *p;
	if (!batching) {
		ini_put(section, key, value, config_path());
		return;
	}
	p = calloc(1, sizeof *p);
	p->section = strdup(section ? section : "");
	p->key = key ? strdup(key) : NULL;
	p->value = value ? strdup(value) : NULL;
	*batch_end = p;
	batch_end = &p->next;
}

/* the batch lands in the named file (the settings file when none is named) */
void StopWriteIni(const char *ini_path)
{
	const char *path = ini_path && *ini_path ? ini_path : config_path();
	while (batch) {
		pending_t *p = batch;
		ini_put(p->section, p->key, p->value, path);
		batch = p->next;
		free(p->section); free(p->key); free(p->value); free(p);
	}
	batch_end = &batch;
	batching = 0;
}

/* ---- messages ---- */

void PutMessage(int level, const char *msg)
{
	char path[4400];
	FILE *f;
	time_t now = time(NULL);
	char stamp[32];
	beside_config(path, sizeof path, "vpsusb.log");
	f = fopen(path, "a");
	if (!f)
		return;
	strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
	fprintf(f, "%s [%d] %s\n", stamp, level, msg ? msg : "");
	fclose(f);
}

/* ---- the device ---- */

const char *GetDeviceName(void)
{
	return standin("DeviceName", "MelteZa VPad");
}

void bRegisterApplication(const char *exe, const char *full_exe, int show_err, callback_t callback,
	const char *version, const char *build)
{
	char msg[1024];
	(void)show_err;
	app_callback = callback;
	snprintf(msg, sizeof msg, "registered %s (%s) %s.%s", exe ? exe : "", full_exe ? full_exe : "",
		version ? version : "", build ? build : "");
	PutMessage(3, msg);
}

void bUnRegisterApplication(void)
{
	app_callback = NULL;
}

int IsVPAD1000(void)
{
	return atoi(standin("VPAD1000", "0")) != 0;
}

/* ---- documents ---- */

/* the signed PDF waiting for its signature, kept in [StandIn] SignPdfFile of the settings
   file so that every program of the suite sees the same name */
int GetSignPdfFileName(char *buf, unsigned int len)
{
	if (!buf || len == 0)
		return 0;
	snprintf(buf, len, "%s", standin("SignPdfFile", ""));
	return buf[0] != 0;
}

void SetSignPdfFileName(const char *name)
{
	ini_put("StandIn", "SignPdfFile", name ? name : "", config_path());
}

/* ---- programs ---- */

/* runs a command line (a quoted program and its arguments) and waits up to secs seconds;
   programs named *.exe that are .NET assemblies run under mono */
static int run_and_wait(const char *cmdline, int secs)
{
	char cmd[8192];
	const char *exe = cmdline, *end;
	int quoted, rc;
	if (!cmdline || !*cmdline)
		return 0;
	while (*exe == ' ')
		exe++;
	quoted = *exe == '"';
	if (quoted)
		exe++;
	end = quoted ? strchr(exe, '"') : strchr(exe, ' ');
	if (!end)
		end = exe + strlen(exe);
	snprintf(cmd, sizeof cmd, "f=\"%.*s\"; [ -e \"$f\" ] || exit 127; shift 0; "
		"if head -c2 \"$f\" | grep -q MZ; then set -- mono \"$f\"; else set -- \"$f\"; fi; "
		"timeout %d \"$@\" %s", (int)(end - exe), exe, secs > 0 ? secs : 86400,
		*end == '"' ? end + 1 : end);
	rc = system(cmd);
	return rc != -1 && WEXITSTATUS(rc) != 127;
}

int RunAndWait(const char *cmdline, int secs)
{
	return run_and_wait(cmdline, secs);
}

int RunHiddenAndWait(const char *cmdline, unsigned int secs)
{
	return run_and_wait(cmdline, (int)secs);
}
