using System;
using System.Drawing;
using System.Windows.Forms;

namespace VpDocMon
{
    // Tool window of the signature wizard on the fly: Start passes the rectangle marked on the page to the pad.
    public class OnTheFlyCtrl : Form
    {
	private bool bStarted = false;
	private Button btnStart = new Button();

	public OnTheFlyCtrl()
	{
	    Text = "Signature Wizard";
	    FormBorderStyle = FormBorderStyle.FixedToolWindow;
	    ControlBox = false;
	    ShowInTaskbar = false;
	    ClientSize = new Size(180, 40);
	    btnStart.Text = "Start";
	    btnStart.Dock = DockStyle.Fill;
	    btnStart.Click += new EventHandler(delegate { StartSigWiz(); });
	    Controls.Add(btnStart);
	}

	public bool bIsStarted() { return bStarted; }

	public void OnTheFlyCtrl_Show() { bStarted = false; btnStart.Enabled = true; }

	public void OnTheFlyCtrl_Hide() { bStarted = false; }

	public void StartSigWiz()
	{
	    if (!Common.bShowShape || Common.theForm == null)
		return;
	    Point TopLeft = Common.theForm.myMark.GetTopLeftReal();
	    Size RectSize = Common.theForm.myMark.GetRectSizeReal();
	    WinDLL.VpsSetMarkerState(1, TopLeft.X, TopLeft.Y, TopLeft.X + RectSize.Width, TopLeft.Y + RectSize.Height);
	    bStarted = true;
	    btnStart.Enabled = false;
	}

	public void StopSigWiz()
	{
	    if (!bStarted)
		return;
	    WinDLL.VpsSetMarkerState(0, 0, 0, 0, 0);
	    bStarted = false;
	    btnStart.Enabled = true;
	}
    }

    // Tool window of the text marking: Start passes the rectangle marked on the page to the pad's text marker.
    public class MarkTextCtrl : Form
    {
	private const int SET_TEXT_MARK = 87;
	private bool bStarted = false;
	private Button btnStart = new Button();

	public MarkTextCtrl()
	{
	    Text = "Mark Text";
	    FormBorderStyle = FormBorderStyle.FixedToolWindow;
	    ControlBox = false;
	    ShowInTaskbar = false;
	    ClientSize = new Size(180, 40);
	    btnStart.Text = "Start";
	    btnStart.Dock = DockStyle.Fill;
	    btnStart.Click += new EventHandler(delegate { StartSigWiz(); });
	    Controls.Add(btnStart);
	}

	public bool bIsStarted() { return bStarted; }

	public void MarkTextCtrl_Show()
	{
	    bStarted = false;
	    btnStart.Enabled = true;
	    WinDLL.VpsSendCommand("VPSAGENT", SET_TEXT_MARK, 1, 1);
	}

	public void MarkTextCtrl_Hide()
	{
	    bStarted = false;
	    WinDLL.VpsSendCommand("VPSAGENT", SET_TEXT_MARK, 1, 0);
	}

	public void StartSigWiz()
	{
	    if (!Common.bShowMarkText || Common.theForm == null)
		return;
	    Point TopLeft = Common.theForm.myTextMark.GetTopLeftReal();
	    Size RectSize = Common.theForm.myTextMark.GetRectSizeReal();
	    WinDLL.VpsSetTextMarker(TopLeft.X, TopLeft.Y, TopLeft.X + RectSize.Width, TopLeft.Y + RectSize.Height);
	    bStarted = true;
	    btnStart.Enabled = false;
	}

	public void StopSigWiz()
	{
	    if (!bStarted)
		return;
	    WinDLL.VpsSetTextMarker(0, 0, 0, 0);
	    bStarted = false;
	    btnStart.Enabled = true;
	}
    }
}
