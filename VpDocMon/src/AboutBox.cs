/*
 * Builds a fixed dialog whose title and text come from three WinDLL calls made at construction;
 * when it is shown with ShowDialog, OK closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace VpDocMon
{
    // Product name, version and copyright as the VPSign library reports them.
    public class AboutBox : Form
    {
	public AboutBox()
	{
	    // These are 200-character buffers that the native calls write the name and the version
	    // into.
	    StringBuilder sbName = new StringBuilder(200);
	    StringBuilder sbVer = new StringBuilder(200);
	    string sCopyright;
	    WinDLL.GetProdNameCS(sbName);
	    WinDLL.GetProdVerCS(sbVer);
	    WinDLL.VpsGetCopyRight(out sCopyright);

	    Text = "About " + sbName;
	    FormBorderStyle = FormBorderStyle.FixedDialog;
	    MaximizeBox = false;
	    MinimizeBox = false;
	    StartPosition = FormStartPosition.CenterParent;
	    ClientSize = new Size(360, 130);
	    Label lblInfo = new Label();
	    lblInfo.Name = "lblInfo";
	    lblInfo.Text = sbName + "\nVersion " + sbVer + "\n" + sCopyright;
	    lblInfo.SetBounds(12, 12, 336, 70);
	    Button btnOk = new Button();
	    btnOk.Text = "OK";
	    btnOk.DialogResult = DialogResult.OK;
	    btnOk.SetBounds(273, 95, 75, 25);
	    Controls.Add(lblInfo);
	    Controls.Add(btnOk);
	    // Pressing Enter presses OK as well.
	    AcceptButton = btnOk;
	}
    }
}
