/*
 * Builds D64 images byte by byte and turns them into GCR-coded G64 images. It loads them through
 * the command line, the floppy window and the insert method. It then checks the listed directory,
 * the loaded bytes in C64 memory, the drive's track-sector status and the refusal of truncated
 * images. MakeG64 reuses MakeD64's sectors, so both formats carry the same two files and
 * AssertSecondLoaded serves every test that loads SECOND.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Emu64_Net;
using Xunit;

namespace Emu64Tests
{
    public class FloppyTests
    {
        // A 35 track D64: disk "TESTDISK" ID "01", directory on 18/1 with
        // FIRST (PRG, $0801, 3 bytes, sector 1/0) and SECOND (PRG, $C000, 262 bytes over the chain 1/1 -> 1/2).
        static string MakeD64(string name, int length = 174848)
        {
            // 174848 bytes are 683 sectors of 256: 17 tracks of 21, 7 of 19, 6 of 18 and 5 of 17.
            // Offsets count from track 1, so 1/0 is at 0, 1/1 at 256 and 1/2 at 512.
            byte[] d = new byte[174848];
            // Track 18 sector 0 lies after 17 * 21 = 357 sectors; the directory is the next
            // sector, 18/1.
            int bam = 17 * 21 * 256, dir = bam + 256;
            // The BAM's first two bytes link to the directory at 18/1; the name at 0x90 and the ID
            // at 0xA2 are padded with 0xA0.
            d[bam] = 18; d[bam + 1] = 1;
            for (int i = 0; i < 16; i++) d[bam + 0x90 + i] = 0xA0;
            Encoding.ASCII.GetBytes("TESTDISK").CopyTo(d, bam + 0x90);
            Encoding.ASCII.GetBytes("01").CopyTo(d, bam + 0xA2);
            // In a sector link, track 0 marks the last sector, and the second byte gives the index
            // of the last used byte.
            d[dir] = 0; d[dir + 1] = 0xFF;
            Entry(d, dir, "FIRST", 1, 0, 1);
            Entry(d, dir + 32, "SECOND", 1, 1, 2);
            // FIRST: last sector, bytes 2..6: $0801 then 3 bytes
            d[0] = 0; d[1] = 6;
            // FIRST's index 6 means bytes 2..6: the load address $0801 low byte first, then 0x11
            // 0x22 0x33.
            d[2] = 0x01; d[3] = 0x08; d[4] = 0x11; d[5] = 0x22; d[6] = 0x33;
            // SECOND: 1/1 full, next 1/2; 1/2 last with 10 bytes
            d[256] = 1; d[257] = 2;
            d[258] = 0x00; d[259] = 0xC0;
            // 1/1 carries 252 bytes 1..252 after the $C000 address, and 1/2 carries ten more,
            // 0xA2..0xAB: 262 in all.
            for (int i = 4; i < 256; i++) d[256 + i] = (byte)(i - 3);
            d[512] = 0; d[513] = 11;
            for (int i = 2; i < 12; i++) d[512 + i] = (byte)(0xA0 + i);
            string path = Path.Combine(Emu64Test.DataDir, name);
            // Resizing after filling cuts a shorter image, such as 100000 bytes, off mid-disk.
            Array.Resize(ref d, length);
            File.WriteAllBytes(path, d);
            return path;
        }

        static void Entry(byte[] d, int at, string name, int track, int sector, int blocks)
        {
            // 0x82 is a closed PRG. The start track and sector follow, then the name padded to 16
            // with 0xA0, and the block count's low byte at 30.
            d[at + 2] = 0x82;
            d[at + 3] = (byte)track; d[at + 4] = (byte)sector;
            for (int i = 0; i < 16; i++) d[at + 5 + i] = 0xA0;
            Encoding.ASCII.GetBytes(name).CopyTo(d, at + 5);
            d[at + 30] = (byte)blocks;
        }

        static void AssertSecondLoaded()
        {
            Assert.Equal(1, Module1.ReadC64Byte(0xC000));
            Assert.Equal(252, Module1.ReadC64Byte(0xC000 + 251));
            Assert.Equal(0xA2, Module1.ReadC64Byte(0xC000 + 252));
            Assert.Equal(0xAB, Module1.ReadC64Byte(0xC000 + 261));
            // 262 bytes end at $C105, so the byte after them stays 0.
            Assert.Equal(0, Module1.ReadC64Byte(0xC000 + 262));
        }

        // The D64 as a G64: each sector a sync, header block $08, gap, sync, data block $07, gap, GCR coded
        static string MakeG64(string name)
        {
            byte[] d = File.ReadAllBytes(MakeD64(name + ".d64"));
            var g = new List<byte>(Encoding.ASCII.GetBytes("GCR-1541"));
            // After the signature come version, track count and a two-byte max track size, then
            // two 84-entry tables of 4-byte values: track offsets, then speed zones, which stay
            // zero.
            g.AddRange(new byte[4 + 84 * 8]);
            for (int t = 1, at = 0; t <= 35; t++)
            {
                var o = new List<byte>();
                // The sector counts match MakeD64's zones, so 'at' walks through the D64 in order.
                for (int s = 0; s < (t <= 17 ? 21 : t <= 24 ? 19 : t <= 30 ? 18 : 17); s++, at += 256)
                {
                    o.AddRange(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
                    // The header block is id 8, a checksum that XORs sector, track and both ID
                    // bytes, then sector, track, the ID bytes and two 0x0F: 8 bytes, which give 10
                    // GCR bytes.
                    Gcr(o, 8, (byte)(s ^ t ^ 0x31 ^ 0x30), (byte)s, (byte)t, 0x31, 0x30, 0x0F, 0x0F);
                    o.AddRange(new byte[] { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
                    var data = new List<byte> { 7 };
                    data.AddRange(new ArraySegment<byte>(d, at, 256));
                    // Id 7, 256 bytes and three zeros make 260 bytes, a multiple of the 4 bytes
                    // Gcr codes at once.
                    data.AddRange(new byte[] { 0, 0, 0 });
                    Gcr(o, data.ToArray());
                    o.AddRange(new byte[] { 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55 });
                }
                // Full track t uses half-track entry 2(t-1), whose offset field is at 12 + 8(t-1)
                // = 8t + 4. It gets the file position where this track's 2-byte length is written
                // next.
                for (int k = 0; k < 4; k++) g[8 * t + 4 + k] = (byte)(g.Count >> 8 * k);
                g.AddRange(BitConverter.GetBytes((ushort)o.Count));
                g.AddRange(o);
            }
            // 84 tracks and a max track size of 0x1EF8, little-endian.
            g[9] = 84; g[10] = 0xF8; g[11] = 0x1E;
            string path = Path.Combine(Emu64Test.DataDir, name);
            File.WriteAllBytes(path, g.ToArray());
            return path;
        }

        static void Gcr(List<byte> o, params byte[] b)
        {
            // Four bytes become 8 nibbles of 5 GCR bits, 40 bits in all, written as 5 bytes high
            // first. For example, byte 0x08 gives codes 10 and 9, bits 01010 01001. The input
            // length must be a multiple of 4.
            int[] code = { 10, 11, 18, 19, 14, 15, 22, 23, 9, 25, 26, 27, 13, 29, 30, 21 };
            for (int i = 0; i < b.Length; i += 4)
            {
                long v = 0;
                for (int j = 0; j < 4; j++) v = v << 10 | (long)code[b[i + j] >> 4] << 5 | (long)code[b[i + j] & 15];
                for (int j = 4; j >= 0; j--) o.Add((byte)(v >> 8 * j));
            }
        }

        [Fact]
        public void CommandLineG64AutostartsFirstFile()
        {
            var form = Emu64Test.StartMainForm();
            string path = MakeG64("disk.g64");
            form.ExcecuteComandline(new[] { path });
            Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0 }, new[] { Module1.ReadC64Byte(0x0801), Module1.ReadC64Byte(0x0802), Module1.ReadC64Byte(0x0803), Module1.ReadC64Byte(0x0804) });
            Assert.Equal("TESTDISK,01", Module1.GetD64Name());
            Emu64Test.Call(form, "Timer1_Tick", null, null);
            // FIRST lies in the single sector 1/0.
            Assert.Equal("01-00", Emu64Test.Field<ToolStripStatusLabel>(form, "StatusLeiste_FloppyState").Text);
            byte[] g = File.ReadAllBytes(path);
            // Cutting 400 bytes off the last track's data makes the load fail and leaves the
            // directory empty.
            Array.Resize(ref g, g.Length - 400);
            File.WriteAllBytes(path, g);
            Assert.False(Module1.LoadDiskImage(path));
            Assert.Equal(0, Module1.GetD64FileAnzahl());
            form.Close();
        }

        [Fact]
        public void WindowShowsDirectoryLoadsSelectedFileAndEjects()
        {
            var form = Emu64Test.StartMainForm();
            Emu64Test.Call(form, "mFloppy1541_Click", null, null);
            var floppy = Emu64Test.Field<FloppyForm>(form, "floppy_form");
            Assert.True(floppy.Visible);
            Assert.Same(Emu64Test.Field<Lan64Form>(form, "lan64_form"), floppy.lan64form);

            Assert.True((bool)Emu64Test.Call(floppy, "InsertDisk", MakeD64("window.d64")));
            Assert.Equal("TESTDISK,01", Emu64Test.Field<Label>(floppy, "DiskName").Text);
            var list = Emu64Test.Field<ListView>(floppy, "D64Directory");
            Assert.Equal(2, list.Items.Count);
            Assert.Equal(new[] { "FIRST", "PRG", "1" }, new[] { list.Items[0].Text, list.Items[0].SubItems[1].Text, list.Items[0].SubItems[2].Text });
            Assert.Equal(new[] { "SECOND", "PRG", "2" }, new[] { list.Items[1].Text, list.Items[1].SubItems[1].Text, list.Items[1].SubItems[2].Text });

            list.Items[1].Selected = true;
            Emu64Test.Call(floppy, "DateiLaden_Click", null, null);
            AssertSecondLoaded();
            // the status bar shows where the drive read the file's last sector
            Emu64Test.Call(form, "Timer1_Tick", null, null);
            // SECOND's last sector is 1/2.
            Assert.Equal("01-02", Emu64Test.Field<ToolStripStatusLabel>(form, "StatusLeiste_FloppyState").Text);
            // Only the selected file is loaded; FIRST's address stays 0.
            Assert.Equal(0, Module1.ReadC64Byte(0x0801));

            Emu64Test.Call(floppy, "DiskAuswerfen_Click", null, null);
            Assert.Empty(list.Items);
            Assert.Equal(0, Module1.GetD64FileAnzahl());

            floppy.Close();
            Assert.False(floppy.Visible);
            // Closing hides the window but does not dispose it.
            Assert.False(floppy.IsDisposed);
            form.Close();
        }

        [Fact]
        public void CommandLineDiskAndNumberLoadsThatEntry()
        {
            var form = Emu64Test.StartMainForm();
            // The number after the image picks directory entry 1, counting from 0, so SECOND is
            // loaded and FIRST is not.
            form.ExcecuteComandline(new[] { MakeD64("disk.d64"), "1" });
            AssertSecondLoaded();
            Assert.Equal(0, Module1.ReadC64Byte(0x0801));
            form.Close();
        }

        [Fact]
        public void TruncatedImageIsNotInserted()
        {
            var form = Emu64Test.StartMainForm();
            var floppy = Emu64Test.Field<FloppyForm>(form, "floppy_form");
            Assert.True((bool)Emu64Test.Call(floppy, "InsertDisk", MakeD64("good.d64")));
            // The failed insert also clears the earlier good disk's directory and name.
            Assert.False((bool)Emu64Test.Call(floppy, "InsertDisk", MakeD64("short.d64", 100000)));
            Assert.Empty(Emu64Test.Field<ListView>(floppy, "D64Directory").Items);
            Assert.Equal("", Emu64Test.Field<Label>(floppy, "DiskName").Text);
            form.Close();
        }
    }
}
