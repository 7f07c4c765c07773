/*
 * Two tool windows share one base: a fixed tool-window frame without control box whose only
 * control, a Start button, calls the subclass's StartSigWiz. Each subclass reads a rectangle from
 * a mark on Common.theForm and hands it to the pad through WinDLL. It then disables Start until
 * StopSigWiz clears the pad's marker with zero coordinates, or until a Show call re-enables it.
 * bStarted tracks the same state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VpDocMon
{
    // A small tool window whose Start button passes the rectangle marked on the page to the pad.
    public abstract class MarkToolWindow : Form
    {
	protected bool bStarted = false;
	protected Button btnStart = new Button();

	protected MarkToolWindow(string sTitle)
	{
	    Text = sTitle;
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

	public abstract void StartSigWiz();

	public abstract void StopSigWiz();
    }

    // The signature wizard on the fly: the pad's signature marker.
    public class OnTheFlyCtrl : MarkToolWindow
    {
	public OnTheFlyCtrl() : base("Signature Wizard") { }

	public void OnTheFlyCtrl_Show() { bStarted = false; btnStart.Enabled = true; }

	public void OnTheFlyCtrl_Hide() { bStarted = false; }

	public override void StartSigWiz()
	{
	    // Nothing happens unless the matching Common flag is set and the main form exists;
	    // bStarted then stays false, so StopSigWiz sends nothing either.
	    if (!Common.bShowShape || Common.theForm == null)
		return;
	    Point TopLeft = Common.theForm.myMark.GetTopLeftReal();
	    Size RectSize = Common.theForm.myMark.GetRectSizeReal();
	    // The size becomes the opposite corner: top-left (100, 50) with size 200×80 is sent as
	    // 100, 50, 300, 130.
	    WinDLL.VpsSetMarkerState(1, TopLeft.X, TopLeft.Y, TopLeft.X + RectSize.Width, TopLeft.Y + RectSize.Height);
	    bStarted = true;
	    btnStart.Enabled = false;
	}

	public override void StopSigWiz()
	{
	    if (!bStarted)
		return;
	    WinDLL.VpsSetMarkerState(0, 0, 0, 0, 0);
	    bStarted = false;
	    btnStart.Enabled = true;
	}
    }

    // The text marking: the pad's text marker.
    public class MarkTextCtrl : MarkToolWindow
    {
	private const int SET_TEXT_MARK = 87;

	public MarkTextCtrl() : base("Mark Text") { }

	public void MarkTextCtrl_Show()
	{
	    bStarted = false;
	    btnStart.Enabled = true;
	    // Show sends command 87 to VPSAGENT with last argument 1, Hide sends the same command with
	    // 0.
	    WinDLL.VpsSendCommand("VPSAGENT", SET_TEXT_MARK, 1, 1);
	}

	public void MarkTextCtrl_Hide()
	{
	    bStarted = false;
	    WinDLL.VpsSendCommand("VPSAGENT", SET_TEXT_MARK, 1, 0);
	}

	public override void StartSigWiz()
	{
	    if (!Common.bShowMarkText || Common.theForm == null)
		return;
	    Point TopLeft = Common.theForm.myTextMark.GetTopLeftReal();
	    Size RectSize = Common.theForm.myTextMark.GetRectSizeReal();
	    WinDLL.VpsSetTextMarker(TopLeft.X, TopLeft.Y, TopLeft.X + RectSize.Width, TopLeft.Y + RectSize.Height);
	    bStarted = true;
	    btnStart.Enabled = false;
	}

	public override void StopSigWiz()
	{
	    if (!bStarted)
		return;
	    WinDLL.VpsSetTextMarker(0, 0, 0, 0);
	    bStarted = false;
	    btnStart.Enabled = true;
	}
    }
}
