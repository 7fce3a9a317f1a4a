/*
 * Lets the user pick a cartridge image with a drive, directory and *.crt file browser, shows
 * details of the chosen file, and plugs it in or removes it. The last directory, file and
 * EasyFlash boot jumper are kept under regPath. The constructor reads them back, and the browser
 * and jumper handlers write them again on every change, so selecting a file both saves it and
 * calls SetCRTInfo. SetViewing switches between a compact and an expanded layout by relative
 * resizing. The EasyFlash panel sets the jumper, opens a flash view window and writes the image
 * back to its file. When the user closes the form, it is only hidden.
 */
#pragma warning disable CS0108

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.VisualBasic.Compatibility.VB6;
using static Module1;

namespace Emu64_Net
{
    /// <summary>
    /// Summary description for CRTForm
    /// </summary>
    public partial class CRTForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Full key path including the hive prefix, as Registry.GetValue and SetValue expect; every
        /// saved setting of this form lives under it.
        /// </summary>
        const string regPath = "HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64";

        public CRTForm(ToolStripStatusLabel CRTMessage)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Status label owned by the caller; this form only clears its text when the cartridge
            // is removed.
            message = CRTMessage;
            // Created once and reused, so the flash view keeps its state between openings.
            EFViewForm = new EasyFlashViewForm();

