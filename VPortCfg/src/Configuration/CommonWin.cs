/*
 * Holds process-wide state shared between the configuration UI and the native callback: the last
 * command with its parameters and sender, display flags, and the paper and printer settings.
 * ConfigInit fills the paper and printer fields by reading PrintFile keys through
 * WinDLL.VpsGetConfig. WinDLL's callback writes Cmd, Param1, Param2 and AppFrom, and clears
 * WaitAck when an acknowledgement arrives.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace Configuration
{
    internal static class CommonWin
    {
        /// <summary>
        /// Command codes compared against Cmd in the native callback; only SendAck changes state
        /// there, by clearing WaitAck.
        /// </summary>
        public const int ShowImage = 46;
        public const int SendImageBack = 47;
        public const int SendAck = 40;

        public static int Cmd;
        public static int Param1;
        public static int Param2;
        public static string AppFrom;

        public static Boolean bFirstImage = true;
        public static Boolean bLoadFromFile = false;
        public static Boolean bInPainting = false;
        public static Boolean WaitAck = false;
        public static Boolean bFitPage = true;
        public static Boolean bFitWidth = false;
        public static Boolean bPortPage = true;
        public static Boolean bLandPage = false;
        public static Boolean bSplitPage = false;
        public static Boolean bShowLog = true;
        public static Boolean bShowShape = false;
        public static Boolean bSplShown = false;
        public static Boolean bImageLoaded = false;

        /// <summary>
        /// Win32 call; when the buffer is too small it fails and writes the needed length back into
        /// bufferSize.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetDefaultPrinter(StringBuilder szPrinter, ref int bufferSize);


        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDefaultPrinter(String szPrinter);

        public static string DefPapName;
        public static string PapName;

        public static PaperSize PapSize;
        public static bool PageSet = false;
        public static bool PageLand = false;
        public static bool PrintSet = false;

        public static string PrintName;

        public static void ConfigInit()
        {
            string AppPath = AppDomain.CurrentDomain.BaseDirectory + "config.ini";

            string sValue;
            int iRet;
            StringBuilder sb = new StringBuilder();
            byte[] arrValue = new byte[512];
            // VpsGetConfig returns the number of bytes written, which must lie between 0 and 512
            // or GetChars throws; only that many bytes are decoded.
            iRet = WinDLL.VpsGetConfig("PrintFile", "DefaultPaperName", "A4", arrValue, 512);
            sb.Remove(0, sb.Length);
            sb.Append(System.Text.Encoding.ASCII.GetChars(arrValue, 0, iRet));
            DefPapName = sb.ToString();

            iRet = WinDLL.VpsGetConfig("PrintFile", "PaperName", "", arrValue, 512);
            sb.Remove(0, sb.Length);
            sb.Append(System.Text.Encoding.ASCII.GetChars(arrValue, 0, iRet));
            PapName = sb.ToString();
            // An empty PaperName leaves PageSet false and falls back to DefaultPaperName, whose
            // own default is "A4".
            if (PapName.Length == 0)
            {
                PageSet = false;
                PapName = DefPapName;
            }
            else
            {
                PageSet = true;
            }
            
            PapSize = new PaperSize();

            // RawKind 9 and 1 are PaperKind.A4 and PaperKind.Letter; any other name is treated as
            // A4.
            if (PapName.Equals("A4"))
                PapSize.RawKind = 9;
            else if (PapName.Equals("Letter"))
                PapSize.RawKind = 1;
            else
                PapSize.RawKind = 9;

            iRet = WinDLL.VpsGetConfig("PrintFile", "PageLand", "0", arrValue, 512);
            sb.Remove(0, sb.Length);
            sb.Append(System.Text.Encoding.ASCII.GetChars(arrValue, 0, iRet));
            sValue = sb.ToString();
            // Any value other than exactly "0", such as "1" or "true", turns landscape on.
            if (sValue.Equals("0"))
                PageLand = false;
            else
                PageLand = true;

            iRet = WinDLL.VpsGetConfig("PrintFile", "PrintName", "", arrValue, 512);
            sb.Remove(0, sb.Length);
            try
            {
                // Code page 0 is the system default encoding, so non-ASCII bytes in a printer name
                // are kept rather than turned into '?' as ASCII would; ASCII is used only if that
                // lookup throws.
                sb.Append(System.Text.Encoding.GetEncoding(0).GetChars(arrValue, 0, iRet));
            }
            catch
            {
                sb.Append(System.Text.Encoding.ASCII.GetChars(arrValue, 0, iRet));
            }
            PrintName = sb.ToString();
            // PrintSet is only raised here, never reset, so a later call with an empty name keeps
            // an earlier true.
            if (PrintName.Length > 0)
                PrintSet = true;
        }
   }
}
