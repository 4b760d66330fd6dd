/*
 * Static entry points for this plugin: CreateInstance ignores both handles and returns a new
 * Plugin typed as AutoSettings, and the two strings classify it as a configurable device plugin.
 */
using Belrivel.PluginAutoSettings;

namespace GenericServoDevice
{
    public class Instance
    {
        static public object CreateInstance(ulong renderHandle, ulong nodeHandle)
        {
            AutoSettings AS = new Plugin();
            return AS;
        }
        static public string GetClass()
        {
            return STDClasses.ClassConfigurablePlugin;
        }
        static public string GetClassService()
        {
            return STDClasses.ClassServiceConfigurablePluginDevice;
        }
    }
}
