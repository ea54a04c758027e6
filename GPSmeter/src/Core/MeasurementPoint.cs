/*
 * Holds one GPS fix as a 3D position plus its timestamp, speed and heading. Create builds a point
 * from the live GPSinterface readings, while ParseDBString rebuilds one from a stored record and
 * then overwrites the live speed and heading with the stored values. ToStringDB writes the
 * six-field comma record that ParseDBString reads back, and ToStringCSV writes a semicolon export
 * line. ConfigManager.showgndroutes decides whether both DistanceTo and the Distance property use
 * ground (2D) or altitude-aware (3D) distance.
 */
using System;
using DorsaVia.GPS;
using GeoFramework;

namespace GPSmeter.Core
{
    public class MeasurementPoint : Position3D
    {
        private DateTime myTimestamp;
        private Speed mySpeed;
        private double myHeading;

        /// <summary>
        /// Empty until a caller assigns it, since nothing in this class computes the stored 2D or
        /// 3D distance.
        /// </summary>
        private Distance distance2D = Distance.Empty;
        public Distance Distance2D
        {
            get { return (this.distance2D); }
            set { this.distance2D = value; }
        }
        
        private Distance distance3D = Distance.Empty;
        public Distance Distance3D
        {
            get { return (this.distance3D); }
            set { this.distance3D = value; }
        }

        public Distance Distance
        {
            get
            {
                // Uses the same flag as DistanceTo, so a stored distance and a freshly computed
                // one agree on 2D versus 3D.
                if (ConfigManager.showgndroutes)
                    return (this.Distance2D);
                else
                    return (this.Distance3D);
            }
        }

        public MeasurementPoint(Position3D position, DateTime timestamp)
            : base(position.Latitude, position.Longitude, position.Altitude)
        {
            // The constructor always samples GPSinterface for speed and bearing, even when it is
            // called while loading stored data.
            this.myTimestamp = timestamp;

            Speed sp = GPSinterface.CurrentSpeed;
            this.mySpeed = GPSinterface.CurrentSpeed;

            double heading = GPSinterface.CurrentBearing;
            // A negative bearing is stored as 0, so a new point never holds a negative heading
            // through this path.
            if (heading >= 0)
                this.myHeading = heading;
            else
                this.myHeading = 0;
        }

        public static MeasurementPoint Create()
        {
            Position3D pos = GPSinterface.CurrentPosition3D;
            if (pos != null)
            {
                // Returns null when GPSinterface has no current 3D position, so callers must check
                // before use.
                return new MeasurementPoint(pos,GPSinterface.UtcDateTime.ToUniversalTime());
            }
            else
                return (null);
        }

        public Distance DistanceTo(MeasurementPoint point)
        {
            Double dist = 0;
            if (ConfigManager.showgndroutes)
                dist = MeasurementsManager.CalculateDistance2D(Latitude.DecimalDegrees, Longitude.DecimalDegrees,
                    point.Latitude.DecimalDegrees, point.Longitude.DecimalDegrees);
            else
                dist = MeasurementsManager.CalculateDistance3D(Latitude.DecimalDegrees, Longitude.DecimalDegrees, Altitude.ToMeters().Value,
                    point.Latitude.DecimalDegrees, point.Longitude.DecimalDegrees, point.Altitude.ToMeters().Value);
            // Altitudes are converted to meters before the 3D calculation, and the result is
            // always in meters.
            return (new Distance(dist, DistanceUnit.Meters));
        }

        /// <summary>
        /// Gets or sets the point's speed at measurement time.
        /// </summary>
        public Speed Speed
        {
            get { return mySpeed; }
            set { mySpeed = value; }
        }

        /// <summary>
        /// Gets the point's timestamp.
        /// </summary>
        public DateTime Timestamp
        {
            get { return myTimestamp; }
        }

        /// <summary>
        /// Gets or sets the point's heading at measurement time in degrees.
        /// </summary>
        public double Heading
        {
            get
            {
                return this.myHeading;
            }
            set
            {
                this.myHeading = value;
            }
        }

        public static MeasurementPoint ParseDBString(String s)
        {
            try
            {
                // A null or short string throws, and the catch turns that into a null result.
                String[] list = s.Trim().Split(",".ToCharArray());

                double lat = Functions.PrepareDoubleFromLoad(list[0]);
                double lon = Functions.PrepareDoubleFromLoad(list[1]);
                double alt = Functions.PrepareDoubleFromLoad(list[2]);
                double sp = Functions.PrepareDoubleFromLoad(list[3]);
                DateTime time;
                // Five-field records have no heading. They keep -1, which the Heading setter
                // stores unchanged.
                double heading = -1;
                // Six or more fields means the heading comes before the timestamp, matching the
                // order that ToStringDB writes.
                if (list.Length >= 6)
                {
                    heading  = Functions.PrepareDoubleFromLoad(list[4]);
                    time = Functions.PrepareDateTimeFromLoad(list[5]);
                }
                else
                    time = Functions.PrepareDateTimeFromLoad(list[4]);

                Latitude latitude = new Latitude(lat);
                Longitude longitude = new Longitude(lon);
                Distance altitude = new Distance(alt, DistanceUnit.Meters);

                MeasurementPoint mp = new MeasurementPoint(new Position3D(latitude, longitude, altitude), time);

                Speed speed = new Speed(sp, SpeedUnit.MetersPerSecond);
                // These assignments replace the live GPS speed and heading that the constructor
                // sampled.
                mp.Speed = speed;
                mp.Heading = heading;

                return (mp);
            }
            catch (Exception)
            {
                // Any parse failure, such as a missing field or bad number, yields null rather
                // than an exception.
                return null;
            }
        }

        //Wird für das Speichern der Daten in die Datenbank benutzt
        public String ToStringDB()
        {
            // Rounding limits precision: latitude 48.1234567 becomes 48.123457, altitude is kept
            // in whole meters, speed to 2 decimals and heading to 3. Math.Round rounds halves to
            // even, so 512.5 m becomes 512.
            return (Functions.PrepareForSave(Math.Round(Latitude.DecimalDegrees, 6)) + "," +
                    Functions.PrepareForSave(Math.Round(Longitude.DecimalDegrees, 6)) + "," +
                    Functions.PrepareForSave(Math.Round(Altitude.ToMeters().Value)) + "," +
                    Functions.PrepareForSave(Math.Round(this.Speed.ToMetersPerSecond().Value, 2)) + "," +
                    Functions.PrepareForSave(Math.Round(this.myHeading, 3)) + "," +
                    Functions.PrepareForSave(Timestamp));
        }

        //Wird für die Speicherung als CSV bzw. exportierte Datei benutzt
        public String ToStringCSV()
        {
            // Values are unrounded and formatted with the current culture. The timestamp is quoted
            // because the long date and time strings may contain separators.
            return (Latitude.DecimalDegrees + ";" + Longitude.DecimalDegrees + ";" + Altitude.ToMeters().Value + ";" +
                    this.Speed.ToMetersPerSecond().Value + ";" + this.myHeading + ";\"" + Timestamp.ToLongDateString() + " " + Timestamp.ToLongTimeString() + "\"");
        }

    }
}
