/*
 * Shows the emulated CPU's registers and cycle count plus a 128-byte memory dump, and switches the
 * emulator's debug animation on and off. The constructor registers AnimationRefreshProc as a
 * native callback and passes the speed slider's start value of 10. Each callback queues
 * RefreshDebugger onto the UI thread. The form itself also refreshes when it becomes visible, and
 * re-dumps memory on every change to the address box. A user close only hides the form, so the
 * callback and animation state survive.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class DebuggerForm : Form
    {
        /// <summary>
        /// Held in a field so the delegate outlives the native pointer registered in the
        /// constructor.
        /// </summary>
        private C64.AnimationRefreshDelegate AnimationRefresh;
        /// <summary>
        /// Tracks whether the animation is on. Set by the button and cleared by Animation_Stop.
        /// </summary>
        private bool animation;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label PCOut;
        private System.Windows.Forms.Label ACOut;
        private System.Windows.Forms.Label XROut;
        private System.Windows.Forms.Label YROut;
        private System.Windows.Forms.Label SPOut;
        private System.Windows.Forms.Label SROut;
        private System.Windows.Forms.Label CycleOut;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox DumpAdresse;
        private System.Windows.Forms.ListBox MemDump;
        private System.Windows.Forms.Button AnimationButton;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TrackBar AnimSpeed;

        public DebuggerForm()
        {
            this.InitializeComponent();
            this.AnimationRefresh = this.AnimationRefreshProc;
            unsafe
            {
                Module1.SetAnimationRefreshProc(Marshal.GetFunctionPointerForDelegate(this.AnimationRefresh).ToPointer());
            }
            // The slider's range is 1 to 50.
            Module1.SetDebugAnimSpeed(this.AnimSpeed.Value);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.PCOut = new System.Windows.Forms.Label();
            this.ACOut = new System.Windows.Forms.Label();
            this.XROut = new System.Windows.Forms.Label();
            this.YROut = new System.Windows.Forms.Label();
            this.SPOut = new System.Windows.Forms.Label();
            this.SROut = new System.Windows.Forms.Label();
            this.CycleOut = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.DumpAdresse = new System.Windows.Forms.TextBox();
            this.MemDump = new System.Windows.Forms.ListBox();
            this.AnimationButton = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.AnimSpeed = new System.Windows.Forms.TrackBar();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AnimSpeed)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.PCOut);
            this.groupBox1.Controls.Add(this.ACOut);
            this.groupBox1.Controls.Add(this.XROut);
            this.groupBox1.Controls.Add(this.YROut);
            this.groupBox1.Controls.Add(this.SPOut);
            this.groupBox1.Controls.Add(this.SROut);
            this.groupBox1.Controls.Add(this.CycleOut);
            this.groupBox1.Location = new System.Drawing.Point(6, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(420, 56);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "CPU Register";
            // 
            // label1 .. label7
            // 
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 16);
            this.label1.Text = "PC";
            this.label2.Location = new System.Drawing.Point(56, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 16);
            this.label2.Text = "AC";
            this.label3.Location = new System.Drawing.Point(98, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 16);
            this.label3.Text = "XR";
            this.label4.Location = new System.Drawing.Point(140, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 16);
            this.label4.Text = "YR";
            this.label5.Location = new System.Drawing.Point(182, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(36, 16);
            this.label5.Text = "SP";
            this.label6.Location = new System.Drawing.Point(224, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 16);
            this.label6.Text = "NV-BDIZC";
            this.label7.Location = new System.Drawing.Point(302, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(110, 16);
            this.label7.Text = "Zyklen";
            // 
            // PCOut .. CycleOut
            // 
            this.PCOut.Location = new System.Drawing.Point(6, 34);
            this.PCOut.Name = "PCOut";
            this.PCOut.Size = new System.Drawing.Size(44, 16);
            this.ACOut.Location = new System.Drawing.Point(56, 34);
            this.ACOut.Name = "ACOut";
            this.ACOut.Size = new System.Drawing.Size(36, 16);
            this.XROut.Location = new System.Drawing.Point(98, 34);
            this.XROut.Name = "XROut";
            this.XROut.Size = new System.Drawing.Size(36, 16);
            this.YROut.Location = new System.Drawing.Point(140, 34);
            this.YROut.Name = "YROut";
            this.YROut.Size = new System.Drawing.Size(36, 16);
            this.SPOut.Location = new System.Drawing.Point(182, 34);
            this.SPOut.Name = "SPOut";
            this.SPOut.Size = new System.Drawing.Size(36, 16);
            this.SROut.Location = new System.Drawing.Point(224, 34);
            this.SROut.Name = "SROut";
            this.SROut.Size = new System.Drawing.Size(72, 16);
            this.CycleOut.Location = new System.Drawing.Point(302, 34);
            this.CycleOut.Name = "CycleOut";
            this.CycleOut.Size = new System.Drawing.Size(110, 16);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 68);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(110, 16);
            this.label8.Text = "Speicher ab ($):";
            // 
            // DumpAdresse
            // 
            this.DumpAdresse.Location = new System.Drawing.Point(118, 65);
            this.DumpAdresse.MaxLength = 4;
            this.DumpAdresse.Name = "DumpAdresse";
            this.DumpAdresse.Size = new System.Drawing.Size(50, 20);
            this.DumpAdresse.TabIndex = 1;
            this.DumpAdresse.Text = "0000";
            this.DumpAdresse.TextChanged += new System.EventHandler(this.DumpAdresse_TextChanged);
            // 
            // MemDump
            // 
            this.MemDump.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MemDump.IntegralHeight = false;
            this.MemDump.Location = new System.Drawing.Point(6, 90);
            this.MemDump.Name = "MemDump";
            this.MemDump.Size = new System.Drawing.Size(420, 230);
            this.MemDump.TabIndex = 2;
            // 
            // AnimationButton
            // 
            this.AnimationButton.Location = new System.Drawing.Point(6, 328);
            this.AnimationButton.Name = "AnimationButton";
            this.AnimationButton.Size = new System.Drawing.Size(120, 23);
            this.AnimationButton.TabIndex = 3;
            this.AnimationButton.Text = "Animation Start";
            this.AnimationButton.UseVisualStyleBackColor = true;
            this.AnimationButton.Click += new System.EventHandler(this.AnimationButton_Click);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(136, 333);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 16);
            this.label9.Text = "Geschwindigkeit:";
            // 
            // AnimSpeed
            // 
            this.AnimSpeed.AutoSize = false;
            this.AnimSpeed.Location = new System.Drawing.Point(230, 328);
            this.AnimSpeed.Maximum = 50;
            this.AnimSpeed.Minimum = 1;
            this.AnimSpeed.Name = "AnimSpeed";
            this.AnimSpeed.Size = new System.Drawing.Size(196, 28);
            this.AnimSpeed.TabIndex = 4;
            this.AnimSpeed.TickFrequency = 5;
            this.AnimSpeed.Value = 10;
            this.AnimSpeed.ValueChanged += new System.EventHandler(this.AnimSpeed_ValueChanged);
            // 
            // DebuggerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 362);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.DumpAdresse);
            this.Controls.Add(this.MemDump);
            this.Controls.Add(this.AnimationButton);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.AnimSpeed);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DebuggerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Debugger/Disassembler";
            this.VisibleChanged += new System.EventHandler(this.DebuggerForm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DebuggerForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AnimSpeed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void DebuggerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled. Other reasons, such as application exit, still close
            // the form, and it is hidden in both cases.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }

        private void DebuggerForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.RefreshDebugger();
            }
        }

        // vom Animations-Thread der C64 Emulation
        public void AnimationRefreshProc()
        {
            // BeginInvoke needs a window handle, so callbacks before the handle exists are
            // dropped. It does not wait, so the emulation thread is not held up by UI work.
            if (this.IsHandleCreated)
            {
                this.BeginInvoke(new MethodInvoker(this.RefreshDebugger));
            }
        }

        private unsafe void RefreshDebugger()
        {
            C64.REG_STRUCT reg;
            C64.IREG_STRUCT ireg;
            Module1.GetC64CpuReg(&reg, &ireg);
            this.PCOut.Text = "$" + reg.PC.ToString("X4");
            this.ACOut.Text = "$" + reg.AC.ToString("X2");
            this.XROut.Text = "$" + reg.XR.ToString("X2");
            this.YROut.Text = "$" + reg.YR.ToString("X2");
            this.SPOut.Text = "$" + reg.SP.ToString("X2");
            this.SROut.Text = Convert.ToString(reg.SR, 2).PadLeft(8, '0');
            this.CycleOut.Text = ireg.CycleCounter.ToString();
            this.RefreshDump();
        }

        private void RefreshDump()
        {
            int adresse;
            // The text is parsed as hex without a "$" prefix. Empty or invalid text leaves the old
            // dump in place.
            if (!int.TryParse(this.DumpAdresse.Text, NumberStyles.HexNumber, null, out adresse))
            {
                return;
            }
            // BeginUpdate suppresses redrawing while the 16 lines are replaced.
            this.MemDump.BeginUpdate();
            this.MemDump.Items.Clear();
            for (int i = 0; i < 16; i++)
            {
                // The ushort casts wrap at 64 KiB, e.g. a start of FFF8 makes row 1 begin at 0000.
                ushort zeile = (ushort)(adresse + i * 8);
                string text = zeile.ToString("X4") + ":";
                for (int j = 0; j < 8; j++)
                {
                    text += " " + Module1.ReadC64Byte((ushort)(zeile + j)).ToString("X2");
                }
                this.MemDump.Items.Add(text);
            }
            this.MemDump.EndUpdate();
        }

        private void DumpAdresse_TextChanged(object sender, EventArgs e)
        {
            // Runs on each keystroke, so a partial entry such as "8" dumps from $0008.
            this.RefreshDump();
        }

        private void AnimationButton_Click(object sender, EventArgs e)
        {
            if (this.animation)
            {
                this.Animation_Stop();
            }
            else
            {
                this.animation = true;
                this.AnimationButton.Text = "Animation Stop";
                Module1.EnableDebugAnimation(true);
            }
        }

        private void AnimSpeed_ValueChanged(object sender, EventArgs e)
        {
            Module1.SetDebugAnimSpeed(this.AnimSpeed.Value);
        }

        public void Animation_Stop()
        {
            // The native animation is switched off before the local flag and button text are
            // reset.
            Module1.EnableDebugAnimation(false);
            this.animation = false;
            this.AnimationButton.Text = "Animation Start";
        }
    }
}
