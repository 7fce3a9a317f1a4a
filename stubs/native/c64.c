/*
 * Stand-in for c64.dll, Emu64's emulated machine (C64, 1541 drive, datasette, cartridge port, REU).
 * It is not an emulator: no CPU, VIC, SID or CIA emulation, no picture, no sound. It keeps what the
 * front end hands it (settings, callbacks, 64 KiB RAM, 2 MiB REU, the inserted disk, tape and
 * cartridge) and does for real the file work whose results the front end shows or that lands in
 * files. Built by the project's build as libc64.so beside Emu64.exe (Mono loads it for "c64.dll").
 * Names the front end hands in may use '\' as a separator, as on Windows.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <unistd.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

/* ---- layouts shared with src/C64/C64.cs (keep in step) ---- */
typedef struct {
    char Name[33];
    unsigned short Version;
    unsigned short HardwareTyp;
    unsigned char EXROM;
    unsigned char GAME;
    int ChipAnzahl;
    unsigned short ChipTyp[128];
    unsigned short ChipBank[128];
    unsigned short ChipAdresse[128];
    unsigned short ChipGroesse[128];
    int ChipDateiOffset[128];
} CRT_INFO_STRUCT;

typedef struct { char Name[17]; unsigned char Typ; unsigned short Blocks; } D64_FILES;

typedef struct {
    char Name[33]; char Author[33]; char Copyright[33];
    unsigned short Version, LoadAdresse, InitAdresse, PlayAdresse, SongAnzahl;
    int DatenGroesse;
} PSID_STRUCT;

typedef struct { unsigned short PC; unsigned char AC, XR, YR, SP, SR; } REG_STRUCT;
typedef struct { unsigned int CycleCounter; } IREG_STRUCT;
typedef struct { unsigned char Motor, LED, Spur, Sektor; } FLOPPY_INFO;
typedef struct { int REU; int CRT; } FREEZ_RETURN_STRUCT;

/* ---- common state ---- */
static unsigned char RAM[65536];
/* C64 keyboard matrix as the virtual keyboard presses keys: KeyMatrixExt[row], bit n = column n pressed */
static unsigned char KeyMatrixExt[8];
/* key layout: KeyboardTrans[scancode*2] = matrix row, [scancode*2+1] = column (0xFF = no key);
   a keymap file (KEYMAP.KEY) is these 512 bytes */
static unsigned char KeyboardTrans[512];
static void (*BreakpointProc)(void);
static void (*ZyklusProc)(void);
static void (*KeyhookProc)(void);
static void (*AnimationRefreshProc)(void);

/* Windows names ('\') to this machine's ('/') */
static void host_path(char *out, const char *in, size_t size)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < size; i++) out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static FILE *open_file(const char *name, const char *mode)
{
    char path[4096];
    if (name == NULL) return NULL;
    host_path(path, name, sizeof path);
    return fopen(path, mode);
}

/* whole file into a malloc'ed buffer; NULL if it can't be read */
static unsigned char *read_file(const char *name, long *len)
{
    FILE *f = open_file(name, "rb");
    unsigned char *buf;
    if (f == NULL) return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(*len > 0 ? *len : 1);
    if (fread(buf, 1, *len, f) != (size_t)*len) { free(buf); buf = NULL; }
    fclose(f);
    return buf;
}

/* len bytes into a file: 1 written, 0 not writable */
static int write_file(const char *name, const void *data, long len)
{
    FILE *f = open_file(name, "wb");
    if (f == NULL) return 0;
    fwrite(data, 1, len, f);
    fclose(f);
    return 1;
}

/* a PRG's bytes (2 bytes load address, then data) into RAM; the end address, or -1 */
static int load_prg_bytes(const unsigned char *data, long len)
{
    long adr, n;
    if (len < 2) return -1;
    adr = data[0] | (data[1] << 8);
    n = len - 2;
    if (adr + n > 65536) n = 65536 - adr;
    memcpy(RAM + adr, data + 2, n);
    return (int)(adr + n);
}

EXPORT char *GetModulName(void) { return strdup("C64 Emulation (Stand-in)"); }
EXPORT char *GetModulVersion(void) { return strdup("4.30"); }
EXPORT char *GetModulRelease(void) { return strdup("Stand-in"); }

EXPORT int InitC64(void *hwnd, void *hwndF, int y_correction, int samplerate, int puffertime)
{
    memset(RAM, 0, sizeof RAM);
    memset(KeyboardTrans, 0xFF, sizeof KeyboardTrans);
    return 1;
}

EXPORT void ReleaseC64(void) {}

EXPORT unsigned char *GetC64RAMPointer(void) { return RAM; }
EXPORT unsigned char ReadC64Byte(unsigned short adresse) { return RAM[adresse]; }

EXPORT void SetBreakpointProc(void *bpp) { BreakpointProc = (void (*)(void))bpp; }
EXPORT void SetZyklusProc(void *zkp) { ZyklusProc = (void (*)(void))zkp; }
EXPORT void SetKeyhookProc(void *khp) { KeyhookProc = (void (*)(void))khp; }

/* ==================== MAIN WINDOW: loading, resets, freezing, REU, keymap, CPU log, ROMs, settings, floppy status ==================== */

