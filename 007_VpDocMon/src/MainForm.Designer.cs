namespace VpDocMon
{
    partial class MainForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.sfd = new System.Windows.Forms.SaveFileDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.pictBoxTop = new System.Windows.Forms.PictureBox();
            this.csMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniToolbars = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mniFullScreen = new System.Windows.Forms.ToolStripMenuItem();
            this.mniShowLog = new System.Windows.Forms.ToolStripMenuItem();
            this.leftsideToolbarsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectCommercialsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.vPadMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showInformationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.captureScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictBoxBottom = new System.Windows.Forms.PictureBox();
            this.pictBox = new System.Windows.Forms.PictureBox();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblPages = new System.Windows.Forms.Label();
            this.txtCurPage = new System.Windows.Forms.TextBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.cmbScale = new System.Windows.Forms.ComboBox();
            this.btnFitPage = new System.Windows.Forms.CheckBox();
            this.btnFitWidth = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnLandDoc = new System.Windows.Forms.RadioButton();
            this.btnPortDoc = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnValidate = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnInfo = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSendToVPad = new System.Windows.Forms.Button();
            this.btnLoadFile = new System.Windows.Forms.Button();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxTop)).BeginInit();
            this.csMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.SuspendLayout();
            // 
            // ofd
            // 
            this.ofd.AddExtension = false;
            this.ofd.Filter = "All files|*.*";
            this.ofd.RestoreDirectory = true;
            this.ofd.SupportMultiDottedExtensions = true;
            // 
            // sfd
            // 
            this.sfd.AddExtension = false;
            this.sfd.Filter = "All files|*.*";
            this.sfd.RestoreDirectory = true;
            this.sfd.SupportMultiDottedExtensions = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AutoScroll = true;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1.Controls.Add(this.pictBox);
            this.splitContainer1.Panel1.ClientSizeChanged += new System.EventHandler(this.splitContainer1_Panel1_ClientSizeChanged);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.AutoScrollMinSize = new System.Drawing.Size(0, 10);
            this.splitContainer1.Panel2.Controls.Add(this.lstLog);
            this.splitContainer1.Panel2.ClientSizeChanged += new System.EventHandler(this.splitContainer1_Panel2_ClientSizeChanged);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.Size = new System.Drawing.Size(1044, 457);
            this.splitContainer1.SplitterDistance = 393;
            this.splitContainer1.TabIndex = 29;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.MinimumSize = new System.Drawing.Size(2, 2);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainer2.Panel1.Controls.Add(this.pictBoxTop);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.splitContainer2.Panel2.Controls.Add(this.pictBoxBottom);
            this.splitContainer2.Size = new System.Drawing.Size(1042, 455);
            this.splitContainer2.SplitterDistance = 510;
            this.splitContainer2.TabIndex = 2;
            // 
            // pictBoxTop
            // 
            this.pictBoxTop.ContextMenuStrip = this.csMenu;
            this.pictBoxTop.Location = new System.Drawing.Point(0, 0);
            this.pictBoxTop.MinimumSize = new System.Drawing.Size(2, 2);
            this.pictBoxTop.Name = "pictBoxTop";
            this.pictBoxTop.Size = new System.Drawing.Size(2, 2);
            this.pictBoxTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBoxTop.TabIndex = 0;
            this.pictBoxTop.TabStop = false;
            // 
            // csMenu
            // 
            this.csMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniToolbars,
            this.toolStripSeparator1,
            this.mniFullScreen,
            this.mniShowLog,
            this.leftsideToolbarsToolStripMenuItem,
            this.selectCommercialsToolStripMenuItem,
            this.toolStripSeparator2,
            this.vPadMenuToolStripMenuItem});
            this.csMenu.Name = "csMenu";
            this.csMenu.Size = new System.Drawing.Size(166, 148);
            // 
            // mniToolbars
            // 
            this.mniToolbars.CheckOnClick = true;
            this.mniToolbars.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mniToolbars.Name = "mniToolbars";
            this.mniToolbars.Size = new System.Drawing.Size(165, 22);
            this.mniToolbars.Text = "Show &Toolbars";
            this.mniToolbars.Click += new System.EventHandler(this.toolbarsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(162, 6);
            // 
            // mniFullScreen
            // 
            this.mniFullScreen.CheckOnClick = true;
            this.mniFullScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mniFullScreen.Name = "mniFullScreen";
            this.mniFullScreen.Size = new System.Drawing.Size(165, 22);
            this.mniFullScreen.Text = "View &Full Screen";
            this.mniFullScreen.Click += new System.EventHandler(this.fullScreenToolStripMenuItem_Click);
            // 
            // mniShowLog
            // 
            this.mniShowLog.CheckOnClick = true;
            this.mniShowLog.Name = "mniShowLog";
            this.mniShowLog.Size = new System.Drawing.Size(165, 22);
            this.mniShowLog.Text = "&Show log";
            this.mniShowLog.Click += new System.EventHandler(this.showLogToolStripMenuItem_Click);
            // 
            // leftsideToolbarsToolStripMenuItem
            // 
            this.leftsideToolbarsToolStripMenuItem.CheckOnClick = true;
            this.leftsideToolbarsToolStripMenuItem.Name = "leftsideToolbarsToolStripMenuItem";
            this.leftsideToolbarsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.leftsideToolbarsToolStripMenuItem.Text = "Left-side toolbars";
            this.leftsideToolbarsToolStripMenuItem.Click += new System.EventHandler(this.leftsideToolbarsToolStripMenuItem_Click);
            // 
            // selectCommercialsToolStripMenuItem
            // 
            this.selectCommercialsToolStripMenuItem.Name = "selectCommercialsToolStripMenuItem";
            this.selectCommercialsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.selectCommercialsToolStripMenuItem.Text = "Select commercials";
            this.selectCommercialsToolStripMenuItem.Click += new System.EventHandler(this.selectCommercialsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(162, 6);
            // 
            // vPadMenuToolStripMenuItem
            // 
            this.vPadMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showInformationToolStripMenuItem,
            this.captureScreenToolStripMenuItem,
            this.calibrateToolStripMenuItem});
            this.vPadMenuToolStripMenuItem.Name = "vPadMenuToolStripMenuItem";
            this.vPadMenuToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.vPadMenuToolStripMenuItem.Text = "VPad menu";
            // 
            // showInformationToolStripMenuItem
            // 
            this.showInformationToolStripMenuItem.Name = "showInformationToolStripMenuItem";
            this.showInformationToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.showInformationToolStripMenuItem.Text = "Show information";
            // 
            // captureScreenToolStripMenuItem
            // 
            this.captureScreenToolStripMenuItem.Name = "captureScreenToolStripMenuItem";
            this.captureScreenToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.captureScreenToolStripMenuItem.Text = "Capture screen";
            this.captureScreenToolStripMenuItem.Click += new System.EventHandler(this.captureScreenToolStripMenuItem_Click);
            // 
            // calibrateToolStripMenuItem
            // 
            this.calibrateToolStripMenuItem.Name = "calibrateToolStripMenuItem";
            this.calibrateToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.calibrateToolStripMenuItem.Text = "Calibrate";
            // 
            // pictBoxBottom
            // 
            this.pictBoxBottom.ContextMenuStrip = this.csMenu;
            this.pictBoxBottom.Location = new System.Drawing.Point(0, 0);
            this.pictBoxBottom.MinimumSize = new System.Drawing.Size(2, 2);
            this.pictBoxBottom.Name = "pictBoxBottom";
            this.pictBoxBottom.Size = new System.Drawing.Size(2, 2);
            this.pictBoxBottom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBoxBottom.TabIndex = 0;
            this.pictBoxBottom.TabStop = false;
            // 
            // pictBox
            // 
            this.pictBox.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pictBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictBox.ContextMenuStrip = this.csMenu;
            this.pictBox.Location = new System.Drawing.Point(0, 0);
            this.pictBox.Margin = new System.Windows.Forms.Padding(4);
            this.pictBox.MinimumSize = new System.Drawing.Size(20, 20);
            this.pictBox.Name = "pictBox";
            this.pictBox.Size = new System.Drawing.Size(20, 20);
            this.pictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBox.TabIndex = 1;
            this.pictBox.TabStop = false;
            this.pictBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseMove);
            this.pictBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseDown);
            this.pictBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictBox_Paint);
            this.pictBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictBox_MouseUp);
            // 
            // lstLog
            // 
            this.lstLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstLog.FormattingEnabled = true;
            this.lstLog.HorizontalScrollbar = true;
            this.lstLog.ItemHeight = 16;
            this.lstLog.Location = new System.Drawing.Point(0, 0);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(148, 36);
            this.lstLog.TabIndex = 29;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblPages);
            this.groupBox3.Controls.Add(this.txtCurPage);
            this.groupBox3.Controls.Add(this.btnPrev);
            this.groupBox3.Controls.Add(this.btnNext);
            this.groupBox3.Location = new System.Drawing.Point(163, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(146, 49);
            this.groupBox3.TabIndex = 37;
            this.groupBox3.TabStop = false;
            // 
            // lblPages
            // 
            this.lblPages.AutoSize = true;
            this.lblPages.Location = new System.Drawing.Point(98, 18);
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(30, 16);
            this.lblPages.TabIndex = 28;
            this.lblPages.Text = "of 1";
            // 
            // txtCurPage
            // 
            this.txtCurPage.AcceptsReturn = true;
            this.txtCurPage.AcceptsTab = true;
            this.txtCurPage.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCurPage.Location = new System.Drawing.Point(64, 15);
            this.txtCurPage.MaxLength = 4;
            this.txtCurPage.Name = "txtCurPage";
            this.txtCurPage.Size = new System.Drawing.Size(26, 23);
            this.txtCurPage.TabIndex = 38;
            this.txtCurPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtCurPage.TextChanged += new System.EventHandler(this.txtCurPage_TextChanged);
            this.txtCurPage.Leave += new System.EventHandler(this.txtCurPage_Leave);
            this.txtCurPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCurPage_KeyPress);
            // 
            // btnPrev
            // 
            this.btnPrev.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnPrev.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrev.Image = global::VpDocMon.Properties.Resources.up;
            this.btnPrev.Location = new System.Drawing.Point(4, 13);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(28, 28);
            this.btnPrev.TabIndex = 25;
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Image = global::VpDocMon.Properties.Resources.down;
            this.btnNext.Location = new System.Drawing.Point(34, 13);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(28, 28);
            this.btnNext.TabIndex = 26;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.btnZoomOut);
            this.groupBox4.Controls.Add(this.btnZoomIn);
            this.groupBox4.Controls.Add(this.cmbScale);
            this.groupBox4.Controls.Add(this.btnFitPage);
            this.groupBox4.Controls.Add(this.btnFitWidth);
            this.groupBox4.Location = new System.Drawing.Point(316, 2);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(218, 49);
            this.groupBox4.TabIndex = 38;
            this.groupBox4.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(130, 21);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 16);
            this.label1.TabIndex = 35;
            this.label1.Text = "%";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnZoomOut.FlatAppearance.BorderSize = 0;
            this.btnZoomOut.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomOut.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.Image = global::VpDocMon.Properties.Resources.zoomout;
            this.btnZoomOut.Location = new System.Drawing.Point(4, 13);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(28, 28);
            this.btnZoomOut.TabIndex = 30;
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.Click += new System.EventHandler(this.bZoomOut_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnZoomIn.FlatAppearance.BorderSize = 0;
            this.btnZoomIn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnZoomIn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.Image = global::VpDocMon.Properties.Resources.zoomin;
            this.btnZoomIn.Location = new System.Drawing.Point(34, 13);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(28, 28);
            this.btnZoomIn.TabIndex = 31;
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.Click += new System.EventHandler(this.bZoomIn_Click);
            // 
            // cmbScale
            // 
            this.cmbScale.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbScale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbScale.FormattingEnabled = true;
            this.cmbScale.Location = new System.Drawing.Point(76, 17);
            this.cmbScale.Name = "cmbScale";
            this.cmbScale.Size = new System.Drawing.Size(46, 24);
            this.cmbScale.TabIndex = 34;
            this.cmbScale.SelectedIndexChanged += new System.EventHandler(this.cmbScale_SelectedIndexChanged);
            this.cmbScale.Leave += new System.EventHandler(this.cmbScale_Leave);
            this.cmbScale.Enter += new System.EventHandler(this.cmbScale_Enter);
            this.cmbScale.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbScale_KeyPress);
            // 
            // btnFitPage
            // 
            this.btnFitPage.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnFitPage.AutoEllipsis = true;
            this.btnFitPage.BackColor = System.Drawing.SystemColors.Control;
            this.btnFitPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFitPage.FlatAppearance.BorderSize = 0;
            this.btnFitPage.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
            this.btnFitPage.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnFitPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnFitPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFitPage.Image = global::VpDocMon.Properties.Resources.fitpage;
            this.btnFitPage.Location = new System.Drawing.Point(186, 13);
            this.btnFitPage.Name = "btnFitPage";
            this.btnFitPage.Size = new System.Drawing.Size(28, 28);
            this.btnFitPage.TabIndex = 33;
            this.btnFitPage.UseVisualStyleBackColor = false;
            this.btnFitPage.Click += new System.EventHandler(this.btnFitPage_Click);
            // 
            // btnFitWidth
            // 
            this.btnFitWidth.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnFitWidth.AutoEllipsis = true;
            this.btnFitWidth.BackColor = System.Drawing.SystemColors.Control;
            this.btnFitWidth.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFitWidth.FlatAppearance.BorderSize = 0;
            this.btnFitWidth.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
            this.btnFitWidth.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnFitWidth.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnFitWidth.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFitWidth.Image = global::VpDocMon.Properties.Resources.fitwidth;
            this.btnFitWidth.Location = new System.Drawing.Point(156, 13);
            this.btnFitWidth.Name = "btnFitWidth";
            this.btnFitWidth.Size = new System.Drawing.Size(28, 28);
            this.btnFitWidth.TabIndex = 32;
            this.btnFitWidth.UseVisualStyleBackColor = false;
            this.btnFitWidth.Click += new System.EventHandler(this.btnFitWidth_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnLandDoc);
            this.groupBox1.Controls.Add(this.btnPortDoc);
            this.groupBox1.Location = new System.Drawing.Point(85, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(71, 49);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            // 
            // btnLandDoc
            // 
            this.btnLandDoc.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnLandDoc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLandDoc.FlatAppearance.BorderSize = 0;
            this.btnLandDoc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
            this.btnLandDoc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnLandDoc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnLandDoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLandDoc.Image = global::VpDocMon.Properties.Resources.landscape;
            this.btnLandDoc.Location = new System.Drawing.Point(36, 13);
            this.btnLandDoc.Name = "btnLandDoc";
            this.btnLandDoc.Size = new System.Drawing.Size(28, 28);
            this.btnLandDoc.TabIndex = 21;
            this.btnLandDoc.UseVisualStyleBackColor = true;
            this.btnLandDoc.Click += new System.EventHandler(this.bLandDoc_Click);
            // 
            // btnPortDoc
            // 
            this.btnPortDoc.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnPortDoc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnPortDoc.FlatAppearance.BorderSize = 0;
            this.btnPortDoc.FlatAppearance.CheckedBackColor = System.Drawing.Color.Gray;
            this.btnPortDoc.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnPortDoc.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnPortDoc.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPortDoc.Image = global::VpDocMon.Properties.Resources.portrait;
            this.btnPortDoc.Location = new System.Drawing.Point(6, 13);
            this.btnPortDoc.Name = "btnPortDoc";
            this.btnPortDoc.Size = new System.Drawing.Size(28, 28);
            this.btnPortDoc.TabIndex = 27;
            this.btnPortDoc.UseVisualStyleBackColor = true;
            this.btnPortDoc.Click += new System.EventHandler(this.btnPortDoc_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.btnValidate);
            this.groupBox5.Controls.Add(this.btnExit);
            this.groupBox5.Controls.Add(this.btnInfo);
            this.groupBox5.Location = new System.Drawing.Point(540, 2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(114, 49);
            this.groupBox5.TabIndex = 39;
            this.groupBox5.TabStop = false;
            // 
            // btnValidate
            // 
            this.btnValidate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnValidate.FlatAppearance.BorderSize = 0;
            this.btnValidate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnValidate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnValidate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnValidate.Image = global::VpDocMon.Properties.Resources.apply1;
            this.btnValidate.Location = new System.Drawing.Point(10, 13);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new System.Drawing.Size(28, 28);
            this.btnValidate.TabIndex = 44;
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new System.EventHandler(this.btnValidate_Click);
            // 
            // btnExit
            // 
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.FlatAppearance.BorderSize = 0;
            this.btnExit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnExit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Image = global::VpDocMon.Properties.Resources.exit;
            this.btnExit.Location = new System.Drawing.Point(70, 13);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(28, 28);
            this.btnExit.TabIndex = 43;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnInfo
            // 
            this.btnInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInfo.FlatAppearance.BorderSize = 0;
            this.btnInfo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnInfo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInfo.Image = global::VpDocMon.Properties.Resources.info;
            this.btnInfo.Location = new System.Drawing.Point(40, 13);
            this.btnInfo.Name = "btnInfo";
            this.btnInfo.Size = new System.Drawing.Size(28, 28);
            this.btnInfo.TabIndex = 34;
            this.btnInfo.UseVisualStyleBackColor = true;
            this.btnInfo.Click += new System.EventHandler(this.btnInfo_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnSendToVPad);
            this.groupBox2.Controls.Add(this.btnLoadFile);
            this.groupBox2.Location = new System.Drawing.Point(3, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(77, 49);
            this.groupBox2.TabIndex = 36;
            this.groupBox2.TabStop = false;
            // 
            // btnSendToVPad
            // 
            this.btnSendToVPad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSendToVPad.FlatAppearance.BorderSize = 0;
            this.btnSendToVPad.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnSendToVPad.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnSendToVPad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSendToVPad.Image = global::VpDocMon.Properties.Resources.tool_clipboard;
            this.btnSendToVPad.Location = new System.Drawing.Point(40, 13);
            this.btnSendToVPad.Margin = new System.Windows.Forms.Padding(4);
            this.btnSendToVPad.Name = "btnSendToVPad";
            this.btnSendToVPad.Size = new System.Drawing.Size(28, 28);
            this.btnSendToVPad.TabIndex = 4;
            this.btnSendToVPad.UseVisualStyleBackColor = true;
            this.btnSendToVPad.MouseClick += new System.Windows.Forms.MouseEventHandler(this.btnSendToVPad_MouseClick);
            // 
            // btnLoadFile
            // 
            this.btnLoadFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnLoadFile.FlatAppearance.BorderSize = 0;
            this.btnLoadFile.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Gray;
            this.btnLoadFile.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Silver;
            this.btnLoadFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLoadFile.Image = global::VpDocMon.Properties.Resources.folder_cyan;
            this.btnLoadFile.Location = new System.Drawing.Point(4, 13);
            this.btnLoadFile.Margin = new System.Windows.Forms.Padding(4);
            this.btnLoadFile.Name = "btnLoadFile";
            this.btnLoadFile.Size = new System.Drawing.Size(28, 28);
            this.btnLoadFile.TabIndex = 3;
            this.btnLoadFile.UseVisualStyleBackColor = true;
            this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.groupBox2);
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            this.splitContainer3.Panel1.Controls.Add(this.groupBox5);
            this.splitContainer3.Panel1.Controls.Add(this.groupBox4);
            this.splitContainer3.Panel1.Controls.Add(this.groupBox3);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer3.Size = new System.Drawing.Size(1044, 516);
            this.splitContainer3.SplitterDistance = 55;
            this.splitContainer3.TabIndex = 41;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer4.IsSplitterFixed = true;
            this.splitContainer4.Location = new System.Drawing.Point(0, 0);
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.groupBox6);
            this.splitContainer4.Panel1Collapsed = true;
            this.splitContainer4.Panel1MinSize = 110;
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer4.Panel2MinSize = 110;
            this.splitContainer4.Size = new System.Drawing.Size(1044, 516);
            this.splitContainer4.SplitterDistance = 110;
            this.splitContainer4.TabIndex = 42;
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point(3, 13);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(98, 404);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Toolbox";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1044, 516);
            this.Controls.Add(this.splitContainer4);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VPSign Document Viewer";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxTop)).EndInit();
            this.csMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog ofd;
        private System.Windows.Forms.SaveFileDialog sfd;
        private System.Windows.Forms.SplitContainer splitContainer1;
        public System.Windows.Forms.PictureBox pictBox;
        private System.Windows.Forms.ListBox lstLog;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.PictureBox pictBoxTop;
        private System.Windows.Forms.PictureBox pictBoxBottom;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lblPages;
        private System.Windows.Forms.TextBox txtCurPage;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.ComboBox cmbScale;
        private System.Windows.Forms.CheckBox btnFitPage;
        private System.Windows.Forms.CheckBox btnFitWidth;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton btnLandDoc;
        private System.Windows.Forms.RadioButton btnPortDoc;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnInfo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnLoadFile;
        private System.Windows.Forms.ContextMenuStrip csMenu;
        private System.Windows.Forms.ToolStripMenuItem mniToolbars;
        private System.Windows.Forms.ToolStripMenuItem mniFullScreen;
        private System.Windows.Forms.ToolStripMenuItem mniShowLog;
        private System.Windows.Forms.ToolStripMenuItem selectCommercialsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vPadMenuToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showInformationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem captureScreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calibrateToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.ToolStripMenuItem leftsideToolbarsToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Button btnSendToVPad;
        private System.Windows.Forms.Button btnValidate;
    }
}
