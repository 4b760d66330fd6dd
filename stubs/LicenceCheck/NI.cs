// Stand-in for the studio's licence check: no licence is ever valid, and none can be installed.
namespace BelrivelNI
{
	public static class NI
	{
		public static bool DoCheck()
		{
			return false;
		}

		public static bool DoInstall()
		{
			return false;
		}
	}
}
