using System.Drawing;
using System.Windows.Forms;

namespace VpDocMon
{
    // Full screen for a form: borderless, topmost and covering its screen; Restore puts back what Maximize saved.
    public class FormState
    {
	private bool bSaved = false;
	private FormWindowState winState;
	private FormBorderStyle brdStyle;
	private bool topMost;
	private Rectangle bounds;

	public void Maximize(Form targetForm)
	{
	    if (!bSaved)
	    {
		winState = targetForm.WindowState;
		brdStyle = targetForm.FormBorderStyle;
		topMost = targetForm.TopMost;
		bounds = targetForm.Bounds;
		bSaved = true;
	    }
	    targetForm.FormBorderStyle = FormBorderStyle.None;
	    targetForm.TopMost = true;
	    targetForm.WindowState = FormWindowState.Normal;
	    // after the window has left the maximized state
	    targetForm.BeginInvoke((MethodInvoker)delegate { targetForm.Bounds = Screen.FromControl(targetForm).Bounds; });
	}

	public void Restore(Form targetForm)
	{
	    if (!bSaved)
		return;
	    targetForm.FormBorderStyle = brdStyle;
	    targetForm.TopMost = topMost;
	    targetForm.WindowState = winState;
	    if (winState == FormWindowState.Normal)
		targetForm.Bounds = bounds;
	    bSaved = false;
	}
    }
}
