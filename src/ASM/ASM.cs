/*
 * Declares callback signatures for assembler error signals and text output.
 */
using System;
using System.Windows.Forms;

namespace ASM
{
    public delegate void AssemblerErrorDelegate();
    public delegate void AssemblerOutDelegate(String text);

}
