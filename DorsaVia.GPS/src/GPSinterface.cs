/*
 * Wraps one NmeaInterpreter behind static members and feeds it NMEA sentences from one of three
 * sources: GeoFramework's GpsStream, a serial port read on a background thread, or a text log
 * replayed on a background thread. The interpreter's events write into shared static state: the
 * connected flag and three-slot rolling buffers of speed, altitude and bearing, in which index 2
 * is newest. The events also play sounds when the fix changes. Public properties combine those
 * buffers with the interpreter's live values to give averaged speed, altitude, bearing,
 * acceleration and climb rate. Background loops end only when their parsing flag is cleared, which
 * Stop and the two Stop…Parsing methods do.
 */
using System;
using System.IO.Ports;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using GeoFramework;
using GeoFramework.Gps;
using GeoFramework.Gps.Nmea;
using GeoFramework.IO;

namespace DorsaVia.GPS
{
    public sealed class GPSinterface
    {
        /// <summary>
        /// Created on the first read of Interpreter, which also attaches the event handlers; all
        /// other members reach it through that property.
        /// </summary>
        private static NmeaInterpreter myinterpreter = null;
        /// <summary>
        /// Set true when a port opens, a log replay starts or the interpreter raises Connected; set
        /// false when either loop ends or on Disconnected.
        /// </summary>
        private static bool connected = false;
        /// <summary>
        /// Whole meters added to the averaged altitude by CurrentAltitude.
        /// </summary>
        private static int altoffset = 0;
        private static System.IO.Ports.SerialPort sp = null;
        private static System.Threading.Thread serialThread = null;
        /// <summary>
        /// Loop condition of SerialPortParsingRunner, which sets it itself once it starts running.
        /// </summary>
        private static bool isSerialPortParsing = false;
        /// <summary>
        /// Slots whose Value is not positive are skipped by SpeedAveraged and SpeedAveragedDT.
        /// </summary>
        private static Speed[] lastSpeed = new Speed[3];
        private static DateTime[] lastSpeedTS = new DateTime[3];
        private static Distance[] lastAltitude = new Distance[3];
        /// <summary>
        /// A slot still at DateTime.MinValue has never received an altitude, and AltitudeAveraged
        /// skips it.
        /// </summary>
        private static DateTime[] lastAltitudeTS = new DateTime[3];
        /// <summary>
        /// Starts as three -1 values, so until three moving headings arrive the empty slots are
        /// skipped in CurrentBearing's mean.
        /// </summary>
        private static double[] lastBearing = new double[] { -1, -1, -1 };
        /// <summary>
        /// When true, fix lost, fix obtained and disconnect each play a sound.
        /// </summary>
        private static bool fixsounds = true;
        private static bool positionsounds = false;
        /// <summary>
        /// Path read by LogFileParsingRunner when it opens the file.
        /// </summary>
        private static string logfile = "";
        private static Thread logfileThread = null;
        private static bool isLogfileParsing = false;


        public static int AltitudeOffset
        {
            get { return GPSinterface.altoffset; }
            set { GPSinterface.altoffset = value; }
        }

        #region GPS variables and setup

        public static void Stop()
        {
            // Closing the port makes a pending ReadLine in SerialPortParsingRunner fail; its catch
            // waits 500 ms, and because the flag is cleared below, the loop then ends.
            if(sp != null)
            {
                if(sp.IsOpen) sp.Close();
                sp.Dispose();
                sp = null;
            }
                isSerialPortParsing = false;
                isLogfileParsing = false;
                Devices.CancelDetection();
                GPSinterface.Interpreter.Stop();
                GPSinterface.Interpreter.StopRecording();
                GPSinterface.Interpreter.Reset();
        }

        public static void StartAutoDetected()
        {
            // This path lets the interpreter read the stream itself; the serial and log paths
            // instead push each sentence through ParseSentence.
            Interpreter.BaseStream = new GpsStream();
            Interpreter.Start();
        }

        /// <summary>
        /// Connect to the gps unit plugged into the specified port
        /// </summary>
        /// <param name="port">The port ("COM3", "COM4", ...)</param>
        /// <returns>true if the connection was made successfully</returns>
        public static bool StartSerialPortParsing(string port, int baud)
        {
            try
            {
                // Settings are 8 data bits, no parity and one stop bit, and lines end in CR LF.
                sp = new SerialPort(port, baud);
                sp.DataBits = 8;
                sp.Parity = Parity.None;
                sp.StopBits = StopBits.One;
                sp.NewLine = "\r\n";
                sp.Open();
                connected = true;
                // A new thread starts only if no runner has set the flag yet.
                if(!isSerialPortParsing)
                {
                    serialThread = new Thread(SerialPortParsingRunner);
                    // As a background thread, it does not keep the process alive on exit.
                    serialThread.IsBackground = true;
                    serialThread.Start();
                }
                return true;
            }
            catch(Exception)
            { }
            // Any failure while opening clears sp and returns false.
            sp = null;
            return false;
        }

