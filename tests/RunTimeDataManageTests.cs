using System.IO;
using Xunit;

namespace VPsign.Tests
{
    public class RunTimeDataManageTests
    {
        const string Groups = "<SigGroups><G>0</G><G>1</G></SigGroups>";
        const string Trig = @"<GlopalTrigsData><GlplTrig Type=""SigLine"" LineOfst=""0""><SigType>Mandatory</SigType><TrigWord>Signature</TrigWord>
  <XminOfst>0</XminOfst><YminOfst>-50</YminOfst><XmaxOfst>300</XmaxOfst><YmaxOfst>0</YmaxOfst></GlplTrig></GlopalTrigsData>";
        const string Name = @"<OutPutName><OutputDelim>_</OutputDelim><InputDelim>None</InputDelim><PrefixStr>Signed</PrefixStr>
  <InDocWord Type=""OfstDoc""><PgNum>1</PgNum><Xmin>50</Xmin><Ymin>50</Ymin><Xmax>300</Xmax><Ymax>150</Ymax></InDocWord></OutPutName><InPutNameDataField><InputDelim>None</InputDelim></InPutNameDataField>";
        const string Total = @"<DataField Type=""OfstDoc""><Data_Field_Name>Total</Data_Field_Name><Xmin>550</Xmin><Ymin>850</Ymin><Xmax>800</Xmax><Ymax>950</Ymax></DataField>";

        static string Line(string type, int xmin, int ymin, int xmax, int ymax, string groups = "") =>
            "<SignLine Type=\"OfstDoc\"><SigType>" + type + "</SigType>" + groups + "<Xmin>" + xmin + "</Xmin><Ymin>" + ymin + "</Ymin><Xmax>" + xmax + "</Xmax><Ymax>" + ymax + "</Ymax></SignLine>";

        static string Page(int page, string lines, string fields = "") => "<Page PgNum=\"" + page + "\"><SIG_WIZ_DATA LineOfst=\"0\">" + lines + "</SIG_WIZ_DATA>" + fields + "</Page>";

        /// <summary>A two-page print job at 100 dpi with its template, run through RunTimeDataManage.exe.</summary>
        static Run Job(string template, bool ini = true, string index = null)
        {
            var run = new Run("[General]\nImageFolder={dir}inbox/\nDataFolder={dir}data/\nTemplFolder={dir}tmpl/\nScrFolder={dir}\n[VPrint]\nVPrintWidth=8.50\n[StandIn]\nSerial=VP42\n");
            string d = run.Dir;
            foreach (string dir in new[] { "inbox", "inbox/RunTimeAux", "data", "tmpl" })
                Directory.CreateDirectory(d + dir);
            File.WriteAllText(d + "tmpl/t.xml", "<SWDDataFormat Orientation=\"Portrait\">" + template + "</SWDDataFormat>");
            File.WriteAllText(d + "inbox/p1.txt", "100,100,charset: ansi: \"Invoice 4711\"\r\n100,500,charset: ansi: \"Signature\"\r\n600,900,charset: ansi: \"Total 99\"\r\n");
            File.WriteAllText(d + "inbox/p2.txt", "100,300,charset: ansi: \"Signature\"\r\n");
            Run.Tool("/usr/bin/convert", "-size 85x110 xc:white xc:white " + d + "inbox/INV_0042.tif");
            File.Copy(d + "inbox/INV_0042.tif", d + "inbox/p1.tif");
            File.Copy(d + "inbox/INV_0042.tif", d + "inbox/p2.tif");
            if (ini)
                File.WriteAllText(d + "inbox/job.ini", "[Document]\nName=INV_0042.tif\nHorizontalResolution=100\nVerticalResolution=100\n"
                    + "PaperWidth=850\nPaperLength=1100\nUserName=ann\nMachineName=pc7\nPages=2\n[TXT]\nCount=2\nFILE0=" + d + "inbox/p1.txt\nFILE1=" + d + "inbox/p2.txt\n"
                    + "[TIFF]\nCount=2\nFILE0=" + d + "inbox/p1.tif\nFILE1=" + d + "inbox/p2.tif\n" + (index == null ? "[RunTime]\nTemplatePath=t.xml\n" : ""));
            if (index != null)
                File.WriteAllText(d + "tmpl/IndexTemplats.xml", "<TemPlateIndexFile><XmlFileVer v=\"1.0\"/>" + index + "</TemPlateIndexFile>");
            return run.Start("RunTimeDataManage.exe", d + "inbox/job.ini " + d + "inbox/INV_0042.tif");
        }