            string strAktCRTPath = null;
            string strAktCRTFile = null;
            try
            {
                // When a value name is missing, GetValue returns the default 0, which the string
                // cast rejects; the catch then shows the reinstall message and the fields stay at
                // their defaults.
                strAktCRTPath = (string)Registry.GetValue(regPath, "AktCRTPath", 0);
                strAktCRTFile = (string)Registry.GetValue(regPath, "AktCRTFile", 0);
                // Zusätzliche Daten für Easyflash Jumper aus der Registry holen
                EasyFlashJumper = (int)Registry.GetValue(regPath, "EasyFlashJumper", 0);
            }
            catch (Exception Exp)
            {
                System.Windows.Forms.MessageBox.Show("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", "Emu64 Fehler !!");
            }
            try
            {
                // A null or invalid saved path makes these setters throw, which leads to the
                // fallback below.
                DriveListBox.Drive = strAktCRTPath;
                DirListBox.Path = strAktCRTPath;
                // Hier die Dateinamen suchen und selectieren
                int iPos = FileListBox.FindString(strAktCRTFile);
                // FindString returns -1 when the saved file is not in the listed directory.
                if (iPos > -1)
                {
                    MoreCRTInfo = true;
                    FileListBox.SelectedIndex = iPos;        // Dadurch wird SetCRTInfo(sNewPath) ausgeführt
                }
                else
                {
                    // Column 2 holds the 200 pixel EasyFlash panel; zeroing it and shrinking the
                    // form by the same amount turns the designed 670 pixel width into 470.
                    CRTLayout.ColumnStyles[2].Width = 0;
                    Width = Width - 200;
                    MoreCRTInfo = false;
                }
            }
            catch
            {
                // Fallback for any failure while restoring: browse the C drive root and hide the
                // EasyFlash column as in the not-found case.
                DriveListBox.Drive = "c:\\";
                DirListBox.Path = "c:\\";
                FileListBox.SelectedItem = "";
                CRTLayout.ColumnStyles[2].Width = 0;
                Width = Width - 200;
                MoreCRTInfo = false;
            }
            viewtyp = 0;
            // The designer layout is the expanded view, so this call converts it to compact;
            // SetViewing resizes relatively and must therefore alternate between 0 and 1.
            SetViewing(viewtyp);
            // Easyflash Jumper Einstellung einstellen
            if (EasyFlashJumper == 0)
            {
                EFCrtBoot.Checked = true;
                SetEasyFlashJumper(false);
            }
            else
            {
                EFC64Boot.Checked = true;
                SetEasyFlashJumper(true);
            }
        }

        /// <summary>
        /// 0 is the compact view and 1 the expanded view with the chip dump; ExpButton_Click
        /// toggles it.
        /// </summary>
        int viewtyp;

        /// <summary>
        /// 1=Standart Boot C64 startet im Kernal, wie ohne Cartridge auch
        /// 0=Easyflash Boot - C64 startet direkt aus der Cartridge
        /// </summary>
        int EasyFlashJumper;

        // Gibt es einen aktiven CRT Pfad ?
        bool MoreCRTInfo;

        private System.Windows.Forms.Panel Panel_EasyFlash;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.Button EasyFlashLED;
        private ImageList ImageList1;
        private GroupBox groupBox1;
        private RadioButton EFC64Boot;
        private RadioButton EFCrtBoot;
        private Button EFWrite;
        private Label label1;
        private Timer LedTimer;
        private Button EFViewFlashSpeicher;
        EasyFlashViewForm EFViewForm;
        NewEasyFlashForm NewEFForm;
        private Button NewEasyFlash;
        /// <summary>
        /// Set just before WriteEasyFlashCRT is called, so it holds the path of the file being
        /// overwritten.
        /// </summary>
        public static string filename; // Für die Lese / Schreibroutinen wichtig

        /// <summary>
        /// Disposes the designer container, which holds the image list, tooltip and LED timer.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        override protected void Dispose(bool disposing)
        {
            if (disposing)
            {
				// The finally block makes sure the base form is disposed even if a component
				// throws.
				try {
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}

            }
			else
				base.Dispose(disposing);
		}

        ToolStripStatusLabel message;
        private TableLayoutPanel CRTLayout;
        private FileListBox FileListBox;
        private DriveListBox DriveListBox;
        private DirListBox DirListBox;
        private TableLayoutPanel LayoutPanel1;
        private CustomListView CRTInfo;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private TableLayoutPanel ButtonLayout;
        private Button CRTIn;
        private Button CRTOut;
        private CustomListView ChipInfo;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private IContainer components;
        private ToolTip toolTip1;
        private Button ExpButton;
        private CustomListView ChipDumpList;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;

        /// <summary>
        /// Height changes by a fixed 154 pixels in each direction, so a repeated call with the same
        /// value would shrink or grow the form twice.
        /// </summary>
        protected void SetViewing(int viewtyp)
        {
            // 0 = Minimum (nur Infofelder darstellen)
            // 1 = Maximal (alle Felder inkl. Chip_Dump anzeigen, alle auf und ein aus blenden)
            if (viewtyp == 0)
            {
                ExpButton.Text = "+";
                ChipDumpList.Visible = false;
                CRTLayout.SetRowSpan(ChipDumpList, 1);   // Mono: auch eine unsichtbare Liste belegt ihre Zeilen
                CRTLayout.SetRow(ButtonLayout, 5);
                CRTLayout.SetRowSpan(FileListBox, 2);
                CRTLayout.SetRowSpan(LayoutPanel1, 6);
                // Row 4 holds the chip dump; collapsing it to 0 and moving the buttons to row 5
                // frees the space removed from the form height.
                CRTLayout.RowStyles[4].Height = 0F;
                Height = Height - 154;
            }
            else if (viewtyp == 1)
            {
                ExpButton.Text = "-";
                ChipDumpList.Visible = true;
                CRTLayout.SetRowSpan(ChipDumpList, 2);
                CRTLayout.SetRow(ButtonLayout, 3);
                CRTLayout.SetRowSpan(FileListBox, 1);
                CRTLayout.SetRowSpan(LayoutPanel1, 4);
                CRTLayout.RowStyles[4].Height = 105F;
                Height = Height + 154;
            }
        }

        /// <summary>
        /// Writes $0000 into the address column of the first eight rows and clears their byte
        /// column; ChipDumpList must already contain at least eight items.
        /// </summary>
        protected void FillChipDumpList()
        {
            // 8 Zeilen vorbereiten
            for (var index = 0; index < 8; index++)
            {
                ChipDumpList.Items[index].Text = string.Format("${0:X4}", 0);
                string Zeile16Byte = "";
                ChipDumpList.Items[index].SubItems[1].Text = Zeile16Byte;
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem33 = new System.Windows.Forms.ListViewItem(new string[] {
            "Name",
            ""}, -1, System.Drawing.Color.Navy, System.Drawing.Color.Empty, null);
            System.Windows.Forms.ListViewItem listViewItem34 = new System.Windows.Forms.ListViewItem(new string[] {
            "Version",
            ""}, -1, System.Drawing.Color.Navy, System.Drawing.Color.Empty, null);
            System.Windows.Forms.ListViewItem listViewItem35 = new System.Windows.Forms.ListViewItem(new string[] {
            "Hardware Typ",
            ""}, -1, System.Drawing.Color.Navy, System.Drawing.Color.Empty, null);
            System.Windows.Forms.ListViewItem listViewItem36 = new System.Windows.Forms.ListViewItem(new string[] {
            "EXROM Leitung",
            ""}, -1, System.Drawing.Color.Navy, System.Drawing.Color.Empty, null);
            System.Windows.Forms.ListViewItem listViewItem37 = new System.Windows.Forms.ListViewItem(new string[] {
            "GAME Leitung",
            ""}, -1, System.Drawing.Color.Navy, System.Drawing.Color.Empty, null);
            System.Windows.Forms.ListViewItem listViewItem38 = new System.Windows.Forms.ListViewItem(new string[] {
            "Chip Anzahl",
            ""}, -1, System.Drawing.Color.Navy, System.Drawing.Color.Empty, null);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CRTForm));
            this.CRTLayout = new System.Windows.Forms.TableLayoutPanel();
            this.FileListBox = new Microsoft.VisualBasic.Compatibility.VB6.FileListBox();
            this.ButtonLayout = new System.Windows.Forms.TableLayoutPanel();
            this.CRTOut = new System.Windows.Forms.Button();
            this.CRTIn = new System.Windows.Forms.Button();
            this.ExpButton = new System.Windows.Forms.Button();
            this.DirListBox = new Microsoft.VisualBasic.Compatibility.VB6.DirListBox();
            this.LayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.CRTInfo = new Emu64_Net.CustomListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ChipInfo = new Emu64_Net.CustomListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.DriveListBox = new Microsoft.VisualBasic.Compatibility.VB6.DriveListBox();
            this.ChipDumpList = new Emu64_Net.CustomListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.Panel_EasyFlash = new System.Windows.Forms.Panel();
            this.EFViewFlashSpeicher = new System.Windows.Forms.Button();
            this.EFWrite = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.EFC64Boot = new System.Windows.Forms.RadioButton();
            this.EFCrtBoot = new System.Windows.Forms.RadioButton();
            this.EasyFlashLED = new System.Windows.Forms.Button();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.NewEasyFlash = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.LedTimer = new System.Windows.Forms.Timer(this.components);
            this.CRTLayout.SuspendLayout();
            this.ButtonLayout.SuspendLayout();
            this.LayoutPanel1.SuspendLayout();
            this.Panel_EasyFlash.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // CRTLayout
            // 
            this.CRTLayout.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
            this.CRTLayout.ColumnCount = 3;
            this.CRTLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.CRTLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 245F));
            this.CRTLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.CRTLayout.Controls.Add(this.FileListBox, 0, 2);
            this.CRTLayout.Controls.Add(this.ButtonLayout, 0, 3);
            this.CRTLayout.Controls.Add(this.DirListBox, 0, 1);
            this.CRTLayout.Controls.Add(this.LayoutPanel1, 1, 0);
            this.CRTLayout.Controls.Add(this.DriveListBox, 0, 0);
            this.CRTLayout.Controls.Add(this.ChipDumpList, 0, 4);
            this.CRTLayout.Controls.Add(this.Panel_EasyFlash, 2, 0);
            this.CRTLayout.Controls.Add(this.NewEasyFlash, 0, 6);
            this.CRTLayout.Location = new System.Drawing.Point(0, 0);
            this.CRTLayout.Margin = new System.Windows.Forms.Padding(0);
            this.CRTLayout.Name = "CRTLayout";
            this.CRTLayout.RowCount = 7;
            this.CRTLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.CRTLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 49.32127F));
            this.CRTLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50.67873F));
            this.CRTLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CRTLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 107F));
            this.CRTLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CRTLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.CRTLayout.Size = new System.Drawing.Size(670, 404);
            this.CRTLayout.TabIndex = 7;
            // 
            // FileListBox
            // 
            this.FileListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FileListBox.FormattingEnabled = true;
            this.FileListBox.Location = new System.Drawing.Point(0, 114);
            this.FileListBox.Margin = new System.Windows.Forms.Padding(0);
            this.FileListBox.Name = "FileListBox";
            this.FileListBox.Pattern = "*.crt";
            this.FileListBox.Size = new System.Drawing.Size(225, 88);
            this.FileListBox.TabIndex = 4;
            this.FileListBox.SelectedIndexChanged += new System.EventHandler(this.FileListBox_SelectedIndexChanged);
            this.FileListBox.DoubleClick += new System.EventHandler(this.FileListBox_DoubleClick);
            // 
            // ButtonLayout
            // 
            this.ButtonLayout.ColumnCount = 3;
            this.ButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.ButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.ButtonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.ButtonLayout.Controls.Add(this.CRTOut, 0, 0);
            this.ButtonLayout.Controls.Add(this.CRTIn, 0, 0);
            this.ButtonLayout.Controls.Add(this.ExpButton, 2, 0);
            this.ButtonLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ButtonLayout.Location = new System.Drawing.Point(2, 214);
            this.ButtonLayout.Margin = new System.Windows.Forms.Padding(2);
            this.ButtonLayout.Name = "ButtonLayout";
            this.ButtonLayout.RowCount = 1;
            this.ButtonLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ButtonLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.ButtonLayout.Size = new System.Drawing.Size(221, 24);
            this.ButtonLayout.TabIndex = 3;
            // 
            // CRTOut
            // 
            this.CRTOut.Location = new System.Drawing.Point(93, 0);
            this.CRTOut.Margin = new System.Windows.Forms.Padding(0);
            this.CRTOut.Name = "CRTOut";
            this.CRTOut.Size = new System.Drawing.Size(105, 24);
            this.CRTOut.TabIndex = 1;
            this.CRTOut.Text = "Modul deaktivieren";
            this.CRTOut.UseVisualStyleBackColor = true;
            this.CRTOut.Click += new System.EventHandler(this.CRTOut_Click);
            // 
            // CRTIn
            // 
            this.CRTIn.Enabled = false;
            this.CRTIn.Location = new System.Drawing.Point(0, 0);
            this.CRTIn.Margin = new System.Windows.Forms.Padding(0);
            this.CRTIn.Name = "CRTIn";
            this.CRTIn.Size = new System.Drawing.Size(93, 24);
            this.CRTIn.TabIndex = 0;
            this.CRTIn.Text = "Modul aktivieren";
            this.CRTIn.UseVisualStyleBackColor = true;
            this.CRTIn.Click += new System.EventHandler(this.CRTIn_Click);
            // 
            // ExpButton
            // 
            this.ExpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExpButton.Location = new System.Drawing.Point(198, 0);
            this.ExpButton.Margin = new System.Windows.Forms.Padding(0);
            this.ExpButton.Name = "ExpButton";
            this.ExpButton.Size = new System.Drawing.Size(23, 24);
            this.ExpButton.TabIndex = 2;
            this.ExpButton.Text = "+";
            this.ExpButton.UseVisualStyleBackColor = true;
            this.ExpButton.Click += new System.EventHandler(this.ExpButton_Click);
            // 
            // DirListBox
            // 
            this.DirListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DirListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DirListBox.FormattingEnabled = true;
            this.DirListBox.IntegralHeight = false;
            this.DirListBox.Location = new System.Drawing.Point(0, 19);
            this.DirListBox.Margin = new System.Windows.Forms.Padding(0);
            this.DirListBox.Name = "DirListBox";
            this.DirListBox.Size = new System.Drawing.Size(225, 95);
            this.DirListBox.TabIndex = 3;
            this.DirListBox.Change += new System.EventHandler(this.DirListBox_Change);
            // 
            // LayoutPanel1
            // 
            this.LayoutPanel1.ColumnCount = 1;
            this.LayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPanel1.Controls.Add(this.CRTInfo, 0, 0);
            this.LayoutPanel1.Controls.Add(this.ChipInfo, 0, 1);
            this.LayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutPanel1.Location = new System.Drawing.Point(227, 0);
            this.LayoutPanel1.Margin = new System.Windows.Forms.Padding(2, 0, 0, 2);
            this.LayoutPanel1.Name = "LayoutPanel1";
            this.LayoutPanel1.RowCount = 2;
            this.CRTLayout.SetRowSpan(this.LayoutPanel1, 4);
            this.LayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.LayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.LayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.LayoutPanel1.Size = new System.Drawing.Size(243, 238);
            this.LayoutPanel1.TabIndex = 5;
            // 
            // CRTInfo
            // 
            this.CRTInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.CRTInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CRTInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CRTInfo.FullRowSelect = true;
            this.CRTInfo.GridLines = true;
            this.CRTInfo.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem33,
            listViewItem34,
            listViewItem35,
            listViewItem36,
            listViewItem37,
            listViewItem38});
            this.CRTInfo.Location = new System.Drawing.Point(0, 0);
            this.CRTInfo.Margin = new System.Windows.Forms.Padding(0);
            this.CRTInfo.MultiSelect = false;
            this.CRTInfo.Name = "CRTInfo";
            this.CRTInfo.Size = new System.Drawing.Size(243, 128);
            this.CRTInfo.TabIndex = 1;
            this.toolTip1.SetToolTip(this.CRTInfo, "Informationen über das ausgewählte Modul.");
            this.CRTInfo.UseCompatibleStateImageBehavior = false;
            this.CRTInfo.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Variable";
            this.columnHeader1.Width = 78;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Inhalt";
            this.columnHeader2.Width = 144;
            // 
            // ChipInfo
            // 
            this.ChipInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.ChipInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChipInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChipInfo.FullRowSelect = true;
            this.ChipInfo.GridLines = true;
            this.ChipInfo.HideSelection = false;
            this.ChipInfo.Location = new System.Drawing.Point(0, 128);
            this.ChipInfo.Margin = new System.Windows.Forms.Padding(0);
            this.ChipInfo.MultiSelect = false;
            this.ChipInfo.Name = "ChipInfo";
            this.ChipInfo.Size = new System.Drawing.Size(243, 110);
            this.ChipInfo.TabIndex = 4;
            this.toolTip1.SetToolTip(this.ChipInfo, "Informationen über die Chips im Modul.");
            this.ChipInfo.UseCompatibleStateImageBehavior = false;
            this.ChipInfo.View = System.Windows.Forms.View.Details;
            this.ChipInfo.SelectedIndexChanged += new System.EventHandler(this.ChipInfo_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Nr.";
            this.columnHeader3.Width = 29;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Chip Typ";
            this.columnHeader4.Width = 49;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Bank";
            this.columnHeader5.Width = 36;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Adresse";
            this.columnHeader6.Width = 55;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Size";
            this.columnHeader7.Width = 53;
            // 
            // DriveListBox
            // 
            this.DriveListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DriveListBox.BackColor = System.Drawing.SystemColors.Window;
            this.DriveListBox.DropDownWidth = 100;
            this.DriveListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DriveListBox.FormattingEnabled = true;
            this.DriveListBox.Location = new System.Drawing.Point(0, 0);
            this.DriveListBox.Margin = new System.Windows.Forms.Padding(0);
            this.DriveListBox.Name = "DriveListBox";
            this.DriveListBox.Size = new System.Drawing.Size(225, 19);
            this.DriveListBox.TabIndex = 2;
            this.DriveListBox.SelectedIndexChanged += new System.EventHandler(this.DriveListBox_SelectedIndexChanged);
            // 
            // ChipDumpList
            // 
            this.ChipDumpList.BackColor = System.Drawing.SystemColors.Window;
            this.ChipDumpList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader9});
            this.CRTLayout.SetColumnSpan(this.ChipDumpList, 2);
            this.ChipDumpList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChipDumpList.Font = new System.Drawing.Font("Lucida Console", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChipDumpList.ForeColor = System.Drawing.Color.Navy;
            this.ChipDumpList.FullRowSelect = true;
            this.ChipDumpList.GridLines = true;
            this.ChipDumpList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ChipDumpList.HideSelection = false;
            this.ChipDumpList.Location = new System.Drawing.Point(0, 240);
            this.ChipDumpList.Margin = new System.Windows.Forms.Padding(0);
            this.ChipDumpList.MultiSelect = false;
            this.ChipDumpList.Name = "ChipDumpList";
            this.CRTLayout.SetRowSpan(this.ChipDumpList, 2);
            this.ChipDumpList.Size = new System.Drawing.Size(470, 135);
            this.ChipDumpList.TabIndex = 23;
            this.ChipDumpList.UseCompatibleStateImageBehavior = false;
            this.ChipDumpList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "ADR";
            this.columnHeader8.Width = 50;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "0  1  2  3  4  5  6  7  8  9  A  B  C  D  E  F";
            this.columnHeader9.Width = 355;
            // 
            // Panel_EasyFlash
            // 
            this.Panel_EasyFlash.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Panel_EasyFlash.BackColor = System.Drawing.Color.Transparent;
            this.Panel_EasyFlash.Controls.Add(this.EFViewFlashSpeicher);
            this.Panel_EasyFlash.Controls.Add(this.EFWrite);
            this.Panel_EasyFlash.Controls.Add(this.label1);
            this.Panel_EasyFlash.Controls.Add(this.groupBox1);
            this.Panel_EasyFlash.Controls.Add(this.EasyFlashLED);
            this.Panel_EasyFlash.Controls.Add(this.pictureBox1);
            this.Panel_EasyFlash.Location = new System.Drawing.Point(470, 0);
            this.Panel_EasyFlash.Margin = new System.Windows.Forms.Padding(0);
            this.Panel_EasyFlash.Name = "Panel_EasyFlash";
            this.CRTLayout.SetRowSpan(this.Panel_EasyFlash, 6);
            this.Panel_EasyFlash.Size = new System.Drawing.Size(200, 375);
            this.Panel_EasyFlash.TabIndex = 24;
            // 
            // EFViewFlashSpeicher
            // 
            this.EFViewFlashSpeicher.Location = new System.Drawing.Point(26, 138);
            this.EFViewFlashSpeicher.Name = "EFViewFlashSpeicher";
            this.EFViewFlashSpeicher.Size = new System.Drawing.Size(156, 23);
            this.EFViewFlashSpeicher.TabIndex = 11;
            this.EFViewFlashSpeicher.Text = "FlashSpeicher Anzeigen";
            this.EFViewFlashSpeicher.UseVisualStyleBackColor = true;
            this.EFViewFlashSpeicher.Click += new System.EventHandler(this.EFViewFlashSpeicher_Click);
            // 
            // EFWrite
            // 
            this.EFWrite.Location = new System.Drawing.Point(26, 167);
            this.EFWrite.Name = "EFWrite";
            this.EFWrite.Size = new System.Drawing.Size(156, 23);
            this.EFWrite.TabIndex = 10;
            this.EFWrite.Text = "EasyFlash CRT speichern";
            this.EFWrite.UseVisualStyleBackColor = true;
            this.EFWrite.Click += new System.EventHandler(this.EFWrite_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Status LED";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.EFC64Boot);
            this.groupBox1.Controls.Add(this.EFCrtBoot);
            this.groupBox1.Location = new System.Drawing.Point(26, 66);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(156, 66);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Boot Schalter";
            // 
            // EFC64Boot
            // 
            this.EFC64Boot.AutoSize = true;
            this.EFC64Boot.Location = new System.Drawing.Point(6, 42);
            this.EFC64Boot.Name = "EFC64Boot";
            this.EFC64Boot.Size = new System.Drawing.Size(115, 17);
            this.EFC64Boot.TabIndex = 1;
            this.EFC64Boot.TabStop = true;
            this.EFC64Boot.Text = "C64 Normal starten";
            this.EFC64Boot.UseVisualStyleBackColor = true;
            this.EFC64Boot.Click += new System.EventHandler(this.EFC64Boot_Click);
            // 
            // EFCrtBoot
            // 
            this.EFCrtBoot.AutoSize = true;
            this.EFCrtBoot.Location = new System.Drawing.Point(6, 19);
            this.EFCrtBoot.Name = "EFCrtBoot";
            this.EFCrtBoot.Size = new System.Drawing.Size(89, 17);
            this.EFCrtBoot.TabIndex = 0;
            this.EFCrtBoot.TabStop = true;
            this.EFCrtBoot.Text = "Modul starten";
            this.EFCrtBoot.UseVisualStyleBackColor = true;
            this.EFCrtBoot.Click += new System.EventHandler(this.EFCrtBoot_Click);
            // 
            // EasyFlashLED
            // 
            this.EasyFlashLED.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.EasyFlashLED.FlatAppearance.BorderSize = 0;
            this.EasyFlashLED.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.EasyFlashLED.ImageIndex = 0;
            this.EasyFlashLED.ImageList = this.ImageList1;
            this.EasyFlashLED.Location = new System.Drawing.Point(87, 48);
            this.EasyFlashLED.Margin = new System.Windows.Forms.Padding(0);
            this.EasyFlashLED.Name = "EasyFlashLED";
            this.EasyFlashLED.Size = new System.Drawing.Size(14, 14);
            this.EasyFlashLED.TabIndex = 7;
            this.EasyFlashLED.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.EasyFlashLED.UseVisualStyleBackColor = true;
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "RedLED_Off.gif");
            this.ImageList1.Images.SetKeyName(1, "RedLED_On.gif");
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(26, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(156, 44);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // NewEasyFlash
            // 
            this.NewEasyFlash.ForeColor = System.Drawing.Color.Red;
            this.NewEasyFlash.Location = new System.Drawing.Point(3, 378);
            this.NewEasyFlash.Name = "NewEasyFlash";
            this.NewEasyFlash.Size = new System.Drawing.Size(142, 23);
            this.NewEasyFlash.TabIndex = 25;
            this.NewEasyFlash.Text = "Leeres EasyFlash Erstellen";
            this.NewEasyFlash.UseVisualStyleBackColor = true;
            this.NewEasyFlash.Click += new System.EventHandler(this.NewEasyFlash_Click);
            // 
            // LedTimer
            // 
            this.LedTimer.Enabled = true;
            this.LedTimer.Interval = 20;
            this.LedTimer.Tick += new System.EventHandler(this.LedTimer_Tick);
            // 
            // CRTForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(670, 404);
            this.Controls.Add(this.CRTLayout);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(487, 317);
            this.Name = "CRTForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Steckmodule (Cartridge)";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CRTForm_FormClosing);
            this.Resize += new System.EventHandler(this.CRTForm_Resize);
            this.CRTLayout.ResumeLayout(false);
            this.ButtonLayout.ResumeLayout(false);
            this.LayoutPanel1.ResumeLayout(false);
            this.Panel_EasyFlash.ResumeLayout(false);
            this.Panel_EasyFlash.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void DriveListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // An unready drive throws here; the message is shown and the directory list keeps
                // its previous path.
                DirListBox.Path = DriveListBox.Drive;
            }
            catch (Exception Exp)
            {
                MessageBox.Show(Exp.Message, "Emu64 Hinweis !");
            }
        }

        private void DirListBox_Change(object sender, EventArgs e)
        {
            // Saving here keeps the path current even before a file is picked; setting
            // FileListBox.Path refreshes the file list.
            Registry.SetValue(regPath, "AktCRTPath", DirListBox.Path);
            FileListBox.Path = DirListBox.Path;
        }

        private void CRTForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled; other close reasons let the form close after
            // hiding.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Hide();
        }

        private void CRTForm_Resize(object sender, EventArgs e)
        {
            // CRTLayout is not docked, so it has to be resized by hand to follow the client area.
            CRTLayout.Width = ClientSize.Width;
            CRTLayout.Height = ClientSize.Height;
        }

        private void FileListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Registry.SetValue(regPath, "AktCRTPath", FileListBox.Path);
            Registry.SetValue(regPath, "AktCRTFile", FileListBox.FileName);
            // Path and file name are joined with a backslash; SelectedIndex set in the constructor
            // also ends up here.
            SetCRTInfo(FileListBox.Path + "\\" + FileListBox.FileName);
        }

        private void FileListBox_DoubleClick(object sender, EventArgs e)
        {
            // A double click behaves like the activate button; null arguments are passed because
            // the handler is called directly.
            CRTIn_Click(null, null);
        }

        private void CRTOut_Click(object sender, EventArgs e)
        {
            RemoveCRT();
            message.Text = "";
            // The EasyFlash controls are disabled after removal.
            Panel_EasyFlash.Enabled = false;
        }

        private void ExpButton_Click(object sender, EventArgs e)
        {
            if (viewtyp == 0)
            {
                viewtyp = 1;
                // While compact, ChipInfo changes do not update the dump, so expanding refreshes
                // it for the current chip selection.
                if (ChipInfo.SelectedItems.Count != 0)
                {
                    SetChipDump(ChipInfo.SelectedItems[0].Index);
                }
            }
            else viewtyp = 0;
            SetViewing(viewtyp);
        }

        private void ChipInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((viewtyp != 0) && (ChipInfo.SelectedItems.Count != 0))
            {
                SetChipDump(ChipInfo.SelectedItems[0].Index);
            }
        }

        private void EFCrtBoot_Click(object sender, EventArgs e)
        {
            // 0 matches the constructor's mapping to EFCrtBoot and SetEasyFlashJumper(false).
            Registry.SetValue(regPath, "EasyFlashJumper", 0);
            SetEasyFlashJumper(false);
        }

        private void EFC64Boot_Click(object sender, EventArgs e)
        {
            // 1 is restored at startup as EFC64Boot checked and SetEasyFlashJumper(true).
            Registry.SetValue(regPath, "EasyFlashJumper", 1);
            SetEasyFlashJumper(true);
        }

        private void EFViewFlashSpeicher_Click(object sender, EventArgs e)
        {
            if (!EFViewForm.Visible)
            {
                // Opened with this form's owner and only if not already visible, so repeated
                // clicks do not stack windows.
                EFViewForm.Show(this.Owner);
            }
        }

        private void EFWrite_Click(object sender, EventArgs e)
        {
            // The file currently selected in the browser is the one overwritten, after a yes/no
            // confirmation.
            if (DialogResult.Yes == MessageBox.Show("Möchtest du wirklich das " + FileListBox.FileName + " überschreiben ?", "Achtung!", MessageBoxButtons.YesNo))
            {
                filename = FileListBox.Path + "\\" + FileListBox.FileName;
                // Any nonzero return from WriteEasyFlashCRT is reported as a write error.
                if (0 != WriteEasyFlashCRT(filename))
                    MessageBox.Show("Fehler beim schreiben den EasyFlash Moduls !", "Emu64 Error!");
            }
        }

    }
}