        public static void StopSerialPortParsing()
        {
            isSerialPortParsing = false;
        }

        private static void SerialPortParsingRunner()
        {
            isSerialPortParsing = true;

            // The reader wraps the port's stream, so closing the port ends its reads.
            StreamReader sr = new StreamReader(sp.BaseStream);

            string line = "";
            do
            {
                try
                {
                    // At end of stream ReadLine returns null, and Trim then throws, which lands in
                    // the catch with its 500 ms wait.
                    line = sr.ReadLine().Trim();
                    if (line != null)
                    {
                        NmeaSentence ns = new NmeaSentence(line);
                        GPSinterface.Interpreter.ParseSentence(ns, false);
                    }
                }
                catch (Exception) { Thread.Sleep(500); }
                // This short pause between lines keeps the loop from spinning.
                Thread.Sleep(10);
            }
            while (isSerialPortParsing);

            // This point is reached only after the flag is cleared; the reader is closed, the
            // connection is marked down and the interpreter is stopped.
            sr.Close();
            connected = false;
            Interpreter.Stop();
            isSerialPortParsing = false;
        }

        public static NmeaInterpreter Interpreter
        {
            get
            {
                // The handlers are attached only when the interpreter is created, so each one is
                // subscribed once.
                if (GPSinterface.myinterpreter == null)
                {
                    myinterpreter = new NmeaInterpreter();
                    myinterpreter.AltitudeReceived += new DistanceEventHandler(myinterpreter_AltitudeReceived);
                    myinterpreter.BearingReceived += new AzimuthEventHandler(myinterpreter_BearingReceived);
                    myinterpreter.PositionReceived += new PositionEventHandler(myinterpreter_PositionReceived);
                    myinterpreter.SpeedReceived += new SpeedEventHandler(myinterpreter_SpeedReceived);
                    myinterpreter.Connected += new EventHandler(myinterpreter_Connected);
                    myinterpreter.Disconnected += new EventHandler(myinterpreter_Disconnected);
                    myinterpreter.FixLost += new EventHandler(myinterpreter_FixLost);
                    myinterpreter.FixObtained += new EventHandler(myinterpreter_FixObtained);
                }
                return myinterpreter;
            }
        }

        public static string GetDOPRating(double dopval)
        {
            // Converts the number to text and parses it back as a DilutionOfPrecision, only to
            // read its Rating.
            return DilutionOfPrecision.Parse(dopval.ToString()).Rating.ToString();
        }

        public static DateTime UtcDateTime
        {
            get { return Interpreter.UtcDateTime; }
        }

        public static string SatelliteSignalStrengthRating
        {
            // Gives the total signal value followed by its rating in parentheses.
            get { return Interpreter.Satellites.TotalSignalStrength.Value + " (" + Interpreter.Satellites.TotalSignalStrength.Rating.ToString() + ")"; }
        }

        public static SatelliteCollection Satellites
        {
            get { return Interpreter.Satellites; }
        }


        #endregion

        #region Events

        private static void myinterpreter_SpeedReceived(object sender, SpeedEventArgs e)
        {
            // Converted to km/h only to test the 1 km/h threshold; the stored value keeps the unit
            // it arrived in.
            Speed spd = e.Speed.ToKilometersPerHour();
            if(spd.Value < 1)
            {
                // Below 1 km/h all three slots are cleared, so the average restarts from the first
                // moving sample. For example, 0.5 km/h clears the slots and 30 km/h is pushed.
                lastSpeed[0] = Speed.Empty;
                lastSpeed[1] = Speed.Empty;
                lastSpeed[2] = Speed.Empty;
                lastSpeedTS[0] = lastSpeedTS[1] = lastSpeedTS[2] = DateTime.Now;
            }
            else
            {
                lastSpeed[0] = lastSpeed[1];
                lastSpeed[1] = lastSpeed[2];
                lastSpeed[2] = e.Speed;

                lastSpeedTS[0] = lastSpeedTS[1];
                lastSpeedTS[1] = lastSpeedTS[2];
                lastSpeedTS[2] = DateTime.Now;
            }
        }

