using System;
using System.Runtime.InteropServices;

namespace LAN64
{
    public delegate void Lan64MessageDelegate(String text);

    // Layout as lan64.dll fills it (stubs/native/lan64.c)
    [StructLayout(LayoutKind.Sequential)]
    public struct LAN64_STRUCT
    {
        public byte OutLeitungen;   // Bit 0-4: LedOut0-4
        public byte InLeitungen;    // Bit 0-2: LedIn0-2
        public int Status;          // 0 = Bereit, 1 = Übertragung, 2 = Kabeltest
        public int Fortschritt;     // 0-1000 (Promille, wie TransProgress)
        public int GesendeteBytes;
    }
}
