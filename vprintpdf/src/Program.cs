/*
 * Prints a PDF or TIFF to a printer, optionally running an external signing tool first and moving
 * the signed result into a configured data folder. Main picks the mode from the argument count:
 * with none it opens Form1, with one it prints the file to a fixed printer, and with two or more
 * it reads the file and printer from the arguments. Common keeps the current file and printer in
 * static fields. Main sets them, and the move methods overwrite sPdfFile, so the final print uses
 * whatever path the last step left there. Configuration values come from VpsGetConfig as ANSI
 * bytes and are decoded with the system default encoding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
namespace vprintpdf
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] Args)
        {         
            try
            {
                // With no arguments the window opens. Any argument means the program prints
                // without showing a window.
                if (Args.Length > 0)
                {

                    if (Args.Length == 1)
                    {
                        Common.sPdfFile = Args[0];
                        Common.MyPrintPdf(Common.sPdfFile);
                    }
                    else
                    {
                        // The "/printto" text may appear anywhere in the first argument. In this
                        // form the printer comes before the file, so "/printto P1 a.pdf" gives
                        // sPrinter "P1" and sPdfFile "a.pdf". Otherwise the file comes first and
                        // the printer second.
                        if (Args[0].Contains("/printto"))
                        {
                            Common.sPrinter = Args[1];
                            Common.sPdfFile = Args[2];
                        }
                        else
                        {
                            Common.sPdfFile = Args[0];
                            Common.sPrinter = Args[1];
                        }

                        byte[] cPath = new byte[512];
                        StringBuilder sb = new StringBuilder(255);
                        int i = 0;

                        // VpsGetConfig returns the number of bytes it wrote, and only those i
                        // bytes are decoded, so older bytes left in the reused buffer are ignored.
                        // Only the exact value "1" turns TIFF printing on.
                        i = Common.VpsGetConfig("PrintFile", "UseHrtImg", "", cPath, 255);
                        sb.Remove(0, sb.Length);
                        sb.Append(System.Text.Encoding.Default.GetChars(cPath, 0, i));
                        string isPrintTif = sb.ToString();


                        i = Common.VpsGetConfig("PrintFile", "UseSrcPdf", "", cPath, 255);
                        sb.Remove(0, sb.Length);
                        sb.Append(System.Text.Encoding.Default.GetChars(cPath, 0, i));
                        string isPrintSrcPdf = sb.ToString();

                        StringBuilder szFile = new StringBuilder(260);
                        // An empty string here means no signed file is pending, and the original
                        // file is then printed unchanged.
                        Common.GetSignPdfFileName(szFile, 260);
                        string tmpSignPdf = szFile.ToString();

                        // TIFF mode is checked first. Both branches sign, move the file, and then
                        // clear the pending name so a later run does not pick it up again.
                        if (isPrintTif.Equals("1") && (tmpSignPdf != string.Empty))
                        {
                            Common.sPdfFile = tmpSignPdf;
                            Common.mergePdf();
                            Common.moveTifToOutbox();
                            Common.SetSignPdfFileName("");
                        }
                        else if ((tmpSignPdf != string.Empty) && isPrintSrcPdf == "1")
                        {
                            Common.sPdfFile = tmpSignPdf;
                            Common.mergePdf();
                            Common.moveToOutbox();
                            Common.SetSignPdfFileName("");
                        }

                        // The print format depends only on UseHrtImg, whether or not a signed file
                        // was found.
                        if (isPrintTif.Equals("1"))
                        {
                            System.Threading.Thread.Sleep(3000);
                            Common.VpsPrintTiff(Common.sPdfFile, Common.sPrinter);
                        }
                        else
                            Common.VpsPrintPdf(Common.sPdfFile, Common.sPrinter);
                    }            
                }
                else
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Form1());                
                }
            }
            catch (Exception ex) {
                // Any exception from argument indexing, native calls or file moves ends up here.
                // It is shown with its message, stack trace and inner exception.
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}", ex.Message, ex.StackTrace, ex.InnerException));
            }

        }
    }

    /// <summary>
    /// Holds the shared file and printer state, the native entry points, and the helpers that sign,
    /// move and print.
    /// </summary>
    static class Common
    {
        /// <summary>
        /// Main sets this field, and moveToOutbox or moveTifToOutbox replace it with the moved
        /// file's path.
        /// </summary>
        public static string sPdfFile = "";
        public static string sPrinter = "";

        /// <summary>
        /// This import is private and is reached only through VpsPrintPdf.
        /// </summary>
        [DllImport("pstoprt.dll")]
        static extern void PrintPDF(StringBuilder FileName, StringBuilder PrinterName);

        [DllImport("vpsusb.dll")]
        public static extern bool GetSignPdfFileName(StringBuilder szFile, int dwLen);

        /// <summary>
        /// The callers pass a 512-byte buffer with a size of 255, so the returned text always fits.
        /// </summary>
        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern int VpsGetConfig(string lpAppName, string lpKeyName,
string lpDefault, byte[] lpReturnedString, int nSize);

        [DllImport("vpsusb.dll")]
        public static extern void SetSignPdfFileName(string szFile);

        [DllImport("TiffCpMerge.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void mergeTiffFiles(string[] astr, int size);

        [DllImport("TiffCpMerge.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int fnTiffCpMerge();

        /// <summary>
        /// Both paths are quoted so that spaces survive argument parsing. The helper starts from
        /// the application directory and blocks until the printing process exits.
        /// </summary>
        public static void VpsPrintTiff(string sFile, string sPrinter)
        {

            Process process = new Process();
            string pArguments;

            pArguments = "\"" + sFile + "\" " + "\"" + sPrinter + "\"";
            process.StartInfo.FileName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vprntiff.exe");
            process.StartInfo.Arguments = pArguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            process.WaitForExit();
            process.Dispose();

        }

        /// <summary>
        /// The native PrintPDF takes StringBuilder arguments, so the strings are copied into them.
        /// The capacities are only initial sizes and grow on Append.
        /// </summary>
        public static void VpsPrintPdf(string sFile, string sPrinter)
        {
            StringBuilder szFile = new StringBuilder(256);
            StringBuilder szPrinter = new StringBuilder(100);
            szFile.Remove(0, szFile.Length);
            szFile.Append(sFile);

            szPrinter.Remove(0, szPrinter.Length);
            szPrinter.Append(sPrinter);
            PrintPDF(szFile, szPrinter);
        }

        /// <summary>
        /// Reads UseHrtImg again to choose between the TIFF and PDF signing tools. The chosen tool
        /// runs with "/M" and no file path, and this method waits for it to finish.
        /// </summary>
        public static void mergePdf()
        {

            byte[] cPath = new byte[512];
            StringBuilder sb = new StringBuilder(255);
            int i = 0;

            i = Common.VpsGetConfig("PrintFile", "UseHrtImg", "", cPath, 255);
            sb.Remove(0, sb.Length);
            sb.Append(System.Text.Encoding.Default.GetChars(cPath, 0, i));
            string isPrintTif = sb.ToString();

            Process process = new Process();
            string pArguments = "/M";
            if (isPrintTif.Equals("1"))
                process.StartInfo.FileName = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "VpTifAddSign.exe");
            else
                process.StartInfo.FileName = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "VPdfAddSign.exe");
            process.StartInfo.Arguments = pArguments;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.CreateNoWindow = true;
            process.Start();
            // Read the standard error of the signing tool and write it on to Console.Out.
            string str = process.StandardError.ReadToEnd();
            Console.WriteLine(str);
            // ReadToEnd runs before WaitForExit, because waiting first could block if the tool
            // fills the redirected error pipe.
            process.WaitForExit();
            process.Dispose();
        }

        public static void MyPrintPdf(string sFile)
        {
            // A single-argument launch always prints to this fixed printer name.
            VpsPrintPdf(sFile, "VPSign VPad");
        }

        /// <summary>
        /// Moves the pending signed file into DataFolder under a new name, for example
        /// "C:\tmp\doc.pdf" becomes "doc_signed.HRT.TIF".
        /// </summary>
        public static void moveTifToOutbox()
        {
            byte[] cPath = new byte[512];
            StringBuilder sb = new StringBuilder(255);
            int i = 0;

            i = Common.VpsGetConfig("General", "DataFolder", "", cPath, 255);

            sb.Remove(0, sb.Length);
            sb.Append(System.Text.Encoding.Default.GetChars(cPath, 0, i));
            string dataFolder = sb.ToString();


            StringBuilder szFile = new StringBuilder(260);
            Common.GetSignPdfFileName(szFile, 260);
            string tmpSignPdf = szFile.ToString();

            string dstFilename = Path.GetFileNameWithoutExtension(tmpSignPdf);
            dstFilename += "_signed.HRT.TIF";

            string dstPath = Path.Combine(dataFolder, dstFilename);           

            // On a name collision the name becomes "doc_signed_" plus the 14-digit local time from
            // the format string plus ".HRT.TIF". That name is built from sPdfFile, which Main has
            // already set to the pending path.
            if (File.Exists(dstPath))
            {
                string timeStr = DateTime.Now.ToString("yyyyMMddHHmmss");
                dstFilename = Path.GetFileNameWithoutExtension(sPdfFile);
                dstFilename += "_signed_";
                dstPath = Path.Combine(dataFolder, dstFilename);
                dstPath += timeStr + ".HRT.TIF"; 
            }
            // If the move fails, a message box appears and sPdfFile keeps the pending path, so
            // that file is what gets printed.
            try
            {
                File.Move(tmpSignPdf, dstPath);
                sPdfFile = dstPath;
                File.Delete(tmpSignPdf);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Follows the same naming and collision rule as moveTifToOutbox, but with the
        /// "_signed.pdf" suffix, and it moves sPdfFile itself.
        /// </summary>
        public static void moveToOutbox()
        {
            byte[] cPath = new byte[512];
            StringBuilder sb = new StringBuilder(255);
            int i = 0;

            i = Common.VpsGetConfig("General", "DataFolder", "", cPath, 255);

            sb.Remove(0, sb.Length);
            sb.Append(System.Text.Encoding.Default.GetChars(cPath, 0, i));
            string dataFolder = sb.ToString();

            string dstFilename = Path.GetFileNameWithoutExtension(sPdfFile);
            dstFilename += "_signed.pdf";

            string dstPath = Path.Combine(dataFolder, dstFilename);

            if (File.Exists(dstPath))
            {
                string timeStr = DateTime.Now.ToString("yyyyMMddHHmmss");
                dstFilename = Path.GetFileNameWithoutExtension(sPdfFile);
                dstFilename += "_signed_";
                dstPath = Path.Combine(dataFolder, dstFilename);
                dstPath += timeStr + ".pdf";
            }
            // There is no local handler here, so a failed move goes to Main's catch and nothing is
            // printed.
            File.Move(sPdfFile, dstPath);
            // Pointing sPdfFile at the moved file makes the later VpsPrintPdf call print the
            // signed copy.
            sPdfFile = dstPath;
        }
    }
}
