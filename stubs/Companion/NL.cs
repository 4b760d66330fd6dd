// Stand-in for the studio's companion process: it starts and ends at once.
namespace BelrivelNL
{
	static class Program
	{
		static void Main()
		{
		}
	}
}
