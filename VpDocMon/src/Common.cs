/*
 * Holds the document monitor's process-wide state in static fields that the forms and mark
 * controls read and write, and fills the settings through WinDLL.VpsGetConfig. ConfigInit reads
 * the view, toolbar-mask, paper, printer and device-size values, each with the default given at
 * its call. SetButtons then turns the group masks into per-button disabled flags, so it has to run
 * after ConfigInit. GetInt also falls back to its default when the text is not an integer.
 */
using System;
using System.Text;
using System.Drawing.Printing;

namespace VpDocMon
{
    // The document monitor's state and its settings from config.ini ([VpDocMon], [VpsAgent], [PrintFile]).
    static partial class Common
    {
	public enum WindState
	{
	    MAXUMIZED,
	    NORMAL,
	    CLIENT
	}

	public static MainForm theForm;
	public static OnTheFlyCtrl myCtrl;
	public static MarkTextCtrl myTextCtrl;

	public static int Cmd;
	public static int Param1;
	public static int Param2;
	public static string AppFrom;
	public static bool WaitAck = false;
	public static bool bStopCallback = false;
	public static bool bShowImgArrived = false;
	/// <summary>
	/// An int set from a character literal, so it starts at 67, the code of 'C'.
	/// </summary>
	public static int vsVpadState = 'C';
	public static bool bVpadStateChanged = false;

	public static bool bLoadFromFile = false;
	public static bool bInPainting = false;
	public static bool bImageLoaded = false;
	public static bool bSplShown = false;
	public static bool bPageSetInProcess = false;
	public static int iThePage = 0;
	public static int iCurPage = 0;
	public static int iLastPage = 0;
	public static bool bIsVpadBusy = false;
	public static bool bWasBusy = false;
	public static bool bDocChanged = false;

	public static WindState WinSize = WindState.MAXUMIZED;
	public static int BmpWidth = 0;
	public static int BmpHeight = 0;
	public static bool bFitPage = true;
	public static bool bFitWidth = false;
	public static bool bPortPage = true;
	public static bool bLandPage = false;
	public static bool bSplitPage = false;
	public static bool bShowLog = false;
	public static bool bShowShape = false;
	public static bool bShowMarkText = false;
	public static bool bAutoClose = false;
	public static bool bDontApproveUnchanged = false;
	public static bool bIsExpertMode = false;
	public static bool bIsFullScreen = false;
	public static bool bIsLogShown = false;
	public static bool bIsToolbarShown = true;
	public static bool bIsLeftSideToolbar = false;
	public static int iInitZoom = 100;
	public static string AdvFolder = "";

	public static string PrintName = "";
	public static bool PrintSet = false;
	public static PaperSize PapSize;
	public static bool PageSet = false;
	public static bool PageLand = false;
	public static int iCopies = 1;
	public static bool bUseDefPrt = false;
	/// <summary>
	/// Resolved against the application's base directory when Common is first initialised, not
	/// against the current directory.
	/// </summary>
	public static string sPrintProgram = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vprintpdf.exe");

	public static int iPrintSaveGroup;
	public static int iOrientGroup;
	public static int iPageGroup;
	public static int iZoomGroup;
	public static int iInfoGroup;

	public static bool bArchiveButDisabled = false;
	public static bool bPrintPageButDisabled = false;
	public static bool bQuickPrintButDisabled = false;
	public static bool bPortraitButDisabled = false;
	public static bool bLandscapeButDisabled = false;
	public static bool bSplitButDisabled = false;
	public static bool bPgUpButDisabled = false;
	public static bool bPgDnButDisabled = false;
	public static bool bZoomOutButDisabled = false;
	public static bool bZoomInButDisabled = false;
	public static bool bFitWidthButDisabled = false;
	public static bool bFitPageButDisabled = false;
	public static bool bSigWizButDisabled = false;
	public static bool bMarkTextButDisabled = false;
	public static bool bCommTreeButDisabled = false;
	public static bool bCustomButDisabled = false;
	public static bool bSSListButDisabled = false;
	public static bool bBrowseButDisabled = false;
	public static bool bConfButDisabled = false;
	public static bool bInfoButDisabled = false;
	public static bool bExitButDisabled = false;
	public static bool bValidButDisabled = false;

	private static string Get(string section, string key, string def)
	{
	    // Only the first len bytes are decoded, with Encoding.Default; a negative len, or one
	    // above 512, makes GetString throw ArgumentOutOfRangeException.
	    byte[] buf = new byte[512];
	    int len = WinDLL.VpsGetConfig(section, key, def, buf, buf.Length);
	    return Encoding.Default.GetString(buf, 0, len);
	}

	private static int GetInt(string section, string key, int def)
	{
	    int value;
	    // Text that isn't a whole integer, such as "150%" or an empty value, yields def, so
	    // Zoom=150% gives iInitZoom 100.
	    return int.TryParse(Get(section, key, Convert.ToString(def)), out value) ? value : def;
	}

