using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Emu64_Net
{
    public partial class Emu64Form
    {
        private void SetupFromRegistry()
        {
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
        }

        private void Emu64Form_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void mQuickFreezLoad_Click(object sender, EventArgs e)
        {
        }

        private void mLoadBackup_Click(object sender, EventArgs e)
        {
        }

        private void mRunDT90_Click(object sender, EventArgs e)
        {
        }
    }
}
