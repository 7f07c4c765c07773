/*
 * Provides the settings page for the document folders. These are the InBox and OutBox, their
 * backup folders, and the advertisement, storage and temporary folders. It also covers the flags
 * for adding a computer name to folder names, a shared inbox, the backup date format and turning
 * off inbox scanning. The constructor and Restore copy values from the shared Common settings into
 * the controls, and Apply copies them back after checking that the required folders are filled in
 * and creating two helper subfolders. Each change handler sets Common.WereChanges and enables the
 * host form's Apply and Restore buttons, unless bInit shows the controls are still being loaded.
 * For admin users, which of the InBox and OutBox boxes can be edited depends on three checkboxes,
 * and that rule is worked out again whenever one of them changes.
 */
namespace Fenlatec.Windows.Forms.Configuration {
    using System;
    using System.IO;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    using global::Configuration;

    /// <summary>
    /// Control used to edit the document folder settings
    /// </summary>
    public class VPilotClnControl : ConfigurationBaseControl {
        #region Private constructors and members
        private Label m_OutFldLbl;
        private Button btnOutFoldBrw;
        private Label m_InputFldLbl;
        private TextBox tbInFolder;
        private Button btnInpFoldBrw;
        private TextBox tbOutFolder;
        private Label label2;
        private TextBox tbInBackFolder;
        private GroupBox groupBox1;
        private Button btnInBackFoldBrw;
        private TextBox tbOutBackFolder;
        private Label label3;
        private Button btnOutBackFoldBrw;
        /// <summary>
        /// True only while the constructor loads saved values into the controls. Every TextChanged
        /// and CheckedChanged handler returns at once while it is set, so loading neither marks the
        /// page as changed nor enables Apply and Restore.
        /// </summary>
        private bool bInit;
        private Button btnAdvFoldBrw;
        private TextBox tbAdvFolder;
        private Label label1;
        private CheckBox chkBackInbox;
        private CheckBox chkBackOutbox;
        private Button btnExpAdvBox;
        private Button btnExpOutBox;
        private Button btnExpInBox;
        private TextBox tbStorBox;
        private Label label4;
        private Button btnStorBoxBrw;
        private CheckBox chkDateFormat;
        private CheckBox chkCombineComp;
        private Label lblRedAdv;
        private Label label6;
        private CheckBox chkCommonInbox;
        private CheckBox chkCombineCompOut;
        private TextBox tbTmpFolder;
        private Label label5;
        private CheckBox chkDisableInbox;
        private OpenFileDialog m_fileDialog;
        /// <summary>
        /// Constructor of control
        /// </summary>
        /// <param name="configName">configuration path</param>
        public VPilotClnControl(string configName)
            : base(configName) {
            // This call is required by the Windows.Forms Designer.
            bInit = true;
            // InitializeComponent attaches the change handlers, so the assignments below raise
            // them. bInit, set just before, makes each handler return early.
            InitializeComponent();
            tbInFolder.Text = Common.sInFold;
            tbOutFolder.Text = Common.sOutFold;
            tbInBackFolder.Text = Common.sInBackFold;
            tbOutBackFolder.Text = Common.sOutBackFold;
            tbAdvFolder.Text = Common.sAdvFold;
            tbTmpFolder.Text = Common.sTmpFolder;
            tbStorBox.Text = Common.sStorFold;
            chkBackInbox.Checked = Common.bBackInBox;
            chkCombineComp.Checked = Common.bInboxCombineComp;
            chkCombineCompOut.Checked = Common.bOutboxCombineComp;
            chkDisableInbox.Checked = Common.bDisableInboxScan;

            chkCommonInbox.Checked = Common.bCommonInbox;
            // Non-admin users never see the common-inbox option. Its Checked value is still loaded
            // here and is written back to Common in Apply.
            if (!Common.bIsAdmin)
                chkCommonInbox.Visible = false;
            chkBackOutbox.Checked = Common.bBackOutBox;
            chkDateFormat.Checked = Common.bBackUsFormat;
            // For an admin, the InBox and OutBox boxes start read-only with their browse buttons
            // off. The checks below unlock them again.
            if (Common.bIsAdmin) {
                tbInFolder.ReadOnly = true;
                tbOutFolder.ReadOnly = true;
                btnInpFoldBrw.Enabled = false;
                btnOutFoldBrw.Enabled = false;
                // Either inbox option unlocks both the InBox and the OutBox; the outbox option
                // unlocks only the OutBox. Example: an admin with only bOutboxCombineComp set gets
                // a read-only InBox box and an editable OutBox box with its browse button.
                if (Common.bInboxCombineComp || Common.bCommonInbox) {
                    tbInFolder.ReadOnly = false;
                    btnInpFoldBrw.Enabled = true;
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
                if (Common.bOutboxCombineComp) {
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
                // An admin also cannot edit the backup folders or use the three explore buttons.
                tbInBackFolder.ReadOnly = true;
                tbOutBackFolder.ReadOnly = true;
                btnInBackFoldBrw.Enabled = false;
                btnOutBackFoldBrw.Enabled = false;
                btnExpAdvBox.Enabled = false;
                btnExpInBox.Enabled = false;
                btnExpOutBox.Enabled = false;
            }
            // Runs after the admin block. When inbox backup is on, it switches the InBox backup
            // browse button back on even for an admin, while the text box stays read-only, because
            // Enabled and ReadOnly are separate properties.
            if (Common.bBackInBox) {
                tbInBackFolder.Enabled = true;
                btnInBackFoldBrw.Enabled = true;
            } else {
                tbInBackFolder.Enabled = false;
                btnInBackFoldBrw.Enabled = false;
            }
            if (Common.bBackOutBox) {
                tbOutBackFolder.Enabled = true;
                btnOutBackFoldBrw.Enabled = true;
            } else {
                tbOutBackFolder.Enabled = false;
                btnOutBackFoldBrw.Enabled = false;
            }
            // Cleared only after every control is loaded, so from here on user edits mark the page
            // as changed.
            bInit = false;
            // The red asterisk is set directly here because tbAdvFolder_TextChanged returned early
            // during loading. A folder made only of spaces counts as empty.
            if (tbAdvFolder.Text.Trim().Length == 0)
                lblRedAdv.Visible = true;
            else
                lblRedAdv.Visible = false;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the controls, places all of them inside one group box, and attaches each text
        /// box, checkbox and button to its handler. Layout is suspended while they are added so
        /// that positions are worked out once at the end.
        /// </summary>
        private void InitializeComponent() {
            this.m_OutFldLbl = new System.Windows.Forms.Label();
            this.btnOutFoldBrw = new System.Windows.Forms.Button();
            this.m_InputFldLbl = new System.Windows.Forms.Label();
            this.m_fileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tbInFolder = new System.Windows.Forms.TextBox();
            this.btnInpFoldBrw = new System.Windows.Forms.Button();
            this.tbOutFolder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbInBackFolder = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbTmpFolder = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkCombineCompOut = new System.Windows.Forms.CheckBox();
            this.chkCommonInbox = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lblRedAdv = new System.Windows.Forms.Label();
            this.chkCombineComp = new System.Windows.Forms.CheckBox();
            this.chkDateFormat = new System.Windows.Forms.CheckBox();
            this.tbStorBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnStorBoxBrw = new System.Windows.Forms.Button();
            this.btnExpAdvBox = new System.Windows.Forms.Button();
            this.btnExpOutBox = new System.Windows.Forms.Button();
            this.btnExpInBox = new System.Windows.Forms.Button();
            this.chkBackOutbox = new System.Windows.Forms.CheckBox();
            this.chkBackInbox = new System.Windows.Forms.CheckBox();
            this.btnAdvFoldBrw = new System.Windows.Forms.Button();
            this.tbAdvFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOutBackFoldBrw = new System.Windows.Forms.Button();
            this.tbOutBackFolder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnInBackFoldBrw = new System.Windows.Forms.Button();
            this.chkDisableInbox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_OutFldLbl
            // 
            this.m_OutFldLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_OutFldLbl.Location = new System.Drawing.Point(6, 112);
            this.m_OutFldLbl.Name = "m_OutFldLbl";
            this.m_OutFldLbl.Size = new System.Drawing.Size(265, 23);
            this.m_OutFldLbl.TabIndex = 6;
            this.m_OutFldLbl.Text = "Folder for documents after signing (OutBox)";
            // 
            // btnOutFoldBrw
            // 
            this.btnOutFoldBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutFoldBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOutFoldBrw.Location = new System.Drawing.Point(525, 108);
            this.btnOutFoldBrw.Name = "btnOutFoldBrw";
            this.btnOutFoldBrw.Size = new System.Drawing.Size(32, 24);
            this.btnOutFoldBrw.TabIndex = 6;
            this.btnOutFoldBrw.Text = "...";
            this.btnOutFoldBrw.Click += new System.EventHandler(this.btnOutFoldBrw_Click);
            // 
            // m_InputFldLbl
            // 
            this.m_InputFldLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_InputFldLbl.Location = new System.Drawing.Point(6, 18);
            this.m_InputFldLbl.Name = "m_InputFldLbl";
            this.m_InputFldLbl.Size = new System.Drawing.Size(265, 23);
            this.m_InputFldLbl.TabIndex = 0;
            this.m_InputFldLbl.Text = "Folder for documents before signing (InBox)";
            // 
            // m_fileDialog
            // 
            this.m_fileDialog.RestoreDirectory = true;
            // 
            // tbInFolder
            // 
            this.tbInFolder.Location = new System.Drawing.Point(277, 17);
            this.tbInFolder.Name = "tbInFolder";
            this.tbInFolder.Size = new System.Drawing.Size(241, 20);
            this.tbInFolder.TabIndex = 0;
            this.tbInFolder.TextChanged += new System.EventHandler(this.tbInFolder_TextChanged);
            // 
            // btnInpFoldBrw
            // 
            this.btnInpFoldBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInpFoldBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnInpFoldBrw.Location = new System.Drawing.Point(525, 14);
            this.btnInpFoldBrw.Name = "btnInpFoldBrw";
            this.btnInpFoldBrw.Size = new System.Drawing.Size(32, 24);
            this.btnInpFoldBrw.TabIndex = 1;
            this.btnInpFoldBrw.Text = "...";
            this.btnInpFoldBrw.Click += new System.EventHandler(this.btnInpFoldBrw_Click);
            // 
            // tbOutFolder
            // 
            this.tbOutFolder.Location = new System.Drawing.Point(277, 111);
            this.tbOutFolder.Name = "tbOutFolder";
            this.tbOutFolder.Size = new System.Drawing.Size(241, 20);
            this.tbOutFolder.TabIndex = 5;
            this.tbOutFolder.TextChanged += new System.EventHandler(this.tbOutFolder_TextChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(220, 23);
            this.label2.TabIndex = 3;
            this.label2.Text = "InBox Backup Folder";
            // 
            // tbInBackFolder
            // 
            this.tbInBackFolder.Location = new System.Drawing.Point(277, 64);
            this.tbInBackFolder.Name = "tbInBackFolder";
            this.tbInBackFolder.Size = new System.Drawing.Size(241, 20);
            this.tbInBackFolder.TabIndex = 3;
            this.tbInBackFolder.TextChanged += new System.EventHandler(this.tbInBackFolder_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkDisableInbox);
            this.groupBox1.Controls.Add(this.tbTmpFolder);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.chkCombineCompOut);
            this.groupBox1.Controls.Add(this.chkCommonInbox);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lblRedAdv);
            this.groupBox1.Controls.Add(this.chkCombineComp);
            this.groupBox1.Controls.Add(this.chkDateFormat);
            this.groupBox1.Controls.Add(this.tbStorBox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnStorBoxBrw);
            this.groupBox1.Controls.Add(this.btnExpAdvBox);
            this.groupBox1.Controls.Add(this.btnExpOutBox);
            this.groupBox1.Controls.Add(this.btnExpInBox);
            this.groupBox1.Controls.Add(this.chkBackOutbox);
            this.groupBox1.Controls.Add(this.chkBackInbox);
            this.groupBox1.Controls.Add(this.btnAdvFoldBrw);
            this.groupBox1.Controls.Add(this.tbAdvFolder);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnOutBackFoldBrw);
            this.groupBox1.Controls.Add(this.tbOutBackFolder);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.btnInBackFoldBrw);
            this.groupBox1.Controls.Add(this.tbInFolder);
            this.groupBox1.Controls.Add(this.m_InputFldLbl);
            this.groupBox1.Controls.Add(this.tbOutFolder);
            this.groupBox1.Controls.Add(this.m_OutFldLbl);
            this.groupBox1.Controls.Add(this.tbInBackFolder);
            this.groupBox1.Controls.Add(this.btnOutFoldBrw);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.btnInpFoldBrw);
            this.groupBox1.Location = new System.Drawing.Point(9, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(566, 392);
            this.groupBox1.TabIndex = 40;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Document folders";
            // 
            // tbTmpFolder
            // 
            this.tbTmpFolder.Location = new System.Drawing.Point(277, 288);
            this.tbTmpFolder.Name = "tbTmpFolder";
            this.tbTmpFolder.ReadOnly = true;
            this.tbTmpFolder.Size = new System.Drawing.Size(241, 20);
            this.tbTmpFolder.TabIndex = 25;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(7, 289);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(240, 23);
            this.label5.TabIndex = 26;
            this.label5.Text = "Temporary folder (if defined in installation)";
            // 
            // chkCombineCompOut
            // 
            this.chkCombineCompOut.AutoSize = true;
            this.chkCombineCompOut.Location = new System.Drawing.Point(353, 186);
            this.chkCombineCompOut.Name = "chkCombineCompOut";
            this.chkCombineCompOut.Size = new System.Drawing.Size(165, 17);
            this.chkCombineCompOut.TabIndex = 24;
            this.chkCombineCompOut.Text = "Combine with computer name";
            this.chkCombineCompOut.UseVisualStyleBackColor = true;
            this.chkCombineCompOut.CheckedChanged += new System.EventHandler(this.chkCombineCompOut_CheckedChanged);
            // 
            // chkCommonInbox
            // 
            this.chkCommonInbox.AutoSize = true;
            this.chkCommonInbox.Location = new System.Drawing.Point(211, 86);
            this.chkCommonInbox.Name = "chkCommonInbox";
            this.chkCommonInbox.Size = new System.Drawing.Size(332, 17);
            this.chkCommonInbox.TabIndex = 23;
            this.chkCommonInbox.Text = "Common for all users (use only when explicitly defined by VPSign)";
            this.chkCommonInbox.UseVisualStyleBackColor = true;
            this.chkCommonInbox.CheckedChanged += new System.EventHandler(this.chkCommonInbox_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 335);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(135, 13);
            this.label6.TabIndex = 22;
            this.label6.Text = "( * ) means mandatory filling";
            // 
            // lblRedAdv
            // 
            this.lblRedAdv.AutoSize = true;
            this.lblRedAdv.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblRedAdv.ForeColor = System.Drawing.Color.Red;
            this.lblRedAdv.Location = new System.Drawing.Point(260, 213);
            this.lblRedAdv.Name = "lblRedAdv";
            this.lblRedAdv.Size = new System.Drawing.Size(17, 24);
            this.lblRedAdv.TabIndex = 21;
            this.lblRedAdv.Text = "*";
            // 
            // chkCombineComp
            // 
            this.chkCombineComp.AutoSize = true;
            this.chkCombineComp.Location = new System.Drawing.Point(9, 86);
            this.chkCombineComp.Name = "chkCombineComp";
            this.chkCombineComp.Size = new System.Drawing.Size(165, 17);
            this.chkCombineComp.TabIndex = 20;
            this.chkCombineComp.Text = "Combine with computer name";
            this.chkCombineComp.UseVisualStyleBackColor = true;
            this.chkCombineComp.CheckedChanged += new System.EventHandler(this.chkCombineComp_CheckedChanged);
            // 
            // chkDateFormat
            // 
            this.chkDateFormat.AutoSize = true;
            this.chkDateFormat.Location = new System.Drawing.Point(10, 186);
            this.chkDateFormat.Name = "chkDateFormat";
            this.chkDateFormat.Size = new System.Drawing.Size(316, 17);
            this.chkDateFormat.TabIndex = 19;
            this.chkDateFormat.Text = "Use MM-DD-YYYY (American) date format for backup folders.";
            this.chkDateFormat.UseVisualStyleBackColor = true;
            this.chkDateFormat.CheckedChanged += new System.EventHandler(this.chkDateFormat_CheckedChanged);
            // 
            // tbStorBox
            // 
            this.tbStorBox.Location = new System.Drawing.Point(277, 256);
            this.tbStorBox.Name = "tbStorBox";
            this.tbStorBox.Size = new System.Drawing.Size(241, 20);
            this.tbStorBox.TabIndex = 16;
            this.tbStorBox.TextChanged += new System.EventHandler(this.tbStorBox_TextChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(6, 257);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(240, 23);
            this.label4.TabIndex = 18;
            this.label4.Text = "Optional storage folder (StorageBox)";
            // 
            // btnStorBoxBrw
            // 
            this.btnStorBoxBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStorBoxBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnStorBoxBrw.Location = new System.Drawing.Point(525, 253);
            this.btnStorBoxBrw.Name = "btnStorBoxBrw";
            this.btnStorBoxBrw.Size = new System.Drawing.Size(32, 24);
            this.btnStorBoxBrw.TabIndex = 17;
            this.btnStorBoxBrw.Text = "...";
            this.btnStorBoxBrw.Click += new System.EventHandler(this.btnStorBoxBrw_Click);
            // 
            // btnExpAdvBox
            // 
            this.btnExpAdvBox.Location = new System.Drawing.Point(456, 327);
            this.btnExpAdvBox.Name = "btnExpAdvBox";
            this.btnExpAdvBox.Size = new System.Drawing.Size(100, 23);
            this.btnExpAdvBox.TabIndex = 15;
            this.btnExpAdvBox.Text = "Explore AdvBox";
            this.btnExpAdvBox.UseVisualStyleBackColor = true;
            this.btnExpAdvBox.Click += new System.EventHandler(this.btnExpAdvBox_Click);
            // 
            // btnExpOutBox
            // 
            this.btnExpOutBox.Location = new System.Drawing.Point(316, 327);
            this.btnExpOutBox.Name = "btnExpOutBox";
            this.btnExpOutBox.Size = new System.Drawing.Size(100, 23);
            this.btnExpOutBox.TabIndex = 14;
            this.btnExpOutBox.Text = "Explore OutBox";
            this.btnExpOutBox.UseVisualStyleBackColor = true;
            this.btnExpOutBox.Click += new System.EventHandler(this.btnExpOutBox_Click);
            // 
            // btnExpInBox
            // 
            this.btnExpInBox.Location = new System.Drawing.Point(176, 327);
            this.btnExpInBox.Name = "btnExpInBox";
            this.btnExpInBox.Size = new System.Drawing.Size(100, 23);
            this.btnExpInBox.TabIndex = 13;
            this.btnExpInBox.Text = "Explore InBox";
            this.btnExpInBox.UseVisualStyleBackColor = true;
            this.btnExpInBox.Click += new System.EventHandler(this.btnExpInBox_Click);
            // 
            // chkBackOutbox
            // 
            this.chkBackOutbox.AutoSize = true;
            this.chkBackOutbox.Location = new System.Drawing.Point(11, 139);
            this.chkBackOutbox.Name = "chkBackOutbox";
            this.chkBackOutbox.Size = new System.Drawing.Size(103, 17);
            this.chkBackOutbox.TabIndex = 7;
            this.chkBackOutbox.Text = "back up OutBox";
            this.chkBackOutbox.UseVisualStyleBackColor = true;
            this.chkBackOutbox.CheckedChanged += new System.EventHandler(this.chkBackOutbox_CheckedChanged);
            // 
            // chkBackInbox
            // 
            this.chkBackInbox.AutoSize = true;
            this.chkBackInbox.Location = new System.Drawing.Point(11, 44);
            this.chkBackInbox.Name = "chkBackInbox";
            this.chkBackInbox.Size = new System.Drawing.Size(95, 17);
            this.chkBackInbox.TabIndex = 2;
            this.chkBackInbox.Text = "back up InBox";
            this.chkBackInbox.UseVisualStyleBackColor = true;
            this.chkBackInbox.CheckedChanged += new System.EventHandler(this.chkBackInbox_CheckedChanged);
            // 
            // btnAdvFoldBrw
            // 
            this.btnAdvFoldBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdvFoldBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAdvFoldBrw.Location = new System.Drawing.Point(525, 222);
            this.btnAdvFoldBrw.Name = "btnAdvFoldBrw";
            this.btnAdvFoldBrw.Size = new System.Drawing.Size(32, 24);
            this.btnAdvFoldBrw.TabIndex = 11;
            this.btnAdvFoldBrw.Text = "...";
            this.btnAdvFoldBrw.Click += new System.EventHandler(this.btnAdvFoldBrw_Click);
            // 
            // tbAdvFolder
            // 
            this.tbAdvFolder.Location = new System.Drawing.Point(277, 225);
            this.tbAdvFolder.Name = "tbAdvFolder";
            this.tbAdvFolder.Size = new System.Drawing.Size(241, 20);
            this.tbAdvFolder.TabIndex = 10;
            this.tbAdvFolder.TextChanged += new System.EventHandler(this.tbAdvFolder_TextChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 226);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 23);
            this.label1.TabIndex = 12;
            this.label1.Text = "Folder for advertisement files (AdvBox)";
            // 
            // btnOutBackFoldBrw
            // 
            this.btnOutBackFoldBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOutBackFoldBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOutBackFoldBrw.Location = new System.Drawing.Point(525, 155);
            this.btnOutBackFoldBrw.Name = "btnOutBackFoldBrw";
            this.btnOutBackFoldBrw.Size = new System.Drawing.Size(32, 24);
            this.btnOutBackFoldBrw.TabIndex = 9;
            this.btnOutBackFoldBrw.Text = "...";
            this.btnOutBackFoldBrw.Click += new System.EventHandler(this.btnOutBackFoldBrw_Click);
            // 
            // tbOutBackFolder
            // 
            this.tbOutBackFolder.Location = new System.Drawing.Point(277, 158);
            this.tbOutBackFolder.Name = "tbOutBackFolder";
            this.tbOutBackFolder.Size = new System.Drawing.Size(241, 20);
            this.tbOutBackFolder.TabIndex = 8;
            this.tbOutBackFolder.TextChanged += new System.EventHandler(this.tbOutBackFolder_TextChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 159);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(220, 23);
            this.label3.TabIndex = 9;
            this.label3.Text = "OutBox Backup Folder";
            // 
            // btnInBackFoldBrw
            // 
            this.btnInBackFoldBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInBackFoldBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnInBackFoldBrw.Location = new System.Drawing.Point(525, 60);
            this.btnInBackFoldBrw.Name = "btnInBackFoldBrw";
            this.btnInBackFoldBrw.Size = new System.Drawing.Size(32, 24);
            this.btnInBackFoldBrw.TabIndex = 4;
            this.btnInBackFoldBrw.Text = "...";
            this.btnInBackFoldBrw.Click += new System.EventHandler(this.btnBackFoldBrw_Click);
            // 
            // chkDisableInbox
            // 
            this.chkDisableInbox.AutoSize = true;
            this.chkDisableInbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.chkDisableInbox.Location = new System.Drawing.Point(11, 365);
            this.chkDisableInbox.Name = "chkDisableInbox";
            this.chkDisableInbox.Size = new System.Drawing.Size(201, 19);
            this.chkDisableInbox.TabIndex = 28;
            this.chkDisableInbox.Text = "Disable scanning of inbox folder";
            this.chkDisableInbox.UseVisualStyleBackColor = true;
            this.chkDisableInbox.CheckedChanged += new System.EventHandler(this.chkDisableInbox_CheckedChanged);
            // 
            // VPilotClnControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "VPilotClnControl";
            this.Size = new System.Drawing.Size(594, 400);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Restore method
        /// </summary>
        public override void Restore() {
            // Reloads every control from Common and throws away edits not yet applied. Unlike in
            // the constructor, bInit stays false here. Each value that really differs raises its
            // change handler, which sets WereChanges and enables the buttons. For an admin, a
            // changed combine or common-inbox checkbox also works out again which folder boxes can
            // be edited.
            tbInFolder.Text = Common.sInFold;
            tbOutFolder.Text = Common.sOutFold;
            tbInBackFolder.Text = Common.sInBackFold;
            tbOutBackFolder.Text = Common.sOutBackFold;
            tbAdvFolder.Text = Common.sAdvFold;
            tbStorBox.Text = Common.sStorFold;
            chkBackInbox.Checked = Common.bBackInBox;
            chkBackOutbox.Checked = Common.bBackOutBox;
            chkCombineComp.Checked = Common.bInboxCombineComp;
            chkCombineCompOut.Checked = Common.bOutboxCombineComp;
            chkCommonInbox.Checked = Common.bCommonInbox;
            chkDateFormat.Checked = Common.bBackUsFormat;
            chkDisableInbox.Checked = Common.bDisableInboxScan;
            // Set directly rather than left to chkBackInbox_CheckedChanged, which runs only when
            // the Checked value actually changes.
            if (Common.bBackInBox) {
                tbInBackFolder.Enabled = true;
                btnInBackFoldBrw.Enabled = true;
            } else {
                tbInBackFolder.Enabled = false;
                btnInBackFoldBrw.Enabled = false;
            }
            if (Common.bBackOutBox) {
                tbOutBackFolder.Enabled = true;
                btnOutBackFoldBrw.Enabled = true;
            } else {
                tbOutBackFolder.Enabled = false;
                btnOutBackFoldBrw.Enabled = false;
            }
            // Must come after the assignments above. The handlers they trigger set WereChanges and
            // enable Apply and Restore, and these lines undo that so the restored page reads as
            // unchanged.
            Common.WereChanges = false;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;
        }
        /// <summary>
        /// Apply method.
        /// </summary>
        public override void Apply() {
            DirectoryInfo oDir = null;
            string sInBoxAux;
            string sRunTime;
            // Checks for missing required folders. The InBox is required when it is combined with
            // the computer name or shared, the OutBox when it is combined, and each backup folder
            // when its backup is on; the AdvBox is required in every case. The single | operators
            // evaluate every term, but the result matches ||. Example: chkBackOutbox checked with
            // an empty OutBox backup box raises the error even when every other box is filled in.
            if ((((tbInFolder.Text.Length == 0) && (chkCombineComp.Checked || chkCommonInbox.Checked))
                || ((tbOutFolder.Text.Length == 0) && (chkCombineCompOut.Checked))) | (tbInBackFolder.Text.Length == 0 && chkBackInbox.Checked) |
                (tbOutBackFolder.Text.Length == 0 && chkBackOutbox.Checked) | (tbAdvFolder.Text.Length == 0)) {
                MessageBox.Show("One or more empty fields found in Document Folders configuration screen. Unable to continue.",
                    "VPortCfg", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                // Reports the failure to the caller through Common.WereErrors, which this method
                // never resets.
                Common.WereErrors = true;
            }
            // The InBox and OutBox are stored first because the two helper subfolder paths below
            // are built from Common.sInFold and Common.sOutFold.
            Common.sInFold = tbInFolder.Text;
            Common.sOutFold = tbOutFolder.Text;
            // Example: an OutBox of C:\Docs\Out gives C:\Docs\Out\PostProc. An existing folder is
            // left alone. A creation failure is caught, and only a non-admin user is told about
            // it.
            sInBoxAux = Path.Combine(Common.sOutFold, "PostProc");
            oDir = new DirectoryInfo(sInBoxAux);
            if (!oDir.Exists) {
                try {
                    Directory.CreateDirectory(sInBoxAux);
                } catch {
                    if (!Common.bIsAdmin) {
                        MessageBox.Show(string.Format("Unable to create folder {0}", sInBoxAux));
                    }
                }
            }
            // Same pattern for a RunTimeAux folder under the InBox, for example
            // C:\Docs\In\RunTimeAux.
            sRunTime = Path.Combine(Common.sInFold, "RunTimeAux");
            oDir = new DirectoryInfo(sRunTime);
            if (!oDir.Exists) {
                try {
                    Directory.CreateDirectory(sRunTime);
                } catch {
                    if (!Common.bIsAdmin) {
                        MessageBox.Show(string.Format("Unable to create folder {0}", sRunTime));
                    }
                }
            }
            // The remaining settings are copied straight from the controls without further checks.
            // The storage folder is not part of the check above, so it may be saved empty.
            Common.sInBackFold = tbInBackFolder.Text;
            Common.sOutBackFold = tbOutBackFolder.Text;
            Common.bBackInBox = chkBackInbox.Checked;
            Common.bBackOutBox = chkBackOutbox.Checked;
            Common.bInboxCombineComp = chkCombineComp.Checked;
            Common.bOutboxCombineComp = chkCombineCompOut.Checked;
            Common.bCommonInbox = chkCommonInbox.Checked;
            Common.bBackUsFormat = chkDateFormat.Checked;
            Common.sAdvFold = tbAdvFolder.Text;
            Common.sStorFold = tbStorBox.Text;
            Common.bBackInBox = chkBackInbox.Checked;
            Common.bBackOutBox = chkBackOutbox.Checked;
            Common.bBackUsFormat = chkDateFormat.Checked;
            Common.bDisableInboxScan = chkDisableInbox.Checked;
        }
        private void tbPort_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        private void tbKeepAlive_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        /// <summary>
        /// Runs on typing and also when a browse dialog or Restore sets the text, so choosing a
        /// folder in the dialog marks the page as changed.
        /// </summary>
        private void tbInFolder_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        private void tbOutFolder_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        /// <summary>
        /// Picks the folder the dialog opens on. That is the current InBox path if it exists;
        /// otherwise it is a VPort\InBox folder under the user's ApplicationData folder.
        /// </summary>
        private void btnInpFoldBrw_Click(object sender, EventArgs e) {
            FolderBrowserDialog dlg;
            dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            try {
                // Any exception in this block, for example from a malformed path string or a
                // failed CreateDirectory, sends the catch below to open the dialog at the
                // ApplicationData folder itself.
                dlg.Description = "Select folder where to store files before sending to VPad";
                if (tbInFolder.Text.Length > 0) {
                    dlg.SelectedPath = tbInFolder.Text;
                    DirectoryInfo oDir = new DirectoryInfo(dlg.SelectedPath);
                    if (!oDir.Exists)
                        dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\InBox";
                }
                else
                    dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\InBox";
                // Only the default path can be missing here, since an existing typed path was kept
                // as it is. The default folder is therefore created just by opening the dialog,
                // even if the user then cancels.
                if (!Directory.Exists(dlg.SelectedPath))
                    Directory.CreateDirectory(dlg.SelectedPath);
            }
            catch {
                dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            // Cancel leaves the text box as it was. OK writes the chosen path, which raises
            // tbInFolder_TextChanged.
            if (dlg.ShowDialog() == DialogResult.OK)
                tbInFolder.Text = dlg.SelectedPath;
            return;
        }
        /// <summary>
        /// Same starting-folder logic as btnInpFoldBrw_Click, for the InBox backup folder, with
        /// VPort\InBox\Backup under ApplicationData as the default that is created when missing.
        /// </summary>
        private void btnBackFoldBrw_Click(object sender, EventArgs e) {
            FolderBrowserDialog dlg;
            dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            dlg.Description = "Select folder where to store files after sending to VPad";
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            try {
                if (tbInBackFolder.Text.Length > 0) {
                    dlg.SelectedPath = tbInBackFolder.Text;
                    DirectoryInfo oDir = new DirectoryInfo(dlg.SelectedPath);
                    if (!oDir.Exists)
                        dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\InBox\\Backup";
                }
                else
                    dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\InBox\\Backup";
                // Checks the path picked above, whether typed or default; only a missing default
                // gets created.
                DirectoryInfo oDir1 = new DirectoryInfo(dlg.SelectedPath);
                if (!oDir1.Exists)
                    Directory.CreateDirectory(dlg.SelectedPath);
            }
            catch {
                dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            // Writing the text raises tbInBackFolder_TextChanged, which marks the page as changed.
            if (dlg.ShowDialog() == DialogResult.OK)
                tbInBackFolder.Text = dlg.SelectedPath;
            return;
        }
        /// <summary>
        /// Same starting-folder logic for the OutBox, with VPort\OutBox under ApplicationData as
        /// the default that is created when missing.
        /// </summary>
        private void btnOutFoldBrw_Click(object sender, EventArgs e) {
            FolderBrowserDialog dlg;
            dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            dlg.Description = "Select folder where to store files before sending to VPilot";
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            try {
                if (tbOutFolder.Text.Length > 0) {
                    dlg.SelectedPath = tbOutFolder.Text;
                    DirectoryInfo oDir = new DirectoryInfo(dlg.SelectedPath);
                    if (!oDir.Exists)
                        dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\OutBox";
                }
                else
                    dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\OutBox";
                DirectoryInfo oDir1 = new DirectoryInfo(dlg.SelectedPath);
                if (!oDir1.Exists)
                    Directory.CreateDirectory(dlg.SelectedPath);
            }
            catch {
                dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            if (dlg.ShowDialog() == DialogResult.OK)
                tbOutFolder.Text = dlg.SelectedPath;
            return;
        }
        /// <summary>
        /// Same starting-folder logic for the OutBox backup folder, with VPort\OutBox\Backup as the
        /// default that is created when missing.
        /// </summary>
        private void btnOutBackFoldBrw_Click(object sender, EventArgs e) {
            FolderBrowserDialog dlg;
            dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            dlg.Description = "Select folder where to store files after sending to VPilot";
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            try {
                if (tbOutBackFolder.Text.Length > 0) {
                    dlg.SelectedPath = tbOutBackFolder.Text;
                    DirectoryInfo oDir = new DirectoryInfo(dlg.SelectedPath);
                    if (!oDir.Exists)
                        dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\OutBox\\Backup";
                }
                else
                    dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\OutBox\\Backup";
                DirectoryInfo oDir1 = new DirectoryInfo(dlg.SelectedPath);
                if (!oDir1.Exists)
                    Directory.CreateDirectory(dlg.SelectedPath);
            }
            catch {
                dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            if (dlg.ShowDialog() == DialogResult.OK)
                tbOutBackFolder.Text = dlg.SelectedPath;
            return;
        }
        private void tbInBackFolder_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        private void tbOutBackFolder_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        /// <summary>
        /// Besides marking the page as changed, keeps the red asterisk for this required field in
        /// step with the text. It is shown when the AdvBox text is empty or only spaces, and hidden
        /// otherwise.
        /// </summary>
        private void tbAdvFolder_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (tbAdvFolder.Text.Trim().Length == 0)
                lblRedAdv.Visible = true;
            else
                lblRedAdv.Visible = false;
        }
        /// <summary>
        /// Same starting-folder logic for the AdvBox, with VPort\AdvBox under ApplicationData as
        /// the default that is created when missing. A chosen path hides the red asterisk through
        /// tbAdvFolder_TextChanged.
        /// </summary>
        private void btnAdvFoldBrw_Click(object sender, EventArgs e) {
            FolderBrowserDialog dlg;
            dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            dlg.Description = "Select folder where to get advertisement files";
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            try {
                if (tbAdvFolder.Text.Length > 0) {
                    dlg.SelectedPath = tbAdvFolder.Text;
                    DirectoryInfo oDir = new DirectoryInfo(dlg.SelectedPath);
                    if (!oDir.Exists)
                        dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\AdvBox";
                }
                else
                    dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\AdvBox";
                DirectoryInfo oDir1 = new DirectoryInfo(dlg.SelectedPath);
                if (!oDir1.Exists)
                    Directory.CreateDirectory(dlg.SelectedPath);
            }
            catch {
                dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            if (dlg.ShowDialog() == DialogResult.OK)
                tbAdvFolder.Text = dlg.SelectedPath;
            return;
        }
        /// <summary>
        /// Enables the OutBox backup folder and its browse button only while backup is on. The
        /// folder text is kept while they are off, and Apply still saves it.
        /// </summary>
        private void chkBackOutbox_CheckedChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (chkBackOutbox.Checked) {
                tbOutBackFolder.Enabled = true;
                btnOutBackFoldBrw.Enabled = true;
            } else {
                tbOutBackFolder.Enabled = false;
                btnOutBackFoldBrw.Enabled = false;
            }
        }
        /// <summary>
        /// Same enabling rule for the InBox backup folder and its browse button. Apply requires
        /// that folder to be filled in only while this box is checked.
        /// </summary>
        private void chkBackInbox_CheckedChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (chkBackInbox.Checked) {
                tbInBackFolder.Enabled = true;
                btnInBackFoldBrw.Enabled = true;
            } else {
                tbInBackFolder.Enabled = false;
                btnInBackFoldBrw.Enabled = false;
            }
        }
        /// <summary>
        /// Opens the InBox folder through the shell. It uses the applied setting
        /// Common.bInboxCombineComp, not the checkbox. When that setting is on and
        /// WinDLL.VpsGetRemoteComp returns a non-empty name, the folder opened is the configured
        /// path with one trailing backslash dropped and an underscore plus the name appended.
        /// </summary>
        private void btnExpInBox_Click(object sender, EventArgs e) {
            string sInBox = tbInFolder.Text;
            string sMachineName = WinDLL.VpsGetRemoteComp();
            // Adapt to combineComp option
            try {
                if (Common.bInboxCombineComp) {
                    if (sMachineName.Length > 0) {
                        // Example: C:\Docs\InBox\ with the name PC7 becomes C:\Docs\InBox_PC7. An
                        // empty path becomes _PC7.
                        if (sInBox.Length > 0 && sInBox[sInBox.Length - 1] == '\\')
                            sInBox = sInBox.Substring(0, sInBox.Length - 1);
                        sInBox = sInBox + "_" + sMachineName;
                    }
                }
                // Process.Start hands the folder path to the shell. A missing folder or any other
                // failure ends in the catch, which shows the exception message and stack trace
                // along with the text box value.
                Process.Start(sInBox);
            } catch (Exception ex) {
                string sEx = string.Format("Exception {0} in {1} when running {2}", ex.Message, ex.StackTrace, tbInFolder.Text);
                MessageBox.Show(sEx);
            }
        }
        /// <summary>
        /// Same computer-name adjustment as btnExpInBox_Click, driven by the applied
        /// Common.bOutboxCombineComp. Here only the Process.Start call sits inside the try.
        /// </summary>
        private void btnExpOutBox_Click(object sender, EventArgs e) {
            string sOutBox = tbOutFolder.Text;
            string sMachineName = WinDLL.VpsGetRemoteComp();
            // Adapt to combineComp option
            if (Common.bOutboxCombineComp) {
                if (sMachineName.Length > 0) {
                    if (sOutBox.Length > 0 && sOutBox[sOutBox.Length - 1] == '\\')
                        sOutBox = sOutBox.Substring(0, sOutBox.Length - 1);
                    sOutBox = sOutBox + "_" + sMachineName;
                }
            }
            try {
                Process.Start(sOutBox);
            } catch (Exception ex) {
                string sEx = string.Format("Exception {0} in {1} when running {2}. Check if folder exists.", ex.Message, ex.StackTrace, tbOutFolder.Text);
                MessageBox.Show(sEx);
            }
        }
        /// <summary>
        /// The AdvBox is opened exactly as typed, with no computer-name suffix.
        /// </summary>
        private void btnExpAdvBox_Click(object sender, EventArgs e) {
            try {
                Process.Start(tbAdvFolder.Text);
            } catch (Exception ex) {
                string sEx = string.Format("Exception {0} in {1} when running {2}. Check if folder exists.", ex.Message, ex.StackTrace, tbAdvFolder.Text);
                MessageBox.Show(sEx);
            }
        }
        /// <summary>
        /// Same starting-folder logic for the optional storage folder, with VPort\StorageBox under
        /// ApplicationData as the default that is created when missing.
        /// </summary>
        private void btnStorBoxBrw_Click(object sender, EventArgs e) {
            FolderBrowserDialog dlg;
            dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            dlg.Description = "Select folder where to store files";
            dlg.RootFolder = Environment.SpecialFolder.MyComputer;
            try {
                if (tbStorBox.Text.Length > 0) {
                    dlg.SelectedPath = tbStorBox.Text;
                    DirectoryInfo oDir = new DirectoryInfo(dlg.SelectedPath);
                    if (!oDir.Exists)
                        dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\StorageBox";
                }
                else
                    dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\VPort\\StorageBox";
                DirectoryInfo oDir1 = new DirectoryInfo(dlg.SelectedPath);
                if (!oDir1.Exists)
                    Directory.CreateDirectory(dlg.SelectedPath);
            }
            catch {
                dlg.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            }
            if (dlg.ShowDialog() == DialogResult.OK)
                tbStorBox.Text = dlg.SelectedPath;
        }
        private void tbStorBox_TextChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        private void chkDateFormat_CheckedChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        /// <summary>
        /// For an admin, works out again whether the InBox and OutBox boxes can be edited, using
        /// the current state of all three checkboxes and the same rule as the constructor. This
        /// handler and the two below have identical bodies, so a change to the rule must be made in
        /// all three and in the constructor.
        /// </summary>
        private void chkCombineComp_CheckedChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            if (Common.bIsAdmin) {
                tbInFolder.ReadOnly = true;
                tbOutFolder.ReadOnly = true;
                btnInpFoldBrw.Enabled = false;
                btnOutFoldBrw.Enabled = false;
                // Example: unchecking the last inbox option while chkCombineCompOut stays checked
                // makes the InBox read-only but leaves the OutBox editable.
                if (chkCommonInbox.Checked || chkCombineComp.Checked) {
                    tbInFolder.ReadOnly = false;
                    btnInpFoldBrw.Enabled = true;
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
                if (chkCombineCompOut.Checked) {
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
            }
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
        /// <summary>
        /// Same admin rule as chkCombineComp_CheckedChanged. Checking the shared-inbox option alone
        /// is enough to unlock both the InBox and the OutBox.
        /// </summary>
        private void chkCommonInbox_CheckedChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            if (Common.bIsAdmin) {
                tbInFolder.ReadOnly = true;
                tbOutFolder.ReadOnly = true;
                btnInpFoldBrw.Enabled = false;
                btnOutFoldBrw.Enabled = false;
                if (chkCommonInbox.Checked || chkCombineComp.Checked) {
                    tbInFolder.ReadOnly = false;
                    btnInpFoldBrw.Enabled = true;
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
                if (chkCombineCompOut.Checked) {
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
            }
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Same admin rule again. This checkbox on its own unlocks only the OutBox and its browse
        /// button.
        /// </summary>
        private void chkCombineCompOut_CheckedChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            if (Common.bIsAdmin) {
                tbInFolder.ReadOnly = true;
                tbOutFolder.ReadOnly = true;
                btnInpFoldBrw.Enabled = false;
                btnOutFoldBrw.Enabled = false;
                if (chkCommonInbox.Checked || chkCombineComp.Checked) {
                    tbInFolder.ReadOnly = false;
                    btnInpFoldBrw.Enabled = true;
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
                if (chkCombineCompOut.Checked) {
                    tbOutFolder.ReadOnly = false;
                    btnOutFoldBrw.Enabled = true;
                }
            }
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkDisableInbox_CheckedChanged(object sender, EventArgs e) {
            if (bInit)
                return; //don't execute control related calls when initializing
            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
    }
}
