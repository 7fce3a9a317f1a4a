/*
 * Builds CRT cartridge images byte by byte (a 64-byte header followed by CHIP packets), writes
 * them into the data folder and drives the cartridge window through its private handlers and
 * controls by reflection. Each test opens the window from the main form's menu and picks a file
 * through the folder and file lists. It then checks the info, chip and dump lists and inserting or
 * removing the cartridge. The EasyFlash test also writes the flash back to a new file and reads
 * that file in again.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic.Compatibility.VB6;
using Emu64_Net;
using Xunit;

namespace Emu64Tests
{
    public class CrtTests
    {
        // a CHIP packet: 8 KiB at adr of bank, bytes first, first+1, ...
        static byte[] Chip(int bank, int adr, int first)
        {
            // Header fields are big-endian. The packet length 0x2010 (16 header bytes plus 0x2000
            // data) sits at bytes 4..7, the bank at 10..11, the load address at 12..13 and the
            // size 0x2000 at 14..15. Only the address's high byte is set, so adr has to be a
            // multiple of 0x100. The chip type at 8..9 stays 0, which the list shows as ROM. Data
            // bytes wrap at 256: first 0xA0 puts 0xB0 at data offset 16.
            var p = new byte[16 + 0x2000];
            Encoding.ASCII.GetBytes("CHIP").CopyTo(p, 0);
            p[6] = 0x20; p[7] = 0x10; p[11] = (byte)bank; p[12] = (byte)(adr >> 8); p[14] = 0x20;
            for (int i = 0; i < 0x2000; i++) p[16 + i] = (byte)(first + i);
            return p;
        }

        /// <summary>
        /// The header length 0x40 goes at 0x10..0x13, version 1.0 at 0x14, the type's low byte at
        /// 0x17 and GAME 1 at 0x19, with EXROM left 0. The CHIP packets follow in the order given,
        /// and any file of the same name in the CRT folder is replaced.
        /// </summary>
        static string WriteCrt(string name, int typ, params byte[][] chips)
        {
            var h = new byte[64];
            Encoding.ASCII.GetBytes("C64 CARTRIDGE   ").CopyTo(h, 0);
            h[0x13] = 0x40; h[0x14] = 1; h[0x17] = (byte)typ; h[0x19] = 1;
            Encoding.ASCII.GetBytes("TESTMODUL").CopyTo(h, 0x20);
            string path = Path.Combine(Emu64Test.DataDir, "CRT", name);
            File.WriteAllBytes(path, h.Concat(chips.SelectMany(c => c)).ToArray());
            return path;
        }

        // the cartridge window as the main form's menu opens it
        static CRTForm Open(out Emu64Form form)
        {
            form = Emu64Test.StartMainForm();
            Emu64Test.Call(form, "steckmoduleCTRToolStripMenuItem_Click", null, null);
            return Emu64Test.Field<CRTForm>(form, "crt_form");
        }

        // the user picks the folder, then the file
        static void Select(CRTForm crt, string file)
        {
            // Setting the folder first refills the file list, so the lookup finds the name.
            // DoEvents lets the selection's handlers fill the lists before the test reads them.
            Emu64Test.Field<DirListBox>(crt, "DirListBox").Path = Path.GetDirectoryName(file);
            var list = Emu64Test.Field<FileListBox>(crt, "FileListBox");
            list.SelectedIndex = list.FindStringExact(Path.GetFileName(file));
            Application.DoEvents();
        }

        [Fact]
        public void MissingSettingShowsTheMessageAndTheWindowStillOpens()
        {
            object file = Emu64Test.RemoveReg("AktCRTFile");
            string shown = null;
            SetupTests.OnModal(f => { shown = Emu64Test.Field<string>(f, "msgbox_text"); f.Close(); });
            Emu64Form form;
            CRTForm crt;
            try { crt = Open(out form); }
            finally { Microsoft.Win32.Registry.SetValue(Emu64Test.Key, "AktCRTFile", file); }
            Assert.Equal("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", shown);
            Assert.True(crt.Visible);
            Assert.Equal("/", Emu64Test.Field<DirListBox>(crt, "DirListBox").Path);   // its fallback, drive c:\
            form.Close();
        }

        static string[] Row(CRTForm crt, string list, int index)
        {
            var item = Emu64Test.Field<ListView>(crt, list).Items[index];
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        [Fact]
        public void SelectedCrtShowsInfoChipsAndDumpAndInsertsWithModulAn()
        {
            var crt = Open(out var form);
            Select(crt, WriteCrt("zwei.crt", 0, Chip(0, 0x8000, 0x10), Chip(0, 0xA000, 0xA0)));
            // The second column lists name, version, type, EXROM, GAME and chip count: 1.0 from
            // byte 0x14, GAME 1 from 0x19, and two CHIP packets.
            var info = Enumerable.Range(0, 6).Select(i => Row(crt, "CRTInfo", i)[1]);
            Assert.Equal(new[] { "TESTMODUL", "1.0", "0", "0", "1", "2" }, info);
            Assert.Equal(new[] { "1", "ROM", "0", "$A000", "$2000" }, Row(crt, "ChipInfo", 1));

            // The dump starts at the chip's load address with 16 bytes a row. Row 1 is therefore
            // $A010, and its first byte is 0xA0 + 0x10 = 0xB0.
            Emu64Test.Call(crt, "ExpButton_Click", null, null);
            Emu64Test.Field<ListView>(crt, "ChipInfo").Items[1].Selected = true;
            Assert.Equal("$A010", Row(crt, "ChipDumpList", 1)[0]);
            Assert.StartsWith("B0 B1 B2", Row(crt, "ChipDumpList", 1)[1]);
            Assert.Equal(8, Emu64Test.Field<ListView>(crt, "ChipDumpList").Items.Count);

            var message = Emu64Test.Field<ToolStripStatusLabel>(form, "CRTMessage");
            Emu64Test.Call(crt, "CRTIn_Click", null, null);
            Assert.Equal("MODUL AN", message.Text);
            Assert.False(Emu64Test.Field<Panel>(crt, "Panel_EasyFlash").Enabled);
            Emu64Test.Call(crt, "CRTOut_Click", null, null);
            Assert.Equal("", message.Text);
            form.Close();
        }

        [Fact]
        public void NewEmptyEasyFlashIsWrittenAndListsItsChips()
        {
            var crt = Open(out var form);
            CRTForm.filename = Path.Combine(Emu64Test.DataDir, "CRT", "leer.crt");
            var dialog = new NewEasyFlashForm();
            Emu64Test.Field<TextBox>(dialog, "CRTName").Text = "LEER";
            Emu64Test.Call(dialog, "OK_Click", null, null);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);

            Select(crt, CRTForm.filename);
            Assert.Equal("LEER", Row(crt, "CRTInfo", 0)[1]);
            // A new EasyFlash image has type 32 and 128 chips, two 8 KiB chips for each of 64
            // banks. The last chip, index 127, is bank 63 at $A000.
            Assert.Equal("32", Row(crt, "CRTInfo", 2)[1]);
            Assert.Equal("128", Row(crt, "CRTInfo", 5)[1]);
            Assert.Equal(new[] { "127", "FLASH", "63", "$A000", "$2000" }, Row(crt, "ChipInfo", 127));
            form.Close();
        }

        [Fact]
        public void EasyFlashInsertLightsLedViewShowsBanksAndWriteBackKeepsFlash()
        {
            var crt = Open(out var form);
            // Only bank 1 is filled; the runs starting at 0x11 and 0x22 make each half
            // recognizable in the bank view and after write-back.
            Select(crt, WriteCrt("ef.crt", 32, Chip(1, 0x8000, 0x11), Chip(1, 0xA000, 0x22)));
            Emu64Test.Call(crt, "CRTIn_Click", null, null);
            Assert.True(Emu64Test.Field<Panel>(crt, "Panel_EasyFlash").Enabled);
            Emu64Test.Call(crt, "LedTimer_Tick", null, null);
            Assert.Equal(1, crt.EasyFlashLED.ImageIndex);

            Emu64Test.Call(crt, "EFViewFlashSpeicher_Click", null, null);
            var view = Emu64Test.Field<EasyFlashViewForm>(crt, "EFViewForm");
            Emu64Test.Field<NumericUpDown>(view, "BankNr").Value = 1;
            Assert.StartsWith("$8000  11 12 13", Emu64Test.Field<TextBox>(view, "RomLDump").Text);
            Assert.StartsWith("$A000  22 23 24", Emu64Test.Field<TextBox>(view, "RomHDump").Text);

            string back = Path.Combine(Emu64Test.DataDir, "CRT", "zurueck.crt");
            Assert.Equal(0, Module1.WriteEasyFlashCRT(back));     // what EFWrite_Click calls
            Emu64Test.Call(crt, "CRTOut_Click", null, null);
            Emu64Test.Call(crt, "LedTimer_Tick", null, null);
            Assert.Equal(0, crt.EasyFlashLED.ImageIndex);
            Select(crt, back);
            // The written image holds all 128 chips although only two were loaded. Chips are
            // listed bank by bank with $8000 before $A000, so index 3 is bank 1 at $A000.
            Assert.Equal("128", Row(crt, "CRTInfo", 5)[1]);
            Emu64Test.Call(crt, "ExpButton_Click", null, null);
            Emu64Test.Field<ListView>(crt, "ChipInfo").Items[3].Selected = true;   // bank 1 ROMH
            Assert.StartsWith("22 23 24", Row(crt, "ChipDumpList", 0)[1]);
            form.Close();
        }

        [Fact]
        public void FileWithoutCrtSignatureTakesErrorPath()
        {
            var crt = Open(out var form);
            string path = Path.Combine(Emu64Test.DataDir, "CRT", "kaputt.crt");
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes(new string('x', 200)));
            Select(crt, path);
            // The 200 bytes of 'x' lack the header signature. The error text replaces the name, no
            // chips are listed, the insert button stays disabled and LoadCRT returns nonzero.
            Assert.Equal("Keine gültige CRT Datei !", Row(crt, "CRTInfo", 0)[1]);
            Assert.Empty(Emu64Test.Field<ListView>(crt, "ChipInfo").Items);
            Assert.False(Emu64Test.Field<Button>(crt, "CRTIn").Enabled);
            Assert.NotEqual(0, Module1.LoadCRT(path));
            form.Close();
        }
    }
}
