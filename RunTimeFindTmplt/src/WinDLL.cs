/*
 * Holds process-wide settings and native bindings for the rest of the program. Folder paths, paper
 * size and a debug flag live in public static fields that WinDllInit fills from configuration read
 * through VpsGetConfig, so WinDllInit must succeed before other code relies on them. Logging goes
 * through PutMessage with a level constant and a null-terminated buffer built by frmtDebugMessage.
 * SigWizFile and SigWizInitDataFile wrap the signing library's entry points: they turn strings
 * into StringBuilder buffers and check session state and file existence before the native call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace RunTimeFindTmplt
{
    partial class WinDLL
    {
        private const string InstVersion = "MelteZa";
        public static string VpsInbxFldr = string.Empty;
        public static string InstallPath = "";
        public static string VpsOutbxFldr = string.Empty;
        public static string VpsTempltsFldr = string.Empty;
        public static string VpsScrptsFldr = string.Empty;
        public static string VpsDatFldPath = string.Empty;

        /// <summary>
        /// These are the config values times 100, as WinDllInit maps them: "8.50" becomes 850 and
        /// "11.69" becomes 1169. The values here are the defaults, kept when the setting is missing
        /// or unrecognized.
        /// </summary>
        public static int FinPaperWidth = 800;
        public static int FinPaperHeight = 1132;
        public static Boolean ShowDbgMsgBx = false;

        public static Int32 VPrintHeight = 1132;
        public static Int32 VPrintWidth = 800;
        public static Int32 VPrintRes = -1;

        public static float scaleXVal = 1f;
        public static float scaleYVal = 1f;


        #region LogLevel

        /// <summary>
        /// These are passed as iLevel to PutMessage. They equal the ordinal positions of
        /// DEBUG_LEVEL (2) through ERROR_LEVEL (5) in LOG_LEVEL.
        /// </summary>
        public const Int32 LVDebug = 2;
        public const Int32 LVInfo = 3;
        public const Int32 LVWarn = 4;
        public const Int32 LVErr = 5;

        #endregion

        public enum LOG_LEVEL
        {
            FUNC_DEBUG,
            LOWDEB_LEVEL,
            DEBUG_LEVEL,
            INFO_LEVEL,
            WARN_LEVEL,
            ERROR_LEVEL
        };

        public delegate void CallbackDelegate(
            int Cmd, 
            int Param1,
            int Param2, 
            StringBuilder FromApp);

        //set the signature area on the specified page
        [DllImport("SigWiz.dll")]
        public static extern int setSign(
          Int32 pageNum, 
          Int32 x1, 
          Int32 y1, 
          Int32 x2, 
          Int32 y2);

        //write the signed pdf document to the specified output file
        [DllImport("SigWiz.dll")]
        public static extern int vpsGetSignWizToFile(
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder inFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder outFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errOutBaff,
            Int32 errOutBaffLen
            );

        [DllImport("SigWiz.dll")]
        public static extern int vpsGetSignWizFile(
          [MarshalAs(UnmanagedType.LPTStr)] StringBuilder inFileName,
          [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errOutBaff,
          Int32 errOutBaffLen
          );

        //the signer mangement functions

        [DllImport("SigWiz.dll")]
        public static extern int vpsGetSignWizFileSM(
                [MarshalAs(UnmanagedType.LPTStr)] StringBuilder inFileName,
                [MarshalAs(UnmanagedType.LPTStr)] StringBuilder outFileName,
                [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errOutBaff,
                Int32 errOutBaffLen,
                Char smFlag
            );

        /// <summary>
        /// The corners of the area on the given page come back through the ref parameters.
        /// </summary>
        [DllImport("SigWiz.dll")]
        public static extern int getSignCoardsOnPage(Int32 pageNum, ref Int32 x1, ref Int32 y1, ref Int32 x2, ref Int32 y2);


        [DllImport("SigWiz.dll")]
        public static extern void abortSigWizSession();


        //SigWiz state
        [DllImport("SigWiz.dll")]
        public static extern Int32 isSigWizInialized();


        //remove signature from aspecified page
        [DllImport("SigWiz.dll")]
        public static extern Int32 rmvSignOnPage(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2);

        [DllImport("SigWiz.dll")]
        public static extern Int32 vpsGetSignWizFileSMXml(
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder inFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder outFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder outXmlFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errOutBaff,
            Int32 errOutBaffLen,
            Char smFlag
            );

        [DllImport("SigWiz.dll")]
        public static extern Int32 vpsGetSignWizFileBin(
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder inFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder outFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder outXmlFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errOutBaff,
            Int32 errOutBaffLen,
            Char smFlag
            );

        /// <summary>
        /// SizeParamIndex = 4 tells the marshaler that nSize is the length of lpReturnedString.
        /// WinDllInit treats the return value as the number of bytes written and decodes only that
        /// many.
        /// </summary>
        [DllImport("vpsusb.dll")]
        public static extern int VpsGetConfig(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4, ArraySubType = UnmanagedType.U1)]
            byte[] lpReturnedString,
            Int32 nSize);
        
        [DllImport("vpsusb.dll")]
        public static extern void PutMessage(
            Int16 iLevel,                                  
            [MarshalAs(UnmanagedType.LPTStr)] char[] pszMsg);


        [DllImport("vpsusb.dll")]
        public static extern bool VpsIsCitrixEnv();

        [DllImport("vpsusb.dll")]
        private static extern IntPtr GetRemoteComp();

        /// <summary>
        /// Prefixes the message with the program tag and copies it into a char array one element
        /// longer than the text, so the last element keeps its default '\0' and PutMessage gets a
        /// null-terminated buffer. Example: inMsg "abc" gives a 21-character text in a 22-element
        /// array.
        /// </summary>
        public static char[] frmtDebugMessage(string inMsg)
        {
            string result = "RunTimeFindTmplt: " + inMsg;
            char[] resArr = new char[result.Length + 1];
            result.ToCharArray();
            resArr[inMsg.Length] = '\0';

            for (int i = 0; i < result.Length; i++)
                resArr[i] = result[i];


            return resArr;
        }

        /// <summary>
        /// Returns the remote computer name when VpsIsCitrixEnv reports true, and an empty string
        /// otherwise. If the native path throws, the CLIENTNAME environment variable is tried
        /// instead. A failure there also yields an empty string, so callers get a string rather
        /// than an exception.
        /// </summary>
        public static string VpsGetRemoteComp()
        {
            string sVpsRemoteComp = "";
            try
            {
                StringBuilder sbTmpBffrLoc = new StringBuilder("");
                try
                {
                    // PtrToStringAnsi reads the returned pointer as an ANSI null-terminated
                    // string.
                    if (VpsIsCitrixEnv())
                        sbTmpBffrLoc.Append(Marshal.PtrToStringAnsi(GetRemoteComp()));
                    else
                        sbTmpBffrLoc.Append("");
                }
                catch
                {
                    if (VpsIsCitrixEnv()) sbTmpBffrLoc.Append(System.Environment.GetEnvironmentVariable("CLIENTNAME"));
                    else sbTmpBffrLoc.Append("");
                }

                sVpsRemoteComp = Convert.ToString(sbTmpBffrLoc);

            }
            catch
            {
                sVpsRemoteComp = "";
            }
            return sVpsRemoteComp;
        }

    /// <summary>
    /// Fills the static folder and paper fields from configuration. It returns false after showing
    /// an error box as soon as a required folder (ImageFolder, DataFolder, TemplFolder, ScrFolder)
    /// is missing. The paper sizes are optional. Callers must check the result before using the
    /// folder fields.
    /// </summary>
    public static bool WinDllInit()
    {
      string sVpsRemoteComp = VpsGetRemoteComp();
      // Builds the suffix for the inbox and outbox folders. A remote name "PC7" yields "_PC7", so
      // inbox "C:\In" becomes "C:\In_PC7" when InboxCombineComp is 1. With no remote name the
      // suffix is empty and the folders stay as configured.
      if (sVpsRemoteComp.Length > 0)
        sVpsRemoteComp = "_" + VpsGetRemoteComp();
      else
        sVpsRemoteComp = "";

      InstallPath = AppDomain.CurrentDomain.BaseDirectory;

      WinDLL.PutMessage(WinDLL.LVDebug, WinDLL.frmtDebugMessage(string.Format("InstallPath = {0}", WinDLL.InstallPath)) );
      // The else branch runs only if BaseDirectory is null; it logs and fails initialization.
      if (WinDLL.InstallPath != null)
      {
        Int32 iRes;
        StringBuilder sbTmpBffr = new StringBuilder();
        // One 512-byte buffer is reused for every read. Only the first iRes bytes are decoded, so
        // bytes left over from a longer earlier value are ignored. The flag checks look only at
        // byte 0 and compare it with ASCII '1'.
        byte[] retValue = new byte[512];
        iRes = VpsGetConfig("VpsAgent", "VPrintClnPause", "0", retValue, 512);
        if (retValue[0] == System.Text.Encoding.ASCII.GetBytes("1")[0])
          ShowDbgMsgBx = true;
        
        // The default text acts as a sentinel: getting it back means the key is absent, which is
        // treated as a fatal configuration error.
        iRes = VpsGetConfig("General", "ImageFolder", "ErrorNoAdvFolderFound", retValue, 512);
        // The builder is cleared before each append so the previous setting is not kept in front
        // of the new one.
        sbTmpBffr.Remove(0, sbTmpBffr.Length);
        sbTmpBffr.Append(System.Text.Encoding.ASCII.GetChars(retValue, 0, iRes));
        if (sbTmpBffr.ToString() != "ErrorNoAdvFolderFound")
          VpsInbxFldr = sbTmpBffr.ToString();
        else
        {
          MessageBox.Show(string.Format("Config : InBox Folder Is Not Defined"), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }
        // This is read with nSize 2, room for one character. Any first byte other than '1' leaves
        // the inbox folder without the suffix.
        iRes = VpsGetConfig("VpsAgent", "InboxCombineComp", "0", retValue, 2);
        if (retValue[0] == System.Text.Encoding.ASCII.GetBytes("1")[0])
          VpsInbxFldr += sVpsRemoteComp;

        iRes = VpsGetConfig("General", "DataFolder", "ErrorNoAdvFolderFound", retValue, 512);
        sbTmpBffr.Remove(0, sbTmpBffr.Length);
        sbTmpBffr.Append(System.Text.Encoding.ASCII.GetChars(retValue, 0, iRes));
        if (sbTmpBffr.ToString() != "ErrorNoAdvFolderFound")
          VpsOutbxFldr = sbTmpBffr.ToString();
        else
        {
          MessageBox.Show(string.Format("Config : OutBox Folder Is Not Defined"), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

        // The same rule as for the inbox: only a first byte of '1' appends the remote-name suffix
        // to the outbox folder.
        iRes = VpsGetConfig("VpsAgent", "OutboxCombineComp", "0", retValue, 2);
        if (retValue[0] == System.Text.Encoding.ASCII.GetBytes("1")[0])
          VpsOutbxFldr += sVpsRemoteComp;
      
        iRes = VpsGetConfig("General", "TemplFolder", "ErrorNoAdvFolderFound", retValue, 512);
        sbTmpBffr.Remove(0, sbTmpBffr.Length);
        sbTmpBffr.Append(System.Text.Encoding.ASCII.GetChars(retValue, 0, iRes));
        if (sbTmpBffr.ToString() != "ErrorNoAdvFolderFound")
          VpsTempltsFldr = sbTmpBffr.ToString();
        else
        {
          MessageBox.Show(string.Format("Config : Templates folder is not defined"), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

        iRes = VpsGetConfig("General", "ScrFolder", "ErrorNoAdvFolderFound", retValue, 512);
        sbTmpBffr.Remove(0, sbTmpBffr.Length);
        sbTmpBffr.Append(System.Text.Encoding.ASCII.GetChars(retValue, 0, iRes));
        if (sbTmpBffr.ToString() != "ErrorNoAdvFolderFound")
          VpsScrptsFldr = sbTmpBffr.ToString();
        else
        {
          MessageBox.Show(string.Format("Config : Templates folder is not defined"), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return false;
        }

        // A missing width key is not an error here; FinPaperWidth keeps its default of 800.
        iRes = VpsGetConfig("VPrint", "VPrintWidth", "ErrorNoAdvFolderFound", retValue, 512);
        sbTmpBffr.Remove(0, sbTmpBffr.Length);
        sbTmpBffr.Append(System.Text.Encoding.ASCII.GetChars(retValue, 0, iRes));
        if (sbTmpBffr.ToString() != "ErrorNoAdvFolderFound")
        {
          // Only the three listed spellings change the width. Any other text, for example "8.5",
          // leaves FinPaperWidth at its current value.
          switch (sbTmpBffr.ToString())
          {
            case "8.00":
              FinPaperWidth = 800;
              break;
            case "8.50":
              FinPaperWidth = 850;
              break;
            case "8.27":
              FinPaperWidth = 827;
              break;
            default:
              break;
          }
        }
        iRes = VpsGetConfig("VPrint", "VPrintHeight", "ErrorNoAdvFolderFound", retValue, 512);
        sbTmpBffr.Remove(0, sbTmpBffr.Length);
        sbTmpBffr.Append(System.Text.Encoding.ASCII.GetChars(retValue, 0, iRes));
        if (sbTmpBffr.ToString() != "ErrorNoAdvFolderFound")
        {
          // Same rule as the width: only "11.32", "11.00" or "11.69" change FinPaperHeight, so
          // unmatched text leaves the default of 1132.
          switch (sbTmpBffr.ToString())
          {
            case "11.32":
              FinPaperHeight = 1132;
              break;
            case "11.00":
              FinPaperHeight = 1100;
              break;
            case "11.69":
              FinPaperHeight = 1169;
              break;
            default:
              break;
          }

        }
      }
      else
      {
        PutMessage(WinDLL.LVErr, WinDLL.frmtDebugMessage(string.Format("Reg key \"ExePath\" not found.")) );
        return false;
      }
            return true;
        }

        /// <summary>
        /// Signs sFile into outFile through the signing library and returns its result code. A code
        /// of 1 is treated as success; any other code shows an error box with the library's
        /// message. It returns 0 without calling the library when no signature session is
        /// initialized or sFile does not exist, and sMsg then explains why.
        /// </summary>
        public static Int32 SigWizFile(string sFile, 
            string outFile, 
            out string sMsg, 
            Char smFlag, 
            Int32 SigVerNum)
        {
            StringBuilder sbInFile = new StringBuilder(255);
            sbInFile.Remove(0, sbInFile.Length);
            sbInFile.Append(sFile);
            
            // A capacity of 300 matches the errOutBaffLen passed below, which is the room the
            // library has for its error text.
            StringBuilder sbErrOutBaffMsg = new StringBuilder(300);
            sbErrOutBaffMsg.Remove(0, sbErrOutBaffMsg.Length);
            
            // This check comes before the file test, so an uninitialized session is reported even
            // when the file is also missing.
            if (isSigWizInialized() == 0)
            {
                sMsg = "No Signature Areas Were Specified.";
                return 0;
            }

            StringBuilder sbOutFile = new StringBuilder(255);
            sbOutFile.Remove(0, sbOutFile.Length);
            sbOutFile.Append(outFile);
            
            if (File.Exists(sFile) == false)
            {
                sMsg = string.Format("File {0} Not Found \n", sFile);
                return 0;
            }
            Int32 iRes = 0;
            // 1 selects vpsGetSignWizToFile and 2 selects vpsGetSignWizToFileV. Any other value
            // skips the native call and leaves iRes at 0, so the error box appears with code 0 and
            // an empty message.
            switch (SigVerNum)
            {
                case 1:
                    iRes = vpsGetSignWizToFile(sbInFile, sbOutFile, sbErrOutBaffMsg, 300);
                    
                    break;
                case 2://new signet version
                    iRes = vpsGetSignWizToFileV(sbInFile, sbOutFile, sbErrOutBaffMsg, 300);
                    break;
            }
            sMsg = Convert.ToString(sbErrOutBaffMsg);
            if (iRes != 1)
                MessageBox.Show(string.Format("Error Msg = {0} , returned with error code {1}", 
                    sMsg, iRes), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return iRes;
        }

        /// <summary>
        /// Passes the data file path to signWizInitData in a StringBuilder and returns its result
        /// unchanged.
        /// </summary>
        public static Int32 SigWizInitDataFile(string sFile)
        {
            StringBuilder sbInFile = new StringBuilder(255);
            sbInFile.Remove(0, sbInFile.Length);
            sbInFile.Append(sFile);

            return signWizInitData(sbInFile);
        }

        /// <summary>
        /// Resets the signing state by aborting the current session in the library.
        /// </summary>
        public static void sigWizInitState()
        {
            abortSigWizSession();
        }

        [DllImport("SigWiz.dll")]
        public static extern Int32 signWizInitData(
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder inFileName);
      
        /// <summary>
        /// setSignMan, setSignOpt and setSignInitials take the same arguments as setSign: a page
        /// number and the corners x1,y1 and x2,y2 of the area.
        /// </summary>
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignMan(
            Int32 pageNum, 
            Int32 x1, 
            Int32 y1, 
            Int32 x2,
            Int32 y2);
      
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignOpt(
            Int32 pageNum,
            Int32 x1,
            Int32 y1,
            Int32 x2,
            Int32 y2);
      
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignInitials(
            Int32 pageNum,
            Int32 x1,
            Int32 y1,
            Int32 x2,
            Int32 y2);
      
        [DllImport("SigWiz.dll")]
        public static extern Int32 vpsGetSignWizToFileV(
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder inFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder outFileName,
            [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errOutBaff,
            Int32 errOutBaffLen);
    }
}
