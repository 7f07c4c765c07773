/*
 * Adds to WinDLL the vpsusb.dll and SigWiz.dll imports used for the VPad details and the signature
 * wizard, plus read-only aliases for the message levels, the paper width and the ink colour. The
 * setSign imports each take a page number and four coordinates, and their Grp forms add a UInt16
 * group; the remaining SigWiz.dll imports pass buffers, names and file names.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RunTimeFindTmplt
{
    /// <summary>
    /// What RunTimeDataManage calls of WinDLL beside RunTimeFindTmplt's part: the signature
    /// wizard per kind and group, the VPad details, and its own names for the shared members.
    /// </summary>
    partial class WinDLL
    {
        /// <summary>
        /// These have the same values as LVDebug, LVInfo and LVErr, so code using the MESSAGE names
        /// and code using the LV names log at matching levels.
        /// </summary>
        public const Int16 DEB_MESSAGE = LVDebug;
        public const Int16 INF_MESSAGE = LVInfo;
        public const Int16 ERR_MESSAGE = LVErr;

        /// <summary>The finished paper width in 1/100 inch.</summary>
        public static int PaperWidth
        {
            get { return FinPaperWidth; }
        }

        /// <summary>[VpsAgent] InkColor of the settings.</summary>
        public static string InkColor
        {
            get
            {
                byte[] retValue = new byte[20];
                // Asks for key InkColor in section VpsAgent with "black" as the third argument and
                // a 20-byte buffer; the returned count is taken as the number of bytes written,
                // and only that many bytes are turned into ASCII text.
                int iRes = VpsGetConfig("VpsAgent", "InkColor", "black", retValue, 20);
                return Encoding.ASCII.GetString(retValue, 0, iRes);
            }
        }

        public static Int32 SigWizFile(string sFile, string outFile, out string sMsg, bool bActStartCard, Int32 SigVerNum)
        {
            // Turns the flag into the character '1' or '0' and calls the SigWizFile overload that
            // takes it as a char; the other arguments pass through unchanged.
            return SigWizFile(sFile, outFile, out sMsg, bActStartCard ? '1' : '0', SigVerNum);
        }

        /// <summary>
        /// The three StringBuilders are buffers the native call writes into, so each needs enough
        /// capacity before the call; Program gives each one 50 characters.
        /// </summary>
        [DllImport("vpsusb.dll")]
        public static extern void GetVpadDetails(StringBuilder sVersion, StringBuilder sProtocol, StringBuilder sSerial);

        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignImge(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignTxt(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignChkBox(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignFngrPrnt(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignRep(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignManSM(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2);

        /// <summary>
        /// These are the group forms of the calls above: the same page and coordinates, plus the
        /// group as an unsigned 16-bit number.
        /// </summary>
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignManGrp(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt16 group);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignOptGrp(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt16 group);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignInitialsGrp(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt16 group);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignImgeGrp(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt16 group);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignTxtGrp(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt16 group);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignChkBoxGrp(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt16 group);
        [DllImport("SigWiz.dll")]
        public static extern Int32 setSignFngrPrntGrp(Int32 pageNum, Int32 x1, Int32 y1, Int32 x2, Int32 y2, UInt16 group);

        /// <summary>
        /// buffLen is passed by reference, so the native side can both read it and change it.
        /// </summary>
        [DllImport("SigWiz.dll")]
        public static extern Int32 vpsGetSignWizBinBuff(byte[] buff, ref Int32 buffLen);
        [DllImport("SigWiz.dll")]
        public static extern void vpsSignWizEnd();
        [DllImport("SigWiz.dll")]
        public static extern Int32 SetDataFileName(StringBuilder fileName, Int32 len);
        [DllImport("SigWiz.dll")]
        public static extern Int32 addNewGroupData(StringBuilder groupName, StringBuilder signerName);
        [DllImport("SigWiz.dll")]
        public static extern Int32 addXmlTmpltNameProp(StringBuilder templateName);
    }
}
