using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class T64AuswahlForm : Form
    {
        public T64AuswahlForm(string[] items)
        {
        }
    }
}