        /// <summary>
        /// Mean of the positive slots converted to m/s, so slots in different units mix correctly.
        /// Example: slots of 0, 10 and 14 m/s give 24 / 2 = 12 m/s; with no positive slot it gives
        /// AtRest.
        /// </summary>
        private static Speed SpeedAveraged
        {
            get
            {
                int cnt = 0;
                double spd = 0.0;
                for (int i = 0; i < lastSpeed.Length; i++)
                {
                    if (lastSpeed[i].Value > 0)
                    {
                        spd += lastSpeed[i].ToMetersPerSecond().Value;
                        cnt++;
                    }
                }
                if (cnt > 0) return new Speed(spd / cnt, SpeedUnit.MetersPerSecond);
                return Speed.AtRest;
            }
        }

        /// <summary>
        /// Timestamp of the oldest slot with positive speed, scanning from index 0, or now if there
        /// is none; CurrentAcceleration measures elapsed time from it.
        /// </summary>
        private static DateTime SpeedAveragedDT
        {
            get
            {
                for (int i = 0; i < lastSpeed.Length; i++)
                {
                    if (lastSpeed[i].Value > 0) return lastSpeedTS[i];
                }
                return DateTime.Now;
            }
        }

        private static void myinterpreter_AltitudeReceived(object sender, DistanceEventArgs e)
        {
            // Every altitude is shifted in, whatever the fix or motion.
            lastAltitude[0] = lastAltitude[1];
            lastAltitude[1] = lastAltitude[2];
            lastAltitude[2] = e.Distance;

            lastAltitudeTS[0] = lastAltitudeTS[1];
            lastAltitudeTS[1] = lastAltitudeTS[2];
            lastAltitudeTS[2] = DateTime.Now;
        }

        /// <summary>
        /// Mean of the slots that have received an altitude, so empty slots are skipped.
        /// Example: 120 m and two empty slots give 120 m.
        /// </summary>
        private static Distance AltitudeAveraged
        {
            get
            {
                double val = 0.0;
                int cnt = 0;
                for (int i = 0; i < lastAltitude.Length; i++)
                {
                    if (lastAltitudeTS[i] != DateTime.MinValue)
                    {
                        val += lastAltitude[i].ToMeters().Value;
                        cnt++;
                    }
                }
                return new Distance(cnt > 0 ? val / cnt : 0, DistanceUnit.Meter);
            }
        }

        /// <summary>
        /// Timestamp of the oldest slot; it stays DateTime.MinValue until three altitude events
        /// have arrived.
        /// </summary>
        private static DateTime AltitudeAveragedDT
        {
            get
            {
                return lastAltitudeTS[0];
            }
        }

        private static void myinterpreter_BearingReceived(object sender, AzimuthEventArgs e)
        {
            // Headings are kept only while moving and only within 0 to 360, so stationary headings
            // never enter the mean.
            if (IsMoving && e.Azimuth.DecimalDegrees >= 0 && e.Azimuth.DecimalDegrees <= 360)
            {
                lastBearing[0] = lastBearing[1];
                lastBearing[1] = lastBearing[2];
                lastBearing[2] = e.Azimuth.DecimalDegrees;
            }
        }

        private static void myinterpreter_FixLost(object sender, EventArgs e)
        {
            if(fixsounds)
            {
                // The sound is built from resource bytes held in a memory stream.
                System.IO.MemoryStream ms = new System.IO.MemoryStream(GPSinterface_Resources.FixLost);
                Sound s = new Sound(ms);
                s.Play();
                ms.Close();

            }

        }

        private static void myinterpreter_FixObtained(object sender, EventArgs e)
        {
            if (fixsounds)
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream(GPSinterface_Resources.FixObtained);
                Sound s = new Sound(ms);
                s.Play();
                ms.Close();

            }
        }

        private static void myinterpreter_Connected(object sender, EventArgs e)
        {
            connected = true;
        }

        private static void myinterpreter_Disconnected(object sender, EventArgs e)
        {
            connected = false;
            if (fixsounds)
            {
                // A disconnect plays the same sound as a lost fix.
                System.IO.MemoryStream ms = new System.IO.MemoryStream(GPSinterface_Resources.FixLost);
                Sound s = new Sound(ms);
                s.Play();
                ms.Close();

            }
        }

