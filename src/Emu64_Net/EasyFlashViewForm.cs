using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class EasyFlashViewForm : Form
    {
    }
}