int LoadFreez(const char* filename, FREEZ_RETURN_STRUCT* freez_return);
void StopCPULog(void);
/* of the D64 and CRT sections further down */
int LoadDiskImage(const char *filename);
static unsigned char *d64_file_bytes(int num, long *len);
int LoadCRT(const char *filename);

#define REU_SIZE (2 * 1024 * 1024)
static unsigned char REU[REU_SIZE];
static int REUInserted;
/* a cartridge is in: for the freeze file's flag, kept by the CRT section's LoadCRT and RemoveCRT */
static int CRTInserted;
static unsigned char KernalRom[8192], BasicRom[8192], CharRom[4096], Dos1541Rom[16384];
static FILE *CPULog;
/* the 1541's LEDs and head position as GetFloppyInfo hands them out */
static FLOPPY_INFO FloppyStatus;
static int WindowActivated, SoundEmulation, SidTyp, SidCycleExact, StereoSidTyp, StereoSid, StereoSidIO, VicTyp, GreyDot;
static int JoyA = -1, JoyB = -1;

static const char FREEZ_MAGIC[8] = "EMU64FRZ";

/* lower-case file extension ("" if none) */
static const char *file_ext(const char *filename, char *ext, size_t size)
{
    const char *dot = strrchr(filename, '.');
    size_t i;
    ext[0] = 0;
    if (dot == NULL) return ext;
    for (i = 0; dot[i] && i + 1 < size; i++) ext[i] = (dot[i] >= 'A' && dot[i] <= 'Z') ? dot[i] + 32 : dot[i];
    ext[i] = 0;
    return ext;
}

/* T64: 64 byte header ("C64..."), entries of 32 bytes from offset 64 (type, file type, start, end,
   data offset at 8); the first used entry into RAM. 0, or 5 when the tape holds several entries */
static int load_t64(const unsigned char *data, long len)
{
    const unsigned char *e;
    int max, i, used = 0, first = -1;
    long start, end, offset, n;
    if (len < 64 || memcmp(data, "C64", 3) != 0) return 2;
    max = data[0x22] | (data[0x23] << 8);
    for (i = 0; i < max && 64 + 32 * (i + 1) <= len; i++)
        if (data[64 + 32 * i] != 0) { used++; if (first < 0) first = i; }
    if (first < 0) return 2;
    e = data + 64 + 32 * first;
    start = e[2] | (e[3] << 8);
    end = e[4] | (e[5] << 8);
    offset = e[8] | (e[9] << 8) | ((long)e[10] << 16) | ((long)e[11] << 24);
    n = end - start;
    if (n <= 0 || offset + n > len) n = len - offset;   /* many T64 files carry a wrong end address */
    if (n <= 0) return 2;
    if (start + n > 65536) n = 65536 - start;
    memcpy(RAM + start, data + offset, n);
    return used > 1 ? 5 : 0;
}

/* PRG, P00 ("C64File" header of 26 bytes), T64 or FRZ into RAM: 0 loaded, 5 T64 with several
   entries (the first loaded), 1 file not readable, 2 not such a file */
static int load_program(const char *filename, const char *ext)
{
    long len;
    unsigned char *data;
    int ret = 2;
    if (strcmp(ext, ".frz") == 0) {
        FREEZ_RETURN_STRUCT fr;
        return LoadFreez(filename, &fr);
    }
    data = read_file(filename, &len);
    if (data == NULL) return 1;
    if (strcmp(ext, ".prg") == 0) ret = load_prg_bytes(data, len) < 0 ? 2 : 0;
    else if (strcmp(ext, ".p00") == 0) {
        if (len >= 26 && memcmp(data, "C64File", 8) == 0) ret = load_prg_bytes(data + 26, len - 26) < 0 ? 2 : 0;
    }
    else if (strcmp(ext, ".t64") == 0) ret = load_t64(data, len);
    free(data);
    return ret;
}

/* a disk image: inserted and its first file loaded */
static int load_disk(const char *filename)
{
    long len;
    unsigned char *data;
    int ret;
    if (!LoadDiskImage(filename)) return 2;
    data = d64_file_bytes(0, &len);
    ret = data != NULL && load_prg_bytes(data, len) >= 0 ? 0 : 2;
    free(data);
    return ret;
}

/* by the file's kind: PRG, P00, T64, FRZ into RAM, D64/G64 inserted and its first file loaded,
   CRT inserted (4) */
EXPORT int AutoC64Load(const char* filename)
{
    char ext[8];
    file_ext(filename, ext, sizeof ext);
    if (strcmp(ext, ".d64") == 0 || strcmp(ext, ".g64") == 0) return load_disk(filename);
    if (strcmp(ext, ".crt") == 0) return LoadCRT(filename) == 0 ? 4 : 2;
    return load_program(filename, ext);
}

EXPORT int LoadPRG(const char* filename)
{
    char ext[8];
    return load_program(filename, file_ext(filename, ext, sizeof ext));
}

/* status 0 pulls the reset line, 1 releases it; statusHR 0 makes it a hard reset (RAM cleared).
   What the KERNAL's reset leaves in RAM: CPU port set, pages 0, 2 and 3 cleared, screen cleared */
EXPORT void SetReset(int status, int statusHR)
{
    if (status) return;
    if (!statusHR) memset(RAM, 0, sizeof RAM);
    memset(RAM + 2, 0, 0x100);
    memset(RAM + 0x200, 0, 0x200);
    memset(RAM + 0x400, 0x20, 1000);
    RAM[0] = 0x2F;
    RAM[1] = 0x37;
}

