/* Stand-in for the native nilibddc library, written from this project's calls (src/Module1.cs), and
 * holding only the functions that Module1 imports. It is not the real library: it keeps files, channel
 * groups, channels, their properties and values in memory, and saves and reopens them in a plain format
 * of its own (not the real library's file formats). The build compiles it with gcc into libnilibddc.so
 * (stubs/nilibddc.targets); the real library, where present, takes its place unchanged. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum { T_U8 = 5, T_I16 = 2, T_I32 = 3, T_F32 = 9, T_F64 = 10, T_STR = 23, T_TS = 30 };
enum { E_ARG = -6202, E_BADFILE = -6206, E_BADGROUP = -6207, E_BADCHAN = -6208, E_NOFILE = -6209,
       E_READONLY = -6210, E_STORAGE = -6211, E_EXISTS = -6212, E_NOPROP = -6213, E_SAVE = -6218,
       E_DUPCHAN = -6221, E_TYPE = -6222, E_PROPTYPE = -6227, E_CHANTYPE = -6228 };
enum { K_FILE, K_GROUP, K_CHAN };
static const int bad_handle[] = { E_BADFILE, E_BADGROUP, E_BADCHAN };
static const char MAGIC[] = "nilibddc stand-in file 1\n";

typedef struct { unsigned y, mo, d, h, mi, s; double ms; } ts_t;
typedef struct { char *name, *str; int type; union { double f64; float f32; short i16; int i32; unsigned char u8; ts_t ts; } v; } prop_t;
/* Properties, in the order they were made; the first member of a file, a group and a channel alike. */
typedef struct { prop_t *p; size_t n; } props_t;
typedef struct { props_t props; int type; size_t count; unsigned char *data; } chan_t;
typedef struct { props_t props; chan_t **ch; size_t n; } group_t;
typedef struct { props_t props; group_t **g; size_t n; char *path; int readOnly; } file_t;

static size_t esize(int type)
{
    switch (type) {
    case T_U8: return 1;
    case T_I16: return 2;
    case T_I32: case T_F32: return 4;
    case T_F64: return 8;
    case T_TS: return sizeof(ts_t);
    }
    return 0;
}

/* The handles in use, so that one closed or never made is refused. */
static struct { void *p; int kind; } *live;
static size_t nlive;
static void *track(void *p, int kind)
{
    live = realloc(live, (nlive + 1) * sizeof *live);
    live[nlive].p = p;
    live[nlive++].kind = kind;
    return p;
}
static void untrack(void *p)
{
    for (size_t i = 0; i < nlive; i++)
        if (live[i].p == p) { live[i] = live[--nlive]; return; }
}
static int alive(void *p, int kind)
{
    for (size_t i = 0; i < nlive; i++)
        if (live[i].p == p && live[i].kind == kind) return 1;
    return 0;
}
#define CHECK(h, kind) if (!alive(h, kind)) return bad_handle[kind]

static void *append(void *array, size_t *n, void *item)
{
    void **a = realloc(array, (*n + 1) * sizeof *a);
    a[(*n)++] = item;
    return a;
}

/* Properties */
static prop_t *find(props_t *ps, const char *name)
{
    for (size_t i = 0; i < ps->n; i++)
        if (!strcmp(ps->p[i].name, name)) return &ps->p[i];
    return NULL;
}
static void assign(prop_t *p, const void *value)
{
    if (p->type == T_STR) { free(p->str); p->str = strdup(*(const char *const *)value); }
    else memcpy(&p->v, value, esize(p->type));
}
static prop_t *add_prop(props_t *ps, const char *name, int type)
{
    ps->p = realloc(ps->p, (ps->n + 1) * sizeof *ps->p);
    prop_t *p = memset(&ps->p[ps->n++], 0, sizeof *ps->p);
    p->name = strdup(name);
    p->type = type;
    return p;
}
static void free_props(props_t *ps)
{
    for (size_t i = 0; i < ps->n; i++) { free(ps->p[i].name); free(ps->p[i].str); }
    free(ps->p);
}
static int pcreate(void *h, int kind, const char *name, int type, const void *value)
{
    CHECK(h, kind);
    if (find(h, name)) return E_ARG;
    assign(add_prop(h, name, type), value);
    return 0;
}
/* Finds a property; a type other than 0 must be the property's. */
static int plook(void *h, int kind, const char *name, int type, prop_t **p)
{
    CHECK(h, kind);
    if (!(*p = find(h, name))) return E_NOPROP;
    return type && (*p)->type != type ? E_PROPTYPE : 0;
}

