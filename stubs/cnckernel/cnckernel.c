/*
 * Stands in for the CNC kernel (VELRETORRtlib.dll, NCTrtplc.dll). The CNC is a device this machine lacks;
 * this library exports only the entry points the PC editor's jobs call through AlnoTo:
 *   Symbols > Load NC symbols   -> PLCStates.GetPlcSymb            -> GetPlcSymb
 *   File > export scope symbols -> Oscilloscope.GetNumberOfScopeSymb, GetSymbNameRtScope (PlcScopeSymbInitRead)
 *                                  and Oscilloscope.GetScopeId     -> GetScopeIdRtPlc
 * with the signatures AlnoTo's DllImports declare (cdecl, UTF-16 strings as uint16_t).
 *
 * It answers from a PLC symbol table file whose path the environment variable VELRETOR_PLC_SYMBOLS gives
 * (no variable, or no such file: an empty table). UTF-8, one symbol a line, as PLCStates.GetPlcSymb's comment
 * describes (symboltable.inc):
 *     "F_abc"  D_A200  BYTE  "comment";
 *   name     in double quotes ("" inside stands for one ") or one word;
 *   address  the PLC word index: the number the address ends with (D_A200 -> 200); the part before '_' is the
 *            memory kind GetPlcSymb returns: F -> 1, D -> 2, PB -> 3, none or other -> 1;
 *   type     the editor's type code (PlcSymb.Tags): INT -> -1, FLOAT -> -2, BYTE -> 0 (from bit 0 of the word),
 *            or a number taken as it is (0..31 a bit number, -1 Int, -2 Float);
 *   comment  in double quotes or one word, may be missing; a ';' after it ends the line.
 * Blank lines and lines that do not give a name, an address and a known type are not symbols.
 * Symbol i (from 0) is line i of the symbols; it is also the symbol's scope id. (tPlcSymbTable.LoadFromCpp asks
 * from i = 0 until 0 comes back, so i = 0 is the first symbol, not the count PLCStates' comment speaks of.)
 * The table is read again whenever the file's path, size or time changes.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <sys/stat.h>

#define CNC_EXPORT __attribute__((visibility("default")))

typedef struct
{
    uint16_t *name;
    uint16_t *comment;
    int32_t index;
    int32_t type;
    unsigned char kind;
} symbol_t;

static symbol_t *symbols = NULL;
static int symbol_count = 0;
static char *loaded_path = NULL;
static struct stat loaded_stat;

/* UTF-8 text -> new UTF-16 string (0-terminated). */
static uint16_t *utf16_from_utf8(const char *s, size_t len)
{
    uint16_t *out = malloc((len + 1) * sizeof(uint16_t));
    size_t n = 0, i = 0;
    while (i < len)
    {
        unsigned char c = (unsigned char)s[i];
        uint32_t cp;
        int more;
        if (c < 0x80) { cp = c; more = 0; }
        else if ((c & 0xE0) == 0xC0) { cp = c & 0x1F; more = 1; }
        else if ((c & 0xF0) == 0xE0) { cp = c & 0x0F; more = 2; }
        else { cp = c & 0x07; more = 3; }
        i++;
        while (more-- > 0 && i < len)
        {
            cp = (cp << 6) | ((unsigned char)s[i++] & 0x3F);
        }
        if (cp >= 0x10000)
        {
            cp -= 0x10000;
            out[n++] = (uint16_t)(0xD800 + (cp >> 10));
            out[n++] = (uint16_t)(0xDC00 + (cp & 0x3FF));
        }
        else
        {
            out[n++] = (uint16_t)cp;
        }
    }
    out[n] = 0;
    return out;
}

/* Next field of the line at *p: a "quoted" text ("" is one ") or a word; copied into buf. 0 when none. */
static int next_field(const char **p, char *buf, size_t size)
{
    const char *s = *p;
    size_t n = 0;
    while (*s == ' ' || *s == '\t') s++;
    if (*s == 0 || *s == '\r' || *s == '\n' || *s == ';') { *p = s; return 0; }
    if (*s == '"')
    {
        s++;
        while (*s && *s != '\n')
        {
            if (*s == '"')
            {
                if (s[1] != '"') { s++; break; }
                s++;
            }
            if (n + 1 < size) buf[n++] = *s;
            s++;
        }
    }
    else
    {
        while (*s && *s != ' ' && *s != '\t' && *s != '\r' && *s != '\n' && *s != ';')
        {
            if (n + 1 < size) buf[n++] = *s;
            s++;
        }
    }
    buf[n] = 0;
    *p = s;
    return 1;
}

