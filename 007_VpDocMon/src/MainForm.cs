using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;


using FreeImageAPI;
using FreeImageAPI.Metadata;
using FreeImageAPI.Metadata.Tags;
using FreeImageAPI.Plugins;
using VR.PrintPreview;

namespace VpDocMon
{
    public partial class MainForm : Form, IMessageFilter
    {

        #region Variables and constants
        const int SET_PG_NUM = 37;
        const int SET_FIRST_PAGE = 38;
        const int SET_LAST_PAGE = 39;
        const int SET_NEXT_PAGE = 43;
        const int SET_PREV_PAGE = 44;
        const int CANCEL_DOC = 51;
        const int UNDO_SIGN = 61;
        const int CUR_DOC = 62;
        const int SCROLL_THICKNESS = 16;
        const int CAP_THICKNESS = 16;
        const int WM_KEYDOWN = 0x0100;
        const int WM_KEYUP = 0x0101;
        const int WM_LEFTMOUSEDOWN = 0x0201;
        const int WM_LEFTMOUSEUP = 0x0202;
        const int WM_LEFTMOUSEDBL = 0x0203;
        static string ImageFileName = "";
        public static FormState formState = new FormState();

        System.ComponentModel.IContainer components = null;
        bool bMouseUp = true;
        bool bDocLoaded = false;
        int iPage;
        int iOfPages;
        int iPageNum = 0;
        int iTotalPages = 0;
        int iFormWidthDelta = 0;
        static MainForm MyForm;

        public int ImageSizePercent = 100;

        string sTempFile;
        Rectangle DestRectangle;
        Rectangle SrcRectangle;
        Shape newshape;
        Color RectColor;
        MarkSign myMark;
        Image tempImage;
        int PageCountPrint;
        int iCurPagePrint;

        Size PicImageSize;
        Size PageImageSize;
        int iLogMax = 1000;
        FreeImageBitmap MyFibTop;
        FreeImageBitmap MyFibBottom;
        FreeImageBitmap fibSave;
        FIMEMORY fiStream = FIMEMORY.Zero;
        byte[] MyArr = null;
        PageSetupDialog PageSetupDialog1;
        FIBITMAP fbmp;
        FIMULTIBITMAP fmb;
        internal EnhancedPrintPreviewDialog NewPreview;
        PrintDocument PreviewDoc;
        bool bEndOfPrint = false;
        ListBox ListBox1;

        string sInitFolder;
        ProgState MyState;
        public enum ProgState { START, STARTMAX, SHOW_START_FIT_PAGE, START_CLN, START_NORM, IDLE }
        ScreenState ScrState;
        public enum ScreenState { NORMAL, FIT_PAGE, FIT_WIDTH }
        public enum LogLevel { DEBUG, INFO, WARN, ERROR }
        #endregion

        #region Constructor
        public MainForm()
        {
            string fName = Common.AdvFolder + @"browse.xml";


            
            try
            {
                
                WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " MainForm entry");
                InitializeComponent();
                Application.AddMessageFilter(this);
                PageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
                ListBox1 = new System.Windows.Forms.ListBox();
                PreviewDoc = new System.Drawing.Printing.PrintDocument();
                InitializePrintPreviewDialog();


                sInitFolder = Properties.Settings.Default.InitFolder;
                if (sInitFolder.Length == 0)
                    sInitFolder = AppDomain.CurrentDomain.BaseDirectory;

                MyArr = new byte[1];

                Common.ConfigInit();
                Common.SetButtons();
                SetToolbars();

                SetButtonsDisabled();
                BuildToolbars();
                splitContainer2.Visible = false;
                MyState = ProgState.START;
                ScrState = ScreenState.NORMAL;
                RectColor = Color.Black;
                myMark = new MarkSign(this);

                ToolTip Tip1 = new ToolTip();
                Tip1.SetToolTip(this.btnPrev, "Previous page");
                Tip1.SetToolTip(this.btnNext, "Next page");
                Tip1.SetToolTip(this.btnLandDoc, "Set landscape mode");
                Tip1.SetToolTip(this.btnPortDoc, "Set portrait mode");
                Tip1.SetToolTip(this.btnZoomOut, "Zoom Out");
                Tip1.SetToolTip(this.btnZoomIn, "Zoom In");
                Tip1.SetToolTip(this.btnInfo, "Show information");
                Tip1.SetToolTip(this.btnValidate, "Validate document");
                Tip1.SetToolTip(this.btnExit, "Exit program");
                Tip1.SetToolTip(this.btnFitPage, "Fit page");
                Tip1.SetToolTip(this.btnFitWidth, "Fit width");
                Tip1.SetToolTip(this.btnLoadFile, "Load document");
                Tip1.SetToolTip(this.btnSendToVPad, "Send document to VPad");

                if (Common.WinSize == Common.WindState.MAXUMIZED)
                {
                    WindowState = FormWindowState.Maximized;
                    MyState = ProgState.STARTMAX;
                }
                else if (Common.WinSize == Common.WindState.CLIENT)
                {
                    MyState = ProgState.START_CLN;
                    pictBox.Size = new System.Drawing.Size(Common.BmpHeight, Common.BmpWidth);
                    PicImageSize = pictBox.Size;
                    Size = new Size(Width, System.Windows.Forms.Screen.GetWorkingArea(this).Height);
                }
                else if (Common.WinSize == Common.WindState.NORMAL)
                {
                    WindowState = FormWindowState.Normal;
                    MyState = ProgState.START_NORM;
                }

                if (Common.WinSize == Common.WindState.CLIENT)
                {
                    if (Common.bIsToolbarShown)
                    {
                        if (Common.bIsLeftSideToolbar)
                        {
                            Width = (Height * 3 / 4) + 110;
                        }
                        else
                        {
                            Width = Height * 3 / 4;
                            if (Width < (groupBox5.Location.X + groupBox5.Width + 10)) Width = groupBox5.Location.X + groupBox5.Width + 10;
                        }
                    }
                    else
                    {
                        Width = Height * 3 / 4;
                    }
                }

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

                if (ImageFileName.Length > 0)
                {
                    if (!File.Exists(ImageFileName))
                    {
                        MessageBox.Show("Unable to find image file. Unable to continue.", "VpDocView", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        System.Environment.Exit(-2);
                    }

                    Common.bLoadFromFile = true;
                    LoadFileToMemory();
                    LoadImageFile(0);
                    pictBox.Visible = true;
                    Common.bImageLoaded = true;
                }
                else
                {
                    Common.bLoadFromFile = false;
                    FreeImageBitmap fibInit = new FreeImageBitmap(8, 10);
                    fibInit.BackgroundColor = pictBox.BackColor; ;
                    fibInit.AdjustColors(0, 0, 1, true);
                    VPadIsBusy();
                }

                Common.bInPainting = true;
                if (Common.bFitPage) btnFitPage.Checked = true; else btnFitPage.Checked = false;
                if (Common.bFitWidth) btnFitWidth.Checked = true; else btnFitWidth.Checked = false;
                if (Common.bPortPage) btnPortDoc.Checked = true; else btnPortDoc.Checked = false;
                if (Common.bLandPage) btnLandDoc.Checked = true; else btnLandDoc.Checked = false;
                SetPageState();
                Common.bInPainting = false;
                cmbScale.Text = string.Format("{0}", ImageSizePercent);
                cmbScale.Items.Add("25");
                cmbScale.Items.Add("50");
                cmbScale.Items.Add("75");
                cmbScale.Items.Add("100");
                cmbScale.Items.Add("125");
                if (!(File.Exists(Common.AdvFolder + @"comgrp.xml")&&File.Exists(AppDomain.CurrentDomain.BaseDirectory+@"VpGrpSel.exe")))
                    selectCommercialsToolStripMenuItem.Visible = false;

                vPadMenuToolStripMenuItem.Enabled = false;
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Exception {0} at {1}", e.Message, e.StackTrace));
            }
            pictBox.Focus();
            WinDLL.SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            timer1.Tick += new EventHandler(TimerEventProcessor);
            timer1.Interval = 2000;
            timer1.Enabled = true;
            timer1.Start();
        }
        #endregion

        #region Characteristics
        private bool Bitmap
        {
            get
            {
                if (!Common.bSplitPage)
                    return ((MyFibTop != null) && !MyFibTop.IsDisposed);
                return ((MyFibTop != null) && !MyFibTop.IsDisposed) && (MyFibBottom != null) && !MyFibBottom.IsDisposed;
            }
        }
        #endregion

        #region Helper functions

