/*
 * Tests the main window's SID player mode: switching to it from the status bar, listing .sid
 * files, showing a file's header and tracks, playing a track and switching back. WriteSid builds
 * PSID and RSID files, Pick selects a file in the file list, and Info reads one value from the
 * header list. Each test closes the form in finally. Tests that change the stored SID folder put
 * it back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.Compatibility.VB6;
using Xunit;

namespace Emu64Tests
{
    public class SidPlayerTests
    {
        // a PSID/RSID file: 0x7C byte header (big-endian words), then the data
        static string WriteSid(string dir, string file, string magic, int load, int songs, byte[] data)
        {
            // Zero bytes fill every header field not written below.
            var h = new byte[0x7C];
            Encoding.ASCII.GetBytes(magic).CopyTo(h, 0);
            // Writes a value high byte first, so 0x1003 becomes 0x10, 0x03.
            Action<int, int> word = (at, v) => { h[at] = (byte)(v >> 8); h[at + 1] = (byte)v; };
            // Fills the header in order: version 2, data offset 0x7C, load address, init $1000,
            // play $1003, song count, then start song 1.
            word(4, 2); word(6, 0x7C); word(8, load); word(10, 0x1000); word(12, 0x1003); word(14, songs); word(16, 1);
            // The name, author and released text fields start 0x20 bytes apart at 0x16, 0x36 and
            // 0x56. The author is written as Latin-1, so each non-ASCII letter takes one byte.
            Encoding.ASCII.GetBytes("Testlied").CopyTo(h, 0x16);
            Encoding.GetEncoding(28591).GetBytes("Jürgen Tester").CopyTo(h, 0x36);
            Encoding.ASCII.GetBytes("2026 Emu64").CopyTo(h, 0x56);
            string path = Path.Combine(dir, file);
            File.WriteAllBytes(path, h.Concat(data).ToArray());
            return path;
        }

        /// <summary>
        /// Returns the value column of a row in the header list, whose rows are name, author,
        /// released, version, load, init, play, size and songs.
        /// </summary>
        static string Info(Form form, int row)
        {
            return Emu64Test.Field<ListView>(form, "SIDInfo").Items[row].SubItems[1].Text;
        }

        static void Pick(Form form, string file)
        {
            var files = Emu64Test.Field<FileListBox>(form, "FileListBox");
            // Selecting the exact file name runs the selection handler, and DoEvents processes
            // pending messages before the test reads the results.
            files.SelectedIndex = files.FindStringExact(file);
            Application.DoEvents();
        }

        [Fact]
        public void SidModeWithoutAStoredFolderLetsTheUserPickTheDrive()
        {
            // RemoveReg returns the old value, which the finally block stores back.
            object path = Emu64Test.RemoveReg("AktSIDPath");
            var form = Emu64Test.StartMainForm();
            try
            {
                Emu64Test.Call(form, "StatusLeiste_SIDPlayerMode_ButtonClick", null, EventArgs.Empty);
                Assert.True(Emu64Test.Field<TableLayoutPanel>(form, "SIDPlayerLayout").Visible);
                // Choosing the first drive sets the folder list to "/" and stores it as
                // AktSIDPath.
                Emu64Test.Field<DriveListBox>(form, "DriveListBox").SelectedIndex = 0;
                Assert.Equal("/", Emu64Test.Field<DirListBox>(form, "DirListBox").Path);
                Assert.Equal("/", Emu64Test.Reg("AktSIDPath"));
            }
            finally
            {
                Microsoft.Win32.Registry.SetValue(Emu64Test.Key, "AktSIDPath", path);
                form.Close();
            }
        }

        [Fact]
        public void SidModeShowsHeaderTracksPlaysAndSwitchesBack()
        {
            string dir = Path.Combine(Emu64Test.DataDir, "SID");
            // The data is 6502 code JMP $1006, LDA #$07, RTS, six bytes loaded at $1000.
            WriteSid(dir, "lied.sid", "PSID", 0x1000, 3, new byte[] { 0x4C, 0x06, 0x10, 0xA9, 0x07, 0x60 });
            // A .prg file in the same folder checks that the list shows only .sid files.
            File.WriteAllBytes(Path.Combine(dir, "kein.prg"), new byte[] { 1, 8 });
            var form = Emu64Test.StartMainForm();
            try
            {
                Emu64Test.Call(form, "StatusLeiste_SIDPlayerMode_ButtonClick", null, EventArgs.Empty);
                Assert.True(Emu64Test.Field<TableLayoutPanel>(form, "SIDPlayerLayout").Visible);
                Assert.True(Emu64Test.Field<MenuStrip>(form, "SidMenu").Visible);
                Assert.False(Emu64Test.Field<MenuStrip>(form, "Emu64Menu").Visible);
                Assert.False(Emu64Test.Field<Panel>(form, "C64ScreenOut").Visible);
                var listed = Emu64Test.Field<FileListBox>(form, "FileListBox").Items.Cast<string>();
                Assert.Contains("lied.sid", listed);
                Assert.DoesNotContain("kein.prg", listed);

                Pick(form, "lied.sid");
                Assert.Equal(new[] { "Testlied", "Jürgen Tester", "2026 Emu64", "2", "$1000", "$1000", "$1003", "6 Bytes", "3" },
                    Enumerable.Range(0, 9).Select(i => Info(form, i)));
                var tracks = Emu64Test.Field<ListView>(form, "TrackView");
                Assert.Equal(3, tracks.Items.Count);

                // Selecting a track loads the data at the load address, from 4C at $1000 to 60 at
                // $1005.
                tracks.Items[1].Selected = true;
                Application.DoEvents();
                Assert.Equal(0x4C, Module1.ReadC64Byte(0x1000));
                Assert.Equal(0x60, Module1.ReadC64Byte(0x1005));
                Emu64Test.Call(form, "SidStop_Click", null, EventArgs.Empty);
                Assert.Empty(tracks.SelectedItems);

                Emu64Test.Call(form, "StatusLeiste_SIDPlayerMode_ButtonClick", null, EventArgs.Empty);
                Assert.False(Emu64Test.Field<TableLayoutPanel>(form, "SIDPlayerLayout").Visible);
                Assert.True(Emu64Test.Field<MenuStrip>(form, "Emu64Menu").Visible);
                Assert.True(Emu64Test.Field<Panel>(form, "C64ScreenOut").Visible);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void RsidWithLoadAddressInDataShowsIt()
        {
            string dir = Path.Combine(Emu64Test.DataDir, "SID");
            // A load address of 0 means the data starts with it, low byte first, so 00 C0 is shown
            // as $C000 and only 4 bytes remain.
            WriteSid(dir, "rsid.sid", "RSID", 0, 1, new byte[] { 0x00, 0xC0, 1, 2, 3, 4 });
            var form = Emu64Test.StartMainForm();
            try
            {
                Emu64Test.Call(form, "StatusLeiste_SIDPlayerMode_ButtonClick", null, EventArgs.Empty);
                Pick(form, "rsid.sid");
                Assert.Equal("$C000", Info(form, 4));
                Assert.Equal("4 Bytes", Info(form, 7));
                Assert.Equal(1, Emu64Test.Field<ListView>(form, "TrackView").Items.Count);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void FileThatIsNoPsidShowsErrorAndNoTracks()
        {
            string dir = Path.Combine(Emu64Test.DataDir, "SID");
            WriteSid(dir, "gut.sid", "PSID", 0x1000, 2, new byte[] { 1, 2 });
            // 200 'x' bytes with no PSID or RSID tag at the start.
            File.WriteAllBytes(Path.Combine(dir, "falsch.sid"), Encoding.ASCII.GetBytes(new string('x', 200)));
            var form = Emu64Test.StartMainForm();
            try
            {
                Emu64Test.Call(form, "StatusLeiste_SIDPlayerMode_ButtonClick", null, EventArgs.Empty);
                Pick(form, "gut.sid");
                string box = null;
                // The error box blocks inside Pick, so this timer finds it by its title and closes
                // it while Pick waits.
                var closer = new Timer { Interval = 200 };
                closer.Tick += (s, e) =>
                {
                    var f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o != form && o.Visible && o.Text == "Emu64 Fehler !!");
                    if (f != null) { box = f.Text; f.Close(); }
                };
                closer.Start();
                Pick(form, "falsch.sid");
                closer.Stop();
                Assert.Equal("Emu64 Fehler !!", box);
                // After the error, the header list shows empty text and no tracks are listed.
                Assert.Equal("", Info(form, 0));
                Assert.Empty(Emu64Test.Field<ListView>(form, "TrackView").Items);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void ChangingFolderKeepsItAsAktSIDPathAndListsItsSidFiles()
        {
            string sub = Path.Combine(Emu64Test.DataDir, "SID", "Unterordner");
            Directory.CreateDirectory(sub);
            WriteSid(sub, "tief.sid", "PSID", 0x1000, 1, new byte[] { 1 });
            var form = Emu64Test.StartMainForm();
            try
            {
                Emu64Test.Call(form, "StatusLeiste_SIDPlayerMode_ButtonClick", null, EventArgs.Empty);
                // Setting the folder stores it as AktSIDPath and fills the file list with only
                // that folder's .sid file.
                Emu64Test.Field<DirListBox>(form, "DirListBox").Path = sub;
                Assert.Equal(sub, (string)Emu64Test.Reg("AktSIDPath"));
                Assert.Equal(new[] { "tief.sid" }, Emu64Test.Field<FileListBox>(form, "FileListBox").Items.Cast<string>());
            }
            finally
            {
                form.Close();
                // Stores the parent SID folder, the folder the other tests write their files to.
                Microsoft.Win32.Registry.SetValue(Emu64Test.Key, "AktSIDPath", Path.GetDirectoryName(sub));
            }
        }
    }
}
