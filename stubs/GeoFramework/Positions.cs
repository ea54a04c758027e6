// Stands in for the GeoFramework GPS library (not available here): positions on the WGS84
// ellipsoid, their distances, bearings and translations, collections and rectangles of them,
// as GPSmeter's callers use them.
using System;
using System.Collections.Generic;

namespace GeoFramework
{
	/// <summary>
	/// A point on the earth's surface. Positions never change once made.
	/// </summary>
	public class Position
	{
		/// <summary>WGS84 semi-major axis in meters.</summary>
		internal const double A = 6378137.0;
		/// <summary>WGS84 flattening.</summary>
		internal const double F = 1 / 298.257223563;
		/// <summary>WGS84 semi-minor axis in meters.</summary>
		internal const double B = A * (1 - F);
		/// <summary>Mean earth radius in meters, for the spherical fallback.</summary>
		private const double MeanRadius = 6371008.8;
		private const double ToRad = System.Math.PI / 180;

		private static readonly Random random = new Random();
		private readonly Latitude latitude;
		private readonly Longitude longitude;

		/// <summary>The point at 0° north, 0° east.</summary>
		public static readonly Position Empty = new Position(Latitude.Empty, Longitude.Empty);

		/// <summary>Creates a position.</summary>
		public Position(Latitude latitude, Longitude longitude)
		{
			this.latitude = latitude;
			this.longitude = longitude;
		}

		/// <summary>The latitude.</summary>
		public Latitude Latitude { get { return latitude; } }

		/// <summary>The longitude.</summary>
		public Longitude Longitude { get { return longitude; } }

		/// <summary>A position taken at random, evenly over the earth's surface.</summary>
		public static Position Random()
		{
			lock (random)
			{
				double lat = System.Math.Asin(2 * random.NextDouble() - 1) / ToRad;
				return new Position(new Latitude(lat), new Longitude(random.NextDouble() * 360 - 180));
			}
		}

		/// <summary>The distance over the ellipsoid's surface, in meters.</summary>
		public Distance DistanceTo(Position destination)
		{
			double bearing;
			return Distance.FromMeters(Inverse(destination, out bearing));
		}

		/// <summary>The initial bearing of the shortest way to <paramref name="destination"/>.</summary>
		public Azimuth BearingTo(Position destination)
		{
			double bearing;
			Inverse(destination, out bearing);
			return new Azimuth(bearing);
		}

		/// <summary>
		/// The time to reach <paramref name="destination"/> at <paramref name="speed"/>; zero when
		/// not moving, and at most <see cref="TimeSpan.MaxValue"/>.
		/// </summary>
		public TimeSpan TimeTo(Position destination, Speed speed)
		{
			double seconds = DistanceTo(destination).Value / speed.ToMetersPerSecond().Value;
			if (double.IsNaN(seconds) || seconds <= 0 || speed.Value <= 0)
				return TimeSpan.Zero;
			if (seconds >= TimeSpan.MaxValue.TotalSeconds)
				return TimeSpan.MaxValue;
			return TimeSpan.FromSeconds(seconds);
		}

