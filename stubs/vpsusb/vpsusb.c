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
#include <stdint.h>
#include "../common/ini.h"

typedef void (*callback_t)(int cmd, int p1, int p2, const char *from_app);

static callback_t app_callback;
static void StandInStartPad(void);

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
	StandInStartPad();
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

/* runs a command line (a quoted program and its arguments) and waits up to secs seconds
   for it to end, then returns and leaves it running; programs named *.exe that are .NET
   assemblies run under mono */
static int run_and_wait(const char *cmdline, int secs)
{
	char cmd[8192];
	const char *exe = cmdline, *end;
	int quoted, rc, i;
	pid_t pid, done;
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
		"exec \"$@\" %s", (int)(end - exe), exe, *end == '"' ? end + 1 : end);
	pid = fork();
	if (pid < 0)
		return 0;
	if (pid == 0) {
		execl("/bin/sh", "sh", "-c", cmd, (char *)NULL);
		_exit(127);
	}
	for (i = 0; secs <= 0 || i < secs * 10; i++) {
		done = waitpid(pid, &rc, WNOHANG);
		if (done == pid)
			return !(WIFEXITED(rc) && WEXITSTATUS(rc) == 127);
		if (done < 0)
			return 1;
		usleep(100000);
	}
	return 1;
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

/* ---- the pad's document, page by page, and the agent's commands ----
   The stand-in pad holds the document named in [StandIn] Document (a TIFF or any image
   FreeImage reads) and shows one page at a time, scaled to the device size
   ([VpsAgent] BmpWidth x BmpHeight), as a BMP file in memory. Commands to "VPSAGENT"
   turn pages, accept (a signed copy is written to [StandIn] OutFolder, by default beside
   the settings), cancel and undo. What the agent itself sends to the programs comes
   in lines "cmd p1 p2 [file]" in vpsagent.in beside the settings (52 prints the file). */

typedef void FIBITMAP, FIMULTIBITMAP, FIMEMORY;
int FreeImage_GetFileType(const char *name, int size);
int FreeImage_GetFIFFromFilename(const char *name);
FIMULTIBITMAP *FreeImage_OpenMultiBitmap(int fif, const char *name, int create, int read_only, int keep, int flags);
int FreeImage_GetPageCount(FIMULTIBITMAP *mb);
FIBITMAP *FreeImage_LockPage(FIMULTIBITMAP *mb, int page);
void FreeImage_UnlockPage(FIMULTIBITMAP *mb, FIBITMAP *page, int changed);
int FreeImage_CloseMultiBitmap(FIMULTIBITMAP *mb, int flags);
FIBITMAP *FreeImage_Load(int fif, const char *name, int flags);
FIBITMAP *FreeImage_ConvertTo24Bits(FIBITMAP *dib);
FIBITMAP *FreeImage_Rescale(FIBITMAP *dib, int w, int h, int filter);
unsigned FreeImage_GetWidth(FIBITMAP *dib);
unsigned FreeImage_GetHeight(FIBITMAP *dib);
void FreeImage_Unload(FIBITMAP *dib);
FIMEMORY *FreeImage_OpenMemory(unsigned char *data, unsigned size);
int FreeImage_SaveToMemory(int fif, FIBITMAP *dib, FIMEMORY *mem, int flags);
int FreeImage_AcquireMemory(FIMEMORY *mem, unsigned char **data, unsigned *size);
void FreeImage_CloseMemory(FIMEMORY *mem);

#define FIF_BMP 0
#define FIF_TIFF 18
#define STATE_BUSY 'B'
#define STATE_IDLE 'C'

static pthread_mutex_t pad_lock = PTHREAD_MUTEX_INITIALIZER;
static char pad_doc[4096], last_out[4096], print_file[4096];
static int pad_page = 1, pad_pages, pad_state = STATE_IDLE;
static unsigned char *page_bmp;
static unsigned page_size;

static void log_cmd(const char *fmt, ...)
{
	char msg[1024];
	va_list ap;
	va_start(ap, fmt);
	vsnprintf(msg, sizeof msg, fmt, ap);
	va_end(ap);
	PutMessage(3, msg);
}