        private void LoadFileToMemory()
        {
            FileStream fs;
            FREE_IMAGE_FORMAT MyFormat = FreeImage.GetFIFFromFilename(ImageFileName);
            fs = new FileStream(ImageFileName, FileMode.Open, FileAccess.Read);
            if (fs == null)
            {
                MessageBox.Show(string.Format("Unable to load image file {0}. Unable to continue.", ImageFileName));
                System.Environment.Exit(-3);
            }
            fmb = FreeImage.LoadMultiBitmapFromStream(fs, MyFormat, FREE_IMAGE_LOAD_FLAGS.DEFAULT, out fiStream);
            if (fmb.IsNull)
            {
                MessageBox.Show(string.Format("Unable to store image file {0} to memory. Unable to continue.", ImageFileName));
                System.Environment.Exit(-4);
            }

            FREE_IMAGE_FORMAT FT;
            FT = FreeImage.GetFileTypeFromMemory(fiStream, 0);

            iPage = 0;
            fbmp = FreeImage.LockPage(fmb, iPage);
            fibSave = new FreeImageBitmap(FreeImage.GetBitmap(fbmp));
            iOfPages = FreeImage.GetPageCount(fmb);
            if (fibSave == null)
            {
                MessageBox.Show(string.Format("Unable to load image file {0} from memory. Unable to continue.", ImageFileName));
                System.Environment.Exit(-5);
            }

        }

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

        private static void TimerEventProcessor(object myObject, EventArgs myEventArgs)
        {
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                WinDLL.SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }


        public void MakeFullScreen()
        {
            if (!((Common.theForm.FormBorderStyle == FormBorderStyle.None) || (Common.theForm.WindowState == FormWindowState.Maximized)))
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

        public bool HandleKeys(Keys keyCode)
        {
            bool flag = true;
            switch (keyCode)
            {
                case Keys.Escape:
                    break;
                case Keys.Left:
                    break;
                case Keys.Right:
                    break;
                case Keys.Up:
                    break;
                case Keys.Down:
                    break;
                case Keys.Space:
                    break;
                default:
                    flag = false;
                    break;
            }
            return flag;


        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN)
                return HandleKeys((Keys)((int)m.WParam & 0xffff));
            return false;
        }

        private void SetPageState()
        {
            if (Common.bPortPage)
            {
                btnPortDoc.FlatAppearance.BorderSize = 1;
            }
            else
            {
                btnPortDoc.FlatAppearance.BorderSize = 0;
            }
            if (Common.bLandPage)
            {
                btnLandDoc.FlatAppearance.BorderSize = 1;
            }
            else
            {
                btnLandDoc.FlatAppearance.BorderSize = 0;
            }
        }

        private void SetFitState()
        {
            if (Common.bFitPage)
            {
                btnFitPage.FlatAppearance.BorderSize = 1;
            }
            else
            {
                btnFitPage.FlatAppearance.BorderSize = 0;
            }
            if (Common.bFitWidth)
            {
                btnFitWidth.FlatAppearance.BorderSize = 1;
            }
            else
            {
                btnFitWidth.FlatAppearance.BorderSize = 0;
            }
        }

        private void CountRequiredSizeAndShow()
        {
            AddToLog("CountRequiredSizeAndShow entry", LogLevel.DEBUG);
            Size mySize;
            Size newSiz = new Size(10, 10);
            Size wrkSiz;
            int iDelta = 0;
            float fZoomX;
            float fZoomY;
            float fZoom = 0;
            FreeImageBitmap newBitmap1 = null;
            FreeImageBitmap newBitmap2 = null;

            try
            {
                if ((PicImageSize.Width == 0) && (PicImageSize.Height == 0))
                    return;
                if (Common.bSplitPage)
                {
                    Common.bSplShown = true;
                    mySize = new Size(PicImageSize.Width, PicImageSize.Height / 2);
                }
                else
                {
                    if (Common.bLandPage)
                    {
                        mySize = new Size(PicImageSize.Height, PicImageSize.Width);
                    }
                    else
                    {
                        mySize = new Size(PicImageSize.Width, PicImageSize.Height);
                    }
                }
                if (!Common.bSplitPage) wrkSiz = splitContainer1.Panel1.Size; else wrkSiz = splitContainer2.Panel1.Size;
                fZoomX = wrkSiz.Width;
                if (splitContainer1.Panel1.VerticalScroll.Visible) fZoomX -= SCROLL_THICKNESS;
                fZoomX /= mySize.Width;
                fZoomY = wrkSiz.Height - (CAP_THICKNESS+4);
                if (splitContainer1.Panel1.HorizontalScroll.Visible) fZoomY -= SCROLL_THICKNESS;
                fZoomY /= mySize.Height;
                if (Common.bFitPage || Common.bFitWidth || Common.bSplitPage)
                {
                    if (Common.bFitPage)
                    {
                        iDelta = 0;
                        if (fZoomY > fZoomX) fZoom = fZoomX; else fZoom = fZoomY;
                    }
                    else if (Common.bFitWidth)
                    {
                        if (!Common.bSplitPage) iDelta = SCROLL_THICKNESS + SCROLL_THICKNESS / 4;
                        fZoom = fZoomX;
                    }
                    ImageSizePercent = Convert.ToInt32(fZoom * 100);
                    ImageSizePercent --;
                    PageImageSize.Width = (mySize.Width * ImageSizePercent) / 100 - iDelta;
                    PageImageSize.Height = (mySize.Height * ImageSizePercent) / 100 - iDelta;
                }
                else
                {
                    PageImageSize.Width = (mySize.Width * ImageSizePercent) / 100;
                    PageImageSize.Height = (mySize.Height * ImageSizePercent) / 100;
                }

                if (Common.bLandPage)
                {
                    newSiz.Height = PageImageSize.Width;
                    newSiz.Width = PageImageSize.Height;
                }
                else newSiz = PageImageSize;
                if (fibSave != null)
                {
                    if (!Common.bSplitPage)
                    {
                        newBitmap1 = new FreeImageBitmap(fibSave, newSiz);
                        if (Common.bLandPage) newBitmap1.Rotate(90);
                        ReplaceBitmap(newBitmap1, null);
                    }
                    else
                    {
                        newBitmap1 = new FreeImageBitmap(MyFibTop, PageImageSize);
                        newBitmap2 = new FreeImageBitmap(MyFibBottom, PageImageSize);
                        ReplaceBitmap(newBitmap1, newBitmap2);
                    }
                }
                else
                {
                    pictBox.Size = newSiz;
                }
            }
            finally
            {
                if (newBitmap1 != null) newBitmap1.Dispose();
                if (newBitmap2 != null) newBitmap2.Dispose();
            }
        }

        #endregion

        #region Main
        [STAThread]
        static void Main(string[] args)
        {



            try
            {
                bool bMsg = FreeImage.IsAvailable();
                if (!bMsg)
                {
                    MessageBox.Show("Unable to load FreeImage DLL. Unable to continue", "VpDocView", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    System.Environment.Exit(-1);
                }
                FreeImageEngine.Message += new OutputMessageFunction(FreeImageEngine_Message);
                if (args.Length > 0)
                    ImageFileName = args[0];
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                MyForm = new MainForm();
                Common.theForm = MyForm;
                SingleApplication.Run(MyForm);

                formState.Restore(MyForm);
            }
            catch(Exception e)
            {
                MessageBox.Show(string.Format("Exception {0} at {1}", e.Message, e.StackTrace));
                try
                {
                    formState.Restore(MyForm);
                }
                catch
                {

                }
            }
        }

        private static void FreeImageEngine_Message(FREE_IMAGE_FORMAT fif, string message)
        {
            if(MyForm!=null)
                MyForm.AddToLog(message, LogLevel.INFO);
        }

        private delegate void MyDelegate(bool show);
        public void SetInvalid(bool show)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " SetInvalid entry");
            pictBox.Visible = show;
            pictBox.Invalidate(true);
        }

