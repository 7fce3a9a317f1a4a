/*
 * Declares a handler signature that carries an update rate, and a RECT struct whose four int edges
 * follow the Win32 rectangle field order.
 */
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;




namespace Emu64_Net
{
    // Event Handler
    public delegate void FormUpdateHandler(int FormUpdateRate);

    // Fensterrechteck der WM_SIZING Nachricht
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
