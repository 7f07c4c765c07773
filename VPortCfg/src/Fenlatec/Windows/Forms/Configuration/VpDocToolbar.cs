/*
 * Shows a page of checkboxes, one for each viewer toolbar button. A checked box means the matching
 * ...ButDisabled flag in global::Configuration.Common is true. The constructor and Restore copy
 * those shared flags into the boxes, and Apply copies the boxes back using the same pairing. Each
 * CheckedChanged handler wired in InitializeComponent sets the shared WereChanges flag and enables
 * the Apply and Restore buttons on theForm.m_configurationForm, unless bInit is set while the
 * constructor fills the boxes. Restore reloads the boxes and then clears that marker and disables
 * both buttons, which cancels the handlers its own reload has fired.
 */
using System;
using System.Windows.Forms;
using System.Resources;

namespace Fenlatec.Windows.Forms.Configuration
{
    /// <summary>
    /// Overrides Apply and Restore from ConfigurationBaseControl and passes configName to the base
    /// constructor unchanged.
    /// </summary>
    public class VpDocToolbar : ConfigurationBaseControl
    {
        /// <summary>
        /// Five group boxes hold the checkboxes by topic: groupBox2 for save and print, groupBox1
        /// for orientation, groupBox3 for page stepping, groupBox4 for zoom, fit, signature wizard
        /// and text marking, and groupBox5 for the rest.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.OpenFileDialog m_fileDialog;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Each checkbox is bound to one flag in global::Configuration.Common, but the names do not
        /// always match: chkPrevPage maps to bPgUpButDisabled, chkShowCommerc to
        /// bCommTreeButDisabled, chkSlideShow to bSSListButDisabled, chkEditCfg to bConfButDisabled
        /// and chkShowInfo to bInfoButDisabled. A new box needs the same pairing in the
        /// constructor, Apply and Restore.
        /// </summary>
        private System.Windows.Forms.CheckBox chkArchive;
        private System.Windows.Forms.CheckBox chkLastSignDoc;
        private System.Windows.Forms.CheckBox chkLastUnsignDoc;
        private System.Windows.Forms.CheckBox chkLandscape;
        private System.Windows.Forms.CheckBox chkPortrait;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chkPrevPage;
        private System.Windows.Forms.CheckBox chkNextPage;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkZoomIn;
        private System.Windows.Forms.CheckBox chkZoomOut;
        private System.Windows.Forms.CheckBox chkFitWidth;
        private System.Windows.Forms.CheckBox chkFitPage;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox chkEditCfg;
        private System.Windows.Forms.CheckBox chkBrowse;
        private System.Windows.Forms.CheckBox chkSlideShow;
        private System.Windows.Forms.CheckBox chkShowCommerc;
        private System.Windows.Forms.CheckBox chkExit;
        private System.Windows.Forms.CheckBox chkShowInfo;
        private System.Windows.Forms.CheckBox chkCustom;
        private System.Windows.Forms.CheckBox chkSigWiz;
        private System.Windows.Forms.CheckBox chkMarkText;
        /// <summary>
        /// True only while the constructor loads the flags into the boxes. Every handler returns at
        /// once while it is set, so loading is not counted as a user edit. Restore does not set it.
        /// </summary>
        private bool bInit;

