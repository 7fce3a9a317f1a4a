/*
 * Shows the state of a native Lan64 transfer. On the form's first showing, a status struct is
 * allocated in unmanaged memory and handed to Module1.Lan64Init together with a message callback.
 * While the form is visible, a timer copies the struct's line bits, status, progress and byte
 * count, plus the last message, into the controls.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Emu64_Net
{
    public partial class Lan64Form
    {
        // lan64.dll keeps this struct and fills it while it works: it must not move
        private unsafe LAN64.LAN64_STRUCT* lan64;
        /// <summary>
        /// Held in a field so the delegate stays reachable while the native side keeps the function
        /// pointer made from it.
        /// </summary>
        private LAN64.Lan64MessageDelegate lan64_message;
        private string lan64_text = "";

        private unsafe void Lan64Form_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible && !isLan64Init)
            {
                // The garbage collector neither moves nor frees AllocHGlobal memory, so the
                // pointer stays valid for the DLL.
                lan64 = (LAN64.LAN64_STRUCT*)Marshal.AllocHGlobal(sizeof(LAN64.LAN64_STRUCT)).ToPointer();
                lan64_message = new LAN64.Lan64MessageDelegate(Lan64Message);
                Module1.Lan64Init(lan64, Marshal.GetFunctionPointerForDelegate(lan64_message).ToPointer());
                isLan64Init = true;
            }
            timer1.Enabled = Visible;
        }

        // called by lan64.dll, also from its own thread: the timer shows the text
        private void Lan64Message(string text)
        {
            // Only stores the string; timer1_Tick moves it into Message on the UI thread.
            lan64_text = text;
        }

        private unsafe void timer1_Tick(object sender, EventArgs e)
        {
            Button[] led_out = { LedOut0, LedOut1, LedOut2, LedOut3, LedOut4 };
            Button[] led_in = { LedIn0, LedIn1, LedIn2 };
            for (int i = 0; i < led_out.Length; i++)
                led_out[i].ImageIndex = (lan64->OutLeitungen >> i) & 1;
            for (int i = 0; i < led_in.Length; i++)
                led_in[i].ImageIndex = (lan64->InLeitungen >> i) & 1;
            switch (lan64->Status)
            {
                case 1:
                    Lan64Status.Text = "Übertragung läuft ...";
                    break;
                case 2:
                    Lan64Status.Text = "Kabeltest läuft ...";
                    break;
                default:
                    Lan64Status.Text = "Bereit";
                    break;
            }
            Message.Text = lan64_text;
            TransProgress.Value = lan64->Fortschritt;
            SendBytes.Text = lan64->GesendeteBytes.ToString();
        }
    }
}