        static string SigWiz(Run run, string document) => File.ReadAllText(run.Dir + "inbox/" + document + ".sigwiz");

        [Fact]
        public void EveryAreaOfTheTemplateReachesSigWizOnceAsConverted()
        {
            // v1.0: the global trigger line on both pages, a page's initials; areas are passed rotated (y, width - x)
            var v10 = Job("<XmlFileVer v=\"1.0\"/>" + Trig + Name + Page(1, Line("Initials", 500, 1000, 700, 1050)));
            string areas = SigWiz(v10, "INV_0042.tif");
            Assert.Contains("area page=1 kind=Mandatory group=-1 rect=450,450,500,750\n", areas);
            Assert.Contains("area page=2 kind=Mandatory group=-1 rect=250,450,300,750\n", areas);
            Assert.Contains("area page=1 kind=Initials group=-1 rect=1000,150,1050,350\n", areas);
            Assert.Equal(3, areas.Split('\n').Length - 3);

            // v2.0: an optional box is set once, with the page it stands on
            var v20 = Job("<XmlFileVer v=\"2.0\"/><InPadObjGrps Count=\"0\"/>" + Name
                + Page(1, Line("Optional", 100, 200, 300, 250)) + Page(2, Line("Mandatory", 100, 600, 300, 650)));
            areas = SigWiz(v20, "INV_0042.tif");
            Assert.Contains("area page=1 kind=Optional group=-1 rect=200,550,250,750\n", areas);
            Assert.Contains("area page=2 kind=Mandatory group=-1 rect=600,550,650,750\n", areas);
            Assert.Equal(2, areas.Split('\n').Length - 3);
        }

        [Fact]
        public void TheOutputIsNamedAndItsDataFieldsAndScriptRecordWritten()
        {
            var run = Job("<XmlFileVer v=\"1.0\"/>" + Name + Page(1, Line("Mandatory", 100, 600, 300, 650), Total));
            string d = run.Dir;
            Assert.True(File.Exists(d + "inbox/Signed_Invoice 4711.tif"));
            Assert.False(File.Exists(d + "inbox/INV_0042.tif"));
            string data = File.ReadAllText(d + "data/PostProc/Signed_Invoice 4711.xml");
            Assert.Contains("<DataField><Name>Total</Name><Value>Total 99</Value></DataField>", data);
            Assert.Contains("<Value>VP42</Value>", data);
            string record = File.ReadAllText(d + "inbox/RunTimeAux/RunTime.INI");
            Assert.Contains("[ResTIFF1]", record);
            Assert.Contains("TifFile=" + d + "inbox/Signed_Invoice 4711.tif", record);
            Assert.Contains("[ScParam1]", record);
            Assert.Contains("UserName=ann", record);
            Assert.Contains("JobName=job", record);
            Assert.Contains("InScript=None\n", record);   // the template names no scripts: RunTime.INI's defaults
            Assert.Contains("OutScript=None\n", record);
        }

