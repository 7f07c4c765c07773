/*
 * Tests the folder-monitoring program, run in process on an STA thread or as a separate process
 * with /NOGUI. Watched writes settings that point the monitored folder at {dir}watch and the print
 * program at a shell script. The script appends each call's arguments as a line to printed.txt, so
 * a test sees which files were handed on and whether they were then removed. /TIF changes which
 * file type is taken, and /ONCE limits checking to a single pass.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace VPsign.Tests
{
    public class VpcheckfoldTests
    {

        /// <summary>A monitored folder whose print program records the argument it is given.</summary>
        static Run Watched(string folder = "{dir}watch")
        {
            // The log folder comes from ImageFolder, and the print program from PdfPrint.
            var run = new Run("[General]\nImageFolder={dir}log\nWorkAsSyst=1\n[VpChkFold]\nMonitorFolder=" + folder + "\nPdfPrint={dir}print.sh\n");
            Directory.CreateDirectory(run.Dir + "watch");
            Directory.CreateDirectory(run.Dir + "log");
            // One line per call, so repeated or extra prints show up as extra lines.
            File.WriteAllText(run.Dir + "print.sh", "#!/bin/sh\necho \"$@\" >> " + run.Dir + "printed.txt\n");
            Run.Tool("/bin/chmod", "+x " + run.Dir + "print.sh");
            return run;
        }

        static string Printed(Run run) => File.Exists(run.Dir + "printed.txt") ? File.ReadAllText(run.Dir + "printed.txt") : "";

        [Fact]
        public void TheWindowShowsAPdfHandedToThePrintProgramAndDeleted()
        {
            var run = Watched().Programs();
            // Main is private and static, so it is found by reflection and run on its own STA
            // thread, as Windows Forms requires.
            var main = typeof(vpcheckfold.Form1).Assembly.GetType("vpcheckfold.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            var monitor = new Thread(() => main.Invoke(null, new object[] { new string[0] }));
            monitor.SetApartmentState(ApartmentState.STA);
            monitor.Start();
            File.WriteAllText(run.Dir + "watch/b.txt", "text");
            File.WriteAllText(run.Dir + "a.pdf", "pdf");
            // The PDF is written outside the folder and then moved in, so it arrives whole.
            File.Move(run.Dir + "a.pdf", run.Dir + "watch/a.pdf");
            Assert.True(Run.Until(() => !File.Exists(run.Dir + "watch/a.pdf") && Printed(run) != ""));
            Assert.Equal(run.Dir + "watch/a.pdf\n", Printed(run));
            // The text file is not handed on.
            Assert.True(File.Exists(run.Dir + "watch/b.txt"));
            var form = vpcheckfold.Common.myForm;
            // The list box is read on the form's own thread through Invoke.
            string[] log() => (string[])form.Invoke(new System.Func<string[]>(() => form.lstLog.Items.Cast<string>().ToArray()));
            Assert.True(Run.Until(() => log().Contains("Checking finished.")));
            Assert.Contains("Checking folder...", log());
            Assert.Contains("Found file " + run.Dir + "watch/a.pdf.", log());
            Assert.Contains("Printing file...", log());
            // The timer is stopped before Application.Exit, and the thread must then end within 10
            // s.
            vpcheckfold.Program.timer.Enabled = false;
            form.Invoke(new MethodInvoker(Application.Exit));
            Assert.True(monitor.Join(10000));
        }

        [Fact]
        public void WithoutAWindowTifFilesAreHandedOnInstead()
        {
            var run = Watched();
            using (var monitor = run.Launch("vpcheckfold.exe", "/NOGUI /TIF"))
            {
                File.WriteAllText(run.Dir + "watch/a.pdf", "pdf");
                File.WriteAllText(run.Dir + "watch/c.tif", "tif");
                bool done = Run.Until(() => !File.Exists(run.Dir + "watch/c.tif"));
                // The process is killed before the assertion, so a timeout leaves nothing running.
                monitor.Kill();
                Assert.True(done);
            }
            Assert.Equal(run.Dir + "watch/c.tif\n", Printed(run));
            // With /TIF the PDF stays where it is.
            Assert.True(File.Exists(run.Dir + "watch/a.pdf"));
        }

        [Fact]
        public void OnceTheFolderIsCheckedOneTimeOnly()
        {
            var run = Watched();
            File.WriteAllText(run.Dir + "watch/a.pdf", "pdf");
            // /INI takes the path directly after it, with no space.
            using (var monitor = run.Launch("vpcheckfold.exe", "/NOGUI /ONCE /INI" + run.Dir + "job.ini"))
            {
                bool done = Run.Until(() => !File.Exists(run.Dir + "watch/a.pdf"));
                File.WriteAllText(run.Dir + "watch/b.pdf", "pdf");
                // b.pdf, written after the single check, must still be there five seconds later.
                Thread.Sleep(5000);
                monitor.Kill();
                Assert.True(done);
            }
            Assert.Equal(run.Dir + "watch/a.pdf\n", Printed(run));
            Assert.True(File.Exists(run.Dir + "watch/b.pdf"));
        }

        [Fact]
        public void AMonitorFolderThatDoesNotExistIsLogged()
        {
            // Runs against a folder that does not exist. The log under ImageFolder must name it.
            var run = Watched("{dir}nowhere").Start("vpcheckfold.exe", "/NOGUI", 20);
            Assert.Contains("nowhere", File.ReadAllText(run.Dir + "log/vpcheckfold.log"));
        }
    }
}
