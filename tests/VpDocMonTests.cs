using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace VPsign.Tests
{
    /// <summary>VpDocMon.exe mirrors the stand-in pad, which holds a 2-page document; the pad's log
    /// (vpsusb.log beside the settings) shows what reached it and what the program logged.</summary>
    public class VpDocMonTests
    {
        const string Ini = "[VpDocMon]\nWindowSize=Max\n[StandIn]\nDocument={dir}doc.tif\n";

        // the toolbar at the top: buttons 30 px apart in their groups, centred at y 29
        const int OK = 21, Load = 111, Send = 141, Landscape = 215, Portrait = 185, ZoomIn = 445, FitWidth = 585, Validate = 791, Exit = 851;

        static string Window() => Run.Xdotool("search --onlyvisible --name \"VPort Document Monitor\"").Trim();
        static void Click(string window, int x, int y = 29) => Run.Xdotool("mousemove --window " + window + " " + x + " " + y + " click 1 sleep 1");
        static void Keys(string window, string keys) => Run.Xdotool("mousemove --window " + window + " 600 300 " + keys + " sleep 1");
        /// <summary>Opens the context menu on the page and picks the item that far below the pointer.</summary>
        static void Menu(string window, int item) { Run.Xdotool("mousemove --window " + window + " 600 300 click 3 sleep 1"); Click(window, 660, 300 + item); }
        static string Log(Run run) => File.Exists(run.Dir + "vpsusb.log") ? File.ReadAllText(run.Dir + "vpsusb.log") : "";
        static int Count(Run run, string text) => Regex.Matches(Log(run), Regex.Escape(text)).Count;

        static Run Document(string ini = Ini)
        {
            var run = new Run(ini);
            Run.Tool("/usr/bin/convert", "-size 850x1100 xc:white xc:lightblue -depth 8 " + run.Dir + "doc.tif");
            return run;
        }

        /// <summary>Starts VpDocMon.exe and answers its window once it shows what it should.</summary>
        static string Start(Run run, out Process program, string args = "", string shown = "Show image, page 1 of 2")
        {
            program = run.Launch("VpDocMon.exe", args);
            Assert.True(Run.Until(() => Window() != "" && Log(run).Contains(shown), 30), Log(run));
            System.Threading.Thread.Sleep(1000);
            return Window();
        }

        [Fact]
        public void ThePadsPagesTurnByKeysAndByATypedNumber()
        {
            var run = Document();
            Process program;
            string window = Start(run, out program);
            try
            {
                Keys(window, "key Next");
                Assert.True(Run.Until(() => Log(run).Contains("Show image, page 2 of 2"), 10));
                Keys(window, "key Up");
                Assert.True(Run.Until(() => Log(run).Contains("command 44 (0,0)") && Count(run, "Show image, page 1 of 2") > 1, 10));
                Click(window, 320);  // the page number
                Run.Xdotool("key End BackSpace BackSpace type 2");
                Run.Xdotool("key Return sleep 2");
                Assert.Contains("command 37 (2,0)", Log(run));
                Run.Xdotool("key End BackSpace BackSpace type 9");
                Run.Xdotool("key Return sleep 2");
                Assert.DoesNotContain("command 37 (9,", Log(run));
                Assert.False(program.HasExited);
            }
            finally { program.Kill(); }
        }

        [Fact]
        public void AcceptHasThePadWriteTheSignedCopyAndGoIdle_CancelAndUndoReachIt()
        {
            var run = Document();
            Process program;
            string window = Start(run, out program);
            try
            {
                Click(window, OK);
                Assert.True(Run.Until(() => File.Exists(run.Dir + "doc_signed.tif") && Log(run).Contains("callback received 50"), 10));
                Assert.Contains("command 47 (0,0)", Log(run));
                Click(window, OK);  // disabled now
                Assert.Equal(1, Count(run, "command 47 (0,0)"));

                File.WriteAllText(run.Dir + "vpsagent.in", "49 0 0\n");  // the pad gets the next document
                Assert.True(Run.Until(() => Count(run, "callback received 49") > 1, 10));
                System.Threading.Thread.Sleep(1000);
                Menu(window, 181);  // Undo signature
                Assert.True(Run.Until(() => Log(run).Contains("command 61 (0,0)"), 10));
                Menu(window, 159);  // Cancel document, then Yes
                Run.Xdotool("search --sync --onlyvisible --name \"^Document Monitor$\" sleep 1 mousemove --window %1 145 70 click 1 sleep 1");
                Assert.True(Run.Until(() => Log(run).Contains("command 51 (0,0)"), 10));
            }
            finally { program.Kill(); }
        }

        [Fact]
        public void ZoomFitOrientationFullScreenToolbarsAndLog()
        {
            var run = Document();
            Process program;
            string window = Start(run, out program);
            try
            {
                foreach (int button in new[] { ZoomIn, FitWidth, Landscape, Portrait })
                    Click(window, button);
                Menu(window, 108);  // Show log
                Menu(window, 130);  // Left-side toolbars
                string log = Log(run);
                foreach (string handler in new[] { "bZoomIn_Click", "btnFitWidth_Click", "bLandDoc_Click", "SetLandscape", "btnPortDoc_Click", "btnLog_Click" })
                    Assert.Contains(handler + " entry", log);
                string normal = Run.Xdotool("getwindowgeometry " + window);
                Run.Xdotool("mousemove --window " + window + " 600 300 keydown alt sleep 0.3 keydown Return sleep 0.3 keyup Return sleep 0.3 keyup alt sleep 2");
                Assert.Contains("Geometry: 1280x1024", Run.Xdotool("getwindowgeometry " + window));
                Keys(window, "key Escape sleep 1");
                Assert.Equal(normal, Run.Xdotool("getwindowgeometry " + window));
            }
            finally { program.Kill(); }
        }

        [Fact]
        public void ALocalTiffShowsPageByPage_LoadValidateAndSendToThePad()
        {
            var run = Document("[VpDocMon]\nWindowSize=Max\n");
            string copy = run.Dir + "copy.tif";
            File.Copy(run.Dir + "doc.tif", copy);
            Process program;
            string window = Start(run, out program, "\"" + run.Dir + "doc.tif\"", "Document contains 2 pages.");
            string sender = Run.Bin + "VpSendFile.exe";
            try
            {
                Keys(window, "key Next");
                Assert.True(Run.Until(() => Count(run, "Document contains 2 pages.") > 1, 10));

                Click(window, Load);
                Run.Xdotool("search --sync --onlyvisible --name \"Select a Document File\" sleep 1 mousemove --window %1 300 200 type \"" + copy + "\"");
                Run.Xdotool("key Return sleep 2");
                Assert.True(Run.Until(() => Log(run).Contains("LoadImageFile " + copy + " entry"), 10));

                Click(window, Validate);
                Assert.NotEqual("", Run.Xdotool("search --sync --onlyvisible --name \"VPSign Document Viewer\"").Trim());
                Run.Xdotool("key Return sleep 1");

                Click(window, Send);  // no VpSendFile.exe in the install folder: nothing happens
                File.WriteAllText(sender, "#!/bin/sh\necho \"$@\" > " + run.Dir + "sent.txt\n");
                Run.Tool("/bin/chmod", "+x " + sender);
                Click(window, Send);
                Assert.True(Run.Until(() => File.Exists(run.Dir + "sent.txt"), 10));
                Assert.Equal(copy, File.ReadAllText(run.Dir + "sent.txt").Trim());
                Assert.False(program.HasExited);
            }
            finally { File.Delete(sender); program.Kill(); }
        }

        [Fact]
        public void ValidateTellsTheSignedCopyFromTheDocumentAndFromAChangedCopy()
        {
            var run = Document();
            Process program;
            string window = Start(run, out program);
            Click(window, OK);
            Assert.True(Run.Until(() => File.Exists(run.Dir + "doc_signed.tif") && Log(run).Contains("callback received 50"), 10));
            program.Kill();
            run.Programs();
            string message;
            Assert.Equal(0, VpDocMon.WinDLL.ValidateFile(run.Dir + "doc_signed.tif", out message));
            Assert.Contains("signed on the VPad", message);
            Assert.Equal(1, VpDocMon.WinDLL.ValidateFile(run.Dir + "doc.tif", out message));
            byte[] changed = File.ReadAllBytes(run.Dir + "doc_signed.tif");
            changed[200] ^= 0xFF;
            File.WriteAllBytes(run.Dir + "changed.tif", changed);
            Assert.Equal(2, VpDocMon.WinDLL.ValidateFile(run.Dir + "changed.tif", out message));
            Assert.Equal(-1, VpDocMon.WinDLL.ValidateFile(run.Dir + "missing.tif", out message));
        }

        [Fact]
        public void TheExitButtonAndThePadsCloseCommandEndTheProgram()
        {
            var run = Document();
            Process program;
            string window = Start(run, out program);
            Click(window, Exit);
            Assert.True(program.WaitForExit(10000));

            window = Start(run, out program);
            File.WriteAllText(run.Dir + "vpsagent.in", "54 0 0\n");
            Assert.True(program.WaitForExit(10000));
        }
    }
}
