using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Configuration;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// A page of settings laid out one under the other: a text box or a check box for each,
	/// bound to its Common field and showing it. Restore puts the fields into the controls, Apply takes
	/// them back (a number that is not one is reported and nothing is saved), a change
	/// enables Apply and Restore.
	/// </summary>
	public class SettingsPage : ConfigurationBaseControl
	{
		private readonly List<Action> m_restore = new List<Action>();
		private readonly List<Action> m_apply = new List<Action>();
		private int m_top = 8;
		private bool bInit;

		public SettingsPage(string configName)
			: base(configName)
		{
			Size = new Size(660, 440);
		}

		protected TextBox AddText(string label, Func<string> get, Action<string> set, bool numeric)
		{
			TextBox tb = new TextBox();
			AddRow(label, tb, 240);
			tb.Text = get();
			tb.TextChanged += OnChanged;
			m_restore.Add(delegate { tb.Text = get(); });
			m_apply.Add(delegate
			{
				int value;
				if (numeric && !int.TryParse(tb.Text.Trim(), out value))
				{
					MessageBox.Show(string.Format("Incorrect {0} value. Unable to continue.", label.ToLower()), "VPortCfg", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					Common.WereErrors = true;
					return;
				}
				set(tb.Text.Trim());
			});
			return tb;
		}

		protected TextBox AddNumber(string label, Func<int> get, Action<int> set)
		{
			return AddText(label, delegate { return get().ToString(); }, delegate(string value) { set(Convert.ToInt32(value)); }, true);
		}

		protected CheckBox AddCheck(string label, Func<bool> get, Action<bool> set)
		{
			CheckBox cb = new CheckBox();
			AddRow(label, cb, 20);
			cb.Checked = get();
			cb.CheckedChanged += OnChanged;
			m_restore.Add(delegate { cb.Checked = get(); });
			m_apply.Add(delegate { set(cb.Checked); });
			return cb;
		}

		private void AddRow(string label, Control control, int width)
		{
			Controls.Add(new Label { Text = label, Location = new Point(8, m_top + 3), Size = new Size(300, 20) });
			control.SetBounds(320, m_top, width, 22);
			control.Name = label;
			Controls.Add(control);
			m_top += 28;
			Height = Math.Max(Height, m_top + 8);
		}

		public override void Restore()
		{
			bInit = true;
			foreach (Action restore in m_restore)
				restore();
			bInit = false;
			Common.WereChanges = false;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = false;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = false;
		}

		public override void Apply()
		{
			foreach (Action apply in m_apply)
				apply();
		}

		private void OnChanged(object sender, EventArgs e)
		{
			if (bInit)
				return;
			Common.WereChanges = true;
			Common.theForm.m_configurationForm.m_applyBtn.Enabled = true;
			Common.theForm.m_configurationForm.m_restoreBtn.Enabled = true;
		}
	}
}