        private static void myinterpreter_PositionReceived(object sender, PositionEventArgs e)
        {
            // Off by default, because it would sound on every position update.
            if (positionsounds)
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream(GPSinterface_Resources.PositionReceived);
                Sound s = new Sound(ms);
                s.Play();
                ms.Close();
            }
        }

        #endregion

        #region GPS access

        public static Distance CurrentHorizontalPositionError
        {
            get { return Interpreter.HorizontalPositionError; }
        }
        public static bool IsMoving
        {
            get
            {
                // CurrentSpeed gives AtRest without a fix, so this is false without a fix; the 1
                // km/h threshold matches the reset in the speed handler.
                Speed spd = CurrentSpeed.ToKilometersPerHour();
                return spd.Value >= 1;
            }
        }

        public static int FixedSatellites
        {
            get { return Interpreter.Satellites.FixedSatellites.Count; }
        }

        public static bool IsConnected
        {
            get { return connected; }
        }

        public static DilutionOfPrecision CurrentHDOP
        {
            get { return Interpreter.HorizontalDilutionOfPrecision; }
        }

        public static DilutionOfPrecision CurrentVDOP
        {
            get { return Interpreter.VerticalDilutionOfPrecision; }
        }

        public static bool GotFix2D
        {
            get
            {
                // True for any fix method other than NoFix, so a 3D fix counts too.
                return Interpreter.FixMethod == FixMethod.NoFix ? false : true;
            }
        }

        public static bool GotFix3D
        {
            get
            {
                return Interpreter.FixMethod == FixMethod.Fix3D ? true : false;
            }
        }

        public static Speed CurrentSpeed
        {
            get
            {
                // The buffer average is used only while there is a fix and the interpreter's
                // latest speed is positive; otherwise the result is AtRest.
                if (GotFix2D && Interpreter.Speed.Value > 0)
                {
                    return SpeedAveraged;
                }
                return Speed.AtRest;
            }
        }

        /// <summary>
        /// Mean of the headings taken as directions, with -1 meaning no heading; it wraps at
        /// north, so 350 and 10 average to 0.
        /// </summary>
        public static double CurrentBearing
        {
            get
            {
                double cnt = 0;
                double sin = 0;
                double cos = 0;
                for (int i = 0; i < lastBearing.Length; i++)
                {
                    if (lastBearing[i] != -1)
                    {
                        sin += Math.Sin(lastBearing[i] * Math.PI / 180);
                        cos += Math.Cos(lastBearing[i] * Math.PI / 180);
                        cnt++;
                    }
                }
                // Atan2 returns −180 to 180 degrees; adding 360 and taking the remainder maps it
                // to 0–360. Example: 270 and 300 give −75, and (−75 + 360) % 360 = 285.
                if (cnt > 0) return (Math.Atan2(sin, cos) * 180 / Math.PI + 360) % 360;
                // −1 means no heading has been received while moving.
                return -1;
            }
        }



        public static Position3D CurrentPosition3D
        {
            get
            {
                GeoFramework.Position p = CurrentPosition;
                // Null when there is no position or no 3D fix; CurrentAltitude is then Empty.
                if (p != null && CurrentAltitude != Distance.Empty) return new Position3D(p.Latitude, p.Longitude, CurrentAltitude);
                return null;
            }
        }

        public static Position CurrentPosition
        {
            get
            {
                // A NaN latitude means the interpreter has no averaged position yet.
                if (!double.IsNaN(Interpreter.PositionAveraged.Latitude.DecimalDegrees))
                    return Interpreter.PositionAveraged;
                return null;
            }
        }

        public static Distance CurrentAltitude
        {
            get
            {
                // The offset applies only with a 3D fix; otherwise Distance.Empty is returned.
                if (GotFix3D)
                    return AltitudeAveraged.Add(Distance.FromMeters(AltitudeOffset));
                return Distance.Empty;
            }
        }

        public static Speed CurrentAcceleration
        {
            get
            {
                if (IsMoving)
                {
                    // Example: live speed 15 m/s, buffer mean 12 m/s and the oldest moving sample
                    // 2 s ago give (15 − 12) / 2 = 1.5, carried in a Speed as m/s per second.
                    long difference = DateTime.Now.Ticks - SpeedAveragedDT.Ticks;
                    // Ticks are 100 ns, so dividing by TicksPerSecond yields seconds.
                    double seconds = difference / (double)TimeSpan.TicksPerSecond;
                    double spd = Interpreter.Speed.ToMetersPerSecond().Value - SpeedAveraged.ToMetersPerSecond().Value;
                    // A zero interval returns AtRest instead of dividing.
                    if (seconds != 0) return new Speed(spd / seconds, SpeedUnit.MetersPerSecond);
                }
                return Speed.AtRest;
            }
        }

        public static Speed CurrentVerticalSpeed
        {
            get
            {
                if (IsMoving)
                {
                    // Elapsed time since the oldest altitude slot. Example: live 130 m, averaged
                    // 120 m, 5 s ago gives 2 m/s; it is gated on motion, not on a 3D fix.
                    long difference = DateTime.Now.Ticks - AltitudeAveragedDT.Ticks;
                    double seconds = difference / (double)TimeSpan.TicksPerSecond;
                    double climb = Interpreter.Altitude.ToMeters().Value - AltitudeAveraged.ToMeters().Value;
                    if (seconds != 0) return new Speed(climb / seconds, SpeedUnit.MetersPerSecond);
                }
                return Speed.AtRest;
            }
        }


        public static string CurrentHDOPRating
        {
            get { return Interpreter.HorizontalDilutionOfPrecision.Rating.ToString(); }
        }

        public static string CurrentVDOPRating
        {
            get { return Interpreter.VerticalDilutionOfPrecision.Rating.ToString(); }
        }

        public static double CurrentMaximumHDOP
        {
            // Raw value of the interpreter's current HDOP ceiling, as set by SetMaximumHDOP.
            get { return Interpreter.MaximumHorizontalDilutionOfPrecision.Value; }
        }

        public static double CurrentMaximumVDOP
        {
            get { return Interpreter.MaximumVerticalDilutionOfPrecision.Value; }
        }

        public static DilutionOfPrecision CurrentMDOP
        {
            get { return Interpreter.MeanDilutionOfPrecision; }
        }

        public static string CurrentMDOPRating
        {
            get { return Interpreter.MeanDilutionOfPrecision.Rating.ToString(); }
        }

        public static void SetMaximumHDOP(double val)
        {
            // Replaces the interpreter's horizontal ceiling with a new DilutionOfPrecision holding
            // val.
            Interpreter.MaximumHorizontalDilutionOfPrecision = new DilutionOfPrecision(val);
        }

        public static void SetMaximumVDOP(double val)
        {
            Interpreter.MaximumVerticalDilutionOfPrecision = new DilutionOfPrecision(val);
        }

        public static bool FixSoundsEnabled
        {
            get { return GPSinterface.fixsounds; }
            set { GPSinterface.fixsounds = value; }
        }

        public static bool PositionSoundsEnabled
        {
            get { return GPSinterface.positionsounds; }
            set { GPSinterface.positionsounds = value; }
        }
        #endregion

        #region Texlog sample file parsing

        public static void StartLogfileParsing(string filename)
        {
            // The name is stored even while a replay runs; the running replay keeps the file it
            // already opened.
            logfile = filename;
            if (!isLogfileParsing)
            {
                logfileThread = new Thread(LogFileParsingRunner);
                logfileThread.IsBackground = true;
                logfileThread.Start();
            }
        }

        private static void LogFileParsingRunner()
        {
            // Reads one line at a time, parses it and pauses 100 ms, so a log replays at about ten
            // sentences a second.
            isLogfileParsing = true;

            try
            {
                // FileMode.Open throws if the file is missing; the catch below then ends the
                // replay with the connection marked down.
                FileStream fs = new FileStream(logfile, FileMode.Open);
                StreamReader sr = new StreamReader(fs);
                string line = sr.ReadLine();
                connected = true;
                while (line != null && isLogfileParsing)
                {
                    NmeaSentence ns = new NmeaSentence(line);
                    GPSinterface.Interpreter.ParseSentence(ns, false);
                    // This delay paces the replay to imitate a live receiver.
                    Thread.Sleep(100);
                    line = sr.ReadLine();
                }
                sr.Close();
            }
            catch (Exception) { }
            // Reached at end of file, on any error, or after StopLogfileParsing.
            connected = false;
            Interpreter.Stop();
            // At the end of the log no fix is left; Stop, which cleared the flag, has reset already.
            if (isLogfileParsing)
                Interpreter.Reset();
            isLogfileParsing = false;
        }

        public static bool IsLogfileParsing
        {
            get { return isLogfileParsing; }
        }

        public static void StopLogfileParsing()
        {
            // The loop sees this at its next check after the current 100 ms pause, and the runner
            // then skips its Reset.
            isLogfileParsing = false;
        }

        #endregion

    }
}
