/* Stand-in for the staging library (cstage.dll), built as libcstage.so. It answers from the small
   schema data set in schemas.h; the staging arithmetic is not rebuilt (see stage()).

   Result codes of CalculateStaging_Decsribe / CalculateStaging_V1: 0 staged; 1 no schema for the
   card's site, histology and SSF25 (also when a discriminator is still needed); 2 an input code is
   not in its table. On 1 and 2 the derived fields are left blank and GetErrorMessage says why.
   Inputs checked (by staging and ValidateInputs_Describe): tables 1-9 and SSF1-SSF24 (V1 card:
   SSF1-SSF6) that have rows; SSF25 only selects the schema. A V1 code shorter than the V2 field
   (extension, nodes) is the first row whose code starts with it ("10" is "100", "99" is "999").

   GetDisplayCode lists (the display numbers of StageVariable): 1 T, 3 N, 5 M, 7 stage group
   (6th-edition storage codes); 8 T, 10 N, 12 M, 14 stage group (7th-edition storage codes);
   2, 4, 6, 9, 11, 13 descriptors; 18 and 22 summary stage. Other lists and codes give "".

   Tables: every schema has tables 1..34 (GetNumTables_Describe = 34). ID: schema abbreviation and
   two-digit number ("LUN02"); revision date: the schema's; currency 1 when the table applies to
   the schema (an input, or a non-blank subtitle), else 0; role 1 input, 2 site-specific factor,
   3 schema discriminator; usage 1 when the table has rows (codes are checked), else 0.

   Schema ID file (SetupSchemaIDTable): one mapping row per line,
       <site low> <site high> <histology low> <histology high> <SSF25 code or *> <schema number>
   e.g. "C340 C349 8000 9989 * 1" or "C111 C111 8000 9989 010 2"; '*' means site and histology fix
   the schema. Lines that do not read so (comments, blank lines) are skipped. Rows are tried in
   order: the first whose ranges hold the site and histology and whose code is '*' or equals the
   SSF25 gives the schema; when rows matched only on site and histology the answer is the smallest
   such schema number * 65536 (discriminator needed); else 0. A dot in the site is ignored. With
   loadDefaults the file's rows follow the built-in ones (schemas.h), else they replace them. File ""
   reads schemaidinfo.xml beside this library, or restores the built-in rows when there is none. A
   file that cannot be opened sets GetErrorMessage and keeps the current rows.

   SetBaselineCSValues(_V1) sets every input and SSF with rows (of the card's schema; with no schema
   the inputs 1-9) to its table's last row, the "unknown" code. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "schemas.h"

#define NS ((int)(sizeof schemas / sizeof schemas[0]))

typedef struct { char slo[5], shi[5]; int hlo, hhi; char disc[4]; int schema; } MapRow;

static MapRow map[64];
static int nmap;
static char err[512], info[1024], ids[NS][34][8], ssf_titles[24][32], vals[108][8];

/* Card layouts: offset and length of variables 1-9 and 100-107; SSFn at 43 (V1: 31) + 3*(n-1). */
static const short v2in[9][2] = {{25,3},{28,3},{31,1},{32,3},{35,1},{36,2},{38,2},{40,2},{42,1}};
static const short v1in[9][2] = {{14,3},{17,2},{20,1},{21,2},{23,1},{24,2},{26,2},{28,2},{30,1}};
static const short other[8][2] = {{0,4},{4,4},{9,1},{10,1},{11,3},{14,1},{15,4},{19,6}};
/* Derived fields: t, tdescr, n, ndescr, m, mdescr, ajcc, ss77, ss2000, then the ajcc7 ones. */
static const short stor_v2[16] = {118,120,121,123,124,126,127,129,130,131,134,135,138,139,142,143};
static const short stor_v1[16] = {173,176,179,182,185,188,191,194,197,200,203,206,209,212,215,218};
static const char stor_len[16] = {2,1,2,1,2,1,2,1,1,3,1,3,1,3,1,3};

