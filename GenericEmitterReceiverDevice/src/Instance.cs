/*
 * The host's entry point: it creates a fresh Plugin on each call, ignoring both handles, and
 * reports the plugin's class and service class strings.
 */
using Belrivel.PluginAutoSettings;
using System;

namespace GenericEmitterReceiverDevice
{
    public class Instance
    {
        public static object CreateInstance(UInt64 renderHandle, UInt64 nodeHandle)
        {
            return new Plugin();
        }

        public static string GetClass()
        {
            return STDClasses.ClassConfigurablePlugin;
        }

        public static string GetClassService()
        {
            return STDClasses.ClassServiceConfigurablePluginExternalPluginDevice;
        }
    }
}
