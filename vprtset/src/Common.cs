/*
 * Holds process-wide static state shared by the other classes: message command codes, flags, the
 * last callback message, and printer defaults read from configuration. WinDLL.Callback overwrites
 * Cmd, Param1, Param2 and AppFrom on each call. Program.Main must call ConfigInit first, because
 * it then reads DefPapName and iRes.
 */
using System;
using System.Text;


namespace vprtset
{
    static class Common
    {
        public enum WindState
        {
            MAXUMIZED,
            NORMAL,
            CLIENT
        }

        public const int ShowImage = 46;
        public const int SendImageBack = 47;
        public const int PrintDoc = 52;
         public const int ModRestart = 54;
        public const int SetVpadBusy = 49;  //Msg to Hardware that Vpad is busy
        public const int SetVpadIdle = 50; // Msg to Hardware that Vpad is idle
        public const int ShowCurDoc = 62;
        public const int VpadBusy = 66;
        public const int VpadIdle = 67;
        public const int SendAck = 40;
        public const int SendNack = 41;

        /// <summary>
        /// Only the most recent callback is kept here; each new callback replaces all four values.
        /// </summary>
        public static int Cmd;
        public static int Param1;
        public static int Param2;
        public static String AppFrom;
        public static String DefPapName;
        public static String DefRes;
        public static int iRes;


        public static bool bFirstImage = true;
        public static bool bLoadFromFile = false;
        public static bool bInPainting = false;
        public static bool WaitAck = false;

        public static bool bIsCitrix = false;
        public static bool bShowTopMost = false;
        public static bool bAutoClose = false;
        public static bool bFitPage = true;
        public static bool bFitWidth = false;
        public static bool bPortPage = true;
        public static bool bLandPage = false;
        public static bool bSplitPage = false;
        public static bool bShowLog = true;
        public static bool bShowShape = false;
        public static bool bShowMarkText = false;

        public static bool bSplShown = false;
        public static bool bImageLoaded = false;
        public static bool bShowDoc = true;
        public static int BmpWidth = 0;
        public static int BmpHeight = 0;


        public static bool bIsFullScreen = false;
        public static bool bIsLogShown = false;
        public static bool bIsToolbarShown = false;
        public static bool bIsLeftSideToolbar = false;
        public static bool bIsExpertMode = false;

        public static bool bWasBusy = false;

        public static bool PageSet = false;
        public static bool PageLand = false;
        public static bool PrintSet = false;
        public static bool bUseDefPrt = false;  // When specified set selected printer as default printer and print.
        /// <summary>
        /// Built from the application base directory, so the path does not depend on the current
        /// working directory.
        /// </summary>
        public static string sPrintProgram = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"vprintpdf.exe");

        public static int vsVpadState = VpadIdle;
        public static bool bVpadStateChanged = false;
       /// <summary>
       /// Reads the paper name and the resolution from the "VPrint" section, with "A4" and
       /// "100x100" as defaults, and stores DefPapName, DefRes and iRes.
       /// </summary>
       public static void ConfigInit()
        {
            int ConfigRetVal;
            StringBuilder ret = new StringBuilder();          // VpsGetConfig will return a string in here
            byte[] tmp = new byte[512];
            // The return value is used as the count of bytes written into tmp, so only that prefix
            // is decoded as ASCII.
            ConfigRetVal = WinDLL.VpsGetConfig("VPrint", "VPrintPaper", "A4", tmp, 512);
            ret.Remove(0, ret.Length);
            ret.Append(Encoding.ASCII.GetChars(tmp, 0, ConfigRetVal));
            DefPapName = ret.ToString();
            ConfigRetVal = WinDLL.VpsGetConfig("VPrint", "VPrintRes", "100x100", tmp, 512);
            // Clears the builder so the resolution text is not appended to the paper name read
            // before.
            ret.Remove(0, ret.Length);
            ret.Append(Encoding.ASCII.GetChars(tmp, 0, ConfigRetVal));
            DefRes = ret.ToString();
            // Keeps only the text before the first 'x': "100x100" gives "100" and "300x600" gives
            // "300", so the vertical value is dropped. Text without an 'x' is kept whole.
            DefRes = DefRes.Split('x')[0];
            try
            {
                iRes = Convert.ToInt32(DefRes);
            }
            catch
            {
                iRes = 100;
            }
        }
    }
}
