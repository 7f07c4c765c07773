/*
 * Takes the path of an INI file as its first argument, sets Multidoc to 1 in its Document section
 * and passes the same path to ResolveData.ResolveDataIniFile; with no arguments it exits at once.
 * DebugPrintTrace writes trace lines tagged with the calling method and line.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RunTimeFindTmplt
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                if (args.Length == 0)
                   return;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                WinDLL.PutMessage(WinDLL.LVInfo, WinDLL.frmtDebugMessage("Entry params: " + args[0]));
                IniFile iniFile = new IniFile(args[0]);
                iniFile.IniWriteValue("Document", "Multidoc", "1");
                ResolveData.ResolveDataIniFile(args[0]);
            }
            catch (Exception ex)
            {
                // Exceptions are shown only when ShowDbgMsgBx is set; otherwise they are dropped
                // without notice.
                if(WinDLL.ShowDbgMsgBx)
                    MessageBox.Show(string.Format("Exception {0} at {1}, {2}", ex.Message, ex.StackTrace, ex.InnerException) );

            }
        }


        [Conditional("TRACE")]
        public static void DebugPrintTrace(string message)
        {
            StackTrace stackTrace = new StackTrace(true);
            // Frame 1 is the caller, because frame 0 is this method; its line number is 0 when no
            // symbol information is available.
            StackFrame stackFrame = stackTrace.GetFrame(1);

            Trace.WriteLine("SWD: " + stackFrame.GetMethod().Name + ", " + message + " @" + stackFrame.GetFileLineNumber());

        }

    }
}
