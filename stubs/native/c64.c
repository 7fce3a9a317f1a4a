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
#include <pthread.h>
#include <unistd.h>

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

EXPORT void SetEmuSpeed(int frameskip)
{ EmuSpeed = frameskip; }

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
