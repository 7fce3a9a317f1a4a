// Stand-in for Microsoft.VisualBasic.ApplicationServices (not in Debian's Mono):
// WindowsFormsApplicationBase with single-instance start. The first instance listens on a
// loopback socket whose port it writes into a file in the user's application data folder; a second start sends
// its command line there and ends, and the first raises StartupNextInstance with it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.ApplicationServices
{
    /// <summary>
    /// This stub has only CommandLine here, while the library class also has BringToForeground.
    /// </summary>
    public class StartupNextInstanceEventArgs : EventArgs
    {
        public StartupNextInstanceEventArgs(ReadOnlyCollection<string> args) { CommandLine = args; }
        public ReadOnlyCollection<string> CommandLine { get; private set; }
    }

    public delegate void StartupNextInstanceEventHandler(object sender, StartupNextInstanceEventArgs e);

    public class WindowsFormsApplicationBase
    {
        public bool IsSingleInstance { get; set; }
        public Form MainForm { get; set; }
        public event StartupNextInstanceEventHandler StartupNextInstance;

        /// <summary>
        /// Empty as in the library, but this stub's Run calls only this hook before
        /// Application.Run(MainForm). The library's Run also goes through OnInitialize, OnStartup
        /// and OnRun, and raises Startup and Shutdown.
        /// </summary>
        protected virtual void OnCreateMainForm() { }

        static string PortFile
        {
            get
            {
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                Directory.CreateDirectory(dir);
                return Path.Combine(dir, AppDomain.CurrentDomain.FriendlyName + ".instance");
            }
        }

        public void Run(string[] commandLine)
        {
            TcpListener listener = null;
            if (IsSingleInstance)
            {
                if (SendToFirstInstance(commandLine)) return;
                listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                File.WriteAllText(PortFile, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
                new Thread(() => Listen(listener)) { IsBackground = true }.Start();
            }
            try
            {
                OnCreateMainForm();
                Application.Run(MainForm);
            }
            finally
            {
                if (listener != null)
                {
                    listener.Stop();
                    try { File.Delete(PortFile); } catch (IOException) { }
                }
            }
        }

        static bool SendToFirstInstance(string[] commandLine)
        {
            int port;
            if (!File.Exists(PortFile) || !int.TryParse(File.ReadAllText(PortFile), out port)) return false;
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    var writer = new BinaryWriter(client.GetStream(), Encoding.UTF8);
                    writer.Write(commandLine.Length);
                    foreach (string arg in commandLine) writer.Write(arg);
                    writer.Flush();
                }
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        void Listen(TcpListener listener)
        {
            while (true)
            {
                var args = new List<string>();
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        var reader = new BinaryReader(client.GetStream(), Encoding.UTF8);
                        for (int n = reader.ReadInt32(); n > 0; n--) args.Add(reader.ReadString());
                    }
                }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (IOException) { continue; }
                var e = new StartupNextInstanceEventArgs(args.AsReadOnly());
                while (MainForm == null || !MainForm.IsHandleCreated) Thread.Sleep(50);   // the first is still starting
                if (StartupNextInstance != null)
                    MainForm.BeginInvoke((MethodInvoker)(() => StartupNextInstance(this, e)));
            }
        }
    }
}
