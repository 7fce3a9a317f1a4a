/*
 * Loads the saved emulator settings from the current user's registry key into the emulator core
 * and the main window. It then runs the live window: a periodic tick mirrors floppy and REU
 * activity in the status bar and leaves fullscreen when focus moves away, and key presses trigger
 * reset, snapshot, logging, screenshot and fullscreen actions. Many settings are applied by
 * calling the same click handlers the menu uses, with null for sender and arguments, so those
 * handlers must not depend on them. Freeze files all load through LoadFreezFile, which also brings
 * the REU menu and module message in line with the file's contents.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Emu64_Net
{
    public partial class Emu64Form
    {
        /// <summary>
        /// Applies the stored settings in one pass. Each value is read with a null default and then
        /// unboxed to int or cast to string, so every name used here must exist with the right
        /// type. A missing value makes the cast throw and stops the rest of the setup. The steps
        /// run in order, so the backup snapshot at the end loads only after ROMs, keymap and chip
        /// types are in place.
        /// </summary>
        private void SetupFromRegistry()
        {
            // Sound
            if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundEnable", null) == 1)
            {
                this.StatusLeiste_SoundEnable.Text = "Sound: An";
                Module1.SetSoundEmulation(true);
                // The cycle-exact flag is read only when sound is on. With sound off, the core
                // keeps whatever it already has.
                Module1.SetSidCycleExact((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidCycleExact", null) == 1);
            }
            else
            {
                this.StatusLeiste_SoundEnable.Text = "Sound: Aus";
                Module1.SetSoundEmulation(false);
            }

            // SID, Stereo SID und VIC Typ
            if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidTyp", null) == 0)
            {
                // Any stored value other than 0 selects the 8580, and the same holds for the
                // stereo chip below.
                this.mSIDTyp6581_Click(null, null);
            }
            else
            {
                this.mSIDTyp8580_Click(null, null);
            }
            if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoTyp", null) == 0)
            {
                this.mStereoSIDTyp6581_Click(null, null);
            }
            else
            {
                this.mStereoSIDTyp8580_Click(null, null);
            }
            // The stored index becomes an I/O address in 32-byte steps. Index 0 gives (0 + 1696) *
            // 32 = 54272 = $D400, and index 1 gives 54304 = $D420.
            int stereoSidAdresse = ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoIO", null) + 1696) * 32;
            Module1.SetStereoSidIO((ushort)stereoSidAdresse);
            // Shown as $ followed by four hex digits, e.g. "$D420".
            this.StatusLeiste_Stereo.ToolTipText = $"Zweiter SID liegt im IO Bereich: ${stereoSidAdresse:X4}";
            // The address is passed to the core before this check, whether or not the second chip
            // is enabled.
            if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoEnable", null) == 0)
            {
                this.StatusLeiste_Stereo.Text = "Stereo SID: Aus";
                this.mStereoSID.Enabled = false;
                Module1.EnableStereoSid(false);
            }
            else
            {
                this.StatusLeiste_Stereo.Text = "Stereo SID: An";
                this.mStereoSID.Enabled = true;
                Module1.EnableStereoSid(true);
            }
            // Values outside 0 to 3 match no case and leave the current chip type in place.
            switch ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", null))
            {
            case 0:
                this.mMos6569_Click(null, null);
                break;
            case 1:
                this.mMos8565_Click(null, null);
                break;
            case 2:
                this.mMos6567R56A_Click(null, null);
                break;
            case 3:
                this.mMos6567R8_Click(null, null);
                break;
            }

            // Joystick Ports
            int portA = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortA", null);
            int portB = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortB", null);
            // Stored port numbers are shifted down by 2 for the core, so a stored 2 becomes 0. The
            // unshifted values go to the tooltip.
            Module1.SetJoyA(portA - 2);
            Module1.SetJoyB(portB - 2);
            this.SetToolTip_JoySwap(portA, portB);

            // ROM Set
            string emu64Path = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Path", null);
            string romset = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Romset", null);
            // This is plain concatenation, so Emu64Path must end with a backslash. With path "X\"
            // and set "S", the kernal is read from X\ROMSETS\S\kernal.rom.
            string romsetPath = emu64Path + "ROMSETS\\" + romset + "\\";
            if (!Module1.LoadRoms(romsetPath + "kernal.rom", romsetPath + "basic.rom", romsetPath + "char.rom", romsetPath + "1541.rom"))
            {
                // A failed load only shows the message, and setup carries on with the remaining
                // settings.
                MessageBox.Show("Fehler beim Laden der C64 Roms");
            }

            // Fenster
            if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AspectRatio", null) == 1)
            {
                this.mAspectRatio.Checked = true;
                this.aspectratio = true;
            }
            // Sets each window's position before it is shown, using the Pos/Size pair stored under
            // that window's name.
            if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "LastWindowPos", null) == 1)
            {
                this.mLastFensterPos.Checked = true;
                this.SetFormPos(this, "Emu64Form");
                this.SetFormPos(this.pal_setup_form, "PalSetupForm");
                this.SetFormPos(this.speed_form, "SpeedForm");
                this.SetFormPos(this.debugger_form, "DebuggerForm");
                this.SetFormPos(this.floppy_form, "FloppyForm");
                this.SetFormPos(this.datasette_form, "DatasetteForm");
                this.SetFormPos(this.siddump_form, "SidDumpForm");
                this.SetFormPos(this.crt_form, "CRTForm");
                this.SetFormPos(this.lan64_form, "Lan64Form");
                this.SetFormPos(this.virtualkey_form, "VKeyForm");
            }
            // Values outside 0 to 4 leave the virtual keyboard size unchanged.
            switch ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeySize", null))
            {
            case 0:
                this.VKS65_Click(null, null);
                break;
            case 1:
                this.VKS75_Click(null, null);
                break;
            case 2:
                this.VKS100_Click(null, null);
                break;
            case 3:
                this.VKS120_Click(null, null);
                break;
            case 4:
                this.VKS140_Click(null, null);
                break;
            }

            // Screenshots
            this.ScreenshotPath = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotPath", null);
            this.ScreenshotCounter = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotCounter", null);
            this.ScreenshotTyp = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotTyp", null);

            // Tastenbelegung
            string daten = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Daten", null);
            // Falls back to DEFAULT_KEYMAP.KEY when KEYMAP.KEY does not load. Both are looked up
            // in the folder named by Emu64Daten, which must end with a separator.
            if (!Module1.LoadKeymap(daten + "KEYMAP.KEY"))
            {
                Module1.LoadKeymap(daten + "DEFAULT_KEYMAP.KEY");
            }

            // Letzten C64 Zustand wiederherstellen
            this.backup_start = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "BackupStart", null) == 1;
            if (this.backup_start && File.Exists(Path.Combine((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FreezPath", null), "backup.frz")))
            {
                this.mLoadBackup_Click(null, null);
            }
        }

        // Position und Größe eines Fensters wie SaveStateAndRelease sie speichert
        private void SetFormPos(Form form, string name)
        {
            // A missing value makes the unboxing cast throw. The empty catch then leaves that
            // window at its designer position, and StartPosition stays unchanged because it is set
            // only after both reads succeed.
            try
            {
                int pos = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", name + "Pos", null);
                int size = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", name + "Size", null);
                // Without Manual, the form would ignore Location when it is shown.
                form.StartPosition = FormStartPosition.Manual;
                // The high 16 bits hold X and the low 16 bits hold Y, so a stored 0x00640032 gives
                // the point (100, 50). Size is unpacked the same way into width and height.
                form.Location = new Point(pos >> 16, pos & 0xFFFF);
                form.Size = new Size(size >> 16, size & 0xFFFF);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Polls the core on every tick. The motor and LED flags colour the two floppy indicators,
        /// and track and sector are shown zero-padded to two digits, so track 18, sector 1 gives
        /// "18-01".
        /// </summary>
        private unsafe void Timer1_Tick(object sender, EventArgs e)
        {
            C64.FLOPPY_INFO floppyInfo;
            // The core fills this local struct through its address, and the struct lives only for
            // this call.
            Module1.GetFloppyInfo(&floppyInfo);
            this.StatusLeiste_FloppyLED1.ForeColor = floppyInfo.Motor != 0 ? Color.Lime : Color.Black;
            this.StatusLeiste_FloppyLED2.ForeColor = floppyInfo.LED != 0 ? Color.Red : Color.Black;
            this.StatusLeiste_FloppyState.Text = string.Format("{0:D2}-{1:D2}", floppyInfo.Spur, floppyInfo.Sektor);
            // The REU state is queried only while its indicator is visible. A result of 1 turns it
            // green, 2 turns it red, and any other value turns it black.
            if (this.StatusLeite_REUStatus.Visible)
            {
                switch (Module1.GetReuDMAStatus())
                {
                case 1:
                    this.StatusLeite_REUStatus.ForeColor = Color.Lime;
                    break;
                case 2:
                    this.StatusLeite_REUStatus.ForeColor = Color.Red;
                    break;
                default:
                    this.StatusLeite_REUStatus.ForeColor = Color.Black;
                    break;
                }
            }
            // Vollbild verlassen, wenn Emu64 nicht mehr das aktive Fenster ist
            if (this.fullscreen && Form.ActiveForm != this)
            {
                this.EndFullscreen();
            }
            // Mono gibt dem aktiven Hauptfenster nach einem Dialog den Tastaturfokus nicht zurück (Tastenkürzel)
            if (Form.ActiveForm == this && !this.ContainsFocus)
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Reverses fullscreen: it clears the flag, tells the core, and restores window state, size
        /// and location from the fields kept for this. It then shows the cursor again and lets the
        /// game list window resume loading screenshots.
        /// </summary>
        private void EndFullscreen()
        {
            this.fullscreen = false;
            Module1.SetFullscreen(false);
            base.WindowState = this.StateForFullscreen;
            this.Size = this.FormSizeTemp;
            this.Location = this.FormPosTemp;
            Cursor.Show();
            if (this.gamebase_form != null)
            {
                this.gamebase_form.NoSreenshotTimer(false);
            }
        }

        /// <summary>
        /// Esc does a soft reset and Shift+Esc a hard reset. F10 quick-saves and Alt+F10 starts
        /// debug logging. F11 quick-loads, Shift+F11 loads the backup and Alt+F11 stops logging.
        /// F12 takes a screenshot and Alt+Enter toggles fullscreen.
        /// </summary>
        private void Emu64Form_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
            case Keys.Escape:
                if (e.Shift)
                {
                    this.mHardreset_Click(null, null);
                }
                else
                {
                    this.mSoftreset_Click(null, null);
                }
                break;
            case Keys.F10:
                if (e.Alt)
                {
                    this.mDebugLogginStart_Click(null, null);
                }
                else
                {
                    this.mQuickFreezSave_Click(null, null);
                }
                // Only the F10 and Alt+Enter branches mark the key as handled. The other keys also
                // reach later handlers.
                e.Handled = true;
                break;
            case Keys.F11:
                if (e.Alt)
                {
                    this.mDebugLogginStop_Click(null, null);
                }
                else if (e.Shift)
                {
                    this.mLoadBackup_Click(null, null);
                }
                else
                {
                    this.mQuickFreezLoad_Click(null, null);
                }
                break;
            case Keys.F12:
                // The flag is set before the screenshot starts, so repeated F12 events are ignored
                // while it stays set.
                if (!this.NotScreenshot)
                {
                    this.NotScreenshot = true;
                    this.mScreenshot_Click(null, null);
                }
                break;
            case Keys.Return:
                if (e.Alt)
                {
                    // With fullscreen on, this leaves fullscreen directly; otherwise it enters
                    // fullscreen through the menu handler.
                    if (this.fullscreen)
                    {
                        this.EndFullscreen();
                    }
                    else
                    {
                        this.mVollbild_Click(null, null);
                    }
                    e.Handled = true;
                }
                break;
            }
        }

        // Lädt eine Freez Datei und zeigt an, ob REU oder Steckmodul damit aktiv sind
        private unsafe void LoadFreezFile(string filename)
        {
            C64.FREEZ_RETURN_STRUCT freez_return;
            // A non-zero result means failure, and the method returns before touching the REU or
            // the module display.
            if (Module1.LoadFreez(filename, &freez_return) != 0)
            {
                MessageBox.Show("Fehler beim Laden der Freez Datei", "Emu64 Fehler !!");
                return;
            }
            // The REU follows the snapshot: it is inserted when the snapshot contains one.
            // Otherwise it is removed, but only while the remove item is enabled.
            if (freez_return.REU != 0)
            {
                this.mInstertREU_Click(null, null);
            }
            else if (this.mRemoveREU.Enabled)
            {
                this.mRemoveREU_Click(null, null);
            }
            // The module message is only ever set here, so loading a snapshot without a module
            // leaves the previous text in place.
            if (freez_return.CRT != 0)
            {
                this.CRTMessage.Text = "MODUL AN";
            }
        }

        private void mQuickFreezLoad_Click(object sender, EventArgs e)
        {
            // The three freeze items differ only in the file name inside the FreezPath folder:
            // quick.frz, backup.frz and DT90.frz.
            this.LoadFreezFile((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FreezPath", null) + "\\quick.frz");
        }

        private void mLoadBackup_Click(object sender, EventArgs e)
        {
            this.LoadFreezFile((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FreezPath", null) + "\\backup.frz");
        }

        private void mRunDT90_Click(object sender, EventArgs e)
        {
            this.LoadFreezFile((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FreezPath", null) + "\\DT90.frz");
        }
    }
}