        public void MySetInvalid(bool show)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " MySetInvalid entry");
            MyDelegate newDelegate=new MyDelegate(SetInvalid);
            object[] parms = new object[] { show };
            Invoke(newDelegate, parms);
        }

        private void ReplaceBitmap(FreeImageBitmap newBitmap1, FreeImageBitmap newBitmap2)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " ReplaceBitmap entry");
            int iLoc;
            FreeImageBitmap converted1 = null;
            FreeImageBitmap converted2 = null;
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " ReplaceBitmap entry");

            if (newBitmap1 == null || newBitmap1.IsDisposed)
            {
                AddToLog("Error in ReplaceBitmap function - new bitmap not defined", LogLevel.ERROR);
                return;
            }

           

            if (Common.bInPainting)
                return;


            try
            {
                if (Common.bSplitPage)
                {
                    if (newBitmap2 == null || newBitmap2.IsDisposed)
                    {
                        AddToLog("Error in ReplaceBitmap function - new bitmap 2 not defined", LogLevel.ERROR);
                        return;
                    }
                }
                converted1 = new FreeImageBitmap(newBitmap1);
                if (converted1.ImageType != FREE_IMAGE_TYPE.FIT_BITMAP)
                {
                    if (!converted1.ConvertType(FREE_IMAGE_TYPE.FIT_BITMAP, true))
                    {
                        AddToLog("Error in ReplaceBitmap function - unable to convert bitmap to standard type.", LogLevel.ERROR);
                        return;
                    }
                }


                if (Common.bSplitPage)
                {
                    converted2 = new FreeImageBitmap(newBitmap2);
                    if (converted2.ImageType != FREE_IMAGE_TYPE.FIT_BITMAP)
                    {
                        if (!converted2.ConvertType(FREE_IMAGE_TYPE.FIT_BITMAP, true))
                        {
                            AddToLog("Error in ReplaceBitmap function - unable to convert bitmap to standard type.", LogLevel.ERROR);
                            return;
                        }
                    }
                }
                if (!Common.bSplitPage)
                {
                    if (pictBox.Image != null)
                    {
                        pictBox.Image.Dispose();
                    }
                }
                else
                {
                    if (pictBoxTop.Image != null)
                    {
                        pictBoxTop.Image.Dispose();
                    }
                    if (pictBoxBottom.Image != null)
                    {
                        pictBoxBottom.Image.Dispose();
                    }
                }

                if (!Common.bSplitPage)
                {
                    if (pictBox.Image != null) pictBox.Image.Dispose();
                    pictBox.Image = (System.Drawing.Bitmap)converted1;
                    if (!Common.bLandPage)
                    {
                        iLoc = (splitContainer1.Panel1.Width - pictBox.Width - SCROLL_THICKNESS) / 2;
                        pictBox.Location = new Point(iLoc, 0);

                        splitContainer1.Panel1.AutoScrollMinSize = new System.Drawing.Size(converted1.Width, converted1.Height);
                    }
                    else
                    {
                        iLoc = (splitContainer1.Panel1.Width - pictBox.Width - SCROLL_THICKNESS) / 2;
                        pictBox.Location = new Point(iLoc, 0);
                        splitContainer1.Panel1.AutoScrollMinSize = new System.Drawing.Size(converted1.Width, converted1.Height);
                    }
                    UpdateBitmapInformations();
                }
                else
                {
                    pictBoxTop.Image = (System.Drawing.Bitmap)converted1;
                    splitContainer2.Panel1.AutoScrollMinSize = new System.Drawing.Size(converted1.Width, converted1.Height);
                    UpdateBitmapInformations();
                    pictBoxBottom.Image = (System.Drawing.Bitmap)converted2;
                    splitContainer2.Panel2.AutoScrollMinSize = new System.Drawing.Size(converted2.Width, converted2.Height);
                    UpdateBitmapInformations();
                }

            }
            finally
            {
            }
        }

        public void AddToLog(string Message, LogLevel lev)
        {
            try
            {
                string sMsg;
                string sLog;
                DateTime now = DateTime.Now;
                sLog = String.Format("{0:dd/MM/yyyy HH:mm:ss.fff tt}", now);
                sMsg = String.Format("{0} {1}", sLog, Message);
                while (lstLog.Items.Count > iLogMax)
                {
                    lstLog.Items.RemoveAt(0);
                }
                lstLog.Items.Add(sMsg);
                int iLogLev;
                switch (lev)
                {
                    case LogLevel.DEBUG:
                        iLogLev = 2;
                        break;
                    case LogLevel.INFO:
                        iLogLev = 3;
                        break;
                    case LogLevel.WARN:
                        iLogLev = 4;
                        break;
                    case LogLevel.ERROR:
                        iLogLev = 5;
                        break;
                    default:
                        iLogLev = 5;
                        break;
                }

            }
            catch
            { }
        }
        #endregion

        #region public functions
        public void VPadIsBusy()
        {
            btnValidate.Enabled = true;
            btnExit.Enabled = true;
            btnLoadFile.Enabled = true;
            selectCommercialsToolStripMenuItem.Enabled = false;
        }

        public void VPadIsIdle()
        {
            btnValidate.Enabled = true;
            btnExit.Enabled = true;
            btnLoadFile.Enabled = false;
            selectCommercialsToolStripMenuItem.Enabled = true;
        }
        #endregion

        #region private functions
        private void UpdateBitmapInformations()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " UpdateBitmapInformations entry");
        }

        private void LoadImageFile(int iCurPageNum)
        {
            FreeImageBitmap myBitmap;
            IntPtr myBlock = IntPtr.Zero;
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " LoadImageFile entry");
            try
            {
            if (fibSave != null)
            {
                    AddToLog("Image loaded in LoadImageFile", LogLevel.DEBUG);
                    FreeImage.UnlockPage(fmb, fbmp, false);
                    iPage = iCurPageNum;
                    fbmp = FreeImage.LockPage(fmb, iPage);
                    fibSave = new FreeImageBitmap(FreeImage.GetBitmap(fbmp));
                    iPage = iCurPageNum + 1;
                    PicImageSize = new Size(fibSave.Width, fibSave.Height);
                lblPages.Text = Convert.ToString(iOfPages);
                iPageNum = iCurPageNum;
                if (!Common.bSplitButDisabled)
                {
                        MyFibTop = fibSave.Copy(0, 0, fibSave.Width, fibSave.Height / 2);
                        MyFibBottom = fibSave.Copy(0, fibSave.Height / 2, fibSave.Width, fibSave.Height);
                    }
                    else
                        MyFibTop = fibSave.Copy(0, 0, fibSave.Width, fibSave.Height);
                    AddToLog(string.Format("File {0} loaded successfully.", ImageFileName), LogLevel.INFO);
                if (iCurPageNum == 0) btnPrev.Enabled = false; else btnPrev.Enabled = true;
                if (iCurPageNum == (iOfPages - 1)) btnNext.Enabled = false; else btnNext.Enabled = true;
            }
                myBitmap = new FreeImageBitmap(fibSave);
                SetInfo(myBitmap);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Exception {0} in function LoadImageFile at {1}", e.Message, e.StackTrace));
            }
            finally
            {

                WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " LoadImageFile exit");
            }
            iCurPageNum = 0;
            return;
        }

        private void SetInfo(FreeImageBitmap MyBit)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " SetInfo entry");
            if (Common.bLoadFromFile)
            {
                lblPages.Text = string.Format("/ {0}", iOfPages);
                txtCurPage.Text = Convert.ToString(iPageNum + 1);
            }
            else
            {
                lblPages.Text = string.Format("/ {0}", iOfPages);
                txtCurPage.Text = Convert.ToString(iPageNum + 1);
            }
            AddToLog("SetInfo 2", LogLevel.DEBUG);
            iTotalPages = iOfPages;
        }

        private void bLoadImage_Click(object sender, EventArgs e)
        {
            FreeImageBitmap temBitmap1 = new FreeImageBitmap(MyFibTop);
            FreeImageBitmap temBitmap2 = new FreeImageBitmap(MyFibBottom);
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " bLoadImage_Click entry");
            if (Bitmap)
            {
                try
                {
                    if (Common.bLoadFromFile)
                    {
                        splitContainer1.Panel1.SuspendLayout();
                        splitContainer2.Panel1.SuspendLayout();
                        splitContainer2.Panel2.SuspendLayout();
                        Common.bInPainting = true;
                        txtCurPage.Text = Convert.ToString(iPageNum + 1);
                        Common.bInPainting = false;
                        if (ImageFileName.Length > 0)
                        {
                            LoadImageFile(iPageNum);
                            if (!Common.bSplitPage) ReplaceBitmap(temBitmap1, null); else ReplaceBitmap(temBitmap1, temBitmap2);
                        }
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    AddToLog("Error in function ChangeCurrentPage - unable to change frame", LogLevel.ERROR);
                }
            }
        }

        private void MakeNext()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnNext_Click entry");
            if (Common.bLoadFromFile)
            {
                splitContainer1.Panel1.SuspendLayout();
                splitContainer2.Panel1.SuspendLayout();
                splitContainer2.Panel2.SuspendLayout();
                if (iPageNum < (iOfPages - 1)) iPageNum = iPageNum + 1;
                Common.bInPainting = true;
                txtCurPage.Text = Convert.ToString(iPageNum + 1);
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

        private void btnNext_Click(object sender, EventArgs e)
        {
            AddToLog("Button Next clicked", LogLevel.DEBUG);
            MakeNext();
        }

        private void MakePrev()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnPrev_Click entry");
            if (Common.bLoadFromFile)
            {
                splitContainer1.Panel1.SuspendLayout();
                splitContainer2.Panel1.SuspendLayout();
                splitContainer2.Panel2.SuspendLayout();
                if (iPageNum > 0) iPageNum = iPageNum - 1;
                Common.bInPainting = true;
                txtCurPage.Text = Convert.ToString(iPageNum + 1);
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

        private void btnPrev_Click(object sender, EventArgs e)
        {
            MakePrev();
        }

        private void MakeFirst()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnFirstPage_Click entry");
            iPageNum = 0;
            Common.bInPainting = true;
            txtCurPage.Text = Convert.ToString(iPageNum + 1);
            Common.bInPainting = false;

            if (ImageFileName.Length > 0)
            {
                LoadImageFile(iPageNum);
            }


            CountRequiredSizeAndShow();
        }

        private void btnFirstPage_Click(object sender, EventArgs e)
        {
            MakeFirst();
        }

        private void MakeLast()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnLastPage_Click entry");
            iPageNum = iOfPages - 1;
            Common.bInPainting = true;
            txtCurPage.Text = Convert.ToString(iPageNum + 1);
            Common.bInPainting = false;
            if (ImageFileName.Length > 0)
            {
                LoadImageFile(iPageNum);
            }

            CountRequiredSizeAndShow();
        }

        private void btnLastPage_Click(object sender, EventArgs e)
        {
            MakeLast();
        }


        private void btnPortDoc_Click(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnPortDoc_Click entry");
            bool bWasSplit = false;
            if (Common.bPortPage) return;
            if (Common.bSplitPage)
            {
                Common.bSplitPage = false;
                bWasSplit = true;
            }
            Common.bLandPage = false;
            Common.bPortPage = true;
            SetPortrait();
            if (bWasSplit) ShowPanels();
            MyForm.Focus();
        }

        private void bLandDoc_Click(object sender, EventArgs e)
        {
            bool bWasSplit = false;
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " bLandDoc_Click entry");
            if (Common.bLandPage) return;
            if (Common.bSplitPage)
            {
                Common.bSplitPage = false;
                bWasSplit = true;
            }
            Common.bPortPage = false;
            Common.bLandPage = true;
            SetLandscape();
            if (bWasSplit) ShowPanels();
        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            FreeImageBitmap temBitmap1 = null;
            FreeImageBitmap temBitmap2 = null;
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnOpen_Click entry");
            ofd.InitialDirectory = sInitFolder;

            ofd.Filter = "Document Files|*.tif";
            ofd.Title = "Select a Document File";

            FreeImageBitmap myBitmap;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ImageFileName = ofd.FileName;
                Common.bLoadFromFile = true;
                System.IO.FileInfo FI = new System.IO.FileInfo(ImageFileName);
                sInitFolder=FI.Directory.FullName;
                Properties.Settings.Default.InitFolder = sInitFolder;
                Properties.Settings.Default.Save();
                LoadFileToMemory();
                LoadImageFile(0);
                CountRequiredSizeAndShow();

            }

        }

