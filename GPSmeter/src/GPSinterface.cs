using System;
using GeoFramework;
using GeoFramework.Gps;
using GeoFramework.Gps.Nmea;
using System.Threading;
using System.IO;


namespace GPSmeter
{
	/// <summary>
	/// A class for interfacing the GPS and cleaning that data up
	/// </summary>
	/// 
	public static class GPSinterface
	{
		private static NmeaInterpreter myinterpreter;
		private static bool connected = false;
		
		private static string logfile="";
		private static Thread logfileThread=null;
		private static bool isLogfileParsing=false;

		
		//stores the last 3 bearings
		private static double[] lastBearing = new double[] { -1, -1, -1 };
		
		//store the last 3 speeds
		private static Speed[] lastSpeed=new Speed[3];
		private static DateTime[] lastSpeedTS=new DateTime[3];
			
		//stores the last 3 altitudes
		private static Distance[] lastAltitude = new Distance[3];
		private static DateTime[] lastAltitudeTS = new DateTime[3];


		
		static GPSinterface()
		{
			

			myinterpreter = new NmeaInterpreter();
			// Readings are only accepted with a fix, and the precision limits come from the saved
			// settings.
			myinterpreter.IsFixRequired = true;
			myinterpreter.BearingReceived += new AzimuthEventHandler(myinterpreter_BearingReceived);
			myinterpreter.SpeedReceived += new SpeedEventHandler(myinterpreter_SpeedReceived);
			myinterpreter.AltitudeReceived += new DistanceEventHandler(myinterpreter_AltitudeReceived);
			myinterpreter.PositionReceived += new PositionEventHandler(myinterpreter_PositionReceived);
			
			
			myinterpreter.Connected+=new EventHandler(myinterpreter_Connected);
			myinterpreter.Disconnected+=new EventHandler(myinterpreter_Disconnected);
			myinterpreter.FixLost += new EventHandler(myinterpreter_FixLost);
			myinterpreter.FixObtained += new EventHandler(myinterpreter_FixObtained);
			myinterpreter.MaximumHorizontalDilutionOfPrecision = new DilutionOfPrecision(ConfigManager.maxhdop);
			myinterpreter.MaximumVerticalDilutionOfPrecision = new DilutionOfPrecision(ConfigManager.maxvdop);


		}


		/// <summary>
		/// This should be called on 
		/// exit in order to clean up everything related to gps
		/// </summary>
		public static void Exit()
		{
			// Stops device detection first, then the interpreter, then recording.
			GeoFramework.IO.Devices.CancelDetection();
			myinterpreter.Stop();
			myinterpreter.StopRecording();


		}
		
		
		/// <summary>
		/// Start Parsing a logfile
		/// </summary>
		/// <param name="filename"></param>
		public static void StartLogfileParsing(string filename)
		{
			logfile = filename;
			if (!isLogfileParsing)
			{
				
				logfileThread = new Thread(LogFileParsingRunner);
				logfileThread.IsBackground = true;
				logfileThread.Start();
			}
			
			
		}
		
		private  static void  LogFileParsingRunner()
		{
			// Set on the replay thread itself; StopLogfileParsing clears it to end the loop at the
			// next line.
			isLogfileParsing = true;
			FileStream inFileStream;
			StreamReader sr;
			
			// Any exception, such as a missing file or an unparsable sentence, simply ends the
			// replay. Afterwards connected is cleared and the interpreter stopped in every case.
			try
			{
				// The file name is read once here; a later StartLogfileParsing call while this
				// runs only changes the name for the next replay.
				inFileStream = new FileStream(logfile, FileMode.Open);
				sr = new StreamReader(inFileStream);
				string tempstr = sr.ReadLine();
				
				connected = true;
				
				while (tempstr != null && isLogfileParsing)
				{
					NmeaSentence ns = new NmeaSentence(tempstr);
					myinterpreter.ParseSentence(ns, false);

					// Paces replay at about ten sentences a second, so the DateTime.Now stamps
					// used for the rates are spread as in a live feed.
					Thread.Sleep(100);
					
					tempstr = sr.ReadLine();
				}
				
				sr.Close();
			}
			catch (Exception)
			{
				//we're done parsing
			}
			connected = false;
			myinterpreter.Stop();
			isLogfileParsing = false;
		}
		
