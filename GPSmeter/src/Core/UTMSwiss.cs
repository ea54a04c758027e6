using System;

namespace GPSmeter.Core
{
	/// <summary>
	/// Converts WGS84 latitude and longitude to and from UTM coordinates and the Swiss grid
	/// (CH1903 / LV03). UTM uses the WGS84 ellipsoid; the Swiss grid uses the approximate
	/// formulas published by swisstopo, good to about a metre inside Switzerland.
	/// </summary>
	public static class UTMSwiss
	{
		#region UTM

		/// <summary>
		/// WGS84 semi-major axis in metres.
		/// </summary>
		private const double A = 6378137.0;

		/// <summary>
		/// WGS84 first eccentricity squared.
		/// </summary>
		private const double EccSquared = 0.00669437999014;

		/// <summary>
		/// UTM scale factor on the central meridian.
		/// </summary>
		private const double K0 = 0.9996;

		/// <summary>
		/// Latitude band letters from 80°S northwards, 8° each (X spans 72°N to 84°N).
		/// </summary>
		private const string Bands = "CDEFGHJKLMNPQRSTUVWX";

		/// <summary>
		/// Converts a WGS84 position to UTM.
		/// </summary>
		/// <param name="lat">Latitude in decimal degrees.</param>
		/// <param name="lon">Longitude in decimal degrees.</param>
		/// <param name="northing">Northing in metres (10,000,000 is added south of the equator).</param>
		/// <param name="easting">Easting in metres (500,000 on the central meridian).</param>
		/// <param name="zone">Zone number 1 to 60.</param>
		/// <param name="zoneLetter">Latitude band C to X, or 'Z' outside 80°S to 84°N.</param>
		public static void LL2UTM(double lat, double lon, ref double northing, ref double easting, ref int zone, ref char zoneLetter)
		{
			// Longitude brought into -180 <= lon < 180.
			double lonTemp = (lon + 180) - (int)((lon + 180) / 360) * 360 - 180;
			if (lonTemp < -180)
				lonTemp += 360;

			zone = (int)((lonTemp + 180) / 6) + 1;

			// Zone exceptions for south-west Norway and Svalbard.
			if (lat >= 56.0 && lat < 64.0 && lonTemp >= 3.0 && lonTemp < 12.0)
				zone = 32;
			if (lat >= 72.0 && lat < 84.0)
			{
				if (lonTemp >= 0.0 && lonTemp < 9.0)
					zone = 31;
				else if (lonTemp >= 9.0 && lonTemp < 21.0)
					zone = 33;
				else if (lonTemp >= 21.0 && lonTemp < 33.0)
					zone = 35;
				else if (lonTemp >= 33.0 && lonTemp < 42.0)
					zone = 37;
			}

			zoneLetter = LatitudeBand(lat);

			double lonOrigin = (zone - 1) * 6 - 180 + 3;
			double eccPrimeSquared = EccSquared / (1 - EccSquared);

			double latRad = lat * System.Math.PI / 180;
			double lonRad = lonTemp * System.Math.PI / 180;
			double lonOriginRad = lonOrigin * System.Math.PI / 180;

			double n = A / System.Math.Sqrt(1 - EccSquared * System.Math.Sin(latRad) * System.Math.Sin(latRad));
			double t = System.Math.Tan(latRad) * System.Math.Tan(latRad);
			double c = eccPrimeSquared * System.Math.Cos(latRad) * System.Math.Cos(latRad);
			double a = System.Math.Cos(latRad) * (lonRad - lonOriginRad);
			double m = MeridianArc(latRad);

			easting = K0 * n * (a + (1 - t + c) * a * a * a / 6
				+ (5 - 18 * t + t * t + 72 * c - 58 * eccPrimeSquared) * a * a * a * a * a / 120)
				+ 500000.0;

			northing = K0 * (m + n * System.Math.Tan(latRad) * (a * a / 2
				+ (5 - t + 9 * c + 4 * c * c) * a * a * a * a / 24
				+ (61 - 58 * t + t * t + 600 * c - 330 * eccPrimeSquared) * a * a * a * a * a * a / 720));

			if (lat < 0)
				northing += 10000000.0;
		}

