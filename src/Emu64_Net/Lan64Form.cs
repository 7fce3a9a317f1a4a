/*
 * Gives the user a tool window for the Lan64 link: send a C64 program file, reset, run a cable
 * test, or open the BASIC loader text in Notepad. Each button passes straight to a static Module1
 * call. The form itself keeps only the install path read from the registry and the isLan64Init
 * flag, which decides whether Dispose calls Lan64Release. A user close only hides the window, so
 * the same instance and its state last until the owner disposes it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;

namespace Emu64_Net
{
    public partial class Lan64Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gates the Module1.Lan64Release call in ReleaseResources; it starts false and nothing in
        /// this form sets it true.
        /// </summary>
        public bool isLan64Init = false;
        /// <summary>
        /// Read in the constructor and used as a plain prefix, so it must end with a path separator
        /// for ViewBasicLoader to build a valid file name.
        /// </summary>
        public string emu64path;

        private System.Windows.Forms.ImageList ImageList1;
        private System.Windows.Forms.Button LedOut0;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button LedIn2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button LedIn1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button LedIn0;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button LedOut4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button LedOut3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button LedOut2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button LedOut1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ProgressBar TransProgress;
        private System.Windows.Forms.Button TransStart;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button Kabeltest;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label Lan64Status;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label Message;
        private System.Windows.Forms.Label SendBytes;
        private System.Windows.Forms.OpenFileDialog OpenPRGDialog;
        private System.Windows.Forms.Button ViewBasicLoader;
        private System.ComponentModel.IContainer components;

        public Lan64Form()
        {
            isLan64Init = false;
            this.InitializeComponent();
            try
            {
                // If the value is missing, the default 0 fails the string cast and the catch shows
                // the message. If the key itself is absent, GetValue returns null, so emu64path
                // stays null and no message appears.
                emu64path = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\PELTEREL\Emu64", "Emu64Path", 0);
                
            }
            catch
            {
                MessageBox.Show("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", "Emu64 Fehler !!");
            }
        }

        private void ReleaseResources()
        {
            if (components != null)
            {
                if( isLan64Init) Module1.Lan64Release();
                components.Dispose();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Base disposal sits in finally so the form is still torn down if Lan64Release
                    // throws.
                    ReleaseResources();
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

        /// <summary>
        /// Output LEDs use imageList2 and input LEDs use ImageList1; each starts at image index 0,
        /// which is keyed as the off image. timer1 ticks every 20 ms once started, but it is not
        /// started here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lan64Form));
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.LedOut0 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.LedIn2 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.LedIn1 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.LedIn0 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.LedOut4 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.LedOut3 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.LedOut2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.LedOut1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.TransProgress = new System.Windows.Forms.ProgressBar();
            this.TransStart = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.Kabeltest = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.Lan64Status = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Message = new System.Windows.Forms.Label();
            this.SendBytes = new System.Windows.Forms.Label();
            this.OpenPRGDialog = new System.Windows.Forms.OpenFileDialog();
            this.ViewBasicLoader = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "GreenLED_Off.gif");
            this.imageList2.Images.SetKeyName(1, "GreenLED_On.gif");
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "BlueLED_Off.gif");
            this.ImageList1.Images.SetKeyName(1, "BlueLED_On.gif");
            // 
            // LedOut0
            // 
            this.LedOut0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedOut0.FlatAppearance.BorderSize = 0;
            this.LedOut0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedOut0.ImageIndex = 0;
            this.LedOut0.ImageList = this.imageList2;
            this.LedOut0.Location = new System.Drawing.Point(6, 54);
            this.LedOut0.Margin = new System.Windows.Forms.Padding(0);
            this.LedOut0.Name = "LedOut0";
            this.LedOut0.Size = new System.Drawing.Size(19, 9);
            this.LedOut0.TabIndex = 17;
            this.LedOut0.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedOut0.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.LedIn2);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.LedIn1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.LedIn0);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.LedOut4);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.LedOut3);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.LedOut2);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.LedOut1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.LedOut0);
            this.groupBox1.Location = new System.Drawing.Point(5, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(129, 109);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Leitungsstatus";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Blue;
            this.label9.Location = new System.Drawing.Point(29, 16);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(82, 11);
            this.label9.TabIndex = 19;
            this.label9.Text = "C64      PC";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(28, 45);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(82, 11);
            this.label8.TabIndex = 18;
            this.label8.Text = "PB2 ---> PE";
            // 
            // LedIn2
            // 
            this.LedIn2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedIn2.FlatAppearance.BorderSize = 0;
            this.LedIn2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedIn2.ImageIndex = 0;
            this.LedIn2.ImageList = this.ImageList1;
            this.LedIn2.Location = new System.Drawing.Point(6, 45);
            this.LedIn2.Margin = new System.Windows.Forms.Padding(0);
            this.LedIn2.Name = "LedIn2";
            this.LedIn2.Size = new System.Drawing.Size(19, 9);
            this.LedIn2.TabIndex = 17;
            this.LedIn2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedIn2.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(28, 36);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 11);
            this.label7.TabIndex = 18;
            this.label7.Text = "PB1 ---> BUSY";
            // 
            // LedIn1
            // 
            this.LedIn1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedIn1.FlatAppearance.BorderSize = 0;
            this.LedIn1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedIn1.ImageIndex = 0;
            this.LedIn1.ImageList = this.ImageList1;
            this.LedIn1.Location = new System.Drawing.Point(6, 36);
            this.LedIn1.Margin = new System.Windows.Forms.Padding(0);
            this.LedIn1.Name = "LedIn1";
            this.LedIn1.Size = new System.Drawing.Size(19, 9);
            this.LedIn1.TabIndex = 17;
            this.LedIn1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedIn1.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(28, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 11);
            this.label6.TabIndex = 18;
            this.label6.Text = "PB0 ---> ACK";
            // 
            // LedIn0
            // 
            this.LedIn0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedIn0.FlatAppearance.BorderSize = 0;
            this.LedIn0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedIn0.ImageIndex = 0;
            this.LedIn0.ImageList = this.ImageList1;
            this.LedIn0.Location = new System.Drawing.Point(6, 27);
            this.LedIn0.Margin = new System.Windows.Forms.Padding(0);
            this.LedIn0.Name = "LedIn0";
            this.LedIn0.Size = new System.Drawing.Size(19, 9);
            this.LedIn0.TabIndex = 17;
            this.LedIn0.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedIn0.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(28, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 11);
            this.label5.TabIndex = 18;
            this.label5.Text = "PB7 <--- D7";
            // 
            // LedOut4
            // 
            this.LedOut4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedOut4.FlatAppearance.BorderSize = 0;
            this.LedOut4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedOut4.ImageIndex = 0;
            this.LedOut4.ImageList = this.imageList2;
            this.LedOut4.Location = new System.Drawing.Point(6, 90);
            this.LedOut4.Margin = new System.Windows.Forms.Padding(0);
            this.LedOut4.Name = "LedOut4";
            this.LedOut4.Size = new System.Drawing.Size(19, 9);
            this.LedOut4.TabIndex = 17;
            this.LedOut4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedOut4.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(28, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 11);
            this.label4.TabIndex = 18;
            this.label4.Text = "PB6 <--- D6";
            // 
            // LedOut3
            // 
            this.LedOut3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedOut3.FlatAppearance.BorderSize = 0;
            this.LedOut3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedOut3.ImageIndex = 0;
            this.LedOut3.ImageList = this.imageList2;
            this.LedOut3.Location = new System.Drawing.Point(6, 81);
            this.LedOut3.Margin = new System.Windows.Forms.Padding(0);
            this.LedOut3.Name = "LedOut3";
            this.LedOut3.Size = new System.Drawing.Size(19, 9);
            this.LedOut3.TabIndex = 17;
            this.LedOut3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedOut3.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(28, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 11);
            this.label3.TabIndex = 18;
            this.label3.Text = "PB5 <--- D5";
            // 
            // LedOut2
            // 
            this.LedOut2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedOut2.FlatAppearance.BorderSize = 0;
            this.LedOut2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedOut2.ImageIndex = 0;
            this.LedOut2.ImageList = this.imageList2;
            this.LedOut2.Location = new System.Drawing.Point(6, 72);
            this.LedOut2.Margin = new System.Windows.Forms.Padding(0);
            this.LedOut2.Name = "LedOut2";
            this.LedOut2.Size = new System.Drawing.Size(19, 9);
            this.LedOut2.TabIndex = 17;
            this.LedOut2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedOut2.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(28, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 11);
            this.label2.TabIndex = 18;
            this.label2.Text = "PB4 <--- D4";
            // 
            // LedOut1
            // 
            this.LedOut1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.LedOut1.FlatAppearance.BorderSize = 0;
            this.LedOut1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.LedOut1.ImageIndex = 0;
            this.LedOut1.ImageList = this.imageList2;
            this.LedOut1.Location = new System.Drawing.Point(6, 63);
            this.LedOut1.Margin = new System.Windows.Forms.Padding(0);
            this.LedOut1.Name = "LedOut1";
            this.LedOut1.Size = new System.Drawing.Size(19, 9);
            this.LedOut1.TabIndex = 17;
            this.LedOut1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.LedOut1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Lucida Console", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(28, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 11);
            this.label1.TabIndex = 16;
            this.label1.Text = "PB3 <--- D3";
            // 
            // TransProgress
            // 
            this.TransProgress.Location = new System.Drawing.Point(140, 31);
            this.TransProgress.Maximum = 1000;
            this.TransProgress.Name = "TransProgress";
            this.TransProgress.Size = new System.Drawing.Size(268, 18);
            this.TransProgress.Step = 1;
            this.TransProgress.TabIndex = 17;
            // 
            // TransStart
            // 
            this.TransStart.Location = new System.Drawing.Point(140, 4);
            this.TransStart.Name = "TransStart";
            this.TransStart.Size = new System.Drawing.Size(112, 21);
            this.TransStart.TabIndex = 1;
            this.TransStart.Text = "C64 Datei senden ...";
            this.TransStart.UseVisualStyleBackColor = true;
            this.TransStart.Click += new System.EventHandler(this.TransStart_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(258, 4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(43, 21);
            this.button1.TabIndex = 19;
            this.button1.Text = "Reset";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Kabeltest
            // 
            this.Kabeltest.Location = new System.Drawing.Point(307, 5);
            this.Kabeltest.Name = "Kabeltest";
            this.Kabeltest.Size = new System.Drawing.Size(59, 20);
            this.Kabeltest.TabIndex = 20;
            this.Kabeltest.Text = "Kabeltest";
            this.Kabeltest.UseVisualStyleBackColor = true;
            this.Kabeltest.Click += new System.EventHandler(this.Kabeltest_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.Lan64Status);
            this.groupBox2.Location = new System.Drawing.Point(140, 49);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(311, 30);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Status";
            // 
            // Lan64Status
            // 
            this.Lan64Status.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Lan64Status.ForeColor = System.Drawing.Color.Navy;
            this.Lan64Status.Location = new System.Drawing.Point(6, 12);
            this.Lan64Status.Name = "Lan64Status";
            this.Lan64Status.Size = new System.Drawing.Size(299, 15);
            this.Lan64Status.TabIndex = 0;
            this.Lan64Status.Text = "label10";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Message);
            this.groupBox3.Location = new System.Drawing.Point(140, 81);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(311, 30);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Meldungen";
            // 
            // Message
            // 
            this.Message.BackColor = System.Drawing.Color.Transparent;
            this.Message.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Message.ForeColor = System.Drawing.Color.Navy;
            this.Message.Location = new System.Drawing.Point(6, 12);
            this.Message.Name = "Message";
            this.Message.Size = new System.Drawing.Size(299, 15);
            this.Message.TabIndex = 0;
            // 
            // SendBytes
            // 
            this.SendBytes.AutoSize = true;
            this.SendBytes.ForeColor = System.Drawing.Color.Navy;
            this.SendBytes.Location = new System.Drawing.Point(414, 31);
            this.SendBytes.Name = "SendBytes";
            this.SendBytes.Size = new System.Drawing.Size(37, 13);
            this.SendBytes.TabIndex = 23;
            this.SendBytes.Text = "65555";
            // 
            // OpenPRGDialog
            // 
            this.OpenPRGDialog.Filter = "C64 Programme (*.prg;*.p00;*.t64)|*.prg;*.p00;*.t64|Alle Dateien|*.*";
            // 
            // ViewBasicLoader
            // 
            this.ViewBasicLoader.Location = new System.Drawing.Point(372, 4);
            this.ViewBasicLoader.Name = "ViewBasicLoader";
            this.ViewBasicLoader.Size = new System.Drawing.Size(79, 21);
            this.ViewBasicLoader.TabIndex = 24;
            this.ViewBasicLoader.Text = "Basic Loader";
            this.ViewBasicLoader.UseVisualStyleBackColor = true;
            this.ViewBasicLoader.Click += new System.EventHandler(this.ViewBasicLoader_Click);
            // 
            // Lan64Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(456, 118);
            this.Controls.Add(this.ViewBasicLoader);
            this.Controls.Add(this.SendBytes);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.Kabeltest);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.TransStart);
            this.Controls.Add(this.TransProgress);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Lan64Form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Lan64";
            this.VisibleChanged += new System.EventHandler(this.Lan64Form_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Lan64Form_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void Lan64Form_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a user close is cancelled and turned into a hide; an application exit or
            // Windows shutdown still closes the form.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Visible = false;
        }

        private void TransStart_Click(object sender, EventArgs e)
        {
            if (OpenPRGDialog.ShowDialog() == DialogResult.OK)
            {
                // The chosen path goes to LoadPRG first, then the same path goes to Lan64EasyTrans
                // with false.
                Module1.LoadPRG(OpenPRGDialog.FileName);
                Module1.Lan64EasyTrans(OpenPRGDialog.FileName, false);
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            Module1.Lan64Break();
        }

        private void Kabeltest_Click(object sender, EventArgs e)
        {
            Module1.Lan64Kabeltest();
        }

        private void ViewBasicLoader_Click(object sender, EventArgs e)
        {
            ProcessStartInfo p = new ProcessStartInfo();
            p.FileName = "notepad.exe";
            // A null emu64path concatenates as an empty string, leaving only the bare file name.
            p.Arguments = emu64path + "lan64_2_easy_basicloader.txt";
            Process.Start(p);
        }

    }
}
