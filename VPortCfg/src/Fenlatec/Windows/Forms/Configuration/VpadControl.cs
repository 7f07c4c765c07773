/*
 * Builds the device page from rows bound to Common fields: integer-checked text for the bitmap
 * size, colour depth and USB keep-alive, int fields through AddNumber, free text for the pen
 * thickness, timeout and point count, and check boxes for the switches.
 */
using Configuration;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// The device page, named after the device: its screen, pen and signing.
	/// </summary>
	public class VpadControl : SettingsPage
	{
		public VpadControl(string configName)
			: base(configName)
		{
			// These string fields get the integer check, so a value that is not a number is
			// reported and the string stays as it was.
			AddText("Bitmap width", delegate { return Common.sBmpWidth; }, delegate(string v) { Common.sBmpWidth = v; }, true);
			AddText("Bitmap height", delegate { return Common.sBmpHeight; }, delegate(string v) { Common.sBmpHeight = v; }, true);
			AddText("Color depth", delegate { return Common.sBmpBit; }, delegate(string v) { Common.sBmpBit = v; }, true);
			AddText("USB keep-alive", delegate { return Common.sUsbKA; }, delegate(string v) { Common.sUsbKA = v; }, true);
			// AddNumber shows the int as text, and on Apply it converts the trimmed text back only
			// after int.TryParse has accepted it, so " 3 " becomes 3.
			AddNumber("Signature box mode", delegate { return Common.iSigBoxMode; }, delegate(int v) { Common.iSigBoxMode = v; });
			AddNumber("Pen style", delegate { return Common.penStyle; }, delegate(int v) { Common.penStyle = v; });
			AddNumber("Maximal pen width", delegate { return Common.maxWidth; }, delegate(int v) { Common.maxWidth = v; });
			// Unlike the three AddNumber rows above, this one is not checked as a number.
			AddText("Pen thickness index", delegate { return Common.sThickIndex; }, delegate(string v) { Common.sThickIndex = v; }, false);
			AddText("Signing timeout (sec)", delegate { return Common.sSignTO; }, delegate(string v) { Common.sSignTO = v; }, false);
			AddText("Minimal signature points", delegate { return Common.sSignPts; }, delegate(string v) { Common.sSignPts = v; }, false);
			// From here on the rows are check boxes, and each one writes its state to its bool
			// field on Apply.
			AddCheck("Turn the LED off", delegate { return Common.bLedTurnOff; }, delegate(bool v) { Common.bLedTurnOff = v; });
			AddCheck("Hide certificate", delegate { return Common.bHideCert; }, delegate(bool v) { Common.bHideCert = v; });
			AddCheck("Limit scrolling", delegate { return Common.bLimitScrolling; }, delegate(bool v) { Common.bLimitScrolling = v; });
			AddCheck("Show left edge", delegate { return Common.bLeftEdge; }, delegate(bool v) { Common.bLeftEdge = v; });
			AddCheck("Scroll all pages", delegate { return Common.bScrollAllPages; }, delegate(bool v) { Common.bScrollAllPages = v; });
			AddCheck("Disable approval", delegate { return Common.bDisableApproval; }, delegate(bool v) { Common.bDisableApproval = v; });
			AddCheck("Approve only modified documents", delegate { return Common.bApproveOnlyModified; }, delegate(bool v) { Common.bApproveOnlyModified = v; });
			AddCheck("Prompt when ready", delegate { return Common.bPromptReady; }, delegate(bool v) { Common.bPromptReady = v; });
			AddCheck("Disable clock", delegate { return Common.bDisableClock; }, delegate(bool v) { Common.bDisableClock = v; });
			AddCheck("Fast screen", delegate { return Common.FastScreen; }, delegate(bool v) { Common.FastScreen = v; });
		}
	}
}
