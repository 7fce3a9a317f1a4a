/*
 * Drives the emulator's tool windows through their controls, reaching private fields and handlers
 * by reflection through Emu64Test. Tests that start the main form close it in a finally block, so
 * it is closed even when an assertion fails. Poke and Peek read and write emulated RAM through the
 * pointer Module1 returns, so a test can place code or data and check what a tool produced.
 * WaitFor pumps the message loop so that timer-driven refreshes run while the test waits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Emu64_Net;
using Xunit;

namespace Emu64Tests
{
    public class ToolTests
    {
        /// <summary>
        /// Writes bytes at consecutive addresses starting at adresse, without wrapping, so adresse
        /// plus the byte count must stay inside the RAM block.
        /// </summary>
        static unsafe void Poke(int adresse, params byte[] bytes)
        {
            byte* ram = Module1.GetC64RAMPointer();
            for (int i = 0; i < bytes.Length; i++) ram[adresse + i] = bytes[i];
        }

        static T Ctl<T>(object form, string name) { return Emu64Test.Field<T>(form, name); }

        static void Click(object form, string button) { Ctl<Button>(form, button).PerformClick(); }

        // lets the UI thread run until cond holds (or the time is up)
        static bool WaitFor(Func<bool> cond, int ms)
        {
            var sw = Stopwatch.StartNew();
            // DoEvents lets queued messages and timers run on this thread between checks; cond is
            // checked once more on return, so a condition that turns true at the deadline still
            // counts.
            while (!cond() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
            return cond();
        }

        static string TempDir(string name)
        {
            // The folder sits under DataDir/Temp; CreateDirectory does nothing if it already
            // exists.
            string dir = Path.Combine(Emu64Test.DataDir, "Temp", name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void DebuggerShowsRegistersAndDumpAndRefreshesWhileAnimating()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                // Sets the reset vector to $C000, low byte first, which is why PCOut shows $C000
                // when the debugger opens.
                Poke(0xFFFC, 0x00, 0xC0);
                Poke(0xC000, 0xA9, 0x01, 0x60);
                Emu64Test.Call(form, "mDebugger_Click", null, null);
                var dbg = Emu64Test.Field<DebuggerForm>(form, "debugger_form");
                Assert.True(dbg.Visible);
                Assert.Equal("$C000", Ctl<Label>(dbg, "PCOut").Text);
                Assert.Equal("$FF", Ctl<Label>(dbg, "SPOut").Text);
                // Changing the address text refreshes the dump; each row is an address and eight
                // bytes, here LDA #$01, RTS and zeros.
                Ctl<TextBox>(dbg, "DumpAdresse").Text = "C000";
                var dump = Ctl<ListBox>(dbg, "MemDump");
                Assert.Equal("C000: A9 01 60 00 00 00 00 00", dump.Items[0]);

                Click(dbg, "AnimationButton");
                // While the animation runs, changed RAM must show up in the dump within 3 s.
                Poke(0xC000, 0xEA);
                Assert.True(WaitFor(() => ((string)dump.Items[0]).StartsWith("C000: EA"), 3000));

                // a breakpoint while it is open stops the animation
                form.BreakPointProc();
                Assert.Equal("Animation Start", Ctl<Button>(dbg, "AnimationButton").Text);
                Poke(0xC000, 0x4C);
                // Only pumps the UI for 300 ms; the condition never holds, so this is a timed
                // wait.
                WaitFor(() => false, 300);
                // The dump still shows EA, not 4C, so refreshing stopped with the animation.
                Assert.StartsWith("C000: EA", (string)dump.Items[0]);

                // Closing only hides the debugger; it is neither visible nor disposed afterwards.
                dbg.Close();
                Assert.False(dbg.Visible);
                Assert.False(dbg.IsDisposed);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void DebuggerDumpWrapsAtFFFFAndKeepsItOnAnInvalidAddress()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                Poke(0x0000, 0x2F, 0x37);
                Emu64Test.Call(form, "mDebugger_Click", null, null);
                var dbg = Emu64Test.Field<DebuggerForm>(form, "debugger_form");
                var dump = Ctl<ListBox>(dbg, "MemDump");
                // A dump from $FFF8 fills its first row with $FFF8 to $FFFF, so the second row
                // wraps to $0000 and shows the bytes poked there.
                Ctl<TextBox>(dbg, "DumpAdresse").Text = "FFF8";
                Assert.Equal("0000: 2F 37 00 00 00 00 00 00", dump.Items[1]);
                Ctl<TextBox>(dbg, "DumpAdresse").Text = "XY";
                // An address that isn't hex leaves the dump where it was.
                Assert.StartsWith("FFF8:", (string)dump.Items[0]);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void SpeedShowsThePercentChosen()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                Emu64Test.Call(form, "mC64Speed_Click", null, null);
                var speed = Emu64Test.Field<SpeedCtrlForm>(form, "speed_form");
                // Setting the trackbar's Value updates the label; the Speed100 button sets it back
                // to 100.
                Ctl<TrackBar>(speed, "Speed").Value = 250;
                Assert.Equal("250 %", Ctl<Label>(speed, "SpeedOut").Text);
                Click(speed, "Speed100");
                Assert.Equal("100 %", Ctl<Label>(speed, "SpeedOut").Text);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void AssemblerPutsTheProgramIntoRamAndShowsAddressesAndMessages()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                // The folder name holds a space and quotes, so the assembler has to handle such a
                // path.
                string src = Path.Combine(TempDir("Mein 'Quelltext'"), "test.asm");
                File.WriteAllText(src, "*= $c000\n lda #1\n sta $d020\n rts\n");
                Emu64Test.Call(form, "mAssembler_Click", null, null);
                var asm = Emu64Test.Field<AssemblerForm>(form, "assembler_form");
                Ctl<TextBox>(asm, "Quelldatei").Text = src;
                Click(asm, "Assemblieren");
                // LDA #1 is A9 01, STA $D020 is 8D 20 D0 with the address low byte first, and RTS
                // is 60: six bytes from $C000, so the end shown is $C005.
                Assert.Equal(new byte[] { 0xA9, 0x01, 0x8D, 0x20, 0xD0, 0x60 }, Peek(0xC000, 6));
                Assert.Equal("$C000", Ctl<Label>(asm, "StartOut").Text);
                Assert.Equal("$C005", Ctl<Label>(asm, "EndOut").Text);
                Assert.Equal("$C000", Ctl<Label>(asm, "EinsprungOut").Text);
                Assert.Contains(Ctl<ListBox>(asm, "Ausgabe").Items.Lines(), s => s.Contains("$c000-$c005"));
            }
            finally { form.Close(); }
        }

        [Fact]
        public void AssemblerErrorShowsTheMessageAndLeavesRam()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                string src = Path.Combine(TempDir("asm"), "fehler.asm");
                File.WriteAllText(src, "*= $c100\n lda #1\n jmp nirgends\n");
                Emu64Test.Call(form, "mAssembler_Click", null, null);
                var asm = Emu64Test.Field<AssemblerForm>(form, "assembler_form");
                Ctl<TextBox>(asm, "Quelldatei").Text = src;
                Click(asm, "Assemblieren");
                // The undefined symbol fails the whole run: not even the valid LDA is written, and
                // the start label shows a dash.
                Assert.Equal(new byte[] { 0, 0 }, Peek(0xC100, 2));
                Assert.Equal("-", Ctl<Label>(asm, "StartOut").Text);
                var lines = Ctl<ListBox>(asm, "Ausgabe").Items.Lines();
                Assert.Contains(lines, s => s.Contains("error: not defined symbol 'nirgends'"));
                // The error text from the assembler comes first, and the last line of the output
                // is the result message.
                Assert.StartsWith("Fehler", lines[lines.Length - 1]);
            }
            finally { form.Close(); }
        }

        [Fact]
        public void SidDumpStartWritesTheFileAndStopClosesIt()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                string file = Path.Combine(TempDir("sid"), "dump.sdp");
                File.Delete(file);
                Emu64Test.Call(form, "mSidDump_Click", null, null);
                var sid = Emu64Test.Field<SidDumpForm>(form, "siddump_form");
                Ctl<TextBox>(sid, "DumpDatei").Text = file;
                Click(sid, "DumpStart");
                Assert.True(File.Exists(file));
                // While a dump is running, its start button is disabled.
                Assert.False(Ctl<Button>(sid, "DumpStart").Enabled);
                Click(sid, "DumpStop");
                // With nothing recorded between start and stop, the file holds exactly this text.
                Assert.Equal("EMU64SIDDUMP", File.ReadAllText(file));
                Assert.True(Ctl<Button>(sid, "DumpStart").Enabled);

                // The path puts a folder under a path that is a file, so creating it fails, the
                // status shows the message and the start button stays enabled.
                Ctl<TextBox>(sid, "DumpDatei").Text = Path.Combine(file, "fehlt", "dump.sdp");
                Click(sid, "DumpStart");
                Assert.Equal("Datei konnte nicht erstellt werden !", Ctl<Label>(sid, "DumpStatus").Text);
                Assert.True(Ctl<Button>(sid, "DumpStart").Enabled);
            }
            finally { form.Close(); }
        }

        // the user's close only hides a tool window; an application exit or shutdown closes it
        [Fact]
        public void ToolWindowsHideWhenTheUserClosesThemAndLetAnExitThrough()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                var crt = Emu64Test.Field<CRTForm>(form, "crt_form");
                // Seven tool fields of the main form plus the CRT form and its EFViewForm: nine
                // forms checked the same way.
                var tools = new[] { "lan64_form", "siddump_form", "speed_form", "debugger_form", "floppy_form", "datasette_form", "pal_setup_form" }
                    .Select(name => Emu64Test.Field<Form>(form, name)).Concat(new[] { crt, Emu64Test.Field<Form>(crt, "EFViewForm") });
                foreach (Form tool in tools)
                {
                    var user = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    // Calls the protected handler directly through reflection; tool.Name in each
                    // assertion shows which form failed.
                    Emu64Test.Call(tool, "OnFormClosing", user);
                    Assert.True(user.Cancel, tool.Name);
                    var exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
                    Emu64Test.Call(tool, "OnFormClosing", exit);
                    Assert.False(exit.Cancel, tool.Name);
                }
            }
            finally { form.Close(); }
        }

        [Fact]
        public void T64SelectionListsTheItemsWithOkAndCancel()
        {
            var t64 = new T64AuswahlForm(new[] { "SPIEL 1", "SPIEL 2" });
            t64.Show();
            var list = Ctl<ListBox>(t64, "T64Liste");
            Assert.Equal(new object[] { "SPIEL 1", "SPIEL 2" }, list.Items.Cast<object>());
            // The first item starts selected, and the Cancel button is bound so that Escape can
            // close the dialog.
            Assert.Equal(0, list.SelectedIndex);
            Assert.Same(Ctl<Button>(t64, "AbbrechenButton"), t64.CancelButton);
            Click(t64, "OKButton");
            Assert.Equal(DialogResult.OK, t64.DialogResult);
            // The form is disposed directly because it is never closed.
            t64.Dispose();
        }

        [Fact]
        public void InfoListsTheFiveModulesFromModInfo()
        {
            var form = Emu64Test.StartMainForm();
            try
            {
                // The info form is built from the main form's ModInfo array, one row per entry;
                // SubItems[1] is the second column.
                var info = new InfoForm(Emu64Test.Field<C64.ModulInfo[]>(form, "ModInfo"));
                var rows = Ctl<ListView>(info, "ModulListe").Items;
                Assert.Equal(5, rows.Count);
                Assert.Equal("C64 Emulation (Stand-in)", rows[0].Text);
                Assert.Equal("Cross Assembler (Stand-in, 64tass)", rows[2].Text);
                Assert.Equal("4.30", rows[4].SubItems[1].Text);
                info.Dispose();
            }
            finally { form.Close(); }
        }

        /// <summary>
        /// Copies n bytes out of emulated RAM, so later changes to RAM do not affect the returned
        /// array.
        /// </summary>
        static unsafe byte[] Peek(int adresse, int n)
        {
            byte* ram = Module1.GetC64RAMPointer();
            var b = new byte[n];
            for (int i = 0; i < n; i++) b[i] = ram[adresse + i];
            return b;
        }
    }

    static class ListExt
    {
        public static string[] Lines(this ListBox.ObjectCollection items)
        {
            var a = new string[items.Count];
            // Each item is cast to string, so an item of any other type throws
            // InvalidCastException.
            for (int i = 0; i < a.Length; i++) a[i] = (string)items[i];
            return a;
        }
    }
}
