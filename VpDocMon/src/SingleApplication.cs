/*
 * Enforces one running instance per executable file name with a named mutex and, when another
 * instance already holds it, brings that instance's main window forward and restores it.
 * IsAlreadyRunning does the mutex check and the activation; both Run overloads call it first, and
 * the overload taking a form also runs the message loop when this process is the first instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace VpDocMon
{
    /// <summary>
    /// Application runs only one instance with this class.
    /// </summary>
    public class SingleApplication
    {
        /// <summary>
        /// Static so the mutex this process owns stays referenced for the life of the process.
        /// </summary>
        private static Mutex mutex;
        private static string sTitle;
        /// <summary>
        /// Holds the handle of the last window EnumWindowCallBack visited.
        /// </summary>
        private static IntPtr windowHandle; 
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// ShowWindow command that restores a minimized window to its previous size and position.
        /// </summary>
        const int SW_RESTORE = 9;

        private delegate bool EnumWinCallBack(int hwnd, int lParam);

        [DllImport("User32.Dll", EntryPoint = "GetWindowText")]
        private static extern void GetWindowText(int hWnd, StringBuilder str, int nMaxCount);

        [DllImport("user32.Dll", EntryPoint = "EnumWindows")]
        private static extern int EnumWindows(EnumWinCallBack callBackFunc, int lParam);

        /// <summary>
        /// Called once per top-level window by EnumWindows; returning false on an exact title match
        /// stops the enumeration, true continues it.
        /// </summary>
        private static bool EnumWindowCallBack(int hwnd, int lParam)
        {
            windowHandle = (IntPtr) hwnd;
            // Titles longer than 255 characters are cut off, so they can never equal a longer
            // sTitle.
            StringBuilder tmpString = new StringBuilder(256);
            GetWindowText((int)windowHandle, tmpString, tmpString.Capacity);
            String str = tmpString.ToString();
            if (str == sTitle)
            {
                SetForegroundWindow(windowHandle);
                return false;
            }
            return true;
        }

        /// <summary>
        /// return true if app stoped.
        /// </summary>
        /// <param name="frmMain"></param>
        /// <returns></returns>
        public static bool Run(Form frmMain)
        {
            if (IsAlreadyRunning())
            {
                // When Common.bShowTopMost is set, the first other process with the same name is
                // activated once more.
                if (Common.bShowTopMost == true)
                {
                    Process current = Process.GetCurrentProcess();
                    Process[] processes = Process.GetProcessesByName(current.ProcessName);
                    foreach (Process process in processes)
                    {
                        if (process.Id != current.Id)
                        {
                            SetForegroundWindow(process.MainWindowHandle);
                            ShowWindow(process.MainWindowHandle, SW_RESTORE);
                            break;
                        }
                    }
                }
                return false;
            }
            // Blocks until the main form closes, so true is returned only after the application
            // has ended.
            Application.Run(frmMain);
            return true;
        }


        /// <summary>
        /// Runs no message loop; true tells the caller it is the first instance and may continue
        /// starting up.
        /// </summary>
        public static bool Run()
        {
            if (IsAlreadyRunning())
            {
                if (Common.bShowTopMost == true)
                {
                    Process current = Process.GetCurrentProcess();
                    Process[] processes = Process.GetProcessesByName(current.ProcessName);
                    foreach (Process process in processes)
                    {
                        if (process.Id != current.Id)
                        {
                            SetForegroundWindow(process.MainWindowHandle);
                            ShowWindow(process.MainWindowHandle, SW_RESTORE);
                            break;
                        }
                    }
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// check is the app running already?
        /// </summary>
        /// <returns></returns>
        public static bool IsAlreadyRunning()
        {
            // Only the file name is used, so copies with the same file name in different folders
            // share one mutex.
            string strLoc = Assembly.GetExecutingAssembly().Location;
            FileSystemInfo fileInfo = new FileInfo(strLoc);

            string sExeName = fileInfo.Name;

            // Requests initial ownership; WaitOne with a zero timeout returns at once, true when
            // this process owns the mutex and false when another process holds it.
            mutex = new Mutex(true, sExeName);
            if (mutex.WaitOne(0, false))
            {
                return false;
            }
            else
            {
                //app is already running!
                Process current = Process.GetCurrentProcess();
                Process[] processes = Process.GetProcessesByName(current.ProcessName);

                //Loop through the array of processes 

                //Bring the first instance window forward which is not the same as the current process
                //and set the focus on that window. 
                foreach (Process process in processes)
                {
                    // Skips this process and activates only the first other match.
                    if (process.Id != current.Id)
                    {
                        SetForegroundWindow(process.MainWindowHandle);
                        ShowWindow(process.MainWindowHandle, SW_RESTORE);
                        break;
                    }
                }
                return true;
            }
        }
    }
}
