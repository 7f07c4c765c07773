/*
 * Builds a fixed-size dialog by hand in the constructor, with a PDF path box, a browse button, a
 * list of installed printers and a print button. Print copies the chosen path and printer into
 * Common's shared fields and then passes them to Common.VpsPrintPdf.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace vprintpdf
{
    /// <summary>
    /// The window of vprintpdf started without arguments: prints a PDF the user picks
    /// to a printer the user picks.
    /// </summary>
    public class Form1 : Form
    {
        internal TextBox txtPdfFile = new TextBox();
        internal Button btnBrowse = new Button();
        internal ComboBox cmbPrinters = new ComboBox();
        internal Button btnPrint = new Button();
        internal OpenFileDialog dlgOpenPdf = new OpenFileDialog();

        public Form1()
        {
            Text = "VPrint PDF";
            ClientSize = new Size(460, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;

            Controls.Add(new Label { Text = "PDF file:", Location = new Point(10, 15), AutoSize = true });
            txtPdfFile.SetBounds(80, 12, 280, 23);
            btnBrowse.Text = "Browse...";
            btnBrowse.SetBounds(370, 11, 80, 25);
            btnBrowse.Click += btnBrowse_Click;

            Controls.Add(new Label { Text = "Printer:", Location = new Point(10, 48), AutoSize = true });
            cmbPrinters.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPrinters.SetBounds(80, 45, 280, 23);
            foreach (string printer in PrinterSettings.InstalledPrinters)
                cmbPrinters.Items.Add(printer);
            // With no printers installed, the default printer is not looked up and nothing is
            // selected, which btnPrint_Click checks before printing.
            if (cmbPrinters.Items.Count > 0)
                cmbPrinters.SelectedItem = new PrinterSettings().PrinterName;

            btnPrint.Text = "Print";
            btnPrint.SetBounds(370, 75, 80, 25);
            btnPrint.Click += btnPrint_Click;

            // The filter lists PDF files first, with an all-files choice as the second entry.
            dlgOpenPdf.Filter = "PDF files (*.pdf)|*.pdf|All files (*.*)|*.*";
            Controls.AddRange(new Control[] { txtPdfFile, btnBrowse, cmbPrinters, btnPrint });
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Only OK replaces the path, so cancelling keeps whatever was typed.
            if (dlgOpenPdf.ShowDialog(this) == DialogResult.OK)
                txtPdfFile.Text = dlgOpenPdf.FileName;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Without a selected printer, nothing is printed and no message is shown.
            if (cmbPrinters.SelectedItem == null)
                return;
            // The path text is not checked here, so an empty or mistyped path goes on to
            // Common.VpsPrintPdf unchanged.
            Common.sPdfFile = txtPdfFile.Text;
            Common.sPrinter = cmbPrinters.SelectedItem.ToString();
            Common.VpsPrintPdf(Common.sPdfFile, Common.sPrinter);
        }
    }
}
