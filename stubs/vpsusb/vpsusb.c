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
#include <pthread.h>
#include <unistd.h>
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

/* the batch lands in the named file; the install folder's config.ini, or no name, is the
   settings file (which VPSIGN_CONFIG may place elsewhere) */
void StopWriteIni(const char *ini_path)
{
	char install[4400];
	const char *path = ini_path && *ini_path ? ini_path : config_path();
	snprintf(install, sizeof install, "%sconfig.ini", lib_dir());
	if (strcmp(path, install) == 0)
		path = config_path();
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
	snprintf(cmd, sizeof cmd, "f=\"%.*s\"; [ -e \"$f\" ] || exit 127; "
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

int VpsIsCitrixEnv(void)
{
	return 0;
}

/* ---- the agent's callbacks, made from the stand-in's own thread as the agent would ---- */

typedef struct { int cmd, p1, p2; } posted_t;

static void *deliver(void *arg)
{
	posted_t *p = arg;
	usleep(50000);
	if (app_callback)
		app_callback(p->cmd, p->p1, p->p2, "VPSAGENT");
	free(p);
	return NULL;
}

static void post_callback(int cmd, int p1, int p2)
{
	pthread_t t;
	posted_t *p = malloc(sizeof *p);
	p->cmd = cmd; p->p1 = p1; p->p2 = p2;
	if (pthread_create(&t, NULL, deliver, p) == 0)
		pthread_detach(t);
	else
		free(p);
}

/* ---- network commands to the pad ---- */

#define CB_NET_CMD 68

static char net_reply[150];

/* the pad acknowledges ("A") the echo and the system commands it knows, and answers
   an error ("E") to any other; the reply is there when callback 68 comes */
void SetNetCmd(const char *cmd)
{
	static const char *known[] = { "X", "*SBZ", "*SER", "*SFD", NULL };
	int i, ok = 0;
	for (i = 0; cmd && known[i]; i++)
		ok |= strncmp(cmd, known[i], strlen(known[i])) == 0;
	snprintf(net_reply, sizeof net_reply, "%s", ok ? "A" : "E");
	{
		char msg[256];
		snprintf(msg, sizeof msg, "net command %s answered %s", cmd ? cmd : "", net_reply);
		PutMessage(2, msg);
	}
	post_callback(CB_NET_CMD, 0, 0);
}

void GetNetCmd(char *buf)
{
	if (buf)
		strcpy(buf, net_reply);
}

/* ---- the pad's details ---- */

void GetVpadDetails(char *version, char *protocol, char *serial)
{
	if (version)
		strcpy(version, standin("Version", "1.0.4874"));
	if (protocol)
		strcpy(protocol, standin("Protocol", "2"));
	if (serial)
		strcpy(serial, standin("Serial", "VP0000001"));
}

/* ---- the edition and the user ---- */

/* The edition is a licence matter: the stand-in answers the restricted (Lite) edition.
   Only a test's own call may set the full one. */
static int lite_version = 1;

int IsLiteVersion(void)
{
	return lite_version;
}

void StandInSetLiteVersionForTest(int lite)
{
	lite_version = lite;
}

/* whether the user may change the machine-wide settings: an administrator is root here */
int IsAdministrativeMode(void)
{
	return geteuid() == 0;
}

/* the folder of the terminal-server settings (compts.ini): [StandIn] TsConfigFolder, "" unless set */
void VpsGetTsConfigFolder(char *folder)
{
	if (folder)
		snprintf(folder, 260, "%s", standin("TsConfigFolder", ""));
}
