namespace Fenlatec.Windows.Forms.Configuration
{
	public class VpadControl : ConfigurationBaseControl
	{
		public VpadControl(string configName)
			: base(configName)
		{
		}
	}
}
