/*
 * Declares parameterless callback delegates and structs for native interop, where sequential field
 * order and fixed-buffer lengths set the byte offsets read back from native memory, so reordering
 * or resizing any field shifts every later one.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace C64
{
    public delegate void ZyklusDelegate();
    public delegate void BreakPointDelegate();
    public delegate void AnimationRefreshDelegate();
    public delegate void KeyhookDelegate();
 

    // Layouts as c64.dll fills them (stubs/native/c64.c)

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct CRT_INFO_STRUCT
    {
        /// <summary>
        /// The fixed buffer stores 33 bytes inline in the struct rather than as a reference, so the
        /// struct holds no managed pointers.
        /// </summary>
        public fixed sbyte Name[33];
        public ushort Version;
        public ushort HardwareTyp;
        public byte EXROM;
        public byte GAME;
        public int ChipAnzahl;
        /// <summary>
        /// The fixed arrays here each reserve 128 entries in place, so the struct size does not
        /// depend on how many entries are used.
        /// </summary>
        public fixed ushort ChipTyp[128];
        public fixed ushort ChipBank[128];
        public fixed ushort ChipAdresse[128];
        public fixed ushort ChipGroesse[128];
        public fixed int ChipDateiOffset[128];   // Position der Chipdaten in der CRT Datei
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct D64_FILES
    {
        public fixed sbyte Name[17];
        public byte Typ;
        /// <summary>
        /// Name takes offsets 0 to 16 and Typ takes 17, so Blocks lands at the 2-byte-aligned
        /// offset 18, giving a 20-byte struct.
        /// </summary>
        public ushort Blocks;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct PSID_STRUCT
    {
        public fixed sbyte Name[33];
        public fixed sbyte Author[33];
        public fixed sbyte Copyright[33];
        public ushort Version;
        public ushort LoadAdresse;
        public ushort InitAdresse;
        public ushort PlayAdresse;
        public ushort SongAnzahl;
        public int DatenGroesse;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct REG_STRUCT
    {
        /// <summary>
        /// With default packing, the 2-byte PC plus five bytes comes to 7 bytes, which is padded to
        /// 8 for ushort alignment.
        /// </summary>
        public ushort PC;
        public byte AC;
        public byte XR;
        public byte YR;
        public byte SP;
        public byte SR;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IREG_STRUCT
    {
        public uint CycleCounter;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct CIA_STRUCT
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct IEC_STRUCT
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct BREAK_GROUP
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FLOPPY_INFO
    {
        public byte Motor;
        public byte LED;
        public byte Spur;
        public byte Sektor;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FREEZ_RETURN_STRUCT
    {
        public int REU;
        public int CRT;
    }
}