		/// <summary>
		/// Check to see if still parsing the logfile
		/// </summary>
		public static bool IsLogfileParsing
		{
			get
			{
				return isLogfileParsing;
			}
		}

		/// <summary>
		/// Stop parsing the logfile
		/// </summary>
		public static void StopLogfileParsing()
		{
			isLogfileParsing = false;
		}

		/// <summary>
		/// Retrieve the nmeainterpreter object
		/// </summary>
		public static NmeaInterpreter Interpreter
		{
			get
			{
				return myinterpreter;
			}
		}

		

		public static string GetDOPRating(double dopval)
		{
			return DilutionOfPrecision.Parse(dopval.ToString()).Rating.ToString();
		}
		
		/// <summary>
		/// Returns a DateTime object created from the gps UTC date and time
		/// </summary>
		public static DateTime UtcDateTime
		{
			get
			{
				return myinterpreter.UtcDateTime;
			}
		}
		
		//returns the satellite signal strength
		public static string SatelliteSignalStrengthRating
		{
			get
			{
				return myinterpreter.Satellites.TotalSignalStrength.Value + " (" + myinterpreter.Satellites.TotalSignalStrength.Rating.ToString() +")";
			}
		}


		/// <summary>
		/// Returns a SatelliteCollection of the current satellites
		/// </summary>
		public static SatelliteCollection Satellites
		{
			get
			{

				return myinterpreter.Satellites;
			}
		}


		#region "event handlers"

		
		/// <summary>
		/// Bearings are stored only while moving and only within 0..360, so the heading shown while
		/// stopped stays the last one taken in motion.
		/// </summary>
		private static void myinterpreter_BearingReceived(object sender, AzimuthEventArgs e)
		{
			if(IsMoving)
			{	
				if(e.Azimuth.DecimalDegrees>=0 && e.Azimuth.DecimalDegrees<=360)
				{
					lastBearing[0]=lastBearing[1];
					lastBearing[1]=lastBearing[2];
					lastBearing[2]=e.Azimuth.DecimalDegrees;
				}
			}
		}
		
		private static void myinterpreter_FixLost(object sender, EventArgs e)
		{
			ConfigManager.PlaySound("FixLost");
		}
	
		private static void myinterpreter_FixObtained(object sender, EventArgs e)
		{
			ConfigManager.PlaySound("FixObtained");
		}
		
		private static void myinterpreter_Connected(object sender, EventArgs e)
		{
			connected=true;
		}
		
		private static void myinterpreter_Disconnected(object sender, EventArgs e)
		{
			connected=false;
			
			ConfigManager.PlaySound("FixLost");
		}
		 
		private static void myinterpreter_PositionReceived(object sender, PositionEventArgs e)
		{
			if (ConfigManager.positionsound)
			{
				ConfigManager.PlaySound("PositionReceived");
			}
		}
		#endregion
		
		
		private static void myinterpreter_SpeedReceived(object sender, SpeedEventArgs e)
		{
			// Anything below 1 km/h empties all three slots and stamps them with now, so averaging
			// after a stop begins from fresh samples only.
			if(e.Speed.ToKilometersPerHour().Value<1)
			{
			
				lastSpeed[0]=Speed.Empty;
				lastSpeed[1]=Speed.Empty;
				lastSpeed[2]=Speed.Empty;
					
				lastSpeedTS[0]=lastSpeedTS[1]=lastSpeedTS[2]=DateTime.Now
;
			}else{
			
				lastSpeed[0]=lastSpeed[1];
				lastSpeed[1]=lastSpeed[2];
				lastSpeed[2]=e.Speed;
				
				lastSpeedTS[0]=lastSpeedTS[1];
				lastSpeedTS[1]=lastSpeedTS[2];
				lastSpeedTS[2]=DateTime.Now;
			}
		}
		
