/*
 * Checks the DorsaVia ConfigManager key-value store and the RPN code evaluator. Values are written
 * to a fresh temporary .cfg file and read back through a second instance, so only what reached the
 * file counts. The culture and the file are restored in finally blocks, because the current
 * culture is thread state that later tests would inherit.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using DorsaVia;
using Xunit;

namespace GPSmeter.Tests
{
	public class SettingsStoreTests
	{
		static string TempCfg()
		{
			// A new GUID on each call gives each test its own file.
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".cfg");
		}

		[Fact]
		public void ValuesWrittenUnderACommaCultureReadBackAcrossTypes()
		{
			string path = TempCfg();
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// German culture uses a decimal comma, which the stored double and colour must
				// survive.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				DorsaVia.ConfigManager store = new DorsaVia.ConfigManager(path);
				store.Add(new ConfigItem("lat", 52.508857));
				store.Add(new ConfigItem("zoom", 7));
				// A second Add under the same key leaves 8 as the value read back.
				store.Add(new ConfigItem("zoom", 8));
				store.Add(new ConfigItem("sound", true));
				store.Add(new ConfigItem("color", Color.FromArgb(128, 1, 2, 3)));
				store.Add(new ConfigItem("sdt", new DateTime(2024, 2, 29, 23, 59, 58)));
				store.Add(new ConfigItem("name", " a <b> & \"c\" "));
				store.Save(true);

				DorsaVia.ConfigManager next = new DorsaVia.ConfigManager(path);
				next.Load(true);
				Assert.Equal(52.508857, next.Get("lat", 0).ValueAsDouble);
				// 52.508857 read as an integer gives 53, so the conversion rounds rather than
				// truncates.
				Assert.Equal(53, next.Get("lat", 0).ValueAsInteger);
				Assert.Equal(8, next.Get("zoom", 2).ValueAsInteger);
				Assert.Equal(8.0, next.Get("zoom", 2).ValueAsDouble);
				Assert.True(next.Get("sound", false).ValueAsBoolean);
				Assert.Equal(Color.FromArgb(128, 1, 2, 3).ToArgb(), next.Get("color", Color.Black).ValueAsColor.ToArgb());
				Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 58), next.Get("sdt", DateTime.Now).ValueAsDateTime);
				// Leading and trailing spaces, angle brackets, an ampersand and quotes all survive
				// unchanged.
				Assert.Equal(" a <b> & \"c\" ", next.Get("name").ValueAsString);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				File.Delete(path);
			}
		}

		[Fact]
		public void MissingKeysGiveTheDefaultWithoutStoringIt()
		{
			string path = TempCfg();
			try
			{
				DorsaVia.ConfigManager store = new DorsaVia.ConfigManager(path);
				store.Add(new ConfigItem("quid", "x"));
				// No file yet: loading drops what is in memory and finds nothing.
				store.Load(true);
				// Load(true) on a missing file clears the earlier Add, so the key falls back to an
				// empty string.
				Assert.Equal("", store.Get("quid").ValueAsString);
				Assert.Equal(100, store.Get("geofenceradius", 100).ValueAsDouble);
				store.Save(true);

				DorsaVia.ConfigManager next = new DorsaVia.ConfigManager(path);
				next.Load(true);
				// A default given to Get is returned but not stored: after saving and reloading, a
				// different default of 250 comes back.
				Assert.Equal(250, next.Get("geofenceradius", 250).ValueAsInteger);
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void CodeExpressionsUseTheOwnerNameAndRejectMalformedInput()
		{
			// "AB": c = 2, i = 65 + 66, key = 65 * 1 + 66 * 2.
			Assert.Equal("-132", RPNCodeEvaluator.CalculateCode("AB", "c i key - *"));
			// Too few operands, a leftover value and an unknown token each raise FormatException.
			Assert.Throws<FormatException>(() => RPNCodeEvaluator.CalculateCode("AB", "1 +"));
			Assert.Throws<FormatException>(() => RPNCodeEvaluator.CalculateCode("AB", "1 2"));
			Assert.Throws<FormatException>(() => RPNCodeEvaluator.CalculateCode("AB", "1 x +"));
		}
	}
}
