/*
 * Reads a document job's ini file, picks a signature template for it, and turns the template's XML
 * into signature boxes, extracted data fields and an output file name. ResolveDataIniFile is the
 * entry point. It loads the job through TextFileHandle into static fields and finds the template,
 * either named in the ini or found by matching an index XML against the document's name and text,
 * then calls ApplyTmpltData. ApplyTmpltData sends each page to a version-specific handler, which
 * places boxes at fixed coordinates or at offsets from a trigger word and passes them, rotated
 * into paper coordinates, to WinDLL setters; it then calls WinDLL.SigWizFile and renames the
 * result. ResolveDataIniFile finally records scripts, template, output name and job details in a
 * numbered section of RunTimeAux\RunTime.INI, and every other method depends on the static state
 * it sets first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using RunTimeFindTmplt;

namespace RunTimeDataManage
{
    /// <summary>
    /// Every member is static, so the class holds state for one job at a time, and each call to
    /// ResolveDataIniFile resets most of that state before the template is applied.
    /// </summary>
    class ResolveData
    {
        /// <summary>
        /// Parsed job ini. Its page count, text search inside a rectangle and trigger-coordinate
        /// lookups support every placement below, so ResolveDataIniFile must assign it before any
        /// other method here runs.
        /// </summary>
        private static TextFileHandle IniFileHndl;
        /// <summary>
        /// Document name taken from the job ini. Template matching by file name, output naming and
        /// the input-name data fields all cut their pieces from this string.
        /// </summary>
        private static string InFileName = string.Empty;
        /// <summary>
        /// Path of the image being processed. Group mode points it at a .pdf copy, SigWizFile reads
        /// and writes it in place, and ApplyTmpltData finally moves whatever it names to the new
        /// output name.
        /// </summary>
        private static string MultiPgTfPath = string.Empty;
        /// <summary>
        /// Optional boxes staged by the regular version 2.0 page handler with raw, unrotated
        /// coordinates; ApplyTmpltData sorts the list after each page and setAllOptSign sends and
        /// empties it.
        /// </summary>
        private static List<SignBox> optSigBoxList;
        /// <summary>
        /// Comparer passed to List.Sort for optSigBoxList; the order it imposes decides the order
        /// in which optional boxes reach WinDLL.setSignOpt.
        /// </summary>
        private static SignBox_SortByCords optBoxSort;
        /// <summary>
        /// True when the template's XmlFileVer is "1.0"; in non-group mode it makes global triggers
        /// use cashTrigCoords10 instead of cashTrigCoordsChar.
        /// </summary>
        private static bool isVer10;
        /// <summary>
        /// Receives one AddSigner call per GroupInfo node of a version 2.0 template, in XML order,
        /// with the name, signer text, description and both scripts.
        /// </summary>
        private static InPadObjectsSigner inPadObjGroup = new InPadObjectsSigner();
        /// <summary>
        /// Set to true only by LoadSessionDataFrmXmlGropuDataV20, and only when the template
        /// declares a non-zero group count. Because it is static it keeps its value for later calls
        /// in the same process, and ResolveDataIniFile reads it even when no template was applied
        /// in the current call.
        /// </summary>
        private static bool bGroupMode = false;
        




        /// <summary>
        /// Returns false when the ini file is missing, TextFileHandle reports it is not
        /// initialized, WinDllInit fails or the template index XML is absent. Every other path
        /// returns true, including no matching template, a missing template file and a missing
        /// RunTime.INI seed. MultiPgTiffPath is taken by ref but only read; the path that may be
        /// renamed is kept in MultiPgTfPath.
        /// </summary>
        public static bool ResolveDataIniFile(string IniFilePath, ref string MultiPgTiffPath)
        {
            string TmpltFileName = string.Empty;
                   
            // RunTime.ini beside the executable. Its ResTIFF section supplies the default in and
            // out scripts, which FirstScript and SecondScript nodes in the template may then
            // override.
            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RunTime.ini");
                       
            if (!File.Exists(IniFilePath))
            {
                return false;
            }
            // The second argument is passed as false. TextFileHandle.IsInitialized is a static
            // flag checked right after construction, and false aborts before any WinDLL or
            // template work.
            IniFileHndl = new TextFileHandle(IniFilePath, false);
            if (!TextFileHandle.IsInitialized)
            {
                return false;
            }
            InFileName = IniFileHndl.DocName;
            MultiPgTfPath = MultiPgTiffPath;

            // New collections on each call, so optional boxes and sort state start empty for this
            // document.
            optSigBoxList = new List<SignBox>();
            optBoxSort = new SignBox_SortByCords();

            // Runs before any WinDLL folder path or message call below; a false result ends the
            // call before template lookup.
            if (!WinDLL.WinDllInit())
            {
                return false;
            }

            // The ini holds the marker ErrorNoValueFound instead of a template name, so the
            // template is chosen by matching the index XML in the templates folder against this
            // document.
            if (IniFileHndl.TempltPath == "ErrorNoValueFound")
            {
                string xmlPath = Path.Combine(WinDLL.VpsTempltsFldr, "IndexTemplats.xml");

                if (!File.Exists(xmlPath))
                {
                    WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any signature data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr)));
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \nDocument will be printed without any signature data", "IndexTemplats.xml", WinDLL.VpsTempltsFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // XmlDocument.Load throws on malformed XML, and nothing in this method catches it.
                XmlDocument xmlIndexDoc = new XmlDocument();
                xmlIndexDoc.Load(xmlPath);
                XmlNode xmlFileVer = xmlIndexDoc.SelectSingleNode("/TemPlateIndexFile/XmlFileVer");
                // Only an index whose XmlFileVer carries v="1.0" is searched; any other version
                // leaves TmpltFileName empty. The node and its v attribute are expected to exist.
                if (xmlFileVer.Attributes["v"].Value == "1.0")
                {
                    TmpltFileName = FindTemplate(xmlPath);
                    // Common.sTemplate is later written into the Template field of the data-field
                    // XML's Document block.
                    Common.sTemplate = TmpltFileName;
                }
            }
            else
            {
                // A template named in the ini is used as given, with no matching against the
                // document.
                TmpltFileName = IniFileHndl.TempltPath;
                Common.sTemplate = TmpltFileName;
                WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("TmpltFileName Found in ini: {0}", TmpltFileName)));
            }

            // Defaults recorded in the RunTimeAux slot when neither RunTime.ini nor the template
            // supplies a script; outTiffName stays empty unless ApplyTmpltData renames the output.
            string outTiffName = string.Empty;
            string inScript = "None";
            string outScript = "None";
            if (File.Exists(configFile))
            {
                // The ResTIFF values replace the "None" defaults whenever RunTime.ini exists,
                // whatever text they hold.
                IniFile ini = new IniFile(configFile);
                inScript = ini.IniReadValue("ResTIFF", "InScript");
                outScript = ini.IniReadValue("ResTIFF", "OutScript");
            }

            // The template name is resolved inside the templates folder. A file found there is
            // applied, which fills outTiffName and may replace both scripts; a missing one is
            // reported and the defaults stay.
            if (TmpltFileName != string.Empty)
            {
                string TmpltFilePath = Path.Combine(WinDLL.VpsTempltsFldr, TmpltFileName);
                if (File.Exists(TmpltFilePath))
                {
                    ApplyTmpltData(TmpltFilePath, ref outTiffName, ref inScript, ref outScript);
                }
                else
                {
                    WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1} \n Template data will not apply to the document", TmpltFileName, WinDLL.VpsInbxFldr)));
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \n Template data will be not applied to the document", TmpltFileName, WinDLL.VpsTempltsFldr), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else if (bGroupMode)
            {
                // Reached only with no template name in this call. Because bGroupMode is static,
                // it is true here only when an earlier ApplyTmpltData in this process switched to
                // group mode; the converter is then run on MultiPgTfPath in place and awaited.
                Process CnvrtTtiff = new Process();
                CnvrtTtiff.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "ConvertTiff2VpadPdf.exe");
                if (File.Exists(CnvrtTtiff.StartInfo.FileName))
                {
                    // Source and target are the same quoted path, followed by the quoted ink
                    // colour; the quotes keep paths with spaces intact.
                    CnvrtTtiff.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" \"{2}\" ", MultiPgTfPath, MultiPgTfPath, WinDLL.InkColor);
                    CnvrtTtiff.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    CnvrtTtiff.Start();
                    CnvrtTtiff.WaitForExit();
                    CnvrtTtiff.Dispose();
                }
            }

            // Folder holding the RunTime.INI that stores the numbered slots. A missing folder is
            // reported to the user, then created, and processing goes on.
            string runTimeAxToutPath = Path.Combine(WinDLL.VpsInbxFldr, "RunTimeAux");
            if (!Directory.Exists(runTimeAxToutPath))
            {
                WinDLL.PutMessage(WinDLL.INF_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Direcory \"{0}\" not found.", runTimeAxToutPath)));
                MessageBox.Show(String.Format("Direcory \"{0}\" not found.", runTimeAxToutPath), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Directory.CreateDirectory(runTimeAxToutPath);
                WinDLL.PutMessage(WinDLL.INF_MESSAGE, WinDLL.frmtDebugMessage(String.Format("\"{0}\" Created successfully.", runTimeAxToutPath)));
            }

            runTimeAxToutPath = Path.Combine(runTimeAxToutPath, "RunTime.INI");
            // A missing RunTime.INI is seeded from the copy in the install folder. When that copy
            // is missing too, the user is told and the method returns true without recording this
            // job in any slot.
            if (!File.Exists(runTimeAxToutPath))
            {
                WinDLL.PutMessage(WinDLL.INF_MESSAGE, WinDLL.frmtDebugMessage(String.Format("{0} Not Found In Dir {1}.\n", "RunTime.INI", runTimeAxToutPath)));


                //Copy RunTime.ini to RunTimeAux
                if (File.Exists(Path.Combine(WinDLL.InstallPath, "RunTime.INI")))
                {
                    // Only IOException is caught here; after a failed copy the method goes on and
                    // opens the same target path.
                    try
                    {
                        File.Copy(Path.Combine(WinDLL.InstallPath, "RunTime.INI"), runTimeAxToutPath);
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("\"RunTime.INI\" backup file was copied successfully to {0}.\n", "RunTime.INI", runTimeAxToutPath)));
                    }
                    catch (IOException iox)
                    {
                        WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Exception {0} at {1}", iox.Message, iox.StackTrace)));
                    }
                }
                else
                {
                    WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("\"RunTime.INI\" Not Found In Dir {0}", Path.Combine(WinDLL.InstallPath, "RunTime.INI"))));
                    MessageBox.Show(String.Format("{0} Not Found In Dir {1} \n 1- No Naming On Outfile Will Be applied\n 2- scripts will not run", "RunTime.INI", Path.Combine(WinDLL.VpsInbxFldr, "RunTimeAux")), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return true;
                }
            }

            // Opens the RunTimeAux copy, which from here on holds the slot counter and every
            // section this job writes.
            IniFile RunTimeIni = new IniFile(runTimeAxToutPath);
            string strInFileNumber = RunTimeIni.IniReadValue("General", "File");
            int inFileNumber;
            // Slot counter rule: an absent key gives 0, unparsable text gives 1, any value above
            // 20 resets to 1, and the result is then incremented. Traced: absent gives 1, "x"
            // gives 2, 5 gives 6, 20 gives 21, 21 gives 2. So slots 2 to 21 cycle, and slot 1 is
            // used only when the key is absent.
            if (strInFileNumber.Contains("ErrorNoValueFound"))
            {
                inFileNumber = 0;
            }
            else
            {
                try
                {
                    inFileNumber = Convert.ToInt32(strInFileNumber);
                }
                catch
                {
                    inFileNumber = 1;
                }
                if (inFileNumber > 20)
                {
                    inFileNumber = 1;
                }
            }
            inFileNumber++;
            // The counter is saved before the sections are filled, so the next job that reads it
            // moves on to the following slot.
            RunTimeIni.IniWriteValue("General", "File", inFileNumber.ToString());
            // Both section names share the same number: ResTIFFn holds scripts, template and
            // output file, and ScParamn holds the job details copied below.
            string tmpSeccionName = String.Format("ResTIFF{0}", inFileNumber);
            string paramSeccionName = String.Format("ScParam{0}", inFileNumber);

            RunTimeIni.IniWriteValue(tmpSeccionName, "InScript", inScript);
            RunTimeIni.IniWriteValue(tmpSeccionName, "OutScript", outScript);
            RunTimeIni.IniWriteValue(tmpSeccionName, "TemplateName", TmpltFileName);
            WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("InScript {0},OutScript {1}", inScript, outScript)));
            // NoSpecialNameOut is written when ApplyTmpltData did not rename the file, which
            // happens when the name rules produce nothing or the output file is missing.
            if (outTiffName != string.Empty)
            {
                RunTimeIni.IniWriteValue(tmpSeccionName, "TifFile", outTiffName);
            }
            else
            {
                RunTimeIni.IniWriteValue(tmpSeccionName, "TifFile", "NoSpecialNameOut");
            }
            // Reads the Document section of the original job ini directly through IniFile,
            // separately from TextFileHandle.
            IniFile cpyFromIni = new IniFile(IniFilePath);
            //cpy from origin to runtimeaux
            RunTimeIni.IniWriteValue(paramSeccionName, "UserName", cpyFromIni.IniReadValue("Document", "UserName"));
            RunTimeIni.IniWriteValue(paramSeccionName, "MachineName", cpyFromIni.IniReadValue("Document", "MachineName"));
            RunTimeIni.IniWriteValue(paramSeccionName, "Pages", cpyFromIni.IniReadValue("Document", "Pages"));
            RunTimeIni.IniWriteValue(paramSeccionName, "DocName", cpyFromIni.IniReadValue("Document", "Name"));
            // JobName is the job ini's file name with its extension removed.
            RunTimeIni.IniWriteValue(paramSeccionName, "JobName", Path.GetFileNameWithoutExtension(IniFilePath));            

            // ApplyTmpltData sets VpsDatFldPath even when no data-field XML gets written, so the
            // file's existence, not the path, decides between the path and "None".
            if (File.Exists(WinDLL.VpsDatFldPath))
            {
                RunTimeIni.IniWriteValue(paramSeccionName, "DataFieldPath", WinDLL.VpsDatFldPath);
            }
            else
            {
                RunTimeIni.IniWriteValue(paramSeccionName, "DataFieldPath", "None");
            }

            return true;
        }

        /// <summary>
        /// Handles one Page node of a version 1.0 template. It returns 2 when any SignLine on the
        /// page carries a SigType, otherwise 1, and ApplyTmpltData turns a 2 into addScripFlag 2.
        /// Pages numbered beyond the document's page count are skipped with 1. Unlike the version
        /// 2.0 handler it does not range-check coordinates, and Optional boxes go straight to
        /// setSignOpt.
        /// </summary>
        private static int ManagePageTmpltDataSigLinesV10(XmlNode pgNode)
        {
            int pageNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);
            int retVal = 1;

            if (IniFileHndl.NmOfPgs < pageNum)
            {
                return retVal;
            }

            // LineOfst only narrows the x values shown in the debug messages; the boxes themselves
            // are sent without it.
            XmlNode SIG_WIZ_DATA = pgNode.SelectSingleNode("./SIG_WIZ_DATA");
            int docOfst = Convert.ToInt32(SIG_WIZ_DATA.Attributes["LineOfst"].Value);
            XmlNodeList SignLines = SIG_WIZ_DATA.SelectNodes("./SignLine");
            foreach (XmlNode singLine in SignLines)
            {
                XmlNode SigType = singLine.SelectSingleNode("./SigType");
                if (singLine.Attributes["Type"].Value == "OfstTrig")
                {
                    string trigWord = singLine.SelectSingleNode("./TrigWord").InnerText;
                    // Offsets may be named Xmin..Ymax or XminOfst..YmaxOfst. When Xmin is absent,
                    // all four are looked up under the Ofst names instead.
                    XmlNode xMinOfst = singLine.SelectSingleNode("./Xmin");
                    XmlNode yMinOfst = singLine.SelectSingleNode("./Ymin");
                    XmlNode xMaxOfst = singLine.SelectSingleNode("./Xmax");
                    XmlNode yMaxOfst = singLine.SelectSingleNode("./Ymax");

                    if (xMinOfst == null)
                    {
                        xMinOfst = singLine.SelectSingleNode("./XminOfst");
                        yMinOfst = singLine.SelectSingleNode("./YminOfst");
                        xMaxOfst = singLine.SelectSingleNode("./XmaxOfst");
                        yMaxOfst = singLine.SelectSingleNode("./YmaxOfst");
                    }

                    int xmin = Convert.ToInt32(xMinOfst.InnerText);
                    int ymin = Convert.ToInt32(yMinOfst.InnerText);
                    int xmax = Convert.ToInt32(xMaxOfst.InnerText);
                    int ymax = Convert.ToInt32(yMaxOfst.InnerText);

                    int xOut = -1;
                    int yOut = -1;

                    // The trigger's position on this page is added to each offset. For a trigger
                    // at (500, 300) and offsets xmin -50, ymin 10, xmax 250, ymax 40 the box is
                    // (450, 310) to (750, 340). A trigger not found on the page skips the line
                    // without any message.
                    if (IniFileHndl.searchTextCoards(pageNum, trigWord, ref xOut, ref yOut))
                    {
                        int xminOut = xOut  + xmin;
                        int yminOut = yOut  + ymin;
                        int xmaxOut = xOut + xmax;
                        int ymaxOut = yOut + ymax;

                        if (SigType == null)
                        {
                            // Every setter takes page, y min, PaperWidth minus x max, y max,
                            // PaperWidth minus x min, so x and y trade places and x is mirrored.
                            // With PaperWidth 2000 and the box above the call receives (page, 310,
                            // 1250, 340, 1550).
                            WinDLL.setSign(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                        }
                        else
                        {
                            // A typed line sets the return value to 2 even when its type matches
                            // no case below, in which case no box is set for it.
                            retVal = 2;
                            string sigType = SigType.InnerText;
                            switch (sigType)
                            {
                                case "Mandatory":
                                    WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Optional":
                                    WinDLL.setSignOpt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Initials":
                                    WinDLL.setSignInitials(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Image":
                                    WinDLL.setSignImge(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Text":
                                    WinDLL.setSignTxt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "CheckBox":
                                    WinDLL.setSignChkBox(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "FingerPrint":
                                    WinDLL.setSignFngrPrnt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Representative":
                                    {
                                        // With Common.firmVerNum at 4874 or more the line goes to
                                        // setSignRep; below that a Representative line is placed
                                        // as a mandatory box.
                                        if (Common.firmVerNum >= 4874)
                                        {
                                            WinDLL.setSignRep(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                        }
                                        else
                                        {
                                            WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                        }
                                        break;
                                    }
                                case "ManSigManSM":
                                    WinDLL.setSignManSM(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                            }
                        }
                        // Log only: x is narrowed by LineOfst on each side and both y values
                        // become the midline. With box (450, 310, 750, 340) and LineOfst 10 the
                        // message shows (460, 325, 740, 325).
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("With A Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})", xminOut + docOfst, (yminOut + ymaxOut) / 2, xmaxOut - docOfst, (yminOut + ymaxOut) / 2)));
                    }
                }
                else if (singLine.Attributes["Type"].Value == "OfstDoc")
                {
                    // OfstDoc lines hold absolute page coordinates, so no trigger search is made
                    // and the line is always placed.
                    int xminOut = Convert.ToInt32(singLine.SelectSingleNode("./Xmin").InnerText);
                    int yminOut = Convert.ToInt32(singLine.SelectSingleNode("./Ymin").InnerText);
                    int xmaxOut = Convert.ToInt32(singLine.SelectSingleNode("./Xmax").InnerText);
                    int ymaxOut = Convert.ToInt32(singLine.SelectSingleNode("./Ymax").InnerText);


                    if (SigType == null)
                    {
                        WinDLL.setSign(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                    }
                    else
                    {
                        retVal = 2;
                        string sigType = SigType.InnerText;
                        switch (sigType)
                        {
                            case "Mandatory":
                                WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Optional":
                                WinDLL.setSignOpt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Initials":
                                WinDLL.setSignInitials(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Image":
                                WinDLL.setSignImge(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Text":
                                WinDLL.setSignTxt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "CheckBox":
                                WinDLL.setSignChkBox(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "FingerPrint":
                                WinDLL.setSignFngrPrnt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Representative":
                                {
                                    if (Common.firmVerNum >= 4874)
                                    {
                                        WinDLL.setSignRep(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    }
                                    else
                                    {
                                        WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    }
                                    break;
                                }
                            case "ManSigManSM":
                                WinDLL.setSignManSM(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                        }
                    }

                    WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("WithOut Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})", xminOut + docOfst, (yminOut + ymaxOut) / 2, xmaxOut - docOfst, (yminOut + ymaxOut) / 2)));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Places a box at every occurrence of each SigLine trigger anywhere in the document, not
        /// limited to one page. Occurrences come back as three parallel lists (page, x, y), are
        /// sorted by sortCoordsPts, and each gets the same offsets and the same rotation as the
        /// page handlers use. GlplTrig nodes of any other Type are ignored, and each SigLine node
        /// needs a SigType child.
        /// </summary>
        private static void ManageGlplTrigsData(XmlNode GlplTrigsNode)
        {
            XmlNodeList GlpTrigList = GlplTrigsNode.SelectNodes("./GlplTrig");
            foreach (XmlNode GplTrigNode in GlpTrigList)
            {
                string GlpTrigType = GplTrigNode.Attributes["Type"].Value;
                if (GlpTrigType == "SigLine")
                {
                    XmlNode SigType = GplTrigNode.SelectSingleNode("./SigType");
                    string sigType = SigType.InnerText;
                    int docOfst = Convert.ToInt32(GplTrigNode.Attributes["LineOfst"].Value);
                    string trigWord = GplTrigNode.SelectSingleNode("./TrigWord").InnerText;
                    int xminOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./XminOfst").InnerText);
                    int yminOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./YminOfst").InnerText);
                    int xmaxOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./XmaxOfst").InnerText);
                    int ymaxOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./YmaxOfst").InnerText);

                    int xOut = -1, yOut = -1;
                    List<int> xOutL = new List<int>();
                    List<int> yOutL = new List<int>();
                    List<int> pgNumL = new List<int>();
                    // Version 1.0 templates use cashTrigCoords10, and every other version uses
                    // cashTrigCoordsChar; both fill the three lists through ref.
                    if (!isVer10)
                    {
                        IniFileHndl.cashTrigCoordsChar(trigWord, ref pgNumL, ref xOutL, ref yOutL);
                    }
                    else
                    {
                        IniFileHndl.cashTrigCoords10(trigWord, ref pgNumL, ref xOutL, ref yOutL);
                    }

                    // The two messages differ only in their tag number and in doubling each
                    // percent sign of the trigger before it is logged.
                    if (!trigWord.Contains("%"))
                    {
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Glopal trig {0} to signature lines,found {1} (1).", trigWord, pgNumL.Count)));
                    }
                    else
                    {
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Glopal trig {0} to signature lines,found {1} (2).", trigWord.Replace("%", "%%"), pgNumL.Count)));
                    }

                    // Sorting before the loop fixes the order in which these boxes reach WinDLL;
                    // the lists stay aligned because the sort swaps all three together.
                    sortCoordsPts(xOutL, yOutL, pgNumL);

                    for (int i = 0; i < pgNumL.Count; i++)
                    {
                        xOut = xOutL[i];
                        yOut = yOutL[i];

                        // Same offset rule as the page handlers: an occurrence at (500, 300) with
                        // XminOfst -50 and YminOfst 10 gives a box starting at (450, 310).
                        int xminOut = xOut  + xminOfst;
                        int yminOut = yOut  + yminOfst;
                        int xmaxOut = xOut  + xmaxOfst;
                        int ymaxOut = yOut  + ymaxOfst;
    


                        // A SigType that matches no case sets nothing for this occurrence, and
                        // Representative falls back to a mandatory box below firmware 4874 as in
                        // the page handlers.
                        switch (sigType)
                        {
                            case "Mandatory":
                                WinDLL.setSignMan(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Optional":
                                WinDLL.setSignOpt(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Initials":
                                WinDLL.setSignInitials(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Image":
                                WinDLL.setSignImge(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Text":
                                WinDLL.setSignTxt(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "CheckBox":
                                WinDLL.setSignChkBox(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "FingerPrint":
                                WinDLL.setSignFngrPrnt(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Representative":
                                {
                                    if (Common.firmVerNum >= 4874)
                                    {
                                        WinDLL.setSignRep(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    }
                                    else
                                    {
                                        WinDLL.setSignMan(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    }
                                    break;
                                }
                            case "ManSigManSM":
                                WinDLL.setSignManSM(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Group-mode counterpart of ManageGlplTrigsData. Each occurrence is registered once per
        /// group listed under SigGroups, through the Grp setters. It always uses cashTrigCoordsChar
        /// whatever isVer10 holds, and it has no Representative case.
        /// </summary>
        private static void ManageGlplTrigsDataGrp(XmlNode GlplTrigsNode)
        {
            XmlNodeList GlpTrigList = GlplTrigsNode.SelectNodes("./GlplTrig");
            foreach (XmlNode GplTrigNode in GlpTrigList)
            {
                string GlpTrigType = GplTrigNode.Attributes["Type"].Value;
                if (GlpTrigType == "SigLine")
                {
                    XmlNode SigType = GplTrigNode.SelectSingleNode("./SigType");
                    string sigType = SigType.InnerText;
                    int docOfst = Convert.ToInt32(GplTrigNode.Attributes["LineOfst"].Value);
                    string trigWord = GplTrigNode.SelectSingleNode("./TrigWord").InnerText;
                    int xminOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./XminOfst").InnerText);
                    int yminOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./YminOfst").InnerText);
                    int xmaxOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./XmaxOfst").InnerText);
                    int ymaxOfst = Convert.ToInt32(GplTrigNode.SelectSingleNode("./YmaxOfst").InnerText);

                    int xOut = -1, yOut = -1;

                    // The group list is seeded with 0, and the seed is dropped once SigGroups has
                    // any child. A trigger with no groups is therefore assigned to group 0, while
                    // children 2 and 5 give [2, 5]. The SigGroups node is expected to exist.
                    XmlNode SigGroupsNode = GplTrigNode.SelectSingleNode("./SigGroups");
                    List<ushort> GruopList = new List<ushort>();
                    GruopList.Clear();
                    GruopList.Add(0);

                    foreach (XmlNode sigNode in SigGroupsNode.ChildNodes)
                    {
                        // Each child's text is parsed as a signed 16-bit number and then cast to
                        // ushort, so "-1" becomes 65535.
                        ushort curGrop = (ushort)(Convert.ToInt16(sigNode.InnerText));
                        GruopList.Add(curGrop);
                    }
                    if (GruopList.Count > 1)
                    {
                        GruopList.RemoveAt(0);
                    }

                    List<int> xOutL = new List<int>();
                    List<int> yOutL = new List<int>();
                    List<int> pgNumL = new List<int>();
                    IniFileHndl.cashTrigCoordsChar(trigWord, ref pgNumL, ref xOutL, ref yOutL);

                    if (!trigWord.Contains("%"))
                    {
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Glopal trig {0} to signature lines,found {1} (3).", trigWord, pgNumL.Count)));
                    }
                    else
                    {
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Glopal trig {0} to signature lines,found {1} (4).", trigWord.Replace("%", "%%"), pgNumL.Count)));
                    }

                    sortCoordsPts(xOutL, yOutL, pgNumL);

                    for (int i = 0; i < pgNumL.Count; i++)
                    {
                        xOut = xOutL[i];
                        yOut = yOutL[i];

                        int xminOut = xOut + xminOfst;
                        int yminOut = yOut + yminOfst;
                        int xmaxOut = xOut + xmaxOfst;
                        int ymaxOut = yOut + ymaxOfst;

                        // Inner loop over groups: with two groups each occurrence is sent twice,
                        // once with each group number.
                        foreach (ushort grpNum in GruopList)
                        {
                            switch (sigType)
                            {
                                case "Mandatory":
                                    WinDLL.setSignManGrp(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Optional":
                                    WinDLL.setSignOptGrp(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Initials":
                                    WinDLL.setSignInitialsGrp(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Image":
                                    WinDLL.setSignImgeGrp(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Text":
                                    WinDLL.setSignTxtGrp(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "CheckBox":
                                    WinDLL.setSignChkBoxGrp(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "FingerPrint":
                                    WinDLL.setSignFngrPrntGrp(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                // setSignManSM takes no group argument, so it is called once per
                                // list entry with the same rectangle.
                                case "ManSigManSM":
                                    WinDLL.setSignManSM(pgNumL[i], yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Exchange sort over three parallel lists kept in step: ascending y, and for equal y,
        /// descending x. Points (x, y) = (100, 50), (300, 20), (200, 50) end up as (300, 20), (200,
        /// 50), (100, 50). The page number is not part of the key, so occurrences from different
        /// pages interleave by position.
        /// </summary>
        private static void sortCoordsPts(List<int> xOutL, List<int> yOutL, List<int> pgNumL)
        {
            for (int i = 0; i < xOutL.Count; i++)
            {
                // The inner bound is read from yOutL and the outer from xOutL; all three lists are
                // expected to have the same length.
                for (int j = i + 1; j < yOutL.Count; j++)
                {
                    if ((yOutL[i] > yOutL[j]) || ((yOutL[i] == yOutL[j]) && xOutL[i] < xOutL[j]))
                    {
                        int tmpy = yOutL[i];
                        int tmpx = xOutL[i];
                        int tmpPg = pgNumL[i];
                        yOutL[i] = yOutL[j];
                        xOutL[i] = xOutL[j];
                        pgNumL[i] = pgNumL[j];
                        yOutL[j] = tmpy;
                        xOutL[j] = tmpx;
                        pgNumL[j] = tmpPg;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one DataField element with Name and Value to the open writer for each DataField
        /// node on the page, reading the text inside the box through searchTextFile. An OfstTrig
        /// field whose trigger is missing from the page writes nothing, while an OfstDoc field
        /// always writes, possibly with an empty Value. Unlike the signature handlers it does not
        /// compare the page with the document's page count.
        /// </summary>
        private static void ManagePageTmpltDataFields(XmlNode pgNode, XmlTextWriter XmlOutDataFieldsWriter)
        {
            int pageNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);
            string dataIn;

            XmlNodeList DataFields = pgNode.SelectNodes("./DataField");

            WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("ManagePageTmpltDataFields Entry.")));

            foreach (XmlNode DataField in DataFields)
            {
                bool IsNumeric = false;
                // IsNumeric is optional and counts only when it reads exactly "True"; "true"
                // leaves the value unfiltered.
                if (DataField.Attributes["IsNumeric"] != null)
                    IsNumeric = (DataField.Attributes["IsNumeric"].Value == "True");

                if (DataField.Attributes["Type"].Value == "OfstTrig")
                {
                    string trigWord = DataField.SelectSingleNode("./TrigWord").InnerText;
                    int xmin = Convert.ToInt32(DataField.SelectSingleNode("./Xmin").InnerText);
                    int ymin = Convert.ToInt32(DataField.SelectSingleNode("./Ymin").InnerText);
                    int xmax = Convert.ToInt32(DataField.SelectSingleNode("./Xmax").InnerText);
                    int ymax = Convert.ToInt32(DataField.SelectSingleNode("./Ymax").InnerText);
                    int xOut = -1;
                    int yOut = -1;
                    // The box is the trigger position plus the four offsets, the same rule the
                    // signature lines use, but without the rotation because the text search takes
                    // document coordinates.
                    if (IniFileHndl.searchTextCoards(pageNum, trigWord, ref xOut, ref yOut))
                    {
                        int xminOut = xOut + xmin;
                        int yminOut = yOut + ymin;
                        int xmaxOut = xOut + xmax;
                        int ymaxOut = yOut + ymax;
                        XmlOutDataFieldsWriter.WriteStartElement("DataField");
                        XmlOutDataFieldsWriter.WriteElementString("Name", DataField.SelectSingleNode("./Data_Field_Name").InnerText);
                        dataIn = IniFileHndl.searchTextFile(pageNum, xminOut, yminOut, xmaxOut, ymaxOut);
                        if (IsNumeric)
                        {
                            // Digit filtering runs before the backslash clean-up, so a numeric
                            // field such as "12 \ 34" ends up as "1234".
                            dataIn = ExtractOnlyDigits(dataIn);
                        }
                        //no space befor of after '\' in output string.
                        dataIn = dataIn.Replace(@" \", @"\");
                        // Together with the previous replace this removes one space on each side
                        // of every backslash: "12 \ 34" becomes "12\34", while "12  \ 34" only
                        // loses one of its two leading spaces.
                        dataIn = dataIn.Replace(@"\ ", @"\");
                        XmlOutDataFieldsWriter.WriteElementString("Value", dataIn);
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("DataField value is: {0} (3).", dataIn)));
                        XmlOutDataFieldsWriter.WriteEndElement();
                    }
                }
                else if (DataField.Attributes["Type"].Value == "OfstDoc")
                {
                    int xminOut = Convert.ToInt32(DataField.SelectSingleNode("./Xmin").InnerText);
                    int yminOut = Convert.ToInt32(DataField.SelectSingleNode("./Ymin").InnerText);
                    int xmaxOut = Convert.ToInt32(DataField.SelectSingleNode("./Xmax").InnerText);
                    int ymaxOut = Convert.ToInt32(DataField.SelectSingleNode("./Ymax").InnerText);
                    XmlOutDataFieldsWriter.WriteStartElement("DataField");
                    XmlOutDataFieldsWriter.WriteElementString("Name", DataField.SelectSingleNode("./Data_Field_Name").InnerText);
                    // Same extraction and clean-up as the trigger branch, with the node's
                    // coordinates used directly as the box.
                    dataIn = IniFileHndl.searchTextFile(pageNum, xminOut, yminOut, xmaxOut, ymaxOut);
                    if (IsNumeric)
                    {
                        dataIn = ExtractOnlyDigits(dataIn);
                    }
                    dataIn = dataIn.Replace(@" \", @"\");
                    dataIn = dataIn.Replace(@"\ ", @"\");
                    XmlOutDataFieldsWriter.WriteElementString("Value", dataIn);
                    WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("DataField value is: {0} (4).", dataIn)));
                    XmlOutDataFieldsWriter.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Switches the run into group mode when InPadObjGrps has a non-zero Count, then registers
        /// each GroupInfo as a signer with inPadObjGroup and with WinDLL.addNewGroupData, in
        /// document order. Count is read only as a flag; the loop walks the GroupInfo nodes that
        /// are actually present. A Count of 0 returns before bGroupMode or any file is touched.
        /// </summary>
        private static void LoadSessionDataFrmXmlGropuDataV20(XmlDocument XmlDoc)
        {
            XmlNode grpMainNode = XmlDoc.SelectSingleNode("/SWDDataFormat/InPadObjGrps");
            int grpCountInXml = Convert.ToInt32(grpMainNode.Attributes["Count"].Value);
            if (grpCountInXml == 0)
            {
                return;
            }
            bGroupMode = true;

            //tiff path back
            string pdfFileName = MultiPgTfPath.Substring(0, MultiPgTfPath.Length - 4);//without tif ext
            // The last four characters of the path are replaced, so doc.tif becomes doc.pdf. The
            // copy overwrites any file of that name, and from here on MultiPgTfPath and WinDLL's
            // data file name both refer to the .pdf.
            pdfFileName += ".pdf";//.pdf is the file to hold sigdata
            System.IO.File.Copy(MultiPgTfPath, pdfFileName, true);//create .pdf
            MultiPgTfPath = pdfFileName;
            StringBuilder sb = new StringBuilder(MultiPgTfPath, MultiPgTfPath.Length);
            // The builder's capacity equals the path length, and the same length is passed as the
            // second argument.
            WinDLL.SetDataFileName(sb, MultiPgTfPath.Length);


            XmlNodeList grpInfoList = grpMainNode.SelectNodes("./GroupInfo");
            string name="";
            string signText="";
            string signDesc="";
            string beforeTiggerScript="";
            string afterTiggerScript;
            XmlNode signNode;

            foreach (XmlNode grpInfoNode in grpInfoList)
            {
                name = grpInfoNode.SelectSingleNode("./GrpName").InnerText;
                signNode = grpInfoNode.SelectSingleNode("./SignerName");
                // Type InDocText reads the signer name from the document; any other Type is
                // treated as in-session text and read literally from the Text child.
                if (signNode.Attributes["Type"].Value == "InDocText")
                {
                    //take the signer from doc by its rect coords or by its trigg coords plus offsets
                    string inDocText = "";
                    int xmin = Convert.ToInt32(signNode.SelectSingleNode("./xMin").InnerText);
                    int ymin = Convert.ToInt32(signNode.SelectSingleNode("./yMin").InnerText);
                    int xmax = Convert.ToInt32(signNode.SelectSingleNode("./xMax").InnerText);
                    int ymax = Convert.ToInt32(signNode.SelectSingleNode("./yMax").InnerText);
                    int pg = Convert.ToInt32(signNode.SelectSingleNode("./PageNum").InnerText);

                    // The fixed rectangle and PageNum are always read. When TrigWord is present
                    // and found on that page, the rectangle becomes the trigger position plus the
                    // xMinTrig, yMinTrig, xMaxTrig and yMaxTrig offsets; a trigger that is not
                    // found leaves the fixed rectangle in use.
                    if (signNode.SelectSingleNode("./TrigWord") != null)
                    {
                        int xOut = -1;
                        int yOut = -1;
                        string trigWord = signNode.SelectSingleNode("./TrigWord").InnerText;
                        if (IniFileHndl.searchTextCoards(pg, trigWord, ref xOut, ref yOut))
                        {
                            int xMinTrig = Convert.ToInt32(signNode.SelectSingleNode("./xMinTrig").InnerText);
                            int yMinTrig = Convert.ToInt32(signNode.SelectSingleNode("./yMinTrig").InnerText);
                            int xMaxTrig = Convert.ToInt32(signNode.SelectSingleNode("./xMaxTrig").InnerText);
                            int yMaxTrig = Convert.ToInt32(signNode.SelectSingleNode("./yMaxTrig").InnerText);
                            xmin = xOut + xMinTrig;//xOut and yOut are already rotated
                            ymin = yOut + yMinTrig;
                            xmax = xOut + xMaxTrig;
                            ymax = yOut + yMaxTrig;

                        }

                    }

                    // The text inside the chosen rectangle becomes the signer name, and it may be
                    // empty when the rectangle holds no text.
                    inDocText = IniFileHndl.searchTextFile(pg, xmin, ymin, xmax, ymax);
                    signText = inDocText;

                }
                else //InSessionText
                {
                    signText = signNode.SelectSingleNode("./Text").InnerText;
                }
                // Descrp, BfrScrpt and AftrScrpt are required children; signText and the other
                // locals are overwritten on every iteration.
                signDesc = grpInfoNode.SelectSingleNode("./Descrp").InnerText;
                beforeTiggerScript = grpInfoNode.SelectSingleNode("./BfrScrpt").InnerText;
                afterTiggerScript = grpInfoNode.SelectSingleNode("./AftrScrpt").InnerText;

                //save group info
                inPadObjGroup.AddSigner(name,
                                            signText,
                                            signDesc,
                                            beforeTiggerScript,
                                            afterTiggerScript);

                //append group list
                StringBuilder groupNameSb = new StringBuilder(name);
                StringBuilder groupSignSb = new StringBuilder(signText);
                // WinDLL receives the group name and signer text as builders, in the same order as
                // the AddSigner calls above.
                WinDLL.addNewGroupData(groupNameSb, groupSignSb);
            }//foreach:grpInfoList
            //end of group xml data
        }//LoadSessionDataFrmXmlGropuDataV20

        /// <summary>
        /// Applies one template to the loaded document. Order matters: sigWizInitState runs before
        /// any box setter; group data loads before global triggers and pages so bGroupMode selects
        /// the group setters; the data-field XML is closed before SigWizFile; and vpsSignWizEnd
        /// runs in finally after the optional converter step. NewOutNamePath returns the renamed
        /// path or empty, and InScript and OutScript change only when the template has those nodes.
        /// </summary>
        private static void ApplyTmpltData(string TmpltFilePath, ref string NewOutNamePath,ref string InScript,ref string OutScript)
        {
            XmlDocument XmlDoc = new XmlDocument();
            XmlDoc.Load(TmpltFilePath);

            
                bool actStartCard = false;

            // Any version other than "1.0" clears isVer10, and the page loop below processes only
            // "1.0" and "2.0" pages; pages of any other version place nothing.
            string tmpltVer = XmlDoc.SelectSingleNode("/SWDDataFormat/XmlFileVer ").Attributes["v"].Value;
            if (tmpltVer == "1.0")
            {
                isVer10 = true;
            }
            else
            {
                isVer10 = false;
            }

            string pageOrient = XmlDoc.SelectSingleNode("/SWDDataFormat").Attributes["Orientation"].Value;


            XmlNodeList SWDDataFormat = XmlDoc.SelectNodes("/SWDDataFormat/Page");

            // ActSartCard is optional and parsed by Convert.ToBoolean, so it must read true or
            // false in any letter case; the result is passed to SigWizFile.
            XmlNode actCardNode = XmlDoc.SelectSingleNode("/SWDDataFormat/ActSartCard");
            if (actCardNode != null)
            {
                actStartCard = Convert.ToBoolean(actCardNode.InnerText);
            }
            // Runs before the first setter call, including those made while global triggers are
            // applied.
            WinDLL.sigWizInitState();
            //export group data back to session
            XmlDocument ddOutXmlDocm = (XmlDocument)XmlDoc.Clone();//the out XML file we are going to use to create the data xml
            // Groups are read only for version 2.0 templates, from the clone; every later step
            // reads XmlDoc itself.
            if (tmpltVer == "2.0")
            {
                LoadSessionDataFrmXmlGropuDataV20(ddOutXmlDocm);
                //add name propty
                if (bGroupMode)
                {
                    // Only in group mode is the template's file name, without its folder, passed
                    // to WinDLL.
                    WinDLL.addXmlTmpltNameProp(new StringBuilder(Path.GetFileName(TmpltFilePath)));
                }
            }
            // addScripFlag reaches SigWizFile as 1 and becomes 2 once global triggers exist or any
            // page handler returns 2.
            int addScripFlag = 1;
            XmlNode ScriptNode = XmlDoc.SelectSingleNode("/SWDDataFormat/FirstScript");
            if (ScriptNode != null)
            {
                InScript = ScriptNode.InnerText;
            }
            ScriptNode = XmlDoc.SelectSingleNode("/SWDDataFormat/SecondScript");
            if (ScriptNode != null)
            {
                OutScript = ScriptNode.InnerText;
            }

            // Global triggers are applied before any page, so their boxes reach WinDLL ahead of
            // the per-page boxes.
            ScriptNode = XmlDoc.SelectSingleNode("/SWDDataFormat/GlopalTrigsData");
            if (ScriptNode != null)
            {
                if (bGroupMode)
                {
                    ManageGlplTrigsDataGrp(ScriptNode);
                }
                else
                {
                    ManageGlplTrigsData(ScriptNode);
                }
                addScripFlag = 2;
            }

            XmlNode OutPutNameNode = XmlDoc.SelectSingleNode("/SWDDataFormat/OutPutName");
            // Builds the name from the OutPutName rules, which requires that node to exist, then
            // replaces each invalid file-name character with '_'.
            StringBuilder newNewOutName = ManageOutputNameData(OutPutNameNode);
            newNewOutName = ValidateOutName(newNewOutName);

            // A non-empty name becomes a full path in the image's folder with the image's
            // extension: name INV_123 for image F\doc.pdf gives F\INV_123.pdf.
            if (newNewOutName.Length != 0)
            {
                newNewOutName = new StringBuilder(Path.Combine(Path.GetDirectoryName(MultiPgTfPath), newNewOutName.ToString() + Path.GetExtension(MultiPgTfPath)));
            }
           

           XmlTextWriter XmlDataFieldsWriter = null;
	    
            // PostProc folder under the outbox. A failed create is shown to the user and blocks
            // only the data-field XML; signing and renaming still run.
            string postFolder = Path.Combine(WinDLL.VpsOutbxFldr, "PostProc");
            bool cretePofsRes = true;
            if (!Directory.Exists(postFolder))
            {
                try
                {
                    Directory.CreateDirectory(postFolder);
                }
                catch (Exception crExc)
                {
                    MessageBox.Show(String.Format("Failed to create post proccess folder ({0}).\n data field xml can not be created.\n Exact Message = {1}", postFolder, crExc.Message), "Error create directory", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cretePofsRes = false;
                }
            }

            // The data-field file is PostProc\<name>.xml, where name follows the new output name
            // when one exists and the document name otherwise. The path is set even when no XML
            // will be written.
            if (newNewOutName.Length != 0)
            {
                WinDLL.VpsDatFldPath = Path.Combine(postFolder, Path.GetFileNameWithoutExtension(newNewOutName.ToString()) + ".xml");
            }
            else
            {
                WinDLL.VpsDatFldPath = Path.Combine(postFolder, Path.GetFileNameWithoutExtension(InFileName) + ".xml");
            }
	
            // The writer is opened only when some page has a DataField and PostProc exists. Its
            // header is a RunTimeDataFields root holding an XmlFileVer element with v="2.0".
            if (isDataFieldInPageExists(SWDDataFormat))
            {
                if (cretePofsRes)
                {
                    // A null encoding makes XmlTextWriter write UTF-8, and an existing file at
                    // this path is overwritten.
                    XmlDataFieldsWriter = new XmlTextWriter(WinDLL.VpsDatFldPath, null);
                    XmlDataFieldsWriter.WriteStartDocument();
                    XmlDataFieldsWriter.WriteStartElement("RunTimeDataFields");
                    XmlDataFieldsWriter.WriteStartElement("XmlFileVer");
                    XmlDataFieldsWriter.WriteAttributeString("v", "2.0");
                    XmlDataFieldsWriter.WriteEndElement();
                }
            }
           



            // One pass per Page node: place its signature boxes with the handler for the template
            // version and mode, then write its data fields when the writer is open.
            foreach (XmlNode pgNode in SWDDataFormat)
            {
                int res=0;
                switch (tmpltVer)
                {
                    case "1.0":
                        res = ManagePageTmpltDataSigLinesV10(pgNode);
                        break;
                    case "2.0":
                        if (bGroupMode)//ver 2.0 group session
                        {
                            res = ManagePageTmpltDataSigLinesGrpV20(pgNode);
                        }
                        else//ver 2.0 regular session
                        {
                            // Regular version 2.0 pages only stage Optional boxes. Sorting and
                            // flushing after each page orders optional boxes within that page and
                            // leaves the list empty before the next one.
                            res = ManagePageTmpltDataSigLinesV20(pgNode);//add the parsed data to the in-memory document
                            optSigBoxList.Sort(optBoxSort);//for Optional
                            setAllOptSign();//for Optional
                        }
                        
                        break;
                }
                // Any page that returns 2 raises addScripFlag, and no page lowers it again.
                if (res == 2)
                {
                    addScripFlag = 2;
                }
               
                if (XmlDataFieldsWriter != null)
                {
                   ManagePageTmpltDataFields(pgNode, XmlDataFieldsWriter);
                }
            }
            
                //if no data fileds but they where expected - need to be resolved after
            XmlNode InPutNameDataFieldsNode = XmlDoc.SelectSingleNode("/SWDDataFormat/InPutNameDataField");
            // InPutNameDataField is expected to exist. When it lists WordData but no page had a
            // DataField, the writer is opened here with the same header so the file-name fields
            // still get an XML.
            if ((InPutNameDataFieldsNode.SelectNodes("./WordData").Count != 0))
            {
                if (XmlDataFieldsWriter == null)
                {
                    if (cretePofsRes)
                    {
                        XmlDataFieldsWriter = new XmlTextWriter(WinDLL.VpsDatFldPath, null);
                        XmlDataFieldsWriter.WriteStartDocument();
                        XmlDataFieldsWriter.WriteStartElement("RunTimeDataFields");
                        XmlDataFieldsWriter.WriteStartElement("XmlFileVer");
                        XmlDataFieldsWriter.WriteAttributeString("v", "2.0");
                        XmlDataFieldsWriter.WriteEndElement();
                    }
                }

            }

            // ManageInputNameData returns at once when the writer is still null, so this runs only
            // to write fields.
            if (cretePofsRes)
            {
                ManageInputNameData(InPutNameDataFieldsNode, XmlDataFieldsWriter);
            }

            // Fixed trailer blocks: the device serial number and version from Common, then the
            // creation time and the template name. WriteEndDocument closes the open root element,
            // and Close flushes the file before SigWizFile runs.
            if (XmlDataFieldsWriter != null)
            {
                //VPad Input data
                XmlDataFieldsWriter.WriteStartElement("VPad");
                XmlDataFieldsWriter.WriteStartElement("DataField");
                XmlDataFieldsWriter.WriteElementString("Name", "VPad serial number");
                XmlDataFieldsWriter.WriteElementString("Value", Common.sVpadSerNum);
                XmlDataFieldsWriter.WriteEndElement();
                XmlDataFieldsWriter.WriteStartElement("DataField");
                XmlDataFieldsWriter.WriteElementString("Name", "VPad version");
                XmlDataFieldsWriter.WriteElementString("Value", Common.sVpadVersion);
                XmlDataFieldsWriter.WriteEndElement();
                XmlDataFieldsWriter.WriteEndElement();
                XmlDataFieldsWriter.WriteStartElement("Document");
                XmlDataFieldsWriter.WriteStartElement("DataField");
                XmlDataFieldsWriter.WriteElementString("Name", "Creation DateTime");
                // The "F" format gives the full date and long time pattern of the current culture,
                // so the text depends on the machine's regional settings.
                XmlDataFieldsWriter.WriteElementString("Value", DateTime.Now.ToString("F"));
                XmlDataFieldsWriter.WriteEndElement();
                XmlDataFieldsWriter.WriteStartElement("DataField");
                XmlDataFieldsWriter.WriteElementString("Name", "Template");
                XmlDataFieldsWriter.WriteElementString("Value", Common.sTemplate);
                XmlDataFieldsWriter.WriteEndElement();
                XmlDataFieldsWriter.WriteEndElement();
                XmlDataFieldsWriter.WriteEndDocument();
                XmlDataFieldsWriter.Close();
            }
            
            string script = string.Empty;
            string newNameOut = newNewOutName.ToString();

            // Source and target are the same path. The script output is received but not used
            // further in this method.
            int sigWizRes = WinDLL.SigWizFile(MultiPgTfPath, MultiPgTfPath, out script, actStartCard, addScripFlag);
            
            try
            {
                if (bGroupMode)//pdf to add sig data exist on this stage!
                {
                    //convert back to tiff
                    Process CnvrtTtiff = new Process();
                    CnvrtTtiff.StartInfo.FileName = Path.Combine(WinDLL.InstallPath, "ConvertTiff2VpadPdf.exe");
                    if (File.Exists(CnvrtTtiff.StartInfo.FileName))
                    {
                        string tmpSigDataFile = string.Empty;//to save the sig data xml to.
                        // Only on a result of 1 is signature data exported. The buffer size is
                        // asked for with a null array, an array of that size is filled, written to
                        // tmpSigWizData.dat next to the job ini, and passed to the converter as a
                        // fourth quoted argument.
                        if (sigWizRes == 1)
                        {
                            tmpSigDataFile = Path.Combine(Path.GetDirectoryName(IniFileHndl.IniFilePath), "tmpSigWizData.dat");
                            int buffLen = 0;
                            WinDLL.vpsGetSignWizBinBuff(null, ref buffLen);
                            byte[] SignWizBuff = new byte[buffLen];
                            WinDLL.vpsGetSignWizBinBuff(SignWizBuff, ref buffLen);
                            File.WriteAllBytes(tmpSigDataFile, SignWizBuff);//save sig data to xml file for later integration to pdf
                            CnvrtTtiff.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" \"{2}\" \"{3}\" ",
                                MultiPgTfPath, MultiPgTfPath, WinDLL.InkColor, tmpSigDataFile);//added a 4th parameter - the sigdata file path
                        }
                        else
                        {
                            CnvrtTtiff.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" \"{2}\" ",
                                MultiPgTfPath, MultiPgTfPath, WinDLL.InkColor);
                        }

                        CnvrtTtiff.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        CnvrtTtiff.Start();
                        CnvrtTtiff.WaitForExit();
                        // The temporary data file is deleted once the converter has exited. Around
                        // this whole step only IOException is caught and shown to the user.
                        if (tmpSigDataFile != string.Empty)
                        {
                            File.Delete(tmpSigDataFile);
                        }
                    }
                    CnvrtTtiff.Dispose();
                }
            }
            catch (IOException IoExp)
            {
                MessageBox.Show(IoExp.Message + "\nStack trace: " + IoExp.StackTrace);
            }
            finally
            {
                //close ddLib env no matter what's the DD load result
                WinDLL.vpsSignWizEnd();
            }

            // The rename happens only with a non-empty name and an existing MultiPgTfPath. An
            // existing target is deleted first, with a 500 ms pause before the move. On
            // IOException the user sees the message and NewOutNamePath still holds the new name.
            if (newNewOutName.Length != 0 && File.Exists(MultiPgTfPath))
            {
                NewOutNamePath = newNewOutName.ToString();
                try
                {
                    if (File.Exists(NewOutNamePath))
                    {
                        File.Delete(NewOutNamePath);
                        Thread.Sleep(500);
                    }
                    File.Move(MultiPgTfPath, NewOutNamePath);
                }
                catch (IOException iox)
                {
                    MessageBox.Show(iox.Message + "\nStack trace: " + iox.StackTrace);
                }
            }
            else
            {
                // An empty result tells ResolveDataIniFile to record NoSpecialNameOut.
                NewOutNamePath = string.Empty;
            }
        }

        /// <summary>
        /// Regular, non-group version 2.0 page handler. Placement and return value follow the 1.0
        /// handler with two differences: every box is first checked by CoordsSanityCheck, and
        /// Optional boxes are only staged in optSigBoxList for ApplyTmpltData to sort and send.
        /// OfstTrig offsets must be named Xmin to Ymax; the Ofst names are not tried.
        /// </summary>
        private static int ManagePageTmpltDataSigLinesV20(XmlNode pgNode)
        {
            int pageNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);
            int retVal = 1;

            // Template pages beyond the document's page count are skipped and report 1.
            if (IniFileHndl.NmOfPgs < pageNum)
            {
                return retVal;
            }

            XmlNode SIG_WIZ_DATA = pgNode.SelectSingleNode("./SIG_WIZ_DATA");
            int docOfst = Convert.ToInt32(SIG_WIZ_DATA.Attributes["LineOfst"].Value);
            XmlNodeList SignLines = SIG_WIZ_DATA.SelectNodes("./SignLine");
            foreach (XmlNode singLine in SignLines)
            {
                XmlNode SigType = singLine.SelectSingleNode("./SigType");
                if (singLine.Attributes["Type"].Value == "OfstTrig")
                {
                    string trigWord = singLine.SelectSingleNode("./TrigWord").InnerText;

                    int xmin = Convert.ToInt32(singLine.SelectSingleNode("./Xmin").InnerText);
                    int ymin = Convert.ToInt32(singLine.SelectSingleNode("./Ymin").InnerText);
                    int xmax = Convert.ToInt32(singLine.SelectSingleNode("./Xmax").InnerText);
                    int ymax = Convert.ToInt32(singLine.SelectSingleNode("./Ymax").InnerText);

                    int xOut = -1;
                    int yOut = -1;

                    if (IniFileHndl.searchTextCoards(pageNum, trigWord, ref xOut, ref yOut))
                    {
                        int xminOut = xOut + xmin;
                        int yminOut = yOut + ymin;
                        int xmaxOut = xOut + xmax;
                        int ymaxOut = yOut + ymax;

                        // A rejected box is logged and skipped before the return value is touched,
                        // so a rejected typed line does not by itself make the page return 2.
                        if (!CoordsSanityCheck(xminOut, yminOut) || !CoordsSanityCheck(xmaxOut, ymaxOut))
                        {
                            WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Line with negative coords (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3}) - will be ignored (L-1).", xminOut, yminOut, xmaxOut, ymaxOut)));
                            continue;
                        }

                        if (SigType == null)
                        {
                            WinDLL.setSign(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                        }
                        else//(SigType != null)
                        {
                            retVal = 2;
                            string sigType = SigType.InnerText;
                            switch (sigType)
                            {
                                case "Mandatory":
                                    WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Optional":
                                    // Raw, unrotated coordinates are stored; setAllOptSign applies
                                    // the same swap and mirror when it sends them.
                                    SignBox currOptBox = new SignBox(xminOut, yminOut, xmaxOut, ymaxOut, pageNum);
                                    optSigBoxList.Add(currOptBox);
                                    break;
                                case "Initials":
                                    WinDLL.setSignInitials(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Image":
                                    WinDLL.setSignImge(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Text":
                                    WinDLL.setSignTxt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "CheckBox":
                                    WinDLL.setSignChkBox(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "FingerPrint":
                                    WinDLL.setSignFngrPrnt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;
                                case "Representative":
                                    {
                                        if (Common.firmVerNum >= 4874)
                                        {
                                            WinDLL.setSignRep(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                        }
                                        else
                                        {
                                            WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                        }
                                        break;
                                    }
                                case "ManSigManSM":
                                    WinDLL.setSignManSM(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    break;

                            }
                        }

                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("With A Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})", xminOut + docOfst, (yminOut + ymaxOut) / 2, xmaxOut - docOfst, (yminOut + ymaxOut) / 2)));
                    }
                }
                else if (singLine.Attributes["Type"].Value == "OfstDoc")
                {
                    int xminOut = Convert.ToInt32(singLine.SelectSingleNode("./Xmin").InnerText);
                    int yminOut = Convert.ToInt32(singLine.SelectSingleNode("./Ymin").InnerText);
                    int xmaxOut = Convert.ToInt32(singLine.SelectSingleNode("./Xmax").InnerText);
                    int ymaxOut = Convert.ToInt32(singLine.SelectSingleNode("./Ymax").InnerText);

                    // OfstDoc boxes get the same check, so fixed coordinates beyond PaperWidth or
                    // negative are dropped as well.
                    if (!CoordsSanityCheck(xminOut, yminOut) || !CoordsSanityCheck(xmaxOut, ymaxOut))
                    {
                        WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Line with negative coords (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3}) - will be ignored (L-2).", xminOut, yminOut, xmaxOut, ymaxOut)));
                        continue;
                    }

                    if (SigType == null)
                    {
                        WinDLL.setSign(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                    }
                    else//(SigType != null)
                    {
                        retVal = 2;
                        string sigType = SigType.InnerText;

                        switch (sigType)
                        {
                            case "Mandatory":
                                WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Optional":
                                SignBox currOptBox = new SignBox(xminOut, yminOut, xmaxOut, ymaxOut, pageNum);
                                optSigBoxList.Add(currOptBox);                                
                                break;
                            case "Initials":
                                WinDLL.setSignInitials(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Image":
                                WinDLL.setSignImge(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Text":
                                WinDLL.setSignTxt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "CheckBox":
                                WinDLL.setSignChkBox(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "FingerPrint":
                                WinDLL.setSignFngrPrnt(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;
                            case "Representative":
                                {
                                    if (Common.firmVerNum >= 4874)
                                    {
                                        WinDLL.setSignRep(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    }
                                    else
                                    {
                                        WinDLL.setSignMan(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                    }
                                    break;
                                }
                            case "ManSigManSM":
                                WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Add mandatory signature to page {0} (16)", pageNum)));
                                WinDLL.setSignManSM(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut);
                                break;

                        }
                    }

                    WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("WithOut Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})", xminOut + docOfst, (yminOut + ymaxOut) / 2, xmaxOut - docOfst, (yminOut + ymaxOut) / 2)));
                }
            }

            return retVal;
        }


        /// <summary>
        /// Rejects a point with negative x or y, or with x beyond PaperWidth; y has no upper limit.
        /// With PaperWidth 2000, (2100, 50) fails, (2000, 99999) passes and (-1, 0) fails.
        /// </summary>
        private static bool CoordsSanityCheck(int x, int y)
        {
            if ((x < 0) || (x > WinDLL.PaperWidth) || (y < 0))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Group-mode version 2.0 page handler. Every SignLine is registered once per group from
        /// its SigGroups list through the Grp setters. It always returns 2, does not compare the
        /// page with the document's page count, and expects SigGroups and SigType on every line.
        /// Representative and ManSigManSM have no case here, so such lines set nothing.
        /// </summary>
        private static int ManagePageTmpltDataSigLinesGrpV20(XmlNode pgNode)
        {
            int pageNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);

            XmlNode SIG_WIZ_DATA = pgNode.SelectSingleNode("./SIG_WIZ_DATA");
            int docOfst = Convert.ToInt32(SIG_WIZ_DATA.Attributes["LineOfst"].Value);
            XmlNodeList SignLines = SIG_WIZ_DATA.SelectNodes("./SignLine");

            // One list is reused for all lines and reseeded with 0 for each. A line with no groups
            // goes to group 0, and groups 1 and 3 give [1, 3].
            List<ushort> GruopList = new List<ushort>();
            foreach (XmlNode singLine in SignLines)
            {
                XmlNode SigGroupsNode = singLine.SelectSingleNode("./SigGroups");
                GruopList.Clear();
                GruopList.Add(0);

                foreach (XmlNode sigNode in SigGroupsNode.ChildNodes)
                {
                    ushort curGrop = (ushort)(Convert.ToInt16(sigNode.InnerText));
                    GruopList.Add(curGrop);
                }
                if (GruopList.Count > 1)
                {
                    GruopList.RemoveAt(0);
                }

                XmlNode SigType = singLine.SelectSingleNode("./SigType");

                if (singLine.Attributes["Type"].Value == "OfstTrig")
                {
                    string trigWord = singLine.SelectSingleNode("./TrigWord").InnerText;

                    int xmin = Convert.ToInt32(singLine.SelectSingleNode("./Xmin").InnerText);
                    int ymin = Convert.ToInt32(singLine.SelectSingleNode("./Ymin").InnerText);
                    int xmax = Convert.ToInt32(singLine.SelectSingleNode("./Xmax").InnerText);
                    int ymax = Convert.ToInt32(singLine.SelectSingleNode("./Ymax").InnerText);

                    int xOut = -1;
                    int yOut = -1;

                    if (IniFileHndl.searchTextCoards(pageNum, trigWord, ref xOut, ref yOut))
                    {
                        int xminOut = xOut + xmin;
                        int yminOut = yOut + ymin;
                        int xmaxOut = xOut + xmax;
                        int ymaxOut = yOut + ymax;

                        if (!CoordsSanityCheck(xminOut, yminOut) || !CoordsSanityCheck(xmaxOut, ymaxOut))
                        {
                            WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Line with negative coords (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3}) - will be ignored (L-3).", xminOut, yminOut, xmaxOut, ymaxOut)));
                            continue;
                        }

                        // The type is read only after the coordinate check, so a rejected line is
                        // skipped before its SigType is examined.
                        string sigType = SigType.InnerText;

                        foreach (ushort grpNum in GruopList)
                        {
                            switch (sigType)
                            {
                                case "Mandatory":
                                    WinDLL.setSignManGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Optional":
                                    WinDLL.setSignOptGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Initials":
                                    WinDLL.setSignInitialsGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Image":
                                    WinDLL.setSignImgeGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "Text":
                                    WinDLL.setSignTxtGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut,grpNum);
                                    break;
                                case "CheckBox":
                                    WinDLL.setSignChkBoxGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;
                                case "FingerPrint":
                                    WinDLL.setSignFngrPrntGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                    break;

                            }

                            WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("With A Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})", xminOut + docOfst, (yminOut + ymaxOut) / 2, xmaxOut - docOfst, (yminOut + ymaxOut) / 2)));
                        }
                    }
                }
                else if (singLine.Attributes["Type"].Value == "OfstDoc")
                {
                    int xminOut = Convert.ToInt32(singLine.SelectSingleNode("./Xmin").InnerText);
                    int yminOut = Convert.ToInt32(singLine.SelectSingleNode("./Ymin").InnerText);
                    int xmaxOut = Convert.ToInt32(singLine.SelectSingleNode("./Xmax").InnerText);
                    int ymaxOut = Convert.ToInt32(singLine.SelectSingleNode("./Ymax").InnerText);

                    if (!CoordsSanityCheck(xminOut, yminOut) || !CoordsSanityCheck(xmaxOut, ymaxOut))
                    {
                        WinDLL.PutMessage(WinDLL.ERR_MESSAGE, WinDLL.frmtDebugMessage(String.Format("Line with negative coords (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3}) - will be ignored (L-4).", xminOut, yminOut, xmaxOut, ymaxOut)));
                        continue;
                    }
                    string sigType = SigType.InnerText;

                    // Each group gets its own setter call and its own debug message for the same
                    // rectangle.
                    foreach (ushort grpNum in GruopList)
                    {
                        switch (sigType)
                        {
                            case "Mandatory":
                                WinDLL.setSignManGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                break;
                            case "Optional":
                                WinDLL.setSignOptGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                break;
                            case "Initials":
                                WinDLL.setSignInitialsGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                break;
                            case "Image":
                                WinDLL.setSignImgeGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                break;
                            case "Text":
                                WinDLL.setSignTxtGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                break;
                            case "CheckBox":
                                WinDLL.setSignChkBoxGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                break;
                            case "FingerPrint":
                                WinDLL.setSignFngrPrntGrp(pageNum, yminOut, WinDLL.PaperWidth - xmaxOut, ymaxOut, WinDLL.PaperWidth - xminOut, grpNum);
                                break;
                        }

                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("WithOut Trigger OverLapRectangleCoards - (Xmin,Ymin,Xmax,Ymax) = ({0} , {1} ,{2} , {3})", xminOut + docOfst, (yminOut + ymaxOut) / 2, xmaxOut - docOfst, (yminOut + ymaxOut) / 2)));
                    }
                }
            }

            return 2;
        }

        /// <summary>
        /// Replaces every character from Path.GetInvalidFileNameChars with '_', changing the
        /// builder in place and returning it. On Windows "a/b:c" becomes "a_b_c". An empty builder
        /// stays empty, which ApplyTmpltData reads as no rename.
        /// </summary>
        private static StringBuilder ValidateOutName(StringBuilder inOutName)
        {
            string invalid = new string(Path.GetInvalidFileNameChars());

            foreach (char c in invalid)
            {
                inOutName = inOutName.Replace(c.ToString(), "_");
            }
            
            return inOutName;
        }

        /// <summary>
        /// Stops at the first page that has any DataField child; an empty node list gives false.
        /// </summary>
        private static bool isDataFieldInPageExists(XmlNodeList xmlDocPagesDataList)
        {
            foreach (XmlNode pgNode in xmlDocPagesDataList)
            {
                XmlNodeList DataFields = pgNode.SelectNodes("./DataField");
                if (DataFields.Count != 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps only characters that Char.IsDigit accepts, which includes digits of other Unicode
        /// scripts. "No. 12-34" becomes "1234", and text with no digits becomes empty.
        /// </summary>
        private static string ExtractOnlyDigits(string InStr)
        {
            char[] OutCh = InStr.ToCharArray();
            OutCh = Array.FindAll(OutCh,(c => (Char.IsDigit(c))));
            return new string(OutCh);
        }

        /// <summary>
        /// Joins pieces from the OutPutName node's children in document order: InPutFileName pieces
        /// cut from the document name, OutPutTimePattern pieces formatted from the current time,
        /// and InDocWord text read from the document. The switch passes over every other child,
        /// including the delimiter, prefix and suffix nodes. Empty pieces are dropped, and only the
        /// first piece written is not preceded by the delimiter.
        /// </summary>
        private static StringBuilder ManageOutputNameData(XmlNode OutPutNameNode)
        {
            StringBuilder NewOutName = new StringBuilder();

            // 'N' stands for no delimiter on both sides, and only the first character of the node
            // text is used, so a configured delimiter starting with N is treated the same as None.
            char OutDelim = 'N';
            if (OutPutNameNode.SelectSingleNode("./OutputDelim").InnerText != "None")
            {
                OutDelim = OutPutNameNode.SelectSingleNode("./OutputDelim").InnerText.ToCharArray()[0];
            }
            char[] inDelim = { 'N' };//'N' - no delimiters - KeyVal data begin after withe space
            if (OutPutNameNode.SelectSingleNode("./InputDelim").InnerText != "None")
            {
                inDelim[0] = OutPutNameNode.SelectSingleNode("./InputDelim").InnerText.ToCharArray()[0];
            }
            // papendOutDelim stays true until something is appended. An accepted prefix clears it,
            // so the first piece after it gets the delimiter. With prefix INV, delimiter '_' and
            // pieces 123 and AB the result is INV_123_AB; without the prefix it is 123_AB.
            bool papendOutDelim = true;
            string currOutStr = string.Empty;
            if (OutPutNameNode.SelectSingleNode("./PrefixStr") != null)
            {
                if (OutPutNameNode.SelectSingleNode("./PrefixStr").InnerText != string.Empty)
                {
                    string prefStr = OutPutNameNode.SelectSingleNode("./PrefixStr").InnerText;
                    // A prefix containing any invalid file-name character is dropped entirely
                    // rather than cleaned.
                    if (prefStr.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
                    {
                        NewOutName.Append(prefStr);
                        papendOutDelim = false;
                    }
                }
            }
            foreach (XmlNode WordNode in OutPutNameNode.ChildNodes)
            {
                currOutStr = string.Empty;
                switch (WordNode.LocalName)
                {
                    case "InPutFileName":
                        string fileNameInfoType = WordNode.Attributes["Type"].Value;
                        if (fileNameInfoType == "WordOfstPair")
                        {
                            int bgnIndex = Convert.ToInt32(WordNode.SelectSingleNode("./BeginOfst").InnerText);
                            int curWordLen = Convert.ToInt32(WordNode.SelectSingleNode("./WordLen").InnerText);
                            WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("InFileName.Length is {0}, bgnIndex is {1}, WordLen is {2}", InFileName.Length, bgnIndex, curWordLen)));
                            // When the document name is too short, the tail from the start offset
                            // is used instead. For "ABCDEFG" with offset 5 and length 4 the piece
                            // is "FG"; with offset 10 it is empty and is skipped.
                            if (InFileName.Length < bgnIndex + curWordLen)
                            {
                                currOutStr = InFileName.Substring(Math.Min(bgnIndex, InFileName.Length));
                            }
                            else
                            {
                                currOutStr = InFileName.Substring(bgnIndex, curWordLen);
                            }
                        }
                        else if (fileNameInfoType == "KeyValPair")
                        {
                            string currKey = WordNode.SelectSingleNode("./Key").InnerText;
                            int curWordLen = Convert.ToInt32(WordNode.SelectSingleNode("./ValueWordLen").InnerText);

                            // With a delimiter the name is split, and the word after the first
                            // exact match of the key is used: "INV_123_X" split on '_' with key
                            // INV gives "123". A key in last position yields ErrorRuleKeyValPair,
                            // and a missing key leaves the piece empty. ValueWordLen is not
                            // applied here.
                            if (inDelim[0] != 'N')
                            {
                                string[] words = InFileName.Split(inDelim);
                                for (int i = 0; i < words.Length; i++)
                                {
                                    if (words[i] == currKey)
                                    {
                                        if (i == words.Length - 1)
                                        {
                                            currOutStr = "ErrorRuleKeyValPair";
                                        }
                                        else
                                        {
                                            currOutStr = words[i + 1];
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Without a delimiter, up to ValueWordLen characters after the
                                // first occurrence of the key are taken. For "INV123X" and key
                                // INV, length 3 gives "123", and length 10 is capped to the 4
                                // remaining characters, giving "123X".
                                int keyIndex = InFileName.IndexOf(currKey);
                                if (keyIndex == -1)
                                {
                                    currOutStr = "ErrorRuleKeyValPair";
                                }
                                else
                                {
                                    currOutStr = InFileName.Substring(keyIndex + currKey.Length, Math.Min(curWordLen, InFileName.Length - keyIndex - currKey.Length));
                                }

                            }
                        }
                        
                        break;
                    case "OutPutTimePattern":
                        DateTime currTime = DateTime.Now;
                        // The node text is a .NET date and time format string applied to the
                        // current local time; for example yyyyMMdd yields eight digits.
                        currOutStr = currTime.ToString(WordNode.InnerText);
                        break;
                    case "InDocWord":
                        bool isNumericData = false;
                        if (WordNode.Attributes["IsNumeric"] != null)
                            isNumericData = (WordNode.Attributes["IsNumeric"].Value == "True");
                        // InDocWord pieces need a PgNum child. A trigger not found on that page
                        // leaves the piece empty, so it is dropped from the name.
                        if (WordNode.Attributes["Type"].Value == "OfstTrig")
                        {
                            string trigWord = WordNode.SelectSingleNode("./TrigWord").InnerText;

                            int pageNum = Convert.ToInt32(WordNode.SelectSingleNode("./PgNum").InnerText);

                            int xmin = Convert.ToInt32(WordNode.SelectSingleNode("./Xmin").InnerText);
                            int ymin = Convert.ToInt32(WordNode.SelectSingleNode("./Ymin").InnerText);
                            int xmax = Convert.ToInt32(WordNode.SelectSingleNode("./Xmax").InnerText);
                            int ymax = Convert.ToInt32(WordNode.SelectSingleNode("./Ymax").InnerText);
                            int xOut = -1;
                            int yOut = -1;

                            if (IniFileHndl.searchTextCoards(pageNum, trigWord, ref xOut, ref yOut))
                            {
                                int xminOut = xOut + xmin;
                                int yminOut = yOut + ymin;
                                int xmaxOut = xOut + xmax;
                                int ymaxOut = yOut + ymax;
                                currOutStr = IniFileHndl.searchTextFile(pageNum, xminOut, yminOut, xmaxOut, ymaxOut);
                            }
                        }
                        else if (WordNode.Attributes["Type"].Value == "OfstDoc")
                        {
                            int pageNum = Convert.ToInt32(WordNode.SelectSingleNode("./PgNum").InnerText);
                            int xminOut = Convert.ToInt32(WordNode.SelectSingleNode("./Xmin").InnerText);
                            int yminOut = Convert.ToInt32(WordNode.SelectSingleNode("./Ymin").InnerText);
                            int xmaxOut = Convert.ToInt32(WordNode.SelectSingleNode("./Xmax").InnerText);
                            int ymaxOut = Convert.ToInt32(WordNode.SelectSingleNode("./Ymax").InnerText);

                            currOutStr = IniFileHndl.searchTextFile(pageNum, xminOut, yminOut, xmaxOut, ymaxOut);
                        }
                        //extract only digits
                        if (isNumericData)
                        {
                            currOutStr = ExtractOnlyDigits(currOutStr);
                        }
                        break;
                }
                // After the first piece every later one is joined with the delimiter, or with
                // nothing when the delimiter is 'N'.
                if (currOutStr != string.Empty)
                {
                    if (papendOutDelim)
                    {
                        papendOutDelim = false;
                        NewOutName.Append(currOutStr);
                    }
                    else
                    {
                        if (OutDelim != 'N')
                        {
                            NewOutName.Append(OutDelim + currOutStr);
                        }
                        else
                        {
                            NewOutName.Append(currOutStr);
                        }
                    }
                }
            }

            // The suffix follows the same joining rule. It is not checked for invalid characters
            // here, but ValidateOutName later replaces them with '_'.
            if (OutPutNameNode.SelectSingleNode("./SuffixStr") != null)
            {
                if (OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText != string.Empty)
                {
                    if (papendOutDelim)
                    {
                        papendOutDelim = false;
                        NewOutName.Append(OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText);
                    }
                    else
                    {
                        if (OutDelim != 'N')
                        {
                            NewOutName.Append(OutDelim + OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText);
                        }
                        else
                        {
                            NewOutName.Append(OutPutNameNode.SelectSingleNode("./SuffixStr").InnerText);
                        }
                    }
                }
            }
            return NewOutName;
        }

        /// <summary>
        /// Writes one DataField per WordData child, taking its value from the document name with
        /// the same offset and key rules as the output-name builder. It does nothing without an
        /// open writer. Unlike the name builder, each field is written even when its value is
        /// empty, including a delimited key that is not found.
        /// </summary>
        private static void ManageInputNameData(XmlNode InPutNameFieldsNode, XmlTextWriter XmlOutDataFieldsWriter)
        {
            if (XmlOutDataFieldsWriter == null)
            {
                return;
            }
            // 'N' again means no delimiter, and only the first character of InputDelim is used.
            char[] inDelim = { 'N' };
            if (InPutNameFieldsNode.SelectSingleNode("./InputDelim").InnerText != "None")
            {
                inDelim[0] = InPutNameFieldsNode.SelectSingleNode("./InputDelim").InnerText.ToCharArray()[0];
            }
            XmlNodeList WordNodes = InPutNameFieldsNode.SelectNodes("./WordData");
            foreach (XmlNode WordNode in WordNodes)
            {
                switch (WordNode.Attributes["Type"].Value)
                {
                    case "WordOfstPair":
                        int bgnIndex = Convert.ToInt32(WordNode.SelectSingleNode("./BeginOfst").InnerText);
                        int curWordLen = Convert.ToInt32(WordNode.SelectSingleNode("./WordLen").InnerText);
                        string newFieldName1 = WordNode.SelectSingleNode("./DataFieldName").InnerText;

                        XmlOutDataFieldsWriter.WriteStartElement("DataField");
                        XmlOutDataFieldsWriter.WriteElementString("Name", newFieldName1);
                        // Same offset rule as the output name: for "ABCDEFG", offset 2 with length
                        // 3 gives "CDE", and offset 5 with length 4 gives "FG".
                        XmlOutDataFieldsWriter.WriteElementString("Value", InFileName.Length < bgnIndex + curWordLen ? InFileName.Substring(Math.Min(bgnIndex, InFileName.Length)) : InFileName.Substring(bgnIndex, curWordLen));
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("DataField value is: {0} (5).", InFileName)));
                        XmlOutDataFieldsWriter.WriteEndElement();
                        break;
                    case "KeyValPair":
                        string currKey = WordNode.SelectSingleNode("./Key").InnerText;
                        int ValueWordLen = Convert.ToInt32(WordNode.SelectSingleNode("./ValueWordLen").InnerText);
                        string newFieldName = WordNode.SelectSingleNode("./DataFieldName").InnerText;
                        string dataVal = String.Empty;
                        // With a delimiter the value is the word after the key, or
                        // ErrorRuleKeyValPair when the key is the last word; without a delimiter
                        // it is up to ValueWordLen characters after the key, as traced in
                        // ManageOutputNameData.
                        if (inDelim[0] != 'N')
                        {
                            string[] words = InFileName.Split(inDelim);
                            for (int i = 0; i < words.Length; i++)
                            {
                                if (words[i] == currKey)
                                {
                                    if (i == words.Length - 1)
                                    {
                                        dataVal = "ErrorRuleKeyValPair";
                                    }
                                    else
                                    {
                                        dataVal = words[i + 1];
                                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("DataField value is: {0} (1).", dataVal)));
                                    }
                                    break;
                                }
                            }
                        }
                        else
                        {
                            int keyIndex = InFileName.IndexOf(currKey);//-1 if not exist
                            if (keyIndex == -1)//(-1 if not exist)
                            {
                                dataVal = "ErrorRuleKeyValPair";
                            }
                            else
                            {
                                dataVal = InFileName.Substring(keyIndex + currKey.Length, Math.Min(ValueWordLen, InFileName.Length - keyIndex - currKey.Length));
                                WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("DataField value is: {0} (2).", dataVal)));
                            }

                        }
                        // The field is written after the search, so a missing key under a
                        // delimiter still produces a DataField with an empty Value.
                        XmlOutDataFieldsWriter.WriteStartElement("DataField");
                        XmlOutDataFieldsWriter.WriteElementString("Name", newFieldName);
                        XmlOutDataFieldsWriter.WriteElementString("Value", dataVal);
                        WinDLL.PutMessage(WinDLL.DEB_MESSAGE, WinDLL.frmtDebugMessage(String.Format("DataField value is: {0} (6).", dataVal)));
                        XmlOutDataFieldsWriter.WriteEndElement();
                        break;
                }
            }
        }

        /// <summary>
        /// The first enabled FileTypeIndex whose ID checks all pass wins, so entry order in the
        /// index sets priority. Enabled must read exactly "True". An empty result leaves
        /// ResolveDataIniFile with no template.
        /// </summary>
        private static string FindTemplate(string IndxXmlPath)
        {
            string strRet;
            XmlDocument xmlIndexDoc = new XmlDocument();
            xmlIndexDoc.Load(IndxXmlPath);

            XmlNodeList FileTypeIndexList = xmlIndexDoc.SelectNodes("/TemPlateIndexFile/FileTypeIndex");
            foreach (XmlNode FileTypeIndex in FileTypeIndexList)
            {
                // Disabled entries are skipped without evaluating their ID checks, so they cost no
                // text searches.
                if (FileTypeIndex.Attributes["Enabled"].Value == "True")
                {
                    strRet = TemplateNodeCheck(FileTypeIndex);
                    if (strRet != string.Empty)
                    {
                        return strRet;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Every WordData entry must match the document name for the template to apply.
        /// WordOfstPair only requires KeyWord to appear anywhere in the name. KeyValPair requires
        /// the key followed by a value whose first ValueWordLen characters equal KeyWord. Entries
        /// of any other Type are ignored.
        /// </summary>
        private static bool TemplateNodeCheckIdByFileName(XmlNode xmlIdNode)
        {
            char[] InDocDelim = { 'N' };
            if (xmlIdNode.SelectSingleNode("./Delim").InnerText != "None")
            {
                InDocDelim[0] = xmlIdNode.FirstChild.InnerText.ToCharArray()[0];
            }
            XmlNodeList WordIdData = xmlIdNode.SelectNodes("./WordData");

            foreach (XmlNode IdNode in WordIdData)
            {
                switch (IdNode.Attributes["Type"].Value)
                {
                    case "WordOfstPair":
                        string keyWord = IdNode.SelectSingleNode("./KeyWord").InnerText;
                        if (!InFileName.Contains(keyWord))
                        {
                            return false;
                        }
                        break;
                    case "KeyValPair":
                        string currKey = IdNode.SelectSingleNode("./Key").InnerText;
                        int ValueWordLen = Convert.ToInt32(IdNode.SelectSingleNode("./ValueWordLen").InnerText);
                        string currVal = IdNode.SelectSingleNode("./KeyWord").InnerText;
                        // With a delimiter only the first exact occurrence of the key counts. For
                        // "INV_12345_X" split on '_', key INV, length 3 and KeyWord 123, the next
                        // word "12345" starts with "123" and matches. A missing key, a key in last
                        // position, or a shorter or different next word fails.
                        if (InDocDelim[0] != 'N')
                        {
                            String[] Words = InFileName.Split(InDocDelim);
                            int indexWord;
                            for (indexWord = 0; indexWord < Words.Length; indexWord++)
                            {
                                if (Words[indexWord] == currKey)
                                {
                                    if (indexWord != Words.Length - 1)//not last index
                                    {
                                        if (Words[indexWord + 1].Length >= ValueWordLen && Words[indexWord + 1].Substring(0, ValueWordLen) == currVal)//find Key and value pair
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            if (indexWord == Words.Length)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // Without a delimiter: for "INV12345", key INV, length 3 and KeyWord
                            // 123, the key is at 0, the name is long enough for 0 + 3 + 3
                            // characters, and the substring at 3 is "123", so the entry matches.
                            int indexKey = InFileName.IndexOf(currKey);
                            //if found,check if the value is equal to the template value 
                            if ((indexKey == -1) || (InFileName.Length < (indexKey + currKey.Length + ValueWordLen)) || (InFileName.Substring(indexKey + currKey.Length, ValueWordLen) != currVal))
                            {
                                return false;
                            }
                        }
                        break;
                }
            }

            return true;

        }

        /// <summary>
        /// Every WordData on every listed page must read exactly KeyWord from its box; a trigger
        /// missing from its page fails the whole check. The comparison is exact and case-sensitive,
        /// so extracted text with extra spaces does not match.
        /// </summary>
        private static bool TemplateNodeCheckIdByInDocWord(XmlNode xmlIdNode)
        {
            XmlNodeList PageData = xmlIdNode.SelectNodes("./Page");

            string currInDocStr;
            foreach (XmlNode pgNode in PageData)
            {
                int pgNum = Convert.ToInt32(pgNode.Attributes["PgNum"].Value);

                XmlNodeList WordOfsts = pgNode.SelectNodes("./WordData");
                foreach (XmlNode WordOfstNode in WordOfsts)
                {
                    if (WordOfstNode.Attributes["Type"].Value == "OfstTrig")
                    {
                        string keyWord = WordOfstNode.SelectSingleNode("./KeyWord").InnerText;
                        string trigWord = WordOfstNode.SelectSingleNode("./TrigWord").InnerText;

                        int Xmin = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Ymax").InnerText);

                        int xOut = -1;
                        int yOut = -1;

                        // The box is the trigger position plus the four offsets, in document
                        // coordinates without rotation.
                        if (IniFileHndl.searchTextCoards(pgNum, trigWord, ref xOut, ref yOut))
                        {
                            currInDocStr = IniFileHndl.searchTextFile(pgNum, xOut + Xmin, yOut + Ymin, xOut + Xmax, yOut + Ymax);
                            if (currInDocStr != keyWord)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (WordOfstNode.Attributes["Type"].Value == "OfstDoc")
                    {
                        string keyWord = WordOfstNode.SelectSingleNode("./KeyWord").InnerText;

                        int Xmin = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Xmin").InnerText);
                        int Ymin = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Ymin").InnerText);
                        int Xmax = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Xmax").InnerText);
                        int Ymax = Convert.ToInt32(WordOfstNode.SelectSingleNode("./Ymax").InnerText);
                        currInDocStr = IniFileHndl.searchTextFile(pgNum, Xmin, Ymin, Xmax, Ymax);
                        if (keyWord != currInDocStr)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The index entry's first child holds the ID nodes. Each node's IdType selects a check,
        /// and any failure rejects the entry. Unknown IdType values are passed over, so an entry
        /// whose ID nodes all have unknown types, or which has none, matches every document.
        /// </summary>
        private static string TemplateNodeCheck(XmlNode xmlTmpltNode)
        {
            XmlNode nodeTempltId = xmlTmpltNode.FirstChild;// get IDData from template node
            foreach (XmlNode nodeId in nodeTempltId.ChildNodes)
            {
                switch (nodeId.Attributes["IdType"].Value)
                {
                    case "FileName":
                        if (!TemplateNodeCheckIdByFileName(nodeId))
                        {
                            return string.Empty; //if one of the templates doesn't match
                        }
                        break;
                    case "InDocWord":
                        if (!TemplateNodeCheckIdByInDocWord(nodeId))
                        {
                            return string.Empty;
                        }
                        break;
                }
            }
            // XMLFileName is a bare file name that ResolveDataIniFile later combines with the
            // templates folder.
            return (xmlTmpltNode.Attributes["XMLFileName"].Value);
        }

        private static void LoadIndexFile(string TempInboxPath)
        {
        }

        /// <summary>
        /// Sends each staged optional box with the same swap and mirror the other setters use. With
        /// PaperWidth 2000, a box (450, 310)–(750, 340) is sent as (310, 1250, 340, 1550). The list
        /// is then emptied so the next page starts clean.
        /// </summary>
        private static void setAllOptSign()
        {
            for (int i = 0; i < optSigBoxList.Count; i++)
            {
                SignBox currBox = optSigBoxList[i];
                WinDLL.setSignOpt(currBox.pageNm, currBox.yMin,WinDLL.PaperWidth - currBox.xMax, currBox.yMax, WinDLL.PaperWidth - currBox.xMin);
            }
            optSigBoxList.Clear();
            
        }
    }
}
