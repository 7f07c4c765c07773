using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace VPsign.Tests
{
    public class VPdfAddSignTests
    {
        /// <summary>A 3-page Letter PDF waiting for its signature, and a 50x40 blue signature BMP.</summary>
        static Run Pending()
        {
            var run = new Run("[StandIn]\nSignPdfFile={dir}doc.pdf\n[VPrint]\nVPrintHeight=11.00\nVPrintWidth=8.50\nVPrintRes=100x100\n");
            using (var doc = new PdfDocument())
            {
                for (int i = 0; i < 3; i++)
                    doc.AddPage();
                doc.Save(run.Dir + "doc.pdf");
            }
            using (var bmp = new Bitmap(50, 40))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.Clear(Color.Blue);
                bmp.Save(run.Dir + "sig.bmp", ImageFormat.Bmp);
            }
            return run;
        }

        static int Pages(string pdf) => PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount;

        /// <summary>The colour of a page of the PDF at x, y points from the top left: "b" blue, "w" white.</summary>
        static string At(string pdf, int page, int x, int y)
        {
            string rgb = Run.Tool("/bin/sh", "-c \"pdftoppm -r 72 -f " + page + " -l " + page + " -x " + x + " -y " + y
                + " -W 1 -H 1 '" + pdf + "' | /usr/bin/convert - -format '%[fx:int(255*r)],%[fx:int(255*b)]' info:\"");
            return rgb == "0,255" ? "b" : rgb == "255,255" ? "w" : rgb;
        }

        [Fact]
        public void SplitWritesOneFilePerPage()
        {
            var run = Pending().StartBehindLicence("VPdfAddSign.exe", "/S");
            for (int k = 1; k <= 3; k++)
                Assert.Equal(1, Pages(run.Dir + "doc_" + k + ".pdf"));
            Assert.False(File.Exists(run.Dir + "doc_4.pdf"));
        }

        [Fact]
        public void TheImageIsStampedOnItsPageAtTheOffsetsGiven()
        {
            var run = Pending().StartBehindLicence("VPdfAddSign.exe", "/S");
            run.StartBehindLicence("VPdfAddSign.exe", "/I" + run.Dir + "sig.bmp /N2 /X100 /Y300");
            string page2 = run.Dir + "doc_2.pdf";
            // /X100 /Y300: 72 points from the left, 216 from the top; 50x40 pixels are 36x28 points
            Assert.Equal("b", At(page2, 1, 73, 217));
            Assert.Equal("b", At(page2, 1, 107, 243));
            Assert.Equal("w", At(page2, 1, 70, 217));
            Assert.Equal("w", At(page2, 1, 110, 217));
            Assert.Equal("w", At(page2, 1, 73, 246));
            Assert.Equal("w", At(run.Dir + "doc_1.pdf", 1, 73, 217));
            Assert.False(File.Exists(run.Dir + "sig.png"));
        }

        [Fact]
        public void MergeJoinsThePagesBackAndFullDoesAllThree()
        {
            var run = Pending().StartBehindLicence("VPdfAddSign.exe", "/S");
            run.StartBehindLicence("VPdfAddSign.exe", "/I" + run.Dir + "sig.bmp /N3 /X100 /Y300");
            run.StartBehindLicence("VPdfAddSign.exe", "/M");
            Assert.Equal(3, Pages(run.Dir + "doc.pdf"));
            Assert.Equal("b", At(run.Dir + "doc.pdf", 3, 73, 217));
            Assert.False(File.Exists(run.Dir + "doc_1.pdf"));
            Assert.False(File.Exists(run.Dir + "doc_3.pdf"));

            run.StartBehindLicence("VPdfAddSign.exe", "/F /I" + run.Dir + "sig.bmp /N2 /X100 /Y300");
            Assert.Equal(3, Pages(run.Dir + "doc.pdf"));
            Assert.Equal("b", At(run.Dir + "doc.pdf", 2, 73, 217));
            Assert.Equal("w", At(run.Dir + "doc.pdf", 1, 73, 217));
            Assert.False(File.Exists(run.Dir + "doc_2.pdf"));
        }

        [Fact]
        public void AStampOrMergeThatFailsEndsInFailureAndKeepsThePages()
        {
            // the page to stamp was never split off: nothing can be saved, and the user is told
            var run = Pending();
            var ok = System.Threading.Tasks.Task.Run(() => Run.Xdotool("search --sync --name ^VPdfAddSign$ sleep 1 key --window %1 Return"));
            run.StartBehindLicence("VPdfAddSign.exe", "/I" + run.Dir + "sig.bmp /N2 /X100 /Y300");
            ok.Wait();
            Assert.Equal(1, run.ExitCode);

            run.StartBehindLicence("VPdfAddSign.exe", "/S");
            File.Delete(run.Dir + "doc_2.pdf");
            run.StartBehindLicence("VPdfAddSign.exe", "/M");
            Assert.Equal(1, run.ExitCode);
            Assert.True(File.Exists(run.Dir + "doc_1.pdf") && File.Exists(run.Dir + "doc_3.pdf"));
        }

        [Fact]
        public void APlainRunIsRefusedByTheLicenceCheckAndChangesNoFile()
        {
            var run = Pending();
            byte[] before = File.ReadAllBytes(run.Dir + "doc.pdf");
            Assert.Throws<System.TimeoutException>(() => run.Start("VPdfAddSign.exe", "/S", 10));
            Assert.False(File.Exists(run.Dir + "doc_1.pdf"));
            Assert.Equal(before, File.ReadAllBytes(run.Dir + "doc.pdf"));
        }
    }
}
