using System;

namespace DorsaVia
{
	/// <summary>
	/// A point with double coordinates.
	/// </summary>
	public struct PointD
	{
		private readonly double x;
		private readonly double y;

		/// <summary>Creates a point.</summary>
		public PointD(double x, double y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>The horizontal coordinate.</summary>
		public double X { get { return x; } }

		/// <summary>The vertical coordinate.</summary>
		public double Y { get { return y; } }
	}
}
