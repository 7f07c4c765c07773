namespace Fenlatec.Windows.Forms.Configuration {
    public class VpDocMon : Fenlatec.Windows.Forms.ConfigurationBaseControl {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbDoNotFit;
        private System.Windows.Forms.RadioButton rbFitWidth;
        private System.Windows.Forms.RadioButton rbFitPage;
        private System.Windows.Forms.OpenFileDialog m_fileDialog;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbZoom;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbSplit;
        private System.Windows.Forms.RadioButton rbLandsc;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.GroupBox grpViewInfo;
        private System.Windows.Forms.ComboBox cmbFormType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkShowDocOnly;
        private System.Windows.Forms.CheckBox chkShowLog;
        private System.Windows.Forms.CheckBox chkLeftSideTB;
        private System.Windows.Forms.CheckBox chkShowToolbars;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbSigWizMode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chkDocMon;
        private System.Windows.Forms.CheckBox chkAutoClose;
        private System.Windows.Forms.CheckBox chkDMDontApprIfNotChg;
        private System.Windows.Forms.CheckBox chkShowTopmost;
        private bool bInit;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public VpDocMon(string configName)
            : base(configName) {
                bInit = true;
                InitializeComponent();

                if(global::Configuration.Common.bSplit) {
                    rbSplit.Checked = true;
                    rbLandsc.Checked = false;
                    rbPortrait.Checked = false;
                }else if(global::Configuration.Common.bPortrait) {
                    rbSplit.Checked = false;
                    rbLandsc.Checked = false;
                    rbPortrait.Checked = true;
                }else if(global::Configuration.Common.bLandscape) {
                    rbSplit.Checked = false;
                    rbLandsc.Checked = true;
                    rbPortrait.Checked = false;
                }

                tbZoom.Text = global::Configuration.Common.sZoom;

                if(global::Configuration.Common.bFitPage) {
                    rbFitPage.Checked = true;
                    rbFitWidth.Checked = false;
                    rbDoNotFit.Checked = false;
                    tbZoom.Enabled = false;
                }else if(global::Configuration.Common.bFitWidth) {
                    rbFitPage.Checked = false;
                    rbFitWidth.Checked = true;
                    rbDoNotFit.Checked = false;
                    tbZoom.Enabled = false;
                }else {
                    rbFitPage.Checked = false;
                    rbFitWidth.Checked = false;
                    rbDoNotFit.Checked = true;
                    tbZoom.Enabled = true;
                }


                chkShowLog.Checked = global::Configuration.Common.bShowLog;
                chkDocMon.Checked = !global::Configuration.Common.bShowDoc;
                chkDMDontApprIfNotChg.Checked = global::Configuration.Common.bDontApprIfNotChg;
                chkShowTopmost.Checked = global::Configuration.Common.bShowTopmost;
                chkShowDocOnly.Checked = global::Configuration.Common.bShowDocOnly;
                cmbFormType.SelectedItem = global::Configuration.Common.WindowSize;
                cmbSigWizMode.SelectedItem = global::Configuration.Common.SigWizMode;
                chkLeftSideTB.Checked = global::Configuration.Common.bLeftSideTB;
                chkShowToolbars.Checked = global::Configuration.Common.bShowTB;
                chkAutoClose.Checked = global::Configuration.Common.bAutoClose;
                bInit = false;
        }

        public override void Apply() {
            global::Configuration.Common.bSplit = this.rbSplit.Checked;
            global::Configuration.Common.bPortrait = this.rbPortrait.Checked;
            global::Configuration.Common.bLandscape = this.rbLandsc.Checked;
            global::Configuration.Common.bFitPage = this.rbFitPage.Checked;
            global::Configuration.Common.bFitWidth = this.rbFitWidth.Checked;
            global::Configuration.Common.sZoom = tbZoom.Text;
            global::Configuration.Common.bShowLog = chkShowLog.Checked;
            global::Configuration.Common.bShowDocOnly = chkShowDocOnly.Checked;
            global::Configuration.Common.bShowDoc = !chkDocMon.Checked;
            global::Configuration.Common.bDontApprIfNotChg = chkDMDontApprIfNotChg.Checked;
            global::Configuration.Common.bShowTopmost = chkShowTopmost.Checked;
            global::Configuration.Common.bLeftSideTB = chkLeftSideTB.Checked;
            global::Configuration.Common.bShowTB = chkShowToolbars.Checked;
            global::Configuration.Common.bAutoClose = chkAutoClose.Checked;

            global::Configuration.Common.WindowSize = cmbFormType.SelectedItem.ToString();
            global::Configuration.Common.SigWizMode = cmbSigWizMode.SelectedItem.ToString();

            if(tbZoom.Enabled && (tbZoom.Text.Length == 0 || tbZoom.Text.Length > 4)) {
                System.Windows.Forms.MessageBox.Show("Incorrect zoom value. Unable to continue.",
                    "VPortCfg", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error,
                    System.Windows.Forms.MessageBoxDefaultButton.Button1);
                global::Configuration.Common.WereErrors = true;
            }
        }

        public override void Restore() {
            if(global::Configuration.Common.bSplit) {
                rbSplit.Checked = true;
                rbLandsc.Checked = false;
                rbPortrait.Checked = false;
            }else if(global::Configuration.Common.bPortrait) {
                rbSplit.Checked = false;
                rbLandsc.Checked = false;
                rbPortrait.Checked = true;
            }else if(global::Configuration.Common.bLandscape) {
                rbSplit.Checked = false;
                rbLandsc.Checked = true;
                rbPortrait.Checked = false;
            }

            tbZoom.Text = global::Configuration.Common.sZoom;
            if(global::Configuration.Common.bFitPage) {
                rbFitPage.Checked = true;
                rbFitWidth.Checked = false;
                rbDoNotFit.Checked = false;
                tbZoom.Enabled = false;
            }else if(global::Configuration.Common.bFitWidth) {
                rbFitPage.Checked = false;
                rbFitWidth.Checked = true;
                rbDoNotFit.Checked = false;
                tbZoom.Enabled = false;
            }else {
                rbFitPage.Checked = false;
                rbFitWidth.Checked = false;
                rbDoNotFit.Checked = true;
                tbZoom.Enabled = true;
            }

            chkShowLog.Checked = global::Configuration.Common.bShowLog;
            chkShowDocOnly.Checked = global::Configuration.Common.bShowDocOnly;
            chkDocMon.Checked = !global::Configuration.Common.bShowDoc;
            chkDMDontApprIfNotChg.Checked = global::Configuration.Common.bDontApprIfNotChg;
            chkShowTopmost.Checked = global::Configuration.Common.bShowTopmost;
            chkAutoClose.Checked = global::Configuration.Common.bAutoClose;
            chkLeftSideTB.Checked = global::Configuration.Common.bLeftSideTB;
            chkShowToolbars.Checked = global::Configuration.Common.bShowTB;

            global::Configuration.Common.WereChanges = false;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;

            cmbFormType.SelectedItem = global::Configuration.Common.WindowSize;
            cmbSigWizMode.SelectedItem = global::Configuration.Common.SigWizMode;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(components != null) {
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
        private void InitializeComponent() {
            this.m_fileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbZoom = new System.Windows.Forms.TextBox();
            this.rbDoNotFit = new System.Windows.Forms.RadioButton();
            this.rbFitWidth = new System.Windows.Forms.RadioButton();
            this.rbFitPage = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbFormType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rbSplit = new System.Windows.Forms.RadioButton();
            this.rbLandsc = new System.Windows.Forms.RadioButton();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.chkLeftSideTB = new System.Windows.Forms.CheckBox();
            this.grpViewInfo = new System.Windows.Forms.GroupBox();
            this.chkShowDocOnly = new System.Windows.Forms.CheckBox();
            this.chkShowLog = new System.Windows.Forms.CheckBox();
            this.chkShowToolbars = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbSigWizMode = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkDMDontApprIfNotChg = new System.Windows.Forms.CheckBox();
            this.chkAutoClose = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkDocMon = new System.Windows.Forms.CheckBox();
            this.chkShowTopmost = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.grpViewInfo.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_fileDialog
            // 
            this.m_fileDialog.RestoreDirectory = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbZoom);
            this.groupBox1.Controls.Add(this.rbDoNotFit);
            this.groupBox1.Controls.Add(this.rbFitWidth);
            this.groupBox1.Controls.Add(this.rbFitPage);
            this.groupBox1.Location = new System.Drawing.Point(18, 146);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(327, 100);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Document View size";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(247, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "%";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(136, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Zoom to";
            // 
            // tbZoom
            // 
            this.tbZoom.Location = new System.Drawing.Point(188, 64);
            this.tbZoom.Name = "tbZoom";
            this.tbZoom.Size = new System.Drawing.Size(54, 20);
            this.tbZoom.TabIndex = 4;
            this.tbZoom.TextChanged += new System.EventHandler(this.tbZoom_TextChanged);
            // 
            // rbDoNotFit
            // 
            this.rbDoNotFit.AutoSize = true;
            this.rbDoNotFit.Location = new System.Drawing.Point(6, 64);
            this.rbDoNotFit.Name = "rbDoNotFit";
            this.rbDoNotFit.Size = new System.Drawing.Size(111, 17);
            this.rbDoNotFit.TabIndex = 2;
            this.rbDoNotFit.TabStop = true;
            this.rbDoNotFit.Text = "Do not fit anything";
            this.rbDoNotFit.UseVisualStyleBackColor = true;
            this.rbDoNotFit.CheckedChanged += new System.EventHandler(this.rbDoNotFit_CheckedChanged);
            // 
            // rbFitWidth
            // 
            this.rbFitWidth.AutoSize = true;
            this.rbFitWidth.Location = new System.Drawing.Point(6, 40);
            this.rbFitWidth.Name = "rbFitWidth";
            this.rbFitWidth.Size = new System.Drawing.Size(64, 17);
            this.rbFitWidth.TabIndex = 1;
            this.rbFitWidth.TabStop = true;
            this.rbFitWidth.Text = "Fit width";
            this.rbFitWidth.UseVisualStyleBackColor = true;
            this.rbFitWidth.CheckedChanged += new System.EventHandler(this.rbFitWidth_CheckedChanged);
            // 
            // rbFitPage
            // 
            this.rbFitPage.AutoSize = true;
            this.rbFitPage.Location = new System.Drawing.Point(6, 16);
            this.rbFitPage.Name = "rbFitPage";
            this.rbFitPage.Size = new System.Drawing.Size(63, 17);
            this.rbFitPage.TabIndex = 0;
            this.rbFitPage.TabStop = true;
            this.rbFitPage.Text = "Fit page";
            this.rbFitPage.UseVisualStyleBackColor = true;
            this.rbFitPage.CheckedChanged += new System.EventHandler(this.rbFitPage_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbFormType);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.rbSplit);
            this.groupBox2.Controls.Add(this.rbLandsc);
            this.groupBox2.Controls.Add(this.rbPortrait);
            this.groupBox2.Location = new System.Drawing.Point(19, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(326, 136);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Initial page";
            // 
            // cmbFormType
            // 
            this.cmbFormType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormType.FormattingEnabled = true;
            this.cmbFormType.Items.AddRange(new object[] {
            "Maximized",
            "Normal Window",
            "Optimized Window"});
            this.cmbFormType.Location = new System.Drawing.Point(66, 68);
            this.cmbFormType.Name = "cmbFormType";
            this.cmbFormType.Size = new System.Drawing.Size(141, 21);
            this.cmbFormType.TabIndex = 4;
            this.cmbFormType.SelectedIndexChanged += new System.EventHandler(this.cmbFormType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(54, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Initial form";
            // 
            // rbSplit
            // 
            this.rbSplit.AutoSize = true;
            this.rbSplit.Location = new System.Drawing.Point(109, 31);
            this.rbSplit.Name = "rbSplit";
            this.rbSplit.Size = new System.Drawing.Size(45, 17);
            this.rbSplit.TabIndex = 2;
            this.rbSplit.TabStop = true;
            this.rbSplit.Text = "Split";
            this.rbSplit.UseVisualStyleBackColor = true;
            this.rbSplit.Visible = false;
            this.rbSplit.CheckedChanged += new System.EventHandler(this.rbSplit_CheckedChanged);
            // 
            // rbLandsc
            // 
            this.rbLandsc.AutoSize = true;
            this.rbLandsc.Location = new System.Drawing.Point(7, 44);
            this.rbLandsc.Name = "rbLandsc";
            this.rbLandsc.Size = new System.Drawing.Size(78, 17);
            this.rbLandsc.TabIndex = 1;
            this.rbLandsc.TabStop = true;
            this.rbLandsc.Text = "Landscape";
            this.rbLandsc.UseVisualStyleBackColor = true;
            this.rbLandsc.CheckedChanged += new System.EventHandler(this.rbLandsc_CheckedChanged);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Location = new System.Drawing.Point(7, 20);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(58, 17);
            this.rbPortrait.TabIndex = 0;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Portrait";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.rbPortrait_CheckedChanged);
            // 
            // chkLeftSideTB
            // 
            this.chkLeftSideTB.AutoSize = true;
            this.chkLeftSideTB.Location = new System.Drawing.Point(6, 41);
            this.chkLeftSideTB.Name = "chkLeftSideTB";
            this.chkLeftSideTB.Size = new System.Drawing.Size(101, 17);
            this.chkLeftSideTB.TabIndex = 5;
            this.chkLeftSideTB.Text = "Left-side toolbar";
            this.chkLeftSideTB.UseVisualStyleBackColor = true;
            this.chkLeftSideTB.CheckedChanged += new System.EventHandler(this.chkLeftSideTB_CheckedChanged);
            // 
            // grpViewInfo
            // 
            this.grpViewInfo.Controls.Add(this.chkShowDocOnly);
            this.grpViewInfo.Controls.Add(this.chkShowLog);
            this.grpViewInfo.Location = new System.Drawing.Point(352, 4);
            this.grpViewInfo.Name = "grpViewInfo";
            this.grpViewInfo.Size = new System.Drawing.Size(302, 66);
            this.grpViewInfo.TabIndex = 1;
            this.grpViewInfo.TabStop = false;
            this.grpViewInfo.Text = "View Information";
            // 
            // chkShowDocOnly
            // 
            this.chkShowDocOnly.AutoSize = true;
            this.chkShowDocOnly.Location = new System.Drawing.Point(6, 44);
            this.chkShowDocOnly.Name = "chkShowDocOnly";
            this.chkShowDocOnly.Size = new System.Drawing.Size(225, 17);
            this.chkShowDocOnly.TabIndex = 1;
            this.chkShowDocOnly.Text = "Show documents only (no advertisements)";
            this.chkShowDocOnly.UseVisualStyleBackColor = true;
            this.chkShowDocOnly.CheckedChanged += new System.EventHandler(this.chkShowDocOnly_CheckedChanged_1);
            // 
            // chkShowLog
            // 
            this.chkShowLog.AutoSize = true;
            this.chkShowLog.Location = new System.Drawing.Point(6, 21);
            this.chkShowLog.Name = "chkShowLog";
            this.chkShowLog.Size = new System.Drawing.Size(160, 17);
            this.chkShowLog.TabIndex = 0;
            this.chkShowLog.Text = "Show Document Monitor log";
            this.chkShowLog.UseVisualStyleBackColor = true;
            this.chkShowLog.CheckedChanged += new System.EventHandler(this.chkShowLog_CheckedChanged_1);
            // 
            // chkShowToolbars
            // 
            this.chkShowToolbars.AutoSize = true;
            this.chkShowToolbars.Location = new System.Drawing.Point(6, 18);
            this.chkShowToolbars.Name = "chkShowToolbars";
            this.chkShowToolbars.Size = new System.Drawing.Size(93, 17);
            this.chkShowToolbars.TabIndex = 2;
            this.chkShowToolbars.Text = "Show toolbars";
            this.chkShowToolbars.UseVisualStyleBackColor = true;
            this.chkShowToolbars.Click += new System.EventHandler(this.chkShowToolbars_Click);
            this.chkShowToolbars.CheckedChanged += new System.EventHandler(this.chkShowToolbars_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbSigWizMode);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Location = new System.Drawing.Point(352, 146);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(302, 100);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Signature Wizard on-the-fly";
            // 
            // cmbSigWizMode
            // 
            this.cmbSigWizMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSigWizMode.FormattingEnabled = true;
            this.cmbSigWizMode.Items.AddRange(new object[] {
            "Regular",
            "Expert"});
            this.cmbSigWizMode.Location = new System.Drawing.Point(133, 26);
            this.cmbSigWizMode.Name = "cmbSigWizMode";
            this.cmbSigWizMode.Size = new System.Drawing.Size(81, 21);
            this.cmbSigWizMode.TabIndex = 1;
            this.cmbSigWizMode.SelectedIndexChanged += new System.EventHandler(this.cmbSigWizMode_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Signature Wizard mode:";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkShowToolbars);
            this.groupBox4.Controls.Add(this.chkLeftSideTB);
            this.groupBox4.Location = new System.Drawing.Point(352, 76);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(302, 64);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Toolbox options";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkShowTopmost);
            this.groupBox5.Controls.Add(this.chkDMDontApprIfNotChg);
            this.groupBox5.Controls.Add(this.chkAutoClose);
            this.groupBox5.Controls.Add(this.label5);
            this.groupBox5.Controls.Add(this.chkDocMon);
            this.groupBox5.Location = new System.Drawing.Point(18, 252);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(636, 135);
            this.groupBox5.TabIndex = 7;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Document Monitoring";
            // 
            // chkDMDontApprIfNotChg
            // 
            this.chkDMDontApprIfNotChg.AutoSize = true;
            this.chkDMDontApprIfNotChg.Location = new System.Drawing.Point(9, 74);
            this.chkDMDontApprIfNotChg.Name = "chkDMDontApprIfNotChg";
            this.chkDMDontApprIfNotChg.Size = new System.Drawing.Size(235, 17);
            this.chkDMDontApprIfNotChg.TabIndex = 3;
            this.chkDMDontApprIfNotChg.Text = "Disable document approval before changing";
            this.chkDMDontApprIfNotChg.UseVisualStyleBackColor = true;
            this.chkDMDontApprIfNotChg.CheckedChanged += new System.EventHandler(this.chkDMDontApprIfNotChg_CheckedChanged);
            // 
            // chkAutoClose
            // 
            this.chkAutoClose.Location = new System.Drawing.Point(9, 43);
            this.chkAutoClose.Name = "chkAutoClose";
            this.chkAutoClose.Size = new System.Drawing.Size(233, 24);
            this.chkAutoClose.TabIndex = 2;
            this.chkAutoClose.Text = "Close automatically between documents ";
            this.chkAutoClose.UseVisualStyleBackColor = true;
            this.chkAutoClose.CheckedChanged += new System.EventHandler(this.chkAutoClose_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label5.Location = new System.Drawing.Point(305, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(295, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "This can be required in some networks with limited bandwidth";
            // 
            // chkDocMon
            // 
            this.chkDocMon.AutoSize = true;
            this.chkDocMon.Location = new System.Drawing.Point(9, 20);
            this.chkDocMon.Name = "chkDocMon";
            this.chkDocMon.Size = new System.Drawing.Size(205, 17);
            this.chkDocMon.TabIndex = 0;
            this.chkDocMon.Text = "Optimize displaying of document edits ";
            this.chkDocMon.UseVisualStyleBackColor = true;
            this.chkDocMon.CheckedChanged += new System.EventHandler(this.chkDocMon_CheckedChanged);
            // 
            // chkShowTopmost
            // 
            this.chkShowTopmost.AutoSize = true;
            this.chkShowTopmost.Location = new System.Drawing.Point(9, 97);
            this.chkShowTopmost.Name = "chkShowTopmost";
            this.chkShowTopmost.Size = new System.Drawing.Size(225, 17);
            this.chkShowTopmost.TabIndex = 4;
            this.chkShowTopmost.Text = "Show Document Monitor window top-most";
            this.chkShowTopmost.UseVisualStyleBackColor = true;
            this.chkShowTopmost.CheckedChanged += new System.EventHandler(this.chkShowTopmost_CheckedChanged);
            // 
            // VpDocMon
            // 
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.grpViewInfo);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "VpDocMon";
            this.Size = new System.Drawing.Size(672, 400);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.grpViewInfo.ResumeLayout(false);
            this.grpViewInfo.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private void m_PageOrientCB_SelectedIndexChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void rbFitPage_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void rbFitWidth_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void rbDoNotFit_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;

            if(rbDoNotFit.Checked)
                tbZoom.Enabled = true;
            else
                tbZoom.Enabled = false;
        }

        private void chkShowLog_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkShowMarker_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void tbZoom_TextChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void rbLandsc_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void rbPortrait_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void rbSplit_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkShowDocOnly_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkShowToolbars_Click(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void cmbFormType_SelectedIndexChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkLeftSideTB_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkShowLog_CheckedChanged_1(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkShowDocOnly_CheckedChanged_1(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkShowToolbars_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void cmbSigWizMode_SelectedIndexChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkDocMon_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkAutoClose_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkDMDontApprIfNotChg_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkShowTopmost_CheckedChanged(object sender, System.EventArgs e) {
            if(bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
    }
}
