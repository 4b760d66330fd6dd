using System;
using Belrivel.PluginAutoSettings;

namespace WizardModa
{
    /// <summary>
    /// The entry class that the studio's loader looks for: a configurable plugin of the wizard
    /// service.
    /// </summary>
    public class Instance
    {
        public static object CreateInstance(UInt64 renderHandle, UInt64 nodeHandle)
        {
            return new WizardModa();
        }
        public static string GetClass()
        {
            return STDClasses.ClassConfigurablePlugin;
        }
        public static string GetClassService()
        {
            return STDClasses.ClassServiceConfigurablePluginWizard;
        }
    }
}
