/*
 * Provides a settings page, hosted by a configuration form, for virtual-printer options kept as
 * static fields on Configuration.Common. Both constructors copy the stored values into the
 * controls while bInit is set, so no change is recorded during loading. After that, each change
 * handler sets Common.WereChanges and enables the host form's Apply and Restore buttons. Apply
 * writes the controls back, with checkboxes stored as "1"/"0" strings, and Restore reloads them
 * and clears the change state. Paper and resolution edits raise flags, so Apply reminds the user
 * to run the setup buttons, which start VPrintCfg.exe and refuse to run while unapplied changes
 * remain.
 */
namespace Fenlatec.Windows.Forms.Configuration
{
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net.NetworkInformation;

	public class VPrinterControl: Fenlatec.Windows.Forms.ConfigurationBaseControl
    {
		private Label m_serverL;
		private ContextMenu m_mainContextMenu;
		private MenuItem	m_reloadCM;
		private MenuItem	m_saveCM;
		private Container	components = null;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox tbPaperWidth;
        private Label label3;
        private Label label2;
        private Label label5;
        private Label label4;
        private TextBox tbPaperHeight;
        private Label label10;
        private Label label9;
        private Label label8;
        private Button btnSetupPaper;
        private Button btnSetPrt;
        private ComboBox cmbPrintRes;
        private MenuItem m_persistCM;
        /// <summary>
        /// True while a constructor fills the controls. Every change handler returns at once while
        /// it is set, so loading stored values does not mark the page as changed.
        /// </summary>
        private bool bInit;
        /// <summary>
        /// Set when width or height text is edited, and cleared by Apply after it shows the "Setup
        /// Paper" reminder.
        /// </summary>
        private bool bSetupPaper = false;
        /// <summary>
        /// Set when the resolution selection changes, and cleared by Apply after it shows the
        /// "Setup Printer" reminder.
        /// </summary>
        private bool bSetupRes = false;
        private GroupBox grpSyletorInt;
        private CheckBox chkKeepOrg;
        private TextBox txtFileExt;
        private Label label6;
        private TextBox tbPagePerDoc;
        private Label label7;
        private Label label11;
        private ComboBox cmbPaperType;
        private Label label12;
        private CheckBox chkAutoRotate;
        private CheckBox chkTxtConvert;
        private CheckBox chkKeepTemp;
        private CheckBox chkLzwPred;
        private CheckBox chkVPrintTemp;
        private CheckBox chkSharpness;
        private CheckBox chkMargFit;
        private CheckBox chkKeepLand;
        private TextBox tbZoom;
        private Label label13;
        private Label label14;

