/*
 * Reads a CRT module file's header, lists the module and chip data, shows the first bytes of a
 * chosen chip, and loads the module into the emulation. SetCRTInfo stores the path in crtdatei and
 * the header in crtinfo. SetChipDump and CRTIn_Click both read these, so SetCRTInfo must run first
 * for the same file. After loading, the EasyFlash panel is enabled only for hardware type 32.
 * LedTimer_Tick mirrors the EasyFlash LED in an image index.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using static Module1;

namespace Emu64_Net
{
    public partial class CRTForm
    {
        // Infos des ausgewählten Moduls (für den Chip Dump)
        C64.CRT_INFO_STRUCT crtinfo;
        string crtdatei;
        /// <summary>
        /// Indexed by the numeric ChipTyp. Values of 3 and up are shown as the plain number
        /// instead.
        /// </summary>
        static readonly string[] ChipTypen = { "ROM", "RAM", "FLASH" };

        protected unsafe void SetCRTInfo(string crtfile)
        {
            // 8 Zeilen für den Chip Dump anlegen
            while (ChipDumpList.Items.Count < 8) ChipDumpList.Items.Add(new ListViewItem(new string[] { "", "" }));
            FillChipDumpList();
            ChipInfo.Items.Clear();
            // Clears the six value cells first, so an invalid file does not leave the previous
            // module's data on screen.
            for (var i = 0; i < 6; i++) CRTInfo.Items[i].SubItems[1].Text = "";
            crtdatei = crtfile;

            // crtinfo lives inside this form object on the heap, so it must be pinned while its
            // address is handed to GetCRTInfo.
            fixed (C64.CRT_INFO_STRUCT* info = &crtinfo)
            {
                // A nonzero result means the header was rejected. The method returns before the
                // load button is enabled and before the form is widened.
                if (GetCRTInfo(crtfile, info) != 0)
                {
                    CRTInfo.Items[0].SubItems[1].Text = "Keine gültige CRT Datei !";
                    CRTIn.Enabled = false;
                    return;
                }
                // The string is read up to the first zero character.
                CRTInfo.Items[0].SubItems[1].Text = new string(info->Name);
                // High byte is the major number and low byte the minor number, e.g. 0x0100 gives
                // "1.0".
                CRTInfo.Items[1].SubItems[1].Text = string.Format("{0}.{1}", info->Version >> 8, info->Version & 0xFF);
                CRTInfo.Items[2].SubItems[1].Text = info->HardwareTyp.ToString();
                CRTInfo.Items[3].SubItems[1].Text = info->EXROM.ToString();
                CRTInfo.Items[4].SubItems[1].Text = info->GAME.ToString();
                CRTInfo.Items[5].SubItems[1].Text = info->ChipAnzahl.ToString();
                // ChipTyp, ChipBank, ChipAdresse and ChipGroesse are parallel arrays indexed by
                // chip number.
                for (var i = 0; i < info->ChipAnzahl; i++)
                {
                    int typ = info->ChipTyp[i];
                    ChipInfo.Items.Add(new ListViewItem(new string[] {
                        i.ToString(),
                        typ < ChipTypen.Length ? ChipTypen[typ] : typ.ToString(),
                        info->ChipBank[i].ToString(),
                        string.Format("${0:X4}", info->ChipAdresse[i]),
                        string.Format("${0:X4}", info->ChipGroesse[i]) }));
                }
            }
            CRTIn.Enabled = true;
            // MoreCRTInfo ensures the extra 200-pixel column is added once, so selecting further
            // files does not keep growing the window.
            if (!MoreCRTInfo)
            {
                CRTLayout.ColumnStyles[2].Width = 200;
                Width = Width + 200;
                MoreCRTInfo = true;
            }
        }

        /// <summary>
        /// Shows up to 128 bytes as 8 rows of 16. Each row is labelled with ChipAdresse + row*16,
        /// e.g. a chip at $8000 gives $8030 for row 3.
        /// </summary>
        protected unsafe void SetChipDump(int chipnr)
        {
            // Die ersten 128 Bytes des Chips aus der CRT Datei
            byte[] dump = new byte[128];
            int anzahl;
            fixed (C64.CRT_INFO_STRUCT* info = &crtinfo)
            {
                using (var file = System.IO.File.OpenRead(crtdatei))
                {
                    file.Position = info->ChipDateiOffset[chipnr];
                    // Limited to the chip size, so a 0x40-byte chip reads at most 64 bytes. Read
                    // may also return fewer bytes if the file ends early.
                    anzahl = file.Read(dump, 0, Math.Min(128, (int)info->ChipGroesse[chipnr]));
                }
                for (var index = 0; index < 8; index++)
                {
                    ChipDumpList.Items[index].Text = string.Format("${0:X4}", info->ChipAdresse[chipnr] + index * 16);
                    string Zeile16Byte = "";
                    // Stopping at anzahl keeps unread zero bytes of the buffer from being shown.
                    // Rows past the data stay empty.
                    for (var i = index * 16; i < index * 16 + 16 && i < anzahl; i++)
                        Zeile16Byte += string.Format("{0:X2} ", dump[i]);
                    ChipDumpList.Items[index].SubItems[1].Text = Zeile16Byte.TrimEnd();
                }
            }
        }

        private unsafe void CRTIn_Click(object sender, EventArgs e)
        {
            // A nonzero result means loading failed. The status text and EasyFlash panel are then
            // left unchanged.
            if (0 != LoadCRT(crtdatei))
            {
                MessageBox.Show("Das Modul konnte nicht geladen werden !", "Emu64 Fehler !");
                return;
            }
            message.Text = "MODUL AN";
            // Any other hardware type disables the panel again.
            fixed (C64.CRT_INFO_STRUCT* info = &crtinfo)
                Panel_EasyFlash.Enabled = info->HardwareTyp == 32;     // EasyFlash
        }

        private void NewEasyFlash_Click(object sender, EventArgs e)
        {
            // Erst die Datei, dann im NewEasyFlashForm den Modulnamen wählen
            var dialog = new SaveFileDialog();
            dialog.Title = "Leeres EasyFlash Erstellen";
            dialog.Filter = "CRT Datei (*.crt)|*.crt";
            dialog.InitialDirectory = FileListBox.Path;
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            filename = dialog.FileName;
            NewEFForm = new NewEasyFlashForm();
            if (NewEFForm.ShowDialog(this) == DialogResult.OK)
            {
                // Reassigns the same path before searching. FindStringExact returns -1 if the new
                // file is not listed, and the selection then stays as it was.
                FileListBox.Path = FileListBox.Path;
                int iPos = FileListBox.FindStringExact(System.IO.Path.GetFileName(filename));
                if (iPos > -1) FileListBox.SelectedIndex = iPos;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            NewEFForm.Dispose();
        }

        private unsafe void LedTimer_Tick(object sender, EventArgs e)
        {
            bool led;
            // The LED state is written into the local through its address. ImageIndex 1 means on
            // and 0 means off, and it is assigned only when it changes.
            GetEasyFlashLED(&led);
            int index = led ? 1 : 0;
            if (EasyFlashLED.ImageIndex != index) EasyFlashLED.ImageIndex = index;
        }
    }
}
