/*
 * Wraps a native library's exports so the configuration code can log, read and write settings,
 * exchange commands with other applications and fetch image data. VpsRegApplication registers
 * Callback with the native side, which then pushes incoming commands into CommonWin's shared
 * fields. Most public wrappers copy strings into StringBuilders, call the import, and on an
 * exception either show a message box or return a default such as false, 0 or an empty string.
 * VpStartWriteIni and VpStopWriteIni have no handler and let exceptions propagate. IniFile is
 * separate and reads and writes an ini file directly through kernel32.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

namespace Configuration
{
    class WinDLL
    {
        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays reachable and is not
        /// collected while the native side may still call it.
        /// </summary>
        static CallbackDelegate del;
        /// <summary>
        /// Log levels passed to PutMessage; only LVDebug is used within this class.
        /// </summary>
        public const int LVDebug = 2;
        public const int LVInfo = 3;
        public const int LVWarn = 4;
        public const int LVErr = 5;
       
        [DllImport("vpsusb.dll")]
        private static extern void bRegisterApplication(StringBuilder ExeName, StringBuilder FullExeName, int ShowErr, MulticastDelegate callback, StringBuilder sVer, StringBuilder sBuild);
        [DllImport("vpsusb.dll")]
        private static extern  void SendCommand(StringBuilder ExeName, int Cmd, int iFirstParam, int iSecParam);
        [DllImport("vpsusb.dll")]
        public static extern int VpsGetConfig([MarshalAs(UnmanagedType.LPStr)] string lpAppName,
                    [MarshalAs(UnmanagedType.LPStr)]  string lpKeyName,
                    [MarshalAs(UnmanagedType.LPStr)]  string lpDefault,
                    [MarshalAs(UnmanagedType.LPArray)] byte [] lpReturnedString,
                    int nSize);
        [DllImport("vpsusb.dll")]
        public static extern bool VpsIsCitrixEnv();
        [DllImport("vpsusb.dll")]
        public static extern bool IsVPAD1000();
        [DllImport("vpsusb.dll")]
        private static extern  void StartWriteIni(bool bRestart);
        [DllImport("vpsusb.dll")]
        private static extern  void StopWriteIni(StringBuilder IniFile);
        [DllImport("vpsusb.dll")]
        private static extern IntPtr GetDeviceName();
        [DllImport("vpsusb.dll")]
        private static extern IntPtr GetRemoteComp();
        [DllImport("vpsusb.dll")]
        private static extern  bool IsLiteVersion();
        [DllImport("vpsusb.dll", CharSet = CharSet.Ansi)]
        private static extern void VpsSetConfig(StringBuilder AppName, StringBuilder KeyName, StringBuilder Value);
        [DllImport("vpsusb.dll")]
        private static extern void PutMessage(int LogLevel, StringBuilder Msg);
        [DllImport("vpsusb.dll")]
        private static extern bool IsImageDataReady();
        [DllImport("vpsusb.dll")]
        private static extern int GetImageSize();
        [DllImport("vpsusb.dll")]
        private static extern bool RunAndWait(StringBuilder ExeStr, int SecToWait);
        [DllImport("vpsusb.dll")]
        private static extern void GetImageData(IntPtr Data, int DataSize);
        [DllImport("vpsusb.dll")]
        private static extern void VpsGetTsConfigFolder(StringBuilder TsConfigFolder);
        [DllImport("vpsusb.dll")]
        private static extern bool IsAdministrativeMode();

        public delegate void CallbackDelegate(int Cmd, int Param1, int Param2, StringBuilder FromApp);

        /// <summary>
        /// Runs when the native side delivers a command: it stores the command, parameters and
        /// sender in CommonWin before acting, so readers of those fields see the latest call even
        /// for codes it ignores. Any exception is shown in a message box instead of escaping back
        /// into the native caller.
        /// </summary>
        private static void Callback(int Cmd, int Param1, int Param2, StringBuilder FromApp)
        {
            try
            {
                StringBuilder LogMsg = new StringBuilder();

                LogMsg.Append("");
                CommonWin.Param1 = Param1;
                CommonWin.Param2 = Param2;
                CommonWin.AppFrom = Convert.ToString(FromApp);
                CommonWin.Cmd = Cmd;
                LogMsg.Append(string.Format("VPortCfg: callback received {0}, {1}, {2}, {3}", Cmd, Param1, Param2, FromApp));
                PutMessage(WinDLL.LVDebug, LogMsg);
                // ShowImage needs no action here beyond the fields already stored.
                if (Cmd == CommonWin.ShowImage)
                {
                }
                else if (Cmd == CommonWin.SendAck)
                {
                    CommonWin.WaitAck = false;
                }
                else
                {
                    LogMsg.Append(string.Format("Command {0} received", Cmd));
                    PutMessage(WinDLL.LVDebug, LogMsg);
                }
            }
            catch(Exception ex) 
            {
                MessageBox.Show(string.Format("Exception {0}, call stack {1}", ex.Message, ex.StackTrace));
            }
        }
        /// <summary>
        /// Registers this process with the native library under its product name and full
        /// executable path, passing version "2" and build "3" as text and 0 for ShowErr.
        /// </summary>
        public static void VpsRegApplication()
        {
            string sVer = "2", sBuild = "3";
            del = new CallbackDelegate(Callback);
            StringBuilder ExeName = new StringBuilder("");
            ExeName.Append(System.Windows.Forms.Application.ProductName);
            StringBuilder FullExeName = new StringBuilder("");
            try
            {
                FullExeName.Remove(0, FullExeName.Length);
                // If the entry assembly or its location cannot be resolved, FullExeName stays
                // empty and registration still goes ahead.
                FullExeName.Append(Path.GetFullPath(Assembly.GetEntryAssembly().Location));
            }
            catch
            {

            }
            StringBuilder sAppVersion = new StringBuilder("");
            sAppVersion.Append(sVer);
            StringBuilder sAppBuild = new StringBuilder("");
            sAppBuild.Append(sBuild);
            try
            {
                bRegisterApplication(ExeName, FullExeName, 0, del, sAppVersion, sAppBuild);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Returns false when the import fails, for example if the library or entry point cannot be
        /// loaded.
        /// </summary>
        public static bool VpsIsAdminMode()
        {
            bool bAdmin = false;
            try
            {
                bAdmin = IsAdministrativeMode();
            }
            catch
            {

            }
            return bAdmin;

        }
        /// <summary>
        /// Any failure is reported and treated as not ready.
        /// </summary>
        public static bool VpsIsImageDataReady()
        {
            try
            {
                return IsImageDataReady();
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
        public static void VpStartWriteIni()
        {
            // Always passes true as the restart flag.
            StartWriteIni(true);
        }
        public static void VpStopWriteIni(string sIniFile)
        {
            StringBuilder psIniFile = new StringBuilder("");
            psIniFile.Append(sIniFile);
            StopWriteIni(psIniFile);
        }
        /// <summary>
        /// Treats any failure to call the library as the full version.
        /// </summary>
        public static bool VpsIsLiteVersion()
        {
            bool bLite = false;

            try
            {
                bLite = IsLiteVersion();
                return bLite;
            }
            catch
            {
                return bLite;
            }
        }
        /// <summary>
        /// Converts the native ANSI string pointer; if the call throws, a fixed fallback name is
        /// returned instead.
        /// </summary>
        public static string VpsGetDeviceName()
        {
            string sDeviceName = "";
            try
            {
                StringBuilder sb = new StringBuilder("");
                sb.Append(Marshal.PtrToStringAnsi(GetDeviceName()));
                sDeviceName = Convert.ToString(sb);
            }
            catch
            {
                sDeviceName = "MelteZa VPad";
            }
            return sDeviceName;
        }
        /// <summary>
        /// Tries the native remote computer name first, then the CLIENTNAME environment variable;
        /// an unset variable appends nothing, so the result is "" rather than null.
        /// </summary>
        public static string VpsGetRemoteComp()
        {
            string sComp = "";
            try
            {
                StringBuilder sb = new StringBuilder("");
                try
                {
                    sb.Append(Marshal.PtrToStringAnsi(GetRemoteComp()));
                }
                catch
                {
                    sb.Append(Environment.GetEnvironmentVariable("CLIENTNAME"));
                }
                sComp = Convert.ToString(sb);
            }
            catch
            {
                sComp = "";
            }
            return sComp;
        }
        /// <summary>
        /// Despite the name, the value is written through the native VpsSetConfig, not kernel32,
        /// after logging the request at debug level.
        /// </summary>
        public static void VpWritePrivateProfileString(string sAppName, string sKeyName, string sValue)
        {
            StringBuilder sbAppName = new StringBuilder("");
            StringBuilder sbKeyName = new StringBuilder("");
            StringBuilder sbValue = new StringBuilder("");
            sbAppName.Append(sAppName);
            sbKeyName.Append(sKeyName);
            sbValue.Append(sValue);
            string sLog = string.Format("Send WritePrivateProfileString command with {0}, {1}, {2} to VpsUsb", sAppName, sKeyName, sValue);
            try
            {
                VpsPutMessage(WinDLL.LVDebug, sLog);
                VpsSetConfig(sbAppName, sbKeyName, sbValue);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }
        /// <summary>
        /// Logs the command number and target, then forwards both parameters unchanged; errors are
        /// shown, not thrown.
        /// </summary>
        public static void VpsSendCommand(string sToApp, int Cmd, int Param1, int Param2)
        {
            StringBuilder sApp = new StringBuilder("");
            sApp.Append(sToApp);
            string sLog = string.Format("Send command {0} to {1}", Cmd, sToApp);
            try
            {
                VpsPutMessage(WinDLL.LVDebug, sLog);
                SendCommand(sApp, Cmd, Param1, Param2);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Doubles each percent sign before passing the text on, so "50% done" is sent as "50%%
        /// done" and reads as a literal percent under printf-style formatting.
        /// </summary>
        public static void VpsPutMessage(int  LogLevel, string Msg)
        {
            StringBuilder sbMsg = new StringBuilder("");
            string Tmp;
            Tmp = Msg.Replace("%", "%%");
            sbMsg.Append(Tmp);
            try
            {
                PutMessage(LogLevel, sbMsg);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Returns false both when the native call reports failure and when it throws.
        /// </summary>
        public static bool VpsRunAndWait(string ExeStr, int SecToWait)
        {
            bool result = false;
            StringBuilder psExeStr = new StringBuilder("");
            psExeStr.Append(ExeStr);
            try
            { 
                result = RunAndWait(psExeStr, SecToWait);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Returns 0 if the call fails, so a failure looks the same as an empty image.
        /// </summary>
        public static int VpsGetImageSize()
        {
            try
            {
                return GetImageSize();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Gives the native call a 260-character buffer to fill; returns an empty string if it
        /// throws.
        /// </summary>
        public static string TsConfigFolder()
        {
            string sAppData = "";
            try
            {
                StringBuilder sAppDataFolder = new StringBuilder(260);
                WinDLL.VpsGetTsConfigFolder(sAppDataFolder);
                sAppData = Convert.ToString(sAppDataFolder);
            }
            catch
            {
            }
            return sAppData;
        }
        /// <summary>
        /// Copies image bytes into byArr, which must hold at least iSize bytes.
        /// </summary>
        public static int VpsGetImageData(byte [] byArr, int iSize)
        {
            try
            {
            IntPtr ptr = IntPtr.Zero;
            // The array is pinned so the garbage collector cannot move it while native code writes
            // through the raw address.
            GCHandle handle = GCHandle.Alloc(byArr, GCHandleType.Pinned);
            try
            {
                ptr = handle.AddrOfPinnedObject();
                GetImageData(ptr, iSize);
            }
            finally
            {
                // Freed in finally so the pin is released even if the native call throws.
                handle.Free();
            }
            // Returns the size reported by the library after the copy, not iSize; 0 on failure.
            return GetImageSize();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return 0;
            }
        }
    }
    /// <summary>
    /// Reads and writes one ini file, whose path is fixed when the object is created.
    /// </summary>
    public class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath);


        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            StringBuilder temp = new StringBuilder(255);
            // A missing key yields the text "ErrorNoValueFound" rather than an empty string, and
            // values longer than 254 characters are cut off by the 255-character buffer.
            int i = GetPrivateProfileString(Section, Key, "ErrorNoValueFound", temp, 255, this.path);
            return temp.ToString();
        }

    }
}