static int field(int v1, int var, int *len)
{
  const short (*in)[2] = v1 ? v1in : v2in;
  if ((unsigned)(var - 1) < 9) { *len = in[var - 1][1]; return in[var - 1][0]; }
  if (var >= 10 && var <= (v1 ? 15 : 34)) { *len = 3; return (v1 ? 31 : 43) + 3 * (var - 10); }
  if (var >= 100 && var <= (v1 ? 104 : 107)) { *len = other[var - 100][1]; return other[var - 100][0]; }
  return -1;
}

/* Copies up to n characters of s (stopping at its end) into d without surrounding blanks. */
static char *trim(char *d, const char *s, int n)
{
  int i = 0, j;
  while (i < n && s[i] == ' ') i++;
  for (j = 0; i < n && s[i]; i++) d[j++] = s[i];
  while (j > 0 && d[j - 1] == ' ') j--;
  d[j] = 0;
  return d;
}

static void put(char *card, int off, int len, const char *s)
{
  int i;
  for (i = 0; i < len; i++) card[off + i] = *s ? *s++ : ' ';
}

static const Tab *tab_of(int s, int t)
{
  const Tab *p;
  if (s < 1 || s > NS) return 0;
  for (p = schemas[s - 1].tabs; p->num; p++)
    if (p->num == t) return p;
  return 0;
}

/* The rows of table t of schema s (the inputs' shared rows also without a schema), 0 for none. */
static const Row *rows_of(int s, int t)
{
  const Tab *p = tab_of(s, t);
  const Row *r = p ? p->rows : (t >= 1 && t <= 9 ? common[t - 1].rows : 0);
  return r && r->code ? r : 0;
}

static int count(const char *const *list, int max)
{
  int n = 0;
  while (n < max && list[n]) n++;
  return n;
}

static const Row *find_row(int s, int t, const char *code)
{
  const Row *r = rows_of(s, t);
  char c[8];
  trim(c, code, 7);
  for (; r && r->code; r++)
    if (!strcmp(r->code, c)) return r;
  return 0;
}

/* The row of a card's input variable, or 0. */
static const Row *card_row(const char *card, int v1, int s, int var)
{
  char c[8];
  int len, off = field(v1, var, &len), full;
  const Row *r;
  field(0, var, &full);
  memcpy(c, card + off, len);
  c[len] = 0;
  if (len == full) return find_row(s, var, c);
  for (r = rows_of(s, var); r && r->code; r++)
    if (!strncmp(r->code, c, len)) return r;
  return 0;
}

/* Counts the card's invalid inputs of schema s, setting their bits when flags are given. */
static int check(const char *card, int v1, int s, unsigned *input_flags, unsigned *ssf_flags)
{
  int var, n = 0;
  if (input_flags) *input_flags = 0;
  if (ssf_flags) *ssf_flags = 0;
  for (var = 1; var <= (v1 ? 15 : 33); var++) {
    if (!rows_of(s, var) || card_row(card, v1, s, var)) continue;
    n++;
    if (var <= 9 && input_flags) *input_flags |= 1u << (var - 1);
    if (var >= 10 && ssf_flags) *ssf_flags |= 1u << (var - 10);
  }
  return n;
}

static const char *col2(const char *card, int v1, int s, int var)
{
  const Row *r = card_row(card, v1, s, var);
  return r ? r->col2 : "";
}

/* The 7th-edition storage code of a 6th-edition one, from the display data. */
static const char *ed7(char kind, const char *stor6)
{
  const Disp *d;
  for (d = disps; d->kind; d++)
    if (d->kind == kind && !strcmp(d->stor6, stor6)) return d->stor7;
  return "";
}

static int is(const char *a, const char *b) { return !strcmp(a, b); }

/* Not the staging arithmetic, a plain rule on the T, N and M storage codes. Stage group: M1 -> IV;
   else any of T, N, M unknown -> UNK; else N1-N3 -> III; else Tis -> 0, T0/T1 -> I, T2 -> II,
   T3/T4 -> III. Summary stage (SS77 and SS2000 alike): M1 -> 7; any unknown -> 9; N1-N3 -> 4 with
   T3/T4, else 3; T3/T4 -> 2; Tis -> 0; else 1. */