	public static void ConfigInit()
	{
	    string sWidth, sHeight;

	    bPortPage = Get("VpDocMon", "Portrait", "1") == "1";
	    bLandPage = Get("VpDocMon", "Landscape", "0") == "1";
	    // Landscape wins: Portrait=1 with Landscape=1 gives landscape only, while Portrait=0 with
	    // Landscape=0 leaves both flags false.
	    if (bLandPage)
		bPortPage = false;
	    bFitPage = Get("VpDocMon", "FitPage", "1") == "1";
	    // FitWidth counts only when FitPage is not "1", so at most one of the two fit modes is on.
	    bFitWidth = !bFitPage && Get("VpDocMon", "FitWidth", "0") == "1";
	    iInitZoom = GetInt("VpDocMon", "Zoom", 100);
	    bShowLog = Get("VpDocMon", "ShowLog", "0") == "1";
	    bDontApproveUnchanged = Get("VpDocMon", "DontApprIfNotChg", "0") == "1";
	    // The |= keeps a true value set elsewhere; ShowTopmost=0 never clears it.
	    bShowTopMost |= Get("VpDocMon", "ShowTopmost", "0") == "1";
	    bAutoClose = Get("VpDocMon", "AutoClose", "0") == "1";
	    bShowShape = Get("VpDocMon", "ShowMarker", "0") == "1";
	    bIsLeftSideToolbar = Get("VpDocMon", "LeftTB", "0") == "1";
	    bIsToolbarShown = Get("VpDocMon", "ShowTB", "1") == "1";
	    // Only the exact text Expert turns expert mode on; "expert" or any other value leaves it
	    // off.
	    bIsExpertMode = Get("VpDocMon", "SigWizMode", "Regular") == "Expert";
	    switch (Get("VpDocMon", "WindowSize", "Max"))
	    {
		case "Norm": WinSize = WindState.NORMAL; break;
		case "Cln": WinSize = WindState.CLIENT; break;
		default: WinSize = WindState.MAXUMIZED; break;
	    }
	    // The defaults set every bit SetButtons reads except 0x40 in ZoomGroup and InfoGroup: 63
	    // is 0x3F, so the mark-text and custom buttons start disabled unless the configuration
	    // sets that bit.
	    iPrintSaveGroup = GetInt("VpDocMon", "PrintSaveGroup", 31);
	    iOrientGroup = GetInt("VpDocMon", "OrientGroup", 7);
	    iPageGroup = GetInt("VpDocMon", "PageGroup", 7);
	    iZoomGroup = GetInt("VpDocMon", "ZoomGroup", 63);
	    iInfoGroup = GetInt("VpDocMon", "InfoGroup", 63);

	    AdvFolder = Get("VpsAgent", "AdvFolder", "");

	    string PapName = Get("PrintFile", "PaperName", "");
	    // PageSet records whether PaperName itself is non-empty; when it isn't, the name comes
	    // from DefaultPaperName, with A4 as its default.
	    PageSet = PapName.Length > 0;
	    if (!PageSet)
		PapName = Get("PrintFile", "DefaultPaperName", "A4");
	    PapSize = new PaperSize();
	    // RawKind 1 is PaperKind.Letter and 9 is PaperKind.A4; only the exact name Letter picks 1,
	    // so A4, Legal or "letter" all become A4.
	    PapSize.RawKind = PapName.Equals("Letter") ? 1 : 9;
	    // Any text except "0" turns landscape on, an empty value included.
	    PageLand = Get("PrintFile", "PageLand", "0") != "0";
	    PrintName = Get("PrintFile", "PrintName", "");
	    PrintSet = PrintName.Length > 0;
	    iCopies = GetInt("PrintFile", "Copies", 1);
	    bUseDefPrt = Get("PrintFile", "UseDefPrt", "0") == "1";

	    WinDLL.VpsGetDeviceSize(out sWidth, out sHeight);
	    // TryParse leaves 0 in the field when the device size text is not an integer.
	    int.TryParse(sWidth, out BmpWidth);
	    int.TryParse(sHeight, out BmpHeight);
	}

	// The toolbar bit masks of config.ini [VpDocMon] (as VPortCfg writes them) hide the buttons whose bit is clear.
	public static void SetButtons()
	{
	    // A button is disabled when its bit is clear; PrintSaveGroup=5 (binary 101), for example,
	    // keeps archive and quick print but disables print page.
	    bArchiveButDisabled = (iPrintSaveGroup & 0x1) == 0;
	    bPrintPageButDisabled = (iPrintSaveGroup & 0x2) == 0;
	    bQuickPrintButDisabled = (iPrintSaveGroup & 0x4) == 0;
	    bPortraitButDisabled = (iOrientGroup & 0x1) == 0;
	    bLandscapeButDisabled = (iOrientGroup & 0x2) == 0;
	    // The split button is disabled whatever the configuration says.
	    bSplitButDisabled = true;
	    bPgUpButDisabled = (iPageGroup & 0x1) == 0;
	    bPgDnButDisabled = (iPageGroup & 0x2) == 0;
	    bZoomOutButDisabled = (iZoomGroup & 0x1) == 0;
	    bZoomInButDisabled = (iZoomGroup & 0x2) == 0;
	    bFitWidthButDisabled = (iZoomGroup & 0x8) == 0;
	    bFitPageButDisabled = (iZoomGroup & 0x10) == 0;
	    bSigWizButDisabled = (iZoomGroup & 0x20) == 0;
	    bMarkTextButDisabled = (iZoomGroup & 0x40) == 0;
	    bCommTreeButDisabled = (iInfoGroup & 0x1) == 0;
	    bConfButDisabled = (iInfoGroup & 0x2) == 0;
	    bInfoButDisabled = (iInfoGroup & 0x4) == 0;
	    bExitButDisabled = (iInfoGroup & 0x8) == 0;
	    bSSListButDisabled = (iInfoGroup & 0x10) == 0;
	    bBrowseButDisabled = (iInfoGroup & 0x20) == 0;
	    bCustomButDisabled = (iInfoGroup & 0x40) == 0;
	}
    }
}
