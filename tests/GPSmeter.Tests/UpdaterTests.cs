using System.Net;
using DorsaVia.Updater;
using Xunit;

namespace GPSmeter.Tests
{
	[Collection("Proxy")]
	public class UpdaterTests
	{
		static UpdateManager.UpdateResult Check()
		{
			return UpdateManager.DoUpdateCheck("1404", "", 5, 4, 300, "EN", false, true);
		}

		[Fact]
		public void UpdateCheckComparesWithTheNewestVersionOnTheServer()
		{
			using (new StandInServer("--version 5.5.0"))
				Assert.Equal(UpdateManager.UpdateResult.UpdateAvailable, Check());
			using (new StandInServer("--version 5.4.300"))
				Assert.Equal(UpdateManager.UpdateResult.Updated, Check());
		}

		[Fact]
		public void UpdateCheckFailsWithoutServer()
		{
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", StandInServer.FreePort());
			Assert.Equal(UpdateManager.UpdateResult.UpdateCheckFailed, Check());
		}
	}
}