static void stage(char *card, int v1, int s)
{
  const char *f[16], *t, *n, *m;
  const short *off = v1 ? stor_v1 : stor_v2;
  int i, unknown;
  f[0] = t = col2(card, v1, s, 2); f[1] = col2(card, v1, s, 3);
  f[2] = n = col2(card, v1, s, 4); f[3] = col2(card, v1, s, 5);
  f[4] = m = col2(card, v1, s, 8); f[5] = col2(card, v1, s, 9);
  unknown = is(t, "99") || is(n, "99") || is(m, "99");
  f[6] = is(m, "10") ? "40" : unknown ? "99" : !is(n, "00") ? "30" : is(t, "05") ? "00"
       : t[0] <= '1' ? "10" : t[0] == '2' ? "20" : "30";
  f[7] = f[8] = is(m, "10") ? "7" : unknown ? "9" : !is(n, "00") ? (t[0] >= '3' ? "4" : "3")
       : t[0] >= '3' ? "2" : is(t, "05") ? "0" : "1";
  f[9] = ed7('T', t); f[10] = f[1]; f[11] = ed7('N', n); f[12] = f[3];
  f[13] = ed7('M', m); f[14] = f[5]; f[15] = ed7('G', f[6]);
  for (i = 0; i < 16; i++) put(card, off[i], stor_len[i], f[i]);
}

int GetSchemaNumber_Describe(const char *hist, const char *site, const char *ssf25)
{
  char st[5], h[5], d[4];
  int i, j, hv, group = 0;
  for (i = j = 0; site[i] && j < 4; i++)
    if (site[i] != '.') st[j++] = site[i];
  st[j] = 0;
  hv = atoi(trim(h, hist, 4));
  trim(d, ssf25, 3);
  for (i = 0; i < nmap; i++) {
    if (strcmp(st, map[i].slo) < 0 || strcmp(st, map[i].shi) > 0 || hv < map[i].hlo || hv > map[i].hhi) continue;
    if (!map[i].disc[0] || is(map[i].disc, d)) return map[i].schema;
    if (!group || map[i].schema < group) group = map[i].schema;
  }
  return group * 65536;
}

static int staging(char *card, int v1)
{
  char h[5], st[5], d[4];
  int i, bad, s = GetSchemaNumber_Describe(trim(h, card, 4), trim(st, card + 4, 4), v1 ? "" : trim(d, card + 115, 3));
  const short *off = v1 ? stor_v1 : stor_v2;
  err[0] = 0;
  for (i = 0; i < 16; i++) put(card, off[i], stor_len[i], "");
  if (s < 1 || s > NS) {
    snprintf(err, sizeof err, "No schema for site '%s', histology '%s'%s", st, h, s ? ": a discriminator (SSF25) is needed" : "");
    return 1;
  }
  if ((bad = check(card, v1, s, 0, 0)) > 0) {
    snprintf(err, sizeof err, "%d input code(s) not valid for schema %s", bad, schemas[s - 1].name);
    return 2;
  }
  stage(card, v1, s);
  return 0;
}

static void baseline(char *card, int v1)
{
  char h[5], st[5], d[4];
  int var, off, len, s = GetSchemaNumber_Describe(trim(h, card, 4), trim(st, card + 4, 4), v1 ? "" : trim(d, card + 115, 3));
  const Row *r;
  for (var = 1; var <= (v1 ? 15 : 33); var++)
    if ((r = rows_of(s, var))) {
      while (r[1].code) r++;
      off = field(v1, var, &len);
      put(card, off, len, r->code);
    }
}

static const char *getvar(const char *card, int v1, int var)
{
  int len, off = field(v1, var, &len);
  if (off < 0) return "";
  memcpy(vals[var], card + off, len);
  vals[var][len] = 0;
  return vals[var];
}

static void setvar(char *card, int v1, int var, const char *value)
{
  int len, off = field(v1, var, &len);
  if (off >= 0) put(card, off, len, value);
}

static int defaults(MapRow *m)
{
  int s;
  for (s = 0; s < NS; s++) {
    strcpy(m[s].slo, schemas[s].site_lo); strcpy(m[s].shi, schemas[s].site_hi);
    m[s].hlo = atoi(schemas[s].hist_lo); m[s].hhi = atoi(schemas[s].hist_hi);
    strcpy(m[s].disc, schemas[s].disc); m[s].schema = s + 1;
  }
  return NS;
}