		/// <summary>
		/// The position reached from here going <paramref name="distance"/> with an initial
		/// bearing of <paramref name="bearing"/> degrees (Vincenty's direct solution).
		/// </summary>
		public Position TranslateTo(double bearing, Distance distance)
		{
			double s = distance.ToMeters().Value;
			double alpha1 = bearing * ToRad;
			double sinAlpha1 = System.Math.Sin(alpha1), cosAlpha1 = System.Math.Cos(alpha1);
			double tanU1 = (1 - F) * System.Math.Tan(latitude.DecimalDegrees * ToRad);
			double cosU1 = 1 / System.Math.Sqrt(1 + tanU1 * tanU1), sinU1 = tanU1 * cosU1;
			double sigma1 = System.Math.Atan2(tanU1, cosAlpha1);
			double sinAlpha = cosU1 * sinAlpha1;
			double cos2Alpha = 1 - sinAlpha * sinAlpha;
			double u2 = cos2Alpha * (A * A - B * B) / (B * B);
			double a = 1 + u2 / 16384 * (4096 + u2 * (-768 + u2 * (320 - 175 * u2)));
			double b = u2 / 1024 * (256 + u2 * (-128 + u2 * (74 - 47 * u2)));
			double sigma = s / (B * a), sigmaBefore, sinSigma, cosSigma, cos2SigmaM;
			int iterations = 0;
			do
			{
				cos2SigmaM = System.Math.Cos(2 * sigma1 + sigma);
				sinSigma = System.Math.Sin(sigma);
				cosSigma = System.Math.Cos(sigma);
				double deltaSigma = b * sinSigma * (cos2SigmaM + b / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
					- b / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
				sigmaBefore = sigma;
				sigma = s / (B * a) + deltaSigma;
			}
			while (System.Math.Abs(sigma - sigmaBefore) > 1e-12 && ++iterations < 100);
			cos2SigmaM = System.Math.Cos(2 * sigma1 + sigma);
			sinSigma = System.Math.Sin(sigma);
			cosSigma = System.Math.Cos(sigma);
			double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosAlpha1;
			double lat = System.Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosAlpha1,
				(1 - F) * System.Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
			double lambda = System.Math.Atan2(sinSigma * sinAlpha1, cosU1 * cosSigma - sinU1 * sinSigma * cosAlpha1);
			double c = F / 16 * cos2Alpha * (4 + F * (4 - 3 * cos2Alpha));
			double l = lambda - (1 - c) * F * sinAlpha
				* (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
			double lon = Angle.Normalize(longitude.DecimalDegrees + l / ToRad + 180) - 180;
			return new Position(new Latitude(lat / ToRad), new Longitude(lon));
		}

		/// <summary>
		/// Vincenty's inverse solution on WGS84: the distance in meters and the initial bearing in
		/// degrees. Falls back to the sphere where it does not converge (nearly opposite points).
		/// </summary>
		private double Inverse(Position to, out double bearing)
		{
			double l = (to.longitude.DecimalDegrees - longitude.DecimalDegrees) * ToRad;
			double u1 = System.Math.Atan((1 - F) * System.Math.Tan(latitude.DecimalDegrees * ToRad));
			double u2 = System.Math.Atan((1 - F) * System.Math.Tan(to.latitude.DecimalDegrees * ToRad));
			double sinU1 = System.Math.Sin(u1), cosU1 = System.Math.Cos(u1);
			double sinU2 = System.Math.Sin(u2), cosU2 = System.Math.Cos(u2);
			double lambda = l, lambdaBefore, sinLambda, cosLambda, sinSigma, cosSigma, sigma, cos2Alpha, cos2SigmaM;
			int iterations = 0;
			do
			{
				sinLambda = System.Math.Sin(lambda);
				cosLambda = System.Math.Cos(lambda);
				double y = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
				sinSigma = System.Math.Sqrt(cosU2 * sinLambda * cosU2 * sinLambda + y * y);
				if (sinSigma == 0)
				{
					bearing = 0;
					return 0;
				}
				cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosLambda;
				sigma = System.Math.Atan2(sinSigma, cosSigma);
				double sinAlpha = cosU1 * cosU2 * sinLambda / sinSigma;
				cos2Alpha = 1 - sinAlpha * sinAlpha;
				cos2SigmaM = cos2Alpha != 0 ? cosSigma - 2 * sinU1 * sinU2 / cos2Alpha : 0;
				double c = F / 16 * cos2Alpha * (4 + F * (4 - 3 * cos2Alpha));
				lambdaBefore = lambda;
				lambda = l + (1 - c) * F * sinAlpha
					* (sigma + c * sinSigma * (cos2SigmaM + c * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
			}
			while (System.Math.Abs(lambda - lambdaBefore) > 1e-12 && ++iterations < 100);
			if (iterations >= 100 || double.IsNaN(lambda))
				return SphericalInverse(to, out bearing);

			double uu = cos2Alpha * (A * A - B * B) / (B * B);
			double a = 1 + uu / 16384 * (4096 + uu * (-768 + uu * (320 - 175 * uu)));
			double b = uu / 1024 * (256 + uu * (-128 + uu * (74 - 47 * uu)));
			double deltaSigma = b * sinSigma * (cos2SigmaM + b / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
				- b / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
			bearing = Angle.Normalize(System.Math.Atan2(cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) / ToRad);
			return B * a * (sigma - deltaSigma);
		}

		/// <summary>Great-circle distance in meters and initial bearing in degrees.</summary>
		private double SphericalInverse(Position to, out double bearing)
		{
			double lat1 = latitude.DecimalDegrees * ToRad, lat2 = to.latitude.DecimalDegrees * ToRad;
			double dLon = (to.longitude.DecimalDegrees - longitude.DecimalDegrees) * ToRad;
			double h = System.Math.Pow(System.Math.Sin((lat2 - lat1) / 2), 2)
				+ System.Math.Cos(lat1) * System.Math.Cos(lat2) * System.Math.Pow(System.Math.Sin(dLon / 2), 2);
			bearing = Angle.Normalize(System.Math.Atan2(System.Math.Sin(dLon) * System.Math.Cos(lat2),
				System.Math.Cos(lat1) * System.Math.Sin(lat2) - System.Math.Sin(lat1) * System.Math.Cos(lat2) * System.Math.Cos(dLon)) / ToRad);
			return 2 * MeanRadius * System.Math.Asin(System.Math.Min(1, System.Math.Sqrt(h)));
		}

		/// <summary>
		/// The earth-centred, earth-fixed point of this position on the WGS84 ellipsoid.
		/// </summary>
		public CartesianPoint ToCartesianPoint()
		{
			double lat = latitude.DecimalDegrees * ToRad, lon = longitude.DecimalDegrees * ToRad;
			double e2 = F * (2 - F);
			double n = A / System.Math.Sqrt(1 - e2 * System.Math.Sin(lat) * System.Math.Sin(lat));
			return new CartesianPoint(Distance.FromMeters(n * System.Math.Cos(lat) * System.Math.Cos(lon)),
				Distance.FromMeters(n * System.Math.Cos(lat) * System.Math.Sin(lon)));
		}

		/// <summary>True for a position with the same latitude and longitude.</summary>
		public override bool Equals(object obj)
		{
			Position other = obj as Position;
			return other != null && other.GetType() == GetType()
				&& other.latitude.DecimalDegrees.Equals(latitude.DecimalDegrees)
				&& other.longitude.DecimalDegrees.Equals(longitude.DecimalDegrees);
		}

		public override int GetHashCode()
		{
			return latitude.DecimalDegrees.GetHashCode() ^ longitude.DecimalDegrees.GetHashCode();
		}

		/// <summary>Latitude and longitude, e.g. "52°30'12.30"N, 13°24'00.00"E".</summary>
		public override string ToString()
		{
			return latitude + ", " + longitude;
		}
	}

	/// <summary>
	/// A position with an altitude.
	/// </summary>
	public class Position3D : Position
	{
		private readonly Distance altitude;

		/// <summary>Creates a position with an altitude.</summary>
		public Position3D(Latitude latitude, Longitude longitude, Distance altitude)
			: base(latitude, longitude)
		{
			this.altitude = altitude;
		}

		/// <summary>The altitude.</summary>
		public Distance Altitude { get { return altitude; } }

		/// <summary>True for a position with the same latitude, longitude and altitude.</summary>
		public override bool Equals(object obj)
		{
			return base.Equals(obj) && ((Position3D)obj).altitude == altitude;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() ^ altitude.GetHashCode();
		}

		/// <summary>Latitude, longitude and altitude.</summary>
		public override string ToString()
		{
			return base.ToString() + ", " + altitude;
		}
	}

	/// <summary>
	/// A point in earth-centred, earth-fixed coordinates.
	/// </summary>
	public class CartesianPoint
	{
		private readonly Distance x;
		private readonly Distance y;

		internal CartesianPoint(Distance x, Distance y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>Along the axis through 0° north, 0° east.</summary>
		public Distance X { get { return x; } }

		/// <summary>Along the axis through 0° north, 90° east.</summary>
		public Distance Y { get { return y; } }
	}

	/// <summary>
	/// The positions of a path or polygon, in order. Holds the very objects added.
	/// </summary>
	public class PositionCollection
	{
		private readonly List<Position> positions;

		/// <summary>Creates an empty collection.</summary>
		public PositionCollection()
		{
			positions = new List<Position>();
		}

		/// <summary>Creates an empty collection with room for <paramref name="capacity"/> positions.</summary>
		public PositionCollection(int capacity)
		{
			positions = new List<Position>(capacity);
		}

		/// <summary>The number of positions.</summary>
		public int Count { get { return positions.Count; } }

		/// <summary>The position at <paramref name="index"/>.</summary>
		public Position this[int index] { get { return positions[index]; } }

		/// <summary>Adds a position at the end.</summary>
		public void Add(Position position)
		{
			positions.Add(position);
		}

		/// <summary>Removes the position at <paramref name="index"/>.</summary>
		public void RemoveAt(int index)
		{
			positions.RemoveAt(index);
		}

		/// <summary>Removes every position.</summary>
		public void Clear()
		{
			positions.Clear();
		}

		/// <summary>
		/// The area of the polygon the positions make, closed from the last to the first, in
		/// square meters; zero for fewer than three. The positions are projected onto a plane
		/// tangent at their mean latitude, which suits fields and plots.
		/// </summary>
		public Area Area
		{
			get
			{
				if (positions.Count < 3)
					return new Area(0, AreaUnit.SquareMeters);
				double lat0 = 0, lon0 = positions[0].Longitude.DecimalDegrees;
				foreach (Position p in positions)
					lat0 += p.Latitude.DecimalDegrees / positions.Count;
				double sin = System.Math.Sin(lat0 * System.Math.PI / 180);
				double e2 = Position.F * (2 - Position.F);
				double w = System.Math.Sqrt(1 - e2 * sin * sin);
				// Meters per radian north (meridian radius) and east (parallel radius).
				double north = Position.A * (1 - e2) / (w * w * w);
				double east = Position.A / w * System.Math.Cos(lat0 * System.Math.PI / 180);
				double sum = 0;
				for (int i = 0; i < positions.Count; i++)
				{
					Position p = positions[i], q = positions[(i + 1) % positions.Count];
					double x1 = (p.Longitude.DecimalDegrees - lon0) * System.Math.PI / 180 * east;
					double y1 = (p.Latitude.DecimalDegrees - lat0) * System.Math.PI / 180 * north;
					double x2 = (q.Longitude.DecimalDegrees - lon0) * System.Math.PI / 180 * east;
					double y2 = (q.Latitude.DecimalDegrees - lat0) * System.Math.PI / 180 * north;
					sum += x1 * y2 - x2 * y1;
				}
				return new Area(System.Math.Abs(sum) / 2, AreaUnit.SquareMeters);
			}
		}

		/// <summary>
		/// The length of the open path from the first position to the last, without the closing
		/// side.
		/// </summary>
		public Distance Perimeter
		{
			get
			{
				Distance sum = Distance.Empty;
				for (int i = 1; i < positions.Count; i++)
					sum += positions[i - 1].DistanceTo(positions[i]);
				return sum;
			}
		}

		/// <summary>The smallest rectangle holding every position; empty when there are none.</summary>
		public GeographicRectangle Extent
		{
			get
			{
				if (positions.Count == 0)
					return GeographicRectangle.Empty;
				double north = -90, south = 90, west = 180, east = -180;
				foreach (Position p in positions)
				{
					north = System.Math.Max(north, p.Latitude.DecimalDegrees);
					south = System.Math.Min(south, p.Latitude.DecimalDegrees);
					west = System.Math.Min(west, p.Longitude.DecimalDegrees);
					east = System.Math.Max(east, p.Longitude.DecimalDegrees);
				}
				return new GeographicRectangle(new Position(new Latitude(north), new Longitude(west)),
					new Position(new Latitude(south), new Longitude(east)));
			}
		}
	}

	/// <summary>
	/// An area between two latitudes and two longitudes.
	/// </summary>
	public struct GeographicRectangle
	{
		private readonly Position northwest;
		private readonly Position southeast;

		/// <summary>No rectangle.</summary>
		public static readonly GeographicRectangle Empty = new GeographicRectangle();

		/// <summary>
		/// Creates the rectangle with two opposite corners; either pair of corners will do.
		/// </summary>
		public GeographicRectangle(Position northwest, Position southeast)
		{
			double north = System.Math.Max(northwest.Latitude.DecimalDegrees, southeast.Latitude.DecimalDegrees);
			double south = System.Math.Min(northwest.Latitude.DecimalDegrees, southeast.Latitude.DecimalDegrees);
			double west = System.Math.Min(northwest.Longitude.DecimalDegrees, southeast.Longitude.DecimalDegrees);
			double east = System.Math.Max(northwest.Longitude.DecimalDegrees, southeast.Longitude.DecimalDegrees);
			this.northwest = new Position(new Latitude(north), new Longitude(west));
			this.southeast = new Position(new Latitude(south), new Longitude(east));
		}

		/// <summary>The north-west corner.</summary>
		public Position Northwest { get { return northwest; } }

		/// <summary>The south-east corner.</summary>
		public Position Southeast { get { return southeast; } }

		/// <summary>True for <see cref="Empty"/>.</summary>
		public bool IsEmpty { get { return northwest == null; } }

		/// <summary>True when <paramref name="position"/> lies inside or on the edge.</summary>
		public bool IsOverlapping(Position position)
		{
			if (IsEmpty)
				return false;
			double lat = position.Latitude.DecimalDegrees, lon = position.Longitude.DecimalDegrees;
			return lat <= northwest.Latitude.DecimalDegrees && lat >= southeast.Latitude.DecimalDegrees
				&& lon >= northwest.Longitude.DecimalDegrees && lon <= southeast.Longitude.DecimalDegrees;
		}
	}
}
