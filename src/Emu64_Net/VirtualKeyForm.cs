/*
 * Part of a borderless, taskbar-less form that draws a stretched background image and can record a
 * key press. StartKeyRecord sets Recording, enables an external key hook and starts a 200 ms timer
 * whose ticks toggle blink_flip and repaint; EndKeyRecord undoes all three. Mouse leave and loss
 * of focus reset the tracked key coordinates to 0xff. SetSize scales the window from the base size
 * fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Emu64_Net
{
	public partial class VirtualKeyForm :  Form
    {
        private System.Windows.Forms.Timer BlinkTimer;
        private System.ComponentModel.IContainer components;
        private ValueType mouse_offset = 0;
        private unsafe byte* KeyMatrix = null;
        private int ws_x;           // window size x
        private int ws_y;
        private int cm_x;           // corner marker size x
        private int cm_y;
        private float scaling_x;    // scaling factor
        private float scaling_y;    
        private bool Recording = false;
        private bool blink_flip = false;
        unsafe private byte* KeyboardTrans = null;  // Pointer 

        private bool RecKeyPress = false;

        /// <summary>
        /// 0xff is the value the handlers reset these coordinates to when no key is tracked.
        /// </summary>
        private byte RecKeyAktX = 0xff;
        private byte RecKeyAktY = 0xff;
        /// <summary>
        /// Static, so these are shared by every instance of the form.
        /// </summary>
        private static int AKT_Y_KEY_OLD = 0xff;
        private static int AKT_X_KEY_OLD = 0xff;
        private static int AKT_Y_KEY = 0xff;
        private static int AKT_X_KEY = 0xff;

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Components are released only when disposing is true; the finally block makes sure
        /// base.Dispose still runs if that release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private void InitializeComponent()
        {            
            components = new System.ComponentModel.Container();        
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VirtualKeyForm));
            BlinkTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // BlinkTimer
            // 
            BlinkTimer.Interval = 200;
            BlinkTimer.Tick += new System.EventHandler(BlinkTimer_Tick);
            // 
            // VirtualKeyForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Black;
            BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(880, 260);
            ControlBox = false;
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "VirtualKeyForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Deactivate += new System.EventHandler(VirtualKeyForm_Deactivate);
            MouseUp += new System.Windows.Forms.MouseEventHandler(this.VirtualKeyForm_MouseUp);
            Paint += new System.Windows.Forms.PaintEventHandler(this.VirtualKeyForm_Paint);
            MouseDown += new MouseEventHandler(VirtualKeyForm_MouseDown);
            MouseLeave += new System.EventHandler(this.VirtualKeyForm_MouseLeave);
            MouseMove += new System.Windows.Forms.MouseEventHandler(this.VirtualKeyForm_MouseMove);
            ResumeLayout(false);
        }

        /// window is moveable 
        private static bool WindowMoveEnable = true;

        public void SetSize(float scale)
        {
            // The same factor is used on both axes. For example, with ws_y 260 and scale 1.5,
            // Height becomes 390, and the int cast drops any fraction.
            scaling_y = scale;
            scaling_x = scale;

            Height = (int)(ws_y * scale);
            Width = (int)(ws_x * scaling_x);
        }

        private void VirtualKeyForm_MouseLeave(object sender, System.EventArgs e)
        {
            // mouse left virtual keyboard
            AKT_Y_KEY_OLD = 0xff;
            AKT_X_KEY_OLD = 0xff;
            // Refresh repaints at once rather than waiting for the next invalidation.
            Refresh();
        }

     
        /// starts recording a key press from keyboard
        public void StartKeyRecord()
        {
            Recording = true;
            // Activate a intercept hook, that forwards keys to the emulator
            // Standard keyboard does not work in connection with TopMost
            Module1.EnableExtKeyhook(true);

            Refresh();
            // this form must be Activated, to get focus.
            Activate();
            // Start Blink-Timer
            BlinkTimer.Start();
        }

        /// <summary>
        /// Ends recording a keypress
        /// </summary>
        public void EndKeyRecord()
        {
            Recording = false;
            Module1.EnableExtKeyhook(false);
            Refresh();
            // Stop Blink-Timer
            BlinkTimer.Stop();
        }

        private void VirtualKeyForm_Deactivate(object sender, System.EventArgs e)
        {
            // virtual keyboard looses focus, disable key emulation 
            RecKeyPress = false;
            // Both coordinates go back to 0xff so that no key stays tracked once focus is lost.
            RecKeyAktX = 0xff;
            RecKeyAktY = 0xff;
        }

        private void BlinkTimer_Tick(object sender, System.EventArgs e)
        {
            // During key recording, we must blinking the form
            if (blink_flip == true) blink_flip = false;
            else blink_flip = true;
            Refresh();
        }

    }
}