		/// <summary>
		/// Converts a UTM position to WGS84.
		/// </summary>
		/// <param name="northing">Northing in metres.</param>
		/// <param name="easting">Easting in metres.</param>
		/// <param name="zone">Zone number 1 to 60.</param>
		/// <param name="zoneLetter">Latitude band; C to M lie south of the equator.</param>
		/// <param name="lat">Latitude in decimal degrees.</param>
		/// <param name="lon">Longitude in decimal degrees.</param>
		public static void UTM2LL(double northing, double easting, int zone, char zoneLetter, ref double lat, ref double lon)
		{
			double eccPrimeSquared = EccSquared / (1 - EccSquared);
			double e1 = (1 - System.Math.Sqrt(1 - EccSquared)) / (1 + System.Math.Sqrt(1 - EccSquared));

			double x = easting - 500000.0;
			double y = northing;
			if (Char.ToUpper(zoneLetter) < 'N')
				y -= 10000000.0;

			double lonOrigin = (zone - 1) * 6 - 180 + 3;

			double m = y / K0;
			double mu = m / (A * (1 - EccSquared / 4 - 3 * EccSquared * EccSquared / 64 - 5 * EccSquared * EccSquared * EccSquared / 256));

			double phi1 = mu + (3 * e1 / 2 - 27 * e1 * e1 * e1 / 32) * System.Math.Sin(2 * mu)
				+ (21 * e1 * e1 / 16 - 55 * e1 * e1 * e1 * e1 / 32) * System.Math.Sin(4 * mu)
				+ (151 * e1 * e1 * e1 / 96) * System.Math.Sin(6 * mu)
				+ (1097 * e1 * e1 * e1 * e1 / 512) * System.Math.Sin(8 * mu);

			double sin1 = System.Math.Sin(phi1);
			double n1 = A / System.Math.Sqrt(1 - EccSquared * sin1 * sin1);
			double t1 = System.Math.Tan(phi1) * System.Math.Tan(phi1);
			double c1 = eccPrimeSquared * System.Math.Cos(phi1) * System.Math.Cos(phi1);
			double r1 = A * (1 - EccSquared) / System.Math.Pow(1 - EccSquared * sin1 * sin1, 1.5);
			double d = x / (n1 * K0);

			double latRad = phi1 - (n1 * System.Math.Tan(phi1) / r1) * (d * d / 2
				- (5 + 3 * t1 + 10 * c1 - 4 * c1 * c1 - 9 * eccPrimeSquared) * d * d * d * d / 24
				+ (61 + 90 * t1 + 298 * c1 + 45 * t1 * t1 - 252 * eccPrimeSquared - 3 * c1 * c1) * d * d * d * d * d * d / 720);

			double lonRad = (d - (1 + 2 * t1 + c1) * d * d * d / 6
				+ (5 - 2 * c1 + 28 * t1 - 3 * c1 * c1 + 8 * eccPrimeSquared + 24 * t1 * t1) * d * d * d * d * d / 120)
				/ System.Math.Cos(phi1);

			lat = latRad * 180 / System.Math.PI;
			lon = lonOrigin + lonRad * 180 / System.Math.PI;
		}

		/// <summary>
		/// Length of the meridian arc from the equator to the given latitude (radians), in metres.
		/// </summary>
		private static double MeridianArc(double latRad)
		{
			double e2 = EccSquared;
			double e4 = e2 * e2;
			double e6 = e4 * e2;
			return A * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * latRad
				- (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * System.Math.Sin(2 * latRad)
				+ (15 * e4 / 256 + 45 * e6 / 1024) * System.Math.Sin(4 * latRad)
				- (35 * e6 / 3072) * System.Math.Sin(6 * latRad));
		}

		/// <summary>
		/// The UTM latitude band letter, 'Z' outside 80°S to 84°N.
		/// </summary>
		private static char LatitudeBand(double lat)
		{
			if (lat < -80 || lat > 84)
				return 'Z';
			int band = (int)((lat + 80) / 8);
			if (band > Bands.Length - 1)
				band = Bands.Length - 1;
			return Bands[band];
		}

		#endregion

		#region Swiss grid

		/// <summary>
		/// Converts a WGS84 position to the Swiss grid (LV03).
		/// </summary>
		/// <param name="lat">Latitude in decimal degrees.</param>
		/// <param name="lon">Longitude in decimal degrees.</param>
		/// <param name="x">North coordinate in metres (about 200,000 at Bern).</param>
		/// <param name="y">East coordinate in metres (about 600,000 at Bern).</param>
		public static void LL2SwissGrid(double lat, double lon, ref double x, ref double y)
		{
			// Auxiliary values: arc seconds relative to Bern, in units of 10,000".
			double phi = (lat * 3600 - 169028.66) / 10000;
			double lambda = (lon * 3600 - 26782.5) / 10000;

			y = 600072.37
				+ 211455.93 * lambda
				- 10938.51 * lambda * phi
				- 0.36 * lambda * phi * phi
				- 44.54 * lambda * lambda * lambda;

			x = 200147.07
				+ 308807.95 * phi
				+ 3745.25 * lambda * lambda
				+ 76.63 * phi * phi
				- 194.56 * lambda * lambda * phi
				+ 119.79 * phi * phi * phi;
		}

		/// <summary>
		/// Converts a Swiss grid (LV03) position to WGS84.
		/// </summary>
		/// <param name="x">North coordinate in metres.</param>
		/// <param name="y">East coordinate in metres.</param>
		/// <param name="lat">Latitude in decimal degrees.</param>
		/// <param name="lon">Longitude in decimal degrees.</param>
		public static void SwissGrid2LL(double x, double y, ref double lat, ref double lon)
		{
			// Auxiliary values: offsets from Bern in units of 1,000 km.
			double yy = (y - 600000) / 1000000;
			double xx = (x - 200000) / 1000000;

			// Results in units of 10,000"; 100/36 turns them into degrees.
			double lambda = 2.6779094
				+ 4.728982 * yy
				+ 0.791484 * yy * xx
				+ 0.1306 * yy * xx * xx
				- 0.0436 * yy * yy * yy;

			double phi = 16.9023892
				+ 3.238272 * xx
				- 0.270978 * yy * yy
				- 0.002528 * xx * xx
				- 0.0447 * yy * yy * xx
				- 0.0140 * xx * xx * xx;

			lon = lambda * 100 / 36;
			lat = phi * 100 / 36;
		}

		#endregion
	}
}
