using System.Drawing;
using GeoFramework;

namespace GPSmeter.Core
{
	/// <summary>
	/// Class to hold a Kalibrationspoint of an OverlayImage
	/// </summary>
	public class CalibrationPoint 
	{
		System.Drawing.Point imagePoint = Point.Empty;
		/// <summary>
		/// Both coordinates start at -1.0, which is also a valid coordinate, so nothing here tells
		/// an unset point apart from a real one.
		/// </summary>
		double lat = -1.0;
		double lon = -1.0;

		/// <summary>
		/// Create a new instance of the calibration point class
		/// </summary>
		public CalibrationPoint()
		{
		}

		public CalibrationPoint(System.Drawing.Point imagepoint, double latitude, double longitude)
		{
			this.imagePoint = imagepoint;
			this.lat = latitude;
			this.lon = longitude;
		}

		/// <summary>
		/// Stores the position as decimal degrees, so both constructors leave the same form behind.
		/// </summary>
		public CalibrationPoint(System.Drawing.Point imagepoint, GeoFramework.Position pos)
		{
			this.imagePoint = imagepoint;			
			this.lat = pos.Latitude.DecimalDegrees;
			this.lon = pos.Longitude.DecimalDegrees;
		}

		public Point ImagePoint
		{
			get { return imagePoint; }
			set { imagePoint = value; }
		}
		
		/// <summary>
		/// Gets or sets the latitude.
		/// </summary>
		/// <value>The latitude.</value>
		public double Latitude
		{
			get { return lat; }
			set { lat = value; }
		}
			
		/// <summary>
		/// Gets or sets the longitude.
		/// </summary>
		/// <value>The longitude.</value>
		public double Longitude
		{
			get { return lon; }
			set { lon = value; }
		}
	}
}
