using Belrivel.Images;
using Belrivel.Static;

namespace Belrivel.Material
{
	/// <summary>
	/// Shared state of the plugin, set by the application and read by every material.
	/// </summary>
	public class Statics
	{
		#region Constructors
		public Statics()
		{
		} 
		#endregion

		#region Public Fields
		// object used by the application to notify the "real" active part that
		// the user wants to open the editor and show the material (using its guid)
		public static IHM.Command CommandOpenEditor = null;

		// le part actif pour notifie le touch user sur l'editeur de material
		public static MaterialPluginActiveIHMPart ActivePart = null;

		public static Materials Materials = null;
		/// <summary>
		/// Stands for "no subcategory"; every category created for a material that has a
		/// subcategory also gets this one.
		/// </summary>
		public static string EmptySubCategoryName = "(none)";
		public static string EmptyCategoryName = "(none)";
		public static string MaterialDocumentType = "MaterialDocument";		
		#endregion
	}
}
