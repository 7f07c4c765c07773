/*
 * Edits two folder paths kept in shared Common state: a required templates folder and an optional
 * designer workspace folder. The constructor copies the Common values into the text boxes while
 * bInit is set, so the TextChanged handlers ignore that load. Later edits set Common.WereChanges
 * and enable the owning form's Apply and Restore buttons. Apply writes the boxes back to Common,
 * and Restore reloads them from Common. Browse buttons open a folder picker seeded from the box,
 * and explore buttons pass the box text to Process.Start.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Configuration;
using Fenlatec.Windows.Forms.Configuration;

namespace Fenlatec.Windows.Forms.Configuration
{
	public class SigWizControl : ConfigurationBaseControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		/// <summary>
		/// True only while the constructor fills the controls; the TextChanged handlers return
		/// early while it is set.
		/// </summary>
		private bool bInit;
		private System.Windows.Forms.Button btnExpOutBox;
		private System.Windows.Forms.Button btnExpInBox;
		private System.Windows.Forms.TextBox tbTempl;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnTemplBrw;
		private System.Windows.Forms.TextBox tbWSpace;
		private System.Windows.Forms.Label lblSWD;
		private System.Windows.Forms.Button btnSwdWsp;
		private System.Windows.Forms.Label lblRedSig;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.OpenFileDialog m_fileDialog;

		public SigWizControl(string configName)
			: base(configName)
		{
			// Set before InitializeComponent and the text assignments, or loading saved values
			// would mark the page changed and enable Apply and Restore.
			bInit=true;
			InitializeComponent();
			// The workspace label, box and both its buttons are shown only when VswDesigner.exe is
			// in the application base directory; the template controls always stay visible.
			string sPath=AppDomain.CurrentDomain.BaseDirectory+"\\VswDesigner.exe";

			FileInfo fileInf2 = new FileInfo(sPath);

			bool exists = fileInf2.Exists;

			if(!exists)
			{
				lblSWD.Visible=false;
				tbWSpace.Visible=false;
				btnSwdWsp.Visible=false;
				btnExpOutBox.Visible=false;
			}
			else
			{
				lblSWD.Visible=true;
				tbWSpace.Visible=true;
				btnSwdWsp.Visible=true;
				btnExpOutBox.Visible=true;
			}


			tbTempl.Text=Common.sTemplFold;
			tbWSpace.Text=Common.sSwdWspFold;
			// The red asterisk marks the required templates folder and shows when the path is
			// empty or only whitespace; the handler that normally does this is skipped while bInit
			// is set.
			if(tbTempl.Text.Trim().Length==0) lblRedSig.Visible=true;
			else lblRedSig.Visible=false;

			bInit=false;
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_fileDialog = new System.Windows.Forms.OpenFileDialog();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblRedSig = new System.Windows.Forms.Label();
			this.tbWSpace = new System.Windows.Forms.TextBox();
			this.lblSWD = new System.Windows.Forms.Label();
			this.btnSwdWsp = new System.Windows.Forms.Button();
			this.tbTempl = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.btnTemplBrw = new System.Windows.Forms.Button();
			this.btnExpOutBox = new System.Windows.Forms.Button();
			this.btnExpInBox = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_fileDialog
			// 
			this.m_fileDialog.RestoreDirectory = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.lblRedSig);
			this.groupBox1.Controls.Add(this.tbWSpace);
			this.groupBox1.Controls.Add(this.lblSWD);
			this.groupBox1.Controls.Add(this.btnSwdWsp);
			this.groupBox1.Controls.Add(this.tbTempl);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.btnTemplBrw);
			this.groupBox1.Controls.Add(this.btnExpOutBox);
			this.groupBox1.Controls.Add(this.btnExpInBox);
			this.groupBox1.Location = new System.Drawing.Point(9, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(570, 193);
			this.groupBox1.TabIndex = 40;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Signature Wizard folders";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 122);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(135, 13);
			this.label2.TabIndex = 29;
			this.label2.Text = "( * ) means mandatory filling";
			// 
			// lblRedSig
			// 
			this.lblRedSig.AutoSize = true;
			this.lblRedSig.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(177)));
			this.lblRedSig.ForeColor = System.Drawing.Color.Red;
			this.lblRedSig.Location = new System.Drawing.Point(256, 43);
			this.lblRedSig.Name = "lblRedSig";
			this.lblRedSig.Size = new System.Drawing.Size(17, 24);
			this.lblRedSig.TabIndex = 28;
			this.lblRedSig.Text = "*";
			// 
			// tbWSpace
			// 
			this.tbWSpace.Location = new System.Drawing.Point(277, 81);
			this.tbWSpace.MaxLength = 250;
			this.tbWSpace.Name = "tbWSpace";
			this.tbWSpace.Size = new System.Drawing.Size(241, 20);
			this.tbWSpace.TabIndex = 25;
			this.tbWSpace.TextChanged += new System.EventHandler(this.tbWSpace_TextChanged);
			// 
			// lblSWD
			// 
			this.lblSWD.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSWD.Location = new System.Drawing.Point(6, 78);
			this.lblSWD.Name = "lblSWD";
			this.lblSWD.Size = new System.Drawing.Size(240, 35);
			this.lblSWD.TabIndex = 27;
			this.lblSWD.Text = "Folder for Signature Wizard Designer Workspace";
			// 
			// btnSwdWsp
			// 
			this.btnSwdWsp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSwdWsp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSwdWsp.Location = new System.Drawing.Point(528, 78);
			this.btnSwdWsp.Name = "btnSwdWsp";
			this.btnSwdWsp.Size = new System.Drawing.Size(32, 24);
			this.btnSwdWsp.TabIndex = 26;
			this.btnSwdWsp.Text = "...";
			this.btnSwdWsp.Click += new System.EventHandler(this.btnSwdWsp_Click);
			// 
			// tbTempl
			// 
			this.tbTempl.Location = new System.Drawing.Point(277, 42);
			this.tbTempl.MaxLength = 250;
			this.tbTempl.Name = "tbTempl";
			this.tbTempl.Size = new System.Drawing.Size(241, 20);
			this.tbTempl.TabIndex = 19;
			this.tbTempl.TextChanged += new System.EventHandler(this.tbTempl_TextChanged);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(6, 32);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(240, 40);
			this.label5.TabIndex = 21;
			this.label5.Text = "Folder for Signature Wizard templates and scripts";
			// 
			// btnTemplBrw
			// 
			this.btnTemplBrw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnTemplBrw.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnTemplBrw.Location = new System.Drawing.Point(528, 40);
			this.btnTemplBrw.Name = "btnTemplBrw";
			this.btnTemplBrw.Size = new System.Drawing.Size(32, 24);
			this.btnTemplBrw.TabIndex = 20;
			this.btnTemplBrw.Text = "...";
			this.btnTemplBrw.Click += new System.EventHandler(this.btnTemplBrw_Click);
			// 
			// btnExpOutBox
			// 
			this.btnExpOutBox.Location = new System.Drawing.Point(323, 151);
			this.btnExpOutBox.Name = "btnExpOutBox";
			this.btnExpOutBox.Size = new System.Drawing.Size(152, 23);
			this.btnExpOutBox.TabIndex = 14;
			this.btnExpOutBox.Text = "Explore SWD Workspace";
			this.btnExpOutBox.UseVisualStyleBackColor = true;
			this.btnExpOutBox.Click += new System.EventHandler(this.btnExpOutBox_Click);
			// 
			// btnExpInBox
			// 
			this.btnExpInBox.Location = new System.Drawing.Point(126, 151);
			this.btnExpInBox.Name = "btnExpInBox";
			this.btnExpInBox.Size = new System.Drawing.Size(152, 23);
			this.btnExpInBox.TabIndex = 13;
			this.btnExpInBox.Text = "Explore Templates";
			this.btnExpInBox.UseVisualStyleBackColor = true;
			this.btnExpInBox.Click += new System.EventHandler(this.btnExpInBox_Click);
			// 
			// panel1
			// 
			this.panel1.Location = new System.Drawing.Point(9, 204);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(570, 100);
			this.panel1.TabIndex = 41;
			// 
			// SigWizControl
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.groupBox1);
			this.Name = "SigWizControl";
			this.Size = new System.Drawing.Size(594, 329);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Restore values on the GUI.
		/// </summary>
		public override void Restore()
		{
			tbTempl.Text=Common.sTemplFold;
			tbWSpace.Text=Common.sSwdWspFold;

			// bInit is not set here, so the assignments above can fire the handlers and enable the
			// buttons; these lines run afterwards to clear that state.
			Common.WereChanges=false;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled=false;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled=false;
		}

		/// <summary>
		/// Save values.
		/// </summary>
		public override void Apply()
		{
			// Only an exactly empty templates path is rejected here, while the asterisk also
			// treats a whitespace-only path as empty.
			if(tbTempl.Text.Length==0)
			{
				MessageBox.Show("One or more empty fields found in Signature Wizard configuration screen. Unable to continue.",
					"VPortCfg",
					MessageBoxButtons.OK, 
					MessageBoxIcon.Error, 
					MessageBoxDefaultButton.Button1);

				Common.WereErrors=true;
			}

			// These lines run even after the error above, so the caller learns of the failure only
			// through Common.WereErrors.
			Common.sTemplFold=tbTempl.Text;
			Common.sSwdWspFold=tbWSpace.Text;
		}

		private void btnExpInBox_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Any failure, such as a missing folder or empty text, is caught and shown with
				// the message, stack trace and the attempted path.
				System.Diagnostics.Process.Start(tbTempl.Text);
			}
			catch (Exception e1)
			{
				string sErr=String.Format("Exception {0} in {1} when running {2}. Check if folder exists.",e1.Message,e1.StackTrace,tbTempl.Text);
				MessageBox.Show(sErr);
			}
		}

		private void btnExpOutBox_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(tbWSpace.Text);
			}
			catch (Exception e1)
			{
				string sErr=String.Format("Exception {0} in {1} when running {2}. Check if folder exists.",e1.Message,e1.StackTrace,tbWSpace.Text);
				MessageBox.Show(sErr);
			}
		}

		private void btnTemplBrw_Click(object sender, System.EventArgs e)
		{
			// The picker starts at the box's folder if it exists, otherwise at
			// ApplicationData\VPort\Templates; for an empty box that default is used.
			FolderBrowserDialog folderBd = new FolderBrowserDialog();
			folderBd.ShowNewFolderButton = true;
			folderBd.RootFolder = System.Environment.SpecialFolder.MyComputer;
			folderBd.Description="Select folder where to store Signature Wizard templates"; 

			try
			{
				if(tbTempl.Text.Length>0)
				{
					folderBd.SelectedPath=tbTempl.Text;
					DirectoryInfo di =new DirectoryInfo(folderBd.SelectedPath);
					if(!di.Exists) folderBd.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\VPort\\Templates" ;
				}
				else folderBd.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\VPort\\Templates" ;

				DirectoryInfo dir =new DirectoryInfo(folderBd.SelectedPath);
				// The folder is created before the dialog opens, so the picker can select it.
				if(!dir.Exists)System.IO.Directory.CreateDirectory(folderBd.SelectedPath); 
			}
			catch
			{
				// Any exception from the checks or from creating the folder falls back to the
				// ApplicationData root.
				folderBd.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			}
			
			// Only OK writes the choice back, and that assignment fires tbTempl_TextChanged, which
			// enables Apply and Restore.
			if (folderBd.ShowDialog() == DialogResult.OK)
				tbTempl.Text=folderBd.SelectedPath;
		}

		private void tbTempl_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit)return;
			Common.WereChanges=true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled=true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled=true;
			// Trimming makes a whitespace-only path count as empty for the asterisk.
			string sTB=tbTempl.Text.Trim();
			if(sTB.Length==0) lblRedSig.Visible=true;
			else lblRedSig.Visible=false;
		
		}

		private void label6_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Same as the templates handler but without the asterisk, since the workspace folder is
		/// not mandatory.
		/// </summary>
		private void tbWSpace_TextChanged(object sender, System.EventArgs e)
		{
			if(bInit)return;
			Common.WereChanges=true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled=true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled=true;
		}

		private void btnSwdWsp_Click(object sender, System.EventArgs e)
		{
			// Same steps as btnTemplBrw_Click, with ApplicationData\VPort\SwdWorkspace as the
			// default folder and tbWSpace as the target box.
			FolderBrowserDialog folderBd = new FolderBrowserDialog();
			folderBd.ShowNewFolderButton = true;
			folderBd.RootFolder = System.Environment.SpecialFolder.MyComputer;
			folderBd.Description="Select folder where to store Signature Wizard Designer Workspace files"; 

			try
			{
				if(tbWSpace.Text.Length>0)
				{
					folderBd.SelectedPath=tbWSpace.Text;
					DirectoryInfo di =new DirectoryInfo(folderBd.SelectedPath);
					if(!di.Exists) folderBd.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\VPort\\SwdWorkspace" ;
				}
				else folderBd.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\VPort\\SwdWorkspace" ;

				DirectoryInfo dir =new DirectoryInfo(folderBd.SelectedPath);
				if(!dir.Exists)System.IO.Directory.CreateDirectory(folderBd.SelectedPath); 
			}
			catch
			{
				folderBd.SelectedPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			}
			
			if (folderBd.ShowDialog() == DialogResult.OK)
				tbWSpace.Text=folderBd.SelectedPath;
		}
	}
}
