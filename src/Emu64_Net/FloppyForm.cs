/*
 * Provides a tool window that mounts a D64 disk image in the emulated 1541, lists its directory
 * and loads a chosen file into the C64. Every disk change goes through the core and then
 * ShowDirectory, which rebuilds the list from the core's current state; this also happens each
 * time the window becomes visible. A close by the user only hides the window.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class FloppyForm : Form
	{
		public Lan64Form lan64form;

		private Button DiskEinlegen;

		private Button DiskAuswerfen;

		private Button DateiLaden;

		private Label label1;

		private Label DiskName;

		private ListView D64Directory;

		private ColumnHeader ColumnName;

		private ColumnHeader ColumnTyp;

		private ColumnHeader ColumnBlocks;

		private OpenFileDialog OpenD64Dialog;

		private ToolTip toolTip1;

		/// <summary>
		/// Indexed by the low three bits of the file type byte, so 0x82 &amp; 7 = 2 gives PRG and
		/// values 5 to 7 show "???".
		/// </summary>
		private static readonly string[] DateiTypen = { "DEL", "SEQ", "PRG", "USR", "REL", "???", "???", "???" };

		[DebuggerNonUserCode()]
		public FloppyForm()
		{
			this.InitializeComponent();
		}

		//Das Formular überschreibt den Löschvorgang, um die Komponentenliste zu bereinigen.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Erforderlich für den Windows Form-Designer
		private IContainer components;
		//Hinweis: Die folgende Prozedur ist für den Windows Form-Designer erforderlich
		//Das Bearbeiten ist mit dem Windows Form-Designer möglich.
		//Das Bearbeiten mit dem Code-Editor ist nicht möglich.

		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.DiskEinlegen = new System.Windows.Forms.Button();
			this.DiskAuswerfen = new System.Windows.Forms.Button();
			this.DateiLaden = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.DiskName = new System.Windows.Forms.Label();
			this.D64Directory = new System.Windows.Forms.ListView();
			this.ColumnName = new System.Windows.Forms.ColumnHeader();
			this.ColumnTyp = new System.Windows.Forms.ColumnHeader();
			this.ColumnBlocks = new System.Windows.Forms.ColumnHeader();
			this.OpenD64Dialog = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			//
			//DiskEinlegen
			//
			this.DiskEinlegen.Location = new System.Drawing.Point(4, 4);
			this.DiskEinlegen.Name = "DiskEinlegen";
			this.DiskEinlegen.Size = new System.Drawing.Size(86, 22);
			this.DiskEinlegen.TabIndex = 0;
			this.DiskEinlegen.Text = "Disk einlegen";
			this.toolTip1.SetToolTip(this.DiskEinlegen, "Ein D64 Diskimage auswählen und in die Floppy einlegen.");
			this.DiskEinlegen.UseVisualStyleBackColor = true;
			this.DiskEinlegen.Click += new System.EventHandler(this.DiskEinlegen_Click);
			//
			//DiskAuswerfen
			//
			this.DiskAuswerfen.Location = new System.Drawing.Point(96, 4);
			this.DiskAuswerfen.Name = "DiskAuswerfen";
			this.DiskAuswerfen.Size = new System.Drawing.Size(86, 22);
			this.DiskAuswerfen.TabIndex = 1;
			this.DiskAuswerfen.Text = "Auswerfen";
			this.toolTip1.SetToolTip(this.DiskAuswerfen, "Die eingelegte Disk auswerfen.");
			this.DiskAuswerfen.UseVisualStyleBackColor = true;
			this.DiskAuswerfen.Click += new System.EventHandler(this.DiskAuswerfen_Click);
			//
			//DateiLaden
			//
			this.DateiLaden.Location = new System.Drawing.Point(188, 4);
			this.DateiLaden.Name = "DateiLaden";
			this.DateiLaden.Size = new System.Drawing.Size(86, 22);
			this.DateiLaden.TabIndex = 2;
			this.DateiLaden.Text = "Datei laden";
			this.toolTip1.SetToolTip(this.DateiLaden, "Die ausgewählte Datei in den Speicher des C64 laden.");
			this.DateiLaden.UseVisualStyleBackColor = true;
			this.DateiLaden.Click += new System.EventHandler(this.DateiLaden_Click);
			//
			//label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 34);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Diskname:";
			//
			//DiskName
			//
			this.DiskName.AutoSize = true;
			this.DiskName.Location = new System.Drawing.Point(70, 34);
			this.DiskName.Name = "DiskName";
			this.DiskName.Size = new System.Drawing.Size(0, 13);
			this.DiskName.TabIndex = 4;
			this.toolTip1.SetToolTip(this.DiskName, "Name und ID der eingelegten Disk.");
			//
			//D64Directory
			//
			this.D64Directory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ColumnName,
				this.ColumnTyp,
				this.ColumnBlocks});
			this.D64Directory.FullRowSelect = true;
			this.D64Directory.HideSelection = false;
			this.D64Directory.Location = new System.Drawing.Point(4, 54);
			this.D64Directory.MultiSelect = false;
			this.D64Directory.Name = "D64Directory";
			this.D64Directory.Size = new System.Drawing.Size(270, 220);
			this.D64Directory.TabIndex = 5;
			this.D64Directory.UseCompatibleStateImageBehavior = false;
			this.D64Directory.View = System.Windows.Forms.View.Details;
			//
			//ColumnName
			//
			this.ColumnName.Text = "Dateiname";
			this.ColumnName.Width = 150;
			//
			//ColumnTyp
			//
			this.ColumnTyp.Text = "Typ";
			this.ColumnTyp.Width = 50;
			//
			//ColumnBlocks
			//
			this.ColumnBlocks.Text = "Blöcke";
			this.ColumnBlocks.Width = 50;
			//
			//OpenD64Dialog
			//
			this.OpenD64Dialog.DefaultExt = "d64";
			this.OpenD64Dialog.Filter = "C64 Diskimage(*.d64)|*.d64|Alle Dateien|*.*";
			this.OpenD64Dialog.Title = "Öffnen eines C64 Diskimage";
			//
			//FloppyForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(278, 278);
			this.Controls.Add(this.D64Directory);
			this.Controls.Add(this.DiskName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.DateiLaden);
			this.Controls.Add(this.DiskAuswerfen);
			this.Controls.Add(this.DiskEinlegen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FloppyForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Floppy 1541 II";
			this.FormClosing += new FormClosingEventHandler(this.FloppyForm_FormClosing);
			this.VisibleChanged += new System.EventHandler(this.FloppyForm_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void FloppyForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// prevent the user's Close (not an exit or shutdown)
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			// The window is hidden for every close reason, but only a user close is cancelled, so
			// other closes still end the window.
			this.Visible = false;
		}

		// Eine Disk kann auch über die Kommandozeile oder Autostart eingelegt worden sein
		private void FloppyForm_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				this.ShowDirectory();
			}
		}

		private void DiskEinlegen_Click(object sender, EventArgs e)
		{
			if (DialogResult.OK == OpenD64Dialog.ShowDialog())
			{
				if (!this.InsertDisk(OpenD64Dialog.FileName))
				{
					MessageBox.Show("Fehler beim laden des Diskimage", "Fehler...");
				}
			}
		}

		private bool InsertDisk(string filename)
		{
			// The previous image is always released first. The directory is refreshed even when
			// loading fails, so the list shows the state the core ends up in.
			Module1.UnLoadDiskImage();
			bool ok = Module1.LoadDiskImage(filename);
			this.ShowDirectory();
			return ok;
		}

		private unsafe void ShowDirectory()
		{
			// Rebuilds from scratch: the list is cleared, then one row is added per entry the core
			// reports.
			DiskName.Text = Module1.GetD64Name();
			D64Directory.Items.Clear();
			int anzahl = Module1.GetD64FileAnzahl();
			for (int i = 0; i < anzahl; i++)
			{
				C64.D64_FILES* file = Module1.GetD64FileInfo(i);
				// The file name is read as a zero-terminated byte string from the start of the
				// entry struct.
				ListViewItem item = new ListViewItem(new string((sbyte*)file));
				item.SubItems.Add(DateiTypen[file->Typ & 7]);
				item.SubItems.Add(file->Blocks.ToString());
				D64Directory.Items.Add(item);
			}
		}

		private unsafe void DateiLaden_Click(object sender, EventArgs e)
		{
			if (D64Directory.SelectedIndices.Count != 0)
			{
				// Reads the name from the core's entry at the selected row index. This matches
				// because ShowDirectory adds rows in the core's order.
				Module1.LoadPRGFromD64(new string((sbyte*)Module1.GetD64FileInfo(D64Directory.SelectedIndices[0])), 3);
			}
		}

		private void DiskAuswerfen_Click(object sender, EventArgs e)
		{
			// Refreshing after the unload makes the name and list show what the core reports
			// without a disk.
			Module1.UnLoadDiskImage();
			this.ShowDirectory();
		}
	}
}
