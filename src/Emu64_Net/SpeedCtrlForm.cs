/*
 * Shows a tool window whose trackbar sets the emulation speed in percent, from 5 to 500. Each new
 * value is shown and passed to Module1.SetEmuSpeed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class SpeedCtrlForm : Form
    {
        private System.Windows.Forms.TrackBar Speed;
        private System.Windows.Forms.Label SpeedOut;
        private System.Windows.Forms.Button Speed100;

        public SpeedCtrlForm()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Speed = new System.Windows.Forms.TrackBar();
            this.SpeedOut = new System.Windows.Forms.Label();
            this.Speed100 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.Speed)).BeginInit();
            this.SuspendLayout();
            // 
            // Speed
            // 
            this.Speed.AutoSize = false;
            this.Speed.LargeChange = 25;
            this.Speed.Location = new System.Drawing.Point(4, 4);
            this.Speed.Maximum = 500;
            this.Speed.Minimum = 5;
            this.Speed.Name = "Speed";
            this.Speed.Size = new System.Drawing.Size(300, 32);
            this.Speed.SmallChange = 5;
            this.Speed.TabIndex = 0;
            this.Speed.TickFrequency = 25;
            this.Speed.Value = 100;
            this.Speed.ValueChanged += new System.EventHandler(this.Speed_ValueChanged);
            // 
            // SpeedOut
            // 
            this.SpeedOut.Location = new System.Drawing.Point(8, 44);
            this.SpeedOut.Name = "SpeedOut";
            this.SpeedOut.Size = new System.Drawing.Size(100, 16);
            this.SpeedOut.Text = "100 %";
            // 
            // Speed100
            // 
            this.Speed100.Location = new System.Drawing.Point(229, 40);
            this.Speed100.Name = "Speed100";
            this.Speed100.Size = new System.Drawing.Size(75, 23);
            this.Speed100.TabIndex = 1;
            this.Speed100.Text = "100 %";
            this.Speed100.UseVisualStyleBackColor = true;
            this.Speed100.Click += new System.EventHandler(this.Speed100_Click);
            // 
            // SpeedCtrlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(308, 68);
            this.Controls.Add(this.Speed);
            this.Controls.Add(this.SpeedOut);
            this.Controls.Add(this.Speed100);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SpeedCtrlForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "C64 Speed";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SpeedCtrlForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.Speed)).EndInit();
            this.ResumeLayout(false);
        }

        private void SpeedCtrlForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }

        private void Speed_ValueChanged(object sender, EventArgs e)
        {
            this.SpeedOut.Text = string.Format("{0} %", this.Speed.Value);
            Module1.SetEmuSpeed(this.Speed.Value);
        }

        private void Speed100_Click(object sender, EventArgs e)
        {
            // The TrackBar raises ValueChanged only when the value actually changes, so at 100
            // nothing is sent again.
            this.Speed.Value = 100;
        }
    }
}
