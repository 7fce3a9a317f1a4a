/*
 * Tests start-up and shutdown two ways: in process through the main form Emu64Test starts, and as
 * separate processes run with mono under a throwaway HOME after setup.sh.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Emu64Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsMainWindowAndCloseSavesStateAndBackup()
        {
            var form = Emu64Test.StartMainForm();
            Assert.True(form.Visible);
            Assert.Equal("Emu64 V4.30", form.Text);
            Assert.True(Emu64Test.Field<Panel>(form, "C64ScreenOut").Visible);
            Assert.True(Emu64Test.Field<StatusStrip>(form, "StatusLeiste").Visible);
            // The backup is deleted first, so the later File.Exists passes only if closing the
            // form wrote it again.
            string backup = Path.Combine(Emu64Test.DataDir, "Freez", "backup.frz");
            File.Delete(backup);
            form.Location = new System.Drawing.Point(12, 34);
            form.Close();
            // The position is stored packed, X in the high 16 bits and Y in the low: 12 << 16 is
            // 786432, and or-ing 34 gives 786466.
            Assert.Equal((12 << 16) | 34, (int)Emu64Test.Reg("Emu64FormPos"));
            Assert.True(File.Exists(backup));
        }

        // as a user starts it: in a new account after setup.sh; a second start hands its "-exit" to the first
        [Fact]
        public void StartInNewAccountAndSecondStartEndsIt()
        {
            string home = Path.Combine(Path.GetTempPath(), "emu64home-" + Process.GetCurrentProcess().Id);
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Emu64.exe");
            // WaitForExit returns false if setup.sh runs longer than 30 s, which fails the
            // assertion.
            Assert.True(Start(home, "sh", "\"" + Path.Combine(root, "setup.sh") + "\"").WaitForExit(30000));
            Process first = Start(home, "mono", "\"" + exe + "\"");
            string instance = Path.Combine(home, ".local", "share", "Emu64.exe.instance");
            // Polls every 100 ms, up to 300 times (about 30 s), for the instance file the first
            // process writes, and stops early if that process has already exited.
            for (int i = 0; i < 300 && !File.Exists(instance) && !first.HasExited; i++) Thread.Sleep(100);
            Assert.True(File.Exists(instance));
            Process second = Start(home, "mono", "\"" + exe + "\" -exit");
            Assert.True(second.WaitForExit(30000));
            Assert.Equal(0, second.ExitCode);
            Assert.True(first.WaitForExit(30000));
            Assert.Equal(0, first.ExitCode);
        }

        static Process Start(string home, string file, string args)
        {
            // UseShellExecute must be false for EnvironmentVariables to apply to the child.
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false };
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables.Remove("XDG_DATA_HOME");
            return Process.Start(info);
        }
    }
}
