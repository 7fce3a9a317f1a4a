using System.Runtime.InteropServices;

namespace VIDEOOUT
{
    // Layout as video.dll fills it (stubs/native/video.c)
    [StructLayout(LayoutKind.Sequential)]
    public struct VMODE_STRUCT
    {
        public int Breite;
        public int Hoehe;
        public int Bit;
        public int Hz;
    }
}