/* Files, groups and channels */
static file_t *new_file(const char *path, int readOnly)
{
    file_t *f = track(calloc(1, sizeof *f), K_FILE);
    f->path = strdup(path);
    f->readOnly = readOnly;
    return f;
}
static group_t *new_group(file_t *f)
{
    group_t *g = track(calloc(1, sizeof *g), K_GROUP);
    f->g = append(f->g, &f->n, g);
    return g;
}
static chan_t *new_chan(group_t *g, int type)
{
    chan_t *c = track(calloc(1, sizeof *c), K_CHAN);
    c->type = type;
    g->ch = append(g->ch, &g->n, c);
    return c;
}
static void free_file(file_t *f)
{
    for (size_t i = 0; i < f->n; i++) {
        group_t *g = f->g[i];
        for (size_t j = 0; j < g->n; j++) {
            untrack(g->ch[j]);
            free_props(&g->ch[j]->props);
            free(g->ch[j]->data);
            free(g->ch[j]);
        }
        untrack(g);
        free_props(&g->props);
        free(g->ch);
        free(g);
    }
    untrack(f);
    free_props(&f->props);
    free(f->g);
    free(f->path);
    free(f);
}

/* The plain file format: the magic line, then sizes as size_t, strings as size and bytes, values as
 * their bytes: the file's properties and groups, each group's properties and channels, each channel's
 * type, properties, count and values. */
static void wsize(FILE *out, size_t n) { fwrite(&n, sizeof n, 1, out); }
static void wstr(FILE *out, const char *s) { wsize(out, strlen(s)); fputs(s, out); }
static void wprops(FILE *out, props_t *ps)
{
    wsize(out, ps->n);
    for (size_t i = 0; i < ps->n; i++) {
        prop_t *p = &ps->p[i];
        wstr(out, p->name);
        wsize(out, p->type);
        if (p->type == T_STR) wstr(out, p->str);
        else fwrite(&p->v, esize(p->type), 1, out);
    }
}

static int failed;
static void rbytes(FILE *in, void *p, size_t n) { if (!failed && fread(p, 1, n, in) != n) failed = 1; }
static size_t rsize(FILE *in) { size_t n = 0; rbytes(in, &n, sizeof n); return n; }
static char *rstr(FILE *in)
{
    size_t n = rsize(in);
    char *s = calloc(1, failed ? 1 : n + 1);
    rbytes(in, s, n);
    return s;
}
static void rprops(FILE *in, props_t *ps)
{
    for (size_t i = 0, n = rsize(in); i < n && !failed; i++) {
        char *name = rstr(in);
        prop_t *p = add_prop(ps, name, (int)rsize(in));
        free(name);
        if (p->type == T_STR) p->str = rstr(in);
        else rbytes(in, &p->v, esize(p->type));
    }
}

int DDC_CreateFile(const char *filePath, const char *fileType, const char *name, const char *description,
                   const char *title, const char *author, file_t **file)
{
    FILE *existing = fopen(filePath, "rb");
    if (existing) { fclose(existing); return E_EXISTS; }
    file_t *f = new_file(filePath, 0);
    pcreate(f, K_FILE, "name", T_STR, &name);
    pcreate(f, K_FILE, "description", T_STR, &description);
    pcreate(f, K_FILE, "title", T_STR, &title);
    pcreate(f, K_FILE, "author", T_STR, &author);
    *file = f;
    return 0;
}

