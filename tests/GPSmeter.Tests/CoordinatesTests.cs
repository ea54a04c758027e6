/*
 * Tests the UTMSwiss conversions between latitude/longitude and the UTM and Swiss grids. Each test
 * converts a known point forward, checks the published grid values, and converts back. Results
 * come out through ref parameters, so each variable is set to a placeholder before the call.
 */
using GPSmeter.Core;
using Xunit;

namespace GPSmeter.Tests
{
	public class CoordinatesTests
	{
		[Fact]
		public void UtmOfThePublishedPointAndBack()
		{
			// CN Tower, Toronto: 43°38'33.24"N 79°23'13.7"W is 17T 630084 E 4833439 N.
			double northing = 0, easting = 0;
			int zone = 0;
			char letter = 'Z';
			UTMSwiss.LL2UTM(43.642567, -79.387139, ref northing, ref easting, ref zone, ref letter);
			Assert.Equal(17, zone);
			Assert.Equal('T', letter);
			// Assert.Equal with a precision of 0 rounds both values to whole metres, so the
			// easting must round to the published metre.
			Assert.Equal(630084, easting, 0);
			Assert.Equal(4833439, northing, 0);

			double lat = 0, lon = 0;
			UTMSwiss.UTM2LL(4833439, 630084, 17, 'T', ref lat, ref lon);
			Assert.Equal(43.642567, lat, 5);
			Assert.Equal(-79.387139, lon, 5);
		}

		[Fact]
		public void UtmSouthOfTheEquatorCountsFromTenThousandKilometres()
		{
			double nNorth = 0, eNorth = 0, nSouth = 0, eSouth = 0, lat = 0, lon = 0;
			int zone = 0;
			char letter = 'Z';
			// The same point mirrored across the equator: the eastings must agree, and the
			// northings must differ by the southern false northing.
			UTMSwiss.LL2UTM(33.8568, 151.2153, ref nNorth, ref eNorth, ref zone, ref letter);
			UTMSwiss.LL2UTM(-33.8568, 151.2153, ref nSouth, ref eSouth, ref zone, ref letter);
			Assert.Equal(56, zone);
			Assert.Equal('H', letter);
			Assert.Equal(eNorth, eSouth, 3);
			// For example, a northern northing of 3,700,000 m would have to give 6,300,000 m in
			// the south.
			Assert.Equal(10000000 - nNorth, nSouth, 3);

			// Only the band letter H marks the point as southern here, so a negative latitude must
			// come back.
			UTMSwiss.UTM2LL(nSouth, eSouth, zone, letter, ref lat, ref lon);
			Assert.Equal(-33.8568, lat, 6);
			Assert.Equal(151.2153, lon, 6);
		}

		[Fact]
		public void UtmZoneExceptionsAndBandLimits()
		{
			double n = 0, e = 0;
			int zone = 0;
			char letter = 'Z';
			// Bergen lies in the widened zone 32 of south-west Norway.
			UTMSwiss.LL2UTM(60.39, 5.32, ref n, ref e, ref zone, ref letter);
			Assert.Equal(32, zone);
			Assert.Equal('V', letter);
			// Svalbard: zone 33 spans 9°E to 21°E.
			UTMSwiss.LL2UTM(78.22, 15.65, ref n, ref e, ref zone, ref letter);
			Assert.Equal(33, zone);
			Assert.Equal('X', letter);
			// No band beyond 84°N.
			UTMSwiss.LL2UTM(85, 15.65, ref n, ref e, ref zone, ref letter);
			// The letter still holds X from the Svalbard call, so this passes only when LL2UTM
			// writes Z itself.
			Assert.Equal('Z', letter);
		}

		[Fact]
		public void SwissGridOfThePublishedPointAndBack()
		{
			// swisstopo's example: 46°02'38.87"N 8°43'49.79"E is y 700000 / x 100000 (within a metre).
			double x = 0, y = 0;
			// Degrees, minutes and seconds become decimal degrees: 46 + 0.033333 + 0.010797 ≈
			// 46.044130, and 8 + 0.716667 + 0.013831 ≈ 8.730497.
			UTMSwiss.LL2SwissGrid(46 + 2 / 60.0 + 38.87 / 3600, 8 + 43 / 60.0 + 49.79 / 3600, ref x, ref y);
			Assert.InRange(y, 699999, 700001);
			Assert.InRange(x, 99999, 100001);

			double lat = 0, lon = 0;
			// SwissGrid2LL takes x (the northing, 100000) before y (the easting, 700000).
			UTMSwiss.SwissGrid2LL(100000, 700000, ref lat, ref lon);
			// A precision of 4 decimals allows about 0.00005° of rounding, roughly 5 m.
			Assert.Equal(46 + 2 / 60.0 + 38.87 / 3600, lat, 4);
			Assert.Equal(8 + 43 / 60.0 + 49.79 / 3600, lon, 4);
		}
	}
}
