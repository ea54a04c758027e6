// Shared by the stand-ins for OpenNETCF.Phone.Sms and InTheHand.WindowsMobile.PocketOutlook: no phone
// and no mail server exist here, so each message they "send" is written to a file in an outbox folder
// beside the program.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace Stubs
{
	/// <summary>
	/// Writes each sent message to its own text file in the folder <c>outbox</c> beside the program.
	/// </summary>
	internal static class Outbox
	{
		/// <summary>
		/// The outbox folder: <c>outbox</c> in the folder of the program's entry assembly (GPSmeter.exe),
		/// or of the application domain where there is no entry assembly (a test run).
		/// </summary>
		internal static string Folder
		{
			get
			{
				Assembly entry = Assembly.GetEntryAssembly();
				string home = entry != null ? Path.GetDirectoryName(entry.Location) : AppDomain.CurrentDomain.BaseDirectory;
				return Path.Combine(home, "outbox");
			}
		}

		/// <summary>
		/// Writes <paramref name="text"/> (UTF-8) to a new file <c>&lt;kind&gt;_&lt;time&gt;.txt</c> in the outbox
		/// and returns its path. A message sent in the same millisecond as another gets a numbered name.
		/// </summary>
		internal static string Write(string kind, string text)
		{
			string folder = Folder;
			Directory.CreateDirectory(folder);
			string stamp = DateTime.Now.ToString("yyyyMMdd_HHmmss_fff", CultureInfo.InvariantCulture);
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			for (int i = 0; ; i++)
			{
				string file = Path.Combine(folder, kind + "_" + stamp + (i > 0 ? "_" + i : "") + ".txt");
				try
				{
					using (FileStream fs = new FileStream(file, FileMode.CreateNew, FileAccess.Write))
					{
						fs.Write(bytes, 0, bytes.Length);
					}
					return file;
				}
				catch (IOException) when (File.Exists(file))
				{
				}
			}
		}
	}
}
