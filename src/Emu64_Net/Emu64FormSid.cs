using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Emu64_Net
{
    public partial class Emu64Form
    {
        private void StatusLeiste_SIDPlayerMode_ButtonClick(object sender, EventArgs e)
        {
        }

        private void ChangeSidfile()
        {
        }

        private void TrackView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
