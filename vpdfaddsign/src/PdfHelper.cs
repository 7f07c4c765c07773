/*
 * Wraps the PDF library to read page counts, split a multi-page PDF into one file per page, draw
 * an image on a page and join the pages back. All methods share one static library instance, which
 * PrepareData or SplitPdf creates, unlocks and configures while filling the name, extension,
 * directory and page count in Common. PdfAddImage and MergePdf rely on that instance and those
 * fields. Page files are named name_k.ext in the source directory for k from 1 to the page count,
 * and only documents with more than one page are split, merged or cleaned up. Each method reports
 * exceptions in a dialog and returns false.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace vpdfaddsign
{
    public static class PdfHelper
    {
        /// <summary>
        /// PrepareData and SplitPdf each create a new instance here. If neither has run,
        /// PdfAddImage and MergePdf hit a NullReferenceException, which their catch blocks turn
        /// into false.
        /// </summary>
        private static DebenuPDFLibraryDLL1112.PDFLibrary PDFLib1;

        /// <summary>
        /// Loads and unlocks the library, selects renderer 3 and fills Common's name fields from
        /// Common.sSrcPdfFile. It then loads pdfFileName only to read its page count and removes it
        /// again, so both paths should name the same PDF.
        /// </summary>
        public static bool PrepareData(string pdfFileName)
        {
            bool bRet = true;

            int docHandle;

            // The library DLL path is built from the application's base directory, while the
            // renderer DLL below is given only as a bare file name.
            string dllPath = System.AppDomain.CurrentDomain.BaseDirectory + @"DebenuPDFLibraryDLL1112.dll";
            PDFLib1 = new DebenuPDFLibraryDLL1112.PDFLibrary(dllPath);

            try
            {
                //REM Check the library key
                if (PDFLib1.LibraryLoaded())
                {
                    PDFLib1.UnlockKey(Common.strLicKey);
                    // Check that the unlock succeeded, without this any further
                    // calls to the library will fail.
                    if (PDFLib1.Unlocked() == 0)
                    {
                        MessageBox.Show("License unlock failed.  Please update your key in the Program.cs source code (1)",
                           "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Exit code -1 ends the process at once, so a failed unlock never reaches
                        // the caller as a false return.
                        Environment.Exit(-1);
                    }
                }
                else
                {
                    MessageBox.Show("Could not locate the Debenu PDF Library DLL, please check the path (1)",
                        "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Set up the full path to the renderer DLL.
                PDFLib1.SetDPLRFileName(@"DebenuPDFRendererDLL1112.dll");

                // SelectRenderer returns the renderer it actually selected, and anything other
                // than 3 counts as failure.
                int rendIdx = PDFLib1.SelectRenderer(3);
                if (rendIdx != 3)
                {
                    MessageBox.Show("Required renderer can't be selected!", "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //Set up general file data..

                FileInfo fi = new FileInfo(Common.sSrcPdfFile);
                Common.sDocName = fi.Name;
                Common.sDocExt = fi.Extension;
                Common.sDocDir = fi.DirectoryName;

                // Strips the extension, so report.pdf gives report. A name without a dot makes
                // LastIndexOf return -1, Substring then throws, and the method returns false
                // through the catch.
                int lastInd = Common.sDocName.LastIndexOf('.');
                Common.sDocName = Common.sDocName.Substring(0, lastInd);

                PDFLib1.LoadFromFile(pdfFileName, "");
                docHandle = PDFLib1.SelectedDocument();

                // iPdfPageCount bounds every later loop and the page check in PdfAddImage.
                Common.iPdfPageCount = PDFLib1.PageCount();

                PDFLib1.RemoveDocument(docHandle);
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}, {3}", ex.Message, ex.StackTrace, ex.InnerException, ex.Data), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Same setup as PrepareData, then writes each page of Common.sSrcPdfFile into its own file
        /// inside the source's directory.
        /// </summary>
        public static bool SplitPdf(string pdfFileName, string sPdfFolder)
        {
            bool bRet = true;

            int docHandle;

            string dllPath = System.AppDomain.CurrentDomain.BaseDirectory + @"DebenuPDFLibraryDLL1112.dll";
            PDFLib1 = new DebenuPDFLibraryDLL1112.PDFLibrary(dllPath);

            try
            {
                //REM Check the library key
                if (PDFLib1.LibraryLoaded())
                {
                    PDFLib1.UnlockKey(Common.strLicKey);
                    // Check that the unlock succeeded, without this any further
                    // calls to the library will fail.
                    if (PDFLib1.Unlocked() == 0)
                    {
                        MessageBox.Show("License unlock failed.  Please update your key in the Program.cs source code (1)",
                           "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(-1);
                    }
                }
                else
                {
                    MessageBox.Show("Could not locate the Debenu PDF Library DLL, please check the path (1)",
                        "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Set up the full path to the renderer DLL.
                PDFLib1.SetDPLRFileName(@"DebenuPDFRendererDLL1112.dll");

                int rendIdx = PDFLib1.SelectRenderer(3);
                if (rendIdx != 3)
                {
                    MessageBox.Show("Required renderer can't be selected!", "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                //Set up general file data..

                FileInfo fi = new FileInfo(Common.sSrcPdfFile);
                Common.sDocName = fi.Name;
                Common.sDocExt = fi.Extension;
                Common.sDocDir = fi.DirectoryName;

                int lastInd = Common.sDocName.LastIndexOf('.');
                Common.sDocName = Common.sDocName.Substring(0, lastInd);

                PDFLib1.LoadFromFile(pdfFileName, "");
                docHandle = PDFLib1.SelectedDocument();

                Common.iPdfPageCount = PDFLib1.PageCount();

                PDFLib1.RemoveDocument(docHandle);

                // A one-page document is not split; later steps then work on the source file
                // directly.
                if (Common.iPdfPageCount > 1)
                {
                    string sFile;
                    int k;
                    for (k = 1; k <= Common.iPdfPageCount; k++)
                    {
                        // For report.pdf with three pages, this writes report_1.pdf, report_2.pdf
                        // and report_3.pdf beside it, each holding the page with the same number.
                        sFile = Path.Combine(Common.sDocDir, Common.sDocName + "_" + k.ToString() + Common.sDocExt);

                        PDFLib1.ExtractFilePages(Common.sSrcPdfFile, "", sFile, k.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}, {3}", ex.Message, ex.StackTrace, ex.InnerException, ex.Data), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Draws Common.sSrcImgFile on page iPageNum. The target is the source itself when it has
        /// one page, or otherwise the page file left by an earlier split. PrepareData or SplitPdf
        /// must have run first to set PDFLib1 and the page count.
        /// </summary>
        public static bool PdfAddImage()
        {
            bool bRet = true;
            string sFile = "";

            try
            {
                // Only the upper bound is checked; asking for page 5 of a 3-page document shows a
                // dialog and returns false.
                if (Common.iPdfPageCount < Common.iPageNum)
                {
                    MessageBox.Show(String.Format("Incorrect request to change {0} page in PDF file consisting of {1} pages, ignored.", Common.iPageNum, Common.iPdfPageCount),
                        "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (Common.iPdfPageCount > 1)
                {
                    sFile = Path.Combine(Common.sDocDir, Common.sDocName + "_" + Common.iPageNum.ToString() + Common.sDocExt);
                }
                else
                {
                    sFile = Common.sSrcPdfFile;
                }

                // When the library is not unlocked, nothing is drawn and the method still returns
                // true.
                if (PDFLib1.Unlocked() == 1)
                {
                    PDFLib1.LoadFromFile(sFile, "");
                    BmpConvert cBmpConv;
                    
                    // The PNG path is the image path with its extension swapped, so sig.bmp gives
                    // sig.png in the same folder. BmpConvert is given both paths, and the PNG path
                    // is the one passed to AddImageFromFile.
                    Common.sSrcPngFile = Path.ChangeExtension(Common.sSrcImgFile, ".png");

                    cBmpConv = new BmpConvert(Common.sSrcImgFile, Common.sSrcPngFile);

                    cBmpConv.ConvertTo24();
                    cBmpConv.storePng();

                    // A result other than 1 returns false before anything is drawn or saved.
                    if (PDFLib1.AddImageFromFile(Common.sSrcPngFile, 6) != 1)
                        return false;

                    //REM do 72/100 => pt/in...
                    int iImgWidth = (PDFLib1.ImageWidth() * Common.ptsPerInch / 100);
                    // Both sizes use integer division, so a 300 by 150 image becomes 216 by 108
                    // points, the same 72/100 scaling Main applied to the offsets.
                    int iImgHeight = (PDFLib1.ImageHeight() * Common.ptsPerInch / 100);

                    PDFLib1.SetOrigin(1);

                    PDFLib1.DrawImage(Common.iXOff, Common.iYOff, iImgWidth, iImgHeight);

                    // The result overwrites sFile in place, so a later MergePdf picks up the
                    // stamped page from its page file, and a one-page source is changed directly.
                    bRet = PDFLib1.SaveToFile(sFile) == 1;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}, {3}", ex.Message, ex.StackTrace, ex.InnerException, ex.Data), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Lists name_1 to name_k, merges them into Common.sSrcPdfFile, then deletes them. The
        /// output path always comes from Common, whatever pdfFileName holds, and confPage names the
        /// list as an empty string.
        /// </summary>
        public static bool MergePdf(string pdfFileName, string sPdfFolder)
        {
            //File merger is used only in split-merge mode
            bool bRet = true;

            try
            {
                string sFile;
                string confPage = "";

                if (PDFLib1.Unlocked() == 1)
                {
                    int total = Common.iPdfPageCount;
                    if (total > 1)
                    {
                        int k;
                        for (k = 1; k <= total; k++)
                        {
                            sFile = Path.Combine(Common.sDocDir, Common.sDocName + "_" + k.ToString() + Common.sDocExt);

                            PDFLib1.AddToFileList(confPage, sFile);
                        }
                    }

                    // For one page, nothing is listed and the merge result is ignored. For several
                    // pages, a failed merge returns false before the deletions, so the page files
                    // stay on disk.
                    if (PDFLib1.MergeFileList(confPage, Common.sSrcPdfFile) != 1 && total > 1)
                        return false;

                    if (total > 1)
                    {
                        int k;
                        for (k = 1; k <= total; k++)
                        {
                            sFile = Path.Combine(Common.sDocDir, Common.sDocName + "_" + k.ToString() + Common.sDocExt);
                            // File.Delete does not throw for a missing file, so a page file that
                            // was never written does not stop the loop.
                            File.Delete(sFile);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}, {3}", ex.Message, ex.StackTrace, ex.InnerException, ex.Data), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Removes the page files without merging, using the same naming and the same
        /// more-than-one-page rule as SplitPdf. It relies on sDocName, sDocExt and sDocDir having
        /// been set by PrepareData or SplitPdf.
        /// </summary>
        public static bool DeleteTempPdf()
        {
            bool bRet = true;

            try
            {
                string sFile;
                if (Common.iPdfPageCount > 1)
                {
                    int k;
                    int total = Common.iPdfPageCount;
                    for (k = 1; k <= total; k++)
                    {
                        sFile = Path.Combine(Common.sDocDir, Common.sDocName + "_" + k.ToString() + Common.sDocExt);
                        File.Delete(sFile);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}, {3}", ex.Message, ex.StackTrace, ex.InnerException, ex.Data), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                bRet = false;
            }

            return bRet;
        }

    }
}
