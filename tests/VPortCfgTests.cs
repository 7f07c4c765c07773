using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Fenlatec.Windows.Forms;
using Fenlatec.Windows.Forms.Configuration;
using Xunit;

namespace VPsign.Tests
{
    public class VPortCfgTests
    {
        [DllImport("vpsusb.dll")]
        static extern void StandInSetLiteVersionForTest(int lite);

        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>The configuration dialog as MainForm's constructor builds it (settings, registration,
        /// pages), shown without the modal loop and the exit that follow it there.</summary>
        static ConfigurationForm Open(bool full = false, bool admin = true)
        {
            StandInSetLiteVersionForTest(full ? 0 : 1);
            try
            {
                Configuration.Common.bIsAdmin = Configuration.WinDLL.VpsIsAdminMode() && admin;
                Configuration.Common.LoadIni();
                var main = (Configuration.MainForm)FormatterServices.GetUninitializedObject(typeof(Configuration.MainForm));
                Configuration.Common.theForm = main;
                var form = main.m_configurationForm = new ConfigurationForm();
                form.ApplyBtn += (sender, e) => typeof(Configuration.MainForm).GetMethod("OnApplyClicked", Private).Invoke(main, new[] { sender, e });
                typeof(Configuration.MainForm).GetMethod("PopulateConfigurationForm", Private).Invoke(main, null);
                form.Show();
                Application.DoEvents();
                return form;
            }
            finally
            {
                StandInSetLiteVersionForTest(1);
            }
        }

        static T Page<T>(ConfigurationForm form) where T : class =>
            Nodes(form.m_tree.Nodes).Select(n => n.GetConfigurationControl()).OfType<T>().Single();

