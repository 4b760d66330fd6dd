/*
 * CreateInstance ignores both handles and returns a new MaterialPlugin; two private getters return
 * fixed strings.
 */
namespace Belrivel.Material
{
	public class Instance
	{
		public static object CreateInstance(ulong renderHandle, ulong nodeHandle)
		{
			return new MaterialPlugin() ;
		}

		private static string GetClass()
		{
			return "material" ;
		}

		private static string GetClassService()
		{
			return "physics" ;
		}
	}
}
