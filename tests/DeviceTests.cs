/*
 * Exercises the datasette, the Lan64 window and the virtual keyboard through their private
 * handlers, their controls and the emulator state reached through Module1. The datasette tests
 * write a TAP file and play, fast-forward and rewind it with real waits on the running emulation,
 * reading position and counter via the window's timer. The Lan64 test loads a PRG and polls the
 * window until the transfer is reported finished. The keyboard tests click keys at picture
 * coordinates and send key messages, then read the key matrix and translation table through raw
 * pointers.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Emu64_Net;
using Xunit;

namespace Emu64Tests
{
    // Datasette, Lan64 and the virtual keyboard
    public class DeviceTests
    {
        // a TAP (version 1): pulses of 0x30 * 8 cycles, then one long pulse, then pulses of 0x56 * 8
        static string WriteTap(int pulses)
        {
            // The layout is a 12-byte signature, the version at byte 12, three zero bytes, the
            // 32-bit little-endian data length at 16..19, then the data. In version 1 a zero byte
            // is followed by a 3-byte little-endian cycle count, here 0x0F4240 = 1,000,000 cycles.
            // A nonzero byte means eight times its value in cycles, so 0x56 gives 688.
            var data = new MemoryStream();
            for (int i = 0; i < pulses; i++) data.WriteByte(0x30);
            data.Write(new byte[] { 0, 0x40, 0x42, 0x0f }, 0, 4);
            for (int i = 0; i < 100; i++) data.WriteByte(0x56);
            string path = Path.Combine(Emu64Test.DataDir, "test.tap");
            using (var f = File.Create(path))
            {
                var head = System.Text.Encoding.ASCII.GetBytes("C64-TAPE-RAW");
                f.Write(head, 0, 12);
                f.Write(new byte[] { 1, 0, 0, 0 }, 0, 4);
                f.Write(BitConverter.GetBytes((int)data.Length), 0, 4);
                data.WriteTo(f);
            }
            return path;
        }

        static void Click(object form, string handler)
        {
            Emu64Test.Call(form, handler, null, EventArgs.Empty);
        }

        // pos and counter as the datasette window shows them
        static int[] Shown(DatasetteForm ds)
        {
            // The labels change only on a timer tick, so a tick is called before they are read.
            Emu64Test.Call(ds, "Timer1_Tick", null, EventArgs.Empty);
            return new[] { int.Parse(Emu64Test.Field<Label>(ds, "Pos").Text), int.Parse(Emu64Test.Field<Label>(ds, "Counter").Text) };
        }

        [Fact]
        public void PlayMovesTapePositionAndCounterStopHoldsThem()
        {
            var form = Emu64Test.StartMainForm();
            var ds = Emu64Test.Field<DatasetteForm>(form, "datasette_form");
            Assert.True(Module1.LoadTapeImage(WriteTap(60000)));   // what "Tape öffnen" loads
            Assert.Equal(new[] { 0, 0 }, Shown(ds));
            Emu64Test.Field<CheckBox>(ds, "PlayButton").Checked = true;
            Click(ds, "PlayButton_CheckedChanged");
            // The emulation runs in real time, so the 1.2 s wait must leave between one and three
            // seconds on the counter.
            Thread.Sleep(1200);
            Assert.True(Module1.GetDatasetteMotor());
            Click(ds, "StopButton_CheckedChanged");
            int[] stopped = Shown(ds);
            // 384 cycles a pulse at 985248 Hz: about 2566 pulses a second; the counter in seconds
            Assert.InRange(stopped[0], 2566, 2566 * 3);
            Assert.InRange(stopped[1], 1, 3);
            Assert.False(Module1.GetDatasetteMotor());
            Thread.Sleep(300);
            // Once stopped, 300 ms more changes neither value. The counter reset then zeroes only
            // the counter, not the position.
            Assert.Equal(stopped, Shown(ds));
            Click(ds, "CounterNull_Click");
            Assert.Equal(new[] { stopped[0], 0 }, Shown(ds));
            form.Close();
        }

        [Fact]
        public void LastTapeKeyCountsRewindStopsAtStartAndBadHeaderIsRefused()
        {
            var form = Emu64Test.StartMainForm();
            var ds = Emu64Test.Field<DatasetteForm>(form, "datasette_form");
            Assert.True(Module1.LoadTapeImage(WriteTap(60000)));
            Emu64Test.Field<CheckBox>(ds, "PlayButton").Checked = true;
            Click(ds, "PlayButton_CheckedChanged");
            Emu64Test.Field<CheckBox>(ds, "FFWButton").Checked = true;
            Click(ds, "FFWButton_CheckedChanged");        // play stays set in the core: fast forward counts
            Thread.Sleep(500);
            int pos = Shown(ds)[0];
            // The lower bound, 10264, is four seconds of play-speed pulses reached in half a
            // second. The upper bound is the count of short pulses before the long one.
            Assert.InRange(pos, 2566 * 10 * 4 / 10, 60000);
            Emu64Test.Field<CheckBox>(ds, "RewButton").Checked = true;
            Click(ds, "RewButton_CheckedChanged");
            Thread.Sleep(1000);
            // A second of rewinding is enough to reach position 0, where the motor is off.
            Assert.Equal(0, Shown(ds)[0]);
            Assert.False(Module1.GetDatasetteMotor());
            Click(ds, "StopButton_CheckedChanged");

            string bad = Path.Combine(Emu64Test.DataDir, "bad.tap");
            // Only the signature's last character differs from the TAPs written above, and the
            // load is refused.
            File.WriteAllBytes(bad, System.Text.Encoding.ASCII.GetBytes("C64-TAPE-RAX\u0001\0\0\0\u0004\0\0\0\u0030\u0030\u0030\u0030"));
            Assert.False(Module1.LoadTapeImage(bad));
            form.Close();
        }

        [Fact]
        public void Lan64WindowShowsTheBytesOfASentPrg()
        {
            var form = Emu64Test.StartMainForm();
            var lan = Emu64Test.Field<Lan64Form>(form, "lan64_form");
            Click(form, "mLan64_Click");
            Assert.True(lan.isLan64Init);
            // "C64 Datei senden ..." cancelled: nothing is sent
            Click(lan, "timer1_Tick");
            string before = Emu64Test.Field<Label>(lan, "Message").Text;
            // The modal callback closes the file dialog without a choice.
            SetupTests.OnModal(f => f.Close());
            Click(lan, "TransStart_Click");
            Click(lan, "timer1_Tick");
            Assert.Equal(before, Emu64Test.Field<Label>(lan, "Message").Text);
            string prg = Path.Combine(Emu64Test.DataDir, "send.prg");
            var bytes = new byte[5002];
            // The load address $0801 is stored low byte first; the other 5000 bytes stay zero.
            bytes[0] = 0x01; bytes[1] = 0x08;
            File.WriteAllBytes(prg, bytes);
            // what "C64 Datei senden ..." does with the chosen file
            Module1.LoadPRG(prg);
            Assert.True(Module1.Lan64EasyTrans(prg, false));
            var sent = Emu64Test.Field<Label>(lan, "SendBytes");
            // Polls up to 100 times at 50 ms, about 5 s, ticking the timer so the label picks up
            // the sent count.
            for (int i = 0; i < 100 && sent.Text != "5002"; i++)
            {
                Thread.Sleep(50);
                Click(lan, "timer1_Tick");
            }
            // One more tick after the count arrives lets status, progress and message show the
            // finished transfer.
            Thread.Sleep(100);
            Click(lan, "timer1_Tick");
            Assert.Equal("5002", sent.Text);
            Assert.Equal(1000, Emu64Test.Field<ProgressBar>(lan, "TransProgress").Value);
            Assert.Equal("Bereit", Emu64Test.Field<Label>(lan, "Lan64Status").Text);
            Assert.Equal("Übertragung beendet (5002 Bytes)", Emu64Test.Field<Label>(lan, "Message").Text);
            form.Close();
        }

        static MouseEventArgs At(MouseButtons button, int x, int y)
        {
            return new MouseEventArgs(button, 1, x, y, 0);
        }

        [Fact]
        public unsafe void ClickOnAKeyPressesItInTheMatrixAndKeysAllOffReleases()
        {
            var form = Emu64Test.StartMainForm();
            var vk = Emu64Test.Field<VirtualKeyForm>(form, "virtualkey_form");
            Click(form, "mVKey_Click");
            byte* matrix = Module1.GetKeyMatrixExtPointer();
            // "A" (matrix row 1, column 2) on the picture's third key row
            Emu64Test.Call(vk, "VirtualKeyForm_MouseDown", null, At(MouseButtons.Left, 133, 129));
            // Row 1 gets bit 2 set, 1 << 2 = 4, and releasing the button clears it again.
            Assert.Equal(1 << 2, matrix[1]);
            Emu64Test.Call(vk, "VirtualKeyForm_MouseUp", null, At(MouseButtons.Left, 133, 129));
            Assert.Equal(0, matrix[1]);
            // right button keeps a key down: SHIFT (row 1, column 7) then "A"; at 65 % size
            vk.SetSize(0.65f);
            // Coordinates are scaled with the window: 133 * 0.65 = 86.45 truncates to 86. SHIFT
            // held with the right button keeps bit 7 set, so together with A row 1 reads 0x80 |
            // 0x04 = 0x84.
            Emu64Test.Call(vk, "VirtualKeyForm_MouseDown", null, At(MouseButtons.Right, (int)(120 * 0.65f), (int)(175 * 0.65f)));
            Emu64Test.Call(vk, "VirtualKeyForm_MouseDown", null, At(MouseButtons.Left, (int)(133 * 0.65f), (int)(129 * 0.65f)));
            Assert.Equal(0x84, matrix[1]);
            // between the keys: no key, the window is dragged
            Emu64Test.Call(vk, "VirtualKeyForm_MouseDown", null, At(MouseButtons.Left, 3, 3));
            Assert.Equal(0x84, matrix[1]);
            vk.KeysAllOff();
            // All eight rows are zero, including the key held by the right button.
            for (int i = 0; i < 8; i++) Assert.Equal(0, matrix[i]);
            form.Close();
        }

        [Fact]
        public unsafe void RecordingStoresThePressedPcKeyForTheMarkedC64Key()
        {
            var form = Emu64Test.StartMainForm();
            var vk = Emu64Test.Field<VirtualKeyForm>(form, "virtualkey_form");
            byte* trans = Module1.GetKeyboardTransPointer();
            Click(form, "mKeyLayout_Click");                // C64 Tastenbelegung ändern
            // F1 (row 0, column 4): a click marks it, it is not pressed
            Emu64Test.Call(vk, "VirtualKeyForm_MouseDown", null, At(MouseButtons.Left, 820, 37));
            Assert.Equal(0, Module1.GetKeyMatrixExtPointer()[0]);
            // a PC key comes as Mono makes it under X: WM_KEYDOWN with the X keycode 45 (K, scan code 37)
            var m = Message.Create(vk.Handle, 0x100, (IntPtr)0x4B, (IntPtr)0x002D0001);
            // 0x100 is WM_KEYDOWN. Bits 16..23 of lParam, 0x2D, carry the keycode, and bits 0..15
            // a repeat count of 1.
            Emu64Test.Call(vk, "WndProc", m);
            Assert.Equal(37, Module1.GetAktScancode());
            // The table holds two bytes per scancode, matrix row then column. Scancode 37 is
            // therefore at 74 and 75, which now hold row 0 and column 4 of the marked F1.
            Assert.Equal(0, trans[37 * 2]);
            Assert.Equal(4, trans[37 * 2 + 1]);
            // nothing marked any more: a further key (X keycode 76, F10, scan code 68) is not stored
            m = Message.Create(vk.Handle, 0x100, (IntPtr)0x79, (IntPtr)0x004C0001);
            Emu64Test.Call(vk, "WndProc", m);
            // Scancode 68's row byte at 136 is still 0xFF.
            Assert.Equal(0xFF, trans[68 * 2]);
            Click(form, "mKeyLayout_Click");
            form.Close();
        }
    }
}
