/*
 * Shows a small tool window of sliders for PAL picture settings: saturation, brightness, contrast,
 * Y and UV horizontal blur, phase offset and scanline. Each slider's ValueChanged handler updates
 * its readout label, passes the raw value to the matching Module1 setter and writes it under the
 * current user's registry key. The constructor loads the saved values through those same handlers,
 * and the reset button restores defaults the same way. A close by the user only hides the form, so
 * it keeps its slider state and can be shown again.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class PalVideoSetupForm : Form
    {
        private HScrollBar HoBlurW;
        private Label label1;
        private Label HoBlurWOut;
        private Label PALOffsetOut;
        private Label label4;
        private HScrollBar PALOffset;
        private Label HoBlurWYOut;
        private Label label3;
        private HScrollBar HoBlurWY;
        private Label ScanlineOut;
        private Label label5;
        private HScrollBar Scanline;
        private Label SaturationOut;
        private Label label6;
        private HScrollBar Saturation;
        private Label HelligkeitOut;
        private Label label8;
        private HScrollBar Helligkeit;
        private Label KontrastOut;
        private Label label10;
        private HScrollBar Kontrast;
        private Button RESET;
        private Container components;

        public PalVideoSetupForm()
        {
            this.InitializeComponent();
            try
            {
                // A missing value makes GetValue return null, and the unboxing cast then throws. A
                // stored value outside the bar's Minimum..Maximum makes the Value assignment
                // throw. Either case jumps to the catch, which leaves that setting and all later
                // ones at their designer defaults and not applied.
                int wert = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALSaturation", null);
                // Assigning a Value equal to the current one raises no ValueChanged, so in that
                // case the setter is called here directly. Otherwise the assignment below fires
                // the handler, which applies the value and writes it back to the registry. Every
                // setting below repeats this pattern.
                if (wert == this.Saturation.Value)
                {
                    Module1.SetPalSaturation((byte)this.Saturation.Value);
                }
                this.Saturation.Value = wert;
                wert = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALHelligkeit", null);
                if (wert == this.Helligkeit.Value)
                {
                    Module1.SetPalHelligkeit(this.Helligkeit.Value + 50);
                }
                this.Helligkeit.Value = wert;
                wert = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALKontrast", null);
                if (wert == this.Kontrast.Value)
                {
                    Module1.SetPalKontrast(this.Kontrast.Value);
                }
                this.Kontrast.Value = wert;
                wert = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALBlurY", null);
                if (wert == this.HoBlurWY.Value)
                {
                    Module1.SetPalHorizontalBlurY(this.HoBlurWY.Value);
                }
                this.HoBlurWY.Value = wert;
                wert = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALBlurUV", null);
                if (wert == this.HoBlurW.Value)
                {
                    Module1.SetPalHorizontalBlurUV(this.HoBlurW.Value);
                }
                this.HoBlurW.Value = wert;
                wert = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALOffset", null);
                if (wert == this.PALOffset.Value)
                {
                    Module1.SetPalPhaseAltLineOffset(this.PALOffset.Value);
                }
                this.PALOffset.Value = wert;
                wert = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALScanline", null);
                if (wert == this.Scanline.Value)
                {
                    Module1.SetPalScanline(this.Scanline.Value);
                }
                this.Scanline.Value = wert;
            }
            catch (Exception)
            {
                MessageBox.Show("Wichtige Emu64 Daten in der Registry fehlen!!\nBitte Installieren Sie Emu64 neu !", "Emu64 Fehler !!");
            }
        }

        private void InitializeComponent()
        {
            this.HoBlurW = new HScrollBar();
            this.label1 = new Label();
            this.HoBlurWOut = new Label();
            this.PALOffsetOut = new Label();
            this.label4 = new Label();
            this.PALOffset = new HScrollBar();
            this.HoBlurWYOut = new Label();
            this.label3 = new Label();
            this.HoBlurWY = new HScrollBar();
            this.ScanlineOut = new Label();
            this.label5 = new Label();
            this.Scanline = new HScrollBar();
            this.SaturationOut = new Label();
            this.label6 = new Label();
            this.Saturation = new HScrollBar();
            this.HelligkeitOut = new Label();
            this.label8 = new Label();
            this.Helligkeit = new HScrollBar();
            this.KontrastOut = new Label();
            this.label10 = new Label();
            this.Kontrast = new HScrollBar();
            this.RESET = new Button();
            this.SuspendLayout();
            // 
            // HoBlurW
            // 
            this.HoBlurW.Location = new Point(114, 64);
            this.HoBlurW.Maximum = 13;
            this.HoBlurW.Minimum = 1;
            this.HoBlurW.Name = "HoBlurW";
            this.HoBlurW.Size = new Size(182, 14);
            this.HoBlurW.TabIndex = 0;
            this.HoBlurW.Value = 1;
            this.HoBlurW.ValueChanged += new EventHandler(this.HoBlurW_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Navy;
            this.label1.Location = new Point(3, 63);
            this.label1.Name = "label1";
            this.label1.Size = new Size(108, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Horizontaler Blur (UV)";
            // 
            // HoBlurWOut
            // 
            this.HoBlurWOut.AutoSize = true;
            this.HoBlurWOut.ForeColor = Color.Navy;
            this.HoBlurWOut.Location = new Point(299, 65);
            this.HoBlurWOut.Name = "HoBlurWOut";
            this.HoBlurWOut.Size = new Size(38, 13);
            this.HoBlurWOut.TabIndex = 2;
            this.HoBlurWOut.Text = "0 Pixel";
            this.HoBlurWOut.UseWaitCursor = true;
            // 
            // PALOffsetOut
            // 
            this.PALOffsetOut.AutoSize = true;
            this.PALOffsetOut.ForeColor = Color.Navy;
            this.PALOffsetOut.Location = new Point(299, 78);
            this.PALOffsetOut.Name = "PALOffsetOut";
            this.PALOffsetOut.Size = new Size(13, 13);
            this.PALOffsetOut.TabIndex = 5;
            this.PALOffsetOut.Text = "0";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.Navy;
            this.label4.Location = new Point(3, 78);
            this.label4.Name = "label4";
            this.label4.Size = new Size(111, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Phasen Verschiebung";
            // 
            // PALOffset
            // 
            this.PALOffset.Location = new Point(114, 78);
            this.PALOffset.Maximum = 2009;
            this.PALOffset.Name = "PALOffset";
            this.PALOffset.Size = new Size(182, 14);
            this.PALOffset.TabIndex = 3;
            this.PALOffset.ValueChanged += new EventHandler(this.PALOffset_ValueChanged);
            // 
            // HoBlurWYOut
            // 
            this.HoBlurWYOut.AutoSize = true;
            this.HoBlurWYOut.ForeColor = Color.Navy;
            this.HoBlurWYOut.Location = new Point(299, 52);
            this.HoBlurWYOut.Name = "HoBlurWYOut";
            this.HoBlurWYOut.Size = new Size(38, 13);
            this.HoBlurWYOut.TabIndex = 8;
            this.HoBlurWYOut.Text = "0 Pixel";
            this.HoBlurWYOut.UseWaitCursor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.Navy;
            this.label3.Location = new Point(3, 50);
            this.label3.Name = "label3";
            this.label3.Size = new Size(100, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Horizontaler Blur (Y)";
            // 
            // HoBlurWY
            // 
            this.HoBlurWY.Location = new Point(114, 51);
            this.HoBlurWY.Maximum = 13;
            this.HoBlurWY.Minimum = 1;
            this.HoBlurWY.Name = "HoBlurWY";
            this.HoBlurWY.Size = new Size(182, 14);
            this.HoBlurWY.TabIndex = 6;
            this.HoBlurWY.Value = 1;
            this.HoBlurWY.ValueChanged += new EventHandler(this.HoBlurWY_ValueChanged);
            // 
            // ScanlineOut
            // 
            this.ScanlineOut.AutoSize = true;
            this.ScanlineOut.ForeColor = Color.Navy;
            this.ScanlineOut.Location = new Point(299, 92);
            this.ScanlineOut.Name = "ScanlineOut";
            this.ScanlineOut.Size = new Size(24, 13);
            this.ScanlineOut.TabIndex = 11;
            this.ScanlineOut.Text = "0 %";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = Color.Navy;
            this.label5.Location = new Point(3, 92);
            this.label5.Name = "label5";
            this.label5.Size = new Size(48, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Scanline";
            // 
            // Scanline
            // 
            this.Scanline.Location = new Point(114, 92);
            this.Scanline.Maximum = 109;
            this.Scanline.Name = "Scanline";
            this.Scanline.Size = new Size(182, 14);
            this.Scanline.TabIndex = 9;
            this.Scanline.ValueChanged += new EventHandler(this.Scanline_ValueChanged);
            // 
            // SaturationOut
            // 
            this.SaturationOut.AutoSize = true;
            this.SaturationOut.ForeColor = Color.Navy;
            this.SaturationOut.Location = new Point(299, 11);
            this.SaturationOut.Name = "SaturationOut";
            this.SaturationOut.Size = new Size(13, 13);
            this.SaturationOut.TabIndex = 14;
            this.SaturationOut.Text = "0";
            this.SaturationOut.UseWaitCursor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Navy;
            this.label6.Location = new Point(3, 9);
            this.label6.Name = "label6";
            this.label6.Size = new Size(52, 13);
            this.label6.TabIndex = 13;
            this.label6.Text = "Sättigung";
            // 
            // Saturation
            // 
            this.Saturation.Location = new Point(114, 10);
            this.Saturation.Maximum = 109;
            this.Saturation.Name = "Saturation";
            this.Saturation.Size = new Size(182, 14);
            this.Saturation.TabIndex = 12;
            this.Saturation.ValueChanged += new EventHandler(this.Saturation_ValueChanged);
            // 
            // HelligkeitOut
            // 
            this.HelligkeitOut.AutoSize = true;
            this.HelligkeitOut.ForeColor = Color.Navy;
            this.HelligkeitOut.Location = new Point(299, 24);
            this.HelligkeitOut.Name = "HelligkeitOut";
            this.HelligkeitOut.Size = new Size(13, 13);
            this.HelligkeitOut.TabIndex = 17;
            this.HelligkeitOut.Text = "0";
            this.HelligkeitOut.UseWaitCursor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = Color.Navy;
            this.label8.Location = new Point(3, 22);
            this.label8.Name = "label8";
            this.label8.Size = new Size(50, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "Helligkeit";
            // 
            // Helligkeit
            // 
            this.Helligkeit.Location = new Point(114, 23);
            this.Helligkeit.Maximum = 109;
            this.Helligkeit.Name = "Helligkeit";
            this.Helligkeit.Size = new Size(182, 14);
            this.Helligkeit.TabIndex = 15;
            this.Helligkeit.ValueChanged += new EventHandler(this.Helligkeit_ValueChanged);
            // 
            // KontrastOut
            // 
            this.KontrastOut.AutoSize = true;
            this.KontrastOut.ForeColor = Color.Navy;
            this.KontrastOut.Location = new Point(299, 38);
            this.KontrastOut.Name = "KontrastOut";
            this.KontrastOut.Size = new Size(13, 13);
            this.KontrastOut.TabIndex = 20;
            this.KontrastOut.Text = "0";
            this.KontrastOut.TextAlign = ContentAlignment.TopCenter;
            this.KontrastOut.UseWaitCursor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = Color.Navy;
            this.label10.Location = new Point(3, 36);
            this.label10.Name = "label10";
            this.label10.Size = new Size(46, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "Kontrast";
            // 
            // Kontrast
            // 
            this.Kontrast.Location = new Point(114, 38);
            this.Kontrast.Maximum = 109;
            this.Kontrast.Name = "Kontrast";
            this.Kontrast.Size = new Size(182, 14);
            this.Kontrast.TabIndex = 18;
            this.Kontrast.ValueChanged += new EventHandler(this.Kontrast_ValueChanged);
            // 
            // RESET
            // 
            this.RESET.ForeColor = Color.Red;
            this.RESET.Location = new Point(6, 109);
            this.RESET.Name = "RESET";
            this.RESET.Size = new Size(331, 23);
            this.RESET.TabIndex = 21;
            this.RESET.Text = "Alles wieder auf Standard Werte zurücksetzen";
            this.RESET.UseVisualStyleBackColor = true;
            this.RESET.Click += new EventHandler(this.RESET_Click);
            // 
            // PalVideoSetupForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(220, 220, 255);
            this.ClientSize = new Size(341, 136);
            this.Controls.Add(this.RESET);
            this.Controls.Add(this.KontrastOut);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.Kontrast);
            this.Controls.Add(this.HelligkeitOut);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.Helligkeit);
            this.Controls.Add(this.SaturationOut);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.Saturation);
            this.Controls.Add(this.ScanlineOut);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.Scanline);
            this.Controls.Add(this.HoBlurWYOut);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.HoBlurWY);
            this.Controls.Add(this.PALOffsetOut);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.PALOffset);
            this.Controls.Add(this.HoBlurWOut);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.HoBlurW);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "PalVideoSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "TV/Video Einstellungen";
            this.FormClosing += new FormClosingEventHandler(this.PalVideoSetupForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void PalVideoSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled and the form is only hidden. Closes for other reasons,
            // such as application shutdown, go through.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }

        private void PALOffset_ValueChanged(object sender, EventArgs e)
        {
            // With the default LargeChange of 10, the user can drag this bar from 0 to 2000, so
            // 1000 is the centre and each step is 0.045°. For example, 0 gives -45°, 2000 gives
            // +45° and the reset value 840 gives -7.2°. Only the label shows degrees; the raw
            // value is what gets applied and stored.
            float grad = (this.PALOffset.Value - 1000) * 0.045f;
            this.PALOffsetOut.Text = string.Format("{0}°", grad.ToString());
            Module1.SetPalPhaseAltLineOffset(this.PALOffset.Value);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALOffset", this.PALOffset.Value);
        }

        private void HoBlurWY_ValueChanged(object sender, EventArgs e)
        {
            // The bar runs from 1 to 13, but the label shows one less, so the minimum 1 reads as
            // "0 Pixel". The unreduced value is what gets applied and saved.
            this.HoBlurWYOut.Text = string.Format("{0} Pixel", this.HoBlurWY.Value - 1);
            Module1.SetPalHorizontalBlurY(this.HoBlurWY.Value);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALBlurY", this.HoBlurWY.Value);
        }

        private void HoBlurW_ValueChanged(object sender, EventArgs e)
        {
            // Same off-by-one display as the Y blur: a value of 4 reads as "3 Pixel".
            this.HoBlurWOut.Text = string.Format("{0} Pixel", this.HoBlurW.Value - 1);
            Module1.SetPalHorizontalBlurUV(this.HoBlurW.Value);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALBlurUV", this.HoBlurW.Value);
        }

        private void Scanline_ValueChanged(object sender, EventArgs e)
        {
            // Dragging reaches 0 to 100 (Maximum 109 minus LargeChange 10 plus 1), which the label
            // shows as a percentage.
            this.ScanlineOut.Text = string.Format("{0} %", this.Scanline.Value);
            Module1.SetPalScanline(this.Scanline.Value);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALScanline", this.Scanline.Value);
        }

        private void Saturation_ValueChanged(object sender, EventArgs e)
        {
            this.SaturationOut.Text = string.Format("{0}", this.Saturation.Value);
            // The byte cast cannot truncate, because the bar never exceeds 109.
            Module1.SetPalSaturation((byte)this.Saturation.Value);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALSaturation", this.Saturation.Value);
        }

        private void Helligkeit_ValueChanged(object sender, EventArgs e)
        {
            this.HelligkeitOut.Text = string.Format("{0}", this.Helligkeit.Value);
            // The setter gets the slider value plus 50, so the reset value 50 is sent as 100 and a
            // dragged range of 0..100 becomes 50..150. The registry keeps the unshifted value.
            Module1.SetPalHelligkeit(this.Helligkeit.Value + 50);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALHelligkeit", this.Helligkeit.Value);
        }

        /// <summary>
        /// Each assignment fires its ValueChanged handler only when it differs from the current
        /// value; that handler applies and saves the default. A slider already at its default is
        /// left alone.
        /// </summary>
        private void RESET_Click(object sender, EventArgs e)
        {
            this.Saturation.Value = 75;
            this.Helligkeit.Value = 50;
            this.Kontrast.Value = 85;
            this.HoBlurWY.Value = 2;
            this.HoBlurW.Value = 4;
            this.PALOffset.Value = 840;
            this.Scanline.Value = 85;
        }

        private void Kontrast_ValueChanged(object sender, EventArgs e)
        {
            this.KontrastOut.Text = string.Format("{0}", this.Kontrast.Value);
            Module1.SetPalKontrast(this.Kontrast.Value);
            Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PALKontrast", this.Kontrast.Value);
        }

        /// <summary>
        /// With disposing true, components is released if set, and the base dispose still runs if
        /// that throws. With disposing false, only the base dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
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
    }
}
