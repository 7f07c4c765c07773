using System.Windows.Forms;

namespace Fenlatec.Windows.Forms
{
	/// <summary>
	/// A page of the configuration dialog: Restore puts the settings into its controls,
	/// Apply takes them back.
	/// </summary>
	public class ConfigurationBaseControl : UserControl
	{
		private readonly string m_configName;

		public ConfigurationBaseControl()
			: this("")
		{
		}

		public ConfigurationBaseControl(string configName)
		{
			m_configName = configName;
		}

		public string GetConfigurationName()
		{
			return m_configName;
		}

		public virtual void Apply()
		{
		}

		public virtual void Restore()
		{
		}
	}
}
