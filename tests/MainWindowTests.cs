/*
 * Tests the main window. They cover settings read from the registry at start, command-line files
 * and switches, drag and drop, and the key shortcuts for reset, freeze, screenshot, CPU log and
 * fullscreen. They also cover REU handling and the keymap fallback. Files are written to the data
 * folder's Temp before loading, and keys go through the form's KeyDown handler. Emulator state is
 * checked through Module1 calls such as ReadC64Byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Emu64_Net;
using Microsoft.Win32;
using Xunit;

namespace Emu64Tests
{
    public class MainWindowTests
    {
        static string Temp(string name) { return Path.Combine(Emu64Test.DataDir, "Temp", name); }

        // a PRG (load address, then the bytes) in the data folder's Temp
        static string Prg(string name, int adr, params byte[] data)
        {
            // The load address is written low byte first, before the data.
            File.WriteAllBytes(Temp(name), new[] { (byte)adr, (byte)(adr >> 8) }.Concat(data).ToArray());
            return Temp(name);
        }

        static void Key(Form form, Keys keys) { Emu64Test.Call(form, "Emu64Form_KeyDown", form, new KeyEventArgs(keys)); }

        static string Status(Form form, string name) { return Emu64Test.Field<ToolStripItem>(form, name).Text; }

        /// <summary>
        /// nameValue alternates names and values, and each old value is kept at its name's index.
        /// When a setting is absent, the new value is stored as the old one, so it stays set after
        /// the run. The finally block restores even when an assertion fails.
        /// </summary>
        static void WithSettings(Action run, params object[] nameValue)
        {
            var old = new object[nameValue.Length];
            for (int i = 0; i < nameValue.Length; i += 2)
            {
                old[i] = Emu64Test.Reg((string)nameValue[i]) ?? nameValue[i + 1];
                Registry.SetValue(Emu64Test.Key, (string)nameValue[i], nameValue[i + 1]);
            }
            try { run(); }
            finally { for (int i = 0; i < nameValue.Length; i += 2) Registry.SetValue(Emu64Test.Key, (string)nameValue[i], old[i]); }
        }

        [Fact]
        public void StartAppliesSettingsFromRegistry()
        {
            Module1.LoadPRG(Prg("s.prg", 0xC000, 0x12));
            // This freeze file is what BackupStart = 1 has the next start restore, which the test
            // checks as 0x12 at $C000.
            Module1.SaveFreez(Path.Combine(Emu64Test.DataDir, "Freez", "backup.frz"));
            WithSettings(() =>
            {
                var form = Emu64Test.StartMainForm();
                Assert.True(Emu64Test.Field<ToolStripMenuItem>(form, "mSIDTyp8580").Checked);
                Assert.True(Emu64Test.Field<ToolStripMenuItem>(form, "mMos6567R56A").Checked);
                Assert.Equal("Sound: Aus", Status(form, "StatusLeiste_SoundEnable"));
                Assert.Equal("Stereo SID: An", Status(form, "StatusLeiste_Stereo"));
                Assert.True(Emu64Test.Field<ToolStripMenuItem>(form, "mAspectRatio").Checked);
                Assert.True(Emu64Test.Field<ToolStripMenuItem>(form, "VKS65").Checked);
                // Emu64FormPos packs x in the high 16 bits and y in the low, so (40 << 16) | 50
                // gives the point (40, 50).
                Assert.Equal(new System.Drawing.Point(40, 50), form.Location);
                Assert.Equal(0x12, Module1.ReadC64Byte(0xC000));   // backup.frz restored
                form.Close();
            }, "SidTyp", 1, "VicTyp", 2, "SoundEnable", 0, "StereoEnable", 1, "AspectRatio", 1, "VKeySize", 0,
               "LastWindowPos", 1, "Emu64FormPos", (40 << 16) | 50, "BackupStart", 1);
        }

        [Fact]
        public void CommandLineLoadsFileAndRunsCommands()
        {
            var form = Emu64Test.StartMainForm();
            form.ExcecuteComandline(new[] { Prg("cl.prg", 0xC000, 0xA9, 0x01) });
            Assert.Equal(0xA9, Module1.ReadC64Byte(0xC000));
            form.ExcecuteComandline(new[] { "-hardreset" });
            // -hardreset clears the program loaded just before.
            Assert.Equal(0, Module1.ReadC64Byte(0xC000));
            form.Close();
        }

        [Fact]
        public void CommandLineItemsAreParsed()
        {
            // Each argument fills typ, dateityp, nummer or comand. A .P00 name gives typ 3 and
            // dateityp 3, a number typ 2, a known switch its code, and an unknown switch or
            // extension -1.
            var file = new ComandLineItem("Spiel.P00");
            Assert.Equal(3, file.typ);
            Assert.Equal(3, file.dateityp);
            var number = new ComandLineItem("2");
            Assert.Equal(2, number.typ);
            Assert.Equal(2, number.nummer);
            Assert.Equal(4, new ComandLineItem("-autostart").comand);
            Assert.Equal(-1, new ComandLineItem("-gibtsnicht").comand);
            Assert.Equal(-1, new ComandLineItem("liesmich.txt").dateityp);
        }

        [Fact]
        public void AutostartByDropLoadsT64P00AndCartridge()
        {
            var form = Emu64Test.StartMainForm();
            // T64 with two entries ($C100, 3 bytes each, both from offset 128), P00, CRT with one 8K CHIP
            var t64 = Bytes(131, 0, "C64 tape image file", 0x22, 2, 64, 1, 67, 0xC1, 69, 0xC1, 68, 3, 72, 128,
                96, 1, 99, 0xC1, 101, 0xC1, 100, 3, 104, 128, 128, 7, 129, 8, 130, 9);
            // The T64 has a directory size of 2 at 0x22 and 32-byte entries from offset 64. Each
            // entry holds the start $C100 at +2..3, the end $C103 at +4..5 and the data offset 128
            // at +8. Both entries point to 7, 8, 9 at 128..130, so $C102 gets 9.
            File.WriteAllBytes(Temp("zwei.t64"), t64);
            Assert.Equal(5, Module1.AutoC64Load(Temp("zwei.t64")));
            Assert.Equal(9, Module1.ReadC64Byte(0xC102));

            // P00 layout: the signature at 0, the load address $C200 at 26..27 and the data from
            // 28.
            File.WriteAllBytes(Temp("prog.p00"), Bytes(29, 0, "C64File", 27, 0xC2, 28, 0x44));
            Drop(form, Temp("prog.p00"));
            Assert.Equal(0x44, Module1.ReadC64Byte(0xC200));
            Assert.Equal("", Status(form, "CRTMessage"));

            // One CHIP packet at 0x40 with length 0x2010, load address $8000 and size 0x2000; the
            // file is 0x40 + 0x2010 = 0x2050 bytes.
            File.WriteAllBytes(Temp("modul.crt"), Bytes(0x2050, 0, "C64 CARTRIDGE   ", 0x13, 0x40, 0x14, 1, 0x19, 1,
                0x40, (byte)'C', 0x41, (byte)'H', 0x42, (byte)'I', 0x43, (byte)'P', 0x46, 0x20, 0x47, 0x10, 0x4C, 0x80, 0x4E, 0x20));
            Drop(form, Temp("modul.crt"));
            Assert.Equal("MODUL AN", Status(form, "CRTMessage"));
            Emu64Test.Call(form, "CRTMessage_Click", null, null);
            form.Close();
        }

        // a file of n bytes: text at offset, then (offset, value) pairs
        static byte[] Bytes(int n, int offset, string text, params int[] pairs)
        {
            var bytes = new byte[n];
            System.Text.Encoding.ASCII.GetBytes(text).CopyTo(bytes, offset);
            for (int i = 0; i < pairs.Length; i += 2) bytes[pairs[i]] = (byte)pairs[i + 1];
            return bytes;
        }

        static void Drop(Form form, string file)
        {
            // The path travels as a FileDrop list, the form in which the screen's DragDrop handler
            // reads it.
            var data = new DataObject(DataFormats.FileDrop, new[] { file });
            Emu64Test.Call(form, "C64ScreenOut_DragDrop", form, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
        }

        [Fact]
        public void MissingOrWrongFilesAreNotLoaded()
        {
            var form = Emu64Test.StartMainForm();
            Module1.LoadPRG(Prg("m.prg", 0xC000, 0x66));
            // A missing file returns 1. Files without their format's signature return 2 and leave
            // memory as it was, so $C000 keeps 0x66.
            Assert.Equal(1, Module1.AutoC64Load(Temp("fehlt.prg")));
            File.WriteAllText(Temp("kaputt.frz"), "kein Freez");
            File.WriteAllText(Temp("kaputt.p00"), "kein P00 ....................");
            Assert.Equal(2, Module1.LoadPRG(Temp("kaputt.frz")));
            Assert.Equal(2, Module1.AutoC64Load(Temp("kaputt.p00")));
            Assert.Equal(0x66, Module1.ReadC64Byte(0xC000));
            form.Close();
        }

        [Fact]
        public void EscResetsSoftAndShiftEscHard()
        {
            var form = Emu64Test.StartMainForm();
            Assert.Equal(0, Module1.LoadPRG(Prg("r.prg", 0x0400, 1, 2)));
            Module1.LoadPRG(Prg("r2.prg", 0xC000, 0x55));
            Key(form, Keys.Escape);
            // The soft reset fills the screen with 0x20 but keeps memory at $C000; the hard reset
            // clears it.
            Assert.Equal(0x20, Module1.ReadC64Byte(0x0400));   // screen cleared
            Assert.Equal(0x55, Module1.ReadC64Byte(0xC000));   // program kept
            Key(form, Keys.Escape | Keys.Shift);
            Assert.Equal(0, Module1.ReadC64Byte(0xC000));
            form.Close();
        }

        [Fact]
        public void QuickFreezeSaveLoadAndBackupWithREU()
        {
            var form = Emu64Test.StartMainForm();
            string freez = Path.Combine(Emu64Test.DataDir, "Freez");
            Module1.LoadPRG(Prg("f.prg", 0xC000, 0x11));
            Emu64Test.Call(form, "mInstertREU_Click", null, null);
            File.WriteAllBytes(Temp("in.reu"), new byte[] { 1, 2, 3 });
            Assert.Equal(0, Module1.LoadREU(Temp("in.reu")));
            // F10 saves a quick freeze while the REU is inserted. After the REU is removed and a
            // hard reset, F11 brings back both the program and the inserted REU with its contents.
            Key(form, Keys.F10);
            Emu64Test.Call(form, "mRemoveREU_Click", null, null);
            Key(form, Keys.Escape | Keys.Shift);
            Key(form, Keys.F11);
            Assert.Equal(0x11, Module1.ReadC64Byte(0xC000));
            Assert.True(Emu64Test.Field<ToolStripMenuItem>(form, "mRemoveREU").Enabled);
            Assert.Equal(0, Module1.SaveREU(Temp("out.reu")));
            // The saved REU is 2 MiB whatever the size of the loaded file. Byte 2 keeps the loaded
            // 3 until the REU is cleared.
            Assert.Equal(2 * 1024 * 1024, new FileInfo(Temp("out.reu")).Length);
            Assert.Equal(3, File.ReadAllBytes(Temp("out.reu"))[2]);
            Emu64Test.Call(form, "mClearREU_Click", null, null);
            Module1.SaveREU(Temp("out.reu"));
            Assert.Equal(0, File.ReadAllBytes(Temp("out.reu"))[2]);
            Emu64Test.Call(form, "CRTMessage_Click", null, null);
            // After the status label click, SaveREU returns 1 where it returned 0 before.
            Assert.Equal(1, Module1.SaveREU(Temp("out.reu")));

            Module1.LoadPRG(Prg("b.prg", 0xC000, 0x12));
            Module1.SaveFreez(Path.Combine(freez, "backup.frz"));
            Module1.LoadPRG(Prg("c.prg", 0xC000, 0x13));
            // Shift+F11 loads backup.frz rather than the quick freeze, so $C000 goes back to 0x12.
            Key(form, Keys.F11 | Keys.Shift);
            Assert.Equal(0x12, Module1.ReadC64Byte(0xC000));
            form.Close();
        }

        [Fact]
        public void DT90StartsFromItsFreezeFile()
        {
            string dt90 = Path.Combine(Emu64Test.DataDir, "Freez", "DT90.frz");
            var form = Emu64Test.StartMainForm();
            Module1.InsertREU();
            Module1.LoadPRG(Prg("dt.prg", 0x0801, 0x90));
            // DT90.frz is saved while an REU is inserted. The menu entry loads it and brings back
            // both the program and the REU.
            Module1.SaveFreez(dt90);
            Key(form, Keys.Escape | Keys.Shift);
            Module1.RemoveREU();
            Emu64Test.Call(form, "mRunDT90_Click", null, null);
            Assert.Equal(0x90, Module1.ReadC64Byte(0x0801));
            Assert.True(Emu64Test.Field<ToolStripMenuItem>(form, "mRemoveREU").Enabled);
            File.Delete(dt90);
            Emu64Test.Call(form, "mRemoveREU_Click", null, null);
            form.Close();
        }

        [Fact]
        public void F12WritesOneNumberedScreenshotPerPress()
        {
            var form = Emu64Test.StartMainForm();
            int n = (int)Emu64Test.Reg("ScreenshotCounter");
            // The number comes from the counter with four digits, for example 7 gives
            // Emu64_0007.bmp.
            string shot = Path.Combine(Emu64Test.DataDir, "Screenshots", string.Format("Emu64_{0:D4}.bmp", n));
            Key(form, Keys.F12);
            Key(form, Keys.F12);
            Assert.True(File.Exists(shot));
            // After two presses the counter has grown by one.
            Assert.Equal(n + 1, (int)Emu64Test.Reg("ScreenshotCounter"));
            form.Close();
        }

        [Fact]
        public void AltF11StopsTheCPULog()
        {
            var form = Emu64Test.StartMainForm();
            Assert.True(Module1.StartCPULog(Temp("cpu.txt")));
            Key(form, Keys.F11 | Keys.Alt);
            Assert.StartsWith("Emu64 CPU Log", File.ReadAllText(Temp("cpu.txt")));
            // A path in a missing folder can't be opened, so the log doesn't start.
            Assert.False(Module1.StartCPULog(Path.Combine(Temp("fehlt"), "cpu.txt")));
            form.Close();
        }

        [Fact]
        public void KeymapFallsBackToDefaultAndIsKept()
        {
            string daten = Path.Combine(Emu64Test.DataDir, "Daten");
            File.Delete(Path.Combine(daten, "KEYMAP.KEY"));
            var form = Emu64Test.StartMainForm();
            // Without KEYMAP.KEY the start falls back to DEFAULT_KEYMAP.KEY, and SaveKeymap writes
            // those same bytes.
            Assert.True(Module1.SaveKeymap(Temp("k.key")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(daten, "DEFAULT_KEYMAP.KEY")), File.ReadAllBytes(Temp("k.key")));
            form.Close();
            // A 512-byte keymap with one byte changed is used unchanged on the next start. It is
            // deleted at the end so later starts fall back again.
            var own = new byte[512];
            own[60] = 3;
            File.WriteAllBytes(Path.Combine(daten, "KEYMAP.KEY"), own);
            form = Emu64Test.StartMainForm();
            Module1.SaveKeymap(Temp("k.key"));
            Assert.Equal(own, File.ReadAllBytes(Temp("k.key")));
            form.Close();
            File.Delete(Path.Combine(daten, "KEYMAP.KEY"));
        }

        [Fact]
        public void AltReturnTogglesFullscreenAndRestoresWindow()
        {
            var form = Emu64Test.StartMainForm();
            var size = form.Size;
            Key(form, Keys.Return | Keys.Alt);
            Assert.True(Emu64Test.Field<bool>(form, "fullscreen"));
            // A size set while in fullscreen is not kept; switching back restores the size from
            // before.
            form.Size = new System.Drawing.Size(300, 200);
            Key(form, Keys.Return | Keys.Alt);
            Assert.False(Emu64Test.Field<bool>(form, "fullscreen"));
            Assert.Equal(size, form.Size);
            form.Close();
        }
    }
}
