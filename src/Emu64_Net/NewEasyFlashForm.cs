/*
 * The entered name is capped at 32 characters by MaxLength, and the dialog only closes with OK
 * once Module1.NewEasyFlashCRT returns 0. Any other return value shows an error and keeps the
 * dialog open, so the user can retry or cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    /// <summary>
    /// Fragt den Namen des neuen EasyFlash Moduls ab und erstellt es leer in CRTForm.filename
    /// </summary>
    public class NewEasyFlashForm : Form
    {
        private Label label1;
        private TextBox CRTName;
        private Button OK;
        private Button Abbrechen;

        public NewEasyFlashForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.CRTName = new System.Windows.Forms.TextBox();
            this.OK = new System.Windows.Forms.Button();
            this.Abbrechen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name des Moduls:";
            // 
            // CRTName
            // 
            this.CRTName.Location = new System.Drawing.Point(12, 27);
            this.CRTName.MaxLength = 32;
            this.CRTName.Name = "CRTName";
            this.CRTName.Size = new System.Drawing.Size(236, 20);
            this.CRTName.TabIndex = 1;
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(92, 57);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 2;
            this.OK.Text = "Erstellen";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Abbrechen
            // 
            this.Abbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Abbrechen.Location = new System.Drawing.Point(173, 57);
            this.Abbrechen.Name = "Abbrechen";
            this.Abbrechen.Size = new System.Drawing.Size(75, 23);
            this.Abbrechen.TabIndex = 3;
            this.Abbrechen.Text = "Abbrechen";
            this.Abbrechen.UseVisualStyleBackColor = true;
            // 
            // NewEasyFlashForm
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Abbrechen;
            this.ClientSize = new System.Drawing.Size(260, 92);
            this.Controls.Add(this.Abbrechen);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.CRTName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewEasyFlashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Leeres EasyFlash Erstellen";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// OK has no DialogResult of its own, so Enter or a click leaves the dialog open unless
        /// this handler sets it after a successful creation.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            if (0 != Module1.NewEasyFlashCRT(CRTForm.filename, CRTName.Text))
            {
                MessageBox.Show("Fehler beim Erstellen des EasyFlash Moduls !", "Emu64 Fehler !");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
