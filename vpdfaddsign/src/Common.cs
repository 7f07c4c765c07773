/*
 * Holds the process-wide state that the command-line entry point and the PDF helper share: paths,
 * page count, page number, offsets and mode flags. All of it lives in static fields that Main
 * fills from its arguments and that the helper reads and overwrites. It also declares native entry
 * points in Kernel32 and vpsusb.dll, with thin wrappers that copy strings into the StringBuilder
 * buffers the native side takes. ProcInit reads print settings through VpsGetConfig and turns them
 * into integers. Until it runs, iDocWidth, iDocHeight and iPrintRes keep their initial values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace vpdfaddsign
{
    static class Common
    {
        /// <summary>
        /// These are the ANSI profile functions; the caller owns lpReturnedString, and nSize states
        /// how many bytes the native side may write into it.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern int GetPrivateProfileStringA(string lpAppName, string lpKeyName, string lpDefault, byte[] lpReturnedString, int nSize, string lpFileName);

        [DllImport("Kernel32.dll", CharSet = CharSet.Ansi)]
        public static extern int WritePrivateProfileStringA(String lpAppName, String lpKeyName, String lpValue, String lpFileName);

        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern int VpsGetConfig(string lpAppName, string lpKeyName, string lpDefault, byte[] lpReturnedString, int nSize);

        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr GetDeviceName();

        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern bool IsVPAD1000();

        /// <summary>
        /// Any exception from the native call, such as a missing vpsusb.dll or entry point, becomes
        /// false, so callers cannot tell an absent library from a negative answer.
        /// </summary>
        public static bool VpsIsVPAD1000()
        {
            try
            {
                return IsVPAD1000();
            }

            catch
            {
                return false;
            }
        }

        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern bool RunHiddenAndWait(StringBuilder file, [MarshalAs(UnmanagedType.U4)] int iSec);

        /// <summary>
        /// Copies sCmd into a 700-character StringBuilder because the native function takes a
        /// writable buffer. The Remove call on the new, empty builder clears nothing, and both iSec
        /// and the native result pass through unchanged.
        /// </summary>
        public static bool VpsRunHiddenAndWait(string sCmd, [MarshalAs(UnmanagedType.U4)] int iSec)
        {
            StringBuilder sb = new StringBuilder(700);
            sb = sb.Remove(0, sb.Length);
            sb.Append(sCmd);
            bool bRes = RunHiddenAndWait(sb, iSec);
            return bRes;
        }

        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern bool RunAndWait(StringBuilder ExeStr, int SecToWait);

        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern bool GetSignPdfFileName(StringBuilder szFile, [MarshalAs(UnmanagedType.U4)] int dwLen);

        public const string strLicKey = "<PDF_LIBRARY_LICENSE_KEY>";
        /// <summary>
        /// 260 is the Windows MAX_PATH length; Main uses it both as the StringBuilder capacity and
        /// as the length passed to GetSignPdfFileName, so the two must stay equal.
        /// </summary>
        public const int dwMAXFILELEN = 260;

        /// <summary>
        /// These defaults hold only until ProcInit stores the configured values, which are read
        /// with the decimal point removed.
        /// </summary>
        public static int iDocWidth = 850;
        public static int iDocHeight = 1100;
        public static int iPrintRes = 1;

        public static string sJobIni = "";

        public static string sTempFolder = "";
        public static string sDocName = "";
        public static string sDocExt = "";
        public static string sDocDir = "";

        public static string sSrcImgFile = "";
        public static string sSrcPngFile = "";
        public static string sSrcPdfFile = "";
        public static string sDestPdfFile = "";
        public static int iPdfPageCount = 0;

        public static string sPdfSav = "";
        /// <summary>
        /// PDF points per inch. Multiplying by this and dividing by 100 turns a value in hundredths
        /// into points, as done for offsets and image sizes.
        /// </summary>
        public const int ptsPerInch = 72;

        public static int iPageNum = 1;

        /// <summary>
        /// Offsets in PDF points. Main overwrites them from /X and /Y scaled by 72/100; without
        /// those switches they stay 1.
        /// </summary>
        public static int iXOff = 1;
        public static int iYOff = 1;

        /// <summary>
        /// These are set by /S, /M and /F, and Main uses them to pick split only, prepare and
        /// merge, or split, stamp and merge in one run.
        /// </summary>
        public static bool bSplit = false;
        public static bool bMerge = false;
        public static bool bFull = false;

        public static void ProcInit()
        {
            String sIni;
            String sTmp;
            int dwLen;
            int index;

            StringBuilder sb = new StringBuilder(600);
            byte[] szBuffer = new byte[512];

            try
            {
                DateTime currentTime = DateTime.Now;
                sTempFolder = Path.GetTempPath();

                //Get device name..
                GetDeviceName();

                // The returned count limits how many bytes of the shared szBuffer are decoded.
                // Bytes left over from an earlier, longer value are therefore not picked up.
                dwLen = VpsGetConfig("VPrint", "VPrintHeight", "11.32", szBuffer, 0x200);
                sb.Remove(0, sb.Length);
                sb.Append(Encoding.ASCII.GetChars(szBuffer, 0, dwLen));
                sTmp = sb.ToString();

                // The decimal point is dropped, not parsed, so the digits alone become the value.
                // The default 11.32 gives 1132 and 8.00 gives 800, but 11.5 would give 115.
                // Non-numeric text throws FormatException, which the catch below handles.
                index = sTmp.IndexOf('.');
                if (index != -1)
                {
                    sIni = sTmp.Substring(0, index) + sTmp.Substring(index + 1);
                    iDocHeight = Convert.ToInt32(sIni);
                }
                else
                {
                    iDocHeight = Convert.ToInt32(sTmp);
                }

                dwLen = VpsGetConfig("VPrint", "VPrintWidth", "8.00", szBuffer, 0x200);
                sb.Remove(0, sb.Length);
                sb.Append(Encoding.ASCII.GetChars(szBuffer, 0, dwLen));
                sTmp = sb.ToString();

                index = sTmp.IndexOf('.');
                if (index != -1)
                {
                    sIni = sTmp.Substring(0, index) + sTmp.Substring(index + 1);
                    iDocWidth = Convert.ToInt32(sIni);
                }
                else
                {
                    iDocWidth = Convert.ToInt32(sTmp);
                }

                dwLen = VpsGetConfig("VPrint", "VPrintRes", "100x100", szBuffer, 0x200);
                sb.Remove(0, sb.Length);
                sb.Append(Encoding.ASCII.GetChars(szBuffer, 0, dwLen));
                sTmp = sb.ToString();

                // Only the part before the x is used, divided by 100 with integer division:
                // 100x100 gives 1, 300x300 gives 3, and anything under 100 gives 0. Without an x,
                // the first three characters are used, and a shorter string throws before
                // iPrintRes is set.
                index = sTmp.IndexOf('x');
                if (index != -1)
                {
                    sIni = sTmp.Substring(0, index);
                    iPrintRes = Convert.ToInt32(sIni) / 100;
                }
                else
                {
                    iPrintRes = Convert.ToInt32(sTmp.Substring(0, 3)) / 100;
                }


                dwLen = VpsGetConfig("VPrint", "VPrintPaper", "VPSign VPad", szBuffer, 0x200);
                sb.Remove(0, sb.Length);
                sb.Append(Encoding.ASCII.GetChars(szBuffer, 0, dwLen));

                dwLen = VpsGetConfig("General", "ImageFolder", "", szBuffer, 0x200);
                sb.Remove(0, sb.Length);
                sb.Append(Encoding.ASCII.GetChars(szBuffer, 0, dwLen));
                sTmp = sb.ToString();
            }

            catch (Exception ex)
            {
                // Failures are shown in a dialog and swallowed, so ProcInit always returns
                // normally. Fields set before the failure keep their new values, and the rest keep
                // their defaults.
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}", ex.Message, ex.StackTrace, ex.InnerException), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