        [Fact]
        public void AGroupTemplateGivesSigWizItsGroupsAndSignersAndBecomesAPdf()
        {
            string group = "<InPadObjGrps Count=\"1\"><GroupInfo><GrpName>Buyer</GrpName><SignerName Type=\"InSessionText\"><Text>Ann</Text></SignerName>"
                + "<Descrp>buyer</Descrp><BfrScrpt/><AftrScrpt/></GroupInfo></InPadObjGrps>";
            var run = Job("<XmlFileVer v=\"2.0\"/>" + group + Trig.Replace("<TrigWord>", Groups + "<TrigWord>") + Name
                + Page(1, Line("Mandatory", 100, 600, 300, 650, Groups)));
            string areas = SigWiz(run, "INV_0042.pdf");
            Assert.Contains("template t.xml\n", areas);
            Assert.Contains("group Buyer Ann\n", areas);
            Assert.Contains("area page=1 kind=Mandatory group=1 rect=600,550,650,750\n", areas);
            Assert.Contains("area page=2 kind=Mandatory group=1 rect=250,450,300,750\n", areas);
            Assert.StartsWith("%PDF", File.ReadAllText(run.Dir + "inbox/Signed_Invoice 4711.pdf"));
        }

        [Fact]
        public void FileNameRulesLongerThanTheNameTakeWhatIsThere()
        {
            // the index: a key whose value is shorter than its length is no match, the next entry is
            string index = "<FileTypeIndex Enabled=\"True\" XMLFileName=\"other.xml\"><FileIdent><IdData IdType=\"FileName\"><Delim>_</Delim>"
                + "<WordData Type=\"KeyValPair\"><Key>INV</Key><KeyWord>0042.tif00</KeyWord><ValueWordLen>10</ValueWordLen></WordData></IdData></FileIdent></FileTypeIndex>"
                + "<FileTypeIndex Enabled=\"True\" XMLFileName=\"t.xml\"><FileIdent><IdData IdType=\"FileName\"><Delim>None</Delim>"
                + "<WordData Type=\"WordOfstPair\"><KeyWord>INV</KeyWord></WordData></IdData></FileIdent></FileTypeIndex>";
            string pair = "<Key>INV_00</Key><ValueWordLen>10</ValueWordLen>";
            var run = Job("<XmlFileVer v=\"1.0\"/><OutPutName><OutputDelim>_</OutputDelim><InputDelim>None</InputDelim><PrefixStr>Signed</PrefixStr>"
                + "<InPutFileName Type=\"KeyValPair\">" + pair + "</InPutFileName></OutPutName><InPutNameDataField><InputDelim>None</InputDelim>"
                + "<WordData Type=\"WordOfstPair\"><BeginOfst>4</BeginOfst><WordLen>20</WordLen><DataFieldName>Number</DataFieldName></WordData>"
                + "<WordData Type=\"KeyValPair\">" + pair + "<DataFieldName>Tail</DataFieldName></WordData></InPutNameDataField>"
                + Page(1, Line("Mandatory", 100, 600, 300, 650)), index: index);
            string data = File.ReadAllText(run.Dir + "data/PostProc/Signed_42.tif.xml");
            Assert.Contains("<DataField><Name>Number</Name><Value>0042.tif</Value></DataField>", data);
            Assert.Contains("<DataField><Name>Tail</Name><Value>42.tif</Value></DataField>", data);
            Assert.True(File.Exists(run.Dir + "inbox/Signed_42.tif.tif"));
        }

        [Fact]
        public void AJobIniThatDoesNotExistWritesNothing()
        {
            var run = Job("<XmlFileVer v=\"1.0\"/>" + Name, ini: false);
            Assert.Equal(new[] { "INV_0042.tif", "p1.tif", "p1.txt", "p2.tif", "p2.txt" },
                System.Array.ConvertAll(Directory.GetFiles(run.Dir + "inbox"), Path.GetFileName).OrderBy());
            Assert.False(Directory.Exists(run.Dir + "data/PostProc"));
        }
    }

    static class Sorted
    {
        public static string[] OrderBy(this string[] names) { System.Array.Sort(names, System.StringComparer.Ordinal); return names; }
    }
}
