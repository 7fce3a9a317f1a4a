/*
 * Tests the setup dialog and the GameBase browser of the main window by calling the handlers that
 * open them. The setup values, the ports and the stereo address are written to the stored settings
 * and shown on the main window. OnModal answers each modal dialog from a UI timer, so it must be
 * armed before the call that opens the dialog, since that call blocks until the dialog closes.
 * SetReg seeds the settings, MakeDatabase builds a small GameBase database over ODBC, and Reset
 * writes back the expected starting values and closes the form.
 */
using System;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Emu64_Net;
using Xunit;

namespace Emu64Tests
{
    public class SetupTests
    {
        // Answers the next modal dialog (setup, message box) the program opens, as a user would.
        internal static void OnModal(Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread, including while a modal dialog runs
            // its own message loop, so it can reach a dialog that blocks the calling test.
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                // Polls every 50 ms until a visible modal form exists; before that, ticks do
                // nothing.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
                if (f == null) return;
                // Stops before acting so act runs once, and act may arm another OnModal for a
                // dialog that follows.
                t.Stop();
                act(f);
            };
            t.Start();
        }

        /// <summary>
        /// Reads a named field of a form or dialog through Emu64Test.Field.
        /// </summary>
        static T Get<T>(object form, string name) { return Emu64Test.Field<T>(form, name); }

        [Fact]
        public void SetupWritesSidTypPortsAndStereoAddressAndMainFormShowsThem()
        {
            var form = Emu64Test.StartMainForm();
            OnModal(f =>
            {
                // Index 1 selects the second SID type, which the main window then shows as the
                // 8580 being checked.
                Get<ComboBox>(f, "SidTyp").SelectedIndex = 1;
                ((SetupForm)f).PortA.SelectedIndex = 1;
                ((SetupForm)f).PortB.SelectedIndex = 0;
                Get<ComboBox>(f, "StereoIO").SelectedItem = "$DE00";
                // Controls[1] is the inner edit box of the NumericUpDown. The check of
                // ScreenshotCounter below shows OK takes this typed 42 even though Value was never
                // committed.
                Get<NumericUpDown>(f, "ScreenshotCounter").Controls[1].Text = "42";   // typed, still being edited
                Get<Button>(f, "OK").PerformClick();
            });
            Emu64Test.Call(form, "mSetup_Click", null, null);
            // After OK, each chosen value is stored and the main window's menus and tooltips
            // reflect the new ports, SID type and stereo address.
            Assert.Equal(1, (int)Emu64Test.Reg("SidTyp"));
            Assert.Equal(42, (int)Emu64Test.Reg("ScreenshotCounter"));
            Assert.Equal(1, (int)Emu64Test.Reg("GamePortA"));
            Assert.Equal(0, (int)Emu64Test.Reg("GamePortB"));
            Assert.True(Get<ToolStripMenuItem>(form, "mSIDTyp8580").Checked);
            Assert.False(Get<ToolStripMenuItem>(form, "mSIDTyp6581").Checked);
            Assert.Equal("Aktuelle Einstellung:\n\nPort 1: Emulation über Tastatur\nPort 2: Kein Joystick", Get<ToolStripMenuItem>(form, "mPortSwap").ToolTipText);
            Assert.Equal("Zweiter SID liegt im IO Bereich: $DE00", Get<ToolStripStatusLabel>(form, "StatusLeiste_Stereo").ToolTipText);
            // Puts SidTyp, the ports and the stereo address back so later tests do not inherit
            // them.
            Reset(form);
        }

        [Fact]
        public void SetupMenuOpensItsTabAndCancelWritesNothing()
        {
            var form = Emu64Test.StartMainForm();
            int sidTyp = (int)Emu64Test.Reg("SidTyp");
            string tab = null;
            OnModal(f =>
            {
                tab = ((SetupForm)f).SetupTab.SelectedTab.Text;
                // Picks the other SID type of 0 and 1, so the assertions can show that Cancel
                // stored nothing.
                Get<ComboBox>(f, "SidTyp").SelectedIndex = 1 - sidTyp;
                Get<Button>(f, "Abbrechen").PerformClick();
            });
            // The GameBase64 menu item is passed as sender, and the dialog opens on the tab for
            // that item.
            Emu64Test.Call(form, "mSetupSel_Click", Get<ToolStripMenuItem>(form, "mSetupGB64"), null);
            Assert.Equal("GameBase64", tab);
            Assert.Equal(sidTyp, (int)Emu64Test.Reg("SidTyp"));
            Assert.Equal(sidTyp == 1, Get<ToolStripMenuItem>(form, "mSIDTyp8580").Checked);
            form.Close();
        }

