/*
 * Lets the user pick a TIFF file from disk, loads it into memory as a multipage FreeImage bitmap,
 * and also prints a page, hands the file to an external sender program, and validates it through a
 * native call. btnLoadFile_Click saves the chosen folder to settings and then calls
 * LoadFileToMemory. That method sets fmb, fiStream, fbmp, fibSave, iPage and iOfPages for the page
 * display, after which LoadImageFile(0) and CountRequiredSizeAndShow run. ImageFileName links the
 * loader, the sender and the validator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Diagnostics;


using FreeImageAPI;
using VR.PrintPreview;

namespace VpDocMon
{
    public partial class MainForm : Form, IMessageFilter
    {
        /// <summary>
        /// Memory handle returned by LoadMultiBitmapFromStream; it stays Zero until a file has been
        /// loaded.
        /// </summary>
        FIMEMORY fiStream = FIMEMORY.Zero;
        FIBITMAP fbmp;
        /// <summary>
        /// Multipage bitmap of the loaded file; fbmp is the page locked from it.
        /// </summary>
        FIMULTIBITMAP fmb;
        /// <summary>
        /// Folder of the last opened file, used as the dialog's start folder and saved in the
        /// application settings.
        /// </summary>
        string sInitFolder;
        private System.Windows.Forms.Button btnLoadFile;
        private System.Windows.Forms.Button btnSendToVPad;
        private System.Windows.Forms.Button btnValidate;

        /// <summary>
        /// Takes the image format from the file name's extension and ends the process with exit
        /// code -4 or -5 if the image cannot be stored or read.
        /// </summary>
        private void LoadFileToMemory()
        {
            FileStream fs;
            FREE_IMAGE_FORMAT MyFormat = FreeImage.GetFIFFromFilename(ImageFileName);
            fs = new FileStream(ImageFileName, FileMode.Open, FileAccess.Read);
            if (fs == null)
            {
                MessageBox.Show(string.Format("Unable to load image file {0}. Unable to continue.", ImageFileName));
                System.Environment.Exit(-3);
            }
            fmb = FreeImage.LoadMultiBitmapFromStream(fs, MyFormat, FREE_IMAGE_LOAD_FLAGS.DEFAULT, out fiStream);
            // The file stream is closed once the load returns, so later page access goes through
            // fmb rather than the file.
            fs.Close();
            if (fmb.IsNull)
            {
                MessageBox.Show(string.Format("Unable to store image file {0} to memory. Unable to continue.", ImageFileName));
                System.Environment.Exit(-4);
            }

            FREE_IMAGE_FORMAT FT;
            FT = FreeImage.GetFileTypeFromMemory(fiStream, 0);

            iPage = 0;
            // Page 0 stays locked while its bitmap is copied into fibSave, and iOfPages records
            // how many pages the file has.
            fbmp = FreeImage.LockPage(fmb, iPage);
            fibSave = new FreeImageBitmap(FreeImage.GetBitmap(fbmp));
            iOfPages = FreeImage.GetPageCount(fmb);
            if (fibSave == null)
            {
                MessageBox.Show(string.Format("Unable to load image file {0} from memory. Unable to continue.", ImageFileName));
                System.Environment.Exit(-5);
            }

        }

        private void btnLoadFile_Click(object sender, EventArgs e)
        {
            FreeImageBitmap temBitmap1 = null;
            FreeImageBitmap temBitmap2 = null;
            WinDLL.VpsPutMessage(WinDLL.LVInfo, DateTime.Now.ToString() + " btnOpen_Click entry");
            ofd.InitialDirectory = sInitFolder;

            ofd.Filter = "Document Files|*.tif";
            ofd.Title = "Select a Document File";

            FreeImageBitmap myBitmap;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                ImageFileName = ofd.FileName;
                // Marks the current image as coming from a disk file.
                Common.bLoadFromFile = true;
                System.IO.FileInfo FI = new System.IO.FileInfo(ImageFileName);
                sInitFolder=FI.Directory.FullName;
                Properties.Settings.Default.InitFolder = sInitFolder;
                // Saving here means the next session opens the dialog in the same folder.
                Properties.Settings.Default.Save();
                LoadFileToMemory();
                iPageNum = 0;
                LoadImageFile(0);
                CountRequiredSizeAndShow();

            }

        }

        /// <summary>
        /// Loads sTempFile, turns the drawing by -90 degrees, and draws SrcRectangle into
        /// DestRectangle, sized to the page's visible clip bounds. HasMorePages is false, so each
        /// print job is one page. bEndOfPrint is set once iCurPagePrint reaches PageCountPrint.
        /// </summary>
        private void Doc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font AmountFont = new Font("Arial", 30);
            Image image = new Bitmap(sTempFile);
            MessageBox.Show(string.Format("Print image saved as file {0}", sTempFile));
            float height = AmountFont.GetHeight(e.Graphics);
            DestRectangle.Size = e.Graphics.VisibleClipBounds.Size.ToSize();
            e.Graphics.RotateTransform(-90);
            e.Graphics.DrawImage(image, DestRectangle, SrcRectangle, GraphicsUnit.Pixel);
            // Disposing releases the bitmap's hold on sTempFile.
            image.Dispose();
            iCurPagePrint++;

            e.HasMorePages = false;
            if (iCurPagePrint >= PageCountPrint) bEndOfPrint = true;
        }

        private void btnSendToVPad_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                string sExeName = "";
                string sArgs = "";
                string sMyFolder = Convert.ToString(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\VPSign", "ExePath", ""));
                // Adds a trailing separator when needed, so a folder value without one still joins
                // correctly with the executable name.
                if (sMyFolder[sMyFolder.Length - 1] != Path.DirectorySeparatorChar) sMyFolder += Path.DirectorySeparatorChar;
                sExeName = sMyFolder + "VpSendFile.exe";
                // Quotes keep a path that contains spaces as a single argument.
                sArgs = "\"" + ImageFileName + "\"";
                ProcessStartInfo psi = new ProcessStartInfo(sExeName, sArgs);
                Process.Start(psi);
            }
            catch
            {
                ;
            }
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            int iRes;
            string sMessage;

            // An empty ImageFileName means no document has been loaded.
            if (ImageFileName.Length == 0)
                MessageBox.Show("No document is loaded. Nothing to validate.", "VpDocView", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                iRes = WinDLL.ValidateFile(ImageFileName, out sMessage);
                // A result of 0 shows sMessage as information; any other value shows it as an
                // error.
                if (iRes == 0)
                    MessageBox.Show(sMessage, "VPSign Document Viewer", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(sMessage, "VPSign Document Viewer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

     }
}