/* a freeze file: "EMU64FRZ", the RAM, REU in (1 byte), cartridge in (1 byte), the REU's 2 MiB if in */
EXPORT int SaveFreez(const char* filename)
{
    FILE *f = open_file(filename, "wb");
    if (f == NULL) return 1;
    fwrite(FREEZ_MAGIC, 1, sizeof FREEZ_MAGIC, f);
    fwrite(RAM, 1, sizeof RAM, f);
    fputc(REUInserted, f);
    fputc(CRTInserted, f);
    if (REUInserted) fwrite(REU, 1, REU_SIZE, f);
    fclose(f);
    return 0;
}

/* 0 loaded (freez_return tells whether a REU and a cartridge are in), 1 not readable, 2 no freeze file */
EXPORT int LoadFreez(const char* filename, FREEZ_RETURN_STRUCT* freez_return)
{
    long len, need = sizeof FREEZ_MAGIC + sizeof RAM + 2;
    unsigned char *data = read_file(filename, &len);
    if (data == NULL) return 1;
    if (len < need || memcmp(data, FREEZ_MAGIC, sizeof FREEZ_MAGIC) != 0
        || (data[need - 2] && len < need + REU_SIZE)) {
        free(data);
        return 2;
    }
    memcpy(RAM, data + sizeof FREEZ_MAGIC, sizeof RAM);
    REUInserted = data[need - 2];
    CRTInserted = data[need - 1];
    if (REUInserted) memcpy(REU, data + need, REU_SIZE);
    free(data);
    freez_return->REU = REUInserted;
    freez_return->CRT = CRTInserted;
    return 0;
}

EXPORT void InsertREU(void)
{ REUInserted = 1; }

EXPORT void RemoveREU(void)
{ REUInserted = 0; }

EXPORT void ClearREU(void)
{ memset(REU, 0, REU_SIZE); }

/* REU contents from a file (up to 2 MiB): 0 loaded, 1 not readable or no REU in */
EXPORT int LoadREU(const char* filename)
{
    long len;
    unsigned char *data;
    if (!REUInserted) return 1;
    data = read_file(filename, &len);
    if (data == NULL) return 1;
    memcpy(REU, data, len < REU_SIZE ? len : REU_SIZE);
    free(data);
    return 0;
}

/* the REU's 2 MiB into a file: 0 written, 1 not writable or no REU in */
EXPORT int SaveREU(const char* filename)
{ return REUInserted && write_file(filename, REU, REU_SIZE) ? 0 : 1; }

/* REU DMA: 0 none, 1 reading (green LED), 2 writing (red LED); no DMA runs here */
EXPORT unsigned char GetReuDMAStatus(void)
{ return 0; }

/* a file of exactly size bytes into buf: 1 loaded, 0 not */
static int load_exact(const char *filename, unsigned char *buf, long size)
{
    long len;
    unsigned char *data = read_file(filename, &len);
    int ok = data != NULL && len == size;
    if (ok) memcpy(buf, data, size);
    free(data);
    return ok;
}

EXPORT int LoadKeymap(const char* filename)
{ return load_exact(filename, KeyboardTrans, sizeof KeyboardTrans); }

EXPORT int SaveKeymap(const char* filename)
{ return write_file(filename, KeyboardTrans, sizeof KeyboardTrans); }

/* the log file; the stand-in runs no CPU, so it holds only its heading */
EXPORT int StartCPULog(const char* filename)
{
    StopCPULog();
    CPULog = open_file(filename, "w");
    if (CPULog == NULL) return 0;
    fprintf(CPULog, "Emu64 CPU Log\nPC   AC XR YR SP NV-BDIZC\n");
    return 1;
}

EXPORT void StopCPULog(void)
{
    if (CPULog != NULL) fclose(CPULog);
    CPULog = NULL;
}

EXPORT int LoadRoms(const char* kernalrom, const char* basicrom, const char* charrom, const char* dos1541rom)
{
    return load_exact(kernalrom, KernalRom, sizeof KernalRom) && load_exact(basicrom, BasicRom, sizeof BasicRom)
        && load_exact(charrom, CharRom, sizeof CharRom) && load_exact(dos1541rom, Dos1541Rom, sizeof Dos1541Rom);
}

EXPORT void GetFloppyInfo(FLOPPY_INFO* fi)
{ *fi = FloppyStatus; }

EXPORT void SetWindowActivated(int activated)
{ WindowActivated = activated; }

EXPORT void SetSoundEmulation(int enabled)
{ SoundEmulation = enabled; }

EXPORT void SetSidTyp(int typ)
{ SidTyp = typ; }

EXPORT void SetSidCycleExact(int enabled)
{ SidCycleExact = enabled; }

EXPORT void SetStereoSidTyp(int typ)
{ StereoSidTyp = typ; }

EXPORT void EnableStereoSid(int status)
{ StereoSid = status; }

EXPORT void SetStereoSidIO(unsigned short adresse)
{ StereoSidIO = adresse; }

EXPORT void SetVicTyp(int typ)
{ VicTyp = typ; }

EXPORT void EnabledGreyDot(int enabled)
{ GreyDot = enabled; }

