using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class SetupForm : Form
    {
        public TabControl SetupTab = new TabControl();
        public ComboBox PortA = new ComboBox();
        public ComboBox PortB = new ComboBox();

        public SetupForm(Emu64Form emu64, Size size, Point location)
        {
        }
    }
}