        [Fact]
        public void GameBaseListsGamesShowsScreenshotAndStartsGame()
        {
            string dir = Path.Combine(Emu64Test.DataDir, "GameBase");
            Directory.CreateDirectory(Path.Combine(dir, "Games", "A"));
            Directory.CreateDirectory(Path.Combine(dir, "Screens", "A"));
            // The first two bytes are the load address, low byte first, so 00 C0 is $C000,
            // followed by the two program bytes A9 42.
            File.WriteAllBytes(Path.Combine(dir, "Games", "A", "alpha.prg"), new byte[] { 0x00, 0xC0, 0xA9, 0x42 });
            using (var png = new Bitmap(40, 30)) png.Save(Path.Combine(dir, "Screens", "A", "alpha.png"));
            // The database path, the screenshot folder and the local game folder must all be
            // stored before the form starts and the browser is opened.
            string db = MakeDatabase(dir);
            SetReg("GameBaseDB", db);
            SetReg("GameBaseScreens", Path.Combine(dir, "Screens"));
            SetReg("GB64GameDownloadLocal", Path.Combine(dir, "Games"));
            var form = Emu64Test.StartMainForm();
            Emu64Test.Call(form, "mGamebase_Click", null, null);
            var gb = Get<GameBaseForm>(form, "gamebase_form");
            Assert.True(gb.Visible);
            var list = Get<ListBox>(gb, "GameList");
            // The list is sorted by name: Alpha comes before Beta even though Beta has the lower
            // id.
            Assert.Equal(new[] { "Alpha", "Beta" }, list.Items.Cast<string>());
            // Selecting a game starts ScreenshotTimer. Calling its tick directly loads the 40×30
            // picture without waiting.
            list.SelectedIndex = 0;
            var timer = Get<Timer>(gb, "ScreenshotTimer");
            Assert.True(timer.Enabled);
            Emu64Test.Call(gb, "ScreenshotTimer_Tick", null, null);
            Assert.Equal(new Size(40, 30), Get<PictureBox>(gb, "Screenshot").Image.Size);
            // Starting the game loads alpha.prg at its load address, so $C000 holds A9 and $C001
            // holds 42.
            Emu64Test.Call(gb, "GameStart_Click", null, null);
            Assert.Equal(0xA9, Module1.ReadC64Byte(0xC000));
            Assert.Equal(0x42, Module1.ReadC64Byte(0xC001));
            // full screen stops the screenshot timer, leaving it restarts it
            gb.NoSreenshotTimer(true);
            list.SelectedIndex = 1;
            Assert.False(timer.Enabled);
            gb.NoSreenshotTimer(false);
            Assert.True(timer.Enabled);
            // closing it ends it: the next click reads the database anew; exit still saves where it was
            gb.Close();
            Assert.True(gb.IsDisposed);
            // The row is added after the browser is closed. Seeing Gamma on the next open shows
            // the list is read from the database again.
            using (var c = new OdbcConnection("Driver={Microsoft Access Driver (*.mdb)};Dbq=" + db + ";Database=" + db + ";"))
            {
                c.Open();
                new OdbcCommand("INSERT INTO Games VALUES (3, 'Gamma', 'C\\gamma.prg', '')", c).ExecuteNonQuery();
            }
            Emu64Test.Call(form, "mGamebase_Click", null, null);
            gb = Get<GameBaseForm>(form, "gamebase_form");
            Assert.Equal(new[] { "Alpha", "Beta", "Gamma" }, Get<ListBox>(gb, "GameList").Items.Cast<string>());
            gb.Location = new Point(20, 30);
            gb.Close();
            Reset(form);
            // The position is stored packed, with X in the high 16 bits and Y in the low, so (20
            // << 16) | 30 = 1,310,750.
            Assert.Equal((20 << 16) | 30, (int)Emu64Test.Reg("GamebaseFormPos"));
        }

        [Fact]
        public void GameBaseWithMissingDatabaseShowsTheMessage()
        {
            // The database file does not exist, so opening the browser shows a message and never
            // creates the browser form.
            SetReg("GameBaseDB", Path.Combine(Emu64Test.DataDir, "fehlt.mdb"));
            SetReg("GB64GameDownloadLocal", Emu64Test.DataDir);
            var form = Emu64Test.StartMainForm();
            string shown = null;
            // Records the text of the message box and closes it so the click handler can return.
            OnModal(f => { shown = Get<string>(f, "msgbox_text"); f.Close(); });
            Emu64Test.Call(form, "mGamebase_Click", null, null);
            Assert.Equal("Der Pfad zur GameBase Datenbank stimmt nicht mehr.\nÜberprüfen Sie bitte ihre Einstellungen.", shown);
            Assert.Null(Get<GameBaseForm>(form, "gamebase_form"));
            Reset(form);
        }

