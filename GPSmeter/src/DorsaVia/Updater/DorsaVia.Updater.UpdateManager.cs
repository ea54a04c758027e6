using System;
using System.IO;
using System.Media;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace DorsaVia.Updater
{
	/// <summary>
	/// Asks the update server on www.dorsavia.com whether a newer version of a product exists.
	/// The server answers a product's newest version as one line "major.minor.patch".
	/// </summary>
	public static class UpdateManager
	{
		const string UpdateUrl = "http://www.dorsavia.com/update/check?prodid={0}&custom={1}&version={2}.{3}.{4}&lang={5}";
		const string DownloadUrl = "http://www.dorsavia.com";

		/// <summary>
		/// The outcome of an update check.
		/// </summary>
		public enum UpdateResult
		{
			/// <summary>This version is the newest (or newer than the server's).</summary>
			Updated,
			/// <summary>A newer version exists; the user was told.</summary>
			UpdateAvailable,
			/// <summary>The server could not be reached or gave no version.</summary>
			UpdateCheckFailed,
			/// <summary>Fetching a newer version failed. This client fetches none, so it never returns this.</summary>
			FTPError
		}

		/// <summary>
		/// Whether a network connection other than loopback is up. It opens none.
		/// </summary>
		public static bool IsConnected()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>
		/// Asks the server for the newest version of the product with the given custom tag and
		/// compares it with major.minor.patch. When a newer one exists, a message names it and where
		/// to get it (with a sound when sounds is true). The other outcomes are the caller's to tell;
		/// silent marks the check at start, whose caller tells none.
		/// </summary>
		public static UpdateResult DoUpdateCheck(string prodid, string custom, int major, int minor, int patch, string lang, bool sounds, bool silent)
		{
			string answer;
			try
			{
				Uri uri = new Uri(String.Format(UpdateUrl, Uri.EscapeDataString(prodid), Uri.EscapeDataString(custom), major, minor, patch, Uri.EscapeDataString(lang)));
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
				request.Timeout = 30000;
				using (WebResponse response = request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream()))
				{
					answer = reader.ReadToEnd().Trim();
				}
			}
			catch (WebException)
			{
				return UpdateResult.UpdateCheckFailed;
			}
			catch (IOException)
			{
				return UpdateResult.UpdateCheckFailed;
			}

			string[] parts = answer.Split('.');
			int newMajor, newMinor, newPatch;
			if (parts.Length != 3 || !Int32.TryParse(parts[0], out newMajor) || !Int32.TryParse(parts[1], out newMinor) || !Int32.TryParse(parts[2], out newPatch))
				return UpdateResult.UpdateCheckFailed;

			int order = newMajor != major ? newMajor.CompareTo(major) : newMinor != minor ? newMinor.CompareTo(minor) : newPatch.CompareTo(patch);
			if (order <= 0)
				return UpdateResult.Updated;

			if (sounds)
				SystemSounds.Asterisk.Play();
			MessageBox.Show(String.Format("Version {0} is available at {1}.", answer, DownloadUrl), "Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
			return UpdateResult.UpdateAvailable;
		}
	}
}