        public VpDocToolbar(string configName)
            : base(configName)
        {
            // Set before InitializeComponent attaches the CheckedChanged handlers and before the
            // assignments below run. Without it, every flag loaded as true would fire a handler,
            // set WereChanges and enable Apply and Restore as soon as the page is built.
            bInit = true;
            InitializeComponent();

            // Each box starts unchecked, so CheckedChanged fires only for flags that are true. For
            // example, bArchiveButDisabled true turns chkArchive on and fires
            // chkArchive_CheckedChanged, which bInit silences; a false flag raises no event.
            chkArchive.Checked = global::Configuration.Common.bArchiveButDisabled;
            chkLastUnsignDoc.Checked = global::Configuration.Common.bLastUnsignButDisabled;
            chkLastSignDoc.Checked = global::Configuration.Common.bLastSignButDisabled;

            chkPortrait.Checked = global::Configuration.Common.bPortraitButDisabled;
            chkLandscape.Checked = global::Configuration.Common.bLandscapeButDisabled;

            chkPrevPage.Checked = global::Configuration.Common.bPgUpButDisabled;
            chkNextPage.Checked = global::Configuration.Common.bPgDnButDisabled;

            chkZoomOut.Checked = global::Configuration.Common.bZoomOutButDisabled;
            chkZoomIn.Checked = global::Configuration.Common.bZoomInButDisabled;
            chkFitPage.Checked = global::Configuration.Common.bFitPageButDisabled;
            chkFitWidth.Checked = global::Configuration.Common.bFitWidthButDisabled;
            chkSigWiz.Checked = global::Configuration.Common.bSigWizButDisabled;
            chkMarkText.Checked = global::Configuration.Common.bMarkTextButDisabled;

            // These seven boxes come from groupBox5, and most of their flag names differ from the
            // box names (see the field notes).
            chkShowCommerc.Checked = global::Configuration.Common.bCommTreeButDisabled;
            chkCustom.Checked = global::Configuration.Common.bCustActButDisabled;
            chkSlideShow.Checked = global::Configuration.Common.bSSListButDisabled;
            chkBrowse.Checked = global::Configuration.Common.bBrowseButDisabled;
            chkEditCfg.Checked = global::Configuration.Common.bConfButDisabled;
            chkShowInfo.Checked = global::Configuration.Common.bInfoButDisabled;
            chkExit.Checked = global::Configuration.Common.bExitButDisabled;
            // Cleared last, so every change the user makes from here on is tracked.
            bInit = false;
        }

        /// <summary>
        /// Writes every checkbox state back into its shared Common flag, the reverse of the pairing
        /// used in the constructor and Restore. It leaves WereChanges and the Apply and Restore
        /// buttons as they are.
        /// </summary>
        public override void Apply()
        {
            // Checked maps straight to the flag: a checked box, labelled "Hide ...", stores true,
            // and an unchecked box stores false.
            global::Configuration.Common.bArchiveButDisabled = chkArchive.Checked;
            global::Configuration.Common.bLastUnsignButDisabled = chkLastUnsignDoc.Checked;
            global::Configuration.Common.bLastSignButDisabled = chkLastSignDoc.Checked;

            global::Configuration.Common.bPortraitButDisabled = chkPortrait.Checked;
            global::Configuration.Common.bLandscapeButDisabled = chkLandscape.Checked;

            global::Configuration.Common.bPgUpButDisabled = chkPrevPage.Checked;
            global::Configuration.Common.bPgDnButDisabled = chkNextPage.Checked;

            global::Configuration.Common.bZoomOutButDisabled = chkZoomOut.Checked;
            global::Configuration.Common.bZoomInButDisabled = chkZoomIn.Checked;
            global::Configuration.Common.bFitPageButDisabled = chkFitPage.Checked;
            global::Configuration.Common.bFitWidthButDisabled = chkFitWidth.Checked;
            global::Configuration.Common.bSigWizButDisabled = chkSigWiz.Checked;
            global::Configuration.Common.bMarkTextButDisabled = chkMarkText.Checked;

            global::Configuration.Common.bCommTreeButDisabled = chkShowCommerc.Checked;
            global::Configuration.Common.bCustActButDisabled = chkCustom.Checked;
            global::Configuration.Common.bSSListButDisabled = chkSlideShow.Checked;
            global::Configuration.Common.bBrowseButDisabled = chkBrowse.Checked;
            global::Configuration.Common.bConfButDisabled = chkEditCfg.Checked;
            global::Configuration.Common.bInfoButDisabled = chkShowInfo.Checked;
            global::Configuration.Common.bExitButDisabled = chkExit.Checked;
        }
        /// <summary>
        /// Reloads every box from the shared flags, dropping edits that were not applied. Because
        /// bInit stays false here, each box whose state differs from its flag fires its handler and
        /// marks changes again; boxes that already match raise no event.
        /// </summary>
        public override void Restore()
        {
            chkArchive.Checked = global::Configuration.Common.bArchiveButDisabled;
            chkLastUnsignDoc.Checked = global::Configuration.Common.bLastUnsignButDisabled;
            chkLastSignDoc.Checked = global::Configuration.Common.bLastSignButDisabled;

            chkPortrait.Checked = global::Configuration.Common.bPortraitButDisabled;
            chkLandscape.Checked = global::Configuration.Common.bLandscapeButDisabled;

            chkPrevPage.Checked = global::Configuration.Common.bPgUpButDisabled;
            chkNextPage.Checked = global::Configuration.Common.bPgDnButDisabled;

            chkZoomOut.Checked = global::Configuration.Common.bZoomOutButDisabled;
            chkZoomIn.Checked = global::Configuration.Common.bZoomInButDisabled;
            chkFitPage.Checked = global::Configuration.Common.bFitPageButDisabled;
            chkFitWidth.Checked = global::Configuration.Common.bFitWidthButDisabled;
            chkSigWiz.Checked = global::Configuration.Common.bSigWizButDisabled;
            chkMarkText.Checked = global::Configuration.Common.bMarkTextButDisabled;

            chkShowCommerc.Checked = global::Configuration.Common.bCommTreeButDisabled;
            chkCustom.Checked = global::Configuration.Common.bCustActButDisabled;
            chkSlideShow.Checked = global::Configuration.Common.bSSListButDisabled;
            chkBrowse.Checked = global::Configuration.Common.bBrowseButDisabled;
            chkEditCfg.Checked = global::Configuration.Common.bConfButDisabled;
            chkShowInfo.Checked = global::Configuration.Common.bInfoButDisabled;
            chkExit.Checked = global::Configuration.Common.bExitButDisabled;

            // Must come after the reload. The handlers fired above set WereChanges and enabled
            // both buttons, and these three lines return them to the unchanged state. Moved above
            // the reload, they would leave the page looking modified right after Restore.
            global::Configuration.Common.WereChanges = false;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;
        }

