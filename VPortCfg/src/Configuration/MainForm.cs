/*
 * Starts the configuration program: Main checks a run-permission setting and a single-instance
 * guard, then constructs MainForm, whose constructor does the real work. The constructor reads the
 * admin flag and stored settings, registers with VPort, builds the configuration dialog's tree of
 * panels while a wait window is shown, and shows that dialog modally. The dialog's Apply and
 * Cancel events come back to the handlers here, which save settings through Common. Common carries
 * the state shared with other modules: the admin, lite and Wine flags, the change flag, the wait
 * window and this form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Management;
using System.IO;
using System.Threading;
using VpDocMon;

namespace Configuration
{
	/// <summary>
	/// Main form of the configuration program. It creates the
	/// <see cref="ConfigurationForm"/>, fills it with the configuration panels
	/// and shows it as a dialog.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Dialog that holds the tree of configuration panels; the constructor creates and shows
        /// it, and the button handler shows it again.
        /// </summary>
        public Fenlatec.Windows.Forms.Configuration.ConfigurationForm m_configurationForm ;
        private System.Windows.Forms.Button m_configurationBtn;
        /// <summary>
        /// Set by the constructor so that static Main can close the instance after
        /// SingleApplication.Run returns.
        /// </summary>
        static MainForm theForm;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		public MainForm()
		{
            try
            {
                // Read first because it decides the dialog title below and whether Apply also
                // saves the machine-wide settings.
                Common.bIsAdmin = WinDLL.VpsIsAdminMode() ;
                // Settings are loaded before any panel is created in PopulateConfigurationForm.
                Common.LoadIni();
                theForm = this;

                WinDLL.VpsPutMessage(WinDLL.LVDebug, "Starting VPort Configuration.");

                //* VPort Registration first
                WinDLL.VpsRegApplication() ;

                
                Common.theForm = this;
                // * May be used from other modules

                //* Create the ConfigurationForm object
                m_configurationForm = new Fenlatec.Windows.Forms.Configuration.ConfigurationForm();
                // Both events are handled in this class, where settings are written with
                // Common.SaveIni.
                m_configurationForm.ApplyBtn += new EventHandler(this.OnApplyClicked);
                m_configurationForm.CancelBtn += new EventHandler(this.OnCancelClicked);

                if (Common.bIsAdmin)
                    m_configurationForm.Text = "VPort Configuration Manager";
                //* Populate it
                PopulateConfigurationForm();

                // Cleared after the panels are built, so the Cancel handler prompts only for
                // changes made after the dialog opens.
                Common.WereChanges = false;
                m_configurationForm.Height = 550;
                //* Show it

                m_configurationForm.ShowDialog();
                // ShowDialog blocks until the dialog closes; Exit then ends the process with code
                // 0, so the constructor does not return on this path.
                System.Environment.Exit(0);
            }
            catch (System.Exception f)
            {
                // Any failure in the steps above lands here; the constructor then returns normally
                // and Main carries on with the form.
                MessageBox.Show(string.Format("Exception '{0}' in module MainForm", f.Message)); 
            }

		}
		
		/// <summary>
		/// Creates the forms and adds them to the <see cref="m_configurationForm"/>.
		/// </summary>
		private void PopulateConfigurationForm()
		{
            try
            {
                // Holds the Agent node so it can be chosen as the initial panel once every node
                // has been added.
                Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode vPadSaveByNode = null;

                // The device name is used for both the tree label and the panel title; a name "X"
                // gives the panel title "X Configuration".
                string vpadName = WinDLL.VpsGetDeviceName();

                // The wait window is also stored in Common.myDial, so other modules can reach it
                // while the panels load.
                ConfigurationControlTest.modless pleaseWait = new ConfigurationControlTest.modless();
                Common.myDial = pleaseWait;
                pleaseWait.Show();

                // Polls on this thread every 300 ms and has no timeout, so building the tree waits
                // until the window reports that loading is complete.
                while (pleaseWait.IsLoadComplete() == false)
                {
                    System.Threading.Thread.Sleep(300);
                }

                Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode node;
                Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode vPassiveNode;
                Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode docPath;
                Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode docMonNode;
                Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode vPserverNode;
                // Each tree node pairs a label with the panel control it shows; the nodes are
                // added in the order written here.
                vPserverNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("VPortal Connection",
                    new Fenlatec.Windows.Forms.Configuration.ServerControl("Server Configuration"));
                m_configurationForm.AddConfigItem(vPserverNode);

                docPath = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Document Folders",
                    new Fenlatec.Windows.Forms.Configuration.VPilotClnControl("Folders Configuration"));
                m_configurationForm.AddConfigItem(docPath);


                vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Folder Cleanup",
                    new Fenlatec.Windows.Forms.Configuration.VpFoldCln("Folder Cleanup Configuration"));
                m_configurationForm.AddConfigItem(vPassiveNode);


                vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("VPad Network Connection",
                    new Fenlatec.Windows.Forms.Configuration.VpNetControl("VPad TCP/IP Configuration"));
                m_configurationForm.AddConfigItem(vPassiveNode);

                vPadSaveByNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("VPort Agent",
                    new Fenlatec.Windows.Forms.Configuration.AgentControl("VPort Agent Configuration"));
                m_configurationForm.AddConfigItem(vPadSaveByNode);

                vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode(vpadName,
                    new Fenlatec.Windows.Forms.Configuration.VpadControl(vpadName + " Configuration"));
                m_configurationForm.AddConfigItem(vPassiveNode);

                // In the lite version the tree ends at the device panel, and every panel in this
                // block is left out.
                if (!Common.bIsLite)
                {   // * For Full VPort version only
                    docMonNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Document Monitor",
                        new Fenlatec.Windows.Forms.Configuration.VpDocMon("VPort Document Monitor Configuration"));
                    m_configurationForm.AddConfigItem(docMonNode);

                    vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Toolbar buttons",
                        new Fenlatec.Windows.Forms.Configuration.VpDocToolbar("Toolbar Buttons Configuration"));
                    // Added under the Document Monitor node as a child, not at the top level of
                    // the tree.
                    docMonNode.Nodes.Add(vPassiveNode);

                    vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("VPrint Configuration",
                        new Fenlatec.Windows.Forms.Configuration.VPrinterControl("VPrint Configuration"));
                    m_configurationForm.AddConfigItem(vPassiveNode);

                    // Quick Print is left out when Common.bIsWine is set, even in the full
                    // version.
                    if (!Common.bIsWine)
                    {	// * Not for Linux based VPort
                        vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Quick Print Document",
                            new Fenlatec.Windows.Forms.Configuration.PrintDocControl("Print Document Configuration"));
                        m_configurationForm.AddConfigItem(vPassiveNode);
                    }

                    vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Signature Wizard",
                        new Fenlatec.Windows.Forms.Configuration.SigWizControl("Signature Wizard Configuration"));
                    m_configurationForm.AddConfigItem(vPassiveNode);

                    vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Miscellaneous", new Fenlatec.Windows.Forms.Configuration.MiscControl("Miscellaneous Configuration"));
                    m_configurationForm.AddConfigItem(vPassiveNode);

                    node = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("Diagnostics", new Fenlatec.Windows.Forms.Configuration.VpDiagControl("Diagnostic Configuration"));
                    m_configurationForm.AddConfigItem(node);

                    vPassiveNode = new Fenlatec.Windows.Forms.Configuration.ConfigurationTreeNode("VPad Browser", new Fenlatec.Windows.Forms.Configuration.WebBrowserControl("Web Browser Configuration"));
                    m_configurationForm.AddConfigItem(vPassiveNode);
                }
				//* Set the initial form
                m_configurationForm.SetCurrentForm(vPadSaveByNode);
                // Closed only after the initial panel has been selected; if an exception is thrown
                // earlier, this line is skipped.
                pleaseWait.Close();
            }
            catch (System.Exception f)
            {
                // Reports the stack trace, inner exception and source as well as the message, then
                // returns and leaves the dialog partly populated.
                MessageBox.Show(string.Format("Exception '{0}' in module PopulateConfigurationForm, {1}, {2}, {3}", f.Message, f.StackTrace, f.InnerException, f.Source));
            }
		}

        private void OnApplyClicked(object sender, EventArgs e)
        {
            // Admins save both the user-specific and the machine-wide settings, user first; other
            // users save only their own.
            if (Common.bIsAdmin)
            {
                Common.SaveIni(false);      // * user-specific
                Common.SaveIni(true);       // * machine-wide
            }
            else
                Common.SaveIni(false);      // * user-specific
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            // Three outcomes: Yes saves and exits, No exits without saving, Cancel returns without
            // ending the process.
            DialogResult saveChanges = DialogResult.No;
            if (Common.WereChanges)
            {
                saveChanges = MessageBox.Show("The configuration was changed.\n Do you want to save the changes?",
                    Common.sCaption, MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                if (saveChanges == DialogResult.Yes)
                {
                    // * Need to call Apply again because something may changed
                    // * beyong current page
                    m_configurationForm.ClickHandler(m_configurationForm.m_applyBtn, e);

                    // Same save rule as OnApplyClicked: machine-wide settings are written only in
                    // admin mode.
                    if (Common.bIsAdmin)
                    {
                        Common.SaveIni(false);      // * user-specific
                        Common.SaveIni(true);       // * machine-wide
                    }
                    else
                        Common.SaveIni(false) ;      // * user-specific
                    System.Environment.Exit(0);
                }
                else
                {
                    if (saveChanges == DialogResult.No)
                    {
                        System.Environment.Exit(0);
                    }
                    else
                    {
                        // The Cancel button of the message box returns here, and the process keeps
                        // running.
                        return;
                    }
                }
               }
            else
            {
                // With nothing changed, Cancel exits at once without any prompt.
                System.Environment.Exit(0);
            }
           
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose call, not from a
			// finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_configurationBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_configurationBtn
            // 
            this.m_configurationBtn.Location = new System.Drawing.Point(48, 40);
            this.m_configurationBtn.Name = "m_configurationBtn";
            this.m_configurationBtn.Size = new System.Drawing.Size(88, 23);
            this.m_configurationBtn.TabIndex = 0;
            this.m_configurationBtn.Text = "Configuration";
            this.m_configurationBtn.Click += new System.EventHandler(this.m_configurationBtn_Click);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(184, 102);
            this.ControlBox = false;
            this.Controls.Add(this.m_configurationBtn);
            this.Name = "MainForm";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Main entry point.
		/// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // If TsConfigFolder returns an empty string, the permission check is skipped and
                // every user may run the program.
                string cfgFolder = "";

                Application.EnableVisualStyles();
                cfgFolder = WinDLL.TsConfigFolder();
                if (cfgFolder.Length > 0)
                {
                    bool bCannotRun = false;
                    // Permission settings are read from compts.ini in that folder.
                    string asCompTSKs = System.IO.Path.Combine(cfgFolder, "compts.ini");
                    string sUserName = Environment.UserName;

                    IniFile IniI = new IniFile(asCompTSKs);

                    // * Is Run limited?
                    string sValue = IniI.IniReadValue("General", "ConfigLimit");
                    // Only the first character is tested. With ConfigLimit=1, a user is allowed
                    // only if their entry under Users also starts with '1'; a missing entry or 0
                    // keeps the block. A ConfigLimit of 0 or an empty value allows everyone.
                    if ((sValue != null) && (sValue.Length > 0))
                    {
                        if (sValue[0] == '1')
                        {
                            bCannotRun = true;
                            // * Check specific user IDs
                            sValue = IniI.IniReadValue("Users", sUserName);
                            if ((sValue != null) && (sValue.Length > 0))
                            {
                                if (sValue[0] == '1')
                                {
                                    bCannotRun = false;
                                }
                            }
                        }
                    }
                    if (bCannotRun)
                    {
                        MessageBox.Show("You have no permission to run VPort Configuration.", 
                            "VPortConfig", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        System.Environment.Exit(0);
                    }
                }

                // A second instance returns quietly, without a message.
                if (SingleApplication.IsAlreadyRunning())
                    return;

                // Constructing MainForm shows the whole configuration dialog and normally ends the
                // process, so Run is reached only after the constructor caught an exception.
                SingleApplication.Run(new MainForm());
                // theForm was set by the constructor, so it refers to the same instance passed to
                // Run.
                theForm.Close();

            }
            catch (System.Exception f)
            {
                // Exceptions from the permission check or single-instance handling are reported
                // here, and Main then returns.
                MessageBox.Show(string.Format("Exception '{0}' in module Main", f.Message)); 
            }
        }

        private void m_configurationBtn_Click(object sender, EventArgs e)
        {
         // Shows the same configuration dialog again, modally.
         m_configurationForm.ShowDialog(); 
        }

        /// <summary>
        /// Wired to Load in InitializeComponent and does nothing.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {

        }
	}
}
