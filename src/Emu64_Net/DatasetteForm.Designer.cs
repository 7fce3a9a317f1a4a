using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Emu64_Net
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class DatasetteForm : Form
	{
		private CheckBox PlayButton;
		
		private CheckBox RecButton;
		
		private CheckBox RewButton;
		
		private CheckBox FFWButton;
		
		private CheckBox StopButton;
		
		private Label label1;
		
		private Label Counter;
		
		private ImageList ImageList1;

		private Label label3;
		
		private Button RecordLED;
		
		private Button MotorLED;
		
		private Label label4;
		
		private Timer Timer1;
		
		private OpenFileDialog OpenTAPDialog;
		
		private Button NewTapeButton;
		
		private Button LoadTapeButton;
		
		private HScrollBar Volume;
		
		private Label label5;
		
		private Button CounterNull;
		
		private Label Pos;
		private ToolTip toolTip1;

		[DebuggerNonUserCode()]
		public DatasetteForm()
		{
			this.InitializeComponent();
			Volume.Value = 50;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Emu64_Net.DatasetteForm));
			this.PlayButton = new System.Windows.Forms.CheckBox();
			this.RecButton = new System.Windows.Forms.CheckBox();
			this.RewButton = new System.Windows.Forms.CheckBox();
			this.FFWButton = new System.Windows.Forms.CheckBox();
			this.StopButton = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Counter = new System.Windows.Forms.Label();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.RecordLED = new System.Windows.Forms.Button();
			this.MotorLED = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.OpenTAPDialog = new System.Windows.Forms.OpenFileDialog();
			this.NewTapeButton = new System.Windows.Forms.Button();
			this.LoadTapeButton = new System.Windows.Forms.Button();
			this.Volume = new System.Windows.Forms.HScrollBar();
			this.label5 = new System.Windows.Forms.Label();
			this.CounterNull = new System.Windows.Forms.Button();
			this.Pos = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			//
			//PlayButton
			//
			this.PlayButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.PlayButton.AutoSize = true;
			this.PlayButton.Font = new System.Drawing.Font("Arial Narrow", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.PlayButton.Location = new System.Drawing.Point(68, 2);
			this.PlayButton.Name = "PlayButton";
			this.PlayButton.Size = new System.Drawing.Size(45, 26);
			this.PlayButton.TabIndex = 0;
			this.PlayButton.Text = "PLAY";
			this.toolTip1.SetToolTip(this.PlayButton, "Wiedergabetaste ... Laden");
			this.PlayButton.UseVisualStyleBackColor = true;
			this.PlayButton.Click += new System.EventHandler(this.PlayButton_CheckedChanged);
			//
			//RecButton
			//
			this.RecButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.RecButton.AutoSize = true;
			this.RecButton.Font = new System.Drawing.Font("Arial Narrow", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RecButton.ForeColor = System.Drawing.Color.Black;
			this.RecButton.Location = new System.Drawing.Point(2, 2);
			this.RecButton.Name = "RecButton";
			this.RecButton.Size = new System.Drawing.Size(60, 26);
			this.RecButton.TabIndex = 1;
			this.RecButton.Text = "RECORD";
			this.toolTip1.SetToolTip(this.RecButton, "Aufnahmetaste ... speichern");
			this.RecButton.UseVisualStyleBackColor = true;
			this.RecButton.Click += new System.EventHandler(this.RecButton_CheckedChanged);
			//
			//RewButton
			//
			this.RewButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.RewButton.AutoSize = true;
			this.RewButton.Font = new System.Drawing.Font("Arial Narrow", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.RewButton.Location = new System.Drawing.Point(119, 2);
			this.RewButton.Name = "RewButton";
			this.RewButton.Size = new System.Drawing.Size(57, 26);
			this.RewButton.TabIndex = 3;
			this.RewButton.Text = "REWIND";
			this.toolTip1.SetToolTip(this.RewButton, "Rückspultaste");
			this.RewButton.UseVisualStyleBackColor = true;
			this.RewButton.Click += new System.EventHandler(this.RewButton_CheckedChanged);
			//
			//FFWButton
			//
			this.FFWButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.FFWButton.AutoSize = true;
			this.FFWButton.Font = new System.Drawing.Font("Arial Narrow", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FFWButton.Location = new System.Drawing.Point(182, 2);
			this.FFWButton.Name = "FFWButton";
			this.FFWButton.Size = new System.Drawing.Size(48, 26);
			this.FFWButton.TabIndex = 4;
			this.FFWButton.Text = "F.FFW";
			this.toolTip1.SetToolTip(this.FFWButton, "Vorspultaste");
			this.FFWButton.UseVisualStyleBackColor = true;
			this.FFWButton.Click += new System.EventHandler(this.FFWButton_CheckedChanged);
			//
			//StopButton
			//
			this.StopButton.Appearance = System.Windows.Forms.Appearance.Button;
			this.StopButton.AutoSize = true;
			this.StopButton.Font = new System.Drawing.Font("Arial Narrow", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.StopButton.Location = new System.Drawing.Point(236, 2);
			this.StopButton.Name = "StopButton";
			this.StopButton.Size = new System.Drawing.Size(47, 26);
			this.StopButton.TabIndex = 5;
			this.StopButton.Text = "STOP";
			this.toolTip1.SetToolTip(this.StopButton, "Stoptaste");
			this.StopButton.UseVisualStyleBackColor = true;
			this.StopButton.Click += new System.EventHandler(this.StopButton_CheckedChanged);
			//
			//label1
			//
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Arial Narrow", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(-1, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Counter";
			this.toolTip1.SetToolTip(this.label1, "Aktuelle Bandposition");
			//
			//Counter
			//
			this.Counter.AutoSize = false;
			this.Counter.BackColor = System.Drawing.Color.Black;
			this.Counter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Counter.Font = new System.Drawing.Font("Arial Black", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Counter.ForeColor = System.Drawing.Color.White;
			this.Counter.Location = new System.Drawing.Point(56, 39);
			this.Counter.Name = "Counter";
			this.Counter.Size = new System.Drawing.Size(37, 20);
			this.Counter.TabIndex = 7;
			this.Counter.Text = "000";
			this.toolTip1.SetToolTip(this.Counter, "Aktuelle Bandposition");
			//
			//ImageList1
			//
			this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList1.Images.SetKeyName(0, "RedLED_Off.gif");
			this.ImageList1.Images.SetKeyName(1, "RedLED_On.gif");
			this.ImageList1.Images.SetKeyName(2, "GreenLED_Off.gif");
			this.ImageList1.Images.SetKeyName(3, "GreenLED_On.gif");
			//
			//label3
			//
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Arial Narrow", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(-1, 66);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 16);
			this.label3.TabIndex = 8;
			this.label3.Text = "Record";
			this.toolTip1.SetToolTip(this.label3, "Leuchtet wenn die Recordtaste gedrückt ist.");
			//
			//RecordLED
			//
			this.RecordLED.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.RecordLED.FlatAppearance.BorderSize = 0;
			this.RecordLED.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.RecordLED.ImageIndex = 0;
			this.RecordLED.ImageList = this.ImageList1;
			this.RecordLED.Location = new System.Drawing.Point(56, 68);
			this.RecordLED.Margin = new System.Windows.Forms.Padding(0);
			this.RecordLED.Name = "RecordLED";
			this.RecordLED.Size = new System.Drawing.Size(12, 12);
			this.RecordLED.TabIndex = 9;
			this.RecordLED.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip1.SetToolTip(this.RecordLED, "Leuchtet wenn die Recordtaste gedrückt ist.");
			this.RecordLED.UseVisualStyleBackColor = true;
			//
			//MotorLED
			//
			this.MotorLED.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.MotorLED.FlatAppearance.BorderSize = 0;
			this.MotorLED.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.MotorLED.ImageIndex = 2;
			this.MotorLED.ImageList = this.ImageList1;
			this.MotorLED.Location = new System.Drawing.Point(382, 66);
			this.MotorLED.Margin = new System.Windows.Forms.Padding(0);
			this.MotorLED.Name = "MotorLED";
			this.MotorLED.Size = new System.Drawing.Size(12, 12);
			this.MotorLED.TabIndex = 11;
			this.MotorLED.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.toolTip1.SetToolTip(this.MotorLED, "Leuchtet wenn der Motor läuft.");
			this.MotorLED.UseVisualStyleBackColor = true;
			//
			//label4
			//
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Arial Narrow", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(342, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(39, 16);
			this.label4.TabIndex = 10;
			this.label4.Text = "Motor";
			this.toolTip1.SetToolTip(this.label4, "Leuchtet wenn der Motor läuft.");
			//
			//Timer1
			//
			this.Timer1.Enabled = true;
			this.Timer1.Interval = 50;
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			//
			//OpenTAPDialog
			//
			this.OpenTAPDialog.DefaultExt = "tap";
			this.OpenTAPDialog.Filter = "C64 Tape Image(*.tap)|*.tap|Alle Dateien|*.*";
			this.OpenTAPDialog.Title = "Öffnen eine C64 Tape Image";
			//
			//NewTapeButton
			//
			this.NewTapeButton.Enabled = false;
			this.NewTapeButton.Location = new System.Drawing.Point(309, 30);
			this.NewTapeButton.Name = "NewTapeButton";
			this.NewTapeButton.Size = new System.Drawing.Size(86, 22);
			this.NewTapeButton.TabIndex = 14;
			this.NewTapeButton.Text = "Tape erstellen";
			this.NewTapeButton.UseVisualStyleBackColor = true;
			//
			//LoadTapeButton
			//
			this.LoadTapeButton.Location = new System.Drawing.Point(309, 2);
			this.LoadTapeButton.Name = "LoadTapeButton";
			this.LoadTapeButton.Size = new System.Drawing.Size(86, 22);
			this.LoadTapeButton.TabIndex = 13;
			this.LoadTapeButton.Text = "Tape öffnen";
			this.toolTip1.SetToolTip(this.LoadTapeButton, "Ein TAP Image öffnen.");
			this.LoadTapeButton.UseVisualStyleBackColor = true;
			this.LoadTapeButton.Click += new System.EventHandler(this.LoadTapeButton_Click);
			//
			//Volume
			//
			this.Volume.Location = new System.Drawing.Point(166, 66);
			this.Volume.Name = "Volume";
			this.Volume.Size = new System.Drawing.Size(117, 14);
			this.Volume.TabIndex = 15;
			this.toolTip1.SetToolTip(this.Volume, "Hiermit kann man die Wiedergabe hörbar machen. Früher\r\nbaute man sich dazu einen" + " kleinen Lautsprecher an die Datasette.");
			this.Volume.ValueChanged += new System.EventHandler(this.Volume_ValueChanged);
			//
			//label5
			//
			this.label5.AutoSize = true;
			this.label5.Font = new System.Drawing.Font("Arial Narrow", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(116, 66);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(47, 16);
			this.label5.TabIndex = 16;
			this.label5.Text = "Volume";
			this.toolTip1.SetToolTip(this.label5, "Hiermit kann man die Wiedergabe hörbar machen. Früher\r\nbaute man sich dazu einen" + " kleinen Lautsprecher an die Datasette.");
			//
			//CounterNull
			//
			this.CounterNull.Font = new System.Drawing.Font("Arial", 6.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.CounterNull.Location = new System.Drawing.Point(99, 39);
			this.CounterNull.Name = "CounterNull";
			this.CounterNull.Size = new System.Drawing.Size(43, 20);
			this.CounterNull.TabIndex = 17;
			this.CounterNull.Text = "NULL";
			this.toolTip1.SetToolTip(this.CounterNull, "Stellt den Bandzähler auf \"000\". Das Band bleibt aber an der aktuellen stelle stehen.");
			this.CounterNull.UseVisualStyleBackColor = true;
			this.CounterNull.Click += new System.EventHandler(this.CounterNull_Click);
			//
			//Pos
			//
			this.Pos.AutoSize = true;
			this.Pos.Location = new System.Drawing.Point(195, 42);
			this.Pos.Name = "Pos";
			this.Pos.Size = new System.Drawing.Size(35, 13);
			this.Pos.TabIndex = 18;
			this.Pos.Text = "label2";
			//
			//DatasetteForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(255)))));
			this.ClientSize = new System.Drawing.Size(402, 84);
			this.Controls.Add(this.Pos);
			this.Controls.Add(this.CounterNull);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.Volume);
			this.Controls.Add(this.NewTapeButton);
			this.Controls.Add(this.LoadTapeButton);
			this.Controls.Add(this.MotorLED);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.RecordLED);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.Counter);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.StopButton);
			this.Controls.Add(this.FFWButton);
			this.Controls.Add(this.RewButton);
			this.Controls.Add(this.RecButton);
			this.Controls.Add(this.PlayButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatasetteForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Datasette 1530";
			this.FormClosing += new FormClosingEventHandler(this.DatasetteForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void DatasetteForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// prevent the user's Close (not an exit or shutdown)
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			this.Visible = false;
		}

		private void Timer1_Tick(System.Object sender, System.EventArgs e)
		{
			if (Module1.GetDatasetteMotor())
			{
				MotorLED.ImageIndex = 3;
			}
			else
			{
				MotorLED.ImageIndex = 2;
			}
			
			int M, S;
			int CNT = Module1.GetDatasetteCounter();
			S = CNT / 10;
			M = S;
			if (CNT - S * 10 >= 5)
				M = M + 1;
			
			Counter.Text = M.ToString("D3");
			Pos.Text = (Module1.GetDatasettePos().ToString("D"));
			
		}
		
		private void RecButton_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (RecButton.Checked)
			{
				if (PlayButton.Checked)
				{
					PlayButton.Checked = false;
					Module1.SetDatasettePlay(false);
					RecButton.Checked = false;
				}
				else
				{
					FFWButton.Checked = false;
					RewButton.Checked = false;
					PlayButton.Checked = true;
					Module1.SetDatasettePlay(true);
					RecordLED.ImageIndex = 1;
				}
			}
			else
			{
				RecButton.Checked = true;
			}
		}
		
		private void PlayButton_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (PlayButton.Checked)
			{
				Module1.SetDatasettePlay(PlayButton.Checked);
				FFWButton.Checked = false;
				RewButton.Checked = false;
			}
			else
			{
				PlayButton.Checked = true;
			}
		}
		
		private void RewButton_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (RewButton.Checked)
			{
				RecButton.Checked = false;
				PlayButton.Checked = false;
				FFWButton.Checked = false;
				RecordLED.ImageIndex = 0;
				Module1.SetDatasetteRew(true);
			}
			else
			{
				RewButton.Checked = true;
			}
		}
		
		private void FFWButton_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (FFWButton.Checked)
			{
				RecButton.Checked = false;
				PlayButton.Checked = false;
				RewButton.Checked = false;
				RecordLED.ImageIndex = 0;
				Module1.SetDatasetteFfw(true);
			}
			else
			{
				FFWButton.Checked = true;
			}
		}
		
		private void StopButton_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			StopButton.Checked = false;
			RecButton.Checked = false;
			PlayButton.Checked = false;
			FFWButton.Checked = false;
			RewButton.Checked = false;
			RecordLED.ImageIndex = 0;
			Module1.SetDatasettePlay(false);
			Module1.SetDatasetteRew(false);
			Module1.SetDatasetteFfw(false);
		}
		
		private void LoadTapeButton_Click(System.Object sender, System.EventArgs e)
		{
			RecButton.Checked = false;
			PlayButton.Checked = false;
			FFWButton.Checked = false;
			RewButton.Checked = false;
			RecordLED.ImageIndex = 0;
			Module1.SetDatasettePlay(false);
			Module1.SetDatasetteRew(false);
			Module1.SetDatasetteFfw(false);
			
			if (DialogResult.OK == OpenTAPDialog.ShowDialog())
			{
				if (!Module1.LoadTapeImage(OpenTAPDialog.FileName))
				{
					MessageBox.Show("Fehler beim laden des TAPE Image", "Fehler...");
				}
			}
		}
		
		private void Volume_ValueChanged(System.Object sender, System.EventArgs e)
		{
			Module1.SetDatasetteVolume(Volume.Value / 100.0);
		}
		
		private void CounterNull_Click(System.Object sender, System.EventArgs e)
		{
			Module1.SetDatasetteCounterNull();
		}
	}
	
}
