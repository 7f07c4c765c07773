/*
 * Drives the document monitor's window end to end with xdotool. Each test writes settings, builds
 * a two-page TIFF, launches the program and waits until its log shows the expected first line.
 * Clicks, keys and context-menu picks go to fixed points relative to the window. Every check reads
 * the one log file beside the settings, searching or counting lines for commands sent to the pad
 * and callbacks received. Writing a line into vpsagent.in plays a pad-side event into the running
 * program. Tests end by killing the program or by waiting for it to exit on its own.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace VPsign.Tests
{
    /// <summary>VpDocMon.exe mirrors the stand-in pad, which holds a 2-page document; the pad's log
    /// (vpsusb.log beside the settings) shows what reached it and what the program logged.</summary>
    public class VpDocMonTests
    {
        /// <summary>
        /// Default settings: a maximized window and a pad document named doc.tif under {dir}, the
        /// same file that Document writes into run.Dir.
        /// </summary>
        const string Ini = "[VpDocMon]\nWindowSize=Max\n[StandIn]\nDocument={dir}doc.tif\n";

        // the toolbar at the top: buttons 30 px apart in their groups, centred at y 29
        const int OK = 21, Load = 111, Up = 261, Send = 141, Landscape = 215, Portrait = 185, ZoomIn = 445, FitWidth = 585, Validate = 791, Exit = 851;

        /// <summary>
        /// Returns the id of the visible monitor window, or an empty string while none is shown;
        /// Start polls it until the window is up.
        /// </summary>
        static string Window() => Run.Xdotool("search --onlyvisible --name \"VPort Document Monitor\"").Trim();
        /// <summary>
        /// Moves the pointer to a point relative to the window and left-clicks. y defaults to 29,
        /// the toolbar row. The one-second sleep lets the program react before the next step.
        /// </summary>
        static void Click(string window, int x, int y = 29) => Run.Xdotool("mousemove --window " + window + " " + x + " " + y + " click 1 sleep 1");
        /// <summary>
        /// Points at (600,300), in the page view, before sending the given xdotool key commands.
        /// </summary>
        static void Keys(string window, string keys) => Run.Xdotool("mousemove --window " + window + " 600 300 " + keys + " sleep 1");
        /// <summary>Opens the context menu on the page and picks the item that far below the pointer.</summary>
        static void Menu(string window, int item) { Run.Xdotool("mousemove --window " + window + " 600 300 click 3 sleep 1"); Click(window, 660, 300 + item); }
        /// <summary>
        /// Clicks the Load button, waits for the file dialog, types the path and confirms with
        /// Return. The two-second sleep gives the load time to reach the log before callers check
        /// it.
        /// </summary>
        static void LoadFile(string window, string file)
        {
            Click(window, Load);
            // --sync blocks until the dialog exists. %1 is the first window that search found, so
            // the pointer and the typing go to the dialog itself.
            Run.Xdotool("search --sync --onlyvisible --name \"Select a Document File\" sleep 1 mousemove --window %1 300 200 type \"" + file + "\"");
            Run.Xdotool("key Return sleep 2");
        }
        /// <summary>The text of the message box shown (Ctrl+C copies it), which is then closed.</summary>
        static string BoxText(string title)
        {
            // The title is anchored with ^ and $, so only a window with exactly that name matches.
            Run.Xdotool("search --sync --onlyvisible --name \"^" + title + "$\" sleep 1 mousemove --window %1 50 30 key ctrl+c sleep 1");
            // The clipboard is read in this test process, after the sleep that follows the copy.
            string text = System.Windows.Forms.Clipboard.GetText();
            Run.Xdotool("key Return sleep 1");
            return text;
        }
        /// <summary>
        /// A missing log reads as empty, so early checks simply fail their condition while
        /// Run.Until keeps polling.
        /// </summary>
        static string Log(Run run) => File.Exists(run.Dir + "vpsusb.log") ? File.ReadAllText(run.Dir + "vpsusb.log") : "";
        /// <summary>
        /// Counts literal occurrences: Escape keeps '(' and ',' in the text from acting as regex
        /// syntax. Used where a line must repeat, e.g. page 1 shown a second time after turning
        /// back.
        /// </summary>
        static int Count(Run run, string text) => Regex.Matches(Log(run), Regex.Escape(text)).Count;

        /// <summary>A 2-page TIFF; the first page has a red band across its top.</summary>
        static Run Document(string ini = Ini)
        {
            var run = new Run(ini);
            // Two 850x1100 canvases: white with a red rectangle over the top 100 rows (y 0 to 99),
            // then light blue. Written as one 8-bit TIFF, they become pages 1 and 2.
            Run.Tool("/usr/bin/convert", "-size 850x1100 xc:white -fill red -draw \"rectangle 0,0 849,99\" xc:lightblue -depth 8 " + run.Dir + "doc.tif");
            return run;
        }

        /// <summary>Starts VpDocMon.exe and answers its window once it shows what it should.</summary>
        static string Start(Run run, out Process program, string args = "", string shown = "Show image, page 1 of 2")
        {
            program = run.Launch("VpDocMon.exe", args);
            // Waits up to 30 s for both the window and the expected log line. On timeout the whole
            // log becomes the assertion message.
            Assert.True(Run.Until(() => Window() != "" && Log(run).Contains(shown), 30), Log(run));
            // One more second lets the window settle before the id is looked up again and clicks
            // begin.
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
                // Next is Page Down.
                Keys(window, "key Next");
                Assert.True(Run.Until(() => Log(run).Contains("Show image, page 2 of 2"), 10));
                Keys(window, "key Up");
                // Turning back must both send command 44 (0,0) and show page 1 again, hence the
                // count above one.
                Assert.True(Run.Until(() => Log(run).Contains("command 44 (0,0)") && Count(run, "Show image, page 1 of 2") > 1, 10));
                Click(window, 320);  // the page number
                // End and then two BackSpaces clear a page number of up to two digits before the
                // new one is typed.
                Run.Xdotool("key End BackSpace BackSpace type 2");
                Run.Xdotool("key Return sleep 2");
                // Typing 2 sends command 37 with 2 as its first argument.
                Assert.Contains("command 37 (2,0)", Log(run));
                Run.Xdotool("key End BackSpace BackSpace type 9");
                Run.Xdotool("key Return sleep 2");
                // 9 is past the document's 2 pages, so no command 37 with 9 may be sent, and the
                // program must still be running.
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
                // Accepting makes the pad write doc_signed.tif beside the document and report
                // callback 50. The test waits for both.
                Assert.True(Run.Until(() => File.Exists(run.Dir + "doc_signed.tif") && Log(run).Contains("callback received 50"), 10));
                Assert.Contains("command 47 (0,0)", Log(run));
                // The second click must send nothing: command 47 stays at a count of one.
                Click(window, OK);  // disabled now
                Assert.Equal(1, Count(run, "command 47 (0,0)"));

                File.WriteAllText(run.Dir + "vpsagent.in", "49 0 0\n");  // the pad gets the next document
                // Counts above one require a further occurrence of each callback after the one
                // already logged.
                Assert.True(Run.Until(() => Count(run, "callback received 49") > 1 && Count(run, "callback received 46, 1, 2") > 1, 10));
                System.Threading.Thread.Sleep(1000);
                // Menu offsets are pixels below the pointer: 181 reaches Undo signature and 159
                // reaches Cancel document.
                Menu(window, 181);  // Undo signature
                Assert.True(Run.Until(() => Log(run).Contains("command 61 (0,0)"), 10));
                Menu(window, 159);  // Cancel document, then Yes
                // The confirmation box titled exactly Document Monitor is answered by clicking Yes
                // at (145,70) inside it.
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
                foreach (int button in new[] { ZoomIn, FitWidth, Landscape })
                    Click(window, button);
                // Opens the zoom list; the next click picks 50 %.
                Click(window, 497, 32);  // the zoom list: 50 %
                Click(window, 472, 71);
                // ImageMagick import screenshots just this window.
                Run.Tool("/usr/bin/import", "-window " + window + " " + run.Dir + "shot.png");
                // Every colour more than 20 % away from red is painted white and trimmed away,
                // leaving the bounding box of the red band. info then prints its width and height
                // as "w,h".
                string[] band = Run.Tool("/usr/bin/convert", run.Dir + "shot.png -fuzz 20% -fill white +opaque red -trim -format %w,%h info:").Split(',');
                // Upright, the band is 850 wide and 100 high in page pixels. Turned, it must be
                // taller than wide, e.g. 100 by 850 before zoom.
                Assert.True(int.Parse(band[1]) > int.Parse(band[0]), "the page is turned in landscape: its top band stands upright");
                Click(window, Portrait);
                Menu(window, 108);  // Show log
                Menu(window, 130);  // Left-side toolbars
                string log = Log(run);
                // Each handler logs "<name> entry", so these lines prove which handlers ran.
                foreach (string handler in new[] { "bZoomIn_Click", "btnFitWidth_Click", "bLandDoc_Click", "SetLandscape", "btnPortDoc_Click", "btnLog_Click" })
                    Assert.Contains(handler + " entry", log);
                // The geometry is saved so the window can be compared after full screen is left.
                string normal = Run.Xdotool("getwindowgeometry " + window);
                // Alt+Enter is sent as held keys with pauses, so the program sees the combination.
                Run.Xdotool("mousemove --window " + window + " 600 300 keydown alt sleep 0.3 keydown Return sleep 0.3 keyup Return sleep 0.3 keyup alt sleep 2");
                // Full screen must fill the 1280x1024 display.
                Assert.Contains("Geometry: 1280x1024", Run.Xdotool("getwindowgeometry " + window));
                Keys(window, "key Escape sleep 1");
                // After Escape, the window must return to exactly the saved geometry.
                Assert.Equal(normal, Run.Xdotool("getwindowgeometry " + window));
            }
            finally { program.Kill(); }
        }

        [Fact]
        public void ALocalTiffShowsPageByPage_LoadValidateAndSendToThePad()
        {
            // No [StandIn] section, so the pad shows nothing. The file comes from the command
            // line, and the program logs its page count instead of a shown page.
            var run = Document("[VpDocMon]\nWindowSize=Max\n");
            string copy = run.Dir + "my copy.tif";  // a space typed in the file dialog reaches it
            File.Copy(run.Dir + "doc.tif", copy);
            Process program;
            // The path is quoted so it stays one argument.
            string window = Start(run, out program, "\"" + run.Dir + "doc.tif\"", "Document contains 2 pages.");
            // Run.Bin is the folder where the program looks for VpSendFile.exe.
            string sender = Run.Bin + "VpSendFile.exe";
            try
            {
                Keys(window, "key Next");
                // Turning the page of the local file logs the page count again.
                Assert.True(Run.Until(() => Count(run, "Document contains 2 pages.") > 1, 10));

                LoadFile(window, copy);
                // The LoadImageFile entry line must carry the full path, space included.
                Assert.True(Run.Until(() => Log(run).Contains("LoadImageFile " + copy + " entry"), 10));
                Click(window, Up);  // on page 1 of the loaded file: disabled
                // No handler entry at all proves that the disabled Up button did nothing.
                Assert.Equal(0, Count(run, "btnPrev_Click entry"));

                Click(window, Validate);
                // BoxText reads the validation box and closes it.
                Assert.Contains("The document was not signed on the VPad.", BoxText("VPSign Document Viewer"));

                Click(window, Send);  // no VpSendFile.exe in the install folder: nothing happens
                // A shell script named VpSendFile.exe records its arguments in sent.txt; chmod
                // makes it runnable.
                File.WriteAllText(sender, "#!/bin/sh\necho \"$@\" > " + run.Dir + "sent.txt\n");
                Run.Tool("/bin/chmod", "+x " + sender);
                Click(window, Send);
                Assert.True(Run.Until(() => File.Exists(run.Dir + "sent.txt"), 10));
                // The echoed arguments must equal the loaded file's path.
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
            // The signed copy is loaded before validating, so the check applies to it and not to
            // doc.tif.
            LoadFile(window, run.Dir + "doc_signed.tif");
            Click(window, Validate);
            Assert.Contains("The document was signed on the VPad VP0000001.", BoxText("VPSign Document Viewer"));
            program.Kill();
            run.Programs();
            string message;
            // ValidateFile is called in process, and its return code is checked: 1 for the
            // unsigned document, 2 for the signed copy with one byte changed, -1 for a missing
            // file.
            Assert.Equal(1, VpDocMon.WinDLL.ValidateFile(run.Dir + "doc.tif", out message));
            byte[] changed = File.ReadAllBytes(run.Dir + "doc_signed.tif");
            // XOR with 0xFF flips all eight bits of byte 200, so the file no longer matches what
            // was signed.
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
            // The Exit button alone must end the program within 10 s.
            Click(window, Exit);
            Assert.True(program.WaitForExit(10000));

            window = Start(run = Document(), out program);  // a log of its own, so that the program itself is seen started
            // A 54 event from the pad must close the program within 10 s.
            File.WriteAllText(run.Dir + "vpsagent.in", "54 0 0\n");
            Assert.True(program.WaitForExit(10000));
        }
        // with every toolbar button shown ([VpDocMon] ZoomGroup and InfoGroup 127)
        const string Full = "[VpDocMon]\nWindowSize=Max\nZoomGroup=127\nInfoGroup=127\n[PrintFile]\nPrintName=PDF\n[VpsAgent]\nAdvFolder={dir}adv/\n";
        /// <summary>
        /// x positions of the extra toolbar buttons that the Full settings show. All lie on the y
        /// 29 row used by Click.
        /// </summary>
        const int PrintUnsigned = 51, PrintSigned = 81, SigWiz = 615, MarkText = 645, Index = 701, Slides = 731, Custom = 761, Browse = 791, Config = 821, Info = 881;

        /// <summary>
        /// Waits with --sync for a window titled exactly name and returns its id.
        /// </summary>
        static string Shown(string name) => Run.Xdotool("search --sync --onlyvisible --name \"^" + name + "$\"").Trim();

        [Fact]
        public void InfoShowsTheAboutBoxAndTheListButtonsOpenTheirLists()
        {
            var run = Document(Full);
            // The advertising folder gets one entry per list, so each list dialog has a first
            // entry to pick.
            Directory.CreateDirectory(run.Dir + "adv");
            File.WriteAllText(run.Dir + "adv/commercials.xml", "<commercials><commercial name=\"Spring offer\" file=\"" + run.Dir + "spring.png\" timeout=\"15\"/></commercials>");
            File.WriteAllText(run.Dir + "adv/slideshows.xml", "<slideshows><slideshow name=\"Summer\" list=\"" + run.Dir + "summer.lst\"/></slideshows>");
            foreach (string list in new[] { "browse", "custom" })
                File.WriteAllText(run.Dir + "adv/" + list + ".xml", "<" + list + "><item name=\"one\"/></" + list + ">");
            Process program;
            // No pad document is configured, so the test waits for the load handler's entry line
            // instead of a shown page.
            string window = Start(run, out program, "", "MainForm_Load entry");
            try
            {
                Click(window, Info);
                // Shown blocks until the about box is up; Return closes it.
                Assert.NotEqual("", Shown("About VPSign"));
                Run.Xdotool("key Return sleep 1");
                // For each list: its button, its dialog title, and the log text that picking the
                // first entry must produce. An empty string is contained in any log, so those two
                // lists only have to open.
                var lists = new[] { new { x = Index, name = "Index of Commercials", picked = "commercial " + run.Dir + "spring.png for 15 s" },
                    new { x = Slides, name = "Index of Slide shows", picked = "slide show " + run.Dir + "summer.lst" },
                    new { x = Custom, name = "Custom Actions", picked = "" }, new { x = Browse, name = "Browse Commercials", picked = "" } };
                foreach (var list in lists)
                {
                    Click(window, list.x);
                    string dialog = Shown(list.name);
                    Assert.NotEqual("", dialog);
                    Run.Xdotool("mousemove --window " + dialog + " 100 100 key Return sleep 1 key Escape sleep 1");  // picks the first entry
                    Assert.Contains(list.picked, Log(run));
                }
                Click(window, Config);
                System.Threading.Thread.Sleep(8000);  // past the 5 seconds the button waits
                bool open = Run.Xdotool("search --onlyvisible --name \"^VPort Configuration\"") != "";
                // The configuration program is killed before the assertion, so a failed check
                // leaves no window behind.
                Run.Tool("/usr/bin/pkill", "-f VPortCfg.exe");
                Assert.True(open);
            }
            finally { program.Kill(); }
        }

        [Fact]
        public void TheSignatureWizardAndTheTextMarkerPassTheMarkedRectangleToThePad()
        {
            var run = Document(Full + "[StandIn]\nDocument={dir}doc.tif\n");
            Process program;
            string window = Start(run, out program);
            try
            {
                // For each tool: the command sent when it is switched on, the log text of a marked
                // rectangle, and the command sent when it is switched off.
                foreach (var tool in new[] { new { x = SigWiz, name = "Signature Wizard", on = "command 66 (1,1)", marked = "signature marker 1 (", off = "command 66 (2,0)" },
                    new { x = MarkText, name = "Mark Text", on = "command 87 (1,1)", marked = "text marker (", off = "command 87 (1,0)" } })
                {
                    Click(window, tool.x);
                    Assert.Contains(tool.on, Log(run));
                    // Drags from (500,200) through (550,250) to (600,300) with pauses, so the
                    // program sees a rectangle being drawn.
                    Run.Xdotool("mousemove --window " + window + " 500 200 mousedown 1 sleep 0.3 mousemove --window " + window + " 550 250 sleep 0.3 mousemove --window " + window + " 600 300 sleep 0.3 mouseup 1 sleep 1");
                    Click(Shown(tool.name), 90, 20);  // Start
                    // The rectangle is logged as (x,y)-(x,y). Only its form is checked, not the
                    // numbers.
                    Assert.Matches(Regex.Escape(tool.marked) + @"\d+,\d+\)-\(\d+,\d+\)", Log(run));
                    Click(window, tool.x);
                    Assert.Contains(tool.off, Log(run));
                }
                // Checked once both tools have run, against the whole log.
                Assert.Contains("command 66 (1,0)", Log(run));
            }
            finally { program.Kill(); }
        }

        /// <summary>
        /// Counts the files in ~/PDF, where the PDF printer's jobs are expected to land. A missing
        /// folder counts as zero.
        /// </summary>
        static int PrintJobs() { string dir = Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), "PDF"); return Directory.Exists(dir) ? Directory.GetFiles(dir).Length : 0; }

        [Fact]
        public void PrintLastUnsignedLastSignedAndOnThePadsRequest()
        {
            var run = Document(Full + "[StandIn]\nDocument={dir}doc.tif\nLastOutDoc={dir}signed.pdf\n");
            // tiff2pdf makes signed.pdf from the TIFF, so the LastOutDoc entry names a real file.
            Run.Tool("/usr/bin/tiff2pdf", "-o " + run.Dir + "signed.pdf " + run.Dir + "doc.tif");
            Process program;
            string window = Start(run, out program);
            try
            {
                int jobs = PrintJobs();
                Click(window, PrintUnsigned);
                // Each print is judged by one more file in ~/PDF than before the test.
                Assert.True(Run.Until(() => PrintJobs() == jobs + 1, 30));
                Click(window, PrintSigned);
                Assert.True(Run.Until(() => Log(run).Contains("Printing complete") && PrintJobs() == jobs + 2, 60), Log(run));
                // The two spaces after "with" must appear exactly as logged.
                Assert.Contains("vprintpdf.exe with  /printto \"PDF\" \"" + run.Dir + "signed.pdf\"", Log(run));
                // A copy is sent, because the request file is expected to be removed.
                File.Copy(run.Dir + "doc.tif", run.Dir + "request.tif");
                // A 52 event carrying a file path. The file's removal and a third job show that it
                // was printed.
                File.WriteAllText(run.Dir + "vpsagent.in", "52 0 0 " + run.Dir + "request.tif\n");
                Assert.True(Run.Until(() => !File.Exists(run.Dir + "request.tif") && PrintJobs() == jobs + 3, 30));
            }
            finally { program.Kill(); }
        }

        [Fact]
        public void WithNoPrinterConfiguredPrintingSaysSo_ThePadsRequestAsksForThePrinter()
        {
            // PrintName is left empty, so no printer is configured.
            var run = Document(Full.Replace("PrintName=PDF", "PrintName=") + "[StandIn]\nDocument={dir}doc.tif\n");
            Process program;
            string window = Start(run, out program);
            try
            {
                int jobs = PrintJobs();
                Click(window, PrintUnsigned);
                // A box titled exactly VpDocMon must appear. Return closes it, and no job may
                // follow.
                Assert.NotEqual("", Shown("VpDocMon"));
                Run.Xdotool("key Return sleep 3");
                Assert.Equal(jobs, PrintJobs());
                Assert.False(program.HasExited);

                File.Copy(run.Dir + "doc.tif", run.Dir + "request.tif");
                File.WriteAllText(run.Dir + "vpsagent.in", "52 0 0 " + run.Dir + "request.tif\n");
                // Clicks OK in the print dialog at (300,279), with the first printer, PDF,
                // selected.
                Click(Shown("Print"), 300, 279);  // OK: the first printer, PDF
                Assert.True(Run.Until(() => !File.Exists(run.Dir + "request.tif"), 30));
                System.Threading.Thread.Sleep(5000);
                // Both pages must go in a single job: exactly one new file.
                Assert.Equal(jobs + 1, PrintJobs());  // the two pages, once
                // The newest file in ~/PDF is taken as the job just printed, and pdfinfo must
                // report 2 pages.
                string printed = new DirectoryInfo(Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), "PDF")).GetFiles().OrderByDescending(f => f.LastWriteTime).First().FullName;
                Assert.Contains("Pages:           2", Run.Tool("/usr/bin/pdfinfo", "\"" + printed + "\""));
            }
            finally { program.Kill(); }
        }

        [Fact]
        public void WithAutoCloseTheProgramEndsWhenThePadGoesIdle()
        {
            // AutoClose=1 is inserted at the top of the [VpDocMon] section.
            var run = Document(Ini.Replace("[VpDocMon]\n", "[VpDocMon]\nAutoClose=1\n"));
            Process program;
            string window = Start(run, out program);
            // After Accept the pad goes idle, and the program must exit by itself within 10 s.
            Click(window, OK);
            Assert.True(program.WaitForExit(10000));
        }
    }
}