/* no joysticks are attached here: port numbers below 0 are "none" and "keyboard" */
EXPORT char* GetJoyName(int nummer)
{ return strdup(""); }

EXPORT int SetJoyA(int Nummer)
{ JoyA = Nummer; return Nummer < 0; }

EXPORT int SetJoyB(int Nummer)
{ JoyB = Nummer; return Nummer < 0; }

/* ==================== SID PLAYER ==================== */

/* the SID file LoadSID read last and the song playing from it (-1: none) */
static char sid_file[4096];
static int sid_song = -1;

static unsigned short sid_word(const unsigned char *p) { return (p[0] << 8) | p[1]; }

/* the PSID/RSID header (big-endian words, 32-byte texts); 0 = ok, 1 = can't read, 2 = no PSID/RSID */
EXPORT int LoadSID(const char* filename, PSID_STRUCT* psid)
{
    long len;
    unsigned char *data = read_file(filename, &len);
    int offset;
    if (data == NULL) return 1;
    if (len < 0x76 || (memcmp(data, "PSID", 4) != 0 && memcmp(data, "RSID", 4) != 0)
        || (offset = sid_word(data + 6)) < 0x76 || offset + 2 > len) { free(data); return 2; }
    memset(psid, 0, sizeof *psid);
    memcpy(psid->Name, data + 0x16, 32);
    memcpy(psid->Author, data + 0x36, 32);
    memcpy(psid->Copyright, data + 0x56, 32);
    psid->Version = sid_word(data + 4);
    psid->LoadAdresse = sid_word(data + 8);
    psid->InitAdresse = sid_word(data + 10);
    psid->PlayAdresse = sid_word(data + 12);
    psid->SongAnzahl = sid_word(data + 14);
    psid->DatenGroesse = (int)(len - offset);
    /* load address 0: the data's first two bytes (low, high) are it */
    if (psid->LoadAdresse == 0) {
        psid->LoadAdresse = data[offset] | (data[offset + 1] << 8);
        psid->DatenGroesse -= 2;
    }
    strncpy(sid_file, filename, sizeof sid_file - 1);
    free(data);
    return 0;
}

/* puts the data of the SID file LoadSID read into RAM at its load address and keeps the song
   number (0 = first song, as a PSID init routine gets it) */
EXPORT void PlaySID(int songnr, PSID_STRUCT* psid)
{
    long len;
    unsigned char *data = read_file(sid_file, &len);
    long n = psid->DatenGroesse;
    if (data == NULL) return;
    if (psid->LoadAdresse + n > 65536) n = 65536 - psid->LoadAdresse;
    memcpy(RAM + psid->LoadAdresse, data + len - psid->DatenGroesse, n);
    sid_song = songnr;
    free(data);
}

/* ==================== FLOPPY 1541 / D64 ==================== */

/* the inserted D64 image: 35 or 40 tracks, with or without error bytes (a G64 is decoded into 35 tracks) */
static unsigned char *d64_image;
static long d64_len;
static int d64_tracks;
static char d64_name[20];            /* disk name and ID from the BAM (18/0): "NAME,ID" */
static D64_FILES d64_files[144];     /* the directory entries (18 sectors of 8) */
static int d64_first[144];           /* each entry's first track << 8 | sector */
static int d64_anzahl;

/* the sectors of a track */
static int d64_sectors(int track)
{ return track <= 17 ? 21 : track <= 24 ? 19 : track <= 30 ? 18 : 17; }

/* a sector's bytes in the image, or NULL for a track/sector the disk doesn't have */
static unsigned char *d64_sector(int track, int sector)
{
    long offset = 0;
    int t;
    if (track < 1 || track > d64_tracks) return NULL;
    for (t = 1; t < track; t++) offset += d64_sectors(t);
    if (sector < 0 || sector >= d64_sectors(track)) return NULL;
    return d64_image + (offset + sector) * 256;
}

/* a PETSCII name padded with $A0 as a C string */
static void d64_text(char *out, const unsigned char *in, int len)
{
    int i;
    for (i = 0; i < len && in[i] != 0xA0; i++) out[i] = in[i];
    out[i] = 0;
}

/* entry num's bytes along its sector chain into a malloc'ed buffer; NULL if there is no such entry */
static unsigned char *d64_file_bytes(int num, long *len)
{
    unsigned char *buf, *s;
    int track, sector, n = 0;
    if (num < 0 || num >= d64_anzahl) return NULL;
    buf = malloc(d64_tracks * 21 * 254);
    *len = 0;
    track = d64_first[num] >> 8;
    sector = d64_first[num] & 0xFF;
    while ((s = d64_sector(track, sector)) != NULL && n++ < d64_tracks * 21) {
        FloppyStatus.Spur = track;       /* the drive's head stays where it read last */
        FloppyStatus.Sektor = sector;
        if (s[0] == 0) {                 /* last sector: s[1] is the index of its last byte */
            if (s[1] >= 2) { memcpy(buf + *len, s + 2, s[1] - 1); *len += s[1] - 1; }
            break;
        }
        memcpy(buf + *len, s + 2, 254);
        *len += 254;
        track = s[0];
        sector = s[1];
    }
    return buf;
}

/* G64 ("GCR-1541", version, half track count, max track size, then the half tracks' offsets; each
   track: 2 bytes length, then its GCR bits): bit i of a track, going round */
