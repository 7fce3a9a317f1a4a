/*
 * Shows a fixed-size info dialog with a title and a three-column list, one row per module entry
 * passed to the constructor; OK is both accept and cancel button, so Enter and Escape both close
 * it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class InfoForm : Form
    {
        private System.Windows.Forms.Label Emu64Name;
        private System.Windows.Forms.ListView ModulListe;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button OKButton;

        public InfoForm(C64.ModulInfo[] modinfo)
        {
            // Must run first, because it creates ModulListe, which the loop fills.
            this.InitializeComponent();
            // An empty array leaves the list empty; a null array throws here.
            foreach (C64.ModulInfo modul in modinfo)
            {
                this.ModulListe.Items.Add(new ListViewItem(new string[] { modul.Name, modul.Version, modul.Release }));
            }
        }

        private void InitializeComponent()
        {
            this.Emu64Name = new System.Windows.Forms.Label();
            this.ModulListe = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Emu64Name
            // 
            this.Emu64Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Emu64Name.Location = new System.Drawing.Point(6, 6);
            this.Emu64Name.Name = "Emu64Name";
            this.Emu64Name.Size = new System.Drawing.Size(400, 24);
            this.Emu64Name.Text = "Emu64 V4.30";
            // 
            // ModulListe
            // 
            this.ModulListe.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.ModulListe.FullRowSelect = true;
            this.ModulListe.Location = new System.Drawing.Point(6, 36);
            this.ModulListe.Name = "ModulListe";
            this.ModulListe.Size = new System.Drawing.Size(400, 120);
            this.ModulListe.TabIndex = 0;
            this.ModulListe.UseCompatibleStateImageBehavior = false;
            this.ModulListe.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Modul";
            this.columnHeader1.Width = 220;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Version";
            this.columnHeader2.Width = 70;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Release";
            this.columnHeader3.Width = 100;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(331, 162);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // InfoForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKButton;
            this.ClientSize = new System.Drawing.Size(412, 191);
            this.Controls.Add(this.Emu64Name);
            this.Controls.Add(this.ModulListe);
            this.Controls.Add(this.OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Info";
            this.ResumeLayout(false);
        }
    }
}