__attribute__((constructor)) static void init(void)
{
  int s, t;
  for (s = 0; s < NS; s++) {
    for (t = 0; t < 34; t++) snprintf(ids[s][t], sizeof ids[s][t], "%s%02d", schemas[s].abbr, t + 1);
    snprintf(info + strlen(info), sizeof info - strlen(info), "%s%s|%s|%s|%s|%d", s ? "^" : "", schemas[s].name,
             schemas[s].site_lo, schemas[s].hist_lo, schemas[s].disc[0] ? schemas[s].disc : "   ", schemas[s].disc[0] != 0);
  }
  for (t = 0; t < 24; t++) snprintf(ssf_titles[t], sizeof ssf_titles[t], "CS Site-Specific Factor %d", t + 1);
  nmap = defaults(map);
}

void SetupSchemaIDTable(const char *file, unsigned char loadDefaults)
{
  static MapRow rows[64];
  char line[256], path[4096], disc[8];
  Dl_info dl;
  FILE *f;
  int n;
  MapRow *r;
  if (!file || !*file) {
    path[0] = 0;
    if (dladdr((void *)SetupSchemaIDTable, &dl) && dl.dli_fname) snprintf(path, sizeof path, "%s", dl.dli_fname);
    if (strrchr(path, '/')) strcpy(strrchr(path, '/') + 1, "schemaidinfo.xml");
    else strcpy(path, "schemaidinfo.xml");
    if (!(f = fopen(path, "r"))) { nmap = defaults(map); err[0] = 0; return; }
  } else if (!(f = fopen(file, "r"))) {
    snprintf(err, sizeof err, "Cannot read the Schema ID file '%s'", file);
    return;
  }
  n = loadDefaults ? defaults(rows) : 0;
  while (n < 64 && fgets(line, sizeof line, f)) {
    r = &rows[n];
    if (sscanf(line, "%4s %4s %d %d %3s %d", r->slo, r->shi, &r->hlo, &r->hhi, disc, &r->schema) != 6) continue;
    strcpy(r->disc, is(disc, "*") ? "" : disc);
    n++;
  }
  fclose(f);
  memcpy(map, rows, sizeof rows);
  nmap = n;
  err[0] = 0;
}

/* Shared */
const char *GetVersion(void) { return "020550"; }
const char *GetTimeStamp_Describe(void) { return __DATE__ " " __TIME__; }
const char *GetAllSchemaIdentifyingInfo(void) { return info; }
int GetNumSchemas_Describe(void) { return NS; }
const char *GetErrorMessage(void) { return err; }
unsigned char IsCodeValid_Describe(int schema, int field, const char *code) { return schema >= 1 && schema <= NS && find_row(schema, field, code); }
int GetTableNumber_Describe(int var) { return var >= 1 && var <= 34 ? var : -1; }

/* V2 card */
int CalculateStaging_Decsribe(char *card) { return staging(card, 0); }
int ClearCacheDataCard(char *card) { memset(card, ' ', 3360); return 0; }
const char *GetVarValue(const char *card, int var) { return getvar(card, 0, var); }
void SetVarValue(char *card, int var, const char *value) { setvar(card, 0, var, value); }
void SetBaselineCSValues(char *card) { baseline(card, 0); }
int GetVarLength(int var) { int len; return field(0, var, &len) < 0 ? -1 : len; }
int ValidateInputs_Describe(int schema, const char *card, unsigned *input_flags, unsigned *ssf_flags)
{
  return schema < 1 || schema > NS ? -1 : check(card, 0, schema, input_flags, ssf_flags);
}

/* V1 card */
int CalculateStaging_V1(char *card) { return staging(card, 1); }
const char *GetVarValue_V1(const char *card, int var) { return getvar(card, 1, var); }
void SetVarValue_V1(char *card, int var, const char *value) { setvar(card, 1, var, value); }
void SetBaselineCSValues_V1(char *card) { baseline(card, 1); }

