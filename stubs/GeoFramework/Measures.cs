// Stands in for the GeoFramework GPS library (not available here): distances, speeds and areas
// with their units, conversions and operators, as GPSmeter's callers use them.
using System;
using System.Globalization;

namespace GeoFramework
{
	/// <summary>
	/// Units of length. Both spellings the callers use share one value.
	/// </summary>
	public enum DistanceUnit
	{
		Meter = 0,
		Meters = Meter,
		Kilometer = 1,
		Foot = 2,
		Mile = 3,
		StatuteMile = Mile,
		NauticalMile = 4
	}

	/// <summary>
	/// Units of speed. Both spellings the callers use share one value.
	/// </summary>
	public enum SpeedUnit
	{
		MetersPerSecond = 0,
		MeterPerSecond = MetersPerSecond,
		KilometersPerHour = 1,
		KilometersPerSecond = 2,
		Knots = 3,
		FeetPerSecond = 4,
		StatuteMilesPerHour = 5
	}

	/// <summary>
	/// Units of area, used inside <see cref="Area"/>.
	/// </summary>
	internal enum AreaUnit
	{
		SquareMeters = 0,
		SquareKilometers = 1,
		SquareFeet = 2,
		SquareStatuteMiles = 3,
		SquareNauticalMiles = 4
	}

	/// <summary>
	/// Shared number rules of the measure types.
	/// </summary>
	internal static class Measure
	{
		/// <summary>Meters in one of each <see cref="DistanceUnit"/>, by value.</summary>
		internal static readonly double[] Meters = { 1.0, 1000.0, 0.3048, 1609.344, 1852.0 };
		internal static readonly string[] DistanceSymbols = { "m", "km", "ft", "mi", "nm" };

		/// <summary>Meters per second in one of each <see cref="SpeedUnit"/>, by value.</summary>
		internal static readonly double[] MetersPerSecond = { 1.0, 1000.0 / 3600.0, 1000.0, 1852.0 / 3600.0, 0.3048, 1609.344 / 3600.0 };
		internal static readonly string[] SpeedSymbols = { "m/s", "km/h", "km/s", "kn", "ft/s", "mph" };

		/// <summary>True when two values in a common unit are equal; NaN equals NaN, and
		/// infinities equal themselves but no finite value.</summary>
		internal static bool Same(double a, double b)
		{
			if (a == b || (double.IsNaN(a) && double.IsNaN(b)))
				return true;
			return !double.IsInfinity(a - b) && System.Math.Abs(a - b) <= 1e-9 * System.Math.Max(System.Math.Abs(a), System.Math.Abs(b));
		}

		/// <summary>True when the current region measures in metric units.</summary>
		internal static bool IsMetric
		{
			get
			{
				try
				{
					return RegionInfo.CurrentRegion.IsMetric;
				}
				catch (ArgumentException)
				{
					return true;
				}
			}
		}

		internal static string Format(double value, string symbol)
		{
			return value.ToString("0.##", CultureInfo.CurrentCulture) + " " + symbol;
		}
	}

	/// <summary>
	/// A length in a given unit.
	/// </summary>
	public struct Distance
	{
		private readonly double value;
		private readonly DistanceUnit units;

		/// <summary>No distance: 0 m.</summary>
		public static readonly Distance Empty = new Distance(0, DistanceUnit.Meter);
		/// <summary>A distance that could not be had: NaN meters.</summary>
		public static readonly Distance Invalid = new Distance(double.NaN, DistanceUnit.Meter);

		/// <summary>
		/// Creates a distance of <paramref name="value"/> in <paramref name="units"/>.
		/// </summary>
		public Distance(double value, DistanceUnit units)
		{
			this.value = value;
			this.units = units;
		}

		/// <summary>Creates a distance in meters.</summary>
		public static Distance FromMeters(double meters)
		{
			return new Distance(meters, DistanceUnit.Meter);
		}

