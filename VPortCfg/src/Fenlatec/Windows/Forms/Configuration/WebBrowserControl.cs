/*
 * Edits two shared settings for a configuration page: the web browser's initial URL and whether a
 * keypad is shown. The constructor and Restore copy both values from the global
 * Configuration.Common into a text box and a check box, and Apply copies them back. An edit in
 * either control sets Common.WereChanges and enables the main form's Apply and Restore buttons,
 * except while bInit marks the constructor's initial load. The Browse button lets the user pick a
 * local file with an open dialog and fills in its path.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// Summary description for WebBrowserControl.
	/// </summary>
	public class WebBrowserControl : Fenlatec.Windows.Forms.ConfigurationBaseControl
	{
		private System.Windows.Forms.ContextMenu m_mainContextMenu;
		private System.Windows.Forms.MenuItem m_reloadCM;
		private System.Windows.Forms.MenuItem m_saveCM;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox tbBrowseUrl;
		private System.Windows.Forms.MenuItem m_persistCM;
		/// <summary>
		/// True only while the constructor fills the controls, so the change handlers ignore events
		/// raised by that programmatic setting.
		/// </summary>
		bool bInit;                             // Initializing form flag
		private System.Windows.Forms.CheckBox chkShowKeypad;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.ComponentModel.Container components = null;

		//*************************************************************************
		//	Constructor: WebBrowserControl()
		//
		/// <summary>
		/// Constructor
		/// </summary>
		//*************************************************************************

		public WebBrowserControl(string configName) : base(configName)
		{
			bInit = true;                       // No events yet
			InitializeComponent();

			// Setting these raises TextChanged and CheckedChanged; bInit makes the handlers skip
			// them, so opening the page does not count as an edit.
			tbBrowseUrl.Text = global::Configuration.Common.VPadBrowseUrl;
			chkShowKeypad.Checked = global::Configuration.Common.VPadShowKeypad;

			bInit = false;                      // Now we will handle events
		}

		//*************************************************************************
		//	Method: Restore()
		//*************************************************************************

		public override void Restore()
		{
			// bInit is false here, so these assignments can fire the handlers and mark changes;
			// the clearing lines below must come after them to undo that.
			tbBrowseUrl.Text = global::Configuration.Common.VPadBrowseUrl;
			chkShowKeypad.Checked = global::Configuration.Common.VPadShowKeypad;

			global::Configuration.Common.WereChanges = false;					// We have no changes
			global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
			global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled =	false;
		}

		//*************************************************************************
		//	Method: Apply()
		//
		/// <summary>
		/// Apply changes
		/// </summary>
		//*************************************************************************

		public override void Apply()
		{
			// Only stores the values; WereChanges and the button states are left as they are.
			global::Configuration.Common.VPadBrowseUrl = tbBrowseUrl.Text;
			global::Configuration.Common.VPadShowKeypad = chkShowKeypad.Checked;
		}

		//*************************************************************************
		//	Method: Dispose()
		//
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		//*************************************************************************

		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_mainContextMenu = new System.Windows.Forms.ContextMenu();
			this.m_reloadCM = new System.Windows.Forms.MenuItem();
			this.m_saveCM = new System.Windows.Forms.MenuItem();
			this.m_persistCM = new System.Windows.Forms.MenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkShowKeypad = new System.Windows.Forms.CheckBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.tbBrowseUrl = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			this.groupBox1.Controls.Add(this.chkShowKeypad);
			this.groupBox1.Controls.Add(this.btnBrowse);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbBrowseUrl);
			this.groupBox1.Location = new System.Drawing.Point(12, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(609, 239);
			this.groupBox1.TabIndex = 20;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "HTTP Browser";
			// 
			// chkShowKeypad
			// 
			this.chkShowKeypad.AutoSize = true;
			this.chkShowKeypad.Location = new System.Drawing.Point(9, 88);
			this.chkShowKeypad.Name = "chkShowKeypad";
			this.chkShowKeypad.Size = new System.Drawing.Size(92, 17);
			this.chkShowKeypad.TabIndex = 10;
			this.chkShowKeypad.Text = "Show Keypad";
			this.chkShowKeypad.UseVisualStyleBackColor = true;
			this.chkShowKeypad.CheckedChanged += new System.EventHandler(this.chkShowKeypad_CheckedChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(478, 42);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(111, 23);
			this.btnBrowse.TabIndex = 9;
			this.btnBrowse.Text = "Browse computer";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.label1.Location = new System.Drawing.Point(6, 45);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(67, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Initial URL:";
			// 
			// tbBrowseUrl
			// 
			this.tbBrowseUrl.Location = new System.Drawing.Point(79, 44);
			this.tbBrowseUrl.Name = "tbBrowseUrl";
			this.tbBrowseUrl.Size = new System.Drawing.Size(380, 20);
			this.tbBrowseUrl.TabIndex = 5;
			this.tbBrowseUrl.TextChanged += new System.EventHandler(this.tbBrowseUrl_TextChanged);
			// 
			// WebBrowserControl
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "WebBrowserControl";
			this.Size = new System.Drawing.Size(639, 328);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		private void tbBrowseUrl_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit) return;
			global::Configuration.Common.WereChanges = true;					// We have changes
			global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled =	true;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Uses the stored setting, not the text box, to preselect a file; an empty setting
				// leaves the dialog at its defaults.
				if (global::Configuration.Common.VPadBrowseUrl.Length > 0)
				{
					openFileDialog1.FileName = global::Configuration.Common.VPadBrowseUrl;
					try
					{
						// A web address can fail as a file path; the empty catch then leaves
						// InitialDirectory unset and the dialog still opens.
						System.IO.FileInfo fi_browseurl = new System.IO.FileInfo(global::Configuration.Common.VPadBrowseUrl);
						openFileDialog1.InitialDirectory = System.Convert.ToString(fi_browseurl.Directory);
					}
					catch
					{
					}
				}
				openFileDialog1.Title = "Select initial HTML page to start Web Browsing for advertisement";
				if (openFileDialog1.ShowDialog() == DialogResult.OK)
				{
					// The chosen path goes into the shared setting at once, not only on Apply;
					// setting the text box then raises TextChanged, which enables Apply and
					// Restore.
					global::Configuration.Common.VPadBrowseUrl = openFileDialog1.FileName;
					tbBrowseUrl.Text = openFileDialog1.FileName;
				}
			}
			catch
			{
				// Any other failure, such as one from ShowDialog, is ignored silently.
				return;
			}
		}

		private void chkShowKeypad_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same change marking as tbBrowseUrl_TextChanged.
			if (bInit) return;
			global::Configuration.Common.WereChanges = true;					// We have changes
			global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled =	true;
		}
	}
}
