using System;
using System.Windows.Forms;

namespace Emu64_Net
{
    public partial class Lan64Form
    {
        private void Lan64Form_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
        }
    }
}
