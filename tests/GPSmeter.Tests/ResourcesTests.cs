using System;
using System.Drawing;
using Xunit;

namespace GPSmeter.Tests
{
	public class ResourcesTests
	{
		[Fact]
		public void PlaceholdersReadWithoutFallbackLoad()
		{
			using (Image splash = GraphicsManager.Splash)
			{
				Assert.True(splash.Width > 0);
			}
			using (Icon icon = GraphicsManager.Icon)
			{
				Assert.Equal(GraphicsManager.IsVGA ? 32 : 16, icon.Width);
			}
			// InitializeComponent fills the status image lists from the tab's own .resources.
			ConfigManager.LoadConfigData();
			using (GPSmeter.Tabs.Measurements_TAB tab = new GPSmeter.Tabs.Measurements_TAB())
			{
			}
		}
	}
}
