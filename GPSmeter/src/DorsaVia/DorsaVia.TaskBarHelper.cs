// Stand-in: the Windows Mobile task bar (the HHTaskBar window at the top of the screen), which a
// maximized program hides. A desktop has no such bar, so Show and Hide do nothing.
namespace DorsaVia
{
	/// <summary>
	/// Shows and hides the system task bar.
	/// </summary>
	public static class TaskBarHelper
	{
		/// <summary>
		/// Shows the task bar.
		/// </summary>
		public static void Show()
		{
		}

		/// <summary>
		/// Hides the task bar, for a program running full screen.
		/// </summary>
		public static void Hide()
		{
		}
	}
}
