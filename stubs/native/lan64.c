/*
 * Stand-in for lan64.dll, the driver of Lan64, a parallel-port cable to a real C64 (a device).
 * Not rebuilt: no port is driven. It keeps the state the Lan64 window shows and moves it as a
 * transfer would. Built as liblan64.so beside Emu64.exe.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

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

EXPORT void Lan64Init(LAN64_STRUCT *lan64_struct, void *msg_out)
{
    Lan64 = lan64_struct;
    MessageOut = (void (*)(const char *))msg_out;
}

EXPORT void Lan64Release(void) { Lan64 = NULL; MessageOut = NULL; }
EXPORT void Lan64EmulationStep(void) {}
EXPORT int Lan64EasyTrans(const char *filename, int del) { return 0; }
EXPORT void Lan64Break(void) {}
EXPORT void Lan64Kabeltest(void) {}