int DDC_OpenFileEx(const char *filePath, const char *fileType, int readOnly, file_t **file)
{
    FILE *in = fopen(filePath, "rb");
    if (!in) return E_NOFILE;
    char magic[sizeof MAGIC] = "";
    failed = 0;
    rbytes(in, magic, sizeof MAGIC - 1);
    failed |= strcmp(magic, MAGIC) != 0;
    file_t *f = new_file(filePath, readOnly);
    rprops(in, &f->props);
    for (size_t i = 0, n = rsize(in); i < n && !failed; i++) {
        group_t *g = new_group(f);
        rprops(in, &g->props);
        for (size_t j = 0, m = rsize(in); j < m && !failed; j++) {
            chan_t *c = new_chan(g, (int)rsize(in));
            rprops(in, &c->props);
            c->count = rsize(in);
            c->data = failed ? NULL : malloc(c->count * esize(c->type));
            rbytes(in, c->data, c->count * esize(c->type));
        }
    }
    fclose(in);
    if (failed) { free_file(f); return E_STORAGE; }
    *file = f;
    return 0;
}

int DDC_SaveFile(file_t *f)
{
    CHECK(f, K_FILE);
    if (f->readOnly) return E_READONLY;
    FILE *out = fopen(f->path, "wb");
    if (!out) return E_SAVE;
    fputs(MAGIC, out);
    wprops(out, &f->props);
    wsize(out, f->n);
    for (size_t i = 0; i < f->n; i++) {
        group_t *g = f->g[i];
        wprops(out, &g->props);
        wsize(out, g->n);
        for (size_t j = 0; j < g->n; j++) {
            chan_t *c = g->ch[j];
            wsize(out, c->type);
            wprops(out, &c->props);
            wsize(out, c->count);
            fwrite(c->data, esize(c->type), c->count, out);
        }
    }
    return fclose(out) ? E_SAVE : 0;
}

int DDC_CloseFile(file_t *f)
{
    CHECK(f, K_FILE);
    free_file(f);
    return 0;
}

int DDC_AddChannelGroup(file_t *f, const char *name, const char *description, group_t **channelGroup)
{
    CHECK(f, K_FILE);
    group_t *g = new_group(f);
    pcreate(g, K_GROUP, "name", T_STR, &name);
    pcreate(g, K_GROUP, "description", T_STR, &description);
    *channelGroup = g;
    return 0;
}

int DDC_AddChannel(group_t *g, int dataType, const char *name, const char *description, const char *unitString,
                   chan_t **channel)
{
    CHECK(g, K_GROUP);
    for (size_t i = 0; i < g->n; i++) {
        prop_t *other = find(&g->ch[i]->props, "name");
        if (other && other->type == T_STR && !strcmp(other->str, name)) return E_DUPCHAN;
    }
    chan_t *c = new_chan(g, dataType);
    pcreate(c, K_CHAN, "name", T_STR, &name);
    pcreate(c, K_CHAN, "description", T_STR, &description);
    pcreate(c, K_CHAN, "unit_string", T_STR, &unitString);
    *channel = c;
    return 0;
}

int DDC_GetNumChannelGroups(file_t *f, unsigned *numChannelGroups)
{
    CHECK(f, K_FILE);
    *numChannelGroups = (unsigned)f->n;
    return 0;
}

int DDC_GetChannelGroups(file_t *f, group_t **channelGroupsBuf, size_t numChannelGroups)
{
    CHECK(f, K_FILE);
    for (size_t i = 0; i < numChannelGroups && i < f->n; i++) channelGroupsBuf[i] = f->g[i];
    return 0;
}

int DDC_GetNumChannels(group_t *g, unsigned *numChannels)
{
    CHECK(g, K_GROUP);
    *numChannels = (unsigned)g->n;
    return 0;
}

int DDC_GetChannels(group_t *g, chan_t **channelsBuf, size_t numChannels)
{
    CHECK(g, K_GROUP);
    for (size_t i = 0; i < numChannels && i < g->n; i++) channelsBuf[i] = g->ch[i];
    return 0;
}

int DDC_GetDataType(chan_t *c, int *dataType)
{
    CHECK(c, K_CHAN);
    *dataType = c->type;
    return 0;
}

