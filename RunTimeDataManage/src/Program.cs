/*
 * Stores the VPad's version, serial number and firmware number in Common, then passes the job INI
 * file (first argument) and the TIFF path (second) to ResolveData.ResolveDataIniFile.
 */
using System;
using System.Text;
using RunTimeFindTmplt;

namespace RunTimeDataManage
{
    static class Program
    {
        /// <summary>
        /// RunTimeDataManage.exe job.ini multipage.tif
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // With fewer than two arguments nothing is read from the VPad and nothing is resolved.
            if (args.Length < 2)
                return;
            StringBuilder sVersion = new StringBuilder(50), sProtocol = new StringBuilder(50), sSerial = new StringBuilder(50);
            WinDLL.GetVpadDetails(sVersion, sProtocol, sSerial);
            Common.sVpadVersion = sVersion.ToString();
            Common.sVpadSerNum = sSerial.ToString();
            // The number after the last dot is used, so "2.1.45" gives 45; with no dot the whole
            // string is parsed, and text that is not a number leaves firmVerNum at 0.
            int.TryParse(Common.sVpadVersion.Substring(Common.sVpadVersion.LastIndexOf('.') + 1), out Common.firmVerNum);
            string sTiff = args[1];
            ResolveData.ResolveDataIniFile(args[0], ref sTiff);
        }
    }
}
