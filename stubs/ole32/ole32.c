/*
 * A stand-in that replaces Windows' ole32.dll for this program under Mono.
 * It exports the structured-storage calls the program makes (StgIsStorageFile,
 * StgOpenStorage, StgCreateDocfile) and hands the work to libgsf: compound
 * files are read with GsfInfileMSOle and written with GsfOutfileMSOle.
 *
 * Mono ignores PreserveSig=false on a DllImport and passes no out pointer, so
 * StgOpenStorage and StgCreateDocfile return the IStorage pointer itself, NULL
 * on failure. On COM interface methods Mono uses the HRESULT-plus-out-pointer
 * form, so IStorage, IStream and IEnumSTATSTG are real COM objects; they share
 * one object layout. Every child holds a reference on its parent, so a written
 * package's root is closed, and the file saved, when the last of them is
 * released. Members the program does not call answer E_NOTIMPL.
 */
#include <stdint.h>
#include <string.h>
#include <gsf/gsf.h>

typedef int32_t HRESULT;
typedef struct { uint32_t a; uint16_t b, c; uint8_t d[8]; } GUID;
typedef void (*Fn) (void);

#define S_OK			0
#define S_FALSE			1
#define E_NOTIMPL		((HRESULT) 0x80004001)
#define E_NOINTERFACE		((HRESULT) 0x80004002)
#define STG_E_INVALIDFUNCTION	((HRESULT) 0x80030001)
#define STG_E_FILENOTFOUND	((HRESULT) 0x80030002)
#define STG_E_ACCESSDENIED	((HRESULT) 0x80030005)
#define STG_E_WRITEFAULT	((HRESULT) 0x8003001D)
#define STG_E_READFAULT		((HRESULT) 0x8003001E)
#define STG_E_FILEALREADYEXISTS	((HRESULT) 0x80030050)
#define STG_E_INVALIDNAME	((HRESULT) 0x800300FC)

#define STGM_WRITE		0x1
#define STGM_READWRITE		0x2
#define STGM_CREATE		0x1000
#define STGM_SHARE_EXCLUSIVE	0x10
#define STGM_SHARE_MASK		0x70
#define STGM_DIRECT_SWMR	0x400000
/* Direct single-writer, multi-reader mode shares the file, so it can't be had exclusively. */
#define INVALID_MODE(m)		(((m) & STGM_DIRECT_SWMR) && ((m) & STGM_SHARE_MASK) == STGM_SHARE_EXCLUSIVE)
#define STATFLAG_NONAME		1
#define STGTY_STORAGE		1
#define STGTY_STREAM		2

/* The interfaces' IIDs are 0000000X-0000-0000-C000-000000000046; X tells the kind. */
enum { KIND_UNKNOWN = 0x0, KIND_STORAGE = 0xB, KIND_STREAM = 0xC, KIND_ENUM = 0xD };

typedef struct {
	gunichar2 *pwcsName;		/* freed by the caller with CoTaskMemFree, which is g_free under Mono */
	uint32_t type;
	uint64_t cbSize;
	uint32_t times[6];		/* mtime, ctime, atime */
	uint32_t grfMode, grfLocksSupported;
	GUID clsid;
	uint32_t grfStateBits, reserved;
} STATSTG;

typedef struct Obj Obj;
struct Obj {
	const Fn *vtbl;
	gint refs;
	int kind;
	Obj *parent;		/* kept alive while this object lives */
	GObject *gsf;		/* GsfInput or GsfInfile when reading, GsfOutput or GsfOutfile when writing */
	gboolean writing;
	char *name;		/* the element's own name; the file path for a root */
	GSList *created;	/* case-folded names of the children created so far */
	int *order, count, pos;	/* an enumerator's children, as indexes into parent */
};

static const Fn storage_vtbl[], stream_vtbl[], enum_vtbl[];

static Obj *
obj_new (int kind, Obj *parent, gpointer gsf, gboolean writing, char *name)
{
	Obj *o = g_new0 (Obj, 1);
	o->vtbl = kind == KIND_STORAGE ? storage_vtbl : kind == KIND_STREAM ? stream_vtbl : enum_vtbl;
	o->refs = 1;
	o->kind = kind;
	o->parent = parent;
	if (parent)
		g_atomic_int_inc (&parent->refs);
	o->gsf = gsf;
	o->writing = writing;
	o->name = name;
	return o;
}

