// Stand-in: the Windows Mobile display power (backlight) control. No backlight can be switched
// here, so PowerOn and PowerOff do nothing and leave the screen as it is.
namespace DorsaVia
{
	/// <summary>
	/// Switches the display and its backlight on and off.
	/// </summary>
	public static class Video
	{
		/// <summary>
		/// Keeps the display and its backlight on. Cheap, and may be called as often as wanted.
		/// </summary>
		public static void PowerOn()
		{
		}

		/// <summary>
		/// Switches the display off until the next <see cref="PowerOn"/> or key press.
		/// </summary>
		public static void PowerOff()
		{
		}
	}
}