		/// <summary>
		/// Mean of the non-empty samples in metres per second; for example 10 and 20 m/s with one
		/// slot emptied by a stop give 15 m/s. Returns at rest when every slot is empty.
		/// </summary>
		private static Speed SpeedAveraged
		{
			get
			{
				int count=0;
				double sum=0;
				
				for(int i=0;i<lastSpeed.Length;i++)
				{
					if(lastSpeed[i].Value>0)
					{
						sum+=lastSpeed[i].ToMetersPerSecond().Value;
						count++;
					}
				}
				
				if(count!=0)
					return new Speed(sum/(double)count,SpeedUnit.MetersPerSecond);
				else
					return Speed.AtRest;
			}
		}
		
		/// <summary>
		/// Timestamp of the oldest non-empty sample, which marks the start of the window
		/// SpeedAveraged covers. Falls back to now when all slots are empty.
		/// </summary>
		private static DateTime SpeedAveragedDT
		{
			get
			{
				for(int i=0;i<lastSpeed.Length;i++)
				{
					if(lastSpeed[i].Value>0)
					{
						return lastSpeedTS[i];
					}
				}
				
				return DateTime.Now;
			}
		}
		
		
		private static void myinterpreter_AltitudeReceived(object sender, DistanceEventArgs e)
		{
			lastAltitude[0]=lastAltitude[1];
			lastAltitude[1]=lastAltitude[2];
			lastAltitude[2]=e.Distance;
				
			lastAltitudeTS[0]=lastAltitudeTS[1];
			lastAltitudeTS[1]=lastAltitudeTS[2];
			lastAltitudeTS[2]=DateTime.Now;		
		}
		
		/// <summary>
		/// Always divides by three, so every slot counts; for example 100, 103 and 106 m give 103
		/// m. Uses the raw received altitude, without the user offset.
		/// </summary>
		private static Distance AltitudeAveraged
		{
			get
			{
				
				Distance d = lastAltitude[0].ToMeters();
				double sum=d.Value;
						 d = lastAltitude[1].ToMeters();
						sum+=d.Value;
						 d = lastAltitude[2].ToMeters();
						sum+=d.Value;

					return new Distance(sum/3,DistanceUnit.Meters);
			}
		}
		
		/// <summary>
		/// Timestamp of the oldest of the three altitude samples, the start of the window
		/// AltitudeAveraged covers.
		/// </summary>
		private static DateTime AltitudeAveragedDT
		{
			get
			{
				return lastAltitudeTS[0];				
			}
		}



		#region "Non Event Handlers"

		/// <summary>
		/// Returns the current horizontal position error
		/// </summary>
		public static Distance CurrentHorizontalPositionError
		{
			get
			{
				return myinterpreter.HorizontalPositionError;
			}
		}

		/// <summary>
		/// Return whether we're currently moving
		/// </summary>
		public static bool IsMoving
		{
			get
			{
				if(CurrentSpeed.Value>0)
				{
					return true;
				}else{
					return false;
				}
			}
		}
		
		/// <summary>
		/// Return the number of fixed satellites
		/// </summary>
		public static int FixedSatellites
		{
			get
			{
				return myinterpreter.Satellites.FixedSatellites.Count;
			}
		}
		
		/// <summary>
		/// Return whether we're still connected
		/// </summary>
		public static bool IsConnected
		{
			get
			{
				return connected;
			}
		}

		
		/// <summary>
		/// Retrieve the current Horizontal (2D) Dilution of Precision
		/// </summary>
		public static DilutionOfPrecision CurrentHDOP
		{
			get
			{
				return myinterpreter.HorizontalDilutionOfPrecision;
			}
		}