static int g64_bit(const unsigned char *t, long n, long i)
{
    i %= n * 8;
    return t[i >> 3] >> (7 - (i & 7)) & 1;
}

/* the bit after the next sync mark (10 or more 1 bits) from bit pos on; 2 rounds at most */
static long g64_sync(const unsigned char *t, long n, long pos)
{
    int ones = 0;
    for (; pos < 2 * n * 8; pos++) {
        if (g64_bit(t, n, pos)) ones++;
        else if (ones >= 10) return pos;
        else ones = 0;
    }
    return pos;
}

/* count bytes from the GCR bits at pos: 10 bits a byte, 5 bits a nibble */
static void g64_gcr(const unsigned char *t, long n, long pos, unsigned char *out, int count)
{
    static const unsigned char nib[32] = { 0,0,0,0,0,0,0,0,0,8,0,1,0,12,4,5, 0,0,2,3,0,15,6,7,0,9,10,11,0,13,14,0 };
    int i, j, v;
    for (i = 0; i < count; i++) {
        for (v = j = 0; j < 10; j++) v = v << 1 | g64_bit(t, n, pos++);
        out[i] = nib[v >> 5] << 4 | nib[v & 31];
    }
}

/* the G64's tracks 1..35 (header blocks $08: sector, track; data blocks $07: 256 bytes) into the
   35 track d64_image; 0 if the image is short or a sector is missing */
static int g64_read(const unsigned char *g, long len)
{
    unsigned char h[8], b[257], *s;
    const unsigned char *t;
    long off, n, pos, mask;
    int track;
    if (len < 12 || g[9] < 69 || len < 12 + 4 * g[9]) return 0;
    for (track = 1; track <= 35; track++) {
        off = g[8 * track + 4] | g[8 * track + 5] << 8 | (long)g[8 * track + 6] << 16 | (long)g[8 * track + 7] << 24;
        if (off == 0 || off + 2 > len) return 0;
        n = g[off] | g[off + 1] << 8;
        t = g + off + 2;
        if (n == 0 || n > (g[10] | g[11] << 8) || off + 2 + n > len) return 0;
        mask = 0;
        for (pos = g64_sync(t, n, 0); pos < 2 * n * 8; pos = g64_sync(t, n, pos)) {
            g64_gcr(t, n, pos, h, 8);
            if (h[0] != 0x08 || h[3] != track || (s = d64_sector(track, h[2])) == NULL) continue;
            g64_gcr(t, n, g64_sync(t, n, pos + 80), b, 257);
            if (b[0] != 0x07) continue;
            memcpy(s, b + 1, 256);
            mask |= 1L << h[2];
        }
        if (mask + 1 != 1L << d64_sectors(track)) return 0;
    }
    return 1;
}

EXPORT void UnLoadDiskImage(void)
{
    free(d64_image);
    d64_image = NULL;
    d64_len = 0;
    d64_tracks = 0;
    d64_name[0] = 0;
    d64_anzahl = 0;
}

EXPORT int LoadDiskImage(const char* filename)
{
    unsigned char *bam, *s;
    int track, sector, i, n = 0;
    UnLoadDiskImage();
    d64_image = read_file(filename, &d64_len);
    if (d64_image == NULL) return 0;
    if (d64_len >= 8 && memcmp(d64_image, "GCR-1541", 8) == 0) {
        unsigned char *g64 = d64_image;
        d64_image = calloc(174848, 1);
        d64_tracks = 35;
        int ok = g64_read(g64, d64_len);
        free(g64);
        d64_len = 174848;
        if (!ok) { UnLoadDiskImage(); return 0; }
    }
    else if (d64_len == 174848 || d64_len == 175531) d64_tracks = 35;
    else if (d64_len == 196608 || d64_len == 197376) d64_tracks = 40;
    else { UnLoadDiskImage(); return 0; }
    bam = d64_sector(18, 0);
    d64_text(d64_name, bam + 0x90, 16);
    strcat(d64_name, ",");
    strncat(d64_name, (char *)bam + 0xA2, 2);
    track = bam[0];
    sector = bam[1];
    while ((s = d64_sector(track, sector)) != NULL && n++ < 18) {
        for (i = 0; i < 8 && d64_anzahl < 144; i++) {
            unsigned char *e = s + i * 32;
            if (e[2] == 0) continue;     /* empty or scratched */
            d64_text(d64_files[d64_anzahl].Name, e + 5, 16);
            d64_files[d64_anzahl].Typ = e[2];
            d64_files[d64_anzahl].Blocks = e[30] | (e[31] << 8);
            d64_first[d64_anzahl] = e[3] << 8 | e[4];
            d64_anzahl++;
        }
        track = s[0];
        sector = s[1];
    }
    return 1;
}

EXPORT char* GetD64Name(void)
{ return strdup(d64_name); }

EXPORT int GetD64FileAnzahl(void)
{ return d64_anzahl; }

EXPORT D64_FILES* GetD64FileInfo(int num)
{ return num >= 0 && num < d64_anzahl ? &d64_files[num] : NULL; }

/* the named file into RAM at its load address; command: what the drive does after the load (no CPU here to run it) */
EXPORT void LoadPRGFromD64(const char* c64_filename, int command)
{
    unsigned char *buf;
    long len;
    int i;
    for (i = 0; i < d64_anzahl; i++)
        if (strcmp(d64_files[i].Name, c64_filename) == 0) break;
    buf = d64_file_bytes(i, &len);
    if (buf == NULL) return;
    load_prg_bytes(buf, len);
    free(buf);
}

