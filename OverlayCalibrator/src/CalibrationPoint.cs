using GeoFramework;

namespace OverlayCalibrator
{
	/// <summary>
	/// This class is used to hold values of each single calibration point.
	/// </summary>
	public class CalibrationPoint
	{
		/// <summary>
		/// A point never given values keeps Point.Empty and -1 for both coordinates.
		/// </summary>
		private System.Drawing.Point imagePoint = System.Drawing.Point.Empty;
		private double lat = -1;
		private double lon = -1;

        /// <summary>
        /// Constructor
        /// </summary>
		public CalibrationPoint()
		{
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="imagepoint">image coords of the calibration point</param>
        /// <param name="latitude">latitude in decimal degrees</param>
        /// <param name="longitude">longitude in decimal degrees</param>
		public CalibrationPoint(System.Drawing.Point imagepoint, double latitude, double longitude)
        {
			// Latitude and longitude are decimal degrees, the same unit the Position constructor
			// stores.
			this.imagePoint = imagepoint;
			this.lat = latitude;
			this.lon = longitude;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="imagepoint">image coords of the calibration point</param>
        /// <param name="pos">geographic position of the calibration point</param>
		public CalibrationPoint(System.Drawing.Point imagepoint, Position pos)
        {
			this.imagePoint = imagepoint;
            // Only the decimal degree values are kept, read once here; pos must not be null.
            this.lat = pos.Latitude.DecimalDegrees;
            this.lon = pos.Longitude.DecimalDegrees;
        }

        /// <summary>
        /// Gets and sets the image coords of the calibration point
        /// </summary>
		public System.Drawing.Point ImagePoint
		{
			get { return this.imagePoint; }
			set { this.imagePoint = value; }
		}

        /// <summary>
        /// Gets and sets the latitude of the calibration point
        /// </summary>
		public double Latitude
		{
			get { return this.lat; }
			set { this.lat = value; }
		}

        /// <summary>
        /// Gets and sets the longitude of the calibration point
        /// </summary>
		public double Longitude
		{
			get { return this.lon; }
			set { this.lon = value; }
		}
	}
}