		/// <summary>
		/// Retrieves the current Vertical Dilution of Precision
		/// </summary>
		public static DilutionOfPrecision CurrentVDOP
		{
			get
			{
				return myinterpreter.VerticalDilutionOfPrecision;
			}
		}

		/// <summary>
		/// Returns whether we have a fix that's at least 2D
		/// </summary>
		public static bool GotFix2D
		{
			get
			{
				// Any fix method other than NoFix counts, 3D included.
				if(myinterpreter.FixMethod==GeoFramework.Gps.FixMethod.NoFix){
					return false;
				}else{
					return true;
				}
			}
		}
		
		/// <summary>
		/// Returns whether the fixmethod is 3d
		/// </summary>
		public static bool GotFix3D
		{
			get
			{
				if(myinterpreter.FixMethod==GeoFramework.Gps.FixMethod.ThreeDimensional){
					return true;
				}else{
					return false;
				}	
			}
		}

		/// <summary>
		/// Retrieves the speed that was parsed
		/// </summary>
		public static Speed CurrentSpeed
		{
			get
			{
				if(GotFix2D){
					//speed not valid until we get a good fix
					if(myinterpreter.Speed.ToKilometersPerHour().Value>=.5)
						return myinterpreter.Speed; 
					else
						return Speed.AtRest;
				}else
					return Speed.AtRest;
				
			}
		}

		/// <summary>
		/// Retrieves the CurrentBearing in degrees, averaged over 3 bearings
		/// </summary>
		public static double CurrentBearing
		{
			get
			{
				int count=0;
				double sumSin=0;
				
				double sumCos=0;
				for(int i=0;i<lastBearing.Length;i++)
				{
					if(lastBearing[i]!=-1)
					{

						sumSin+=Math.Sin(lastBearing[i]*Math.PI/180.0);
						sumCos+=Math.Cos(lastBearing[i]*Math.PI/180.0);
						count++;
					}
				}
				
				if(count!=0)
					return (Math.Atan2(sumSin,sumCos)*180.0/Math.PI+360.0)%360.0;
				else
					return -1;
			}
		}

		/// <summary>
		/// Return the current 3 dimensional position
		/// </summary>
		public static Position3D CurrentPosition3D
		{
			get
			{
				// Null when there is no position yet or no 3D altitude.
				Position pos = CurrentPosition;
				
				if(pos!=null && CurrentAltitude!=Distance.Empty)
				{
					return new GeoFramework.Position3D(pos.Latitude,pos.Longitude,CurrentAltitude);
				}else{
					return null;
				}
			}
		}

		/// <summary>
		/// Return the current position
		/// </summary>
		public static Position CurrentPosition
		{
			get
			{
				// A NaN latitude means no averaged position is available yet.
				if(!Double.IsNaN(myinterpreter.PositionAveraged.Latitude.DecimalDegrees))
				{
					return myinterpreter.PositionAveraged;
				}else{
					return null;
				}
			}
		}

		/// <summary>
		/// Return the current altitude
		/// </summary>
		public static Distance CurrentAltitude
		{
			get
			{
				
				if(GotFix3D){

				    // The user offset is added in metres. Without a 3D fix Distance.Empty is
				    // returned instead.
				    return myinterpreter.Altitude + Distance.FromMeters(ConfigManager.AltitudeOffset);

	
				}else{
					
					return Distance.Empty;
				}
			}
		}

		/// <summary>
		/// Return the current acceleration
		/// </summary>
		public static Speed CurrentAcceleration
		{
			// Latest speed minus the windowed average, divided by the seconds since the oldest
			// sample. For example 12 m/s now, a 10 m/s average and a 2 s window give 1. The value
			// is in metres per second per second, carried in a Speed.
			get
			{
				if(IsMoving)
				{

					DateTime now = DateTime.Now;
					
					long timediff = now.Ticks-SpeedAveragedDT.Ticks;
					// A tick is 100 ns, so 10,000,000 ticks make one second.
					double tsecs = timediff/(double)TimeSpan.TicksPerSecond;
					
					Speed diffspd=myinterpreter.Speed.ToMetersPerSecond();
					double diff;
					diff=diffspd.Value - SpeedAveraged.ToMetersPerSecond().Value;
					
					
					// Guards the division when the window starts at this very instant.
					if(tsecs!=0)
					{
				
						return new Speed(diff/tsecs,SpeedUnit.MetersPerSecond);
					}else{
						return Speed.AtRest;
					}
				}else{
					return Speed.AtRest;
				}
			}
		}

