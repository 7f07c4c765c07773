/*
 * Sets the default print settings for the device once and then exits. It loads the configuration,
 * maps the paper name to a DEVMODE paper code, and fills PrinterData with simplex, automatic bin,
 * portrait and the configured resolution. It then applies these settings at level 9 and then at
 * level 8.
 */
using System;
using System.Windows.Forms;


namespace vprtset
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Common.ConfigInit();
            bool returnValue = false;
            MyPrinterSettings mypr = new MyPrinterSettings();
            PrinterData PS = new PrinterData();
            String printerName;

            // The comparison is exact and case-sensitive, so any name other than "A4" or "Letter"
            // ends the program without changing the printer.
            if (Common.DefPapName.Equals("A4") == true)
            {
                PS.Size = Convert.ToInt32(MyPrinterSettings.PaperSize.DMPAPER_A4);
            }
            else
            {
                if (Common.DefPapName.Equals("Letter") == true)
                {
                    PS.Size = Convert.ToInt32(MyPrinterSettings.PaperSize.DMPAPER_LETTER);
                }
                else
                {
                    return;
                }
            }
             PS.Duplex = Convert.ToInt32(MyPrinterSettings.PageDuplex.DMDUP_SIMPLEX);
            PS.Source = Convert.ToInt32(MyPrinterSettings.PaperSource.DMBIN_AUTO);
            PS.Orientation = Convert.ToInt32(MyPrinterSettings.PageOrientation.DMORIENT_PORTRAIT);
            PS.Resolution = Common.iRes;
            // Any exception is swallowed. If the level 9 call throws, the level 8 call is skipped
            // and the program exits silently.
            try
            {

                printerName = vprtset.WinDLL.VpsGetDeviceName();

                // GetPrinterSettings opens level 9 with PRINTER_ACCESS_USE and level 8 with
                // PRINTER_ALL_ACCESS.
                returnValue = mypr.ChangePrinterSetting(printerName, PS, 9);
                returnValue = mypr.ChangePrinterSetting(printerName, PS, 8);
            }
            catch
            {
            }

        }
    }
}
