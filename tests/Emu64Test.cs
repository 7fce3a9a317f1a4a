/*
 * Shared helpers. They provide a per-process data folder filled by setup.sh on first use, registry
 * access under one fixed key, a main form created through the program's controller, and reflection
 * access to the forms' private fields and methods. DataDir runs the setup, so RemoveReg and
 * StartMainForm read it first. Tests run one at a time because they share this key, the data
 * folder and the emulator state in Module1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Emu64Tests
{
    // Puts the default settings in place (setup.sh, as the README's start does) and starts the
    // program's own main form the way SingleInstanceController does.
    public static class Emu64Test
    {
        public const string Key = "HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64";
        static string data;

        public static string DataDir
        {
            get
            {
                if (data == null)
                {
                    // Four levels above the output folder is taken as the root holding setup.sh.
                    // The process id in the folder name keeps separate runs apart.
                    string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
                    data = Path.Combine(Path.GetTempPath(), "emu64test-" + Process.GetCurrentProcess().Id);
                    Run("sh", "\"" + Path.Combine(root, "setup.sh") + "\" \"" + data + "\"");
                }
                return data;
            }
        }

        public static void Run(string file, string args)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Reading the output before waiting keeps a full pipe from blocking the child process.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // A failed setup fails the first test that touches DataDir.
            Assert.Equal(0, p.ExitCode);
        }

        public static object Reg(string name)
        {
            return Registry.GetValue(Key, name, null);
        }

        // a setting as a broken or older install lacks it; gives back what it held
        public static object RemoveReg(string name)
        {
            Assert.NotNull(DataDir);
            object value = Reg(name);
            using (var key = Registry.CurrentUser.OpenSubKey("Software\\PELTEREL\\Emu64", true))
            {
                // DeleteValue throws if the value is absent, so the setting has to exist.
                key.DeleteValue(name);
            }
            return value;
        }

        public static Emu64_Net.Emu64Form StartMainForm()
        {
            Assert.NotNull(DataDir);
            var controller = new Controller();
            controller.Create();
            Application.DoEvents();
            return (Emu64_Net.Emu64Form)controller.MainForm;
        }

        class Controller : SingleInstanceController
        {
            /// <summary>
            /// OnCreateMainForm is protected; this subclass only makes it callable.
            /// </summary>
            public void Create() { OnCreateMainForm(); }
        }

        // a private member of a form, as its designer code wires it
        public static T Field<T>(object form, string name)
        {
            // Only instance members are found, public or not. A wrong name makes GetField return
            // null and the call throw a NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static object Call(object form, string name, params object[] args)
        {
            // The args are passed to Invoke as they stand, so Call(x, name, null, null) calls a
            // handler with a null sender and null event args.
            return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(form, args);
        }
    }
}
