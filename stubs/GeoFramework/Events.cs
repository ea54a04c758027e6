// Stands in for the GeoFramework GPS library (not available here): the event arguments and
// handlers GPSmeter's callers subscribe with.
using System;

namespace GeoFramework
{
	/// <summary>Handles an event that carries a distance.</summary>
	public delegate void DistanceEventHandler(object sender, DistanceEventArgs e);

	/// <summary>Handles an event that carries a speed.</summary>
	public delegate void SpeedEventHandler(object sender, SpeedEventArgs e);

	/// <summary>Handles an event that carries a direction.</summary>
	public delegate void AzimuthEventHandler(object sender, AzimuthEventArgs e);

	/// <summary>Handles an event about a new position.</summary>
	public delegate void PositionEventHandler(object sender, PositionEventArgs e);

	/// <summary>Handles an event raised before something starts.</summary>
	public delegate void CancelableEventHandler(object sender, CancelableEventArgs e);

	/// <summary>Handles an event that carries an exception.</summary>
	public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);

	/// <summary>A distance that has been received.</summary>
	public class DistanceEventArgs : EventArgs
	{
		private readonly Distance distance;

		internal DistanceEventArgs(Distance distance)
		{
			this.distance = distance;
		}

		/// <summary>The distance received.</summary>
		public Distance Distance { get { return distance; } }
	}

	/// <summary>A speed that has been received.</summary>
	public class SpeedEventArgs : EventArgs
	{
		private readonly Speed speed;

		internal SpeedEventArgs(Speed speed)
		{
			this.speed = speed;
		}

		/// <summary>The speed received.</summary>
		public Speed Speed { get { return speed; } }
	}

	/// <summary>A direction that has been received.</summary>
	public class AzimuthEventArgs : EventArgs
	{
		private readonly Azimuth azimuth;

		internal AzimuthEventArgs(Azimuth azimuth)
		{
			this.azimuth = azimuth;
		}

		/// <summary>The direction received.</summary>
		public Azimuth Azimuth { get { return azimuth; } }
	}

	/// <summary>A new position has been received.</summary>
	public class PositionEventArgs : EventArgs
	{
	}

	/// <summary>Something is about to start.</summary>
	public class CancelableEventArgs : EventArgs
	{
	}

	/// <summary>An exception that occurred.</summary>
	public class ExceptionEventArgs : EventArgs
	{
		private readonly Exception exception;

		internal ExceptionEventArgs(Exception exception)
		{
			this.exception = exception;
		}

		/// <summary>The exception.</summary>
		public Exception Exception { get { return exception; } }
	}
}
