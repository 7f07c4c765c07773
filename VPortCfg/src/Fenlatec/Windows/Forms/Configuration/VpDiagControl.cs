/*
 * Edits the diagnostics logging settings held in the shared global::Configuration.Common store.
 * The constructor and Restore copy those settings into the controls, and Apply copies the control
 * values back. Each change handler sets WereChanges and enables the parent form's Apply and
 * Restore buttons, except while bInit is true during construction. The browse button picks a log
 * folder, and the explore button opens the saved folder in the shell.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Fenlatec.Windows.Forms.Configuration
{
    /// <summary>
    /// Summary description for VpDiagControl.
    /// </summary>
    public class VpDiagControl : ConfigurationBaseControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog m_fileDialog;
        private System.Windows.Forms.Label m_LogFldLbl;
        private System.Windows.Forms.TextBox tbLogFolder;
        private System.Windows.Forms.Button btnInpFoldBrw;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// True only while the constructor fills the controls, so change events raised by those
        /// assignments do not count as user edits.
        /// </summary>
        private bool bInit;
        private CheckBox chkLogToFile;
        private Button btnExpLogFolder;
        private Label label1;
        /// <summary>
        /// Range is 0 to 2,000,000,000: the designer sets Maximum and leaves Minimum at its default
        /// of 0.
        /// </summary>
        private NumericUpDown LogSizeLimit;
        private CheckBox chkCombineComp;
        private CheckBox chkGetVPadLog;

         public VpDiagControl(string configName): base(configName)
         {

            bInit = true;

            InitializeComponent();

            tbLogFolder.Text = global::Configuration.Common.sLogFold;
            chkLogToFile.Checked = global::Configuration.Common.bLogToFile;
            chkGetVPadLog.Checked = global::Configuration.Common.bGetVPadLog;
            chkCombineComp.Checked = global::Configuration.Common.bLogFoldCombineComp;
            try
            {
                // Falls back to 1000000 if the stored text is not an integer or the parsed number
                // is outside the control's range. For example, "abc" fails in Convert.ToInt32, and
                // "-5" parses but Value rejects it.
                LogSizeLimit.Value = Convert.ToInt32(global::Configuration.Common.sLogFileSize);
            }
            catch
            {
                LogSizeLimit.Value = 1000000;
            }

            // chkLogToFile_CheckedChanged normally sets this enablement, but it returns early
            // while bInit is set, so the state is applied here by hand. The browse button stays
            // enabled.
            if (!global::Configuration.Common.bLogToFile)
            {
                tbLogFolder.Enabled = false;
                chkCombineComp.Enabled = false;
                LogSizeLimit.Enabled = false;
            }
            // From here on, edits to any control mark the configuration as changed.
            bInit = false;
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_LogFldLbl = new System.Windows.Forms.Label();
            this.m_fileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tbLogFolder = new System.Windows.Forms.TextBox();
            this.btnInpFoldBrw = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkGetVPadLog = new System.Windows.Forms.CheckBox();
            this.chkCombineComp = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.LogSizeLimit = new System.Windows.Forms.NumericUpDown();
            this.btnExpLogFolder = new System.Windows.Forms.Button();
            this.chkLogToFile = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogSizeLimit)).BeginInit();
            this.SuspendLayout();
            // 
            // m_LogFldLbl
            // 
            this.m_LogFldLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LogFldLbl.Location = new System.Drawing.Point(6, 49);
            this.m_LogFldLbl.Name = "m_LogFldLbl";
            this.m_LogFldLbl.Size = new System.Drawing.Size(265, 23);
            this.m_LogFldLbl.TabIndex = 0;
            this.m_LogFldLbl.Text = "Folder for log file";
            // 
            // m_fileDialog
            // 
            this.m_fileDialog.RestoreDirectory = true;
            // 
            // tbLogFolder
            // 
            this.tbLogFolder.Location = new System.Drawing.Point(274, 48);
            this.tbLogFolder.Name = "tbLogFolder";
            this.tbLogFolder.Size = new System.Drawing.Size(241, 20);
            this.tbLogFolder.TabIndex = 0;
            this.tbLogFolder.TextChanged += new System.EventHandler(this.tbInFolder_TextChanged);
            // 
            // btnInpFoldBrw
            // 
            this.btnInpFoldBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInpFoldBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnInpFoldBrw.Location = new System.Drawing.Point(522, 45);
            this.btnInpFoldBrw.Name = "btnInpFoldBrw";
            this.btnInpFoldBrw.Size = new System.Drawing.Size(32, 24);
            this.btnInpFoldBrw.TabIndex = 1;
            this.btnInpFoldBrw.Text = "...";
            this.btnInpFoldBrw.Click += new System.EventHandler(this.btnInpFoldBrw_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkGetVPadLog);
            this.groupBox1.Controls.Add(this.chkCombineComp);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.LogSizeLimit);
            this.groupBox1.Controls.Add(this.btnExpLogFolder);
            this.groupBox1.Controls.Add(this.chkLogToFile);
            this.groupBox1.Controls.Add(this.tbLogFolder);
            this.groupBox1.Controls.Add(this.m_LogFldLbl);
            this.groupBox1.Controls.Add(this.btnInpFoldBrw);
            this.groupBox1.Location = new System.Drawing.Point(9, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(566, 392);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "VPort Agent Diagnostics";
            // 
            // chkGetVPadLog
            // 
            this.chkGetVPadLog.AutoSize = true;
            this.chkGetVPadLog.Location = new System.Drawing.Point(6, 135);
            this.chkGetVPadLog.Name = "chkGetVPadLog";
            this.chkGetVPadLog.Size = new System.Drawing.Size(139, 17);
            this.chkGetVPadLog.TabIndex = 22;
            this.chkGetVPadLog.Text = "Get VPad log messages";
            this.chkGetVPadLog.UseVisualStyleBackColor = true;
            this.chkGetVPadLog.CheckedChanged += new System.EventHandler(this.chkGetVPadLog_CheckedChanged);
            // 
            // chkCombineComp
            // 
            this.chkCombineComp.AutoSize = true;
            this.chkCombineComp.Location = new System.Drawing.Point(9, 75);
            this.chkCombineComp.Name = "chkCombineComp";
            this.chkCombineComp.Size = new System.Drawing.Size(165, 17);
            this.chkCombineComp.TabIndex = 21;
            this.chkCombineComp.Text = "Combine with computer name";
            this.chkCombineComp.UseVisualStyleBackColor = true;
            this.chkCombineComp.CheckedChanged += new System.EventHandler(this.chkCombineComp_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 105);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Log file size limit";
            // 
            // LogSizeLimit
            // 
            this.LogSizeLimit.Location = new System.Drawing.Point(277, 103);
            this.LogSizeLimit.Maximum = new decimal(new int[] {
            2000000000,
            0,
            0,
            0});
            this.LogSizeLimit.Name = "LogSizeLimit";
            this.LogSizeLimit.Size = new System.Drawing.Size(120, 20);
            this.LogSizeLimit.TabIndex = 14;
            this.LogSizeLimit.ValueChanged += new System.EventHandler(this.LogSizeLimit_ValueChanged);
            // 
            // btnExpLogFolder
            // 
            this.btnExpLogFolder.Location = new System.Drawing.Point(172, 214);
            this.btnExpLogFolder.Name = "btnExpLogFolder";
            this.btnExpLogFolder.Size = new System.Drawing.Size(185, 23);
            this.btnExpLogFolder.TabIndex = 13;
            this.btnExpLogFolder.Text = "Explore log folder";
            this.btnExpLogFolder.UseVisualStyleBackColor = true;
            this.btnExpLogFolder.Click += new System.EventHandler(this.btnExpInBox_Click);
            // 
            // chkLogToFile
            // 
            this.chkLogToFile.AutoSize = true;
            this.chkLogToFile.Location = new System.Drawing.Point(9, 19);
            this.chkLogToFile.Name = "chkLogToFile";
            this.chkLogToFile.Size = new System.Drawing.Size(156, 17);
            this.chkLogToFile.TabIndex = 2;
            this.chkLogToFile.Text = "Save VPort Agent log to file";
            this.chkLogToFile.UseVisualStyleBackColor = true;
            this.chkLogToFile.CheckedChanged += new System.EventHandler(this.chkLogToFile_CheckedChanged);
            // 
            // VpDiagControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "VpDiagControl";
            this.Size = new System.Drawing.Size(594, 400);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LogSizeLimit)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

		#region OVERRIDDEN METHODS FROM CONFIGURATION BASE

		/// <summary>
		/// bInit is not set here, so assigning the controls can fire the change handlers. Those
		/// handlers set WereChanges and update enablement when the log-to-file box flips.
		/// </summary>
		public override void Restore()
		{
            tbLogFolder.Text = global::Configuration.Common.sLogFold;
            chkLogToFile.Checked = global::Configuration.Common.bLogToFile;
            chkGetVPadLog.Checked = global::Configuration.Common.bGetVPadLog;
            chkCombineComp.Checked = global::Configuration.Common.bLogFoldCombineComp;
            try
            {
                LogSizeLimit.Value = Convert.ToInt32(global::Configuration.Common.sLogFileSize);
            }
            catch
            {
                LogSizeLimit.Value = 1000000;
            }

            // These resets must come after the assignments, or the handlers fired above would
            // leave the page marked as changed.
            global::Configuration.Common.WereChanges = false;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;
		}
		
		public override void Apply()
		{
            // An empty folder while logging is on is reported and WereErrors is set. The method
            // does not return, so the values below are still stored.
            if ((tbLogFolder.Text.Length == 0) && chkLogToFile.Checked)
            {
                MessageBox.Show("One or more empty fields found in Diagnostic " +
                                "configuration screen. Unable to continue.",
                                "VPortCfg",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1);

                global::Configuration.Common.WereErrors = true;
            }

            global::Configuration.Common.sLogFold = tbLogFolder.Text;
            global::Configuration.Common.bLogToFile = chkLogToFile.Checked;
            global::Configuration.Common.bGetVPadLog = chkGetVPadLog.Checked;
            global::Configuration.Common.bLogFoldCombineComp = chkCombineComp.Checked;
            // The decimal is stored as text, which the constructor and Restore read back with
            // Convert.ToInt32.
            global::Configuration.Common.sLogFileSize = LogSizeLimit.Value.ToString();
		}

		#endregion OVERRIDDEN METHODS FROM CONFIGURATION BASE

		/// <summary>
		/// The same guard-then-mark pattern is repeated in every change handler below.
		/// </summary>
		private void tbInFolder_TextChanged(object sender, System.EventArgs e)
		{
            if (bInit)
                return;

            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}

		private void btnInpFoldBrw_Click(object sender, System.EventArgs e)
		{
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();

            folderDialog.ShowNewFolderButton = true;
            folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
            try
            {
                folderDialog.Description = "Select folder where to store VPort Agent log file";
                // The start folder is chosen in order: the typed folder if it exists, otherwise
                // AppData\VPort\OutBox. For example, a nonexistent "Q:\nope" gives
                // AppData\VPort\OutBox.
                if (tbLogFolder.Text.Length > 0)
                {
                    folderDialog.SelectedPath = tbLogFolder.Text;
                    DirectoryInfo di = new System.IO.DirectoryInfo(folderDialog.SelectedPath);
                    if (!di.Exists)
                        folderDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\OutBox";
                }
                else
                    folderDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\OutBox";

                // The fallback folder is created so the dialog can preselect it. Any exception
                // here, such as a malformed typed path or a failed create, drops the start folder
                // to the bare AppData folder.
                if (!System.IO.Directory.Exists(folderDialog.SelectedPath))
                    System.IO.Directory.CreateDirectory(folderDialog.SelectedPath);
            }
            catch 
            {
                folderDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }

            // Only OK updates the text, and that raises tbInFolder_TextChanged, which marks the
            // page as changed.
            if (folderDialog.ShowDialog() == DialogResult.OK)
                tbLogFolder.Text = folderDialog.SelectedPath;
		}

		/// <summary>
		/// The folder is opened by passing its path to Process.Start. The suffix decision reads the
		/// applied Common.bLogFoldCombineComp, not the checkbox, so an unapplied toggle has no
		/// effect here.
		/// </summary>
		private void btnExpInBox_Click(object sender, System.EventArgs e)
		{
            string exeName = tbLogFolder.Text;
            string sRemComp = global::Configuration.WinDLL.VpsGetRemoteComp();
            string msg;
            try
            {
                if (global::Configuration.Common.bLogFoldCombineComp)
                {
                    if (sRemComp.Length > 0)
                    {
                        // A trailing backslash is trimmed so the suffix attaches to the folder
                        // name. For example, "C:\Logs\" with remote computer "PC1" becomes
                        // "C:\Logs_PC1".
                        if (exeName[exeName.Length - 1] == '\\')
                            exeName = exeName.Substring(0, exeName.Length - 1);
                        exeName = exeName + "_" + sRemComp;
                    }
                }
                // Any failure ends in the message box below, including an empty folder text, which
                // throws when indexed above or when passed here.
                Process.Start(exeName);
            }
            catch (Exception err)
            {
                msg = string.Format("Exception {0} in {1} when running {2}",
                    err.Message, err.StackTrace, tbLogFolder.Text);

                MessageBox.Show(msg);
            }
		}

        private void chkCombineComp_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void LogSizeLimit_ValueChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Besides marking the change, this enables the folder box, combine option and size limit
        /// only while saving to file is checked.
        /// </summary>
        private void chkLogToFile_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;

            if (chkLogToFile.Checked)
            {
                tbLogFolder.Enabled = true;
                chkCombineComp.Enabled = true;
                LogSizeLimit.Enabled = true;
            }
            else
            {
                tbLogFolder.Enabled = false;
                chkCombineComp.Enabled = false;
                LogSizeLimit.Enabled = false;
            }

        }

        private void chkGetVPadLog_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
	}
}
