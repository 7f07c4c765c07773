namespace Fenlatec.Windows.Forms.Configuration
{
	public class ServerControl : ConfigurationBaseControl
	{
		public ServerControl(string configName)
			: base(configName)
		{
		}
	}
}
