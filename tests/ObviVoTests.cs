using System.IO;
using Xunit;

namespace VPsign.Tests
{
    public class ObviVoTests
    {
        static string Window() => Run.Xdotool("search --name \"VPad commands\"").Trim();

        [Fact]
        public void ASecondStartExitsAtOnce()
        {
            var run = new Run("[VpsAgent]\nNetConn=0\n");
            using (var first = run.Launch("ObviVo.exe", ""))
            {
                bool shown = Run.Until(() => Window() != "", 20);
                run.Start("ObviVo.exe", "", 20);
                bool running = !first.HasExited;
                first.Kill();
                Assert.True(shown);
                Assert.True(running);
            }
        }

        /// <summary>Clicks the window's button at x (the buttons stand in a row at the top).</summary>
        static void Click(string window, int x) => Run.Xdotool("mousemove --window " + window + " " + x + " 24 click 1 sleep 1");

        /// <summary>Types into the export dialog (keys go to the window under the pointer).</summary>
        static void Export(string keys) => Run.Xdotool("search --sync --name \"Export to Excel\" sleep 1 mousemove --window %1 200 20 " + keys);

        [Fact]
        public void TwoCommandsAndTheirRepliesAreListedAndExported()
        {
            var run = new Run("");
            using (var obvivo = run.Launch("ObviVo.exe", ""))
            {
                Assert.True(Run.Until(() => Window() != "", 20));
                string window = Window();
                System.Threading.Thread.Sleep(2000);
                Run.Xdotool("mousemove --window " + window + " 50 24 click --repeat 2 --delay 10 1 sleep 1");  // Echo twice: the second waits on the first's reply
                Click(window, 135);  // Beep
                Click(window, 410);  // Export
                Export("type \"" + run.Dir + "list.csv\"");
                Run.Xdotool("key Return sleep 1");
                Click(window, 410);
                Export("key Escape sleep 1");
                obvivo.Kill();
            }
            Assert.Equal("Command,Reply,\nX,A,\n*SBZ2,A,\n", File.ReadAllText(run.Dir + "list.csv").Replace("\r", ""));
            Assert.Single(Directory.GetFiles(run.Dir, "*.csv"));
        }
    }
}
