namespace Fenlatec.Windows.Forms.Configuration
{
	public class VpNetControl : ConfigurationBaseControl
	{
		public VpNetControl(string configName)
			: base(configName)
		{
		}
	}
}
