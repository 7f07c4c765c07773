/*
 * Shows and controls a document page that is either supplied by the VPSAGENT side through WinDLL
 * calls or read from an image file named on the command line. Main registers with WinDLL, builds
 * MainForm and runs it; the constructor reads configuration into Common, lays out the toolbars,
 * sets idle or busy buttons from the pad state and shows any image already waiting. ShowImgShared
 * and LoadImageFile both keep the full page in fibSave and its halves in MyFibTop/MyFibBottom.
 * CountRequiredSizeAndShow then scales them for the zoom, fit, orientation and split settings, and
 * ReplaceBitmap puts the result into the picture boxes. Buttons and menus send numbered commands
 * to "VPSAGENT". Static Common flags carry state between handlers; bInPainting marks programmatic
 * updates that handlers must ignore.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using FreeImageAPI;
using System.Diagnostics;

namespace VpDocMon
{
    public partial class MainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Startup sequence for the first automatic fit. The constructor picks STARTMAX, START_CLN
        /// or START_NORM from Common.WinSize. MainForm_SizeChanged moves to SHOW_START_FIT_PAGE on
        /// the first resize that matches the expected window state.
        /// splitContainer1_Panel1_ClientSizeChanged then runs FitPage once and sets IDLE. If
        /// WinSize matches none of the three modes, the state stays START and no automatic fit
        /// happens.
        /// </summary>
        public enum ProgState
        {
            START,
            STARTMAX,
            SHOW_START_FIT_PAGE,
            START_CLN,
            START_NORM,
            IDLE
        };

        /// <summary>
        /// Records the last fit mode applied, so FitPage and FitWidth return at once when asked for
        /// the mode already in effect. The zoom buttons and a typed zoom reset it to NORMAL, so the
        /// next fit request computes a new scale.
        /// </summary>
        public enum ScreenState
        {
            NORMAL,
            FIT_PAGE,
            FIT_WIDTH
        };

        /// <summary>
        /// Command numbers for VpsSendCommand. The number itself is what gets sent, so values must
        /// not be renumbered. In this file only CM_GetSignature is sent, from btnSaveFile_Click,
        /// after a cast to int.
        /// </summary>
        public enum ToVpAppMnCommand
        {
            CM_Ack = 40,
            CM_Nak = 41,
            CM_ShowImage = 46,
            CM_GetSignature = 47,
            CM_FromAgent = 48,
            CM_GetDocStk = 49,
            CM_CloseGetDocStk = 50,
            CM_ClosePrint = 51,
            CM_PrintFile = 52,
            CM_ShowDocstack = 53,
            CM_CloseApps = 54,
            CM_GetDocPage = 62
        };

	/// <summary>
	/// Command numbers passed as the second argument of VpsSendCommand("VPSAGENT", ...).
	/// SET_SIGNATURE is also compared with the value from WinDLL.GetVpadState and with
	/// Common.vsVpadState to choose the busy button set.
	/// </summary>
	private const int SET_PG_NUM = 37;
	private const int SET_FIRST_PAGE = 38;
	private const int SET_LAST_PAGE = 39;
	private const int SET_NEXT_PAGE = 43;
	private const int SET_PREV_PAGE = 44;
	private const int CANCEL_DOC = 51;
	private const int STOP_USB = 55;
	private const int START_USB = 56;
	private const int UNDO_SIGN = 61;
	private const int CUR_DOC = 62;
	private const int SET_SIGNATURE = 66;
	private const int SET_TEXT_MARK = 87;

	/// <summary>
	/// Pairs each picture-box mouse press with its release. pictBox_MouseDown clears the flag and
	/// ignores further presses until pictBox_MouseUp sets it again, and MouseUp ignores a release
	/// that had no press.
	/// </summary>
	private bool bMouseUp = true;
	/// <summary>
	/// Current page (1-based) and page count. For agent images they come from the out parameters of
	/// VpsGetImageData; for files SetInfo fills them. They drive the Prev/Next enabling and the
	/// range check in txtCurPage_Leave.
	/// </summary>
	private int iPage;
	private int iOfPages;
	/// <summary>
	/// iPageNum is the zero-based frame index for file documents; MakeNext and MakePrev keep it
	/// between 0 and FrameCount-1. iTotalPages is copied from iOfPages in SetInfo and is the upper
	/// bound in txtCurPage_Leave.
	/// </summary>
	private int iPageNum = 0;
	private int iTotalPages = 0;
	/// <summary>
	/// Total horizontal shift, in pixels, that SetButtonsDisabled applied to the top group boxes
	/// when it hid buttons and empty groups.
	/// </summary>
	private int iFormWidthDelta = 0;
	/// <summary>
	/// Set by Main from the first command-line argument unless that argument is "/T". When it is
	/// non-empty, pages come from this file through LoadImageFile instead of from the agent image
	/// buffer.
	/// </summary>
	private static string ImageFileName = "";

	/// <summary>
	/// Shared by Main, btnExit_Click, MainForm_KeyUp and the full-screen menu to enter full screen
	/// and to return to the saved window layout.
	/// </summary>
	public static FormState formState = new FormState();

	public enum LogLevel
	{
		DEBUG,
		INFO,
		WARN,
		ERROR
	};


	/// <summary>
	/// Pixels allowed for a scrollbar. It is subtracted from the available space in
	/// CountRequiredSizeAndShow and when ReplaceBitmap centres the picture box.
	/// </summary>
	private const int SCROLL_THICKNESS = 16;
	/// <summary>
	/// The single form instance. Static code reaches it through this field: FreeImageEngine_Message
	/// logs through it.
	/// </summary>
	private static MainForm MyForm;
	/// <summary>
	/// Current zoom in percent. It starts from Common.iInitZoom; the zoom buttons change it in
	/// steps of 10, a typed value in cmbScale replaces it, and the fit modes overwrite it with a
	/// computed value.
	/// </summary>
	public int ImageSizePercent = 100;

	private const int CAP_THICKNESS = 16;
	/// <summary>
	/// sTempFile is the path shared by the print and preview handlers; document_PrintPage reloads
	/// it for every preview page. tempImage is the open multi-frame image that Doc_PrintMTiffPage
	/// draws from. SrcRectangle and DestRectangle are the source and target areas used by
	/// DrawImage.
	/// </summary>
	private string sTempFile;
	private Rectangle DestRectangle;
	private Rectangle SrcRectangle;
	private Shape newshape;
	private Color RectColor;
	public MarkSign myMark;
	public MarkSign myTextMark;
	private Image tempImage;
	/// <summary>
	/// PageCountPrint is the frame count of tempImage and iCurPagePrint is the next frame to print.
	/// Doc_PrintMTiffPage advances iCurPagePrint and compares the two to decide whether more pages
	/// follow.
	/// </summary>
	private int PageCountPrint;
	private int iCurPagePrint;
	/// <summary>
	/// AddToLog trims lstLog to this many entries before adding one, so the list holds at most
	/// iLogMax + 1 lines.
	/// </summary>
	private int iLogMax = 1000;
	/// <summary>
	/// PicImageSize is the unscaled size of the loaded page in pixels; when it is 0 x 0 nothing is
	/// loaded and CountRequiredSizeAndShow returns at once. PageImageSize is the scaled size that
	/// CountRequiredSizeAndShow computes.
	/// </summary>
	private Size PicImageSize;
	private Size PageImageSize;
	/// <summary>
	/// MyFibTop and MyFibBottom hold the upper and lower halves of the page for split view. When
	/// the split button is disabled, MyFibTop holds the whole page instead. fibSave is the full
	/// page that every rescale starts from.
	/// </summary>
	private FreeImageBitmap MyFibTop;
	private FreeImageBitmap MyFibBottom;
	private FreeImageBitmap fibSave;
	/// <summary>
	/// Receive buffer for agent image data. ShowImgShared replaces it only when the reported size
	/// is larger, so it keeps its largest size. It starts at one byte, so the first image always
	/// allocates a new buffer.
	/// </summary>
	private byte [] MyArr = null;
	/// <summary>
	/// Set by Doc_PrintMTiffPage after the last frame. The print methods poll it before disposing
	/// tempImage; FrintFile also sets it itself when the print dialog is cancelled.
	/// </summary>
	private bool bEndOfPrint = false;

	/// <summary>
	/// Created in the constructor rather than by the designer. PreviewDoc gets its PrintPage
	/// handler in InitializePrintPreviewDialog.
	/// </summary>
	private PageSetupDialog PageSetupDialog1;
	internal VR.PrintPreview.EnhancedPrintPreviewDialog NewPreview;
	PrintDocument PreviewDoc;
	private ListBox ListBox1;

	private ProgState MyState;
	private ScreenState ScrState;

	/// <summary>
	/// Window message codes. WM_KEYDOWN is tested in PreFilterMessage and WM_POWERBROADCAST in
	/// WndProc.
	/// </summary>
	const int WM_KEYDOWN = 0x0100;
	const int WM_KEYUP = 0x0101;
	const int WM_LEFTMOUSEDOWN = 0x0201;
	const int WM_LEFTMOUSEUP = 0x0202;
	const int WM_LEFTMOUSEDBL = 0x0203;
	const int WM_POWERBROADCAST = 0x0218;

	// Constants for PowerBroadcast messages
	const int PBT_APMQUERYSUSPEND = 0x0000;
	/// <summary>
	/// wParam values of WM_POWERBROADCAST, matched in ReportPowerChange.
	/// </summary>
	const int PBT_APMQUERYSTANDBY = 0x0001;
	const int PBT_APMQUERYSUSPENDFAILED = 0x0002;
	const int PBT_APMQUERYSTANDBYFAILED = 0x0003;
	const int PBT_APMSUSPEND = 0x0004;
	const int PBT_APMSTANDBY = 0x0005;
	const int PBT_APMRESUMECRITICAL = 0x0006;
	const int PBT_APMRESUMESUSPEND = 0x0007;
	const int PBT_APMRESUMESTANDBY = 0x0008;
	const int PBT_APMBATTERYLOW = 0x0009;
	const int PBT_APMPOWERSTATUSCHANGE = 0x000A;
	const int PBT_APMOEMEVENT = 0x000B;
	const int PBT_APMRESUMEAUTOMATIC = 0x0012;
	const int PBT_POWERSETTINGCHANGE = 0x8013;

	OpenFileDialog ofd;
	SaveFileDialog sfd;
	/// <summary>
	/// Delegates used to run SetButtons, SetInvalid and HideWiz on the form's thread through Invoke
	/// or BeginInvoke.
	/// </summary>
	private delegate void MySetButtons(bool busy);
	private delegate void MyDelegate(bool show);
	private delegate void HideSigWiz();

	private SplitContainer splitContainer1;
	public PictureBox pictBox;
	private ListBox lstLog;
	private SplitContainer splitContainer2;
	private PictureBox pictBoxTop;
	private PictureBox pictBoxBottom;
	private GroupBox groupBox3;
	private Label lblPages;
	private TextBox txtCurPage;
	private Button btnPrev;
	private Button btnNext;
	private GroupBox groupBox4;
	private Button btnZoomOut;
	private Button btnZoomIn;
	private ComboBox cmbScale;
	private CheckBox btnFitPage;
	private CheckBox btnFitWidth;
	private GroupBox groupBox1;
	private RadioButton btnLandDoc;
	private RadioButton btnPortDoc;
	private GroupBox groupBox5;
	private Button btnInfo;
	private GroupBox groupBox2;
	private Button btnPrintUnsign;
	private SplitContainer splitContainer3;
	private Button btnConfig;
	private System.Windows.Forms.Timer timer1;
	private Label label1;
	private Button btnExit;
	private Button btnSaveFile;
	private Button btnPrintSign;
	private Button btnCommInd;
	private ContextMenuStrip csMenu;
	private ToolStripMenuItem mniToolbars;
	private ToolStripMenuItem mniFullScreen;
	private ToolStripMenuItem mniCancelDocument;
	private ToolStripMenuItem mniShowLog;
	private ToolStripMenuItem mniShowMarker;
	private ToolStripMenuItem selectCommercialsToolStripMenuItem;
	private ToolStripMenuItem vPadMenuToolStripMenuItem;
	private ToolStripMenuItem showInformationToolStripMenuItem;
	private ToolStripMenuItem captureScreenToolStripMenuItem;
	private ToolStripMenuItem calibrateToolStripMenuItem;
	private SplitContainer splitContainer4;
	private ToolStripMenuItem leftsideToolbarsToolStripMenuItem;
	private Button btnBrowse;
	private Button btnSlideShow;
	private GroupBox groupBox6;
	private ToolStripSeparator toolStripSeparator1;
	private ToolStripSeparator toolStripSeparator2;
	private ToolStripMenuItem toolStripMenuUndoSign;
	private ToolStripSeparator toolStripSeparator3;
	private Button btnCustom;
	private CheckBox btnSigWiz;
	private CheckBox btnMarkText;
	private ToolStripMenuItem mniMarkText;
	private IContainer components = null;

    /// <summary>
    /// The order of steps matters: InitializeComponent creates the controls; Common.ConfigInit
    /// loads the flags that everything after it reads; SetToolbars sets the menu checks that
    /// BuildToolbars tests. The pad state is read before the fit and orientation buttons are
    /// synchronised. Any exception is shown in a message box, and the focus, working-set trim and
    /// timer setup after the try block still run.
    /// </summary>
    public MainForm()
    {
	// Holds the value returned by WinDLL.GetVpadState, which is compared with 67, SET_SIGNATURE
	// and 72 below.
	byte bCar = 67;

	string sFile = Common.AdvFolder + "browse.xml";
	try
	{
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString() + " MainForm entry");
	    InitializeComponent();
	    this.MouseWheel += new MouseEventHandler(MainForm_MouseWheel);
	    vPadMenuToolStripMenuItem.Text = WinDLL.VpsGetDeviceName() + " menu";

	    // As a message filter, the form sees every queued message in PreFilterMessage before it is
	    // dispatched to a control.
	    Application.AddMessageFilter(this);
	    this.PageSetupDialog1 = new PageSetupDialog();
	    this.ListBox1 = new ListBox();
	    this.PreviewDoc = new PrintDocument();
	    InitializePrintPreviewDialog();
	    MyArr = new byte[1];
	    // An empty InitFolder setting falls back to the application's base directory.
	    sInitFolder = Properties.Settings.Default.InitFolder;
	    if (sInitFolder.Length == 0)
		sInitFolder = AppDomain.CurrentDomain.BaseDirectory;
	    Common.ConfigInit();

	    ImageSizePercent = Common.iInitZoom;

	    // SetToolbars must run before BuildToolbars, because BuildToolbars tests
	    // mniToolbars.Checked and leftsideToolbarsToolStripMenuItem.Checked, which SetToolbars
	    // sets. SetButtonsDisabled hides disabled buttons and shifts the top group boxes first.
	    Common.SetButtons();
	    SetToolbars();
	    SetButtonsDisabled();
	    BuildToolbars();

	    splitContainer2.Visible = false;
	    MyState = ProgState.START;
	    ScrState = ScreenState.NORMAL;
	    RectColor = Color.Black;
	    myMark = new MarkSign(this);
	    myTextMark = new MarkSign(this);

	    ToolTip MyP1 = new ToolTip();
	    MyP1.SetToolTip(this.btnPrev, "Previous page");
	    MyP1.ShowAlways = true;
	    MyP1.SetToolTip(this.btnNext, "Next page");
	    MyP1.SetToolTip(this.btnLandDoc, "Set landscape mode");
	    MyP1.SetToolTip(this.btnPortDoc, "Set portrait mode");
	    MyP1.SetToolTip(this.btnZoomOut, "Zoom Out");
	    MyP1.SetToolTip(this.btnZoomIn, "Zoom In");
	    MyP1.SetToolTip(this.btnInfo, "Show information");
	    MyP1.SetToolTip(this.btnConfig, "Edit configuration");
	    MyP1.SetToolTip(this.btnExit, "Exit program");
	    MyP1.SetToolTip(this.btnFitPage, "Fit page");
	    MyP1.SetToolTip(this.btnFitWidth, "Fit width");
	    MyP1.SetToolTip(this.btnSigWiz, "Signature Wizard on-the-fly");
	    MyP1.SetToolTip(this.btnMarkText, "Mark a text");
	    MyP1.SetToolTip(this.btnSaveFile, "Accept document");
	    MyP1.SetToolTip(this.btnPrintUnsign, "Print last unsigned document");
	    MyP1.SetToolTip(this.btnPrintSign, "Print last signed document");
	    MyP1.SetToolTip(this.btnCommInd, "Index of Commmercials");
	    MyP1.SetToolTip(this.btnSlideShow, "Index of Slide shows");
	    MyP1.SetToolTip(this.btnCustom, "Custom Actions");
	    MyP1.SetToolTip(this.btnBrowse, "Browse Commmercials");
	    MyP1.SetToolTip(this.btnValidate, "Validate document");
	    MyP1.SetToolTip(this.btnLoadFile, "Load document");
	    MyP1.SetToolTip(this.btnSendToVPad, "Send document to VPad");

	    // The configured window mode selects the startup ProgState that MainForm_SizeChanged then
	    // acts on.
	    if (Common.WinSize == Common.WindState.MAXUMIZED)
	    {
		WindowState = FormWindowState.Maximized;
		MyState = ProgState.STARTMAX;
	    }
	    else if (Common.WinSize == Common.WindState.CLIENT)
	    {
		WindowState = FormWindowState.Normal;
		MyState = ProgState.START_CLN;
		// In client mode the picture box is given Common.BmpHeight as its width and
		// Common.BmpWidth as its height. PicImageSize takes that size, so sizing works before any
		// image arrives. The form height fills the working area.
		pictBox.Size = new Size(Common.BmpHeight, Common.BmpWidth);
		PicImageSize = pictBox.Size;
		this.Size = new Size(this.Width, Screen.GetWorkingArea(this).Height);
	    }
	    else if (Common.WinSize == Common.WindState.NORMAL)
	    {
		WindowState = FormWindowState.Normal;
		MyState = ProgState.START_NORM;
	    }
	    // Client mode sets the form width to three quarters of its height. For example, height
	    // 1000 gives width 750, plus 110 for the left toolbox gives 860. With the top toolbar, the
	    // width is raised if needed so groupBox5 fits: at x 683 with width 245 the minimum is 938.
	    // SetButtonsDisabled has already moved groupBox5 by then.
	    if (Common.WinSize == Common.WindState.CLIENT)
	    {
		if (Common.bIsToolbarShown)
		{
		    if (Common.bIsLeftSideToolbar)
		    {
			this.Width = this.Height * 3/4 + 110;
		    }
		    else
		    {
			this.Width = this.Height * 3/4;
			if (this.Width < groupBox5.Location.X + groupBox5.Width + 10)
			    this.Width = groupBox5.Location.X + groupBox5.Width + 10;
		    }
		}
		else
		{
		    this.Width = this.Height * 3/4;
		}
	    }

	    // Opens or collapses the log panel from configuration, keeping the menu check and
	    // Common.bIsLogShown in step.
	    if (Common.bShowLog)
	    {
		mniShowLog.Checked = true;
		Common.bIsLogShown = true;
		splitContainer1.Panel2Collapsed = false;
	    }
	    else
	    {
		splitContainer1.Panel2Collapsed = true;
	    }
	    if (Common.bShowTopMost)
		TopMost = true;

	    // A file from the command line is shown from frame 0. Otherwise the pad state chooses the
	    // busy or idle button set, and any image the agent already holds is shown at once.
	    if (ImageFileName.Length > 0)
	    {
		LoadImageFile(0);
		pictBox.Visible = true;
		Common.bImageLoaded = true;
	    }
	    else
	    {
		Common.bLoadFromFile = false;
		FreeImageBitmap fib = new FreeImageBitmap(8, 10);

		fib.BackgroundColor = pictBox.BackColor;
		fib.AdjustColors(0, 0, 1, true);
		bCar = WinDLL.GetVpadState();
		// Value 67 selects the idle button set; SET_SIGNATURE or 72 selects the busy set. Any
		// other value is only logged, and the buttons stay as SetButtonsDisabled left them.
		if (bCar == 67) 
		{                    
		    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" Set VPad state idle");
		    VPadIsIdle();
		}
		else if (bCar == SET_SIGNATURE || bCar == 72)
		{
		    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" Set VPad state busy");
		    VPadIsBusy();
		}
		else
		    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" Set VPad state "+bCar);

                if (WinDLL.VpsIsImageDataReady())
                {
                    ShowImgShared();
                }
	    }

	    // While bInPainting is set, ReplaceBitmap returns without touching the picture boxes and
	    // txtCurPage_TextChanged ignores changes. Syncing the toggle buttons here therefore cannot
	    // trigger a reload or redraw.
	    Common.bInPainting = true;

	    if (Common.bFitPage)
		btnFitPage.Checked = true;
	    else
		btnFitPage.Checked = false;

	    if (Common.bFitWidth)
		btnFitWidth.Checked = true;
	    else
		btnFitWidth.Checked = false;

	    if (Common.bPortPage)
		btnPortDoc.Checked = true;
	    else
		btnPortDoc.Checked = false;

	    if (Common.bLandPage)
		btnLandDoc.Checked = true;
	    else
		btnLandDoc.Checked = false;

	    SetPageState();

	    Common.bInPainting = false;

	    // When the signature marker is configured on, both of its toggles start checked and a
	    // rectangle shape is prepared.
	    if (Common.bShowShape)
	    {
		mniShowMarker.Checked = true;
		btnSigWiz.Checked = true;
		newshape = new Shape();
		newshape.Type = Shape.ShapeType.Rectangle;

	    }

	    // The combo shows the current zoom and offers fixed presets from 25 to 125. A typed value
	    // up to 200 is still accepted by cmbScale_Leave.
	    cmbScale.Text = string.Format("{0}", ImageSizePercent);
	    cmbScale.Items.Add("25");
	    cmbScale.Items.Add("50");
	    cmbScale.Items.Add("75");
	    cmbScale.Items.Add("100");
	    cmbScale.Items.Add("125");

	    // The "Select commercials" menu item stays visible only when both comgrp.xml and
	    // VpGrpSel.exe exist.
	    if (!System.IO.File.Exists(Common.AdvFolder + @"comgrp.xml") || !System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"VpGrpSel.exe"))
		selectCommercialsToolStripMenuItem.Visible = false;

	    // The saved marker start point is converted from picture-box coordinates to screen
	    // coordinates before PaintMark draws it.
	    if (Common.bShowShape)
	    {
		newshape.Visible = false;

		Point StartPoint;

		StartPoint = myMark.GetStartPoint();
		Point ScreenPoint = pictBox.PointToScreen(StartPoint); 
		myMark.PaintMark(ScreenPoint);
	    }

            // Each index button is disabled when its XML file is missing. VPadIsIdle repeats the
            // same checks whenever the pad becomes idle.
            sFile = Common.AdvFolder + @"browse.xml";
            if (!System.IO.File.Exists(sFile))
            {
                btnBrowse.Enabled = false;
            }

            sFile = Common.AdvFolder + @"commercials.xml";
            if (!System.IO.File.Exists(sFile))
            {
                btnCommInd.Enabled = false;
            }

            sFile = Common.AdvFolder + @"slideshows.xml";
            if (!System.IO.File.Exists(sFile))
            {
                btnSlideShow.Enabled = false;
            }

            sFile = Common.AdvFolder + @"custom.xml";
            if (!System.IO.File.Exists(sFile))
            {
                btnCustom.Enabled = false;
            }

            vPadMenuToolStripMenuItem.Enabled = false;
	}
	catch (System.Exception e)
	{
	    System.Windows.Forms.MessageBox.Show(string.Format("Exception {0} at {1}", e.Message, e.StackTrace));
	}

	pictBox.Focus();
	// Passing -1 for both sizes asks Windows to trim the process working set. TimerEventProcessor
	// repeats this every tick.
	WinDLL.SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);

	// set a timer to call garbage collector
	timer1.Tick += new EventHandler(TimerEventProcessor);

	// Every 2000 ms TimerEventProcessor forces a garbage collection and trims the working set
	// again.
	timer1.Interval = 2000;
	timer1.Enabled = true;
	timer1.Start();
    }

    /// <summary>
    /// Only acts when Ctrl is the only modifier held, because ModifierKeys must equal Keys.Control
    /// exactly; Ctrl+Shift does nothing. A positive wheel delta calls bZoomOut_Click and a negative
    /// one calls bZoomIn_Click.
    /// </summary>
    private void MainForm_MouseWheel(object sender, MouseEventArgs e)
    {
	if (e.Delta > 0)
	{
	    if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control)
		bZoomOut_Click(sender, e);
	}
	else
	{
	    if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control) 
		bZoomIn_Click(sender, e);
	}
    }

    /// <summary>
    /// Power notifications are reported before default processing. base.WndProc is still called for
    /// every message, so normal handling is unchanged.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
	switch (m.Msg)
	{
	    case WM_POWERBROADCAST:

		// Process Power Broadcast event...
		OnPowerBroadcast(ref m);
		break;

	    default:
		break;
	}

	base.WndProc(ref m);
    }

    private void OnPowerBroadcast(ref Message m)
    {
	// Extract the reason parameter from the WParam.
	ReportPowerChange((int) m.WParam);  
    }

    /// <summary>
    /// Suspend requests and suspension send STOP_USB; resume after suspend and automatic resume
    /// send START_USB. The text goes straight into lstLog, so unlike AddToLog it has no timestamp,
    /// no trimming and is not forwarded through VpsPutMessage. PBT_POWERSETTINGCHANGE leaves the
    /// text empty, so nothing is added.
    /// </summary>
    protected void ReportPowerChange(int reason) {
	// Create the message to log.
	string str;
	str = string.Empty;

	switch (reason) 
	{
	    case PBT_APMQUERYSUSPEND:
		str = "Request for permission to suspend.";
		StopUsb();
		break;

	    case PBT_APMQUERYSTANDBY:
		str = "Request for permission to stand by.";
		break;

	    case PBT_APMQUERYSUSPENDFAILED:
		str = "Suspension request denied. ";
		break;

	    case PBT_APMQUERYSTANDBYFAILED:
		str = "Stand by request denied.";
		break;

	    case PBT_APMSUSPEND:
		str = "System is suspending operation ";
		StopUsb();
		break;

	    case PBT_APMSTANDBY:
		str = "System is standing by ";
		break;

	    case PBT_APMRESUMECRITICAL:
		str = "Operation resuming after critical suspension.";
		break;

	    case PBT_APMRESUMESUSPEND:
		str = "Operation resuming after suspension.";
		StartUsb();
		break;

	    case PBT_APMRESUMESTANDBY:
		str = "Operation resuming after stand by.";
		break;

	    case PBT_APMBATTERYLOW:
		str = "Battery power is low.";
		break;

	    case PBT_APMPOWERSTATUSCHANGE:
		str = "Power status has changed.";
		break;

	    case PBT_APMOEMEVENT:
		str = "OEM-defined event occurred.";
		break;

	    case PBT_APMRESUMEAUTOMATIC:
		str = "Operation resuming automatically after event.";
		StartUsb();
		break;

	    case PBT_POWERSETTINGCHANGE:
		break;

	    default:
		str = "Unknown reason:" + reason.ToString();
		break;
	}

	if (string.Empty != str)
	{
	    lstLog.Items.Add(str);
	} // end if...
    }




    /// <summary>
    /// Two toolbar hosts exist: splitContainer4.Panel1 holds the vertical groupBox6 and
    /// splitContainer3.Panel1 holds the top strip. Common.bIsLeftSideToolbar picks one host and
    /// collapses the other. Common.bIsToolbarShown then decides whether the chosen host is visible.
    /// The menu checks mirror both flags.
    /// </summary>
    private void SetToolbars()
    {
	if (Common.bIsLeftSideToolbar)
	{
	    splitContainer3.Panel1Collapsed = true;
	    if (Common.bIsToolbarShown)
	    {
		mniToolbars.Checked = true;
		splitContainer4.Panel1Collapsed = false;
	    }
	    else
	    {
		mniToolbars.Checked = false;
		splitContainer4.Panel1Collapsed = true;
	    }
	    leftsideToolbarsToolStripMenuItem.Checked = true;
	}
	else
	{
	    splitContainer4.Panel1Collapsed = true;
	    if (Common.bIsToolbarShown)
	    {
		mniToolbars.Checked = true;
		splitContainer3.Panel1Collapsed = false;
	    }
	    else
	    {
		mniToolbars.Checked = false;
		splitContainer3.Panel1Collapsed = true;
	    }
	    leftsideToolbarsToolStripMenuItem.Checked = false;
	}
    }

    /// <summary>
    /// Static tick handler: a full collection, then a wait for finalizers so objects freed by them
    /// are released too. The working-set trim runs only on the NT platform.
    /// </summary>
    private static void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
    {
	System.GC.Collect();
	System.GC.WaitForPendingFinalizers();
	if (Environment.OSVersion.Platform == PlatformID.Win32NT) 
	{
	    WinDLL.SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
	}
    }

    /// <summary>
    /// Switches to a borderless maximized window only when the form is neither borderless nor
    /// maximized. In every other case it restores a sizable normal window, so a bordered maximized
    /// form goes back to normal instead of full screen.
    /// </summary>
    public void MakeFullScreen()
    {
	if (!(Common.theForm.FormBorderStyle == FormBorderStyle.None) && !(Common.theForm.WindowState == FormWindowState.Maximized))
	{
	    Common.theForm.FormBorderStyle = FormBorderStyle.None;
	    Common.theForm.WindowState = FormWindowState.Maximized;
	}
	else
	{
	    Common.theForm.FormBorderStyle = FormBorderStyle.Sizable;
	    Common.theForm.WindowState = FormWindowState.Normal;
	}
    }



    /// <summary>
    /// Returning true makes PreFilterMessage remove the key-down message before any control or
    /// KeyDown handler sees it. Escape, the four arrows and Space are therefore swallowed on key
    /// down, and Escape is only logged. Key-up messages are not filtered, so MainForm_KeyUp still
    /// receives these keys.
    /// </summary>
    public bool HandleKeys(Keys keyCode)
    {
	bool result = true;
	switch (keyCode)
	{
	    case Keys.Escape:
		WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" Escape down");
		break;

	    case Keys.Left: // Left Arrow
		break;

	    case Keys.Right: // Right Arrow
		break;

	    case Keys.Up: // Up Arrow
		break;

	    case Keys.Down: // Down Arrow
		break;

	    case Keys.Space: // Space Bar
		break;

	    default:
		result = false;
		break;
	}

	return result;
    }

    public bool PreFilterMessage(ref Message m)
    {
	// Only key-down messages whose target window belongs to this form are handled. If the handle
	// maps to no control, the ?. makes the comparison false. The virtual-key code is the low 16
	// bits of wParam.
	if (m.Msg == WM_KEYDOWN && Control.FromChildHandle(m.HWnd)?.FindForm() == this)
	{
	    return this.HandleKeys((Keys)((int)m.WParam & 0xFFFF));
	}

	return false;
    }



    /// <summary>
    /// Clears both marker modes in the UI, resets both marks and hides both wizard controllers if
    /// they exist. It leaves the Common.bShowShape and bShowMarkText flags as they are.
    /// </summary>
    private void HideWiz()
    {
	mniShowMarker.Checked = false;
	btnSigWiz.Checked = false;
	mniMarkText.Checked = false;
	btnMarkText.Checked = false;
	myMark.MarkReset();
	myTextMark.MarkReset();
	if (Common.myCtrl != null)
	{
	    Common.myCtrl.Hide();
	    Common.myCtrl.OnTheFlyCtrl_Hide();
	}
	if (Common.myTextCtrl != null)
	{
	    Common.myTextCtrl.Hide();
	    Common.myTextCtrl.MarkTextCtrl_Hide();
	}
    }

    /// <summary>
    /// BeginInvoke queues HideWiz on the form's thread and returns at once, so this method can be
    /// called from another thread.
    /// </summary>
    public void MyHideWiz()
    {
	// Call HideWiz asynchronicaly
	this.BeginInvoke(new HideSigWiz(HideWiz));
    }

    /// <summary>
    /// Invoke blocks the caller until SetInvalid has run on the form's thread. MySetBusy uses
    /// BeginInvoke instead and returns immediately.
    /// </summary>
    public void MySetInvalid(bool show)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" MySetInvalid entry");
	MyDelegate MyDlg = new MyDelegate(SetInvalid);
	Object[] args = new Object[1];

	args[0] = show;
	this.Invoke(MyDlg, args);
    }

    public void MySetBusy(bool busy)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" MySetBusy entry");
	MySetButtons MyDlg = new MySetButtons(SetButtons);
	Object[] args = new Object[1];

	args[0] = busy;
	this.BeginInvoke(MyDlg, args);
    }



    public void SetInvalid(bool show)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetInvalid entry");
	pictBox.Visible = show;
	pictBox.Invalidate(true);
    }

    public void SetButtons(bool busy)
    {
        WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString() + " SetButtons entry");
        if (busy)
            VPadIsBusy();
        else
            VPadIsIdle();
    }

    /// <summary>
    /// A border width of 1 marks the active orientation button. In split view both flags can be
    /// false, so neither button is marked.
    /// </summary>
    private void SetPageState()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetPageState entry");
	if (Common.bPortPage)
	{
	    btnPortDoc.FlatAppearance.BorderSize  = 1;
	}
	else
	{
	    btnPortDoc.FlatAppearance.BorderSize  = 0;
	}

	if (Common.bLandPage)
	{
	    btnLandDoc.FlatAppearance.BorderSize  = 1;
	}
	else
	{
	    btnLandDoc.FlatAppearance.BorderSize  = 0;
	}
    }

    private void SetFitState()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetFitState entry");
	if (Common.bFitPage)
	{
	    btnFitPage.FlatAppearance.BorderSize  = 1;
	}
	else
	{
	    btnFitPage.FlatAppearance.BorderSize  = 0;
	}

	if (Common.bFitWidth)
	{
	    btnFitWidth.FlatAppearance.BorderSize  = 1;
	}
	else
	{
	    btnFitWidth.FlatAppearance.BorderSize  = 0;
	}
    }

    /// <summary>
    /// Scales the page to the current mode. Src is the page, with width and height swapped in
    /// landscape and halved in height for split view. Dst is the visible panel. Each ratio is the
    /// panel length, less the scrollbar where one shows (and 2 pixels of height), divided by the
    /// page length. Example: a portrait 800x1280 page in a 1042x455 panel gives a width ratio of
    /// 1.3025 and a height ratio of 453/1280 = 0.354. Fit page takes the smaller, 0.354, so the
    /// zoom becomes 34 and the page is drawn at 272x435.
    /// </summary>
    private void CountRequiredSizeAndShow()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" CountRequiredSizeAndShow entry");
	Size Src, BmpSize = new Size(10, 10);
	Size Dst;
	int Offset = 0;
	float Ratio = 0;
	float WidthRatio = 0, HeightRatio = 0;
	FreeImageBitmap pTemp = null;
	FreeImageBitmap pTempBottom = null;

	try
	{
	    // Nothing is loaded yet, so there is nothing to size.
	    if (PicImageSize.Width == 0 && PicImageSize.Height == 0)
		return;

	    if (Common.bSplitPage)
	    {
		Common.bSplShown = true;
		Src = new Size(PicImageSize.Width, PicImageSize.Height/2);
	    }
	    else if (Common.bLandPage)
	    {
		Src = new Size(PicImageSize.Height, PicImageSize.Width);
	    }
	    else
	    {
		Src = new Size(PicImageSize.Width, PicImageSize.Height);
	    }

	    if (Common.bSplitPage)
		Dst = splitContainer2.Panel1.Size;
	    else
		Dst = splitContainer1.Panel1.Size;

	    WidthRatio = Dst.Width;
	    if (splitContainer1.Panel1.VerticalScroll.Visible)
		WidthRatio -= SCROLL_THICKNESS;

	    WidthRatio /= Src.Width;

	    HeightRatio = Dst.Height - 2;
	    if (splitContainer1.Panel1.HorizontalScroll.Visible)
		HeightRatio -= SCROLL_THICKNESS;

	    HeightRatio /= Src.Height;


	    if (Common.bFitPage || Common.bFitWidth || Common.bSplitPage)
	    {
		// Fit page, or split view without fit width, uses the smaller ratio so the whole page or
		// half fits. Fit width uses the width ratio alone, and outside split view also trims
		// SCROLL_THICKNESS from both sizes for the vertical scrollbar that tall pages produce.
		if (Common.bFitPage || !Common.bFitWidth)
		{
		    Offset = 0;
		    if (HeightRatio > WidthRatio)
			Ratio = WidthRatio;
		    else
			Ratio = HeightRatio;
		}
		else if (Common.bFitWidth)
		{
		    if (!Common.bSplitPage)
			Offset = SCROLL_THICKNESS;
		    Ratio = WidthRatio;
		}

		// Convert.ToInt32 rounds the ratio to the nearest percent, then 1 is subtracted: a ratio
		// of 0.354 gives 35, then 34. Integer division then truncates the sizes, for example
		// 1280*34/100 = 435.
		ImageSizePercent = Convert.ToInt32(Ratio*100) - 1;
		PageImageSize.Width = Src.Width*ImageSizePercent/100 - Offset;
		PageImageSize.Height = Src.Height*ImageSizePercent/100 - Offset;
	    }
	    else
	    {
		// Without a fit mode the stored zoom is applied directly: at 75%, 800x1280 becomes
		// 600x960.
		PageImageSize.Width = Src.Width*ImageSizePercent/100;
		PageImageSize.Height = Src.Height*ImageSizePercent/100;
	    }

	    // In landscape the page is scaled at its unrotated size and turned 90 degrees afterwards,
	    // so the width and height are swapped back here. Example: a landscape target of 435x272 is
	    // scaled as 272x435 and then rotated.
	    if (Common.bLandPage)
	    {
		BmpSize.Height = PageImageSize.Width;
		BmpSize.Width = PageImageSize.Height;
	    }
	    else
		BmpSize = PageImageSize;

	    if(fibSave!= null)
	    {
		if (!Common.bSplitPage)
		{
		    // A resized copy of the full page is made; the original fibSave stays untouched, so
		    // later rescales start from full resolution.
		    pTemp = new FreeImageBitmap(fibSave, BmpSize);

		    if (Common.bLandPage)
			pTemp.Rotate(90);

		    ReplaceBitmap(pTemp, null);
		}
		else
		{
		    pTemp = new FreeImageBitmap(MyFibTop, PageImageSize);
		    pTempBottom = new FreeImageBitmap(MyFibBottom, PageImageSize);

		    ReplaceBitmap(pTemp, pTempBottom);

		}
	    }
	    else
	    {
		// With no page loaded only the picture box size changes; this applies the client-mode size
		// from the constructor.
		pictBox.Size = BmpSize;
	    }
	}
	finally
	{
	    // The temporary scaled bitmaps are always disposed. This is possible because ReplaceBitmap
	    // displays its own copies of them.
	    if (pTemp != null)
		pTemp.Dispose();

	    if (pTempBottom != null)
		pTempBottom.Dispose();

	}
    }

    /// <summary>
    /// Only args[0] is read: "/T" in any case makes the window topmost, and anything else is taken
    /// as an image path. WinDLL registration happens before MainForm is built, because the
    /// constructor already queries the pad state and image data. Exceptions are shown, and full
    /// screen is undone on a best-effort basis.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
	try
	{
	    FreeImageAPI.FreeImageEngine.Message += new FreeImageAPI.OutputMessageFunction(FreeImageEngine_Message);

	    if (args.Length > 0)
	    {
		if (args[0].ToUpper().Equals("/T"))
		{
		    Common.bShowTopMost = true;
		}
		else
		    ImageFileName = args[0];
	    }
	    Application.EnableVisualStyles();
	    Application.SetCompatibleTextRenderingDefault(false);
	    WinDLL.VpsRegApplication();
	    MyForm = new MainForm();
	    Common.theForm = MyForm;

	    SingleApplication.Run(MyForm);

	    // When the message loop ends while in full screen, the saved window layout is restored.
	    if (Common.bIsFullScreen)
	    {
		Common.bIsFullScreen = false;

		formState.Restore(MyForm);
	    }

	}
	catch (System.Exception e)
	{
	    System.Windows.Forms.MessageBox.Show(string.Format("Exception {0} at {1}", e.Message, e.StackTrace));
	    try
	    {
		if (Common.bIsFullScreen)
		{
		    Common.bIsFullScreen = false;
		    formState.Restore(MyForm);
		}

	    }
	    catch
	    {
	    }
	}

    }

    /// <summary>
    /// Routes FreeImage diagnostic messages into the form log at INFO level. The format argument is
    /// not used.
    /// </summary>
    private static void FreeImageEngine_Message(FREE_IMAGE_FORMAT fif, string message)
    {
	MyForm.AddToLog(message, LogLevel.INFO);
    }

    /// <summary>
    /// Puts new page images into the picture boxes. Inputs are checked first, and nothing is
    /// changed during bInPainting. The inputs are copied and converted to the standard FIT_BITMAP
    /// type, and a failed conversion returns with the old image still shown. The old images are
    /// disposed, and the copies are assigned as Bitmaps. Any exception is shown in a message box
    /// rather than thrown.
    /// </summary>
    private void ReplaceBitmap(FreeImageBitmap newBitmap1, FreeImageBitmap newBitmap2)
    {
	try
	{
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" ReplaceBitmap entry");
	    int PosX;
	    FreeImageBitmap fibTop = null;
	    FreeImageBitmap fibBottom = null;
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" ReplaceBitmap entry");

	    if (newBitmap1 == null || newBitmap1.IsDisposed)
	    {
		AddToLog("Error in ReplaceBitmap function - new bitmap not defined", LogLevel.ERROR);
		return;
	    }

	    // Checked after the argument test, so a missing bitmap is logged even during programmatic
	    // updates.
	    if (Common.bInPainting)
		return;

	    if (Common.bSplitPage)
	    {
		if (newBitmap2 == null || newBitmap2.IsDisposed)
		{
		    AddToLog("Error in ReplaceBitmap function - new bitmap 2 not defined", LogLevel.ERROR);
		    return;
		}
	    }

	    fibTop = new FreeImageBitmap(newBitmap1);
	    if (fibTop.ImageType != FREE_IMAGE_TYPE.FIT_BITMAP)
	    {
		if (!fibTop.ConvertType(FREE_IMAGE_TYPE.FIT_BITMAP, true))
		{
		    AddToLog("Error in ReplaceBitmap function - unable to convert bitmap to standard type.", LogLevel.ERROR);
		    return;
		}
	    }

	    if (Common.bSplitPage)
	    {
		fibBottom = new FreeImageBitmap(newBitmap2);
		if (fibBottom.ImageType != FREE_IMAGE_TYPE.FIT_BITMAP)
		{
		    if (!fibBottom.ConvertType(FREE_IMAGE_TYPE.FIT_BITMAP, true))
		    {
			AddToLog("Error in ReplaceBitmap function - unable to convert bitmap to standard type.", LogLevel.ERROR);
			return;
		    }
		}
	    }

	    if (!Common.bSplitPage)
	    {
		// The old image is disposed before the new one is assigned, so repeated rescales do not
		// keep old GDI bitmaps alive.
		if (pictBox.Image != null)
		    pictBox.Image.Dispose();
	    }
	    else
	    {
		if (pictBoxTop.Image != null)
		    pictBoxTop.Image.Dispose();
		if (pictBoxBottom.Image != null)
		    pictBoxBottom.Image.Dispose();
	    }

	    if (!Common.bSplitPage)
	    {
		// If assigning the bitmap throws, the resolution is set to 100 x 100 and the assignment is
		// tried once more.
		try
		{
		    pictBox.Image = (System.Drawing.Bitmap)fibTop;
		}
		catch
		{
		    fibTop.SetResolution(100, 100);
		    pictBox.Image = (System.Drawing.Bitmap)fibTop;
		}

		// The picture box is centred horizontally in the panel, leaving room for the scrollbar.
		// Example: panel 1042 and box 272 give (1042 - 272 - 16) / 2 = 377. A box wider than the
		// panel is placed at 0.
		PosX = (splitContainer1.Panel1.Width - pictBox.Width - SCROLL_THICKNESS)/2;
		if (PosX < 0)
		    PosX = 0;
		pictBox.Location = new Point(PosX, 0);
		// The scroll area matches the image, so the panel scrolls when the image is larger than
		// the view.
		splitContainer1.Panel1.AutoScrollMinSize = new Size(fibTop.Width, fibTop.Height);
		UpdateBitmapInformations();
	    }
	    else
	    {
		pictBoxTop.Image = (System.Drawing.Bitmap)fibTop;
		splitContainer2.Panel1.AutoScrollMinSize = new Size(fibTop.Width, fibTop.Height);
		UpdateBitmapInformations();
		pictBoxBottom.Image = (System.Drawing.Bitmap)fibBottom;
		splitContainer2.Panel2.AutoScrollMinSize = new Size(fibBottom.Width, fibBottom.Height);
		UpdateBitmapInformations();

		// In split view the marks are painted again after the halves change, each from its start
		// point converted to screen coordinates.
		if (Common.bShowShape)
		{
		    Point StartPoint = myMark.GetStartPoint();
		    Point ScreenPoint = pictBox.PointToScreen(StartPoint);
		    myMark.PaintMark(ScreenPoint);
		}

		if (Common.bShowMarkText)
		{
		    Point StartPoint = myTextMark.GetStartPoint();
		    Point ScreenPoint = pictBox.PointToScreen(StartPoint);
		    myTextMark.PaintMark(ScreenPoint);
		}
	    }
	}
	catch (Exception e)
	{
	    System.Windows.Forms.MessageBox.Show(string.Format("Unable to show a picture, exception {0} at {1}", e.Message, e.StackTrace));
	}
    }

    /// <summary>
    /// Fetches the page the agent has ready and shows it. It is called from the constructor and
    /// from pictBox_Paint when Common.bShowImgArrived is set. The data is copied into MyArr and
    /// decoded as a BMP. The page is turned to portrait (and for VPAD1000 checked by width), stored
    /// as fibSave with its halves, and passed to SetInfo and CountRequiredSizeAndShow. Errors are
    /// logged, not thrown; the stream and handle are always released and a collection is forced.
    /// </summary>
    public void ShowImgShared()
    {
        WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString() + " ShowImgShared entry");
	int BufSize;
	IntPtr pPointer = IntPtr.Zero;
	MemoryStream Imgms = null;
	GCHandle gchTheseBytes = default(GCHandle);
	FreeImageBitmap fibRead;
	try
	{

	    Common.bImageLoaded = true;
	    if (!Common.bSplShown)
		pictBox.Visible = true;
	    // Each new page starts scrolled to the top.
	    if (splitContainer1.Panel1.VerticalScroll.Visible)
		splitContainer1.Panel1.VerticalScroll.Value = 0;

	    // An empty size means no data is waiting; bImageLoaded is already set at this point.
	    BufSize = WinDLL.VpsGetImageSize();
	    if (BufSize == 0)
		return;

	    // The buffer only grows. The stream below is limited to BufSize, so stale bytes past the
	    // end are never decoded.
	    if (MyArr.Length < BufSize)
		MyArr = new byte[BufSize];

	    WinDLL.VpsGetImageData(MyArr, BufSize, out iPage, out iOfPages);

	    // While the pad is busy, each page change is recorded. Example: iThePage 3 and a new image
	    // on page 4 set iLastPage to 3 and iThePage to 4, so the document is marked changed and,
	    // under bDontApproveUnchanged, Accept is enabled. A repeated page 4 sets both to 4 and
	    // changes nothing. iLastPage is updated only from a page above 0.
	    if (Common.bIsVpadBusy)
	    {
		WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+string.Format(" Document is busy and page is {0}", Common.iThePage));
		if (Common.iThePage > 0)
		    Common.iLastPage = Common.iThePage;
		Common.iThePage = iPage;
		WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+string.Format(" Document is busy,  {0}, {1}", Common.iThePage, Common.iLastPage));
		if (Common.iThePage != Common.iLastPage)
		{
		    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" Document was changed");
		    Common.bDocChanged = true;
		    if (Common.bDontApproveUnchanged)
			btnSaveFile.Enabled = true;
		}
	    }
	    else
		WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" Document is not busy");

	    // When the new page differs from the one shown, both wizard controllers are stopped, since
	    // their rectangles belong to the old page.
	    if (!txtCurPage.Text.Equals(Convert.ToString(iPage)))
	    {
		if (Common.myCtrl != null)
		    Common.myCtrl.StopSigWiz();

		if (Common.myTextCtrl != null)
		    Common.myTextCtrl.StopSigWiz();
	    }

	    if (iPage == 1)
		btnPrev.Enabled = false;
	    else
		btnPrev.Enabled = true;

	    if (iPage == iOfPages)
		btnNext.Enabled = false;
	    else
		btnNext.Enabled = true;

	    gchTheseBytes = GCHandle.Alloc(MyArr, GCHandleType.Pinned);
	    pPointer = gchTheseBytes.AddrOfPinnedObject();
	    Imgms = new MemoryStream(MyArr, 0, BufSize);

	    try
	    {
		// Data that does not decode as a BMP ends the method silently; the finally block still
		// closes the stream and frees the handle.
		fibRead = new FreeImageBitmap(Imgms, FREE_IMAGE_FORMAT.FIF_BMP);
	    }
	    catch
	    {
		return;
	    }
	    fibRead.ConvertColorDepth(FREE_IMAGE_COLOR_DEPTH.FICD_32_BPP);
	    fibRead.BackgroundColor = Color.Black;

	    // Wider-than-tall images are turned to portrait with Rotate270FlipX, so the stored page
	    // always has height >= width.
	    if (fibRead.Height < fibRead.Width)    // Make the image in portrait mode
		fibRead.RotateFlip(RotateFlipType.Rotate270FlipX);

	    if (WinDLL.VpsIsVPAD1000())
	    {
		// For VPAD1000, a portrait image whose width is not 800 is also rotated with
		// Rotate180FlipX.
		if (fibRead.Width != 800)
		    fibRead.RotateFlip(RotateFlipType.Rotate180FlipX);
	    }
	    fibSave = new FreeImageBitmap(fibRead);

	    WinDLL.VpsPutMessage(WinDLL.LVDebug, "Image loaded in ShowImgShared");

	    PicImageSize = new Size(fibSave.Width, fibSave.Height);

	    if (!Common.bSplitButDisabled)
	    {
		// Copy takes left, top, right, bottom coordinates. A 1280-row page yields rows 0-640 for
		// the top half and 640-1280 for the bottom. With split view disabled, MyFibTop gets the
		// whole page.
		MyFibTop = fibSave.Copy(0, 0,  fibSave.Width, fibSave.Height/2);
		MyFibBottom = fibSave.Copy(0, fibSave.Height/2, fibSave.Width, fibSave.Height);
	    }
	    else
		MyFibTop = fibSave.Copy(0, 0,  fibSave.Width, fibSave.Height);

	    if (ImageFileName.Length > 0)
		WinDLL.VpsPutMessage(WinDLL.LVDebug, string.Format("File {0} loaded successfully (1).",  ImageFileName));

	    SetInfo(fibSave);
	    CountRequiredSizeAndShow();
	}
	catch(Exception e)
	{
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, string.Format("Exception {0} in function ShowImgShared at {1}", e.Message, e.StackTrace));
	}
	finally
	{
	    if (Imgms != null)
		Imgms.Close();
	    if (gchTheseBytes.IsAllocated)
		gchTheseBytes.Free();
	    System.GC.Collect();
	}
    }

    /// <summary>
    /// Stamps the message with dd/MM/yyyy HH:mm:ss and keeps lstLog bounded. Example: at 1001 lines
    /// it removes the oldest one, then adds, so 1001 remain. The LogLevel is mapped to the WinDLL
    /// level for VpsPutMessage, with an unknown level sent as LVErr. Any exception is swallowed, so
    /// logging never interrupts the caller.
    /// </summary>
    public void AddToLog(string Message, LogLevel lev)
    {
	try
	{

	    DateTime RightNow;
	    string sTime;
	    string sMessage;

	    RightNow = DateTime.Now;
	    sTime = string.Format("{0:dd/MM/yyyy HH:mm:ss}", RightNow);
	    sMessage= string.Format("{0} {1}", sTime, Message);
	    if (lstLog.Items.Count > iLogMax)
	    {
		while (lstLog.Items.Count > iLogMax)
		{
		    lstLog.Items.RemoveAt(0);
		}

	    }
	    lstLog.Items.Add(sMessage);


	    int sendlevel;
	    switch (lev)
	    {
		case LogLevel.DEBUG: sendlevel = WinDLL.LVDebug; break;
		case LogLevel.INFO: sendlevel = WinDLL.LVInfo; break;
		case LogLevel.WARN: sendlevel = WinDLL.LVWarn;break;
		case LogLevel.ERROR: sendlevel = WinDLL.LVErr; break;
		default: sendlevel = WinDLL.LVErr; break;
	    }

	    WinDLL.VpsPutMessage(sendlevel, sMessage);

	}
	catch
	{
	}
    }

    /// <summary>
    /// Switches to the busy button set: the index, browse, custom and config buttons are disabled
    /// and the document, wizard, cancel and undo actions are enabled. bWasBusy is set so VPadIsIdle
    /// can auto-close later. Only on the change from idle to busy, under bDontApproveUnchanged, are
    /// the change flag and Accept cleared until ShowImgShared sees another page.
    /// </summary>
    public void VPadIsBusy()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, "VPadIsBusy called");
	btnCommInd.Enabled = false;
	btnSlideShow.Enabled = false;
	btnCustom.Enabled = false;
	btnBrowse.Enabled = false;

	btnConfig.Enabled = false;
	btnExit.Enabled = true;
	Common.bWasBusy = true;
	btnPrintUnsign.Enabled = true;
	btnPrintSign.Enabled = true;
	if (!Common.bDontApproveUnchanged)
	    btnSaveFile.Enabled = true;

	mniShowMarker.Enabled = true;
	mniMarkText.Enabled = true;
	btnSigWiz.Enabled = true;
	btnMarkText.Enabled = true;
	mniCancelDocument.Enabled = true;
	toolStripMenuUndoSign.Enabled = true;
	selectCommercialsToolStripMenuItem.Enabled = false;
	if (!Common.bIsVpadBusy)
	{
	    Common.bIsVpadBusy = true;
	    if (Common.bDontApproveUnchanged)
	    {
		Common.bDocChanged = false;
		btnSaveFile.Enabled = false;
	    }
	} // end VpsIsVpadBusy...
    }

    /// <summary>
    /// Switches to the idle button set. Index buttons are re-enabled only when their XML files
    /// exist, and document actions are disabled. If the pad was busy before and Common.bAutoClose
    /// is set, it unregisters, sets bStopCallback and exits the application. The busy, change and
    /// page counters are always reset, so the next busy phase starts fresh.
    /// </summary>
    public void VPadIsIdle()
    {
	string tStr = "";
	btnCommInd.Enabled = true;
	btnSlideShow.Enabled = true;
	btnCustom.Enabled = true;
	btnBrowse.Enabled = true;

        tStr = Common.AdvFolder + @"browse.xml";
        if (!System.IO.File.Exists(tStr))
        {
            btnBrowse.Enabled = false;
        }

        tStr = Common.AdvFolder + @"commercials.xml";
        if (!System.IO.File.Exists(tStr))
        {
            btnCommInd.Enabled = false;
        }

        tStr = Common.AdvFolder + @"slideshows.xml";
        if (!System.IO.File.Exists(tStr))
        {
            btnSlideShow.Enabled = false;
        }

        tStr = Common.AdvFolder + @"custom.xml";
        if (!System.IO.File.Exists(tStr))
        {
            btnCustom.Enabled = false;
        }

        btnConfig.Enabled = true;
	    btnExit.Enabled = true;
	    {
		btnPrintUnsign.Enabled = true;
		btnPrintSign.Enabled = true;
		btnSaveFile.Enabled = false;
		mniShowMarker.Enabled = false;
		mniMarkText.Enabled = false;
		btnSigWiz.Enabled = false;
		btnMarkText.Enabled = false;
		mniCancelDocument.Enabled = false;
		toolStripMenuUndoSign.Enabled = false;
		selectCommercialsToolStripMenuItem.Enabled = true;
		if (Common.bWasBusy)
		{
		    if (Common.bAutoClose)
		    {
			WinDLL.VpsUnRegApplication();
			Common.bStopCallback = true;
			System.Windows.Forms.Application.Exit();
		    }
		}
	    }

	Common.bIsVpadBusy = false;
	Common.bDocChanged = false;
	if (Common.bDontApproveUnchanged)
	    btnSaveFile.Enabled = false;
	Common.iCurPage = 0;
	Common.iLastPage = 0;
    }

    private void UpdateBitmapInformations()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" UpdateBitmapInformations entry");
    }

    /// <summary>
    /// True only when every bitmap the current view needs exists and is not disposed; split view
    /// needs both halves.
    /// </summary>
    private bool HasBitmap
    {
	get
	{
	    if (!Common.bSplitPage)
		return (MyFibTop != null && !MyFibTop.IsDisposed);
	    else
		return (MyFibTop != null && !MyFibTop.IsDisposed && MyFibBottom != null && !MyFibBottom.IsDisposed);
	}
    }

    /// <summary>
    /// For files, the page count comes from FrameCount and the current page is iPageNum + 1. For
    /// agent images, iPage and iOfPages stay as VpsGetImageData set them. Example: a one-page
    /// document gives iPage = iOfPages = 1 and disables both Prev and Next.
    /// </summary>
    private void SetInfo(FreeImageBitmap MyBit)	
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetInfo entry");
	if (Common.bLoadFromFile)
	{
	    lblPages.Text = string.Format("/ {0}", MyBit.FrameCount);
	    iOfPages = MyBit.FrameCount;
	    iPage = iPageNum + 1;
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+string.Format(" Document contains {0} pages.", iOfPages));
	}
	else
	{
	    lblPages.Text = string.Format("/ {0}", iOfPages);
	}

	// Guards the page box so its TextChanged handler does not reload the page this method is
	// describing.
	Common.bInPainting = true;
	txtCurPage.Text = Convert.ToString(iPage);
	Common.bInPainting = false;

	if (iPage == 1)
	    btnPrev.Enabled = false;
	else
	    btnPrev.Enabled = true;

	if (iPage == iOfPages)
	    btnNext.Enabled = false;
	else
	    btnNext.Enabled = true;

	iTotalPages = iOfPages;
    }

    /// <summary>
    /// Opens ImageFileName again and selects the requested frame when it is not 0. It sets fibSave,
    /// PicImageSize and the halves, then calls SetInfo. A missing file or a frame out of range is
    /// shown in a message box. It does not rescale or display; callers follow it with
    /// CountRequiredSizeAndShow or ReplaceBitmap.
    /// </summary>
    private void LoadImageFile(int iPageNum)
    {
	int BufSize;
	IntPtr pPointer = IntPtr.Zero;
	MemoryStream MyMs = null;
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString() + string.Format(" LoadImageFile {0} entry", ImageFileName));
	try
	{
	    fibSave = new FreeImageBitmap(ImageFileName);
	    if (fibSave != null)
	    {
		AddToLog("Image loaded in LoadImageFile", LogLevel.DEBUG);
		if (iPageNum != 0)
		    fibSave.SelectActiveFrame(iPageNum);

		Common.bLoadFromFile = true;

		PicImageSize = new Size(fibSave.Width, fibSave.Height);

		if (!Common.bSplitButDisabled)
		{
		    MyFibTop = fibSave.Copy(0, 0,  fibSave.Width, fibSave.Height/2);
		    MyFibBottom = fibSave.Copy(0, fibSave.Height/2, fibSave.Width, fibSave.Height);
		}
		else
		    MyFibTop = fibSave.Copy(0, 0,  fibSave.Width, fibSave.Height);
		if (ImageFileName.Length > 0)
		    AddToLog(string.Format("File {0} loaded successfully (2).",  ImageFileName), LogLevel.INFO);
	    }

	    SetInfo(fibSave);
	    // When the agent also has image data waiting, MyFibTop gets a black background.
	    BufSize = WinDLL.VpsGetImageSize();
	    if (BufSize > 0)
	    {
		MyFibTop.BackgroundColor = Color.Black;
	    }
	}
	catch(Exception e)
	{
	    System.Windows.Forms.MessageBox.Show(string.Format("Exception {0} in function LoadImageFile at {1}", e.Message, e.StackTrace));
	}
	iPageNum = 0;
    }

    /// <summary>
    /// Sent from ReportPowerChange on suspend and resume; both pass zero for the two extra
    /// arguments.
    /// </summary>
    private void StopUsb()
    {
	WinDLL.VpsSendCommand("VPSAGENT", STOP_USB, 0, 0);
    }

    private void StartUsb()
    {
	WinDLL.VpsSendCommand("VPSAGENT", START_USB, 0, 0);
    }

    /// <summary>
    /// File documents only. The current halves are copied before the frame is reloaded, and those
    /// copies are what is passed to ReplaceBitmap. An out-of-range frame is logged instead of
    /// shown.
    /// </summary>
    private void bLoadImage_Click(object sender, System.EventArgs e)
    {
	FreeImageBitmap Temp = new FreeImageBitmap(MyFibTop);
	FreeImageBitmap TempBottom = new FreeImageBitmap(MyFibBottom);

	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" bLoadImage_Click entry");

	if (HasBitmap)
	{

	    try
	    {
		if (Common.bLoadFromFile)
		{
		    splitContainer1.Panel1.SuspendLayout();
		    splitContainer2.Panel1.SuspendLayout();
		    splitContainer2.Panel2.SuspendLayout();
		    Common.bInPainting = true;
		    txtCurPage.Text = Convert.ToString(iPageNum+1);
		    Common.bInPainting = false;
		    if (ImageFileName.Length > 0)
		    {
			LoadImageFile(iPageNum);
			if (!Common.bSplitPage)
			    ReplaceBitmap(Temp, null);
			else
			    ReplaceBitmap(Temp, TempBottom);
		    }
		}
	    }

	    catch (ArgumentOutOfRangeException)
	    {
		AddToLog("Error in function ChangeCurrentPage - unable to change frame", LogLevel.ERROR);
	    }

	}
    }



    /// <summary>
    /// The wizard controllers are stopped first, because their marked rectangles refer to the page
    /// being left.
    /// </summary>
    private void btnNext_Click(object sender, System.EventArgs e)
    {
	if (Common.myCtrl != null)
	    Common.myCtrl.StopSigWiz();
	if (Common.myTextCtrl != null)
	    Common.myTextCtrl.StopSigWiz();

	MakeNext();
    }

    /// <summary>
    /// SET_NEXT_PAGE is always sent to the agent. For a file document the frame index also advances
    /// locally, but never past the last frame: with 3 frames, index 2 stays 2. The page box is
    /// updated under bInPainting, the frame is reloaded and rescaled. Layout is suspended for all
    /// three panels and resumed at the end.
    /// </summary>
    private void MakeNext()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnNext_Click entry");
	WinDLL.VpsSendCommand("VPSAGENT", SET_NEXT_PAGE, 0, 0);
	if (Common.bLoadFromFile)
	{
	    splitContainer1.Panel1.SuspendLayout();
	    splitContainer2.Panel1.SuspendLayout();
	    splitContainer2.Panel2.SuspendLayout();

	    if (iPageNum < fibSave.FrameCount-1)
		iPageNum++;

	    Common.bInPainting = true;
	    txtCurPage.Text = Convert.ToString(iPageNum+1);
	    Common.bInPainting = false;

	    if (ImageFileName.Length > 0)
	    {
		LoadImageFile(iPageNum);
		Common.bLoadFromFile = true;
	    }
	    CountRequiredSizeAndShow();
	    splitContainer2.Panel1.ResumeLayout();
	    splitContainer2.Panel2.ResumeLayout();
	    splitContainer1.Panel1.ResumeLayout();
	}
    }

    private void btnPrev_Click(object sender, System.EventArgs e)
    {
	if (Common.myCtrl != null)
	    Common.myCtrl.StopSigWiz();

	if (Common.myTextCtrl != null)
	    Common.myTextCtrl.StopSigWiz();

	MakePrev();
    }

    /// <summary>
    /// Same as MakeNext in the other direction: SET_PREV_PAGE is sent, and the local frame index
    /// never drops below 0.
    /// </summary>
    private void MakePrev()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnPrev_Click entry");
	WinDLL.VpsSendCommand("VPSAGENT", SET_PREV_PAGE, 0, 0);
	if (Common.bLoadFromFile)
	{
	    splitContainer1.Panel1.SuspendLayout();
	    splitContainer2.Panel1.SuspendLayout();
	    splitContainer2.Panel2.SuspendLayout();

	    if (iPageNum > 0)
		iPageNum--;

	    Common.bInPainting = true;
	    txtCurPage.Text = Convert.ToString(iPageNum+1);
	    Common.bInPainting = false;

	    if (ImageFileName.Length > 0)
	    {
		LoadImageFile(iPageNum);
	    }
	    CountRequiredSizeAndShow();
	    splitContainer2.Panel1.ResumeLayout();
	    splitContainer2.Panel2.ResumeLayout();
	    splitContainer1.Panel1.ResumeLayout();
	}
    }


    /// <summary>
    /// Called from MainForm_KeyUp on the Left arrow and from btnFirstPage_Click; the body has no
    /// statements, so no page change follows.
    /// </summary>
    private void MakeFirst()
    {
    }

    private void btnFirstPage_Click(object sender, System.EventArgs e)
    {
	MakeFirst();
    }

    private void MakeLast()
    {
    }

    private void btnLastPage_Click(object sender, System.EventArgs e)
    {
	MakeLast();
    }

    /// <summary>
    /// Does nothing when already in portrait. Leaving split view needs ShowPanels after
    /// SetPortrait, so the single picture box replaces the split container.
    /// </summary>
    private void btnPortDoc_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnPortDoc_Click entry");
	bool bNeedShow = false;
	if (Common.bPortPage)
	    return;

	if (Common.bSplitPage)
	{
	    Common.bSplitPage = false;
	    bNeedShow = true;
	}
	Common.bLandPage = false;
	Common.bPortPage = true;
	SetPortrait();
	if (bNeedShow)
	    ShowPanels();

	MyForm.Focus();
    }

    /// <summary>
    /// Does nothing when already in landscape. The split flag is cleared here before SetLandscape
    /// runs, so only this handler calls ShowPanels.
    /// </summary>
    private void bLandDoc_Click(object sender, System.EventArgs e)
    {
	bool bNeedShow = false;
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" bLandDoc_Click entry");
	if (Common.bLandPage)
	    return;

	if (Common.bSplitPage)
	{
	    Common.bSplitPage = false;
	    bNeedShow = true;
	}
	Common.bPortPage = false;
	Common.bLandPage = true;
	SetLandscape();

	if (bNeedShow)
	    ShowPanels();

    }

    /// <summary>
    /// Replaces fibSave with the chosen file and resets the zoom to 100. Outside split view it
    /// hands a copy of the full image to ReplaceBitmap without scaling, so it appears at its pixel
    /// size. In split view it passes MyFibTop and MyFibBottom. Exceptions are swallowed.
    /// </summary>
    private void btnOpen_Click(object sender, System.EventArgs e)
    {
	FreeImageBitmap fibTop = null;
	FreeImageBitmap fibBottom = null;

	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnOpen_Click entry");
	ofd.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
	FreeImageBitmap fib2;
	if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
	{
	    try
	    {
		splitContainer1.PerformLayout();
		splitContainer2.PerformLayout();
		fibSave = new FreeImageBitmap(ofd.FileName);
		if (fibSave!= null)
		{
		    ImageSizePercent = 100;
		    PicImageSize = new Size(fibSave.Width, fibSave.Height);

		    if (!Common.bSplitButDisabled)
		    {
			fibTop = fibSave.Copy(0, 0,  fibSave.Width, fibSave.Height/2);
			fibBottom = fibSave.Copy(0, fibSave.Height/2, fibSave.Width, fibSave.Height);
		    }
		    if (ImageFileName.Length > 0)
			AddToLog(string.Format("File {0} loaded successfully (3).", ImageFileName), LogLevel.INFO);
		}

		fib2 = new FreeImageBitmap(fibSave);

		SetInfo(fibSave);
		fibTop = new FreeImageBitmap(fib2);

		if (!Common.bSplitPage)
		    ReplaceBitmap(fib2, null);
		else
		    ReplaceBitmap(MyFibTop, MyFibBottom);

	    }
	    catch
	    {
	    }
	}

    }

    /// <summary>
    /// Rescales from MyFibTop by ImageSizePercent, as used by cmbScale_SelectedIndexChanged.
    /// Example: 800x1280 at 75% gives 600x960. In landscape the scroll area is set with swapped
    /// sizes and the image is rotated 90 degrees after rescaling. It returns quietly when MyFibTop
    /// is null.
    /// </summary>
    private void SetPictureSize()
    {
	float mRatio;
	Size BmpSize;
	FreeImageBitmap pTemp=null;
	FreeImageBitmap pTempBottom=null;
	if (MyFibTop == null)
	    return;
	pTemp = new FreeImageBitmap(MyFibTop);
	if (Common.bSplitPage)
	    pTempBottom = new FreeImageBitmap(MyFibBottom);
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetPictureSize entry");
	if (HasBitmap)
	{
	    if (Common.bSplitPage)
		BmpSize = new Size(PicImageSize.Width, PicImageSize.Height/2);
	    else if (Common.bLandPage)
		BmpSize = PicImageSize;
	    else
		BmpSize = PicImageSize;

	    mRatio = (float)ImageSizePercent/100*BmpSize.Height;
	    BmpSize.Height = Convert.ToInt32(mRatio);

	    mRatio = (float)ImageSizePercent/100*BmpSize.Width;
	    BmpSize.Width = Convert.ToInt32(mRatio);

	    if (!Common.bLandPage)
		splitContainer1.Panel1.AutoScrollMinSize = new Size(BmpSize.Width, BmpSize.Height);
	    else
		splitContainer1.Panel1.AutoScrollMinSize = new Size(BmpSize.Height, BmpSize.Width);
	    pTemp.Rescale(BmpSize, FREE_IMAGE_FILTER.FILTER_BICUBIC);
	    if (Common.bLandPage)
		pTemp.Rotate(90);
	    if (pTempBottom != null)
		pTempBottom.Rescale(BmpSize, FREE_IMAGE_FILTER.FILTER_BICUBIC);
	    ReplaceBitmap(pTemp, pTempBottom);
	}
    }

    /// <summary>
    /// Leaves both fit modes, scrolls to the origin and lowers the zoom by 10. Only a result of 0
    /// or less is reset to 10: 34 goes to 24, 14 and then 4, and the next step (-6) becomes 10.
    /// cmbScale is updated under bInPainting, so its SelectedIndexChanged handler does not reset
    /// the fit buttons.
    /// </summary>
    private void bZoomOut_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" bZoomOut_Click entry");
	ScrState = ScreenState.NORMAL;

	if (HasBitmap)
	{
	    Common.bFitPage = false;
	    Common.bFitWidth = false;
	    btnFitPage.Checked = false;
	    btnFitWidth.Checked = false;
	    SetFitState();
	    splitContainer1.Panel1.SuspendLayout();
	    splitContainer2.Panel1.SuspendLayout();
	    splitContainer2.Panel2.SuspendLayout();
	    splitContainer1.Panel1.AutoScrollPosition = new Point(0,0);
	    splitContainer1.Panel2.AutoScrollPosition = new Point(0,0);
	    ImageSizePercent -= 10;
	    if (ImageSizePercent <= 0)
		ImageSizePercent = 10;

	    Common.bInPainting = true;
	    cmbScale.Text = string.Format("{0}", ImageSizePercent);
	    Common.bInPainting = false;
	    CountRequiredSizeAndShow();

	    splitContainer1.Panel1.ResumeLayout();
	    splitContainer2.Panel1.ResumeLayout();
	    splitContainer2.Panel2.ResumeLayout();
	}
    }

    /// <summary>
    /// Like bZoomOut_Click, but raises the zoom by 10 and caps it at 200 with a warning in the log.
    /// Example: 195 becomes 205, then 200.
    /// </summary>
    private void bZoomIn_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" bZoomIn_Click entry");

	ScrState = ScreenState.NORMAL;

	if (HasBitmap)
	{
	    Common.bFitPage = false;
	    Common.bFitWidth = false;
	    btnFitWidth.Checked = false;
	    btnFitPage.Checked = false;
	    SetFitState();

	    splitContainer1.Panel1.SuspendLayout();
	    splitContainer2.Panel1.SuspendLayout();
	    splitContainer2.Panel2.SuspendLayout();

	    splitContainer1.Panel1.AutoScrollPosition = new Point(0,0);
	    splitContainer1.Panel2.AutoScrollPosition = new Point(0,0);
	    ImageSizePercent += 10;
	    if (ImageSizePercent > 200)
	    {
		AddToLog("Zooming is limited to 200%!", LogLevel.WARN);
		ImageSizePercent = 200;
	    }

	    Common.bInPainting = true;
	    cmbScale.Text = string.Format("{0}", ImageSizePercent);
	    Common.bInPainting = false;
	    CountRequiredSizeAndShow();
	}

	splitContainer1.Panel1.ResumeLayout();
	splitContainer2.Panel1.ResumeLayout();
	splitContainer2.Panel2.ResumeLayout();
    }

    /// <summary>
    /// Callers set Common.bFitWidth before calling, because CountRequiredSizeAndShow reads the
    /// Common flags. The early return means a repeated request does nothing until a zoom change
    /// resets ScrState. The combo then shows the computed percent.
    /// </summary>
    private void FitWidth()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" FitWidth entry");
	if (ScrState == ScreenState.FIT_WIDTH)
	    return;
	ScrState = ScreenState.FIT_WIDTH;
	btnFitPage.Checked = false;
	SetFitState();

	CountRequiredSizeAndShow();

	Common.bInPainting = true;
	cmbScale.Text = string.Format("{0}", ImageSizePercent);
	Common.bInPainting = false;
    }

    private void FitPage()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" FitPage entry");
	if (ScrState == ScreenState.FIT_PAGE)
	    return;
	ScrState = ScreenState.FIT_PAGE;
	btnFitWidth.Checked = false;
	SetFitState();

	CountRequiredSizeAndShow();

	Common.bInPainting = true;
	cmbScale.Text = string.Format("{0}", ImageSizePercent);
	Common.bInPainting = false;

    }

    /// <summary>
    /// Only acts when fit width is not already on; a second click does not turn it off.
    /// </summary>
    private void btnFitWidth_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnFitWidth_Click entry");
	if (!Common.bFitWidth)
	{
	    Common.bFitWidth = true;
	    Common.bFitPage = false;
	    FitWidth();
	}
    }


    /// <summary>
    /// Handles the startup state machine. The first resize matching the configured window state
    /// sizes splitContainer1 to the form and moves to SHOW_START_FIT_PAGE; client mode also centres
    /// the window. Every call ends with CountRequiredSizeAndShow, so resizing the window re-fits
    /// the page in fit modes.
    /// </summary>
    private void MainForm_SizeChanged(object sender, System.EventArgs e)
    {

	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" MainForm_SizeChanged entry");
	if (MyState == ProgState.STARTMAX)
	{
	    if (MyForm.WindowState == FormWindowState.Maximized)
	    {
		MyState = ProgState.SHOW_START_FIT_PAGE;
		splitContainer1.Width = this.Width-SCROLL_THICKNESS-splitContainer1.Margin.Horizontal*2;
		splitContainer1.Height = this.Height-SCROLL_THICKNESS-splitContainer1.Margin.Vertical*2;
	    }
	}
	else if (MyState == ProgState.START_NORM)
	{
	    if (WindowState == FormWindowState.Normal)
	    {
		MyState = ProgState.SHOW_START_FIT_PAGE;
		splitContainer1.Width = this.Width-SCROLL_THICKNESS-splitContainer1.Margin.Horizontal*2;
		splitContainer1.Height = this.Height-SCROLL_THICKNESS-splitContainer1.Margin.Vertical*2;
	    }
	}
	else if (MyState == ProgState.START_CLN)
	{
	    if (WindowState == FormWindowState.Normal)
	    {
		CenterToScreen();
		MyState = ProgState.SHOW_START_FIT_PAGE;
		splitContainer1.Width = this.Width-SCROLL_THICKNESS-splitContainer1.Margin.Horizontal*2;
		splitContainer1.Height = this.Height-SCROLL_THICKNESS-splitContainer1.Margin.Vertical*2;
	    }
	}
	CountRequiredSizeAndShow();
    }

    /// <summary>
    /// Exactly one of the single picture box and the split container is visible, chosen by
    /// Common.bSplitPage.
    /// </summary>
    private void ShowPanels()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" ShowPanels entry");
	if (Common.bSplitPage)
	{
	    pictBox.Visible = false;
	    splitContainer2.Visible = true;
	}
	else
	{
	    splitContainer2.Visible = false;
	    pictBox.Visible = true;
	}
    }
    /// <summary>
    /// bNeedRead is read before CountRequiredSizeAndShow, which sets bSplShown in split view. If
    /// split view was not yet shown, the panels are switched before sizing, so the sizes are
    /// measured on the split container; otherwise they are switched afterwards.
    /// </summary>
    private void SetSplit()
    {
	bool bNeedRead = Common.bSplShown == false;
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetSplit entry");
	splitContainer2.Panel1.SuspendLayout();
	if (btnPortDoc.Checked)
	    btnPortDoc.Checked = false;
	if (btnLandDoc.Checked)
	    btnLandDoc.Checked = false;
	if (bNeedRead)
	    ShowPanels();
	SetPageState();
	CountRequiredSizeAndShow();

	Common.bInPainting = true;
	cmbScale.Text = string.Format("{0}", ImageSizePercent);
	Common.bInPainting = false;
	if (!bNeedRead)
	    ShowPanels();
    }

    /// <summary>
    /// Resets a checked portrait button and leaves split view. Then the orientation borders are
    /// updated, the page is rescaled, and the resulting percent is shown under bInPainting.
    /// </summary>
    private void SetLandscape()
    {
	bool bNeedShowPanels = false;
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetLandscape entry");

	splitContainer2.Panel1.SuspendLayout();
	if (btnPortDoc.Checked)
	    btnPortDoc.Checked = false;

	if (Common.bSplitPage)
	{
	    Common.bSplitPage = false;
	    bNeedShowPanels = true;
	}


	SetPageState();
	CountRequiredSizeAndShow();

	Common.bInPainting = true;
	cmbScale.Text = string.Format("{0}", ImageSizePercent);
	Common.bInPainting = false;

	if (bNeedShowPanels)
	    ShowPanels();
    }

    private void SetPortrait()
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" SetPortrait entry");
	if (btnLandDoc.Checked)
	    btnLandDoc.Checked = false;
	SetPageState();
	CountRequiredSizeAndShow();

	Common.bInPainting = true;
	cmbScale.Text = string.Format("{0}", ImageSizePercent);
	Common.bInPainting = false;
    }

    /// <summary>
    /// Runs the first automatic fit exactly once: only after an image is loaded, and only in
    /// SHOW_START_FIT_PAGE, which it then changes to IDLE.
    /// </summary>
    private void splitContainer1_Panel1_ClientSizeChanged(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" splitContainer1_Panel1_ClientSizeChanged entry");
	if (!Common.bImageLoaded)
	    return;

	if (MyState == ProgState.SHOW_START_FIT_PAGE)
	{
	    FitPage();
	    MyState = ProgState.IDLE;
	}
    }


    /// <summary>
    /// Keeps the log list filling its panel, minus the scrollbar width.
    /// </summary>
    private void splitContainer1_Panel2_ClientSizeChanged(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" splitContainer1_Panel2_ClientSizeChanged entry");
	lstLog.Width = splitContainer1.Panel2.Width-SCROLL_THICKNESS;
	lstLog.Height = splitContainer1.Panel2.Height;
    }

    /// <summary>
    /// Ignores programmatic updates made under bInPainting. For a file document, typing reloads
    /// frame iPageNum and rescales; the typed number itself is used only later, in
    /// txtCurPage_Leave.
    /// </summary>
    private void txtCurPage_TextChanged(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" txtCurPage_TextChanged entry");
	if (Common.bInPainting)
	    return;

	if (Common.bLoadFromFile)
	{
	    splitContainer1.Panel1.SuspendLayout();
	    splitContainer2.Panel1.SuspendLayout();
	    splitContainer2.Panel2.SuspendLayout();
	    if (ImageFileName.Length > 0)
	    {
		LoadImageFile(iPageNum);
	    }
	    CountRequiredSizeAndShow();
	    splitContainer2.Panel1.ResumeLayout();
	    splitContainer2.Panel2.ResumeLayout();
	    splitContainer1.Panel1.ResumeLayout();
	}
    }

    /// <summary>
    /// Unless configured maximized, the saved location and size are restored. If reading them
    /// throws, (1, 1) and 800x600 are used. The page is then sized for the restored window.
    /// </summary>
    private void MainForm_Load(object sender, System.EventArgs e)
    {
	if (Common.WinSize != Common.WindState.MAXUMIZED)
	{
	    try
	    {
		Location = Properties.Settings.Default.Location;
	    }
	    catch
	    {
		Location = new Point(1, 1);
	    }
	    try
	    {
		Size = Properties.Settings.Default.Size;
	    }
	    catch
	    {
		Size = new Size(800, 600);
	    }
	}
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" MainForm_Load entry");
	CountRequiredSizeAndShow();
    }

    /// <summary>
    /// Only acts while a marker mode is on; the signature marker takes priority over the text
    /// marker. In normal mode a press is ignored while a wizard controller runs. In expert mode it
    /// stops the signature wizard so the rectangle can be edited. A normal-mode left press starts a
    /// zero-size rectangle at the cursor in resizing mode. An expert-mode press near the right or
    /// bottom edge resizes; elsewhere it drags, but only if MouseMove had set a cursor other than
    /// Arrow.
    /// </summary>
    private void pictBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" pictBox_MouseDown entry");
	MarkSign obar;
	if (!Common.bShowShape && !Common.bShowMarkText)
	    return;

	if (Common.bShowShape)
	    obar = myMark;
	else
	    obar = myTextMark;

	if (e.Button == MouseButtons.Left)
	{
	    if (Common.myCtrl != null)
	    {
		if (!Common.bIsExpertMode)
		{
		    if (Common.myCtrl.bIsStarted())
			return;
		}
		else
		{
		    if (Common.myCtrl.bIsStarted())
			Common.myCtrl.StopSigWiz();
		}
	    }
	    if (Common.myTextCtrl != null)
	    {
		if (!Common.bIsExpertMode)
		{
		    if (Common.myTextCtrl.bIsStarted())
			return;
		}
	    }
	}


	// The guard applies to every button, so a right-button press also waits for its release.
	if (bMouseUp)
	    bMouseUp = false;
	else
	    return;
	Control c = (Control) sender;            
	if (e.Button == MouseButtons.Left) 
	{
	    if (!Common.bIsExpertMode)
	    {
		if (Common.myCtrl != null)
		{
		    if (Common.myCtrl.bIsStarted())
			Common.myCtrl.StopSigWiz();
		}
		Point startpos = new Point(e.X, e.Y);
		Rectangle rect = new Rectangle(startpos, new Size(0,0));
		obar.SetTopLeft(startpos);
		obar.SetStartPoint(startpos);
		obar.SetRectangle(rect);
		obar.SetMove(startpos);
		obar.SetResizing();
		pictBox.Cursor = Cursors.SizeNWSE;
	    }
	    else
	    {
		obar.SetClickOffset(e);

		Point StartPoint = c.PointToScreen(new Point(e.X, e.Y));
		if (obar.IsWidthLimit(e.X) || obar.IsHeightLimit(e.Y))
		{
		    obar.SetResizing();
		    obar.SetStartPoint(StartPoint);
		    AddToLog(string.Format("Start resizing from {0}, (1)", StartPoint.X, StartPoint.Y), LogLevel.DEBUG);
		}
		else if (c.Cursor != Cursors.Arrow)
		{
		    obar.SetDragging();
		    obar.SetStartPoint(StartPoint);
		    AddToLog(string.Format("Start dragging from {0}, {1}", StartPoint.X, StartPoint.Y), LogLevel.DEBUG);
		}
	    }

	}
    }

    /// <summary>
    /// Gives cursor feedback and moves or resizes the active mark. Dragging uses screen
    /// coordinates; resizing uses picture-box coordinates. The cursor is chosen in this order:
    /// corner gives SizeNWSE, right edge within the height gives SizeWE, bottom edge within the
    /// width gives SizeNS, inside gives SizeAll. Outside it is Arrow, or Cross in expert mode while
    /// a marker toggle is on. MouseDown reads this cursor later, and during resizing it decides
    /// which sizes follow the mouse.
    /// </summary>
    private void pictBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
	MarkSign obar;
	Control c = (Control) sender;
	Point AscreenPoint = c.PointToScreen(new Point(e.X, e.Y));

	if (!Common.bShowShape && !Common.bShowMarkText)
	{
	    c.Cursor = Cursors.Arrow;
	    return;
	}

	if (Common.bShowShape)
	    obar = myMark;
	else
	    obar = myTextMark;

	if (Common.myCtrl != null)
	{
	    if (!Common.bIsExpertMode)
	    {
		if (Common.myCtrl.bIsStarted())
		    return;
	    }
	}
	if (Common.myTextCtrl != null)
	{
	    if (!Common.bIsExpertMode)
	    {
		if (Common.myTextCtrl.bIsStarted())
		    return;
	    }
	}


	if (obar.IsDragging()) 
	{
	    obar.SetMove(AscreenPoint);
	    pictBox.Refresh();
	}
	else if (obar.IsResizing())
	{
	    // In expert mode resizing always follows both width and height.
	    if (Common.bIsExpertMode)
	    {
		c.Cursor = Cursors.SizeNWSE;               
	    }

	    if (c.Cursor == Cursors.SizeNWSE)
	    {
		obar.SetWidth(e.X);
		obar.SetHeight(e.Y);
	    }
	    else if (c.Cursor == Cursors.SizeNS)
	    {
		obar.SetHeight(e.Y);
	    }
	    else if (c.Cursor == Cursors.SizeWE)
	    {
		obar.SetWidth(e.X);
	    }
	    pictBox.Refresh();
	}
	else
	{
	    if (obar.IsWidthLimit(e.X) && obar.IsHeightLimit(e.Y))
	    {
		c.Cursor = Cursors.SizeNWSE;               
	    }
	    else if (obar.IsWidthLimit(e.X) && obar.InsideHeight(e.Y))
	    {
		c.Cursor = Cursors.SizeWE;               
	    }
	    else if (obar.IsHeightLimit(e.Y) && obar.InsideWidth(e.X))
	    {
		c.Cursor = Cursors.SizeNS;               
	    }
	    else if (obar.InsideRectangle(e.X, e.Y))
	    {
		c.Cursor = Cursors.SizeAll;               
	    }
	    else
	    {
		if (!Common.bIsExpertMode)
		    c.Cursor = Cursors.Arrow;
		else
		{
		    if (btnSigWiz.Checked || btnMarkText.Checked)
		    {
			c.Cursor = Cursors.Cross;
		    }
		    else
		    {
			c.Cursor = Cursors.Arrow;
		    }
		}
	    }

	}

    }


    /// <summary>
    /// Ignores a release without a matching press. In expert mode the release starts both wizard
    /// controllers on the rectangle just drawn. Any drag or resize ends.
    /// </summary>
    private void pictBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" pictBox_MouseUp entry");
	MarkSign obar;
	if(!bMouseUp)
	    bMouseUp=true;
	else
	    return;

	if (!Common.bShowShape && !Common.bShowMarkText)
	    return;

	if (Common.bShowShape)
	    obar = myMark;
	else
	    obar = myTextMark;

	bMouseUp=true;
	if (Common.bIsExpertMode)
	{
	    if (Common.myCtrl != null) 
		Common.myCtrl.StartSigWiz();
	    if (Common.myTextCtrl != null) 
		Common.myTextCtrl.StartSigWiz();
	}
	obar.ResetDragging();
	obar.ResetResizing();
    }

    /// <summary>
    /// Also reacts to flags set outside the UI: a pad state change switches the button set (the
    /// flag is not cleared here), and an arrived image is loaded. The arrival flag is cleared
    /// before ShowImgShared, so a repaint caused while showing the image does not load it again.
    /// Marks with a positive size are drawn with 3-pixel pens, red for the signature and gold for
    /// text. In normal mode the drawn rectangle is written back to the mark.
    /// </summary>
    private void pictBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {
	base.OnPaint(e);
	Size MySize;
	Pen MyPen;
	Point StartPoint;
	Rectangle MyRect;
	if (Common.bVpadStateChanged)
	{
	    if (Common.vsVpadState == SET_SIGNATURE)
	    {
		Common.theForm.VPadIsBusy();
	    }
	    else if (Common.vsVpadState == 67)
	    {
		Common.theForm.VPadIsIdle();
	    }
	}

	if(Common.bShowImgArrived)
	{
	    Common.bShowImgArrived = false;
	    ShowImgShared();
	}

	if (Common.bShowShape)
	{
	    MySize = myMark.GetRectSize();
	    if (MySize.Height > 0 && MySize.Width > 0)
	    {
		MyPen = new Pen(Color.Red, 3);

		StartPoint = myMark.GetTopLeft();
		Point ScreenPoint = pictBox.PointToScreen(StartPoint); 
		MyRect = new Rectangle(StartPoint, myMark.GetRectSize());
		e.Graphics.DrawRectangle(MyPen, MyRect);
		if (!Common.bIsExpertMode)
		    myMark.SetRectangle(MyRect);
	    }

	}

	if (Common.bShowMarkText)
	{
	    MySize = myTextMark.GetRectSize();
	    if (MySize.Height > 0 && MySize.Width > 0)
	    {
		MyPen = new Pen(Color.Gold, 3);

		StartPoint = myTextMark.GetTopLeft();
		Point ScreenPoint = pictBox.PointToScreen(StartPoint); 
		MyRect = new Rectangle(StartPoint, myTextMark.GetRectSize());
		e.Graphics.DrawRectangle(MyPen, MyRect);
		if (!Common.bIsExpertMode)
		    myTextMark.SetRectangle(MyRect);
	    }

	}

    }

    /// <summary>
    /// Only acts when Enter or the Return key started a page entry. An empty entry, or one outside
    /// 1..iOfPages, restores the current page: with 5 pages, "7" or "abc" (parsed as 0) show iPage
    /// again. A one-page document ignores the entry. File documents also require the number to
    /// differ from the page at entry. The wizards are stopped and SET_PG_NUM is sent with the page.
    /// </summary>
    private void txtCurPage_Leave(object sender, System.EventArgs e)
    {
	int iPages = 0;
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" txtCurPage_Leave entry");
	if (Common.bPageSetInProcess)
	{
	    Common.bPageSetInProcess = false;
	    if (txtCurPage.Text.Length == 0)
	    {
		txtCurPage.Text = Convert.ToString(iPage);
	    }
	    else
	    {
		try
		{
		    iPages = Convert.ToInt32(txtCurPage.Text);
		}
		catch
		{
		    iPages = 0;
		}
		if (iPages > iOfPages || iPages <= 0)
		{
		    txtCurPage.Text = Convert.ToString(iPage);
		}
		else
		{
		    if (iOfPages == 1)
			return;
		    if (Common.bLoadFromFile)
		    {
			if (iPages >= 0 && iPages <= iTotalPages && iPages != Common.iCurPage)
			{
			    if (Common.myCtrl != null)
				Common.myCtrl.StopSigWiz();
			    if (Common.myTextCtrl != null)
				Common.myTextCtrl.StopSigWiz();
			    WinDLL.VpsSendCommand("VPSAGENT", SET_PG_NUM, iPages, 0);
			}
		    }
		    else
		    {
			if (Common.myCtrl != null)
			    Common.myCtrl.StopSigWiz();
			if (Common.myTextCtrl != null)
			    Common.myTextCtrl.StopSigWiz();
			WinDLL.VpsSendCommand("VPSAGENT", SET_PG_NUM, iPages, 0);
		    }
		}
	    }
	}
    }

    /// <summary>
    /// Records the page shown when editing starts, so txtCurPage_Leave can skip an unchanged entry.
    /// </summary>
    private void txtCurPage_Enter(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" txtCurPage_Enter entry");
	if (txtCurPage.Text.Length == 0)
	    return;
	Common.bPageSetInProcess = true;
	Common.iCurPage = Convert.ToInt32(txtCurPage.Text);
    }

    /// <summary>
    /// Return applies the entry at once without leaving the box; marking the key handled stops it
    /// being processed further.
    /// </summary>
    private void txtCurPage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" txtCurPage_KeyPress entry");
	if (e.KeyChar == '\r')
	{
	    e.Handled = true;
	    Common.bPageSetInProcess = true;
	    txtCurPage_Leave(sender, e);
	}
    }

    /// <summary>
    /// Only acts when fit page is not already on; the flags are set before FitPage, which reads
    /// them through CountRequiredSizeAndShow.
    /// </summary>
    private void btnFitPage_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnFitPage_Click entry");
	if (!Common.bFitPage)
	{
	    Common.bFitPage = true;
	    Common.bFitWidth = false;
	    FitPage();
	}
    }

    private void btnLog_Click(object sender, System.EventArgs e)
    {
    }

    private void btnMark_Click(object sender, System.EventArgs e)
    {

    }

    private void cmbScale_Enter(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" cmbScale_Enter entry");
	Common.bPageSetInProcess = true;
    }

    /// <summary>
    /// Applies a typed zoom only after cmbScale_Enter or the Return key started an entry. The fit
    /// modes are cleared first. Values above 20 and up to 200 are used, after rounding (75.4 gives
    /// 75); others restore the current percent. A value that does not parse is dropped by the outer
    /// catch, with the fit modes already off.
    /// </summary>
    private void cmbScale_Leave(object sender, System.EventArgs e)
    {
	try
	{
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" txtCurPage_Leave entry");
	    int Zoom;
	    float ZoomRatio;
	    if (Common.bPageSetInProcess)
	    {
		Common.bFitPage = false;
		Common.bFitWidth = false;
		btnFitPage.Checked = false;
		btnFitWidth.Checked = false;
		SetFitState();
		Common.bPageSetInProcess = false;
		ScrState = ScreenState.NORMAL;
		ZoomRatio = float.Parse(cmbScale.Text);
		Zoom = Convert.ToInt32(ZoomRatio);
		if (Zoom <= 200 && Zoom > 20)
		{
		    ImageSizePercent = Zoom;
		    CountRequiredSizeAndShow();
		}
		else
		    cmbScale.Text = Convert.ToString(ImageSizePercent);

	    }
	}
	catch
	{
	}

    }

    private void cmbScale_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" cmbScale_KeyPress entry");
	if (e.KeyChar == '\r')
	{
	    e.Handled = true;
	    Common.bPageSetInProcess = true;
	    cmbScale_Leave(sender, e);
	    Common.bFitWidth = false;
	    Common.bFitPage = false;
	    btnFitPage.Checked = false;
	    btnFitWidth.Checked = false;
	    SetFitState();
	}

    }

    /// <summary>
    /// Changing the selection takes the zoom from the text and always rescales through
    /// SetPictureSize. The fit buttons are reset only for a user change, not during bInPainting.
    /// </summary>
    private void cmbScale_SelectedIndexChanged(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" cmbScale_SelectedIndexChanged entry");
	ImageSizePercent = Convert.ToInt32(cmbScale.Text);
	if (!Common.bInPainting)
	{
	    Common.bFitPage = false;
	    Common.bFitWidth = false;
	    btnFitWidth.Checked = false;
	    btnFitPage.Checked = false;
	    SetFitState();
	}
	SetPictureSize();
    }

    private void btnInfo_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnInfo_Click entry");
	AboutBox DisplayInfo = new AboutBox();
	DisplayInfo.ShowDialog();
    }

    private void btnConfig_Click(object sender, System.EventArgs e)
    {
	// Runs the configurator through VpsRunAndWait; the controls stay as they are until that call
	// returns.
	WinDLL.VpsRunAndWait(AppDomain.CurrentDomain.BaseDirectory + @"VPortCfg.exe", 5);
    }


    /// <summary>
    /// Leaves full screen before exiting, so the saved window layout is restored, and sets
    /// bStopCallback after unregistering.
    /// </summary>
    private void btnExit_Click(object sender, System.EventArgs e)
    {
	if (Common.bIsFullScreen)
	{
	    Common.bIsFullScreen = false;

	    formState.Restore(MyForm);
	}
	WinDLL.VpsUnRegApplication();
	Common.bStopCallback = true;
	System.Windows.Forms.Application.Exit();
    }

    /// <summary>
    /// Keyboard paging happens on key up, since PreFilterMessage removes the key-down messages for
    /// arrows. Alt+Enter enters full screen and Escape leaves it. Up or PageUp pages back; Down or
    /// PageDown stops only the signature wizard and pages forward. Left and Right call MakeFirst
    /// and MakeLast.
    /// </summary>
    private void MainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" MainForm_KeyUp entry "+ e.ToString());
	switch (e.KeyCode)
	{
	    case Keys.Return:	// Return
		if ((e.Modifiers & Keys.Alt) == Keys.Alt)
		{
		    if (!Common.bIsFullScreen)
		    {
			Common.bIsFullScreen = true;
			mniFullScreen.Checked = true;
			formState.Maximize(this);
			e.Handled = true;
		    }
		}

		break;
	    case Keys.Left: // Left Arrow
		MakeFirst();
		e.Handled = true;
		break;
	    case Keys.PageUp:
	    case Keys.Up:	// Up Arrow
		MakePrev();
		e.Handled = true;
		break;
	    case Keys.Right: // Right Arrow
		MakeLast();
		e.Handled = true;
		break;
	    case Keys.PageDown:
	    case Keys.Down: // Down Arrow
		if (Common.myCtrl != null)
		    Common.myCtrl.StopSigWiz();
		MakeNext();
		e.Handled = true;
		break;
	    case Keys.Escape:	// Esc
		if (Common.bIsFullScreen)
		{
		    Common.bIsFullScreen = false;
		    mniFullScreen.Checked = false;
		    formState.Restore(this);

		}
		e.Handled = true;
		break;
	    case Keys.End:	// End
		break;

	    case Keys.Home:	// Home
		break;

	    default:
		break;
	}

    }

    /// <summary>
    /// Only writes debug lines to the log; no key changes state here.
    /// </summary>
    private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" MainForm_KeyDown entry "+ e.ToString());
	switch (e.KeyCode)
	{
	    case Keys.Left:	// Left Arrow
		AddToLog("Left arrow key down.", LogLevel.DEBUG);
		break;

	    case Keys.Up:	// Up Arrow
		AddToLog("You've pressed the up arrow key down.", LogLevel.DEBUG);
		break;

	    case Keys.Right:	// Right Arrow
		AddToLog("You've pressed the right arrow key down.", LogLevel.DEBUG);
		break;

	    case Keys.Menu:
		AddToLog("You've pressed the down arrow key down.", LogLevel.DEBUG);
		break;

	}

    }

    /// <summary>
    /// Asks the agent for the signed document. Under bDontApproveUnchanged an unchanged document is
    /// refused first. After sending CM_GetSignature it waits up to 61 steps of 100 ms, about 6.1
    /// seconds, for Common.WaitAck to clear. The form's thread sleeps meanwhile, so only code on
    /// another thread can end the wait early.
    /// </summary>
    private void btnSaveFile_Click(object sender, System.EventArgs e)
    {
	int i = 0;
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+ " Sending command to VPSAGENT to get image back.");
	Common.WaitAck = true;
	if (Common.bDontApproveUnchanged)
	{
	    if (!Common.bDocChanged)
	    {
		MessageBox.Show("Approving document before any change is disabled.", "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		return;
	    }
	}
	WinDLL.VpsSendCommand("VPSAGENT", (int)ToVpAppMnCommand.CM_GetSignature, 0, 0);                    
	Cursor.Current = Cursors.WaitCursor;
	try
	{
	    for (i=0; i<=60 && Common.WaitAck; i++)
	    {
		Thread.Sleep(100);
	    }
	}
	finally
	{
	    Cursor.Current = Cursors.Default;
	}
    }

    /// <summary>
    /// Prints the agent's last input document to Common.PrintName with no dialog. It needs quick
    /// print configured, a known file that exists, and a printer name other than "NONE". The frame
    /// count comes from the first frame dimension, and the StandardPrintController shows no
    /// progress window. The method waits until Doc_PrintMTiffPage reports the last frame before
    /// disposing the image.
    /// </summary>
    private void btnPrintUnsign_Click(object sender, System.EventArgs e)
    {
	try
	{
	    if (!Common.PrintSet)
	    {
		MessageBox.Show("Configure Quick Print Document settings in VPort Configurator to use Quick Print feature.", "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return;
	    }

	    WinDLL.VpsGetLastInDoc(out sTempFile);
	    if (sTempFile.Length == 0)
	    {
		MessageBox.Show("Last unsigned file is not defined yet. Unable to print it.", "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return;
	    }
	    if (!System.IO.File.Exists(sTempFile))
	    {
		MessageBox.Show(
		    string.Format("Unable to find last unsigned file {0}. Unable to print it.", sTempFile),
		    "VpDocMon", 
		    MessageBoxButtons.OK, 
		    MessageBoxIcon.Exclamation);
		return;
	    }
	    if (Common.PrintName.ToUpper().Equals("NONE"))
	    {
		MessageBox.Show(string.Format("Default printer is not defined. Unable to print {0}.", sTempFile),  "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return;
	    }
	    tempImage = new Bitmap(sTempFile);

	    SrcRectangle = new Rectangle(0, 0, tempImage.Width, tempImage.Height);
	    PageCountPrint = tempImage.GetFrameCount(new FrameDimension(tempImage.FrameDimensionsList[0]));
	    PrintDocument Doc = new PrintDocument();
	    StandardPrintController C = new StandardPrintController();
	    Doc.PrintPage += new PrintPageEventHandler(this.Doc_PrintMTiffPage);
	    Doc.PrintController = C;
	    bEndOfPrint = false;
	    iCurPagePrint = 0;

	    Doc.PrinterSettings.PrinterName = Common.PrintName;
	    Doc.DefaultPageSettings.Landscape = false;
	    Doc.PrinterSettings.DefaultPageSettings.Landscape = false;

	    tempImage.SelectActiveFrame(new FrameDimension(tempImage.FrameDimensionsList[0]), iCurPagePrint);
	    Doc.Print();

	    while (!bEndOfPrint)
		Thread.Sleep(10);

	    tempImage.Dispose();
	}
	catch (System.Exception exp) 
	{
	    MessageBox.Show(String.Format("Exception {0} at {1}, {2}. Unable to print file.", exp.Message, exp.StackTrace, exp.InnerException));
	}
    }

    /// <summary>
    /// Prints a PDF by running Common.sPrintProgram with /printto and quoted printer and file
    /// names. Any quotes inside the names are removed so the arguments stay intact, e.g. /printto
    /// "PrinterA" "doc.pdf". With bUseDefPrt the Windows default printer replaces Common.PrintName.
    /// The program runs hidden and is waited on for up to 150000 ms; the file is then deleted when
    /// bDelete is set. Errors are shown with the command line used.
    /// </summary>
    public static void PrintPdfXCView(string sFile, bool bDelete)
    {
	// Start the child process.
	System.Diagnostics.Process p = null;
	string tStr;

	if (Common.sPrintProgram.Length == 0)
	{
	    MessageBox.Show("PDF printing program is not defined. Unable to continue.");
	    return;
	}
	try
	{
	    p = new Process();
	    if (Common.bUseDefPrt)
	    {
		PrinterSettings settings = new PrinterSettings();
		Common.PrintName = settings.PrinterName;

		if (Common.PrintName.Length == 0)
		{
		    MessageBox.Show("Default printer is not defined in Windows. Define it first.");
		    return;
		}
	    }

	    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

	    p.StartInfo.Verb = "print";
	    p.StartInfo.FileName = Common.sPrintProgram;
	    p.StartInfo.Arguments = string.Format(@" /printto ""{0}"" ""{1}""", Common.PrintName.Replace("\"", ""), sFile.Replace("\"", ""));

	    tStr = string.Format("Calling {0} with {1}", p.StartInfo.FileName, p.StartInfo.Arguments);

	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+tStr);
	    p.StartInfo.UseShellExecute = false;
	    p.StartInfo.CreateNoWindow = true;
	    p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
	    p.Start();
	    p.WaitForExit(150000);
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" Printing complete");

	    if (bDelete)
		File.Delete(sFile);
	}
	catch (System.Exception exc)
	{
	    if (p != null)
		MessageBox.Show(string.Format("Exception {0} at {1} when running '{2}' with '{3}'. Unable to print PDF file.", exc.Message, exc.StackTrace, p.StartInfo.FileName, p.StartInfo.Arguments));
	    else
		MessageBox.Show(string.Format("Exception {0} at {1}. Unable to print PDF file.", exc.Message, exc.StackTrace));
	}
    }


    /// <summary>
    /// Prints a file Common.iCopies times and then deletes it. A name containing "PDF" anywhere
    /// goes to PrintPdfXCView: with 3 copies, the first two keep the file and the last deletes it;
    /// with 0 copies, one print still runs. Other files are reopened for each copy. With quick
    /// print set they go straight to the configured printer; otherwise a print dialog asks, and
    /// Cancel marks the copy as finished. A missing default printer returns before anything is
    /// deleted.
    /// </summary>
    public void PrintFile(string sFile)
    {
	try
	{
	    int iCnt; 
	    FileInfo MyFile = new FileInfo(sFile);

	    if (!MyFile.Exists)
	    {
		MessageBox.Show(string.Format("File {0} doesn't exist. Unable to print", sFile));
		return;
	    }

	    if (sFile.ToUpper().Contains("PDF"))
	    {
		for (int i=0; i<Common.iCopies-1; i++)
		{
		    PrintPdfXCView(sFile, false);
		    Thread.Sleep(1000);
		}
		PrintPdfXCView(sFile, true);
		return;
	    }

	    for (iCnt=0; iCnt<Common.iCopies; iCnt++)
	    {
		tempImage = new Bitmap(sFile);

		SrcRectangle = new Rectangle(0, 0, tempImage.Width, tempImage.Height);
		PageCountPrint = tempImage.GetFrameCount(new FrameDimension(tempImage.FrameDimensionsList[0]));
		sTempFile = sFile;
		PrintDocument Doc = new PrintDocument();
		StandardPrintController Ctrl = new StandardPrintController();
		Doc.PrintPage += new PrintPageEventHandler(this.Doc_PrintMTiffPage);
		Doc.PrintController = Ctrl;																			
		bEndOfPrint = false;
		iCurPagePrint = 0;

		if (Common.PrintSet)
		{
		    if (Common.bUseDefPrt)
		    {
			PrinterSettings settings = new PrinterSettings();
			Common.PrintName = settings.PrinterName;

			if (Common.PrintName.Length == 0)
			{
			    MessageBox.Show("Default printer is not defined in Windows. Define it first.");
			    return;
			}
		    }
		    Doc.PrinterSettings.PrinterName = Common.PrintName;
		    Doc.DefaultPageSettings.Landscape = false;

		    tempImage.SelectActiveFrame(new FrameDimension(tempImage.FrameDimensionsList[0]), iCurPagePrint);
		    Doc.Print();
		}
		else
		{
		    PrintDialog printDialog1 = new PrintDialog();
		    printDialog1.Document = Doc;
		    printDialog1.AllowSomePages = false;
		    printDialog1.AllowCurrentPage = false;
		    printDialog1.AllowSelection = false;
		    printDialog1.UseEXDialog = true;
		    if (printDialog1.ShowDialog()  == DialogResult.OK)
		    {
			// Begin printing Here ...
			Doc.DefaultPageSettings.Landscape = false;
			tempImage.SelectActiveFrame(new FrameDimension(tempImage.FrameDimensionsList[0]), iCurPagePrint);
			Doc.Print();
		    }
		    else
			bEndOfPrint = true;

		}
		while (!bEndOfPrint)
		    Thread.Sleep(10);

		tempImage.Dispose();
	    }
	    // Delete input file
	    File.Delete(sFile);
	}
	catch (System.Exception exc) 
	{
	    MessageBox.Show(String.Format("Exception {0} at {1}", exc.Message, exc.StackTrace));
	}
    }

    /// <summary>
    /// Draws the current frame stretched over the whole page; DestRectangle keeps a (0, 0) origin.
    /// A drawing error is shown but the frame counter still advances. Example with 3 frames: after
    /// pages 1 and 2 the next frame is selected and more pages are requested; after page 3 printing
    /// ends and bEndOfPrint is set.
    /// </summary>
    private void Doc_PrintMTiffPage(object sender, PrintPageEventArgs e)
    {
	Font BFont = new Font("Arial", 30);
	Image img = tempImage;
	try
	{
	    float YPos = BFont.GetHeight(e.Graphics);

	    DestRectangle.Size = e.PageBounds.Size;
	    e.Graphics.DrawImage(img, DestRectangle, SrcRectangle, GraphicsUnit.Pixel);

	}
	catch(System.Exception er)
	{
	    MessageBox.Show(string.Format("Exception {0} at {1}", er.Message, er.StackTrace));
	}
	iCurPagePrint++;
    // If more pages exist, print another page.
	if (iCurPagePrint < PageCountPrint)
	{
	    tempImage.SelectActiveFrame(new FrameDimension(tempImage.FrameDimensionsList[0]), iCurPagePrint);
	    e.HasMorePages = true;
	}
	else
	{
	    e.HasMorePages = false;
	    bEndOfPrint= true;
	}
    }

    /// <summary>
    /// Fills the page setup dialog from the Common paper settings (orientation only when PageSet is
    /// on) and from the configured or default printer. When the dialog is confirmed, the chosen
    /// settings are appended to ListBox1.
    /// </summary>
    private void btnPageSetup_Click(object sender, System.EventArgs e)
    {

	PageSetupDialog1.PageSettings = new PageSettings();
	PageSetupDialog1.PrinterSettings = new PrinterSettings();
	PageSetupDialog1.ShowNetwork = true;
	PageSetupDialog1.AllowMargins = true;
	PageSetupDialog1.AllowOrientation = true;
	PageSetupDialog1.AllowPaper = true;
	PageSetupDialog1.AllowPrinter = true;

	if (!Common.PageSet)
	{
	    PageSetupDialog1.PageSettings.PaperSize = Common.PapSize;
	}
	else
	{
	    PageSetupDialog1.PageSettings.PaperSize = Common.PapSize;
	    PageSetupDialog1.PageSettings.Landscape = Common.PageLand;
	}
	if (Common.PrintSet)
	{
	    if (Common.bUseDefPrt)
	    {
		PrinterSettings settings = new PrinterSettings();
		Common.PrintName = settings.PrinterName;

		if (Common.PrintName.Length == 0)
		{
		    MessageBox.Show("Default printer is not defined in Windows. Define it first.");
		    return;
		}
	    }
	    PageSetupDialog1.PrinterSettings.PrinterName = Common.PrintName;
	}

	PageSetupDialog1.ShowNetwork = false;
	
	DialogResult result = PageSetupDialog1.ShowDialog();
	
	if (result == DialogResult.OK)
	{
	    object[] items = {

				 PageSetupDialog1.PageSettings.Margins,
				 PageSetupDialog1.PageSettings.PaperSize,
				 PageSetupDialog1.PageSettings.Landscape,
				 PageSetupDialog1.PrinterSettings.PrinterName,
				 PageSetupDialog1.PrinterSettings.PrintRange };
	    
	    ListBox1.Items.AddRange(items);
	}
    }


    /// <summary>
    /// The PrintPage handler is attached once here, so document_PrintPage serves every preview of
    /// PreviewDoc.
    /// </summary>
    private void InitializePrintPreviewDialog()
    {
	
	this.NewPreview = new VR.PrintPreview.EnhancedPrintPreviewDialog();
	
	//Maximized to allow for better viewing of the Preview.
	this.NewPreview.WindowState = FormWindowState.Maximized;
	
	//Gives our Print Preview form a name.
	this.NewPreview.Name = "Print Preview";
	
	// associate the event-handling method with the document's PrintPage event
	this.PreviewDoc.PrintPage += new PrintPageEventHandler(this.document_PrintPage);
    }

    /// <summary>
    /// Reloads sTempFile for each page, draws it stretched to the visible clip bounds and disposes
    /// it. HasMorePages is never set, so each preview has a single page.
    /// </summary>
    private void document_PrintPage(object sender, PrintPageEventArgs e)
    {
	Font printFont = new Font("Arial", 35, FontStyle.Regular);

	tempImage = new Bitmap(sTempFile);

	SrcRectangle = new Rectangle(0, 0, tempImage.Width, tempImage.Height);

	DestRectangle.Size = e.Graphics.VisibleClipBounds.Size.ToSize();
	e.Graphics.DrawImage(tempImage, DestRectangle, SrcRectangle, GraphicsUnit.Pixel);
	tempImage.Dispose();
    }
	
    /// <summary>
    /// Finds a temporary name tmpN.tiff in the temp folder by trying N = 0, 1, ... until
    /// File.Delete does not throw. Because Delete does not throw for a missing file, tmp0.tiff is
    /// taken unless it is locked. In landscape, fibSave itself is rotated 90 degrees before saving.
    /// After the preview closes, the document is disposed and the file deleted after a 100 ms
    /// pause.
    /// </summary>
    private void btnPreview_Click(object sender, System.EventArgs e)
    {
	int iFileName = 0;
	bool bFound = false;
	do
	{
	    sTempFile = Path.GetTempPath() + string.Format("tmp{0}.tiff", iFileName);
	    iFileName++;
	    try
	    {
		File.Delete(sTempFile);
		bFound = true;
	    }
	    catch
	    {
	    }
	}
	while (!bFound);

	if (Common.bLandPage)
	{
	    fibSave.Rotate(90);
	    PreviewDoc.DefaultPageSettings.Landscape = true;
	}
	else
	    PreviewDoc.DefaultPageSettings.Landscape = false;

	fibSave.Save(sTempFile);

	//Sets the value of DocumentName to DocumentName (of any printable document), which
	//is required for print preview to work properly.
	PreviewDoc.DocumentName = sTempFile;
	
	VR.PrintPreview.EnhancedPrintPreviewDialog PrevDialog = new VR.PrintPreview.EnhancedPrintPreviewDialog();
	
	PrevDialog.PageSetupDialog = new PageSetupDialog();
	PrevDialog.PageSetupDialog.PrinterSettings = new PrinterSettings();
	
	PrevDialog.WindowState = FormWindowState.Maximized;

	PrevDialog.Document = PreviewDoc;
	if (Common.PrintSet)
	{
	    if (Common.bUseDefPrt)
	    {
		PrinterSettings settings = new PrinterSettings();
		Common.PrintName = settings.PrinterName;

		if (Common.PrintName.Length == 0)
		{
		    MessageBox.Show("Default printer is not defined in Windows. Define it first.");
		    return;
		}
	    }
	    PrevDialog.PageSetupDialog.PrinterSettings.PrinterName = Common.PrintName;
	}
	//Run the Print Preview dialog
	PrevDialog.ShowDialog();
	
	//Dispose of the resource when done.
	PrevDialog.Dispose();
	PreviewDoc.Dispose();
	Thread.Sleep(100);
	File.Delete(sTempFile);
    }

    /// <summary>
    /// Prints the agent's last output document under the same checks as btnPrintUnsign_Click. A
    /// name ending in ".PDF" goes to PrintPdfXCView and is kept; any other file is printed frame by
    /// frame.
    /// </summary>
    private void btnPrintSign_Click(object sender, System.EventArgs e)
    {
	try
	{
	    if (!Common.PrintSet)
	    {
		MessageBox.Show("Configure Quick Print Document settings in VPort Configurator to use Quick Print feature.", "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return;
	    }
	    WinDLL.VpsGetLastOutDoc(out sTempFile);
	    if (sTempFile.Length == 0)
	    {
		MessageBox.Show("Last signed file is not defined yet. Unable to print it.", "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return;
	    }
	    if (!System.IO.File.Exists(sTempFile))
	    {
		MessageBox.Show(string.Format("Unable to find last signed file {0}. Unable to print it.", sTempFile), 
		    "VpDocMon", 
		    MessageBoxButtons.OK, 
		    MessageBoxIcon.Exclamation);
		return;
	    }
	    if (Common.PrintName.ToUpper().Equals("NONE"))
	    {
		MessageBox.Show(string.Format("Default printer is not defined. Unable to print {0}.", sTempFile), "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		return;
	    }
	    if (sTempFile.ToUpper().EndsWith(".PDF"))
	    {
		PrintPdfXCView(sTempFile, false);
		return;
	    }
	    tempImage = new Bitmap(sTempFile);

	    SrcRectangle = new Rectangle(0, 0, tempImage.Width, tempImage.Height);
	    PrintDocument Doc = new PrintDocument();
	    StandardPrintController C = new StandardPrintController();
	    Doc.PrintPage += new PrintPageEventHandler(this.Doc_PrintMTiffPage);
	    Doc.PrintController = C;																			
	    bEndOfPrint = false;
	    iCurPagePrint = 0;

	    Doc.PrinterSettings.PrinterName = Common.PrintName;
	    Doc.DefaultPageSettings.Landscape = false;
	    Doc.PrinterSettings.DefaultPageSettings.Landscape = false;

	    PageCountPrint = tempImage.GetFrameCount(new FrameDimension(tempImage.FrameDimensionsList[0]));
	    tempImage.SelectActiveFrame(new FrameDimension(tempImage.FrameDimensionsList[0]), iCurPagePrint);

	    Doc.Print();

	    while (!bEndOfPrint)
		Thread.Sleep(10);

	    tempImage.Dispose();
	}
	catch (System.Exception exp) 
	{
	    MessageBox.Show(String.Format("Exception {0} at {1}, {2}. Unable to print file.", exp.Message, exp.StackTrace, exp.InnerException));
	}
    }

    private void btnCommInd_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnCommInd_Click entry");

	FormTree DisplayInfo = new FormTree();
	DisplayInfo.ShowDialog();
    }

    /// <summary>
    /// Shows or hides only the top toolbar. BuildToolbars disables this menu item while the
    /// left-side toolbox is in use.
    /// </summary>
    private void toolbarsToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	splitContainer1.Panel1.SuspendLayout();
	splitContainer1.Panel2.SuspendLayout();
	if (mniToolbars.Checked)
	{
	    Common.bIsToolbarShown = true;
	    splitContainer3.Panel1Collapsed = false;
	}
	else
	{
	    Common.bIsToolbarShown = false;
	    splitContainer3.Panel1Collapsed = true;
	}
	CountRequiredSizeAndShow();

	splitContainer1.Panel1.ResumeLayout();
	splitContainer1.Panel2.ResumeLayout();

    }

    /// <summary>
    /// Follows the menu check, which CheckOnClick has already toggled, and re-sizes the page for
    /// the new client area.
    /// </summary>
    private void fullScreenToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	splitContainer1.Panel1.SuspendLayout();
	splitContainer1.Panel2.SuspendLayout();
	if (mniFullScreen.Checked)
	{
	    Common.bIsFullScreen = true;
	    formState.Maximize(this);

	}
	else
	{
	    Common.bIsFullScreen = false;
	    formState.Restore(this);
	}
	CountRequiredSizeAndShow();
	splitContainer1.Panel1.ResumeLayout();
	splitContainer1.Panel2.ResumeLayout();
    }

    private void cancelDocumentToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	// The confirmation defaults to No, so pressing Enter does not cancel the document.
	if (MessageBox.Show("Are you sure you want to cancel document processing ?", "Document Monitor", 
	    MessageBoxButtons.YesNo, MessageBoxIcon.Question,  MessageBoxDefaultButton.Button2) == DialogResult.Yes)
	{
	    WinDLL.VpsSendCommand("VPSAGENT", CANCEL_DOC, 0, 0);            
	}

    }

    private void showLogToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnLog_Click entry");
	splitContainer1.Panel1.SuspendLayout();
	splitContainer1.Panel2.SuspendLayout();
	if (mniShowLog.Checked)
	{
	    Common.bIsLogShown = true;
	    splitContainer1.Panel2Collapsed = false;
	}
	else
	{
	    Common.bIsLogShown = false;
	    splitContainer1.Panel2Collapsed = true;
	}
	CountRequiredSizeAndShow();

	splitContainer1.Panel1.ResumeLayout();
	splitContainer1.Panel2.ResumeLayout();

    }

    /// <summary>
    /// Signature marking and text marking exclude each other. Turning it on creates the controller
    /// if needed, shows it owned by this form in normal mode, or clears the rectangle to zero so
    /// the user draws one in expert mode, and sends SET_SIGNATURE 1,1. Turning it off stops and
    /// hides the controller, sends SET_SIGNATURE 2,0 and, 500 ms later, SET_SIGNATURE 1,0, then
    /// drops the controller.
    /// </summary>
    private void showmarkerToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	Rectangle rect;
	if (Common.bShowMarkText)
	{
	    MessageBox.Show("Unable to run Signature Wizard on-the-fly feature until text marking is active.");
	    btnSigWiz.Checked = false;
	    return;
	}
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnMark_Click entry");
	if (mniShowMarker.Checked)
	{
	    if (Common.myCtrl == null)
		Common.myCtrl = new OnTheFlyCtrl();
	    Common.bShowShape = true;
	    if (!Common.bIsExpertMode)
		Common.myCtrl.Show(this);
	    else
	    {
		rect = new Rectangle(0, 0, 0, 0);
		myMark.SetRectangle(rect);
	    }

	    Common.myCtrl.OnTheFlyCtrl_Show();
	    btnSigWiz.Checked = true;
	    pictBox.Invalidate(true);
	    WinDLL.VpsSendCommand("VPSAGENT", SET_SIGNATURE, 1, 1);
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" sending SET_SIGNATURE 1,1 on.");
	}
	else
	{
	    if (Common.myCtrl == null)
		Common.myCtrl = new OnTheFlyCtrl();
	    Common.bShowShape = false;
	    if (Common.myCtrl.bIsStarted())
		Common.myCtrl.StopSigWiz();
	    Common.myCtrl.Hide();
	    Common.myCtrl.OnTheFlyCtrl_Hide();
	    btnSigWiz.Checked = false;
	    pictBox.Invalidate(true);
	    WinDLL.VpsSendCommand("VPSAGENT", SET_SIGNATURE, 2, 0);
	    Thread.Sleep(500);
	    WinDLL.VpsSendCommand("VPSAGENT", SET_SIGNATURE, 1, 0);
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" sending SET_SIGNATURE 1,0 off.");
	    Common.myCtrl = null;
	}
    }

    /// <summary>
    /// Only unchecks the UI toggles; the Common marker flags and the controllers stay as they are.
    /// </summary>
    public void SetOnTheFlyOff()
    {
	mniShowMarker.Checked = false;
	btnSigWiz.Checked = false;
    }

    public void SetMarkTextOff()
    {
	mniMarkText.Checked = false;
	btnMarkText.Checked = false;
    }

    /// <summary>
    /// Hides disabled top-toolbar buttons and compacts the strip. Each hidden button narrows its
    /// group by 30 and moves the group's remaining buttons left by the shift so far. A group under
    /// 30 wide is hidden and its whole original width becomes the shift. Groups to the right move
    /// left by that shift. Example: groupBox2 at 159 with Accept and Print disabled becomes 99;
    /// btnPrintSign moves from 64 to 4 and groupBox1 to groupBox5 move left 60.
    /// </summary>
    private void SetButtonsDisabled()
    {
	int SftX = 0;
	int Wdt;

	iFormWidthDelta = 0;

	Wdt = groupBox2.Right - groupBox2.Left;

	if (Common.bArchiveButDisabled)
	{
	    btnSaveFile.Enabled = false;
	    btnSaveFile.Visible = false;
	    groupBox2.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnSaveFile.Location = new Point(btnPrintUnsign.Location.X-SftX, btnPrintUnsign.Location.Y);
	}

	if (Common.bPrintPageButDisabled)
	{
	    btnPrintUnsign.Enabled = false;
	    btnPrintUnsign.Visible = false;
	    groupBox2.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnPrintUnsign.Location = new Point(btnPrintUnsign.Location.X-SftX, btnPrintUnsign.Location.Y);
	}

	if (Common.bQuickPrintButDisabled)
	{
	    btnPrintSign.Enabled = false;
	    btnPrintSign.Visible = false;
	    groupBox2.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnPrintSign.Location = new Point(btnPrintSign.Location.X-SftX, btnPrintSign.Location.Y);
	}


	// A group narrower than one button has nothing left to show, so the whole group is hidden and
	// its full width is given back.
	if (groupBox2.Width < 30)
	{
	    groupBox2.Visible = false;
	    SftX = Wdt;
	}
	groupBox1.Location = new Point(groupBox1.Location.X-SftX, groupBox1.Location.Y);
	groupBox3.Location = new Point(groupBox3.Location.X-SftX, groupBox3.Location.Y);
	groupBox4.Location = new Point(groupBox4.Location.X-SftX, groupBox4.Location.Y);
	groupBox5.Location = new Point(groupBox5.Location.X-SftX, groupBox5.Location.Y);

	iFormWidthDelta += SftX;
	SftX = 0;
	Wdt = groupBox1.Right - groupBox1.Left;


	if (Common.bPortraitButDisabled)
	{
	    btnPortDoc.Enabled = false;
	    btnPortDoc.Visible = false;
	    groupBox1.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnPortDoc.Location = new Point(btnPortDoc.Location.X-SftX, btnPortDoc.Location.Y);
	}

	if (Common.bLandscapeButDisabled)
	{
	    btnLandDoc.Enabled = false;
	    btnLandDoc.Visible = false;
	    groupBox1.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnLandDoc.Location = new Point(btnLandDoc.Location.X-SftX, btnLandDoc.Location.Y);
	}

	if (groupBox1.Width < 30)
	{
	    groupBox1.Visible = false;
	    SftX = Wdt;
	}
	groupBox3.Location = new Point(groupBox3.Location.X-SftX, groupBox3.Location.Y);
	groupBox4.Location = new Point(groupBox4.Location.X-SftX, groupBox4.Location.Y);
	groupBox5.Location = new Point(groupBox5.Location.X-SftX, groupBox5.Location.Y);

	iFormWidthDelta += SftX;
	SftX = 0;
	Wdt = groupBox3.Right - groupBox3.Left;

	if (Common.bPgUpButDisabled)
	{
	    btnPrev.Enabled = false;
	    btnPrev.Visible = false;
	    groupBox3.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnPrev.Location = new Point(btnPrev.Location.X-SftX, btnPrev.Location.Y);
	}

	if (Common.bPgDnButDisabled)
	{
	    btnNext.Enabled = false;
	    btnNext.Visible = false;
	    groupBox3.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnNext.Location = new Point(btnNext.Location.X-SftX, btnNext.Location.Y);
	}

	if (groupBox3.Width < 30)
	{
	    groupBox3.Visible = false;
	    SftX = Wdt;
	}
	groupBox4.Location = new Point(groupBox4.Location.X-SftX, groupBox4.Location.Y);
	groupBox5.Location = new Point(groupBox5.Location.X-SftX, groupBox5.Location.Y);

	iFormWidthDelta += SftX;
	SftX = 0;
	Wdt = groupBox4.Right - groupBox4.Left;


	if (Common.bZoomOutButDisabled)
	{
	    btnZoomOut.Enabled = false;
	    btnZoomOut.Visible = false;
	    groupBox4.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnZoomOut.Location = new Point(btnZoomOut.Location.X-SftX, btnZoomOut.Location.Y);
	}

	if (Common.bZoomInButDisabled)
	{
	    btnZoomIn.Enabled = false;
	    btnZoomIn.Visible = false;
	    groupBox4.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnZoomIn.Location = new Point(btnZoomIn.Location.X-SftX, btnZoomIn.Location.Y);
	}

	if (Common.bFitWidthButDisabled)
	{
	    btnFitWidth.Enabled = false;
	    btnFitWidth.Visible = false;
	    groupBox4.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnFitWidth.Location = new Point(btnFitWidth.Location.X-SftX, btnFitWidth.Location.Y);
	}

	if (Common.bFitPageButDisabled)
	{
	    btnFitPage.Enabled = false;
	    btnFitPage.Visible = false;
	    groupBox4.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnFitPage.Location = new Point(btnFitPage.Location.X-SftX, btnFitPage.Location.Y);
	}

	if (Common.bSigWizButDisabled)
	{
	    btnSigWiz.Enabled = false;
	    btnSigWiz.Visible = false;
	    groupBox4.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnSigWiz.Location = new Point(btnSigWiz.Location.X-SftX, btnSigWiz.Location.Y);
	}

	if (Common.bMarkTextButDisabled)
	{
	    btnMarkText.Enabled = false;
	    btnMarkText.Visible = false;
	    groupBox4.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnMarkText.Location = new Point(btnMarkText.Location.X-SftX, btnMarkText.Location.Y);
	}


	if (groupBox4.Width < 30)
	{
	    groupBox4.Visible = false;
	    SftX = Wdt;
	}
	groupBox5.Location = new Point(groupBox5.Location.X-SftX, groupBox5.Location.Y);

	iFormWidthDelta += SftX;
	SftX = 0;

	if (Common.bCommTreeButDisabled)
	{
	    btnCommInd.Enabled = false;
	    btnCommInd.Visible = false;
	    groupBox5.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnCommInd.Location = new Point(btnCommInd.Location.X-SftX, btnCommInd.Location.Y);
	}

	if (Common.bSSListButDisabled)
	{
	    btnSlideShow.Enabled = false;
	    btnSlideShow.Visible = false;
	    groupBox5.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnSlideShow.Location = new Point(btnSlideShow.Location.X-SftX, btnSlideShow.Location.Y);
	}

	if (Common.bCustomButDisabled)
	{
	    btnCustom.Enabled = false;
	    btnCustom.Visible = false;
	    groupBox5.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnCustom.Location = new Point(btnCustom.Location.X-SftX, btnCustom.Location.Y);
	}

	if (Common.bBrowseButDisabled)
	{
	    btnBrowse.Enabled = false;
	    btnBrowse.Visible = false;
	    groupBox5.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnBrowse.Location = new Point(btnBrowse.Location.X-SftX, btnBrowse.Location.Y);
	}

	if (Common.bConfButDisabled)
	{
	    btnConfig.Enabled = false;
	    btnConfig.Visible = false;
	    groupBox5.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnConfig.Location = new Point(btnConfig.Location.X-SftX, btnConfig.Location.Y);
	}

	if (Common.bInfoButDisabled)
	{
	    btnInfo.Enabled = false;
	    btnInfo.Visible = false;
	    groupBox5.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnInfo.Location = new Point(btnInfo.Location.X-SftX, btnInfo.Location.Y);
	}

	if (Common.bExitButDisabled)
	{
	    btnExit.Enabled = false;
	    btnExit.Visible = false;
	    groupBox5.Width -= 30;
	    SftX += 30;
	}
	else
	{
	    btnExit.Location = new Point(btnExit.Location.X-SftX, btnExit.Location.Y);
	}
    }

    private void selectCommercialsToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	string tFile = AppDomain.CurrentDomain.BaseDirectory + @"VpGrpSel.exe";
	Process SelBox;
	// Starts the selector program and does not wait for it.
	SelBox = Process.Start(tFile);

    }

    private void captureScreenToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	string tFile = AppDomain.CurrentDomain.BaseDirectory + @"VpDskCap.exe";
	if (captureScreenToolStripMenuItem.Checked)
	    Process.Start(tFile);
    }

    /// <summary>
    /// Places a control and moves the cursor 30 pixels right. In the left-side toolbox a new row
    /// starts when fewer than 30 pixels remain: in the 98-wide groupBox6, buttons go at x 4, 34 and
    /// 64, and the next at x 4, 30 lower. In the top strip y is reset to 13, keeping one row.
    /// </summary>
    private void SetButLocation(System.Windows.Forms.Button btn, ref int GrpX, ref int GrpY)
    {
	btn.Location = new Point(GrpX, GrpY);
	GrpX = GrpX + 30;
	if (!splitContainer4.Panel1Collapsed)
	{
	    if (groupBox6.Width-GrpX < 30)
	    {
		GrpX = 3+1;
		GrpY = GrpY + 30;
	    }
	}
	else
	    GrpY = 13;
    }

    private void SetRBLocation(System.Windows.Forms.RadioButton btn, ref int GrpX, ref int GrpY)
    {
	btn.Location = new Point(GrpX, GrpY);
	GrpX = GrpX + 30;
	if (!splitContainer4.Panel1Collapsed)
	{
	    if (groupBox6.Width-GrpX < 30)
	    {
		GrpX = 3+1;
		GrpY = GrpY + 30;
	    }
	}
	else
	    GrpY = 13;
    }

    private void SetChkLocation(System.Windows.Forms.CheckBox btn, ref int GrpX, ref int GrpY)
    {
	btn.Location = new Point(GrpX, GrpY);
	GrpX = GrpX + 30;
	if (!splitContainer4.Panel1Collapsed)
	{
	    if (groupBox6.Width-GrpX < 30)
	    {
		GrpX = 3+1;
		GrpY = GrpY + 30;
	    }
	}
	else
	    GrpY = 13;
    }

    /// <summary>
    /// Same as SetButLocation, but 2 pixels lower so the text box lines up with the 28-pixel
    /// buttons; the label and combo variants use 6 and 4.
    /// </summary>
    private void SetTxtLocation(System.Windows.Forms.TextBox btn, ref int GrpX, ref int GrpY)
    {
	btn.Location = new Point(GrpX, GrpY+2);
	GrpX = GrpX + 30;
	if (!splitContainer4.Panel1Collapsed)
	{
	    if (groupBox6.Width-GrpX < 30)
	    {
		GrpX = 3+1;
		GrpY = GrpY + 30;
	    }
	}
	else
	    GrpY = 13;
    }

    private void SetLblLocation(System.Windows.Forms.Label btn, ref int GrpX, ref int GrpY)
    {
	btn.Location = new Point(GrpX, GrpY+6);
	GrpX = GrpX + 30;
	if (!splitContainer4.Panel1Collapsed)
	{
	    if (groupBox6.Width-GrpX < 30)
	    {
		GrpX = 3+1;
		GrpY = GrpY + 30;
	    }
	}
	else
	    GrpY = 13;
    }

    private void SetCmbLocation(System.Windows.Forms.ComboBox btn, ref int GrpX, ref int GrpY)
    {
	btn.Location = new Point(GrpX, GrpY+4);
	GrpX = GrpX + 30;
	if (!splitContainer4.Panel1Collapsed)
	{
	    if (groupBox6.Width-GrpX < 30)
	    {
		GrpX = 3+1;
		GrpY = GrpY + 30;
	    }
	}
	else
	    GrpY = 13;
    }


    /// <summary>
    /// Re-parents the toolbar controls into groupBox6 on the left or back into the top group boxes,
    /// skipping disabled ones. It does nothing while toolbars are hidden. The panel collapse is set
    /// before placement because the Set...Location helpers test it to choose rows or a single line.
    /// Sections on the left start a new row. In both layouts the "%" label sits after the combo:
    /// the cursor moves a further 46 - 25 = 21 pixels.
    /// </summary>
    private void BuildToolbars()
    {
	int sx = 3+1, sy = 13;

	if (!mniToolbars.Checked)
	    return;

	if (leftsideToolbarsToolStripMenuItem.Checked)
	{
	    splitContainer4.Panel1Collapsed = false;
	    mniToolbars.Enabled = false;
	    if (!Common.bArchiveButDisabled)
	    {
		groupBox6.Controls.Add(btnSaveFile);
		SetButLocation(btnSaveFile, ref sx, ref sy);
	    }
	    if (!Common.bPrintPageButDisabled)
	    {
		groupBox6.Controls.Add(btnPrintUnsign);
		SetButLocation(btnPrintUnsign, ref sx, ref sy);
	    }
	    if (!Common.bQuickPrintButDisabled)
	    {
		groupBox6.Controls.Add(btnPrintSign);
		SetButLocation(btnPrintSign, ref sx, ref sy);
	    }
	    groupBox6.Controls.Add(btnLoadFile);
	    SetButLocation(btnLoadFile, ref sx, ref sy);
	    groupBox6.Controls.Add(btnSendToVPad);
	    SetButLocation(btnSendToVPad, ref sx, ref sy);
	    if (sx != 3+1)
	    {
		sx = 3+1;
		sy = sy + 30;
	    }
	    if (!Common.bPortraitButDisabled)
	    {
		groupBox6.Controls.Add(btnPortDoc);
		SetRBLocation(btnPortDoc, ref sx, ref sy);
	    }
	    if (!Common.bLandscapeButDisabled)
	    {
		groupBox6.Controls.Add(btnLandDoc);
		SetRBLocation(btnLandDoc, ref sx, ref sy);
	    }
	    if (sx != 3+1)
	    {
		sx = 3+1;
		sy = sy + 30;
	    }
	    if (!Common.bPgUpButDisabled)
	    {
		groupBox6.Controls.Add(btnPrev);
		SetButLocation(btnPrev, ref sx, ref sy);
	    }
	    if (!Common.bPgDnButDisabled)
	    {
		groupBox6.Controls.Add(btnNext);
		SetButLocation(btnNext, ref sx, ref sy);
	    }
	    if (sx != 3+1)
	    {
		sx = 3+1;
		sy = sy + 30;
	    }
	    groupBox6.Controls.Add(txtCurPage);
	    SetTxtLocation(txtCurPage, ref sx, ref sy);
	    groupBox6.Controls.Add(lblPages);
	    SetLblLocation(lblPages, ref sx, ref sy);
	    if (sx != 3+1)
	    {
		sx = 3+1;
		sy = sy + 30;
	    }
	    if (!Common.bZoomOutButDisabled)
	    {
		groupBox6.Controls.Add(btnZoomOut);
		SetButLocation(btnZoomOut, ref sx, ref sy);
	    }
	    if (!Common.bZoomInButDisabled)
	    {
		groupBox6.Controls.Add(btnZoomIn);
		SetButLocation(btnZoomIn, ref sx, ref sy);
	    }
	    if (sx != 3+1)
	    {
		sx = 3+1;
		sy = sy + 30;
	    }
	    groupBox6.Controls.Add(cmbScale);
	    SetCmbLocation(cmbScale, ref sx, ref sy);
	    groupBox6.Controls.Add(label1);
	    sx = sx + cmbScale.Size.Width - 25;
	    SetLblLocation(label1, ref sx, ref sy);
	    if (!Common.bFitPageButDisabled)
	    {
		groupBox6.Controls.Add(btnFitPage);
		SetChkLocation(btnFitPage, ref sx, ref sy);
	    }
	    if (!Common.bFitWidthButDisabled)
	    {
		groupBox6.Controls.Add(btnFitWidth);
		SetChkLocation(btnFitWidth, ref sx, ref sy);
	    }
	    if (!Common.bSigWizButDisabled)
	    {
		groupBox6.Controls.Add(btnSigWiz);
		SetChkLocation(btnSigWiz, ref sx, ref sy);
	    }
	    if (!Common.bMarkTextButDisabled)
	    {
		groupBox6.Controls.Add(btnMarkText);
		SetChkLocation(btnMarkText, ref sx, ref sy);
	    }
	    if (sx != 3+1)
	    {
		sx = 3+1;
		sy = sy + 30;
	    }
	    if (!Common.bCommTreeButDisabled)
	    {
		groupBox6.Controls.Add(btnCommInd);
		SetButLocation(btnCommInd, ref sx, ref sy);
	    }
	    if (!Common.bSSListButDisabled)
	    {
		groupBox6.Controls.Add(btnSlideShow);
		SetButLocation(btnSlideShow, ref sx, ref sy);
	    }
	    if (!Common.bCustomButDisabled)
	    {
		groupBox6.Controls.Add(btnCustom);
		SetButLocation(btnCustom, ref sx, ref sy);
	    }
	    if (!Common.bBrowseButDisabled)
	    {
		groupBox6.Controls.Add(btnBrowse);
		SetButLocation(btnBrowse, ref sx, ref sy);
	    }
	    if (!Common.bConfButDisabled)
	    {
		groupBox6.Controls.Add(btnConfig);
		SetButLocation(btnConfig, ref sx, ref sy);
	    }
	    if (!Common.bValidButDisabled)
	    {
		groupBox6.Controls.Add(btnValidate);
		SetButLocation(btnValidate, ref sx, ref sy);
	    }
	    if (!Common.bInfoButDisabled)
	    {
		groupBox6.Controls.Add(btnInfo);
		SetButLocation(btnInfo, ref sx, ref sy);
	    }
	    if (!Common.bExitButDisabled)
	    {
		groupBox6.Controls.Add(btnExit);
		SetButLocation(btnExit, ref sx, ref sy);
	    }
	    // The toolbox panel is made 10 pixels wider than groupBox6, and the top strip is collapsed
	    // because every control now lives on the left.
	    splitContainer4.SplitterDistance = groupBox6.Width + 10;
	    splitContainer3.Panel1Collapsed = true;
	}
	else
	{
	    mniToolbars.Enabled = true;
	    splitContainer4.Panel1Collapsed = true;
	    splitContainer3.Panel1Collapsed = false;
	    if (!Common.bArchiveButDisabled)
	    {
		groupBox2.Controls.Add(btnSaveFile);
		SetButLocation(btnSaveFile, ref sx, ref sy);
	    }
	    if (!Common.bPrintPageButDisabled)
	    {
		groupBox2.Controls.Add(btnPrintUnsign);
		SetButLocation(btnPrintUnsign, ref sx, ref sy);
	    }
	    if (!Common.bQuickPrintButDisabled)
	    {
		groupBox2.Controls.Add(btnPrintSign);
		SetButLocation(btnPrintSign, ref sx, ref sy);
	    }
	    groupBox2.Controls.Add(btnLoadFile);
	    SetButLocation(btnLoadFile, ref sx, ref sy);
	    groupBox2.Controls.Add(btnSendToVPad);
	    SetButLocation(btnSendToVPad, ref sx, ref sy);
	    // Each top group places its controls from x 4 again.
	    sx = 3+1;

	    if (!Common.bPortraitButDisabled)
	    {
		groupBox1.Controls.Add(btnPortDoc);
		SetRBLocation(btnPortDoc, ref sx, ref sy);
	    }
	    if (!Common.bLandscapeButDisabled)
	    {
		groupBox1.Controls.Add(btnLandDoc);
		SetRBLocation(btnLandDoc, ref sx, ref sy);
	    }

	    sx = 3+1;
	    if (!Common.bPgUpButDisabled)
	    {
		groupBox3.Controls.Add(btnPrev);
		SetButLocation(btnPrev, ref sx, ref sy);
	    }
	    if (!Common.bPgDnButDisabled)
	    {
		groupBox3.Controls.Add(btnNext);
		SetButLocation(btnNext, ref sx, ref sy);
	    }
	    groupBox3.Controls.Add(txtCurPage);
	    SetTxtLocation(txtCurPage, ref sx, ref sy);
	    groupBox3.Controls.Add(lblPages);
	    SetLblLocation(lblPages, ref sx, ref sy);
	    sx = 3+1;
	    if (!Common.bZoomOutButDisabled)
	    {
		groupBox4.Controls.Add(btnZoomOut);
		SetButLocation(btnZoomOut, ref sx, ref sy);
	    }
	    if (!Common.bZoomInButDisabled)
	    {
		groupBox4.Controls.Add(btnZoomIn);
		SetButLocation(btnZoomIn, ref sx, ref sy);
	    }
	    groupBox4.Controls.Add(cmbScale);
	    SetCmbLocation(cmbScale, ref sx, ref sy);
	    groupBox4.Controls.Add(label1);
	    sx = sx + cmbScale.Size.Width - 25;
	    SetLblLocation(label1, ref sx, ref sy);
	    if (!Common.bFitPageButDisabled)
	    {
		groupBox4.Controls.Add(btnFitPage);
		SetChkLocation(btnFitPage, ref sx, ref sy);
	    }
	    if (!Common.bFitWidthButDisabled)
	    {
		groupBox4.Controls.Add(btnFitWidth);
		SetChkLocation(btnFitWidth, ref sx, ref sy);
	    }
	    if (!Common.bSigWizButDisabled)
	    {
		groupBox4.Controls.Add(btnSigWiz);
		SetChkLocation(btnSigWiz, ref sx, ref sy);
	    }
	    if (!Common.bMarkTextButDisabled)
	    {
		groupBox4.Controls.Add(btnMarkText);
		SetChkLocation(btnMarkText, ref sx, ref sy);
	    }

	    sx = 3+1;
	    if (!Common.bCommTreeButDisabled)
	    {
		groupBox5.Controls.Add(btnCommInd);
		SetButLocation(btnCommInd, ref sx, ref sy);
	    }
	    if (!Common.bSSListButDisabled)
	    {
		groupBox5.Controls.Add(btnSlideShow);
		SetButLocation(btnSlideShow, ref sx, ref sy);
	    }
	    if (!Common.bCustomButDisabled)
	    {
		groupBox5.Controls.Add(btnCustom);
		SetButLocation(btnCustom, ref sx, ref sy);
	    }
	    if (!Common.bBrowseButDisabled)
	    {
		groupBox5.Controls.Add(btnBrowse);
		SetButLocation(btnBrowse, ref sx, ref sy);
	    }
	    if (!Common.bConfButDisabled)
	    {
		groupBox5.Controls.Add(btnConfig);
		SetButLocation(btnConfig, ref sx, ref sy);
	    }
	    if (!Common.bValidButDisabled)
	    {
		groupBox5.Controls.Add(btnValidate);
		SetButLocation(btnValidate, ref sx, ref sy);
	    }
	    if (!Common.bInfoButDisabled)
	    {
		groupBox5.Controls.Add(btnInfo);
		SetButLocation(btnInfo, ref sx, ref sy);
	    }
	    if (!Common.bExitButDisabled)
	    {
		groupBox5.Controls.Add(btnExit);
		SetButLocation(btnExit, ref sx, ref sy);
	    }

	}

    }

    private void leftsideToolbarsToolStripMenuItem_Click(object sender, System.EventArgs e)
    {
	BuildToolbars();
    }

    private void btnBrowse_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnCommInd_Click entry");

	BrowseTree DisplayInfo = new BrowseTree();
	DisplayInfo.ShowDialog();

    }

    private void MainForm_VisibleChanged(object sender, System.EventArgs e)
    {

    }

    private void btnSlideShow_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnSlideShow_Click entry");
	SlideTree DisplayInfo = new SlideTree();
	DisplayInfo.ShowDialog();
    }

    private void toolStripMenuUndoSign_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsSendCommand("VPSAGENT", UNDO_SIGN, 0, 0);
    }

    private void btnCust_Click(object sender, System.EventArgs e)
    {
	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnCustom_Click entry");
	CustomTree DisplayInfo = new CustomTree();
	DisplayInfo.ShowDialog();
    }

    /// <summary>
    /// Same logic as showmarkerToolStripMenuItem_Click, starting from the button instead of the
    /// menu item and keeping the menu check in step.
    /// </summary>
    private void btnSigWiz_Click(object sender, System.EventArgs e)
    {
	Rectangle rect;
	if (Common.bShowMarkText)
	{
	    MessageBox.Show("Unable to run Signature Wizard on-the-fly feature until text marking is active.");
	    btnSigWiz.Checked = false;
	    return;
	}

	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnSigWiz_Click entry");

	if (btnSigWiz.Checked)
	{
	    if (Common.myCtrl == null)
		Common.myCtrl = new OnTheFlyCtrl();
	    Common.bShowShape = true;
	    if (!Common.bIsExpertMode)
		Common.myCtrl.Show(this);
	    else
	    {
		rect = new Rectangle(0, 0, 0, 0);
		myMark.SetRectangle(rect);
	    }

	    Common.myCtrl.OnTheFlyCtrl_Show();
	    mniShowMarker.Checked = true;
	    pictBox.Invalidate(true);
	    WinDLL.VpsSendCommand("VPSAGENT", SET_SIGNATURE, 1, 1);
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" sending SET_SIGNATURE 1,1 on.");
	}
	else
	{
	    if (Common.myCtrl == null)
		Common.myCtrl = new OnTheFlyCtrl();
	    Common.bShowShape = false;
	    if (Common.myCtrl.bIsStarted())
		Common.myCtrl.StopSigWiz();
	    Common.myCtrl.Hide();
	    Common.myCtrl.OnTheFlyCtrl_Hide();
	    mniShowMarker.Checked = false;
	    pictBox.Invalidate(true);
	    WinDLL.VpsSendCommand("VPSAGENT", SET_SIGNATURE, 2, 0);
	    Thread.Sleep(500);
	    WinDLL.VpsSendCommand("VPSAGENT", SET_SIGNATURE, 1, 0);
	    WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" sending SET_SIGNATURE 1,0 off.");
	    Common.myCtrl = null;
	}
    }

    private void pictBox_Click(object sender, System.EventArgs e)
    {
	pictBox.Focus();
    }

    /// <summary>
    /// Unless configured maximized, the window position and size are saved for MainForm_Load. The
    /// position must be positive on both axes, otherwise (1, 1) is saved. The size must exceed 200
    /// in both directions, otherwise 800 wide by the working-area height is saved.
    /// </summary>
    private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
	if (Common.WinSize != Common.WindState.MAXUMIZED)
	{
	    if (Location.X > 0 && Location.Y > 0)
		Properties.Settings.Default.Location = Location;
	    else
		Properties.Settings.Default.Location = new Point(1, 1);
	    if (Size.Height > 200 && Size.Width > 200)
		Properties.Settings.Default.Size = Size;
	    else
		Properties.Settings.Default.Size = new Size(800, Screen.GetWorkingArea(this).Height);

	    Properties.Settings.Default.Maximised = false;
	    Properties.Settings.Default.Save();
	}

    }

    /// <summary>
    /// Excludes the signature marker. Turning it on creates the text controller if needed, shows it
    /// in normal mode or clears the rectangle in expert mode. Turning it off stops, hides and drops
    /// the controller. Unlike the signature marker, no command is sent to the agent.
    /// </summary>
    private void btnMarkText_Click(object sender, System.EventArgs e)
    {
	Rectangle rect;
	if (Common.bShowShape)
	{
	    MessageBox.Show("Unable to run Mark Text feature until Signature Wizard on-the-fly is active.");
	    btnMarkText.Checked = false;
	    return;
	}

	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnMarkText_Click entry");

	if (btnMarkText.Checked)
	{
	    if (Common.myTextCtrl == null)
		Common.myTextCtrl = new MarkTextCtrl();
	    Common.bShowMarkText = true;
	    if (!Common.bIsExpertMode)
		Common.myTextCtrl.Show(this);
	    else
	    {
		rect = new Rectangle(0, 0, 0, 0);
		myTextMark.SetRectangle(rect);
	    }

	    Common.myTextCtrl.MarkTextCtrl_Show();
	    mniMarkText.Checked = true;
	    pictBox.Invalidate(true);
	}
	else
	{
	    if (Common.myTextCtrl == null)
		Common.myTextCtrl = new MarkTextCtrl();
	    Common.bShowMarkText = false;
	    Common.myTextCtrl.StopSigWiz();
	    Common.myTextCtrl.Hide();
	    Common.myTextCtrl.MarkTextCtrl_Hide();
	    mniMarkText.Checked = false;
	    Common.myTextCtrl = null;
	    pictBox.Invalidate(true);
	}
    }

    /// <summary>
    /// Same logic as btnMarkText_Click, started from the menu item and keeping the button check in
    /// step.
    /// </summary>
    private void mniMarkText_Click(object sender, System.EventArgs e)
    {
	Rectangle rect;
	if (Common.bShowShape)
	{
	    MessageBox.Show("Unable to run Mark Text feature until Signature Wizard on-the-fly is active.");
	    btnMarkText.Checked = false;
	    return;
	}

	WinDLL.VpsPutMessage(WinDLL.LVInfo, System.DateTime.Now.ToString()+" btnTextMark_Click entry");

	if (mniMarkText.Checked)
	{
	    if (Common.myTextCtrl == null)
		Common.myTextCtrl = new MarkTextCtrl();
	    Common.bShowMarkText = true;
	    if (!Common.bIsExpertMode)
		Common.myTextCtrl.Show(this);
	    else
	    {
		rect = new Rectangle(0, 0, 0, 0);
		myTextMark.SetRectangle(rect);
	    }

	    Common.myTextCtrl.MarkTextCtrl_Show();
	    btnMarkText.Checked = true;
	    pictBox.Invalidate(true);
	}
	else
	{
	    if (Common.myTextCtrl == null)
		Common.myTextCtrl = new MarkTextCtrl();
	    Common.myTextCtrl.StopSigWiz();
	    Common.bShowMarkText = false;
	    Common.myTextCtrl.Hide();
	    Common.myTextCtrl.MarkTextCtrl_Hide();
	    Common.myTextCtrl = null;
	    btnMarkText.Checked = false;
	    pictBox.Invalidate(true);
	}
    }

    protected override void Dispose(bool disposing)
    {
	if (disposing && (components != null))
	{
	    components.Dispose();
	}
	base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the nested layout: splitContainer4 holds the left toolbox groupBox6 and
    /// splitContainer3; splitContainer3 holds the top group strip and splitContainer1;
    /// splitContainer1 holds the image panel and the collapsed log panel. The image panel holds
    /// pictBox and the split container with top and bottom picture boxes, all three sharing csMenu.
    /// Only pictBox gets the mouse and paint handlers. KeyPreview lets the form's key handlers see
    /// keys before the focused control.
    /// </summary>
    private void InitializeComponent()
    {
	this.components = new System.ComponentModel.Container();
	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
	this.ofd = new System.Windows.Forms.OpenFileDialog();
	this.btnValidate = new System.Windows.Forms.Button();
	this.btnSendToVPad = new System.Windows.Forms.Button();
	this.btnLoadFile = new System.Windows.Forms.Button();
	this.sfd = new System.Windows.Forms.SaveFileDialog();
	this.splitContainer1 = new System.Windows.Forms.SplitContainer();
	this.splitContainer2 = new System.Windows.Forms.SplitContainer();
	this.pictBoxTop = new System.Windows.Forms.PictureBox();
	this.csMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
	this.mniToolbars = new System.Windows.Forms.ToolStripMenuItem();
	this.mniShowMarker = new System.Windows.Forms.ToolStripMenuItem();
	this.mniMarkText = new System.Windows.Forms.ToolStripMenuItem();
	this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
	this.mniFullScreen = new System.Windows.Forms.ToolStripMenuItem();
	this.mniShowLog = new System.Windows.Forms.ToolStripMenuItem();
	this.leftsideToolbarsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.selectCommercialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
	this.mniCancelDocument = new System.Windows.Forms.ToolStripMenuItem();
	this.toolStripMenuUndoSign = new System.Windows.Forms.ToolStripMenuItem();
	this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
	this.vPadMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.showInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.captureScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.calibrateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
	this.pictBoxBottom = new System.Windows.Forms.PictureBox();
	this.pictBox = new System.Windows.Forms.PictureBox();
	this.lstLog = new System.Windows.Forms.ListBox();
	this.groupBox3 = new System.Windows.Forms.GroupBox();
	this.lblPages = new System.Windows.Forms.Label();
	this.txtCurPage = new System.Windows.Forms.TextBox();
	this.btnPrev = new System.Windows.Forms.Button();
	this.btnNext = new System.Windows.Forms.Button();
	this.groupBox4 = new System.Windows.Forms.GroupBox();
	this.btnMarkText = new System.Windows.Forms.CheckBox();
	this.btnSigWiz = new System.Windows.Forms.CheckBox();
	this.label1 = new System.Windows.Forms.Label();
	this.btnZoomOut = new System.Windows.Forms.Button();
	this.btnZoomIn = new System.Windows.Forms.Button();
	this.cmbScale = new System.Windows.Forms.ComboBox();
	this.btnFitPage = new System.Windows.Forms.CheckBox();
	this.btnFitWidth = new System.Windows.Forms.CheckBox();
	this.groupBox1 = new System.Windows.Forms.GroupBox();
	this.btnLandDoc = new System.Windows.Forms.RadioButton();
	this.btnPortDoc = new System.Windows.Forms.RadioButton();
	this.groupBox5 = new System.Windows.Forms.GroupBox();
	this.btnCustom = new System.Windows.Forms.Button();
	this.btnSlideShow = new System.Windows.Forms.Button();
	this.btnBrowse = new System.Windows.Forms.Button();
	this.btnCommInd = new System.Windows.Forms.Button();
	this.btnExit = new System.Windows.Forms.Button();
	this.btnConfig = new System.Windows.Forms.Button();
	this.btnInfo = new System.Windows.Forms.Button();
	this.groupBox2 = new System.Windows.Forms.GroupBox();
	this.btnPrintSign = new System.Windows.Forms.Button();
	this.btnSaveFile = new System.Windows.Forms.Button();
	this.btnPrintUnsign = new System.Windows.Forms.Button();
	this.splitContainer3 = new System.Windows.Forms.SplitContainer();
	this.timer1 = new System.Windows.Forms.Timer(this.components);
	this.splitContainer4 = new System.Windows.Forms.SplitContainer();
	this.groupBox6 = new System.Windows.Forms.GroupBox();
	this.splitContainer1.Panel1.SuspendLayout();
	this.splitContainer1.Panel2.SuspendLayout();
	this.splitContainer1.SuspendLayout();
	this.splitContainer2.Panel1.SuspendLayout();
	this.splitContainer2.Panel2.SuspendLayout();
	this.splitContainer2.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.pictBoxTop)).BeginInit();
	this.csMenu.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.pictBoxBottom)).BeginInit();
	((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
	this.groupBox3.SuspendLayout();
	this.groupBox4.SuspendLayout();
	this.groupBox1.SuspendLayout();
	this.groupBox5.SuspendLayout();
	this.groupBox2.SuspendLayout();
	this.splitContainer3.Panel1.SuspendLayout();
	this.splitContainer3.Panel2.SuspendLayout();
	this.splitContainer3.SuspendLayout();
	this.splitContainer4.Panel1.SuspendLayout();
	this.splitContainer4.Panel2.SuspendLayout();
	this.splitContainer4.SuspendLayout();
	this.SuspendLayout();
	// 
	// ofd
	// 
	this.ofd.AddExtension = false;
	this.ofd.Filter = "All files|*.*";
	this.ofd.RestoreDirectory = true;
	this.ofd.SupportMultiDottedExtensions = true;
	// 
	// sfd
	// 
	this.sfd.AddExtension = false;
	this.sfd.Filter = "All files|*.*";
	this.sfd.RestoreDirectory = true;
	this.sfd.SupportMultiDottedExtensions = true;
	// 
	// splitContainer1
	// 
	this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDark;
	this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
	this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
	this.splitContainer1.Location = new System.Drawing.Point(0, 0);
	this.splitContainer1.Name = "splitContainer1";
	this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
	this.splitContainer1.Panel1.AutoScroll = true;
	this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
	this.splitContainer1.Panel1.Controls.Add(this.pictBox);
	this.splitContainer1.Panel1.ClientSizeChanged += new System.EventHandler(this.splitContainer1_Panel1_ClientSizeChanged);
	this.splitContainer1.Panel2.AutoScroll = true;
	this.splitContainer1.Panel2.AutoScrollMinSize = new System.Drawing.Size(0, 10);
	this.splitContainer1.Panel2.Controls.Add(this.lstLog);
	this.splitContainer1.Panel2.ClientSizeChanged += new System.EventHandler(this.splitContainer1_Panel2_ClientSizeChanged);
	this.splitContainer1.Panel2Collapsed = true;
	this.splitContainer1.Size = new System.Drawing.Size(1044, 457);
	this.splitContainer1.SplitterDistance = 393;
	this.splitContainer1.TabIndex = 29;
	// 
	// splitContainer2
	// 
	this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
	this.splitContainer2.IsSplitterFixed = true;
	this.splitContainer2.Location = new System.Drawing.Point(0, 0);
	this.splitContainer2.MinimumSize = new System.Drawing.Size(2, 2);
	this.splitContainer2.Name = "splitContainer2";
	this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.ControlDark;
	this.splitContainer2.Panel1.Controls.Add(this.pictBoxTop);
	this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.ControlDark;
	this.splitContainer2.Panel2.Controls.Add(this.pictBoxBottom);
	this.splitContainer2.Size = new System.Drawing.Size(1042, 455);
	this.splitContainer2.SplitterDistance = 510;
	this.splitContainer2.TabIndex = 2;
	// 
	// pictBoxTop
	// 
	this.pictBoxTop.ContextMenuStrip = this.csMenu;
	this.pictBoxTop.Location = new System.Drawing.Point(0, 0);
	this.pictBoxTop.MinimumSize = new System.Drawing.Size(2, 2);
	this.pictBoxTop.Name = "pictBoxTop";
	this.pictBoxTop.Size = new System.Drawing.Size(2, 2);
	this.pictBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
	this.pictBoxTop.TabIndex = 0;
	this.pictBoxTop.TabStop = false;
	// 
	// csMenu
	// 
	this.csMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
	    this.mniToolbars,
	    this.mniShowMarker,
	    this.mniMarkText,
	    this.toolStripSeparator1,
	    this.mniFullScreen,
	    this.mniShowLog,
	    this.leftsideToolbarsToolStripMenuItem,
	    this.selectCommercialsToolStripMenuItem,
	    this.toolStripSeparator2,
	    this.mniCancelDocument,
	    this.toolStripMenuUndoSign,
	    this.toolStripSeparator3,
	    this.vPadMenuToolStripMenuItem});
	this.csMenu.Name = "csMenu";
	this.csMenu.Size = new System.Drawing.Size(221, 242);
	// 
	// mniToolbars
	// 
	this.mniToolbars.CheckOnClick = true;
	this.mniToolbars.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
	this.mniToolbars.Name = "mniToolbars";
	this.mniToolbars.Size = new System.Drawing.Size(220, 22);
	this.mniToolbars.Text = "Show &Toolbars";
	this.mniToolbars.Click += new System.EventHandler(this.toolbarsToolStripMenuItem_Click);
	// 
	// mniShowMarker
	// 
	this.mniShowMarker.CheckOnClick = true;
	this.mniShowMarker.Name = "mniShowMarker";
	this.mniShowMarker.Size = new System.Drawing.Size(220, 22);
	this.mniShowMarker.Text = "Signature &Wizard on-the-fly";
	this.mniShowMarker.Click += new System.EventHandler(this.showmarkerToolStripMenuItem_Click);
	// 
	// mniMarkText
	// 
	this.mniMarkText.CheckOnClick = true;
	this.mniMarkText.Name = "mniMarkText";
	this.mniMarkText.Size = new System.Drawing.Size(220, 22);
	this.mniMarkText.Text = "Mark a text";
	this.mniMarkText.Click += new System.EventHandler(this.mniMarkText_Click);
	// 
	// toolStripSeparator1
	// 
	this.toolStripSeparator1.Name = "toolStripSeparator1";
	this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
	// 
	// mniFullScreen
	// 
	this.mniFullScreen.CheckOnClick = true;
	this.mniFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
	this.mniFullScreen.Name = "mniFullScreen";
	this.mniFullScreen.Size = new System.Drawing.Size(220, 22);
	this.mniFullScreen.Text = "View &Full Screen";
	this.mniFullScreen.Click += new System.EventHandler(this.fullScreenToolStripMenuItem_Click);
	// 
	// mniShowLog
	// 
	this.mniShowLog.CheckOnClick = true;
	this.mniShowLog.Name = "mniShowLog";
	this.mniShowLog.Size = new System.Drawing.Size(220, 22);
	this.mniShowLog.Text = "&Show log";
	this.mniShowLog.Click += new System.EventHandler(this.showLogToolStripMenuItem_Click);
	// 
	// leftsideToolbarsToolStripMenuItem
	// 
	this.leftsideToolbarsToolStripMenuItem.CheckOnClick = true;
	this.leftsideToolbarsToolStripMenuItem.Name = "leftsideToolbarsToolStripMenuItem";
	this.leftsideToolbarsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
	this.leftsideToolbarsToolStripMenuItem.Text = "Left-side toolbars";
	this.leftsideToolbarsToolStripMenuItem.Click += new System.EventHandler(this.leftsideToolbarsToolStripMenuItem_Click);
	// 
	// selectCommercialsToolStripMenuItem
	// 
	this.selectCommercialsToolStripMenuItem.Name = "selectCommercialsToolStripMenuItem";
	this.selectCommercialsToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
	this.selectCommercialsToolStripMenuItem.Text = "Select commercials";
	this.selectCommercialsToolStripMenuItem.Click += new System.EventHandler(this.selectCommercialsToolStripMenuItem_Click);
	// 
	// toolStripSeparator2
	// 
	this.toolStripSeparator2.Name = "toolStripSeparator2";
	this.toolStripSeparator2.Size = new System.Drawing.Size(217, 6);
	// 
	// mniCancelDocument
	// 
	this.mniCancelDocument.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
	this.mniCancelDocument.Name = "mniCancelDocument";
	this.mniCancelDocument.Size = new System.Drawing.Size(220, 22);
	this.mniCancelDocument.Text = "&Cancel document";
	this.mniCancelDocument.Click += new System.EventHandler(this.cancelDocumentToolStripMenuItem_Click);
	// 
	// toolStripMenuUndoSign
	// 
	this.toolStripMenuUndoSign.Name = "toolStripMenuUndoSign";
	this.toolStripMenuUndoSign.Size = new System.Drawing.Size(220, 22);
	this.toolStripMenuUndoSign.Text = "Undo signature";
	this.toolStripMenuUndoSign.Click += new System.EventHandler(this.toolStripMenuUndoSign_Click);
	// 
	// toolStripSeparator3
	// 
	this.toolStripSeparator3.Name = "toolStripSeparator3";
	this.toolStripSeparator3.Size = new System.Drawing.Size(217, 6);
	// 
	// vPadMenuToolStripMenuItem
	// 
	this.vPadMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
	    this.showInformationToolStripMenuItem,
	    this.captureScreenToolStripMenuItem,
	    this.calibrateToolStripMenuItem});
	this.vPadMenuToolStripMenuItem.Name = "vPadMenuToolStripMenuItem";
	this.vPadMenuToolStripMenuItem.Size = new System.Drawing.Size(220, 22);
	this.vPadMenuToolStripMenuItem.Text = "VPad menu";
	// 
	// showInformationToolStripMenuItem
	// 
	this.showInformationToolStripMenuItem.Name = "showInformationToolStripMenuItem";
	this.showInformationToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
	this.showInformationToolStripMenuItem.Text = "Show information";
	// 
	// captureScreenToolStripMenuItem
	// 
	this.captureScreenToolStripMenuItem.Name = "captureScreenToolStripMenuItem";
	this.captureScreenToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
	this.captureScreenToolStripMenuItem.Text = "Capture screen";
	this.captureScreenToolStripMenuItem.Click += new System.EventHandler(this.captureScreenToolStripMenuItem_Click);
	// 
	// calibrateToolStripMenuItem
	// 
	this.calibrateToolStripMenuItem.Name = "calibrateToolStripMenuItem";
	this.calibrateToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
	this.calibrateToolStripMenuItem.Text = "Calibrate";
	// 
	// pictBoxBottom
	// 
	this.pictBoxBottom.ContextMenuStrip = this.csMenu;
	this.pictBoxBottom.Location = new System.Drawing.Point(0, 0);
	this.pictBoxBottom.MinimumSize = new System.Drawing.Size(2, 2);
	this.pictBoxBottom.Name = "pictBoxBottom";
	this.pictBoxBottom.Size = new System.Drawing.Size(2, 2);
	this.pictBoxBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
	this.pictBoxBottom.TabIndex = 0;
	this.pictBoxBottom.TabStop = false;
	// 
	// pictBox
	// 
	this.pictBox.BackColor = System.Drawing.SystemColors.ControlDark;
	this.pictBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	this.pictBox.ContextMenuStrip = this.csMenu;
	this.pictBox.Location = new System.Drawing.Point(0, 0);
	this.pictBox.Margin = new System.Windows.Forms.Padding(4);
	this.pictBox.MinimumSize = new System.Drawing.Size(20, 20);
	this.pictBox.Name = "pictBox";
	this.pictBox.Size = new System.Drawing.Size(20, 20);
	this.pictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
	this.pictBox.TabIndex = 1;
	this.pictBox.TabStop = false;
	this.pictBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseMove);
	this.pictBox.Click += new System.EventHandler(this.pictBox_Click);
	this.pictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDown);
	this.pictBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictBox_Paint);
	this.pictBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseUp);
	// 
	// lstLog
	// 
	this.lstLog.Dock = System.Windows.Forms.DockStyle.Fill;
	this.lstLog.FormattingEnabled = true;
	this.lstLog.HorizontalScrollbar = true;
	this.lstLog.ItemHeight = 16;
	this.lstLog.Location = new System.Drawing.Point(0, 0);
	this.lstLog.Name = "lstLog";
	this.lstLog.Size = new System.Drawing.Size(148, 36);
	this.lstLog.TabIndex = 29;
	// 
	// groupBox3
	// 
	this.groupBox3.Controls.Add(this.lblPages);
	this.groupBox3.Controls.Add(this.txtCurPage);
	this.groupBox3.Controls.Add(this.btnPrev);
	this.groupBox3.Controls.Add(this.btnNext);
	this.groupBox3.Location = new System.Drawing.Point(244, 2);
	this.groupBox3.Name = "groupBox3";
	this.groupBox3.Size = new System.Drawing.Size(146, 49);
	this.groupBox3.TabIndex = 37;
	this.groupBox3.TabStop = false;
	// 
	// lblPages
	// 
	this.lblPages.AutoSize = true;
	this.lblPages.Location = new System.Drawing.Point(98, 18);
	this.lblPages.Name = "lblPages";
	this.lblPages.Size = new System.Drawing.Size(30, 16);
	this.lblPages.TabIndex = 28;
	this.lblPages.Text = "of 1";
	// 
	// txtCurPage
	// 
	this.txtCurPage.AcceptsReturn = true;
	this.txtCurPage.AcceptsTab = true;
	this.txtCurPage.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
	this.txtCurPage.Location = new System.Drawing.Point(64, 15);
	this.txtCurPage.MaxLength = 4;
	this.txtCurPage.Name = "txtCurPage";
	this.txtCurPage.Size = new System.Drawing.Size(26, 23);
	this.txtCurPage.TabIndex = 43;
	this.txtCurPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
	this.txtCurPage.TextChanged += new System.EventHandler(this.txtCurPage_TextChanged);
	this.txtCurPage.Leave += new System.EventHandler(this.txtCurPage_Leave);
	this.txtCurPage.Enter += new System.EventHandler(this.txtCurPage_Enter);
	this.txtCurPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCurPage_KeyPress);
	// 
	// btnPrev
	// 
	this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnPrev.FlatAppearance.BorderSize = 0;
	this.btnPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnPrev.Image = Properties.Resources.up;
	this.btnPrev.Location = new System.Drawing.Point(4, 13);
	this.btnPrev.Name = "btnPrev";
	this.btnPrev.Size = new System.Drawing.Size(28, 28);
	this.btnPrev.TabIndex = 25;
	this.btnPrev.UseVisualStyleBackColor = true;
	this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
	// 
	// btnNext
	// 
	this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnNext.FlatAppearance.BorderSize = 0;
	this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnNext.Image = Properties.Resources.down;
	this.btnNext.Location = new System.Drawing.Point(34, 13);
	this.btnNext.Name = "btnNext";
	this.btnNext.Size = new System.Drawing.Size(28, 28);
	this.btnNext.TabIndex = 26;
	this.btnNext.UseVisualStyleBackColor = true;
	this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
	// 
	// groupBox4
	// 
	this.groupBox4.Controls.Add(this.btnMarkText);
	this.groupBox4.Controls.Add(this.btnSigWiz);
	this.groupBox4.Controls.Add(this.label1);
	this.groupBox4.Controls.Add(this.btnZoomOut);
	this.groupBox4.Controls.Add(this.btnZoomIn);
	this.groupBox4.Controls.Add(this.cmbScale);
	this.groupBox4.Controls.Add(this.btnFitPage);
	this.groupBox4.Controls.Add(this.btnFitWidth);
	this.groupBox4.Location = new System.Drawing.Point(397, 2);
	this.groupBox4.Name = "groupBox4";
	this.groupBox4.Size = new System.Drawing.Size(280, 49);
	this.groupBox4.TabIndex = 38;
	this.groupBox4.TabStop = false;
	// 
	// btnMarkText
	// 
	this.btnMarkText.Appearance = System.Windows.Forms.Appearance.Button;
	this.btnMarkText.AutoEllipsis = true;
	this.btnMarkText.BackColor = System.Drawing.SystemColors.Control;
	this.btnMarkText.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnMarkText.FlatAppearance.BorderSize = 0;
	this.btnMarkText.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
	this.btnMarkText.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnMarkText.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnMarkText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnMarkText.Image = Properties.Resources.marktext;
	this.btnMarkText.Location = new System.Drawing.Point(249, 14);
	this.btnMarkText.Name = "btnMarkText";
	this.btnMarkText.Size = new System.Drawing.Size(28, 28);
	this.btnMarkText.TabIndex = 37;
	this.btnMarkText.UseVisualStyleBackColor = false;
	this.btnMarkText.Click += new System.EventHandler(this.btnMarkText_Click);
	// 
	// btnSigWiz
	// 
	this.btnSigWiz.Appearance = System.Windows.Forms.Appearance.Button;
	this.btnSigWiz.AutoEllipsis = true;
	this.btnSigWiz.BackColor = System.Drawing.SystemColors.Control;
	this.btnSigWiz.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnSigWiz.FlatAppearance.BorderSize = 0;
	this.btnSigWiz.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
	this.btnSigWiz.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnSigWiz.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnSigWiz.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnSigWiz.Image = Properties.Resources.showmark;
	this.btnSigWiz.Location = new System.Drawing.Point(218, 14);
	this.btnSigWiz.Name = "btnSigWiz";
	this.btnSigWiz.Size = new System.Drawing.Size(28, 28);
	this.btnSigWiz.TabIndex = 36;
	this.btnSigWiz.UseVisualStyleBackColor = false;
	this.btnSigWiz.Click += new System.EventHandler(this.btnSigWiz_Click);
	// 
	// label1
	// 
	this.label1.AutoSize = true;
	this.label1.Location = new System.Drawing.Point(130, 21);
	this.label1.Margin = new System.Windows.Forms.Padding(0);
	this.label1.Name = "label1";
	this.label1.Size = new System.Drawing.Size(20, 16);
	this.label1.TabIndex = 35;
	this.label1.Text = "%";
	this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
	// 
	// btnZoomOut
	// 
	this.btnZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnZoomOut.FlatAppearance.BorderSize = 0;
	this.btnZoomOut.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnZoomOut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnZoomOut.Image = Properties.Resources.zoomout;
	this.btnZoomOut.Location = new System.Drawing.Point(4, 13);
	this.btnZoomOut.Name = "btnZoomOut";
	this.btnZoomOut.Size = new System.Drawing.Size(28, 28);
	this.btnZoomOut.TabIndex = 30;
	this.btnZoomOut.UseVisualStyleBackColor = true;
	this.btnZoomOut.Click += new System.EventHandler(this.bZoomOut_Click);
	// 
	// btnZoomIn
	// 
	this.btnZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnZoomIn.FlatAppearance.BorderSize = 0;
	this.btnZoomIn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnZoomIn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnZoomIn.Image = Properties.Resources.zoomin;
	this.btnZoomIn.Location = new System.Drawing.Point(34, 13);
	this.btnZoomIn.Name = "btnZoomIn";
	this.btnZoomIn.Size = new System.Drawing.Size(28, 28);
	this.btnZoomIn.TabIndex = 31;
	this.btnZoomIn.UseVisualStyleBackColor = true;
	this.btnZoomIn.Click += new System.EventHandler(this.bZoomIn_Click);
	// 
	// cmbScale
	// 
	this.cmbScale.Cursor = System.Windows.Forms.Cursors.Default;
	this.cmbScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.cmbScale.FormattingEnabled = true;
	this.cmbScale.Location = new System.Drawing.Point(76, 17);
	this.cmbScale.Name = "cmbScale";
	this.cmbScale.Size = new System.Drawing.Size(46, 24);
	this.cmbScale.TabIndex = 34;
	this.cmbScale.SelectedIndexChanged += new System.EventHandler(this.cmbScale_SelectedIndexChanged);
	this.cmbScale.Leave += new System.EventHandler(this.cmbScale_Leave);
	this.cmbScale.Enter += new System.EventHandler(this.cmbScale_Enter);
	this.cmbScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbScale_KeyPress);
	// 
	// btnFitPage
	// 
	this.btnFitPage.Appearance = System.Windows.Forms.Appearance.Button;
	this.btnFitPage.AutoEllipsis = true;
	this.btnFitPage.BackColor = System.Drawing.SystemColors.Control;
	this.btnFitPage.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnFitPage.FlatAppearance.BorderSize = 0;
	this.btnFitPage.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
	this.btnFitPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnFitPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnFitPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnFitPage.Image = Properties.Resources.fitpage;
	this.btnFitPage.Location = new System.Drawing.Point(187, 13);
	this.btnFitPage.Name = "btnFitPage";
	this.btnFitPage.Size = new System.Drawing.Size(28, 28);
	this.btnFitPage.TabIndex = 33;
	this.btnFitPage.UseVisualStyleBackColor = false;
	this.btnFitPage.Click += new System.EventHandler(this.btnFitPage_Click);
	// 
	// btnFitWidth
	// 
	this.btnFitWidth.Appearance = System.Windows.Forms.Appearance.Button;
	this.btnFitWidth.AutoEllipsis = true;
	this.btnFitWidth.BackColor = System.Drawing.SystemColors.Control;
	this.btnFitWidth.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnFitWidth.FlatAppearance.BorderSize = 0;
	this.btnFitWidth.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
	this.btnFitWidth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnFitWidth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnFitWidth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnFitWidth.Image = Properties.Resources.fitwidth;
	this.btnFitWidth.Location = new System.Drawing.Point(156, 13);
	this.btnFitWidth.Name = "btnFitWidth";
	this.btnFitWidth.Size = new System.Drawing.Size(28, 28);
	this.btnFitWidth.TabIndex = 32;
	this.btnFitWidth.UseVisualStyleBackColor = false;
	this.btnFitWidth.Click += new System.EventHandler(this.btnFitWidth_Click);
	// 
	// groupBox1
	// 
	this.groupBox1.Controls.Add(this.btnLandDoc);
	this.groupBox1.Controls.Add(this.btnPortDoc);
	this.groupBox1.Location = new System.Drawing.Point(167, 2);
	this.groupBox1.Name = "groupBox1";
	this.groupBox1.Size = new System.Drawing.Size(71, 49);
	this.groupBox1.TabIndex = 35;
	this.groupBox1.TabStop = false;
	// 
	// btnLandDoc
	// 
	this.btnLandDoc.Appearance = System.Windows.Forms.Appearance.Button;
	this.btnLandDoc.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnLandDoc.FlatAppearance.BorderSize = 0;
	this.btnLandDoc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
	this.btnLandDoc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnLandDoc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnLandDoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnLandDoc.Image = Properties.Resources.landscape;
	this.btnLandDoc.Location = new System.Drawing.Point(36, 13);
	this.btnLandDoc.Name = "btnLandDoc";
	this.btnLandDoc.Size = new System.Drawing.Size(28, 28);
	this.btnLandDoc.TabIndex = 21;
	this.btnLandDoc.UseVisualStyleBackColor = true;
	this.btnLandDoc.Click += new System.EventHandler(this.bLandDoc_Click);
	// 
	// btnPortDoc
	// 
	this.btnPortDoc.Appearance = System.Windows.Forms.Appearance.Button;
	this.btnPortDoc.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnPortDoc.FlatAppearance.BorderSize = 0;
	this.btnPortDoc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
	this.btnPortDoc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnPortDoc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnPortDoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnPortDoc.Image = Properties.Resources.portrait;
	this.btnPortDoc.Location = new System.Drawing.Point(6, 13);
	this.btnPortDoc.Name = "btnPortDoc";
	this.btnPortDoc.Size = new System.Drawing.Size(28, 28);
	this.btnPortDoc.TabIndex = 27;
	this.btnPortDoc.UseVisualStyleBackColor = true;
	this.btnPortDoc.Click += new System.EventHandler(this.btnPortDoc_Click);
	// 
	// groupBox5
	// 
	this.groupBox5.Controls.Add(this.btnCustom);
	this.groupBox5.Controls.Add(this.btnSlideShow);
	this.groupBox5.Controls.Add(this.btnBrowse);
	this.groupBox5.Controls.Add(this.btnCommInd);
	this.groupBox5.Controls.Add(this.btnExit);
	this.groupBox5.Controls.Add(this.btnConfig);
	this.groupBox5.Controls.Add(this.btnInfo);
	this.groupBox5.Controls.Add(this.btnValidate);
	this.groupBox5.Location = new System.Drawing.Point(683, 2);
	this.groupBox5.Name = "groupBox5";
	this.groupBox5.Size = new System.Drawing.Size(245, 49);
	this.groupBox5.TabIndex = 39;
	this.groupBox5.TabStop = false;
	// 
	// btnCustom
	// 
	this.btnCustom.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnCustom.FlatAppearance.BorderSize = 0;
	this.btnCustom.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnCustom.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnCustom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnCustom.Image = Properties.Resources.view_icon;
	this.btnCustom.Location = new System.Drawing.Point(64, 13);
	this.btnCustom.Name = "btnCustom";
	this.btnCustom.Size = new System.Drawing.Size(28, 28);
	this.btnCustom.TabIndex = 42;
	this.btnCustom.UseVisualStyleBackColor = true;
	this.btnCustom.Click += new System.EventHandler(this.btnCust_Click);
	// 
	// btnSlideShow
	// 
	this.btnSlideShow.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnSlideShow.FlatAppearance.BorderSize = 0;
	this.btnSlideShow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnSlideShow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnSlideShow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnSlideShow.Image = Properties.Resources.digikam;
	this.btnSlideShow.Location = new System.Drawing.Point(34, 13);
	this.btnSlideShow.Name = "btnSlideShow";
	this.btnSlideShow.Size = new System.Drawing.Size(28, 28);
	this.btnSlideShow.TabIndex = 41;
	this.btnSlideShow.UseVisualStyleBackColor = true;
	this.btnSlideShow.Click += new System.EventHandler(this.btnSlideShow_Click);
	// 
	// btnBrowse
	// 
	this.btnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnBrowse.FlatAppearance.BorderSize = 0;
	this.btnBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnBrowse.Image = Properties.Resources.browser;
	this.btnBrowse.Location = new System.Drawing.Point(94, 13);
	this.btnBrowse.Name = "btnBrowse";
	this.btnBrowse.Size = new System.Drawing.Size(28, 28);
	this.btnBrowse.TabIndex = 40;
	this.btnBrowse.UseVisualStyleBackColor = true;
	this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
	// 
	// btnCommInd
	// 
	this.btnCommInd.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnCommInd.FlatAppearance.BorderSize = 0;
	this.btnCommInd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnCommInd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnCommInd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnCommInd.Image = Properties.Resources.indeximg;
	this.btnCommInd.Location = new System.Drawing.Point(4, 13);
	this.btnCommInd.Name = "btnCommInd";
	this.btnCommInd.Size = new System.Drawing.Size(28, 28);
	this.btnCommInd.TabIndex = 39;
	this.btnCommInd.UseVisualStyleBackColor = true;
	this.btnCommInd.Click += new System.EventHandler(this.btnCommInd_Click);
	// 
	// btnExit
	// 
	this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnExit.FlatAppearance.BorderSize = 0;
	this.btnExit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnExit.Image = Properties.Resources.exit;
	this.btnExit.Location = new System.Drawing.Point(184, 13);
	this.btnExit.Name = "btnExit";
	this.btnExit.Size = new System.Drawing.Size(28, 28);
	this.btnExit.TabIndex = 38;
	this.btnExit.UseVisualStyleBackColor = true;
	this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
	// 
	// btnConfig
	// 
	this.btnConfig.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnConfig.FlatAppearance.BorderSize = 0;
	this.btnConfig.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnConfig.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnConfig.Image = Properties.Resources.configure;
	this.btnConfig.Location = new System.Drawing.Point(124, 13);
	this.btnConfig.Name = "btnConfig";
	this.btnConfig.Size = new System.Drawing.Size(28, 28);
	this.btnConfig.TabIndex = 35;
	this.btnConfig.UseVisualStyleBackColor = true;
	this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
	// 
	// btnInfo
	// 
	this.btnInfo.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnInfo.FlatAppearance.BorderSize = 0;
	this.btnInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnInfo.Image = Properties.Resources.info;
	this.btnInfo.Location = new System.Drawing.Point(154, 13);
	this.btnInfo.Name = "btnInfo";
	this.btnInfo.Size = new System.Drawing.Size(28, 28);
	this.btnInfo.TabIndex = 34;
	this.btnInfo.UseVisualStyleBackColor = true;
	this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
	// 
	// groupBox2
	// 
	this.groupBox2.Controls.Add(this.btnPrintSign);
	this.groupBox2.Controls.Add(this.btnSaveFile);
	this.groupBox2.Controls.Add(this.btnPrintUnsign);
	this.groupBox2.Controls.Add(this.btnSendToVPad);
	this.groupBox2.Controls.Add(this.btnLoadFile);
	this.groupBox2.Location = new System.Drawing.Point(3, 2);
	this.groupBox2.Name = "groupBox2";
	this.groupBox2.Size = new System.Drawing.Size(159, 49);
	this.groupBox2.TabIndex = 36;
	this.groupBox2.TabStop = false;
	// 
	// btnPrintSign
	// 
	this.btnPrintSign.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnPrintSign.FlatAppearance.BorderSize = 0;
	this.btnPrintSign.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnPrintSign.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnPrintSign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnPrintSign.Image = Properties.Resources.filequickprint;
	this.btnPrintSign.Location = new System.Drawing.Point(64, 13);
	this.btnPrintSign.Margin = new System.Windows.Forms.Padding(4);
	this.btnPrintSign.Name = "btnPrintSign";
	this.btnPrintSign.Size = new System.Drawing.Size(28, 28);
	this.btnPrintSign.TabIndex = 6;
	this.btnPrintSign.UseVisualStyleBackColor = true;
	this.btnPrintSign.Click += new System.EventHandler(this.btnPrintSign_Click);
	// 
	// btnSaveFile
	// 
	this.btnSaveFile.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnSaveFile.FlatAppearance.BorderSize = 0;
	this.btnSaveFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnSaveFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnSaveFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnSaveFile.Image = Properties.Resources.accept2;
	this.btnSaveFile.Location = new System.Drawing.Point(4, 13);
	this.btnSaveFile.Margin = new System.Windows.Forms.Padding(4);
	this.btnSaveFile.Name = "btnSaveFile";
	this.btnSaveFile.Size = new System.Drawing.Size(28, 28);
	this.btnSaveFile.TabIndex = 3;
	this.btnSaveFile.UseVisualStyleBackColor = true;
	this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
	// 
	//
	// btnSendToVPad
	//
	this.btnSendToVPad.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnSendToVPad.FlatAppearance.BorderSize = 0;
	this.btnSendToVPad.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnSendToVPad.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnSendToVPad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnSendToVPad.Image = global::VpDocMon.Properties.Resources.tool_clipboard;
	this.btnSendToVPad.Location = new System.Drawing.Point(40, 13);
	this.btnSendToVPad.Margin = new System.Windows.Forms.Padding(4);
	this.btnSendToVPad.Name = "btnSendToVPad";
	this.btnSendToVPad.Size = new System.Drawing.Size(28, 28);
	this.btnSendToVPad.TabIndex = 4;
	this.btnSendToVPad.UseVisualStyleBackColor = true;
	this.btnSendToVPad.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnSendToVPad_MouseClick);
	//
	// btnLoadFile
	//
	this.btnLoadFile.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnLoadFile.FlatAppearance.BorderSize = 0;
	this.btnLoadFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnLoadFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnLoadFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnLoadFile.Image = global::VpDocMon.Properties.Resources.folder_cyan;
	this.btnLoadFile.Location = new System.Drawing.Point(4, 13);
	this.btnLoadFile.Margin = new System.Windows.Forms.Padding(4);
	this.btnLoadFile.Name = "btnLoadFile";
	this.btnLoadFile.Size = new System.Drawing.Size(28, 28);
	this.btnLoadFile.TabIndex = 3;
	this.btnLoadFile.UseVisualStyleBackColor = true;
	this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
	// 
	//
	// btnValidate
	//
	this.btnValidate.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnValidate.FlatAppearance.BorderSize = 0;
	this.btnValidate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnValidate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnValidate.Image = global::VpDocMon.Properties.Resources.apply1;
	this.btnValidate.Location = new System.Drawing.Point(10, 13);
	this.btnValidate.Name = "btnValidate";
	this.btnValidate.Size = new System.Drawing.Size(28, 28);
	this.btnValidate.TabIndex = 44;
	this.btnValidate.UseVisualStyleBackColor = true;
	this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
	// 
	// btnPrintUnsign
	// 
	this.btnPrintUnsign.Cursor = System.Windows.Forms.Cursors.Hand;
	this.btnPrintUnsign.FlatAppearance.BorderSize = 0;
	this.btnPrintUnsign.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
	this.btnPrintUnsign.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
	this.btnPrintUnsign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	this.btnPrintUnsign.Image = Properties.Resources.fileprint;
	this.btnPrintUnsign.Location = new System.Drawing.Point(34, 13);
	this.btnPrintUnsign.Margin = new System.Windows.Forms.Padding(4);
	this.btnPrintUnsign.Name = "btnPrintUnsign";
	this.btnPrintUnsign.Size = new System.Drawing.Size(28, 28);
	this.btnPrintUnsign.TabIndex = 1;
	this.btnPrintUnsign.UseVisualStyleBackColor = true;
	this.btnPrintUnsign.Click += new System.EventHandler(this.btnPrintUnsign_Click);
	// 
	// splitContainer3
	// 
	this.splitContainer3.BackColor = System.Drawing.SystemColors.Control;
	this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
	this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
	this.splitContainer3.IsSplitterFixed = true;
	this.splitContainer3.Location = new System.Drawing.Point(0, 0);
	this.splitContainer3.Name = "splitContainer3";
	this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
	this.splitContainer3.Panel1.Controls.Add(this.groupBox2);
	this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
	this.splitContainer3.Panel1.Controls.Add(this.groupBox5);
	this.splitContainer3.Panel1.Controls.Add(this.groupBox4);
	this.splitContainer3.Panel1.Controls.Add(this.groupBox3);
	this.splitContainer3.Panel2.Controls.Add(this.splitContainer1);
	this.splitContainer3.Size = new System.Drawing.Size(1044, 516);
	this.splitContainer3.SplitterDistance = 55;
	this.splitContainer3.TabIndex = 41;
	// 
	// splitContainer4
	// 
	this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
	this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
	this.splitContainer4.IsSplitterFixed = true;
	this.splitContainer4.Location = new System.Drawing.Point(0, 0);
	this.splitContainer4.Name = "splitContainer4";
	this.splitContainer4.Panel1.Controls.Add(this.groupBox6);
	this.splitContainer4.Panel1Collapsed = true;
	this.splitContainer4.Panel1MinSize = 110;
	this.splitContainer4.Panel2.Controls.Add(this.splitContainer3);
	this.splitContainer4.Panel2MinSize = 110;
	this.splitContainer4.Size = new System.Drawing.Size(1044, 516);
	this.splitContainer4.SplitterDistance = 110;
	this.splitContainer4.TabIndex = 42;
	// 
	// groupBox6
	// 
	this.groupBox6.Location = new System.Drawing.Point(3, 13);
	this.groupBox6.Name = "groupBox6";
	this.groupBox6.Size = new System.Drawing.Size(98, 404);
	this.groupBox6.TabIndex = 0;
	this.groupBox6.TabStop = false;
	this.groupBox6.Text = "Toolbox";
	// 
	// MainForm
	// 
	this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.ClientSize = new System.Drawing.Size(1044, 516);
	this.Controls.Add(this.splitContainer4);
	this.DoubleBuffered = true;
	this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
	this.KeyPreview = true;
	this.Margin = new System.Windows.Forms.Padding(4);
	this.Name = "MainForm";
	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
	this.Text = "VPort Document Monitor";
	this.Load += new System.EventHandler(this.MainForm_Load);
	this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
	this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
	this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
	this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
	this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
	this.splitContainer1.Panel1.ResumeLayout(false);
	this.splitContainer1.Panel1.PerformLayout();
	this.splitContainer1.Panel2.ResumeLayout(false);
	this.splitContainer1.ResumeLayout(false);
	this.splitContainer2.Panel1.ResumeLayout(false);
	this.splitContainer2.Panel1.PerformLayout();
	this.splitContainer2.Panel2.ResumeLayout(false);
	this.splitContainer2.Panel2.PerformLayout();
	this.splitContainer2.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.pictBoxTop)).EndInit();
	this.csMenu.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.pictBoxBottom)).EndInit();
	((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
	this.groupBox3.ResumeLayout(false);
	this.groupBox3.PerformLayout();
	this.groupBox4.ResumeLayout(false);
	this.groupBox4.PerformLayout();
	this.groupBox1.ResumeLayout(false);
	this.groupBox5.ResumeLayout(false);
	this.groupBox2.ResumeLayout(false);
	this.splitContainer3.Panel1.ResumeLayout(false);
	this.splitContainer3.Panel2.ResumeLayout(false);
	this.splitContainer3.ResumeLayout(false);
	this.splitContainer4.Panel1.ResumeLayout(false);
	this.splitContainer4.Panel2.ResumeLayout(false);
	this.splitContainer4.ResumeLayout(false);
	this.ResumeLayout(false);
    }

}
}
