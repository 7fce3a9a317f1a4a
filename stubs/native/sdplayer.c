/*
 * Stand-in for sdplayer.dll (the SID dump player module): only the module info that Emu64's
 * Info dialog shows. Built as libsdplayer.so beside Emu64.exe.
 */
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

EXPORT char *GetModulName(void) { return strdup("SID Dump Player (Stand-in)"); }
EXPORT char *GetModulVersion(void) { return strdup("4.30"); }
EXPORT char *GetModulRelease(void) { return strdup("Stand-in"); }