/* Channel values */
#define TS_IN unsigned *y, unsigned *mo, unsigned *d, unsigned *hh, unsigned *mi, unsigned *s, double *ms
#define TS_ARGS y, mo, d, hh, mi, s, ms
#define APPEND ((size_t)-1)
#define SET ((size_t)-2)
static void ts_out(const ts_t *t, size_t i, TS_IN, unsigned *weekDay)
{
    static const unsigned shift[] = { 0, 3, 2, 5, 0, 3, 5, 1, 4, 6, 2, 4 };
    unsigned year = t->y - (t->mo < 3);
    y[i] = t->y; mo[i] = t->mo; d[i] = t->d; hh[i] = t->h; mi[i] = t->mi; s[i] = t->s; ms[i] = t->ms;
    weekDay[i] = t->mo >= 1 && t->mo <= 12 ? (year + year / 4 - year / 100 + year / 400 + shift[t->mo - 1] + t->d) % 7 : 0;
}
/* Checks the channel and finds where n values go or come from: at the end for APPEND, in place of all
 * values for SET, else the values held from index at on. */
static int place(chan_t *c, int timestamps, size_t at, size_t n, unsigned char **values)
{
    CHECK(c, K_CHAN);
    if (c->type == T_STR) return E_TYPE;
    if ((c->type == T_TS) != timestamps) return E_CHANTYPE;
    if (at == SET) c->count = 0;
    if (at >= SET) at = c->count;
    else if (at + n > c->count) return E_ARG;
    size_t size = esize(c->type);
    if (at + n > c->count) { c->data = realloc(c->data, (at + n) * size); c->count = at + n; }
    *values = c->data + at * size;
    return 0;
}
static int put(chan_t *c, size_t at, const void *values, size_t n)
{
    unsigned char *to;
    int r = place(c, 0, at, n, &to);
    if (!r) memcpy(to, values, n * esize(c->type));
    return r;
}
static int put_ts(chan_t *c, size_t at, TS_IN, size_t n)
{
    unsigned char *to;
    int r = place(c, 1, at, n, &to);
    for (size_t i = 0; !r && i < n; i++) ((ts_t *)to)[i] = (ts_t){ y[i], mo[i], d[i], hh[i], mi[i], s[i], ms[i] };
    return r;
}

int DDC_AppendDataValues(chan_t *c, const void *values, size_t n) { return put(c, APPEND, values, n); }
int DDC_SetDataValues(chan_t *c, const void *values, size_t n) { return put(c, SET, values, n); }
int DDC_ReplaceDataValues(chan_t *c, size_t at, const void *values, size_t n) { return put(c, at, values, n); }
int DDC_GetDataValues(chan_t *c, size_t at, size_t n, void *values)
{
    unsigned char *from;
    int r = place(c, 0, at, n, &from);
    if (!r) memcpy(values, from, n * esize(c->type));
    return r;
}
int DDC_AppendDataValuesTimestampComponents(chan_t *c, TS_IN, size_t n) { return put_ts(c, APPEND, TS_ARGS, n); }
int DDC_SetDataValuesTimestampComponents(chan_t *c, TS_IN, size_t n) { return put_ts(c, SET, TS_ARGS, n); }
int DDC_ReplaceDataValuesTimestampComponents(chan_t *c, size_t at, TS_IN, size_t n) { return put_ts(c, at, TS_ARGS, n); }
int DDC_GetDataValuesTimestampComponents(chan_t *c, size_t at, size_t n, TS_IN, unsigned *weekDay)
{
    unsigned char *from;
    int r = place(c, 1, at, n, &from);
    for (size_t i = 0; !r && i < n; i++) ts_out((ts_t *)from + i, i, TS_ARGS, weekDay);
    return r;
}

