using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObviVo
{
    /// <summary>
    /// The main window: sends a system or echo command to the VPad and lists each command
    /// with the reply that arrives from the pad; Export writes the list to a CSV file.
    /// </summary>
    public class Form1 : Form
    {
        internal ListView lvCommands = new ListView();
        internal SaveFileDialog dlgExport = new SaveFileDialog();
        internal Timer tmrReply = new Timer();

        public Form1()
        {
            Text = Program.sProductName + " VPad commands";
            ClientSize = new Size(460, 300);

            lvCommands.View = View.Details;
            lvCommands.FullRowSelect = true;
            lvCommands.Columns.Add("Command", 200);
            lvCommands.Columns.Add("Reply", 200);
            lvCommands.SetBounds(10, 50, 440, 240);
            lvCommands.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(lvCommands);

            AddButton("Echo", Program.Echo, 10);
            AddButton("Beep", Program.Beep, 95);
            AddButton("Clear error", Program.ClearLastError, 180);
            AddButton("Factory default", Program.FactoryDefault, 265);
            Button btnExport = new Button { Text = "Export", Bounds = new Rectangle(370, 10, 80, 28), Name = "btnExport" };
            btnExport.Click += (sender, e) => Program.ExportToCSV(lvCommands, dlgExport);
            Controls.Add(btnExport);

            tmrReply.Interval = 100;
            tmrReply.Tick += tmrReply_Tick;
            tmrReply.Start();
        }

        private void AddButton(string sText, string sCmd, int x)
        {
            Button btn = new Button { Text = sText, Bounds = new Rectangle(x, 10, 80, 28), Name = "btn" + sText.Replace(" ", "") };
            btn.Click += (sender, e) => SendNetCmd(sCmd);
            Controls.Add(btn);
        }

        /// <summary>Sends the command to the VPad and lists it until its reply arrives; while a reply
        /// is pending, VpsSetNetCmd drops the command, and it is not listed.</summary>
        internal void SendNetCmd(string sCmd)
        {
            tmrReply_Tick(this, EventArgs.Empty);
            int iLast = lvCommands.Items.Count - 1;
            if (iLast >= 0 && lvCommands.Items[iLast].SubItems[1].Text.Length == 0)
                return;
            lvCommands.Items.Add(new ListViewItem(new[] { sCmd, "" }));
            WinDLL.VpsSetNetCmd(sCmd);
        }

        private void tmrReply_Tick(object sender, EventArgs e)
        {
            if (!Common.bNetCmdRecvd)
                return;
            Common.bNetCmdRecvd = false;
            foreach (ListViewItem item in lvCommands.Items)
            {
                if (item.SubItems[1].Text.Length == 0)
                {
                    item.SubItems[1].Text = Common.sNetRecvdCmd;
                    break;
                }
            }
        }
    }
}
