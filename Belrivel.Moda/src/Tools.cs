/*
 * Declares an empty Tools class and the SurfaceFormats integer codes.
 */
using System.Data.OleDb;
using pelravik.lib;

namespace Moda {
	public class Tools {
		public Tools()
		{

		}
	}

	public enum SurfaceFormats : int {
		/// <summary>
		/// The value -1 marks a format outside the listed ones.
		/// </summary>
		UnknowFormat = -1,
        X8R8G8B8 = 1,
		R8G8B8 = 2,
		BW8 = 3,
		JPG = 4,
		B8G8R8 = 5,
	}

}
