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

/* ==================== MAIN WINDOW (issue 3): loading, resets, freezing, REU, keymap, CPU log, ROMs, settings, floppy status ==================== */

EXPORT int AutoC64Load(const char* filename)
{ return 0; }

EXPORT int LoadPRG(const char* filename)
{ return 0; }

EXPORT void SetReset(int status, int statusHR)
{}

/* a freeze file: the RAM */
EXPORT int SaveFreez(const char* filename)
{
    FILE *f = open_file(filename, "wb");
    if (f == NULL) return 1;
    fwrite(RAM, 1, sizeof RAM, f);
    fclose(f);
    return 0;
}

EXPORT int LoadFreez(const char* filename, FREEZ_RETURN_STRUCT* freez_return)
{ return 0; }

EXPORT void InsertREU(void)
{}

EXPORT void RemoveREU(void)
{}

EXPORT void ClearREU(void)
{}

EXPORT int LoadREU(const char* filename)
{ return 0; }

EXPORT int SaveREU(const char* filename)
{ return 0; }

EXPORT unsigned char GetReuDMAStatus(void)
{ return 0; }

EXPORT int LoadKeymap(const char* filename)
{ return 0; }

EXPORT int SaveKeymap(const char* filename)
{ return 0; }

EXPORT int StartCPULog(const char* filename)
{ return 0; }

EXPORT void StopCPULog(void)
{}

EXPORT int LoadRoms(const char* kernalrom, const char* basicrom, const char* charrom, const char* dos1541rom)
{ return 0; }

EXPORT void GetFloppyInfo(FLOPPY_INFO* fi)
{}

EXPORT void SetWindowActivated(int activated)
{}

EXPORT void SetSoundEmulation(int enabled)
{}

EXPORT void SetSidTyp(int typ)
{}

EXPORT void SetSidCycleExact(int enabled)
{}

EXPORT void SetStereoSidTyp(int typ)
{}

EXPORT void EnableStereoSid(int status)
{}

EXPORT void SetVicTyp(int typ)
{}

EXPORT void EnabledGreyDot(int enabled)
{}

EXPORT char* GetJoyName(int nummer)
{ return strdup(""); }

EXPORT int SetJoyA(int Nummer)
{ return 0; }

EXPORT int SetJoyB(int Nummer)
{ return 0; }

/* ==================== SID PLAYER (issue 4) ==================== */

EXPORT int LoadSID(const char* filename, PSID_STRUCT* psid)
{ return 0; }

EXPORT void PlaySID(int songnr, PSID_STRUCT* psid)
{}

/* ==================== FLOPPY 1541 / D64 (issue 5) ==================== */

EXPORT int LoadDiskImage(const char* filename)
{ return 0; }

EXPORT void UnLoadDiskImage(void)
{}

EXPORT char* GetD64Name(void)
{ return strdup(""); }

EXPORT int GetD64FileAnzahl(void)
{ return 0; }

EXPORT D64_FILES* GetD64FileInfo(int num)
{ return 0; }

EXPORT void LoadPRGFromD64(const char* c64_filename, int command)
{}

EXPORT int ExportPRG(int index, const char* filename)
{ return 0; }

/* ==================== CARTRIDGES / CRT, EASYFLASH (issue 6) ==================== */

/* CRT file: 64 byte header ("C64 CARTRIDGE   ", header length, version, hardware type, EXROM, GAME,
   name), then CHIP packets ("CHIP", packet length, chip type, bank, load address, size, data);
   numbers big endian */
#define CRT_EASYFLASH 32
static unsigned char EasyFlashRomL[64 * 8192];   /* flash ROML, $8000: 64 banks of 8 KiB */
static unsigned char EasyFlashRomH[64 * 8192];   /* flash ROMH, $A000 ($E000 in Ultimax): 64 banks */
static int CRTInserted;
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

/* ==================== DEBUGGER, SPEED, SID DUMP (issue 8) ==================== */

EXPORT void GetC64CpuReg(REG_STRUCT* reg, IREG_STRUCT* ireg)
{}

EXPORT void EnableDebugAnimation(int status)
{}

EXPORT void SetDebugAnimSpeed(int speed)
{}

EXPORT void SetAnimationRefreshProc(void* arp)
{}

EXPORT void SetEmuSpeed(int frameskip)
{}

EXPORT int SidDumpStart(const char* filename)
{ return 0; }

EXPORT void SidDumpStop(void)
{}

/* ==================== DATASETTE, KEYBOARD (issue 9) ==================== */

EXPORT int LoadTapeImage(const char* filename)
{ return 0; }

EXPORT void SetDatasettePlay(int enabled)
{}

EXPORT void SetDatasetteRew(int enabled)
{}

EXPORT void SetDatasetteFfw(int enabled)
{}

EXPORT void SetDatasetteCounterNull(void)
{}

EXPORT void SetDatasetteVolume(double volume)
{}

EXPORT int GetDatasetteCounter(void)
{ return 0; }

EXPORT int GetDatasettePos(void)
{ return 0; }

EXPORT int GetDatasetteMotor(void)
{ return 0; }

EXPORT unsigned char* GetKeyMatrixExtPointer(void)
{ return 0; }

EXPORT unsigned char* GetKeyboardTransPointer(void)
{ return 0; }

EXPORT unsigned char GetAktScancode(void)
{ return 0; }

EXPORT void EnableExtKeyhook(int status)
{}
