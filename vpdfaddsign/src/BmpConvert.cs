/*
 * Redraws a signature image onto a 24-bit RGB bitmap over white and saves it as PNG. ConvertTo24
 * must run before storePng, which disposes the bitmap. The saved path is kept in a static field
 * that all instances share, so the static DeleteSrcFile can later remove the last stored file.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace vpdfaddsign
{
    /// <summary>
    /// Converts the signature image to a 24-bit PNG that the PDF library draws.
    /// </summary>
    class BmpConvert
    {
        private static string sConvertedFile = "";

        private readonly string sSrcFile;
        private readonly string sPngFile;
        private Bitmap bmp24;

        public BmpConvert(string srcImage, string dstPng)
        {
            sSrcFile = srcImage;
            sPngFile = dstPng;
        }

        public void ConvertTo24()
        {
            using (Image src = Image.FromFile(sSrcFile))
            {
                bmp24 = new Bitmap(src.Width, src.Height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(bmp24))
                {
                    // A 24-bit format has no alpha, so clearing to white first makes transparent
                    // parts of the source come out white.
                    g.Clear(Color.White);
                    g.DrawImage(src, 0, 0, src.Width, src.Height);
                }
            }
        }

        public void storePng()
        {
            // The using disposes bmp24 after saving, so each conversion can be stored only once.
            using (bmp24)
                bmp24.Save(sPngFile, ImageFormat.Png);
            sConvertedFile = sPngFile;
        }

        /// <summary>Deletes the converted image once it is in the PDF.</summary>
        public static void DeleteSrcFile()
        {
            if (sConvertedFile != "" && File.Exists(sConvertedFile))
                File.Delete(sConvertedFile);
            // The path is cleared even when no file existed, so a second call does nothing.
            sConvertedFile = "";
        }
    }
}
