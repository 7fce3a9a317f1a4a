/*
 * Switches the main window between the emulator screen and a SID player view, reads the header of
 * the SID file chosen in the file list, and plays one of its tracks in the emulated C64. Choosing
 * a file fills the info list and the track list. Choosing a track reloads the file and starts that
 * track. Clearing the track selection, like leaving player mode, does a hard reset that stops
 * playback. The chosen file's full path is kept in sidplayfile between these steps.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Emu64_Net
{
    public partial class Emu64Form
    {
        // Wechselt zwischen C64 Modus und SID Player Modus
        private void StatusLeiste_SIDPlayerMode_ButtonClick(object sender, EventArgs e)
        {
            // Entering the mode swaps menus and views and restores the last SID folder from the
            // registry, and leaving swaps them back.
            if (!this.sidplayermode)
            {
                this.sidplayermode = true;
                this.C64ScreenOut.Visible = false;
                this.Emu64Menu.Visible = false;
                this.SidMenu.Visible = true;
                this.SIDPlayerLayout.Visible = true;
                this.AktSIDPath = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AktSIDPath", null);
                // With no stored folder, the drive and folder lists keep their current location.
                if (this.AktSIDPath != null)
                {
                    this.DriveListBox.Drive = this.AktSIDPath;
                    this.DirListBox.Path = this.AktSIDPath;
                }
            }
            else
            {
                this.sidplayermode = false;
                this.SIDPlayerLayout.Visible = false;
                this.SidMenu.Visible = false;
                this.Emu64Menu.Visible = true;
                this.C64ScreenOut.Visible = true;
                // Der SID Player läuft im C64, ein Reset beendet ihn
                this.mHardreset_Click(sender, e);
            }
        }

        // Zeigt den PSID Kopf der gewählten Datei und ihre Tracks
        private unsafe void ChangeSidfile()
        {
            C64.PSID_STRUCT psid;
            // The track list and every value column are cleared first, so a failed load or an
            // empty selection leaves nothing from the previous file.
            this.TrackView.Items.Clear();
            for (int i = 0; i < this.SIDInfo.Items.Count; i++)
            {
                this.SIDInfo.Items[i].SubItems[1].Text = "";
            }
            if (this.FileListBox.SelectedIndex < 0)
            {
                return;
            }
            this.AktSIDPath = this.FileListBox.Path;
            this.AktSIDFile = this.FileListBox.FileName;
            this.sidplayfile = this.AktSIDPath + "\\" + this.AktSIDFile;
            // A non-zero result means the file was not accepted as PSID/RSID, and the lists stay
            // empty.
            if (Module1.LoadSID(this.sidplayfile, &psid) != 0)
            {
                MessageBox.Show("Die Datei " + this.AktSIDFile + " ist keine PSID/RSID Datei !", "Emu64 Fehler !!");
                return;
            }
            // SIDInfo needs at least nine rows, one per header field, in this order.
            this.SIDInfo.Items[0].SubItems[1].Text = SidText(psid.Name);
            this.SIDInfo.Items[1].SubItems[1].Text = SidText(psid.Author);
            this.SIDInfo.Items[2].SubItems[1].Text = SidText(psid.Copyright);
            this.SIDInfo.Items[3].SubItems[1].Text = psid.Version.ToString();
            // Addresses are shown as $ and four hex digits, so 4096 becomes $1000.
            this.SIDInfo.Items[4].SubItems[1].Text = $"${psid.LoadAdresse:X4}";
            this.SIDInfo.Items[5].SubItems[1].Text = $"${psid.InitAdresse:X4}";
            this.SIDInfo.Items[6].SubItems[1].Text = $"${psid.PlayAdresse:X4}";
            this.SIDInfo.Items[7].SubItems[1].Text = psid.DatenGroesse + " Bytes";
            this.SIDInfo.Items[8].SubItems[1].Text = psid.SongAnzahl.ToString();
            // Tracks are named from 1, so three songs give Track 1 to Track 3. The list index
            // passed to PlaySID starts at 0.
            for (int i = 1; i <= psid.SongAnzahl; i++)
            {
                this.TrackView.Items.Add("Track " + i);
            }
        }

        // Die Texte im PSID Kopf sind ISO-8859-1 (bis 32 Zeichen)
        private static unsafe string SidText(sbyte* text)
        {
            // Counts bytes up to the first zero or the 32-byte limit. The bytes 'A','B',0 give
            // length 2 and the text "AB", and a full field with no zero yields all 32 characters.
            int n = 0;
            while (n < 32 && text[n] != 0)
            {
                n++;
            }
            return new string(text, 0, n, Encoding.GetEncoding(28591));
        }

        // Spielt den gewählten Track, ohne Auswahl (Stop) wird der SID Player beendet
        private unsafe void TrackView_SelectedIndexChanged(object sender, EventArgs e)
        {
            C64.PSID_STRUCT psid;
            // An empty selection (stop) resets the C64, which ends playback.
            if (this.TrackView.SelectedIndices.Count == 0)
            {
                this.mHardreset_Click(sender, e);
                return;
            }
            // The file is reloaded for every track so the core gets a fresh header. If that load
            // fails, nothing plays.
            if (Module1.LoadSID(this.sidplayfile, &psid) == 0)
            {
                Module1.PlaySID(this.TrackView.SelectedIndices[0], &psid);
            }
        }
    }
}
