/*
 * Stand-in for lan64.dll, the driver of Lan64, a parallel-port cable to a real C64 (a device).
 * Not rebuilt: no port is driven. It keeps the state the Lan64 window shows and moves it as a
 * transfer would. Built as liblan64.so beside Emu64.exe.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <pthread.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

/* layout shared with src/LAN64/LAN64.cs */
typedef struct {
    unsigned char OutLeitungen;
    unsigned char InLeitungen;
    int Status;
    int Fortschritt;
    int GesendeteBytes;
} LAN64_STRUCT;

static LAN64_STRUCT *Lan64;
static void (*MessageOut)(const char *text);

EXPORT char *GetModulName(void) { return strdup("Lan64 (Stand-in)"); }
EXPORT char *GetModulVersion(void) { return strdup("4.30"); }
EXPORT char *GetModulRelease(void) { return strdup("Stand-in"); }

/* A transfer or cable test runs in a thread of its own and moves the struct as it goes. */
static pthread_t Worker;
static int WorkerRunning, BreakFlag;
static unsigned char *SendData;
static long SendLen;

static void message(const char *text)
{
    if (MessageOut != NULL) MessageOut(text);
}

/* ends a running transfer or cable test */
static void stop_worker(void)
{
    if (!WorkerRunning) return;
    BreakFlag = 1;
    pthread_join(Worker, NULL);
    WorkerRunning = 0;
}

/* the file's bytes go out one by one on the data lines D3-D7 (LED Out0-4); the C64 answers
   each byte on ACK (In0); about 16 KiB a second */
static void *transfer(void *arg)
{
    char text[64];
    long i;
    for (i = 0; i < SendLen && !BreakFlag; i++) {
        Lan64->OutLeitungen = SendData[i] >> 3;
        Lan64->InLeitungen = i & 1;
        Lan64->GesendeteBytes = (int)(i + 1);
        Lan64->Fortschritt = (int)((i + 1) * 1000 / SendLen);
        if (i % 32 == 31) usleep(2000);
    }
    Lan64->OutLeitungen = Lan64->InLeitungen = 0;
    Lan64->Status = 0;
    if (BreakFlag) message("Übertragung abgebrochen");
    else { snprintf(text, sizeof text, "Übertragung beendet (%ld Bytes)", SendLen); message(text); }
    free(SendData);
    SendData = NULL;
    return NULL;
}

/* each line is switched on in turn: the five out lines, then the three in lines */
static void *kabeltest(void *arg)
{
    int k;
    for (k = 0; k < 8 && !BreakFlag; k++) {
        Lan64->OutLeitungen = k < 5 ? 1 << k : 0;
        Lan64->InLeitungen = k < 5 ? 0 : 1 << (k - 5);
        usleep(250000);
    }
    Lan64->OutLeitungen = Lan64->InLeitungen = 0;
    Lan64->Status = 0;
    message(BreakFlag ? "Kabeltest abgebrochen" : "Kabeltest beendet");
    return NULL;
}

EXPORT void Lan64Init(LAN64_STRUCT *lan64_struct, void *msg_out)
{
    Lan64 = lan64_struct;
    MessageOut = (void (*)(const char *))msg_out;
    memset(Lan64, 0, sizeof *Lan64);
}

EXPORT void Lan64Release(void) { stop_worker(); Lan64 = NULL; MessageOut = NULL; }
EXPORT void Lan64EmulationStep(void) {}

EXPORT int Lan64EasyTrans(const char *filename, int del)
{
    char path[4096];
    FILE *f;
    size_t i;
    if (Lan64 == NULL || filename == NULL) return 0;
    stop_worker();
    for (i = 0; filename[i] && i + 1 < sizeof path; i++) path[i] = filename[i] == '\\' ? '/' : filename[i];
    path[i] = 0;
    f = fopen(path, "rb");
    if (f == NULL) { message("Datei konnte nicht geöffnet werden"); return 0; }
    fseek(f, 0, SEEK_END);
    SendLen = ftell(f);
    fseek(f, 0, SEEK_SET);
    SendData = malloc(SendLen > 0 ? SendLen : 1);
    SendLen = fread(SendData, 1, SendLen, f);
    fclose(f);
    if (del) remove(path);
    Lan64->Status = 1;
    Lan64->Fortschritt = 0;
    Lan64->GesendeteBytes = 0;
    message("Übertragung läuft ...");
    BreakFlag = 0;
    WorkerRunning = pthread_create(&Worker, NULL, transfer, NULL) == 0;
    return WorkerRunning;
}

EXPORT void Lan64Break(void) { stop_worker(); }

EXPORT void Lan64Kabeltest(void)
{
    if (Lan64 == NULL) return;
    stop_worker();
    Lan64->Status = 2;
    message("Kabeltest läuft ...");
    BreakFlag = 0;
    WorkerRunning = pthread_create(&Worker, NULL, kabeltest, NULL) == 0;
}