static HRESULT
QueryInterface (Obj *o, const GUID *iid, void **ppv)
{
	static const uint8_t tail[8] = { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };
	if (iid->b || iid->c || memcmp (iid->d, tail, 8) || (iid->a != KIND_UNKNOWN && iid->a != (uint32_t) o->kind)) {
		*ppv = NULL;
		return E_NOINTERFACE;
	}
	g_atomic_int_inc (&o->refs);
	*ppv = o;
	return S_OK;
}

static uint32_t
AddRef (Obj *o)
{
	g_atomic_int_inc (&o->refs);
	return o->refs;
}

static uint32_t
Release (Obj *o)
{
	if (!g_atomic_int_dec_and_test (&o->refs))
		return o->refs;
	if (o->writing)
		gsf_output_close (GSF_OUTPUT (o->gsf));
	if (o->gsf)
		g_object_unref (o->gsf);
	if (o->parent)
		Release (o->parent);
	g_free (o->name);
	g_slist_free_full (o->created, g_free);
	g_free (o->order);
	g_free (o);
	return 0;
}

static HRESULT
NotImpl (void)
{
	return E_NOTIMPL;
}

static HRESULT
Commit (Obj *o, uint32_t flags)
{
	return S_OK;
}

static char *
utf8 (const gunichar2 *s)
{
	return s ? g_utf16_to_utf8 (s, -1, NULL, NULL, NULL) : NULL;
}

static gboolean
is_dir (GsfInput *in)
{
	return GSF_IS_INFILE (in) && gsf_infile_num_children (GSF_INFILE (in)) >= 0;
}

static void
fill_stat (STATSTG *st, const char *name, gboolean dir, gsf_off_t size, uint32_t flags)
{
	memset (st, 0, sizeof *st);
	if (!(flags & STATFLAG_NONAME))
		st->pwcsName = g_utf8_to_utf16 (name, -1, NULL, NULL, NULL);
	st->type = dir ? STGTY_STORAGE : STGTY_STREAM;
	st->cbSize = dir ? 0 : size;
}

static HRESULT
Stat (Obj *o, STATSTG *st, uint32_t flags)
{
	gsf_off_t size = o->kind != KIND_STREAM ? 0 : o->writing ? gsf_output_size (GSF_OUTPUT (o->gsf)) : gsf_input_size (GSF_INPUT (o->gsf));
	fill_stat (st, o->name, o->kind == KIND_STORAGE, size, flags);
	return S_OK;
}

/* Names match without regard to case, as in ole32. */
static HRESULT
open_child (Obj *o, const gunichar2 *wname, int kind, Obj **out)
{
	char *name = utf8 (wname), *key, *k;
	GsfInfile *dir = GSF_INFILE (o->gsf);
	GsfInput *child = NULL;
	int i, n;

	*out = NULL;
	if (o->writing)
		return STG_E_ACCESSDENIED;
	if (!name)
		return STG_E_INVALIDNAME;
	key = g_utf8_casefold (name, -1);
	n = gsf_infile_num_children (dir);
	for (i = 0; i < n && !child; i++) {
		k = g_utf8_casefold (gsf_infile_name_by_index (dir, i), -1);
		if (!strcmp (k, key))
			child = gsf_infile_child_by_index (dir, i);
		g_free (k);
	}
	g_free (key);
	g_free (name);
	if (child && is_dir (child) != (kind == KIND_STORAGE))
		g_clear_object (&child);
	if (!child)
		return STG_E_FILENOTFOUND;
	*out = obj_new (kind, o, child, FALSE, g_strdup (gsf_input_name (child)));
	return S_OK;
}

/* As in ole32: 1 to 31 UTF-16 units, none of them / \\ : or ! (libgsf would store a longer name as ""). */
static gboolean
valid_name (const gunichar2 *w)
{
	int n;

	for (n = 0; w && w[n]; n++)
		if (w[n] == '/' || w[n] == '\\' || w[n] == ':' || w[n] == '!')
			return FALSE;
	return n > 0 && n <= 31;
}

