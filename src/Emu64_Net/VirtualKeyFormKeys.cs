using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Emu64_Net
{
    public partial class VirtualKeyForm
    {
        // The keys on the 880x260 keyboard picture: per line the picture row, the start (in 1/4 keys),
        // then width (1/4 keys), C64 matrix row and column of each key.
        // A key is 46 pixels, the keys start at 20,15.
        private static readonly int[][] key_lines = {
            // <- 1 2 3 4 5 6 7 8 9 0 + - Pfund CLR/HOME INST/DEL
            new int[] { 0, 0, 4,7,1, 4,7,0, 4,7,3, 4,1,0, 4,1,3, 4,2,0, 4,2,3, 4,3,0, 4,3,3, 4,4,0, 4,4,3, 4,5,0, 4,5,3, 4,6,0, 4,6,3, 4,0,0 },
            // CTRL Q W E R T Y U I O P @ * Pfeil-hoch (RESTORE: nicht in der Matrix)
            new int[] { 1, 0, 6,7,2, 4,7,6, 4,1,1, 4,1,6, 4,2,1, 4,2,6, 4,3,1, 4,3,6, 4,4,1, 4,4,6, 4,5,1, 4,5,6, 4,6,1, 4,6,6 },
            // RUN/STOP SHIFT-LOCK A S D F G H J K L : ; = RETURN
            new int[] { 2, 0, 4,7,7, 4,1,7, 4,1,2, 4,1,5, 4,2,2, 4,2,5, 4,3,2, 4,3,5, 4,4,2, 4,4,5, 4,5,2, 4,5,5, 4,6,2, 4,6,5, 8,0,1 },
            // C= SHIFT Z X C V B N M , . / SHIFT CRSR-hoch/runter CRSR-links/rechts
            new int[] { 3, 0, 4,7,5, 6,1,7, 4,1,4, 4,2,7, 4,2,4, 4,3,7, 4,3,4, 4,4,7, 4,4,4, 4,5,7, 4,5,4, 4,6,7, 6,6,4, 4,0,7, 4,0,2 },
            // SPACE
            new int[] { 4, 12, 36,7,4 },
            // F1 F3 F5 F7
            new int[] { 0, 67, 6,0,4 }, new int[] { 1, 67, 6,0,5 }, new int[] { 2, 67, 6,0,6 }, new int[] { 3, 67, 6,0,3 },
        };

        private byte PressedX = 0xff;   // key held by the left mouse button
        private byte PressedY = 0xff;

        [DllImport("c64.dll", EntryPoint = "SetAktScancode")]
        private static extern void SetAktScancode(byte scancode);

        public unsafe VirtualKeyForm()
        {
            ws_x = 880;
            ws_y = 260;
            InitializeComponent();
            cm_x = 10;
            cm_y = 10;
            scaling_x = 1;
            scaling_y = 1;
            KeyMatrix = Module1.GetKeyMatrixExtPointer();
            KeyboardTrans = Module1.GetKeyboardTransPointer();
        }

        // all keys with their matrix place, for drawing
        private static void ForEachKey(Action<Rectangle, int, int> action)
        {
            foreach (int[] line in key_lines)
            {
                int q = line[1];
                for (int i = 2; i < line.Length; i += 3)
                {
                    // A quarter key is 11.5 pixels. For example, the second key of the top line
                    // has q = 4, giving x = 66, y = 15 and width 44. The 2 pixels short of 46
                    // leave a gap between keys.
                    action(new Rectangle((int)(20 + q * 11.5f), 15 + line[0] * 46, (int)(line[i] * 11.5f) - 2, 44), line[i + 1], line[i + 2]);
                    q += line[i];
                }
            }
        }

        // the matrix row and column of the key at a point of the picture (0xff: none)
        private static bool FindKey(Point p, out int row, out int col)
        {
            int key_row = 0xff, key_col = 0xff;
            ForEachKey(delegate (Rectangle r, int r_row, int r_col)
            {
                // Keys don't overlap, so at most one rectangle contains the point. A point in a
                // gap finds no key.
                if (r.Contains(p)) { key_row = r_row; key_col = r_col; }
            });
            row = key_row;
            col = key_col;
            // 0xff can't be a matrix row (0-7), so it stands for no key.
            return row != 0xff;
        }

        // called by the core's keyboard hook (EnableExtKeyhook) with a PC key: during recording it
        // is stored for the marked C64 key
        public unsafe void KeyhookProc()
        {
            if (!Recording || !RecKeyPress) return;
            byte scancode = Module1.GetAktScancode();
            // There are two bytes per scan code, row first: scan code 30 fills entries 60 and 61.
            KeyboardTrans[scancode * 2] = RecKeyAktY;
            KeyboardTrans[scancode * 2 + 1] = RecKeyAktX;
            // Each marked key takes one PC key, and the next one needs another click.
            RecKeyPress = false;
            RecKeyAktX = 0xff;
            RecKeyAktY = 0xff;
            Refresh();
        }

        // this machine's core gets no PC keys from a Windows hook: during recording the form hands it
        // the scan code of the key messages it gets (under X, Mono puts the X keycode, scan code + 8, in bits 16-23 of lParam)
        protected override void WndProc(ref Message m)
        {
            // 0x100 and 0x104 are WM_KEYDOWN and WM_SYSKEYDOWN. For example, X keycode 38 gives
            // scan code 30.
            if (Recording && (m.Msg == 0x100 || m.Msg == 0x104))
                SetAktScancode((byte)((((long)m.LParam >> 16) & 0xff) - 8));
            base.WndProc(ref m);
        }

        public unsafe void KeysAllOff()
        {
            // This also releases keys latched with the right button. PressedX/Y are reset so the
            // next MouseUp leaves the matrix alone.
            for (int i = 0; i < 8; i++) KeyMatrix[i] = 0;
            PressedX = 0xff;
            PressedY = 0xff;
            Refresh();
        }

        private unsafe void VirtualKeyForm_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // Key rectangles are in picture coordinates, and this scales them to the window.
            g.ScaleTransform(scaling_x, scaling_y);
            if (Recording && blink_flip)
                using (Pen frame = new Pen(Color.Red, 4)) g.DrawRectangle(frame, 2, 2, ws_x - 4, ws_y - 4);
            ForEachKey(delegate (Rectangle r, int row, int col)
            {
                if (((KeyMatrix[row] >> col) & 1) != 0)
                    using (Brush pressed = new SolidBrush(Color.FromArgb(128, Color.Yellow))) g.FillRectangle(pressed, r);
                if (Recording && row == RecKeyAktY && col == RecKeyAktX)
                    using (Brush marked = new SolidBrush(Color.FromArgb(160, Color.Red))) g.FillRectangle(marked, r);
                // Nothing is marked while the pointer is off the keys, because the old values are
                // then 0xff.
                if (row == AKT_Y_KEY_OLD && col == AKT_X_KEY_OLD)
                {
                    // corner marker at the hovered key
                    Pen pen = new Pen(Color.Lime, 3);
                    g.DrawLines(pen, new Point[] { new Point(r.Left, r.Top + cm_y), new Point(r.Left, r.Top), new Point(r.Left + cm_x, r.Top) });
                    g.DrawLines(pen, new Point[] { new Point(r.Right - cm_x, r.Top), new Point(r.Right, r.Top), new Point(r.Right, r.Top + cm_y) });
                    g.DrawLines(pen, new Point[] { new Point(r.Left, r.Bottom - cm_y), new Point(r.Left, r.Bottom), new Point(r.Left + cm_x, r.Bottom) });
                    g.DrawLines(pen, new Point[] { new Point(r.Right - cm_x, r.Bottom), new Point(r.Right, r.Bottom), new Point(r.Right, r.Bottom - cm_y) });
                    pen.Dispose();
                }
            });
        }

        // left button: the key is pressed while the button is held; right button: the key stays
        // pressed until clicked again (for SHIFT, C= ...); outside the keys: the window is dragged.
        // During recording a click marks the C64 key the next PC key is stored for.
        private unsafe void VirtualKeyForm_MouseDown(object sender, MouseEventArgs e)
        {
            int row, col;
            // FindKey works in picture coordinates, so the mouse position is unscaled first.
            if (!FindKey(new Point((int)(e.X / scaling_x), (int)(e.Y / scaling_y)), out row, out col))
            {
                // MouseMove adds this to the screen position, so a click at 100,50 with the cursor
                // at 600,400 moves the window to 500,350.
                if (WindowMoveEnable && e.Button == MouseButtons.Left) mouse_offset = new Point(-e.X, -e.Y);
                return;
            }
            AKT_X_KEY = col;
            AKT_Y_KEY = row;
            // A click during recording only marks the key and leaves the matrix unchanged.
            if (Recording)
            {
                RecKeyAktX = (byte)col;
                RecKeyAktY = (byte)row;
                RecKeyPress = true;
            }
            else if (e.Button == MouseButtons.Right)
                KeyMatrix[row] ^= (byte)(1 << col);
            else if (e.Button == MouseButtons.Left)
            {
                KeyMatrix[row] |= (byte)(1 << col);
                // The key is remembered so MouseUp releases it even if the pointer has left it.
                PressedX = (byte)col;
                PressedY = (byte)row;
            }
            Refresh();
        }

        private unsafe void VirtualKeyForm_MouseUp(object sender, MouseEventArgs e)
        {
            // 0 is not a Point, so this ends dragging in MouseMove.
            mouse_offset = 0;
            if (PressedY == 0xff) return;
            KeyMatrix[PressedY] &= (byte)~(1 << PressedX);
            PressedX = 0xff;
            PressedY = 0xff;
            Refresh();
        }

        private void VirtualKeyForm_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouse_offset is Point)
            {
                Point p = Control.MousePosition;
                p.Offset((Point)mouse_offset);
                Location = p;
                return;
            }
            int row, col;
            FindKey(new Point((int)(e.X / scaling_x), (int)(e.Y / scaling_y)), out row, out col);
            AKT_X_KEY = col;
            AKT_Y_KEY = row;
            // Repaint only when the hovered key changes.
            if (AKT_X_KEY != AKT_X_KEY_OLD || AKT_Y_KEY != AKT_Y_KEY_OLD)
            {
                AKT_X_KEY_OLD = AKT_X_KEY;
                AKT_Y_KEY_OLD = AKT_Y_KEY;
                Refresh();
            }
        }
    }
}
