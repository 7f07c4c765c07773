/*
 * Watches a configured folder for files matching a pattern (by default "*.pdf", or "*.tif" with
 * /TIF), hands each file that is not in use to an external program, then deletes it. Main parses
 * switches, loads settings into the static fields of Common through the vpsusb.dll config calls,
 * and starts a 2-second timer, plus a FileSystemWatcher when running repeatedly. Both the timer
 * and the watcher lead to CheckFolder, guarded by the shared bInsideTimer flag tested under a lock
 * on the timer object. GetConfig must run before SetWatcher, because the watcher uses the folder
 * and pattern it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using System.Timers;
using System.Threading;
using System.IO;
using System.Data;
using System.Security.Principal;
using System.IO.Ports;


namespace vpcheckfold
{
    /// <summary>
    /// Wraps exports of vpsusb.dll; the private externs are reached through public wrappers that
    /// copy managed strings into StringBuilders before each call.
    /// </summary>
    class WinDLL
    {
        /// <summary>
        /// The DLL writes the value into the caller's byte buffer; GetConfig treats the returned
        /// int as the number of bytes to decode.
        /// </summary>
        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        public static extern int VpsGetConfig(string lpAppName, string lpKeyName, string lpDefault, byte[] lpReturnedString, int nSize);
        [DllImport("vpsusb.dll")]
        private static extern void StartWriteIni(bool bRestart);
        [DllImport("vpsusb.dll")]
        private static extern void StopWriteIni(StringBuilder IniFile);
        [DllImport("vpsusb.dll")]
        private static extern void VpsSetConfig(StringBuilder AppName, StringBuilder KeyName, StringBuilder Value);
        [DllImport("vpsusb.dll")]
        private static extern IntPtr GetDeviceName();

        /// <summary>
        /// Turns the ANSI string pointer returned by GetDeviceName into a managed string; any
        /// exception from loading or calling the DLL is caught and a fixed fallback name is
        /// returned instead, so callers always get a string.
        /// </summary>
        public static string VpsGetDeviceName()
        {
            string sDevName = "";
            try
            {
                StringBuilder sDev = new StringBuilder(100);
                sDev.Remove(0, sDev.Length);
                sDev.Append(Marshal.PtrToStringAnsi(GetDeviceName()));

                sDevName = Convert.ToString(sDev);
            }
            catch
            {
                sDevName = "MelteZa VPad";
            }

            return sDevName;
        }

        /// <summary>
        /// Opens a batched write session in the DLL; SetConfig makes its VpsSetConfig calls between
        /// this and VpStopWriteIni.
        /// </summary>
        public static void VpStartWriteIni()
        {
            StartWriteIni(true);
        }

        /// <summary>
        /// Closes the session opened by VpStartWriteIni, passing the target ini path.
        /// </summary>
        public static void VpStopWriteIni(string sIniFile)
        {
            StringBuilder sbIniFile = new StringBuilder("");

            sbIniFile.Append(sIniFile);

            StopWriteIni(sbIniFile);
        }

        /// <summary>
        /// Sends one section/key/value triple to the DLL; exceptions are logged and not rethrown,
        /// so a failed write does not stop SetConfig from reaching VpStopWriteIni.
        /// </summary>
        public static void VpWritePrivateProfileString(string sAppName, string sKeyName, string sValue)
        {
            StringBuilder sbAppName = new StringBuilder("");
            StringBuilder sbKeyName = new StringBuilder("");
            StringBuilder sbValue = new StringBuilder("");
            
            sbAppName.Append(sAppName);
            sbKeyName.Append(sKeyName);
            sbValue.Append(sValue);

            string sInfo = string.Format("Send WritePrivateProfileString command with {0}, {1}, {2} to VpsUsb", sAppName, sKeyName, sValue);

            try
            {
                VpsSetConfig(sbAppName, sbKeyName, sbValue);
            }
            catch (Exception ex)
            {
                Common.AddToLog(ex.Message);
            }
        }

    }

    static class Program
    {
        /// <summary>
        /// Besides driving polling, the timer object is the lock that OnChanged and OnTimerElapsed
        /// share for their re-entrancy check.
        /// </summary>
        public static System.Timers.Timer timer;
        public static DateTime LastChecked;
        /// <summary>
        /// True while a folder scan runs; it is set under the lock but cleared after CheckFolder
        /// returns, outside the lock.
        /// </summary>
        public static bool bInsideTimer = false;
        private static bool bInsideHandling = false;

        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // Switches match case-insensitively and may appear in any order; /INI takes the
                // path joined directly to it, e.g. "/INIjob.ini" gives sIniFile "job.ini".
                if (args.Length > 0)
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (args[i].ToUpper().Equals("/VERB"))
                        {
                            Common.bVerbose = true;
                        }
                        if (args[i].ToUpper().Equals("/NOGUI"))
                        {
                            Common.bNoGui = true;
                        }
                        if (args[i].ToUpper().Equals("/ONCE"))
                        {
                            Common.bSetTimer = false;
                        }
                        if (args[i].ToUpper().Equals("/TIF"))
                        {
                            Common.sCheckExt = "*.tif";
                        }
                        // The length check keeps Substring(0, 4) from throwing on shorter
                        // arguments such as "/X".
                        if (args[i].Length >= 4 && args[i].ToUpper().Substring(0, 4).Equals("/INI"))
                        {
                            Common.sIniFile = args[i].Substring(4);
                        }
                    }
                }
                timer = new System.Timers.Timer();
                // With /ONCE, AutoReset is false and the timer fires a single scan 2000 ms after
                // being enabled; otherwise it fires every 2 s.
                timer.AutoReset = Common.bSetTimer;
                timer.Interval = 2000;

                // Runs after the switches, so config can add to them: ShowFolderMonitorGUI "0"
                // sets bNoGui even without /NOGUI, but config never clears a switch already set.
                Common.GetConfig();

                // try not to run as System
                if (!Common.bRunAsSys)
                {
                    // Under the LocalSystem account, unless WorkAsSyst is "1", Main returns before
                    // the timer is enabled, so no scan ever runs.
                    WindowsIdentity oIdentity = WindowsIdentity.GetCurrent();
                    if (oIdentity.IsSystem)
                        return;
                }

                timer.Elapsed += new ElapsedEventHandler(OnTimerElapsed);
                timer.Enabled = true;

                if (!Common.bSetTimer)
                {
                    // /ONCE requires /INI; without it the usage line is logged and Main returns.
                    if (Common.sIniFile.Length == 0)
                    {
                        Common.AddToLog("Usage: VpCheckFold /ONCE /INI<ini_file>");
                        return ;
                    }

                    FileInfo fi;
                    fi = new FileInfo(Common.sIniFile);

                    // The output directory is the ini file's folder with '/' appended when
                    // missing.
                    Common.sOutDir = fi.DirectoryName;
                    if (Common.sOutDir[Common.sOutDir.Length-1] != '/')
                    {
                        Common.sOutDir += "/";
                    }

                }
                else
                {
                    // Only repeating mode gets a watcher; the timer keeps polling every 2 s
                    // alongside it.
                    SetWatcher();
                }

                if (!Common.bNoGui)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Form1());
                }
                else
                {
                    // Without a GUI the main thread sleeps forever so the timer and watcher keep
                    // working; the process only stops when it is terminated.
                    while(true)
                    {
                        Thread.Sleep(1000);
                    }
                }

            }
            catch (Exception ex)
            {
                Common.AddToLog(string.Format("Exception {0} at {1}, {2}", ex.Message, ex.StackTrace, ex.InnerException));
            }
        }

        static FileSystemWatcher fileSystemWatcher;

        /// <summary>
        /// Does nothing when MonitorFolder is empty, leaving the timer as the only trigger. Only
        /// Created has a handler, so a file rewritten in place starts no watcher scan; the next
        /// timer tick finds it.
        /// </summary>
        public static void SetWatcher()
        {
            if (Common.sCheckFolder.Length == 0)
            {
                return;
            }
            fileSystemWatcher = new FileSystemWatcher();
            fileSystemWatcher.Path = Common.sCheckFolder;
            fileSystemWatcher.NotifyFilter = (NotifyFilters.FileName
           | NotifyFilters.DirectoryName
           | NotifyFilters.LastWrite
           | NotifyFilters.LastAccess);
            fileSystemWatcher.Filter = Common.sCheckExt;
            fileSystemWatcher.Created += new FileSystemEventHandler(OnChanged);
            fileSystemWatcher.EnableRaisingEvents = true;
 
       }

        /// <summary>
        /// Same test-and-set as OnTimerElapsed: a file created during a running scan starts no
        /// second scan and is left for the next timer tick.
        /// </summary>
        private static void OnChanged(object source, FileSystemEventArgs e)
        {
            lock (timer)
            {
                if (bInsideTimer)
                {
                    return ;
                }
                bInsideTimer = true;
            }
            CheckFolder();
            bInsideTimer = false;
        }

         /// <summary>
         /// Lists top-level files matching sCheckExt, skips those IsFileLocked reports as in use,
         /// and passes each remaining one to RunRegWizard with deletion, pausing 1 s between files.
         /// Any exception from listing or checking is logged and ends this scan; the next trigger
         /// starts over.
         /// </summary>
         public static void CheckFolder()
         {
            RunTimeDataManage.IniFile iFile = new RunTimeDataManage.IniFile(Common.sIniFile);

            try
            {
                bInsideTimer = true;

                if (Common.myForm != null)
                {
                    Common.myForm.MyAddLog("Checking folder...\r\n");
                }

                LastChecked = DateTime.Now;

                if (Common.sCheckFolder.Length > 0)
                {
                    if (Common.myForm != null)
                    {
                        Common.myForm.MyAddLog(string.Format("Checking folder {0} for {1}...\r\n", Common.sCheckFolder,Common.sCheckExt));
                    }

                    string[] fileLst = System.IO.Directory.GetFiles(Common.sCheckFolder, Common.sCheckExt, System.IO.SearchOption.TopDirectoryOnly);
                    FileInfo fi;

                    foreach (string aFile in fileLst)
                    {
                        fi = new FileInfo(aFile);

                        // A file still being written stays in place and is retried on a later
                        // scan.
                        if (IsFileLocked(fi))
                        {
                            if (Common.myForm != null)
                            {
                                Common.myForm.MyAddLog(string.Format("File {0} is locked.\r\n", aFile));
                            }
                            continue;
                        }
                        else
                        {
                            if (Common.myForm != null)
                            {
                                Common.myForm.MyAddLog(string.Format("Found file {0}.\r\n", aFile));
                                Common.myForm.MyAddLog("Printing file...\r\n");
                            }
                        }

                        // This can block up to 150 s per file, keeping bInsideTimer set all that
                        // time, so timer ticks and watcher events arriving meanwhile return at
                        // once.
                        RunRegWizard(aFile, true);
                        Thread.Sleep(1000);
                    }

                }
            }
            catch (Exception ex)
            {
                Common.AddToLog(string.Format("Exception {0}, at {1}, {2}", ex.Message, ex.StackTrace, ex.InnerException));
            }
        }

        /// <summary>
        /// Tries an exclusive read/write open; only an IOException counts as locked. Other
        /// exceptions, such as UnauthorizedAccessException, are not caught here and reach the catch
        /// in CheckFolder.
        /// </summary>
        static bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;

            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }


        /// <summary>
        /// With AutoReset on, Elapsed can fire again on another thread-pool thread while a scan is
        /// running; the lock and flag keep only one scan running. Only this path logs "Checking
        /// finished".
        /// </summary>
        private static void OnTimerElapsed(Object sender, ElapsedEventArgs e)
        {
            lock (timer)
            {
                if (bInsideTimer)
                {
                    return;
                }
                bInsideTimer = true;
            }
            CheckFolder();
            bInsideTimer = false ;
            if (Common.myForm != null)
            {
               Common.myForm.MyAddLog("Checking finished.\r\n");
            }
        }

        /// <summary>
        /// Starts sStartProgram hidden with the quoted file path as its only argument, waiting up
        /// to 150000 ms (150 s). Deletion follows that wait whether or not the program has exited;
        /// if the rename or delete throws, the exception is logged and the file is left for a later
        /// scan to pick up again.
        /// </summary>
        public static void RunRegWizard(string sFile, bool bDelete)
        {
            Process p = null;

            try
            {
                p = new Process();

                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.Verb = "print";
                p.StartInfo.FileName = Common.sStartProgram;
                p.StartInfo.Arguments = string.Format(" \"{0}\"", sFile);
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                p.Start();

                p.WaitForExit(150000);

                if (bDelete)
                {
                    // The rename comes first, e.g. "a.pdf" becomes "a.pdf.tmp", so if Delete then
                    // fails the leftover no longer matches "*.pdf" or "*.tif" and is not processed
                    // again.
                    string sPath = sFile + ".tmp";
                    System.IO.File.Move(sFile, sPath);
                    System.IO.File.Delete(sPath);
                }
                p.Dispose();
            }
            catch (Exception ex)
            {
                if(p!=null)
                    Common.AddToLog(string.Format("Exception {0} at {1} when running '{2}' with '{3}'. Unable to print PDF file.", ex.Message, ex.StackTrace, p.StartInfo.FileName, p.StartInfo.Arguments ));
                else
                    Common.AddToLog(string.Format("Exception {0} at {1}. Unable to print PDF file.", ex.Message, ex.StackTrace));
            }
        }

    }

    /// <summary>
    /// Static settings shared by the timer and watcher threads and the form; GetConfig fills them
    /// and SetConfig writes two back.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Each value is read through VpsGetConfig into one reused 512-byte buffer with a limit of
        /// 255, and nRet bytes are decoded as ASCII. Empty folder settings fall back to the
        /// executable's folder: with ImageFolder empty, InboxFolder becomes BaseDirectory plus "/"
        /// and the log goes there.
        /// </summary>
        public static void GetConfig()
        {
            sStartProgram = AppDomain.CurrentDomain.BaseDirectory;
            if (sStartProgram[sStartProgram.Length - 1] != '\\')
            {
                sStartProgram += "\\";
            }
            sStartProgram += "vpregcln.exe";

            ExeFolder = AppDomain.CurrentDomain.BaseDirectory;

            string sConfig = ExeFolder + "config.ini";

            byte[] ret = new byte[512];
            StringBuilder sb = new StringBuilder(255);

            int nRet;

            nRet = WinDLL.VpsGetConfig("VpsAgent", "AdvFolder", "", ret, 255);
            sb.Remove(0, sb.Length);
            sb.Append(Encoding.ASCII.GetChars(ret, 0, nRet));
            AdvFolder = sb.ToString();
            if (AdvFolder.Length == 0)
            {
                AdvFolder = ExeFolder;
            }

            nRet = WinDLL.VpsGetConfig("VpsAgent", "ShowFolderMonitorGUI", "1", ret, 255);
            // Only the first byte is tested; "0" hides the GUI and any other value leaves bNoGui
            // as the switches set it.
            if (ret[0] == '0')
            {
                bNoGui = true;
            }


            nRet = WinDLL.VpsGetConfig("General", "WorkAsSyst", "0", ret, 255);
            if (ret[0] == '1')
            {
                bRunAsSys = true;
            }

            nRet = WinDLL.VpsGetConfig("General", "ImageFolder", "", ret, 255);
            sb.Remove(0, sb.Length);
            sb.Append(Encoding.ASCII.GetChars(ret, 0, nRet));
            InboxFolder = sb.ToString();
            if (InboxFolder.Length == 0)
            {
                InboxFolder = ExeFolder;
            }

            if (InboxFolder[InboxFolder.Length-1] != '/')
            {
                InboxFolder += "/";
            }

            // Until this line sLogFile is "", so any AddToLog call made earlier returns without
            // writing.
            sLogFile = Path.Combine(InboxFolder, "vpcheckfold.log");

            nRet = WinDLL.VpsGetConfig("VpChkFold", "MonitorFolder", "", ret, 255);
            sb.Remove(0, sb.Length);
            sb.Append(Encoding.ASCII.GetChars(ret, 0, nRet));
            sCheckFolder = sb.ToString();

            if (sCheckFolder.Length == 0)
            {
                // The watcher and CheckFolder both skip work while this stays empty, so the
                // program idles until the setting is added.
                AddToLog("MonitorFolder is not defined in VpChkFold section of CONFIG.INI. Define it now to continue.");
            }
            else
            {
                if (sCheckFolder[sCheckFolder.Length-1] != '/')
                {
                    sCheckFolder += "/";
                }
            }

            nRet = WinDLL.VpsGetConfig("VpChkFold", "RunTime", "", ret, 255);
            sb.Remove(0, sb.Length);
            sb.Append(Encoding.ASCII.GetChars(ret, 0, nRet));
            if (sb.Length > 0)
            {
                // Non-numeric text makes Convert.ToInt32 throw FormatException, which leaves
                // GetConfig and lands in Main's catch, ending the program; an empty value gives 2.
                iRunTimeOut = Convert.ToInt32(sb.ToString());
            }
            else
            {
                iRunTimeOut = 2;
            }


            nRet = WinDLL.VpsGetConfig("VpChkFold", "PdfPrint", "", ret, 255);
            sb.Remove(0, sb.Length);
            sb.Append(Encoding.ASCII.GetChars(ret, 0, nRet));
            // PdfPrint names the program that RunRegWizard starts; when empty it becomes
            // vpregcln.exe in the executable's folder.
            sStartProgram = sb.ToString();
            if( sStartProgram.Length == 0)
            {
                sStartProgram = String.Format("{0}vpregcln.exe", AppDomain.CurrentDomain.BaseDirectory);
            }

        }

        /// <summary>
        /// Creates the file with a header line when it is missing, then appends the message; every
        /// failure is swallowed, so logging never throws to callers.
        /// </summary>
        public static void AddToLog(string sMsg)
        {
            try
            {
                if (sLogFile.Length == 0)
                {
                    return;
                }

                if (!File.Exists(sLogFile))
                {
                    // Create the log file
                    using (StreamWriter sw = File.CreateText(sLogFile))
                    {
                        sw.WriteLine("VPCHECKFOLD Log File");
                    }
                }

                // Append to the log file
                using (StreamWriter sw = File.AppendText(sLogFile))
                {
                    sw.WriteLine(sMsg);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes MonitorFolder and PdfPrint inside one DLL write session aimed at config.ini
        /// beside the executable; MonitorFolder carries the trailing '/' that GetConfig appended.
        /// </summary>
        public static void SetConfig()
        {
            string sConfig = AppDomain.CurrentDomain.BaseDirectory + "config.ini";

            WinDLL.VpStartWriteIni();

            string sAppName = "VpChkFold";

            WinDLL.VpWritePrivateProfileString(sAppName, "MonitorFolder", Common.sCheckFolder);
            WinDLL.VpWritePrivateProfileString(sAppName, "PdfPrint", Common.sStartProgram);

            WinDLL.VpStopWriteIni(sConfig);

        }

        public static string sJpegFile = "";
        public static string sRunArg = "";
        public static string sFile = "";
        public static string ConnStr = "";
        public static string ComputerNum = "";

        public static string AdvFolder = "";
        public static string InboxFolder = "";
        public static string ExeFolder = "";


        public static string SelectFile = "";
        public static string sCheckFolder = "";

        public static int iRunTimeOut = 0;

        public static bool bGuiReady = false;

        public static bool bVerbose = true;
        public static bool bNoGui = false;
        public static Form1 myForm = null;
        /// <summary>
        /// False only with /ONCE, which turns off the watcher and the repeating timer.
        /// </summary>
        public static bool bSetTimer = true;
        public static bool bExit = false ;
        public static string sOutFile = "";
        public static string sOutDir = "";
        public static string sIniFile = "";
        public static int iLogLines = 200;
        /// <summary>
        /// Search pattern shared by the watcher filter and Directory.GetFiles in CheckFolder.
        /// </summary>
        public static string sCheckExt = "*.pdf";
        public static string sLogFile = "";
        public static bool bRunAsSys = false;

        public static string PrintName = "MelteZa VPad";
        public static string sStartProgram = "";

    }

    /// <summary>
    /// A List&lt;T&gt; that converts implicitly to and from arrays; ToArray and AddRange copy the
    /// elements, so the array and the list do not share storage afterwards.
    /// </summary>
    public class ArrayList<T> : List<T>
    {
        public static implicit operator T[](ArrayList<T> list)
        {
            return list.ToArray();
        }

        public static implicit operator ArrayList<T>(T[] array)
        {
            ArrayList<T> list = new ArrayList<T>();
            list.AddRange(array);
            return list;
        }
    }

}
