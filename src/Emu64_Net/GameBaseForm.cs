/*
 * Provides a tool window that lists games from a game database, shows a screenshot for the
 * selected game and starts it through the emulator's autoload. The constructor reads the database
 * file and folder locations from the registry and queries the Games table over ODBC. It fills
 * three lists in step: names in the list box, and game files and screenshot files in parallel
 * lists that share its index. A 300 ms timer holds back screenshot loading until the selection
 * rests, and the main window can pause it through NoSreenshotTimer while in fullscreen.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Emu64_Net
{
    public class GameBaseForm : Form
    {
        public ToolStripMenuItem toolstrip;

        private ListBox GameList;
        private PictureBox Screenshot;
        private Button GameStart;
        private Label GameFile;
        private Timer ScreenshotTimer;
        private IContainer components;

        private string ScreensPath;
        private string GamesPath;
        /// <summary>
        /// Kept in the same order as GameList.Items, so a list box index selects the matching entry
        /// here and in ScreenshotFiles.
        /// </summary>
        private List<string> GameFiles = new List<string>();
        private List<string> ScreenshotFiles = new List<string>();
        /// <summary>
        /// Set by NoSreenshotTimer. While it is true, a new selection does not start the screenshot
        /// timer.
        /// </summary>
        private bool noScreenshot;

        public GameBaseForm()
        {
            this.InitializeComponent();
            string dbFile;
            // fehlt ein Wert, gibt GetValue die 0 zurück und der Cast wirft
            try
            {
                dbFile = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GameBaseDB", 0);
                this.ScreensPath = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GameBaseScreens", 0);
                this.GamesPath = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GB64GameDownloadLocal", 0);
            }
            catch
            {
                MessageBox.Show("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", "Emu64 Fehler !!");
                // With registry data missing, the form stays empty and keeps its designer title.
                return;
            }
            // Access ODBC Treiber (Dbq=); Database= nimmt ein Treiber, der die Datei so erwartet (z.B. SQLite ODBC)
            OdbcConnection connection = new OdbcConnection("Driver={Microsoft Access Driver (*.mdb)};Dbq=" + dbFile + ";Database=" + dbFile + ";");
            try
            {
                connection.Open();
                // Sorting happens in the query and the list box keeps insertion order, so all
                // three lists stay aligned by index.
                OdbcDataReader reader = new OdbcCommand("SELECT Name, Filename, ScrnshotFilename FROM Games ORDER BY Name", connection).ExecuteReader();
                while (reader.Read())
                {
                    this.GameList.Items.Add(reader[0].ToString());
                    this.GameFiles.Add(reader[1].ToString());
                    this.ScreenshotFiles.Add(reader[2].ToString());
                }
                reader.Close();
            }
            catch (OdbcException ex)
            {
                // Only ODBC errors are handled here, and rows read before the error stay in the
                // lists.
                MessageBox.Show("Die GameBase Datenbank konnte nicht gelesen werden.\n" + ex.Message, "Emu64 Fehler !!");
            }
            finally
            {
                connection.Close();
            }
            // The title shows how many games were read, e.g. "GameBase64 - 0 Spiele" after a
            // failed query.
            this.Text = string.Format("GameBase64 - {0} Spiele", this.GameList.Items.Count);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.GameList = new ListBox();
            this.Screenshot = new PictureBox();
            this.GameStart = new Button();
            this.GameFile = new Label();
            this.ScreenshotTimer = new Timer(this.components);
            ((ISupportInitialize)this.Screenshot).BeginInit();
            this.SuspendLayout();
            // 
            // GameList
            // 
            this.GameList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.GameList.IntegralHeight = false;
            this.GameList.Location = new Point(6, 6);
            this.GameList.Name = "GameList";
            this.GameList.Size = new Size(220, 290);
            this.GameList.TabIndex = 0;
            this.GameList.SelectedIndexChanged += new EventHandler(this.GameList_SelectedIndexChanged);
            this.GameList.DoubleClick += new EventHandler(this.GameStart_Click);
            // 
            // Screenshot
            // 
            this.Screenshot.BackColor = Color.Black;
            this.Screenshot.Location = new Point(232, 6);
            this.Screenshot.Name = "Screenshot";
            this.Screenshot.Size = new Size(320, 200);
            this.Screenshot.SizeMode = PictureBoxSizeMode.Zoom;
            this.Screenshot.TabIndex = 1;
            this.Screenshot.TabStop = false;
            // 
            // GameFile
            // 
            this.GameFile.ForeColor = Color.Navy;
            this.GameFile.Location = new Point(232, 212);
            this.GameFile.Name = "GameFile";
            this.GameFile.Size = new Size(320, 40);
            this.GameFile.TabIndex = 2;
            // 
            // GameStart
            // 
            this.GameStart.Location = new Point(232, 262);
            this.GameStart.Name = "GameStart";
            this.GameStart.Size = new Size(320, 34);
            this.GameStart.TabIndex = 3;
            this.GameStart.Text = "Spiel starten";
            this.GameStart.Click += new EventHandler(this.GameStart_Click);
            // 
            // ScreenshotTimer
            // 
            this.ScreenshotTimer.Interval = 300;
            this.ScreenshotTimer.Tick += new EventHandler(this.ScreenshotTimer_Tick);
            // 
            // GameBaseForm
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(220, 220, 255);
            this.ClientSize = new Size(558, 302);
            this.Controls.Add(this.GameList);
            this.Controls.Add(this.Screenshot);
            this.Controls.Add(this.GameFile);
            this.Controls.Add(this.GameStart);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "GameBaseForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "GameBase64";
            ((ISupportInitialize)this.Screenshot).EndInit();
            this.ResumeLayout(false);
        }

        // der Screenshot wird erst geladen, wenn die Auswahl kurz steht
        private void GameList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection change restarts the timer, so scrolling through the list loads no
            // image until the selection stays put for 300 ms.
            this.ScreenshotTimer.Stop();
            if (this.GameList.SelectedIndex < 0)
            {
                return;
            }
            this.GameFile.Text = this.GameFiles[this.GameList.SelectedIndex];
            if (!this.noScreenshot)
            {
                this.ScreenshotTimer.Start();
            }
        }

        private void ScreenshotTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer first means each pause loads at most once. The old image is
            // released before a new one is set.
            this.ScreenshotTimer.Stop();
            Image image = this.Screenshot.Image;
            this.Screenshot.Image = null;
            if (image != null)
            {
                image.Dispose();
            }
            string screenshotFile = this.ScreenshotFiles[this.GameList.SelectedIndex];
            string path = Path.Combine(this.ScreensPath, screenshotFile);
            // An empty name or a missing file leaves the box blank.
            if (screenshotFile != "" && File.Exists(path))
            {
                try
                {
                    // The bytes are read into memory first, so the file is closed straight away
                    // rather than held open by the image.
                    this.Screenshot.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
                }
                catch (ArgumentException)
                {
                    // kein lesbares Bild: kein Screenshot
                }
            }
        }

        private void GameStart_Click(object sender, EventArgs e)
        {
            if (this.GameList.SelectedIndex >= 0)
            {
                // The game file is joined with a backslash to the local games folder read from the
                // registry.
                Module1.AutoC64Load(this.GamesPath + "\\" + this.GameFiles[this.GameList.SelectedIndex]);
            }
        }

        // true: kein Laden von Screenshots (Vollbild), false: wieder erlaubt
        public void NoSreenshotTimer(bool status)
        {
            // When screenshots are allowed again, the timer restarts only if a game is selected,
            // so the current screenshot loads after the pause.
            this.noScreenshot = status;
            if (status)
            {
                this.ScreenshotTimer.Stop();
            }
            else if (this.GameList.SelectedIndex >= 0)
            {
                this.ScreenshotTimer.Start();
            }
        }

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
