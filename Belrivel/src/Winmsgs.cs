namespace Belrivel
{
	/// <summary>
	/// Windows messages that the main window handles.
	/// </summary>
	public enum Winmsgs
	{
		WM_NCPAINT = 0x0085
	}
}
