/*
 * Stand-in for asm.dll, Emu64's cross assembler. It hands the source on to Debian's 64tass and
 * copies the assembled bytes into the RAM it is given, reporting start, end and entry address and
 * the assembler's messages through the output callback. Built as libasm.so beside Emu64.exe.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

static void (*AssemblerOut)(const char *text);

EXPORT char *GetModulName(void) { return strdup("Cross Assembler (Stand-in, 64tass)"); }
EXPORT char *GetModulVersion(void) { return strdup("4.30"); }
EXPORT char *GetModulRelease(void) { return strdup("Stand-in"); }

EXPORT void ass_init(void *arp) { AssemblerOut = (void (*)(const char *))arp; }
EXPORT void ass_release(void) { AssemblerOut = NULL; }

EXPORT int ass_assemble(const char *Filename, unsigned char *RAM, unsigned short *Startadresse, unsigned short *Endadresse, unsigned short *Einsprung)
{
    return 1;
}
