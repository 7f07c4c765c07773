using System.IO;
using Xunit;

namespace VPsign.Tests
{
    public class RunTimeFindTmpltTests
    {
        const string Index = @"<TemPlateIndexFile><XmlFileVer v=""1.0""/>
  <FileTypeIndex Enabled=""True"" XMLFileName=""contract.xml""><FileIdent>
    <IdData IdType=""InDocWord""><Page PgNum=""1""><WordData Type=""OfstDoc""><KeyWord>Contract of sale</KeyWord><Xmin>50</Xmin><Ymin>50</Ymin><Xmax>200</Xmax><Ymax>150</Ymax></WordData></Page></IdData>
  </FileIdent></FileTypeIndex>
  <FileTypeIndex Enabled=""True"" XMLFileName=""pair.xml""><FileIdent>
    <IdData IdType=""FileName""><Delim>_</Delim><WordData Type=""KeyValPair""><Key>INVOICE</Key><KeyWord>0001.tif00</KeyWord><ValueWordLen>10</ValueWordLen></WordData></IdData>
  </FileIdent></FileTypeIndex>
  <FileTypeIndex Enabled=""True"" XMLFileName=""invoice.xml""><FileIdent>
    <IdData IdType=""FileName""><Delim>None</Delim><WordData Type=""WordOfstPair""><KeyWord>INVOICE</KeyWord></WordData></IdData>
  </FileIdent></FileTypeIndex>
  <FileTypeIndex Enabled=""True"" XMLFileName=""buyer.xml""><FileIdent>
    <IdData IdType=""InDocWord""><Page PgNum=""1""><WordData Type=""OfstTrig""><TrigWord>Buyer</TrigWord><KeyWord>Ann</KeyWord><Xmin>0</Xmin><Ymin>0</Ymin><Xmax>200</Xmax><Ymax>50</Ymax></WordData></Page></IdData>
  </FileIdent></FileTypeIndex>
</TemPlateIndexFile>";

        const string ImgTemplate = @"<SWDDataFormat Orientation=""Portrait""><XmlFileVer v=""1.0""/><Page PgNum=""1"">
  <ImgField Type=""OfstDoc""><Xmin>100</Xmin><Ymin>200</Ymin><Xmax>300</Xmax><Ymax>300</Ymax><imgSource>Scanner</imgSource><imgTitle>ID</imgTitle></ImgField>
</Page></SWDDataFormat>";

        const string NoFields = @"<SWDDataFormat Orientation=""Portrait""><XmlFileVer v=""1.0""/></SWDDataFormat>";

        /// <summary>A one-page print job at 100 dpi: its INI, page text and page TIFF, and the templates folder.</summary>
        static Run Job(string name, string text, bool index = true, string contract = NoFields, string scan = "stamp.png")
        {
            var run = new Run("[General]\nImageFolder={dir}\nDataFolder={dir}\nTemplFolder={dir}Templates/\nScrFolder={dir}\n"
                + "[VPrint]\nVPrintWidth=8.50\nVPrintHeight=11.00\n[StandIn]\nScanImage={dir}" + scan + "\n");
            string d = run.Dir;
            Directory.CreateDirectory(d + "Templates");
            if (index)
                File.WriteAllText(d + "Templates/IndexTemplats.xml", Index);
            File.WriteAllText(d + "Templates/contract.xml", contract);
            File.WriteAllText(d + "Templates/invoice.xml", NoFields);
            File.WriteAllText(d + "Templates/buyer.xml", NoFields);
            File.WriteAllText(d + "page1.txt", "100,100,charset: ansi: \"" + text + "\"\r\n");
            Run.Tool("/usr/bin/convert", "-size 1000x1300 xc:white -depth 8 " + d + "page1.tif");
            Run.Tool("/usr/bin/convert", "-size 50x40 xc:black " + d + "stamp.png");
            File.WriteAllText(d + "job.ini", "[Document]\nName=" + name + "\nHorizontalResolution=100\nVerticalResolution=100\n"
                + "PaperWidth=850\nPaperLength=1100\nIsPrintDataValid=0\nPages=1\n[TXT]\nCount=1\nFILE0=" + d + "page1.txt\n"
                + "[TIFF]\nCount=1\nFILE0=" + d + "page1.tif\n");
            return run.Start("RunTimeFindTmplt.exe", d + "job.ini");
        }

        static string Ini(Run run) => File.ReadAllText(run.Dir + "job.ini");

        [Fact]
        public void TheMatchingTemplateIsWrittenToTheJob()
        {
            string byWord = Ini(Job("doc.tif", "Contract of sale"));
            Assert.Contains("TemplatePath=contract.xml", byWord);
            Assert.Contains("Multidoc=1", byWord);
            Assert.Contains("TemplatePath=invoice.xml", Ini(Job("INVOICE_0001.tif", "Price list")));
            Assert.Contains("TemplatePath=ErrorNoValueFound", Ini(Job("doc.tif", "Price list")));
        }

        [Fact]
        public void AnImageFieldIsMergedIntoThePageAtItsPlace()
        {
            var run = Job("doc.tif", "Contract of sale", contract: ImgTemplate);
            string tif = run.Dir + "page1.tif";
            Assert.Equal("850x1100", Run.Tool("/usr/bin/identify", "-format %wx%h " + tif));
            string pixel(int x, int y) => Run.Tool("/usr/bin/convert", tif + " -format %[fx:u] -crop 1x1+" + x + "+" + y + " info:");
            Assert.Equal("0", pixel(120, 220));
            Assert.Equal("0", pixel(149, 239));
            Assert.Equal("1", pixel(151, 220));
            Assert.Equal("1", pixel(99, 220));
        }

        [Fact]
        public void ADocumentCancelledAtTheScannerAsksForNoOtherImage()
        {
            // nothing scanned: No at the first image field cancels the document, the second field is not asked for
            var no = System.Threading.Tasks.Task.Run(() => Run.Xdotool("search --sync --name \"^Scan image to document$\" sleep 1 mousemove --window %1 287 70 click 1"));
            var run = Job("doc.tif", "Contract of sale", contract: ImgTemplate.Replace("</Page>", "<ImgField Type=\"OfstDoc\"><Xmin>100</Xmin><Ymin>400</Ymin><Xmax>300</Xmax><Ymax>500</Ymax>"
                + "<imgSource>Scanner</imgSource><imgTitle>ID2</imgTitle></ImgField></Page>"), scan: "none.png");
            no.Wait();
            Assert.Contains("BackRes=0", Ini(run));
            Assert.Equal("1000x1300", Run.Tool("/usr/bin/identify", "-format %wx%h " + run.Dir + "page1.tif"));
        }

        [Fact]
        public void AMissingTemplatesIndexWritesNoTemplateName()
        {
            var run = Job("INVOICE_0001.tif", "Contract of sale", index: false);
            Assert.Equal(0, run.ExitCode);
            Assert.DoesNotContain("TemplatePath", Ini(run));
        }
    }
}
