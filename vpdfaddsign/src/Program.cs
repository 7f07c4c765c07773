/*
 * Entry point of a command-line tool that draws an image onto one page of a PDF, optionally
 * splitting the PDF into page files first and merging them back afterwards. Main reads switches
 * into Common's static fields, takes the PDF path from GetSignPdfFileName, checks the files exist
 * and runs ProcInit. It then calls PdfHelper to split or prepare, add the image and merge. /S
 * stops after splitting, /M prepares and merges, /F splits, stamps and merges, and no mode switch
 * stamps directly. Environment.Exit uses 0 for success and 1 for failure.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace vpdfaddsign
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] sArgs)
        {
            
            if (sArgs.Length < 1)
            {
                MessageBox.Show("Usage: VPdfAddSign /P<pdf_file_name> /I<image_file_name> /N<page_number> /X<X_offset> /Y<Y_offset> or\r\n" +
                                "VPdfAddSign /P<pdf_file_name> /S or\r\n" + 
                                "VPdfAddSign /P<pdf_file_name> /M", "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string s1 = "";
            for (int i = 0; i < sArgs.Length; i++) s1 += "arg(" + i + "): " + sArgs[i] + "\n";

            bool done = true;
            
            StringBuilder SB = new StringBuilder();

            try
            {

                // Switches match by case-insensitive prefix, and the value is everything after the
                // first two characters, so /n3 selects page 3. Unknown arguments are ignored, and
                // a repeated switch keeps its last value. A non-numeric /N, /X or /Y throws
                // FormatException, which the catch at the end handles.
                for (int i = 0; i < sArgs.Length; i++)
                {
                    if (sArgs[i].ToUpper().StartsWith("/P"))
                    {
                        Common.sSrcPdfFile = sArgs[i].Substring(2);
                        Common.sDestPdfFile = Common.sSrcPdfFile + "_tmp";
                    }
                    else if (sArgs[i].ToUpper().StartsWith("/I"))
                    {
                        Common.sSrcImgFile = sArgs[i].Substring(2);
                    }
                    else if (sArgs[i].ToUpper().StartsWith("/N"))
                    {
                        Common.iPageNum = Convert.ToInt32(sArgs[i].Substring(2));
                    }
                    else if (sArgs[i].ToUpper().StartsWith("/X"))
                    {
                        // Integer scaling by 72/100: /X250 gives 250 * 72 / 100 = 180 points.
                        Common.iXOff = Convert.ToInt32(sArgs[i].Substring(2));
                        Common.iXOff *= Common.ptsPerInch;
                        Common.iXOff /= 100;
                    }
                    else if (sArgs[i].ToUpper().StartsWith("/Y"))
                    {
                        Common.iYOff = Convert.ToInt32(sArgs[i].Substring(2));
                        Common.iYOff *= Common.ptsPerInch;
                        Common.iYOff /= 100;
                    }
                    else if (sArgs[i].ToUpper().StartsWith("/S"))
                    {
                        Common.bSplit = true;
                    }
                    else if (sArgs[i].ToUpper().StartsWith("/M"))
                    {
                        Common.bMerge = true;
                    }
                    else if (sArgs[i].ToUpper().StartsWith("/F"))
                    {
                        Common.bFull = true;
                    }
                }

                // The name returned here replaces the /P value, and the destination gets the same
                // path, so merging later rebuilds this file in place.
                SB = new StringBuilder(Common.dwMAXFILELEN);
                Common.GetSignPdfFileName(SB, Common.dwMAXFILELEN);
                Common.sSrcPdfFile = SB.ToString();
                Common.sDestPdfFile = Common.sSrcPdfFile;


                FileInfo fi = new FileInfo(Common.sSrcPdfFile);

                // This directory is passed to SplitPdf and MergePdf.
                Common.sPdfSav = fi.DirectoryName;

                if (!fi.Exists)
                {
                    MessageBox.Show(String.Format("VPdfAddSign: Unable to find file {0}. Unable to continue.", Common.sSrcPdfFile), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The image must exist only when stamping; /S or /M skips this check, while /F
                // alone still requires the image.
                if (!Common.bSplit && !Common.bMerge)
                {
                    FileInfo fi1 = new FileInfo(Common.sSrcImgFile);
                    if (!fi1.Exists)
                    {
                        MessageBox.Show(String.Format("VPdfAddSign: Unable to find file {0}. Unable to continue.", Common.sSrcImgFile), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // ProcInit runs only after both existence checks, so a missing file ends Main
                // before any configuration is read.
                Common.ProcInit();

                //Split PDF to multiple PDFs..
                if (Common.bFull || Common.bSplit)
                {
                    done = PdfHelper.SplitPdf(Common.sSrcPdfFile, Common.sPdfSav);
                    if (!done)
                    {
                        MessageBox.Show(String.Format("Unable to split {0} PDF file.", Common.sSrcPdfFile), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    done = PdfHelper.PrepareData(Common.sSrcPdfFile);
                }

                //The only job - the file is already split to multiple PDf file - let Splitter do the rest..

                if (Common.bSplit)
                    Environment.Exit(done ? 0 : 1);

                // Because /S exits just above, /S combined with /F or /M only splits. Merge mode
                // skips stamping, and BmpConvert.DeleteSrcFile runs whether or not adding the
                // image succeeded.
                if (done && !Common.bMerge)
                {
                    //Add image to pdf file ..
                    done = PdfHelper.PdfAddImage();
                    if (!done)
                    {
                        MessageBox.Show(String.Format("Unable to add image {0} to PDF file.", Common.sSrcImgFile), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    //Delete images in temp folder
                    BmpConvert.DeleteSrcFile();
                }

                if (done)
                {
                    //Merge back...
                    //Always do for Full project..
                    if (Common.bMerge || Common.bFull)
                    {
                        // For a multi-page document the PDF is deleted first, because MergePdf
                        // writes the joined page files to this same path. A one-page document
                        // keeps its file, since nothing is merged.
                        fi = new FileInfo(Common.sDestPdfFile);
                        if (fi.Exists && Common.iPdfPageCount != 1)
                        {
                            File.Delete(Common.sDestPdfFile);
                        }

                        done = PdfHelper.MergePdf(Common.sDestPdfFile, Common.sPdfSav);

                        fi = new FileInfo(Common.sDestPdfFile);
                        if (fi.Exists)
                        {
                        }
                    }
                }
                // done holds the result of the last step that ran, so the exit code reflects the
                // merge when one happened.
                Environment.Exit(done ? 0 : 1);
            }
            catch (Exception ex)
            {
                // After the dialog, Main returns normally without calling Environment.Exit.
                MessageBox.Show(String.Format("Exception {0} at {1}, {2}, {3}", ex.Message, ex.StackTrace, ex.InnerException, ex.Data), "VPdfAddSign", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