static int doc_format(void)
{
	int fif = FreeImage_GetFileType(pad_doc, 0);
	return fif >= 0 ? fif : FreeImage_GetFIFFromFilename(pad_doc);
}

/* the pad's screen: [VpsAgent] BmpWidth x BmpHeight */
void GetDeviceSize(char *width, char *height)
{
	ini_get("VpsAgent", "BmpWidth", "768", width, 10, config_path());
	ini_get("VpsAgent", "BmpHeight", "1024", height, 10, config_path());
}

/* renders the current page as a BMP file scaled into the device size */
static void render_page(void)
{
	FIMULTIBITMAP *mb = NULL;
	FIBITMAP *page = NULL, *rgb, *scaled;
	FIMEMORY *mem;
	unsigned char *data;
	unsigned size, w, h;
	int fif = doc_format(), dev_w, dev_h;
	char val_w[10], val_h[10];

	free(page_bmp);
	page_bmp = NULL;
	page_size = 0;
	if (fif == FIF_TIFF && (mb = FreeImage_OpenMultiBitmap(fif, pad_doc, 0, 1, 0, 0)) != NULL)
		page = FreeImage_LockPage(mb, pad_page - 1);
	else if (fif >= 0)
		page = FreeImage_Load(fif, pad_doc, 0);
	if (!page) {
		if (mb)
			FreeImage_CloseMultiBitmap(mb, 0);
		return;
	}
	rgb = FreeImage_ConvertTo24Bits(page);
	if (mb) {
		FreeImage_UnlockPage(mb, page, 0);
		FreeImage_CloseMultiBitmap(mb, 0);
	} else
		FreeImage_Unload(page);
	if (!rgb)
		return;
	GetDeviceSize(val_w, val_h);
	dev_w = atoi(val_w);
	dev_h = atoi(val_h);
	w = FreeImage_GetWidth(rgb);
	h = FreeImage_GetHeight(rgb);
	if (dev_w > 0 && dev_h > 0) {
		if ((double)w / dev_w > (double)h / dev_h) {
			h = h * dev_w / w;
			w = dev_w;
		} else {
			w = w * dev_h / h;
			h = dev_h;
		}
		scaled = FreeImage_Rescale(rgb, w ? w : 1, h ? h : 1, 2);
		if (scaled) {
			FreeImage_Unload(rgb);
			rgb = scaled;
		}
	}
	mem = FreeImage_OpenMemory(NULL, 0);
	if (FreeImage_SaveToMemory(FIF_BMP, rgb, mem, 0) && FreeImage_AcquireMemory(mem, &data, &size)) {
		page_bmp = malloc(size);
		memcpy(page_bmp, data, size);
		page_size = size;
	}
	FreeImage_CloseMemory(mem);
	FreeImage_Unload(rgb);
}

/* the pad takes the document of [StandIn] Document, if any, on page 1 */
static void load_document(void)
{
	int fif;
	FIMULTIBITMAP *mb;
	snprintf(pad_doc, sizeof pad_doc, "%s", standin("Document", ""));
	pad_page = 1;
	pad_pages = 0;
	if (!pad_doc[0] || access(pad_doc, R_OK) != 0)
		return;
	fif = doc_format();
	pad_pages = 1;
	if (fif == FIF_TIFF && (mb = FreeImage_OpenMultiBitmap(fif, pad_doc, 0, 1, 0, 0)) != NULL) {
		pad_pages = FreeImage_GetPageCount(mb);
		FreeImage_CloseMultiBitmap(mb, 0);
	}
	pad_state = STATE_BUSY;
	render_page();
}

/* the agent's own messages to the registered program */
static void *agent_inbox(void *arg)
{
	char path[4400], line[4400];
	(void)arg;
	beside_config(path, sizeof path, "vpsagent.in");
	while (app_callback) {
		FILE *f = fopen(path, "r");
		if (f) {
			unlink(path);
			while (fgets(line, sizeof line, f)) {
				int cmd = 0, p1 = 0, p2 = 0, n = 0;
				if (sscanf(line, "%d %d %d %n", &cmd, &p1, &p2, &n) < 3)
					continue;
				line[strcspn(line, "\r\n")] = 0;
				pthread_mutex_lock(&pad_lock);
				if (cmd == 52)
					snprintf(print_file, sizeof print_file, "%s", line + n);
				if (cmd == 49)
					load_document();
				if (cmd == 50)
					pad_state = STATE_IDLE;
				pthread_mutex_unlock(&pad_lock);
				log_cmd("agent sends %d (%d,%d) %s", cmd, p1, p2, line + n);
				post_callback(cmd, p1, p2);
				if (cmd == 49 && pad_state == STATE_BUSY)
					post_callback(46, pad_page, pad_pages);
			}
			fclose(f);
		}
		usleep(200000);
	}
	return NULL;
}

