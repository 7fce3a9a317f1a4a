/*
 * Stand-in for asm.dll, Emu64's cross assembler. It hands the source on to Debian's 64tass and
 * copies the assembled bytes into the RAM it is given, reporting start, end and entry address and
 * the assembler's messages through the output callback. Built as libasm.so beside Emu64.exe.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

static void (*AssemblerOut)(const char *text);

EXPORT char *GetModulName(void) { return strdup("Cross Assembler (Stand-in, 64tass)"); }
EXPORT char *GetModulVersion(void) { return strdup("4.30"); }
EXPORT char *GetModulRelease(void) { return strdup("Stand-in"); }

EXPORT void ass_init(void *out) { AssemblerOut = (void (*)(const char *))out; }
EXPORT void ass_release(void) { AssemblerOut = NULL; }

/* 64tass --cbm-prg assembles the source into a PRG (load address + bytes); its messages go line by
   line to the output callback, the PRG's bytes into RAM at their load address. 0 = assembled. */
EXPORT int ass_assemble(const char *Filename, unsigned char *RAM, unsigned short *Startadresse, unsigned short *Endadresse, unsigned short *Einsprung)
{
    char prg[] = "/tmp/emu64asmXXXXXX";
    char cmd[8192], line[1024];
    unsigned char *data;
    size_t n = 0, i;
    long len, adr;
    FILE *p, *f;
    int fd = mkstemp(prg);
    if (fd < 0) return 1;
    close(fd);
    n = snprintf(cmd, sizeof cmd, "64tass --cbm-prg -o %s '", prg);
    for (i = 0; Filename[i] && n + 8 < sizeof cmd; i++) {
        if (Filename[i] == '\'') { strcpy(cmd + n, "'\\''"); n += 4; }
        else cmd[n++] = Filename[i] == '\\' ? '/' : Filename[i];
    }
    strcpy(cmd + n, "' 2>&1");
    p = popen(cmd, "r");
    if (p == NULL) { unlink(prg); return 1; }
    while (fgets(line, sizeof line, p)) {
        line[strcspn(line, "\r\n")] = 0;
        if (AssemblerOut) AssemblerOut(line);
    }
    if (pclose(p) != 0) { unlink(prg); return 1; }
    f = fopen(prg, "rb");
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    data = malloc(len > 0 ? len : 1);
    len = fread(data, 1, len, f);
    fclose(f);
    unlink(prg);
    if (len < 3) { free(data); return 1; }
    adr = data[0] | (data[1] << 8);
    if (adr + len - 2 > 65536) len = 65536 - adr + 2;
    memcpy(RAM + adr, data + 2, len - 2);
    free(data);
    *Startadresse = adr;
    *Endadresse = adr + len - 3;
    *Einsprung = adr;
    return 0;
}
