/*
 * Builds the VPad Network Connection page from rows bound to Common fields: the network switch
 * comes first, then the address, the port and the timing values.
 */
using Configuration;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// The VPad Network Connection page: the VPad over TCP/IP and the connection's timing.
	/// </summary>
	public class VpNetControl : SettingsPage
	{
		public VpNetControl(string configName)
			: base(configName)
		{
			AddCheck("Connect the VPad over the network", delegate { return Common.bVpadUseIp; }, delegate(bool v) { Common.bVpadUseIp = v; });
			AddText("VPad IP address", delegate { return Common.sVpadIp; }, delegate(string v) { Common.sVpadIp = v; }, false);
			// Only the port is checked as an integer: "12a" is reported and not stored, while "
			// 8080 " is stored as "8080".
			AddText("VPad port", delegate { return Common.sVpadPort; }, delegate(string v) { Common.sVpadPort = v; }, true);
			// The timeouts and the remaining values are stored trimmed, as typed, with no number
			// check.
			AddText("Disconnect timeout (sec)", delegate { return Common.sDiscTo; }, delegate(string v) { Common.sDiscTo = v; }, false);
			AddText("Auto suspend", delegate { return Common.sAutoSuspend; }, delegate(string v) { Common.sAutoSuspend = v; }, false);
			AddText("USB auto suspend", delegate { return Common.sAutoSuspendUSB; }, delegate(string v) { Common.sAutoSuspendUSB = v; }, false);
			AddText("USB auto recovery", delegate { return Common.sUsbAutoRecv; }, delegate(string v) { Common.sUsbAutoRecv = v; }, false);
			AddText("Network trace", delegate { return Common.sNetTrc; }, delegate(string v) { Common.sNetTrc = v; }, false);
			AddText("Network tolerance index", delegate { return Common.sTolIndex; }, delegate(string v) { Common.sTolIndex = v; }, false);
		}
	}
}
