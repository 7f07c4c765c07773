/*
 * Keeps the program's configuration as public static fields of Common and moves it between those
 * fields and the ini store through WinDLL. LoadIni reads the store section by section and turns
 * each value into a string, a bool (for most keys true only when the first byte is '1') or an int.
 * It then calls SetButtons to expand the five button bitmasks into per-button disabled flags.
 * Other code reads and edits the fields between load and save. SaveIni runs the reverse path:
 * SetButtonMasks rebuilds the masks from the flags, every field is written back, and the apply and
 * restore buttons of theForm are disabled, so theForm must be set before saving.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Management;
using Configuration;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using ConfigurationControlTest;

namespace Configuration
{
	/// <summary>
	/// Every member is static, so the whole process shares one configuration. Nothing here locks
	/// the fields, so a load and a save run on whichever thread calls them and should not overlap.
	/// </summary>
	public static class Common
	{
		//this file defines how the loading of the ini file is done - static

		public static string sServIp = "";
		public static string sAltServIp = "";
		public static string sTmpFolder = "";
        /// <summary>
        /// This initializer only holds until LoadIni runs. The read default there is "100", so a
        /// missing Port key yields "100", not "1760".
        /// </summary>
        public static string sServPort = "1760";
		public static string sAddOutMasks = "";
		/// <summary>
		/// Filled from KeepAlive in the VPilotCln section. The KeepAlive key of the VpsAgent
		/// section goes to sUsbKA instead, so the two must not be confused when adding keys.
		/// </summary>
		public static string sKeepAl = "60";

        /// <summary>
        /// For an administrator, LoadIni may replace this and several other folder paths with a
        /// single space. SaveIni then skips writing those keys under matching conditions, so the
        /// placeholder never reaches the store.
        /// </summary>
        public static string sInFold = "";
        public static string sOutFold = "";
        public static string sInBackFold = "";
        public static string sOutBackFold = "";
        public static string sAdvFold = "";
        public static string sAdvSrcFold = "";
        /// <summary>
        /// Loaded and saved only when bIsAdmin is true, together with sAdvSrcFold, from the
        /// SyncFold section.
        /// </summary>
        public static bool   bAdvSyncHide = false;
        public static string sStorFold = "";
		public static string sTemplFold = "";
		public static string sLogFold = "";
		public static string sSwdWspFold = "";
        /// <summary>
        /// Starts true, and LoadIni only ever clears it, when BackUpIn begins with '0'. Any other
        /// stored value keeps the current setting, so a later LoadIni never sets it back to true by
        /// itself. bBackOutBox works the same way.
        /// </summary>
        public static bool bBackInBox = true;
        public static bool bInboxCombineComp = false;
        public static bool bOutboxCombineComp = false;
        public static bool bLogFoldCombineComp = false;
        public static bool bLogToFile = false;
        public static bool bGetVPadLog = false;
        public static bool bCommonInbox = false;
        public static bool bBackUsFormat = false;
        public static bool bBackOutBox = true;
        public static bool bReportCounter = false;
        public static bool bDisableUploading = false;
        public static bool bDisableClock = false;

        public static string sWsUrl = "";
		/// <summary>
		/// Taken from WinDLL at the start of LoadIni and never written back to the store by
		/// SaveIni.
		/// </summary>
		public static bool bIsLite = false;
		public static bool bIsWine = false;
		/// <summary>
		/// Not assigned in this class. LoadIni and SaveIni both branch on it, so it must hold its
		/// final value before LoadIni runs, or the blanked folder fields and the keys SaveIni skips
		/// will not line up.
		/// </summary>
		public static bool bIsAdmin = false; 
		public static string sOnConnect = "";
		public static string sOnCancel = "";
		public static modless myDial = null;
		
		/// <summary>
		/// Dereferenced without a null check at the end of SaveIni.
		/// </summary>
		public static MainForm theForm;

        public static bool bDisableInboxScan = false; 

		/// <summary>
		/// SaveIni first sets this to the value of bKeepOrg, so after a save the two always agree.
		/// </summary>
		public static bool bSyletorInt = false;
		
		/// <summary>
		/// sMellavioWsAdr is read only while this is true, and it is written only while this is
		/// true.
		/// </summary>
		public static bool bMellavioInt = false;
		public static string sMellavioWsAdr = "";

		public static bool bKeepOrg = false;
		public static string sPagePerDoc = "";
		public static string sOrgFileExt = "";
		public static string sLogFileSize = "";

		/// <summary>
		/// SaveIni clears WereChanges after a completed write. If WereErrors is true, the next
		/// SaveIni call resets it and writes nothing.
		/// </summary>
		public static bool WereChanges = false;
		public static bool WereErrors = false;
		public static bool DoExit = false;

		
		public static bool AgentSysTray = false;
		public static bool AgentRunMinim = false;
		public static bool AgentShowCalibr = false;
		public static bool VPadShowCancel = false;
		public static bool UseLogView = false;
		/// <summary>
		/// LoadIni clamps this to the range 0 to 2.
		/// </summary>
		public static int AgentPrintSav = 0;
		public static bool AgentAutoLaunch = false;
		public static bool VPrintClnPause = false;
		public static bool AgentPrintNoVPad = false;
		public static bool UseLpd = false;
		public static bool KeepLastDoc = false;
		public static bool bCompNameOnly = false;
        public static bool bCompNamePref = false;
        public static bool AgentKeepDocName = false;
        public static bool FMKeepDocName = false;
        public static bool AgentKeepFullName = false;
        public static bool AgentAutoRename = false;

		public static bool FastScreen = false;

		/// <summary>
		/// The width and height defaults here match the read defaults in LoadIni (768 wide, 1024
		/// high).
		/// </summary>
		public static string sBmpHeight = "1024";
		public static string sBmpWidth = "768";
		public static string sBmpBit = "24";
		public static string sInkColor = "black";

		public static string sCaption = "VpDocMon";

		public static string sUsbKA = "60"; //index
		public static string sDocType = "TIFF"; //index

		/// <summary>
		/// Parsed with Convert.ToInt32 in LoadIni, so a stored value that is not a number throws
		/// and ends the load early.
		/// </summary>
		public static int iSigBoxMode = 0;

		public static bool bEnableScreenSaver = false;
		public static string sScreenSaveTime = "60"; //index

		public static string sPrinterName = "";
		public static string sPaperName = "";
		public static string sPrintRes = "";
		public static string sNumCopies = "1";
		public static bool bDefPrinter = false;
		public static bool bUseSrcPdf = false;
		public static bool bUseHrtImg = false;

		public static bool bDontCheckPrt = false;
		public static bool bNoPrintSel = false;
		
		public static string VPrintRes = "";
		public static string VPrintZoom = "";
		public static string VPrintPaperType = "";
		public static string VPapWidth = "";
		public static string VPapHeight = "";
		public static string VPrintRotate = "";
		public static string VPrintKeepLand = "";
		public static string VPrintSharp = "";
		public static string VPrintFit = "";
		public static string VPrintConvert = "";
		public static string VPrintAndrComp = "";
		public static string VPrintKeepTemp = "";
		public static string VPrintTempInbox = "";

		public static string VPadBrowseUrl = "";
		public static string PDFPrint = "";
        public static string sVPcPDFHandle = "";
		public static bool VPadShowKeypad = true;

		/// <summary>
		/// After LoadIni, exactly one of bPortrait, bLandscape and bSplit is true.
		/// </summary>
		public static bool bPortrait = false;
		public static bool bLandscape = false;
		public static bool bSplit = false;
		/// <summary>
		/// After LoadIni, at most one of bFitPage and bFitWidth is true, and both may be false.
		/// </summary>
		public static bool bFitPage = false;
		public static bool bFitWidth = false;
		public static bool bShowLog = false;
		public static bool bShowDoc = false;
		public static bool bDontApprIfNotChg = false;
		public static bool bShowTopmost = false;
		public static bool bAutoClose = false;
		public static bool bShowMarker = false;
		public static bool bShowDocOnly = false;

		public static bool bLeftSideTB = false;
		public static bool bShowTB = false;

		/// <summary>
		/// Holds the display text ("Maximized", "Normal Window", "Optimized Window"), not the short
		/// form kept in the store. LoadIni and SaveIni translate between the two.
		/// </summary>
		public static string WindowSize = "";
		/// <summary>
		/// LoadIni narrows this to "Regular" or "Expert".
		/// </summary>
		public static string SigWizMode = "";
		public static string sZoom = "";

		public static string sVpadIp = "";
		public static string sVpadPort = "";
		public static string sAutoSuspend = "";
		public static string sAutoSuspendUSB = "";

        public static string sUsbAutoRecv = "";

		/// <summary>
		/// Kept as the text "0" or "1" rather than as a bool. SaveIni writes it only when
		/// bVpadUseIp is true.
		/// </summary>
		public static string sNetTrc = "";
		public static bool bVpadUseIp = false;
		public static bool bLedTurnOff = false;
		public static bool bHideCert = false;
		public static bool bLimitScrolling = false;
		public static bool bLeftEdge = false;
		public static bool bDisableApproval = false;
		public static bool bPromptReady = false;
		public static bool bScrollAllPages = false;
		public static bool bApproveOnlyModified = false;
		public static bool bDesktopCapture = false;
		public static bool bCapturePortrait = false;
		public static bool bSingleCapture = false;
		public static bool bDocForward = false;
		public static bool bDontConnect = false;
		public static bool bWorkAsSyst = false;
		public static bool bSysClean = false;
		public static bool bMultiRoundSigning = false;
		public static bool bSingleForServer = false;
		public static bool bAutoRunFM = false;
		public static bool bShowFM_GUI = false;
		/// <summary>
		/// Stored under the key NetIndex in the VpsAgent section.
		/// </summary>
		public static string sTolIndex = "1";
		public static string sDiscTo = "20";
		public static string sThickIndex = "4";
		public static string sSignTO = "2";
		public static string sSignPts = "50";
		/// <summary>
		/// Read and written as decimal text. Like iSigBoxMode, a value that is not a number stops
		/// LoadIni at that key.
		/// </summary>
		public static int penStyle = 5;
		public static int maxWidth = 7;
		public static bool bDocNameChange = false;

		/// <summary>
		/// The VpChkFold values are read for every user, but SaveIni writes them only for an
		/// administrator.
		/// </summary>
		public static string sMonitFolder = "";
		public static string sChkPdfPrint = "";
		public static string sChkRunExe = "";
		public static string sChkRunClear = "";
		public static string sChkFileExclude = "";

		public static bool bCleanupInbox = false;
		public static bool bCleanupOutbox = false;
		public static bool bCleanupIdle = false;
		public static string sCleanHours = "1";
		public static string sCleanMinutes = "1";
		/// <summary>
		/// Flag paired with the sCleanHours and sCleanMinutes text values, which stay strings and
		/// are not range-checked here.
		/// </summary>
		public static bool bSetCleanHours = true;
		public static string sCleanHoursOut = "1";
		public static string sCleanMinutesOut = "1";
		public static bool bSetCleanHoursOut = true;

		/// <summary>
		/// Five per-group bitmasks in which a set bit means the matching button is enabled. LoadIni
		/// reads them as numbers, SetButtons expands them into the bXxxButDisabled flags, and
		/// SetButtonMasks rebuilds them from those flags before saving. As ints with no initializer
		/// they start at 0, which SetButtons treats as every button disabled.
		/// </summary>
		public static int iPrintSaveGroup;
		public static int iOrientGroup;
		public static int iPageGroup;
		public static int iZoomGroup;
		public static int iInfoGroup;

		/// <summary>
		/// Per-button flags derived from the masks. SetButtons only ever sets them to true and
		/// never back to false.
		/// </summary>
		public static bool bArchiveButDisabled = false;
		public static bool bLastUnsignButDisabled = false;
		public static bool bLastSignButDisabled = false;
		public static bool bPortraitButDisabled = false;
		public static bool bLandscapeButDisabled = false;
		public static bool bSplitButDisabled = false;
		public static bool bPgUpButDisabled = false;
		public static bool bPgDnButDisabled = false;
		public static bool bPgNumButDisabled = false;
		public static bool bZoomOutButDisabled = false;
		public static bool bZoomInButDisabled = false;
		public static bool bZoomShowDisabled = false;
		public static bool bFitWidthButDisabled = false;
		public static bool bFitPageButDisabled = false;
		public static bool bSigWizButDisabled = false;
		public static bool bMarkTextButDisabled = false;
		public static bool bCommTreeButDisabled = false;
		public static bool bCustActButDisabled = false;
		public static bool bSSListButDisabled = false;
		public static bool bConfButDisabled = false;
		public static bool bInfoButDisabled = false;
		public static bool bExitButDisabled = false;

		/// <summary>
		/// Controlled by iBrowseBit in iInfoGroup.
		/// </summary>
		public static bool bBrowseButDisabled = false;

        /// <summary>
        /// Set at the end of LoadIni according to whether vpcheckfold.exe exists in the application
        /// folder.
        /// </summary>
        public static bool bShowTablet = false;

		/// <summary>
		/// Bit values repeat from group to group because each set applies to one mask only. These
		/// three belong to iPrintSaveGroup; the sets that follow belong to iOrientGroup,
		/// iPageGroup, iZoomGroup and iInfoGroup in turn.
		/// </summary>
		public const int iButSaveBit = 0x1;
		public const int iLastUnsignBit = 0x2;
		public const int iLastSignBit = 0x4;

		/// <summary>
		/// Bits of iOrientGroup. iSplitBit is kept set by SetButtonMasks but is never tested by
		/// SetButtons.
		/// </summary>
		public const int iPortraitBit = 0x1;
		public const int iLandscapeBit = 0x2;
		public const int iSplitBit = 0x4;

		/// <summary>
		/// Bits of iPageGroup.
		/// </summary>
		public const int iPgUpBit = 0x1;
		public const int iPgDnBit = 0x2;
		public const int iPgNumBit = 0x4;
		
		/// <summary>
		/// Bits of iZoomGroup. Together the seven values make 0x7F (127).
		/// </summary>
		public const int iZoomOutBit = 0x1;
		public const int iZoomInBit = 0x2;
		public const int iZoomShowBit = 0x4;
		public const int iFitWidthBit = 0x8;
		public const int iFitPageBit = 0x10;
		public const int iSigWizBit = 0x20;
		public const int iMarkTextBit = 0x40;

		/// <summary>
		/// Bits of iInfoGroup. Together they make 0x7F (127), and iCustTreeBit drives
		/// bCustActButDisabled.
		/// </summary>
		public const int iCommTreeBit = 0x1;
		public const int iConfBit = 0x2;
		public const int iInfoBit = 0x4;
		public const int iExitBit = 0x8;
		public const int iSSListBit = 0x10;
		public const int iBrowseBit = 0x20;
		public const int iCustTreeBit = 0x40;

		/// <summary>
		/// Turns each cleared bit into a disabled flag. For example, iZoomGroup 63 (0x3F) has every
		/// zoom bit up to 0x20 set but not iMarkTextBit (0x40), so only bMarkTextButDisabled
		/// becomes true. Flags for set bits are left as they are, so a flag that is already true
		/// stays true. LoadIni calls this at its end, after the masks have been read or have failed
		/// to be read.
		/// </summary>
		public static void SetButtons()
		{
			// The default PrintSaveGroup of 31 (0x1F) has bits 0x1, 0x2 and 0x4 set, so none of
			// these three buttons is disabled by default.
			if((iPrintSaveGroup & iButSaveBit)==0)
			{
				bArchiveButDisabled = true;
			}

			if((iPrintSaveGroup & iLastUnsignBit)==0)
			{
				bLastUnsignButDisabled = true;
			}

			if((iPrintSaveGroup & iLastSignBit)==0)
			{
				bLastSignButDisabled = true;
			}

			// The default OrientGroup of 7 keeps both the portrait and the landscape buttons
			// enabled.
			if((iOrientGroup & iPortraitBit)==0)
			{
				bPortraitButDisabled = true;
			}

			if((iOrientGroup & iLandscapeBit)==0)
			{
				bLandscapeButDisabled = true;
			}
			// The split button is disabled whatever iOrientGroup holds, because iSplitBit is not
			// tested.
			bSplitButDisabled = true;

			if((iPageGroup & iPgUpBit)==0)
			{
				bPgUpButDisabled = true;
			}

			if((iPageGroup & iPgDnBit)==0)
			{
				bPgDnButDisabled = true;
			}

			if((iPageGroup & iPgNumBit)==0)
			{
				bPgNumButDisabled = true;
			}

			if((iZoomGroup & iZoomOutBit)==0)
			{
				bZoomOutButDisabled = true;
			}

			if((iZoomGroup & iZoomInBit)==0)
			{
				bZoomInButDisabled = true;
			}

			if((iZoomGroup & iZoomShowBit)==0)
			{
				bZoomShowDisabled = true;
			}

			if((iZoomGroup & iFitWidthBit)==0)
			{
				bFitWidthButDisabled = true;
			}

			if((iZoomGroup & iFitPageBit)==0)
			{
				bFitPageButDisabled = true;
			}

			if((iZoomGroup & iSigWizBit)==0)
			{
				bSigWizButDisabled = true;
			}

			if((iZoomGroup & iMarkTextBit)==0)
			{
				bMarkTextButDisabled = true;
			}

			// With the default InfoGroup of 63, every bit here is set except iCustTreeBit (0x40),
			// so only bCustActButDisabled becomes true.
			if((iInfoGroup & iCommTreeBit)==0)
			{
				bCommTreeButDisabled = true;
			}

			// The tree bit drives the custom-action flag; SetButtonMasks uses the same pairing in
			// reverse.
			if((iInfoGroup & iCustTreeBit)==0)
			{
				bCustActButDisabled = true;
			}

			if((iInfoGroup & iSSListBit)==0)
			{
				bSSListButDisabled = true;
			}

			if((iInfoGroup & iBrowseBit)==0)
			{
				bBrowseButDisabled = true;
			}

			if((iInfoGroup & iConfBit)==0)
			{
				bConfButDisabled = true;
			}

			if((iInfoGroup & iInfoBit)==0)
			{
				bInfoButDisabled = true;
			}

			if((iInfoGroup & iExitBit)==0)
			{
				bExitButDisabled = true;
			}

		}

		/// <summary>
		/// Inverse of SetButtons. Each mask starts with all its bits set, and the bit of every
		/// disabled button is cleared. Loading ZoomGroup 63 and saving it unchanged gives 0x7F
		/// &amp; ~0x40 = 63 again, so an unedited round trip is stable. InfoGroup 63 likewise comes
		/// back as 63. This method changes only the masks, never the flags.
		/// </summary>
		public static void SetButtonMasks()
		{
			// Bits 3 and 4 (8 and 16) have no button flag here and are always written set. The
			// all-enabled value is therefore 31, and even with all three buttons disabled the
			// saved mask is 24.
			iPrintSaveGroup = iButSaveBit | iLastUnsignBit | iLastSignBit | (1<<3) | (1<<4);

			if(bArchiveButDisabled==true) 
			{
				iPrintSaveGroup &= ~iButSaveBit;
			}

			if(bLastUnsignButDisabled==true) 
			{
				iPrintSaveGroup &= ~iLastUnsignBit;
			}

			if(bLastSignButDisabled==true) 
			{
				iPrintSaveGroup &= ~iLastSignBit;
			}

			// iSplitBit is always kept set, so OrientGroup is saved as 7 when both portrait and
			// landscape are enabled, even though SetButtons always disables the split button.
			iOrientGroup = iPortraitBit | iLandscapeBit | iSplitBit;

			if(bPortraitButDisabled==true)
			{
				iOrientGroup &= ~iPortraitBit;
			}

			if(bLandscapeButDisabled==true)
			{
				iOrientGroup &= ~iLandscapeBit;
			}

			// All three page bits give 7; for example, a disabled page-number button alone gives 7
			// & ~4 = 3.
			iPageGroup = iPgUpBit | iPgDnBit | iPgNumBit;

			if(bPgUpButDisabled==true)
			{
				iPageGroup &= ~iPgUpBit;
			}

			if(bPgDnButDisabled==true)
			{
				iPageGroup &= ~iPgDnBit;
			}

			if(bPgNumButDisabled==true)
			{
				iPageGroup &= ~iPgNumBit;
			}

			// All seven zoom bits give 0x7F (127). This can be higher than the read default of 63,
			// because that default has iMarkTextBit clear.
			iZoomGroup = iZoomOutBit | iZoomInBit | iZoomShowBit | iFitWidthBit | iFitPageBit | iSigWizBit | iMarkTextBit; 

			if(bZoomOutButDisabled==true)
			{
				iZoomGroup &= ~iZoomOutBit;
			}
	
			if(bZoomInButDisabled==true)
			{
				iZoomGroup &= ~iZoomInBit;
			}

			if(bZoomShowDisabled==true)
			{
				iZoomGroup &= ~iZoomShowBit;
			}
	
			if(bFitWidthButDisabled==true)
			{
				iZoomGroup &= ~iFitWidthBit;
			}

			if(bFitPageButDisabled==true)
			{
				iZoomGroup &= ~iFitPageBit;
			}
	
			if(bSigWizButDisabled==true)
			{
				iZoomGroup &= ~iSigWizBit;
			}

			if(bMarkTextButDisabled==true)
			{
				iZoomGroup &= ~iMarkTextBit;
			}

			// All seven bits give 0x7F (127). The custom-action flag clears iCustTreeBit, which
			// matches the pairing in SetButtons.
			iInfoGroup = iCommTreeBit | iConfBit | iInfoBit | iExitBit | iSSListBit | iBrowseBit | iCustTreeBit;

			if(bCommTreeButDisabled==true)
			{
				iInfoGroup &= ~iCommTreeBit;
			}

			if(bCustActButDisabled==true)
			{
				iInfoGroup &= ~iCustTreeBit;
			}

			if(bSSListButDisabled==true)
			{
				iInfoGroup &= ~iSSListBit;
			}

			if(bBrowseButDisabled==true)
			{
				iInfoGroup &= ~iBrowseBit;
			}

			if(bConfButDisabled==true)
			{
				iInfoGroup &= ~iConfBit;
			}

			if(bInfoButDisabled==true)
			{
				iInfoGroup &= ~iInfoBit;
			}

			if(bExitButDisabled==true)
			{
				iInfoGroup &= ~iExitBit;
			}

		}

		/// <summary>
		/// Fills every field from the store. Each WinDLL.VpsGetConfig call takes a section, a key,
		/// a default text, the shared buffer and a size limit, and its return value is used as the
		/// byte count to decode. All reads sit in one try block. The first exception, such as
		/// non-numeric text passed to Convert.ToInt32, shows a message box and skips every later
		/// key, so those fields keep their previous values. The vpcheckfold.exe check and
		/// SetButtons still run after the catch.
		/// </summary>
		public static void LoadIni()
		{
			FileInfo myFI;
			// One 512-byte buffer is reused for every key. Each size limit passed below is at most
			// 300, so every read fits. Most flag checks look only at byte 0.
			Byte[] iniFile = new Byte[512];
			
			string section, tmpStr;
			int length;
			string eDevName;
			// Reused for every text value. Each read clears it with Remove(0, Length) before
			// appending; without that step, the previous value would be prefixed to the new one.
			StringBuilder strHelp = new StringBuilder();

            try
            {
                // The device name is used only as the default of VPrint/VPrintPaper further down,
                // so this read must come first.
                eDevName = WinDLL.VpsGetDeviceName();
                bIsLite = WinDLL.VpsIsLiteVersion();
                // For this device family, the device name is reduced to a paper size. Only the
                // second compared name yields "Letter", and every other name yields "A4". Other
                // devices keep the raw name as the paper default.
                if (WinDLL.IsVPAD1000())
                {
                    if (eDevName.ToUpper().Equals("MELTEZA VPAD"))
                        eDevName = "A4";
                    else if (eDevName.ToUpper().Equals("ZIGNATURE PAD"))
                        eDevName = "Letter";
                    else
                        eDevName = "A4";
                }

				//read the form for ip, port, keepalive in []
				section = "General";
				// Text values decoded with Encoding.Default keep the non-ASCII characters of the
				// system code page. The later ASCII decodes turn any byte above 127 into '?', so
				// paths use the Default decoding.
				length = WinDLL.VpsGetConfig(section, "IP address", "127.0.0.1", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sServIp = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "IsWine", "0", iniFile, 20);
				// Boolean pattern used throughout: true only when the first byte is '1'. So "1",
				// "10" and "1x" all count as true, while everything else, including "0" and
				// "true", counts as false.
				if(iniFile[0] == '1')
					bIsWine = true;
				else
					bIsWine = false;

                // This read is limited to 300 bytes and decoded as ASCII, unlike the
                // General-section text values around it.
                length = WinDLL.VpsGetConfig(section, "VPcPDFHandle", "", iniFile, 300);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                sVPcPDFHandle = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "AltIpAddr", "127.0.0.1", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sAltServIp = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "TmpFolder", "", iniFile, 300);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sTmpFolder = strHelp.ToString();

				// Limit of 6 bytes, which fits any port number of up to five digits.
				length = WinDLL.VpsGetConfig(section, "Port", "100", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sServPort = strHelp.ToString();
			 
				length = WinDLL.VpsGetConfig(section, "AddOutMasks", "", iniFile, 30);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sAddOutMasks = strHelp.ToString();
				if (sAddOutMasks.Length == 0)	//Reports by default
				{
					sAddOutMasks = "*.xml;";
				}

				length = WinDLL.VpsGetConfig(section, "VPortalURL", "", iniFile, 256);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sWsUrl = strHelp.ToString();

				// Flags in the General section from here to Minim use a "0" default, so a missing
				// key means off.
				length = WinDLL.VpsGetConfig(section, "ReportCounter", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bReportCounter = true;
				else
					bReportCounter = false;
				
				length = WinDLL.VpsGetConfig(section, "DisableUploadToVPortal", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bDisableUploading = true;
				else
					bDisableUploading = false;

                length = WinDLL.VpsGetConfig(section, "DisableInboxScan", "0", iniFile, 6);
                if (iniFile[0] == '1')
                    bDisableInboxScan = true;
                else
                    bDisableInboxScan = false;

                length = WinDLL.VpsGetConfig(section, "SysTray", "0", iniFile, 6);
				if(iniFile[0] == '1')
					AgentSysTray = true;
				else
					AgentSysTray = false;

				length = WinDLL.VpsGetConfig(section, "Minim", "0", iniFile, 6);
				if(iniFile[0] == '1')
					AgentRunMinim = true;
				else
					AgentRunMinim = false;

				// These four flags come from the VpsAgent section with an empty default. They feed
				// the administrator checks on ImageFolder, LogFolder and DataFolder below, so they
				// must be read before those folders.
				length = WinDLL.VpsGetConfig("VpsAgent", "InboxCombineComp", "", iniFile, 20);
				if(iniFile[0] == '1')
					bInboxCombineComp = true;
				else
					bInboxCombineComp = false;

				length = WinDLL.VpsGetConfig("VpsAgent", "LogFoldCombineComp", "", iniFile, 20);
				if(iniFile[0] == '1')
					bLogFoldCombineComp = true;
				else
					bLogFoldCombineComp = false;

				length = WinDLL.VpsGetConfig("VpsAgent", "OutboxCombineComp", "", iniFile, 20);
				if(iniFile[0] == '1')
					bOutboxCombineComp = true;
				else
					bOutboxCombineComp = false;

				length = WinDLL.VpsGetConfig("VpsAgent", "CommonInbox", "", iniFile, 20);
				if(iniFile[0] == '1')
					bCommonInbox = true;
				else
					bCommonInbox = false;

				// OnConnect and OnCancel are read from VpsAgent as text of up to 255 bytes, and
				// SaveIni writes them back to the same section.
				length = WinDLL.VpsGetConfig("VpsAgent", "OnConnect", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sOnConnect = strHelp.ToString();

				length = WinDLL.VpsGetConfig("VpsAgent", "OnCancel", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sOnCancel = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "ImageFolder", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sInFold = strHelp.ToString();
				// An administrator gets a single-space placeholder instead of the inbox path,
				// unless inbox combine or common inbox is on. SaveIni uses the same condition to
				// decide whether to write ImageFolder.
				if (bIsAdmin == true)
				{
					if (bInboxCombineComp == false && bCommonInbox == false)
						sInFold = " ";
				}

				length = WinDLL.VpsGetConfig(section, "LogFolder", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sLogFold = strHelp.ToString();
				// Same pattern for the log folder, governed by bLogFoldCombineComp only.
				if (bIsAdmin == true)
				{
					if(bLogFoldCombineComp==false)
						sLogFold = " ";
				}

				length = WinDLL.VpsGetConfig(section, "LogToFile", "0", iniFile, 255);
				if(iniFile[0] == '1')
					bLogToFile = true;
				else
					bLogToFile = false;

				length = WinDLL.VpsGetConfig(section, "GetVPadLog", "0", iniFile, 255);
				if(iniFile[0] == '1')
					bGetVPadLog = true;
				else
					bGetVPadLog = false;

				length = WinDLL.VpsGetConfig(section, "TemplFolder", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sTemplFold = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "SwdWorkspace", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sSwdWspFold = strHelp.ToString();
				// An administrator always gets the placeholder here, and SaveIni writes
				// SwdWorkspace only for a non-administrator.
				if (bIsAdmin == true)
				{
					sSwdWspFold = " ";
				}

				length = WinDLL.VpsGetConfig(section, "StorageFolder", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sStorFold = strHelp.ToString();


				length = WinDLL.VpsGetConfig(section, "DataFolder", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sOutFold = strHelp.ToString();
				// DataFolder is kept for an administrator if any of the three combine or common
				// flags is on. SaveIni writes it back under either of its two administrator
				// conditions, which together match this one.
				if (bIsAdmin == true)
				{
					if (bInboxCombineComp == false && bCommonInbox == false && bOutboxCombineComp == false)
						sOutFold = " ";
				}

				length = WinDLL.VpsGetConfig(section, "UseLpd", "0", iniFile, 6);
				if(iniFile[0] == '1')
					UseLpd = true;
				else
					UseLpd = false;

				// KeepLastDoc defaults to on when the key is missing, unlike most flags in this
				// section.
				length = WinDLL.VpsGetConfig(section, "KeepLastDoc", "1", iniFile, 6);
				if(iniFile[0] == '1')
					KeepLastDoc = true;
				else
					KeepLastDoc = false;

				length = WinDLL.VpsGetConfig(section, "CompNameOnly", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bCompNameOnly = true;
				else
					bCompNameOnly = false;

                length = WinDLL.VpsGetConfig(section, "CompNamePref", "0", iniFile, 6);
                if (iniFile[0] == '1')
                    bCompNamePref = true;
                else
                    bCompNamePref = false;

				length = WinDLL.VpsGetConfig(section, "SyletorInt", "", iniFile, 255);
				if(iniFile[0] == '1')
					bSyletorInt = true;
				else
					bSyletorInt = false;
				// KeepOrgFile only matters when SyletorInt is '1'. It then sets both bKeepOrg and
				// bSyletorInt, so SyletorInt=1 with KeepOrgFile=0 ends with both false. When
				// SyletorInt is not '1', bKeepOrg and sOrgFileExt keep their earlier values.
				if(bSyletorInt == true)
				{
					length = WinDLL.VpsGetConfig(section, "KeepOrgFile", "", iniFile, 255);
					if(iniFile[0] == '1')
					{
						bKeepOrg = true;
						bSyletorInt = true;
						sOrgFileExt = "HRT";
					}
					else
					{
						bKeepOrg = false;
						bSyletorInt = false;
						sOrgFileExt = "";
					}
					// In both branches, the extension set just above is overwritten by OrgFileExt,
					// whose default is "HRT".
					length = WinDLL.VpsGetConfig(section, "OrgFileExt", "HRT", iniFile, 255);
					strHelp.Remove(0, strHelp.Length);
					strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
					sOrgFileExt = strHelp.ToString();
				}

				length = WinDLL.VpsGetConfig(section, "LogFileSize", "1000000", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sLogFileSize = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "MellavioInt", "0", iniFile, 255);
				if(iniFile[0] == '1')
					bMellavioInt = true;
				else
					bMellavioInt = false;
				// The address is read only when the flag is on; otherwise sMellavioWsAdr keeps its
				// previous value.
				if(bMellavioInt == true)
				{
					length = WinDLL.VpsGetConfig("Net", "WsAddress", "wshost.example:50500", iniFile, 255);
					strHelp.Remove(0, strHelp.Length);
					strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
					sMellavioWsAdr = strHelp.ToString();
				}

        
		   
				// The section changes. KeepAlive here is a different key from VpsAgent/KeepAlive,
				// which is read into sUsbKA further down.
				section = "VPilotCln";
				length = WinDLL.VpsGetConfig(section, "KeepAlive", "60", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sKeepAl = strHelp.ToString();
        
				//non-cmd
				section = "VpsAgent";
				// From here, short numeric and keyword values are decoded as ASCII.
				length = WinDLL.VpsGetConfig(section, "BmpWidth", "768", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sBmpWidth = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "BmpHeight", "1024", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sBmpHeight = strHelp.ToString();

                // Kept as text with a 20-byte limit and not interpreted here.
                length = WinDLL.VpsGetConfig(section, "USBAutoRecovery", "0", iniFile, 20);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                sUsbAutoRecv = strHelp.ToString();
                
				length = WinDLL.VpsGetConfig(section, "BmpBits", "24", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sBmpBit = strHelp.ToString();
				// A zero-length result still falls back to "24", which covers a key that exists
				// but is blank.
				if (sBmpBit.Length == 0)
				{
					sBmpBit = "24";
				}

				// The 6-byte limit leaves room for "black" (5 bytes). A blank value falls back to
				// "black".
				length = WinDLL.VpsGetConfig(section, "InkColor", "black", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sInkColor = strHelp.ToString();
				if (sInkColor.Length == 0)
				{
					sInkColor = "black";
				}

				length = WinDLL.VpsGetConfig(section, "ShowCalibr", "0", iniFile, 6);
				if(iniFile[0] == '1')
					AgentShowCalibr = true;
				else
					AgentShowCalibr = false;

				// CleanupInbox and CleanupIdle default to on, and CleanupOutbox defaults to off.
				length = WinDLL.VpsGetConfig(section, "CleanupInbox", "1", iniFile, 6);
				if(iniFile[0] == '1')
					bCleanupInbox = true;
				else
					bCleanupInbox = false;

				length = WinDLL.VpsGetConfig(section, "CleanupIdle", "1", iniFile, 6);
				if(iniFile[0] == '1')
					bCleanupIdle = true;
				else
					bCleanupIdle = false;

				length = WinDLL.VpsGetConfig(section, "CleanupOutbox", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bCleanupOutbox = true;
				else
					bCleanupOutbox = false;

				length = WinDLL.VpsGetConfig(section, "SetCleanHours", "1", iniFile, 6);
				if(iniFile[0] == '1')
					bSetCleanHours = true;
				else
					bSetCleanHours = false;

				// CleanHours and CleanMinutes stay text, and an empty result falls back to "3" and
				// "10". The outbox pair below falls back to "72" and "1440".
				length = WinDLL.VpsGetConfig(section, "CleanHours", "3", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sCleanHours = strHelp.ToString();
				if (sCleanHours.Length == 0)
				{
					sCleanHours = "3";
				}

				length = WinDLL.VpsGetConfig(section, "CleanMinutes", "10", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sCleanMinutes = strHelp.ToString();
				if (sCleanMinutes.Length == 0)
				{
					sCleanMinutes = "10";
				}

				length = WinDLL.VpsGetConfig(section, "SetCleanHoursOut", "1", iniFile, 6);
				if(iniFile[0] == '1')
					bSetCleanHoursOut = true;
				else
					bSetCleanHoursOut = false;

				length = WinDLL.VpsGetConfig(section, "CleanHoursOut", "72", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sCleanHoursOut = strHelp.ToString();
				if (sCleanHoursOut.Length == 0)
				{
					sCleanHoursOut = "72";
				}

				length = WinDLL.VpsGetConfig(section, "CleanMinutesOut", "1440", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sCleanMinutesOut = strHelp.ToString();
				if (sCleanMinutesOut.Length == 0)
				{
					sCleanMinutesOut = "1440";
				}

				length = WinDLL.VpsGetConfig(section, "VPadShowCancel", "0", iniFile, 6);
				if(iniFile[0] == '1')
					VPadShowCancel = true;
				else
					VPadShowCancel = false;

				length = WinDLL.VpsGetConfig(section, "UseLogView", "0", iniFile, 6);
				if(iniFile[0] == '1')
					UseLogView = true;
				else
					UseLogView = false;

            
				// The read default "20" differs from the field initializer "60". Once LoadIni
				// reaches this read, the initializer no longer applies.
				length = WinDLL.VpsGetConfig(section, "KeepAlive", "20", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sUsbKA = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "DoScreenSave", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bEnableScreenSaver = true;
				else
					bEnableScreenSaver = false;

				length = WinDLL.VpsGetConfig(section, "ScreenSaveTime", "60", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sScreenSaveTime = strHelp.ToString();

				// Limit of 5 bytes. SaveIni compares this field with "PDF" exactly, so any other
				// text, including "pdf", is saved with the *.tif output mask.
				length = WinDLL.VpsGetConfig(section, "DocType", "TIFF", iniFile, 5);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sDocType = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "SigBoxMode", "0", iniFile, 5);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				// Convert.ToInt32 throws on empty or non-numeric text such as "" or "a", which
				// jumps to the catch and skips every later key. PenStyle and MaxWidth below behave
				// the same way.
				iSigBoxMode = Convert.ToInt32(tmpStr);

				length = WinDLL.VpsGetConfig("VpsAgent", "PenStyle", "5", iniFile, 5);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				penStyle = Convert.ToInt32(tmpStr);

				length = WinDLL.VpsGetConfig("VpsAgent", "MaxWidth", "7", iniFile, 5);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				maxWidth = Convert.ToInt32(tmpStr);

				length = WinDLL.VpsGetConfig(section, "InBackPath", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sInBackFold = strHelp.ToString();
				// An administrator gets the placeholder for both backup paths, and SaveIni writes
				// InBackPath and OutBackPath only for a non-administrator.
				if (bIsAdmin == true)
				{
					sInBackFold = " ";
				}

				length = WinDLL.VpsGetConfig(section, "OutBackPath", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sOutBackFold = strHelp.ToString();
				if (bIsAdmin == true)
				{
					sOutBackFold = " ";
				}

				length = WinDLL.VpsGetConfig(section, "AdvFolder", "", iniFile, 255);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				sAdvFold = strHelp.ToString();
				// Only an administrator loads the SyncFold pair, and SaveIni writes it under the
				// same condition.
				if (bIsAdmin == true)
				{
				    length = WinDLL.VpsGetConfig("SyncFold", "SourceFolder", "", iniFile, 255);
				    strHelp.Remove(0, strHelp.Length);
				    strHelp.Append( System.Text.Encoding.Default.GetChars(iniFile, 0, length) );
				    sAdvSrcFold = strHelp.ToString();

				    length = WinDLL.VpsGetConfig("SyncFold", "HideSync", "0", iniFile, 255);
				    // This is the only place where the returned length is tested: a zero-length
				    // result turns hiding off without looking at the buffer.
				    if (length > 0)
				    {
				        if(iniFile[0] == '1')
				            bAdvSyncHide = true;
				        else
				            bAdvSyncHide = false;
				    }
				    else
				        bAdvSyncHide = false;
				}
				length = WinDLL.VpsGetConfig(section, "BackUpIn", "", iniFile, 20);
				// Only a leading '0' clears the flag; anything else leaves the current value,
				// which starts as true. BackUpOut follows the same rule.
				if(iniFile[0] == '0')
					bBackInBox = false;

				length = WinDLL.VpsGetConfig(section, "BackUpOut", "", iniFile, 20);
				if(iniFile[0] == '0')
					bBackOutBox = false;

				// BackUsDate and DisableClock use the opposite test: only a leading '0' means
				// false, so any other first byte sets them to true.
				length = WinDLL.VpsGetConfig(section, "BackUsDate", "0", iniFile, 20);
				if(iniFile[0] == '0')
					bBackUsFormat = false;
				else
					bBackUsFormat = true;
			
				length = WinDLL.VpsGetConfig(section, "DisableClock", "0", iniFile, 20);
				if(iniFile[0] == '0')
					bDisableClock = false;
				else
					bDisableClock = true;
			
				//non-cmd

				length = WinDLL.VpsGetConfig(section, "PrintSav", "0", iniFile, 6);
				// The first byte becomes a digit by subtracting '0' and is then clamped. '1' gives
				// 1; '7' gives 7, clamped to 2; 'A' gives 17, clamped to 2; a space gives -16,
				// clamped to 0. Only the first character counts, so "12" gives 1.
				AgentPrintSav = Convert.ToInt32(iniFile[0] - '0');
				if(AgentPrintSav < 0)
					AgentPrintSav = 0;
				if(AgentPrintSav > 2)
					AgentPrintSav = 2;
			
				length = WinDLL.VpsGetConfig(section, "LaunchSav", "0", iniFile, 6);
				if(iniFile[0] == '1')
					AgentAutoLaunch = true;
				else
					AgentAutoLaunch = false;

				length = WinDLL.VpsGetConfig(section, "VPrintClnPause", "0", iniFile, 6);
				if(iniFile[0] == '1')
					VPrintClnPause = true;
				else
					VPrintClnPause = false;

				length = WinDLL.VpsGetConfig(section, "FastScreen", "0", iniFile, 6);
				if(iniFile[0] == '1')
					FastScreen = true;
				else
					FastScreen = false;

				length = WinDLL.VpsGetConfig(section, "PrintNoVPad", "0", iniFile, 6);
				if(iniFile[0] == '1')
					AgentPrintNoVPad = true;
				else
					AgentPrintNoVPad = false;

				length = WinDLL.VpsGetConfig(section, "KeepDocName", "0", iniFile, 6);
				if(iniFile[0] == '1')
					AgentKeepDocName = true;
				else
					AgentKeepDocName = false;

				length = WinDLL.VpsGetConfig(section, "FMKeepDocName", "0", iniFile, 6);
				if(iniFile[0] == '1')
					FMKeepDocName = true;
				else
					FMKeepDocName = false;

				length = WinDLL.VpsGetConfig(section, "KeepFullName", "0", iniFile, 6);
				if(iniFile[0] == '1')
					AgentKeepFullName = true;
				else
					AgentKeepFullName = false;

				// AutoRename defaults to on when the key is missing.
				length = WinDLL.VpsGetConfig(section, "AutoRename", "1", iniFile, 6);
				if(iniFile[0] == '1')
					AgentAutoRename = true;
				else
					AgentAutoRename = false;

                // From here on, flags in this section are tested through strHelp[0] instead of the
                // buffer. A zero-length result leaves strHelp empty, indexing it throws, and the
                // catch block ends the load.
                section = "VpDocMon";
			    length = WinDLL.VpsGetConfig(section, "Portrait", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                // Portrait and Landscape are resolved so that exactly one of bPortrait, bLandscape
                // and bSplit is true afterwards. Landscape is read second, so it wins when both
                // keys are '1'.
                if (strHelp[0]=='1')
				{
					bPortrait = true;
					bLandscape = false;
					bSplit = false;
				}
				else
				{
					bPortrait = false;
				}

				length = WinDLL.VpsGetConfig(section, "Landscape", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
				{
					bLandscape = true;
					bPortrait = false;
					bSplit = false;
				}
				else
				{
					bLandscape = false;
				}

				// When neither key is '1', portrait is chosen unless bSplit was already true; this
				// method never sets bSplit to true.
				if(bLandscape == false && bSplit == false)
					bPortrait = true;

				length = WinDLL.VpsGetConfig(section, "FitPage", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                // When both are '1', FitWidth wins because it is read second and clears bFitPage.
                // When both are '0', both flags stay false.
                if (strHelp[0] == '1')
				{
					bFitPage = true;
					bFitWidth = false;
				}
				else
				{
					bFitPage = false;
				}

				length = WinDLL.VpsGetConfig(section, "FitWidth", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
				{
					bFitWidth = true;
					bFitPage = false;
				}
				else
				{
					bFitWidth = false;
				}

				// VpDocMon/Zoom goes to sZoom. The key of the same name in the VPrint section
				// fills VPrintZoom.
				length = WinDLL.VpsGetConfig(section, "Zoom", "100", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                sZoom = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "ShowLog", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bShowLog = true;
				else
					bShowLog = false;
					
				// ShowDoc and DontApprIfNotChg default to on, and ShowTB further down does too.
				length = WinDLL.VpsGetConfig(section, "ShowDoc", "1", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bShowDoc = true;
				else
					bShowDoc = false;

				length = WinDLL.VpsGetConfig(section, "DontApprIfNotChg", "1", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bDontApprIfNotChg = true;
				else
					bDontApprIfNotChg = false;

				length = WinDLL.VpsGetConfig(section, "ShowTopmost", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bShowTopmost = true;
				else
					bShowTopmost = false;

				length = WinDLL.VpsGetConfig(section, "AutoClose", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bAutoClose = true;
				else
					bAutoClose = false;

				length = WinDLL.VpsGetConfig(section, "ShowDocOnly", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bShowDocOnly = true;
				else
					bShowDocOnly = false;

				length = WinDLL.VpsGetConfig(section, "ShowMarker", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bShowMarker = true;
				else
					bShowMarker = false;

				length = WinDLL.VpsGetConfig(section, "WindowSize", "Max", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                WindowSize = strHelp.ToString();

				// The stored short forms map to display texts. Anything unknown, including an
				// empty value, becomes "Maximized", and SaveIni maps that back to "Max", so an
				// unknown stored value is rewritten on the next save.
				switch(WindowSize)
				{
					case "Max":
						WindowSize = "Maximized";
						break;
					case "Norm":
						WindowSize = "Normal Window";
						break;
					case  "Cln":
						WindowSize = "Optimized Window";
						break;
					default:
						WindowSize = "Maximized";
						break;
				}

				// The 7-byte limit fits both "Regular" and "Expert". Any other value becomes
				// "Regular".
				length = WinDLL.VpsGetConfig(section, "SigWizMode", "Regular", iniFile, 7);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                SigWizMode = strHelp.ToString();
				switch(SigWizMode)
				{
					case "Regular":
						SigWizMode = "Regular";
						break;
					case "Expert":
						SigWizMode = "Expert";
						break;
					default:
						SigWizMode = "Regular";
						break;
				}

				length = WinDLL.VpsGetConfig(section, "LeftTB", "0", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bLeftSideTB = true;
				else
					bLeftSideTB = false;

				length = WinDLL.VpsGetConfig(section, "ShowTB", "1", iniFile, 6);
                strHelp.Remove(0, strHelp.Length);
                strHelp.Append(System.Text.Encoding.ASCII.GetChars(iniFile, 0, length));
                if (strHelp[0] == '1')
					bShowTB = true;
				else
					bShowTB = false;


				//non-cmd
				section = "VPrint";
				// VPrint values are kept as text and written back unchanged by SaveIni. None of
				// them is parsed or indexed, so nothing in this section can stop the load.
				length = WinDLL.VpsGetConfig(section, "VPrintRes", "100x100", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintRes = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "Zoom", "100", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintZoom = strHelp.ToString();
        
				// The default paper comes from the device name computed at the start of this
				// method, so this read depends on that earlier step.
				length = WinDLL.VpsGetConfig(section, "VPrintPaper", eDevName, iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintPaperType = strHelp.ToString();
        
				length = WinDLL.VpsGetConfig(section, "AutoRotate", "1", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintRotate = strHelp.ToString();
        
				length = WinDLL.VpsGetConfig(section, "KeepLand", "1", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintKeepLand = strHelp.ToString();

				// When auto-rotate is on, KeepLand is forced to "0". SaveIni applies the same rule
				// before writing, so the pair stays consistent in the store.
				if (VPrintRotate.Equals("1"))
					VPrintKeepLand = "0";
        
				length = WinDLL.VpsGetConfig(section, "IncrSharp", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintSharp = strHelp.ToString();
        
				length = WinDLL.VpsGetConfig(section, "FitScreen", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintFit = strHelp.ToString();
        
				length = WinDLL.VpsGetConfig(section, "ConvTxtFile", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintConvert = strHelp.ToString();
        
				length = WinDLL.VpsGetConfig(section, "AndroidCompatible", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintAndrComp = strHelp.ToString();
        
				length = WinDLL.VpsGetConfig(section, "KeepTemp", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintKeepTemp = strHelp.ToString();
        
				length = WinDLL.VpsGetConfig(section, "TempInBox", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPrintTempInbox = strHelp.ToString();

				section = "PrintFile";
				length = WinDLL.VpsGetConfig(section, "PrintName", "", iniFile, 200);
				strHelp.Remove(0, strHelp.Length);
				try
				{
					// The printer name uses encoding 0, the system default code page, so non-ASCII
					// printer names keep their characters. If getting or using that encoding
					// throws, the bytes are decoded as ASCII instead.
					strHelp.Append( System.Text.Encoding.GetEncoding(0).GetChars(iniFile, 0, length) );
				}
				catch
				{
					strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				}
				sPrinterName = strHelp.ToString();
				// An administrator gets a single space here, and SaveIni does not write PrintName
				// for an administrator.
				if (bIsAdmin == true)
				{
					sPrinterName = " ";
				}

				length = WinDLL.VpsGetConfig(section, "PDFPrint", "", iniFile, 200);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				PDFPrint = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "PaperName", "", iniFile, 200);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sPaperName = strHelp.ToString();
				// An empty PaperName falls back to DefaultPaperName in the same section. SaveIni
				// then writes the result as PaperName and never writes DefaultPaperName.
				if (sPaperName.Length == 0)
				{
					length = WinDLL.VpsGetConfig(section, "DefaultPaperName", "", iniFile, 200);
					strHelp.Remove(0, strHelp.Length);
					strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
					sPaperName = strHelp.ToString();
				}

				length = WinDLL.VpsGetConfig(section, "PrintRes", "", iniFile, 200);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sPrintRes = strHelp.ToString();

				// Copies is kept as text and is not checked to be a number.
				length = WinDLL.VpsGetConfig(section, "Copies", "1", iniFile, 200);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sNumCopies = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "UseDefPrt", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bDefPrinter = true;
				else
					bDefPrinter = false;

				length = WinDLL.VpsGetConfig(section, "UseSrcPdf", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bUseSrcPdf = true;
				else
					bUseSrcPdf = false;

				length = WinDLL.VpsGetConfig(section, "UseHrtImg", "0", iniFile, 6);
				if(iniFile[0] == '1')
				{
					// UseHrtImg overrides UseSrcPdf, so at most one of the two is true after
					// loading.
					bUseHrtImg = true;
					bUseSrcPdf = false;
				}
				else
					bUseHrtImg = false;

				length = WinDLL.VpsGetConfig(section, "DontCheckPrt", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bDontCheckPrt = true;
				else
					bDontCheckPrt = false;

				length = WinDLL.VpsGetConfig(section, "UseNoPrint", "0", iniFile, 6);
				if(iniFile[0] == '1')
					bNoPrintSel = true;
				else
					bNoPrintSel = false;


				// The section switches back to VPrint for the page size and the page count; these
				// reads were not grouped with the other VPrint keys.
				section = "VPrint";
				length = WinDLL.VpsGetConfig(section, "VPrintHeight", "", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPapHeight = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "VPrintWidth", "", iniFile, 6);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPapWidth = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "PagesInDoc", "0", iniFile, 200);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sPagePerDoc = strHelp.ToString();

				//non-cmd
				section = "VPadBrowser";
				length = WinDLL.VpsGetConfig(section, "BrowseUrl", "", iniFile, 250);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				VPadBrowseUrl = strHelp.ToString();

				// The 2-byte limit is enough because only the first byte is tested. ShowKeypad
				// defaults to on.
				length = WinDLL.VpsGetConfig(section, "ShowKeypad", "1", iniFile, 2);
				if(iniFile[0] == '1')
					VPadShowKeypad = true;
				else
					VPadShowKeypad = false;

				section = "VpDocMon";
				// Masks are read as decimal text with a 4-byte limit, enough for "127", and then
				// parsed; the defaults are 31, 7, 7, 63 and 63. If the load fails before these
				// reads, the masks keep their previous values (0 on the first load), and
				// SetButtons then disables every button.
				length = WinDLL.VpsGetConfig(section, "PrintSaveGroup", "31", iniFile, 4);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				iPrintSaveGroup = Convert.ToInt32(tmpStr);

				length = WinDLL.VpsGetConfig("VpDocMon", "OrientGroup", "7", iniFile, 4);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				iOrientGroup = Convert.ToInt32(tmpStr);

				length = WinDLL.VpsGetConfig("VpDocMon", "PageGroup", "7", iniFile, 4);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				iPageGroup = Convert.ToInt32(tmpStr);

				length = WinDLL.VpsGetConfig("VpDocMon", "ZoomGroup", "63", iniFile, 4);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				iZoomGroup = Convert.ToInt32(tmpStr);

				length = WinDLL.VpsGetConfig("VpDocMon", "InfoGroup", "63", iniFile, 4);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				tmpStr = strHelp.ToString();
				iInfoGroup = Convert.ToInt32(tmpStr);
        
				section = "Net";
				// The Net values are kept as text without range checks.
				length = WinDLL.VpsGetConfig(section, "VpadIP", "127.0.0.1", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sVpadIp = strHelp.ToString();
       
				length = WinDLL.VpsGetConfig(section, "VpadPort", "26023", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sVpadPort = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "AutoSuspend", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sAutoSuspend = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "USBAutoSuspend", "0", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sAutoSuspendUSB = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "DiscTO", "20", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sDiscTo = strHelp.ToString();

				section = "VpChkFold";
                // The VpChkFold values are read for every user with a 300-byte limit and ASCII
                // decoding.
                length = WinDLL.VpsGetConfig(section, "MonitorFolder", "", iniFile, 300);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sMonitFolder = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "PdfPrint", "", iniFile, 300);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sChkPdfPrint = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "RunExe", "", iniFile, 300);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sChkRunExe = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "RunClear", "", iniFile, 300);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sChkRunClear = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "FileExclude", "", iniFile, 300);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sChkFileExclude = strHelp.ToString();


				// The section returns to VpsAgent. The keys further down that spell out "General"
				// still come from the General section.
				section = "VpsAgent";
				length = WinDLL.VpsGetConfig(section, "NetConn", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bVpadUseIp = true;
				else
					bVpadUseIp = false;
       
				// Stored as the text "1" or "0" in sNetTrc rather than as a bool.
				length = WinDLL.VpsGetConfig(section, "NetTrace", "0", iniFile, 20);
				if(iniFile[0] == '1')
					sNetTrc = "1";
				else
					sNetTrc = "0";

				length = WinDLL.VpsGetConfig(section, "LedTurnOff", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bLedTurnOff = true;
				else
					bLedTurnOff = false;

				length = WinDLL.VpsGetConfig(section, "HideCertificate", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bHideCert = true;
				else
					bHideCert = false;

				length = WinDLL.VpsGetConfig(section, "LimitScrolling", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bLimitScrolling = true;
				else
					bLimitScrolling = false;

				length = WinDLL.VpsGetConfig(section, "ShowLeftEdge", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bLeftEdge = true;
				else
					bLeftEdge = false;

				length = WinDLL.VpsGetConfig(section, "DisableApproval", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bDisableApproval = true;
				else
					bDisableApproval = false;

				length = WinDLL.VpsGetConfig(section, "PromptReady", "1", iniFile, 20);
				if(iniFile[0] == '1')
					bPromptReady = true;
				else
					bPromptReady = false;

				length = WinDLL.VpsGetConfig(section, "ScrollAllPages", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bScrollAllPages = true;
				else
					bScrollAllPages = false;

				length = WinDLL.VpsGetConfig(section, "ApproveOnlyModified", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bApproveOnlyModified = true;
				else
					bApproveOnlyModified = false;

				length = WinDLL.VpsGetConfig(section, "AllowDocNameChange", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bDocNameChange = true;
				else
					bDocNameChange = false;

				length = WinDLL.VpsGetConfig(section, "DesktopCapture", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bDesktopCapture = true;
				else
					bDesktopCapture = false;

				length = WinDLL.VpsGetConfig(section, "CapturePortrait", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bCapturePortrait = true;
				else
					bCapturePortrait = false;

				length = WinDLL.VpsGetConfig(section, "SingleCapture", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bSingleCapture = true;
				else
					bSingleCapture = false;

				// These six keys come from the General section even though the section variable
				// holds VpsAgent.
				length = WinDLL.VpsGetConfig("General", "DocForward", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bDocForward = true;
				else
					bDocForward = false;

				length = WinDLL.VpsGetConfig("General", "DontConnect", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bDontConnect = true;
				else
					bDontConnect = false;

				length = WinDLL.VpsGetConfig("General", "WorkAsSyst", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bWorkAsSyst = true;
				else
					bWorkAsSyst = false;

				length = WinDLL.VpsGetConfig("General", "SysClean", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bSysClean = true;
				else
					bSysClean = false;

				length = WinDLL.VpsGetConfig("General", "MultiRoundSigning", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bMultiRoundSigning = true;
				else
					bMultiRoundSigning = false;

				length = WinDLL.VpsGetConfig("General", "SingleForServer", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bSingleForServer = true;
				else
					bSingleForServer = false;

				// AutoRunFolderMonitor may be forced off after the try block when vpcheckfold.exe
				// is missing.
				length = WinDLL.VpsGetConfig(section, "AutoRunFolderMonitor", "0", iniFile, 20);
				if(iniFile[0] == '1')
					bAutoRunFM = true;
				else
					bAutoRunFM = false;

				// ShowFolderMonitorGUI defaults to on.
				length = WinDLL.VpsGetConfig(section, "ShowFolderMonitorGUI", "1", iniFile, 20);
				if(iniFile[0] == '1')
					bShowFM_GUI = true;
				else
					bShowFM_GUI = false;

				length = WinDLL.VpsGetConfig(section, "NetIndex", "3", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sTolIndex = strHelp.ToString();

				// Its read default is empty, unlike the "4" of the field initializer.
				length = WinDLL.VpsGetConfig(section, "ThickIndex", "", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sThickIndex = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "SignTO", "2", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sSignTO = strHelp.ToString();

				length = WinDLL.VpsGetConfig(section, "SignMinPoints", "50", iniFile, 20);
				strHelp.Remove(0, strHelp.Length);
				strHelp.Append( System.Text.Encoding.ASCII.GetChars(iniFile, 0, length) );
				sSignPts = strHelp.ToString();
			}
            catch (Exception e3)
            {
                // Only the exception message is shown. Fields not yet read keep their earlier
                // values, and execution continues with the file check.
                System.Windows.Forms.MessageBox.Show(string.Format("Exception '{0}' in module LoadIni", e3.Message));
            }

            // Runs even after an exception. The executable is looked up in the application's base
            // folder.
            myFI = new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "vpcheckfold.exe");

            // Without the executable, the tablet option is hidden and auto-run of the folder
            // monitor is switched off, whatever the store said, so the next SaveIni writes
            // AutoRunFolderMonitor as 0.
            if (!myFI.Exists)
            {
                bShowTablet = false;
                bAutoRunFM = false;
            }
            else
                bShowTablet = true;


			//now deal with the controls that are READONLY

			SetButtons();
		}

		/// <summary>
		/// Writes every field back. With bSaveDirect false, the writes are wrapped in
		/// VpStartWriteIni and VpStopWriteIni with the config.ini path; with it true, both calls
		/// are skipped. SetButtonMasks first rebuilds the five masks, and rules from LoadIni are
		/// reapplied: SyletorInt follows KeepOrgFile, and KeepLand is cleared when auto-rotate is
		/// on. Afterwards the change flag and the apply and restore buttons are reset, and a
		/// non-administrator may be offered a restart.
		/// </summary>
		public static void SaveIni( bool bSaveDirect)
		{
			string section;
			string ini_tmp;
			string ini_file;

            // The path is only handed to VpStopWriteIni, so it goes unused when bSaveDirect is
            // true.
            ini_file = AppDomain.CurrentDomain.BaseDirectory + "config.ini";

			// A pending error is consumed: this call resets WereErrors and writes nothing, not
			// even the change state, so WereChanges stays set and the next call saves.
			if(WereErrors == true)
			{
				WereErrors = false;
			}
			else
			{

			// The masks must be rebuilt before they are written in the VpDocMon section; this call
			// changes no button flag.
			SetButtonMasks();

			//store in []
			if (!bSaveDirect)
                WinDLL.VpStartWriteIni();

			section = "General";

			WinDLL.VpWritePrivateProfileString(section, "IP address", sServIp);
            // SrvDoNotConn is always written as "1", and LoadIni never reads it back.
            WinDLL.VpWritePrivateProfileString(section, "SrvDoNotConn", "1");
            WinDLL.VpWritePrivateProfileString(section, "AltIpAddr", sAltServIp);

            WinDLL.VpWritePrivateProfileString(section, "Port", sServPort);

			WinDLL.VpWritePrivateProfileString(section, "AddOutMasks", sAddOutMasks);

			WinDLL.VpWritePrivateProfileString(section, "VPortalURL", sWsUrl);

            WinDLL.VpWritePrivateProfileString(section, "VPcPDFHandle", sVPcPDFHandle);

			// FileMask is written only for an administrator, and LoadIni never reads it back.
			if (bIsAdmin == true)
				WinDLL.VpWritePrivateProfileString(section, "FileMask", "*.tif");

			// A non-administrator always writes these folders. An administrator writes them only
			// under the conditions under which LoadIni kept the real value instead of a
			// single-space placeholder.
			if (bIsAdmin == false)
			{
				WinDLL.VpWritePrivateProfileString(section, "ImageFolder", sInFold);
				WinDLL.VpWritePrivateProfileString(section, "SwdWorkspace", sSwdWspFold);

				WinDLL.VpWritePrivateProfileString(section, "LogFolder", sLogFold);
			}
			else
			{
				//Inbox
				if (bInboxCombineComp == true || bCommonInbox == true)
				{
					WinDLL.VpWritePrivateProfileString(section, "ImageFolder", sInFold);
					// DataFolder may be written here and again further down when
					// bOutboxCombineComp is also on; the second write stores the same value.
					WinDLL.VpWritePrivateProfileString(section, "DataFolder", sOutFold);
				}
				//LogFold
				if (bLogFoldCombineComp == true)
				{
					WinDLL.VpWritePrivateProfileString(section, "LogFolder", sLogFold);
				}
			}
        
			// ScrFolder and TemplFolder both receive sTemplFold, and LoadIni reads only
			// TemplFolder.
			WinDLL.VpWritePrivateProfileString(section, "ScrFolder", sTemplFold);
			WinDLL.VpWritePrivateProfileString(section, "TemplFolder", sTemplFold);

			WinDLL.VpWritePrivateProfileString(section, "StorageFolder", sStorFold);

			WinDLL.VpWritePrivateProfileString(section, "SysTray", AgentSysTray ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ReportCounter", bReportCounter ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "DisableUploadToVPortal", bDisableUploading ? "1" : "0");

            WinDLL.VpWritePrivateProfileString(section, "DisableInboxScan", bDisableInboxScan ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "Minim", AgentRunMinim ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "LogToFile", bLogToFile ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "GetVPadLog", bGetVPadLog ? "1" : "0");

			// Written to VpsAgent while the section variable still holds General, which matches
			// where LoadIni reads them.
			WinDLL.VpWritePrivateProfileString("VpsAgent", "OnConnect", sOnConnect);
			WinDLL.VpWritePrivateProfileString("VpsAgent", "OnCancel", sOnCancel);

			if (bIsAdmin == false)
				WinDLL.VpWritePrivateProfileString(section, "DataFolder", sOutFold); 
			else
			{
				if (bOutboxCombineComp == true)
					WinDLL.VpWritePrivateProfileString(section, "DataFolder", sOutFold); 
			}

			// This is an exact, case-sensitive match: only "PDF" selects *.pdf.
			if(sDocType == "PDF")
			{
				WinDLL.VpWritePrivateProfileString(section, "OutFileMask", "*.pdf");
			}
			else
			{
				WinDLL.VpWritePrivateProfileString(section, "OutFileMask", "*.tif");
			}

			WinDLL.VpWritePrivateProfileString(section, "UseLpd", UseLpd ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "KeepLastDoc", KeepLastDoc ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "CompNameOnly", bCompNameOnly ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "CompNamePref", bCompNamePref ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "LogFileSize", sLogFileSize); 

			// SyletorInt is saved as a copy of bKeepOrg. On the next load, SyletorInt=1 and
			// KeepOrgFile=1 then restore both flags together.
			if(bKeepOrg == true)
			{
				bSyletorInt = true;
			}
			else
			{
				bSyletorInt = false;
			}
			WinDLL.VpWritePrivateProfileString(section, "SyletorInt", bSyletorInt ? "1" : "0");
               
			WinDLL.VpWritePrivateProfileString(section, "KeepOrgFile", bKeepOrg ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "OrgFileExt", sOrgFileExt);

			// WsAddress is written only when the flag is on, so a stored address survives turning
			// the flag off.
			if(bMellavioInt == true)
			{
				WinDLL.VpWritePrivateProfileString(section, "MellavioInt", "1");
				WinDLL.VpWritePrivateProfileString("Net", "WsAddress", sMellavioWsAdr);
			}
			else
			{
				WinDLL.VpWritePrivateProfileString(section, "MellavioInt", "0");
			}

			section = "VPilotCln";
			WinDLL.VpWritePrivateProfileString(section, "KeepAlive", sKeepAl);

			section = "VpsAgent";

			WinDLL.VpWritePrivateProfileString(section, "BmpWidth", sBmpWidth);
			WinDLL.VpWritePrivateProfileString(section, "BmpHeight", sBmpHeight);
			WinDLL.VpWritePrivateProfileString(section, "BmpBits", sBmpBit);
			WinDLL.VpWritePrivateProfileString(section, "InkColor", sInkColor);

			WinDLL.VpWritePrivateProfileString(section, "ShowCalibr", AgentShowCalibr ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "CleanupInbox", bCleanupInbox ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "CleanupOutbox", bCleanupOutbox ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "CleanupIdle", bCleanupIdle ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "SetCleanHours", bSetCleanHours ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "CleanHours", sCleanHours);
			WinDLL.VpWritePrivateProfileString(section, "CleanMinutes", sCleanMinutes);

            WinDLL.VpWritePrivateProfileString(section, "UsbAutorecovery", sUsbAutoRecv);

			WinDLL.VpWritePrivateProfileString(section, "SetCleanHoursOut", bSetCleanHoursOut ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "CleanHoursOut", sCleanHoursOut);
			WinDLL.VpWritePrivateProfileString(section, "CleanMinutesOut", sCleanMinutesOut);

			WinDLL.VpWritePrivateProfileString(section, "VPadShowCancel", VPadShowCancel ? "1" : "0");

			// VpsAgent/KeepAlive is written from sUsbKA, which is distinct from
			// VPilotCln/KeepAlive written from sKeepAl.
			WinDLL.VpWritePrivateProfileString(section, "KeepAlive", sUsbKA);

			WinDLL.VpWritePrivateProfileString(section, "DoScreenSave", bEnableScreenSaver ? "1" : "0");
			
			WinDLL.VpWritePrivateProfileString(section, "UseLogView", UseLogView ? "1" : "0");
			
			WinDLL.VpWritePrivateProfileString(section, "ScreenSaveTime", sScreenSaveTime);

			WinDLL.VpWritePrivateProfileString(section, "DocType", sDocType);

			// Written as decimal text. LoadIni reads back only the first character, which is
			// enough while the value stays between 0 and 2.
			WinDLL.VpWritePrivateProfileString(section, "PrintSav", AgentPrintSav.ToString());

			WinDLL.VpWritePrivateProfileString(section, "LaunchSav", AgentAutoLaunch ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "VPrintClnPause", VPrintClnPause ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "PrintNoVPad", AgentPrintNoVPad ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "KeepDocName", AgentKeepDocName ? "1" : "0");
            WinDLL.VpWritePrivateProfileString(section, "FMKeepDocName", FMKeepDocName ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "KeepFullName", AgentKeepFullName ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "AutoRename", AgentAutoRename ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "FastScreen", FastScreen ? "1" : "0");

			// These ints are written as decimal text and parsed back with Convert.ToInt32 on load.
			WinDLL.VpWritePrivateProfileString(section, "SigBoxMode", iSigBoxMode.ToString());

			WinDLL.VpWritePrivateProfileString(section, "PenStyle", penStyle.ToString());
			WinDLL.VpWritePrivateProfileString(section, "MaxWidth", maxWidth.ToString());

			// Back paths are skipped for an administrator, whose loaded values are single-space
			// placeholders.
			if (bIsAdmin == false)
			{
				WinDLL.VpWritePrivateProfileString(section, "InBackPath", sInBackFold);
				WinDLL.VpWritePrivateProfileString(section, "OutBackPath", sOutBackFold);
			}

			WinDLL.VpWritePrivateProfileString(section, "AdvFolder", sAdvFold);
			if (bIsAdmin == true)
			{
			    WinDLL.VpWritePrivateProfileString("SyncFold", "SourceFolder", sAdvSrcFold);
			    WinDLL.VpWritePrivateProfileString("SyncFold", "HideSync", bAdvSyncHide ? "1" : "0");
			}
			
			WinDLL.VpWritePrivateProfileString(section, "BackUpIn", bBackInBox ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "BackUpOut", bBackOutBox ? "1" : "0");			
			WinDLL.VpWritePrivateProfileString(section, "BackUsDate", bBackUsFormat ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "DisableClock", bDisableClock ? "1" : "0");

			// The combine and common flags are written to VpsAgent, the same section LoadIni reads
			// them from.
			WinDLL.VpWritePrivateProfileString(section, "InboxCombineComp", bInboxCombineComp ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "LogFoldCombineComp", bLogFoldCombineComp ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "OutboxCombineComp", bOutboxCombineComp ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "CommonInbox", bCommonInbox ? "1" : "0");
			
			// VpChkFold keys are written only by an administrator, and the four keys after
			// MonitorFolder only when a monitor folder is set. An empty folder leaves those four
			// keys as they were in the store.
			if (bIsAdmin == true)
			{
				section = "VpChkFold";
				WinDLL.VpWritePrivateProfileString(section, "MonitorFolder", sMonitFolder);

				if (sMonitFolder.Length > 0)
				{
					WinDLL.VpWritePrivateProfileString(section, "PdfPrint", sChkPdfPrint);
					WinDLL.VpWritePrivateProfileString(section, "RunExe", sChkRunExe);
					WinDLL.VpWritePrivateProfileString(section, "RunClear", sChkRunClear);
					WinDLL.VpWritePrivateProfileString(section, "FileExclude", sChkFileExclude);
				}
			}

			section = "PrintFile";
			// PrintName is skipped for an administrator, whose loaded value is a single space.
			if (bIsAdmin == false)
				WinDLL.VpWritePrivateProfileString(section, "PrintName", sPrinterName);
			// PaperName is written even when it was filled from DefaultPaperName, so the fallback
			// becomes the stored PaperName from then on.
			WinDLL.VpWritePrivateProfileString(section, "PaperName", sPaperName);
			WinDLL.VpWritePrivateProfileString(section, "PrintRes", sPrintRes);
			WinDLL.VpWritePrivateProfileString(section, "Copies", sNumCopies);
			WinDLL.VpWritePrivateProfileString(section, "PDFPrint", PDFPrint);
			WinDLL.VpWritePrivateProfileString(section, "UseDefPrt", bDefPrinter ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "UseSrcPdf", bUseSrcPdf ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "UseHrtImg", bUseHrtImg ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "DontCheckPrt", bDontCheckPrt ? "1" : "0");
			WinDLL.VpWritePrivateProfileString(section, "UseNoPrint", bNoPrintSel ? "1" : "0");

			section = "VPrint";
			// Same rule as in LoadIni: auto-rotate "1" forces KeepLand to "0" before both are
			// written.
			if (VPrintRotate.Equals("1"))
				VPrintKeepLand = "0";
			WinDLL.VpWritePrivateProfileString(section, "VPrintHeight", VPapHeight);
			WinDLL.VpWritePrivateProfileString(section, "VPrintWidth", VPapWidth);
			WinDLL.VpWritePrivateProfileString(section, "VPrintRes", VPrintRes);
			WinDLL.VpWritePrivateProfileString(section, "Zoom", VPrintZoom);
			WinDLL.VpWritePrivateProfileString(section, "VPrintPaper", VPrintPaperType);
			WinDLL.VpWritePrivateProfileString(section, "PagesInDoc", sPagePerDoc);
			WinDLL.VpWritePrivateProfileString(section, "AutoRotate", VPrintRotate);
			WinDLL.VpWritePrivateProfileString(section, "KeepLand", VPrintKeepLand);
			WinDLL.VpWritePrivateProfileString(section, "IncrSharp", VPrintSharp);
			WinDLL.VpWritePrivateProfileString(section, "FitScreen", VPrintFit);
			WinDLL.VpWritePrivateProfileString(section, "ConvTxtFile", VPrintConvert);
			WinDLL.VpWritePrivateProfileString(section, "AndroidCompatible", VPrintAndrComp);
			WinDLL.VpWritePrivateProfileString(section, "KeepTemp", VPrintKeepTemp);
			WinDLL.VpWritePrivateProfileString(section, "TempInBox", VPrintTempInbox);

			section = "VpDocMon";

			WinDLL.VpWritePrivateProfileString(section, "Portrait", bPortrait ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "Landscape", bLandscape ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "FitPage", bFitPage ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "FitWidth", bFitWidth ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowLog", bShowLog ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowDoc", bShowDoc ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "DontApprIfNotChg", bDontApprIfNotChg ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowTopmost", bShowTopmost ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "AutoClose", bAutoClose ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowDocOnly", bShowDocOnly ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowMarker", bShowMarker ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "LeftTB", bLeftSideTB ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowTB", bShowTB ? "1" : "0");


			// Maps the display text back to the stored short form, and any unrecognized text falls
			// back to "Max".
			switch(WindowSize)
			{
				case "Maximized":
					ini_tmp = "Max";
					break;
				case "Normal Window":
					ini_tmp = "Norm";
					break;
				case  "Optimized Window":
					ini_tmp = "Cln";
					break;
				default:
					ini_tmp = "Max";
					break;
			}
			WinDLL.VpWritePrivateProfileString(section, "WindowSize", ini_tmp);

			WinDLL.VpWritePrivateProfileString(section, "SigWizMode", SigWizMode);

			// sZoom goes to VpDocMon/Zoom; VPrintZoom was written to VPrint/Zoom earlier in this
			// method.
			WinDLL.VpWritePrivateProfileString(section, "Zoom", sZoom);


			// The masks rebuilt at the start of this save are written as decimal text. With every
			// button enabled they are 31, 7, 7, 127 and 127.
			ini_tmp = System.Convert.ToString(iPrintSaveGroup);
			WinDLL.VpWritePrivateProfileString(section, "PrintSaveGroup", ini_tmp);

			ini_tmp = System.Convert.ToString(iOrientGroup);
			WinDLL.VpWritePrivateProfileString(section, "OrientGroup", ini_tmp);

			ini_tmp = System.Convert.ToString(iPageGroup);
			WinDLL.VpWritePrivateProfileString(section, "PageGroup", ini_tmp);

			ini_tmp = System.Convert.ToString(iZoomGroup);
			WinDLL.VpWritePrivateProfileString(section, "ZoomGroup", ini_tmp);

			ini_tmp = System.Convert.ToString(iInfoGroup);
			WinDLL.VpWritePrivateProfileString(section, "InfoGroup", ini_tmp);

			section = "VPadBrowser";
			WinDLL.VpWritePrivateProfileString(section, "BrowseUrl", VPadBrowseUrl);
        
			WinDLL.VpWritePrivateProfileString(section, "ShowKeypad", VPadShowKeypad ? "1" : "0");

			// The server address is also copied into the VPadBrowser section, though LoadIni does
			// not read it from there.
			WinDLL.VpWritePrivateProfileString(section, "IP address", sServIp);
        
			section = "Net";
			WinDLL.VpWritePrivateProfileString(section, "VpadIp", sVpadIp);
			WinDLL.VpWritePrivateProfileString(section, "VpadPort", sVpadPort);
			WinDLL.VpWritePrivateProfileString(section, "AutoSuspend", sAutoSuspend);
			WinDLL.VpWritePrivateProfileString(section, "USBAutoSuspend", sAutoSuspendUSB);
			WinDLL.VpWritePrivateProfileString(section, "DiscTO", sDiscTo);


			section = "VpsAgent";
			WinDLL.VpWritePrivateProfileString(section, "NetConn", bVpadUseIp ? "1" : "0");

			// When the network connection is on, General/AutoStop is also written as 0 along with
			// the trace setting. When it is off, neither key is touched.
			if (bVpadUseIp == true)
			{
				WinDLL.VpWritePrivateProfileString("General", "AutoStop", "0");
				WinDLL.VpWritePrivateProfileString(section, "NetTrace", sNetTrc);
			}
        
			WinDLL.VpWritePrivateProfileString(section, "LedTurnOff", bLedTurnOff ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "HideCertificate", bHideCert ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "LimitScrolling", bLimitScrolling ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowLeftEdge", bLeftEdge ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "DisableApproval", bDisableApproval ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "PromptReady", bPromptReady ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ScrollAllPages", bScrollAllPages ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ApproveOnlyModified", bApproveOnlyModified ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "AllowDocNameChange", bDocNameChange ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "DesktopCapture", bDesktopCapture ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "CapturePortrait", bCapturePortrait ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "SingleCapture", bSingleCapture ? "1" : "0");

			// These six keys go to the General section even though the section variable holds
			// VpsAgent, matching LoadIni.
			WinDLL.VpWritePrivateProfileString("General", "DocForward", bDocForward ? "1" : "0");

			WinDLL.VpWritePrivateProfileString("General", "DontConnect", bDontConnect ? "1" : "0");

			WinDLL.VpWritePrivateProfileString("General", "WorkAsSyst", bWorkAsSyst ? "1" : "0");

			WinDLL.VpWritePrivateProfileString("General", "SysClean", bSysClean ? "1" : "0");

			WinDLL.VpWritePrivateProfileString("General", "MultiRoundSigning", bMultiRoundSigning ? "1" : "0");

			WinDLL.VpWritePrivateProfileString("General", "SingleForServer", bSingleForServer ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "AutoRunFolderMonitor", bAutoRunFM ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "ShowFolderMonitorGUI", bShowFM_GUI ? "1" : "0");

			WinDLL.VpWritePrivateProfileString(section, "NetIndex", sTolIndex);

			WinDLL.VpWritePrivateProfileString(section, "ThickIndex", sThickIndex);

			WinDLL.VpWritePrivateProfileString(section, "SignTO", sSignTO);

			WinDLL.VpWritePrivateProfileString(section, "SignMinPoints", sSignPts);

			// Pairs with VpStartWriteIni at the start of the writes; both are skipped together
			// when bSaveDirect is true.
			if (!bSaveDirect)
                WinDLL.VpStopWriteIni(ini_file);

			// Reached only after a full write. theForm must be set, because the apply and restore
			// buttons of its configuration form are disabled here without a null check.
			WereChanges = false;
			theForm.m_configurationForm.m_applyBtn.Enabled = false;
			theForm.m_configurationForm.m_restoreBtn.Enabled = false;

                // For a non-administrator, when the WinDLL environment check returns true, the
                // user is asked whether to restart the modules, with No as the default button.
                if (WinDLL.VpsIsCitrixEnv() && !bIsAdmin)
                {
                    if (DialogResult.Yes == MessageBox.Show(String.Format("VPort configuration was changed. You must restart VPort modules for the changes to take effect. Click Yes to restart now."),
                        "VPortCfg", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                    {
                        // The executable path is quoted so that a folder name containing spaces
                        // stays one argument, and "b" is passed after it.
                        ini_tmp = "\"" + AppDomain.CurrentDomain.BaseDirectory + "VpUserWd.exe\" b";
                        WinDLL.VpsRunAndWait(ini_tmp, 1000);

                        // Shown only on the Yes path, after the restart call returns; the settings
                        // themselves were written earlier in this method.
                        MessageBox.Show(string.Format("VPort configuration is saved."));
                    }
                }
            }
		}
	}
}