        /// <summary>
        /// Container for designer components. Nothing in this class assigns it, so it stays null
        /// and the check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;
    
        /// <summary>
        /// Disposes components only when disposing is true, meaning an explicit Dispose call and
        /// not finalization, then lets the base class release the control and its child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates the controls, adds each checkbox to its group box and attaches one
        /// CheckedChanged handler per checkbox. Layout is suspended on the group boxes and the
        /// control while children are added and resumed at the end, so positions are worked out
        /// once. This runs with bInit already true.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_fileDialog = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkLandscape = new System.Windows.Forms.CheckBox();
            this.chkPortrait = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkLastSignDoc = new System.Windows.Forms.CheckBox();
            this.chkLastUnsignDoc = new System.Windows.Forms.CheckBox();
            this.chkArchive = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkNextPage = new System.Windows.Forms.CheckBox();
            this.chkPrevPage = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkSigWiz = new System.Windows.Forms.CheckBox();
            this.chkFitWidth = new System.Windows.Forms.CheckBox();
            this.chkFitPage = new System.Windows.Forms.CheckBox();
            this.chkZoomIn = new System.Windows.Forms.CheckBox();
            this.chkZoomOut = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkCustom = new System.Windows.Forms.CheckBox();
            this.chkExit = new System.Windows.Forms.CheckBox();
            this.chkShowInfo = new System.Windows.Forms.CheckBox();
            this.chkEditCfg = new System.Windows.Forms.CheckBox();
            this.chkBrowse = new System.Windows.Forms.CheckBox();
            this.chkSlideShow = new System.Windows.Forms.CheckBox();
            this.chkShowCommerc = new System.Windows.Forms.CheckBox();
            this.chkMarkText = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            this.groupBox1.Controls.Add(this.chkLandscape);
            this.groupBox1.Controls.Add(this.chkPortrait);
            this.groupBox1.Location = new System.Drawing.Point(19, 136);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(309, 71);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Page orientation group";
            // 
            // chkLandscape
            // 
            this.chkLandscape.AutoSize = true;
            this.chkLandscape.Location = new System.Drawing.Point(6, 44);
            this.chkLandscape.Name = "chkLandscape";
            this.chkLandscape.Size = new System.Drawing.Size(185, 17);
            this.chkLandscape.TabIndex = 1;
            this.chkLandscape.Text = "Hide \'Set landscape mode\' button";
            this.chkLandscape.UseVisualStyleBackColor = true;
            this.chkLandscape.CheckedChanged += new System.EventHandler(this.chkLandscape_CheckedChanged);
            // 
            // chkPortrait
            // 
            this.chkPortrait.AutoSize = true;
            this.chkPortrait.Location = new System.Drawing.Point(6, 20);
            this.chkPortrait.Name = "chkPortrait";
            this.chkPortrait.Size = new System.Drawing.Size(168, 17);
            this.chkPortrait.TabIndex = 0;
            this.chkPortrait.Text = "Hide \'Set portrait mode\' button";
            this.chkPortrait.UseVisualStyleBackColor = true;
            this.chkPortrait.CheckedChanged += new System.EventHandler(this.chkPortrait_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkLastSignDoc);
            this.groupBox2.Controls.Add(this.chkLastUnsignDoc);
            this.groupBox2.Controls.Add(this.chkArchive);
            this.groupBox2.Location = new System.Drawing.Point(19, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(309, 96);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Save and print group";
            // 
            // chkLastSignDoc
            // 
            this.chkLastSignDoc.AutoSize = true;
            this.chkLastSignDoc.Location = new System.Drawing.Point(6, 67);
            this.chkLastSignDoc.Name = "chkLastSignDoc";
            this.chkLastSignDoc.Size = new System.Drawing.Size(212, 17);
            this.chkLastSignDoc.TabIndex = 2;
            this.chkLastSignDoc.Text = "Hide \'Print last signed document\' button";
            this.chkLastSignDoc.UseVisualStyleBackColor = true;
            this.chkLastSignDoc.CheckedChanged += new System.EventHandler(this.chkLastSignDoc_CheckedChanged);
            // 
            // chkLastUnsignDoc
            // 
            this.chkLastUnsignDoc.AutoSize = true;
            this.chkLastUnsignDoc.Location = new System.Drawing.Point(6, 43);
            this.chkLastUnsignDoc.Name = "chkLastUnsignDoc";
            this.chkLastUnsignDoc.Size = new System.Drawing.Size(224, 17);
            this.chkLastUnsignDoc.TabIndex = 1;
            this.chkLastUnsignDoc.Text = "Hide \'Print last unsigned document\' button";
            this.chkLastUnsignDoc.UseVisualStyleBackColor = true;
            this.chkLastUnsignDoc.CheckedChanged += new System.EventHandler(this.chkLastUnsignDoc_CheckedChanged);
            // 
            // chkArchive
            // 
            this.chkArchive.AutoSize = true;
            this.chkArchive.Location = new System.Drawing.Point(6, 19);
            this.chkArchive.Name = "chkArchive";
            this.chkArchive.Size = new System.Drawing.Size(174, 17);
            this.chkArchive.TabIndex = 0;
            this.chkArchive.Text = "Hide \'Archive document\' button";
            this.chkArchive.UseVisualStyleBackColor = true;
            this.chkArchive.CheckedChanged += new System.EventHandler(this.chkArchive_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkNextPage);
            this.groupBox3.Controls.Add(this.chkPrevPage);
            this.groupBox3.Location = new System.Drawing.Point(19, 268);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(309, 81);
            this.groupBox3.TabIndex = 21;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Set Page number group";
            // 
            // chkNextPage
            // 
            this.chkNextPage.AutoSize = true;
            this.chkNextPage.Location = new System.Drawing.Point(6, 44);
            this.chkNextPage.Name = "chkNextPage";
            this.chkNextPage.Size = new System.Drawing.Size(137, 17);
            this.chkNextPage.TabIndex = 1;
            this.chkNextPage.Text = "Hide \'Next page\' button";
            this.chkNextPage.UseVisualStyleBackColor = true;
            this.chkNextPage.CheckedChanged += new System.EventHandler(this.chkNextPage_CheckedChanged);
            // 
            // chkPrevPage
            // 
            this.chkPrevPage.AutoSize = true;
            this.chkPrevPage.Location = new System.Drawing.Point(6, 20);
            this.chkPrevPage.Name = "chkPrevPage";
            this.chkPrevPage.Size = new System.Drawing.Size(156, 17);
            this.chkPrevPage.TabIndex = 0;
            this.chkPrevPage.Text = "Hide \'Previous page\' button";
            this.chkPrevPage.UseVisualStyleBackColor = true;
            this.chkPrevPage.CheckedChanged += new System.EventHandler(this.chkPrevPage_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkMarkText);
            this.groupBox4.Controls.Add(this.chkSigWiz);
            this.groupBox4.Controls.Add(this.chkFitWidth);
            this.groupBox4.Controls.Add(this.chkFitPage);
            this.groupBox4.Controls.Add(this.chkZoomIn);
            this.groupBox4.Controls.Add(this.chkZoomOut);
            this.groupBox4.Location = new System.Drawing.Point(345, 4);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(263, 158);
            this.groupBox4.TabIndex = 22;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Set Page size group";
            // 
            // chkSigWiz
            // 
            this.chkSigWiz.AutoSize = true;
            this.chkSigWiz.Location = new System.Drawing.Point(7, 112);
            this.chkSigWiz.Name = "chkSigWiz";
            this.chkSigWiz.Size = new System.Drawing.Size(215, 17);
            this.chkSigWiz.TabIndex = 5;
            this.chkSigWiz.Text = "Hide \'Signature Wizard on-the-fly\' button";
            this.chkSigWiz.UseVisualStyleBackColor = true;
            this.chkSigWiz.CheckedChanged += new System.EventHandler(this.chkSigWiz_CheckedChanged);
            // 
            // chkFitWidth
            // 
            this.chkFitWidth.AutoSize = true;
            this.chkFitWidth.Location = new System.Drawing.Point(7, 90);
            this.chkFitWidth.Name = "chkFitWidth";
            this.chkFitWidth.Size = new System.Drawing.Size(130, 17);
            this.chkFitWidth.TabIndex = 4;
            this.chkFitWidth.Text = "Hide \'Fit Width\' button";
            this.chkFitWidth.UseVisualStyleBackColor = true;
            this.chkFitWidth.CheckedChanged += new System.EventHandler(this.chkFitWidth_CheckedChanged);
            // 
            // chkFitPage
            // 
            this.chkFitPage.AutoSize = true;
            this.chkFitPage.Location = new System.Drawing.Point(7, 67);
            this.chkFitPage.Name = "chkFitPage";
            this.chkFitPage.Size = new System.Drawing.Size(127, 17);
            this.chkFitPage.TabIndex = 3;
            this.chkFitPage.Text = "Hide \'Fit Page\' button";
            this.chkFitPage.UseVisualStyleBackColor = true;
            this.chkFitPage.CheckedChanged += new System.EventHandler(this.chkFitPage_CheckedChanged);
            // 
            // chkZoomIn
            // 
            this.chkZoomIn.AutoSize = true;
            this.chkZoomIn.Location = new System.Drawing.Point(7, 44);
            this.chkZoomIn.Name = "chkZoomIn";
            this.chkZoomIn.Size = new System.Drawing.Size(127, 17);
            this.chkZoomIn.TabIndex = 1;
            this.chkZoomIn.Text = "Hide \'Zoom In\' button";
            this.chkZoomIn.UseVisualStyleBackColor = true;
            this.chkZoomIn.CheckedChanged += new System.EventHandler(this.chkZoomIn_CheckedChanged);
            // 
            // chkZoomOut
            // 
            this.chkZoomOut.AutoSize = true;
            this.chkZoomOut.Location = new System.Drawing.Point(7, 20);
            this.chkZoomOut.Name = "chkZoomOut";
            this.chkZoomOut.Size = new System.Drawing.Size(135, 17);
            this.chkZoomOut.TabIndex = 0;
            this.chkZoomOut.Text = "Hide \'Zoom Out\' button";
            this.chkZoomOut.UseVisualStyleBackColor = true;
            this.chkZoomOut.CheckedChanged += new System.EventHandler(this.chkZoomOut_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkCustom);
            this.groupBox5.Controls.Add(this.chkExit);
            this.groupBox5.Controls.Add(this.chkShowInfo);
            this.groupBox5.Controls.Add(this.chkEditCfg);
            this.groupBox5.Controls.Add(this.chkBrowse);
            this.groupBox5.Controls.Add(this.chkSlideShow);
            this.groupBox5.Controls.Add(this.chkShowCommerc);
            this.groupBox5.Location = new System.Drawing.Point(345, 165);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(263, 184);
            this.groupBox5.TabIndex = 23;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Miscellaneous group";
            // 
            // chkCustom
            // 
            this.chkCustom.AutoSize = true;
            this.chkCustom.Location = new System.Drawing.Point(7, 162);
            this.chkCustom.Name = "chkCustom";
            this.chkCustom.Size = new System.Drawing.Size(161, 17);
            this.chkCustom.TabIndex = 6;
            this.chkCustom.Text = "Hide \'Custom Actions\' button";
            this.chkCustom.UseVisualStyleBackColor = true;
            this.chkCustom.CheckedChanged += new System.EventHandler(this.chkCustom_CheckedChanged);
            // 
            // chkExit
            // 
            this.chkExit.AutoSize = true;
            this.chkExit.Location = new System.Drawing.Point(7, 139);
            this.chkExit.Name = "chkExit";
            this.chkExit.Size = new System.Drawing.Size(146, 17);
            this.chkExit.TabIndex = 5;
            this.chkExit.Text = "Hide \'Exit program\' button";
            this.chkExit.UseVisualStyleBackColor = true;
            this.chkExit.CheckedChanged += new System.EventHandler(this.chkExit_CheckedChanged);
            // 
            // chkShowInfo
            // 
            this.chkShowInfo.AutoSize = true;
            this.chkShowInfo.Location = new System.Drawing.Point(7, 116);
            this.chkShowInfo.Name = "chkShowInfo";
            this.chkShowInfo.Size = new System.Drawing.Size(116, 17);
            this.chkShowInfo.TabIndex = 4;
            this.chkShowInfo.Text = "Hide \'About\' button";
            this.chkShowInfo.UseVisualStyleBackColor = true;
            this.chkShowInfo.CheckedChanged += new System.EventHandler(this.chkShowInfo_CheckedChanged);
            // 
            // chkEditCfg
            // 
            this.chkEditCfg.AutoSize = true;
            this.chkEditCfg.Location = new System.Drawing.Point(7, 92);
            this.chkEditCfg.Name = "chkEditCfg";
            this.chkEditCfg.Size = new System.Drawing.Size(171, 17);
            this.chkEditCfg.TabIndex = 3;
            this.chkEditCfg.Text = "Hide \'Edit Configuration\' button";
            this.chkEditCfg.UseVisualStyleBackColor = true;
            this.chkEditCfg.CheckedChanged += new System.EventHandler(this.chkEditCfg_CheckedChanged);
            // 
            // chkBrowse
            // 
            this.chkBrowse.AutoSize = true;
            this.chkBrowse.Location = new System.Drawing.Point(7, 68);
            this.chkBrowse.Name = "chkBrowse";
            this.chkBrowse.Size = new System.Drawing.Size(185, 17);
            this.chkBrowse.TabIndex = 2;
            this.chkBrowse.Text = "Hide \'Browse Commercials\' button";
            this.chkBrowse.UseVisualStyleBackColor = true;
            this.chkBrowse.CheckedChanged += new System.EventHandler(this.chkBrowse_CheckedChanged);
            // 
            // chkSlideShow
            // 
            this.chkSlideShow.AutoSize = true;
            this.chkSlideShow.Location = new System.Drawing.Point(7, 44);
            this.chkSlideShow.Name = "chkSlideShow";
            this.chkSlideShow.Size = new System.Drawing.Size(187, 17);
            this.chkSlideShow.TabIndex = 1;
            this.chkSlideShow.Text = "Hide \'Index of Slide Shows\' button";
            this.chkSlideShow.UseVisualStyleBackColor = true;
            this.chkSlideShow.CheckedChanged += new System.EventHandler(this.chkSlideShow_CheckedChanged);
            // 
            // chkShowCommerc
            // 
            this.chkShowCommerc.AutoSize = true;
            this.chkShowCommerc.Location = new System.Drawing.Point(7, 20);
            this.chkShowCommerc.Name = "chkShowCommerc";
            this.chkShowCommerc.Size = new System.Drawing.Size(188, 17);
            this.chkShowCommerc.TabIndex = 0;
            this.chkShowCommerc.Text = "Hide \'Index of Commercials\' button";
            this.chkShowCommerc.UseVisualStyleBackColor = true;
            this.chkShowCommerc.CheckedChanged += new System.EventHandler(this.chkShowCommerc_CheckedChanged);
            // 
            // chkMarkText
            // 
            this.chkMarkText.AutoSize = true;
            this.chkMarkText.Location = new System.Drawing.Point(7, 132);
            this.chkMarkText.Name = "chkMarkText";
            this.chkMarkText.Size = new System.Drawing.Size(141, 17);
            this.chkMarkText.TabIndex = 6;
            this.chkMarkText.Text = "Hide \'Mark a text\' button";
            this.chkMarkText.UseVisualStyleBackColor = true;
            this.chkMarkText.CheckedChanged += new System.EventHandler(this.chkMarkText_CheckedChanged);
            // 
            // VpDocToolbar
            // 
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "VpDocToolbar";
            this.Size = new System.Drawing.Size(672, 352);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The handlers below share one body. Outside the constructor's load, any change to a box
        /// sets WereChanges and enables Apply and Restore on the configuration form. No handler
        /// clears the marker, so a box toggled on and back off still counts as a change until
        /// Restore runs.
        /// </summary>
        private void chkArchive_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Tied to chkLastUnsignDoc, which Apply stores in bLastUnsignButDisabled.
        /// </summary>
        private void chkLastUnsignDoc_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkLastSignDoc_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// chkPortrait and chkLandscape are independent: nothing stops both being checked, and
        /// Apply writes both flags as they stand.
        /// </summary>
        private void chkPortrait_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkLandscape_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Page-step boxes feed bPgUpButDisabled (previous) and bPgDnButDisabled (next), as paired
        /// in Apply and Restore.
        /// </summary>
        private void chkPrevPage_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkNextPage_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkSetPage_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Zoom and fit boxes in groupBox4 each set their own flag and trigger the same change
        /// marking.
        /// </summary>
        private void chkZoomOut_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkZoomIn_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkSetZoom_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkFitPage_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkFitWidth_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// chkShowCommerc is stored as bCommTreeButDisabled, not under a name matching the box.
        /// </summary>
        private void chkShowCommerc_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// chkSlideShow is stored as bSSListButDisabled.
        /// </summary>
        private void chkSlideShow_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkBrowse_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// chkEditCfg is stored as bConfButDisabled. Checking it only sets that flag; this page
        /// stays open and editable.
        /// </summary>
        private void chkEditCfg_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// chkShowInfo, labelled for the About button, is stored as bInfoButDisabled.
        /// </summary>
        private void chkShowInfo_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkExit_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkCustom_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// chkSigWiz sits in groupBox4 with the zoom and fit boxes but has its own
        /// bSigWizButDisabled flag.
        /// </summary>
        private void chkSigWiz_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// chkMarkText sits below chkSigWiz in groupBox4 and feeds bMarkTextButDisabled; like every
        /// other box, it is attached in InitializeComponent.
        /// </summary>
        private void chkMarkText_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit) return;
            global::Configuration.Common.WereChanges = true;
            global::Configuration.Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            global::Configuration.Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
    }
}
