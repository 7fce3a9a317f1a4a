/*
 * Edits the emulator settings kept as values under one HKEY_CURRENT_USER registry key. The
 * constructor fills the lists first: stereo SID addresses, joysticks reported by Module1 and ROM
 * set folders. It then selects each stored value in them. OK_Click writes the controls back to the
 * registry, pushes many of them straight into the running emulation through Module1, and closes
 * with DialogResult.OK. The stereo SID address is stored as an index but shown as a hex address,
 * so the constructor and OK_Click convert in opposite directions and must stay in step. Abbrechen
 * writes nothing.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class SetupForm : Form
    {
        public TabControl SetupTab;
        public ComboBox PortA;
        public ComboBox PortB;
        private TabPage TabEmulation;
        private TabPage TabSound;
        private TabPage TabGrafik;
        private TabPage TabSteuerung;
        private TabPage TabLan64;
        private TabPage TabGameBase;
        private Label label1;
        private ComboBox RomSet;
        private Label label2;
        private ComboBox VicTyp;
        private CheckBox BackupStart;
        private Label label3;
        private ComboBox SampleRate;
        private Label label4;
        private NumericUpDown PufferTime;
        private CheckBox SidCycleExact;
        private Label label5;
        private ComboBox SidTyp;
        private CheckBox StereoEnable;
        private Label label6;
        private ComboBox StereoTyp;
        private Label label7;
        private ComboBox StereoIO;
        private Label label8;
        private ComboBox ScreenshotTyp;
        private Label label9;
        private NumericUpDown ScreenshotCounter;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private TextBox GameBaseDB;
        private Button GameBaseDBSel;
        private Label label14;
        private TextBox GameBaseScreens;
        private Button GameBaseScreensSel;
        private Label label15;
        private TextBox GB64GameDownloadLocal;
        private Button GB64GameDownloadLocalSel;
        private Button OK;
        private Button Abbrechen;
        private OpenFileDialog OpenDBDialog;
        private FolderBrowserDialog FolderDialog;
        private Container components;

        /// <summary>
        /// ROM set name read at construction; OK_Click reloads ROMs only when the chosen set
        /// differs from it.
        /// </summary>
        private string romset;

        public SetupForm(Emu64Form emu64, Size size, Point location)
        {
            this.InitializeComponent();
            // Centres the dialog over the caller's bounds: location.X 100, size.Width 800 and a
            // Width of 436 give X = 100 + 182 = 282.
            this.Location = new Point(location.X + (size.Width - this.Width) / 2, location.Y + (size.Height - this.Height) / 2);
            // zweiter SID: $D420-$D7E0 und $DE00-$DFE0 (StereoIO = Adresse / 32 - 1696, wie das Hauptfenster es anzeigt)
            for (int adr = 0xD420; adr <= 0xDFE0; adr += 32)
            {
                // Skips $D800-$DDFF, leaving 31 entries from $D420 to $D7E0 and 16 from $DE00 to
                // $DFE0, each 32 bytes apart.
                if (adr < 0xD800 || adr >= 0xDE00)
                {
                    this.StereoIO.Items.Add(string.Format("${0:X4}", adr));
                }
            }
            // Indices 0 and 1 are fixed entries ahead of the joysticks; OK_Click relies on this
            // when it subtracts 2.
            this.PortA.Items.Add("Kein Joystick");
            this.PortA.Items.Add("Emulation über Tastatur");
            this.PortB.Items.Add("Kein Joystick");
            this.PortB.Items.Add("Emulation über Tastatur");
            int joyAnzahl = Module1.GetJoyAnzahl();
            for (int i = 0; i < joyAnzahl; i++)
            {
                string joyName = Module1.GetJoyName(i);
                this.PortA.Items.Add(joyName);
                this.PortB.Items.Add(joyName);
            }
            // Registry.GetValue returns null for a missing value, and unboxing null to int throws.
            // So the first missing or wrongly typed value jumps to the catch, and every control
            // after it keeps its designer default.
            try
            {
                string path = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Path", null);
                this.romset = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Romset", null);
                // Each subfolder of ROMSETS becomes one entry named after its last path segment.
                // The stored path must end with a separator for the concatenation to reach that
                // folder.
                foreach (string directory in Directory.GetDirectories(path + "ROMSETS"))
                {
                    this.RomSet.Items.Add(new FileInfo(directory).Name);
                }
                // A stored name with no matching folder leaves the list unselected.
                this.RomSet.SelectedItem = this.romset;
                this.VicTyp.SelectedIndex = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", null);
                this.BackupStart.Checked = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "BackupStart", null) == 1;
                // The rate is stored as a number but the list holds strings, so 44100 is matched
                // as "44100"; rates not in the list find no entry.
                this.SampleRate.SelectedItem = ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundSampleRate", null)).ToString();
                // NumericUpDown throws for values outside 10 to 1000, which also lands in the
                // catch.
                this.PufferTime.Value = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundPufferTime", null);
                this.SidCycleExact.Checked = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidCycleExact", null) == 1;
                this.SidTyp.SelectedIndex = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidTyp", null);
                this.StereoEnable.Checked = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoEnable", null) == 1;
                this.StereoTyp.SelectedIndex = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoTyp", null);
                int stereoIO = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoIO", null);
                // Inverse of the OK_Click mapping: stored 1 gives (1 + 1696) * 32 = 54304 = $D420.
                this.StereoIO.SelectedItem = string.Format("${0:X4}", (stereoIO + 1696) * 32);
                this.ScreenshotTyp.SelectedIndex = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotTyp", null);
                this.ScreenshotCounter.Value = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotCounter", null);
                int portA = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortA", null);
                int portB = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortB", null);
                // ein nicht mehr angeschlossener Joystick bleibt ohne Auswahl
                this.PortA.SelectedIndex = portA < this.PortA.Items.Count ? portA : -1;
                this.PortB.SelectedIndex = portB < this.PortB.Items.Count ? portB : -1;
                this.GameBaseDB.Text = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GameBaseDB", null);
                this.GameBaseScreens.Text = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GameBaseScreens", null);
                this.GB64GameDownloadLocal.Text = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GB64GameDownloadLocal", null);
            }
            catch (Exception)
            {
                // Shown once for any failure in the block, including a missing ROMSETS folder.
                MessageBox.Show("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", "Emu64 Fehler !!");
            }
        }

        /// <summary>
        /// Creates the controls of the six tabs and the OK and Abbrechen buttons, limiting
        /// PufferTime to 10..1000 and ScreenshotCounter to 0..9999. OK is the accept button, and
        /// Abbrechen is the cancel button that sets DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetupTab = new TabControl();
            this.TabEmulation = new TabPage();
            this.TabSound = new TabPage();
            this.TabGrafik = new TabPage();
            this.TabSteuerung = new TabPage();
            this.TabLan64 = new TabPage();
            this.TabGameBase = new TabPage();
            this.label1 = new Label();
            this.RomSet = new ComboBox();
            this.label2 = new Label();
            this.VicTyp = new ComboBox();
            this.BackupStart = new CheckBox();
            this.label3 = new Label();
            this.SampleRate = new ComboBox();
            this.label4 = new Label();
            this.PufferTime = new NumericUpDown();
            this.SidCycleExact = new CheckBox();
            this.label5 = new Label();
            this.SidTyp = new ComboBox();
            this.StereoEnable = new CheckBox();
            this.label6 = new Label();
            this.StereoTyp = new ComboBox();
            this.label7 = new Label();
            this.StereoIO = new ComboBox();
            this.label8 = new Label();
            this.ScreenshotTyp = new ComboBox();
            this.label9 = new Label();
            this.ScreenshotCounter = new NumericUpDown();
            this.label10 = new Label();
            this.PortA = new ComboBox();
            this.label11 = new Label();
            this.PortB = new ComboBox();
            this.label12 = new Label();
            this.label13 = new Label();
            this.GameBaseDB = new TextBox();
            this.GameBaseDBSel = new Button();
            this.label14 = new Label();
            this.GameBaseScreens = new TextBox();
            this.GameBaseScreensSel = new Button();
            this.label15 = new Label();
            this.GB64GameDownloadLocal = new TextBox();
            this.GB64GameDownloadLocalSel = new Button();
            this.OK = new Button();
            this.Abbrechen = new Button();
            this.OpenDBDialog = new OpenFileDialog();
            this.FolderDialog = new FolderBrowserDialog();
            ((ISupportInitialize)this.PufferTime).BeginInit();
            ((ISupportInitialize)this.ScreenshotCounter).BeginInit();
            this.SetupTab.SuspendLayout();
            this.TabEmulation.SuspendLayout();
            this.TabSound.SuspendLayout();
            this.TabGrafik.SuspendLayout();
            this.TabSteuerung.SuspendLayout();
            this.TabLan64.SuspendLayout();
            this.TabGameBase.SuspendLayout();
            this.SuspendLayout();
            // 
            // SetupTab
            // 
            this.SetupTab.Controls.Add(this.TabEmulation);
            this.SetupTab.Controls.Add(this.TabSound);
            this.SetupTab.Controls.Add(this.TabGrafik);
            this.SetupTab.Controls.Add(this.TabSteuerung);
            this.SetupTab.Controls.Add(this.TabLan64);
            this.SetupTab.Controls.Add(this.TabGameBase);
            this.SetupTab.Location = new Point(6, 6);
            this.SetupTab.Name = "SetupTab";
            this.SetupTab.SelectedIndex = 0;
            this.SetupTab.Size = new Size(408, 214);
            this.SetupTab.TabIndex = 0;
            // 
            // TabEmulation
            // 
            this.TabEmulation.Controls.Add(this.label1);
            this.TabEmulation.Controls.Add(this.RomSet);
            this.TabEmulation.Controls.Add(this.label2);
            this.TabEmulation.Controls.Add(this.VicTyp);
            this.TabEmulation.Controls.Add(this.BackupStart);
            this.TabEmulation.Location = new Point(4, 22);
            this.TabEmulation.Name = "TabEmulation";
            this.TabEmulation.Size = new Size(400, 188);
            this.TabEmulation.TabIndex = 0;
            this.TabEmulation.Text = "Emulation";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Navy;
            this.label1.Location = new Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new Size(50, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ROM Set";
            // 
            // RomSet
            // 
            this.RomSet.DropDownStyle = ComboBoxStyle.DropDownList;
            this.RomSet.Location = new Point(150, 12);
            this.RomSet.Name = "RomSet";
            this.RomSet.Size = new Size(240, 21);
            this.RomSet.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.Navy;
            this.label2.Location = new Point(8, 45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(60, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "VIC II Typ";
            // 
            // VicTyp
            // 
            this.VicTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.VicTyp.Items.AddRange(new object[] { "MOS-6569 [PAL-B]", "MOS-8565 [PAL-B]", "MOS-6567R56A [NTSC-M]", "MOS-6567R8 [NTSC-M]" });
            this.VicTyp.Location = new Point(150, 42);
            this.VicTyp.Name = "VicTyp";
            this.VicTyp.Size = new Size(240, 21);
            this.VicTyp.TabIndex = 3;
            // 
            // BackupStart
            // 
            this.BackupStart.AutoSize = true;
            this.BackupStart.ForeColor = Color.Navy;
            this.BackupStart.Location = new Point(11, 76);
            this.BackupStart.Name = "BackupStart";
            this.BackupStart.Size = new Size(260, 17);
            this.BackupStart.TabIndex = 4;
            this.BackupStart.Text = "Letzten C64 Zustand beim Start wiederherstellen";
            // 
            // TabSound
            // 
            this.TabSound.Controls.Add(this.label3);
            this.TabSound.Controls.Add(this.SampleRate);
            this.TabSound.Controls.Add(this.label4);
            this.TabSound.Controls.Add(this.PufferTime);
            this.TabSound.Controls.Add(this.SidCycleExact);
            this.TabSound.Controls.Add(this.label5);
            this.TabSound.Controls.Add(this.SidTyp);
            this.TabSound.Controls.Add(this.StereoEnable);
            this.TabSound.Controls.Add(this.label6);
            this.TabSound.Controls.Add(this.StereoTyp);
            this.TabSound.Controls.Add(this.label7);
            this.TabSound.Controls.Add(this.StereoIO);
            this.TabSound.Location = new Point(4, 22);
            this.TabSound.Name = "TabSound";
            this.TabSound.Size = new Size(400, 188);
            this.TabSound.TabIndex = 1;
            this.TabSound.Text = "Sound";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.Navy;
            this.label3.Location = new Point(8, 15);
            this.label3.Name = "label3";
            this.label3.Size = new Size(80, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Samplerate (Hz)";
            // 
            // SampleRate
            // 
            this.SampleRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SampleRate.Items.AddRange(new object[] { "11025", "22050", "44100", "48000" });
            this.SampleRate.Location = new Point(150, 12);
            this.SampleRate.Name = "SampleRate";
            this.SampleRate.Size = new Size(100, 21);
            this.SampleRate.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.Navy;
            this.label4.Location = new Point(8, 41);
            this.label4.Name = "label4";
            this.label4.Size = new Size(90, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Soundpuffer (ms)";
            // 
            // PufferTime
            // 
            this.PufferTime.Location = new Point(150, 39);
            this.PufferTime.Maximum = new decimal(1000);
            this.PufferTime.Minimum = new decimal(10);
            this.PufferTime.Name = "PufferTime";
            this.PufferTime.Size = new Size(100, 20);
            this.PufferTime.TabIndex = 3;
            this.PufferTime.Value = new decimal(100);
            // 
            // SidCycleExact
            // 
            this.SidCycleExact.AutoSize = true;
            this.SidCycleExact.ForeColor = Color.Navy;
            this.SidCycleExact.Location = new Point(11, 66);
            this.SidCycleExact.Name = "SidCycleExact";
            this.SidCycleExact.Size = new Size(200, 17);
            this.SidCycleExact.TabIndex = 4;
            this.SidCycleExact.Text = "Zyklusgenaue SID Emulation";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = Color.Navy;
            this.label5.Location = new Point(8, 93);
            this.label5.Name = "label5";
            this.label5.Size = new Size(50, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "SID Typ";
            // 
            // SidTyp
            // 
            this.SidTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.SidTyp.Items.AddRange(new object[] { "MOS-6581", "MOS-8580" });
            this.SidTyp.Location = new Point(150, 90);
            this.SidTyp.Name = "SidTyp";
            this.SidTyp.Size = new Size(100, 21);
            this.SidTyp.TabIndex = 6;
            // 
            // StereoEnable
            // 
            this.StereoEnable.AutoSize = true;
            this.StereoEnable.ForeColor = Color.Navy;
            this.StereoEnable.Location = new Point(11, 117);
            this.StereoEnable.Name = "StereoEnable";
            this.StereoEnable.Size = new Size(200, 17);
            this.StereoEnable.TabIndex = 7;
            this.StereoEnable.Text = "Stereo SID (zweiter SID)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.Navy;
            this.label6.Location = new Point(8, 143);
            this.label6.Name = "label6";
            this.label6.Size = new Size(80, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "Stereo SID Typ";
            // 
            // StereoTyp
            // 
            this.StereoTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StereoTyp.Items.AddRange(new object[] { "MOS-6581", "MOS-8580" });
            this.StereoTyp.Location = new Point(150, 140);
            this.StereoTyp.Name = "StereoTyp";
            this.StereoTyp.Size = new Size(100, 21);
            this.StereoTyp.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = Color.Navy;
            this.label7.Location = new Point(8, 167);
            this.label7.Name = "label7";
            this.label7.Size = new Size(110, 13);
            this.label7.TabIndex = 10;
            this.label7.Text = "Stereo SID IO Bereich";
            // 
            // StereoIO
            // 
            this.StereoIO.DropDownStyle = ComboBoxStyle.DropDownList;
            this.StereoIO.Location = new Point(150, 164);
            this.StereoIO.Name = "StereoIO";
            this.StereoIO.Size = new Size(100, 21);
            this.StereoIO.TabIndex = 11;
            // 
            // TabGrafik
            // 
            this.TabGrafik.Controls.Add(this.label8);
            this.TabGrafik.Controls.Add(this.ScreenshotTyp);
            this.TabGrafik.Controls.Add(this.label9);
            this.TabGrafik.Controls.Add(this.ScreenshotCounter);
            this.TabGrafik.Location = new Point(4, 22);
            this.TabGrafik.Name = "TabGrafik";
            this.TabGrafik.Size = new Size(400, 188);
            this.TabGrafik.TabIndex = 2;
            this.TabGrafik.Text = "Grafik";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = Color.Navy;
            this.label8.Location = new Point(8, 15);
            this.label8.Name = "label8";
            this.label8.Size = new Size(100, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Screenshot Format";
            // 
            // ScreenshotTyp
            // 
            this.ScreenshotTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ScreenshotTyp.Items.AddRange(new object[] { "BMP", "PNG", "JPG" });
            this.ScreenshotTyp.Location = new Point(150, 12);
            this.ScreenshotTyp.Name = "ScreenshotTyp";
            this.ScreenshotTyp.Size = new Size(100, 21);
            this.ScreenshotTyp.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = Color.Navy;
            this.label9.Location = new Point(8, 41);
            this.label9.Name = "label9";
            this.label9.Size = new Size(100, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Nächste Screenshot Nr.";
            // 
            // ScreenshotCounter
            // 
            this.ScreenshotCounter.Location = new Point(150, 39);
            this.ScreenshotCounter.Maximum = new decimal(9999);
            this.ScreenshotCounter.Name = "ScreenshotCounter";
            this.ScreenshotCounter.Size = new Size(100, 20);
            this.ScreenshotCounter.TabIndex = 3;
            // 
            // TabSteuerung
            // 
            this.TabSteuerung.Controls.Add(this.label10);
            this.TabSteuerung.Controls.Add(this.PortA);
            this.TabSteuerung.Controls.Add(this.label11);
            this.TabSteuerung.Controls.Add(this.PortB);
            this.TabSteuerung.Location = new Point(4, 22);
            this.TabSteuerung.Name = "TabSteuerung";
            this.TabSteuerung.Size = new Size(400, 188);
            this.TabSteuerung.TabIndex = 3;
            this.TabSteuerung.Text = "Steuerung";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = Color.Navy;
            this.label10.Location = new Point(8, 15);
            this.label10.Name = "label10";
            this.label10.Size = new Size(80, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Joystick Port 1";
            // 
            // PortA
            // 
            this.PortA.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PortA.Location = new Point(150, 12);
            this.PortA.Name = "PortA";
            this.PortA.Size = new Size(240, 21);
            this.PortA.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = Color.Navy;
            this.label11.Location = new Point(8, 45);
            this.label11.Name = "label11";
            this.label11.Size = new Size(80, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Joystick Port 2";
            // 
            // PortB
            // 
            this.PortB.DropDownStyle = ComboBoxStyle.DropDownList;
            this.PortB.Location = new Point(150, 42);
            this.PortB.Name = "PortB";
            this.PortB.Size = new Size(240, 21);
            this.PortB.TabIndex = 3;
            // 
            // TabLan64
            // 
            this.TabLan64.Controls.Add(this.label12);
            this.TabLan64.Location = new Point(4, 22);
            this.TabLan64.Name = "TabLan64";
            this.TabLan64.Size = new Size(400, 188);
            this.TabLan64.TabIndex = 4;
            this.TabLan64.Text = "Lan64";
            // 
            // label12
            // 
            this.label12.ForeColor = Color.Navy;
            this.label12.Location = new Point(8, 15);
            this.label12.Name = "label12";
            this.label12.Size = new Size(380, 40);
            this.label12.TabIndex = 0;
            this.label12.Text = "Für das Lan64 Kabel gibt es hier keine Einstellungen.\nEs wird im Lan64 Fenster bedient.";
            // 
            // TabGameBase
            // 
            this.TabGameBase.Controls.Add(this.label13);
            this.TabGameBase.Controls.Add(this.GameBaseDB);
            this.TabGameBase.Controls.Add(this.GameBaseDBSel);
            this.TabGameBase.Controls.Add(this.label14);
            this.TabGameBase.Controls.Add(this.GameBaseScreens);
            this.TabGameBase.Controls.Add(this.GameBaseScreensSel);
            this.TabGameBase.Controls.Add(this.label15);
            this.TabGameBase.Controls.Add(this.GB64GameDownloadLocal);
            this.TabGameBase.Controls.Add(this.GB64GameDownloadLocalSel);
            this.TabGameBase.Location = new Point(4, 22);
            this.TabGameBase.Name = "TabGameBase";
            this.TabGameBase.Size = new Size(400, 188);
            this.TabGameBase.TabIndex = 5;
            this.TabGameBase.Text = "GameBase64";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = Color.Navy;
            this.label13.Location = new Point(8, 10);
            this.label13.Name = "label13";
            this.label13.Size = new Size(150, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "GameBase64 Datenbank (*.mdb)";
            // 
            // GameBaseDB
            // 
            this.GameBaseDB.Location = new Point(11, 27);
            this.GameBaseDB.Name = "GameBaseDB";
            this.GameBaseDB.Size = new Size(340, 20);
            this.GameBaseDB.TabIndex = 1;
            // 
            // GameBaseDBSel
            // 
            this.GameBaseDBSel.Location = new Point(357, 25);
            this.GameBaseDBSel.Name = "GameBaseDBSel";
            this.GameBaseDBSel.Size = new Size(32, 23);
            this.GameBaseDBSel.TabIndex = 2;
            this.GameBaseDBSel.Text = "...";
            this.GameBaseDBSel.Click += new EventHandler(this.GameBaseDBSel_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = Color.Navy;
            this.label14.Location = new Point(8, 58);
            this.label14.Name = "label14";
            this.label14.Size = new Size(150, 13);
            this.label14.TabIndex = 3;
            this.label14.Text = "Screenshot Verzeichnis";
            // 
            // GameBaseScreens
            // 
            this.GameBaseScreens.Location = new Point(11, 75);
            this.GameBaseScreens.Name = "GameBaseScreens";
            this.GameBaseScreens.Size = new Size(340, 20);
            this.GameBaseScreens.TabIndex = 4;
            // 
            // GameBaseScreensSel
            // 
            this.GameBaseScreensSel.Location = new Point(357, 73);
            this.GameBaseScreensSel.Name = "GameBaseScreensSel";
            this.GameBaseScreensSel.Size = new Size(32, 23);
            this.GameBaseScreensSel.TabIndex = 5;
            this.GameBaseScreensSel.Text = "...";
            this.GameBaseScreensSel.Click += new EventHandler(this.GameBaseScreensSel_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = Color.Navy;
            this.label15.Location = new Point(8, 106);
            this.label15.Name = "label15";
            this.label15.Size = new Size(150, 13);
            this.label15.TabIndex = 6;
            this.label15.Text = "Lokales Games Verzeichnis";
            // 
            // GB64GameDownloadLocal
            // 
            this.GB64GameDownloadLocal.Location = new Point(11, 123);
            this.GB64GameDownloadLocal.Name = "GB64GameDownloadLocal";
            this.GB64GameDownloadLocal.Size = new Size(340, 20);
            this.GB64GameDownloadLocal.TabIndex = 7;
            // 
            // GB64GameDownloadLocalSel
            // 
            this.GB64GameDownloadLocalSel.Location = new Point(357, 121);
            this.GB64GameDownloadLocalSel.Name = "GB64GameDownloadLocalSel";
            this.GB64GameDownloadLocalSel.Size = new Size(32, 23);
            this.GB64GameDownloadLocalSel.TabIndex = 8;
            this.GB64GameDownloadLocalSel.Text = "...";
            this.GB64GameDownloadLocalSel.Click += new EventHandler(this.GB64GameDownloadLocalSel_Click);
            // 
            // OK
            // 
            this.OK.Location = new Point(254, 226);
            this.OK.Name = "OK";
            this.OK.Size = new Size(75, 23);
            this.OK.TabIndex = 1;
            this.OK.Text = "OK";
            this.OK.Click += new EventHandler(this.OK_Click);
            // 
            // Abbrechen
            // 
            this.Abbrechen.DialogResult = DialogResult.Cancel;
            this.Abbrechen.Location = new Point(335, 226);
            this.Abbrechen.Name = "Abbrechen";
            this.Abbrechen.Size = new Size(75, 23);
            this.Abbrechen.TabIndex = 2;
            this.Abbrechen.Text = "Abbrechen";
            // 
            // OpenDBDialog
            // 
            this.OpenDBDialog.Filter = "GameBase64 Datenbank (*.mdb)|*.mdb|Alle Dateien (*.*)|*.*";
            this.OpenDBDialog.Title = "GameBase64 Datenbank auswählen";
            // 
            // SetupForm
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(220, 220, 255);
            this.CancelButton = this.Abbrechen;
            this.ClientSize = new Size(420, 256);
            this.Controls.Add(this.SetupTab);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Abbrechen);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Emu64 Einstellungen";
            ((ISupportInitialize)this.PufferTime).EndInit();
            ((ISupportInitialize)this.ScreenshotCounter).EndInit();
            this.TabEmulation.ResumeLayout(false);
            this.TabEmulation.PerformLayout();
            this.TabSound.ResumeLayout(false);
            this.TabSound.PerformLayout();
            this.TabGrafik.ResumeLayout(false);
            this.TabGrafik.PerformLayout();
            this.TabSteuerung.ResumeLayout(false);
            this.TabSteuerung.PerformLayout();
            this.TabLan64.ResumeLayout(false);
            this.TabGameBase.ResumeLayout(false);
            this.TabGameBase.PerformLayout();
            this.SetupTab.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Puts the chosen .mdb path into GameBaseDB; cancelling leaves the text unchanged.
        /// </summary>
        private void GameBaseDBSel_Click(object sender, EventArgs e)
        {
            if (this.OpenDBDialog.ShowDialog() == DialogResult.OK)
            {
                this.GameBaseDB.Text = this.OpenDBDialog.FileName;
            }
        }

        private void GameBaseScreensSel_Click(object sender, EventArgs e)
        {
            // Starts the shared folder dialog at the current text, so it opens where the previous
            // choice was.
            this.FolderDialog.SelectedPath = this.GameBaseScreens.Text;
            if (this.FolderDialog.ShowDialog() == DialogResult.OK)
            {
                this.GameBaseScreens.Text = this.FolderDialog.SelectedPath;
            }
        }

        private void GB64GameDownloadLocalSel_Click(object sender, EventArgs e)
        {
            this.FolderDialog.SelectedPath = this.GB64GameDownloadLocal.Text;
            if (this.FolderDialog.ShowDialog() == DialogResult.OK)
            {
                this.GB64GameDownloadLocal.Text = this.FolderDialog.SelectedPath;
            }
        }

        // schreibt alle Einstellungen in die Registry und gibt sie an den C64 weiter
        private void OK_Click(object sender, EventArgs e)
        {
            string key = "HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64";
            // ROMs are reloaded and the C64 reset only when a set is chosen and it differs from
            // the stored one; with none chosen, the stored name stays.
            if (this.RomSet.SelectedItem != null && (string)this.RomSet.SelectedItem != this.romset)
            {
                Registry.SetValue(key, "Romset", this.RomSet.SelectedItem);
                // Builds the folder from Emu64Path, ROMSETS and the set name, ending in a
                // backslash so the four file names can be appended.
                string path = (string)Registry.GetValue(key, "Emu64Path", null) + "ROMSETS\\" + this.RomSet.SelectedItem + "\\";
                if (!Module1.LoadRoms(path + "kernal.rom", path + "basic.rom", path + "char.rom", path + "1541.rom"))
                {
                    // A failed load is only reported; the SetReset calls below still run.
                    MessageBox.Show("Fehler beim Laden der C64 Roms");
                }
                Module1.SetReset(false, false);
                Module1.Sleep(100u);
                Module1.SetReset(true, true);
            }
            // Listen ohne Auswahl (ihr Wert fehlte beim Lesen oder steht nicht in der Liste) lassen ihre Einstellung, wie sie ist (die Ports nur zusammen)
            if (this.VicTyp.SelectedIndex >= 0)
            {
                Registry.SetValue(key, "VicTyp", this.VicTyp.SelectedIndex);
                // Maps the list index to the value passed on: indices 0 and 1 both give 0, 2 gives
                // 1 and 3 gives 2. Index 1 is told apart only by the EnabledGreyDot call below.
                Module1.SetVicTyp(new int[] { 0, 0, 1, 2 }[this.VicTyp.SelectedIndex]);
                Module1.EnabledGreyDot(this.VicTyp.SelectedIndex == 1);
            }
            Registry.SetValue(key, "BackupStart", this.BackupStart.Checked ? 1 : 0);
            if (this.SampleRate.SelectedItem != null)
            {
                // The list holds only numeric strings, so int.Parse gets for example "48000" and
                // yields 48000.
                int sampleRate = int.Parse((string)this.SampleRate.SelectedItem);
                Registry.SetValue(key, "SoundSampleRate", sampleRate);
                // Typed first takes any still-edited text into PufferTime, so the next line passes
                // the same clamped value.
                Registry.SetValue(key, "SoundPufferTime", Typed(this.PufferTime));
                Module1.SetSoundParameter(sampleRate, (int)this.PufferTime.Value);
            }
            Registry.SetValue(key, "SidCycleExact", this.SidCycleExact.Checked ? 1 : 0);
            Module1.SetSidCycleExact(this.SidCycleExact.Checked);
            if (this.SidTyp.SelectedIndex >= 0)
            {
                Registry.SetValue(key, "SidTyp", this.SidTyp.SelectedIndex);
                Module1.SetSidTyp(this.SidTyp.SelectedIndex == 1);
            }
            Registry.SetValue(key, "StereoEnable", this.StereoEnable.Checked ? 1 : 0);
            Module1.EnableStereoSid(this.StereoEnable.Checked);
            if (this.StereoTyp.SelectedIndex >= 0)
            {
                Registry.SetValue(key, "StereoTyp", this.StereoTyp.SelectedIndex);
                Module1.SetStereoSidTyp(this.StereoTyp.SelectedIndex == 1);
            }
            if (this.StereoIO.SelectedItem != null)
            {
                // Drops the leading $ and reads hex: "$DE00" gives 56832, which is stored as 56832
                // / 32 - 1696 = 80.
                int stereoAdresse = Convert.ToInt32(((string)this.StereoIO.SelectedItem).Substring(1), 16);
                Registry.SetValue(key, "StereoIO", stereoAdresse / 32 - 1696);
                Module1.SetStereoSidIO((ushort)stereoAdresse);
            }
            if (this.ScreenshotTyp.SelectedIndex >= 0)
            {
                Registry.SetValue(key, "ScreenshotTyp", this.ScreenshotTyp.SelectedIndex);
            }
            // Written on every OK; Typed clamps it to 0..9999.
            Registry.SetValue(key, "ScreenshotCounter", Typed(this.ScreenshotCounter));
            // Both ports are saved only together, so one unselected port keeps both stored values.
            if (this.PortA.SelectedIndex >= 0 && this.PortB.SelectedIndex >= 0)
            {
                Registry.SetValue(key, "GamePortA", this.PortA.SelectedIndex);
                Registry.SetValue(key, "GamePortB", this.PortB.SelectedIndex);
                // Subtracting 2 gives -2 for "Kein Joystick", -1 for keyboard emulation, and 0
                // upward for the joysticks in GetJoyName order.
                Module1.SetJoyA(this.PortA.SelectedIndex - 2);
                Module1.SetJoyB(this.PortB.SelectedIndex - 2);
            }
            Registry.SetValue(key, "GameBaseDB", this.GameBaseDB.Text);
            Registry.SetValue(key, "GameBaseScreens", this.GameBaseScreens.Text);
            Registry.SetValue(key, "GB64GameDownloadLocal", this.GB64GameDownloadLocal.Text);
            // Setting DialogResult before Close lets the caller of ShowDialog see OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        // Mono's NumericUpDown.Value does not always take text that is still being edited: take what is typed
        private static int Typed(NumericUpDown box)
        {
            decimal value;
            // Text that does not parse leaves Value as it was.
            if (decimal.TryParse(box.Text, out value))
            {
                // Clamps to the box's range: typed 2000 in PufferTime becomes 1000, and typed 5
                // becomes 10.
                box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
            }
            return (int)box.Value;
        }

        /// <summary>
        /// Disposes the components container when present, then the base form and its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