/* entry index's bytes (load address first) as a PRG file */
EXPORT int ExportPRG(int index, const char* filename)
{
    long len;
    unsigned char *buf = d64_file_bytes(index, &len);
    int ok = buf != NULL && write_file(filename, buf, len);
    free(buf);
    return ok;
}

/* ==================== CARTRIDGES / CRT, EASYFLASH ==================== */

/* CRT file: 64 byte header ("C64 CARTRIDGE   ", header length, version, hardware type, EXROM, GAME,
   name), then CHIP packets ("CHIP", packet length, chip type, bank, load address, size, data);
   numbers big endian */
#define CRT_EASYFLASH 32
static unsigned char EasyFlashRomL[64 * 8192];   /* flash ROML, $8000: 64 banks of 8 KiB */
static unsigned char EasyFlashRomH[64 * 8192];   /* flash ROMH, $A000 ($E000 in Ultimax): 64 banks */
static CRT_INFO_STRUCT CRTInserted_Info;
static int EasyFlashJumper;
/* No CPU writes $DE02 here: the LED the core keeps is lit while an EasyFlash is inserted */
static unsigned char EasyFlashLED;

static unsigned int crt_be(const unsigned char *p, int n)
{
    unsigned int v = 0;
    while (n--) v = (v << 8) | *p++;
    return v;
}

static int crt_parse(const unsigned char *d, long len, CRT_INFO_STRUCT *ci)
{
    long pos;
    memset(ci, 0, sizeof *ci);
    if (len < 0x40 || memcmp(d, "C64 CARTRIDGE   ", 16) != 0) return 2;
    memcpy(ci->Name, d + 0x20, 32);
    ci->Version = crt_be(d + 0x14, 2);
    ci->HardwareTyp = crt_be(d + 0x16, 2);
    ci->EXROM = d[0x18];
    ci->GAME = d[0x19];
    pos = crt_be(d + 0x10, 4);
    while (pos + 16 <= len && memcmp(d + pos, "CHIP", 4) == 0 && ci->ChipAnzahl < 128) {
        int i = ci->ChipAnzahl++;
        unsigned int plen = crt_be(d + pos + 4, 4);
        ci->ChipTyp[i] = crt_be(d + pos + 8, 2);
        ci->ChipBank[i] = crt_be(d + pos + 10, 2);
        ci->ChipAdresse[i] = crt_be(d + pos + 12, 2);
        ci->ChipGroesse[i] = crt_be(d + pos + 14, 2);
        ci->ChipDateiOffset[i] = pos + 16;
        if (plen < 16) break;
        pos += plen;
    }
    return 0;
}

/* an EasyFlash CRT file: 64 banks, ROML and ROMH chips of 8 KiB each (NULL: empty flash, 0xFF) */
static int crt_write(const char *filename, const char *name, const unsigned char *romL, const unsigned char *romH)
{
    unsigned char h[64] = "C64 CARTRIDGE   ", c[16] = "CHIP", empty[8192];
    int bank, hi;
    FILE *f = open_file(filename, "wb");
    if (f == NULL) return 1;
    memset(empty, 0xFF, sizeof empty);
    h[0x13] = 0x40; h[0x14] = 1; h[0x17] = CRT_EASYFLASH;
    h[0x18] = 1;                                  /* EXROM inaktiv, GAME aktiv: Ultimax */
    memcpy(h + 0x20, name, strnlen(name, 32));
    fwrite(h, 1, 64, f);
    c[6] = 0x20; c[7] = 0x10;                     /* packet length $2010 */
    c[9] = 2;                                     /* Flash ROM */
    c[14] = 0x20;                                 /* size $2000 */
    for (bank = 0; bank < 64; bank++)
        for (hi = 0; hi < 2; hi++) {
            const unsigned char *rom = hi ? romH : romL;
            c[11] = bank;
            c[12] = hi ? 0xA0 : 0x80;
            fwrite(c, 1, 16, f);
            fwrite(rom ? rom + bank * 8192 : empty, 1, 8192, f);
        }
    return fclose(f) == 0 ? 0 : 1;
}

/* 0 = a CRT file, its header and chips in crtinfo */
EXPORT int GetCRTInfo(const char* filename, CRT_INFO_STRUCT* crtinfo)
{
    long len;
    int ret;
    unsigned char *d = read_file(filename, &len);
    if (d == NULL) return 1;
    ret = crt_parse(d, len, crtinfo);
    free(d);
    return ret;
}

