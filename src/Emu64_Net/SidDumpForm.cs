/*
 * Shows a small tool window for recording SID output to a file chosen by the user, through
 * Module1.SidDumpStart and Module1.SidDumpStop. The dumping field tracks whether a recording is
 * open, so that Dispose can stop one left running. Start and Stop are toggled so that only one of
 * them is enabled at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class SidDumpForm : Form
    {
        private bool dumping;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox DumpDatei;
        private System.Windows.Forms.Button DateiWahl;
        private System.Windows.Forms.Button DumpStart;
        private System.Windows.Forms.Button DumpStop;
        private System.Windows.Forms.Label DumpStatus;
        private System.Windows.Forms.SaveFileDialog SaveDumpDialog;

        public SidDumpForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The core's dump is stopped only when managed state is being disposed and a recording
            // is active.
            if (disposing && this.dumping)
            {
                Module1.SidDumpStop();
                this.dumping = false;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.DumpDatei = new System.Windows.Forms.TextBox();
            this.DateiWahl = new System.Windows.Forms.Button();
            this.DumpStart = new System.Windows.Forms.Button();
            this.DumpStop = new System.Windows.Forms.Button();
            this.DumpStatus = new System.Windows.Forms.Label();
            this.SaveDumpDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.Text = "Datei:";
            // 
            // DumpDatei
            // 
            this.DumpDatei.Location = new System.Drawing.Point(48, 6);
            this.DumpDatei.Name = "DumpDatei";
            this.DumpDatei.Size = new System.Drawing.Size(230, 20);
            this.DumpDatei.TabIndex = 0;
            // 
            // DateiWahl
            // 
            this.DateiWahl.Location = new System.Drawing.Point(282, 5);
            this.DateiWahl.Name = "DateiWahl";
            this.DateiWahl.Size = new System.Drawing.Size(28, 22);
            this.DateiWahl.TabIndex = 1;
            this.DateiWahl.Text = "...";
            this.DateiWahl.UseVisualStyleBackColor = true;
            this.DateiWahl.Click += new System.EventHandler(this.DateiWahl_Click);
            // 
            // DumpStart
            // 
            this.DumpStart.Location = new System.Drawing.Point(6, 34);
            this.DumpStart.Name = "DumpStart";
            this.DumpStart.Size = new System.Drawing.Size(75, 23);
            this.DumpStart.TabIndex = 2;
            this.DumpStart.Text = "Start";
            this.DumpStart.UseVisualStyleBackColor = true;
            this.DumpStart.Click += new System.EventHandler(this.DumpStart_Click);
            // 
            // DumpStop
            // 
            this.DumpStop.Enabled = false;
            this.DumpStop.Location = new System.Drawing.Point(87, 34);
            this.DumpStop.Name = "DumpStop";
            this.DumpStop.Size = new System.Drawing.Size(75, 23);
            this.DumpStop.TabIndex = 3;
            this.DumpStop.Text = "Stop";
            this.DumpStop.UseVisualStyleBackColor = true;
            this.DumpStop.Click += new System.EventHandler(this.DumpStop_Click);
            // 
            // DumpStatus
            // 
            this.DumpStatus.Location = new System.Drawing.Point(6, 62);
            this.DumpStatus.Name = "DumpStatus";
            this.DumpStatus.Size = new System.Drawing.Size(304, 16);
            this.DumpStatus.Text = "Keine Aufzeichnung";
            // 
            // SaveDumpDialog
            // 
            this.SaveDumpDialog.Filter = "SID Dump (*.sdp)|*.sdp|Alle Dateien|*.*";
            this.SaveDumpDialog.Title = "SID Dump speichern";
            // 
            // SidDumpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(316, 84);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DumpDatei);
            this.Controls.Add(this.DateiWahl);
            this.Controls.Add(this.DumpStart);
            this.Controls.Add(this.DumpStop);
            this.Controls.Add(this.DumpStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SidDumpForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SID Dump";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SidDumpForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SidDumpForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled and the window is only hidden, so it keeps its state when
            // shown again; other close reasons let it close.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }

        private void DateiWahl_Click(object sender, EventArgs e)
        {
            if (this.SaveDumpDialog.ShowDialog() == DialogResult.OK)
            {
                this.DumpDatei.Text = this.SaveDumpDialog.FileName;
            }
        }

        private void DumpStart_Click(object sender, EventArgs e)
        {
            // On failure, the dumping flag and the buttons stay unchanged, so Start stays enabled
            // for another try.
            if (!Module1.SidDumpStart(this.DumpDatei.Text))
            {
                this.DumpStatus.Text = "Datei konnte nicht erstellt werden !";
                return;
            }
            this.dumping = true;
            this.DumpStart.Enabled = false;
            this.DumpStop.Enabled = true;
            this.DumpStatus.Text = "Aufzeichnung läuft ...";
        }

        private void DumpStop_Click(object sender, EventArgs e)
        {
            Module1.SidDumpStop();
            this.dumping = false;
            this.DumpStart.Enabled = true;
            this.DumpStop.Enabled = false;
            this.DumpStatus.Text = "Aufzeichnung beendet";
        }
    }
}
