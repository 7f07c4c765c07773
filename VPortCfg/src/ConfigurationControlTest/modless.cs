using System;
using System.Drawing;
using System.Windows.Forms;

namespace ConfigurationControlTest
{
	/// <summary>
	/// The "please wait" window shown while the configuration pages load; its Text is the
	/// status line.
	/// </summary>
	public class modless : Form
	{
		private bool m_loadComplete;

		public modless()
		{
			Text = "Loading VPort Configuration...";
			ClientSize = new Size(320, 40);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>Whether the window is loaded (set in Load: nothing pumps messages while the caller waits).</summary>
		public bool IsLoadComplete()
		{
			return m_loadComplete;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			m_loadComplete = true;
		}
	}
}