static void StandInStartPad(void)
{
	pthread_t t;
	pthread_mutex_lock(&pad_lock);
	load_document();
	pthread_mutex_unlock(&pad_lock);
	if (pthread_create(&t, NULL, agent_inbox, NULL) == 0)
		pthread_detach(t);
	if (pad_state == STATE_BUSY) {
		post_callback(49, 0, 0);
		post_callback(46, pad_page, pad_pages);
	}
}

int IsImageDataReady(void)
{
	return page_size > 0;
}

int GetImageSize(void)
{
	return (int)page_size;
}

void GetImageData(unsigned char *data, int size, intptr_t *page, intptr_t *of_pages)
{
	pthread_mutex_lock(&pad_lock);
	if (data && size > 0)
		memcpy(data, page_bmp, (unsigned)size < page_size ? (unsigned)size : page_size);
	if (page)
		*page = pad_page;
	if (of_pages)
		*of_pages = pad_pages;
	pthread_mutex_unlock(&pad_lock);
}

void GetCurrentDocPage(intptr_t *page, intptr_t *of_pages)
{
	GetImageData(NULL, 0, page, of_pages);
}

unsigned char VpsGetVpadStat(void)
{
	return (unsigned char)pad_state;
}

void VpsGetPicSize(intptr_t *height, intptr_t *width)
{
	char w[10], h[10];
	GetDeviceSize(w, h);
	*height = atoi(h);
	*width = atoi(w);
}

/* ---- signed documents: the pad appends its seal (serial and a hash of the document) ---- */

#define SEAL "\nVPADSEAL "

static unsigned long long fnv1a(const unsigned char *p, size_t n)
{
	unsigned long long h = 1469598103934665603ULL;
	while (n--)
		h = (h ^ *p++) * 1099511628211ULL;
	return h;
}

static int write_signed_copy(void)
{
	const char *base = strrchr(pad_doc, '/'), *ext;
	char dir[4096], name[4096];
	size_t n;
	unsigned char *doc = (unsigned char *)read_all(pad_doc, &n);
	FILE *f;
	if (!doc)
		return 0;
	base = base ? base + 1 : pad_doc;
	ext = strrchr(base, '.');
	snprintf(dir, sizeof dir, "%s", standin("OutFolder", ""));
	if (!dir[0])
		beside_config(dir, sizeof dir, "");
	else if (dir[strlen(dir) - 1] != '/')
		strcat(dir, "/");
	snprintf(name, sizeof name, "%s%.*s_signed%s", dir, ext ? (int)(ext - base) : (int)strlen(base), base, ext ? ext : "");
	f = fopen(name, "wb");
	if (!f) {
		free(doc);
		return 0;
	}
	fwrite(doc, 1, n, f);
	fprintf(f, SEAL "%s %016llx\n", standin("Serial", "VP0000001"), fnv1a(doc, n));
	fclose(f);
	free(doc);
	snprintf(last_out, sizeof last_out, "%s", name);
	ini_put("StandIn", "LastOutDoc", name, config_path());
	log_cmd("signed document written to %s", name);
	return 1;
}