        [Fact]
        public void GameBaseWithoutItsScreenshotSettingShowsTheMessage()
        {
            string dir = Path.Combine(Emu64Test.DataDir, "GameBase");
            Directory.CreateDirectory(dir);
            SetReg("GameBaseDB", MakeDatabase(dir));
            SetReg("GB64GameDownloadLocal", dir);
            // Without the screenshot setting, the browser is still created but shows a message and
            // lists no games.
            Emu64Test.RemoveReg("GameBaseScreens");
            var form = Emu64Test.StartMainForm();
            string shown = null;
            OnModal(f => { shown = Get<string>(f, "msgbox_text"); f.Close(); });
            Emu64Test.Call(form, "mGamebase_Click", null, null);
            Assert.Equal("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", shown);
            Assert.Empty(Get<ListBox>(Get<GameBaseForm>(form, "gamebase_form"), "GameList").Items);
            Reset(form);
        }

        [Fact]
        public void SetupKeepsTheSettingsItCouldNotShowOnOk()
        {
            var form = Emu64Test.StartMainForm();
            // the joystick chosen for port 1 is no longer connected (no joysticks here)
            SetReg("GamePortA", 2);
            // A database path that does not exist here must likewise survive OK unchanged.
            SetReg("GameBaseDB", "/gb/gb64.mdb");
            OnModal(f => Get<Button>(f, "OK").PerformClick());
            Emu64Test.Call(form, "mSetup_Click", null, null);
            Assert.Equal(2, (int)Emu64Test.Reg("GamePortA"));
            Assert.Equal("/gb/gb64.mdb", (string)Emu64Test.Reg("GameBaseDB"));
            // a setting is missing
            Emu64Test.RemoveReg("BackupStart");
            string shown = null;
            Exception error = null;
            // A missing setting first brings up a message box. The second OnModal is armed only
            // after that box closes, so it answers the setup dialog that follows.
            OnModal(m =>
            {
                shown = Get<string>(m, "msgbox_text");
                m.Close();
                // An exception from OK is caught and the dialog closed, so a failure shows up in
                // the error assertion instead of leaving the modal dialog open.
                OnModal(f => { try { Get<Button>(f, "OK").PerformClick(); } catch (Exception ex) { error = ex; f.Close(); } });
            });
            Emu64Test.Call(form, "mSetup_Click", null, null);
            // BackupStart is restored before the assertions so later tests have it even if one of
            // them fails.
            SetReg("BackupStart", 0);
            Assert.Equal("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", shown);
            Assert.Null(error);
            Assert.Equal(44100, (int)Emu64Test.Reg("SoundSampleRate"));
            Assert.Equal(0, (int)Emu64Test.Reg("SidTyp"));
            Assert.Equal(1, (int)Emu64Test.Reg("GamePortB"));
            Reset(form);
        }

        // the Access driver's name, served by Debian's SQLite ODBC driver, over a SQLite file made here
        static string MakeDatabase(string dir)
        {
            // Looks in each folder under /usr/lib for odbc/libsqlite3odbc.so; First throws if none
            // has it.
            string driver = Directory.GetDirectories("/usr/lib").Select(d => Path.Combine(d, "odbc", "libsqlite3odbc.so")).First(File.Exists);
            // The odbcinst.ini in dir maps the Access driver name to that library, and ODBCSYSINI
            // makes the ODBC driver manager read it from dir.
            File.WriteAllText(Path.Combine(dir, "odbcinst.ini"), "[Microsoft Access Driver (*.mdb)]\nDriver=" + driver + "\n");
            Environment.SetEnvironmentVariable("ODBCSYSINI", dir);
            string db = Path.Combine(dir, "gb64.mdb");
            // Deletes any database from an earlier run so the table is created fresh.
            File.Delete(db);
            using (var c = new OdbcConnection("Driver={Microsoft Access Driver (*.mdb)};Dbq=" + db + ";Database=" + db + ";"))
            {
                c.Open();
                new OdbcCommand("CREATE TABLE Games (GA_Id INTEGER PRIMARY KEY, Name TEXT, Filename TEXT, ScrnshotFilename TEXT)", c).ExecuteNonQuery();
                // Beta gets id 1 and no screenshot, and Alpha gets id 2 with one. Paths use
                // backslashes relative to the game and screenshot folders.
                new OdbcCommand("INSERT INTO Games VALUES (1, 'Beta', 'B\\beta.prg', ''), (2, 'Alpha', 'A\\alpha.prg', 'A\\alpha.png')", c).ExecuteNonQuery();
            }
            return db;
        }

        /// <summary>
        /// Writes a setting under Emu64Test.Key, the same key the tests read back through
        /// Emu64Test.Reg.
        /// </summary>
        static void SetReg(string name, object value)
        {
            Microsoft.Win32.Registry.SetValue(Emu64Test.Key, name, value);
        }

        // back to the shipped settings for the tests after these
        static void Reset(Form form)
        {
            // Values the tests expect at the start: SID type 0, port A 0, port B 1, stereo address
            // choice 1, and empty GameBase paths.
            SetReg("SidTyp", 0);
            SetReg("GamePortA", 0);
            SetReg("GamePortB", 1);
            SetReg("StereoIO", 1);
            SetReg("GameBaseDB", "");
            SetReg("GameBaseScreens", "");
            SetReg("GB64GameDownloadLocal", "");
            form.Close();
        }
    }
}
