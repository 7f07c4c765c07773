/*
 * Exposes four user-scoped values through one shared instance; each property reads and writes the
 * base class's indexer under its own name and casts the result to its type.
 */
using System.Configuration;
using System.Drawing;

namespace VpDocMon.Properties
{
    // The window's place and size and the last folder a document was loaded from, kept per user.
    internal sealed class Settings : ApplicationSettingsBase
    {
	/// <summary>
	/// Synchronized wraps the instance so that the settings can be used from more than one thread.
	/// </summary>
	private static Settings defaultInstance = (Settings)Synchronized(new Settings());

	public static Settings Default { get { return defaultInstance; } }

	/// <summary>
	/// When no user value is stored, "1, 1" is converted to Point(1, 1).
	/// </summary>
	[UserScopedSetting, DefaultSettingValue("1, 1")]
	public Point Location { get { return (Point)this["Location"]; } set { this["Location"] = value; } }

	[UserScopedSetting, DefaultSettingValue("800, 600")]
	public Size Size { get { return (Size)this["Size"]; } set { this["Size"] = value; } }

	[UserScopedSetting, DefaultSettingValue("False")]
	public bool Maximised { get { return (bool)this["Maximised"]; } set { this["Maximised"] = value; } }

	[UserScopedSetting, DefaultSettingValue("")]
	public string InitFolder { get { return (string)this["InitFolder"]; } set { this["InitFolder"] = value; } }
    }
}
