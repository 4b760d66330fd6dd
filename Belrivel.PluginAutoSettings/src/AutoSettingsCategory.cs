/*
 * Adds a set of active entity class bits to the name, description, category path and icon or image
 * that AutoSettingsCategory already holds. The core device variant can also rebuild a category
 * under another parent plugin. MergeConfigToCategory in ConfigManagement creates these categories
 * when it groups device configs by family.
 */
using System.Drawing;
namespace Belrivel.PluginAutoSettings
{
	/// <summary>
	/// category + attached bits of Belrivel (robot compatibility or device objects for example)
	/// </summary>
	public class AutoSettingsCategoryWithAttacheableBits : AutoSettingsCategory
	{
        Belrivel.CommonsManaged.ActiveEntityClasses _AttacheableBits;

        public AutoSettingsCategoryWithAttacheableBits(AutoSettings Parent, CommonsManaged.ActiveEntityClasses AttacheableBits, string Name, string Description, string Categories, Icon Icon) : base(Parent, Name, Description, Categories, Icon)
        {
            _AttacheableBits = AttacheableBits;
        }

        public AutoSettingsCategoryWithAttacheableBits(AutoSettings Parent, CommonsManaged.ActiveEntityClasses AttacheableBits, string Name, string Description, string Categories, Image Image) : base(Parent, Name, Description, Categories, Image)
        {
            _AttacheableBits = AttacheableBits;
        }

        public CommonsManaged.ActiveEntityClasses AttacheableBits
        {
            get { return _AttacheableBits; }
            set { _AttacheableBits = value; }
        }


	}

	/// <summary>
	/// Category + attached bits for a Core tree.
	/// </summary>
	public class CoreDeviceAutoSettingsCategory : AutoSettingsCategoryWithAttacheableBits
	{
        public CoreDeviceAutoSettingsCategory(AutoSettings Parent, CommonsManaged.ActiveEntityClasses AttacheableBits, string Name, string Description, string Categories, Icon Icon) : base(Parent, AttacheableBits, Name, Description, Categories, Icon)
		{
		}

		public CoreDeviceAutoSettingsCategory(AutoSettings Parent, CommonsManaged.ActiveEntityClasses AttacheableBits, string Name, string Description, string Categories, Image Image) : base(Parent, AttacheableBits, Name, Description, Categories, Image)
		{
		}

		/// <summary>
		/// Builds a new category under PluginParent with the same bits, name, description and path
		/// as c, which must not be null. If c has an image, the copy takes the image and leaves out
		/// any icon. Otherwise the copy takes c's icon, which may itself be null. A category that
		/// holds both an icon and an image therefore comes back with only the image.
		/// </summary>
		public static CoreDeviceAutoSettingsCategory From(AutoSettings PluginParent, CoreDeviceAutoSettingsCategory c)
        {
			CoreDeviceAutoSettingsCategory c2 = null;
			if ((c.Image != null))
			{
				c2 = new CoreDeviceAutoSettingsCategory(PluginParent, c.AttacheableBits, c.Name, c.Description, c.Categories, c.Image);

			}
			else
			{
				c2 = new CoreDeviceAutoSettingsCategory(PluginParent, c.AttacheableBits, c.Name, c.Description, c.Categories, c.Icon);
			}
			return c2;		
        }

	}
}