		/// <summary>
		/// The named constructor rebuilds both drop-down lists in code instead of using the
		/// designer items. Entry 0 of the paper list is whatever WinDLL.VpsGetDeviceName returns.
		/// </summary>
		public VPrinterControl(string configName)
			: base(configName)
		{
            bInit = true;
			InitializeComponent();
            cmbPaperType.Items.Clear();
            cmbPaperType.Items.Add(global::Configuration.WinDLL.VpsGetDeviceName());
            cmbPaperType.Items.Add("A4");
            cmbPaperType.Items.Add("Letter");
            cmbPaperType.Items.Add("Custom");
            cmbPrintRes.Items.Clear();
            cmbPrintRes.Items.Add("100x100");
            cmbPrintRes.Items.Add("150x150");
            cmbPrintRes.Items.Add("200x200");
            cmbPrintRes.Items.Add("300x300");
            cmbPrintRes.Items.Add("600x600");
            // The stored string must match an entry exactly, for example "300x300". Otherwise no
            // resolution is selected.
            cmbPrintRes.SelectedItem = global::Configuration.Common.VPrintRes;
            tbZoom.Text = global::Configuration.Common.VPrintZoom;
            cmbPaperType.SelectedItem = global::Configuration.Common.VPrintPaperType;
            // Only the exact string "1" counts as checked. Any other stored value, including "0"
            // or an empty string, leaves the box clear.
            chkAutoRotate.Checked = global::Configuration.Common.VPrintRotate.Equals("1");
            chkKeepLand.Checked = global::Configuration.Common.VPrintKeepLand.Equals("1");

            chkSharpness.Checked = global::Configuration.Common.VPrintSharp.Equals("1");
            chkMargFit.Checked = global::Configuration.Common.VPrintFit.Equals("1");
            // Fit is only available with sharpness on. When sharpness is off, the stored fit value
            // is overridden to unchecked, so a later Apply saves "0".
            if (chkSharpness.Checked == true)
                chkMargFit.Enabled = true;
            else
            {
                chkMargFit.Enabled = false;
                chkMargFit.Checked = false;
            }
            chkTxtConvert.Checked = global::Configuration.Common.VPrintConvert.Equals("1");
            chkLzwPred.Checked = global::Configuration.Common.VPrintAndrComp.Equals("1");
            chkKeepTemp.Checked = global::Configuration.Common.VPrintKeepTemp.Equals("1");
            chkVPrintTemp.Checked = global::Configuration.Common.VPrintTempInbox.Equals("1");

            // A stored paper type that matches no list entry leaves SelectedItem null. The
            // device-name entry is then selected and written back to Common, so the check on the
            // next line has a value.
            if (cmbPaperType.SelectedItem == null)
            {
                cmbPaperType.SelectedItem = global::Configuration.WinDLL.VpsGetDeviceName();
                global::Configuration.Common.VPrintPaperType = cmbPaperType.SelectedItem.ToString();
            }
            // Preset paper types lock the size boxes and fill them from SetWidthHeight. Only
            // "Custom" shows the stored width and height and lets the user edit them.
            if (!cmbPaperType.SelectedItem.Equals("Custom"))
             {
                tbPaperHeight.Enabled = false;
                tbPaperWidth.Enabled = false;
                SetWidthHeight();
             }
             else
             {
                tbPaperHeight.Enabled = true;
                tbPaperWidth.Enabled = true;
                tbPaperWidth.Text = global::Configuration.Common.VPapWidth;
                tbPaperHeight.Text = global::Configuration.Common.VPapHeight;
             }
            tbPagePerDoc.Text = global::Configuration.Common.sPagePerDoc;
            chkKeepOrg.Checked = global::Configuration.Common.bKeepOrg;
            txtFileExt.Text = global::Configuration.Common.sOrgFileExt;
            bInit = false;
        }

        /// <summary>
        /// Fills the size boxes, in inches, from the selected paper type. For example, "A4" gives
        /// width 8.26 and height 11.68. The device-name entry is tested first, so it wins if the
        /// device name ever equals "A4" or "Letter". "Custom" matches no branch and leaves the
        /// boxes unchanged. It needs a non-null SelectedItem.
        /// </summary>
        private void SetWidthHeight()
        {
            if (cmbPaperType.SelectedItem.Equals(global::Configuration.WinDLL.VpsGetDeviceName()))
            {
                tbPaperHeight.Text = "11.32";
                tbPaperWidth.Text = "8.00";
            }
            else if (cmbPaperType.SelectedItem.Equals("A4"))
            {
                tbPaperHeight.Text = "11.68";
                tbPaperWidth.Text = "8.26";
            }
            else if (cmbPaperType.SelectedItem.Equals("Letter"))
            {
                tbPaperHeight.Text = "11.00";
                tbPaperWidth.Text = "8.50";
            }
        }

        /// <summary>
        /// The parameterless constructor keeps the designer's paper-type list. It loads width and
        /// height directly, without locking the boxes or applying presets. It does not load pages
        /// per document or the high-resolution options.
        /// </summary>
        public VPrinterControl()
		{
            bInit = true;
			InitializeComponent();
            cmbPrintRes.Items.Clear();
            cmbPrintRes.Items.Add("100x100");
            cmbPrintRes.Items.Add("150x150");
            cmbPrintRes.Items.Add("200x200");
            cmbPrintRes.Items.Add("300x300");
            cmbPrintRes.Items.Add("600x600");
            cmbPrintRes.SelectedItem = global::Configuration.Common.VPrintRes;
            tbZoom.Text = global::Configuration.Common.VPrintZoom;
            // In this constructor, any stored rotate value that begins with "1" counts as checked.
            // The other constructor and Restore use exact equality.
            chkAutoRotate.Checked = global::Configuration.Common.VPrintRotate.StartsWith("1");
            chkKeepLand.Checked = global::Configuration.Common.VPrintKeepLand.Equals("1");

            chkSharpness.Checked = global::Configuration.Common.VPrintSharp.Equals("1");
            chkMargFit.Checked = global::Configuration.Common.VPrintFit.Equals("1");
            if (chkSharpness.Checked == true)
                chkMargFit.Enabled = true;
            else
            {
                chkMargFit.Enabled = false;
                chkMargFit.Checked = false;
            }
            chkTxtConvert.Checked = global::Configuration.Common.VPrintConvert.Equals("1");
            chkLzwPred.Checked = global::Configuration.Common.VPrintAndrComp.Equals("1");
            chkKeepTemp.Checked = global::Configuration.Common.VPrintKeepTemp.Equals("1");
            chkVPrintTemp.Checked = global::Configuration.Common.VPrintTempInbox.Equals("1");

            cmbPaperType.SelectedItem = global::Configuration.Common.VPrintPaperType ;
            tbPaperWidth.Text = global::Configuration.Common.VPapWidth;
            tbPaperHeight.Text = global::Configuration.Common.VPapHeight;
            bInit = false;
		}
		
