/*
 * A settings page that copies the agent options held in static fields of Common into check boxes,
 * combo boxes and text boxes, and writes them back again. The constructor and Restore load
 * controls from Common, and Apply stores controls into Common and then tests several Common
 * strings for being empty. The change handlers, once bInit is false, set Common.WereChanges and
 * enable the apply and restore buttons of the form reached through Common.theForm, and Restore
 * turns those off again. The "keep document name" box decides which of the naming boxes can be
 * used.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Configuration;
using System.IO;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// Page of the configuration form for agent, printing, appearance and advertisement-sync
	/// options. Common is its only store, so any value shown here is the one in Common until Apply
	/// runs.
	/// </summary>
	public class AgentControl : ConfigurationBaseControl
	{
		private System.Windows.Forms.CheckBox cbSysTray;
		private System.Windows.Forms.CheckBox cbRunMinim;
		/// <summary>
		/// True only while the constructor loads values, so that events raised by those assignments
		/// are not taken as user edits.
		/// </summary>
		private bool bInit;
		private System.Windows.Forms.CheckBox cbPrintNoVPad;
		private System.Windows.Forms.OpenFileDialog m_fileDialog;
		private System.Windows.Forms.CheckBox chkKeepDoc;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox cmbDocType;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.TextBox tbScrSaveTime;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkScreenSaver;
		private System.Windows.Forms.CheckBox chkLaunch;
		private System.Windows.Forms.CheckBox chkUseLpd;
		private System.Windows.Forms.CheckBox chkPause;
		private System.Windows.Forms.ComboBox cbInkColor;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.CheckBox cbCalibrMenu;
		private System.Windows.Forms.CheckBox chkLogView;
		private System.Windows.Forms.CheckBox cbCancelInVpad;
		private System.Windows.Forms.CheckBox chkKeepLastDoc;
		private System.Windows.Forms.CheckBox chkCompOnly;
		private System.Windows.Forms.CheckBox chkAutoRename;
		private System.Windows.Forms.GroupBox grpAdsSync;
		private System.Windows.Forms.Button btnAdSrcBrowse;
		private System.Windows.Forms.TextBox tbAdSrcFolder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkHideSync;
		private System.Windows.Forms.CheckBox chkFullName;
		private System.Windows.Forms.CheckBox chkDocChange;
		private System.Windows.Forms.CheckBox chkPrefComp;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cmbAutoPrint;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Sets bInit before InitializeComponent wires the handlers, then loads every control from
		/// Common, so none of the CheckedChanged or SelectedIndexChanged events fired here marks
		/// the page as changed.
		/// </summary>
		public AgentControl(string configName) : base(configName)
		{
			bInit = true;
			InitializeComponent();
			cbSysTray.Checked = Common.AgentSysTray;
			cbRunMinim.Checked = Common.AgentRunMinim;
			cbCalibrMenu.Checked = Common.AgentShowCalibr;
			// The list holds No, Yes and Ask, so the stored value is used as an index from 0 to 2.
			// For example, 2 selects Ask, and a value outside -1..2 makes the ComboBox throw
			// ArgumentOutOfRangeException.
			cmbAutoPrint.SelectedIndex = Common.AgentPrintSav;
			cbCancelInVpad.Checked = Common.VPadShowCancel;
			chkLaunch.Checked = Common.AgentAutoLaunch;
			chkPause.Checked = Common.VPrintClnPause;
			cbPrintNoVPad.Checked = Common.AgentPrintNoVPad;
			chkUseLpd.Checked = Common.UseLpd;
			chkKeepLastDoc.Checked = Common.KeepLastDoc;
			chkKeepDoc.Checked = Common.AgentKeepDocName;
			chkFullName.Checked = Common.AgentKeepFullName;
			chkAutoRename.Checked = Common.AgentAutoRename;			
			chkCompOnly.Checked = Common.bCompNameOnly;
			chkPrefComp.Checked = Common.bCompNamePref;
			chkDocChange.Checked = Common.bDocNameChange;
			// The prompt for changing the document name can only be used while the document name
			// is kept.
			chkDocChange.Enabled = Common.AgentKeepDocName;

			// Keeping the document name rules out the computer-name-only box and allows the
			// full-name box, and the reverse holds when it is off. The box that is disabled is
			// also cleared, which overrides the value just loaded from Common.
			if(chkKeepDoc.Checked)
			{
				chkCompOnly.Enabled = false;
				chkCompOnly.Checked = false;
				chkFullName.Enabled = true;
			}
			else
			{
				chkCompOnly.Enabled = true;
				chkFullName.Enabled = false;
				chkFullName.Checked = false;
			}

			cbInkColor.SelectedItem = Common.sInkColor;
			chkScreenSaver.Checked = Common.bEnableScreenSaver;
			chkLogView.Checked = Common.UseLogView;
			tbScrSaveTime.Text = Common.sScreenSaveTime;
			// The idle time box can only be edited while the power saver is on. The handler for
			// that box returns early during loading, so the state is set here directly.
			if(chkScreenSaver.Checked) tbScrSaveTime.Enabled = true;
			else tbScrSaveTime.Enabled = false;
			cmbDocType.SelectedItem = Common.sDocType;
			// The advertisement sync group is shown and filled only for administrators. Apply
			// writes those two values back under the same test, so for other users their Common
			// values stay as they were.
			if(Common.bIsAdmin)
			{
				grpAdsSync.Visible = true;
				tbAdSrcFolder.Text = Common.sAdvSrcFold;
				chkHideSync.Checked = Common.bAdvSyncHide;
			}
			else grpAdsSync.Visible = false;

			// From here on, every edit goes through the handlers and marks the page as changed.
			bInit = false;
		}

		/// <summary>
		/// Reloads every control from Common without setting bInit, so each assignment that changes
		/// a value runs its handler. That includes cbKeepDoc_CheckedChanged, which enables or
		/// clears the naming boxes.
		/// </summary>
		public override void Restore()
		{
			cbSysTray.Checked = Common.AgentSysTray;
			cbRunMinim.Checked = Common.AgentRunMinim;
			cbCalibrMenu.Checked = Common.AgentShowCalibr;
			cbCancelInVpad.Checked = Common.VPadShowCancel;
			cmbAutoPrint.SelectedIndex = Common.AgentPrintSav;
			chkLaunch.Checked = Common.AgentAutoLaunch;
			chkPause.Checked = Common.VPrintClnPause;
			cbPrintNoVPad.Checked = Common.AgentPrintNoVPad;
			chkUseLpd.Checked = Common.UseLpd;
			chkKeepLastDoc.Checked = Common.KeepLastDoc;
			chkKeepDoc.Checked = Common.AgentKeepDocName;
			chkFullName.Checked = Common.AgentKeepFullName;
			chkAutoRename.Checked = Common.AgentAutoRename;
			chkDocChange.Checked = Common.bDocNameChange;
			if(Common.bIsAdmin)
			{
				tbAdSrcFolder.Text = Common.sAdvSrcFold;
				chkHideSync.Checked = Common.bAdvSyncHide;
			}
			chkCompOnly.Checked = Common.bCompNameOnly;
			chkPrefComp.Checked = Common.bCompNamePref;

			// Same rule as in the constructor, but chkPrefComp is also enabled only while the
			// document name is kept, and cleared otherwise.
			if(chkKeepDoc.Checked)
			{
				chkCompOnly.Enabled = false;
				chkCompOnly.Checked = false;
				chkFullName.Enabled = true;
				chkPrefComp.Enabled = true;
			}
			else
			{
				chkCompOnly.Enabled = true;
				chkFullName.Enabled = false;
				chkFullName.Checked = false;
				chkPrefComp.Enabled = false;
				chkPrefComp.Checked = false;
			}

			cbInkColor.SelectedItem = Common.sInkColor;
			chkScreenSaver.Checked = Common.bEnableScreenSaver;
			chkLogView.Checked = Common.UseLogView;
			tbScrSaveTime.Text = Common.sScreenSaveTime;
			if(chkScreenSaver.Checked) tbScrSaveTime.Enabled = true;
			else tbScrSaveTime.Enabled = false;			
			cmbDocType.SelectedItem = Common.sDocType;
			// These resets must stay after all the assignments above, because the handlers those
			// assignments fire set WereChanges and enable both buttons again.
			Common.WereChanges = false;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;
		}
		
		/// <summary>
		/// Copies every control into Common first, then checks values in Common. Some of these
		/// (bitmap depth and size, keep-alive) are not edited on this page. Each failing check
		/// shows its own message and sets WereErrors, so two empty values give two message boxes.
		/// The values have already been written before any check runs.
		/// </summary>
		public override void Apply()
		{
			Common.AgentSysTray = cbSysTray.Checked;
			Common.AgentRunMinim = cbRunMinim.Checked;			
			Common.AgentShowCalibr = cbCalibrMenu.Checked;
			Common.VPadShowCancel = cbCancelInVpad.Checked;
			// Yields 0, 1 or 2 for No, Yes or Ask, and -1 if nothing is selected.
			Common.AgentPrintSav = cmbAutoPrint.SelectedIndex;
			Common.AgentAutoLaunch = chkLaunch.Checked;
			Common.VPrintClnPause = chkPause.Checked;
			Common.AgentPrintNoVPad = cbPrintNoVPad.Checked;
			Common.UseLpd = chkUseLpd.Checked;
			Common.KeepLastDoc = chkKeepLastDoc.Checked;
			Common.AgentKeepDocName = chkKeepDoc.Checked;
			Common.AgentKeepFullName = chkFullName.Checked;
			Common.AgentAutoRename = chkAutoRename.Checked;
			Common.bCompNameOnly = chkCompOnly.Checked;
			Common.bCompNamePref = chkPrefComp.Checked;
			Common.bDocNameChange = chkDocChange.Checked;
			if(Common.bIsAdmin)
			{
				Common.sAdvSrcFold = tbAdSrcFolder.Text;
				Common.bAdvSyncHide = chkHideSync.Checked;
			}

			// Text is read rather than SelectedItem because this combo box is editable, so a typed
			// colour is stored too. Clearing the text makes it empty and fails the ink colour
			// check below.
			Common.sInkColor = cbInkColor.Text;
			// Convert.ToString turns a null SelectedItem into an empty string rather than
			// throwing.
			Common.sDocType = Convert.ToString(cmbDocType.SelectedItem);
			Common.bEnableScreenSaver = chkScreenSaver.Checked;
			Common.UseLogView = chkLogView.Checked;
			Common.sScreenSaveTime = tbScrSaveTime.Text;
			if(Common.sBmpBit.Length == 0)
			{
				MessageBox.Show("Incorrect color depth value. Unable to continue.","VPortCfg",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				Common.WereErrors = true;
			}
			if(Common.sInkColor.Length == 0)
			{
				MessageBox.Show("Incorrect ink color value. Unable to continue.","VPortCfg",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				Common.WereErrors = true;
			}	
			if((Common.sBmpHeight.Length == 0)||(Common.sBmpWidth.Length == 0))
			{
				MessageBox.Show("Incorrect bitmap size value. Unable to continue.","VPortCfg",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				Common.WereErrors = true;
			}
			if(Common.sUsbKA.Length == 0)
			{
				MessageBox.Show("Incorrect keep-alive value. Unable to continue.","VPortCfg",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				Common.WereErrors = true;
			}
			// The idle time is required only when the power saver is enabled, and only emptiness
			// is tested. For example, with the saver off, an empty idle time passes.
			if(Common.bEnableScreenSaver && (Common.sScreenSaveTime.Length == 0))
			{
				MessageBox.Show("Incorrect screen saver idle time value. Unable to continue.","VPortCfg",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				Common.WereErrors = true;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released, and only when called from Dispose rather than
			// from a finalizer.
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
			this.m_fileDialog = new System.Windows.Forms.OpenFileDialog();
			this.cbSysTray = new System.Windows.Forms.CheckBox();
			this.cbRunMinim = new System.Windows.Forms.CheckBox();
			this.cbPrintNoVPad = new System.Windows.Forms.CheckBox();
			this.chkKeepDoc = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cmbDocType = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkPrefComp = new System.Windows.Forms.CheckBox();
			this.chkDocChange = new System.Windows.Forms.CheckBox();
			this.chkFullName = new System.Windows.Forms.CheckBox();
			this.chkAutoRename = new System.Windows.Forms.CheckBox();
			this.chkCompOnly = new System.Windows.Forms.CheckBox();
			this.chkKeepLastDoc = new System.Windows.Forms.CheckBox();
			this.chkPause = new System.Windows.Forms.CheckBox();
			this.chkUseLpd = new System.Windows.Forms.CheckBox();
			this.chkLaunch = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cbCancelInVpad = new System.Windows.Forms.CheckBox();
			this.cbCalibrMenu = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.chkLogView = new System.Windows.Forms.CheckBox();
			this.cbInkColor = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.tbScrSaveTime = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.chkScreenSaver = new System.Windows.Forms.CheckBox();
			this.grpAdsSync = new System.Windows.Forms.GroupBox();
			this.chkHideSync = new System.Windows.Forms.CheckBox();
			this.btnAdSrcBrowse = new System.Windows.Forms.Button();
			this.tbAdSrcFolder = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.cmbAutoPrint = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.grpAdsSync.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_fileDialog
			// 
			this.m_fileDialog.RestoreDirectory = true;
			this.m_fileDialog.Title = "Agent Assembly";
			// 
			// cbSysTray
			// 
			this.cbSysTray.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbSysTray.Location = new System.Drawing.Point(12, 21);
			this.cbSysTray.Name = "cbSysTray";
			this.cbSysTray.Size = new System.Drawing.Size(179, 18);
			this.cbSysTray.TabIndex = 0;
			this.cbSysTray.Text = "Show icon in System Tray";
			this.cbSysTray.UseVisualStyleBackColor = true;
			this.cbSysTray.CheckedChanged += new System.EventHandler(this.cbSysTray_CheckedChanged);
			// 
			// cbRunMinim
			// 
			this.cbRunMinim.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbRunMinim.Location = new System.Drawing.Point(14, 43);
			this.cbRunMinim.Name = "cbRunMinim";
			this.cbRunMinim.Size = new System.Drawing.Size(179, 21);
			this.cbRunMinim.TabIndex = 1;
			this.cbRunMinim.Text = "Run VPort Agent minimized";
			this.cbRunMinim.UseVisualStyleBackColor = true;
			this.cbRunMinim.CheckedChanged += new System.EventHandler(this.cbRunMinim_CheckedChanged);
			// 
			// cbPrintNoVPad
			// 
			this.cbPrintNoVPad.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbPrintNoVPad.Location = new System.Drawing.Point(268, 13);
			this.cbPrintNoVPad.Name = "cbPrintNoVPad";
			this.cbPrintNoVPad.Size = new System.Drawing.Size(246, 18);
			this.cbPrintNoVPad.TabIndex = 3;
			this.cbPrintNoVPad.Text = "Print document, if pad is not available";
			this.cbPrintNoVPad.UseVisualStyleBackColor = true;
			this.cbPrintNoVPad.CheckedChanged += new System.EventHandler(this.chkPrintDoc_CheckedChanged);
			// 
			// chkKeepDoc
			// 
			this.chkKeepDoc.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkKeepDoc.Location = new System.Drawing.Point(9, 42);
			this.chkKeepDoc.Name = "chkKeepDoc";
			this.chkKeepDoc.Size = new System.Drawing.Size(200, 19);
			this.chkKeepDoc.TabIndex = 1;
			this.chkKeepDoc.Text = "Keep document name";
			this.chkKeepDoc.UseVisualStyleBackColor = true;
			this.chkKeepDoc.CheckedChanged += new System.EventHandler(this.cbKeepDoc_CheckedChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(268, 60);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(79, 13);
			this.label11.TabIndex = 2;
			this.label11.Text = "Document type";
			this.label11.Click += new System.EventHandler(this.label11_Click);
			// 
			// cmbDocType
			// 
			this.cmbDocType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDocType.FormattingEnabled = true;
			this.cmbDocType.Items.AddRange(new object[] {
            "TIFF",
            "PDF"});
			this.cmbDocType.Location = new System.Drawing.Point(450, 56);
			this.cmbDocType.Name = "cmbDocType";
			this.cmbDocType.Size = new System.Drawing.Size(62, 21);
			this.cmbDocType.TabIndex = 2;
			this.cmbDocType.SelectedIndexChanged += new System.EventHandler(this.cmbDocType_SelectedIndexChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cmbAutoPrint);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.chkPrefComp);
			this.groupBox1.Controls.Add(this.chkDocChange);
			this.groupBox1.Controls.Add(this.chkFullName);
			this.groupBox1.Controls.Add(this.chkAutoRename);
			this.groupBox1.Controls.Add(this.chkCompOnly);
			this.groupBox1.Controls.Add(this.chkKeepLastDoc);
			this.groupBox1.Controls.Add(this.chkPause);
			this.groupBox1.Controls.Add(this.chkUseLpd);
			this.groupBox1.Controls.Add(this.chkLaunch);
			this.groupBox1.Controls.Add(this.cmbDocType);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.cbPrintNoVPad);
			this.groupBox1.Controls.Add(this.chkKeepDoc);
			this.groupBox1.Location = new System.Drawing.Point(13, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(527, 205);
			this.groupBox1.TabIndex = 42;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Printing";
			// 
			// chkPrefComp
			// 
			this.chkPrefComp.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkPrefComp.Location = new System.Drawing.Point(24, 117);
			this.chkPrefComp.Name = "chkPrefComp";
			this.chkPrefComp.Size = new System.Drawing.Size(185, 19);
			this.chkPrefComp.TabIndex = 13;
			this.chkPrefComp.Text = "Computer name as prefix";
			this.chkPrefComp.UseVisualStyleBackColor = true;
			this.chkPrefComp.CheckedChanged += new System.EventHandler(this.chkPrefComp_CheckedChanged);
			// 
			// chkDocChange
			// 
			this.chkDocChange.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkDocChange.Location = new System.Drawing.Point(268, 124);
			this.chkDocChange.Name = "chkDocChange";
			this.chkDocChange.Size = new System.Drawing.Size(246, 17);
			this.chkDocChange.TabIndex = 12;
			this.chkDocChange.Text = "Prompt document name changing";
			this.chkDocChange.UseVisualStyleBackColor = true;
			this.chkDocChange.CheckedChanged += new System.EventHandler(this.chkDocChange_CheckedChanged);
			// 
			// chkFullName
			// 
			this.chkFullName.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkFullName.Location = new System.Drawing.Point(24, 67);
			this.chkFullName.Name = "chkFullName";
			this.chkFullName.Size = new System.Drawing.Size(185, 19);
			this.chkFullName.TabIndex = 11;
			this.chkFullName.Text = "Keep full name";
			this.chkFullName.UseVisualStyleBackColor = true;
			this.chkFullName.CheckedChanged += new System.EventHandler(this.chkFullName_CheckedChanged);
			// 
			// chkAutoRename
			// 
			this.chkAutoRename.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkAutoRename.Location = new System.Drawing.Point(268, 35);
			this.chkAutoRename.Name = "chkAutoRename";
			this.chkAutoRename.Size = new System.Drawing.Size(246, 17);
			this.chkAutoRename.TabIndex = 10;
			this.chkAutoRename.Text = "Add timestamp, If old file exists in OutBox";
			this.chkAutoRename.UseVisualStyleBackColor = true;
			this.chkAutoRename.CheckedChanged += new System.EventHandler(this.chkAutoRename_CheckedChanged);
			// 
			// chkCompOnly
			// 
			this.chkCompOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkCompOnly.Location = new System.Drawing.Point(24, 92);
			this.chkCompOnly.Name = "chkCompOnly";
			this.chkCompOnly.Size = new System.Drawing.Size(185, 19);
			this.chkCompOnly.TabIndex = 9;
			this.chkCompOnly.Text = "Include computer name only";
			this.chkCompOnly.UseVisualStyleBackColor = true;
			this.chkCompOnly.CheckedChanged += new System.EventHandler(this.chkCompOnly_CheckedChanged);
			// 
			// chkKeepLastDoc
			// 
			this.chkKeepLastDoc.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkKeepLastDoc.Location = new System.Drawing.Point(268, 102);
			this.chkKeepLastDoc.Name = "chkKeepLastDoc";
			this.chkKeepLastDoc.Size = new System.Drawing.Size(246, 17);
			this.chkKeepLastDoc.TabIndex = 8;
			this.chkKeepLastDoc.Text = "Keep last document in case of failure";
			this.chkKeepLastDoc.UseVisualStyleBackColor = true;
			this.chkKeepLastDoc.CheckedChanged += new System.EventHandler(this.chkKeepLastDoc_CheckedChanged);
			// 
			// chkPause
			// 
			this.chkPause.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkPause.Location = new System.Drawing.Point(9, 167);
			this.chkPause.Name = "chkPause";
			this.chkPause.Size = new System.Drawing.Size(237, 19);
			this.chkPause.TabIndex = 7;
			this.chkPause.Text = "Pause printing to device before conversion";
			this.chkPause.UseVisualStyleBackColor = true;
			this.chkPause.Click += new System.EventHandler(this.chkPause_Click);
			// 
			// chkUseLpd
			// 
			this.chkUseLpd.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkUseLpd.Location = new System.Drawing.Point(268, 79);
			this.chkUseLpd.Name = "chkUseLpd";
			this.chkUseLpd.Size = new System.Drawing.Size(246, 18);
			this.chkUseLpd.TabIndex = 5;
			this.chkUseLpd.Text = "Enable printing via LPD";
			this.chkUseLpd.UseVisualStyleBackColor = true;
			this.chkUseLpd.Click += new System.EventHandler(this.chkUseLpd_Click);
			// 
			// chkLaunch
			// 
			this.chkLaunch.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkLaunch.Location = new System.Drawing.Point(9, 142);
			this.chkLaunch.Name = "chkLaunch";
			this.chkLaunch.Size = new System.Drawing.Size(200, 19);
			this.chkLaunch.TabIndex = 4;
			this.chkLaunch.Text = "Auto-launch after signing";
			this.chkLaunch.UseVisualStyleBackColor = true;
			this.chkLaunch.Click += new System.EventHandler(this.chkLaunch_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cbCancelInVpad);
			this.groupBox3.Controls.Add(this.cbCalibrMenu);
			this.groupBox3.Controls.Add(this.cbSysTray);
			this.groupBox3.Controls.Add(this.cbRunMinim);
			this.groupBox3.Location = new System.Drawing.Point(13, 218);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(247, 117);
			this.groupBox3.TabIndex = 44;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Appearance";
			// 
			// cbCancelInVpad
			// 
			this.cbCancelInVpad.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbCancelInVpad.Location = new System.Drawing.Point(13, 89);
			this.cbCancelInVpad.Name = "cbCancelInVpad";
			this.cbCancelInVpad.Size = new System.Drawing.Size(178, 24);
			this.cbCancelInVpad.TabIndex = 3;
			this.cbCancelInVpad.Text = "Show Cancel icon in VPad";
			this.cbCancelInVpad.UseVisualStyleBackColor = true;
			this.cbCancelInVpad.CheckedChanged += new System.EventHandler(this.cbCancelInVpad_CheckedChanged);
			// 
			// cbCalibrMenu
			// 
			this.cbCalibrMenu.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.cbCalibrMenu.Location = new System.Drawing.Point(13, 66);
			this.cbCalibrMenu.Name = "cbCalibrMenu";
			this.cbCalibrMenu.Size = new System.Drawing.Size(179, 21);
			this.cbCalibrMenu.TabIndex = 2;
			this.cbCalibrMenu.Text = "Show calibration in menu";
			this.cbCalibrMenu.UseVisualStyleBackColor = true;
			this.cbCalibrMenu.CheckedChanged += new System.EventHandler(this.cbCalibrMenu_CheckedChanged);
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.chkLogView);
			this.groupBox4.Controls.Add(this.cbInkColor);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.tbScrSaveTime);
			this.groupBox4.Controls.Add(this.label1);
			this.groupBox4.Controls.Add(this.chkScreenSaver);
			this.groupBox4.Location = new System.Drawing.Point(267, 214);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(273, 117);
			this.groupBox4.TabIndex = 45;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Misc.";
			// 
			// chkLogView
			// 
			this.chkLogView.AutoSize = true;
			this.chkLogView.Location = new System.Drawing.Point(13, 96);
			this.chkLogView.Name = "chkLogView";
			this.chkLogView.Size = new System.Drawing.Size(137, 17);
			this.chkLogView.TabIndex = 8;
			this.chkLogView.Text = "Show log of all modules";
			this.chkLogView.UseVisualStyleBackColor = true;
			this.chkLogView.CheckedChanged += new System.EventHandler(this.chkLogView_CheckedChanged);
			// 
			// cbInkColor
			// 
			this.cbInkColor.FormattingEnabled = true;
			this.cbInkColor.Items.AddRange(new object[] {
            "black",
            "blue",
            "red"});
			this.cbInkColor.Location = new System.Drawing.Point(111, 71);
			this.cbInkColor.Name = "cbInkColor";
			this.cbInkColor.Size = new System.Drawing.Size(95, 21);
			this.cbInkColor.TabIndex = 7;
			this.cbInkColor.SelectedIndexChanged += new System.EventHandler(this.cbInkColor_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(13, 74);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(98, 13);
			this.label6.TabIndex = 6;
			this.label6.Text = "Signature ink color:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(169, 46);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(27, 13);
			this.label9.TabIndex = 5;
			this.label9.Text = "sec.";
			// 
			// tbScrSaveTime
			// 
			this.tbScrSaveTime.Location = new System.Drawing.Point(111, 43);
			this.tbScrSaveTime.Name = "tbScrSaveTime";
			this.tbScrSaveTime.Size = new System.Drawing.Size(48, 20);
			this.tbScrSaveTime.TabIndex = 4;
			this.tbScrSaveTime.TextChanged += new System.EventHandler(this.tbScrSaveTime_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(36, 46);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(69, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "after idle time";
			// 
			// chkScreenSaver
			// 
			this.chkScreenSaver.AutoSize = true;
			this.chkScreenSaver.Location = new System.Drawing.Point(13, 22);
			this.chkScreenSaver.Name = "chkScreenSaver";
			this.chkScreenSaver.Size = new System.Drawing.Size(117, 17);
			this.chkScreenSaver.TabIndex = 2;
			this.chkScreenSaver.Text = "Tablet power saver";
			this.chkScreenSaver.UseVisualStyleBackColor = true;
			this.chkScreenSaver.CheckedChanged += new System.EventHandler(this.chkScreenSaver_CheckedChanged);
			// 
			// grpAdsSync
			// 
			this.grpAdsSync.Controls.Add(this.chkHideSync);
			this.grpAdsSync.Controls.Add(this.btnAdSrcBrowse);
			this.grpAdsSync.Controls.Add(this.tbAdSrcFolder);
			this.grpAdsSync.Controls.Add(this.label2);
			this.grpAdsSync.Location = new System.Drawing.Point(13, 343);
			this.grpAdsSync.Name = "grpAdsSync";
			this.grpAdsSync.Size = new System.Drawing.Size(527, 95);
			this.grpAdsSync.TabIndex = 46;
			this.grpAdsSync.TabStop = false;
			this.grpAdsSync.Text = "Advertisement synchronization";
			// 
			// chkHideSync
			// 
			this.chkHideSync.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkHideSync.Location = new System.Drawing.Point(10, 63);
			this.chkHideSync.Name = "chkHideSync";
			this.chkHideSync.Size = new System.Drawing.Size(297, 24);
			this.chkHideSync.TabIndex = 3;
			this.chkHideSync.Text = "Hide AdvBox sync folder program window";
			this.chkHideSync.UseVisualStyleBackColor = true;
			this.chkHideSync.CheckedChanged += new System.EventHandler(this.chkHideSync_CheckedChanged);
			// 
			// btnAdSrcBrowse
			// 
			this.btnAdSrcBrowse.Location = new System.Drawing.Point(433, 22);
			this.btnAdSrcBrowse.Name = "btnAdSrcBrowse";
			this.btnAdSrcBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnAdSrcBrowse.TabIndex = 2;
			this.btnAdSrcBrowse.Text = "Browse";
			this.btnAdSrcBrowse.UseVisualStyleBackColor = true;
			this.btnAdSrcBrowse.Click += new System.EventHandler(this.btnAdSrcBrowse_Click);
			// 
			// tbAdSrcFolder
			// 
			this.tbAdSrcFolder.Location = new System.Drawing.Point(151, 24);
			this.tbAdSrcFolder.Name = "tbAdSrcFolder";
			this.tbAdSrcFolder.Size = new System.Drawing.Size(276, 20);
			this.tbAdSrcFolder.TabIndex = 1;
			this.tbAdSrcFolder.TextChanged += new System.EventHandler(this.tbAdSrcFolder_TextChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(138, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Advertisement source folder";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 13);
			this.label3.TabIndex = 14;
			this.label3.Text = "Auto-print after signing";
			// 
			// cmbAutoPrint
			// 
			this.cmbAutoPrint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAutoPrint.FormattingEnabled = true;
			this.cmbAutoPrint.Items.AddRange(new object[] {
            "No",
            "Yes",
            "Ask"});
			this.cmbAutoPrint.Location = new System.Drawing.Point(152, 15);
			this.cmbAutoPrint.Name = "cmbAutoPrint";
			this.cmbAutoPrint.Size = new System.Drawing.Size(57, 21);
			this.cmbAutoPrint.TabIndex = 15;
			this.cmbAutoPrint.SelectedIndexChanged += new System.EventHandler(this.cmbAutoPrint_SelectedIndexChanged);
			// 
			// AgentControl
			// 
			this.Controls.Add(this.grpAdsSync);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Name = "AgentControl";
			this.Size = new System.Drawing.Size(560, 450);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.grpAdsSync.ResumeLayout(false);
			this.grpAdsSync.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Handlers of this form share one pattern. They ignore events while bInit is set, and
		/// otherwise record that something changed and enable apply and restore, so the user can
		/// store or undo the edit.
		/// </summary>
		private void cbSysTray_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkPrintDoc_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void cbRunMinim_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void tbBmpHeight_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void tbBmpWidth_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void tbColor_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void tbUsbKA_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void cbAutoPrint_Click(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;		
		}

		/// <summary>
		/// Besides marking the change, this applies the naming rule live. Turning it off enables
		/// computer-name-only and disables and clears full-name and the document-name prompt.
		/// Clearing those boxes raises their own handlers, which mark the change again.
		/// </summary>
		private void cbKeepDoc_CheckedChanged(object sender, System.EventArgs e)
		{			
			if(bInit) return;
			Common.WereChanges = true;
			if(chkKeepDoc.Checked)
			{
				chkCompOnly.Enabled = false;
				chkCompOnly.Checked = false;
				chkFullName.Enabled = true;
				chkDocChange.Enabled = true;
			}
			else
			{
				chkCompOnly.Enabled = true;
				chkFullName.Enabled = false;
				chkFullName.Checked = false;
				chkDocChange.Enabled = false;
				chkDocChange.Checked = false;
			}
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;			
		}

		private void cmbDocType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;		
		}

		private void cmbColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;		
		}

		/// <summary>
		/// The idle time box follows the power saver box, so its value stays fixed while the saver
		/// is off.
		/// </summary>
		private void chkScreenSaver_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			if(chkScreenSaver.Checked) tbScrSaveTime.Enabled = true;
			else tbScrSaveTime.Enabled = false;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;			
		}

		private void tbScrSaveTime_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;		
		}

		/// <summary>
		/// This one is wired to Click instead of CheckedChanged, so assigning Checked in the
		/// constructor or Restore does not call it. Only the user clicking the box marks the
		/// change. chkUseLpd and chkPause work the same way.
		/// </summary>
		private void chkLaunch_Click(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;	
		}

		private void chkUseLpd_Click(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;		
		}

		private void chkPause_Click(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void cbInkColor_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void cbCalibrMenu_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkLogView_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void cbCancelInVpad_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkKeepLastDoc_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkCompOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkAutoRename_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		/// <summary>
		/// Chooses where the folder browser starts. It uses the folder in the text box if that
		/// folder exists, and otherwise the VPort\AdvBox folder under the roaming application data
		/// folder, creating it if it is missing. If any step throws, such as a malformed path or
		/// denied access, the browser starts at the application data folder itself.
		/// </summary>
		private void btnAdSrcBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.ShowNewFolderButton = true;
			// SelectedPath has to lie under this root for the dialog to preselect it, and the
			// computer root covers every drive.
			dlg.RootFolder = Environment.SpecialFolder.MyComputer;
			dlg.Description = "Select advertisement source folder";

			try
			{
				if(tbAdSrcFolder.Text.Length > 0 )
				{
					dlg.SelectedPath = tbAdSrcFolder.Text;
					DirectoryInfo fInfo = new DirectoryInfo(dlg.SelectedPath);
					// Example: if the text box holds a folder that no longer exists, the start
					// moves to AppData\VPort\AdvBox, and the next step creates that folder.
					if(!fInfo.Exists) dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+@"\VPort\AdvBox";
				}
				else dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+@"\VPort\AdvBox";

				DirectoryInfo fFold = new DirectoryInfo(dlg.SelectedPath);
				if ( !fFold.Exists ) 
					Directory.CreateDirectory(dlg.SelectedPath);
			}
			catch
			{
				dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			}

			// Only OK changes the text box, and that change runs tbAdSrcFolder_TextChanged, which
			// marks the page as changed. Cancel leaves everything as it was.
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				tbAdSrcFolder.Text = dlg.SelectedPath;
			}
		}

		/// <summary>
		/// Runs for typed edits and also when the browse button fills in a folder, so both ways
		/// enable apply and restore.
		/// </summary>
		private void tbAdSrcFolder_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkHideSync_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkFullName_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void chkDocChange_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void label11_Click(object sender, System.EventArgs e)
		{
		
		}

		private void chkPrefComp_CheckedChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		/// <summary>
		/// Marks a change when the auto-print choice moves between No, Yes and Ask. Apply stores
		/// the chosen index, not its text.
		/// </summary>
		private void cmbAutoPrint_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}
	}
}