static HRESULT
create_child (Obj *o, const gunichar2 *wname, int kind, Obj **out)
{
	char *name, *key;
	GsfOutput *child;

	*out = NULL;
	if (!o->writing)
		return STG_E_ACCESSDENIED;
	if (!valid_name (wname) || !(name = utf8 (wname)))
		return STG_E_INVALIDNAME;
	key = g_utf8_casefold (name, -1);
	if (g_slist_find_custom (o->created, key, (GCompareFunc) strcmp)) {
		g_free (key);
		g_free (name);
		return STG_E_FILEALREADYEXISTS;
	}
	child = gsf_outfile_new_child (GSF_OUTFILE (o->gsf), name, kind == KIND_STORAGE);
	if (!child) {
		g_free (key);
		g_free (name);
		return STG_E_INVALIDNAME;
	}
	o->created = g_slist_prepend (o->created, key);
	*out = obj_new (kind, o, child, TRUE, name);
	return S_OK;
}

static HRESULT
CreateStream (Obj *o, const gunichar2 *name, uint32_t mode, uint32_t r1, uint32_t r2, Obj **out)
{
	return create_child (o, name, KIND_STREAM, out);
}

static HRESULT
OpenStream (Obj *o, const gunichar2 *name, void *r1, uint32_t mode, uint32_t r2, Obj **out)
{
	return open_child (o, name, KIND_STREAM, out);
}

static HRESULT
CreateStorage (Obj *o, const gunichar2 *name, uint32_t mode, uint32_t r1, uint32_t r2, Obj **out)
{
	return create_child (o, name, KIND_STORAGE, out);
}

static HRESULT
OpenStorage (Obj *o, const gunichar2 *name, void *priority, uint32_t mode, void *exclude, uint32_t r, Obj **out)
{
	return open_child (o, name, KIND_STORAGE, out);
}

/* A compound file's own order: shorter names first, then by upper-case name. */
static int
compare_children (gconstpointer a, gconstpointer b, gpointer dir)
{
	const char *x = gsf_infile_name_by_index (dir, *(const int *) a);
	const char *y = gsf_infile_name_by_index (dir, *(const int *) b);
	glong lx = g_utf8_strlen (x, -1), ly = g_utf8_strlen (y, -1);
	char *ux, *uy;
	int r;

	if (lx != ly)
		return lx < ly ? -1 : 1;
	ux = g_utf8_strup (x, -1);
	uy = g_utf8_strup (y, -1);
	r = strcmp (ux, uy);
	g_free (ux);
	g_free (uy);
	return r;
}

static HRESULT
EnumElements (Obj *o, uint32_t r1, void *r2, uint32_t r3, Obj **out)
{
	Obj *e;
	int i;

	*out = NULL;
	if (o->writing)
		return STG_E_ACCESSDENIED;
	e = obj_new (KIND_ENUM, o, NULL, FALSE, NULL);
	e->count = MAX (gsf_infile_num_children (GSF_INFILE (o->gsf)), 0);
	e->order = g_new (int, e->count + 1);
	for (i = 0; i < e->count; i++)
		e->order[i] = i;
	g_qsort_with_data (e->order, e->count, sizeof (int), compare_children, o->gsf);
	*out = e;
	return S_OK;
}

static HRESULT
Next (Obj *e, uint32_t celt, STATSTG *elts, uint32_t *fetched)
{
	uint32_t n = 0;
	GsfInput *child;

	while (n < celt && e->pos < e->count) {
		child = gsf_infile_child_by_index (GSF_INFILE (e->parent->gsf), e->order[e->pos++]);
		if (!child)
			return STG_E_READFAULT;
		fill_stat (&elts[n++], gsf_input_name (child), is_dir (child), gsf_input_size (child), 0);
		g_object_unref (child);
	}
	if (fetched)
		*fetched = n;
	return n == celt ? S_OK : S_FALSE;
}

static HRESULT
Read (Obj *o, void *buf, uint32_t cb, uint32_t *done)
{
	gsf_off_t left;
	uint32_t n;

	if (o->writing)
		return STG_E_ACCESSDENIED;
	left = MAX (gsf_input_remaining (GSF_INPUT (o->gsf)), 0);
	n = cb < left ? cb : (uint32_t) left;
	if (n && !gsf_input_read (GSF_INPUT (o->gsf), n, buf))
		return STG_E_READFAULT;
	if (done)
		*done = n;
	return S_OK;
}

static HRESULT
Write (Obj *o, const void *buf, uint32_t cb, uint32_t *done)
{
	if (!o->writing)
		return STG_E_ACCESSDENIED;
	if (cb && !gsf_output_write (GSF_OUTPUT (o->gsf), cb, buf))
		return STG_E_WRITEFAULT;
	if (done)
		*done = cb;
	return S_OK;
}