		/// <summary>
		/// Return the current vertical speed
		/// </summary>
		public static Speed CurrentVerticalSpeed
		{
			// Same scheme as acceleration, applied to altitude. For example 110 m now, a 104 m
			// average and a 3 s window give 2 m/s climb. Both sides use raw altitude, so the user
			// offset plays no part.
			get
			{
				if(IsMoving)
				{

					DateTime now = DateTime.Now;
					
					long timediff = now.Ticks-AltitudeAveragedDT.Ticks;
					double tsecs = timediff/(double)TimeSpan.TicksPerSecond;
					
					Distance diffdst=myinterpreter.Altitude.ToMeters();
					double diff;
					diff=diffdst.Value - AltitudeAveraged.ToMeters().Value;
					
					if(tsecs!=0)
					{

						return new Speed(diff/tsecs,SpeedUnit.MetersPerSecond);
					}else{
						return Speed.AtRest;
					}
				}else{
					return Speed.AtRest;
				}
			}
		}

		
		/// <summary>
		/// Retrieve the current Horizontal Dilution of Precision Rating 
		/// </summary>
		public static string CurrentHDOPRating { get { return myinterpreter.HorizontalDilutionOfPrecision.Rating.ToString(); } }

		/// <summary>
		/// Retrieve the current Vertical Dilution of Precision Rating
		/// </summary>
		public static string CurrentVDOPRating {get { return myinterpreter.VerticalDilutionOfPrecision.Rating.ToString(); } }
		
		/// <summary>
		/// The current Maximum HDOP
		/// </summary>
		public static double CurrentMaximumHDOP {get {return myinterpreter.MaximumHorizontalDilutionOfPrecision.Value;}}
	
		/// <summary>
		/// The current Maximum VDOP
		/// </summary>
		public static double CurrentMaximumVDOP{get {return myinterpreter.MaximumVerticalDilutionOfPrecision.Value;}}

		/// <summary>
		/// The current mean dilution of precision
		/// </summary>
		public static DilutionOfPrecision CurrentMDOP {get{ return myinterpreter.MeanDilutionOfPrecision;}}

		/// <summary>
		/// Retrieve the current Mean Rating (Rounded-off average of HDOP and VDOP).  Same as: GetDOPRating(CurrentMDOP.Value)
		/// </summary>
		public static string CurrentMDOPRating {get { return myinterpreter.MeanDilutionOfPrecision.Rating.ToString();}}


		/// <summary>
		/// Set the maximum Horizontal Dilution of Precision
		/// </summary>
		/// <param name="val">A double X, where X is between 0 and 30.  As X approaches 0, the precision of the GPS increases</param>
		public static void SetMaximumHDOP(double val)
		{
			myinterpreter.MaximumHorizontalDilutionOfPrecision = new DilutionOfPrecision(val);
			// The setting is saved truncated to an int. For example 4.7 is stored as 4, while the
			// interpreter keeps 4.7 until the next start.
			ConfigManager.maxhdop=(int)val;
		}

		/// <summary>
		/// Set the maximum Vertical Dilution of Precision
		/// </summary>
		/// <param name="val">A double X, where X is between 0 and 30.  As X approaches 0, the precision of the GPS increases</param>
		public static void SetMaximumVDOP(double val)
		{
			myinterpreter.MaximumVerticalDilutionOfPrecision = new DilutionOfPrecision(val);
			ConfigManager.maxvdop=(int)val;
		}
		
		#endregion


	}

}
