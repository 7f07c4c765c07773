using System;
using System.Drawing;
using System.Windows.Forms;

namespace vpcheckfold
{
    /// <summary>
    /// The log window of the folder monitor: shows what the monitor does, keeping at most
    /// Common.iLogLines lines.
    /// </summary>
    public class Form1 : Form
    {
        internal ListBox lstLog = new ListBox();

        public Form1()
        {
            Text = "VPort Folder Monitor";
            ClientSize = new Size(560, 300);
            lstLog.Dock = DockStyle.Fill;
            lstLog.HorizontalScrollbar = true;
            Controls.Add(lstLog);
            Common.myForm = this;
        }

        /// <summary>Adds a line to the log; may be called from any thread.</summary>
        public void MyAddLog(string sText)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(MyAddLog), sText);
                return;
            }
            lstLog.Items.Add(sText.TrimEnd('\r', '\n'));
            while (lstLog.Items.Count > Common.iLogLines)
                lstLog.Items.RemoveAt(0);
            lstLog.TopIndex = lstLog.Items.Count - 1;
        }
    }
}