        static ConfigurationTreeNode[] Nodes(TreeNodeCollection nodes) =>
            nodes.Cast<ConfigurationTreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes))).ToArray();

        static TControl Field<TControl>(object page, string name) => (TControl)page.GetType().GetField(name, Private).GetValue(page);

        /// <summary>The shipped settings, with the test's own before them.</summary>
        static Run Settings(string ini = "") => new Run("[General]\nSysTray=0\n" + ini + File.ReadAllText(Run.Bin + "config.ini")).Programs();

        [Fact]
        public void TheDialogOpensOnTheAgentPageShowingTheSettings()
        {
            Settings("MellavioInt=1\n[VpsAgent]\nInkColor=blue\n[StandIn]\nDeviceName=VPSign VPad\n");
            using (var form = Open())
            {
                var webService = Setting(Page<ServerControl>(form), "Web service address");
                Assert.Equal("127.0.0.1:50500", webService.Text);
                Assert.True(webService.Enabled);
                Assert.Equal(new[] { "VPortal Connection", "Document Folders", "Folder Cleanup", "VPad Network Connection", "VPort Agent", "VPSign VPad" },
                    form.m_tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("VPort Agent", form.m_tree.SelectedNode.Text);
                var agent = Page<AgentControl>(form);
                Assert.Equal("blue", Field<ComboBox>(agent, "cbInkColor").SelectedItem);
                Assert.False(form.m_applyBtn.Enabled);
            }
        }

        [Fact]
        public void TheFullEditionShowsItsPagesToo()
        {
            Settings("IsWine=0\nLogFileSize=large\n");
            using (var form = Open(full: true))
            {
                string[] pages = Nodes(form.m_tree.Nodes).Select(n => n.Text).ToArray();
                foreach (string page in new[] { "Document Monitor", "Toolbar buttons", "VPrint Configuration", "Signature Wizard", "Miscellaneous", "Diagnostics", "VPad Browser" })
                    Assert.Contains(page, pages);
                Assert.Equal(1000000, Field<NumericUpDown>(Page<VpDiagControl>(form), "LogSizeLimit").Value);  // a size that is no number: the default
                var keepLand = Field<CheckBox>(Page<VPrinterControl>(form), "chkKeepLand");
                bool saved = keepLand.Checked;
                keepLand.Checked = !saved;
                form.m_restoreBtn.PerformClick();
                Assert.Equal(saved, keepLand.Checked);
            }
        }

        [Fact]
        public void ApplySavesAChangeThatANewStartShowsAndRestorePutsBackTheSaved()
        {
            var run = Settings();
            using (var form = Open())
            {
                var tray = Field<CheckBox>(Page<AgentControl>(form), "cbSysTray");
                Assert.False(tray.Checked);
                tray.Checked = true;
                Assert.True(form.m_applyBtn.Enabled);
                form.m_applyBtn.PerformClick();
                Assert.False(form.m_applyBtn.Enabled);
                Assert.False(form.m_restoreBtn.Enabled);
            }
            Assert.Contains("SysTray=1", File.ReadAllText(run.Config));
            using (var form = Open())
            {
                var tray = Field<CheckBox>(Page<AgentControl>(form), "cbSysTray");
                Assert.True(tray.Checked);
                tray.Checked = false;
                form.m_restoreBtn.PerformClick();
                Assert.True(tray.Checked);
            }
        }

        [Fact]
        public void AUserWhoIsNotAnAdministratorSavesAChangeOnTheShippedSettings()
        {
            Settings("[VpsAgent]\nCommonInbox=1\n");
            string saved = AppDomain.CurrentDomain.BaseDirectory + "config.ini";  // where SaveIni(false) puts a user's settings
            File.Delete(saved);
            using (var form = Open(admin: false))
            {
                Assert.False(Setting(Page<ServerControl>(form), "Web service address").Enabled);
                Field<CheckBox>(Page<AgentControl>(form), "cbSysTray").Checked = true;
                var report = System.Threading.Tasks.Task.Run(() => Run.Tool("/usr/bin/timeout", "5 /usr/bin/xdotool search --sync --name ^VPortCfg$ sleep 1 key --window %1 Return"));
                form.m_applyBtn.PerformClick();
                report.Wait();
            }
            Assert.Contains("SysTray=1", File.ReadAllText(saved));
            Assert.Contains("CommonInbox=1", File.ReadAllText(saved));  // hidden from the user, kept
        }

        [Fact]
        public void CancelAfterAChangeAsksAndYesSaves()
        {
            var run = Settings();
            using (var cfg = run.Launch("VPortCfg.exe", ""))
            {
                string window = Run.Xdotool("search --sync --onlyvisible --name \"^VPort Configuration\"").Trim().Split('\n')[0];
                System.Threading.Thread.Sleep(3000);
                Run.Xdotool("mousemove --window " + window + " 413 283 click 1 sleep 1 mousemove --window " + window + " 857 501 click 1");
                Run.Xdotool("search --sync --name ^VpDocMon$ sleep 1 key --window %1 Return");
                Assert.True(cfg.WaitForExit(20000));
            }
            Assert.Contains("SysTray=1", File.ReadAllText(run.Config));
        }

        [Fact]
        public void AUserNotListedInCompTsIsRefusedAndAListedOneGetsIn()
        {
            var run = Settings("[StandIn]\nTsConfigFolder={dir}\n");
            File.WriteAllText(run.Dir + "compts.ini", "[General]\nConfigLimit=1\n[Users]\nsomeone=1\n");
            using (var cfg = run.Launch("VPortCfg.exe", ""))
            {
                Run.Xdotool("search --sync --name ^VPortConfig$ sleep 1 key --window %1 Return");
                Assert.True(cfg.WaitForExit(20000));
            }
            File.WriteAllText(run.Dir + "compts.ini", "[General]\nConfigLimit=1\n[Users]\n" + Environment.UserName + "=1\n");
            using (var cfg = run.Launch("VPortCfg.exe", ""))
            {
                bool opened = Run.Until(() => Run.Xdotool("search --name \"^VPort Configuration\"") != "", 30);
                cfg.Kill();
                Assert.True(opened);
            }
        }

        static Control Setting(ConfigurationBaseControl page, string label) => page.Controls.Find(label, false).Single();

        [Theory]
        [InlineData("ServerControl", "Port", "1761", "Port=1761")]
        [InlineData("VpNetControl", "VPad IP address", "127.0.0.2", "VpadIp=127.0.0.2")]
        [InlineData("VpadControl", "Bitmap width", "800", "BmpWidth=800")]
        [InlineData("MiscControl", "Run on connect", "/bin/true", "OnConnect=/bin/true")]
        public void AMissingPageSavesItsSettingShowsItOnANewStartAndRestoresIt(string type, string label, string value, string saved)
        {
            var run = Settings("IsWine=1\n");
            Func<ConfigurationForm, ConfigurationBaseControl> page = form =>
                Nodes(form.m_tree.Nodes).Select(n => n.GetConfigurationControl()).Single(c => c.GetType().Name == type);
            using (var form = Open(full: true))
            {
                Setting(page(form), label).Text = value;
                Assert.True(form.m_applyBtn.Enabled);
                form.m_applyBtn.PerformClick();
            }
            Assert.Contains(saved + "\n", File.ReadAllText(run.Config));
            using (var form = Open(full: true))
            {
                var box = Setting(page(form), label);
                Assert.Equal(value, box.Text);
                box.Text = "9";
                form.m_restoreBtn.PerformClick();
                Assert.Equal(value, box.Text);
            }
        }

        [Fact]
        public void QuickPrintOpensAndSavesItsSettings()
        {
            var run = Settings("[PrintFile]\nUseSrcPdf=0\n");
            using (var form = Open(full: true))
            {
                var quick = Page<PrintDocControl>(form);
                Field<CheckBox>(quick, "chkUseSrcPdf").Checked = true;
                form.m_applyBtn.PerformClick();
            }
            Assert.Contains("UseSrcPdf=1\n", File.ReadAllText(run.Config));
            using (var form = Open(full: true))
            {
                var useSrcPdf = Field<CheckBox>(Page<PrintDocControl>(form), "chkUseSrcPdf");
                Assert.True(useSrcPdf.Checked);
                useSrcPdf.Checked = false;
                form.m_restoreBtn.PerformClick();
                Assert.True(useSrcPdf.Checked);
            }
        }

        [Fact]
        public void ABitmapWidthThatIsNotANumberIsReportedAndNothingSaved()
        {
            var run = Settings();
            using (var form = Open())
            {
                Setting(Page<VpadControl>(form), "Bitmap width").Text = "wide";
                var report = System.Threading.Tasks.Task.Run(() => Run.Xdotool("search --sync --name ^VPortCfg$ sleep 1 key --window %1 Return"));
                form.m_applyBtn.PerformClick();
                Assert.True(report.Wait(30000));
            }
            Assert.DoesNotContain("wide", File.ReadAllText(run.Config));
            Assert.Contains("BmpWidth=768\n", File.ReadAllText(run.Config));
        }
    }
}
