/*
 * Runs vprtset.exe with a config naming a paper size and checks the device-mode files it leaves in
 * the run's spool directory. Vprtset supplies INI-style text with the paper, a 300x300 resolution
 * and the pad's device name. DevMode reads six 16-bit fields at fixed byte offsets from the file
 * for one level.
 */
using System.IO;
using Xunit;

namespace VPsign.Tests
{
    public class VprtsetTests
    {
        static short[] DevMode(Run run, int level)
        {
            byte[] dm = File.ReadAllBytes(run.Dir + "spool/VPSign Pad." + level + ".devmode");
            // orientation, paper, source, quality, duplex, y-resolution
            int[] at = { 44, 46, 56, 58, 62, 64 };
            var v = new short[at.Length];
            for (int i = 0; i < at.Length; i++)
                v[i] = System.BitConverter.ToInt16(dm, at[i]);
            return v;
        }

        static Run Vprtset(string paper) => new Run("[VPrint]\nVPrintPaper=" + paper + "\nVPrintRes=300x300\n[StandIn]\nDeviceName=VPSign Pad\n").Start("vprtset.exe", "");

        [Fact]
        public void A4SetsThePadPrinterAtBothLevels()
        {
            var run = Vprtset("A4");
            Assert.Equal(new short[] { 1, 9, 7, 300, 1, 300 }, DevMode(run, 9));
            Assert.Equal(new short[] { 1, 9, 7, 300, 1, 300 }, DevMode(run, 8));
        }

        [Fact]
        public void LetterGivesPaperOneAndOtherPapersChangeNothing()
        {
            Assert.Equal(1, DevMode(Vprtset("Letter"), 9)[1]);
            // With Legal, no spool directory is created, so nothing was written at either level.
            Assert.False(Directory.Exists(Vprtset("Legal").Dir + "spool"));
        }
    }
}
