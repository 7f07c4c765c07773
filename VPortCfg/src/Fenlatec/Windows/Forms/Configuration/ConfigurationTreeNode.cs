using System.Windows.Forms;

namespace Fenlatec.Windows.Forms.Configuration
{
	/// <summary>
	/// A node of the configuration dialog's tree: its text and the page it shows.
	/// </summary>
	public class ConfigurationTreeNode : TreeNode
	{
		private readonly ConfigurationBaseControl m_control;

		public ConfigurationTreeNode(string text, ConfigurationBaseControl control)
			: base(text)
		{
			m_control = control;
		}

		public ConfigurationBaseControl GetConfigurationControl()
		{
			return m_control;
		}

		public string GetConfigurationName()
		{
			return m_control.GetConfigurationName();
		}
	}
}
