/*
 * Hosts an emulated computer in a Windows Forms main window and wires its menus, status bar,
 * drag-and-drop and command line to a native core reached through Module1. The constructor builds
 * the controls, passes the screen panel and form handles to Module1.InitC64, registers three
 * callbacks and creates the tool windows once. Most handlers follow one pattern: persist a choice
 * under the program's HKEY_CURRENT_USER settings key, forward it to a Module1 call, then mirror it
 * in check marks, so the registry, the core and the menus are meant to agree. The CRTMessage label
 * text doubles as shared state, because its TextChanged handler enables the module-removal item.
 * Disposal stores window bounds, a backup snapshot, the keymap and expansion memory before
 * Module1.ReleaseC64 releases the core.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Compatibility.VB6;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Emu64_Net
{
	public partial class Emu64Form : Form
	{
		private int StartWith;

		private bool activated;

		/// <summary>
		/// Set by mVollbild_Click when full screen starts; StateForFullscreen, FormSizeTemp and
		/// FormPosTemp hold the window state and bounds captured at that moment, which is what a
		/// return to windowed mode can restore.
		/// </summary>
		private bool fullscreen;

		private FormWindowState StateForFullscreen;

		/// <summary>
		/// When true, a selection change in FileListBox loads the chosen file through
		/// ChangeSidfile, and SaveStateAndRelease skips writing the backup snapshot.
		/// </summary>
		private bool sidplayermode;

		private bool backup_start;

		/// <summary>
		/// Outer-window height beyond the screen panel: menu, status bar and window frame. It is
		/// menu + status + (Height - ClientSize.Height); with 24, 23 and 39 it is 86, so a
		/// 280-pixel panel needs an outer height of 366.
		/// </summary>
		private int ycorrect;

		private bool NotScreenshot;

		/// <summary>
		/// Panel width divided by panel height, taken once in the constructor; with heightRatio
		/// fixed at 1.0 it is the aspect that WndProc and mAspectRatio_Click keep.
		/// </summary>
		private double widthRatio;

		private double heightRatio;

		/// <summary>
		/// Mirrors the mAspectRatio check mark; WndProc reads it on every sizing step, and holding
		/// Shift inverts its effect.
		/// </summary>
		private bool aspectratio;

		private string AktSIDPath;

		private string AktSIDFile;

		private string freezfile;

		private string sidplayfile;

		private Size FormSizeTemp;

		private Point FormPosTemp;

		/// <summary>
		/// Name, version and release strings of five native modules in a fixed index order set by
		/// the constructor; the array is handed to InfoForm unchanged.
		/// </summary>
		private C64.ModulInfo[] ModInfo;

		/// <summary>
		/// The core keeps only a raw function pointer made by
		/// Marshal.GetFunctionPointerForDelegate, which does not keep the delegate alive; holding
		/// the delegates in fields keeps them from being garbage-collected while the form exists.
		/// </summary>
		private C64.BreakPointDelegate BreakPoint;

		private C64.ZyklusDelegate Zyklus;

		private C64.KeyhookDelegate Keyhook;

		/// <summary>
		/// Tool windows created in the constructor are reused for the form's lifetime: handlers
		/// show and activate them instead of creating new ones. assembler_form and gamebase_form
		/// start null and are created lazily by their handlers.
		/// </summary>
		private DebuggerForm debugger_form;

		private FloppyForm floppy_form;

		private DatasetteForm datasette_form;

		private SpeedCtrlForm speed_form;

		private SetupForm setup_form;

		private PalVideoSetupForm pal_setup_form;

		private InfoForm info_form;

		private AssemblerForm assembler_form;

		private SidDumpForm siddump_form;

		private CRTForm crt_form;

		private T64AuswahlForm t64auswahl_form;

		private Lan64Form lan64_form;

		private VirtualKeyForm virtualkey_form;

		private GameBaseForm gamebase_form;

		/// <summary>
		/// Number for the next screenshot file name; it is incremented and written back to the
		/// registry after each shot, so numbering continues across sessions.
		/// </summary>
		private int ScreenshotCounter;

		private string ScreenshotPath;

		private int ScreenshotTyp;

		private ToolStripStatusLabel StatusLeiste_FloppyLED1;

		private Timer Timer1;

		private ToolStripStatusLabel StatusLeiste_FloppyLED2;

		private ToolStripMenuItem mDatasette1530;

		private ToolStripMenuItem mAssembler;

		private ToolStripMenuItem mVollbild;

		private ToolStripMenuItem mPRGLadenRun;

		private OpenFileDialog OpenAutostartDialog;

		private ToolStripMenuItem MRomSets;

		private ToolStripMenuItem mC64Speed;

		private ToolStripSplitButton StatusLeiste_SIDPlayerMode;

		private TableLayoutPanel SIDPlayerLayout;

		private MenuStrip SidMenu;

		private ToolStripMenuItem dateiToolStripMenuItem1;

		private ToolStripMenuItem beendenToolStripMenuItem;

		private ToolStripMenuItem hilfeToolStripMenuItem;

		private ToolStripMenuItem infoToolStripMenuItem1;

		private ToolStripMenuItem mSidPlayer;

		private ToolStripMenuItem zumC64ZurückToolStripMenuItem;

		private DriveListBox DriveListBox;

		private DirListBox DirListBox;

		private FileListBox FileListBox;

		private TableLayoutPanel tableLayoutPanel1;

		private ListView SIDInfo;

		private ListView TrackView;

		private TableLayoutPanel tableLayoutPanel2;

		private Button SidStop;

		private ToolStripMenuItem quickFreezingToolStripMenuItem;

		private ToolStripMenuItem mQuickFreezSave;

		private ToolStripMenuItem mQuickFreezLoad;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private ColumnHeader columnHeader3;

		private GroupBox groupBox1;

		private RadioButton SIDTyp1;

		private RadioButton SIDTyp0;

		private ToolStripMenuItem steckmoduleCTRToolStripMenuItem;

		/// <summary>
		/// A non-empty text marks an attached module or expansion; CRTMessage_TextChanged turns
		/// that into the Enabled state of mCRTRemove, and crt_form receives this label so it can
		/// set it too.
		/// </summary>
		private ToolStripStatusLabel CRTMessage;

		private ToolStripMenuItem mCRTRemove;

		private ToolStripMenuItem mLan64;

		private ToolStripMenuItem mVKey__;

		private ToolStripMenuItem mPortSwap;

		private ToolStripMenuItem mVKey;

		private ToolStripMenuItem größeVerändernToolStripMenuItem;

		private ToolStripMenuItem VKS65;

		private ToolStripMenuItem VKS75;

		private ToolStripMenuItem VKS100;

		private ToolStripMenuItem VKS120;

		private ToolStripMenuItem VKS140;

		private ToolStripMenuItem mKeyLayout;

		private ToolStripMenuItem mKeyLayoutReset;

		private ToolStripMenuItem mHandbuch;

		private ToolStripMenuItem mGamebase;

		private ToolStripMenuItem mSetupEmulation;

		private ToolStripMenuItem mSetupSound;

		private ToolStripMenuItem mSetupGrafik;

		private ToolStripMenuItem mSetupSteuerung;

		private ToolStripMenuItem mSetupLan64;

		private ToolStripMenuItem mSetupGB64;

		private ToolStripMenuItem mStereoSID;

		private ToolStripMenuItem mStereoSIDTyp6581;

		private ToolStripMenuItem mStereoSIDTyp8580;

		private ToolStripStatusLabel StatusLeiste_Stereo;

		private ToolStripMenuItem mPalSetup;

		private ToolStripMenuItem mVicTyp;

		private ToolStripMenuItem mMos6569;

		private ToolStripMenuItem mMos8565;

		private ToolStripMenuItem mMos6567R56A;

		private ToolStripMenuItem mMos6567R8;

		private ToolStripMenuItem mREU;

		private ToolStripMenuItem mInstertREU;

		private ToolStripMenuItem mRemoveREU;

		private ToolStripMenuItem mLoadREU;

		private ToolStripMenuItem mSaveREU;

		private ToolStripStatusLabel StatusLeite_REUStatus;

		private ToolStripMenuItem mClearREU;

		private SaveFileDialog SaveREUDialog;

		private OpenFileDialog OpenREUDialog;

		private ToolStripMenuItem mDebugLogginStart;

		private ToolStripMenuItem mDebugLogginStop;

		private SaveFileDialog SaveDebugLoggin;

		private ToolStripMenuItem dT88ToolStripMenuItem;

		private ToolStripMenuItem mRunDT90;

		private ToolStripMenuItem toolStripMenuItem1;

		private ToolStripMenuItem mAspectRatio;

		private ToolStripMenuItem mLastFensterPos;

		private ToolStripMenuItem debuggerDisassemblerToolStripMenuItem;

		private ToolStripMenuItem mScreenshot;

		private ToolStripMenuItem mVideo1zu1;

		private ToolStripMenuItem mLoadBackup;

		/// <summary>
		/// The ROM-set menu item that is currently checked; RomSetSel_Click compares against it and
		/// unchecks it when another set is chosen.
		/// </summary>
		private ToolStripMenuItem OldRomSetSel;

		private ToolStripMenuItem MenuItem;

		/// <summary>
		/// The core draws into this panel's window handle, so its size defines the emulated screen
		/// area and the aspect ratio.
		/// </summary>
		private Panel C64ScreenOut;

		private OpenFileDialog OpenPRGDialog;

		private StatusStrip StatusLeiste;

		private ToolStripStatusLabel StatusLeiste_SoundEnable;

		private ToolStripStatusLabel StatusLeiste_FloppyState;

		private MenuStrip Emu64Menu;

		private ToolStripMenuItem dateiToolStripMenuItem;

		private ToolStripMenuItem mEmu64Beenden;

		private ToolStripMenuItem MenuC64Dateien;

		private ToolStripMenuItem mFloppy1541;

		private ToolStripMenuItem mPRGLaden;

		private ToolStripMenuItem toolsToolStripMenuItem;

		private ToolStripMenuItem mSidDump;

		private ToolStripMenuItem resetToolStripMenuItem;

		private ToolStripMenuItem mSoftreset;

		private ToolStripMenuItem mHardreset;

		private ToolStripMenuItem einstellungenToolStripMenuItem;

		private ToolStripMenuItem mSetup;

		private ToolStripMenuItem infoToolStripMenuItem;

		private ToolStripMenuItem mInfo;

		private ContextMenuStrip Emu64ContextMenu;

		private ToolStripMenuItem mSidTyp;

		private ToolStripMenuItem mSIDTyp6581;

		private ToolStripMenuItem mSIDTyp8580;

		private ToolStripMenuItem mDebugger;

		private IContainer components;

		/// <summary>
		/// The order of steps matters: controls must exist before their handles go to the core,
		/// callbacks are registered before the tool windows that rely on them, and the command line
		/// runs last so it acts on a fully configured core.
		/// </summary>
		public unsafe Emu64Form()
		{
			// Stays false unless every step completes; if anything throws, the finally block
			// disposes the half-built form before the exception propagates.
			bool constructed = false;
			try
			{
				this.activated = true;
				this.fullscreen = false;
				this.sidplayermode = false;
				this.aspectratio = false;
				// InitializeComponent must come first, since every later line reads control sizes
				// or handles it creates.
				this.InitializeComponent();
				// Both content panels sit directly under the menu strip, whose real height may
				// differ from the designer's 24 pixels.
				this.C64ScreenOut.Location = new Point(0, this.Emu64Menu.Height);
				this.SIDPlayerLayout.Location = new Point(0, this.Emu64Menu.Height);
				// Unboxing with (int) throws when the value is missing, because GetValue then
				// returns null; the exception leaves the constructor through the finally block.
				int sampleRate = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundSampleRate", null);
				int pufferTime = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundPufferTime", null);
				// Reading Handle forces the window handles to be created now, so the core receives
				// valid handles rather than handles that do not exist yet.
				IntPtr formHandle = this.Handle;
				IntPtr screenHandle = this.C64ScreenOut.Handle;
				// The combined menu and status heights tell the core how much of the form's client
				// area is not screen.
				Module1.InitC64(screenHandle.ToPointer(), formHandle.ToPointer(), this.StatusLeiste.Height + this.Emu64Menu.Height, sampleRate, pufferTime);
				this.SIDPlayerLayout.Width = this.Width;
				this.SIDPlayerLayout.Height = this.ClientSize.Height - this.Emu64Menu.Height - this.StatusLeiste.Height;
				// Example: Height 405, ClientSize.Height 367, menu 24, status 23 gives 24 + 23 -
				// 367 + 405 = 85.
				this.ycorrect = this.Emu64Menu.Height + this.StatusLeiste.Height - this.ClientSize.Height + this.Height;
				// With the designer's 400 by 280 panel this is about 1.43, so a 600-pixel-wide
				// window keeps a 420-pixel-high screen area.
				this.widthRatio = (double)this.C64ScreenOut.Width / this.C64ScreenOut.Height;
				this.heightRatio = 1.0;
				this.ModInfo = new C64.ModulInfo[5]
				{
					new C64.ModulInfo(),
					new C64.ModulInfo(),
					new C64.ModulInfo(),
					new C64.ModulInfo(),
					new C64.ModulInfo()
				};
				// Index 0 holds the core module, then 1 to 4 hold the other modules; InfoForm
				// receives the slots in exactly this order.
				this.ModInfo[0].Name = Module1.C64GetModulName();
				this.ModInfo[0].Version = Module1.C64GetModulVersion();
				this.ModInfo[0].Release = Module1.C64GetModulRelease();
				this.ModInfo[1].Name = Module1.VGetModulName();
				this.ModInfo[1].Version = Module1.VGetModulVersion();
				this.ModInfo[1].Release = Module1.VGetModulRelease();
				this.ModInfo[2].Name = Module1.AssGetModulName();
				this.ModInfo[2].Version = Module1.AssGetModulVersion();
				this.ModInfo[2].Release = Module1.AssGetModulRelease();
				this.ModInfo[3].Name = Module1.Lan64GetModulName();
				this.ModInfo[3].Version = Module1.Lan64GetModulVersion();
				this.ModInfo[3].Release = Module1.Lan64GetModulRelease();
				this.ModInfo[4].Name = Module1.SDPlayerGetModulName();
				this.ModInfo[4].Version = Module1.SDPlayerGetModulVersion();
				this.ModInfo[4].Release = Module1.SDPlayerGetModulRelease();
				// Once registered, the core can call BreakPointProc and ZyklusProc back through
				// these pointers at any time after this point.
				this.BreakPoint = this.BreakPointProc;
				Module1.SetBreakpointProc(Marshal.GetFunctionPointerForDelegate(this.BreakPoint).ToPointer());
				this.Zyklus = this.ZyklusProc;
				Module1.SetZyklusProc(Marshal.GetFunctionPointerForDelegate(this.Zyklus).ToPointer());
				this.pal_setup_form = new PalVideoSetupForm();
				this.speed_form = new SpeedCtrlForm();
				this.debugger_form = new DebuggerForm();
				this.floppy_form = new FloppyForm();
				this.datasette_form = new DatasetteForm();
				this.siddump_form = new SidDumpForm();
				// crt_form gets the status label itself so it can write the module text, which
				// then enables mCRTRemove through CRTMessage_TextChanged.
				this.crt_form = new CRTForm(this.CRTMessage);
				this.lan64_form = new Lan64Form();
				this.virtualkey_form = new VirtualKeyForm();
				// The key hook is bound to virtualkey_form's method, so that form has to exist
				// before the pointer is registered.
				this.Keyhook = this.virtualkey_form.KeyhookProc;
				Module1.SetKeyhookProc(Marshal.GetFunctionPointerForDelegate(this.Keyhook).ToPointer());
				// floppy_form shares the single lan64_form instance rather than creating its own.
				this.floppy_form.lan64form = this.lan64_form;
				// The timer is started only after all tool windows and callbacks exist.
				this.Timer1.Enabled = true;
				// Settings are applied before SetRomSetMenue checks the stored ROM set and before
				// command-line actions run.
				this.SetupFromRegistry();
				this.SetRomSetMenue();
				// Element 0 is the executable path, so it is skipped; with no arguments args is
				// empty and ExcecuteComandline does nothing.
				string[] commandLineArgs = Environment.GetCommandLineArgs();
				string[] args = new string[commandLineArgs.Length - 1];
				for (int i = 0; i < args.Length; i++)
				{
					args[i] = string.Copy(commandLineArgs[i + 1]);
				}
				this.ExcecuteComandline(args);
				// The extra menu appears only when DT90.frz exists in the freeze folder; a missing
				// FreezPath makes the cast null, and the concatenation then just yields
				// "\DT90.frz".
				if (File.Exists((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FreezPath", null) + "\\DT90.frz"))
				{
					this.dT88ToolStripMenuItem.Visible = true;
				}
				constructed = true;
			}
			finally
			{
				// Calling base.Dispose directly bypasses this class's Dispose override, so a
				// failed construction never runs SaveStateAndRelease against a core that may not
				// be initialized.
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Each argument becomes a ComandLineItem; only the first decides the action. A typ 3 item
		/// carries a path in arg_str and a dateityp, a typ 1 item a comand code; later items refine
		/// a typ 3 load, and any other first type is ignored.
		/// </summary>
		public unsafe void ExcecuteComandline(string[] args)
		{
			if (args.Length != 0)
			{
				ComandLineItem[] items = new ComandLineItem[args.Length];
				for (int i = 0; i < items.Length; i++)
				{
					items[i] = new ComandLineItem(args[i]);
				}
				ComandLineItem comandLineItem = items[0];
				if (comandLineItem.typ == 3)
				{
					// An attached module is removed before loading so the new file starts without
					// it; clearing the label also disables mCRTRemove.
					if (this.CRTMessage.Text == "MODUL AN")
					{
						Module1.RemoveCRT();
						this.CRTMessage.Text = "";
					}
					// dateityp 0 and 1 accept follow-up items that pick a file or a reset;
					// dateityp 2 to 6 go straight to AutoC64Load.
					switch (comandLineItem.dateityp)
					{
					case 0:
					{
						switch (items.Length)
						{
						case 1:
							Module1.AutoC64Load(comandLineItem.arg_str);
							break;
						default:
							if (items.Length > 1)
							{
								switch (items[1].typ)
								{
								// A typ 2 second item selects a file in the mounted image by its
								// nummer; the disk is unmounted and remounted first so the index
								// refers to this image.
								case 2:
									if (items.Length > 2)
									{
										// With a third item of comand 4, the chosen file is
										// exported to a temporary file, autostarted from there and
										// deleted; without it, the file is loaded by its directory
										// name.
										if (items[2].typ == 1 && items[2].comand == 4)
										{
											Module1.UnLoadDiskImage();
											Module1.LoadDiskImage(items[0].arg_str);
											// TempPath plus "\tmp.prg"; the temporary file is
											// deleted right after AutoC64Load returns.
											string tmpPrg = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "TempPath", null) + "\\tmp.prg";
											Module1.ExportPRG(items[1].nummer, tmpPrg);
											Module1.AutoC64Load(tmpPrg);
											File.Delete(tmpPrg);
										}
										else
										{
											Module1.UnLoadDiskImage();
											Module1.LoadDiskImage(items[0].arg_str);
											// GetD64FileInfo returns a pointer to a
											// null-terminated 8-bit string; new string(sbyte*)
											// decodes it with the system's default code page, and
											// the result is passed on with mode 3.
											Module1.LoadPRGFromD64(new string((sbyte*)Module1.GetD64FileInfo(items[1].nummer)), 3);
										}
									}
									else
									{
										Module1.UnLoadDiskImage();
										Module1.LoadDiskImage(items[0].arg_str);
										Module1.LoadPRGFromD64(new string((sbyte*)Module1.GetD64FileInfo(items[1].nummer)), 3);
									}
									break;
								case 1:
								{
									// comand 0 or 1 autostarts the whole image, comand 4 exports
									// and autostarts file index 0, and comand 3 only mounts the
									// image; other codes do nothing.
									switch (items[1].comand)
									{
									case 0:
									case 1:
										Module1.AutoC64Load(comandLineItem.arg_str);
										break;
									case 4:
									{
										Module1.UnLoadDiskImage();
										Module1.LoadDiskImage(items[0].arg_str);
										string tmpPrg = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "TempPath", null) + "\\tmp.prg";
										Module1.ExportPRG(0, tmpPrg);
										Module1.AutoC64Load(tmpPrg);
										File.Delete(tmpPrg);
										break;
									}
									case 3:
									{
										Module1.UnLoadDiskImage();
										Module1.LoadDiskImage(items[0].arg_str);
										// A reset runs only when exactly three items were given;
										// with two, the image stays mounted and nothing is
										// restarted.
										if (items.Length != 3)
										{
											break;
										}
										// comand 0 in the third item triggers a hard reset and
										// comand 1 a soft reset, the same codes the top-level
										// switch uses.
										if (items[2].comand == 0)
										{
											this.mHardreset_Click(null, null);
										}
										if (items[2].comand == 1)
										{
											this.mSoftreset_Click(null, null);
										}
										break;
									}
									}
									break;
								}
								default:
									MessageBox.Show("Ungülter Befehl in Comand Line nach G64 File !", "Emu64 Comand Line Fehler");
									break;
								}
							}
							break;
						}
						break;
					}
					case 1:
					{
						// Same handling as dateityp 0, except that file selection by number and
						// comand 4 are not accepted; any other second item shows the error box.
						switch (items.Length)
						{
						case 1:
							Module1.AutoC64Load(comandLineItem.arg_str);
							break;
						default:
							if (items.Length > 1)
							{
								if (items[1].typ == 1)
								{
									switch (items[1].comand)
									{
									case 0:
									case 1:
										Module1.AutoC64Load(comandLineItem.arg_str);
										break;
									case 3:
									{
										Module1.UnLoadDiskImage();
										Module1.LoadDiskImage(items[0].arg_str);
										if (items.Length != 3)
										{
											break;
										}
										if (items[2].comand == 0)
										{
											this.mHardreset_Click(null, null);
										}
										if (items[2].comand == 1)
										{
											this.mSoftreset_Click(null, null);
										}
										break;
									}
									}
								}
								else
								{
									MessageBox.Show("Ungülter Befehl in Comand Line nach G64 File !", "Emu64 Comand Line Fehler");
								}
							}
							break;
						}
						break;
					}
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
						// Only a result of 4 sets the label text, which marks a module as attached
						// and enables its removal item.
						if (Module1.AutoC64Load(comandLineItem.arg_str) == 4)
						{
							this.CRTMessage.Text = "MODUL AN";
						}
						break;
					}
				}
				else if (comandLineItem.typ == 1)
				{
					// Top-level commands: 0 and 1 reset, 2 closes the form through the normal
					// Dispose path, and 5 switches the core to cube mode; other codes are ignored.
					switch (comandLineItem.comand)
					{
					case 0:
						this.mHardreset_Click(null, null);
						break;
					case 1:
						this.mSoftreset_Click(null, null);
						break;
					case 2:
						this.mEmu64Beenden_Click(null, null);
						break;
					case 5:
					{
						// Emu64Path is concatenated without a separator, so the stored value has
						// to end with one for the file name to resolve inside the folder.
						string cubeFile = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Path", null) + "cube.x";
						Module1.SetCubeMode(true, cubeFile);
						break;
					}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the window's height tied to its width while the user drags the frame, changing the
		/// proposed rectangle before Windows applies it.
		/// </summary>
		protected override unsafe void WndProc(ref Message m)
		{
			// 532 is WM_SIZING; LParam points to the RECT Windows proposes, and edits to it take
			// effect once the message reaches the base handler.
			if (m.Msg == 532)
			{
				if (this.aspectratio)
				{
					// With locking on, holding Shift disables it; with locking off, holding Shift
					// enables it for this drag.
					if ((Control.ModifierKeys & Keys.Shift) == 0)
					{
						RECT* ptr = (RECT*)m.LParam.ToPointer();
						// Only WParam 8 (WMSZ_BOTTOMRIGHT, the lower-right corner) is corrected;
						// dragging other edges passes unchanged. Example: Width 600, ratio 1.43,
						// ycorrect 86, Top 100 gives Bottom 420 + 86 + 100 = 606. The current
						// Width is used, not the proposed rectangle's width.
						if (m.WParam.ToInt32() == 8)
						{
							ptr->Bottom = (int)((double)this.Width * this.heightRatio / this.widthRatio) + this.ycorrect + ptr->Top;
						}
						m.LParam = (IntPtr)(void*)ptr;
					}
				}
				else if ((Control.ModifierKeys & Keys.Shift) != 0)
				{
					// Same correction as above, reached when locking is off and Shift is held.
					RECT* ptr = (RECT*)m.LParam.ToPointer();
					if (m.WParam.ToInt32() == 8)
					{
						ptr->Bottom = (int)((double)this.Width * this.heightRatio / this.widthRatio) + this.ycorrect + ptr->Top;
					}
					m.LParam = (IntPtr)(void*)ptr;
				}
			}
			// Every message, changed or not, reaches the base handler, so normal sizing still
			// happens.
			base.WndProc(ref m);
		}

		/// <summary>
		/// Called by the core through the registered pointer: a hidden debugger window is shown,
		/// and a visible one has its animation stopped so it stays on the current state.
		/// </summary>
		public void BreakPointProc()
		{
			if (!this.debugger_form.Visible)
			{
				this.debugger_form.Show(this.Owner);
			}
			else
			{
				this.debugger_form.Animation_Stop();
			}
		}

		/// <summary>
		/// Each call from the core advances the network transfer emulation by one step, so transfer
		/// progress is tied to the core's call rate.
		/// </summary>
		public void ZyklusProc()
		{
			Module1.Lan64EmulationStep();
		}

		/// <summary>
		/// 0 and 1 map to fixed texts for "no joystick" and keyboard emulation; any other value is
		/// a device index offset by 2, so 3 shows the name of device 1.
		/// </summary>
		private void SetToolTip_JoySwap(int PortA, int PortB)
		{
			string port1;
			switch (PortA)
			{
			case 0:
				port1 = "Kein Joystick";
				break;
			case 1:
				port1 = "Emulation über Tastatur";
				break;
			default:
				port1 = Module1.GetJoyName(PortA - 2);
				break;
			}
			string port2;
			switch (PortB)
			{
			case 0:
				port2 = "Kein Joystick";
				break;
			case 1:
				port2 = "Emulation über Tastatur";
				break;
			default:
				port2 = Module1.GetJoyName(PortB - 2);
				break;
			}
			this.mPortSwap.ToolTipText = string.Format("Aktuelle Einstellung:\n\nPort 1: {0}\nPort 2: {1}", port1, port2);
		}

		/// <summary>
		/// Rebuilds the ROM-set submenu from the subfolders of the ROMSETS folder and checks the
		/// one stored under "Romset". Clearing first keeps repeated calls from AfterSetup from
		/// duplicating entries.
		/// </summary>
		private void SetRomSetMenue()
		{
			string path = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Path", null);
			string romset = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Romset", null);
			this.MRomSets.Name = "MRomSets";
			this.MRomSets.Size = new Size(152, 22);
			this.MRomSets.Text = "ROM Sets";
			this.MRomSets.DropDownItems.Clear();
			// Emu64Path is joined directly to "ROMSETS", so the stored path has to end with a
			// separator; a missing folder makes GetDirectories throw.
			string[] directories = Directory.GetDirectories(path + "ROMSETS");
			for (int i = 0; i < directories.Length; i++)
			{
				// FileInfo.Name on a folder path returns its last segment, which serves as both
				// the menu text and the item Name compared to the registry.
				FileInfo fileInfo = new FileInfo(directories[i]);
				this.MRomSets.DropDownItems.Add(fileInfo.Name);
				// Indexing by i works because the list was just cleared and items are appended in
				// the same order as the folders.
				this.MRomSets.DropDownItems[i].Name = fileInfo.Name;
				this.MRomSets.DropDownItems[i].Click += new EventHandler(RomSetSel_Click);
				if (this.MRomSets.DropDownItems[i].Name == romset)
				{
					ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)this.MRomSets.DropDownItems[i];
					toolStripMenuItem.Checked = true;
					this.OldRomSetSel = toolStripMenuItem;
				}
			}
		}

		/// <summary>
		/// With disposing true, state is saved and the core released first; the finally block still
		/// disposes the base form if saving throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.SaveStateAndRelease();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}

		/// <summary>
		/// Writes bounds for the main window and each tool window, disposes the components
		/// container, stores a backup snapshot, the keymap and expansion memory, disposes the tool
		/// windows and finally releases the core. The Module1 saves must precede ReleaseC64 because
		/// they read core state.
		/// </summary>
		private void SaveStateAndRelease()
		{
			if (this != null)
			{
				// Forcing Normal first makes Location and Size report the restored bounds, not
				// those of a minimized or maximized window.
				base.WindowState = FormWindowState.Normal;
				// X goes in the high 16 bits and Y in the low 16. Example: X 100, Y 50 gives 100 *
				// 65536 + 50 = 6553650; unpacking with pos >> 16 and pos & 0xFFFF returns 100 and
				// 50, and a negative X survives because >> keeps the sign.
				int pos = ((ushort)base.Location.X << 16) | (ushort)base.Location.Y;
				int size = ((ushort)this.Width << 16) | (ushort)this.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64FormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64FormSize", size);
			}
			if (this.pal_setup_form != null)
			{
				this.pal_setup_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.pal_setup_form.Location.X << 16) | (ushort)this.pal_setup_form.Location.Y;
				int size = ((ushort)this.pal_setup_form.Width << 16) | (ushort)this.pal_setup_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PalSetupFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "PalSetupFormSize", size);
			}
			if (this.speed_form != null)
			{
				this.speed_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.speed_form.Location.X << 16) | (ushort)this.speed_form.Location.Y;
				int size = ((ushort)this.speed_form.Width << 16) | (ushort)this.speed_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SpeedFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SpeedFormSize", size);
			}
			if (this.debugger_form != null)
			{
				this.debugger_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.debugger_form.Location.X << 16) | (ushort)this.debugger_form.Location.Y;
				int size = ((ushort)this.debugger_form.Width << 16) | (ushort)this.debugger_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "DebuggerFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "DebuggerFormSize", size);
			}
			if (this.floppy_form != null)
			{
				this.floppy_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.floppy_form.Location.X << 16) | (ushort)this.floppy_form.Location.Y;
				int size = ((ushort)this.floppy_form.Width << 16) | (ushort)this.floppy_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FloppyFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FloppyFormSize", size);
			}
			if (this.datasette_form != null)
			{
				this.datasette_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.datasette_form.Location.X << 16) | (ushort)this.datasette_form.Location.Y;
				int size = ((ushort)this.datasette_form.Width << 16) | (ushort)this.datasette_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "DatasetteFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "DatasetteFormSize", size);
			}
			if (this.siddump_form != null)
			{
				this.siddump_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.siddump_form.Location.X << 16) | (ushort)this.siddump_form.Location.Y;
				int size = ((ushort)this.siddump_form.Width << 16) | (ushort)this.siddump_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidDumpFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidDumpFormSize", size);
			}
			if (this.crt_form != null)
			{
				this.crt_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.crt_form.Location.X << 16) | (ushort)this.crt_form.Location.Y;
				int size = ((ushort)this.crt_form.Width << 16) | (ushort)this.crt_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "CRTFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "CRTFormSize", size);
			}
			if (this.lan64_form != null)
			{
				this.lan64_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.lan64_form.Location.X << 16) | (ushort)this.lan64_form.Location.Y;
				int size = ((ushort)this.lan64_form.Width << 16) | (ushort)this.lan64_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Lan64FormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Lan64FormSize", size);
			}
			if (this.virtualkey_form != null)
			{
				this.virtualkey_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.virtualkey_form.Location.X << 16) | (ushort)this.virtualkey_form.Location.Y;
				int size = ((ushort)this.virtualkey_form.Width << 16) | (ushort)this.virtualkey_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeyFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeyFormSize", size);
			}
			if (this.assembler_form != null)
			{
				this.assembler_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.assembler_form.Location.X << 16) | (ushort)this.assembler_form.Location.Y;
				int size = ((ushort)this.assembler_form.Width << 16) | (ushort)this.assembler_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AssemblerFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AssemblerFormSize", size);
			}
			if (this.gamebase_form != null)
			{
				this.gamebase_form.WindowState = FormWindowState.Normal;
				int pos = ((ushort)this.gamebase_form.Location.X << 16) | (ushort)this.gamebase_form.Location.Y;
				int size = ((ushort)this.gamebase_form.Width << 16) | (ushort)this.gamebase_form.Height;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormPos", pos);
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormSize", size);
			}
			// Disposing the container stops Timer1 and the context menu before the core is saved
			// and released.
			if (this.components != null)
			{
				this.components.Dispose();
			}
			string backupFile = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FreezPath", null) + "\\backup.frz";
			// The backup is skipped in player mode; a nonzero SaveFreez result is reported but
			// does not stop shutdown.
			if (!this.sidplayermode && Module1.SaveFreez(backupFile) != 0)
			{
				MessageBox.Show("C64 Zustand konnte nicht gesichert werden!", "Emu64 Fehler !!");
			}
			string daten = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Daten", null);
			// A key recording still running at exit is saved as well, matching what
			// mKeyLayout_Click saves when recording ends.
			if (this.mKeyLayout.Checked)
			{
				Module1.SaveKeymap(daten + "KEYMAP.KEY");
			}
			// Expansion memory is written on every exit, whether or not it is inserted.
			Module1.SaveREU(daten + "EMU64.REU");
			this.debugger_form.Animation_Stop();
			if (this.pal_setup_form != null)
			{
				this.pal_setup_form.Dispose();
			}
			if (this.speed_form != null)
			{
				this.speed_form.Dispose();
			}
			if (this.debugger_form != null)
			{
				this.debugger_form.Dispose();
			}
			if (this.floppy_form != null)
			{
				this.floppy_form.Dispose();
			}
			if (this.datasette_form != null)
			{
				this.datasette_form.Dispose();
			}
			if (this.siddump_form != null)
			{
				this.siddump_form.Dispose();
			}
			if (this.crt_form != null)
			{
				this.crt_form.Dispose();
			}
			if (this.lan64_form != null)
			{
				this.lan64_form.Dispose();
			}
			// Last step, after every call that needs the core has run.
			Module1.ReleaseC64();
		}

		/// <summary>
		/// Designer-generated layout and event wiring. Timer1 ticks every 40 ms, the player panel
		/// and its menu start hidden, and the form's MainMenuStrip is SidMenu even though Emu64Menu
		/// is the strip shown at start. Event handlers are attached here, so each handler below is
		/// reached from the control named in its subscription.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Emu64_Net.Emu64Form));
			this.C64ScreenOut = new System.Windows.Forms.Panel();
			this.Emu64ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MRomSets = new System.Windows.Forms.ToolStripMenuItem();
			this.mVicTyp = new System.Windows.Forms.ToolStripMenuItem();
			this.mMos6569 = new System.Windows.Forms.ToolStripMenuItem();
			this.mMos8565 = new System.Windows.Forms.ToolStripMenuItem();
			this.mMos6567R56A = new System.Windows.Forms.ToolStripMenuItem();
			this.mMos6567R8 = new System.Windows.Forms.ToolStripMenuItem();
			this.mSidTyp = new System.Windows.Forms.ToolStripMenuItem();
			this.mSIDTyp6581 = new System.Windows.Forms.ToolStripMenuItem();
			this.mSIDTyp8580 = new System.Windows.Forms.ToolStripMenuItem();
			this.mStereoSID = new System.Windows.Forms.ToolStripMenuItem();
			this.mStereoSIDTyp6581 = new System.Windows.Forms.ToolStripMenuItem();
			this.mStereoSIDTyp8580 = new System.Windows.Forms.ToolStripMenuItem();
			this.mPortSwap = new System.Windows.Forms.ToolStripMenuItem();
			this.mCRTRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.mVideo1zu1 = new System.Windows.Forms.ToolStripMenuItem();
			this.SIDPlayerLayout = new System.Windows.Forms.TableLayoutPanel();
			this.FileListBox = new Microsoft.VisualBasic.Compatibility.VB6.FileListBox();
			this.DriveListBox = new Microsoft.VisualBasic.Compatibility.VB6.DriveListBox();
			this.DirListBox = new Microsoft.VisualBasic.Compatibility.VB6.DirListBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.SIDInfo = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.TrackView = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.SidStop = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.SIDTyp1 = new System.Windows.Forms.RadioButton();
			this.SIDTyp0 = new System.Windows.Forms.RadioButton();
			this.OpenPRGDialog = new System.Windows.Forms.OpenFileDialog();
			this.StatusLeiste = new System.Windows.Forms.StatusStrip();
			this.StatusLeiste_SoundEnable = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusLeiste_FloppyLED1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusLeiste_FloppyLED2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusLeiste_FloppyState = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusLeiste_SIDPlayerMode = new System.Windows.Forms.ToolStripSplitButton();
			this.StatusLeiste_Stereo = new System.Windows.Forms.ToolStripStatusLabel();
			this.CRTMessage = new System.Windows.Forms.ToolStripStatusLabel();
			this.StatusLeite_REUStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.Emu64Menu = new System.Windows.Forms.MenuStrip();
			this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mEmu64Beenden = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuC64Dateien = new System.Windows.Forms.ToolStripMenuItem();
			this.mFloppy1541 = new System.Windows.Forms.ToolStripMenuItem();
			this.mDatasette1530 = new System.Windows.Forms.ToolStripMenuItem();
			this.steckmoduleCTRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mPRGLadenRun = new System.Windows.Forms.ToolStripMenuItem();
			this.mPRGLaden = new System.Windows.Forms.ToolStripMenuItem();
			this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mSoftreset = new System.Windows.Forms.ToolStripMenuItem();
			this.mHardreset = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.quickFreezingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mQuickFreezSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mQuickFreezLoad = new System.Windows.Forms.ToolStripMenuItem();
			this.mLoadBackup = new System.Windows.Forms.ToolStripMenuItem();
			this.mScreenshot = new System.Windows.Forms.ToolStripMenuItem();
			this.mSidDump = new System.Windows.Forms.ToolStripMenuItem();
			this.mSidPlayer = new System.Windows.Forms.ToolStripMenuItem();
			this.mDebugger = new System.Windows.Forms.ToolStripMenuItem();
			this.debuggerDisassemblerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mDebugLogginStart = new System.Windows.Forms.ToolStripMenuItem();
			this.mDebugLogginStop = new System.Windows.Forms.ToolStripMenuItem();
			this.mC64Speed = new System.Windows.Forms.ToolStripMenuItem();
			this.mAssembler = new System.Windows.Forms.ToolStripMenuItem();
			this.mLan64 = new System.Windows.Forms.ToolStripMenuItem();
			this.mVKey__ = new System.Windows.Forms.ToolStripMenuItem();
			this.mVKey = new System.Windows.Forms.ToolStripMenuItem();
			this.größeVerändernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.VKS65 = new System.Windows.Forms.ToolStripMenuItem();
			this.VKS75 = new System.Windows.Forms.ToolStripMenuItem();
			this.VKS100 = new System.Windows.Forms.ToolStripMenuItem();
			this.VKS120 = new System.Windows.Forms.ToolStripMenuItem();
			this.VKS140 = new System.Windows.Forms.ToolStripMenuItem();
			this.mGamebase = new System.Windows.Forms.ToolStripMenuItem();
			this.mREU = new System.Windows.Forms.ToolStripMenuItem();
			this.mInstertREU = new System.Windows.Forms.ToolStripMenuItem();
			this.mRemoveREU = new System.Windows.Forms.ToolStripMenuItem();
			this.mLoadREU = new System.Windows.Forms.ToolStripMenuItem();
			this.mSaveREU = new System.Windows.Forms.ToolStripMenuItem();
			this.mClearREU = new System.Windows.Forms.ToolStripMenuItem();
			this.einstellungenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.mSetupEmulation = new System.Windows.Forms.ToolStripMenuItem();
			this.mSetupSound = new System.Windows.Forms.ToolStripMenuItem();
			this.mSetupGrafik = new System.Windows.Forms.ToolStripMenuItem();
			this.mSetupSteuerung = new System.Windows.Forms.ToolStripMenuItem();
			this.mSetupLan64 = new System.Windows.Forms.ToolStripMenuItem();
			this.mSetupGB64 = new System.Windows.Forms.ToolStripMenuItem();
			this.mPalSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.mVollbild = new System.Windows.Forms.ToolStripMenuItem();
			this.mKeyLayout = new System.Windows.Forms.ToolStripMenuItem();
			this.mKeyLayoutReset = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.mAspectRatio = new System.Windows.Forms.ToolStripMenuItem();
			this.mLastFensterPos = new System.Windows.Forms.ToolStripMenuItem();
			this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.mHandbuch = new System.Windows.Forms.ToolStripMenuItem();
			this.dT88ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mRunDT90 = new System.Windows.Forms.ToolStripMenuItem();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.OpenAutostartDialog = new System.Windows.Forms.OpenFileDialog();
			this.MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SidMenu = new System.Windows.Forms.MenuStrip();
			this.dateiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.zumC64ZurückToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.beendenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.hilfeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.infoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveREUDialog = new System.Windows.Forms.SaveFileDialog();
			this.OpenREUDialog = new System.Windows.Forms.OpenFileDialog();
			this.SaveDebugLoggin = new System.Windows.Forms.SaveFileDialog();
			this.Emu64ContextMenu.SuspendLayout();
			this.SIDPlayerLayout.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.StatusLeiste.SuspendLayout();
			this.Emu64Menu.SuspendLayout();
			this.SidMenu.SuspendLayout();
			base.SuspendLayout();
			this.C64ScreenOut.AllowDrop = true;
			this.C64ScreenOut.BackColor = System.Drawing.Color.Transparent;
			this.C64ScreenOut.ContextMenuStrip = this.Emu64ContextMenu;
			this.C64ScreenOut.Cursor = System.Windows.Forms.Cursors.Cross;
			this.C64ScreenOut.Location = new System.Drawing.Point(0, 24);
			this.C64ScreenOut.Name = "C64ScreenOut";
			this.C64ScreenOut.Size = new System.Drawing.Size(400, 280);
			this.C64ScreenOut.TabIndex = 2;
			this.C64ScreenOut.DragDrop += new System.Windows.Forms.DragEventHandler(C64ScreenOut_DragDrop);
			this.C64ScreenOut.DragEnter += new System.Windows.Forms.DragEventHandler(C64ScreenOut_DragEnter);
			this.Emu64ContextMenu.DropShadowEnabled = false;
			this.Emu64ContextMenu.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
			this.Emu64ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[7]
			{
				this.MRomSets,
				this.mVicTyp,
				this.mSidTyp,
				this.mStereoSID,
				this.mPortSwap,
				this.mCRTRemove,
				this.mVideo1zu1
			});
			this.Emu64ContextMenu.Name = "Emu64ContextMenu";
			this.Emu64ContextMenu.Size = new System.Drawing.Size(204, 158);
			this.MRomSets.Name = "MRomSets";
			this.MRomSets.Size = new System.Drawing.Size(203, 22);
			this.MRomSets.ToolTipText = "Anders ROM Set wählen.";
			this.mVicTyp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[4]
			{
				this.mMos6569,
				this.mMos8565,
				this.mMos6567R56A,
				this.mMos6567R8
			});
			this.mVicTyp.Name = "mVicTyp";
			this.mVicTyp.Size = new System.Drawing.Size(203, 22);
			this.mVicTyp.Text = "VIC II Typ";
			this.mMos6569.Name = "mMos6569";
			this.mMos6569.Size = new System.Drawing.Size(212, 22);
			this.mMos6569.Text = "MOS-6569               [PAL-B]";
			this.mMos6569.Click += new System.EventHandler(mMos6569_Click);
			this.mMos8565.Name = "mMos8565";
			this.mMos8565.Size = new System.Drawing.Size(212, 22);
			this.mMos8565.Text = "MOS-8565               [PAL-B]";
			this.mMos8565.Click += new System.EventHandler(mMos8565_Click);
			this.mMos6567R56A.Name = "mMos6567R56A";
			this.mMos6567R56A.Size = new System.Drawing.Size(212, 22);
			this.mMos6567R56A.Text = "MOS-6567R56A      [NTSC-M]";
			this.mMos6567R56A.Click += new System.EventHandler(mMos6567R56A_Click);
			this.mMos6567R8.Name = "mMos6567R8";
			this.mMos6567R8.Size = new System.Drawing.Size(212, 22);
			this.mMos6567R8.Text = "MOS-6567R8          [NTSC-M]";
			this.mMos6567R8.Click += new System.EventHandler(mMos6567R8_Click);
			this.mSidTyp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.mSIDTyp6581,
				this.mSIDTyp8580
			});
			this.mSidTyp.Name = "mSidTyp";
			this.mSidTyp.Size = new System.Drawing.Size(203, 22);
			this.mSidTyp.Text = "SID Typ";
			this.mSIDTyp6581.Name = "mSIDTyp6581";
			this.mSIDTyp6581.Size = new System.Drawing.Size(124, 22);
			this.mSIDTyp6581.Text = "MOS-6581";
			this.mSIDTyp6581.ToolTipText = "Alte Version";
			this.mSIDTyp6581.Click += new System.EventHandler(mSIDTyp6581_Click);
			this.mSIDTyp8580.Name = "mSIDTyp8580";
			this.mSIDTyp8580.Size = new System.Drawing.Size(124, 22);
			this.mSIDTyp8580.Text = "MOS-8580";
			this.mSIDTyp8580.ToolTipText = "Neue Version";
			this.mSIDTyp8580.Click += new System.EventHandler(mSIDTyp8580_Click);
			this.mStereoSID.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.mStereoSIDTyp6581,
				this.mStereoSIDTyp8580
			});
			this.mStereoSID.Name = "mStereoSID";
			this.mStereoSID.Size = new System.Drawing.Size(203, 22);
			this.mStereoSID.Text = "Stereo SID Typ";
			this.mStereoSIDTyp6581.Name = "mStereoSIDTyp6581";
			this.mStereoSIDTyp6581.Size = new System.Drawing.Size(124, 22);
			this.mStereoSIDTyp6581.Text = "MOS-6581";
			this.mStereoSIDTyp6581.Click += new System.EventHandler(mStereoSIDTyp6581_Click);
			this.mStereoSIDTyp8580.Name = "mStereoSIDTyp8580";
			this.mStereoSIDTyp8580.Size = new System.Drawing.Size(124, 22);
			this.mStereoSIDTyp8580.Text = "MOS-8580";
			this.mStereoSIDTyp8580.Click += new System.EventHandler(mStereoSIDTyp8580_Click);
			this.mPortSwap.Name = "mPortSwap";
			this.mPortSwap.Size = new System.Drawing.Size(203, 22);
			this.mPortSwap.Text = "Joystick Ports tauschen";
			this.mPortSwap.ToolTipText = "Joystick Ports vertauschen.";
			this.mPortSwap.Click += new System.EventHandler(mPortSwap_Click);
			this.mCRTRemove.Enabled = false;
			this.mCRTRemove.Name = "mCRTRemove";
			this.mCRTRemove.Size = new System.Drawing.Size(203, 22);
			this.mCRTRemove.Text = "Modul entfernen";
			this.mCRTRemove.ToolTipText = "Entfernt das aktuell eingesteckte CRT Modul,\r\noder eine eingesteckte REU.";
			this.mCRTRemove.Click += new System.EventHandler(mCRTRemove_Click);
			this.mVideo1zu1.Name = "mVideo1zu1";
			this.mVideo1zu1.Size = new System.Drawing.Size(203, 22);
			this.mVideo1zu1.Text = "Fenstergröße 1:1 mit Textur";
			this.mVideo1zu1.Click += new System.EventHandler(mVideo1zu1_Click);
			this.SIDPlayerLayout.BackColor = System.Drawing.Color.FromArgb(220, 220, 255);
			this.SIDPlayerLayout.ColumnCount = 3;
			this.SIDPlayerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.SIDPlayerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250f));
			this.SIDPlayerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8f));
			this.SIDPlayerLayout.Controls.Add(this.FileListBox, 0, 2);
			this.SIDPlayerLayout.Controls.Add(this.DriveListBox, 0, 0);
			this.SIDPlayerLayout.Controls.Add(this.DirListBox, 0, 1);
			this.SIDPlayerLayout.Controls.Add(this.tableLayoutPanel1, 1, 0);
			this.SIDPlayerLayout.Location = new System.Drawing.Point(0, 24);
			this.SIDPlayerLayout.Margin = new System.Windows.Forms.Padding(0);
			this.SIDPlayerLayout.Name = "SIDPlayerLayout";
			this.SIDPlayerLayout.RowCount = 3;
			this.SIDPlayerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26f));
			this.SIDPlayerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40f));
			this.SIDPlayerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60f));
			this.SIDPlayerLayout.Size = new System.Drawing.Size(382, 270);
			this.SIDPlayerLayout.TabIndex = 6;
			this.SIDPlayerLayout.Visible = false;
			this.FileListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.FileListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FileListBox.FormattingEnabled = true;
			this.FileListBox.Location = new System.Drawing.Point(3, 126);
			this.FileListBox.Name = "FileListBox";
			this.FileListBox.Pattern = "*.sid";
			this.FileListBox.Size = new System.Drawing.Size(118, 136);
			this.FileListBox.TabIndex = 4;
			this.FileListBox.SelectedIndexChanged += new System.EventHandler(FileListBox_SelectedIndexChanged);
			this.DriveListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			((System.Windows.Forms.ComboBox)this.DriveListBox).BackColor = System.Drawing.SystemColors.Window;
			((System.Windows.Forms.ComboBox)this.DriveListBox).DropDownWidth = 100;
			this.DriveListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.DriveListBox.FormattingEnabled = true;
			this.DriveListBox.Location = new System.Drawing.Point(3, 3);
			this.DriveListBox.Name = "DriveListBox";
			this.DriveListBox.Size = new System.Drawing.Size(118, 19);
			this.DriveListBox.TabIndex = 2;
			this.DriveListBox.TextChanged += new System.EventHandler(DriveListBox_TextChanged);
			this.DirListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.DirListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.DirListBox.FormattingEnabled = true;
			this.DirListBox.IntegralHeight = false;
			this.DirListBox.Location = new System.Drawing.Point(3, 29);
			this.DirListBox.Name = "DirListBox";
			this.DirListBox.Size = new System.Drawing.Size(118, 91);
			this.DirListBox.TabIndex = 3;
			this.DirListBox.Change += new System.EventHandler(DirListBox_Change);
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel1.Controls.Add(this.SIDInfo, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.TrackView, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(127, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.SIDPlayerLayout.SetRowSpan(this.tableLayoutPanel1, 3);
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.44444f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 55.55556f));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35f));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(244, 264);
			this.tableLayoutPanel1.TabIndex = 5;
			this.SIDInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[2]
			{
				this.columnHeader1,
				this.columnHeader2
			});
			this.SIDInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SIDInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.SIDInfo.FullRowSelect = true;
			this.SIDInfo.GridLines = true;
			this.SIDInfo.Items.AddRange(new System.Windows.Forms.ListViewItem[9]
			{
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Name",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Author",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Copyright",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Version",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Load Adresse",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Init Adresse",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Play Adresse",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Datengröße",
					""
				}, -1),
				new System.Windows.Forms.ListViewItem(new string[2]
				{
					"Song Anzahl",
					""
				}, -1)
			});
			this.SIDInfo.Location = new System.Drawing.Point(0, 0);
			this.SIDInfo.Margin = new System.Windows.Forms.Padding(0);
			this.SIDInfo.MultiSelect = false;
			this.SIDInfo.Name = "SIDInfo";
			this.SIDInfo.Size = new System.Drawing.Size(244, 101);
			this.SIDInfo.TabIndex = 1;
			this.SIDInfo.UseCompatibleStateImageBehavior = false;
			this.SIDInfo.View = System.Windows.Forms.View.Details;
			this.columnHeader1.Text = "Variable";
			this.columnHeader1.Width = 69;
			this.columnHeader2.Text = "Inhalt";
			this.columnHeader2.Width = 154;
			this.TrackView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[1]
			{
				this.columnHeader3
			});
			this.TrackView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TrackView.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TrackView.FullRowSelect = true;
			this.TrackView.GridLines = true;
			this.TrackView.HideSelection = false;
			this.TrackView.Location = new System.Drawing.Point(0, 101);
			this.TrackView.Margin = new System.Windows.Forms.Padding(0);
			this.TrackView.MultiSelect = false;
			this.TrackView.Name = "TrackView";
			this.TrackView.Size = new System.Drawing.Size(244, 127);
			this.TrackView.TabIndex = 2;
			this.TrackView.UseCompatibleStateImageBehavior = false;
			this.TrackView.View = System.Windows.Forms.View.Details;
			this.TrackView.SelectedIndexChanged += new System.EventHandler(TrackView_SelectedIndexChanged);
			this.columnHeader3.Text = "Enthaltene Tracks";
			this.columnHeader3.Width = 240;
			this.tableLayoutPanel2.ColumnCount = 3;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30f));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30f));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 184f));
			this.tableLayoutPanel2.Controls.Add(this.SidStop, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.groupBox1, 1, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 228);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(244, 36);
			this.tableLayoutPanel2.TabIndex = 3;
			this.SidStop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SidStop.Image = (System.Drawing.Image)resources.GetObject("SidStop.Image");
			this.SidStop.Location = new System.Drawing.Point(0, 0);
			this.SidStop.Margin = new System.Windows.Forms.Padding(0);
			this.SidStop.Name = "SidStop";
			this.SidStop.Size = new System.Drawing.Size(30, 36);
			this.SidStop.TabIndex = 7;
			this.SidStop.UseVisualStyleBackColor = true;
			this.SidStop.Click += new System.EventHandler(SidStop_Click);
			this.tableLayoutPanel2.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this.SIDTyp1);
			this.groupBox1.Controls.Add(this.SIDTyp0);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(32, 2);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(1);
			this.groupBox1.Size = new System.Drawing.Size(210, 32);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.SIDTyp1.AutoSize = true;
			this.SIDTyp1.Location = new System.Drawing.Point(95, 12);
			this.SIDTyp1.Name = "SIDTyp1";
			this.SIDTyp1.Size = new System.Drawing.Size(76, 17);
			this.SIDTyp1.TabIndex = 1;
			this.SIDTyp1.TabStop = true;
			this.SIDTyp1.Text = "MOS-8580";
			this.SIDTyp1.UseVisualStyleBackColor = true;
			this.SIDTyp1.Click += new System.EventHandler(SIDTyp1_Click);
			this.SIDTyp0.AutoSize = true;
			this.SIDTyp0.Location = new System.Drawing.Point(4, 12);
			this.SIDTyp0.Name = "SIDTyp0";
			this.SIDTyp0.Size = new System.Drawing.Size(76, 17);
			this.SIDTyp0.TabIndex = 0;
			this.SIDTyp0.TabStop = true;
			this.SIDTyp0.Text = "MOS-6581";
			this.SIDTyp0.UseVisualStyleBackColor = true;
			this.SIDTyp0.Click += new System.EventHandler(SIDTyp0_Click);
			this.OpenPRGDialog.Filter = "C64 Programme (*.prg;*.p00;*.t64;*.frz)|*.prg;*.p00;*.t64;*.frz|Alle Dateien|*.*";
			this.StatusLeiste.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.StatusLeiste.ImeMode = System.Windows.Forms.ImeMode.On;
			this.StatusLeiste.Items.AddRange(new System.Windows.Forms.ToolStripItem[8]
			{
				this.StatusLeiste_SoundEnable,
				this.StatusLeiste_FloppyLED1,
				this.StatusLeiste_FloppyLED2,
				this.StatusLeiste_FloppyState,
				this.StatusLeiste_SIDPlayerMode,
				this.StatusLeiste_Stereo,
				this.CRTMessage,
				this.StatusLeite_REUStatus
			});
			this.StatusLeiste.Location = new System.Drawing.Point(0, 344);
			this.StatusLeiste.Name = "StatusLeiste";
			this.StatusLeiste.ShowItemToolTips = true;
			this.StatusLeiste.Size = new System.Drawing.Size(527, 23);
			this.StatusLeiste.TabIndex = 4;
			this.StatusLeiste.Text = "statusStrip1";
			this.StatusLeiste_SoundEnable.BackColor = System.Drawing.SystemColors.Control;
			this.StatusLeiste_SoundEnable.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.StatusLeiste_SoundEnable.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.StatusLeiste_SoundEnable.Font = new System.Drawing.Font("Tahoma", 7f);
			this.StatusLeiste_SoundEnable.ForeColor = System.Drawing.Color.Blue;
			this.StatusLeiste_SoundEnable.Name = "StatusLeiste_SoundEnable";
			this.StatusLeiste_SoundEnable.Size = new System.Drawing.Size(59, 18);
			this.StatusLeiste_SoundEnable.Text = "Sound: An";
			this.StatusLeiste_SoundEnable.ToolTipText = "Ein Klick auf diese Fläche schaltet die Soundausgabe ein oder aus.\r\nDer SID wird auch bei ausgeschalteter Soundausgabe emuliert,\r\njedoch nur noch im FastMode.";
			this.StatusLeiste_SoundEnable.MouseHover += new System.EventHandler(StatusLeiste_SoundEnable_MouseHover);
			this.StatusLeiste_SoundEnable.MouseLeave += new System.EventHandler(StatusLeiste_SoundEnable_MouseLeave);
			this.StatusLeiste_SoundEnable.Click += new System.EventHandler(StatusLeiste_SoundEnable_Click);
			this.StatusLeiste_FloppyLED1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.StatusLeiste_FloppyLED1.AutoSize = false;
			this.StatusLeiste_FloppyLED1.BackColor = System.Drawing.SystemColors.Control;
			this.StatusLeiste_FloppyLED1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.StatusLeiste_FloppyLED1.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.StatusLeiste_FloppyLED1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.StatusLeiste_FloppyLED1.Font = new System.Drawing.Font("Emu64 D64 Directory", 18f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.StatusLeiste_FloppyLED1.ForeColor = System.Drawing.Color.Blue;
			this.StatusLeiste_FloppyLED1.LinkColor = System.Drawing.Color.MediumBlue;
			this.StatusLeiste_FloppyLED1.Name = "StatusLeiste_FloppyLED1";
			this.StatusLeiste_FloppyLED1.Size = new System.Drawing.Size(10, 18);
			this.StatusLeiste_FloppyLED1.Text = "q";
			this.StatusLeiste_FloppyLED1.ToolTipText = "Floppy Daten LED";
			this.StatusLeiste_FloppyLED2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.StatusLeiste_FloppyLED2.AutoSize = false;
			this.StatusLeiste_FloppyLED2.BackColor = System.Drawing.SystemColors.Control;
			this.StatusLeiste_FloppyLED2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.StatusLeiste_FloppyLED2.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.StatusLeiste_FloppyLED2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.StatusLeiste_FloppyLED2.Font = new System.Drawing.Font("Emu64 D64 Directory", 18f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.StatusLeiste_FloppyLED2.ForeColor = System.Drawing.Color.Blue;
			this.StatusLeiste_FloppyLED2.LinkColor = System.Drawing.Color.MediumBlue;
			this.StatusLeiste_FloppyLED2.Name = "StatusLeiste_FloppyLED2";
			this.StatusLeiste_FloppyLED2.Size = new System.Drawing.Size(10, 18);
			this.StatusLeiste_FloppyLED2.Text = "q";
			this.StatusLeiste_FloppyLED2.ToolTipText = "Floppy Daten LED";
			this.StatusLeiste_FloppyState.BackColor = System.Drawing.SystemColors.Control;
			this.StatusLeiste_FloppyState.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.StatusLeiste_FloppyState.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.StatusLeiste_FloppyState.Font = new System.Drawing.Font("Tahoma", 7f);
			this.StatusLeiste_FloppyState.ForeColor = System.Drawing.Color.Blue;
			this.StatusLeiste_FloppyState.LinkColor = System.Drawing.Color.MediumBlue;
			this.StatusLeiste_FloppyState.Name = "StatusLeiste_FloppyState";
			this.StatusLeiste_FloppyState.Size = new System.Drawing.Size(33, 18);
			this.StatusLeiste_FloppyState.Text = "00-00";
			this.StatusLeiste_FloppyState.ToolTipText = "Zeigt die Aktuelle Position des Schreib-/Lesekopf an.\r\n1. Zahl ist die Spur\r\n2. Zahl ist der aktuelle Sektor";
			this.StatusLeiste_SIDPlayerMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.StatusLeiste_SIDPlayerMode.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.StatusLeiste_SIDPlayerMode.ForeColor = System.Drawing.Color.Blue;
			this.StatusLeiste_SIDPlayerMode.Image = (System.Drawing.Image)resources.GetObject("StatusLeiste_SIDPlayerMode.Image");
			this.StatusLeiste_SIDPlayerMode.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.StatusLeiste_SIDPlayerMode.Name = "StatusLeiste_SIDPlayerMode";
			this.StatusLeiste_SIDPlayerMode.Size = new System.Drawing.Size(68, 21);
			this.StatusLeiste_SIDPlayerMode.Text = "SID Modus";
			this.StatusLeiste_SIDPlayerMode.ToolTipText = "Wechselt zwischen C64 Modus und SID Player Modus.";
			this.StatusLeiste_SIDPlayerMode.ButtonClick += new System.EventHandler(StatusLeiste_SIDPlayerMode_ButtonClick);
			this.StatusLeiste_Stereo.BackColor = System.Drawing.Color.Transparent;
			this.StatusLeiste_Stereo.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.StatusLeiste_Stereo.ForeColor = System.Drawing.Color.Blue;
			this.StatusLeiste_Stereo.Name = "StatusLeiste_Stereo";
			this.StatusLeiste_Stereo.Size = new System.Drawing.Size(71, 18);
			this.StatusLeiste_Stereo.Text = "Stereo SID Aus";
			this.StatusLeiste_Stereo.MouseHover += new System.EventHandler(StatusLeiste_Stereo_MouseHover);
			this.StatusLeiste_Stereo.MouseLeave += new System.EventHandler(StatusLeiste_Stereo_MouseLeave);
			this.StatusLeiste_Stereo.Click += new System.EventHandler(StatusLeiste_Stereo_Click);
			this.CRTMessage.BackColor = System.Drawing.SystemColors.Control;
			this.CRTMessage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.CRTMessage.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
			this.CRTMessage.Font = new System.Drawing.Font("Tahoma", 6.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.CRTMessage.ForeColor = System.Drawing.Color.Red;
			this.CRTMessage.LinkColor = System.Drawing.Color.Blue;
			this.CRTMessage.Name = "CRTMessage";
			this.CRTMessage.Size = new System.Drawing.Size(4, 18);
			this.CRTMessage.MouseHover += new System.EventHandler(CRTMessage_MouseHover);
			this.CRTMessage.MouseLeave += new System.EventHandler(CRTMessage_MouseLeave);
			this.CRTMessage.Click += new System.EventHandler(CRTMessage_Click);
			this.CRTMessage.TextChanged += new System.EventHandler(CRTMessage_TextChanged);
			this.StatusLeite_REUStatus.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.StatusLeite_REUStatus.AutoSize = false;
			this.StatusLeite_REUStatus.BackColor = System.Drawing.SystemColors.Control;
			this.StatusLeite_REUStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.StatusLeite_REUStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.StatusLeite_REUStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.StatusLeite_REUStatus.Font = new System.Drawing.Font("Emu64 D64 Directory", 18f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.StatusLeite_REUStatus.ForeColor = System.Drawing.Color.Blue;
			this.StatusLeite_REUStatus.LinkColor = System.Drawing.Color.MediumBlue;
			this.StatusLeite_REUStatus.Name = "StatusLeite_REUStatus";
			this.StatusLeite_REUStatus.Size = new System.Drawing.Size(10, 18);
			this.StatusLeite_REUStatus.Text = "q";
			this.StatusLeite_REUStatus.ToolTipText = "REU DMA Status\r\nRot = Schreibzugriff\r\nGrün = Lesezugriff";
			this.StatusLeite_REUStatus.Visible = false;
			this.Emu64Menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[7]
			{
				this.dateiToolStripMenuItem,
				this.MenuC64Dateien,
				this.resetToolStripMenuItem,
				this.toolsToolStripMenuItem,
				this.einstellungenToolStripMenuItem,
				this.infoToolStripMenuItem,
				this.dT88ToolStripMenuItem
			});
			this.Emu64Menu.Location = new System.Drawing.Point(0, 0);
			this.Emu64Menu.Name = "Emu64Menu";
			this.Emu64Menu.ShowItemToolTips = true;
			this.Emu64Menu.Size = new System.Drawing.Size(527, 24);
			this.Emu64Menu.TabIndex = 5;
			this.Emu64Menu.Text = "menuStrip1";
			this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[1]
			{
				this.mEmu64Beenden
			});
			this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
			this.dateiToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
			this.dateiToolStripMenuItem.Text = "Datei";
			this.mEmu64Beenden.Name = "mEmu64Beenden";
			this.mEmu64Beenden.Size = new System.Drawing.Size(120, 22);
			this.mEmu64Beenden.Text = "Beenden";
			this.mEmu64Beenden.ToolTipText = "Emu64 wird beendet";
			this.mEmu64Beenden.Click += new System.EventHandler(mEmu64Beenden_Click);
			this.MenuC64Dateien.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[5]
			{
				this.mFloppy1541,
				this.mDatasette1530,
				this.steckmoduleCTRToolStripMenuItem,
				this.mPRGLadenRun,
				this.mPRGLaden
			});
			this.MenuC64Dateien.Name = "MenuC64Dateien";
			this.MenuC64Dateien.Size = new System.Drawing.Size(82, 20);
			this.MenuC64Dateien.Text = "C64 Dateien";
			this.mFloppy1541.Name = "mFloppy1541";
			this.mFloppy1541.Size = new System.Drawing.Size(325, 22);
			this.mFloppy1541.Text = "Floppy 1541 II [D64]";
			this.mFloppy1541.ToolTipText = "Hier können Sie C64 Diskimages auswählen oder bearbeiten.\r\nUnterstützt werden D64/G64 und ZIP";
			this.mFloppy1541.Click += new System.EventHandler(mFloppy1541_Click);
			this.mDatasette1530.Name = "mDatasette1530";
			this.mDatasette1530.Size = new System.Drawing.Size(325, 22);
			this.mDatasette1530.Text = "Datasette 1530 [TAP]";
			this.mDatasette1530.ToolTipText = "Alle Funktionen einer Datasette 1530";
			this.mDatasette1530.Click += new System.EventHandler(mDatasette1530_Click);
			this.steckmoduleCTRToolStripMenuItem.Name = "steckmoduleCTRToolStripMenuItem";
			this.steckmoduleCTRToolStripMenuItem.Size = new System.Drawing.Size(325, 22);
			this.steckmoduleCTRToolStripMenuItem.Text = "Steckmodule [CRT]";
			this.steckmoduleCTRToolStripMenuItem.ToolTipText = resources.GetString("steckmoduleCTRToolStripMenuItem.ToolTipText");
			this.steckmoduleCTRToolStripMenuItem.Click += new System.EventHandler(steckmoduleCTRToolStripMenuItem_Click);
			this.mPRGLadenRun.Name = "mPRGLadenRun";
			this.mPRGLadenRun.Size = new System.Drawing.Size(325, 22);
			this.mPRGLadenRun.Text = "Autostart [PRG,T64,P00,FRZ,D64,G64] ";
			this.mPRGLadenRun.ToolTipText = "Die schnellste möglichkeit ein C64 Programm zu laden. Es wird vorher ein\r\nReset gemacht und anschließend wird es geladen und dann gestartet.";
			this.mPRGLadenRun.Click += new System.EventHandler(mPRGLadenRun_Click);
			this.mPRGLaden.Name = "mPRGLaden";
			this.mPRGLaden.Size = new System.Drawing.Size(325, 22);
			this.mPRGLaden.Text = "C64 Programme direkt laden [PRG,T64,P00,FRZ]";
			this.mPRGLaden.ToolTipText = "Hier wird das Programm direkt in den Speicher geladen ohne C64 Laderoutiene.";
			this.mPRGLaden.Click += new System.EventHandler(mPRGLaden_Click);
			this.resetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.mSoftreset,
				this.mHardreset
			});
			this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
			this.resetToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
			this.resetToolStripMenuItem.Text = "Reset";
			this.mSoftreset.Name = "mSoftreset";
			this.mSoftreset.Size = new System.Drawing.Size(192, 22);
			this.mSoftreset.Text = "Softreset [ESC]";
			this.mSoftreset.ToolTipText = "Führt ein Reset des C64 durch.\r\nDas C64 RAM wird dabei nicht gelöscht.";
			this.mSoftreset.Click += new System.EventHandler(mSoftreset_Click);
			this.mHardreset.Name = "mHardreset";
			this.mHardreset.Size = new System.Drawing.Size(192, 22);
			this.mHardreset.Text = "Hardreset [SHIFT-ESC]";
			this.mHardreset.ToolTipText = "Führt ein Reset des C64 durch.\r\nDas C64 RAM wird dabei gelöscht.";
			this.mHardreset.Click += new System.EventHandler(mHardreset_Click);
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[11]
			{
				this.quickFreezingToolStripMenuItem,
				this.mScreenshot,
				this.mSidDump,
				this.mSidPlayer,
				this.mDebugger,
				this.mC64Speed,
				this.mAssembler,
				this.mLan64,
				this.mVKey__,
				this.mGamebase,
				this.mREU
			});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.toolsToolStripMenuItem.Text = "Tools";
			this.quickFreezingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3]
			{
				this.mQuickFreezSave,
				this.mQuickFreezLoad,
				this.mLoadBackup
			});
			this.quickFreezingToolStripMenuItem.Name = "quickFreezingToolStripMenuItem";
			this.quickFreezingToolStripMenuItem.Size = new System.Drawing.Size(253, 22);
			this.quickFreezingToolStripMenuItem.Text = "Quick Freezing";
			this.mQuickFreezSave.Name = "mQuickFreezSave";
			this.mQuickFreezSave.Size = new System.Drawing.Size(207, 22);
			this.mQuickFreezSave.Text = "Save [F10]";
			this.mQuickFreezSave.ToolTipText = "Speichert den Aktuellen C64 Zustand in einer Datei auf der Festplatte.\r\nDiese Datei bleibt auch nach dem Ausschalten des Emu64 erhalten.";
			this.mQuickFreezSave.Click += new System.EventHandler(mQuickFreezSave_Click);
			this.mQuickFreezLoad.Name = "mQuickFreezLoad";
			this.mQuickFreezLoad.Size = new System.Drawing.Size(207, 22);
			this.mQuickFreezLoad.Text = "Load [F11]";
			this.mQuickFreezLoad.ToolTipText = "Lädt den mit \"Save\" zuvor gesicherten Zstand des C64.";
			this.mQuickFreezLoad.Click += new System.EventHandler(mQuickFreezLoad_Click);
			this.mLoadBackup.Name = "mLoadBackup";
			this.mLoadBackup.Size = new System.Drawing.Size(207, 22);
			this.mLoadBackup.Text = "Load Backup [SHIFT-F11]";
			this.mLoadBackup.ToolTipText = "Lädt das Backup Freez File.\r\nDas Backup Freez File wird beim beenden des Emu64 automatisch  erstellt.";
			this.mLoadBackup.Click += new System.EventHandler(mLoadBackup_Click);
			this.mScreenshot.Name = "mScreenshot";
			this.mScreenshot.Size = new System.Drawing.Size(253, 22);
			this.mScreenshot.Text = "Screenshot [F12]";
			this.mScreenshot.ToolTipText = resources.GetString("mScreenshot.ToolTipText");
			this.mScreenshot.Click += new System.EventHandler(mScreenshot_Click);
			this.mSidDump.Name = "mSidDump";
			this.mSidDump.Size = new System.Drawing.Size(253, 22);
			this.mSidDump.Text = "SID Dump";
			this.mSidDump.ToolTipText = "Zeichnen Sie alle SID (Sound Interface Device) Signale auf um sie später mit dem \r\nmitgelieferten SID Player abzuspielen.";
			this.mSidDump.Click += new System.EventHandler(mSidDump_Click);
			this.mSidPlayer.Name = "mSidPlayer";
			this.mSidPlayer.Size = new System.Drawing.Size(253, 22);
			this.mSidPlayer.Text = "SID Player Modus";
			this.mSidPlayer.ToolTipText = "Schaltet in den SID Player Modus. Damit wird der Emu64 zu einem vollwertigen SID Player.";
			this.mSidPlayer.Click += new System.EventHandler(StatusLeiste_SIDPlayerMode_ButtonClick);
			this.mDebugger.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3]
			{
				this.debuggerDisassemblerToolStripMenuItem,
				this.mDebugLogginStart,
				this.mDebugLogginStop
			});
			this.mDebugger.Name = "mDebugger";
			this.mDebugger.Size = new System.Drawing.Size(253, 22);
			this.mDebugger.Text = "Debugger/Disassembler";
			this.debuggerDisassemblerToolStripMenuItem.Name = "debuggerDisassemblerToolStripMenuItem";
			this.debuggerDisassemblerToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
			this.debuggerDisassemblerToolStripMenuItem.Text = "Debugger/Disassembler";
			this.debuggerDisassemblerToolStripMenuItem.ToolTipText = "Sehr Komfortabler Debugger und Disassembler.";
			this.debuggerDisassemblerToolStripMenuItem.Click += new System.EventHandler(mDebugger_Click);
			this.mDebugLogginStart.Name = "mDebugLogginStart";
			this.mDebugLogginStart.Size = new System.Drawing.Size(220, 22);
			this.mDebugLogginStart.Text = "CPU Logging Start [Alt-F10]";
			this.mDebugLogginStart.ToolTipText = "Startet die Aufzeichnung der CPU Aktivität in einer externen Text Datei.";
			this.mDebugLogginStart.Click += new System.EventHandler(mDebugLogginStart_Click);
			this.mDebugLogginStop.Name = "mDebugLogginStop";
			this.mDebugLogginStop.Size = new System.Drawing.Size(220, 22);
			this.mDebugLogginStop.Text = "CPU Logging Stop [Alt-F11]";
			this.mDebugLogginStop.ToolTipText = "Stoppt die Aufzeichnung.";
			this.mDebugLogginStop.Click += new System.EventHandler(mDebugLogginStop_Click);
			this.mC64Speed.Name = "mC64Speed";
			this.mC64Speed.Size = new System.Drawing.Size(253, 22);
			this.mC64Speed.Text = "C64 Speed";
			this.mC64Speed.ToolTipText = "Hier können Sie den Speed des C64 Einstellen. Von 5% bis 500%\r\n";
			this.mC64Speed.Click += new System.EventHandler(mC64Speed_Click);
			this.mAssembler.Name = "mAssembler";
			this.mAssembler.Size = new System.Drawing.Size(253, 22);
			this.mAssembler.Text = "Cross Assembler";
			this.mAssembler.ToolTipText = "Integrierter 2Pass Assembler der an TurboAss angelehnt ist.";
			this.mAssembler.Click += new System.EventHandler(mAssembler_Click);
			this.mLan64.Name = "mLan64";
			this.mLan64.Size = new System.Drawing.Size(253, 22);
			this.mLan64.Text = "Lan64 (Transfer vom PC zum C64)";
			this.mLan64.ToolTipText = "Hiermit kann man Programme vom PC zum C64 übertragen.";
			this.mLan64.Click += new System.EventHandler(mLan64_Click);
			this.mVKey__.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.mVKey,
				this.größeVerändernToolStripMenuItem
			});
			this.mVKey__.Name = "mVKey__";
			this.mVKey__.Size = new System.Drawing.Size(253, 22);
			this.mVKey__.Text = "Virtuelle C64 Tastatur";
			this.mVKey.Name = "mVKey";
			this.mVKey.Size = new System.Drawing.Size(231, 22);
			this.mVKey.Text = "Tastatur Ein- und Ausblenden";
			this.mVKey.ToolTipText = "Blendet eine C64 Tastatur ein. Diese besitzt alle C64 Symbole.";
			this.mVKey.Click += new System.EventHandler(mVKey_Click);
			this.größeVerändernToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[5]
			{
				this.VKS65,
				this.VKS75,
				this.VKS100,
				this.VKS120,
				this.VKS140
			});
			this.größeVerändernToolStripMenuItem.Name = "größeVerändernToolStripMenuItem";
			this.größeVerändernToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
			this.größeVerändernToolStripMenuItem.Text = "Größe verändern";
			this.VKS65.Name = "VKS65";
			this.VKS65.Size = new System.Drawing.Size(102, 22);
			this.VKS65.Text = "65%";
			this.VKS65.Click += new System.EventHandler(VKS65_Click);
			this.VKS75.Name = "VKS75";
			this.VKS75.Size = new System.Drawing.Size(102, 22);
			this.VKS75.Text = "75%";
			this.VKS75.Click += new System.EventHandler(VKS75_Click);
			this.VKS100.Name = "VKS100";
			this.VKS100.Size = new System.Drawing.Size(102, 22);
			this.VKS100.Text = "100%";
			this.VKS100.Click += new System.EventHandler(VKS100_Click);
			this.VKS120.Name = "VKS120";
			this.VKS120.Size = new System.Drawing.Size(102, 22);
			this.VKS120.Text = "120%";
			this.VKS120.Click += new System.EventHandler(VKS120_Click);
			this.VKS140.Name = "VKS140";
			this.VKS140.Size = new System.Drawing.Size(102, 22);
			this.VKS140.Text = "140%";
			this.VKS140.Click += new System.EventHandler(VKS140_Click);
			this.mGamebase.Name = "mGamebase";
			this.mGamebase.Size = new System.Drawing.Size(253, 22);
			this.mGamebase.Text = "GameBase64";
			this.mGamebase.ToolTipText = "Über dieses Tool ist es möglich auf alle Spiele die es in der GameBase64\r\ngibt zuzugreifen. Die Spiele können lokal und online geladen werden.";
			this.mGamebase.Click += new System.EventHandler(mGamebase_Click);
			this.mREU.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[5]
			{
				this.mInstertREU,
				this.mRemoveREU,
				this.mLoadREU,
				this.mSaveREU,
				this.mClearREU
			});
			this.mREU.Name = "mREU";
			this.mREU.Size = new System.Drawing.Size(253, 22);
			this.mREU.Text = "REU 1764 (2 MB)";
			this.mInstertREU.Name = "mInstertREU";
			this.mInstertREU.Size = new System.Drawing.Size(270, 22);
			this.mInstertREU.Text = "REU einstecken";
			this.mInstertREU.ToolTipText = resources.GetString("mInstertREU.ToolTipText");
			this.mInstertREU.Click += new System.EventHandler(mInstertREU_Click);
			this.mRemoveREU.Enabled = false;
			this.mRemoveREU.Name = "mRemoveREU";
			this.mRemoveREU.Size = new System.Drawing.Size(270, 22);
			this.mRemoveREU.Text = "REU entfernen";
			this.mRemoveREU.ToolTipText = "Entfernt die REU aus dem C64.";
			this.mRemoveREU.Click += new System.EventHandler(mRemoveREU_Click);
			this.mLoadREU.Enabled = false;
			this.mLoadREU.Name = "mLoadREU";
			this.mLoadREU.Size = new System.Drawing.Size(270, 22);
			this.mLoadREU.Text = "Inhalt aus einer Datei laden [*.REU]";
			this.mLoadREU.ToolTipText = "Hiermit kann man ein zuvor gespeicherten REU Inhalt wieder laden.";
			this.mLoadREU.Click += new System.EventHandler(mLoadREU_Click);
			this.mSaveREU.Enabled = false;
			this.mSaveREU.Name = "mSaveREU";
			this.mSaveREU.Size = new System.Drawing.Size(270, 22);
			this.mSaveREU.Text = "Inhalt in einer Datei speichern [*.REU]";
			this.mSaveREU.ToolTipText = "Speichert den aktuellen REU Inhalt in eine Datei.";
			this.mSaveREU.Click += new System.EventHandler(mSaveREU_Click);
			this.mClearREU.Enabled = false;
			this.mClearREU.Name = "mClearREU";
			this.mClearREU.Size = new System.Drawing.Size(270, 22);
			this.mClearREU.Text = "Inhalt löschen";
			this.mClearREU.Click += new System.EventHandler(mClearREU_Click);
			this.einstellungenToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[6]
			{
				this.mSetup,
				this.mPalSetup,
				this.mVollbild,
				this.mKeyLayout,
				this.mKeyLayoutReset,
				this.toolStripMenuItem1
			});
			this.einstellungenToolStripMenuItem.Name = "einstellungenToolStripMenuItem";
			this.einstellungenToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
			this.einstellungenToolStripMenuItem.Text = "Einstellungen";
			this.mSetup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[6]
			{
				this.mSetupEmulation,
				this.mSetupSound,
				this.mSetupGrafik,
				this.mSetupSteuerung,
				this.mSetupLan64,
				this.mSetupGB64
			});
			this.mSetup.Name = "mSetup";
			this.mSetup.Size = new System.Drawing.Size(253, 22);
			this.mSetup.Text = "Emu64 Einstellungen";
			this.mSetup.ToolTipText = "Hier stellen sie den Emu64 nach ihren wünschen ein.";
			this.mSetup.Click += new System.EventHandler(mSetup_Click);
			this.mSetupEmulation.Name = "mSetupEmulation";
			this.mSetupEmulation.Size = new System.Drawing.Size(141, 22);
			this.mSetupEmulation.Text = "Emulation";
			this.mSetupEmulation.Click += new System.EventHandler(mSetupSel_Click);
			this.mSetupSound.Name = "mSetupSound";
			this.mSetupSound.Size = new System.Drawing.Size(141, 22);
			this.mSetupSound.Text = "Sound";
			this.mSetupSound.Click += new System.EventHandler(mSetupSel_Click);
			this.mSetupGrafik.Name = "mSetupGrafik";
			this.mSetupGrafik.Size = new System.Drawing.Size(141, 22);
			this.mSetupGrafik.Text = "Grafik";
			this.mSetupGrafik.Click += new System.EventHandler(mSetupSel_Click);
			this.mSetupSteuerung.Name = "mSetupSteuerung";
			this.mSetupSteuerung.Size = new System.Drawing.Size(141, 22);
			this.mSetupSteuerung.Text = "Steuerung";
			this.mSetupSteuerung.Click += new System.EventHandler(mSetupSel_Click);
			this.mSetupLan64.Name = "mSetupLan64";
			this.mSetupLan64.Size = new System.Drawing.Size(141, 22);
			this.mSetupLan64.Text = "Lan64";
			this.mSetupLan64.Click += new System.EventHandler(mSetupSel_Click);
			this.mSetupGB64.Name = "mSetupGB64";
			this.mSetupGB64.Size = new System.Drawing.Size(141, 22);
			this.mSetupGB64.Text = "GameBase64";
			this.mSetupGB64.Click += new System.EventHandler(mSetupSel_Click);
			this.mPalSetup.Name = "mPalSetup";
			this.mPalSetup.Size = new System.Drawing.Size(253, 22);
			this.mPalSetup.Text = "TV/Video Einstellungen";
			this.mPalSetup.ToolTipText = resources.GetString("mPalSetup.ToolTipText");
			this.mPalSetup.Click += new System.EventHandler(mPalSetup_Click);
			this.mVollbild.Name = "mVollbild";
			this.mVollbild.Size = new System.Drawing.Size(253, 22);
			this.mVollbild.Text = "Vollbild [Alt-Return]";
			this.mVollbild.ToolTipText = "Emu64 wird im Vollbild ausgeführt.";
			this.mVollbild.Click += new System.EventHandler(mVollbild_Click);
			this.mKeyLayout.Name = "mKeyLayout";
			this.mKeyLayout.Size = new System.Drawing.Size(253, 22);
			this.mKeyLayout.Text = "C64 Tastenbelegung ändern";
			this.mKeyLayout.Click += new System.EventHandler(mKeyLayout_Click);
			this.mKeyLayoutReset.Name = "mKeyLayoutReset";
			this.mKeyLayoutReset.Size = new System.Drawing.Size(253, 22);
			this.mKeyLayoutReset.Text = "C64 Tastenbelegung zurücksetzen";
			this.mKeyLayoutReset.Click += new System.EventHandler(mKeyLayoutReset_Click);
			this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.mAspectRatio,
				this.mLastFensterPos
			});
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(253, 22);
			this.toolStripMenuItem1.Text = "Fenster Optionen";
			this.mAspectRatio.Name = "mAspectRatio";
			this.mAspectRatio.Size = new System.Drawing.Size(311, 22);
			this.mAspectRatio.Text = "Seitenverhältnis beibehalten";
			this.mAspectRatio.ToolTipText = "Beim Verändern der Größe des Fensters wird das Seitenverhältnis beibehalten.\r\nWenn man beim Ändern der Größe zusätzlich die [SHIFT] Taste drückt, so\r\nwird die Funktion umgekehrt.";
			this.mAspectRatio.Click += new System.EventHandler(mAspectRatio_Click);
			this.mLastFensterPos.Name = "mLastFensterPos";
			this.mLastFensterPos.Size = new System.Drawing.Size(311, 22);
			this.mLastFensterPos.Text = "Alle Fensterpositionen und Größen speichern";
			this.mLastFensterPos.ToolTipText = "Beim Starten des Emu64 werden alle Fensterpositionen \r\nund Größen der letzten Sitzung wiederhergestelt.\r\n";
			this.mLastFensterPos.Click += new System.EventHandler(mLastFensterPos_Click);
			this.infoToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.mInfo,
				this.mHandbuch
			});
			this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
			this.infoToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.infoToolStripMenuItem.Text = "Hilfe";
			this.mInfo.Name = "mInfo";
			this.mInfo.Size = new System.Drawing.Size(130, 22);
			this.mInfo.Text = "Info";
			this.mInfo.ToolTipText = "Infos zur aktuellen Emu64 Version.";
			this.mInfo.Click += new System.EventHandler(mInfo_Click);
			this.mHandbuch.Name = "mHandbuch";
			this.mHandbuch.Size = new System.Drawing.Size(130, 22);
			this.mHandbuch.Text = "Handbuch";
			this.mHandbuch.Click += new System.EventHandler(mHandbuch_Click);
			this.dT88ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[1]
			{
				this.mRunDT90
			});
			this.dT88ToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold);
			this.dT88ToolStripMenuItem.ForeColor = System.Drawing.Color.Red;
			this.dT88ToolStripMenuItem.Name = "dT88ToolStripMenuItem";
			this.dT88ToolStripMenuItem.Size = new System.Drawing.Size(77, 20);
			this.dT88ToolStripMenuItem.Text = "DT Spezial";
			this.dT88ToolStripMenuItem.ToolTipText = "Digital Talk Spezial";
			this.dT88ToolStripMenuItem.Visible = false;
			this.mRunDT90.Font = new System.Drawing.Font("Segoe UI", 9f);
			this.mRunDT90.Name = "mRunDT90";
			this.mRunDT90.Size = new System.Drawing.Size(234, 22);
			this.mRunDT90.Text = "Digital Talk 90 von REU starten";
			this.mRunDT90.Click += new System.EventHandler(mRunDT90_Click);
			this.Timer1.Interval = 40;
			this.Timer1.Tick += new System.EventHandler(Timer1_Tick);
			this.OpenAutostartDialog.Filter = "C64 Programme (*.prg;*.p00;*.t64;*.frz;*.d64;*.g64)|*.prg;*.p00;*.t64;*.frz;*.d64;*.g64|Alle Dateien|*.*";
			this.MenuItem.Name = "MenuItem";
			this.MenuItem.Size = new System.Drawing.Size(32, 19);
			this.SidMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.dateiToolStripMenuItem1,
				this.hilfeToolStripMenuItem
			});
			this.SidMenu.Location = new System.Drawing.Point(0, 0);
			this.SidMenu.Name = "SidMenu";
			this.SidMenu.Size = new System.Drawing.Size(449, 24);
			this.SidMenu.TabIndex = 7;
			this.SidMenu.Text = "menuStrip1";
			this.SidMenu.Visible = false;
			this.dateiToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2]
			{
				this.zumC64ZurückToolStripMenuItem,
				this.beendenToolStripMenuItem
			});
			this.dateiToolStripMenuItem1.Name = "dateiToolStripMenuItem1";
			this.dateiToolStripMenuItem1.Size = new System.Drawing.Size(46, 20);
			this.dateiToolStripMenuItem1.Text = "Datei";
			this.zumC64ZurückToolStripMenuItem.Name = "zumC64ZurückToolStripMenuItem";
			this.zumC64ZurückToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.zumC64ZurückToolStripMenuItem.Text = "Zum C64 Zurück";
			this.zumC64ZurückToolStripMenuItem.Click += new System.EventHandler(StatusLeiste_SIDPlayerMode_ButtonClick);
			this.beendenToolStripMenuItem.Name = "beendenToolStripMenuItem";
			this.beendenToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.beendenToolStripMenuItem.Text = "Beenden";
			this.beendenToolStripMenuItem.Click += new System.EventHandler(mEmu64Beenden_Click);
			this.hilfeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[1]
			{
				this.infoToolStripMenuItem1
			});
			this.hilfeToolStripMenuItem.Name = "hilfeToolStripMenuItem";
			this.hilfeToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.hilfeToolStripMenuItem.Text = "Hilfe";
			this.infoToolStripMenuItem1.Name = "infoToolStripMenuItem1";
			this.infoToolStripMenuItem1.Size = new System.Drawing.Size(95, 22);
			this.infoToolStripMenuItem1.Text = "Info";
			this.infoToolStripMenuItem1.Click += new System.EventHandler(mInfo_Click);
			this.SaveREUDialog.Filter = "REU Inhalt (*.reu)|*.reu|Alle Dateien|*.*";
			this.SaveREUDialog.Title = "REU Inhalt speichern";
			this.OpenREUDialog.Filter = "REU Inhalt (*.reu)|*.reu|Alle Dateien|*.*";
			this.OpenREUDialog.Title = "REU Inhalt laden";
			this.SaveDebugLoggin.Filter = "Textdatei  (*.txt)|*.txt|Alle Dateien|*.*";
			this.SaveDebugLoggin.Title = "Debug Loggin speichern";
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			base.BackColor = System.Drawing.SystemColors.ActiveBorder;
			base.ClientSize = new System.Drawing.Size(527, 367);
			base.Controls.Add(this.Emu64Menu);
			base.Controls.Add(this.SIDPlayerLayout);
			base.Controls.Add(this.StatusLeiste);
			base.Controls.Add(this.SidMenu);
			base.Controls.Add(this.C64ScreenOut);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.MainMenuStrip = this.SidMenu;
			base.MinimumSize = new System.Drawing.Size(50, 50);
			base.Name = "Emu64Form";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Emu64 V4.30";
			base.Deactivate += new System.EventHandler(Emu64Form_Deactivate);
			base.Activated += new System.EventHandler(Emu64Form_Activated);
			base.KeyUp += new System.Windows.Forms.KeyEventHandler(Emu64Form_KeyUp);
			base.Resize += new System.EventHandler(Emu64Form_Resize);
			base.KeyDown += new System.Windows.Forms.KeyEventHandler(Emu64Form_KeyDown);
			this.Emu64ContextMenu.ResumeLayout(false);
			this.SIDPlayerLayout.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.StatusLeiste.ResumeLayout(false);
			this.StatusLeiste.PerformLayout();
			this.Emu64Menu.ResumeLayout(false);
			this.Emu64Menu.PerformLayout();
			this.SidMenu.ResumeLayout(false);
			this.SidMenu.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// The screen panel fills the client area between menu and status bar; example: ClientSize
		/// height 367 with 24 and 23 leaves 320. The player panel uses the outer Width rather than
		/// the client width.
		/// </summary>
		private void Emu64Form_Resize(object sender, EventArgs e)
		{
			this.C64ScreenOut.Width = base.ClientSize.Width;
			this.C64ScreenOut.Height = base.ClientSize.Height - this.Emu64Menu.Height - this.StatusLeiste.Height;
			this.SIDPlayerLayout.Width = this.Width;
			this.SIDPlayerLayout.Height = base.ClientSize.Height - this.Emu64Menu.Height - this.StatusLeiste.Height;
		}

		/// <summary>
		/// Shows the shared debugger window if hidden, then activates it so a second click brings
		/// it forward rather than creating another.
		/// </summary>
		private void mDebugger_Click(object sender, EventArgs e)
		{
			if (!this.debugger_form.Visible)
			{
				this.debugger_form.Show(this.Owner);
			}
			this.debugger_form.Activate();
		}

		/// <summary>
		/// Only a result of 5 leads on, opening a selection dialog built from a fixed three-entry
		/// list; the dialog is disposed as soon as it closes.
		/// </summary>
		private void mPRGLadenRun_Click(object sender, EventArgs e)
		{
			if (DialogResult.OK != this.OpenAutostartDialog.ShowDialog())
			{
				return;
			}
			if (Module1.AutoC64Load(this.OpenAutostartDialog.FileName) != 5)
			{
				return;
			}
			string[] items = new string[3]
			{
				"Test 1",
				"Test 2",
				"Test 3"
			};
			this.t64auswahl_form = new T64AuswahlForm(items);
			this.t64auswahl_form.ShowDialog(this.Owner);
			this.t64auswahl_form.Dispose();
		}

		/// <summary>
		/// Loads directly through LoadPRG rather than AutoC64Load; a result of 5 opens the same
		/// selection dialog as mPRGLadenRun_Click.
		/// </summary>
		private void mPRGLaden_Click(object sender, EventArgs e)
		{
			if (DialogResult.OK != this.OpenPRGDialog.ShowDialog())
			{
				return;
			}
			if (Module1.LoadPRG(this.OpenPRGDialog.FileName) != 5)
			{
				return;
			}
			string[] items = new string[3]
			{
				"Test 1",
				"Test 2",
				"Test 3"
			};
			this.t64auswahl_form = new T64AuswahlForm(items);
			this.t64auswahl_form.ShowDialog(this.Owner);
			this.t64auswahl_form.Dispose();
		}

		private void mEmu64Beenden_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void mFloppy1541_Click(object sender, EventArgs e)
		{
			if (!this.floppy_form.Visible)
			{
				this.floppy_form.Show(this.Owner);
			}
			this.floppy_form.Activate();
		}

		private void mC64Speed_Click(object sender, EventArgs e)
		{
			if (!this.speed_form.Visible)
			{
				this.speed_form.Show(this.Owner);
			}
			this.speed_form.Activate();
		}

		/// <summary>
		/// Only file drops are accepted; any other drag shows the no-drop cursor and never reaches
		/// C64ScreenOut_DragDrop.
		/// </summary>
		private void C64ScreenOut_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.All;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Only the first of several dropped files is loaded; a result of 4 shows the module text
		/// and hides the expansion status light.
		/// </summary>
		private void C64ScreenOut_DragDrop(object sender, DragEventArgs e)
		{
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			if (Module1.AutoC64Load(files[0]) == 4)
			{
				this.CRTMessage.Text = "MODUL AN";
				this.StatusLeite_REUStatus.Visible = false;
			}
		}

		/// <summary>
		/// The registry value 0 or 1 matches the bool given to SetSidTyp, and the menu checks and
		/// the player panel's radio button are kept in step.
		/// </summary>
		private void mSIDTyp6581_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidTyp", 0);
			Module1.SetSidTyp(false);
			this.mSIDTyp6581.Checked = true;
			this.mSIDTyp8580.Checked = false;
			this.SIDTyp0.Checked = true;
		}

		private void mSIDTyp8580_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidTyp", 1);
			Module1.SetSidTyp(true);
			this.mSIDTyp8580.Checked = true;
			this.mSIDTyp6581.Checked = false;
			this.SIDTyp1.Checked = true;
		}

		/// <summary>
		/// Stores the second chip's type under "StereoTyp" with the same 0/1 mapping as the main
		/// chip, and swaps the two check marks.
		/// </summary>
		private void mStereoSIDTyp6581_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoTyp", 0);
			Module1.SetStereoSidTyp(false);
			this.mStereoSIDTyp6581.Checked = true;
			this.mStereoSIDTyp8580.Checked = false;
		}

		private void mStereoSIDTyp8580_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoTyp", 1);
			Module1.SetStereoSidTyp(true);
			this.mStereoSIDTyp8580.Checked = true;
			this.mStereoSIDTyp6581.Checked = false;
		}

		private void mDatasette1530_Click(object sender, EventArgs e)
		{
			if (!this.datasette_form.Visible)
			{
				this.datasette_form.Show(this.Owner);
			}
			this.datasette_form.Activate();
		}

		/// <summary>
		/// Holds reset with SetReset(false, true), waits 10 ms, then releases with SetReset(true,
		/// true); it differs from mHardreset_Click only in the second argument of the first call.
		/// </summary>
		private void mSoftreset_Click(object sender, EventArgs e)
		{
			Module1.SetReset(false, true);
			Module1.Sleep(10u);
			Module1.SetReset(true, true);
		}

		private void mHardreset_Click(object sender, EventArgs e)
		{
			Module1.SetReset(false, false);
			Module1.Sleep(10u);
			Module1.SetReset(true, true);
		}

		/// <summary>
		/// A new modal info window is built from ModInfo each time and disposed once it closes.
		/// </summary>
		private void mInfo_Click(object sender, EventArgs e)
		{
			this.info_form = new InfoForm(this.ModInfo);
			this.info_form.ShowDialog(this.Owner);
			this.info_form.Dispose();
		}

		/// <summary>
		/// Re-syncs menus, radio buttons and status texts with the registry after the setup dialog
		/// closes. Each (int) cast throws when the value is missing.
		/// </summary>
		private void AfterSetup()
		{
			if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidTyp", null) == 0)
			{
				this.mSIDTyp6581.Checked = true;
				this.mSIDTyp8580.Checked = false;
				this.SIDTyp0.Checked = true;
			}
			else
			{
				this.mSIDTyp8580.Checked = true;
				this.mSIDTyp6581.Checked = false;
				this.SIDTyp1.Checked = true;
			}
			if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoTyp", null) == 0)
			{
				this.mStereoSIDTyp6581.Checked = true;
				this.mStereoSIDTyp8580.Checked = false;
			}
			else
			{
				this.mStereoSIDTyp8580.Checked = true;
				this.mStereoSIDTyp6581.Checked = false;
			}
			if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoEnable", null) == 0)
			{
				this.mStereoSID.Enabled = false;
			}
			else
			{
				this.mStereoSID.Enabled = true;
			}
			// Reads the port choices from setup_form, so callers must run this before disposing
			// that form.
			this.SetToolTip_JoySwap(this.setup_form.PortA.SelectedIndex, this.setup_form.PortB.SelectedIndex);
			this.SetRomSetMenue();
			// Example: StereoIO 0 gives (0 + 1696) * 32 = 54272, shown as $D400; StereoIO 1 gives
			// $D420, so each step moves 32 bytes.
			int stereoSidAdresse = ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoIO", null) + 1696) * 32;
			this.StatusLeiste_Stereo.ToolTipText = $"Zweiter SID liegt im IO Bereich: ${stereoSidAdresse:X4}";
			if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoEnable", null) == 0)
			{
				this.StatusLeiste_Stereo.Text = "Stereo SID: Aus";
			}
			else
			{
				this.StatusLeiste_Stereo.Text = "Stereo SID: An";
			}
			// All four checks are cleared first; values outside 0 to 3 leave none checked.
			int vicTyp = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", null);
			this.mMos6569.Checked = false;
			this.mMos8565.Checked = false;
			this.mMos6567R56A.Checked = false;
			this.mMos6567R8.Checked = false;
			switch (vicTyp)
			{
			case 0:
				this.mMos6569.Checked = true;
				break;
			case 1:
				this.mMos8565.Checked = true;
				break;
			case 2:
				this.mMos6567R56A.Checked = true;
				break;
			case 3:
				this.mMos6567R8.Checked = true;
				break;
			}
			this.ScreenshotCounter = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotCounter", null);
			this.ScreenshotTyp = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotTyp", null);
		}

		/// <summary>
		/// Shown modally, so AfterSetup runs only after the dialog closes, and before Dispose
		/// because it reads the dialog's port lists.
		/// </summary>
		private void mSetup_Click(object sender, EventArgs e)
		{
			this.setup_form = new SetupForm(this, this.Size, this.Location);
			this.setup_form.ShowDialog(this.Owner);
			this.AfterSetup();
			this.setup_form.Dispose();
		}

		/// <summary>
		/// Toggles on the registry value rather than the label text. Turning sound on also
		/// re-applies the stored SidCycleExact choice, with 1 meaning on and any other value off.
		/// </summary>
		private void StatusLeiste_SoundEnable_Click(object sender, EventArgs e)
		{
			if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundEnable", null) == 0)
			{
				this.StatusLeiste_SoundEnable.Text = "Sound: An";
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundEnable", 1);
				Module1.SetSoundEmulation(true);
				if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidCycleExact", null) == 1)
				{
					Module1.SetSidCycleExact(true);
				}
				else
				{
					Module1.SetSidCycleExact(false);
				}
			}
			else
			{
				this.StatusLeiste_SoundEnable.Text = "Sound: Aus";
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SoundEnable", 0);
				Module1.SetSoundEmulation(false);
			}
		}

		private void StatusLeiste_SoundEnable_MouseHover(object sender, EventArgs e)
		{
			this.StatusLeiste_SoundEnable.ForeColor = Color.Red;
			this.StatusLeiste_SoundEnable.BackColor = SystemColors.ControlLight;
		}

		private void StatusLeiste_SoundEnable_MouseLeave(object sender, EventArgs e)
		{
			this.StatusLeiste_SoundEnable.ForeColor = Color.Blue;
			this.StatusLeiste_SoundEnable.BackColor = SystemColors.Control;
		}

		/// <summary>
		/// Toggles on the registry value; the stereo type submenu is enabled only while the second
		/// chip is on.
		/// </summary>
		private void StatusLeiste_Stereo_Click(object sender, EventArgs e)
		{
			if ((int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoEnable", null) == 0)
			{
				this.StatusLeiste_Stereo.Text = "Stereo SID: An";
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoEnable", 1);
				Module1.EnableStereoSid(true);
				this.mStereoSID.Enabled = true;
			}
			else
			{
				this.StatusLeiste_Stereo.Text = "Stereo SID: Aus";
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "StereoEnable", 0);
				Module1.EnableStereoSid(false);
				this.mStereoSID.Enabled = false;
			}
		}

		private void StatusLeiste_Stereo_MouseHover(object sender, EventArgs e)
		{
			this.StatusLeiste_Stereo.ForeColor = Color.Red;
			this.StatusLeiste_Stereo.BackColor = SystemColors.ControlLight;
		}

		private void StatusLeiste_Stereo_MouseLeave(object sender, EventArgs e)
		{
			this.StatusLeiste_Stereo.ForeColor = Color.Blue;
			this.StatusLeiste_Stereo.BackColor = SystemColors.Control;
		}

		/// <summary>
		/// Relies on exceptions to create the window lazily: a null field throws
		/// NullReferenceException on Visible, and the handler then builds the window and restores
		/// saved bounds, ignoring any registry error. A window that throws ObjectDisposedException
		/// is recreated without restored bounds.
		/// </summary>
		private void mAssembler_Click(object sender, EventArgs e)
		{
			try
			{
				if (!this.assembler_form.Visible)
				{
					this.assembler_form.Show(this.Owner);
				}
				else
				{
					this.assembler_form.BringToFront();
				}
			}
			catch (NullReferenceException)
			{
				this.assembler_form = new AssemblerForm();
				try
				{
					int pos = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AssemblerFormPos", null);
					int size = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AssemblerFormSize", null);
					this.assembler_form.Location = new Point(pos >> 16, pos & 0xFFFF);
					this.assembler_form.Size = new Size(size >> 16, size & 0xFFFF);
				}
				catch (Exception)
				{
				}
				this.assembler_form.Show(this.Owner);
			}
			catch (ObjectDisposedException)
			{
				this.assembler_form = new AssemblerForm();
				this.assembler_form.Show(this.Owner);
			}
		}

		/// <summary>
		/// Tells the core whether the main window has focus, updated on every activation change.
		/// </summary>
		private void Emu64Form_Activated(object sender, EventArgs e)
		{
			Module1.SetWindowActivated(true);
		}

		private void Emu64Form_Deactivate(object sender, EventArgs e)
		{
			Module1.SetWindowActivated(false);
		}

		/// <summary>
		/// Window state is captured first and then forced to Normal, so FormSizeTemp and
		/// FormPosTemp hold restored bounds; the cursor is hidden for the full-screen period.
		/// </summary>
		private void mVollbild_Click(object sender, EventArgs e)
		{
			if (this.gamebase_form != null)
			{
				this.gamebase_form.NoSreenshotTimer(true);
			}
			this.fullscreen = true;
			this.StateForFullscreen = base.WindowState;
			base.WindowState = FormWindowState.Normal;
			this.FormSizeTemp = this.Size;
			this.FormPosTemp = this.Location;
			Module1.SetFullscreen(true);
			Cursor.Hide();
		}

		/// <summary>
		/// Releasing F12 resets NotScreenshot to false.
		/// </summary>
		private void Emu64Form_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F12)
			{
				this.NotScreenshot = false;
			}
		}

		private void mSidDump_Click(object sender, EventArgs e)
		{
			if (!this.siddump_form.Visible)
			{
				this.siddump_form.Show(this.Owner);
			}
			this.siddump_form.Activate();
		}

		/// <summary>
		/// Acts only on a different set: it swaps check marks, stores the choice, loads four ROM
		/// files from that folder, then hard resets with a 100 ms hold. A failed load is reported
		/// but the reset still runs.
		/// </summary>
		private void RomSetSel_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			if (this.OldRomSetSel != toolStripMenuItem)
			{
				toolStripMenuItem.Checked = true;
				this.OldRomSetSel.Checked = false;
				this.OldRomSetSel = toolStripMenuItem;
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Romset", toolStripMenuItem.Name);
				string path = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Path", null);
				string romset = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Romset", null);
				string romsetPath = path + "ROMSETS\\" + romset + "\\";
				if (!Module1.LoadRoms(romsetPath + "kernal.rom", romsetPath + "basic.rom", romsetPath + "char.rom", romsetPath + "1541.rom"))
				{
					MessageBox.Show("Fehler beim Laden der C64 Roms");
				}
				Module1.SetReset(false, false);
				Module1.Sleep(100u);
				Module1.SetReset(true, true);
			}
		}

		/// <summary>
		/// Writes quick.frz in the freeze folder; a nonzero result means failure.
		/// </summary>
		private void mQuickFreezSave_Click(object sender, EventArgs e)
		{
			if (Module1.SaveFreez((string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "FreezPath", null) + "\\quick.frz") != 0)
			{
				MessageBox.Show("Fehler beim erstellen der Freez Datei", "Emu64 Fehler !!");
			}
		}

		/// <summary>
		/// Setting DirListBox.Path raises its Change event, so DirListBox_Change then stores the
		/// folder and refreshes FileListBox.
		/// </summary>
		private void DriveListBox_TextChanged(object sender, EventArgs e)
		{
			this.DirListBox.Path = this.DriveListBox.Drive;
		}

		private void DirListBox_Change(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AktSIDPath", this.DirListBox.Path);
			this.FileListBox.Path = this.DirListBox.Path;
		}

		/// <summary>
		/// Selections are ignored outside player mode, so browsing there loads nothing.
		/// </summary>
		private void FileListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.sidplayermode)
			{
				this.ChangeSidfile();
			}
		}

		/// <summary>
		/// Clears the track selection, which raises TrackView's SelectedIndexChanged with no item
		/// selected.
		/// </summary>
		private void SidStop_Click(object sender, EventArgs e)
		{
			if (this.TrackView.SelectedItems.Count > 0)
			{
				this.TrackView.SelectedItems[0].Selected = false;
			}
		}

		/// <summary>
		/// Same as mSIDTyp6581_Click minus the radio update, since this click has already checked
		/// SIDTyp0.
		/// </summary>
		private void SIDTyp0_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidTyp", 0);
			Module1.SetSidTyp(false);
			this.mSIDTyp6581.Checked = true;
			this.mSIDTyp8580.Checked = false;
		}

		private void SIDTyp1_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "SidTyp", 1);
			Module1.SetSidTyp(true);
			this.mSIDTyp8580.Checked = true;
			this.mSIDTyp6581.Checked = false;
		}

		private void steckmoduleCTRToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!this.crt_form.Visible)
			{
				this.crt_form.Show(this.Owner);
			}
			this.crt_form.Activate();
		}

		/// <summary>
		/// Removes module and expansion together and resets every expansion item to its
		/// not-inserted state; clearing the label disables this item through
		/// CRTMessage_TextChanged.
		/// </summary>
		private void mCRTRemove_Click(object sender, EventArgs e)
		{
			Module1.RemoveCRT();
			Module1.RemoveREU();
			this.mInstertREU.Enabled = true;
			this.mRemoveREU.Enabled = false;
			this.mLoadREU.Enabled = false;
			this.mSaveREU.Enabled = false;
			this.mClearREU.Enabled = false;
			this.CRTMessage.Text = "";
			this.CRTMessage.ToolTipText = "";
			this.StatusLeite_REUStatus.Visible = false;
		}

		/// <summary>
		/// An empty label disables the removal item; any non-empty text enables it.
		/// </summary>
		private void CRTMessage_TextChanged(object sender, EventArgs e)
		{
			if (this.CRTMessage.Text == "")
			{
				this.mCRTRemove.Enabled = false;
			}
			else
			{
				this.mCRTRemove.Enabled = true;
			}
		}

		private void mLan64_Click(object sender, EventArgs e)
		{
			if (!this.lan64_form.Visible)
			{
				this.lan64_form.Show(this.Owner);
			}
			this.lan64_form.Activate();
		}

		/// <summary>
		/// Hiding also calls KeysAllOff so that keys held on the virtual keyboard are released in
		/// the core.
		/// </summary>
		private void mVKey_Click(object sender, EventArgs e)
		{
			if (!this.virtualkey_form.Visible)
			{
				this.mVKey.Checked = true;
				this.virtualkey_form.Show(this.Owner);
			}
			else
			{
				this.mVKey.Checked = false;
				this.virtualkey_form.Hide();
				this.virtualkey_form.KeysAllOff();
			}
		}

		/// <summary>
		/// Reads both ports, updates the tooltip and registry with them swapped, then hands them to
		/// the core offset by 2. Example: A 3, B 0 become A 0, B 3, so SetJoyA(-2) and SetJoyB(1).
		/// </summary>
		private void mPortSwap_Click(object sender, EventArgs e)
		{
			int portB = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortB", null);
			int portA = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortA", null);
			this.SetToolTip_JoySwap(portB, portA);
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortA", portB);
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamePortB", portA);
			Module1.SetJoyA(portB - 2);
			Module1.SetJoyB(portA - 2);
		}

		/// <summary>
		/// Registry index 0 to 4 pairs with scale 0.65, 0.75, 1.0, 1.2 and 1.4; each handler checks
		/// exactly its own item.
		/// </summary>
		private void VKS65_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeySize", 0);
			this.VKS65.Checked = true;
			this.VKS75.Checked = false;
			this.VKS100.Checked = false;
			this.VKS120.Checked = false;
			this.VKS140.Checked = false;
			this.virtualkey_form.SetSize(0.65f);
		}

		private void VKS75_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeySize", 1);
			this.VKS65.Checked = false;
			this.VKS75.Checked = true;
			this.VKS100.Checked = false;
			this.VKS120.Checked = false;
			this.VKS140.Checked = false;
			this.virtualkey_form.SetSize(0.75f);
		}

		private void VKS100_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeySize", 2);
			this.VKS65.Checked = false;
			this.VKS75.Checked = false;
			this.VKS100.Checked = true;
			this.VKS120.Checked = false;
			this.VKS140.Checked = false;
			this.virtualkey_form.SetSize(1f);
		}

		private void VKS120_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeySize", 3);
			this.VKS65.Checked = false;
			this.VKS75.Checked = false;
			this.VKS100.Checked = false;
			this.VKS120.Checked = true;
			this.VKS140.Checked = false;
			this.virtualkey_form.SetSize(1.2f);
		}

		private void VKS140_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VKeySize", 4);
			this.VKS65.Checked = false;
			this.VKS75.Checked = false;
			this.VKS100.Checked = false;
			this.VKS120.Checked = false;
			this.VKS140.Checked = true;
			this.virtualkey_form.SetSize(1.4f);
		}

		/// <summary>
		/// Toggles key recording. Starting remembers in Module1.VKeyFormWasVisible whether the
		/// virtual keyboard was showing, shows it, clears pressed keys and disables mVKey; stopping
		/// restores that visibility, ends recording and saves KEYMAP.KEY.
		/// </summary>
		private void mKeyLayout_Click(object sender, EventArgs e)
		{
			string daten = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Daten", null);
			if (this.mKeyLayout.Checked)
			{
				this.mVKey.Enabled = true;
				this.mKeyLayout.Checked = false;
				this.virtualkey_form.Visible = Module1.VKeyFormWasVisible;
				this.virtualkey_form.EndKeyRecord();
				Module1.SaveKeymap(daten + "KEYMAP.KEY");
			}
			else
			{
				this.mVKey.Enabled = false;
				this.mKeyLayout.Checked = true;
				Module1.VKeyFormWasVisible = this.virtualkey_form.Visible;
				if (!Module1.VKeyFormWasVisible)
				{
					this.virtualkey_form.Visible = true;
				}
				this.virtualkey_form.KeysAllOff();
				this.virtualkey_form.StartKeyRecord();
			}
		}

		/// <summary>
		/// After confirmation, DEFAULT_KEYMAP.KEY is loaded and immediately saved over KEYMAP.KEY,
		/// so the reset lasts beyond this session.
		/// </summary>
		private void mKeyLayoutReset_Click(object sender, EventArgs e)
		{
			if (DialogResult.Yes == MessageBox.Show("Möchten Sie wirklich die Tastenbelegung\nauf die Standard Belegung zurücksetzen ?", "Achtung!", MessageBoxButtons.YesNo))
			{
				string daten = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Daten", null);
				Module1.LoadKeymap(daten + "DEFAULT_KEYMAP.KEY");
				Module1.SaveKeymap(daten + "KEYMAP.KEY");
			}
		}

		/// <summary>
		/// Opens Emu64.chm from the program folder through the shell's file association; Emu64Path
		/// has to end with a separator.
		/// </summary>
		private void mHandbuch_Click(object sender, EventArgs e)
		{
			string emu64Path = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "Emu64Path", null);
			ProcessStartInfo processStartInfo = new ProcessStartInfo();
			processStartInfo.FileName = emu64Path + "Emu64.chm";
			Process.Start(processStartInfo);
		}

		/// <summary>
		/// Requires a database path and a local games folder. A missing registry value reads as
		/// null, passes the empty-string test, then fails File.Exists and shows the path message.
		/// Otherwise the window is reused or, on any of three exceptions, recreated with saved
		/// bounds only when mLastFensterPos is checked.
		/// </summary>
		private void mGamebase_Click(object sender, EventArgs e)
		{
			string gameBaseDB = null;
			string gamesLocal = null;
			try
			{
				gameBaseDB = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GameBaseDB", null);
				string gameBaseScreens = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GameBaseScreens", null);
				gamesLocal = (string)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GB64GameDownloadLocal", null);
			}
			catch
			{
				MessageBox.Show("Wichtige Emu64 Daten in der Registry fehlen !!\nBitte Installieren Sie Emu64 neu !", "Emu64 Fehler !!");
				return;
			}
			if (gameBaseDB != "" && gamesLocal != "")
			{
				if (!File.Exists(gameBaseDB))
				{
					MessageBox.Show("Der Pfad zur GameBase Datenbank stimmt nicht mehr.\nÜberprüfen Sie bitte ihre Einstellungen.");
					return;
				}
				try
				{
					if (!this.gamebase_form.Visible)
					{
						this.gamebase_form.Visible = true;
						this.gamebase_form.Focus();
					}
					else
					{
						this.gamebase_form.Focus();
					}
				}
				catch (NullReferenceException)
				{
					this.gamebase_form = new GameBaseForm();
					if (this.mLastFensterPos.Checked)
					{
						try
						{
							int pos = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormPos", null);
							int size = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormSize", null);
							this.gamebase_form.Location = new Point(pos >> 16, pos & 0xFFFF);
							this.gamebase_form.Size = new Size(size >> 16, size & 0xFFFF);
						}
						catch (Exception)
						{
						}
					}
					// Gives the new window the port-swap menu item.
					this.gamebase_form.toolstrip = this.mPortSwap;
					this.gamebase_form.Show(this.Owner);
				}
				catch (ObjectDisposedException)
				{
					this.gamebase_form = new GameBaseForm();
					if (this.mLastFensterPos.Checked)
					{
						try
						{
							int pos = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormPos", null);
							int size = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormSize", null);
							this.gamebase_form.Location = new Point(pos >> 16, pos & 0xFFFF);
							this.gamebase_form.Size = new Size(size >> 16, size & 0xFFFF);
						}
						catch (Exception)
						{
						}
					}
					this.gamebase_form.toolstrip = this.mPortSwap;
					this.gamebase_form.Show(this.Owner);
				}
				catch (InvalidOperationException)
				{
					this.gamebase_form = new GameBaseForm();
					if (this.mLastFensterPos.Checked)
					{
						try
						{
							int pos = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormPos", null);
							int size = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "GamebaseFormSize", null);
							this.gamebase_form.Location = new Point(pos >> 16, pos & 0xFFFF);
							this.gamebase_form.Size = new Size(size >> 16, size & 0xFFFF);
						}
						catch (Exception)
						{
						}
					}
					this.gamebase_form.toolstrip = this.mPortSwap;
					this.gamebase_form.Show(this.Owner);
				}
			}
			else if (MessageBox.Show("Es wurde noch keine GameBase64 Datenbank oder das Locale Games Verzeichniss im Emu64 eingetragen.\nOhne diese Einstellungen kann die GameBase64 Funktion nicht genutzt werden.\nMöchten Sie die Einstellungen jetzt vornehmen?", "Emu64 Hinweis ...", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// Opens setup on tab 5 directly, then runs AfterSetup before disposing, as the
				// other setup handlers do.
				this.setup_form = new SetupForm(this, this.Size, this.Location)
				{
					SetupTab =
					{
						SelectedIndex = 5
					}
				};
				this.setup_form.ShowDialog(this.Owner);
				this.AfterSetup();
				this.setup_form.Dispose();
			}
		}

		/// <summary>
		/// The clicked item's Text selects tab 0 to 5; a text matching none of them leaves the
		/// dialog on its default tab.
		/// </summary>
		private void mSetupSel_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
			this.setup_form = new SetupForm(this, this.Size, this.Location);
			if (toolStripMenuItem.Text == "Emulation")
			{
				this.setup_form.SetupTab.SelectedIndex = 0;
			}
			if (toolStripMenuItem.Text == "Sound")
			{
				this.setup_form.SetupTab.SelectedIndex = 1;
			}
			if (toolStripMenuItem.Text == "Grafik")
			{
				this.setup_form.SetupTab.SelectedIndex = 2;
			}
			if (toolStripMenuItem.Text == "Steuerung")
			{
				this.setup_form.SetupTab.SelectedIndex = 3;
			}
			if (toolStripMenuItem.Text == "Lan64")
			{
				this.setup_form.SetupTab.SelectedIndex = 4;
			}
			if (toolStripMenuItem.Text == "GameBase64")
			{
				this.setup_form.SetupTab.SelectedIndex = 5;
			}
			this.setup_form.ShowDialog(this.Owner);
			this.AfterSetup();
			this.setup_form.Dispose();
		}

		private void mPalSetup_Click(object sender, EventArgs e)
		{
			if (!this.pal_setup_form.Visible)
			{
				this.pal_setup_form.Show(this.Owner);
			}
			this.pal_setup_form.Activate();
		}

		/// <summary>
		/// Same removal as mCRTRemove_Click, but only when the label shows something.
		/// </summary>
		private void CRTMessage_Click(object sender, EventArgs e)
		{
			if (this.CRTMessage.Text != "")
			{
				Module1.RemoveCRT();
				Module1.RemoveREU();
				this.mInstertREU.Enabled = true;
				this.mRemoveREU.Enabled = false;
				this.mLoadREU.Enabled = false;
				this.mSaveREU.Enabled = false;
				this.mClearREU.Enabled = false;
				this.CRTMessage.Text = "";
				this.CRTMessage.ToolTipText = "";
				this.StatusLeite_REUStatus.Visible = false;
			}
		}

		private void CRTMessage_MouseHover(object sender, EventArgs e)
		{
			this.CRTMessage.ForeColor = Color.Blue;
			this.CRTMessage.BackColor = SystemColors.ControlLight;
		}

		private void CRTMessage_MouseLeave(object sender, EventArgs e)
		{
			this.CRTMessage.ForeColor = Color.Red;
			this.CRTMessage.BackColor = SystemColors.Control;
		}

		/// <summary>
		/// Enables the load, save, clear and remove items and sets the label text, which also
		/// enables mCRTRemove.
		/// </summary>
		private void mInstertREU_Click(object sender, EventArgs e)
		{
			Module1.InsertREU();
			this.mInstertREU.Enabled = false;
			this.mRemoveREU.Enabled = true;
			this.mLoadREU.Enabled = true;
			this.mSaveREU.Enabled = true;
			this.mClearREU.Enabled = true;
			this.CRTMessage.Text = "REU AKTIV";
			this.CRTMessage.ToolTipText = "Die REU hat 2MB RAM.";
			this.StatusLeite_REUStatus.Visible = true;
		}

		private void mRemoveREU_Click(object sender, EventArgs e)
		{
			Module1.RemoveREU();
			this.mInstertREU.Enabled = true;
			this.mRemoveREU.Enabled = false;
			this.mLoadREU.Enabled = false;
			this.mSaveREU.Enabled = false;
			this.mClearREU.Enabled = false;
			this.CRTMessage.Text = "";
			this.CRTMessage.ToolTipText = "";
			this.StatusLeite_REUStatus.Visible = false;
		}

		/// <summary>
		/// Cancelling the dialog leaves the expansion contents unchanged.
		/// </summary>
		private void mLoadREU_Click(object sender, EventArgs e)
		{
			if (DialogResult.OK == this.OpenREUDialog.ShowDialog())
			{
				Module1.LoadREU(this.OpenREUDialog.FileName);
			}
		}

		private void mSaveREU_Click(object sender, EventArgs e)
		{
			if (DialogResult.OK == this.SaveREUDialog.ShowDialog())
			{
				Module1.SaveREU(this.SaveREUDialog.FileName);
			}
		}

		private void mClearREU_Click(object sender, EventArgs e)
		{
			Module1.ClearREU();
		}

		/// <summary>
		/// The conditions short-circuit: the file dialog opens only after Yes, and StartCPULog runs
		/// only after OK; the error appears only when StartCPULog returns false.
		/// </summary>
		private void mDebugLogginStart_Click(object sender, EventArgs e)
		{
			if (DialogResult.Yes == MessageBox.Show("Bitte beachte, dass das Mitloggen der CPU eine sehr sehr große Textdatei erzeugt.\nEs entstehen ca. 30MB/s. Außerdem könnte die Emulation verlangsamt werden,\nje nach Systemausstattung.\nBitte öffne die erzeugte Textdatei nicht mit einem Standard Editor,\nda diese für so große Dateien ungeeignet sind.\nBenutze professionelle Editoren wie Programmer´s Notepad oder UltraEdit.\n\n Möchtest du fortfahren?", "Achtung!", MessageBoxButtons.YesNo) && DialogResult.OK == this.SaveDebugLoggin.ShowDialog() && !Module1.StartCPULog(this.SaveDebugLoggin.FileName))
			{
				MessageBox.Show("Fehler beim erstellen der Log-Datei!");
			}
		}

		private void mDebugLogginStop_Click(object sender, EventArgs e)
		{
			Module1.StopCPULog();
		}

		/// <summary>
		/// Turning locking on resizes at once to the ratio height. Example: Width 600, ratio 1.43,
		/// ycorrect 86 gives 420 + 86 = 506.
		/// </summary>
		private void mAspectRatio_Click(object sender, EventArgs e)
		{
			if (this.mAspectRatio.Checked)
			{
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AspectRatio", 0);
				this.mAspectRatio.Checked = false;
				this.aspectratio = false;
				return;
			}
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "AspectRatio", 1);
			this.mAspectRatio.Checked = true;
			this.aspectratio = true;
			this.Size = new Size(this.Width, (int)(this.Width * this.heightRatio / this.widthRatio) + this.ycorrect);
		}

		/// <summary>
		/// Only the registry value and check mark change; the restore-on-start logic uses the value
		/// at the next launch.
		/// </summary>
		private void mLastFensterPos_Click(object sender, EventArgs e)
		{
			if (this.mLastFensterPos.Checked)
			{
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "LastWindowPos", 0);
				this.mLastFensterPos.Checked = false;
			}
			else
			{
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "LastWindowPos", 1);
				this.mLastFensterPos.Checked = true;
			}
		}

		/// <summary>
		/// Registry index 0 to 3 maps to SetVicTyp 0, 0, 1, 2; indexes 0 and 1 differ only in
		/// EnabledGreyDot. UpdateWindowSize then fits the form to the panel.
		/// </summary>
		private void mMos6569_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", 0);
			Module1.SetVicTyp(0);
			this.UpdateWindowSize();
			Module1.EnabledGreyDot(false);
			this.mMos6569.Checked = true;
			this.mMos8565.Checked = false;
			this.mMos6567R56A.Checked = false;
			this.mMos6567R8.Checked = false;
		}

		private void mMos8565_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", 1);
			Module1.SetVicTyp(0);
			Module1.EnabledGreyDot(true);
			this.UpdateWindowSize();
			this.mMos6569.Checked = false;
			this.mMos8565.Checked = true;
			this.mMos6567R56A.Checked = false;
			this.mMos6567R8.Checked = false;
		}

		private void mMos6567R56A_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", 2);
			Module1.SetVicTyp(1);
			this.UpdateWindowSize();
			Module1.EnabledGreyDot(false);
			this.mMos6569.Checked = false;
			this.mMos8565.Checked = false;
			this.mMos6567R56A.Checked = true;
			this.mMos6567R8.Checked = false;
		}

		private void mMos6567R8_Click(object sender, EventArgs e)
		{
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", 3);
			Module1.SetVicTyp(2);
			this.UpdateWindowSize();
			Module1.EnabledGreyDot(false);
			this.mMos6569.Checked = false;
			this.mMos8565.Checked = false;
			this.mMos6567R56A.Checked = false;
			this.mMos6567R8.Checked = true;
		}

		/// <summary>
		/// Example: counter 7 gives ScreenshotPath + "\Emu64_0007", with no extension added here;
		/// ScreenshotTyp is passed along with the name.
		/// </summary>
		private void mScreenshot_Click(object sender, EventArgs e)
		{
			string fileName = string.Concat(this.ScreenshotPath, "\\Emu64_", string.Format("{0:D4}", this.ScreenshotCounter));
			Module1.Screenshot(fileName, this.ScreenshotTyp);
			this.ScreenshotCounter++;
			Registry.SetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "ScreenshotCounter", this.ScreenshotCounter);
		}

		/// <summary>
		/// Sets the client area to the panel plus menu and status bar, so Emu64Form_Resize computes
		/// the same panel size back.
		/// </summary>
		private void UpdateWindowSize()
		{
			int width = this.C64ScreenOut.Size.Width;
			int height = this.C64ScreenOut.Size.Height + this.Emu64Menu.Height + this.StatusLeiste.Height;
			this.SetClientSizeCore(width, height);
		}

		/// <summary>
		/// Applies the same registry-to-core mapping as the type handlers: 0 and 1 give 0, 2 gives
		/// 1, 3 gives 2, then fits the window. A missing value defaults to 0.
		/// </summary>
		private void mVideo1zu1_Click(object sender, EventArgs e)
		{
			int sizeTyp = (int)Registry.GetValue("HKEY_CURRENT_USER\\Software\\PELTEREL\\Emu64", "VicTyp", 0);
			if (sizeTyp > 0)
			{
				sizeTyp--;
			}
			Module1.SetVicTyp(sizeTyp);
			this.UpdateWindowSize();
		}
	}
}
