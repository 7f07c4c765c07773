namespace Fenlatec.Windows.Forms.Configuration
{
	public class MiscControl : ConfigurationBaseControl
	{
		public MiscControl(string configName)
			: base(configName)
		{
		}
	}
}