		/// <summary>The number in the current unit.</summary>
		public double Value { get { return value; } }

		/// <summary>The current unit.</summary>
		public DistanceUnit Units { get { return units; } }

		private double InMeters { get { return value * Measure.Meters[(int)units]; } }

		private Distance To(DistanceUnit unit)
		{
			return new Distance(InMeters / Measure.Meters[(int)unit], unit);
		}

		/// <summary>The same distance in meters.</summary>
		public Distance ToMeters() { return To(DistanceUnit.Meter); }
		/// <summary>The same distance in kilometers.</summary>
		public Distance ToKilometers() { return To(DistanceUnit.Kilometer); }
		/// <summary>The same distance in feet.</summary>
		public Distance ToFeet() { return To(DistanceUnit.Foot); }
		/// <summary>The same distance in statute miles.</summary>
		public Distance ToStatuteMiles() { return To(DistanceUnit.Mile); }
		/// <summary>The same distance in nautical miles.</summary>
		public Distance ToNauticalMiles() { return To(DistanceUnit.NauticalMile); }

		/// <summary>The same distance in meters where the region is metric, else in feet.</summary>
		public Distance ToLocalUnitType()
		{
			return Measure.IsMetric ? ToMeters() : ToFeet();
		}

		/// <summary>The sum, in this distance's unit.</summary>
		public Distance Add(Distance other)
		{
			return new Distance(value + other.To(units).value, units);
		}

		/// <summary>This distance divided by <paramref name="divisor"/>, in the same unit.</summary>
		public Distance Divide(double divisor)
		{
			return new Distance(value / divisor, units);
		}

		public static Distance operator +(Distance left, Distance right)
		{
			return left.Add(right);
		}

		public static Distance operator -(Distance left, Distance right)
		{
			return new Distance(left.value - right.To(left.units).value, left.units);
		}

		public static bool operator ==(Distance left, Distance right)
		{
			return Measure.Same(left.InMeters, right.InMeters);
		}

		public static bool operator !=(Distance left, Distance right)
		{
			return !(left == right);
		}

		public static bool operator <=(Distance left, Distance right)
		{
			return left.InMeters <= right.InMeters;
		}

		public static bool operator >=(Distance left, Distance right)
		{
			return left.InMeters >= right.InMeters;
		}

		public override bool Equals(object obj)
		{
			return obj is Distance && this == (Distance)obj;
		}

		public override int GetHashCode()
		{
			return System.Math.Round(InMeters, 6).GetHashCode();
		}

		/// <summary>The value and unit symbol, e.g. "123.4 m".</summary>
		public override string ToString()
		{
			return Measure.Format(value, Measure.DistanceSymbols[(int)units]);
		}
	}

	/// <summary>
	/// A speed in a given unit.
	/// </summary>
	public struct Speed
	{
		private readonly double value;
		private readonly SpeedUnit units;

		/// <summary>No speed: 0 m/s.</summary>
		public static readonly Speed Empty = new Speed(0, SpeedUnit.MetersPerSecond);
		/// <summary>Standing still: 0 m/s.</summary>
		public static readonly Speed AtRest = new Speed(0, SpeedUnit.MetersPerSecond);
		/// <summary>An endless speed.</summary>
		public static readonly Speed Infinity = new Speed(double.PositiveInfinity, SpeedUnit.MetersPerSecond);

		/// <summary>
		/// Creates a speed of <paramref name="value"/> in <paramref name="units"/>.
		/// </summary>
		public Speed(double value, SpeedUnit units)
		{
			this.value = value;
			this.units = units;
		}

		/// <summary>The number in the current unit.</summary>
		public double Value { get { return value; } }

		private double InMetersPerSecond { get { return value * Measure.MetersPerSecond[(int)units]; } }

		private Speed To(SpeedUnit unit)
		{
			return new Speed(InMetersPerSecond / Measure.MetersPerSecond[(int)unit], unit);
		}