static int parse_type(const char *t, int32_t *type)
{
    char *end;
    long v;
    if (strcasecmp(t, "INT") == 0) { *type = -1; return 1; }
    if (strcasecmp(t, "FLOAT") == 0) { *type = -2; return 1; }
    if (strcasecmp(t, "BYTE") == 0) { *type = 0; return 1; }
    v = strtol(t, &end, 10);
    if (end == t || *end != 0) return 0;
    *type = (int32_t)v;
    return 1;
}

static int parse_address(const char *a, int32_t *index, unsigned char *kind)
{
    const char *under = strchr(a, '_');
    size_t end = strlen(a), start = end;
    while (start > 0 && isdigit((unsigned char)a[start - 1])) start--;
    if (start == end) return 0;
    *index = (int32_t)atol(a + start);
    *kind = 1;
    if (under != NULL)
    {
        size_t len = (size_t)(under - a);
        if (len == 1 && (a[0] == 'D' || a[0] == 'd')) *kind = 2;
        if (len == 2 && strncasecmp(a, "PB", 2) == 0) *kind = 3;
    }
    return 1;
}

static void free_table(void)
{
    int i;
    for (i = 0; i < symbol_count; i++)
    {
        free(symbols[i].name);
        free(symbols[i].comment);
    }
    free(symbols);
    symbols = NULL;
    symbol_count = 0;
    free(loaded_path);
    loaded_path = NULL;
}

/* Reads the table named by VELRETOR_PLC_SYMBOLS unless the one in memory is still that file as it is. */
static void load_table(void)
{
    const char *path = getenv("VELRETOR_PLC_SYMBOLS");
    struct stat st;
    FILE *f;
    char line[4096], name[1024], address[256], type[256], comment[2048];
    int capacity = 0;

    if (path == NULL || stat(path, &st) != 0)
    {
        free_table();
        return;
    }
    if (loaded_path != NULL && strcmp(loaded_path, path) == 0 && st.st_size == loaded_stat.st_size
        && st.st_mtim.tv_sec == loaded_stat.st_mtim.tv_sec && st.st_mtim.tv_nsec == loaded_stat.st_mtim.tv_nsec)
    {
        return;
    }
    free_table();
    f = fopen(path, "r");
    if (f == NULL) return;
    loaded_path = strdup(path);
    loaded_stat = st;
    while (fgets(line, sizeof line, f) != NULL)
    {
        const char *p = line;
        symbol_t s;
        if (symbol_count == 0 && strncmp(p, "\xEF\xBB\xBF", 3) == 0) p += 3;
        if (!next_field(&p, name, sizeof name) || !next_field(&p, address, sizeof address)
            || !next_field(&p, type, sizeof type))
        {
            continue;
        }
        if (!next_field(&p, comment, sizeof comment)) comment[0] = 0;
        if (!parse_address(address, &s.index, &s.kind) || !parse_type(type, &s.type)) continue;
        s.name = utf16_from_utf8(name, strlen(name));
        s.comment = utf16_from_utf8(comment, strlen(comment));
        if (symbol_count == capacity)
        {
            capacity = capacity ? capacity * 2 : 64;
            symbols = realloc(symbols, capacity * sizeof(symbol_t));
        }
        symbols[symbol_count++] = s;
    }
    fclose(f);
}

/* VELRETORRtlib: symbol i of the table; 0 past the last one (the caller's loop ends there), else its kind. */
CNC_EXPORT unsigned char GetPlcSymb(uint32_t i, uint16_t **name, int32_t *index, int32_t *type, uint16_t **comment)
{
    load_table();
    if (i >= (uint32_t)symbol_count) return 0;
    *name = symbols[i].name;
    *index = symbols[i].index;
    *type = symbols[i].type;
    *comment = symbols[i].comment;
    return symbols[i].kind;
}

/* NCTrtplc: number of scope symbols (every symbol of the table). */
CNC_EXPORT int32_t GetNumberOfScopeSymbRtPlc(void)
{
    load_table();
    return symbol_count;
}

/* NCTrtplc: name of scope symbol id; a null pointer when there is none. */
CNC_EXPORT void GetSymbNameRtScope(int32_t id, uint16_t **symb)
{
    load_table();
    *symb = (id >= 0 && id < symbol_count) ? symbols[id].name : NULL;
}

/* NCTrtplc: scope id of the symbol of that name, -1 when the table has none. */
CNC_EXPORT int32_t GetScopeIdRtPlc(const uint16_t *symbName)
{
    int i;
    load_table();
    if (symbName == NULL) return -1;
    for (i = 0; i < symbol_count; i++)
    {
        const uint16_t *a = symbols[i].name, *b = symbName;
        while (*a != 0 && *a == *b) { a++; b++; }
        if (*a == 0 && *b == 0) return i;
    }
    return -1;
}
