/*
 * Runs an external cross assembler on a source file the user picks, and shows the assembler's
 * messages and the resulting address range. The constructor hands ass_init a function pointer to
 * AssemblerOutProc, so each line the assembler reports is added to the output list; Dispose calls
 * ass_release to pair with that. The assemble button clears the output and resets the three
 * address labels to "-". It then passes the path and the C64 RAM pointer to ass_assemble, and
 * fills the labels only if the call returns zero.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class AssemblerForm : Form
    {
        /// <summary>
        /// Kept in a field so the delegate stays reachable while native code holds the function
        /// pointer made from it. A local would let the garbage collector free it.
        /// </summary>
        private ASM.AssemblerOutDelegate AssemblerOut;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox Quelldatei;
        private System.Windows.Forms.Button DateiWahl;
        private System.Windows.Forms.Button Assemblieren;
        private System.Windows.Forms.ListBox Ausgabe;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label StartOut;
        private System.Windows.Forms.Label EndOut;
        private System.Windows.Forms.Label EinsprungOut;
        private System.Windows.Forms.OpenFileDialog OpenSourceDialog;

        public unsafe AssemblerForm()
        {
            this.InitializeComponent();
            this.AssemblerOut = this.AssemblerOutProc;
            Module1.ass_init(Marshal.GetFunctionPointerForDelegate(this.AssemblerOut).ToPointer());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs only on explicit disposal, not on the finalizer path.
                Module1.ass_release();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.Quelldatei = new System.Windows.Forms.TextBox();
            this.DateiWahl = new System.Windows.Forms.Button();
            this.Assemblieren = new System.Windows.Forms.Button();
            this.Ausgabe = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.StartOut = new System.Windows.Forms.Label();
            this.EndOut = new System.Windows.Forms.Label();
            this.EinsprungOut = new System.Windows.Forms.Label();
            this.OpenSourceDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.Text = "Quelltext:";
            // 
            // Quelldatei
            // 
            this.Quelldatei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Quelldatei.Location = new System.Drawing.Point(72, 6);
            this.Quelldatei.Name = "Quelldatei";
            this.Quelldatei.Size = new System.Drawing.Size(300, 20);
            this.Quelldatei.TabIndex = 0;
            // 
            // DateiWahl
            // 
            this.DateiWahl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DateiWahl.Location = new System.Drawing.Point(376, 5);
            this.DateiWahl.Name = "DateiWahl";
            this.DateiWahl.Size = new System.Drawing.Size(28, 22);
            this.DateiWahl.TabIndex = 1;
            this.DateiWahl.Text = "...";
            this.DateiWahl.UseVisualStyleBackColor = true;
            this.DateiWahl.Click += new System.EventHandler(this.DateiWahl_Click);
            // 
            // Assemblieren
            // 
            this.Assemblieren.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Assemblieren.Location = new System.Drawing.Point(408, 5);
            this.Assemblieren.Name = "Assemblieren";
            this.Assemblieren.Size = new System.Drawing.Size(90, 22);
            this.Assemblieren.TabIndex = 2;
            this.Assemblieren.Text = "Assemblieren";
            this.Assemblieren.UseVisualStyleBackColor = true;
            this.Assemblieren.Click += new System.EventHandler(this.Assemblieren_Click);
            // 
            // Ausgabe
            // 
            this.Ausgabe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.Ausgabe.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Ausgabe.HorizontalScrollbar = true;
            this.Ausgabe.IntegralHeight = false;
            this.Ausgabe.Location = new System.Drawing.Point(6, 32);
            this.Ausgabe.Name = "Ausgabe";
            this.Ausgabe.Size = new System.Drawing.Size(492, 200);
            this.Ausgabe.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.Location = new System.Drawing.Point(6, 240);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 16);
            this.label2.Text = "Startadresse:";
            // 
            // StartOut
            // 
            this.StartOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.StartOut.Location = new System.Drawing.Point(84, 240);
            this.StartOut.Name = "StartOut";
            this.StartOut.Size = new System.Drawing.Size(50, 16);
            this.StartOut.Text = "-";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.Location = new System.Drawing.Point(140, 240);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.Text = "Endadresse:";
            // 
            // EndOut
            // 
            this.EndOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EndOut.Location = new System.Drawing.Point(214, 240);
            this.EndOut.Name = "EndOut";
            this.EndOut.Size = new System.Drawing.Size(50, 16);
            this.EndOut.Text = "-";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Location = new System.Drawing.Point(270, 240);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.Text = "Einsprung:";
            // 
            // EinsprungOut
            // 
            this.EinsprungOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EinsprungOut.Location = new System.Drawing.Point(336, 240);
            this.EinsprungOut.Name = "EinsprungOut";
            this.EinsprungOut.Size = new System.Drawing.Size(50, 16);
            this.EinsprungOut.Text = "-";
            // 
            // OpenSourceDialog
            // 
            this.OpenSourceDialog.Filter = "Assembler Quelltext (*.asm;*.s;*.txt)|*.asm;*.s;*.txt|Alle Dateien|*.*";
            this.OpenSourceDialog.Title = "Quelltext wählen";
            // 
            // AssemblerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 262);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Quelldatei);
            this.Controls.Add(this.DateiWahl);
            this.Controls.Add(this.Assemblieren);
            this.Controls.Add(this.Ausgabe);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.StartOut);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.EndOut);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.EinsprungOut);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "AssemblerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Cross Assembler";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void AssemblerOutProc(string text)
        {
            this.Ausgabe.Items.Add(text);
        }

        private void DateiWahl_Click(object sender, EventArgs e)
        {
            if (this.OpenSourceDialog.ShowDialog() == DialogResult.OK)
            {
                this.Quelldatei.Text = this.OpenSourceDialog.FileName;
            }
        }

        private unsafe void Assemblieren_Click(object sender, EventArgs e)
        {
            ushort start, ende, einsprung;
            this.Ausgabe.Items.Clear();
            this.StartOut.Text = "-";
            this.EndOut.Text = "-";
            this.EinsprungOut.Text = "-";
            // The start, end and entry addresses come back through pointers to the locals. A
            // nonzero return leaves all three labels at "-".
            if (Module1.ass_assemble(this.Quelldatei.Text, Module1.GetC64RAMPointer(), &start, &ende, &einsprung) != 0)
            {
                this.Ausgabe.Items.Add("Fehler: Der Quelltext wurde nicht assembliert !");
                return;
            }
            // Example: start 0x0801 with "X4" gives "$0801".
            this.StartOut.Text = "$" + start.ToString("X4");
            this.EndOut.Text = "$" + ende.ToString("X4");
            this.EinsprungOut.Text = "$" + einsprung.ToString("X4");
        }
    }
}