#pragma warning restore 612, 618
        private void SetPictureSize()
        {
            float fTemp;
            Size newSize;
            FreeImageBitmap newBitmap1 = null;
            FreeImageBitmap newBitmap2 = null;
            if (MyFibTop == null) return;
            newBitmap1 = new FreeImageBitmap(MyFibTop);
            if (Common.bSplitPage) newBitmap2 = new FreeImageBitmap(MyFibBottom);
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " SetPictureSize entry");
            if (Bitmap)
            {
                if (Common.bSplitPage) newSize = new Size(PicImageSize.Width, PicImageSize.Height / 2); else { if (Common.bLandPage) newSize = new Size(PicImageSize.Height, PicImageSize.Width); else newSize = PicImageSize; }
                fTemp = ImageSizePercent;
                fTemp /= 100;
                fTemp *= newSize.Height;
                newSize.Height = Convert.ToInt32(fTemp);
                fTemp = ImageSizePercent;
                fTemp /= 100;
                fTemp *= newSize.Width;
                newSize.Width = Convert.ToInt32(fTemp);
                if (!Common.bLandPage) splitContainer1.Panel1.AutoScrollMinSize = new System.Drawing.Size(newSize.Width, newSize.Height); else splitContainer1.Panel1.AutoScrollMinSize = new System.Drawing.Size(newSize.Height, newSize.Width);
                newBitmap1.Rescale(newSize, FREE_IMAGE_FILTER.FILTER_BICUBIC);
                if (newBitmap2 != null) newBitmap2.Rescale(newSize, FREE_IMAGE_FILTER.FILTER_BICUBIC);
                ReplaceBitmap(newBitmap1, newBitmap2);
            }
        }

        private void bZoomOut_Click(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " bZoomOut_Click entry");
            ScrState = ScreenState.NORMAL;
            if (Bitmap)
            {
                Common.bFitPage = false;
                Common.bFitWidth = false;
                btnFitPage.Checked = false;
                btnFitWidth.Checked = false;
                SetFitState();
                splitContainer1.Panel1.SuspendLayout();
                splitContainer2.Panel1.SuspendLayout();
                splitContainer2.Panel2.SuspendLayout();

                ImageSizePercent = ImageSizePercent - 10;
                if (ImageSizePercent <= 0) ImageSizePercent = 10;
                Common.bInPainting = true;
                cmbScale.Text = string.Format("{0}", ImageSizePercent);

                Common.bInPainting = false;
                CountRequiredSizeAndShow();
                splitContainer1.Panel1.ResumeLayout();
                splitContainer2.Panel1.ResumeLayout();
                splitContainer2.Panel2.ResumeLayout();
            }
        }

        private void bZoomIn_Click(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " bZoomIn_Click entry");
            ScrState = ScreenState.NORMAL;

            if (Bitmap)
            {
                Common.bFitPage = false;
                Common.bFitWidth = false;
                btnFitWidth.Checked = false;
                btnFitPage.Checked = false;
                SetFitState();
                splitContainer1.Panel1.SuspendLayout();
                splitContainer2.Panel1.SuspendLayout();
                splitContainer2.Panel2.SuspendLayout();

                ImageSizePercent = ImageSizePercent + 10;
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

        private void FitWidth()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " FitWidth entry");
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
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " FitPage entry");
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

        private void btnFitWidth_Click(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnFitWidth_Click entry");
            if (!Common.bFitWidth)
            {
                Common.bFitWidth = true;
                Common.bFitPage = false;
                FitWidth();
            }
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " MainForm_SizeChanged entry");
            if (MyState == ProgState.STARTMAX)
            {
                if (MyForm.WindowState == FormWindowState.Maximized)
                {

                    MyState = ProgState.SHOW_START_FIT_PAGE;
                    splitContainer1.Width = this.Width - 16 - splitContainer1.Margin.Horizontal * 2;
                    splitContainer1.Height = this.Height - 16 - splitContainer1.Margin.Vertical * 2;
                }
            }else if (MyState == ProgState.START_NORM)
            {
                if (WindowState == FormWindowState.Normal)
                {
                    MyState = ProgState.SHOW_START_FIT_PAGE;
                    splitContainer1.Width = this.Width - 16 - splitContainer1.Margin.Horizontal * 2;
                    splitContainer1.Height = this.Height - 16 - splitContainer1.Margin.Vertical * 2;
                }
            }
            else if (MyState == ProgState.START_CLN)
            {
                if (WindowState == FormWindowState.Normal)
                {
                    CenterToScreen();
                    MyState = ProgState.SHOW_START_FIT_PAGE;
                    splitContainer1.Width = this.Width - 16 - splitContainer1.Margin.Horizontal * 2;
                    splitContainer1.Height = this.Height - 16 - splitContainer1.Margin.Vertical * 2;
                }
            }
            CountRequiredSizeAndShow();
        }


        void ShowPanels()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " ShowPanels entry");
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

        void SetSplit()
        {
            bool temp = !Common.bSplShown;

            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " SetSplit entry");
            splitContainer2.Panel1.SuspendLayout();
            if (btnPortDoc.Checked) btnPortDoc.Checked = false;
            if (btnLandDoc.Checked) btnLandDoc.Checked = false;
            if (temp) ShowPanels();
            SetPageState();
            CountRequiredSizeAndShow();
            Common.bInPainting = true;
            cmbScale.Text = string.Format("{0}", ImageSizePercent);
            Common.bInPainting = false;
            if (!temp) ShowPanels();
        }

        void SetLandscape()
        {
            bool temp = false;
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " SetLandscape entry");
            splitContainer2.Panel1.SuspendLayout();
            if (btnPortDoc.Checked) btnPortDoc.Checked = false;
            if (Common.bSplitPage)
            {
                Common.bSplitPage = false;
                temp = true;
            }
            SetPageState();
            CountRequiredSizeAndShow();
            Common.bInPainting = true;
            cmbScale.Text = string.Format("{0}", ImageSizePercent);
            Common.bInPainting = false;
            if (temp) ShowPanels();
        }

        void SetPortrait()
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " SetPortrait entry");
            if (btnLandDoc.Checked) btnLandDoc.Checked = false;
            SetPageState();
            CountRequiredSizeAndShow();
            Common.bInPainting = true;
            cmbScale.Text = string.Format("{0}", ImageSizePercent);
            Common.bInPainting = false;
        }



        private void splitContainer1_Panel1_ClientSizeChanged(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " splitContainer1_Panel1_ClientSizeChanged entry");
            if (!Common.bImageLoaded)
                return;
            if (MyState == ProgState.SHOW_START_FIT_PAGE)
            {
                FitPage();
                MyState = ProgState.IDLE;
            }
        }

        private void splitContainer1_Panel2_ClientSizeChanged(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " splitContainer1_Panel2_ClientSizeChanged entry");
            lstLog.Width = splitContainer1.Panel2.Width - SCROLL_THICKNESS;
            lstLog.Height = splitContainer1.Panel2.Height;
        }

        private void txtCurPage_TextChanged(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " txtCurPage_TextChanged entry");
            if (Common.bInPainting) return;
            if (Common.bLoadFromFile)
            {
                splitContainer1.Panel1.SuspendLayout();
                splitContainer2.Panel1.SuspendLayout();
                splitContainer2.Panel2.SuspendLayout();
                splitContainer2.Panel1.ResumeLayout();
                splitContainer2.Panel2.ResumeLayout();
                splitContainer1.Panel1.ResumeLayout();
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " MainForm_Load entry");
        }

        private void pictBox_MouseDown(object sender, MouseEventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " pictBox_MouseDown entry");
            Point P;
            PictureBox picBox = (PictureBox)sender;
            if (!Common.bShowShape) return;
            if (bMouseUp) bMouseUp = false; else return;
            picBox = (PictureBox)sender;
            if (e.Button == MouseButtons.Left)
            {
                myMark.SetClickOffset(e);
                P = picBox.PointToScreen(new Point(e.X, e.Y));
                if (myMark.IsWidthLimit(e.X) || myMark.IsHeightLimit(e.Y))
                {
                    myMark.SetResizing();
                    myMark.SetStartPoint(P);
                    AddToLog(string.Format("Start resizing from {0}, ({1})", P.X, P.Y), LogLevel.DEBUG);
                }
                else if (picBox.Cursor != Cursors.Arrow)
                {
                    myMark.SetDragging();
                    myMark.SetStartPoint(P);
                    AddToLog(string.Format("Start dragging from {0}, {1}", P.X, P.Y), LogLevel.DEBUG);
                }
            }
        }

        private void pictBox_MouseMove(object sender, MouseEventArgs e)
        {
            Point P;
            PictureBox picBox = (PictureBox)sender;
            P = picBox.PointToScreen(new Point(e.X, e.Y));
            if (myMark.IsDragging())
            {
                AddToLog(string.Format("Mouse moves to {0}, {1}", P.X, P.Y), LogLevel.DEBUG);
                myMark.SetMove(P);
                pictBox.Refresh();
            }
            else if (myMark.IsResizing())
            {
                AddToLog(string.Format("Mouse moves to {0}, {1}", P.X, P.Y), LogLevel.DEBUG);
                if (picBox.Cursor == Cursors.SizeNWSE)
                {
                    myMark.SetWidth(e.X);
                    myMark.SetHeight(e.Y);
                }
                else if (picBox.Cursor == Cursors.SizeNS)
                {
                    myMark.SetHeight(e.Y);
                }
                else if (picBox.Cursor == Cursors.SizeWE)
                {
                    myMark.SetWidth(e.X);
                }
                pictBox.Refresh();
            }
            else
            {
                if (myMark.IsWidthLimit(e.X) && myMark.IsHeightLimit(e.Y))
                {
                    picBox.Cursor = Cursors.SizeNWSE;
                }
                else if (myMark.IsWidthLimit(e.X) && myMark.InsideHeight(e.Y))
                {
                    picBox.Cursor = Cursors.SizeWE;
                }
                else if (myMark.IsHeightLimit(e.Y) && myMark.InsideWidth(e.X))
                {
                    picBox.Cursor = Cursors.SizeNS;
                }
                else if (myMark.InsideRectangle(e.X, e.Y))
                {
                    picBox.Cursor = Cursors.SizeAll;
                }
                else
                {
                    picBox.Cursor = Cursors.Arrow;
                }
            }

        }

        private void pictBox_MouseUp(object sender, MouseEventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " pictBox_MouseUp entry");
            if (bMouseUp) bMouseUp = true; else return;
            if (!Common.bShowShape) return;
            bMouseUp = true;
            myMark.ResetDragging();
            myMark.ResetResizing();
        }

        private void pictBox_Paint(object sender, PaintEventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " pictBox_Paint entry");
            base.OnPaint(e);
            if (Common.bVpadStateChanged)
            {
                if (Common.vsVpadState == 66)
                {
                    Common.theForm.VPadIsBusy();
                }
                else if (Common.vsVpadState == 67)
                {
                    Common.theForm.VPadIsIdle();
                }
            }
        }

        private void txtCurPage_Leave(object sender, EventArgs e)
        {
            int iTempPage=0;
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " txtCurPage_Leave entry");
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
                        iTempPage = Convert.ToInt32(txtCurPage.Text) - 1;
                    }
                    catch
                    {
                        iTempPage = 0;
                    }
                    if (iTempPage >= iOfPages || (iTempPage < 0)) txtCurPage.Text = Convert.ToString(iPage);
                    else
                    {
                        if (iOfPages == 1) return;
                        LoadImageFile(iTempPage);
                        CountRequiredSizeAndShow();
                    }
                }
            }
        }

        private void txtCurPage_Enter(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " txtCurPage_Enter entry");
            if (txtCurPage.Text.Length == 0) return;
            Common.bPageSetInProcess = true;
            Common.iCurPage = Convert.ToInt32(txtCurPage.Text);
        }

        private void txtCurPage_KeyPress(object sender, KeyPressEventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " txtCurPage_KeyPress entry");
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                Common.bPageSetInProcess = true;
                txtCurPage_Leave(sender, e);
            }
        }

        private void btnFitPage_Click(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnFitPage_Click entry");
            if (!Common.bFitPage)
            {
                Common.bFitPage = true;
                Common.bFitWidth = false;
                FitPage();
            }
        }

        private void btnLog_Click(object sender, EventArgs e)
        {
        }

        private void cmbScale_Enter(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " cmbScale_Enter entry");
            Common.bPageSetInProcess = true;
        }

        private void cmbScale_Leave(object sender, EventArgs e)
        {
            try
            {
                WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " cmbScale_Leave entry");
                int iTempImageSizePercent;
                float fTemp;
                if (Common.bPageSetInProcess)
                {
                    Common.bFitPage = false;
                    Common.bFitWidth = false;
                    btnFitPage.Checked = false;
                    btnFitWidth.Checked = false;
                    SetFitState();
                    Common.bPageSetInProcess = false;
                    ScrState = ScreenState.NORMAL;
                    fTemp = Single.Parse(cmbScale.Text);
                    iTempImageSizePercent = Convert.ToInt32(fTemp);
                    if (iTempImageSizePercent <= 200 && iTempImageSizePercent > 20)
                    {
                        ImageSizePercent = iTempImageSizePercent;
                        CountRequiredSizeAndShow();
                    }
                    else cmbScale.Text = Convert.ToString(ImageSizePercent);
                }
            }
            catch
            {
            }
        }

        private void cmbScale_KeyPress(object sender, KeyPressEventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " cmbScale_KeyPress entry");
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

        private void cmbScale_SelectedIndexChanged(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " cmbScale_SelectedIndexChanged entry");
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

        private void btnInfo_Click(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnInfo_Click entry");
            AboutBox TheBox = new AboutBox();
            TheBox.ShowDialog();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        #endregion

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {

            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " MainForm_KeyUp entry "+e.ToString());
            switch (e.KeyValue)
            {
                case 13:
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
                case 37:
                    MakeFirst();
                    e.Handled = true;
                    break;
                case 38:
                case 33:
                    MakePrev();
                    e.Handled = true;
                    break;
                case 39:
                    MakeLast();
                    e.Handled = true;
                    break;
                case 40:
                case 34:
                    MakeNext();
                    e.Handled = true;
                    break;
                case 27:
                    if (Common.bIsFullScreen)
                    {
                        Common.bIsFullScreen = false;
                        mniFullScreen.Checked = false;
                        formState.Restore(this);
                    }
                    e.Handled = true;
                    break;
                case 35:
                    break;
                case 36:
                    break;
            }

        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {

            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " MainForm_KeyDown entry " + e.ToString());
            switch (e.KeyValue)
            {
                case 37:
                    AddToLog("Left arrow key down.",LogLevel.DEBUG);
                    break;
                case 38:
                    AddToLog("You've pressed the up arrow key down.", LogLevel.DEBUG);
                    break;
                case 39:
                    AddToLog("You've pressed the right arrow key down.", LogLevel.DEBUG);
                    break;
                case 18:
                    AddToLog("You've pressed the down arrow key down.", LogLevel.DEBUG);
                    break;
            }
        }

        private void btnPrintUnsign_Click(object sender, EventArgs e)
        {

            if (!(Common.PrintSet))
            {
                MessageBox.Show("Configure Quick Print Document settings in VPort Configurator to use Quick Print feature.", "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (ImageFileName.Length == 0)
            {
                MessageBox.Show("Last unsigned file is not defined yet. Unable to print it.", "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!File.Exists(sTempFile))
            {
                MessageBox.Show(string.Format("Unable to find last unsigned file {0}. Unable to print it.", sTempFile), "VpDocMon", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            tempImage = new Bitmap(sTempFile);
            SrcRectangle = new System.Drawing.Rectangle(0, 0, tempImage.Width, tempImage.Height);
            PageCountPrint = tempImage.GetFrameCount(new System.Drawing.Imaging.FrameDimension(tempImage.FrameDimensionsList[0]));
            #region PrintTiff
            PrintDocument pd;
            pd = new PrintDocument();
            StandardPrintController sc = new StandardPrintController();
            pd.PrintPage += new PrintPageEventHandler(Doc_PrintMTiffPage);
            pd.PrintController = sc;
            bEndOfPrint = false;
            iCurPagePrint = 0;
            pd.PrinterSettings.PrinterName = Common.PrintName;
            pd.DefaultPageSettings.Landscape = false;
            pd.PrinterSettings.DefaultPageSettings.Landscape = false;
            for (int i = 0; i < PageCountPrint; i++)
            {
                tempImage.SelectActiveFrame(new System.Drawing.Imaging.FrameDimension(tempImage.FrameDimensionsList[0]), i);
                pd.Print();
            }
            while (!bEndOfPrint)
            {
                System.Threading.Thread.Sleep(10);
            }
            tempImage.Dispose();
            #endregion
        }

        public void PrintFile(string sFile)
        {
            try
            {
                tempImage = new Bitmap(sFile);
                SrcRectangle = new System.Drawing.Rectangle(0, 0, tempImage.Width, tempImage.Height);
                PageCountPrint = tempImage.GetFrameCount(new System.Drawing.Imaging.FrameDimension(tempImage.FrameDimensionsList[0]));

                sTempFile = sFile;
                #region PrintTiff
                PrintDocument pd = new PrintDocument();
                StandardPrintController sc = new StandardPrintController();

                pd.PrintPage += new PrintPageEventHandler(Doc_PrintMTiffPage);
                pd.PrintController = sc;
                bEndOfPrint = false;
                iCurPagePrint = 0;
                if (Common.PrintSet)
                {
                    pd.PrinterSettings.PrinterName = Common.PrintName;
                    pd.DefaultPageSettings.Landscape = false;
                    for (int i = 0; i < PageCountPrint; i++)
                    {
                        tempImage.SelectActiveFrame(new System.Drawing.Imaging.FrameDimension(tempImage.FrameDimensionsList[0]), i);
                        pd.Print();
                    }
                }
                else
                {
                    PrintDialog printDialog1 = new PrintDialog();
                    printDialog1.Document = pd;
                    printDialog1.AllowSomePages = false;
                    printDialog1.AllowCurrentPage = false;
                    printDialog1.AllowSelection = false;
                    printDialog1.UseEXDialog = true;
                    if ((printDialog1.ShowDialog() == DialogResult.OK))
                    {
                        pd.DefaultPageSettings.Landscape = false;
                        for (int i = 0; i < PageCountPrint; i++)
                        {
                            tempImage.SelectActiveFrame(new System.Drawing.Imaging.FrameDimension(tempImage.FrameDimensionsList[0]), i);
                            pd.Print();
                        }
                    }
                    else bEndOfPrint = true;
                }
                while (!bEndOfPrint)
                {
                    System.Threading.Thread.Sleep(10);
                }
                tempImage.Dispose();
                File.Delete(sFile);
                #endregion
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Exception {0} at {1}", e.Message, e.StackTrace));
            }
        }

        private void Doc_PrintMTiffPage(object sender, PrintPageEventArgs e)
        {
            Font AmountFont = new Font("Arial", 30);

            try
            {
                Image image = tempImage;
                float height = AmountFont.GetHeight(e.Graphics);
                DestRectangle.Size = e.Graphics.VisibleClipBounds.Size.ToSize();
                e.Graphics.DrawImage(image, DestRectangle, SrcRectangle, GraphicsUnit.Pixel);
            }
            catch (Exception err)
            {
                MessageBox.Show(string.Format("Exception {0} at {1}", err.Message, err.StackTrace));
            }
            iCurPagePrint++;
            if (iCurPagePrint >= PageCountPrint) bEndOfPrint = true;
        }

        private void Doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font AmountFont = new Font("Arial", 30);
            Image image = new Bitmap(sTempFile);
            MessageBox.Show(string.Format("Print image saved as file {0}", sTempFile));
            float height = AmountFont.GetHeight(e.Graphics);
            DestRectangle.Size = e.Graphics.VisibleClipBounds.Size.ToSize();
            e.Graphics.RotateTransform(-90);
            e.Graphics.DrawImage(image, DestRectangle, SrcRectangle, GraphicsUnit.Pixel);
            image.Dispose();
            iCurPagePrint++;

            e.HasMorePages = false;
            if (iCurPagePrint >= PageCountPrint) bEndOfPrint = true;
        }

        private void btnPageSetup_Click(object sender, EventArgs e)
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
                PageSetupDialog1.PrinterSettings.PrinterName = Common.PrintName;
            }
            PageSetupDialog1.ShowNetwork = false;

            DialogResult result = PageSetupDialog1.ShowDialog();

            if (result == DialogResult.OK)
            {
                object[] parms = new object[] { PageSetupDialog1.PageSettings.Margins,
                    PageSetupDialog1.PageSettings.PaperSize, PageSetupDialog1.PageSettings.Landscape, 
                    PageSetupDialog1.PrinterSettings.PrinterName, PageSetupDialog1.PrinterSettings.PrintRange};
                ListBox1.Items.AddRange(parms);
            }

        }

        private void InitializePrintPreviewDialog()
        {
            this.NewPreview = new EnhancedPrintPreviewDialog();
            NewPreview.WindowState = FormWindowState.Maximized;
            NewPreview.Name = "Print Preview";
            PreviewDoc.PrintPage += new PrintPageEventHandler(document_PrintPage);
        }


        private void document_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font AmountFont = new Font("Arial", 35, FontStyle.Regular);
            tempImage = new Bitmap(sTempFile);
            SrcRectangle = new System.Drawing.Rectangle(0, 0, tempImage.Width, tempImage.Height);

            DestRectangle.Size = e.Graphics.VisibleClipBounds.Size.ToSize();
            e.Graphics.DrawImage(tempImage, DestRectangle, SrcRectangle, GraphicsUnit.Pixel);
            tempImage.Dispose();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            int i = 0;
            bool deleted = false;
            while (!deleted)
            {
                sTempFile = Path.GetTempPath() + string.Format("tmp{0}.tiff", i);
                i++;
                try
                {
                    File.Delete(sTempFile);
                    deleted = true;
                }
                catch
                {
                }
            }
            #region Print preview
            if (Common.bLandPage)
            {
                fibSave.Rotate(90);
                PreviewDoc.DefaultPageSettings.Landscape = true;
            }
            else PreviewDoc.DefaultPageSettings.Landscape = false;
            fibSave.Save(sTempFile);
            PreviewDoc.DocumentName = sTempFile;
            EnhancedPrintPreviewDialog xx = new EnhancedPrintPreviewDialog();
            xx.PageSetupDialog = new PageSetupDialog();
            xx.PageSetupDialog.PrinterSettings = new PrinterSettings();
            xx.WindowState = FormWindowState.Maximized;
            xx.Document = PreviewDoc;
            if (Common.PrintSet)
            {
                xx.PageSetupDialog.PrinterSettings.PrinterName = Common.PrintName;
            }
            xx.ShowDialog();
            xx.Dispose();
            PreviewDoc.Dispose();
            Thread.Sleep(100);
            File.Delete(sTempFile);
            #endregion

        }

        private void toolbarsToolStripMenuItem_Click(object sender, EventArgs e)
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

        private void fullScreenToolStripMenuItem_Click(object sender, EventArgs e)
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

        private void showLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WinDLL.VpsPutMessage(3, DateTime.Now.ToString() + " btnLog_Click entry");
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

        void SetButtonsDisabled()
        {
            int ButWid = 0;
            int oldWid = 0;
            iFormWidthDelta = 0;
            oldWid = groupBox2.Right - groupBox2.Left;
            if (Common.bArchiveButDisabled)
            {
                btnLoadFile.Enabled = false;
                btnLoadFile.Visible = false;
                groupBox2.Width -= 30;
                ButWid += 30;
            }
            if (groupBox2.Width < 30)
            {
                groupBox2.Visible = false;
                ButWid = oldWid;
            }
            groupBox1.Location = new System.Drawing.Point(groupBox1.Location.X - ButWid, groupBox1.Location.Y);
            groupBox3.Location = new System.Drawing.Point(groupBox3.Location.X - ButWid, groupBox3.Location.Y);
            groupBox4.Location = new System.Drawing.Point(groupBox4.Location.X - ButWid, groupBox4.Location.Y);
            groupBox5.Location = new System.Drawing.Point(groupBox5.Location.X - ButWid, groupBox5.Location.Y);
            iFormWidthDelta += ButWid;
            ButWid = 0;
            oldWid = groupBox1.Right - groupBox1.Left;
            if (Common.bPortraitButDisabled)
            {
                btnPortDoc.Enabled = false;
                btnPortDoc.Visible = false;
                groupBox1.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnPortDoc.Location = new System.Drawing.Point(btnPortDoc.Location.X - ButWid, btnPortDoc.Location.Y);
            }

            if (Common.bLandscapeButDisabled)
            {
                btnLandDoc.Enabled = false;
                btnLandDoc.Visible = false;
                groupBox1.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnLandDoc.Location = new System.Drawing.Point(btnLandDoc.Location.X - ButWid, btnLandDoc.Location.Y);
            }
            if (groupBox1.Width < 30)
            {
                groupBox1.Visible = false;
                ButWid = oldWid;
            }
            groupBox3.Location = new System.Drawing.Point(groupBox3.Location.X - ButWid, groupBox3.Location.Y);
            groupBox4.Location = new System.Drawing.Point(groupBox4.Location.X - ButWid, groupBox4.Location.Y);
            groupBox5.Location = new System.Drawing.Point(groupBox5.Location.X - ButWid, groupBox5.Location.Y);
            iFormWidthDelta += ButWid;
            ButWid = 0;
            oldWid = groupBox3.Right - groupBox3.Left;
            if (Common.bPgUpButDisabled)
            {
                btnPrev.Enabled = false;
                btnPrev.Visible = false;
                groupBox3.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnPrev.Location = new System.Drawing.Point(btnPrev.Location.X - ButWid, btnPrev.Location.Y);
            }

            if (Common.bPgDnButDisabled)
            {
                btnNext.Enabled = false;
                btnNext.Visible = false;
                groupBox3.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnNext.Location = new System.Drawing.Point(btnNext.Location.X - ButWid, btnNext.Location.Y);
            }
            if (groupBox3.Width < 30)
            {
                groupBox3.Visible = false;
                ButWid = oldWid;
            }
            groupBox4.Location = new System.Drawing.Point(groupBox4.Location.X - ButWid, groupBox4.Location.Y);
            groupBox5.Location = new System.Drawing.Point(groupBox5.Location.X - ButWid, groupBox5.Location.Y);
            iFormWidthDelta += ButWid;
            ButWid = 0;
            oldWid = groupBox4.Right - groupBox4.Left;
            if (Common.bZoomOutButDisabled)
            {
                btnZoomOut.Enabled = false;
                btnZoomOut.Visible = false;
                groupBox4.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnZoomOut.Location = new System.Drawing.Point(btnZoomOut.Location.X - ButWid, btnZoomOut.Location.Y);
            }

            if (Common.bZoomInButDisabled)
            {
                btnZoomIn.Enabled = false;
                btnZoomIn.Visible = false;
                groupBox4.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnZoomIn.Location = new System.Drawing.Point(btnZoomIn.Location.X - ButWid, btnZoomIn.Location.Y);
            }

            if (Common.bFitWidthButDisabled)
            {
                btnFitWidth.Enabled = false;
                btnFitWidth.Visible = false;
                groupBox4.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnFitWidth.Location = new System.Drawing.Point(btnFitWidth.Location.X - ButWid, btnFitWidth.Location.Y);
            }
            if (Common.bFitPageButDisabled)
            {
                btnFitPage.Enabled = false;
                btnFitPage.Visible = false;
                groupBox4.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnFitPage.Location = new System.Drawing.Point(btnFitPage.Location.X - ButWid, btnFitPage.Location.Y);
            }

            if (groupBox4.Width < 30)
            {
                groupBox4.Visible = false;
                ButWid = oldWid;
            }
            groupBox5.Location = new System.Drawing.Point(groupBox5.Location.X - ButWid, groupBox5.Location.Y);
            iFormWidthDelta += ButWid;
            ButWid = 0;
            if (Common.bValidButDisabled)
            {
                btnValidate.Enabled = false;
                btnValidate.Visible = false;
                groupBox5.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnValidate.Location = new System.Drawing.Point(btnValidate.Location.X - ButWid, btnValidate.Location.Y);
            }
            if (Common.bInfoButDisabled)
            {
                btnInfo.Enabled = false;
                btnInfo.Visible = false;
                groupBox5.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnInfo.Location = new System.Drawing.Point(btnInfo.Location.X - ButWid, btnInfo.Location.Y);
            }

            if (Common.bExitButDisabled)
            {
                btnExit.Enabled = false;
                btnExit.Visible = false;
                groupBox5.Width -= 30;
                ButWid += 30;
            }
            else
            {
                btnExit.Location = new System.Drawing.Point(btnExit.Location.X - ButWid, btnExit.Location.Y);
            }
        }



        private void selectCommercialsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sValToRun;
            sValToRun = AppDomain.CurrentDomain.BaseDirectory+@"VpGrpSel.exe";
            Process.Start(sValToRun);
        }

        private void captureScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string sValToRun;
            sValToRun = AppDomain.CurrentDomain.BaseDirectory + @"VpDskCap.exe";
            if(captureScreenToolStripMenuItem.Checked)
                Process.Start(sValToRun);
        }

        void SetButLocation(Button btn,ref int GrpX,ref int GrpY)
        {
            btn.Location = new Point(GrpX, GrpY);
            GrpX = GrpX + 30;
            if(!splitContainer4.Panel1Collapsed)
             {
                 if((groupBox6.Width-GrpX)<30)
                 {
                        GrpX = SCROLL_THICKNESS / 4;
                        GrpY = GrpY + 30;
                }
            }
            else GrpY = 13;
        }


        void SetRBLocation(RadioButton btn,ref int GrpX,ref int GrpY)
        {
            btn.Location = new Point(GrpX, GrpY);
            GrpX = GrpX + 30;
            if (!splitContainer4.Panel1Collapsed)
            {
                if ((groupBox6.Width - GrpX) < 30)
                {
                    GrpX = SCROLL_THICKNESS / 4;
                    GrpY = GrpY + 30;
                }
            }
            else GrpY = 13;
        }

        void SetChkLocation(CheckBox btn,ref int GrpX,ref int GrpY)
        {
            btn.Location = new Point(GrpX, GrpY);
            GrpX = GrpX + 30;
            if (!splitContainer4.Panel1Collapsed)
            {
                if ((groupBox6.Width - GrpX) < 30)
                {
                    GrpX = SCROLL_THICKNESS / 4;
                    GrpY = GrpY + 30;
                }
            }
            else GrpY = 13;
        }

        void SetTxtLocation(TextBox btn,ref int GrpX,ref int GrpY)
        {
            btn.Location = new Point(GrpX, GrpY+2);
            GrpX = GrpX + 30;
            if (!splitContainer4.Panel1Collapsed)
            {
                if ((groupBox6.Width - GrpX) < 30)
                {
                    GrpX = SCROLL_THICKNESS / 4;
                    GrpY = GrpY + 30;
                }
            }
            else GrpY = 13;
        }

        void SetLblLocation(Label btn,ref int GrpX,ref int GrpY)
        {
            btn.Location = new Point(GrpX, GrpY + 6);
            GrpX = GrpX + 30;
            if (!splitContainer4.Panel1Collapsed)
            {
                if ((groupBox6.Width - GrpX) < 30)
                {
                    GrpX = SCROLL_THICKNESS / 4;
                    GrpY = GrpY + 30;
                }
            }
            else GrpY = 13;
        }


        void SetCmbLocation(ComboBox btn,ref int GrpX,ref int GrpY)
        {
            btn.Location = new Point(GrpX, GrpY + 4);
            GrpX = GrpX + 30;
            if (!splitContainer4.Panel1Collapsed)
            {
                if ((groupBox6.Width - GrpX) < 30)
                {
                    GrpX = SCROLL_THICKNESS / 4;
                    GrpY = GrpY + 30;
                }
            }
            else GrpY = 13;
        }

        void BuildToolbars()
        {
            int StartX = SCROLL_THICKNESS / 4;
            int StartY = 13;

            if (!mniToolbars.Checked) return;
            if (leftsideToolbarsToolStripMenuItem.Checked)
            {
                splitContainer4.Panel1Collapsed = false;
                if (!Common.bArchiveButDisabled)
                {
                    groupBox6.Controls.Add(btnLoadFile);
                    SetButLocation(btnLoadFile, ref StartX, ref StartY);
                }

                if (StartX != SCROLL_THICKNESS / 4)
                {
                    StartX = SCROLL_THICKNESS / 4;
                    StartY = StartY + 30;
                }

                if (!Common.bPortraitButDisabled)
                {
                    groupBox6.Controls.Add(btnPortDoc);
                    SetRBLocation(btnPortDoc, ref StartX, ref StartY);
                }
                if (!Common.bLandscapeButDisabled)
                {
                    groupBox6.Controls.Add(btnLandDoc);
                    SetRBLocation(btnLandDoc, ref StartX, ref StartY);
                }
                if (StartX != SCROLL_THICKNESS / 4)
                {
                    StartX = SCROLL_THICKNESS / 4;
                    StartY = StartY + 30;
                }
                if (!Common.bPgUpButDisabled)
                {
                    groupBox6.Controls.Add(btnPrev);
                    SetButLocation(btnPrev, ref StartX, ref StartY);
                }
                if (!Common.bPgDnButDisabled)
                {
                    groupBox6.Controls.Add(btnNext);
                    SetButLocation(btnNext, ref StartX, ref StartY);
                }
                if (StartX != SCROLL_THICKNESS / 4)
                {
                    StartX = SCROLL_THICKNESS / 4;
                    StartY = StartY + 30;
                }
                groupBox6.Controls.Add(txtCurPage);
                SetTxtLocation(txtCurPage, ref StartX, ref StartY);
                groupBox6.Controls.Add(lblPages);
                SetLblLocation(lblPages, ref StartX, ref StartY);
                if (StartX != SCROLL_THICKNESS / 4)
                {
                    StartX = SCROLL_THICKNESS / 4;
                    StartY = StartY + 30;
                }
                if (!Common.bZoomOutButDisabled)
                {
                    groupBox6.Controls.Add(btnZoomOut);
                    SetButLocation(btnZoomOut, ref StartX, ref StartY);
                }
                if (!Common.bZoomInButDisabled)
                {
                    groupBox6.Controls.Add(btnZoomIn);
                    SetButLocation(btnZoomIn, ref StartX, ref StartY);
                }
                if (StartX != SCROLL_THICKNESS / 4)
                {
                    StartX = SCROLL_THICKNESS / 4;
                    StartY = StartY + 30;
                }
                groupBox6.Controls.Add(cmbScale);
                SetCmbLocation(cmbScale, ref StartX, ref StartY);
                groupBox6.Controls.Add(label1);
                StartX = StartX + cmbScale.Size.Width - 25;
                SetLblLocation(label1, ref StartX, ref StartY);
                if (!Common.bFitPageButDisabled)
                {
                    groupBox6.Controls.Add(btnFitPage);
                    SetChkLocation(btnFitPage, ref StartX, ref StartY);
                }
                if (!Common.bFitWidthButDisabled)
                {
                    groupBox6.Controls.Add(btnFitWidth);
                    SetChkLocation(btnFitWidth, ref StartX, ref StartY);
                }
                if (StartX != SCROLL_THICKNESS / 4)
                {
                    StartX = SCROLL_THICKNESS / 4;
                    StartY = StartY + 30;
                }
                if (!Common.bValidButDisabled)
                {
                    groupBox6.Controls.Add(btnValidate);
                    SetButLocation(btnValidate, ref StartX, ref StartY);
                }
                if (!Common.bInfoButDisabled)
                {
                    groupBox6.Controls.Add(btnInfo);
                    SetButLocation(btnInfo, ref StartX, ref StartY);
                }
                if (!Common.bExitButDisabled)
                {
                    groupBox6.Controls.Add(btnExit);
                    SetButLocation(btnExit, ref StartX, ref StartY);
                }
                splitContainer4.SplitterDistance = groupBox6.Width + 10;
                splitContainer3.Panel1Collapsed = true;


            }
            else
            {
                splitContainer4.Panel1Collapsed = true;
                splitContainer3.Panel1Collapsed = false;
                if (!Common.bPrintPageButDisabled)
                {
                    groupBox2.Controls.Add(btnLoadFile);
                    SetButLocation(btnLoadFile, ref StartX, ref StartY);
                }
                StartX = SCROLL_THICKNESS / 4;
                if (!Common.bPortraitButDisabled)
                {
                    groupBox1.Controls.Add(btnPortDoc);
                    SetRBLocation(btnPortDoc, ref StartX, ref StartY);
                }
                if (!Common.bLandscapeButDisabled)
                {
                    groupBox1.Controls.Add(btnLandDoc);
                    SetRBLocation(btnLandDoc, ref StartX, ref StartY);
                }
                StartX = SCROLL_THICKNESS / 4;
                if (!Common.bPgUpButDisabled)
                {
                    groupBox3.Controls.Add(btnPrev);
                    SetButLocation(btnPrev, ref StartX, ref StartY);
                }
                if (!Common.bPgDnButDisabled)
                {
                    groupBox3.Controls.Add(btnNext);
                    SetButLocation(btnNext, ref StartX, ref StartY);
                }
                groupBox3.Controls.Add(txtCurPage);
                SetTxtLocation(txtCurPage, ref StartX, ref StartY);
                groupBox3.Controls.Add(lblPages);
                SetLblLocation(lblPages, ref StartX, ref StartY);
                StartX = SCROLL_THICKNESS / 4;
                if (!Common.bZoomOutButDisabled)
                {
                    groupBox4.Controls.Add(btnZoomOut);
                    SetButLocation(btnZoomOut, ref StartX, ref StartY);
                }
                if (!Common.bZoomInButDisabled)
                {
                    groupBox4.Controls.Add(btnZoomIn);
                    SetButLocation(btnZoomIn, ref StartX, ref StartY);
                }
                groupBox4.Controls.Add(cmbScale);
                SetCmbLocation(cmbScale, ref StartX, ref StartY);
                groupBox4.Controls.Add(label1);
                StartX = StartX + cmbScale.Size.Width - 25;
                SetLblLocation(label1, ref StartX, ref StartY);
                if (!Common.bFitPageButDisabled)
                {
                    groupBox4.Controls.Add(btnFitPage);
                    SetChkLocation(btnFitPage, ref StartX, ref StartY);
                }
                if (!Common.bFitWidthButDisabled)
                {
                    groupBox4.Controls.Add(btnFitWidth);
                    SetChkLocation(btnFitWidth, ref StartX, ref StartY);
                }

                StartX = SCROLL_THICKNESS / 4;
                          
                if (!Common.bValidButDisabled)
                {
                    groupBox5.Controls.Add(btnValidate);
                    SetButLocation(btnValidate, ref StartX, ref StartY);
                }
                if (!Common.bInfoButDisabled)
                {
                    groupBox5.Controls.Add(btnInfo);
                    SetButLocation(btnInfo, ref StartX, ref StartY);
                }
                if (!Common.bExitButDisabled)
                {
                    groupBox5.Controls.Add(btnExit);
                    SetButLocation(btnExit, ref StartX, ref StartY);
                }

            }
        }

        private void leftsideToolbarsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BuildToolbars();
        }

        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
        }

        private void btnSendToVPad_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                string sExeName = "";
                string sArgs = "";
                string sMyFolder = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\VPSign", "ExePath", ""));
                if (sMyFolder[sMyFolder.Length - 1] != '\\') sMyFolder += "\\";
                sExeName = sMyFolder + "VpSendFile.exe";
                sArgs = "\"" + ImageFileName + "\"";
                ProcessStartInfo psi = new ProcessStartInfo(sExeName, sArgs);
                Process.Start(psi);
            }
            catch
            {
                ;
            }
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            int iRes;
            string iMessage;

            if (ImageFileName.Length == 0)
                MessageBox.Show("No document is loaded. Nothing to validate.", "VpDocView", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                iRes = WinDLL.ValidateFile(ImageFileName, out iMessage);
                if (iRes == 0)
                    MessageBox.Show(iMessage, "VPSign Document Viewer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(iMessage, "VPSign Document Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

     }
}
