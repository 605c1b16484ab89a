/*
 * Plain-text state file shared by the device stand-ins (stubs/modem, stubs/wlan): a list of
 * "key value" lines read whole with st_load() and written back whole with st_save(); the file is
 * named by the environment variable STATE_ENV, which the including file defines.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAXLINES 2000
static char *g_key[MAXLINES], *g_val[MAXLINES];
static int g_n;

static void st_clear(void)
{
	for (int i = 0; i < g_n; i++) { free(g_key[i]); free(g_val[i]); }
	g_n = 0;
}

static const char *st_path(void) { return getenv(STATE_ENV); }

/* Reads the file; 0 when there is none (no modem). */
static int st_load(void)
{
	const char *p = st_path();
	char line[4096];
	FILE *f;
	st_clear();
	if (!p || !(f = fopen(p, "r"))) return 0;
	while (fgets(line, sizeof line, f) && g_n < MAXLINES) {
		size_t l = strlen(line);
		while (l && (line[l - 1] == '\n' || line[l - 1] == '\r')) line[--l] = 0;
		char *sp = strchr(line, ' ');
		if (sp) *sp = 0;
		g_key[g_n] = strdup(line);
		g_val[g_n] = strdup(sp ? sp + 1 : "");
		g_n++;
	}
	fclose(f);
	return 1;
}

static void st_save(void)
{
	const char *p = st_path();
	FILE *f;
	if (!p || !(f = fopen(p, "w"))) return;
	for (int i = 0; i < g_n; i++)
		fprintf(f, "%s%s%s\n", g_key[i], (g_key[i][0] || g_val[i][0]) ? " " : "", g_val[i]);
	fclose(f);
}

static const char *st_get(const char *k, const char *def)
{
	for (int i = 0; i < g_n; i++) if (!strcmp(g_key[i], k)) return g_val[i];
	return def;
}
static long st_int(const char *k, long def) { const char *v = st_get(k, NULL); return v ? strtol(v, NULL, 0) : def; }

static void st_set(const char *k, const char *v)
{
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], k)) { free(g_val[i]); g_val[i] = strdup(v); return; }
	if (g_n < MAXLINES) { g_key[g_n] = strdup(k); g_val[g_n] = strdup(v); g_n++; }
}
static void st_setint(const char *k, long v) { char b[32]; snprintf(b, sizeof b, "%ld", v); st_set(k, b); }

static void st_add(const char *k, const char *v)
{
	if (g_n < MAXLINES) { g_key[g_n] = strdup(k); g_val[g_n] = strdup(v); g_n++; }
}
static void st_remove(int i)
{
	free(g_key[i]); free(g_val[i]);
	memmove(&g_key[i], &g_key[i + 1], (g_n - i - 1) * sizeof(char *));
	memmove(&g_val[i], &g_val[i + 1], (g_n - i - 1) * sizeof(char *));
	g_n--;
}

/* Splits a record value into at most n fields; the last takes the rest. Returns the count. */
static int fields(const char *v, char *buf, size_t bl, char **out, int n)
{
	int c = 0;
	snprintf(buf, bl, "%s", v);
	char *p = buf;
	while (c < n) {
		out[c++] = p;
		if (c == n) break;
		char *bar = strchr(p, '|');
		if (!bar) break;
		*bar = 0;
		p = bar + 1;
	}
	for (int i = c; i < n; i++) out[i] = "";
	return c;
}

/* Index of the record line of key k whose first field is the number id, or -1. */
static int rec_find(const char *k, unsigned id)
{
	for (int i = 0; i < g_n; i++)
		if (!strcmp(g_key[i], k) && strtoul(g_val[i], NULL, 10) == id) return i;
	return -1;
}
static unsigned rec_count(const char *k)
{
	unsigned c = 0;
	for (int i = 0; i < g_n; i++) if (!strcmp(g_key[i], k)) c++;
	return c;
}
static unsigned rec_free_index(const char *k)
{
	unsigned id = 1;
	while (rec_find(k, id) >= 0) id++;
	return id;
}

