/* Stand-in for SigWiz.dll, the signature-wizard library (libSigWiz.so). It records the
   signature areas that a run sets (page, rectangle, kind, group), the groups and their
   signers, the data file and the template name, and writes them out with the document:
   vpsGetSignWizToFile(V) writes <document>.sigwiz beside the document, one line each,
   and vpsGetSignWizBinBuff gives the same text. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int page, x1, y1, x2, y2, group; const char *kind; } area_t;

static area_t *areas;
static int area_count, area_cap;
static char data_file[1024], template_name[256];
static char *groups;   /* "group <name> <signer>\n" lines */

static int add_area(const char *kind, int page, int x1, int y1, int x2, int y2, int group)
{
	if (area_count == area_cap) {
		area_cap = area_cap ? area_cap * 2 : 16;
		areas = realloc(areas, area_cap * sizeof *areas);
	}
	areas[area_count++] = (area_t){ page, x1, y1, x2, y2, group, kind };
	return 1;
}

#define KIND(fn, kind) \
	int fn(int page, int x1, int y1, int x2, int y2) { return add_area(kind, page, x1, y1, x2, y2, -1); } \
	int fn##Grp(int page, int x1, int y1, int x2, int y2, unsigned short group) { return add_area(kind, page, x1, y1, x2, y2, group); }

int setSign(int page, int x1, int y1, int x2, int y2) { return add_area("Sign", page, x1, y1, x2, y2, -1); }
KIND(setSignMan, "Mandatory")
KIND(setSignOpt, "Optional")
KIND(setSignInitials, "Initials")
KIND(setSignImge, "Image")
KIND(setSignTxt, "Text")
KIND(setSignChkBox, "CheckBox")
KIND(setSignFngrPrnt, "FingerPrint")
KIND(setSignRep, "Representative")
KIND(setSignManSM, "MandatorySM")

int isSigWizInialized(void)
{
	return area_count > 0;
}

void abortSigWizSession(void)
{
	area_count = 0;
	data_file[0] = template_name[0] = 0;
	free(groups);
	groups = NULL;
}

void vpsSignWizEnd(void)
{
	abortSigWizSession();
}

int SetDataFileName(const char *name, int len)
{
	snprintf(data_file, sizeof data_file, "%.*s", len, name ? name : "");
	return 1;
}

int addNewGroupData(const char *name, const char *signer)
{
	size_t old = groups ? strlen(groups) : 0;
	size_t add = strlen(name ? name : "") + strlen(signer ? signer : "") + 16;
	groups = realloc(groups, old + add);
	groups[old] = 0;
	sprintf(groups + old, "group %s %s\n", name ? name : "", signer ? signer : "");
	return 1;
}

int addXmlTmpltNameProp(const char *name)
{
	snprintf(template_name, sizeof template_name, "%s", name ? name : "");
	return 1;
}

/* the session as text: document, template, groups, then one line per area */
static char *session_text(const char *document)
{
	size_t size = 4096 + (groups ? strlen(groups) : 0) + (size_t)area_count * 128;
	char *t = malloc(size), *p = t;
	int i;
	p += sprintf(p, "SigWiz\ndocument %s\n", document && *document ? document : data_file);
	if (template_name[0])
		p += sprintf(p, "template %s\n", template_name);
	if (groups)
		p += sprintf(p, "%s", groups);
	for (i = 0; i < area_count; i++)
		p += sprintf(p, "area page=%d kind=%s group=%d rect=%d,%d,%d,%d\n", areas[i].page, areas[i].kind,
			areas[i].group, areas[i].x1, areas[i].y1, areas[i].x2, areas[i].y2);
	return t;
}

static int write_out(const char *in, const char *out, char *err, int err_len)
{
	char path[4200];
	char *text;
	FILE *f;
	if (err && err_len > 0)
		err[0] = 0;
	if (!area_count) {
		if (err && err_len > 0)
			snprintf(err, err_len, "No signature areas were specified.");
		return 0;
	}
	snprintf(path, sizeof path, "%s.sigwiz", out && *out ? out : in);
	f = fopen(path, "w");
	if (!f) {
		if (err && err_len > 0)
			snprintf(err, err_len, "Cannot write %s", path);
		return 0;
	}
	text = session_text(out && *out ? out : in);
	fputs(text, f);
	fclose(f);
	free(text);
	return 1;
}

int vpsGetSignWizToFile(const char *in, const char *out, char *err, int err_len)
{
	return write_out(in, out, err, err_len);
}

int vpsGetSignWizToFileV(const char *in, const char *out, char *err, int err_len)
{
	return write_out(in, out, err, err_len);
}

int vpsGetSignWizBinBuff(char *buf, int *len)
{
	char *text = session_text(NULL);
	int n = (int)strlen(text);
	if (!buf)
		*len = n;
	else
		memcpy(buf, text, n < *len ? n : *len);
	free(text);
	return 1;
}
