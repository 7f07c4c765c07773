/*
 * Tests the PDF print program both as a process and through its form. WithPdf writes settings with
 * a Data folder and saves a one-page PDF made with PdfSharp. Each test names its files from a
 * GUID, so Run.Printed can pick out the matching printed output.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace VPsign.Tests
{
    public class VprintpdfTests
    {

        static Run WithPdf(string name, string settings = "")
        {
            var run = new Run("[General]\nDataFolder={dir}Data/\n" + settings);
            Directory.CreateDirectory(run.Dir + "Data");
            using (var doc = new PdfSharp.Pdf.PdfDocument())
            {
                doc.AddPage();
                doc.Save(run.Dir + name);
            }
            return run;
        }

        [Fact]
        public void APdfReachesThePrinterNamedOrThePadPrinter()
        {
            // The "N" format gives 32 hex digits with no dashes.
            string name = "p" + Guid.NewGuid().ToString("N");
            var run = WithPdf(name + ".pdf");
            run.Start("vprintpdf.exe", "/printto PDF " + run.Dir + name + ".pdf");
            Assert.NotNull(Run.Printed(name));
            string pad = "v" + Guid.NewGuid().ToString("N");
            run = WithPdf(pad + ".pdf");
            // No printer is named on this run.
            run.Start("vprintpdf.exe", run.Dir + pad + ".pdf");
            Assert.NotNull(Run.Printed(pad));
        }

        [Fact]
        public void APendingSignedPdfIsMergedMovedToTheDataFolderAndPrinted()
        {
            string name = "s" + Guid.NewGuid().ToString("N");
            // UseSrcPdf is on, and SignPdfFile names the PDF as a pending signed file.
            var run = WithPdf(name + ".pdf", "[PrintFile]\nUseSrcPdf=1\n[StandIn]\nSignPdfFile={dir}" + name + ".pdf\n");
            // A file named <name>_signed.pdf already sits in Data, so the moved file must take a
            // name matching <name>_signed_*.pdf.
            File.WriteAllText(run.Dir + "Data/" + name + "_signed.pdf", "taken");
            // VPdfAddSign /M runs: the PDF library's licence refusal is dismissed as a user would
            var dismiss = Task.Run(() => Run.Xdotool("search --sync --name VPdfAddSign key --window %1 Return"));
            run.Start("vprintpdf.exe", "/printto PDF other.pdf");
            Assert.True(dismiss.Wait(1000));
            string[] signed = Directory.GetFiles(run.Dir + "Data", name + "_signed_*.pdf");
            Assert.Single(signed);
            Assert.False(File.Exists(run.Dir + name + ".pdf"));
            // The pending entry must be emptied in the settings.
            Assert.Contains("SignPdfFile=\n", File.ReadAllText(run.Config));
            Assert.NotNull(Run.Printed(Path.GetFileNameWithoutExtension(signed[0])));
        }

        [Fact]
        public void TheWindowPrintsThePickedPdfToThePickedPrinter()
        {
            string name = "w" + Guid.NewGuid().ToString("N");
            var run = WithPdf(name + ".pdf").Programs();
            // The form is driven in process: the path and printer are set in its controls, and
            // then Print is clicked.
            using (var form = new vprintpdf.Form1())
            {
                form.Show();
                form.txtPdfFile.Text = run.Dir + name + ".pdf";
                form.cmbPrinters.SelectedItem = "PDF";
                Assert.Equal("PDF", form.cmbPrinters.SelectedItem);
                form.btnPrint.PerformClick();
            }
            Assert.NotNull(Run.Printed(name));
        }
    }
}
