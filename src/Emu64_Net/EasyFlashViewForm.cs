/*
 * Shows one bank of the two cartridge ROM areas as hex dumps side by side. BankNr selects a bank
 * from 0 to 63. ShowBank rebuilds both dumps from the two ROM pointers whenever the bank changes
 * or the form becomes visible. A user close only hides the form.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Emu64_Net
{
    /// <summary>
    /// Zeigt den Flashspeicher des eingesteckten EasyFlash: je Bank ROML ($8000) und ROMH ($A000)
    /// </summary>
    public class EasyFlashViewForm : Form
    {
        private Label label1;
        private NumericUpDown BankNr;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private TextBox RomLDump;
        private TextBox RomHDump;

        public EasyFlashViewForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.BankNr = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RomLDump = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RomHDump = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.BankNr)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Bank:";
            // 
            // BankNr
            // 
            this.BankNr.Location = new System.Drawing.Point(47, 7);
            this.BankNr.Maximum = new decimal(new int[] { 63, 0, 0, 0 });
            this.BankNr.Name = "BankNr";
            this.BankNr.Size = new System.Drawing.Size(50, 20);
            this.BankNr.TabIndex = 1;
            this.BankNr.ValueChanged += new System.EventHandler(this.BankNr_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.Add(this.RomLDump);
            this.groupBox1.Location = new System.Drawing.Point(6, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(440, 430);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ROML ($8000)";
            // 
            // RomLDump
            // 
            this.RomLDump.BackColor = System.Drawing.SystemColors.Window;
            this.RomLDump.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RomLDump.Font = new System.Drawing.Font("Courier New", 8F);
            this.RomLDump.ForeColor = System.Drawing.Color.Navy;
            this.RomLDump.Multiline = true;
            this.RomLDump.Name = "RomLDump";
            this.RomLDump.ReadOnly = true;
            this.RomLDump.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.RomLDump.TabIndex = 0;
            this.RomLDump.WordWrap = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.RomHDump);
            this.groupBox2.Location = new System.Drawing.Point(452, 33);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(440, 430);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ROMH ($A000)";
            // 
            // RomHDump
            // 
            this.RomHDump.BackColor = System.Drawing.SystemColors.Window;
            this.RomHDump.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RomHDump.Font = new System.Drawing.Font("Courier New", 8F);
            this.RomHDump.ForeColor = System.Drawing.Color.Navy;
            this.RomHDump.Multiline = true;
            this.RomHDump.Name = "RomHDump";
            this.RomHDump.ReadOnly = true;
            this.RomHDump.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.RomHDump.TabIndex = 0;
            this.RomHDump.WordWrap = false;
            // 
            // EasyFlashViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 469);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.BankNr);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "EasyFlashViewForm";
            this.ShowInTaskbar = false;
            this.Text = "EasyFlash Flashspeicher";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EasyFlashViewForm_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.EasyFlashViewForm_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.BankNr)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        // 8 KiB einer Bank als Hexdump, 16 Bytes je Zeile
        private unsafe static string BankDump(byte* rom, int bank, int adresse)
        {
            var dump = new StringBuilder();
            // Each bank is 0x2000 bytes (8 KiB), so bank 3 starts 0x6000 bytes into the ROM area.
            byte* p = rom + bank * 0x2000;
            for (var zeile = 0; zeile < 0x2000; zeile += 16)
            {
                // Addresses are shown relative to the given base, so every ROMH bank starts at
                // $A000 in the dump.
                dump.AppendFormat("${0:X4} ", adresse + zeile);
                for (var i = 0; i < 16; i++) dump.AppendFormat(" {0:X2}", p[zeile + i]);
                dump.Append("\r\n");
            }
            return dump.ToString();
        }

        private unsafe void ShowBank()
        {
            RomLDump.Text = BankDump(Module1.GetCRTRomBank1Pointer(), (int)BankNr.Value, 0x8000);
            RomHDump.Text = BankDump(Module1.GetCRTRomBank2Pointer(), (int)BankNr.Value, 0xA000);
        }

        private void BankNr_ValueChanged(object sender, EventArgs e)
        {
            ShowBank();
        }

        private void EasyFlashViewForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible) ShowBank();
        }

        private void EasyFlashViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled, and the form is hidden instead.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Hide();
        }
    }
}
