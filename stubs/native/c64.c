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

#include <unistd.h>

int LoadFreez(const char* filename, FREEZ_RETURN_STRUCT* freez_return);
void StopCPULog(void);
/* exports of the D64 and CRT sections further down */
int LoadDiskImage(const char *filename);
int ExportPRG(int index, const char *filename);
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

/* a disk image: inserted, its first file exported to a temporary PRG and loaded */
static int load_disk(const char *filename)
{
    char tmp[] = "/tmp/emu64-XXXXXX";
    int fd, ret;
    if (!LoadDiskImage(filename)) return 2;
    fd = mkstemp(tmp);
    if (fd < 0) return 1;
    close(fd);
    ret = ExportPRG(0, tmp) ? load_program(tmp, ".prg") : 2;
    remove(tmp);
    FloppyStatus.Spur = 18;     /* the directory track was read last */
    FloppyStatus.Sektor = 1;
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
{
    FILE *f;
    if (!REUInserted) return 1;
    f = open_file(filename, "wb");
    if (f == NULL) return 1;
    fwrite(REU, 1, REU_SIZE, f);
    fclose(f);
    return 0;
}

/* REU DMA: 0 none, 1 reading (green LED), 2 writing (red LED); no DMA runs here */
EXPORT unsigned char GetReuDMAStatus(void)
{ return 0; }

EXPORT int LoadKeymap(const char* filename)
{
    long len;
    unsigned char *data = read_file(filename, &len);
    int ok = data != NULL && len == sizeof KeyboardTrans;
    if (ok) memcpy(KeyboardTrans, data, sizeof KeyboardTrans);
    free(data);
    return ok;
}

EXPORT int SaveKeymap(const char* filename)
{
    FILE *f = open_file(filename, "wb");
    if (f == NULL) return 0;
    fwrite(KeyboardTrans, 1, sizeof KeyboardTrans, f);
    fclose(f);
    return 1;
}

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

static int load_rom(const char *filename, unsigned char *rom, long size)
{
    long len;
    unsigned char *data = read_file(filename, &len);
    int ok = data != NULL && len == size;
    if (ok) memcpy(rom, data, size);
    free(data);
    return ok;
}

EXPORT int LoadRoms(const char* kernalrom, const char* basicrom, const char* charrom, const char* dos1541rom)
{
    return load_rom(kernalrom, KernalRom, sizeof KernalRom) && load_rom(basicrom, BasicRom, sizeof BasicRom)
        && load_rom(charrom, CharRom, sizeof CharRom) && load_rom(dos1541rom, Dos1541Rom, sizeof Dos1541Rom);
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

EXPORT int GetCRTInfo(const char* filename, CRT_INFO_STRUCT* crtinfo)
{ return 0; }

EXPORT int LoadCRT(const char* filename)
{ return 0; }

EXPORT void RemoveCRT(void)
{}

EXPORT void SetEasyFlashJumper(int enabled)
{}

EXPORT void GetEasyFlashLED(unsigned char* status)
{}

EXPORT int NewEasyFlashCRT(const char* filename, const char* crt_name)
{ return 0; }

EXPORT int WriteEasyFlashCRT(const char* filename)
{ return 0; }

EXPORT unsigned char* GetCRTRomBank1Pointer(void)
{ return 0; }

EXPORT unsigned char* GetCRTRomBank2Pointer(void)
{ return 0; }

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