/* 0: signed by the pad; 1: no seal; 2: changed after signing; -1: unreadable */
int VpsValidateFile(const char *file, char *msg, int len)
{
	size_t n;
	unsigned char *doc = (unsigned char *)read_all(file, &n), *seal = NULL, *p;
	char serial[64];
	unsigned long long hash;
	int res;
	if (!doc) {
		snprintf(msg, len, "Unable to read %s.", file);
		return -1;
	}
	for (p = doc; n >= strlen(SEAL) && p <= doc + n - strlen(SEAL); p++)
		if (memcmp(p, SEAL, strlen(SEAL)) == 0)
			seal = p;
	if (!seal || sscanf((char *)seal + strlen(SEAL), "%63s %llx", serial, &hash) != 2) {
		snprintf(msg, len, "The document was not signed on the VPad.");
		res = 1;
	} else if (fnv1a(doc, seal - doc) != hash) {
		snprintf(msg, len, "The document was changed after it was signed on the VPad %s.", serial);
		res = 2;
	} else {
		snprintf(msg, len, "The document was signed on the VPad %s.", serial);
		res = 0;
	}
	free(doc);
	return res;
}

/* ---- commands to the agent ---- */

#define CMD_GOTO 37
#define CMD_FIRST 38
#define CMD_LAST 39
#define CMD_NEXT 43
#define CMD_PREV 44
#define CMD_ACCEPT 47
#define CMD_CANCEL 51
#define CMD_UNDO 61

void SendCommand(const char *app, int cmd, int p1, int p2)
{
	int show = 0;
	log_cmd("command %d (%d,%d) to %s", cmd, p1, p2, app ? app : "");
	if (!app || strcmp(app, "VPSAGENT") != 0)
		return;
	pthread_mutex_lock(&pad_lock);
	if (pad_state == STATE_BUSY && pad_pages > 0) {
		int page = pad_page;
		switch (cmd) {
		case CMD_NEXT: page++; show = 1; break;
		case CMD_PREV: page--; show = 1; break;
		case CMD_GOTO: page = p1; show = 1; break;
		case CMD_FIRST: page = 1; show = 1; break;
		case CMD_LAST: page = pad_pages; show = 1; break;
		case CMD_UNDO: show = 1; break;
		}
		if (page >= 1 && page <= pad_pages && page != pad_page) {
			pad_page = page;
			render_page();
		}
		if (cmd == CMD_ACCEPT) {
			if (write_signed_copy()) {
				pad_state = STATE_IDLE;
				post_callback(40, 0, 0);
				post_callback(50, 0, 0);
			} else
				post_callback(41, 0, 0);
		}
		if (cmd == CMD_CANCEL) {
			pad_state = STATE_IDLE;
			post_callback(50, 0, 0);
		}
	}
	pthread_mutex_unlock(&pad_lock);
	if (show)
		post_callback(46, pad_page, pad_pages);
}

/* ---- documents the agent handled ---- */

void GetLastInDoc(char *buf, int len)
{
	snprintf(buf, len, "%s", pad_doc);
}

int GetLastViewDoc(char *buf, int len)
{
	snprintf(buf, len, "%s", pad_doc);
	return pad_doc[0] != 0;
}

/* the signed copy the pad wrote last, kept in [StandIn] LastOutDoc */
int GetLastOutDoc(char *buf, int len)
{
	snprintf(buf, len, "%s", last_out[0] ? last_out : standin("LastOutDoc", ""));
	return buf[0] != 0;
}

const char *GetPrintFileName(void)
{
	return print_file;
}

/* ---- the product ---- */

void GetProdNameCS(char *buf)
{
	strcpy(buf, "VPSign");
}

void GetProdVerCS(char *buf)
{
	strcpy(buf, standin("ProductVersion", "1.0"));
}

void GetCopyright(char *buf, int len)
{
	snprintf(buf, len, "%s", standin("Copyright", ""));
}

void SetMarkerState(int visible, int x1, int y1, int x2, int y2)
{
	log_cmd("signature marker %d (%d,%d)-(%d,%d)", visible, x1, y1, x2, y2);
}

void SetTextMarker(int x1, int y1, int x2, int y2)
{
	log_cmd("text marker (%d,%d)-(%d,%d)", x1, y1, x2, y2);
}

/* the commercial the pad shows for timeout seconds, and the list of a slide show */
void VpsSetAdFile(const char *file, int timeout)
{
	log_cmd("commercial %s for %d s", file ? file : "", timeout);
}

void VpsSetAdFileList(const char *file, const char *folder)
{
	log_cmd("slide show %s in %s", file ? file : "", folder ? folder : "");
}
