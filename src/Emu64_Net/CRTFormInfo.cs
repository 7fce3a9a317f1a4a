using System;
using System.Windows.Forms;
using Microsoft.Win32;
using static Module1;

namespace Emu64_Net
{
    public partial class CRTForm
    {
        protected void SetCRTInfo(string crtfile)
        {
        }

        protected void SetChipDump(int chipnr)
        {
        }

        private void CRTIn_Click(object sender, EventArgs e)
        {
        }

        private void NewEasyFlash_Click(object sender, EventArgs e)
        {
        }

        private void LedTimer_Tick(object sender, EventArgs e)
        {
        }
    }
}