/* Schemas */
#define SCHEMA(s) ((s) >= 1 && (s) <= NS)
const char *GetSchemaTitle(int s) { return SCHEMA(s) ? schemas[s - 1].title : ""; }
const char *GetSchemaSubTitle(int s) { return SCHEMA(s) ? schemas[s - 1].subtitle : ""; }
const char *GetSchemaSiteSummary(int s) { return SCHEMA(s) ? schemas[s - 1].summary : ""; }
const char *GetSchemaRevisionDate_Describe(int s) { return SCHEMA(s) ? schemas[s - 1].date : ""; }
int GetNumSchemaNotes_Describe(int s) { return SCHEMA(s) ? count(schemas[s - 1].notes, 3) : 0; }
const char *GetSchemaNote(int s, int n)
{
  return n >= 1 && n <= GetNumSchemaNotes_Describe(s) ? schemas[s - 1].notes[n - 1] : "";
}

/* Tables */
#define TABLE(s, t) (SCHEMA(s) && (t) >= 1 && (t) <= 34)
static const char *subtitle(int s, int t) { return t <= 9 ? common[t - 1].subtitle : schemas[s - 1].ssf[t - 10] ? schemas[s - 1].ssf[t - 10] : ""; }
int GetNumTables_Describe(int s) { return SCHEMA(s) ? 34 : 0; }
const char *GetTableID(int s, int t) { return TABLE(s, t) ? ids[s - 1][t - 1] : ""; }
const char *GetTableTitle(int s, int t)
{
  return !TABLE(s, t) ? "" : common[t - 1].title ? common[t - 1].title : ssf_titles[t - 10];
}
const char *GetTableSubTitle(int s, int t) { return TABLE(s, t) ? subtitle(s, t) : ""; }
const char *GetTablePattern(int s, int t) { return TABLE(s, t) ? common[t - 1].pattern : ""; }
const char *GetTableRevisionDate(int s, int t) { return TABLE(s, t) ? schemas[s - 1].date : ""; }
int GetTableCurrency(int s, int t) { return TABLE(s, t) ? subtitle(s, t)[0] != 0 : -1; }
int GetTableRole(int s, int t) { return TABLE(s, t) ? common[t - 1].role : -1; }
int GetTableUsage(int s, int t) { return TABLE(s, t) ? rows_of(s, t) != 0 : -1; }
int GetNumberTableNotes_Describe(int s, int t) { const Tab *p = tab_of(s, t); return p ? count(p->notes, 3) : 0; }
int GetNumberTableFootnotes_Describe(int s, int t) { const Tab *p = tab_of(s, t); return p ? count(p->foot, 3) : 0; }
const char *GetTableNote(int s, int t, int n)
{
  return n >= 1 && n <= GetNumberTableNotes_Describe(s, t) ? tab_of(s, t)->notes[n - 1] : "";
}
const char *GetTableFootnote(int s, int t, int n)
{
  return n >= 1 && n <= GetNumberTableFootnotes_Describe(s, t) ? tab_of(s, t)->foot[n - 1] : "";
}
int GetNumRows_Describe(int s, int t)
{
  const Row *r = TABLE(s, t) ? rows_of(s, t) : 0;
  int n = 0;
  while (r && r[n].code) n++;
  return n;
}
const char *GetCodeString_Describe(int s, int t, int row, int col)
{
  const Row *r;
  if (row < 1 || row > GetNumRows_Describe(s, t)) return "";
  r = &rows_of(s, t)[row - 1];
  return col == 1 ? r->code : col == 2 ? r->col2 : "";
}
const char *GetDescriptionString_Describe(int s, int t, int row)
{
  return row >= 1 && row <= GetNumRows_Describe(s, t) ? rows_of(s, t)[row - 1].desc : "";
}
const char *GetCodeColumnHeader_Describe(int s, int t, int col)
{
  return !TABLE(s, t) ? "" : col == 1 ? "Code" : col == 2 ? common[t - 1].hdr2 : "";
}
const char *GetDescriptionColHeader_Describe(int s, int t) { return TABLE(s, t) ? "Description" : ""; }
const char *GetDisplayCode(int list, const char *storage)
{
  static const char kinds[] = " TDNDMDGTDNDMDG   S   S";
  const Disp *d;
  char c[8];
  if (list < 1 || list > 22 || kinds[list] == ' ') return "";
  trim(c, storage, 7);
  for (d = disps; d->kind; d++)
    if (d->kind == kinds[list] && is(list >= 8 && list <= 14 ? d->stor7 : d->stor6, c)) return d->disp;
  return "";
}