		/// <summary>The same speed in meters per second.</summary>
		public Speed ToMetersPerSecond() { return To(SpeedUnit.MetersPerSecond); }
		/// <summary>The same speed in kilometers per hour.</summary>
		public Speed ToKilometersPerHour() { return To(SpeedUnit.KilometersPerHour); }
		/// <summary>The same speed in kilometers per second.</summary>
		public Speed ToKilometersPerSecond() { return To(SpeedUnit.KilometersPerSecond); }
		/// <summary>The same speed in knots.</summary>
		public Speed ToKnots() { return To(SpeedUnit.Knots); }
		/// <summary>The same speed in feet per second.</summary>
		public Speed ToFeetPerSecond() { return To(SpeedUnit.FeetPerSecond); }
		/// <summary>The same speed in statute miles per hour.</summary>
		public Speed ToStatuteMilesPerHour() { return To(SpeedUnit.StatuteMilesPerHour); }
		/// <summary>The same speed in kilometers per hour.</summary>
		public Speed ToMetricUnitType() { return ToKilometersPerHour(); }

		/// <summary>The same speed in km/h where the region is metric, else in mph.</summary>
		public Speed ToLocalUnitType()
		{
			return Measure.IsMetric ? ToKilometersPerHour() : ToStatuteMilesPerHour();
		}

		public static bool operator ==(Speed left, Speed right)
		{
			return Measure.Same(left.InMetersPerSecond, right.InMetersPerSecond);
		}

		public static bool operator !=(Speed left, Speed right)
		{
			return !(left == right);
		}

		public override bool Equals(object obj)
		{
			return obj is Speed && this == (Speed)obj;
		}

		public override int GetHashCode()
		{
			return System.Math.Round(InMetersPerSecond, 6).GetHashCode();
		}

		/// <summary>The value and unit symbol, e.g. "12.3 km/h".</summary>
		public override string ToString()
		{
			return Measure.Format(value, Measure.SpeedSymbols[(int)units]);
		}
	}

	/// <summary>
	/// An area in a given unit.
	/// </summary>
	public struct Area
	{
		private readonly double value;
		private readonly AreaUnit units;

		internal Area(double value, AreaUnit units)
		{
			this.value = value;
			this.units = units;
		}

		/// <summary>The number in the current unit.</summary>
		public double Value { get { return value; } }

		private Area To(AreaUnit unit)
		{
			double from = Measure.Meters[LengthOf(units)];
			double to = Measure.Meters[LengthOf(unit)];
			return new Area(value * from * from / (to * to), unit);
		}

		private static int LengthOf(AreaUnit unit)
		{
			switch (unit)
			{
				case AreaUnit.SquareKilometers: return (int)DistanceUnit.Kilometer;
				case AreaUnit.SquareFeet: return (int)DistanceUnit.Foot;
				case AreaUnit.SquareStatuteMiles: return (int)DistanceUnit.Mile;
				case AreaUnit.SquareNauticalMiles: return (int)DistanceUnit.NauticalMile;
				default: return (int)DistanceUnit.Meter;
			}
		}

		/// <summary>The same area in square meters.</summary>
		public Area ToSquareMeters() { return To(AreaUnit.SquareMeters); }
		/// <summary>The same area in square kilometers.</summary>
		public Area ToSquareKilometers() { return To(AreaUnit.SquareKilometers); }
		/// <summary>The same area in square feet.</summary>
		public Area ToSquareFeet() { return To(AreaUnit.SquareFeet); }
		/// <summary>The same area in square statute miles.</summary>
		public Area ToSquareStatuteMiles() { return To(AreaUnit.SquareStatuteMiles); }
		/// <summary>The same area in square nautical miles.</summary>
		public Area ToSquareNauticalMiles() { return To(AreaUnit.SquareNauticalMiles); }
	}
}