/* Properties of files, groups and channels: one set of functions for each level */
static int pset(void *h, int kind, const char *name, int type, const void *value)
{
    prop_t *p;
    int r = plook(h, kind, name, type, &p);
    if (!r) assign(p, value);
    return r;
}
static int pget(void *h, int kind, const char *name, void *value, size_t size)
{
    prop_t *p;
    int r = plook(h, kind, name, 0, &p);
    if (r) return r;
    if (p->type == T_STR || p->type == T_TS) return E_PROPTYPE;
    if (size < esize(p->type)) return E_ARG;
    memcpy(value, &p->v, esize(p->type));
    return 0;
}
static int pstring(void *h, int kind, const char *name, char *value, size_t size)
{
    prop_t *p;
    int r = plook(h, kind, name, T_STR, &p);
    if (r) return r;
    if (size <= strlen(p->str)) return E_ARG;
    strcpy(value, p->str);
    return 0;
}
static int plength(void *h, int kind, const char *name, unsigned *length)
{
    prop_t *p;
    int r = plook(h, kind, name, T_STR, &p);
    if (!r) *length = (unsigned)strlen(p->str);
    return r;
}
static int ptime(void *h, int kind, const char *name, TS_IN, unsigned *weekDay)
{
    prop_t *p;
    int r = plook(h, kind, name, T_TS, &p);
    if (!r) ts_out(&p->v.ts, 0, TS_ARGS, weekDay);
    return r;
}
static int ptype(void *h, int kind, const char *name, int *type)
{
    prop_t *p;
    int r = plook(h, kind, name, 0, &p);
    if (!r) *type = p->type;
    return r;
}
static int pcount(void *h, int kind, unsigned *n)
{
    CHECK(h, kind);
    *n = (unsigned)((props_t *)h)->n;
    return 0;
}
static int pname(void *h, int kind, size_t index, char *name, size_t *length, size_t size)
{
    CHECK(h, kind);
    props_t *ps = h;
    if (index >= ps->n) return E_ARG;
    if (length) *length = strlen(ps->p[index].name);
    else if (size <= strlen(ps->p[index].name)) return E_ARG;
    else strcpy(name, ps->p[index].name);
    return 0;
}

#define TYPED(L, K, N, CT, T) \
    int DDC_Create##L##Property##N(void *h, const char *p, CT v) { return pcreate(h, K, p, T, &v); } \
    int DDC_Set##L##Property##N(void *h, const char *p, CT v) { return pset(h, K, p, T, &v); }
#define TS_VALUE unsigned y, unsigned mo, unsigned d, unsigned hh, unsigned mi, unsigned s, double ms
#define LEVEL(L, K) \
    TYPED(L, K, String, const char *, T_STR) TYPED(L, K, Double, double, T_F64) TYPED(L, K, Float, float, T_F32) \
    TYPED(L, K, Int16, short, T_I16) TYPED(L, K, Int32, int, T_I32) TYPED(L, K, UInt8, unsigned char, T_U8) \
    int DDC_Create##L##PropertyTimestampComponents(void *h, const char *p, TS_VALUE) \
    { ts_t t = { y, mo, d, hh, mi, s, ms }; return pcreate(h, K, p, T_TS, &t); } \
    int DDC_Set##L##PropertyTimestampComponents(void *h, const char *p, TS_VALUE) \
    { ts_t t = { y, mo, d, hh, mi, s, ms }; return pset(h, K, p, T_TS, &t); } \
    int DDC_Get##L##Property(void *h, const char *p, void *v, size_t n) { return pget(h, K, p, v, n); } \
    int DDC_Get##L##PropertyString(void *h, const char *p, char *v, size_t n) { return pstring(h, K, p, v, n); } \
    int DDC_Get##L##StringPropertyLength(void *h, const char *p, unsigned *n) { return plength(h, K, p, n); } \
    int DDC_Get##L##PropertyTimestampComponents(void *h, const char *p, TS_IN, unsigned *w) \
    { return ptime(h, K, p, TS_ARGS, w); } \
    int DDC_Get##L##PropertyType(void *h, const char *p, int *t) { return ptype(h, K, p, t); } \
    int DDC_GetNum##L##Properties(void *h, unsigned *n) { return pcount(h, K, n); } \
    int DDC_Get##L##PropertyNameLengthFromIndex(void *h, size_t i, size_t *n) { return pname(h, K, i, NULL, n, 0); } \
    int DDC_Get##L##PropertyNameFromIndex(void *h, size_t i, char *v, size_t n) { return pname(h, K, i, v, NULL, n); }

LEVEL(File, K_FILE)
LEVEL(ChannelGroup, K_GROUP)
LEVEL(Channel, K_CHAN)
