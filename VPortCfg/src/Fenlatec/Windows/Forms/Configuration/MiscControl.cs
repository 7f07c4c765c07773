/*
 * Builds the Miscellaneous page as a fixed list of rows, each bound to one Common field through a
 * getter and setter pair; the order of the calls is the top-to-bottom order on the page. Every
 * text row here is free text, so Apply stores it trimmed without a number check, and each check
 * box stores its state directly.
 */
using Configuration;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// The Miscellaneous page: programs run on events, the folder monitor and other switches.
	/// </summary>
	public class MiscControl : SettingsPage
	{
		/// <summary>
		/// configName becomes the name shown above the page in the dialog; the rows are read from
		/// Common right away, so the page shows whatever Common holds at that moment until Restore
		/// reads it again.
		/// </summary>
		public MiscControl(string configName)
			: base(configName)
		{
			// The last argument, false, skips the integer check, so any text is accepted,
			// including an empty one.
			AddText("Run on connect", delegate { return Common.sOnConnect; }, delegate(string v) { Common.sOnConnect = v; }, false);
			AddText("Run on cancel", delegate { return Common.sOnCancel; }, delegate(string v) { Common.sOnCancel = v; }, false);
			AddText("PDF handler", delegate { return Common.sVPcPDFHandle; }, delegate(string v) { Common.sVPcPDFHandle = v; }, false);
			AddText("Monitored folder", delegate { return Common.sMonitFolder; }, delegate(string v) { Common.sMonitFolder = v; }, false);
			AddText("Folder monitor print program", delegate { return Common.sChkPdfPrint; }, delegate(string v) { Common.sChkPdfPrint = v; }, false);
			AddText("Folder monitor program to run", delegate { return Common.sChkRunExe; }, delegate(string v) { Common.sChkRunExe = v; }, false);
			AddText("Folder monitor clean-up", delegate { return Common.sChkRunClear; }, delegate(string v) { Common.sChkRunClear = v; }, false);
			AddText("Folder monitor excluded files", delegate { return Common.sChkFileExclude; }, delegate(string v) { Common.sChkFileExclude = v; }, false);
			// Each check box writes Checked back to its bool field on Apply; a change made before
			// that only enables Apply and Restore.
			AddCheck("Start the folder monitor", delegate { return Common.bAutoRunFM; }, delegate(bool v) { Common.bAutoRunFM = v; });
			AddCheck("Show the folder monitor window", delegate { return Common.bShowFM_GUI; }, delegate(bool v) { Common.bShowFM_GUI = v; });
			AddCheck("Folder monitor keeps document name", delegate { return Common.FMKeepDocName; }, delegate(bool v) { Common.FMKeepDocName = v; });
			AddCheck("Work as system", delegate { return Common.bWorkAsSyst; }, delegate(bool v) { Common.bWorkAsSyst = v; });
			AddCheck("System clean-up", delegate { return Common.bSysClean; }, delegate(bool v) { Common.bSysClean = v; });
			AddCheck("Forward documents", delegate { return Common.bDocForward; }, delegate(bool v) { Common.bDocForward = v; });
			AddCheck("Do not connect", delegate { return Common.bDontConnect; }, delegate(bool v) { Common.bDontConnect = v; });
			AddCheck("Multi-round signing", delegate { return Common.bMultiRoundSigning; }, delegate(bool v) { Common.bMultiRoundSigning = v; });
			AddCheck("Single instance for server", delegate { return Common.bSingleForServer; }, delegate(bool v) { Common.bSingleForServer = v; });
			AddCheck("Desktop capture", delegate { return Common.bDesktopCapture; }, delegate(bool v) { Common.bDesktopCapture = v; });
			AddCheck("Capture in portrait", delegate { return Common.bCapturePortrait; }, delegate(bool v) { Common.bCapturePortrait = v; });
			AddCheck("Single capture", delegate { return Common.bSingleCapture; }, delegate(bool v) { Common.bSingleCapture = v; });
		}
	}
}