		/// <summary>
		/// Reloads every control from Common. bInit stays false here, so each assignment fires its
		/// change handler, and those handlers set WereChanges and enable the buttons. The reset of
		/// WereChanges and of both buttons therefore has to stay at the end of the method.
		/// </summary>
		override public void Restore()
		{
            cmbPrintRes.SelectedItem = global::Configuration.Common.VPrintRes;
            // Selecting a preset here lets the handler overwrite the size boxes. The stored width
            // and height assigned just after then replace those preset values.
            cmbPaperType.SelectedItem = global::Configuration.Common.VPrintPaperType;
            tbZoom.Text = global::Configuration.Common.VPrintZoom;
            tbPaperWidth.Text = global::Configuration.Common.VPapWidth;
            tbPaperHeight.Text = global::Configuration.Common.VPapHeight;
            tbPagePerDoc.Text = global::Configuration.Common.sPagePerDoc;
            chkAutoRotate.Checked = global::Configuration.Common.VPrintRotate.Equals("1");
            chkKeepLand.Checked = global::Configuration.Common.VPrintKeepLand.Equals("1");
            chkSharpness.Checked = global::Configuration.Common.VPrintSharp.Equals("1");
            chkMargFit.Checked = global::Configuration.Common.VPrintFit.Equals("1");
            if (chkSharpness.Checked == true)
                chkMargFit.Enabled = true;
            else
            {
                chkMargFit.Enabled = false;
                chkMargFit.Checked = false;
            }
            chkTxtConvert.Checked = global::Configuration.Common.VPrintConvert.Equals("1");
            chkLzwPred.Checked = global::Configuration.Common.VPrintAndrComp.Equals("1");
            chkKeepTemp.Checked = global::Configuration.Common.VPrintKeepTemp.Equals("1");
            chkVPrintTemp.Checked = global::Configuration.Common.VPrintTempInbox.Equals("1");

            // This assignment can make chkKeepOrg's handler set the extension text to "HRT" or an
            // empty string. The stored extension is assigned afterwards, so it is the value that
            // remains.
            chkKeepOrg.Checked = global::Configuration.Common.bKeepOrg;
            txtFileExt.Text = global::Configuration.Common.sOrgFileExt;
            global::Configuration.Common.WereChanges = false;

            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;
        }
		
