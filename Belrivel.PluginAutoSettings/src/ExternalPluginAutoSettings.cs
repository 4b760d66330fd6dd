using Win32Calls;

namespace Belrivel.PluginAutoSettings
{
	/// <summary>
	/// Defines plugin settings for handle external plugins APIs that aren't directly managed with the application, but differently with several sharest. Therefore, automatic settings instance is directly provided by the plugin instance and not with the provider of plugins. Improves speed of compilation for project developers and stablizes settings...
	/// </summary>
	public abstract class ExternalPluginAutoSettings : AutoSettingsWithCategoryItems
	{
		public ExternalPluginAutoSettings() : base()			// need default constructor
		{
		}

		~ExternalPluginAutoSettings()
		{
		}
	}
}
