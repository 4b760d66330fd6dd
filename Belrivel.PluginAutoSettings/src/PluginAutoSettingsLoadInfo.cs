/*
 * Holds load details for one plugin assembly: its full path, a lower-case file name recomputed
 * each time the path is set, a configuration file string and three untyped parent references. The
 * constructor starts the strings empty and the references null.
 */
using System;
using System.IO;

namespace Belrivel.PluginAutoSettings
{
    public class PluginAutoSettingsLoadInfo
    {
        public PluginAutoSettingsLoadInfo()
        {
            _FileFullPath = "";
            _FileName = "";
            ConfigurationFile = "";
            PHXParent = null;
            PHXEntityParent = null;
            DeviceParent = null;

        }

        private string _FileFullPath;
        private string _FileName;

        /// <summary>
        /// File name, lower case
        /// </summary>
        public string AssemblyFileName
        {
            get
            {
                return _FileName;
            }
        }
        /// <summary>
        /// Automatically computes the file name
        /// </summary>
        public string AssemblyFilePath
        {
            get
            {
                return _FileFullPath;
            }
            set
            {

                _FileFullPath = value;
                try
                {
                    // For example, "C:\Plugins\Foo.DLL" yields "foo.dll".
                    _FileName = Path.GetFileName(_FileFullPath).ToLower();
                }
                catch (Exception)
                {
                    // A null path makes ToLower throw here, so the name falls back to empty
                    // instead of keeping the previous one.
                    _FileName = "";
                }
            }
        }


        public string ConfigurationFile;
        public object PHXParent;
        public object PHXEntityParent;
        public object DeviceParent;
    }
}
