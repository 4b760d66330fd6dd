/*
 * Gives the host static entry points that create a new CybeBex.ConfigurablePlugin, ignoring both
 * handles, and report its class and service identifiers.
 */
using System;

namespace PluginInstance
{
	public class Instance
	{
		public static object CreateInstance (UInt64 renderHandle, UInt64 nodeHandle)
		{
			return new CybeBex.ConfigurablePlugin();
		}
		
		
		public static string GetClass ()
		{
			return Belrivel.PluginAutoSettings.STDClasses.ClassConfigurablePlugin;
		}
		
		
		public static string GetClassService ()
		{
			return Belrivel.PluginAutoSettings.STDClasses.ClassServiceConfigurablePluginRobotCompatibility;
		}
	}
}
