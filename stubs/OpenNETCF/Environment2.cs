// Stands in for OpenNETCF.Environment2 (OpenNETCF.dll, the Compact Framework's extended Environment):
// its special folders map to the real folders of this machine.
using System;

namespace OpenNETCF
{
	/// <summary>
	/// Environment information that the Compact Framework's own Environment lacks.
	/// </summary>
	public static class Environment2
	{
		/// <summary>
		/// The special folders the program asks for.
		/// </summary>
		public enum SpecialFolder
		{
			/// <summary>The user's documents ("\My Documents" on the device; the home folder here).</summary>
			Personal = Environment.SpecialFolder.Personal
		}

		/// <summary>
		/// Returns the path of a special folder on this machine, without a trailing separator.
		/// </summary>
		public static string GetFolderPath(SpecialFolder folder)
		{
			return Environment.GetFolderPath((Environment.SpecialFolder)folder);
		}

		/// <summary>
		/// The operating system the program runs on.
		/// </summary>
		public static OperatingSystem OSVersion
		{
			get { return Environment.OSVersion; }
		}

		/// <summary>
		/// The version of the common language runtime.
		/// </summary>
		public static Version Version
		{
			get { return Environment.Version; }
		}
	}
}
