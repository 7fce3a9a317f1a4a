#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Every member is static, so the class serves only as a container and the shown code never creates
/// an instance of it.
/// </summary>
internal class Module1
{
// Merkt sich, ob die virtuelle Tastatur vor dem Aufzeichnen der Tastenbelegung sichtbar war
public static bool VKeyFormWasVisible;

/// <summary>
/// Unless the project compiles with overflow checking, the cast wraps: 4294967295 becomes -1, which
/// Thread.Sleep treats as Timeout.Infinite and blocks forever, while 2147483648 becomes
/// int.MinValue and Thread.Sleep throws ArgumentOutOfRangeException. Values up to 2147483647 pass
/// through unchanged. The calling thread is blocked, so on the UI thread the window stops
/// processing messages for that time.
/// </summary>
public static void Sleep(uint milliseconds)
{
    System.Threading.Thread.Sleep((int)milliseconds);
}

/// <summary>
/// Returns a raw pointer, so callers index it directly in unsafe code with no marshalled copy. No
/// length comes back with it, so how far the caller reads is decided by the caller alone.
/// </summary>
[DllImport("c64.dll", EntryPoint="GetC64RAMPointer")]
public static extern unsafe byte* GetC64RAMPointer();

/// <summary>
/// The three ushort* parameters are written through by the native side, so callers pass addresses
/// of local ushort variables, each holding 0 to 65535. Filename is marshalled as an ANSI string,
/// the DllImport default.
/// </summary>
[DllImport("asm.dll", EntryPoint="ass_assemble")]
public static extern unsafe int ass_assemble(string Filename, byte* RAM, ushort* Startadresse, ushort* Endadresse, ushort* Einsprung);

[DllImport("asm.dll", EntryPoint="ass_release")]
public static extern void ass_release();

/// <summary>
/// arp is an untyped function pointer. If it comes from Marshal.GetFunctionPointerForDelegate, the
/// delegate must stay referenced from managed code for as long as native code may call it, or the
/// garbage collector can reclaim it. The same holds for every void* callback setter below.
/// </summary>
[DllImport("asm.dll", EntryPoint="ass_init")]
public static extern unsafe void ass_init(void* arp);

[DllImport("c64.dll", EntryPoint="WriteEasyFlashCRT")]
public static extern int WriteEasyFlashCRT(string filename);

[DllImport("c64.dll", EntryPoint="GetEasyFlashLED")]
public static extern unsafe void GetEasyFlashLED(bool* status);

[DllImport("c64.dll", EntryPoint="RemoveCRT")]
public static extern void RemoveCRT();

[DllImport("c64.dll", EntryPoint="LoadCRT")]
public static extern int LoadCRT(string filename);

/// <summary>
/// Taking a pointer to C64.CRT_INFO_STRUCT requires it to be an unmanaged type. Its field layout
/// must match what the native side writes, since the bytes are filled in place.
/// </summary>
[DllImport("c64.dll", EntryPoint="GetCRTInfo")]
public static extern unsafe int GetCRTInfo(string filename, C64.CRT_INFO_STRUCT* crtinfo);

[DllImport("c64.dll", EntryPoint="SetEasyFlashJumper")]
public static extern void SetEasyFlashJumper(bool enabled);

[DllImport("c64.dll", EntryPoint="NewEasyFlashCRT")]
public static extern int NewEasyFlashCRT(string filename, string crt_name);

[DllImport("c64.dll", EntryPoint="GetCRTRomBank2Pointer")]
public static extern unsafe byte* GetCRTRomBank2Pointer();

[DllImport("c64.dll", EntryPoint="GetCRTRomBank1Pointer")]
public static extern unsafe byte* GetCRTRomBank1Pointer();

[DllImport("c64.dll", EntryPoint="SetDatasetteCounterNull")]
public static extern void SetDatasetteCounterNull();

[DllImport("c64.dll", EntryPoint="SetDatasetteVolume")]
public static extern void SetDatasetteVolume(double volume);

[DllImport("c64.dll", EntryPoint="LoadTapeImage")]
public static extern bool LoadTapeImage(string filename);

[DllImport("c64.dll", EntryPoint="SetDatasetteFfw")]
public static extern void SetDatasetteFfw(bool enabled);

[DllImport("c64.dll", EntryPoint="SetDatasetteRew")]
public static extern void SetDatasetteRew(bool enabled);

[DllImport("c64.dll", EntryPoint="SetDatasettePlay")]
public static extern void SetDatasettePlay(bool enabled);

[DllImport("c64.dll", EntryPoint="GetDatasettePos")]
public static extern int GetDatasettePos();

[DllImport("c64.dll", EntryPoint="GetDatasetteCounter")]
public static extern int GetDatasetteCounter();

[DllImport("c64.dll", EntryPoint="GetDatasetteMotor")]
public static extern bool GetDatasetteMotor();

[DllImport("c64.dll", EntryPoint="GetFloppyHistory")]
public static extern unsafe ushort* GetFloppyHistory();

[DllImport("c64.dll", EntryPoint="GetC64History")]
public static extern unsafe ushort* GetC64History();

[DllImport("c64.dll", EntryPoint="SaveRAW")]
public static extern int SaveRAW(string filename, ushort start_adresse, ushort end_adresse);

[DllImport("c64.dll", EntryPoint="SavePRG")]
public static extern int SavePRG(string filename, ushort start_adresse, ushort end_adresse);

[DllImport("c64.dll", EntryPoint="SaveDisassembleList")]
public static extern void SaveDisassembleList(string filename, ushort start_adresse, ushort end_adresse);

[DllImport("c64.dll", EntryPoint="DelBreakGroup")]
public static extern void DelBreakGroup(int index);

[DllImport("c64.dll", EntryPoint="AddBreakGroup")]
public static extern int AddBreakGroup();

[DllImport("c64.dll", EntryPoint="UpdateBreakGroup")]
public static extern void UpdateBreakGroup();

/// <summary>
/// hwnd is passed as void*, so callers convert a control's Handle, for example with
/// IntPtr.ToPointer.
/// </summary>
[DllImport("c64.dll", EntryPoint="SetEditLabelText")]
public static extern unsafe void SetEditLabelText(void* hwnd, string @string);

/// <summary>
/// Returns a pointer rather than a marshalled copy, so reads and writes through it act on that
/// memory directly.
/// </summary>
[DllImport("c64.dll", EntryPoint="GetBreakGroup")]
public static extern unsafe C64.BREAK_GROUP* GetBreakGroup(int index);

[DllImport("c64.dll", EntryPoint="WriteFloppyByte")]
public static extern void WriteFloppyByte(ushort adresse, byte wert);

/// <summary>
/// adresse is a ushort, so the whole range 0x0000 to 0xFFFF can be reached and nothing beyond it.
/// wert is a byte from 0 to 255.
/// </summary>
[DllImport("c64.dll", EntryPoint="WriteC64Byte")]
public static extern void WriteC64Byte(ushort adresse, byte wert);

/// <summary>
/// The parsed number comes back through the uint* parameter, so callers pass the address of a local
/// uint. The bool result is marshalled from a four-byte BOOL.
/// </summary>
[DllImport("c64.dll", EntryPoint="StringToUInt")]
public static extern unsafe bool StringToUInt(string @string, uint* integer);

[DllImport("c64.dll", EntryPoint="OneOpcode")]
public static extern void OneOpcode();

[DllImport("c64.dll", EntryPoint="OneZyklus")]
public static extern void OneZyklus();

[DllImport("c64.dll", EntryPoint="SetFloppyCpuReg")]
public static extern unsafe void SetFloppyCpuReg(C64.REG_STRUCT* reg);

[DllImport("c64.dll", EntryPoint="SetC64CpuReg")]
public static extern unsafe void SetC64CpuReg(C64.REG_STRUCT* reg);

[DllImport("c64.dll", EntryPoint="SetDebugMode")]
public static extern void SetDebugMode(bool status);

[DllImport("c64.dll", EntryPoint="GetC64HistoryPointer")]
public static extern byte GetC64HistoryPointer();

[DllImport("c64.dll", EntryPoint="GetMemMap")]
public static extern byte GetMemMap();

[DllImport("c64.dll", EntryPoint="ReadFloppyByte")]
public static extern byte ReadFloppyByte(ushort adresse);

[DllImport("c64.dll", EntryPoint="ReadC64Byte")]
public static extern byte ReadC64Byte(ushort adresse);

/// <summary>
/// cia_reg is filled in place for the given cia_nr, so the caller allocates the struct, typically
/// as a local whose address is taken.
/// </summary>
[DllImport("c64.dll", EntryPoint="GetCIAReg")]
public static extern unsafe void GetCIAReg(C64.CIA_STRUCT* cia_reg, int cia_nr);

[DllImport("c64.dll", EntryPoint="GetCIA2_PB_OUT")]
public static extern unsafe byte* GetCIA2_PB_OUT();

[DllImport("c64.dll", EntryPoint="GetCIA2_PB_IN")]
public static extern unsafe byte* GetCIA2_PB_IN();

[DllImport("c64.dll", EntryPoint="GetCIA2_PA_OUT")]
public static extern unsafe byte* GetCIA2_PA_OUT();

[DllImport("c64.dll", EntryPoint="GetCIA2_PA_IN")]
public static extern unsafe byte* GetCIA2_PA_IN();

[DllImport("c64.dll", EntryPoint="GetCIA1_PB_OUT")]
public static extern unsafe byte* GetCIA1_PB_OUT();

[DllImport("c64.dll", EntryPoint="GetCIA1_PB_IN")]
public static extern unsafe byte* GetCIA1_PB_IN();

[DllImport("c64.dll", EntryPoint="GetCIA1_PA_OUT")]
public static extern unsafe byte* GetCIA1_PA_OUT();

[DllImport("c64.dll", EntryPoint="GetCIA1_PA_IN")]
public static extern unsafe byte* GetCIA1_PA_IN();

[DllImport("c64.dll", EntryPoint="GetIECStatus")]
public static extern unsafe void GetIECStatus(C64.IEC_STRUCT* iec);

[DllImport("c64.dll", EntryPoint="GetFloppyCpuReg")]
public static extern unsafe void GetFloppyCpuReg(C64.REG_STRUCT* reg, C64.IREG_STRUCT* ireg);

/// <summary>
/// Both structs are filled in one call, and the caller must allocate each of them, for example as
/// locals whose addresses are taken.
/// </summary>
[DllImport("c64.dll", EntryPoint="GetC64CpuReg")]
public static extern unsafe void GetC64CpuReg(C64.REG_STRUCT* reg, C64.IREG_STRUCT* ireg);

[DllImport("c64.dll", EntryPoint="EnableDebugAnimation")]
public static extern void EnableDebugAnimation(bool status);

[DllImport("c64.dll", EntryPoint="SetDebugAnimSpeed")]
public static extern void SetDebugAnimSpeed(int speed);

[DllImport("c64.dll", EntryPoint="SetAnimationRefreshProc")]
public static extern unsafe void SetAnimationRefreshProc(void* arp);

[DllImport("video.dll", EntryPoint="Screenshot")]
public static extern void Screenshot(string filename, int typ);

[DllImport("c64.dll", EntryPoint="StopCPULog")]
public static extern void StopCPULog();

[DllImport("c64.dll", EntryPoint="StartCPULog")]
public static extern bool StartCPULog(string filename);

[DllImport("c64.dll", EntryPoint="ClearREU")]
public static extern void ClearREU();

[DllImport("c64.dll", EntryPoint="InsertREU")]
public static extern void InsertREU();

[DllImport("c64.dll", EntryPoint="RemoveREU")]
public static extern void RemoveREU();

[DllImport("c64.dll", EntryPoint="PlaySID")]
public static extern unsafe void PlaySID(int songnr, C64.PSID_STRUCT* psid);

[DllImport("c64.dll", EntryPoint="LoadSID")]
public static extern unsafe int LoadSID(string filename, C64.PSID_STRUCT* psid);

[DllImport("video.dll", EntryPoint="SetFullscreen")]
public static extern void SetFullscreen(bool fullscreen);

[DllImport("c64.dll", EntryPoint="SetWindowActivated")]
public static extern void SetWindowActivated(bool activated);

[DllImport("c64.dll", EntryPoint="GetReuDMAStatus")]
public static extern byte GetReuDMAStatus();

[DllImport("c64.dll", EntryPoint="GetFloppyInfo")]
public static extern unsafe void GetFloppyInfo(C64.FLOPPY_INFO* fi);

[DllImport("c64.dll", EntryPoint="ReleaseC64")]
public static extern void ReleaseC64();

[DllImport("c64.dll", EntryPoint="SaveREU")]
public static extern int SaveREU(string filename);

[DllImport("c64.dll", EntryPoint="SaveKeymap")]
public static extern bool SaveKeymap(string filename);

[DllImport("c64.dll", EntryPoint="SaveFreez")]
public static extern int SaveFreez(string filename);

[DllImport("lan64.dll", EntryPoint="Lan64EmulationStep")]
public static extern void Lan64EmulationStep();

[DllImport("c64.dll", EntryPoint="LoadFreez")]
public static extern unsafe int LoadFreez(string filename, C64.FREEZ_RETURN_STRUCT* freez_return);

[DllImport("c64.dll", EntryPoint="LoadREU")]
public static extern int LoadREU(string filename);

[DllImport("c64.dll", EntryPoint="LoadKeymap")]
public static extern bool LoadKeymap(string filename);

[DllImport("c64.dll", EntryPoint="LoadFloppySounds")]
public static extern int LoadFloppySounds(string motor0_wav, string motor1_wav, string motor2_wav, string stepper0_wav, string stepper1_wav, string stepper2_wav);

[DllImport("c64.dll", EntryPoint="SetSoundEmulation")]
public static extern void SetSoundEmulation(bool enabled);

[DllImport("video.dll", EntryPoint="SetCubeMode")]
public static extern void SetCubeMode(bool cubemode, string xfile);

[DllImport("c64.dll", EntryPoint="SetKeyhookProc")]
public static extern unsafe void SetKeyhookProc(void* khp);

[DllImport("c64.dll", EntryPoint="SetZyklusProc")]
public static extern unsafe void SetZyklusProc(void* zkp);

[DllImport("c64.dll", EntryPoint="SetBreakpointProc")]
public static extern unsafe void SetBreakpointProc(void* bpp);

/// <summary>
/// The same three exports, GetModulRelease, GetModulVersion and GetModulName, are bound from five
/// DLLs. Each DllImport resolves within its own library, so only the managed names need prefixes to
/// tell them apart. A string return is marshalled from a native char pointer into a new managed
/// string.
/// </summary>
[DllImport("sdplayer.dll", EntryPoint="GetModulRelease")]
public static extern string SDPlayerGetModulRelease();

[DllImport("sdplayer.dll", EntryPoint="GetModulVersion")]
public static extern string SDPlayerGetModulVersion();

[DllImport("sdplayer.dll", EntryPoint="GetModulName")]
public static extern string SDPlayerGetModulName();

[DllImport("lan64.dll", EntryPoint="GetModulRelease")]
public static extern string Lan64GetModulRelease();

[DllImport("lan64.dll", EntryPoint="GetModulVersion")]
public static extern string Lan64GetModulVersion();

[DllImport("lan64.dll", EntryPoint="GetModulName")]
public static extern string Lan64GetModulName();

[DllImport("asm.dll", EntryPoint="GetModulRelease")]
public static extern string AssGetModulRelease();

[DllImport("asm.dll", EntryPoint="GetModulVersion")]
public static extern string AssGetModulVersion();

[DllImport("asm.dll", EntryPoint="GetModulName")]
public static extern string AssGetModulName();

[DllImport("video.dll", EntryPoint="GetModulRelease")]
public static extern string VGetModulRelease();

[DllImport("video.dll", EntryPoint="GetModulVersion")]
public static extern string VGetModulVersion();

[DllImport("video.dll", EntryPoint="GetModulName")]
public static extern string VGetModulName();

[DllImport("c64.dll", EntryPoint="GetModulRelease")]
public static extern string C64GetModulRelease();

[DllImport("c64.dll", EntryPoint="GetModulVersion")]
public static extern string C64GetModulVersion();

[DllImport("c64.dll", EntryPoint="GetModulName")]
public static extern string C64GetModulName();

/// <summary>
/// Both window handles cross as void*, so callers take them from control Handle values. The bool
/// result is marshalled from a four-byte BOOL.
/// </summary>
[DllImport("c64.dll", EntryPoint="InitC64")]
public static extern unsafe bool InitC64(void* hwnd, void* hwndF, int y_correction, int samplerate, int puffertime);

[DllImport("c64.dll", EntryPoint="GetAktScancode")]
public static extern byte GetAktScancode();

[DllImport("c64.dll", EntryPoint="EnableExtKeyhook")]
public static extern void EnableExtKeyhook(bool status);

[DllImport("c64.dll", EntryPoint="SetRestore")]
public static extern void SetRestore();

/// <summary>
/// Returns a raw byte pointer, so writing through it changes native memory in place rather than a
/// copy.
/// </summary>
[DllImport("c64.dll", EntryPoint="GetKeyboardTransPointer")]
public static extern unsafe byte* GetKeyboardTransPointer();

[DllImport("c64.dll", EntryPoint="GetKeyMatrixExtPointer")]
public static extern unsafe byte* GetKeyMatrixExtPointer();

[DllImport("lan64.dll", EntryPoint="Lan64Kabeltest")]
public static extern void Lan64Kabeltest();

[DllImport("lan64.dll", EntryPoint="Lan64Break")]
public static extern void Lan64Break();

[DllImport("c64.dll", EntryPoint="LoadPRG")]
public static extern int LoadPRG(string filename);

/// <summary>
/// lan64_struct is passed by address. If native code keeps that pointer after the call, the
/// LAN64.LAN64_STRUCT must stay at a fixed location that long, because a stack local or fixed block
/// holds only while its scope lasts.
/// </summary>
[DllImport("lan64.dll", EntryPoint="Lan64Init")]
public static extern unsafe void Lan64Init(LAN64.LAN64_STRUCT* lan64_struct, void* msg_out);

[DllImport("lan64.dll", EntryPoint="Lan64Release")]
public static extern void Lan64Release();

[DllImport("c64.dll", EntryPoint="SidDumpStop")]
public static extern void SidDumpStop();

[DllImport("c64.dll", EntryPoint="SidDumpStart")]
public static extern bool SidDumpStart(string filename);

[DllImport("video.dll", EntryPoint="SetPalKontrast")]
public static extern void SetPalKontrast(int kontrast);

[DllImport("video.dll", EntryPoint="SetPalScanline")]
public static extern void SetPalScanline(int wert);

[DllImport("video.dll", EntryPoint="SetPalPhaseAltLineOffset")]
public static extern void SetPalPhaseAltLineOffset(int offset);

[DllImport("video.dll", EntryPoint="SetPalHorizontalBlurUV")]
public static extern void SetPalHorizontalBlurUV(int blurw);

[DllImport("video.dll", EntryPoint="SetPalHorizontalBlurY")]
public static extern void SetPalHorizontalBlurY(int blurw);

[DllImport("video.dll", EntryPoint="SetPalHelligkeit")]
public static extern void SetPalHelligkeit(int helligkeit);

/// <summary>
/// The setting is a byte, so it is limited to 0 to 255, unlike the int settings around it.
/// </summary>
[DllImport("video.dll", EntryPoint="SetPalSaturation")]
public static extern void SetPalSaturation(byte suration);

[DllImport("video.dll", EntryPoint="SetHWFilter")]
public static extern void SetHWFilter(bool filter_winmode, bool filter_fullscreen);

[DllImport("c64.dll", EntryPoint="EnabledGreyDot")]
public static extern void EnabledGreyDot(bool enabled);

[DllImport("c64.dll", EntryPoint="SetVicTyp")]
public static extern void SetVicTyp(int typ);

[DllImport("c64.dll", EntryPoint="SetVideoFSStretch")]
public static extern void SetVideoFSStretch(bool enabled);

[DllImport("video.dll", EntryPoint="SetVideoDoubleSize")]
public static extern void SetVideoDoubleSize(bool wm, bool fs);

[DllImport("c64.dll", EntryPoint="NewJoyScan")]
public static extern void NewJoyScan();

[DllImport("video.dll", EntryPoint="SetPal")]
public static extern void SetPAL(bool wm, bool fs);

[DllImport("video.dll", EntryPoint="SetVSync")]
public static extern void SetVSync(bool vsync_winmode, bool vsync_fullscreen);

[DllImport("c64.dll", EntryPoint="SetFloppySoundEnable")]
public static extern void SetFloppySoundEnable(bool status);

[DllImport("lan64.dll", EntryPoint="Lan64SetLoopCount")]
public static extern void Lan64SetLoopCount(int loopcount);

[DllImport("lan64.dll", EntryPoint="Lan64SetTimeout")]
public static extern void Lan64SetTimeout(int timeout);

[DllImport("c64.dll", EntryPoint="EnableExtZyklus")]
public static extern void EnableExtZyklus(bool status);

[DllImport("lan64.dll", EntryPoint="Lan64SetEmulation")]
public static extern void Lan64SetEmulation(bool status);

/// <summary>
/// lpt_adresse is a signed 16-bit short, so a port base above 32767 needs an unchecked cast to fit.
/// For example, 0xC000 (49152) becomes -16384.
/// </summary>
[DllImport("lan64.dll", EntryPoint="Lan64SetLPT")]
public static extern void Lan64SetLPT(short lpt_adresse);

[DllImport("c64.dll", EntryPoint="SetSoundParameter")]
public static extern void SetSoundParameter(int samplerate, int puffertime);

[DllImport("c64.dll", EntryPoint="SetReset")]
public static extern void SetReset(bool status, bool statusHR);

/// <summary>
/// The four ROM paths go as ANSI strings. Characters the system code page can't represent are not
/// preserved, so such paths may not resolve on the native side.
/// </summary>
[DllImport("c64.dll", EntryPoint="LoadRoms")]
public static extern bool LoadRoms(string kernalrom, string basicrom, string charrom, string dos1541rom);

[DllImport("c64.dll", EntryPoint="SetJoyKeys")]
public static extern void SetJoyKeys(int port, byte hoch, byte runter, byte links, byte rechts, byte feuer);

/// <summary>
/// Both parameters are written through by the native side, so callers pass addresses of a local
/// byte and a local one-byte bool.
/// </summary>
[DllImport("c64.dll", EntryPoint="CheckScanCode")]
public static extern unsafe void CheckScanCode(byte* scancode, bool* status);

[DllImport("c64.dll", EntryPoint="StartScanCodeScanning")]
public static extern void StartScanCodeScanning();

[DllImport("c64.dll", EntryPoint="SetSidFilter")]
public static extern void SetSidFilter(bool enabled);

[DllImport("c64.dll", EntryPoint="SetSidCycleExact")]
public static extern void SetSidCycleExact(bool enabled);

[DllImport("c64.dll", EntryPoint="SetStereoSidIO")]
public static extern void SetStereoSidIO(ushort adresse);

[DllImport("c64.dll", EntryPoint="SetStereoSidTyp")]
public static extern void SetStereoSidTyp(bool typ);

[DllImport("c64.dll", EntryPoint="EnableStereoSid")]
public static extern void EnableStereoSid(bool status);

[DllImport("c64.dll", EntryPoint="SetSidTyp")]
public static extern void SetSidTyp(bool typ);

[DllImport("c64.dll", EntryPoint="SetFloppyGA")]
public static extern void SetFloppyGA(byte ga);

[DllImport("c64.dll", EntryPoint="SetFloppyEmulation")]
public static extern void SetFloppyEmulation(bool enabled);

[DllImport("video.dll", EntryPoint="SetFullscreenMode")]
public static extern void SetFullscreenMode(int x, int y, int bit, int hz);

[DllImport("video.dll", EntryPoint="SetC64Palette")]
public static extern void SetC64Palette(int palnr);

[DllImport("c64.dll", EntryPoint="SetFloppySoundVolume")]
public static extern void SetFloppySoundVolume(double volume);

[DllImport("c64.dll", EntryPoint="SetJoyB")]
public static extern bool SetJoyB(int Nummer);

[DllImport("c64.dll", EntryPoint="SetJoyA")]
public static extern bool SetJoyA(int Nummer);

/// <summary>
/// vmode is written in place through the pointer for the plain int index nr.
/// </summary>
[DllImport("video.dll", EntryPoint="GetVMode")]
public static extern unsafe void GetVMode(int nr, VIDEOOUT.VMODE_STRUCT* vmode);

[DllImport("video.dll", EntryPoint="GetVModeAnzahl")]
public static extern int GetVModeAnzahl();

[DllImport("c64.dll", EntryPoint="GetJoyName")]
public static extern string GetJoyName(int nummer);

[DllImport("c64.dll", EntryPoint="GetJoyAnzahl")]
public static extern int GetJoyAnzahl();

[DllImport("c64.dll", EntryPoint="SetEmuSpeed")]
public static extern void SetEmuSpeed(int frameskip);

[DllImport("lan64.dll", EntryPoint="Lan64EasyTrans")]
public static extern bool Lan64EasyTrans(string filename, bool del);

[DllImport("c64.dll", EntryPoint="ZipExtractFile")]
public static extern bool ZipExtractFile(int index, string filename, string dest);

[DllImport("c64.dll", EntryPoint="AutoC64Load")]
public static extern int AutoC64Load(string filename);

[DllImport("c64.dll", EntryPoint="ExportPRG")]
public static extern bool ExportPRG(int index, string filename);

[DllImport("c64.dll", EntryPoint="LoadDiskImage")]
public static extern bool LoadDiskImage(string filename);

[DllImport("c64.dll", EntryPoint="ZipClose")]
public static extern void ZipClose();

[DllImport("c64.dll", EntryPoint="ZipGetFileName")]
public static extern string ZipGetFileName(int index);

[DllImport("c64.dll", EntryPoint="ZipOpen")]
public static extern bool ZipOpen(string filename);

[DllImport("c64.dll", EntryPoint="ZipGetFileAnzahl")]
public static extern int ZipGetFileAnzahl(string filename);

[DllImport("c64.dll", EntryPoint="UnLoadDiskImage")]
public static extern void UnLoadDiskImage();

[DllImport("c64.dll", EntryPoint="SetFloppyWriteProtected")]
public static extern void SetFloppyWriteProtected(bool wp);

[DllImport("c64.dll", EntryPoint="LoadPRGFromD64")]
public static extern void LoadPRGFromD64(string c64_filename, int command);

/// <summary>
/// Returns a pointer for index num rather than a copy, so its fields are read with -&gt; in unsafe
/// code.
/// </summary>
[DllImport("c64.dll", EntryPoint="GetD64FileInfo")]
public static extern unsafe C64.D64_FILES* GetD64FileInfo(int num);

[DllImport("c64.dll", EntryPoint="GetD64FileAnzahl")]
public static extern int GetD64FileAnzahl();

[DllImport("c64.dll", EntryPoint="GetD64Name")]
public static extern string GetD64Name();

[DllImport("c64.dll", EntryPoint="CreateDiskImage")]
public static extern bool CreateDiskImage(string filename, string diskname, string diskid);

/// <summary>
/// Windows Forms needs the UI thread in a single-threaded apartment for OLE features such as the
/// clipboard and drag and drop.
/// </summary>
[STAThread]
internal static int Main(string[] args)
{
    // Must run before any window is created, or controls already built keep the unthemed look.
    Application.EnableVisualStyles();
    // Throws InvalidOperationException if any window already exists, which is why it comes before
    // the controller starts. false makes GDI-based TextRenderer drawing the default for controls.
    Application.SetCompatibleTextRenderingDefault(false);
    // The command-line arguments are handed on unchanged, and the controller instance is not kept
    // after Run returns.
    new SingleInstanceController().Run(args);
    // The exit code is 0 whenever Run returns normally. Only an exception escaping Main changes
    // the outcome.
    return 0;
}
}
