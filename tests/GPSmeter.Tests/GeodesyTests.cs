using System;
using System.Globalization;
using System.Threading;
using GeoFramework;
using Xunit;

namespace GPSmeter.Tests
{
	/// <summary>
	/// The rules the measuring, waypoint, fence and coordinate jobs rest on.
	/// </summary>
	public class GeodesyTests
	{
		private static Position At(double lat, double lon)
		{
			return new Position(new Latitude(lat), new Longitude(lon));
		}

		[Fact]
		public void DistanceBearingAndTranslation_MatchTheGeodesicBetweenKnownPositions()
		{
			// Flinders Peak and Buninyong, Vincenty's worked example on the ellipsoid.
			Position flinders = At(-(37 + 57 / 60.0 + 3.7203 / 3600), 144 + 25 / 60.0 + 29.5244 / 3600);
			Position buninyong = At(-(37 + 39 / 60.0 + 10.1561 / 3600), 143 + 55 / 60.0 + 35.3839 / 3600);

			Assert.Equal(54972.271, flinders.DistanceTo(buninyong).ToMeters().Value, 3);
			Assert.Equal(306 + 52 / 60.0 + 5.37 / 3600, flinders.BearingTo(buninyong).DecimalDegrees, 5);
			Position there = flinders.TranslateTo(306 + 52 / 60.0 + 5.37 / 3600, Distance.FromMeters(54972.271));
			Assert.Equal(buninyong.Latitude.DecimalDegrees, there.Latitude.DecimalDegrees, 6);
			Assert.Equal(buninyong.Longitude.DecimalDegrees, there.Longitude.DecimalDegrees, 6);
			Assert.Equal(TimeSpan.Zero, flinders.TimeTo(buninyong, Speed.AtRest));
		}

		[Fact]
		public void PositionCollection_AreaIsClosedAndPerimeterIsTheOpenChain()
		{
			// 0.001° square on the equator: 110.574 m north-south, 111.319 m east-west.
			PositionCollection square = new PositionCollection();
			square.Add(At(0, 0));
			square.Add(At(0, 0.001));
			square.Add(At(0.001, 0.001));
			square.Add(At(0.001, 0));

			Assert.Equal(110.574 * 111.319, square.Area.ToSquareMeters().Value, 0);
			Assert.Equal(110.574 + 2 * 111.319, square.Perimeter.ToMeters().Value, 1);
			Assert.Equal(0.001, square.Extent.Northwest.Latitude.DecimalDegrees);
			Assert.Equal(0.001, square.Extent.Southeast.Longitude.DecimalDegrees);
		}

		[Fact]
		public void CoordinateTexts_ParseTheProgramsFormatsAndRoundTrip()
		{
			CultureInfo before = Thread.CurrentThread.CurrentCulture;
			try
			{
				foreach (string culture in new[] { "en-US", "de-DE" })
				{
					Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
					string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
					Assert.Equal(47.5, Latitude.Parse("47°30'00" + sep + "00''N").DecimalDegrees, 9);
					Assert.Equal(-47.5, Latitude.Parse("47°30" + sep + "000000'S").DecimalDegrees, 9);
					Assert.Equal(-8.5, Latitude.Parse("-8" + sep + "500000°").DecimalDegrees, 9);
					Assert.Equal(-122.5, Longitude.Parse("122°30'00" + sep + "00''W").DecimalDegrees, 9);
					Latitude lat = new Latitude(-37.9510334);
					Longitude lon = new Longitude(144.4248679);
					Assert.Equal(lat.DecimalDegrees, Latitude.Parse(lat.ToString()).DecimalDegrees, 5);
					Assert.Equal(lon.DecimalDegrees, Longitude.Parse(lon.ToString()).DecimalDegrees, 5);
					Assert.Throws<FormatException>(() => Latitude.Parse("47°30'E"));
				}
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = before;
			}
		}

		[Fact]
		public void Units_ConvertAndCompareAcrossUnits()
		{
			Assert.True(new Distance(1, DistanceUnit.Mile) == new Distance(1609.344, DistanceUnit.Meters));
			Assert.Equal(DistanceUnit.StatuteMile, Distance.FromMeters(5).ToStatuteMiles().Units);
			Assert.Equal(6076.115, new Distance(1, DistanceUnit.NauticalMile).ToFeet().Value, 3);
			Distance sum = new Distance(1, DistanceUnit.Kilometer) + Distance.FromMeters(500);
			Assert.Equal(1.5, sum.Value);
			Assert.Equal(DistanceUnit.Kilometer, sum.Units);
			Assert.True(Distance.FromMeters(5) - Distance.Invalid == Distance.Invalid);
			Assert.True(Distance.FromMeters(0.5) <= new Distance(0.001, DistanceUnit.Kilometer));
			Assert.True(new Speed(36, SpeedUnit.KilometersPerHour) == new Speed(10, SpeedUnit.MeterPerSecond));
			Assert.Equal(19.438445, new Speed(10, SpeedUnit.MetersPerSecond).ToKnots().Value, 6);
			Assert.True(Speed.Infinity == new Speed(double.PositiveInfinity, SpeedUnit.KilometersPerHour));
			Assert.Equal(1.0, new Speed(1609.344, SpeedUnit.MetersPerSecond).ToStatuteMilesPerHour().Value / 3600, 9);
		}
	}
}
