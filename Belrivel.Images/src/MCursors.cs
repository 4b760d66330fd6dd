using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace Belrivel.Images
{
	/// <summary>
	/// Cursor cache keyed by the index enum; the enum values and the switch cases in LoadCursor
	/// must stay in step.
	/// </summary>
	public class MCursors
	{
		private static Cursor create;
		private static Cursor rotate;
		private static Cursor move;

		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {create, rotate, move};

		private static Cursor LoadCursors(string  cursorName)
		{
			Assembly ass = Assembly.GetAssembly(typeof(MCursors));
			Stream s = ass.GetManifestResourceStream("Belrivel.Images.Cursors." + cursorName);
			Cursor c = new Cursor(s);
			s.Close();
			
			return c;
		}


		public static Cursor LoadCursor(int index)
		{
			// All three cursors load together the first time, so create being null stands for the
			// whole set not yet being loaded.
			if (create == null)
			{
				/* Ici, ajoutez les chargements des curseurs dans l'ordre de décalaration */
				create = LoadCursors("create.cur");
				rotate = LoadCursors("rotate.cur");
				move = LoadCursors("move.cur");
			}

			/* Ici, ajoutez les retours fonctions en fonctions de la valeur de index*/
			switch (index)
			{
				case (int) MCursors.index.create :
				{
					return create;
				}
				
				case (int) MCursors.index.rotate :
				{
					return rotate;
				}

				case (int) MCursors.index.move :
				{
					return move;
				}

				default :
				{
					break;
				}
			}
			// Any index outside the enum range returns null rather than throwing.
			return null;
		}
	}

}
