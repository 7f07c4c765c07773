/*
 * Chooses a template for a document described by an ini file and places images into the document's
 * TIFF pages. ResolveDataIniFile loads the ini into the static TextFileHandle IniFileHndl and
 * checks IndexTemplats.xml. FindTemplate then tests each enabled index entry through
 * TemplateNodeCheck against the TIFF file name and against words read at coordinates in the
 * recognized text. On a match, ApplyTmpltImgFieldData walks the template's global triggers and
 * pages and computes a rectangle for each image field. It hands each rectangle to
 * GetImgPathExtrnlExe, which runs the scanning program and composites the result with convert.exe.
 * ResolveDataIniFile must run first, because every helper reads IniFileHndl or InFileName, which
 * it sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;

namespace RunTimeFindTmplt
{
    /// <summary>
    /// All state lives in static fields, so each call to ResolveDataIniFile replaces what the
    /// previous call loaded, and the helpers always work on the most recently loaded document.
    /// </summary>
    class ResolveData
    {
        public const bool isLandscapeProject = false;

        /// <summary>
        /// Holds the file name part of the multi-page TIFF path and is set by ResolveDataIniFile.
        /// TemplateNodeCheckIdByFileName matches key words against it, so it stays empty until an
        /// ini has been loaded.
        /// </summary>
        private static string InFileName = String.Empty;
        /// <summary>
        /// Full multi-page TIFF path taken from the loaded ini; only its file name is used when
        /// matching templates.
        /// </summary>
        private static string MultiPgTfPath = String.Empty;

        /// <summary>
        /// Handle on the ini and its recognized text. It is shared by every search helper (trigger
        /// coordinates, text inside a rectangle, per-page TIFF paths) and is replaced on each
        /// ResolveDataIniFile call.
        /// </summary>
        private static TextFileHandle IniFileHndl;
        /// <summary>
        /// Performs data resolving on ini file.
        /// Finds rt info in templates and applies it to the ini file
        /// </summary>
        /// <param name="IniFilePath">Ini file path.</param>
        /// <returns>true if successfull</returns>
        public static bool ResolveDataIniFile(string IniFilePath)
        {
            // Filled by IsTextFilesValid with the number of the text file that failed; it is used
            // only in the error message.
            int faultyTxetFile = 0;

            // A missing ini is logged as Info rather than Error, and the method returns false
            // before WinDLL is initialized.
            if (!File.Exists(IniFilePath))
            {
                WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("RunTimeFindTmplt : ini {0} not found.", IniFilePath)));
                return false;
            }

            // WinDllInit runs before anything reads WinDLL settings such as VpsTempltsFldr,
            // InstallPath or ShowDbgMsgBx; on failure the method stops with false.
            if (!WinDLL.WinDllInit())
            {

                WinDLL.PutMessage(MsgTypes.Error, WinDLL.frmtDebugMessage(String.Format("ResolveDataIniFile {0}", "WinDLL.WinDllInit() Failed")));
                if (WinDLL.ShowDbgMsgBx)
                {
                    MessageBox.Show(String.Format("ResolveDataIniFile {0}", "WinDLL.WinDllInit() Failed"), "ResolveDataIniFile function", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            // The constructor does not report failure itself; success is exposed through the
            // static TextFileHandle.IsInitialized, so that flag is checked right after
            // construction.
            IniFileHndl = new TextFileHandle(IniFilePath, false);
            //check if infiles were loaded
            if (!TextFileHandle.IsInitialized)
            {
                WinDLL.PutMessage(MsgTypes.Error, WinDLL.frmtDebugMessage(String.Format("ResolveDataIniFile {0}", "TextFileHandle.IsInitialized Failed")));
                if (WinDLL.ShowDbgMsgBx)
                {
                    MessageBox.Show(String.Format("ResolveDataIniFile {0}", "TextFileHandle.IsInitialized Failed"), "ResolveDataIniFile function", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            // Rejects the job when a text file fails validation; faultyTxetFile then identifies it
            // in the log.
            if (!IniFileHndl.IsTextFilesValid(ref faultyTxetFile))
            {
                WinDLL.PutMessage(MsgTypes.Error, WinDLL.frmtDebugMessage(String.Format("ResolveDataIniFile: TextFile-{0} is invalid (do not contains charset: ansi://hebrew:) ", faultyTxetFile)));
                return false;
            }

            // InFileName must be set here, before FindTemplate runs, because the file-name
            // identification checks read it.
            MultiPgTfPath = IniFileHndl.MultiPageTiffPath;
            InFileName = Path.GetFileName(MultiPgTfPath);

            //check index xml existance
            string TmpltIndxPath = Path.Combine(WinDLL.VpsTempltsFldr, "IndexTemplats.xml");
            // Without the index no template can be chosen, so the method returns false and
            // RunTime/TemplatePath is never written. This differs from the no-match case below,
            // which writes ErrorNoValueFound and returns true.
            if (!File.Exists(TmpltIndxPath))
            {
                WinDLL.PutMessage(MsgTypes.Warning, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any runTime data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr)));
                if (WinDLL.ShowDbgMsgBx)
                {
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any signature data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            WinDLL.PutMessage(MsgTypes.Debug, WinDLL.frmtDebugMessage(String.Format("{0} Found In Dir {1}.", "IndexTemplats.xml", WinDLL.VpsTempltsFldr)));

            XmlDocument xmlDocIndx = new XmlDocument();
            xmlDocIndx.Load(TmpltIndxPath);
            XmlNode verNode = xmlDocIndx.SelectSingleNode("/TemPlateIndexFile/XmlFileVer");
            string TmpltName = String.Empty;
            // Only index versions "1.0" and "2.0" are searched. Any other version leaves TmpltName
            // empty and falls into the branch that writes ErrorNoValueFound. FindTemplate loads
            // the index file again from its path.
            if (verNode.Attributes["v"].Value == "1.0" || verNode.Attributes["v"].Value == "2.0")
            {
                TmpltName = FindTemplate(TmpltIndxPath);
            }

            // Separate IniFile writer on the same ini path; it is used for RunTime/TemplatePath
            // and passed on to the image step.
            IniFile INIhndl = new IniFile(IniFilePath);

            // There are three outcomes. If the template file exists, its bare name (relative to
            // VpsTempltsFldr, not TmpltPath) goes to RunTime/TemplatePath and its image fields are
            // applied. If the template is listed but its file is absent, or if nothing matched,
            // ErrorNoValueFound is written. All three return true.
            if (TmpltName != String.Empty)
            {
                string TmpltPath = Path.Combine(WinDLL.VpsTempltsFldr, TmpltName);
                if (File.Exists(TmpltPath))
                {
                    WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("template found : {0}", TmpltPath)));

                    INIhndl.IniWriteValue("RunTime", "TemplatePath", TmpltName);
                    ApplyTmpltImgFieldData(TmpltPath, IniFilePath, ref INIhndl);
                }
                else
                {
                    INIhndl.IniWriteValue("RunTime", "TemplatePath", "ErrorNoValueFound");
                    WinDLL.PutMessage(MsgTypes.Error, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \n Template data will not apply to the document", TmpltName, WinDLL.VpsTempltsFldr)));
                    if (WinDLL.ShowDbgMsgBx)
                    {
                        MessageBox.Show(String.Format("{0} Not Found In Dir {1} \n Template data will not apply to the document", TmpltName, WinDLL.VpsTempltsFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            else
            {
                if (WinDLL.ShowDbgMsgBx)
                {
                    MessageBox.Show(String.Format("No template was found.", TmpltName), "RunTimeFindTmplt", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                INIhndl.IniWriteValue("RunTime", "TemplatePath", "ErrorNoValueFound");
            }

            // true means the ini was processed, not that a template matched; callers have to read
            // RunTime/TemplatePath to tell the two apart.
            return true;
        }

        /// <summary>
        /// Places an image at every occurrence of each global trigger word whose Type is ImgField,
        /// across all pages. Each image is requested with placeholder source and title and with
        /// page adding off.
        /// </summary>
        private static void ManageGlplTrigsData(XmlNode GlplTrigsNode, string iniFilePath, ref IniFile inIniFileHndl)
        {
            XmlNodeList GlplTrigsImgFields = GlplTrigsNode.SelectNodes("./GlplTrig");

            foreach (XmlNode PgImgFieldNode in GlplTrigsImgFields)
            {
                string Type = PgImgFieldNode.Attributes["Type"].Value;
                if (Type == "ImgField")
                {
                    string TrigWord = PgImgFieldNode.SelectSingleNode("./TrigWord").InnerText;
                    int Xmin = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./XminOfst").InnerText);
                    int Ymin = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./YminOfst").InnerText);
                    int Xmax = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./XmaxOfst").InnerText);
                    int Ymax = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./YmaxOfst").InnerText);
                    int xOut = -1;
                    int yOut = -1;
                    List<int> pgNumL = new List<int>();
                    List<int> xOutL = new List<int>();
                    List<int> yOutL = new List<int>();

                    // cashTrigCoords fills three parallel lists with one entry per occurrence:
                    // page number, x and y. An empty result means this trigger produces no images.
                    IniFileHndl.cashTrigCoords(TrigWord, ref pgNumL, ref xOutL, ref yOutL);
                    // Text containing % is logged with each % doubled; that is the only difference
                    // between the two branches.
                    if (!TrigWord.Contains("%"))
                    {
                        WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("Glopal trig {0} to signature lines,found {1}.", TrigWord, pgNumL.Count)));
                    }
                    else
                    {
                        WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("Glopal trig {0} to signature lines,found {1}.", TrigWord.Replace("%", "%%"), pgNumL.Count)));
                    }

                    // Reorders the occurrences so images are requested from top to bottom and,
                    // within one row, from larger x to smaller x.
                    ResolveData.sortCoordsPts(xOutL, yOutL, pgNumL);



                    for (int i = 0; i < pgNumL.Count; i++)
                    {
                        xOut = xOutL[i];
                        yOut = yOutL[i];

                        // Example: an occurrence at (500, 1200) with XminOfst -50, YminOfst 30,
                        // XmaxOfst 250 and YmaxOfst 130 gives the rectangle (450,1230)-(750,1330).
                        // That makes ImgWidth 300 and ImgHeight 100.
                        int Xmin1 = xOut + Xmin;
                        int Ymin1 = yOut + Ymin;
                        int Xmax1 = xOut + Xmax;
                        int Ymax1 = yOut + Ymax;

                        // The return value is always String.Empty; the actual work shows up in the
                        // ini and TIFF files that GetImgPathExtrnlExe updates.
                        string imgPath = GetImgPathExtrnlExe(pgNumL[i], iniFilePath, Xmin1, Ymin1, Xmax1, Ymax1, "DumSrc", "DumTitle", 100000, false);
                    }

                }
            }
        }

        /// <summary>
        /// Exchange sort over three parallel lists of equal length, O(n²). All three entries are
        /// swapped together so page numbers stay with their coordinates. The order is ascending y,
        /// and descending x when y is equal. Example: (x10,y5), (x20,y5), (x0,y2) becomes (x0,y2),
        /// (x20,y5), (x10,y5). The page number is not a sort key, so occurrences from different
        /// pages are interleaved by position.
        /// </summary>
        private static void sortCoordsPts(List<int> xOutL, List<int> yOutL, List<int> pgNumL)
        {
            for (int i = 0; i < xOutL.Count; i++)
            {
                for (int j = i + 1; j < yOutL.Count; j++)
                {
                    if (yOutL[i] > yOutL[j] || (yOutL[i] == yOutL[j] && xOutL[i] < xOutL[j]))
                    {
                        int tmpYOut = yOutL[i];
                        int tmpXOut = xOutL[i];
                        int tmpPgNum = pgNumL[i];
                        yOutL[i] = yOutL[j];
                        xOutL[i] = xOutL[j];
                        pgNumL[i] = pgNumL[j];
                        yOutL[j] = tmpYOut;
                        xOutL[j] = tmpXOut;
                        pgNumL[j] = tmpPgNum;
                    }
                }

            }


        }


        /// <summary>
        /// Applies one template file in a fixed order: global triggers first, then the AddPage
        /// flag, then every Page node in document order. Global trigger images are therefore placed
        /// before any page field, always without adding pages.
        /// </summary>
        private static void ApplyTmpltImgFieldData(string TmpltFilePath, string iniFilePath, ref IniFile inIniFileHndl)
        {
            XmlDocument xmlData = new XmlDocument();
            XmlNode GlplTrigsNode = null;
            bool addPg = false;

            xmlData.Load(TmpltFilePath);

            GlplTrigsNode = xmlData.SelectSingleNode("/SWDDataFormat/GlopalTrigsData");
            if (GlplTrigsNode != null)
            {
                ManageGlplTrigsData(GlplTrigsNode, iniFilePath, ref inIniFileHndl);
            }

            XmlNode AddPgValNode = xmlData.SelectSingleNode("/SWDDataFormat/AddPage");
            if (AddPgValNode != null)
            {
                // Convert.ToBoolean accepts "True" or "False" in any letter case, with surrounding
                // spaces. Any other text throws FormatException, which is not caught here. A
                // template without AddPage keeps addPg false.
                addPg = Convert.ToBoolean(AddPgValNode.InnerText);
            }

            XmlNodeList PgNodeList = xmlData.SelectNodes("/SWDDataFormat/Page");
            foreach (XmlNode PgNode in PgNodeList)
            {
                // A single flag covers the whole template: when AddPage is true, every image field
                // on every page first appends a blank page.
                ManagePageImgFieldData(PgNode, iniFilePath, addPg);
            }

        }

        /// <summary>
        /// Runs vpblanktiff.exe on the quoted ini path and waits for it, but only when the node
        /// text is exactly "True" (case-sensitive, unlike Convert.ToBoolean above). A missing exe
        /// is reported only through a message box when debug boxes are enabled; otherwise nothing
        /// happens.
        /// </summary>
        private static void ManageDocAddPg(XmlNode addPgN, string iniFilePath)
        {

            if (addPgN.InnerText == "True")
            {
                Process blankPgP = new Process();
                blankPgP.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "vpblanktiff.exe");
                blankPgP.StartInfo.Arguments = "\"" + iniFilePath + "\"";
                blankPgP.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                if (File.Exists(blankPgP.StartInfo.FileName))
                {
                    blankPgP.Start();
                    blankPgP.WaitForExit();
                }
                else
                {
                    if (WinDLL.ShowDbgMsgBx)
                    {
                        MessageBox.Show(String.Format("Exe file \"vpblanktiff.exe\" not found at installation directory ({0}).", WinDLL.InstallPath), "Add page to document", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
        }

        /// <summary>
        /// Places the images for one template page. An ImgField of Type OfstTrig uses a rectangle
        /// relative to a trigger word on this page; one of Type OfstDoc uses an absolute rectangle.
        /// Other types place nothing, but a blank page is still appended for them when adPgEachImg
        /// is set.
        /// </summary>
        private static void ManagePageImgFieldData(XmlNode pgNode, string iniFilePath, bool adPgEachImg)
        {
            int pgNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);
            XmlNodeList PgImgFields = pgNode.SelectNodes("./ImgField");

            foreach (XmlNode PgImgFieldNode in PgImgFields)
            {
                // The blank page is appended before the field is resolved. With adPgEachImg true,
                // GetImgPathExtrnlExe then composites onto the last TIFF listed in the ini instead
                // of page pgNum. A missing vpblanktiff.exe is skipped without a message.
                if (adPgEachImg)
                {

                    Process blankPgP = new Process();
                    blankPgP.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "vpblanktiff.exe");
                    blankPgP.StartInfo.Arguments = "\"" + iniFilePath + "\"";
                    blankPgP.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    if (File.Exists(blankPgP.StartInfo.FileName))
                    {
                        WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("{0} Executed with parameter {1}.", blankPgP.StartInfo.FileName, blankPgP.StartInfo.Arguments)));
                        blankPgP.Start();
                        blankPgP.WaitForExit();
                    }

                }

                string Type = PgImgFieldNode.Attributes["Type"].Value;
                if (Type == "OfstTrig")
                {
                    string TrigWord = PgImgFieldNode.SelectSingleNode("./TrigWord").InnerText;
                    int Xmin = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Xmin").InnerText);
                    int Ymin = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Ymin").InnerText);
                    int Xmax = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Xmax").InnerText);
                    int Ymax = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Ymax").InnerText);
                    int xOut = -1;
                    int yOut = -1;

                    // Converts template coordinates to this document's page size using the factors
                    // set by TemplateNodeCheck. Convert.ToInt32 rounds to the nearest integer,
                    // with ties going to even. Example: Xmin 101 at scale 0.5 gives 50.5, stored
                    // as 50; Xmin 103 gives 51.5, stored as 52.
                    if (WinDLL.scaleXVal != 1)
                    {
                        Xmin = Convert.ToInt32(Xmin * WinDLL.scaleXVal);
                        Ymin = Convert.ToInt32(Ymin * WinDLL.scaleYVal);
                        Xmax = Convert.ToInt32(Xmax * WinDLL.scaleXVal);
                        Ymax = Convert.ToInt32(Ymax * WinDLL.scaleYVal);
                    }

                    // The scaled offsets are added to the trigger position found on page pgNum. If
                    // the trigger word is not on that page, the field is skipped with no log
                    // entry.
                    if (IniFileHndl.searchTextCoards(pgNum, TrigWord, ref xOut, ref yOut))
                    {
                        int Xmin1 = xOut + Xmin;
                        int Ymin1 = yOut + Ymin;
                        int Xmax1 = xOut + Xmax;
                        int Ymax1 = yOut + Ymax;

                        String ImgSrc = PgImgFieldNode.SelectSingleNode("./imgSource").InnerText;
                        String imgTitle = PgImgFieldNode.SelectSingleNode("./imgTitle").InnerText;

                        // pgNum selects the target TIFF only when adPgEachImg is false.
                        string imgPath = GetImgPathExtrnlExe(pgNum, iniFilePath, Xmin1, Ymin1, Xmax1, Ymax1, ImgSrc, imgTitle, 100000, adPgEachImg);
                    }
                }
                else if (Type == "OfstDoc")
                {
                    int Xmin = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Xmin").InnerText);
                    int Ymin = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Ymin").InnerText);
                    int Xmax = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Xmax").InnerText);
                    int Ymax = Convert.ToInt32(PgImgFieldNode.SelectSingleNode("./Ymax").InnerText);
                    String ImgSrc = PgImgFieldNode.SelectSingleNode("./imgSource").InnerText;
                    String imgTitle = PgImgFieldNode.SelectSingleNode("./imgTitle").InnerText;

                    // Applies the same scaling as OfstTrig, here to coordinates measured from the
                    // page origin.
                    if (WinDLL.scaleXVal != 1)
                    {
                        Xmin = Convert.ToInt32(Xmin * WinDLL.scaleXVal);
                        Ymin = Convert.ToInt32(Ymin * WinDLL.scaleYVal);
                        Xmax = Convert.ToInt32(Xmax * WinDLL.scaleXVal);
                        Ymax = Convert.ToInt32(Ymax * WinDLL.scaleYVal);
                    }

                    string imgPath = GetImgPathExtrnlExe(pgNum, iniFilePath, Xmin, Ymin, Xmax, Ymax, ImgSrc, imgTitle, 100000, adPgEachImg);
                }
            }
        }

        /// <summary>
        /// Variant of GetImgPathExtrnlExe that runs VpChkFldrScnSrv.exe instead. It has no retry
        /// prompt, no page resize and no log messages, and it waits at most 900000 ms. After
        /// compositing it deletes the image file named in RunTime/ImgPath. It returns String.Empty
        /// in every path.
        /// </summary>
        private static string GetImgPathExtrnlExeMonitor(int pgNum, string iniFilePath, int Xmin, int Ymin, int Xmax, int Ymax, String ImgSrc, String imgTitle, int timeOut, bool adPgEchImg)
        {
            IniFile inHndl = new IniFile(iniFilePath);

            string fullPath = "N";
            string resize = "0";
            string ImgWidth = Convert.ToString(Xmax - Xmin);
            string ImgHeight = Convert.ToString(Ymax - Ymin);

            // The RunTime keys are the exchange with the external program: ImgPath is reset to "N"
            // and ImgResize to "0" before the run, and both are read back afterwards.
            inHndl.IniWriteValue("RunTime", "ImgWidth", ImgWidth);
            inHndl.IniWriteValue("RunTime", "ImgHeight", ImgHeight);
            inHndl.IniWriteValue("RunTime", "ImgSrc", ImgSrc);
            inHndl.IniWriteValue("RunTime", "ImgTitle", imgTitle);
            inHndl.IniWriteValue("RunTime", "ImgResize", resize);
            inHndl.IniWriteValue("RunTime", "ImgPath", "N");

            Process imgScanProcess = new Process();
            imgScanProcess.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "VpChkFldrScnSrv.exe");
            imgScanProcess.StartInfo.Arguments = "\"" + iniFilePath + "\"";

            imgScanProcess.Start();
            imgScanProcess.WaitForExit(900000);
            if (imgScanProcess.ExitCode == 0)
            {
                string tiffPath = String.Empty;

                if (adPgEchImg == false)
                {
                    tiffPath = IniFileHndl.GetTiffPath(pgNum);
                }
                else
                {
                    // The ini's TIFF count is one past the last index, so count "3" selects key
                    // File2.
                    String cntStr = inHndl.IniReadValue("TIFF", "count");
                    int iCnt = Convert.ToInt32(cntStr) - 1;
                    tiffPath = inHndl.IniReadValue("TIFF", "File" + iCnt.ToString());
                }
                Process mergeImgProcess = new Process();


                fullPath = inHndl.IniReadValue("RunTime", "ImgPath");

                mergeImgProcess.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "convert.exe");
                resize = inHndl.IniReadValue("RunTime", "ImgResize");
                if (resize == "1")
                {
                    mergeImgProcess.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -resize {5}x{6} -composite \"{4}\"", tiffPath, fullPath, Xmin, Ymin, tiffPath, ImgWidth, ImgHeight);
                }
                else
                {
                    mergeImgProcess.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -composite \"{4}\"", tiffPath, fullPath, Xmin, Ymin, tiffPath);
                }

                mergeImgProcess.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                mergeImgProcess.Start();
                mergeImgProcess.WaitForExit();
                // The composited source image is removed here, whereas GetImgPathExtrnlExe leaves
                // it in place.
                File.Delete(fullPath);
            }

            return String.Empty;
        }

        /// <summary>
        /// Gets one image into the document. It writes the rectangle size, source, title and inbox
        /// folder to the RunTime section and runs VPSignScanToPdf.exe on the ini. It then resizes
        /// the target TIFF page to the finished paper size and composites the image that program
        /// named in RunTime/ImgPath onto it at (Xmin, Ymin). The application ends if the scanner
        /// exe is absent or the user cancels. It returns String.Empty in every path.
        /// </summary>
        private static string GetImgPathExtrnlExe(int pgNum, string iniFilePath, int Xmin, int Ymin, int Xmax, int Ymax, String ImgSrc, String imgTitle, int timeOut, bool adPgEchImg)
        {
            IniFile inHndl = new IniFile(iniFilePath);

            string fullPath = "N";
            string resize = "0";
            // Example: Xmin 450, Xmax 750, Ymin 1230 and Ymax 1330 give ImgWidth "300" and
            // ImgHeight "100". These are also the -resize size when ImgResize comes back as "1".
            string ImgWidth = Convert.ToString(Xmax - Xmin);
            string ImgHeight = Convert.ToString(Ymax - Ymin);

            inHndl.IniWriteValue("RunTime", "ImgWidth", ImgWidth);
            inHndl.IniWriteValue("RunTime", "ImgHeight", ImgHeight);
            inHndl.IniWriteValue("RunTime", "ImgSrc", ImgSrc);
            inHndl.IniWriteValue("RunTime", "ImgTitle", imgTitle);
            inHndl.IniWriteValue("RunTime", "ImgResize", resize);
            // ImgPath "N" marks that no image exists yet; a run counts as successful only once the
            // scanner has replaced it. ImgResize is reset to "0" so a value left by the previous
            // field does not carry over.
            inHndl.IniWriteValue("RunTime", "ImgPath", "N");
            inHndl.IniWriteValue("RunTime", "InBoxPath", WinDLL.VpsInbxFldr);

            Process imgScanProcess = new Process();
            imgScanProcess.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "VPSignScanToPdf.exe");
            imgScanProcess.StartInfo.Arguments = "\"" + iniFilePath + "\"";
            imgScanProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

            WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("{0} Executed with parameter {1}.", imgScanProcess.StartInfo.FileName, imgScanProcess.StartInfo.Arguments)));
            FileInfo fiScanExe;
            bool imgScanned = false;

            // Retry loop with no limit. After each failed attempt the user is asked Yes/No: Yes
            // restarts the same Process object, and No leaves the loop with imgScanned still
            // false.
            do
            {
                // The exe is checked on every attempt. If it is absent, a message is shown and the
                // application exits with code 0 at once, without writing BackRes.
                fiScanExe = new FileInfo(imgScanProcess.StartInfo.FileName);
                if (!fiScanExe.Exists)
                {
                    MessageBox.Show(string.Format("Unable to find scanning program {0}. Unable to continue document processing.", imgScanProcess.StartInfo.FileName));
                    Environment.Exit(0);
                }

                imgScanProcess.Start();
                // Waits at most 900000 ms (15 minutes), and a scanner still running after that is
                // killed before its exit code is read.
                imgScanProcess.WaitForExit(900000);
                if (!imgScanProcess.HasExited)
                    imgScanProcess.Kill();
                //if the user cancel the imgscan he gets a chance to retry
                //else the doc will be sent to fail dir in next run
                if (imgScanProcess.ExitCode == 0 && inHndl.IniReadValue("RunTime","ImgPath") != "N")
                {
                    imgScanned = true;
                    break;
                }
            }
            while (MessageBox.Show("Unable to find scanned image, click \"Yes\" to retry scanning or click \"No\" to cancel document.", "Scan image to document", MessageBoxButtons.YesNo, MessageBoxIcon.Error) != DialogResult.No);

            // Cancelling writes Document/BackRes "0" to the ini and terminates the application
            // with exit code 0. The caller of ResolveDataIniFile never regains control for this
            // document.
            if (!imgScanned)
            {
                inHndl.IniWriteValue("Document", "BackRes", "0");
                Environment.Exit(0);
            }
            
            // Always true at this point, because the loop sets imgScanned only after ExitCode was
            // 0.
            if (imgScanProcess.ExitCode == 0)
            {
                WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("{0} Exited with exit code 0.", imgScanProcess.StartInfo.FileName)));

                string tiffPath = String.Empty;

                // Chooses the target TIFF. Normally it is page pgNum from the handle loaded at
                // start. When a blank page was just appended, it is the last [TIFF] entry read
                // fresh from the ini. Example: count "3" gives iCnt 2 and key File2.
                if (adPgEchImg == false)
                {
                    tiffPath = IniFileHndl.GetTiffPath(pgNum);
                }
                else
                {
                    String cntStr = inHndl.IniReadValue("TIFF", "count");
                    int iCnt = Convert.ToInt32(cntStr) - 1;
                    tiffPath = inHndl.IniReadValue("TIFF", "File" + iCnt.ToString());

                    WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("added tiff Path: {0}", tiffPath)));
                }

                //resize the added page to finished size
                Process resizeTifPage = new Process();
                // ImageMagick resizes the page to exactly FinPaperWidth×FinPaperHeight; the ! flag
                // ignores aspect ratio. Output goes to a .temp file that replaces the page only
                // when convert exits with 0, so a failed resize leaves the page unchanged.
                resizeTifPage.StartInfo.Arguments = String.Format("\"{0}\" -resize {2}x{3}! \"{1}\" ", tiffPath, tiffPath + ".temp", WinDLL.FinPaperWidth, WinDLL.FinPaperHeight);
                resizeTifPage.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "convert.exe");
                resizeTifPage.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                resizeTifPage.Start();
                resizeTifPage.WaitForExit();

                if (resizeTifPage.ExitCode == 0)
                {
                    File.Delete(tiffPath);
                    File.Move(tiffPath + ".temp", tiffPath);
                }
                resizeTifPage.Dispose();

                Process mergeImgProcess = new Process();


                // Path of the scanned image, as written back into the ini by the scanning program.
                fullPath = inHndl.IniReadValue("RunTime", "ImgPath");

                mergeImgProcess.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "convert.exe");

                resize = inHndl.IniReadValue("RunTime", "ImgResize");
                // When RunTime/ImgResize reads back as "1" (it was written as "0" above), the
                // rectangle's width and height are passed to -resize. Otherwise the image is
                // composited at its own size. In both forms, argument {4} is tiffPath itself, so
                // the page is overwritten in place with the image's top-left corner at (Xmin,
                // Ymin).
                if (resize == "1")
                {
                    mergeImgProcess.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -resize {5}x{6} -composite \"{4}\"", tiffPath, fullPath, Xmin, Ymin, tiffPath, ImgWidth, ImgHeight);
                }
                else
                {
                    mergeImgProcess.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" -geometry +{2}+{3} -composite \"{4}\"", tiffPath, fullPath, Xmin, Ymin, tiffPath);
                }

                mergeImgProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                mergeImgProcess.Start();
                mergeImgProcess.WaitForExit();

                WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("{0} Executed with arguments {1}.", mergeImgProcess.StartInfo.FileName, mergeImgProcess.StartInfo.Arguments)));
                mergeImgProcess.Dispose();
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns the XMLFileName of the first FileTypeIndex entry, in document order, whose
        /// Enabled attribute is exactly "True" and whose checks all pass; otherwise it returns
        /// String.Empty. Because of this order, an earlier, looser entry shadows later ones. Only
        /// an index with no entries at all is logged.
        /// </summary>
        private static string FindTemplate(string IndxXmlPath)
        {
            string xmlTmpltNameStr;
            XmlDocument xmlTmpltIndxDoc = new XmlDocument();
            xmlTmpltIndxDoc.Load(IndxXmlPath);

            XmlNodeList xmlFileTypeIndxNdLst = xmlTmpltIndxDoc.SelectNodes("/TemPlateIndexFile/FileTypeIndex");

            foreach (XmlNode xmlTmpltNode in xmlFileTypeIndxNdLst)// for each nodes in <FileTypeIndex>
            {
                if (xmlTmpltNode.Attributes["Enabled"].Value == "True")
                {
                    // TemplateNodeCheck can change the WinDLL scale factors even for an entry that
                    // then fails to match.
                    xmlTmpltNameStr = ResolveData.TemplateNodeCheck(xmlTmpltNode);
                    if (xmlTmpltNameStr != String.Empty)
                    {
                        if (WinDLL.ShowDbgMsgBx)
                        {
                            MessageBox.Show(String.Format("Template Match: {0}", Path.Combine(WinDLL.VpsTempltsFldr, xmlTmpltNameStr)));
                        }
                        return xmlTmpltNameStr;
                    }
                }

            }
            if (xmlFileTypeIndxNdLst.Count == 0)
            {
                WinDLL.PutMessage(MsgTypes.Info, WinDLL.frmtDebugMessage(String.Format("{0} is empty,no templates were defined.", IndxXmlPath)));
                if (WinDLL.ShowDbgMsgBx)
                {
                    MessageBox.Show(String.Format("{0} is empty,no templates were defined.", IndxXmlPath), "RunTimeFindTmplt", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            return String.Empty;

        }

        /// <summary>
        /// Checks the TIFF file name in InFileName against one FileName identification node. Every
        /// WordData must pass, unknown Types are ignored, and a node with no WordData passes.
        /// </summary>
        private static bool TemplateNodeCheckIdByFileName(XmlNode xmlIdNode)
        {
            // 'N' stands for "no delimiter", and a configured 'N' delimiter behaves the same as
            // none. The delimiter character is taken from the first character of the node's first
            // child.
            char[] InDocDelim = { 'N' };
            if (xmlIdNode.SelectSingleNode("./Delim").InnerText != "None")
                InDocDelim[0] = xmlIdNode.FirstChild.InnerText.ToCharArray()[0];

            XmlNodeList xmlWordDataList = xmlIdNode.SelectNodes("./WordData");
            foreach (XmlNode xmlWordData in xmlWordDataList)
            {
                string pairType = xmlWordData.Attributes["Type"].Value;
                // WordOfstPair only requires the key word to appear somewhere in the file name,
                // compared case-sensitively.
                if (pairType == "WordOfstPair")
                {
                    String keyWordStr = xmlWordData.SelectSingleNode("./KeyWord").InnerText;
                    if (!InFileName.Contains(keyWordStr))
                        return false;

                }
                if (pairType == "KeyValPair")
                {
                    String keyWordStr = xmlWordData.SelectSingleNode("./Key").InnerText;
                    int iWordLen = Convert.ToInt32(xmlWordData.SelectSingleNode("./ValueWordLen").InnerText);
                    String tiffWordStr = xmlWordData.SelectSingleNode("./KeyWord").InnerText;

                    // With a delimiter, the name is split into tokens. The token after the first
                    // one equal to Key must start with KeyWord over ValueWordLen characters.
                    // Example: name "INV_123456_A.tif", delimiter '_', Key "INV", ValueWordLen 3,
                    // KeyWord "123" gives tokens INV, 123456 and A.tif; the match is at i 0 and
                    // "123456" starts with "123", so the check passes. A Key that is the last
                    // token, or absent (i reaches Length), fails.
                    if (InDocDelim[0] != 'N')
                    {
                        //split tiff path to words using delim 
                        string[] WordsOfTifPath = InFileName.Split(InDocDelim);

                        int i;
                        for (i = 0; i < WordsOfTifPath.Length; i++)
                        {
                            if (WordsOfTifPath[i] == keyWordStr)
                            {
                                if (i == WordsOfTifPath.Length - 1)
                                    return false;

                                if (WordsOfTifPath[i + 1].Length < iWordLen || WordsOfTifPath[i + 1].Substring(0, iWordLen) != tiffWordStr)
                                    return false;
                                else break;
                            }
                        }
                        if (i == WordsOfTifPath.Length) return false;

                    }
                    else
                    {

                        // Without a delimiter, the first occurrence of Key is used and the
                        // ValueWordLen characters right after it are compared. Example:
                        // "INV123456.tif" with Key "INV" and ValueWordLen 3 gives offset 0,
                        // requires a length of at least 6, and compares "123". The length test
                        // keeps Substring from throwing.
                        int offset = InFileName.IndexOf(keyWordStr);

                        if (offset == -1 || InFileName.Length < offset + keyWordStr.Length + iWordLen)
                            return false;

                        if (InFileName.Substring(offset + keyWordStr.Length, iWordLen) != tiffWordStr)
                            return false;
                    }
                }
            }
            return true;

        }

        /// <summary>
        /// Checks words in the recognized text: for each Page and each WordData, the text read from
        /// a rectangle must equal KeyWord exactly. OfstTrig rectangles are offsets from the trigger
        /// word's position on that page and fail when the trigger is absent; OfstDoc rectangles are
        /// absolute. All entries must pass, and unknown types are ignored.
        /// </summary>
        private static bool TemplateNodeCheckIdByInDocWord(XmlNode xmlIdNode)
        {
            XmlNodeList PgNdLst = xmlIdNode.SelectNodes("./Page");

            foreach (XmlNode pgNode in PgNdLst)
            {
                int pageNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);
                XmlNodeList xmlWordDataList = pgNode.SelectNodes("./WordData");
                foreach (XmlNode xmlWordData in xmlWordDataList)
                {
                    if (xmlWordData.Attributes["Type"].Value == "OfstTrig")
                    {
                        String keyWordStr = xmlWordData.SelectSingleNode("./KeyWord").InnerText;
                        String TrigWord = xmlWordData.SelectSingleNode("./TrigWord").InnerText;
                        int Xmin = Convert.ToInt32(xmlWordData.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(xmlWordData.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(xmlWordData.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(xmlWordData.SelectSingleNode("./Ymax").InnerText);
                        int xOut = -1, yOut = -1;
                        if (IniFileHndl.searchTextCoards(pageNum, TrigWord, ref xOut, ref yOut))
                        {
                            // Example: a trigger at (800, 300) with Xmin 0, Ymin 40, Xmax 400 and
                            // Ymax 90 reads the text inside (800,340)-(1200,390).
                            String docWord = IniFileHndl.searchTextFile(pageNum, xOut + Xmin, yOut + Ymin, xOut + Xmax, yOut + Ymax);
                            if (docWord != keyWordStr)
                                return false;
                        }
                        else return false;


                    }
                    else if (xmlWordData.Attributes["Type"].Value == "OfstDoc")
                    {
                        String keyWordStr = xmlWordData.SelectSingleNode("./KeyWord").InnerText;
                        int Xmin = Convert.ToInt32(xmlWordData.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(xmlWordData.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(xmlWordData.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(xmlWordData.SelectSingleNode("./Ymax").InnerText);

                        String docWord = IniFileHndl.searchTextFile(pageNum, Xmin, Ymin, Xmax, Ymax);
                        if (keyWordStr != docWord)
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Treats all identification nodes under FileIdent as an AND. XMLFileName is returned only
        /// when every FileName and InDocWord node passes; nodes with other IdType values are
        /// ignored.
        /// </summary>
        private static string TemplateNodeCheck(XmlNode xmlTmpltNode)
        {
            XmlNode xmlIdNd = xmlTmpltNode.SelectSingleNode("./FileIdent");
            XmlNode xmlVPrintParams = xmlTmpltNode.SelectSingleNode("./VPrintParams");

            // With a new-format ini and VPrintParams present, the template's print geometry is
            // stored in WinDLL. The scale factors become document paper size divided by template
            // print size, computed in float, so PaperWidth 2480 and VPrintWidth 4960 give 0.5.
            // These globals stay set even when this template fails, until another template with
            // VPrintParams replaces them.
            if (IniFileHndl.IsNewIniVer && xmlVPrintParams != null)
            {
                WinDLL.VPrintHeight = Convert.ToInt32(xmlVPrintParams.SelectSingleNode("./VPrintHeight").InnerText);
                WinDLL.VPrintWidth = Convert.ToInt32(xmlVPrintParams.SelectSingleNode("./VPrintWidth").InnerText);
                WinDLL.VPrintRes = Convert.ToInt32(xmlVPrintParams.SelectSingleNode("./VPrintRes").InnerText);

                WinDLL.scaleXVal = (float)IniFileHndl.PaperWidth / WinDLL.VPrintWidth;
                WinDLL.scaleYVal = (float)IniFileHndl.PaperLength / WinDLL.VPrintHeight;
            }

            foreach (XmlNode xmlIdNode in xmlIdNd.ChildNodes)// for each nodes in <FileIdent>
            {
                string IdType = xmlIdNode.Attributes["IdType"].Value;
                if (IdType == "FileName")
                {
                    if (!TemplateNodeCheckIdByFileName(xmlIdNode))
                        return String.Empty;
                }
                else if (IdType == "InDocWord")
                {
                    if (!TemplateNodeCheckIdByInDocWord(xmlIdNode))
                        return String.Empty;
                }
            }
            return xmlTmpltNode.Attributes["XMLFileName"].Value;

        }

        /// <summary>
        /// Reports whether keyWord occurs on page 1 of the recognized text; the coordinates found
        /// are discarded.
        /// </summary>
        static bool findLandscapeWord(String keyWord)
        {
            int xOut = -1, yOut = -1;

            return IniFileHndl.searchTextCoards(1, keyWord, ref xOut, ref yOut);
        }

        /// <summary>
        /// Starts VpIdXml.exe by its bare name, without InstallPath and with no window, and blocks
        /// until it exits. Its exit code and error output are not examined.
        /// </summary>
        private static void callVpIdXml()
        {
            Process p = new Process();
            p.StartInfo.FileName = "VpIdXml.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();
            p.WaitForExit();
        }



    }
}
