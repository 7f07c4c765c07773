/*
 * Wraps the native vpsusb.dll functions for configuration lookup, device name, application
 * registration and logging. VpsRegApplication passes Callback to the DLL. Each incoming command is
 * then copied into Common's static fields and logged at debug level through PutMessage.
 * VpsPutMessage is the managed entry point for logging, and VpsGetDeviceName supplies the printer
 * name that Program.Main passes to MyPrinterSettings.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;

/// <summary>
/// wrap functions used in Vpad
/// </summary>
namespace vprtset
{
    class WinDLL
    {
        [DllImport("vpsusb.dll")]
        static extern void bRegisterApplication(StringBuilder ExeName, StringBuilder FullExeName, int ShowErr, MulticastDelegate callback, StringBuilder sVersion, StringBuilder sBuild);
        
        [DllImport("vpsusb.dll")]
        static extern IntPtr GetDeviceName();

        [DllImport("vpsusb.dll")]
        public static extern int VpsGetConfig(string lpAppName, string lpKeyName, string lpDefault,
           byte[] lpReturnedString, int nSize);

        [DllImport("vpsusb.dll")]
        static extern void PutMessage(int LogLevel, StringBuilder Msg);

        /// <summary>
        /// Log levels passed as LogLevel to PutMessage; Callback logs at LVDebug.
        /// </summary>
        public const int LVDebug = 2;
        public const int LVInfo = 3;
        public const int LVWarn = 4;
        public const int LVErr = 5;

        public delegate void CallbackDelegate(int Cmd, int Param1, int Param2, StringBuilder FromApp);

        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays reachable and is not
        /// collected while the DLL can still call it.
        /// </summary>
        static CallbackDelegate del;
        static bool bInsideMsg = false;

        /// <summary>
        /// Stores Param1, Param2, AppFrom and then Cmd in Common, and then logs all four values.
        /// </summary>
        static void Callback(int Cmd, int Param1, int Param2, StringBuilder FromApp)
        {
            StringBuilder MesgText = new StringBuilder();
            MesgText.Append("");

            Common.Param1 = Param1;
            Common.Param2 = Param2;
            Common.AppFrom = Convert.ToString(FromApp);
            Common.Cmd = Cmd;
                MesgText.Append(String.Format("VPRTSET: callback received {0}, {1}, {2}, {3}", Cmd, Param1, Param2, FromApp));
                PutMessage(LVDebug, MesgText);

        }

        /// <summary>
        /// A null pointer from GetDeviceName becomes a null string, which Append ignores, so the
        /// result is then empty. Any exception, including the DLL failing to load, returns the
        /// fixed fallback name instead.
        /// </summary>
        public static String VpsGetDeviceName()
        {
            String DeviceName = "";
            try
            {
                StringBuilder strName = new StringBuilder(100);
                strName.Remove(0, strName.Length);
                strName.Append(Marshal.PtrToStringAnsi(GetDeviceName()));
                DeviceName = Convert.ToString(strName);
            }
            catch
            {
                DeviceName = "MelteZa VPad";
            }
            return DeviceName;
        }

        /// <summary>
        /// Registers this executable with the DLL, passing its product name, full path, version,
        /// build and the callback.
        /// </summary>
        public static void VpsRegApplication()
        {
            String[] versions;
            String Vers, Build;
            Vers = Application.ProductVersion;
            versions = Vers.Split('.');
            Vers = versions[0] + "." + versions[1];
            Build = versions[2];

            del = new CallbackDelegate(Callback);
            StringBuilder Exe = new StringBuilder(250);
            Exe.Remove(0, Exe.Length);
            Exe.Append(Application.ProductName);
            StringBuilder FullExe = new StringBuilder(250);

            FullExe.Remove(0, FullExe.Length);
            StringBuilder sVersion = new StringBuilder(250);
            sVersion.Remove(0, sVersion.Length);
            sVersion.Append(Vers);
            StringBuilder sBuild = new StringBuilder(250);
            sBuild.Remove(0, sBuild.Length);
            sBuild.Append(Build);
            FullExe.Append(Assembly.GetExecutingAssembly().Location);
            try
            {
                // ShowErr is passed as 0. Registration failures are shown in a message box rather
                // than thrown to the caller.
                bRegisterApplication(Exe, FullExe, 0, del, sVersion, sBuild);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", ex.Message, ex.StackTrace));
            }

        }

        public static void VpsPutMessage(int LogLevel, String Msg)
        {
            // Reentry guard: a call made while another is still inside, for example one triggered
            // from PutMessage or the error message box, returns without logging.
            if (bInsideMsg == true)
                return;

            bInsideMsg = true;
            
            try
            {
                StringBuilder MesgText = new StringBuilder("");

                MesgText.Append(Msg);

                try
                {
                    String ret = MesgText.ToString();

                    PutMessage(LogLevel, MesgText);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format("Exception {0} at {1}", ex.Message, ex.StackTrace));
                }
            }
            finally
            {
                // Reset in finally so that one failure does not block every later message.
                bInsideMsg = false;
            }
        }
    }
}
