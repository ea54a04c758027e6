using System.Net;
using System.Windows.Forms;
using DorsaVia.Updater;
using Xunit;

namespace GPSmeter.Tests
{
	[Collection("Proxy")]
	public class UpdaterTests
	{
		/// <summary>
		/// The check at start, as Program.Run makes it (silent).
		/// </summary>
		static UpdateManager.UpdateResult Check()
		{
			return UpdateManager.DoUpdateCheck("1404", "", 5, 4, 300, "EN", false, true);
		}

		[Fact]
		public void UpdateCheckComparesWithTheNewestVersionOnTheServer()
		{
			// Program.Run ignores the result, so the check tells of a newer version in a box of its
			// own, and of the latest version in none. The timer ticks only while a box is open.
			int ticks = 0;
			Timer answer = CoreJobs.Answer(DialogResult.OK);
			answer.Tick += delegate { ticks++; };
			using (new StandInServer("--version 5.5.0"))
				Assert.Equal(UpdateManager.UpdateResult.UpdateAvailable, Check());
			using (new StandInServer("--version 5.4.300"))
				Assert.Equal(UpdateManager.UpdateResult.Updated, Check());
			answer.Dispose();
			Assert.Equal(1, ticks);
		}

		[Fact]
		public void UpdateCheckFailsWithoutServer()
		{
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", StandInServer.FreePort());
			Assert.Equal(UpdateManager.UpdateResult.UpdateCheckFailed, Check());
		}
	}
}
