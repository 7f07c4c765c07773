/* Windows INI file rules for the native stand-ins: see ini.h. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "ini.h"

static char *trim(char *s)
{
	char *e;
	while (*s == ' ' || *s == '\t')
		s++;
	e = s + strlen(s);
	while (e > s && isspace((unsigned char)e[-1]))
		*--e = 0;
	return s;
}

char *read_all(const char *path, size_t *len)
{
	FILE *f = fopen(path, "rb");
	long n;
	char *d;
	if (!f)
		return NULL;
	fseek(f, 0, SEEK_END);
	n = ftell(f);
	fseek(f, 0, SEEK_SET);
	d = malloc(n + 1);
	n = (long)fread(d, 1, n, f);
	d[n] = 0;
	fclose(f);
	if (len)
		*len = (size_t)n;
	return d;
}

/* copies a list of NUL-separated names ending in a double NUL, as Windows does */
static int put_list(char *buf, int size, int *used, const char *name)
{
	int n = (int)strlen(name);
	if (*used + n + 2 > size)
		return 0;
	memcpy(buf + *used, name, n + 1);
	*used += n + 1;
	buf[*used] = 0;
	return 1;
}

int ini_get(const char *section, const char *key, const char *def, char *buf, int size, const char *path)
{
	char *data, *line, *next, *cur = NULL;
	int n, used = 0, found = 0;
	if (!buf || size <= 0)
		return 0;
	buf[0] = 0;
	if (size > 1)
		buf[1] = 0;
	data = path ? read_all(path, NULL) : NULL;
	for (line = data; line && *line; line = next) {
		char *t, *eq;
		next = strchr(line, '\n');
		if (next)
			*next++ = 0;
		else
			next = line + strlen(line);
		t = trim(line);
		if (*t == '[') {
			char *e = strchr(t, ']');
			if (e)
				*e = 0;
			cur = trim(t + 1);
			if (!section && !put_list(buf, size, &used, cur))
				break;
			continue;
		}
		if (!section || !cur || strcasecmp(cur, section) != 0 || *t == ';' || !*t)
			continue;
		eq = strchr(t, '=');
		if (eq)
			*eq = 0;
		if (!key) {
			if (!put_list(buf, size, &used, trim(t)))
				break;
			continue;
		}
		if (eq && strcasecmp(trim(t), key) == 0) {
			char *v = trim(eq + 1);
			n = (int)strlen(v);
			if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) {
				v[n - 1] = 0;
				v++;
			}
			snprintf(buf, size, "%s", v);
			found = 1;
			break;
		}
	}
	free(data);
	if (!section || !key)
		return used;
	if (!found) {
		char *d = strdup(def ? def : "");
		snprintf(buf, size, "%s", trim(d));
		free(d);
	}
	return (int)strlen(buf);
}

int ini_put(const char *section, const char *key, const char *value, const char *path)
{
	char *data, *line, *next, *cur = NULL;
	int in_sec = 0, done = 0, seen = 0;
	FILE *out;
	size_t len;
	char *tmp;
	if (!section || !path)
		return 0;
	data = read_all(path, NULL);
	len = data ? strlen(data) : 0;
	tmp = malloc(strlen(path) + 8);
	sprintf(tmp, "%s.tmp~", path);
	out = fopen(tmp, "wb");
	if (!out) {
		free(data);
		free(tmp);
		return 0;
	}
	for (line = data; line && *line; line = next) {
		char *copy, *t, *eq;
		next = strchr(line, '\n');
		if (next)
			*next++ = 0;
		else
			next = line + strlen(line);
		copy = strdup(line);
		t = trim(copy);
		if (*t == '[') {
			char *e = strchr(t, ']');
			if (in_sec && !done && key && value) {
				fprintf(out, "%s=%s\n", key, value);
				done = 1;
			}
			if (e)
				*e = 0;
			cur = trim(t + 1);
			in_sec = strcasecmp(cur, section) == 0;
			seen |= in_sec;
		} else if (in_sec && (eq = strchr(t, '=')) != NULL && *t != ';') {
			*eq = 0;
			if (key && strcasecmp(trim(t), key) == 0) {
				if (value && !done)
					fprintf(out, "%s=%s\n", key, value);
				done = 1;
				free(copy);
				continue;
			}
		}
		free(copy);
		if (in_sec && !key)
			continue;
		if (in_sec && !*trim(line) && !done && key && value) {
			fprintf(out, "%s=%s\n", key, value);
			done = 1;
		}
		fprintf(out, "%s\n", line);
	}
	if (!done && key && value) {
		if (!seen)
			fprintf(out, "%s[%s]\n", len && data[len - 1] != '\n' ? "\n" : "", section);
		fprintf(out, "%s=%s\n", key, value);
	}
	fclose(out);
	free(data);
	rename(tmp, path);
	free(tmp);
	return 1;
}

const char *lib_dir(void)
{
	static char dir[4096];
	Dl_info info;
	if (!dir[0] && dladdr((void *)lib_dir, &info) && info.dli_fname) {
		char *s;
		snprintf(dir, sizeof dir, "%s", info.dli_fname);
		s = strrchr(dir, '/');
		if (s)
			s[1] = 0;
		else
			strcpy(dir, "./");
	}
	return dir;
}
