/*
 * Drives the main window's menu and status-bar handlers by name through Emu64Test, then checks the
 * control fields, stored settings and Module1 results those handlers change. Each test starts its
 * own main form and closes it at the end. Settings a test flips, such as chip type, sound, stereo,
 * ports, ROM set and aspect ratio, are clicked back, so later tests start from the same stored
 * values.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Emu64Tests
{
    // The main window's menus and status bar items as the first commit wires them
    public class MenuTests
    {
        /// <summary>
        /// Reads a named field of the form, such as a designer control or a number, through
        /// Emu64Test.Field, so tests can check controls that are not public.
        /// </summary>
        static T Item<T>(Form form, string name) { return Emu64Test.Field<T>(form, name); }

        [Fact]
        public void ReuInsertLoadSaveClearAndRemoveByClickingTheMessage()
        {
            var form = Emu64Test.StartMainForm();
            // Inserting the REU must happen first: the later SaveREU call returns 1 once it is
            // removed, so the load and save checks depend on it being present.
            Emu64Test.Call(form, "mInstertREU_Click", null, null);
            Assert.Equal("REU AKTIV", Item<ToolStripStatusLabel>(form, "CRTMessage").Text);
            Assert.True(Item<ToolStripMenuItem>(form, "mCRTRemove").Enabled);
            // Both files sit in the Temp folder under DataDir; inhalt holds the bytes to load,
            // kopie receives the saved expansion.
            string inhalt = Path.Combine(Emu64Test.DataDir, "Temp", "inhalt.reu"), kopie = Path.Combine(Emu64Test.DataDir, "Temp", "kopie.reu");
            File.WriteAllBytes(inhalt, new byte[] { 1, 2, 3 });
            Assert.Equal(0, Module1.LoadREU(inhalt));
            Assert.Equal(0, Module1.SaveREU(kopie));
            // The fourth byte being 0 shows the load wrote only the file's three bytes.
            Assert.Equal(new byte[] { 1, 2, 3, 0 }, File.ReadAllBytes(kopie).Take(4).ToArray());
            // SaveREU writes the whole expansion whatever was loaded: 2 * 1024 * 1024 = 2,097,152
            // bytes.
            Assert.Equal(2 * 1024 * 1024, new FileInfo(kopie).Length);
            // Clearing the REU sets its contents back to zero, so the first saved byte, 1 before,
            // is now 0.
            Emu64Test.Call(form, "mClearREU_Click", null, null);
            Module1.SaveREU(kopie);
            Assert.Equal(0, File.ReadAllBytes(kopie)[0]);
            // Clicking the status-bar message removes the REU: the label empties and the insert
            // item is enabled again.
            Emu64Test.Call(form, "CRTMessage_Click", null, null);
            Assert.Equal("", Item<ToolStripStatusLabel>(form, "CRTMessage").Text);
            Assert.True(Item<ToolStripMenuItem>(form, "mInstertREU").Enabled);
            Assert.Equal(1, Module1.SaveREU(kopie));   // no REU in
            form.Close();
        }

        [Fact]
        public void ChipSoundAndStereoSettingsAreKept()
        {
            var form = Emu64Test.StartMainForm();
            // Choosing the 6567R8 stores VicTyp 3 and unchecks the 6569 item; the next click
            // restores the 6569.
            Emu64Test.Call(form, "mMos6567R8_Click", null, null);
            Assert.Equal(3, (int)Emu64Test.Reg("VicTyp"));
            Assert.False(Item<ToolStripMenuItem>(form, "mMos6569").Checked);
            Emu64Test.Call(form, "mMos6569_Click", null, null);
            int sound = (int)Emu64Test.Reg("SoundEnable");
            Emu64Test.Call(form, "StatusLeiste_SoundEnable_Click", null, null);
            // SoundEnable toggles between 0 and 1, so for example 1 becomes 0; the second click
            // sets it back.
            Assert.Equal(1 - sound, (int)Emu64Test.Reg("SoundEnable"));
            Emu64Test.Call(form, "StatusLeiste_SoundEnable_Click", null, null);
            int stereo = (int)Emu64Test.Reg("StereoEnable");
            Emu64Test.Call(form, "StatusLeiste_Stereo_Click", null, null);
            // The label shows the state after the click, so a stored 0 before it reads as on. The
            // stereo chip menu is enabled only while stereo is on, and the second click reverses
            // both.
            Assert.Equal(stereo == 0 ? "Stereo SID: An" : "Stereo SID: Aus", Item<ToolStripStatusLabel>(form, "StatusLeiste_Stereo").Text);
            Assert.Equal(stereo == 0, Item<ToolStripMenuItem>(form, "mStereoSID").Enabled);
            Emu64Test.Call(form, "StatusLeiste_Stereo_Click", null, null);
            Assert.Equal(stereo != 0, Item<ToolStripMenuItem>(form, "mStereoSID").Enabled);
            // The 8580 entry stores StereoTyp 1; the 6581 click after it puts the stereo chip
            // back.
            Emu64Test.Call(form, "mStereoSIDTyp8580_Click", null, null);
            Assert.Equal(1, (int)Emu64Test.Reg("StereoTyp"));
            Emu64Test.Call(form, "mStereoSIDTyp6581_Click", null, null);
            form.Close();
        }

        [Fact]
        public void PortSwapExchangesThePortsAndShowsThem()
        {
            var form = Emu64Test.StartMainForm();
            int a = (int)Emu64Test.Reg("GamePortA"), b = (int)Emu64Test.Reg("GamePortB");
            Emu64Test.Call(form, "mPortSwap_Click", null, null);
            Assert.Equal(b, (int)Emu64Test.Reg("GamePortA"));
            Assert.Equal(a, (int)Emu64Test.Reg("GamePortB"));
            // The tooltip describes port 1 with its new value b. A value of 1 reads as keyboard
            // emulation, and any other value is expected to read as no joystick.
            Assert.Contains("Port 1: " + (b == 1 ? "Emulation über Tastatur" : "Kein Joystick"), Item<ToolStripMenuItem>(form, "mPortSwap").ToolTipText);
            // Swapping a second time restores the stored ports for later tests.
            Emu64Test.Call(form, "mPortSwap_Click", null, null);
            form.Close();
        }

        [Fact]
        public void RomSetMenuListsTheFoldersAndChoosingOneKeepsIt()
        {
            string zweites = Path.Combine(Emu64Test.DataDir, "ROMSETS", "Zweites");
            Directory.CreateDirectory(zweites);
            // Each entry is a file name and a size in KB, so for example "char:4" becomes char.rom
            // of 4096 zero bytes.
            foreach (var rom in new[] { "kernal:8", "basic:8", "char:4", "1541:16" })
                File.WriteAllBytes(Path.Combine(zweites, rom.Split(':')[0] + ".rom"), new byte[int.Parse(rom.Split(':')[1]) * 1024]);
            var form = Emu64Test.StartMainForm();
            var sets = Item<ToolStripMenuItem>(form, "MRomSets").DropDownItems;
            // The menu has one item per folder under ROMSETS. The names are sorted here so the
            // check does not depend on item order.
            Assert.Equal(new[] { "Standard", "Zweites" }, sets.Cast<ToolStripItem>().Select(i => i.Name).OrderBy(n => n).ToArray());
            sets["Zweites"].PerformClick();
            Assert.Equal("Zweites", (string)Emu64Test.Reg("Romset"));
            Assert.True(((ToolStripMenuItem)sets["Zweites"]).Checked);
            // Choosing Standard again puts the stored Romset back for later tests.
            sets["Standard"].PerformClick();
            form.Close();
        }

        [Fact]
        public void KeepAspectRatioSetsTheHeightFromTheWidth()
        {
            var form = Emu64Test.StartMainForm();
            // Turns the option off first if it is stored on, so the next click always switches it
            // on.
            if (Item<ToolStripMenuItem>(form, "mAspectRatio").Checked) Emu64Test.Call(form, "mAspectRatio_Click", null, null);
            form.Width = 600;
            Emu64Test.Call(form, "mAspectRatio_Click", null, null);
            Assert.Equal(1, (int)Emu64Test.Reg("AspectRatio"));
            // Expected height is the width scaled by heightRatio / widthRatio, truncated, plus
            // ycorrect. For example, ratios of 3 and 4 with a width of 600 give 450 plus ycorrect.
            int height = (int)(600 * Item<double>(form, "heightRatio") / Item<double>(form, "widthRatio")) + Item<int>(form, "ycorrect");
            Assert.Equal(height, form.Height);
            Emu64Test.Call(form, "mAspectRatio_Click", null, null);
            Assert.Equal(0, (int)Emu64Test.Reg("AspectRatio"));
            form.Close();
        }
    }
}
