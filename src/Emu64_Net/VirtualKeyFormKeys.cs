using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public partial class VirtualKeyForm
    {
        public VirtualKeyForm()
        {
            ws_x = 880;
            ws_y = 260;
            InitializeComponent();
        }

        public void KeyhookProc()
        {
        }

        public void KeysAllOff()
        {
        }

        private void VirtualKeyForm_Paint(object sender, PaintEventArgs e)
        {
        }

        private void VirtualKeyForm_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void VirtualKeyForm_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void VirtualKeyForm_MouseMove(object sender, MouseEventArgs e)
        {
        }
    }
}
