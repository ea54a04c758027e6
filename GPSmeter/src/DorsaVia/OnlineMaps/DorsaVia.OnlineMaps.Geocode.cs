/*
 * Holds a latitude and longitude pair as a value type whose equality compares both doubles
 * exactly. Geocode.Null, with both values set to positive infinity, stands for no coordinate.
 */
using System;

namespace DorsaVia.OnlineMaps
{
	public struct Geocode
	{
		double myLatitude;
		double myLongitude;

		public double Latitude
		{
			get { return myLatitude; }
			set { myLatitude = value; }
		}

		public double Longitude
		{
			get { return myLongitude; }
			set { myLongitude = value; }
		}

		public Geocode ( double latitude, double longitude )
		{
			myLatitude = latitude;
			myLongitude = longitude;
		}

		public override string ToString ()
		{
			return String.Format ( "{0}, {1}", myLatitude, myLongitude );
		}

		public static bool operator == ( Geocode left, Geocode right )
		{
			return (left.myLongitude == right.myLongitude && left.myLatitude == right.myLatitude);
		}

		public static bool operator != ( Geocode left, Geocode right )
		{
			return (left.myLongitude != right.myLongitude || left.myLatitude != right.myLatitude);
		}

		public override bool Equals ( object obj )
		{
			if (!(obj is Geocode))
				return false;
			Geocode other = (Geocode)obj;
			return (this == other);
		}

		public override int GetHashCode ()
		{
			// Sums the two component hashes, so values that are == always hash alike, though
			// swapped coordinates collide.
			return myLatitude.GetHashCode () + myLongitude.GetHashCode ();
		}

		/// <summary>
		/// Positive infinity equals itself, so comparing a value against Null with == works.
		/// </summary>
		public static readonly Geocode Null = new Geocode ( Double.PositiveInfinity, Double.PositiveInfinity );
	}
}