/* 0 = inserted: its chips go into the ROML/ROMH banks */
EXPORT int LoadCRT(const char* filename)
{
    long len;
    int i;
    CRT_INFO_STRUCT ci;
    unsigned char *d = read_file(filename, &len);
    if (d == NULL) return 1;
    if (crt_parse(d, len, &ci) != 0) { free(d); return 2; }
    CRTInserted_Info = ci;
    memset(EasyFlashRomL, 0xFF, sizeof EasyFlashRomL);
    memset(EasyFlashRomH, 0xFF, sizeof EasyFlashRomH);
    for (i = 0; i < CRTInserted_Info.ChipAnzahl; i++) {
        long off = CRTInserted_Info.ChipDateiOffset[i], n = CRTInserted_Info.ChipGroesse[i];
        int bank = CRTInserted_Info.ChipBank[i];
        unsigned char *rom = CRTInserted_Info.ChipAdresse[i] == 0x8000 ? EasyFlashRomL : EasyFlashRomH;
        if (bank >= 64) continue;
        if (off + n > len) n = len - off;
        if (rom == EasyFlashRomL && n > 8192) {   /* 16 KiB chip at $8000: ROML and ROMH */
            memcpy(EasyFlashRomH + bank * 8192, d + off + 8192, n - 8192 > 8192 ? 8192 : n - 8192);
            n = 8192;
        }
        memcpy(rom + bank * 8192, d + off, n > 8192 ? 8192 : n);
    }
    free(d);
    CRTInserted = 1;
    EasyFlashLED = CRTInserted_Info.HardwareTyp == CRT_EASYFLASH;
    return 0;
}

EXPORT void RemoveCRT(void)
{
    CRTInserted = 0;
    EasyFlashLED = 0;
}

EXPORT void SetEasyFlashJumper(int enabled)
{ EasyFlashJumper = enabled; }

EXPORT void GetEasyFlashLED(unsigned char* status)
{ *status = EasyFlashLED; }

/* an EasyFlash CRT file with all 128 chips empty (0xFF) */
EXPORT int NewEasyFlashCRT(const char* filename, const char* crt_name)
{ return crt_write(filename, crt_name, NULL, NULL); }

/* the inserted EasyFlash's flash into a CRT file */
EXPORT int WriteEasyFlashCRT(const char* filename)
{
    if (!CRTInserted || CRTInserted_Info.HardwareTyp != CRT_EASYFLASH) return 1;
    return crt_write(filename, CRTInserted_Info.Name, EasyFlashRomL, EasyFlashRomH);
}

EXPORT unsigned char* GetCRTRomBank1Pointer(void)
{ return EasyFlashRomL; }

EXPORT unsigned char* GetCRTRomBank2Pointer(void)
{ return EasyFlashRomH; }

/* ==================== DEBUGGER, SPEED, SID DUMP ==================== */

static volatile int DebugAnimation;
static int DebugAnimSpeed = 10;          /* refreshes per second */
static pthread_t DebugAnimThread;
static int EmuSpeed = 100;               /* percent of a real C64 */
static FILE *SidDumpFile;

/* no CPU runs here: the registers stay as a reset leaves them, PC from the reset vector at $FFFC */
EXPORT void GetC64CpuReg(REG_STRUCT* reg, IREG_STRUCT* ireg)
{
    reg->PC = RAM[0xFFFC] | (RAM[0xFFFD] << 8);
    reg->AC = 0;
    reg->XR = 0;
    reg->YR = 0;
    reg->SP = 0xFF;
    reg->SR = 0x24;
    ireg->CycleCounter = 0;
}

/* while the animation runs, the refresh callback is called DebugAnimSpeed times a second */
static void *debug_anim_thread(void *arg)
{
    int ms;
    while (DebugAnimation) {
        if (AnimationRefreshProc) AnimationRefreshProc();
        for (ms = 0; ms < 1000 / DebugAnimSpeed && DebugAnimation; ms += 10) usleep(10000);
    }
    return NULL;
}

EXPORT void EnableDebugAnimation(int status)
{
    if (status && !DebugAnimation) {
        DebugAnimation = 1;
        pthread_create(&DebugAnimThread, NULL, debug_anim_thread, NULL);
    } else if (!status && DebugAnimation) {
        DebugAnimation = 0;
        pthread_join(DebugAnimThread, NULL);
    }
}

EXPORT void SetDebugAnimSpeed(int speed)
{ DebugAnimSpeed = speed; }

EXPORT void SetAnimationRefreshProc(void* arp)
{ AnimationRefreshProc = (void (*)(void))arp; }

EXPORT void SetEmuSpeed(int percent)
{ EmuSpeed = percent; }

/* a SID dump file: its header; no SID is emulated, so no register writes follow it */
EXPORT int SidDumpStart(const char* filename)
{
    SidDumpFile = open_file(filename, "wb");
    if (SidDumpFile == NULL) return 0;
    fwrite("EMU64SIDDUMP", 1, 12, SidDumpFile);
    return 1;
}

EXPORT void SidDumpStop(void)
{
    if (SidDumpFile) fclose(SidDumpFile);
    SidDumpFile = NULL;
}

/* ==================== DATASETTE, KEYBOARD ==================== */

/* The tape runs in tape time: the sum of the TAP pulse lengths in C64 cycles (PAL clock).
   While play, rewind or fast forward is on (the key pressed last counts, as the front end leaves
   the others set), the tape time moves by the wall time since the last call (rewind and fast
   forward TAPE_WIND times as fast); the position is the offset in the TAP data of the pulse at
   that time, the counter (in tenths) follows the tape time. */
#define TAPE_CLOCK 985248.0
#define TAPE_WIND 10.0

static unsigned char *TapeData;          /* the TAP data after the 20 byte header */
static long TapeSize;
static long TapePulses;
static long *TapePulseOffset;            /* offset of each pulse in TapeData */
static double *TapePulseStart;           /* tape time (cycles) at each pulse's start */
static double TapeLength;                /* tape time at the end of the data */
static double TapeTime, TapeCounterNull;
enum { TAPE_STOP, TAPE_PLAY, TAPE_FFW, TAPE_REW };
static int TapeMode;
static double TapeVolume = 1.0;
static struct timespec TapeLast;

