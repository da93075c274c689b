/*
 * Stand-in for the three profile (INI file) calls of KERNEL32.DLL that IniFileHandler imports:
 * GetPrivateProfileString, GetPrivateProfileInt and WritePrivateProfileString. Mono maps
 * KERNEL32.DLL to this library (see IxsaVan's App.config). It does the real work on the named
 * file: section and key names match case-insensitively, lines are key=value, and every other
 * line of the file is kept as it was. Strings arrive as UTF-8.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **line; int count; const char *eol; } Ini;

static char *trim(char *s)
{
	char *end;
	while (*s == ' ' || *s == '\t') s++;
	end = s + strlen(s);
	while (end > s && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\r')) end--;
	*end = '\0';
	return s;
}

static void load(Ini *ini, const char *file)
{
	FILE *f = fopen(file, "rb");
	char *text = NULL, *p;
	long size = 0;
	ini->line = NULL; ini->count = 0; ini->eol = "\r\n";
	if (f == NULL) return;
	fseek(f, 0, SEEK_END); size = ftell(f); fseek(f, 0, SEEK_SET);
	text = calloc(size + 1, 1);
	size = (long)fread(text, 1, size, f);
	fclose(f);
	if (size > 0 && strstr(text, "\r\n") == NULL) ini->eol = "\n";
	for (p = text; *p != '\0'; ) {
		char *nl = strchr(p, '\n');
		size_t n = nl ? (size_t)(nl - p) : strlen(p);
		if (n > 0 && p[n - 1] == '\r') n--;
		ini->line = realloc(ini->line, sizeof(char *) * (ini->count + 1));
		ini->line[ini->count] = strndup(p, n);
		ini->count++;
		p = nl ? nl + 1 : p + strlen(p);
	}
	free(text);
}

static int save(Ini *ini, const char *file)
{
	FILE *f = fopen(file, "wb");
	int i;
	if (f == NULL) return 0;
	for (i = 0; i < ini->count; i++) fprintf(f, "%s%s", ini->line[i], ini->eol);
	fclose(f);
	return 1;
}

static void release(Ini *ini)
{
	int i;
	for (i = 0; i < ini->count; i++) free(ini->line[i]);
	free(ini->line);
}

/* Whether the line is the header "[name]" of section name (of any section when name is NULL). */
static int is_section(const char *line, const char *name)
{
	char buf[1024], *s, *close;
	snprintf(buf, sizeof buf, "%s", line);
	s = trim(buf);
	if (*s != '[' || (close = strchr(s, ']')) == NULL) return 0;
	*close = '\0';
	return name == NULL || strcasecmp(trim(s + 1), name) == 0;
}

/* The line index of the section header, or -1; *end is the first line after the section. */
static int find_section(Ini *ini, const char *app, int *end)
{
	int i, start = -1;
	for (i = 0; i < ini->count; i++) {
		if (start < 0 && is_section(ini->line[i], app)) start = i;
		else if (start >= 0 && is_section(ini->line[i], NULL)) break;
	}
	*end = i;
	return start;
}

/* The line index of key within the section lines (start, end), or -1. */
static int find_key(Ini *ini, int start, int end, const char *key)
{
	char buf[1024], *eq;
	int i;
	for (i = start + 1; i < end; i++) {
		snprintf(buf, sizeof buf, "%s", ini->line[i]);
		if (buf[0] == ';' || (eq = strchr(buf, '=')) == NULL) continue;
		*eq = '\0';
		if (strcasecmp(trim(buf), key) == 0) return i;
	}
	return -1;
}

/* The value of app/key (trimmed, one pair of quotes removed) in a new string, or NULL. */
static char *read_value(const char *app, const char *key, const char *file)
{
	Ini ini;
	int start, end, at;
	char *value = NULL, *v;
	size_t n;
	if (app == NULL || key == NULL || file == NULL) return NULL;
	load(&ini, file);
	start = find_section(&ini, app, &end);
	if (start >= 0 && (at = find_key(&ini, start, end, key)) >= 0) {
		v = trim(strchr(ini.line[at], '=') + 1);
		n = strlen(v);
		if (n >= 2 && v[0] == '"' && v[n - 1] == '"') { v[n - 1] = '\0'; v++; }
		value = strdup(v);
	}
	release(&ini);
	return value;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *buf, unsigned int size, const char *file)
{
	char *value = read_value(app, key, file);
	const char *src = value ? value : (def ? def : "");
	unsigned int bytes = 0, chars = 0;
	if (size == 0) { free(value); return 0; }
	/* at most size-1 characters, never cutting a UTF-8 sequence */
	while (src[bytes] != '\0' && chars < size - 1) {
		unsigned int len = 1;
		while ((src[bytes + len] & 0xC0) == 0x80) len++;
		if (bytes + len > size - 1) break;
		bytes += len; chars++;
	}
	memcpy(buf, src, bytes);
	buf[bytes] = '\0';
	free(value);
	return chars;
}

unsigned int GetPrivateProfileInt(const char *app, const char *key, int def, const char *file)
{
	char *value = read_value(app, key, file);
	int result;
	if (value == NULL) return (unsigned int)def;
	result = atoi(value);
	free(value);
	return (unsigned int)result;
}

unsigned int WritePrivateProfileString(const char *app, const char *key, const char *value,
                                       const char *file)
{
	Ini ini;
	int start, end, at, i, ok;
	char *entry;
	if (file == NULL || app == NULL) return 0;
	load(&ini, file);
	start = find_section(&ini, app, &end);
	if (key == NULL) {
		/* the whole section goes */
		if (start >= 0) {
			for (i = start; i < end; i++) free(ini.line[i]);
			memmove(ini.line + start, ini.line + end, sizeof(char *) * (ini.count - end));
			ini.count -= end - start;
		}
	} else if ((at = start >= 0 ? find_key(&ini, start, end, key) : -1) >= 0) {
		free(ini.line[at]);
		if (value == NULL) {
			memmove(ini.line + at, ini.line + at + 1, sizeof(char *) * (ini.count - at - 1));
			ini.count--;
		} else {
			entry = malloc(strlen(key) + strlen(value) + 2);
			sprintf(entry, "%s=%s", key, value);
			ini.line[at] = entry;
		}
	} else if (value != NULL) {
		ini.line = realloc(ini.line, sizeof(char *) * (ini.count + 2));
		if (start < 0) {
			entry = malloc(strlen(app) + 3);
			sprintf(entry, "[%s]", app);
			ini.line[ini.count++] = entry;
			end = ini.count;
		} else {
			/* after the section's last non-empty line */
			while (end > start + 1 && ini.line[end - 1][strspn(ini.line[end - 1], " \t")] == '\0') end--;
		}
		entry = malloc(strlen(key) + strlen(value) + 2);
		sprintf(entry, "%s=%s", key, value);
		memmove(ini.line + end + 1, ini.line + end, sizeof(char *) * (ini.count - end));
		ini.line[end] = entry;
		ini.count++;
	}
	ok = save(&ini, file);
	release(&ini);
	return ok;
}
