namespace UpdateExample
{
	class Program
	{
		static void Main(string[] args)
		{
			// Prints the page, or the error when the download fails.
			Belrivel.Update.Update.StartUpdate();
		}
	}
}
