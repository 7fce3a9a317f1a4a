/*
 * Lets the user pick one of the given strings, with the first preselected, and closes with OK or
 * Cancel for the caller to read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class T64AuswahlForm : Form
    {
        private System.Windows.Forms.ListBox T64Liste;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button AbbrechenButton;

        public T64AuswahlForm(string[] items)
        {
            this.InitializeComponent();
            this.T64Liste.Items.AddRange(items);
            // Setting SelectedIndex to 0 on an empty list would throw.
            if (this.T64Liste.Items.Count > 0)
            {
                this.T64Liste.SelectedIndex = 0;
            }
        }

        private void InitializeComponent()
        {
            this.T64Liste = new System.Windows.Forms.ListBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.AbbrechenButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // T64Liste
            // 
            this.T64Liste.IntegralHeight = false;
            this.T64Liste.Location = new System.Drawing.Point(6, 6);
            this.T64Liste.Name = "T64Liste";
            this.T64Liste.Size = new System.Drawing.Size(240, 160);
            this.T64Liste.TabIndex = 0;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(90, 172);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // AbbrechenButton
            // 
            this.AbbrechenButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.AbbrechenButton.Location = new System.Drawing.Point(171, 172);
            this.AbbrechenButton.Name = "AbbrechenButton";
            this.AbbrechenButton.Size = new System.Drawing.Size(75, 23);
            this.AbbrechenButton.TabIndex = 2;
            this.AbbrechenButton.Text = "Abbrechen";
            this.AbbrechenButton.UseVisualStyleBackColor = true;
            // 
            // T64AuswahlForm
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.AbbrechenButton;
            this.ClientSize = new System.Drawing.Size(252, 201);
            this.Controls.Add(this.T64Liste);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.AbbrechenButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "T64AuswahlForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "T64 Auswahl";
            this.ResumeLayout(false);
        }
    }
}
