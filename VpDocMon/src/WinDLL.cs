/*
 * Wraps the native vpsusb.dll device library for the rest of the program: private P/Invoke
 * declarations are exposed through public static Vps* methods that convert StringBuilder buffers,
 * pointers and pinned arrays into managed strings, numbers and byte arrays. Many of these wrappers
 * catch exceptions, usually reporting them in a message box. VpsRegApplication hands the static
 * Callback to the native library, which then calls back with command codes; Callback copies each
 * command into shared Common fields and drives the main form through repaint, busy state, printing
 * and exit. Logging goes to the native PutMessage and, through VpsPutMessage, to the form's log as
 * well.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;

namespace VpDocMon
{
    class WinDLL
    {

        [DllImport("kernel32.dll")]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);
        /// <summary>
        /// Signature of the notification routine the native library calls after registration;
        /// Callback below matches it, so its delegate can be passed as the callback argument of
        /// bRegisterApplication.
        /// </summary>
        public delegate void CallbackDelegate(int Cmd, int Param1, int Param2, StringBuilder FromApp);

        // -- Define Methods --//
        [DllImport("vpsusb.dll")]
        private static extern void bRegisterApplication(StringBuilder ExeName, StringBuilder FullExeName, int ShowErr, MulticastDelegate callback, StringBuilder sVersion, StringBuilder sBuild);

        [DllImport("vpsusb.dll")]
        private static extern void bUnRegisterApplication();

        [DllImport("vpsusb.dll")]
        private static extern void SendCommand(StringBuilder ExeName, Int32 Cmd, Int32 iFirstParam, Int32 iSecParam);

        [DllImport("vpsusb.dll")]
        private static extern IntPtr GetDeviceName();

        [DllImport("vpsusb.dll")]
        private static extern void VpsSetAdFile(StringBuilder FullFileName, Int32 TimeOut);

        [DllImport("vpsusb.dll")]
        public static extern Boolean VpsIsCitrixEnv();


        [DllImport("vpsusb.dll")]
        private static extern void VpsSetAdFileList(StringBuilder FileName, StringBuilder AdFolder);


        /// <summary>
        /// Takes plain strings plus a caller-allocated byte array; nSize must not exceed the array
        /// length, since the native side gets only the array and that size.
        /// </summary>
        [DllImport("vpsusb.dll")]
        public static extern int VpsGetConfig(String lpAppName, String lpKeyName, String lpDefault, byte[] lpReturnedString, int nSize);

        [DllImport("vpsusb.dll")]
        private static extern IntPtr GetPrintFileName();

        [DllImport("vpsusb.dll")]
        private static extern void PutMessage(Int32 LogLevel, StringBuilder Msg);

        [DllImport("vpsusb.dll")]
        private static extern Boolean IsImageDataReady();

        [DllImport("vpsusb.dll")]
        private static extern Int16 ActiveModuleAmount();

        [DllImport("vpsusb.dll")]
        private static extern int GetNextActiveModule(StringBuilder ModName, StringBuilder ModVer, StringBuilder ModBuild);

        [DllImport("vpsusb.dll")]
        private static extern int CreateExeFileList();

        [DllImport("vpsusb.dll")]
        private static extern Boolean GetNextExeFileFromList(StringBuilder ModName, StringBuilder ModVer, StringBuilder ModBuild);

        [DllImport("vpsusb.dll")]
        private static extern int GetImageSize();

        /// <summary>
        /// Writes image bytes into the memory at Data, up to DataSize, and returns the page number
        /// and page count through pointer-sized out values that VpsGetImageData narrows to int.
        /// </summary>
        [DllImport("vpsusb.dll")]
        private static extern void GetImageData(IntPtr Data, Int32 DataSize, out IntPtr wPage, out IntPtr wOfPages);

        [DllImport("vpsusb.dll")]
        private static extern void GetCurrentDocPage(out IntPtr wPage, out IntPtr wOfPages);

        [DllImport("vpsusb.dll")]
        private static extern void VpsGetPicSize(out IntPtr wHeight, out IntPtr wWidth);

        [DllImport("vpsusb.dll")]
        private static extern Byte VpsGetVpadStat();

        [DllImport("vpsusb.dll")]
        private static extern Byte RunAndWait(StringBuilder sbPath, Int32 Seconds);

        [DllImport("vpsusb.dll")]
        private static extern void GetVpadDetails(StringBuilder sVersion, StringBuilder sProtocol, StringBuilder sSerial);

        [DllImport("vpsusb.dll")]
        private static extern void GetLastInDoc(StringBuilder DocName, Int32 iLen);

        [DllImport("vpsusb.dll")]
        private static extern Boolean GetLastViewDoc(StringBuilder DocName, Int32 iLen);

        [DllImport("vpsusb.dll")]
        private static extern Boolean GetLastOutDoc(StringBuilder DocName, Int32 iLen);

        [DllImport("vpsusb.dll")]
        public static extern void GetProdNameCS(StringBuilder sb);

        [DllImport("vpsusb.dll")]
        public static extern void GetProdVerCS(StringBuilder sb);
        [DllImport("vpsusb.dll")]
        private static extern void GetCopyright(StringBuilder sbCopyright, int Len);

        [DllImport("vpsusb.dll")]
        private static extern void SetMarkerState(int iVis, int xTL, int yTL, int xBR, int yBR);

        [DllImport("vpsusb.dll")]
        private static extern void SetTextMarker(int xTL, int yTL, int xBR, int yBR);
        [DllImport("vpsusb.dll")]
        private static extern void GetDeviceSize(StringBuilder sbWidth, StringBuilder sbHeight);

        [DllImport("vpsusb.dll")]
        private static extern Boolean IsVPAD1000();

        [DllImport("vpsusb.dll")]
        private static extern int VpsValidateFile(String FileName, StringBuilder Msg, Int32 iLen);

        /// <summary>
        /// Returns the native result code unchanged and the native message text. The buffer holds
        /// 512 characters, and its capacity is passed as the limit so the native side knows how
        /// much it may write.
        /// </summary>
        public static int ValidateFile(string sFile, out string sMessage)
        {
            StringBuilder sbMsg = new StringBuilder(512);
            int iRes = VpsValidateFile(sFile, sbMsg, sbMsg.Capacity);
            sMessage = Convert.ToString(sbMsg);
            return iRes;
        }

        /// <summary>
        /// Holds the delegate passed to bRegisterApplication in a static field for the life of the
        /// process, so the garbage collector cannot reclaim it while native code may still call
        /// back through it.
        /// </summary>
        static CallbackDelegate del;

        /// <summary>
        /// Log levels passed as the first argument of PutMessage and VpsPutMessage.
        /// </summary>
        public const int LVDebug = 2;
        public const int LVInfo = 3;
        public const int LVWarn = 4;
        public const int LVErr = 5;
        /// <summary>
        /// Reentrancy guard for VpsPutMessage; it is true only while a message is being written.
        /// </summary>
        static private bool bInsideMsg = false;
        /// <summary>
        /// Entry point for commands from the native library. Cmd, both parameters and the sending
        /// application are stored in Common before anything else, so the rest of the program can
        /// read the latest command even when processing is stopped. Each form call is guarded by a
        /// null check on Common.theForm, so commands that arrive before the form exists only update
        /// Common flags.
        /// </summary>
        static private void Callback(int Cmd, Int32 Param1, Int32 Param2, StringBuilder FromApp)
        {
            StringBuilder sbLog = new StringBuilder();
            sbLog.Append(""); //Clear sbLog
            Common.Param1 = Param1;
            Common.Param2 = Param2;
            Common.AppFrom = Convert.ToString(FromApp);
            Common.Cmd = Cmd;
            // Logged through the native PutMessage directly rather than VpsPutMessage, so callback
            // traces do not reach the form's log and bypass the bInsideMsg guard.
            sbLog.Append(String.Format("VPDOCMON: callback received {0}, {1}, {2}, {3}", Cmd, Param1, Param2, FromApp));
            WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
            String sPath = "";
            // Once the close command has set bStopCallback, later callbacks still record their
            // values above but do no further work.
            if (Common.bStopCallback) return;
            try
            {
                switch (Cmd)
                {
                    case (int)MainForm.ToVpAppMnCommand.CM_ShowImage://46
                        sbLog.Remove(0, sbLog.Length);
                        sbLog.Append(String.Format("VPDOCMON: Show shared image"));
                        WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
                        // The flag tells the form that a shared image is waiting, and
                        // MySetInvalid(true) asks it to repaint and pick the image up.
                        Common.bShowImgArrived = true;
                        if (Common.theForm != null) Common.theForm.MySetInvalid(true);
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_PrintFile://52
                        // The file name is fetched from the native library at the moment of the
                        // command, not taken from Param1 or Param2.
                        sPath = VpsGetPrintFileName();
                        sbLog.Remove(0, sbLog.Length);
                        sbLog.Append(String.Format("VPDOCMON: print file {0}", sPath));
                        WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
                        if (Common.theForm != null) Common.theForm.PrintFile(sPath);
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_GetDocPage://62
                        sbLog.Remove(0, sbLog.Length);
                        sbLog.Append(String.Format("VPDOCMON: Show current document page"));
                        WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
                        // Handled like the show-image command: the same flag and repaint request
                        // make the form fetch the current document page.
                        Common.bShowImgArrived = true;
                        if (Common.theForm != null) Common.theForm.MySetInvalid(true);
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_CloseApps://54
                        // Full-screen mode is left first so the form's saved window state is
                        // restored before the application exits.
                        if (Common.bIsFullScreen)
                        {
                            Common.bIsFullScreen = false;
                            if (Common.theForm != null) MainForm.formState.Restore(Common.theForm);
                        }
                        sbLog.Remove(0, sbLog.Length);
                        sbLog.Append(String.Format("VPDOCMON: Exit to restart."));
                        WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
                        // The order matters: unregistering ends native notifications,
                        // bStopCallback blocks any that still arrive, and only then does
                        // Application.Exit close the message loops.
                        VpsUnRegApplication();
                        Common.bStopCallback = true;
                        Application.Exit();
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_GetDocStk://49
                        sbLog.Remove(0, sbLog.Length);
                        sbLog.Append(String.Format("VPDOCMON: Set VPad busy"));
                        WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
                        // Sets the busy state on the form and records state 'B' with a change
                        // flag, so the repaint requested below can draw the new state.
                        if (Common.theForm != null) Common.theForm.MySetBusy(true);
                        Common.vsVpadState = 'B';
                        Common.bVpadStateChanged = true;
                        if (Common.theForm != null) Common.theForm.MySetInvalid(true);
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_CloseGetDocStk://50
                        sbLog.Remove(0, sbLog.Length);
                        sbLog.Append(String.Format("VPDOCMON: Set VPad idle"));
                        WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
                        // Going idle also clears the shape and text markers, records state 'C',
                        // hides the wizard and clears the busy state before repainting.
                        Common.bShowShape = false;
                        Common.bShowMarkText = false;
                        Common.vsVpadState = 'C';
                        Common.bVpadStateChanged = true;
                        if (Common.theForm != null)
                        {
                            Common.theForm.MyHideWiz();
                            Common.theForm.MySetBusy(false);
                            Common.theForm.MySetInvalid(true);
                        }
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_Ack://Positive response
                        // Both the positive and negative response clear WaitAck, so code waiting
                        // for an answer stops waiting either way; the negative response also shows
                        // a message box first.
                        Common.WaitAck = false;
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_Nak://Negative response
                        MessageBox.Show("The requested operation caused negative response. See Agent's log for more details.");
                        Common.WaitAck = false;
                        break;
                    // These command codes are accepted and ignored; they only produce the trace
                    // logged above.
                    case (int)MainForm.ToVpAppMnCommand.CM_GetSignature://47
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_FromAgent://48
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_ClosePrint://51
                        break;
                    case (int)MainForm.ToVpAppMnCommand.CM_ShowDocstack://53
                        break;
                }

            }
            catch (Exception E)
            {
                // Any exception thrown while handling a command is caught here and shown, so it
                // does not propagate back into the native caller.
                MessageBox.Show(String.Format("Exception {0} in Callback {1}, {2}", E.Message, E.StackTrace, E.InnerException));
            }
        }

        public static void VpsGetCopyRight(out string sCopyright)
        {
            StringBuilder sb = new StringBuilder(100);
            sCopyright = "";
            sb.Remove(0, sb.Length);
            try
            {
                GetCopyright(sb, 100);
                sCopyright = Convert.ToString(sb);
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} in GetCopyright {1}, {2}", E.Message, E.StackTrace, E.InnerException));
            }
            if (sCopyright.Length == 0) sCopyright = "Copyright 2012 MelteZa Ltd.";
        }

        /// <summary>
        /// Passes the native answer through with no exception handling.
        /// </summary>
        public static bool VpsIsVPAD1000()
        {
            return IsVPAD1000();
        }

        /// <summary>
        /// Both values come back as text in 10-character buffers and are returned as strings
        /// without parsing; after an exception both are empty strings.
        /// </summary>
        public static void VpsGetDeviceSize(out string sWidth, out string sHeight)
        {
            StringBuilder sbWidth = new StringBuilder(10);
            StringBuilder sbHeight = new StringBuilder(10);
            sWidth = "";
            sHeight = "";
            sbWidth.Remove(0, sbWidth.Length);
            sbHeight.Remove(0, sbHeight.Length);

            try
            {
                GetDeviceSize(sbWidth, sbHeight);
                sWidth = Convert.ToString(sbWidth);
                sHeight = Convert.ToString(sbHeight);
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} in VpsGetDeviceSize {1}, {2}", E.Message, E.StackTrace, E.InnerException));
            }
        }

        /// <summary>
        /// Normalizes the rectangle so the first corner is top-left before calling the native
        /// routine. For example xTL 300, xBR 100 becomes xTL 100, xBR 300; y is handled the same
        /// way. Any exception is swallowed silently.
        /// </summary>
        public static void VpsSetMarkerState(int iVis, int xTL, int yTL, int xBR, int yBR)
        {
            try
            {
                int iTemp;
                if (xTL > xBR)
                {
                    iTemp = xTL;
                    xTL = xBR;
                    xBR = iTemp;
                }
                if (yTL > yBR)
                {
                    iTemp = yTL;
                    yTL = yBR;
                    yBR = iTemp;
                }
                SetMarkerState(iVis, xTL, yTL, xBR, yBR);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same corner normalization as VpsSetMarkerState, but without the visibility argument;
        /// exceptions are swallowed silently.
        /// </summary>
        public static void VpsSetTextMarker(int xTL, int yTL, int xBR, int yBR)
        {
            try
            {
                int iTemp;
                if (xTL > xBR)
                {
                    iTemp = xTL;
                    xTL = xBR;
                    xBR = iTemp;
                }
                if (yTL > yBR)
                {
                    iTemp = yTL;
                    yTL = yBR;
                    yBR = iTemp;
                }
                SetTextMarker(xTL, yTL, xBR, yBR);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Converts the ANSI string pointer returned by the native library into a managed string.
        /// If the call throws, a built-in fallback device name is returned instead.
        /// </summary>
        public static String VpsGetDeviceName()
        {
            String sDevName = "";
            try
            {
                StringBuilder sbDevName = new StringBuilder(100);
                sbDevName.Remove(0, sbDevName.Length);
                sbDevName.Append(Marshal.PtrToStringAnsi(GetDeviceName()));
                sDevName = Convert.ToString(sbDevName);
            }
            catch
            {
                sDevName = "MelteZa VPad";
            }
            return sDevName;
        }

        public static void VpsRegApplication()
        {
            string sVer = Application.ProductVersion;
            string sTemp;
            String[] astrVer;
            astrVer = sVer.Split('.');
            sVer = astrVer[0] + "." + astrVer[1];
            sTemp = astrVer[2];

            // The delegate is stored in the static field del before registration, keeping it alive
            // for as long as native code may call it.
            del = new CallbackDelegate(Callback);
            StringBuilder sbAppName = new StringBuilder(250);
            sbAppName.Remove(0, sbAppName.Length);
            sbAppName.Append(Application.ProductName);
            StringBuilder sbFullExeName = new StringBuilder(250);
            sbFullExeName.Remove(0, sbFullExeName.Length);
            StringBuilder sbVer = new StringBuilder(250);
            sbVer.Remove(0, sbVer.Length);
            sbVer.Append(sVer);
            StringBuilder sbBuild = new StringBuilder(250);
            sbBuild.Remove(0, sbBuild.Length);
            sbBuild.Append(sTemp);

            sbFullExeName.Append(Assembly.GetExecutingAssembly().Location);

            try
            {
                // ShowErr is passed as 0; a failed call is reported in a message box and the
                // application continues unregistered.
                bRegisterApplication(sbAppName, sbFullExeName, 0, del, sbVer, sbBuild);
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
        }

        /// <summary>
        /// Ends the registration made by VpsRegApplication; the close command calls it before
        /// exiting.
        /// </summary>
        public static void VpsUnRegApplication()
        {
            try
            {
                bUnRegisterApplication();
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
        }

        /// <summary>
        /// No exception handling, and the native byte result is discarded.
        /// </summary>
        public static void VpsRunAndWait(string sPath, int iSec)
        {
            StringBuilder sbPath = new StringBuilder(250);
            sbPath.Remove(0, sbPath.Length);
            sbPath.Append(sPath);
            RunAndWait(sbPath, iSec);
        }

        /// <summary>
        /// The native call returns nothing, so success here means the 255-character buffer came
        /// back non-empty.
        /// </summary>
        public static Boolean VpsGetLastInDoc(out String sDocName)
        {
            Boolean bRet = false;
            sDocName = "";
            try
            {
                StringBuilder sbDocName = new StringBuilder(255);
                Int32 iLen = 255;
                GetLastInDoc(sbDocName, iLen);
                sDocName = Convert.ToString(sbDocName);
                bRet = sDocName.Length > 0;
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
            return bRet;
        }

        /// <summary>
        /// Unlike VpsGetLastInDoc, success comes from the native Boolean, and the name is read only
        /// when that is true.
        /// </summary>
        public static Boolean VpsGetLastViewDoc(out String sDocName)
        {
            Boolean bRet = false;
            sDocName = "";
            try
            {
                StringBuilder sbDocName = new StringBuilder(255);
                Int32 iLen = 255;
                bRet = GetLastViewDoc(sbDocName, iLen);
                if (bRet) sDocName = Convert.ToString(sbDocName);
                else sDocName = "";
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
            return bRet;
        }

        /// <summary>
        /// Same logic as VpsGetLastViewDoc but without a try block, so exceptions reach the caller.
        /// </summary>
        public static Boolean VpsGetLastOutDoc(out String sDocName)
        {
            StringBuilder sbDocName = new StringBuilder(255);
            Int32 iLen = 255;
            Boolean bRet = GetLastOutDoc(sbDocName, iLen);
            if (bRet) sDocName = Convert.ToString(sbDocName);
            else sDocName = "";
            return bRet;
        }

        /// <summary>
        /// Fills three 50-character buffers for version, protocol and serial; there is no exception
        /// handling.
        /// </summary>
        public static void VpsGetVpadDetails(out string sVer, out string sProt, out string sSer)
        {
            StringBuilder sbVer = new StringBuilder(50);
            sbVer.Remove(0, sbVer.Length);
            StringBuilder sbProt = new StringBuilder(50);
            sbProt.Remove(0, sbProt.Length);
            StringBuilder sbSer = new StringBuilder(50);
            sbSer.Remove(0, sbSer.Length);

            GetVpadDetails(sbVer, sbProt, sbSer);

            sVer = Convert.ToString(sbVer);
            sProt = Convert.ToString(sbProt);
            sSer = Convert.ToString(sbSer);
        }

        /// <summary>
        /// Joins the two native values as name, " v. ", version; a name "Pad" and version "2.1"
        /// give "Pad v. 2.1".
        /// </summary>
        public static String VpsGetProdData()
        {
            StringBuilder sbProdName = new StringBuilder(200);
            StringBuilder sbProdVer = new StringBuilder(200);
            sbProdName.Remove(0, sbProdName.Length);
            sbProdVer.Remove(0, sbProdVer.Length);
            GetProdNameCS(sbProdName);
            GetProdVerCS(sbProdVer);
            String sPrdnVers = Convert.ToString(sbProdName) + " v. " + Convert.ToString(sbProdVer);
            return sPrdnVers;
        }

        /// <summary>
        /// Returns false after showing the exception, so callers treat a failed call as no image
        /// ready.
        /// </summary>
        public static bool VpsIsImageDataReady()
		{
            try
            {
                return IsImageDataReady();
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
                return false;
            }
		}
        /// <summary>
        /// Starts from the byte value of the character '2', which is returned unchanged when the
        /// native call throws.
        /// </summary>
        public static Byte GetVpadState()
        {
            Byte bVpadState = (Byte)'2';
            try
            {
                bVpadState = VpsGetVpadStat();
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }

            return bVpadState;
        }



        /// <summary>
        /// Converts the ANSI pointer from the native library to a string; there is no exception
        /// handling, so failures reach the caller, which includes Callback's try block.
        /// </summary>
        public static String VpsGetPrintFileName()
        {
            String sPFN;
            StringBuilder sbPFN = new StringBuilder(Marshal.PtrToStringAnsi(GetPrintFileName()));
            sPFN = sbPFN.ToString();
            return sPFN;
        }

        /// <summary>
        /// Logs the file and time-out through VpsPutMessage before the native call, so the request
        /// is recorded even if the call fails.
        /// </summary>
        public static void VpsVpsSetAdFile(string sAdFile, int iTimeOut)
        {
            StringBuilder sbTemp = new StringBuilder("");
            sbTemp.Append(sAdFile);
            String sTemp = String.Format("Set commercial {0} with time-out {1}", sAdFile, iTimeOut);
            try
            {
                VpsPutMessage(WinDLL.LVDebug, sTemp);
                VpsSetAdFile(sbTemp, iTimeOut);
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
        }

        /// <summary>
        /// Sends the list as the first argument and null as the folder argument.
        /// </summary>
        public static void VpsVpsSetAdList(string sAdList)
        {
            StringBuilder sbTemp = new StringBuilder("");
            StringBuilder sbTemp1 = null;
            sbTemp.Append(sAdList);
            String sTemp = String.Format("Set list {0}", sAdList);
            try
            {
                VpsPutMessage(WinDLL.LVDebug, sTemp);
                VpsSetAdFileList(sbTemp, sbTemp1);
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
        }

        /// <summary>
        /// Logs the command code and target, for example "Send command 46 to Agent", then sends the
        /// command with both parameters to the named application.
        /// </summary>
        public static void VpsSendCommand(String sToApp, int Cmd, Int32 Param1, Int32 Param2)
        {
            StringBuilder sbToApp = new StringBuilder("");
            sbToApp.Append(sToApp);
            String sTemp = String.Format("Send command {0} to {1}", Cmd, sToApp);
            try
            {
                VpsPutMessage(WinDLL.LVDebug, sTemp);
                SendCommand(sbToApp, Cmd, Param1, Param2);
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
        }


        /// <summary>
        /// Writes to the native log at the given level and to the form's log, always at the form's
        /// DEBUG level. If anything in that path calls back into this method, such as AddToLog or
        /// the error message box, the nested message is dropped because bInsideMsg is still set;
        /// finally clears the flag even if an exception escapes.
        /// </summary>
        public static void VpsPutMessage(int LogLevel, string Msg)
        {
            if (bInsideMsg) return;
            bInsideMsg = true;

            try
            {
                StringBuilder sbTemp;
                string sTemp;
                sbTemp = new StringBuilder("");
                sbTemp.Append(Msg);


                try
                {
                    sTemp = sbTemp.ToString();

                    PutMessage(LogLevel, sbTemp);
                    if (Common.theForm != null)
                        Common.theForm.AddToLog(sTemp, MainForm.LogLevel.DEBUG);
                }
                catch (Exception E)
                {
                    MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
                }
            }
            finally
            {
                bInsideMsg = false;
            }
        }

        /// <summary>
        /// Returns 0 after showing an exception, which callers see as an empty image.
        /// </summary>
        public static int VpsGetImageSize()
        {
            int iRet;

            try
            {
                iRet = GetImageSize();
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
                iRet = 0;
            }
          
            return iRet;

        }

        /// <summary>
        /// Direct pass-through with no exception handling.
        /// </summary>
        public static short VpsActiveModuleAmount()
        {
            return ActiveModuleAmount();
        }

        /// <summary>
        /// The native int result is narrowed to short by the cast.
        /// </summary>
        public static short VpsCreateExeFileList()
        {
            return ((short)CreateExeFileList());
        }

        /// <summary>
        /// Returns the native result code; the three 50-character buffers are converted even when
        /// that code reports no module, so the outs may be empty.
        /// </summary>
        public static int VpsGetNextActiveModule(out String ModName, out String ModVer, out String ModBuild)
        {
            StringBuilder sbModName = new StringBuilder(50);
            StringBuilder sbModVer = new StringBuilder(50);
            StringBuilder sbModBuild = new StringBuilder(50);

            int iRet;

            iRet = GetNextActiveModule(sbModName, sbModVer, sbModBuild);

            ModName = Convert.ToString(sbModName);
            ModVer = Convert.ToString(sbModVer);
            ModBuild = Convert.ToString(sbModBuild);

            return iRet;
        }

        /// <summary>
        /// Converts the native Boolean to 1 or 0; the buffers are converted in either case, so when
        /// 0 is returned the outs may hold empty strings.
        /// </summary>
        public static int VpsGetNextExeFileFromList(out String ModName, out String ModVer, out String ModBuild)
        {
            StringBuilder sbModName = new StringBuilder(50);
            StringBuilder sbModVer = new StringBuilder(50);
            StringBuilder sbModBuild = new StringBuilder(50);

            int iRet;
            bool bRet;

            bRet = GetNextExeFileFromList(sbModName, sbModVer, sbModBuild);
            if (bRet)
                iRet = 1;
            else
                iRet = 0;

            ModName = Convert.ToString(sbModName);
            ModVer = Convert.ToString(sbModVer);
            ModBuild = Convert.ToString(sbModBuild);

            return iRet;
        }

        /// <summary>
        /// Pins byArr so the garbage collector cannot move it while native code writes into it; the
        /// native side gets only the address and iSize, so byArr must be at least iSize bytes long.
        /// The page defaults of 1 of 1 remain if the call throws.
        /// </summary>
        public static int VpsGetImageData(byte[] byArr, int iSize, out int iPage, out int iOfPages)
        {
            StringBuilder sbLog = new StringBuilder();
            sbLog.Append(""); //Clear sbLog
            iPage = 1;
            iOfPages = 1;
            try
            {
                IntPtr wPage, wOfPages;
                IntPtr iptr = IntPtr.Zero;
                GCHandle hArr = GCHandle.Alloc(byArr, GCHandleType.Pinned);
                iptr = hArr.AddrOfPinnedObject();
                GetImageData(iptr, iSize, out wPage, out wOfPages);
                // The handle is released right after the native write, once the address is no
                // longer needed.
                hArr.Free();
                iPage = (int)wPage;
                iOfPages = (int)wOfPages;

                sbLog.Remove(0, sbLog.Length);
                sbLog.Append(String.Format("VPDOCMON: Show image, page {0} of {1}", wPage, wOfPages));
                WinDLL.PutMessage(WinDLL.LVDebug, sbLog);

                // The returned count comes from a fresh GetImageSize call, not from iSize; after
                // an exception the method returns 0.
                return GetImageSize();
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
                return 0;
            }
        }

        /// <summary>
        /// Reads the current page and page count without fetching image data; after an exception
        /// both outs stay at 1, the same default as VpsGetImageData.
        /// </summary>
        public static void VpsGetCurrentDocPage(out int iPage, out int iOfPages)
        {
            StringBuilder sbLog = new StringBuilder();
            sbLog.Append(""); //Clear sbLog
            iPage = 1;
            iOfPages = 1;
            try
            {
                IntPtr wPage, wOfPages;
                GetCurrentDocPage(out wPage, out wOfPages);
                iPage = (int)wPage;
                iOfPages = (int)wOfPages;
                sbLog.Remove(0, sbLog.Length);
                sbLog.Append(String.Format("VPDOCMON: Show image, page {0} of {1}", wPage, wOfPages));
                WinDLL.PutMessage(WinDLL.LVDebug, sbLog);
            }
            catch (Exception E)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}", E.Message, E.StackTrace));
            }
        }
    }
}
