/*
 * A settings page for inbox and outbox folder cleanup that mirrors shared values held in Common.
 * The constructor and Restore copy those values into check boxes, radio buttons and spin boxes,
 * and Apply writes the controls back. Each folder has a pair of radio buttons choosing whether its
 * age limit is counted in hours or minutes, and only the spin box of the chosen unit is enabled,
 * though both numbers are kept and saved. Every change handler sets Common.WereChanges and enables
 * the host form's apply and restore buttons, unless bInit is set while the constructor fills the
 * controls. Numbers are stored as strings in Common and held as decimals in the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common = Configuration.Common;

namespace Fenlatec.Windows.Forms.Configuration
{
    /// <summary>
    /// Apply and Restore override ConfigurationBaseControl members; the base receives the
    /// configName given to the constructor.
    /// </summary>
    public class VpFoldCln : ConfigurationBaseControl
    {
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Range is 1 to 100: InitializeComponent sets Minimum but leaves the NumericUpDown default
        /// Maximum, whereas the two Out boxes allow 1 to 10000.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numHours;
        private System.Windows.Forms.CheckBox chkOutBox;
        private System.Windows.Forms.CheckBox chkInBox;
        private System.Windows.Forms.RadioButton rbMinutes;
        private System.Windows.Forms.RadioButton rbHours;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numMinutes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkIdleClean;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numMinutesOut;
        private System.Windows.Forms.RadioButton rbMinutesOut;
        private System.Windows.Forms.RadioButton rbHoursOut;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numHoursOut;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// True only while the constructor fills the controls; every handler returns at once while
        /// it is set, because assigning Checked or Value raises the same events a user edit does.
        /// </summary>
        private bool bInit;
        private System.ComponentModel.Container components = null;

        public VpFoldCln(string configName)
            : base(configName)
        {
            // Set before the controls are created and filled, so the assignments below are not
            // reported as user changes.
            bInit = true;

            // The controls must exist before any Common value can be copied into them.
            InitializeComponent();
            chkInBox.Checked = Common.bCleanupInbox;
            chkOutBox.Checked = Common.bCleanupOutbox;
            chkIdleClean.Checked = Common.bCleanupIdle;
            // The hours flag picks the checked radio button and enables only the matching spin
            // box, e.g. false checks rbMinutes and enables numMinutes alone.
            if (Common.bSetCleanHours)
            {
                rbHours.Checked = true;
                rbMinutes.Checked = false;
                numHours.Enabled = true;
                numMinutes.Enabled = false;
            }
            else
            {
                rbHours.Checked = false;
                rbMinutes.Checked = true;
                numHours.Enabled = false;
                numMinutes.Enabled = true;
            }
            // The stored strings must parse as integers inside the spin box range, 1 to 100 here;
            // for example "0" or "150" makes the Value setter throw ArgumentOutOfRangeException.
            numHours.Value = Convert.ToInt32(Common.sCleanHours);
            numMinutes.Value = Convert.ToInt32(Common.sCleanMinutes);
            if (Common.bSetCleanHoursOut)
            {
                rbHoursOut.Checked = true;
                rbMinutesOut.Checked = false;
                numHoursOut.Enabled = true;
                numMinutesOut.Enabled = false;
            }
            else
            {
                rbHoursOut.Checked = false;
                rbMinutesOut.Checked = true;
                numHoursOut.Enabled = false;
                numMinutesOut.Enabled = true;
            }
            // Same parsing as above, but these boxes accept 1 to 10000.
            numHoursOut.Value = Convert.ToInt32(Common.sCleanHoursOut);
            numMinutesOut.Value = Convert.ToInt32(Common.sCleanMinutesOut);

            // Cleared last, so that from here on every edit marks the page as changed.
            bInit = false;
        }

        /// <summary>
        /// The unit choice is saved as one flag (true means hours) for each folder. Both the hours
        /// and the minutes values are written even when one box is disabled, so switching units
        /// later brings back the last number. Decimal values become strings, e.g. 12 becomes "12".
        /// </summary>
        public override void Apply()
        {
            Common.bCleanupInbox = chkInBox.Checked;
            Common.bCleanupOutbox = chkOutBox.Checked;
            Common.bCleanupIdle = chkIdleClean.Checked;
            Common.bSetCleanHours = rbHours.Checked;
            Common.sCleanHours = numHours.Value.ToString();
            Common.sCleanMinutes = numMinutes.Value.ToString();
            Common.bSetCleanHoursOut = rbHoursOut.Checked;
            Common.sCleanHoursOut = numHoursOut.Value.ToString();
            Common.sCleanMinutesOut = numMinutesOut.Value.ToString();
        }

        /// <summary>
        /// Discards unapplied edits by reloading every control from Common with the same steps the
        /// constructor uses.
        /// </summary>
        public override void Restore()
        {
            chkInBox.Checked = Common.bCleanupInbox;
            chkOutBox.Checked = Common.bCleanupOutbox;
            chkIdleClean.Checked = Common.bCleanupIdle;
            if (Common.bSetCleanHours)
            {
                rbHours.Checked = true;
                rbMinutes.Checked = false;
                numHours.Enabled = true;
                numMinutes.Enabled = false;
            }
            else
            {
                rbHours.Checked = false;
                rbMinutes.Checked = true;
                numHours.Enabled = false;
                numMinutes.Enabled = true;
            }
            numHours.Value = Convert.ToInt32(Common.sCleanHours);
            numMinutes.Value = Convert.ToInt32(Common.sCleanMinutes);
            if (Common.bSetCleanHoursOut)
            {
                rbHoursOut.Checked = true;
                rbMinutesOut.Checked = false;
                numHoursOut.Enabled = true;
                numMinutesOut.Enabled = false;
            }
            else
            {
                rbHoursOut.Checked = false;
                rbMinutesOut.Checked = true;
                numHoursOut.Enabled = false;
                numMinutesOut.Enabled = true;
            }
            numHoursOut.Value = Convert.ToInt32(Common.sCleanHoursOut);
            numMinutesOut.Value = Convert.ToInt32(Common.sCleanMinutesOut);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Contained components are released only on an explicit Dispose, not on the finalizer
            // path.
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
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkOutBox = new System.Windows.Forms.CheckBox();
            this.numHoursOut = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numMinutesOut = new System.Windows.Forms.NumericUpDown();
            this.rbHoursOut = new System.Windows.Forms.RadioButton();
            this.rbMinutesOut = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbHours = new System.Windows.Forms.RadioButton();
            this.chkInBox = new System.Windows.Forms.CheckBox();
            this.numHours = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.rbMinutes = new System.Windows.Forms.RadioButton();
            this.numMinutes = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkIdleClean = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHoursOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutesOut)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutes)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox3);
            this.groupBox2.Controls.Add(this.groupBox1);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(19, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(563, 287);
            this.groupBox2.TabIndex = 20;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Folder cleanup settings";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkOutBox);
            this.groupBox3.Controls.Add(this.numHoursOut);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.numMinutesOut);
            this.groupBox3.Controls.Add(this.rbHoursOut);
            this.groupBox3.Controls.Add(this.rbMinutesOut);
            this.groupBox3.Location = new System.Drawing.Point(9, 132);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(457, 115);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            // 
            // chkOutBox
            // 
            this.chkOutBox.Location = new System.Drawing.Point(16, 21);
            this.chkOutBox.Name = "chkOutBox";
            this.chkOutBox.Size = new System.Drawing.Size(244, 24);
            this.chkOutBox.TabIndex = 1;
            this.chkOutBox.Text = "Clean up Outbox and its backup";
            this.chkOutBox.UseVisualStyleBackColor = true;
            this.chkOutBox.CheckedChanged += new System.EventHandler(this.chkOutBox_CheckedChanged);
            // 
            // numHoursOut
            // 
            this.numHoursOut.Location = new System.Drawing.Point(264, 54);
            this.numHoursOut.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numHoursOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHoursOut.Name = "numHoursOut";
            this.numHoursOut.Size = new System.Drawing.Size(60, 20);
            this.numHoursOut.TabIndex = 10;
            this.numHoursOut.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHoursOut.ValueChanged += new System.EventHandler(this.numHoursOut_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(330, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "minutes";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(330, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "hours";
            // 
            // numMinutesOut
            // 
            this.numMinutesOut.Location = new System.Drawing.Point(264, 82);
            this.numMinutesOut.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numMinutesOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinutesOut.Name = "numMinutesOut";
            this.numMinutesOut.Size = new System.Drawing.Size(60, 20);
            this.numMinutesOut.TabIndex = 14;
            this.numMinutesOut.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinutesOut.ValueChanged += new System.EventHandler(this.numMinutesOut_ValueChanged);
            // 
            // rbHoursOut
            // 
            this.rbHoursOut.AutoSize = true;
            this.rbHoursOut.Location = new System.Drawing.Point(37, 54);
            this.rbHoursOut.Name = "rbHoursOut";
            this.rbHoursOut.Size = new System.Drawing.Size(186, 17);
            this.rbHoursOut.TabIndex = 12;
            this.rbHoursOut.TabStop = true;
            this.rbHoursOut.Text = "Remove document files older than";
            this.rbHoursOut.UseVisualStyleBackColor = true;
            this.rbHoursOut.CheckedChanged += new System.EventHandler(this.rbHoursOut_CheckedChanged);
            // 
            // rbMinutesOut
            // 
            this.rbMinutesOut.AutoSize = true;
            this.rbMinutesOut.Location = new System.Drawing.Point(37, 82);
            this.rbMinutesOut.Name = "rbMinutesOut";
            this.rbMinutesOut.Size = new System.Drawing.Size(186, 17);
            this.rbMinutesOut.TabIndex = 13;
            this.rbMinutesOut.TabStop = true;
            this.rbMinutesOut.Text = "Remove document files older than";
            this.rbMinutesOut.UseVisualStyleBackColor = true;
            this.rbMinutesOut.CheckedChanged += new System.EventHandler(this.rbMinutesOut_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbHours);
            this.groupBox1.Controls.Add(this.chkInBox);
            this.groupBox1.Controls.Add(this.numHours);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.rbMinutes);
            this.groupBox1.Controls.Add(this.numMinutes);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(9, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(457, 105);
            this.groupBox1.TabIndex = 16;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Inbox";
            // 
            // rbHours
            // 
            this.rbHours.AutoSize = true;
            this.rbHours.Location = new System.Drawing.Point(37, 49);
            this.rbHours.Name = "rbHours";
            this.rbHours.Size = new System.Drawing.Size(186, 17);
            this.rbHours.TabIndex = 5;
            this.rbHours.TabStop = true;
            this.rbHours.Text = "Remove document files older than";
            this.rbHours.UseVisualStyleBackColor = true;
            this.rbHours.CheckedChanged += new System.EventHandler(this.rbHours_CheckedChanged);
            // 
            // chkInBox
            // 
            this.chkInBox.Location = new System.Drawing.Point(16, 19);
            this.chkInBox.Name = "chkInBox";
            this.chkInBox.Size = new System.Drawing.Size(186, 24);
            this.chkInBox.TabIndex = 0;
            this.chkInBox.Text = "Clean up Inbox and its backup";
            this.chkInBox.UseVisualStyleBackColor = true;
            this.chkInBox.CheckedChanged += new System.EventHandler(this.chkInBox_CheckedChanged);
            // 
            // numHours
            // 
            this.numHours.Location = new System.Drawing.Point(264, 49);
            this.numHours.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHours.Name = "numHours";
            this.numHours.Size = new System.Drawing.Size(60, 20);
            this.numHours.TabIndex = 3;
            this.numHours.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHours.ValueChanged += new System.EventHandler(this.numHours_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(330, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "hours";
            // 
            // rbMinutes
            // 
            this.rbMinutes.AutoSize = true;
            this.rbMinutes.Location = new System.Drawing.Point(37, 75);
            this.rbMinutes.Name = "rbMinutes";
            this.rbMinutes.Size = new System.Drawing.Size(186, 17);
            this.rbMinutes.TabIndex = 6;
            this.rbMinutes.TabStop = true;
            this.rbMinutes.Text = "Remove document files older than";
            this.rbMinutes.UseVisualStyleBackColor = true;
            this.rbMinutes.CheckedChanged += new System.EventHandler(this.rbMinutes_CheckedChanged);
            // 
            // numMinutes
            // 
            this.numMinutes.Location = new System.Drawing.Point(264, 75);
            this.numMinutes.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinutes.Name = "numMinutes";
            this.numMinutes.Size = new System.Drawing.Size(60, 20);
            this.numMinutes.TabIndex = 7;
            this.numMinutes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numMinutes.ValueChanged += new System.EventHandler(this.numMinutes_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(330, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "minutes";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 265);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(292, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "The cleanup only works, when there is an active connection";
            // 
            // chkIdleClean
            // 
            this.chkIdleClean.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkIdleClean.Location = new System.Drawing.Point(37, 297);
            this.chkIdleClean.Name = "chkIdleClean";
            this.chkIdleClean.Size = new System.Drawing.Size(250, 24);
            this.chkIdleClean.TabIndex = 21;
            this.chkIdleClean.Text = "Clean up folders above on idle";
            this.chkIdleClean.UseVisualStyleBackColor = true;
            this.chkIdleClean.CheckedChanged += new System.EventHandler(this.chkIdleClean_CheckedChanged);
            // 
            // VpFoldCln
            // 
            this.Controls.Add(this.chkIdleClean);
            this.Controls.Add(this.groupBox2);
            this.Name = "VpFoldCln";
            this.Size = new System.Drawing.Size(678, 352);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHoursOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutesOut)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMinutes)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The check box and number handlers share one pattern: they flag the pending change and
        /// enable apply and restore on the host form, reached through Common.theForm, which must be
        /// set before the user can edit.
        /// </summary>
        private void chkInBox_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void chkOutBox_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// rbHours and rbMinutes share groupBox1, so WinForms unchecks one when the other is
        /// checked and both handlers run. Each handler makes the same enabling choice, so in either
        /// order only the chosen unit's box ends up enabled.
        /// </summary>
        private void rbHours_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (rbHours.Checked)
            {
                numHours.Enabled = true;
                numMinutes.Enabled = false;
            }
            else
            {
                numHours.Enabled = false;
                numMinutes.Enabled = true;
            }
        }

        /// <summary>
        /// Mirror of rbHours_CheckedChanged; checking minutes disables numHours and enables
        /// numMinutes.
        /// </summary>
        private void rbMinutes_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
            if (rbMinutes.Checked)
            {
                numHours.Enabled = false;
                numMinutes.Enabled = true;
            }
            else
            {
                numHours.Enabled = true;
                numMinutes.Enabled = false;
            }
        }

        /// <summary>
        /// Only flags the change; the new number reaches Common when Apply runs.
        /// </summary>
        private void numHours_ValueChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        private void numMinutes_ValueChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// The idle option is a single flag with no dependent controls.
        /// </summary>
        private void chkIdleClean_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// rbHoursOut and rbMinutesOut share groupBox3, and here the enabling is done before the
        /// buttons are switched on.
        /// </summary>
        private void rbHoursOut_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            if (rbHoursOut.Checked)
            {
                numHoursOut.Enabled = true;
                numMinutesOut.Enabled = false;
            }
            else
            {
                numHoursOut.Enabled = false;
                numMinutesOut.Enabled = true;
            }
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Decides from rbHoursOut.Checked, not from its own state, so both outbox radio handlers
        /// test the same condition.
        /// </summary>
        private void rbMinutesOut_CheckedChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            if (rbHoursOut.Checked)
            {
                numHoursOut.Enabled = true;
                numMinutesOut.Enabled = false;
            }
            else
            {
                numHoursOut.Enabled = false;
                numMinutesOut.Enabled = true;
            }
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Outbox counterpart of numHours_ValueChanged, limited to 1 to 10000.
        /// </summary>
        private void numHoursOut_ValueChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }

        /// <summary>
        /// Only flags the change; the outbox minutes value is copied into Common when Apply runs.
        /// </summary>
        private void numMinutesOut_ValueChanged(object sender, EventArgs e)
        {
            if (bInit)
                return;

            Common.WereChanges = true;
            Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
            Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
        }
    }
}
