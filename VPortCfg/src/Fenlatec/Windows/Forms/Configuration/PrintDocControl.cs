/*
 * Shows and edits the quick-print settings: printer, paper type, resolution, copies, PDF print
 * program and several printing flags. Values are read from static fields on Common and written
 * back to them. The constructor fills the lists from the installed printers and the stored values
 * while bInit holds back the change handlers. Restore reselects the stored values and clears the
 * pending-change state. Apply copies the controls into Common and then checks the settings against
 * each other, showing a message and setting Common.WereErrors for each conflict. Each change
 * handler marks Common.WereChanges and enables the host form's Apply and Restore buttons.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Configuration;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// Configuration page for quick printing, hosted by the configuration form that Common.theForm
	/// exposes.
	/// </summary>
	public class PrintDocControl : Fenlatec.Windows.Forms.ConfigurationBaseControl
	{
		private System.Windows.Forms.Label m_databaseL;
		private System.Windows.Forms.ContextMenu m_mainContextMenu;
		private System.Windows.Forms.MenuItem m_reloadCM;
		private System.Windows.Forms.MenuItem m_saveCM;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox cmbPaperType;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cmbPrinters;
		private System.Windows.Forms.MenuItem m_persistCM;
		private System.Windows.Forms.ComboBox cmbResolution;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// True while the constructor is filling controls; every change handler returns at once
		/// while it is set, so filling the lists programmatically does not count as a user edit.
		/// </summary>
		private bool bInit;
		private System.Windows.Forms.NumericUpDown numEB;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnPdfBrowse;
		private System.Windows.Forms.TextBox tbPdfPrint;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Set only when a real printer was selected, printer checking is not turned off, the
		/// Windows default is not used, and PrinterSettings.IsValid holds; only then are paper
		/// sizes and resolutions read from the device.
		/// </summary>
		private bool bIsPrinterValid = false;
		private System.Windows.Forms.CheckBox chkWinDefPrt;
		private System.Windows.Forms.CheckBox chkDisCheck;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox chkUseSrcPdf;
		private Label label5;
		private CheckBox chkUseHrtImg;
		private CheckBox chkPrintSel;
		private System.ComponentModel.Container components = null;
		private object cmbPrintersKeep = 0;

		public PrintDocControl(string configName)
			: base(configName)
		{
			try
			{
				bInit = true;
				InitializeComponent();

				int i, j;
				string s;

				System.Drawing.Printing.PrinterResolutionKind PrintResDef = System.Drawing.Printing.PrinterResolutionKind.High;
				System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
				System.Drawing.Printing.PrinterSettings ps = new System.Drawing.Printing.PrinterSettings();

				j=-1;
				try
				{
					// An empty stored paper name means the default printer is asked for its paper;
					// if that call throws or yields an empty name, "A4" is used.
					if (Common.sPaperName.Length == 0)
					{
						Common.myDial.Text = "VPort Configuration: Getting paper size of default printer...";
						s = pd.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
					}
					else s = Common.sPaperName;
				}
				catch
				{
					s = "A4";
				}
				if (s.Length == 0) s = "A4";
				// The printer's default resolution kind is only needed when no resolution string
				// was stored; otherwise PrintResDef keeps High.
				if (Common.sPrintRes.Length == 0)
				{
					Common.myDial.Text = "VPort Configuration: Getting resolution of default printer...";
					try
					{
						PrintResDef = pd.PrinterSettings.DefaultPageSettings.PrinterResolution.Kind;
					}
					catch
					{
						PrintResDef = System.Drawing.Printing.PrinterResolutionKind.High;
					}
				}

				if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0)
				{
					cmbPrinters.Items.Add("None");
					// j acts as a found flag: it becomes 1 when the stored name is "None" or
					// matches an installed printer, and only then is the stored name selected.
					if (Common.sPrinterName.Equals("None")) j=1;
					foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
					{
						cmbPrinters.Items.Add(printer);
						if (printer == Common.sPrinterName) j=1;
					}
					if (j == 1) cmbPrinters.SelectedItem = Common.sPrinterName;
					else
					{
						string sDefPrinter = DefaultPrinterName();
						sDefPrinter = null;
						if (sDefPrinter != null) cmbPrinters.SelectedItem = sDefPrinter;
						else cmbPrinters.SelectedItem = "None";
						// The stored printer was not found, so the fallback selection differs from
						// the stored settings; marking changes and bolding the label makes the
						// user confirm it with Apply.
						Common.WereChanges = true;
                        m_databaseL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.00F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
                        Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
                        Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
                    }
				}
				else
				{
					cmbPrinters.Items.Add("None");
					cmbPrinters.SelectedItem = "None";
				}

				cmbPrintersKeep = cmbPrinters.SelectedItem;

				tbPdfPrint.Text = Common.PDFPrint;
				System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();
				if (!cmbPrinters.SelectedItem.Equals("None")) printerSettings.PrinterName = cmbPrinters.SelectedItem.ToString();
				Common.myDial.Text = "VPort Configuration: Checking current printer for Quick Print...";
				// Paper sizes come from the device only when it passed every check; otherwise A4
				// and Letter are offered so the list is never empty.
				if ((!(cmbPrinters.SelectedItem.Equals("None") || Common.bDefPrinter || Common.bDontCheckPrt))
					&& (printerSettings.IsValid))
				{
					bIsPrinterValid = true;
					foreach (System.Drawing.Printing.PaperSize paperSize in printerSettings.PaperSizes)
					{
						// Drops sizes whose Kind value is not a named PaperKind member, which
						// keeps printer-specific sizes out of the list.
						if (System.Enum.IsDefined(paperSize.Kind.GetType(), paperSize.Kind))
						{
							cmbPaperType.Items.Add(paperSize.PaperName);
						}
					}
					if (cmbPaperType.Items.Count == 0)
					{
						cmbPaperType.Items.Add("A4");
						cmbPaperType.Items.Add("Letter");
					}
					if (Common.sPaperName.Length > 0)
					{
						cmbPaperType.SelectedItem = Common.sPaperName;
					}
					else cmbPaperType.SelectedItem = s;
				}
				else
				{
					cmbPaperType.Items.Add("A4");
					cmbPaperType.Items.Add("Letter");
					if (Common.sPaperName.Length > 0) cmbPaperType.SelectedItem = Common.sPaperName; else cmbPaperType.SelectedItem = s;
				}
				i = -1;
				j = 0;
				if (bIsPrinterValid)
				{
					// Picks the index of the matching resolution; with three resolutions and the
					// stored string equal to the second one's ToString(), i becomes 1. If several
					// match, the last one wins; if none does, i stays -1 and index 0 is selected.
					foreach (System.Drawing.Printing.PrinterResolution printerResolution in printerSettings.PrinterResolutions)
					{
						cmbResolution.Items.Add(printerResolution);
						if (Common.sPrintRes.Length > 0)
						{
							// Apply stores the selected item via Convert.ToString, which for a
							// PrinterResolution item is its ToString(), so the same text is
							// compared here.
							if (printerResolution.ToString() == Common.sPrintRes)
								i = j;
						}
						else
						{
							if (printerResolution.Kind == PrintResDef)
								i = j;
						}
						j++;
					}
					if (i != -1)
					{
						cmbResolution.SelectedIndex = i;
					}
					else
					{
						cmbResolution.SelectedIndex = 0;
					}
				}
				else
				{
					// With no device data these plain strings stand in as choices, and Apply
					// stores them as the resolution text.
					cmbResolution.Items.Add("PrinterResolution High");
					cmbResolution.Items.Add("PrinterResolution Medium");
					cmbResolution.Items.Add("PrinterResolution Low");
					cmbResolution.SelectedIndex = 0;
				}
				try
				{
					// A non-numeric count throws in Convert; a number below the control's Minimum
					// of 1 or above its Maximum throws on assignment; either way the count falls
					// back to 1.
					numEB.Value = System.Convert.ToInt32(Common.sNumCopies);
				}
				catch
				{
					numEB.Value = 1;
				}

				chkWinDefPrt.Checked = Common.bDefPrinter;
				chkUseSrcPdf.Checked = Common.bUseSrcPdf;
				chkUseHrtImg.Checked = Common.bUseHrtImg;
				chkDisCheck.Checked = Common.bDontCheckPrt;
				chkPrintSel.Checked = Common.bNoPrintSel;
				if (chkWinDefPrt.Checked)
				{
						cmbPrinters.Enabled = false;
				}
				else
				{
					cmbPrinters.Enabled = true;
				}
				// Administrators cannot change the printer selection, whatever the default-printer
				// checkbox says.
				if (Common.bIsAdmin) cmbPrinters.Enabled = false;
				bInit = false;
			}
			catch (Exception ex)
			{
				// Any failure while building the page is reported, and bInit is cleared so the
				// handlers still work on whatever was loaded.
				System.Windows.Forms.MessageBox.Show(string.Format("Exception '{0}' in module PrintDocControl", ex.Message));
				bInit = false;
			}
		}

		/// <summary>
		/// A newly created PrinterSettings holds the name of the current Windows default printer.
		/// </summary>
		private string DefaultPrinterName()
		{
			string result = null;
			result = new System.Drawing.Printing.PrinterSettings().PrinterName;
			return result;
		}

		/// <summary>
		/// Setting the controls below fires their change handlers, because bInit is not set here;
		/// the final steps clear WereChanges, disable the buttons and reset the label font, undoing
		/// what those handlers did.
		/// </summary>
		public override void Restore()
		{
			int i, j;
			string s;

			System.Drawing.Printing.PrinterResolutionKind PrintResDef = System.Drawing.Printing.PrinterResolutionKind.High;
			System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();

			// Without a stored printer name, the default printer's name from a new PrintDocument
			// is selected.
			if (Common.sPrinterName.Length > 0) cmbPrinters.SelectedItem = Common.sPrinterName; else cmbPrinters.SelectedItem = pd.PrinterSettings.PrinterName;
			try
			{
				s = pd.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
			}
			catch
			{
				s = "A4";
			}
			if (s.Length == 0) s = "A4";
			try
			{
				PrintResDef = pd.PrinterSettings.DefaultPageSettings.PrinterResolution.Kind;
			}
			catch
			{
				PrintResDef = System.Drawing.Printing.PrinterResolutionKind.High;
			}

			System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();
			if (cmbPrinters.SelectedItem != null && !cmbPrinters.SelectedItem.Equals("None")) printerSettings.PrinterName = cmbPrinters.SelectedItem.ToString();
			bIsPrinterValid = false;
			if ((!(printerSettings.PrinterName.Equals("None") || Common.bDefPrinter || Common.bDontCheckPrt))
				&& (printerSettings.IsValid))
			{
				bIsPrinterValid = true;
				if (Common.sPaperName.Length > 0) cmbPaperType.SelectedItem = Common.sPaperName; else cmbPaperType.SelectedItem = s;
			}
			i = -1;
			j = 0;
			if (bIsPrinterValid)
			{
				// Uses the same matching rule as the constructor, but only chooses an index among
				// the items already in cmbResolution.
				foreach (System.Drawing.Printing.PrinterResolution printerResolution in printerSettings.PrinterResolutions)
				{
					if (Common.sPrintRes.Length > 0)
					{
						if (printerResolution.ToString() == Common.sPrintRes)
							i = j;
					}
					else
					{
						if (printerResolution.Kind == PrintResDef)
							i = j;
					}
					j++;
				}
				if (i != -1) cmbResolution.SelectedIndex = i; else cmbResolution.SelectedIndex = 0;
			}
			try
			{
				numEB.Value = System.Convert.ToInt32(Common.sNumCopies);
			}
			catch
			{
				numEB.Value = 1;
			}
			tbPdfPrint.Text = Common.PDFPrint;
			chkWinDefPrt.Checked = Common.bDefPrinter;
			chkUseSrcPdf.Checked = Common.bUseSrcPdf;
			chkUseHrtImg.Checked = Common.bUseHrtImg;
			chkDisCheck.Checked = Common.bDontCheckPrt;
			chkPrintSel.Checked = Common.bNoPrintSel;
			if (chkWinDefPrt.Checked)
			{
				cmbPrinters.Enabled = false;
			}
			else
			{
				if (!Common.bIsAdmin) cmbPrinters.Enabled = true;
			}
			// This has to stay after every control update; otherwise handlers fired above would
			// leave the page marked as changed.
			Common.WereChanges = false;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;
			m_databaseL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.00F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
		}

		/// <summary>
		/// Values reach Common before any check runs, so the checks below read Common, and stored
		/// values are kept even when a check fails.
		/// </summary>
		public override void Apply()
		{
			Common.sPrinterName = System.Convert.ToString(cmbPrinters.SelectedItem);
			Common.sPaperName = System.Convert.ToString(cmbPaperType.SelectedItem);
			Common.sPrintRes = System.Convert.ToString(cmbResolution.SelectedItem);
			Common.sNumCopies = System.Convert.ToString(numEB.Value);
			Common.PDFPrint = tbPdfPrint.Text;
			Common.bDefPrinter = chkWinDefPrt.Checked;
			Common.bUseSrcPdf = chkUseSrcPdf.Checked;
			Common.bUseHrtImg = chkUseHrtImg.Checked;
			Common.bDontCheckPrt = chkDisCheck.Checked;
			Common.bNoPrintSel = chkPrintSel.Checked;

			// The device name reported by WinDLL.VpsGetDeviceName may not be the quick-print
			// printer unless the Windows default option is on.
			if (cmbPrinters.SelectedItem.Equals(WinDLL.VpsGetDeviceName()) && !Common.bDefPrinter)
			{
				System.Windows.Forms.MessageBox.Show(string.Format(
					"{0} can't be defined as default printer (see Quick print document tab). Otherwise this may cause endless loop.", WinDLL.VpsGetDeviceName()),
					"VPortCfg",
					MessageBoxButtons.OK, 
					MessageBoxIcon.Hand, 
					MessageBoxDefaultButton.Button1);
				Common.WereErrors = true;
			}
			// High-resolution images need auto-print enabled (Common.AgentPrintSav above zero).
			if (Common.bUseHrtImg)
			{
				if( Common.AgentPrintSav == 0 )
				{ 
					System.Windows.Forms.MessageBox.Show(
					"Use high-resolution image files for quality printing option will work only in case, when Auto-print after singing option in VPort Agent tab is checked. Unable to continue.",
						"VPortCfg",
						MessageBoxButtons.OK, 
						MessageBoxIcon.Hand, 
						MessageBoxDefaultButton.Button1);
					Common.WereErrors = true;				
				}
			}
			// With auto-print on, every print field must be filled in; a "None" printer is
			// accepted only with the Windows default option or for administrators.
			if (Common.AgentPrintSav > 0)
			{
				if ((Common.sPrinterName.Length == 0) || (Common.sPaperName.Length == 0) || (Common.sPrintRes.Length == 0) || (Common.sNumCopies.Length == 0))
				{
					System.Windows.Forms.MessageBox.Show(
						"One or more empty fields found in Print document configuration screen. Unable to continue.",
						"VPortCfg",
						MessageBoxButtons.OK, 
						MessageBoxIcon.Hand, 
						MessageBoxDefaultButton.Button1);
					Common.WereErrors = true;
				}
				else if (Common.sPrinterName.Equals("None") && !Common.bDefPrinter && !(Common.bIsAdmin))
				{
					System.Windows.Forms.MessageBox.Show(
						"Select valid printer in Print document configuration screen, when Auto-print after signing is defined.",
						"VPortCfg",
						MessageBoxButtons.OK, 
						MessageBoxIcon.Hand, 
						MessageBoxDefaultButton.Button1);
					Common.WereErrors = true;
				}
				if (Common.sDocType.Equals("PDF") && Common.AgentPrintSav > 0)
				{
					// An empty PDF print program becomes the full path of vprintpdf.exe in the
					// application folder if that file exists, or else the bare file name.
					if( Common.PDFPrint.Length == 0 )
					{
						string sPrtPdf = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vprintpdf.exe");
						FileInfo fiPrtPdf = new FileInfo(sPrtPdf);
						if( fiPrtPdf.Exists )
						{
							Common.PDFPrint = sPrtPdf;
						}
						else
						{
							Common.PDFPrint = "vprintpdf.exe";
						}
					}
				}
			}
			// Regular weight marks the printer label as no longer holding unapplied edits.
			m_databaseL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.00F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_databaseL = new System.Windows.Forms.Label();
            this.m_mainContextMenu = new System.Windows.Forms.ContextMenu();
            this.m_reloadCM = new System.Windows.Forms.MenuItem();
            this.m_saveCM = new System.Windows.Forms.MenuItem();
            this.m_persistCM = new System.Windows.Forms.MenuItem();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkUseHrtImg = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.chkUseSrcPdf = new System.Windows.Forms.CheckBox();
            this.chkDisCheck = new System.Windows.Forms.CheckBox();
            this.chkWinDefPrt = new System.Windows.Forms.CheckBox();
            this.btnPdfBrowse = new System.Windows.Forms.Button();
            this.tbPdfPrint = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numEB = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbResolution = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbPaperType = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbPrinters = new System.Windows.Forms.ComboBox();
            this.chkPrintSel = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEB)).BeginInit();
            this.SuspendLayout();
            // 
            // m_databaseL
            // 
            this.m_databaseL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.00F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
            this.m_databaseL.Location = new System.Drawing.Point(6, 51);
            this.m_databaseL.Name = "m_databaseL";
            this.m_databaseL.Size = new System.Drawing.Size(100, 16);
            this.m_databaseL.TabIndex = 0;
            this.m_databaseL.Text = "Select printer";
            // 
            // m_mainContextMenu
            // 
            this.m_mainContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.m_reloadCM,
            this.m_saveCM,
            this.m_persistCM});
            // 
            // m_reloadCM
            // 
            this.m_reloadCM.Index = 0;
            this.m_reloadCM.Text = "Reload";
            // 
            // m_saveCM
            // 
            this.m_saveCM.Index = 1;
            this.m_saveCM.Text = "Save";
            // 
            // m_persistCM
            // 
            this.m_persistCM.Index = 2;
            this.m_persistCM.Text = "Persist";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkPrintSel);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.chkUseHrtImg);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.chkUseSrcPdf);
            this.groupBox2.Controls.Add(this.chkDisCheck);
            this.groupBox2.Controls.Add(this.chkWinDefPrt);
            this.groupBox2.Controls.Add(this.btnPdfBrowse);
            this.groupBox2.Controls.Add(this.tbPdfPrint);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.numEB);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbResolution);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cmbPaperType);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmbPrinters);
            this.groupBox2.Controls.Add(this.m_databaseL);
            this.groupBox2.Location = new System.Drawing.Point(12, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(613, 360);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Printer for quick printing";
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label5.Location = new System.Drawing.Point(275, 259);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(324, 45);
            this.label5.TabIndex = 18;
            this.label5.Text = "requires setting 300 DPI in VPrint properties, see VPrint configuration screen.";
            // 
            // chkUseHrtImg
            // 
            this.chkUseHrtImg.AutoSize = true;
            this.chkUseHrtImg.Location = new System.Drawing.Point(9, 258);
            this.chkUseHrtImg.Name = "chkUseHrtImg";
            this.chkUseHrtImg.Size = new System.Drawing.Size(253, 17);
            this.chkUseHrtImg.TabIndex = 17;
            this.chkUseHrtImg.Text = "Use high-resolution image files for quality printing";
            this.chkUseHrtImg.UseVisualStyleBackColor = true;
            this.chkUseHrtImg.CheckedChanged += new System.EventHandler(this.chkUseHrtImg_CheckedChanged);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(275, 208);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(324, 45);
            this.label4.TabIndex = 16;
            this.label4.Text = "requires using of VpPdf2Tif for file conversion instead of printing. For example, " +
    "Folder Monitor feature can be used. See User Guide. Works only together with Sign" +
    "ature Wizard feature.";
            // 
            // chkUseSrcPdf
            // 
            this.chkUseSrcPdf.AutoSize = true;
            this.chkUseSrcPdf.Location = new System.Drawing.Point(9, 208);
            this.chkUseSrcPdf.Name = "chkUseSrcPdf";
            this.chkUseSrcPdf.Size = new System.Drawing.Size(205, 17);
            this.chkUseSrcPdf.TabIndex = 15;
            this.chkUseSrcPdf.Text = "Use source PDF file for quality printing";
            this.chkUseSrcPdf.UseVisualStyleBackColor = true;
            this.chkUseSrcPdf.CheckedChanged += new System.EventHandler(this.chkUseSrcPdf_CheckedChanged);
            // 
            // chkDisCheck
            // 
            this.chkDisCheck.AutoSize = true;
            this.chkDisCheck.Location = new System.Drawing.Point(9, 131);
            this.chkDisCheck.Name = "chkDisCheck";
            this.chkDisCheck.Size = new System.Drawing.Size(367, 17);
            this.chkDisCheck.TabIndex = 14;
            this.chkDisCheck.Text = "Disable printer checking on configuration startup ( if this takes long time )";
            this.chkDisCheck.UseVisualStyleBackColor = true;
            // 
            // chkWinDefPrt
            // 
            this.chkWinDefPrt.AutoSize = true;
            this.chkWinDefPrt.Location = new System.Drawing.Point(9, 25);
            this.chkWinDefPrt.Name = "chkWinDefPrt";
            this.chkWinDefPrt.Size = new System.Drawing.Size(195, 17);
            this.chkWinDefPrt.TabIndex = 13;
            this.chkWinDefPrt.Text = "Use current default Windows printer";
            this.chkWinDefPrt.UseVisualStyleBackColor = true;
            this.chkWinDefPrt.CheckedChanged += new System.EventHandler(this.chkWinDefPrt_CheckedChanged);
            // 
            // btnPdfBrowse
            // 
            this.btnPdfBrowse.Location = new System.Drawing.Point(524, 175);
            this.btnPdfBrowse.Name = "btnPdfBrowse";
            this.btnPdfBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnPdfBrowse.TabIndex = 12;
            this.btnPdfBrowse.Text = "Browse";
            this.btnPdfBrowse.UseVisualStyleBackColor = true;
            this.btnPdfBrowse.Click += new System.EventHandler(this.btnPdfBrowse_Click);
            // 
            // tbPdfPrint
            // 
            this.tbPdfPrint.Location = new System.Drawing.Point(135, 178);
            this.tbPdfPrint.Name = "tbPdfPrint";
            this.tbPdfPrint.Size = new System.Drawing.Size(382, 20);
            this.tbPdfPrint.TabIndex = 11;
            this.tbPdfPrint.TextChanged += new System.EventHandler(this.tbPdfPrint_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 182);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "PDF print program";
            // 
            // numEB
            // 
            this.numEB.Location = new System.Drawing.Point(524, 51);
            this.numEB.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numEB.Name = "numEB";
            this.numEB.Size = new System.Drawing.Size(53, 20);
            this.numEB.TabIndex = 9;
            this.numEB.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numEB.ValueChanged += new System.EventHandler(this.numEB_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(426, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Number of copies:";
            // 
            // cmbResolution
            // 
            this.cmbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolution.FormattingEnabled = true;
            this.cmbResolution.Location = new System.Drawing.Point(135, 104);
            this.cmbResolution.Name = "cmbResolution";
            this.cmbResolution.Size = new System.Drawing.Size(190, 21);
            this.cmbResolution.TabIndex = 5;
            this.cmbResolution.SelectedIndexChanged += new System.EventHandler(this.cmbResolution_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.00F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
            this.label1.Location = new System.Drawing.Point(6, 104);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 19);
            this.label1.TabIndex = 4;
            this.label1.Text = "Print resolution";
            // 
            // cmbPaperType
            // 
            this.cmbPaperType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPaperType.FormattingEnabled = true;
            this.cmbPaperType.Location = new System.Drawing.Point(135, 77);
            this.cmbPaperType.Name = "cmbPaperType";
            this.cmbPaperType.Size = new System.Drawing.Size(121, 21);
            this.cmbPaperType.TabIndex = 3;
            this.cmbPaperType.SelectedIndexChanged += new System.EventHandler(this.cmbPaperType_SelectedIndexChanged);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.00F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
            this.label6.Location = new System.Drawing.Point(6, 76);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 19);
            this.label6.TabIndex = 2;
            this.label6.Text = "Paper type";
            // 
            // cmbPrinters
            // 
            this.cmbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrinters.FormattingEnabled = true;
            this.cmbPrinters.Location = new System.Drawing.Point(135, 51);
            this.cmbPrinters.Name = "cmbPrinters";
            this.cmbPrinters.Size = new System.Drawing.Size(191, 21);
            this.cmbPrinters.TabIndex = 1;
            this.cmbPrinters.SelectedIndexChanged += new System.EventHandler(this.cmbPrinters_SelectedIndexChanged);
            // 
            // chkPrintSel
            // 
            this.chkPrintSel.AutoSize = true;
            this.chkPrintSel.Location = new System.Drawing.Point(9, 306);
            this.chkPrintSel.Name = "chkPrintSel";
            this.chkPrintSel.Size = new System.Drawing.Size(277, 17);
            this.chkPrintSel.TabIndex = 19;
            this.chkPrintSel.Text = "Don\'t print signed documents with NOPRINT in name";
            this.chkPrintSel.UseVisualStyleBackColor = true;
            this.chkPrintSel.CheckedChanged += new System.EventHandler(this.chkPrintSel_CheckedChanged);
            // 
            // PrintDocControl
            // 
            this.Controls.Add(this.groupBox2);
            this.Name = "PrintDocControl";
            this.Size = new System.Drawing.Size(639, 400);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEB)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Unlike the other handlers, this one also bolds the printer label to show that the
		/// selection is unapplied.
		/// </summary>
		private void cmbPrinters_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
			m_databaseL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.00F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
		}

		private void cmbPaperType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void cmbResolution_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void cmbOrient_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void numEB_ValueChanged(object sender, System.EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void btnPdfBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog Dialog = new OpenFileDialog();    // Create a navigation dialog box
			// Starts the dialog at the stored program's file and folder; this reads
			// Common.PDFPrint, not the text box, so unapplied edits are not used.
			if (Common.PDFPrint.Length > 0)
			{
				Dialog.FileName = Common.PDFPrint;
				FileInfo fi = new FileInfo(Common.PDFPrint);
				Dialog.InitialDirectory = System.Convert.ToString(fi.Directory);
			}
			try
			{
				Dialog.Title = "Define PDF print program";       // Title for the browse dialog box    
				// A chosen file is written to the text box, whose TextChanged handler then marks
				// the page as changed; exceptions from the dialog are swallowed.
				if (Dialog.ShowDialog() == DialogResult.OK)
				{
					tbPdfPrint.Text = Dialog.FileName;
				}
			}
			catch
			{
			}
		}

		private void tbPdfPrint_TextChanged(object sender, EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkWinDefPrt_CheckedChanged(object sender, EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
			// Using the Windows default printer makes the printer list irrelevant, so it is
			// disabled; it is enabled again only for non-administrators.
			if (chkWinDefPrt.Checked)
			{
				cmbPrinters.Enabled = false;
			}
			else
			{
				if (!Common.bIsAdmin) cmbPrinters.Enabled = true;
			}
		}

		private void chkUseSrcPdf_CheckedChanged(object sender, EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
			// Source PDF and high-resolution images are exclusive; unchecking the other box fires
			// its handler, which sees it unchecked and stops, so there is no loop.
			if (chkUseSrcPdf.Checked)
			{
				chkUseHrtImg.Checked = false;
			}
		}

		private void chkUseHrtImg_CheckedChanged(object sender, EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
			// Mirror of the source PDF rule: checking this box clears the source PDF option.
			if (chkUseHrtImg.Checked)
			{
				chkUseSrcPdf.Checked = false;
			}
		}

		private void chkPrintSel_CheckedChanged(object sender, EventArgs e)
		{
			if (bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
			if (chkUseHrtImg.Checked)
			{
				chkUseSrcPdf.Checked = false;
			}
		}
	}
}