static unsigned char AktScancode;
static int ExtKeyhook;

static void tape_update(void)
{
    struct timespec now;
    double dt;
    clock_gettime(CLOCK_MONOTONIC, &now);
    dt = (now.tv_sec - TapeLast.tv_sec) + (now.tv_nsec - TapeLast.tv_nsec) / 1e9;
    TapeLast = now;
    if (TapeMode == TAPE_PLAY) TapeTime += dt * TAPE_CLOCK;
    if (TapeMode == TAPE_FFW) TapeTime += dt * TAPE_CLOCK * TAPE_WIND;
    if (TapeMode == TAPE_REW) TapeTime -= dt * TAPE_CLOCK * TAPE_WIND;
    if (TapeTime > TapeLength) TapeTime = TapeLength;
    if (TapeTime < 0) TapeTime = 0;
}

EXPORT int LoadTapeImage(const char* filename)
{
    long len, size, i, n;
    int version;
    unsigned char *file = read_file(filename, &len);
    double t = 0;
    if (file == NULL) return 0;
    if (len < 20 || memcmp(file, "C64-TAPE-RAW", 12) != 0 || file[12] > 2) { free(file); return 0; }
    version = file[12];
    size = file[16] | (file[17] << 8) | (file[18] << 16) | ((long)file[19] << 24);
    if (size > len - 20) size = len - 20;
    tape_update();
    free(TapeData); free(TapePulseOffset); free(TapePulseStart);
    TapeData = malloc(size > 0 ? size : 1);
    memcpy(TapeData, file + 20, size);
    free(file);
    TapeSize = size;
    TapePulseOffset = malloc((size + 1) * sizeof(long));
    TapePulseStart = malloc((size + 1) * sizeof(double));
    for (i = 0, n = 0; i < size; n++) {
        TapePulseOffset[n] = i;
        TapePulseStart[n] = t;
        if (TapeData[i] != 0) { t += TapeData[i] * 8; i++; }
        else if (version == 0 || i + 3 >= size) { t += 256 * 8; i++; }
        else { t += TapeData[i + 1] | (TapeData[i + 2] << 8) | (TapeData[i + 3] << 16); i += 4; }
    }
    TapePulses = n;
    TapeLength = t;
    TapeTime = TapeCounterNull = 0;
    return 1;
}

static void tape_key(int mode, int enabled)
{
    tape_update();
    if (enabled) TapeMode = mode;
    else if (TapeMode == mode) TapeMode = TAPE_STOP;
}

EXPORT void SetDatasettePlay(int enabled)
{ tape_key(TAPE_PLAY, enabled); }

EXPORT void SetDatasetteRew(int enabled)
{ tape_key(TAPE_REW, enabled); }

EXPORT void SetDatasetteFfw(int enabled)
{ tape_key(TAPE_FFW, enabled); }

EXPORT void SetDatasetteCounterNull(void)
{ tape_update(); TapeCounterNull = TapeTime; }

EXPORT void SetDatasetteVolume(double volume)
{ TapeVolume = volume; }

/* tenths of a second of tape since the counter was set to null, as a 3 digit counter wraps */
EXPORT int GetDatasetteCounter(void)
{
    tape_update();
    return ((int)((TapeTime - TapeCounterNull) / (TAPE_CLOCK / 10)) % 10000 + 10000) % 10000;
}

EXPORT int GetDatasettePos(void)
{
    long lo = 0, hi = TapePulses - 1, mid;
    tape_update();
    if (TapeTime >= TapeLength) return (int)TapeSize;
    while (lo < hi) {
        mid = (lo + hi + 1) / 2;
        if (TapePulseStart[mid] <= TapeTime) lo = mid; else hi = mid - 1;
    }
    return (int)TapePulseOffset[lo];
}

/* the motor runs while the tape moves */
EXPORT int GetDatasetteMotor(void)
{
    tape_update();
    return (TapeMode == TAPE_REW) ? TapeTime > 0 : TapeMode != TAPE_STOP && TapeTime < TapeLength;
}

EXPORT unsigned char* GetKeyMatrixExtPointer(void)
{ return KeyMatrixExt; }

EXPORT unsigned char* GetKeyboardTransPointer(void)
{ return KeyboardTrans; }

EXPORT unsigned char GetAktScancode(void)
{ return AktScancode; }

EXPORT void EnableExtKeyhook(int status)
{ ExtKeyhook = status; }

/* a PC key's scan code as the core's keyboard hook gets it (this machine has no hook: the
   virtual keyboard hands in the keys it gets); with the ext. key hook on it calls the Keyhook */
EXPORT void SetAktScancode(unsigned char scancode)
{
    AktScancode = scancode;
    if (ExtKeyhook && KeyhookProc != NULL) KeyhookProc();
}

/* ==================== SETUP ==================== */
static int SoundSampleRate = 44100, SoundPufferTime = 100;

EXPORT void SetSoundParameter(int samplerate, int puffertime)
{ SoundSampleRate = samplerate; SoundPufferTime = puffertime; }

/* this machine has no joysticks */
EXPORT int GetJoyAnzahl(void)
{ return 0; }