static HRESULT
Seek (Obj *o, int64_t move, uint32_t origin, uint64_t *pos)
{
	GSeekType whence = origin == 0 ? G_SEEK_SET : origin == 1 ? G_SEEK_CUR : G_SEEK_END;
	gboolean ok;

	if (origin > 2)
		return STG_E_INVALIDFUNCTION;
	if (o->writing)
		ok = gsf_output_seek (GSF_OUTPUT (o->gsf), move, whence);
	else
		ok = !gsf_input_seek (GSF_INPUT (o->gsf), move, whence);
	if (!ok)
		return STG_E_INVALIDFUNCTION;
	if (pos)
		*pos = o->writing ? gsf_output_tell (GSF_OUTPUT (o->gsf)) : gsf_input_tell (GSF_INPUT (o->gsf));
	return S_OK;
}

#define F(f) ((Fn) (f))
/* IStorage: CreateStream ... Stat; CopyTo, MoveElementTo, Revert, DestroyElement,
 * RenameElement, SetElementTimes, SetClass and SetStateBits are not implemented. */
static const Fn storage_vtbl[] = {
	F (QueryInterface), F (AddRef), F (Release),
	F (CreateStream), F (OpenStream), F (CreateStorage), F (OpenStorage),
	F (NotImpl), F (NotImpl), F (Commit), F (NotImpl), F (EnumElements),
	F (NotImpl), F (NotImpl), F (NotImpl), F (NotImpl), F (NotImpl), F (Stat)
};
/* IStream: Read, Write, Seek, SetSize, CopyTo, Commit, Revert, LockRegion, UnlockRegion, Stat, Clone. */
static const Fn stream_vtbl[] = {
	F (QueryInterface), F (AddRef), F (Release),
	F (Read), F (Write), F (Seek), F (NotImpl), F (NotImpl), F (Commit),
	F (NotImpl), F (NotImpl), F (NotImpl), F (Stat), F (NotImpl)
};
/* IEnumSTATSTG: Next, Skip, Reset, Clone. */
static const Fn enum_vtbl[] = {
	F (QueryInterface), F (AddRef), F (Release),
	F (Next), F (NotImpl), F (NotImpl), F (NotImpl)
};

static GsfInfile *
open_msole (const char *path)
{
	GsfInput *in = path ? gsf_input_stdio_new (path, NULL) : NULL;
	GsfInfile *ole = in ? gsf_infile_msole_new (in, NULL) : NULL;

	if (in)
		g_object_unref (in);
	return ole;
}

/* 0 (S_OK) for a compound file, 1 (S_FALSE) otherwise. */
HRESULT
StgIsStorageFile (const gunichar2 *wpath)
{
	char *path = utf8 (wpath);
	GsfInfile *ole = open_msole (path);

	g_free (path);
	if (!ole)
		return S_FALSE;
	g_object_unref (ole);
	return S_OK;
}

/* Read-only: libgsf does not change a compound file in place. */
void *
StgOpenStorage (const gunichar2 *wpath, void *priority, uint32_t mode, void *exclude, uint32_t reserved)
{
	char *path;
	GsfInfile *ole;

	if ((mode & (STGM_WRITE | STGM_READWRITE)) || INVALID_MODE (mode))
		return NULL;
	path = utf8 (wpath);
	ole = open_msole (path);
	if (!ole) {
		g_free (path);
		return NULL;
	}
	return obj_new (KIND_STORAGE, NULL, ole, FALSE, path);
}

/* The file is written when the returned root is released. */
void *
StgCreateDocfile (const gunichar2 *wpath, uint32_t mode, uint32_t reserved)
{
	char *path = utf8 (wpath);
	GsfOutput *sink = NULL;
	GsfOutfile *ole;

	if (path && !INVALID_MODE (mode) && ((mode & STGM_CREATE) || !g_file_test (path, G_FILE_TEST_EXISTS)))
		sink = gsf_output_stdio_new (path, NULL);
	if (!sink) {
		g_free (path);
		return NULL;
	}
	ole = gsf_outfile_msole_new (sink);
	g_object_unref (sink);
	return obj_new (KIND_STORAGE, NULL, ole, TRUE, path);
}
