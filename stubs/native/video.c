/*
 * Stand-in for video.dll, Emu64's renderer (Direct3D). Not rebuilt: it draws nothing. It keeps the
 * settings the front end hands it, reports its module info, and writes a screenshot file of its
 * frame, which is blank (black). Built as libvideo.so beside Emu64.exe.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))
#define FRAME_W 384
#define FRAME_H 272

static int Fullscreen, CubeMode;
static int PalSaturation, PalHelligkeit, PalKontrast, PalBlurY, PalBlurUV, PalOffset, PalScanline;

EXPORT char *GetModulName(void) { return strdup("Video Ausgabe (Stand-in)"); }
EXPORT char *GetModulVersion(void) { return strdup("4.30"); }
EXPORT char *GetModulRelease(void) { return strdup("Stand-in"); }

EXPORT void SetFullscreen(int fullscreen) { Fullscreen = fullscreen; }
EXPORT void SetCubeMode(int cubemode, const char *xfile) { CubeMode = cubemode; }
EXPORT void SetPalSaturation(unsigned char saturation) { PalSaturation = saturation; }
EXPORT void SetPalHelligkeit(int helligkeit) { PalHelligkeit = helligkeit; }
EXPORT void SetPalKontrast(int kontrast) { PalKontrast = kontrast; }
EXPORT void SetPalHorizontalBlurY(int blurw) { PalBlurY = blurw; }
EXPORT void SetPalHorizontalBlurUV(int blurw) { PalBlurUV = blurw; }
EXPORT void SetPalPhaseAltLineOffset(int offset) { PalOffset = offset; }
EXPORT void SetPalScanline(int wert) { PalScanline = wert; }

static void put32(unsigned char *p, unsigned int v) { p[0] = v; p[1] = v >> 8; p[2] = v >> 16; p[3] = v >> 24; }

/* the frame as a 24 bit BMP file "<filename>.bmp" (the type is not used by the stand-in) */
EXPORT void Screenshot(const char *filename, int typ)
{
    char path[4096];
    unsigned char head[54] = { 'B', 'M' };
    unsigned int size = FRAME_W * 3 * FRAME_H;
    FILE *f;
    size_t i;
    snprintf(path, sizeof path, "%s.bmp", filename);
    for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';
    f = fopen(path, "wb");
    if (f == NULL) return;
    put32(head + 2, 54 + size);
    put32(head + 10, 54);
    put32(head + 14, 40);
    put32(head + 18, FRAME_W);
    put32(head + 22, FRAME_H);
    head[26] = 1;
    head[28] = 24;
    put32(head + 34, size);
    fwrite(head, 1, sizeof head, f);
    for (i = 0; i < size; i++) fputc(0, f);
    fclose(f);
}
