using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class CustomListView : ListView
    {
        public CustomListView()
        {
            // Kein Flackern beim Aktualisieren der Listen
            DoubleBuffered = true;
        }
    }
}
