/*
 * Builds the VPortal Connection page from rows bound to Common fields; only Port is checked as an
 * integer on Apply, and the other text rows are stored trimmed, as typed.
 */
using Configuration;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// The VPortal Connection page: the VPortal server and what is sent to it.
	/// </summary>
	public class ServerControl : SettingsPage
	{
		public ServerControl(string configName)
			: base(configName)
		{
			AddText("VPortal server address", delegate { return Common.sServIp; }, delegate(string v) { Common.sServIp = v; }, false);
			AddText("Alternate server address", delegate { return Common.sAltServIp; }, delegate(string v) { Common.sAltServIp = v; }, false);
			// With true, a Port that is not an integer shows an error, sets Common.WereErrors and
			// leaves Common.sServPort unchanged.
			AddText("Port", delegate { return Common.sServPort; }, delegate(string v) { Common.sServPort = v; }, true);
			AddText("Keep-alive interval (sec)", delegate { return Common.sKeepAl; }, delegate(string v) { Common.sKeepAl = v; }, false);
			AddText("VPortal URL", delegate { return Common.sWsUrl; }, delegate(string v) { Common.sWsUrl = v; }, false);
			// The row is enabled only if Common.bMellavioInt is set when the page is built; a
			// later change to that flag does not update the row.
			AddText("Web service address", delegate { return Common.sMellavioWsAdr; }, delegate(string v) { Common.sMellavioWsAdr = v; }, false).Enabled = Common.bMellavioInt;
			AddText("Additional output masks", delegate { return Common.sAddOutMasks; }, delegate(string v) { Common.sAddOutMasks = v; }, false);
			AddCheck("Report counter", delegate { return Common.bReportCounter; }, delegate(bool v) { Common.bReportCounter = v; });
			AddCheck("Disable uploading to VPortal", delegate { return Common.bDisableUploading; }, delegate(bool v) { Common.bDisableUploading = v; });
		}
	}
}