		/// <summary>
		/// Copies each control into Common as strings, with checkboxes as "1" or "0". All values
		/// are stored before validation, so an empty size is still saved and only WereErrors
		/// signals it. A null selection makes ToString throw. The catch reports that in a message
		/// box, and fields not yet written keep their old values.
		/// </summary>
		override public void Apply()
		{
			try
			{
                global::Configuration.Common.VPrintRes = cmbPrintRes.SelectedItem.ToString();
                global::Configuration.Common.VPrintPaperType = cmbPaperType.SelectedItem.ToString();
                global::Configuration.Common.VPrintRotate = chkAutoRotate.Checked == true ? "1" : "0";
                global::Configuration.Common.VPrintKeepLand = chkKeepLand.Checked == true ? "1" : "0";
                global::Configuration.Common.VPrintZoom = tbZoom.Text;
                global::Configuration.Common.VPrintSharp = chkSharpness.Checked == true ? "1" : "0";
                global::Configuration.Common.VPrintFit = chkMargFit.Checked == true ? "1" : "0";
                global::Configuration.Common.VPrintConvert = chkTxtConvert.Checked == true ? "1" : "0";
                global::Configuration.Common.VPrintAndrComp = chkLzwPred.Checked == true ? "1" : "0";
                global::Configuration.Common.VPrintKeepTemp = chkKeepTemp.Checked == true ? "1" : "0";
                global::Configuration.Common.VPrintTempInbox = chkVPrintTemp.Checked == true ? "1" : "0";
                global::Configuration.Common.VPapWidth = tbPaperWidth.Text;
                global::Configuration.Common.VPapHeight = tbPaperHeight.Text;
                global::Configuration.Common.sPagePerDoc = tbPagePerDoc.Text;
                global::Configuration.Common.bKeepOrg = chkKeepOrg.Checked;
                global::Configuration.Common.sOrgFileExt = txtFileExt.Text;
                
                // Only emptiness is checked. Text such as "abc" passes here unchanged.
                if (global::Configuration.Common.VPapHeight.Length == 0 || global::Configuration.Common.VPapWidth.Length == 0)
                {
                    MessageBox.Show("Incorrect paper size value. Unable to continue.", "VPortCfg", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    global::Configuration.Common.WereErrors = true;
                }

                // Each flag is cleared before its reminder is shown, so the reminder appears once
                // per batch of edits.
                if (bSetupPaper)
                {
                    bSetupPaper = false;
                    MessageBox.Show("Click Setup Paper button to apply changes to VPrint");
                }
                if (bSetupRes)
                {
                    bSetupRes = false;
                    MessageBox.Show("Click Setup Printer button to apply changes to VPrint");
                }
            }
			catch(Exception e)
			{
				MessageBox.Show(string.Format("Exception {0}, {1} at {2},{3}",e.Message,e.InnerException != null ? e.InnerException.Message : "",e.Source,e.StackTrace));
			}
		}

		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base class
		/// release the control itself.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_serverL = new System.Windows.Forms.Label();
            this.m_mainContextMenu = new System.Windows.Forms.ContextMenu();
            this.m_reloadCM = new System.Windows.Forms.MenuItem();
            this.m_saveCM = new System.Windows.Forms.MenuItem();
            this.m_persistCM = new System.Windows.Forms.MenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.tbZoom = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.chkKeepLand = new System.Windows.Forms.CheckBox();
            this.chkMargFit = new System.Windows.Forms.CheckBox();
            this.chkSharpness = new System.Windows.Forms.CheckBox();
            this.chkVPrintTemp = new System.Windows.Forms.CheckBox();
            this.chkLzwPred = new System.Windows.Forms.CheckBox();
            this.chkKeepTemp = new System.Windows.Forms.CheckBox();
            this.chkTxtConvert = new System.Windows.Forms.CheckBox();
            this.chkAutoRotate = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbPaperType = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbPagePerDoc = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.grpSyletorInt = new System.Windows.Forms.GroupBox();
            this.txtFileExt = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.chkKeepOrg = new System.Windows.Forms.CheckBox();
            this.cmbPrintRes = new System.Windows.Forms.ComboBox();
            this.btnSetPrt = new System.Windows.Forms.Button();
            this.btnSetupPaper = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbPaperHeight = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbPaperWidth = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.grpSyletorInt.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_serverL
            // 
            this.m_serverL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.m_serverL.Location = new System.Drawing.Point(6, 115);
            this.m_serverL.Name = "m_serverL";
            this.m_serverL.Size = new System.Drawing.Size(77, 19);
            this.m_serverL.TabIndex = 4;
            this.m_serverL.Text = "Paper width";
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.tbZoom);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.chkKeepLand);
            this.groupBox1.Controls.Add(this.chkMargFit);
            this.groupBox1.Controls.Add(this.chkSharpness);
            this.groupBox1.Controls.Add(this.chkVPrintTemp);
            this.groupBox1.Controls.Add(this.chkLzwPred);
            this.groupBox1.Controls.Add(this.chkKeepTemp);
            this.groupBox1.Controls.Add(this.chkTxtConvert);
            this.groupBox1.Controls.Add(this.chkAutoRotate);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.cmbPaperType);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.tbPagePerDoc);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.grpSyletorInt);
            this.groupBox1.Controls.Add(this.cmbPrintRes);
            this.groupBox1.Controls.Add(this.btnSetPrt);
            this.groupBox1.Controls.Add(this.btnSetupPaper);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.tbPaperHeight);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbPaperWidth);
            this.groupBox1.Controls.Add(this.m_serverL);
            this.groupBox1.Location = new System.Drawing.Point(12, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(609, 407);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "VPrinter";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(182, 280);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(15, 13);
            this.label14.TabIndex = 49;
            this.label14.Text = "%";
            // 
            // tbZoom
            // 
            this.tbZoom.Location = new System.Drawing.Point(110, 277);
            this.tbZoom.Name = "tbZoom";
            this.tbZoom.Size = new System.Drawing.Size(65, 20);
            this.tbZoom.TabIndex = 48;
            this.tbZoom.TextChanged += new System.EventHandler(this.tbZoom_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(7, 280);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(37, 13);
            this.label13.TabIndex = 47;
            this.label13.Text = "Zoom:";
            // 
            // chkKeepLand
            // 
            this.chkKeepLand.AutoSize = true;
            this.chkKeepLand.Location = new System.Drawing.Point(321, 103);
            this.chkKeepLand.Name = "chkKeepLand";
            this.chkKeepLand.Size = new System.Drawing.Size(130, 17);
            this.chkKeepLand.TabIndex = 46;
            this.chkKeepLand.Text = "Keep landscape page";
            this.chkKeepLand.UseVisualStyleBackColor = true;
            this.chkKeepLand.CheckedChanged += new System.EventHandler(this.chkKeepLand_CheckedChanged);
            // 
            // chkMargFit
            // 
            this.chkMargFit.AutoSize = true;
            this.chkMargFit.Location = new System.Drawing.Point(321, 246);
            this.chkMargFit.Name = "chkMargFit";
            this.chkMargFit.Size = new System.Drawing.Size(93, 17);
            this.chkMargFit.TabIndex = 45;
            this.chkMargFit.Text = "Fit screen size";
            this.chkMargFit.UseVisualStyleBackColor = true;
            this.chkMargFit.CheckedChanged += new System.EventHandler(this.chkMargFit_CheckedChanged);
            // 
            // chkSharpness
            // 
            this.chkSharpness.AutoSize = true;
            this.chkSharpness.Location = new System.Drawing.Point(7, 246);
            this.chkSharpness.Name = "chkSharpness";
            this.chkSharpness.Size = new System.Drawing.Size(168, 17);
            this.chkSharpness.TabIndex = 44;
            this.chkSharpness.Text = "Increase document sharpness";
            this.chkSharpness.UseVisualStyleBackColor = true;
            this.chkSharpness.CheckedChanged += new System.EventHandler(this.chkSharpness_CheckedChanged);
            // 
            // chkVPrintTemp
            // 
            this.chkVPrintTemp.AutoSize = true;
            this.chkVPrintTemp.Location = new System.Drawing.Point(321, 188);
            this.chkVPrintTemp.Name = "chkVPrintTemp";
            this.chkVPrintTemp.Size = new System.Drawing.Size(218, 17);
            this.chkVPrintTemp.TabIndex = 43;
            this.chkVPrintTemp.Text = "Create temporary folder under user InBox";
            this.chkVPrintTemp.UseVisualStyleBackColor = true;
            this.chkVPrintTemp.CheckedChanged += new System.EventHandler(this.chkVPrintTemp_CheckedChanged);
            // 
            // chkLzwPred
            // 
            this.chkLzwPred.AutoSize = true;
            this.chkLzwPred.Location = new System.Drawing.Point(321, 58);
            this.chkLzwPred.Name = "chkLzwPred";
            this.chkLzwPred.Size = new System.Drawing.Size(205, 17);
            this.chkLzwPred.TabIndex = 42;
            this.chkLzwPred.Text = "Android-compatible LZW compression";
            this.chkLzwPred.UseVisualStyleBackColor = true;
            this.chkLzwPred.CheckedChanged += new System.EventHandler(this.chkLzwPred_CheckedChanged);
            // 
            // chkKeepTemp
            // 
            this.chkKeepTemp.AutoSize = true;
            this.chkKeepTemp.Location = new System.Drawing.Point(321, 165);
            this.chkKeepTemp.Name = "chkKeepTemp";
            this.chkKeepTemp.Size = new System.Drawing.Size(189, 17);
            this.chkKeepTemp.TabIndex = 41;
            this.chkKeepTemp.Text = "Keep temporary files for debugging";
            this.chkKeepTemp.UseVisualStyleBackColor = true;
            this.chkKeepTemp.CheckedChanged += new System.EventHandler(this.chkKeepTemp_CheckedChanged);
            // 
            // chkTxtConvert
            // 
            this.chkTxtConvert.AutoSize = true;
            this.chkTxtConvert.Location = new System.Drawing.Point(321, 37);
            this.chkTxtConvert.Name = "chkTxtConvert";
            this.chkTxtConvert.Size = new System.Drawing.Size(162, 17);
            this.chkTxtConvert.TabIndex = 40;
            this.chkTxtConvert.Text = "Enable smart text conversion";
            this.chkTxtConvert.UseVisualStyleBackColor = true;
            this.chkTxtConvert.CheckedChanged += new System.EventHandler(this.chkTxtConvert_CheckedChanged);
            // 
            // chkAutoRotate
            // 
            this.chkAutoRotate.AutoSize = true;
            this.chkAutoRotate.Location = new System.Drawing.Point(321, 80);
            this.chkAutoRotate.Name = "chkAutoRotate";
            this.chkAutoRotate.Size = new System.Drawing.Size(105, 17);
            this.chkAutoRotate.TabIndex = 39;
            this.chkAutoRotate.Text = "Auto-rotate page";
            this.chkAutoRotate.UseVisualStyleBackColor = true;
            this.chkAutoRotate.CheckedChanged += new System.EventHandler(this.chkAutoRotate_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 90);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(61, 13);
            this.label12.TabIndex = 38;
            this.label12.Text = "Paper type:";
            // 
            // cmbPaperType
            // 
            this.cmbPaperType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPaperType.FormattingEnabled = true;
            this.cmbPaperType.Items.AddRange(new object[] {
            "VPSign VPad",
            "A4",
            "Letter",
            "Custom"});
            this.cmbPaperType.Location = new System.Drawing.Point(110, 87);
            this.cmbPaperType.Name = "cmbPaperType";
            this.cmbPaperType.Size = new System.Drawing.Size(121, 21);
            this.cmbPaperType.TabIndex = 37;
            this.cmbPaperType.SelectedIndexChanged += new System.EventHandler(this.cmbPaperType_SelectedIndexChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label11.Location = new System.Drawing.Point(318, 212);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(228, 13);
            this.label11.TabIndex = 36;
            this.label11.Text = "Allows splitting of a big document; 0 - don\'t split";
            // 
            // tbPagePerDoc
            // 
            this.tbPagePerDoc.Location = new System.Drawing.Point(110, 209);
            this.tbPagePerDoc.Name = "tbPagePerDoc";
            this.tbPagePerDoc.Size = new System.Drawing.Size(87, 20);
            this.tbPagePerDoc.TabIndex = 35;
            this.tbPagePerDoc.TextChanged += new System.EventHandler(this.tbPagePerDoc_TextChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 208);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 28);
            this.label7.TabIndex = 34;
            this.label7.Text = "Max pages per document";
            // 
            // grpSyletorInt
            // 
            this.grpSyletorInt.Controls.Add(this.txtFileExt);
            this.grpSyletorInt.Controls.Add(this.label6);
            this.grpSyletorInt.Controls.Add(this.chkKeepOrg);
            this.grpSyletorInt.Location = new System.Drawing.Point(0, 314);
            this.grpSyletorInt.Name = "grpSyletorInt";
            this.grpSyletorInt.Size = new System.Drawing.Size(563, 83);
            this.grpSyletorInt.TabIndex = 33;
            this.grpSyletorInt.TabStop = false;
            this.grpSyletorInt.Text = "High resolution files for barcode recognition";
            this.grpSyletorInt.Enter += new System.EventHandler(this.grpSyletorInt_Enter);
            // 
            // txtFileExt
            // 
            this.txtFileExt.Location = new System.Drawing.Point(101, 49);
            this.txtFileExt.Name = "txtFileExt";
            this.txtFileExt.ReadOnly = true;
            this.txtFileExt.Size = new System.Drawing.Size(87, 20);
            this.txtFileExt.TabIndex = 9;
            this.txtFileExt.Text = "HRT";
            this.txtFileExt.TextChanged += new System.EventHandler(this.txtFileExt_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 13);
            this.label6.TabIndex = 1;
            this.label6.Text = "File extension";
            // 
            // chkKeepOrg
            // 
            this.chkKeepOrg.AutoSize = true;
            this.chkKeepOrg.Location = new System.Drawing.Point(7, 23);
            this.chkKeepOrg.Name = "chkKeepOrg";
            this.chkKeepOrg.Size = new System.Drawing.Size(546, 17);
            this.chkKeepOrg.TabIndex = 0;
            this.chkKeepOrg.Text = "Produce high resolution file (requires 300 DPI VPrinter resolution) and move it to" +
    " Outbox after document signing";
            this.chkKeepOrg.UseVisualStyleBackColor = true;
            this.chkKeepOrg.CheckedChanged += new System.EventHandler(this.chkKeepOrg_CheckedChanged);
            // 
            // cmbPrintRes
            // 
            this.cmbPrintRes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrintRes.FormattingEnabled = true;
            this.cmbPrintRes.Location = new System.Drawing.Point(110, 16);
            this.cmbPrintRes.Name = "cmbPrintRes";
            this.cmbPrintRes.Size = new System.Drawing.Size(121, 21);
            this.cmbPrintRes.TabIndex = 11;
            this.cmbPrintRes.SelectedIndexChanged += new System.EventHandler(this.cmbPrintRes_SelectedIndexChanged);
            // 
            // btnSetPrt
            // 
            this.btnSetPrt.Location = new System.Drawing.Point(110, 42);
            this.btnSetPrt.Name = "btnSetPrt";
            this.btnSetPrt.Size = new System.Drawing.Size(87, 23);
            this.btnSetPrt.TabIndex = 3;
            this.btnSetPrt.Text = "Set up Printer";
            this.btnSetPrt.UseVisualStyleBackColor = true;
            this.btnSetPrt.Click += new System.EventHandler(this.btnSetPrt_Click);
            // 
            // btnSetupPaper
            // 
            this.btnSetupPaper.Location = new System.Drawing.Point(110, 166);
            this.btnSetupPaper.Name = "btnSetupPaper";
            this.btnSetupPaper.Size = new System.Drawing.Size(87, 23);
            this.btnSetupPaper.TabIndex = 10;
            this.btnSetupPaper.Text = "Set up Paper";
            this.btnSetupPaper.UseVisualStyleBackColor = true;
            this.btnSetupPaper.Click += new System.EventHandler(this.btnSetupPaper_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label10.Location = new System.Drawing.Point(318, 148);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(260, 13);
            this.label10.TabIndex = 32;
            this.label10.Text = "Incorrect setting may prevent normal device operation";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label9.Location = new System.Drawing.Point(318, 124);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(260, 13);
            this.label9.TabIndex = 31;
            this.label9.Text = "Incorrect setting may prevent normal device operation";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label8.Location = new System.Drawing.Point(318, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(260, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Incorrect setting may prevent normal device operation";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(236, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "dots per inch";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(205, 144);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "in.";
            // 
            // tbPaperHeight
            // 
            this.tbPaperHeight.Location = new System.Drawing.Point(110, 140);
            this.tbPaperHeight.Name = "tbPaperHeight";
            this.tbPaperHeight.Size = new System.Drawing.Size(87, 20);
            this.tbPaperHeight.TabIndex = 8;
            this.tbPaperHeight.TextChanged += new System.EventHandler(this.tbPaperHeight_TextChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label3.Location = new System.Drawing.Point(6, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 19);
            this.label3.TabIndex = 7;
            this.label3.Text = "Paper height";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(205, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(18, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "in.";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "Resolution";
            // 
            // tbPaperWidth
            // 
            this.tbPaperWidth.Location = new System.Drawing.Point(110, 114);
            this.tbPaperWidth.Name = "tbPaperWidth";
            this.tbPaperWidth.Size = new System.Drawing.Size(87, 20);
            this.tbPaperWidth.TabIndex = 5;
            this.tbPaperWidth.TextChanged += new System.EventHandler(this.tbPaperWidth_TextChanged);
            // 
            // VPrinterControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "VPrinterControl";
            this.Size = new System.Drawing.Size(639, 450);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.grpSyletorInt.ResumeLayout(false);
            this.grpSyletorInt.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Refuses to run while edits are unapplied, because the setup step works from stored
        /// settings and not from the page. The executable path is wrapped in quotes so a base
        /// directory containing spaces stays one argument, and "def" is passed as the command.
        /// </summary>
        private void btnSetPrt_Click(object sender, EventArgs e)
        {
            if (global::Configuration.Common.WereChanges == true)
            {
                MessageBox.Show("Apply the changes first");
                return;
            }
            string cmdLineCmd = "\"" + AppDomain.CurrentDomain.BaseDirectory + ("VPrintCfg.exe\" def");
            global::Configuration.WinDLL.VpsRunAndWait(cmdLineCmd, 20);
            // This message is shown after VpsRunAndWait returns, whatever its outcome.
            MessageBox.Show("VPrint is set up.");
        }

        /// <summary>
        /// Uses the same guard and quoted path as the printer setup, but passes "paper" as the
        /// argument.
        /// </summary>
        private void btnSetupPaper_Click(object sender, EventArgs e)
        {
            if (global::Configuration.Common.WereChanges == true)
            {
                MessageBox.Show("Apply the changes first");
                return;
            }
            string cmdLineCmd = "\"" + AppDomain.CurrentDomain.BaseDirectory + ("VPrintCfg.exe\" paper");
            global::Configuration.WinDLL.VpsRunAndWait(cmdLineCmd, 20);
            MessageBox.Show("Paper is set up.");
        }

        /// <summary>
        /// Besides marking the page changed, this sets bSetupRes so that Apply prompts the user to
        /// rerun printer setup.
        /// </summary>
        private void cmbPrintRes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            bSetupRes = true;
        }

        /// <summary>
        /// Editing the width marks the page changed and sets bSetupPaper for the Apply reminder.
        /// The same happens when SetWidthHeight replaces the text.
        /// </summary>
        private void tbPaperWidth_TextChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            bSetupPaper = true;
        }

        /// <summary>
        /// Mirrors the width handler for the height box.
        /// </summary>
        private void tbPaperHeight_TextChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            bSetupPaper = true;
        }

        /// <summary>
        /// Checking the box restores the extension "HRT", and unchecking it clears the extension.
        /// That text assignment fires txtFileExt_TextChanged as well, which repeats the change
        /// marking.
        /// </summary>
        private void chkKeepOrg_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (chkKeepOrg.Checked == true)
            {
                txtFileExt.Text = "HRT";
            }
            else
            {
                txtFileExt.Text = "";
            }
        }

        /// <summary>
        /// The box is read-only in the designer, so its text normally changes only through
        /// chkKeepOrg's handler or through loading.
        /// </summary>
        private void txtFileExt_TextChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Marks pages-per-document as changed. The value is kept as raw text until Apply.
        /// </summary>
        private void tbPagePerDoc_TextChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Switching to a preset locks the size boxes and fills them. The resulting text changes
        /// then fire the width and height handlers, which set bSetupPaper. Switching to "Custom"
        /// only unlocks the boxes and keeps their current text.
        /// </summary>
        private void cmbPaperType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (!cmbPaperType.SelectedItem.Equals("Custom"))
            {
                tbPaperHeight.Enabled = false;
                tbPaperWidth.Enabled = false;
                SetWidthHeight();
            }
            else
            {
                tbPaperHeight.Enabled = true;
                tbPaperWidth.Enabled = true;
            }
        }

        /// <summary>
        /// Auto-rotate and keep-landscape exclude each other. Checking this box clears
        /// keep-landscape, and that handler does nothing more because its box is now unchecked, so
        /// the two handlers cannot loop.
        /// </summary>
        private void chkAutoRotate_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (chkAutoRotate.Checked == true)
              chkKeepLand.Checked = false;
        }

        /// <summary>
        /// Only marks the page changed. The value is read in Apply.
        /// </summary>
        private void chkTxtConvert_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Only marks the page changed. The value is read in Apply.
        /// </summary>
        private void chkKeepTemp_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Only marks the page changed. The value is read in Apply.
        /// </summary>
        private void chkLzwPred_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Only marks the page changed. The value is read in Apply.
        /// </summary>
        private void chkVPrintTemp_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Wired to the group box's Enter event in the designer, but it has no body.
        /// </summary>
        private void grpSyletorInt_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Wired to the outer group box's Enter event in the designer, but it has no body.
        /// </summary>
        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies the same gating as the constructors. Turning sharpness off disables fit and
        /// unchecks it, which fires chkMargFit's handler and marks the page changed again.
        /// </summary>
        private void chkSharpness_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (chkSharpness.Checked == true)
                chkMargFit.Enabled = true;
            else
            {
                chkMargFit.Enabled = false;
                chkMargFit.Checked = false;
            }
        }

        /// <summary>
        /// Fires for user clicks and also when the sharpness handler clears this box.
        /// </summary>
        private void chkMargFit_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// The reverse side of the mutual exclusion. Checking keep-landscape clears auto-rotate.
        /// </summary>
        private void chkKeepLand_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (chkKeepLand.Checked == true)
                chkAutoRotate.Checked = false;
        }

        /// <summary>
        /// Marks the page changed. The zoom text is stored as typed, with no numeric check.
        /// </summary>
        private void tbZoom_TextChanged(object sender, EventArgs e)
        {
            if (bInit == true) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
	}
}
