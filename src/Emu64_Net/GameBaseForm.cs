using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class GameBaseForm : Form
    {
        public ToolStripMenuItem toolstrip;

        public void NoSreenshotTimer(bool status)
        {
        }
    }
}
