/*
 * Keeps the program's list of measurements, newest first, plus a separate one-time measurement,
 * and tracks the selected list entry by index. The static constructor empties the list and starts
 * a background loop. Once a second that loop keeps the device from idling, can power the display,
 * and sounds a warning when GPS altitude or speed leaves the configured limits. It then loads .msr
 * files from the measurements folder on a low-priority thread, and SaveMeasurements writes every
 * listed measurement back either inline or on its own thread. The remaining methods turn
 * coordinates, speeds, distances, areas and time spans into text according to ConfigManager's
 * chosen units and coordinate system, and compute great-circle and 3D distances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using GeoFramework;
using DorsaVia.GPS;
using OpenNETCF.WindowsCE;
using System.Windows.Forms;

namespace GPSmeter.Core
{
	public static class MeasurementsManager
	{
        /// <summary>
        /// Loop thread running Runner; Reset creates it only while isMeasuring is false.
        /// </summary>
        static Thread myThread;

		/// <summary>
		/// Index 0 is always the most recently added measurement because every Add variant inserts
		/// at the front, while loaded files are appended behind whatever is already there.
		/// </summary>
		static List<Measurement> myMeasurements = new List<Measurement>();
        static readonly object listLock = new object();
        /// <summary>
        /// Raw selection index where -1 means none; it can go stale when the list shrinks, which is
        /// why the CurrentMeasurementID getter checks it against Count again.
        /// </summary>
        static int currentmeasurementid = -1;

        /// <summary>
        /// Lives outside myMeasurements, so SavingThread never saves it and CurrentMeasurementID
        /// can never select it.
        /// </summary>
        static Measurement oneTimeMeasurement = new Measurement(false);

        /// <summary>
        /// Read by Runner on every pass; while true, DorsaVia.Video.PowerOn is called about once a
        /// second.
        /// </summary>
        public static bool KeepLightOn = false;

        /// <summary>
        /// Loop condition of Runner; Stop clears it so the loop ends after its current one-second
        /// sleep, and Reset starts a new thread only when it is false.
        /// </summary>
        static bool isMeasuring = false;

        /// <summary>
        /// Reset runs before LoadMeasurements because Reset clears the list; starting the loader
        /// first would let that clear wipe entries the loader had already appended.
        /// </summary>
        static MeasurementsManager()
        {
            Reset();
            LoadMeasurements();
        }

        /// <summary>
        /// Returns true only when a current measurement exists, it is Running or AutoSaving, and
        /// the GPS has a 2D fix. The two failing checks show a translated warning box, but with no
        /// current measurement at all it returns false without any message.
        /// </summary>
        public static bool AddMarker()
        {
            if(CurrentMeasurement != null)
            {
                if (CurrentMeasurement.Status == GPSmeter.Core.Measurement.MeasurementStatus.Running || CurrentMeasurement.Status == GPSmeter.Core.Measurement.MeasurementStatus.AutoSaving)
                {
                    
                    if (GPSinterface.CurrentPosition != null && GPSinterface.GotFix2D)
                    {
                        CurrentMeasurement.AddMarker(GPSinterface.CurrentPosition);
                        ConfigManager.PlaySound("AddMarker");
                        return true;
                    }
                    else
                        MessageBox.Show(ConfigManager.myLanguageManager.Translate("No GPS fix! A GPS fix is required for starting measurements."), ConfigManager.myLanguageManager.Translate("No GPS fix"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
                else
                    MessageBox.Show(ConfigManager.myLanguageManager.Translate("Please start this measurement before adding marker point."), ConfigManager.myLanguageManager.Translate("Measurement not running"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            
            }

            return false;
        }

        /// <summary>
        /// Both accessors fold every out-of-range value to -1. With 3 measurements, setting 5
        /// stores -1, and if the list shrinks from 3 to 2 while the field holds 2, the getter
        /// returns -1 even though the field is unchanged.
        /// </summary>
        public static int CurrentMeasurementID
        {
            get
            {
                if ((Count > 0) && (currentmeasurementid >= 0) && (currentmeasurementid < Count))
                    return currentmeasurementid;
                else
                    return -1;
            }
            set
            {
                if ((Count > 0) && (value >= 0) && (value < Count))
                    currentmeasurementid = value;
                else
                    currentmeasurementid = -1;
            }
        }

        /// <summary>
        /// Null whenever there is no valid selection; all the *Current methods below test for this
        /// and then do nothing.
        /// </summary>
        public static Measurement CurrentMeasurement
        {
            get
            {
                if (CurrentMeasurementID >= 0)
                    return Get(CurrentMeasurementID);
                else
                    return null;
            }
        }

        public static Measurement OneTimeMeasurement
        {
            get
            {
                return oneTimeMeasurement;
            }
        }

        /// <summary>
        /// Setting UseMilisecondsInterval after the if/else means the flag is on in both branches,
        /// whether the object was rebuilt or only cleared.
        /// </summary>
        public static void ResetOTM()
        {
            if (OneTimeMeasurement == null)
            {
                oneTimeMeasurement = new Measurement(false);
                oneTimeMeasurement.UseMilisecondsInterval = true;
            }
            else
                OneTimeMeasurement.Clear();

            OneTimeMeasurement.UseMilisecondsInterval = true;
        }

        /// <summary>
        /// Like ResumeOTM, StartOTM and StopOTM, it first rebuilds the one-time measurement with
        /// millisecond interval if the field is null, so the forwarded call always has an object to
        /// act on.
        /// </summary>
        public static void PauseOTM()
        {
            if (OneTimeMeasurement == null)
            {
                oneTimeMeasurement = new Measurement(false);
                oneTimeMeasurement.UseMilisecondsInterval = true;
            }
            if (OneTimeMeasurement != null)
                OneTimeMeasurement.Pause();
        }

        public static void ResumeOTM()
        {
            if (OneTimeMeasurement == null)
            {
                oneTimeMeasurement = new Measurement(false);
                oneTimeMeasurement.UseMilisecondsInterval = true;
            }
            if (OneTimeMeasurement != null)
                OneTimeMeasurement.Resume();
        }

        public static void StartOTM()
        {
            if (OneTimeMeasurement == null)
            {
                oneTimeMeasurement = new Measurement(false);
                oneTimeMeasurement.UseMilisecondsInterval = true;
            }
            if (OneTimeMeasurement != null)
                OneTimeMeasurement.Start();
        }

        /// <summary>
        /// Passes false to Stop, whereas StopCurrent passes true for list measurements.
        /// </summary>
        public static void StopOTM()
        {
            if (OneTimeMeasurement == null)
            {
                oneTimeMeasurement = new Measurement(false);
                oneTimeMeasurement.UseMilisecondsInterval = true;
            }
            if (OneTimeMeasurement != null)
                OneTimeMeasurement.Stop(false);
        }

        
		/// <summary>
		/// Recreates an empty list if the field is null, so Count and Get return 0 or null instead
		/// of throwing; neither takes listLock.
		/// </summary>
		public static int Count
		{
			get 
            {
                if (myMeasurements == null)
                    myMeasurements = new List<Measurement>();
                
                return myMeasurements.Count; 
            }
		}

		/// <summary>
		/// Out-of-range indexes such as -1 or Count return null rather than throwing, and callers
		/// like CurrentMeasurement rely on that.
		/// </summary>
		public static Measurement Get(int index)
		{
            if (myMeasurements == null)
                myMeasurements = new List<Measurement>();
            
            if ((index >= 0) && (index < myMeasurements.Count))
				return myMeasurements[index];
			else
				return null;
		}

        /// <summary>
        /// Inserting at 0 shifts every existing entry up by one, so an index a caller kept from
        /// before now points to the next older measurement; the new entry is selected.
        /// </summary>
        public static void Add()
        {
            if (myMeasurements == null)
                myMeasurements = new List<Measurement>();

            lock (listLock)
            {
                myMeasurements.Insert(0, new Measurement());
                CurrentMeasurementID = 0;
            }
        }

        /// <summary>
        /// The name check runs before the lock, and the measurement is then inserted at the front
        /// and selected just like the parameterless Add.
        /// </summary>
        public static void Add(Measurement measurement)
        {
            if (myMeasurements == null)
                myMeasurements = new List<Measurement>();

            // Two measurements created in the same second would share a file; the later one gets a free name.
            string filename = measurement.DBFilename;
            // Each candidate is built from the unchanged original name minus its last four
            // characters: if "a.msr" is taken the loop tries "a_1.msr", and if that is also taken,
            // "a_2.msr", stopping at the first name no listed measurement uses.
            for (int k = 1; myMeasurements.Exists(delegate(Measurement m) { return m.DBFilename == filename; }); k++)
                filename = measurement.DBFilename.Substring(0, measurement.DBFilename.Length - 4) + "_" + k + ".msr";
            measurement.DBFilename = filename;
            lock (listLock)
            {
                myMeasurements.Insert(0, measurement);
                CurrentMeasurementID = 0;
            }
        }

        /// <summary>
        /// Same insert-and-select as Add(), then starts the new entry through CurrentMeasurement,
        /// which resolves to index 0 right after the insert.
        /// </summary>
        public static void AddAndStart()
        {
            if (myMeasurements == null)
                myMeasurements = new List<Measurement>();

            Measurement dummy = new Measurement();
            lock (listLock)
            {
                myMeasurements.Insert(0, dummy);
                CurrentMeasurementID = 0;
            }

            CurrentMeasurement.Start();
        }

		/// <summary>
		/// The backing file is deleted before the list entry is removed. Any exception is
		/// swallowed, so if File.Delete throws, the measurement stays in the list and the selection
		/// is left unchanged.
		/// </summary>
		public static void RemoveAt(int index)
		{
            if ((Count > 0) && (index >= 0) && (index < Count))
            {
                try
                {
                    if (File.Exists(Get(index).DBFilename))
                        File.Delete(Get(index).DBFilename);
                    myMeasurements.RemoveAt(index);
                    // The selection is cleared rather than moved, so after any removal no
                    // measurement is current until one is picked again.
                    CurrentMeasurementID = -1;
                }
                catch (Exception e)
                {
                }
            }
		}

        /// <summary>
        /// This method and the three below forward to the selected measurement and are no-ops when
        /// nothing is selected; StopCurrent passes true to Stop.
        /// </summary>
        public static void PauseCurrent()
        {
            if (CurrentMeasurement != null)
                CurrentMeasurement.Pause();
        }
        public static void ResumeCurrent()
        {
            if (CurrentMeasurement != null)
                CurrentMeasurement.Resume();
        }
        public static void StartCurrent()
        {
            if (CurrentMeasurement != null)
                CurrentMeasurement.Start();
        }
        public static void StopCurrent()
        {
            if (CurrentMeasurement != null)
                CurrentMeasurement.Stop(true);
        }
		
		/// <summary>
		/// Clears the list but leaves currentmeasurementid alone; with Count at 0 the getter
		/// reports -1 anyway.
		/// </summary>
		private static void Reset()
		{
			myMeasurements.Clear();

            // Prevents a second loop thread when Start is called while the loop is still running.
            if(!isMeasuring)
            {
                isMeasuring = true;
                myThread = new Thread(new ThreadStart(Runner));
                myThread.IsBackground = true;
                myThread.Name = "GPSmeter measuring thread";
                myThread.Start();
            }
            
		}

        /// <summary>
        /// Because this goes through Reset, it also empties the in-memory measurement list; the
        /// .msr files on disk are untouched and are not reloaded here.
        /// </summary>
        public static void Start()
        {
            Reset();
        }

        /// <summary>
        /// Only clears the flag; Runner notices it on its next check, up to about one second later.
        /// </summary>
        public static void Stop()
        {
                isMeasuring = false;
        }

        /// <summary>
        /// Each pass pumps pending messages, sleeps one second, resets the system idle timer and
        /// optionally powers the display. Then, only while there is a 2D fix, it checks the
        /// altitude and speed limits. alarmcounter works as a cooldown: 0 means a new warning may
        /// sound.
        /// </summary>
        private static void Runner()
        {
            int alarmcounter = 0;
            bool alarming = false;

            while (isMeasuring) //this thread will run until program quits
            {
                Application.DoEvents();
                Thread.Sleep(1000);

                // Called every second so the device's idle timer never runs out while this loop is
                // alive.
                PowerManagement.ResetSystemIdleTimer();
                if (KeepLightOn)
                {
                    DorsaVia.Video.PowerOn();
                }

                if (GPSinterface.GotFix2D)
                {
                    // Checked in order top altitude, low altitude, low speed, top speed, and the
                    // first enabled limit that is broken sets alarming. Speeds are compared in
                    // km/h; altitude is compared by the raw Value of CurrentAltitude, so the
                    // limits must be in that same unit.
                    if (ConfigManager.limits_topaltitude_activated && GPSinterface.CurrentAltitude.Value > ConfigManager.limits_topaltitude)
                        alarming = true;
                    else if (ConfigManager.limits_lowaltitude_activated && GPSinterface.CurrentAltitude.Value < ConfigManager.limits_lowaltitude)
                        alarming = true;
                    else if (ConfigManager.limits_lowspeed_activated && GPSinterface.CurrentSpeed.ToKilometersPerHour().Value < ConfigManager.limits_lowspeed)
                        alarming = true;
                    else if (ConfigManager.limits_topspeed_activated && GPSinterface.CurrentSpeed.ToKilometersPerHour().Value > ConfigManager.limits_topspeed)
                        alarming = true;
                    else
                    {
                        // Only when every limit is met is the cooldown cleared, so the next
                        // violation sounds at once.
                        alarming = false;
                        alarmcounter = 0;
                    }

                    // Trace of a lasting violation: pass 1 sounds and sets the counter to 1, which
                    // the next step raises to 2. Passes 2 to 9 raise it to 10, and pass 9 then
                    // resets it to 0, so pass 10 sounds again, roughly every nine seconds.
                    if ((alarming) && (alarmcounter == 0))
                    {
                        // With warningsounds off the cooldown still runs; only the sound is
                        // skipped.
                        if (ConfigManager.warningsounds)
                            ConfigManager.PlaySound("Warning");
                        alarmcounter = 1;
                    }
                    
                    if (alarmcounter > 0)
                        alarmcounter++;

                    if (alarmcounter >= 10)
                        alarmcounter = 0;
                }
              
            }

            isMeasuring = false;
        }

        static Thread myLoadingThread;

        /// <summary>
        /// Set by LoadingThread while it runs, so the UI can poll IsLoading to know whether the
        /// list is still filling.
        /// </summary>
        static bool isloading = false;

        public static bool IsLoading
        {
            get
            {
                return isloading;
            }
        }

        static void LoadMeasurements()
        {
            LoadMeasurements(Functions.MeasurementsPath);
        }
        /// <summary>
        /// Hands the folder to LoadingThread through a static field because ThreadStart takes no
        /// argument; a second call before the thread reads it would replace the path.
        /// </summary>
        static string pathToLoad = "";
        /// <summary>
        /// Returns as soon as the thread starts; the measurements appear in the list later, all at
        /// once.
        /// </summary>
        private static void LoadMeasurements(string PathToFolder)
        {
            pathToLoad = PathToFolder;
            myLoadingThread = new Thread(new ThreadStart(LoadingThread));
            myLoadingThread.Priority = ThreadPriority.BelowNormal;
            myLoadingThread.IsBackground = true;
            myLoadingThread.Start();
        }

        /// <summary>
        /// If the folder does not exist nothing is loaded and only isloading toggles.
        /// </summary>
        private static void LoadingThread()
        {
            isloading = true;
            
            if (Directory.Exists(pathToLoad))
            {
                List<Measurement> loaded = new List<Measurement>();
                string[] files = Directory.GetFiles(pathToLoad, "*.msr");
                for (int i = 0; i < files.Length;i++)
                {
                    Measurement m = new Measurement();
                    m.Load(files[i]);
                    // Each file is inserted at index 0 of a local list, so the loaded list ends
                    // up in the reverse of the order Directory.GetFiles returned. It is appended
                    // in one step, and if nothing is selected the first entry becomes current.
                    loaded.Insert(0, m);
                }
                // The lock covers only the append, so the slow per-file loading above does not
                // block concurrent Add calls.
                lock (listLock)
                {
                    myMeasurements.AddRange(loaded);
                    // An existing selection is kept, for example one made by Add while loading
                    // ran; otherwise index 0 becomes current.
                    if (CurrentMeasurementID < 0)
                        CurrentMeasurementID = 0;
                }
            }
            isloading = false;
        }


        static Thread mySavingThread;

        static bool issaving = false;

        public static bool IsSaving
        {
            get
            {
                return issaving;
            }
        }

        /// <summary>
        /// With block true the save runs on the caller's thread and is finished on return.
        /// Otherwise a foreground thread (IsBackground false) is used, so the process does not end
        /// until that thread has finished saving.
        /// </summary>
        public static void SaveMeasurements(bool block)
        {
            if (!block)
            {
                mySavingThread = new Thread(new ThreadStart(SavingThread));
                mySavingThread.Priority = ThreadPriority.Normal;
                mySavingThread.IsBackground = false;
                mySavingThread.Start();
            }
            else
                SavingThread();
        }

        /// <summary>
        /// Count is read again on every iteration, so entries added or removed during the loop
        /// change how far it runs; only list entries are saved, never the one-time measurement.
        /// </summary>
        private static void SavingThread()
        {
            issaving = true;
            for (int i = 0; i < Count; i++)
            {
                Get(i).Save(true,true);
            }
            issaving = false;
        }

        /// <summary>
        /// DecimalDegree gives a 9-character number plus a degree sign, DegreeMinute gives degrees
        /// and decimal minutes, and every other system falls through to degrees, minutes and
        /// seconds. FormatPosition handles the grid systems before it gets here.
        /// </summary>
        public static string FormatLatitude(double coord)
        {

            string result = "";
            switch (ConfigManager.CoordinateSystem)
            {
                case ConfigManager.CoordinateSystems.DecimalDegree:
                    result = ConvertToEightLength(coord) + '°';
                    break;
                case ConfigManager.CoordinateSystems.DegreeMinute:
                    result = MeasurementsManager.Latitude2DM(coord);
                    break;
                default:
                    result = MeasurementsManager.Latitude2DMS(coord);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Same selection as FormatLatitude, with E/W instead of N/S in the DM and DMS forms.
        /// </summary>
        public static string FormatLongitude(double coord)
        {

            string result = "";

            switch (ConfigManager.CoordinateSystem)
            {
                case ConfigManager.CoordinateSystems.DecimalDegree:
                    result = ConvertToEightLength(coord) + '°';
                    break;
                case ConfigManager.CoordinateSystems.DegreeMinute:
                    result = MeasurementsManager.Longitude2DM(coord);

                    break;
                default:
                    result = MeasurementsManager.Longitude2DMS(coord);

                    break;
            }
            return result;
        }

        /// <summary>
        /// A null position gives "". UTM, Maidenhead and SwissGrid produce one combined string and
        /// ignore separator; all other systems join latitude, separator and longitude.
        /// </summary>
        public static string FormatPosition(Position pos, string separator)
        {
            string result = "";

            if (pos != null)
            {
                switch (ConfigManager.CoordinateSystem)
                {
                    case ConfigManager.CoordinateSystems.UTM:
                        result = MeasurementsManager.LL2UTM(pos.Longitude.DecimalDegrees, pos.Latitude.DecimalDegrees);
                        break;
                    case ConfigManager.CoordinateSystems.Maidenhead:
                        result = MeasurementsManager.LL2MH(pos.Longitude.DecimalDegrees, pos.Latitude.DecimalDegrees);
                        break;
                    case ConfigManager.CoordinateSystems.SwissGrid:
                        result = MeasurementsManager.ToSwissGrid(pos.Longitude.DecimalDegrees, pos.Latitude.DecimalDegrees);
                        break;
                    default:
                        result = FormatLatitude(pos.Latitude.DecimalDegrees) + separator + FormatLongitude(pos.Longitude.DecimalDegrees);
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Same as the overload with a separator, using a single space between latitude and
        /// longitude.
        /// </summary>
        public static string FormatPosition(Position pos)
        {
            string result = "";

            if (pos != null)
            {
                switch (ConfigManager.CoordinateSystem)
                {
                    case ConfigManager.CoordinateSystems.UTM:
                        result = MeasurementsManager.LL2UTM(pos.Longitude.DecimalDegrees, pos.Latitude.DecimalDegrees);
                        break;
                    case ConfigManager.CoordinateSystems.Maidenhead:
                        result = MeasurementsManager.LL2MH(pos.Longitude.DecimalDegrees, pos.Latitude.DecimalDegrees);
                        break;
                    case ConfigManager.CoordinateSystems.SwissGrid:
                        result = MeasurementsManager.ToSwissGrid(pos.Longitude.DecimalDegrees, pos.Latitude.DecimalDegrees);
                        break;
                    default:
                        result = FormatLatitude(pos.Latitude.DecimalDegrees) + " " + FormatLongitude(pos.Longitude.DecimalDegrees);
                        break;
                }
            }
                
            return result;
        }

        /// <summary>
        /// The speed is first converted to metric when metric lengths are configured, then shown in
        /// the selected speed unit. Most units get one decimal via F1, knots are rounded to whole
        /// numbers, and an unlisted unit falls back to mph.
        /// </summary>
        public static string FormatSpeed(GeoFramework.Speed spd)
        {
            if (ConfigManager.LenghtUnit == ConfigManager.LenghtUnits.metric)
                spd = spd.ToMetricUnitType();

            switch (ConfigManager.SpeedUnit)
            {
                case ConfigManager.SpeedUnits.FeetPerSecond:
                    return String.Format("{0:F1}",spd.ToFeetPerSecond().Value) + " ft/s";

                case ConfigManager.SpeedUnits.KilometersPerHour:
                    return String.Format("{0:F1}", spd.ToKilometersPerHour().Value) + " km/h";

                case ConfigManager.SpeedUnits.KilometersPerSecond:
                    return String.Format("{0:F1}", spd.ToKilometersPerSecond().Value) + " km/s";

                case ConfigManager.SpeedUnits.Knots:
                    return Math.Round(spd.ToKnots().Value, 0) + " kts";

                case ConfigManager.SpeedUnits.MetersPerSecond:
                    return String.Format("{0:F1}", spd.ToMetersPerSecond().Value) + " m/s";

                case ConfigManager.SpeedUnits.StatuteMilesPerHour:
                    return String.Format("{0:F1}", spd.ToStatuteMilesPerHour().Value) + " mph";
                case ConfigManager.SpeedUnits.MinutesPerKilometer:
                    // Zero or negative speed returns "0 min/km" instead of dividing by zero; note
                    // it uses a different layout from the mm'm'ss's' pace string.
                    if (spd.Value > 0)
                    {
                        // Seconds per km is 1/(km/s), and dividing by 60 gives minutes. At 11
                        // km/h, km/s is 11/3600, so res = 3600/660 ≈ 5.4545 minutes. That yields
                        // "05", and the fraction 0.4545·60 ≈ 27.27 yields "27", so the result is
                        // "05m27s/km".
                        double res = 1 / (spd.ToKilometersPerSecond().Value * 60);
                        string ergmin = ((int)res).ToString();
                        if (res < 10)
                            ergmin = '0' + ergmin;
                        double tmp = (res - Math.Floor(res)) * 60;
                        string ergsek = ((int)tmp).ToString();
                        if (tmp < 10)
                            ergsek = '0' + ergsek;

                        return ergmin + 'm' + ergsek + "s/km";
                    }
                    else
                        return "0 min/km";
                case ConfigManager.SpeedUnits.MinutesPerMile:
                    if (spd.Value > 0)
                    {
                        // Minutes per mile is 60 divided by mph: at 8 mph, res = 7.5, giving "07"
                        // and 0.5·60 = 30, so the result is "07m30s/mi".
                        double res = 60 / spd.ToStatuteMilesPerHour().Value;
                        string ergmin = ((int)res).ToString();
                        if (res < 10)
                            ergmin = '0' + ergmin;
                        double tmp = (res - Math.Floor(res)) * 60;
                        string ergsek = ((int)tmp).ToString();
                        if (tmp < 10)
                            ergsek = '0' + ergsek;

                        return ergmin + 'm' + ergsek + "s/mi";
                    }
                    else
                        return "0 min/mi";
            }
            return String.Format("{0:F1}", spd.ToStatuteMilesPerHour().Value) + " mph";
        }

        /// <summary>
        /// Mirrors FormatSpeed number for number but without unit text, so the unit can be shown
        /// separately through GetSpeedUnit; the pace forms still end in "s", as in "05m27s".
        /// </summary>
        public static string FormatSpeed_nounit(GeoFramework.Speed spd)
        {
            if (ConfigManager.LenghtUnit == ConfigManager.LenghtUnits.metric)
                spd = spd.ToMetricUnitType();

            switch (ConfigManager.SpeedUnit)
            {
                case ConfigManager.SpeedUnits.FeetPerSecond:
                    return String.Format("{0:F1}", spd.ToFeetPerSecond().Value);

                case ConfigManager.SpeedUnits.KilometersPerHour:
                    return String.Format("{0:F1}", spd.ToKilometersPerHour().Value);

                case ConfigManager.SpeedUnits.KilometersPerSecond:
                    return String.Format("{0:F1}", spd.ToKilometersPerSecond().Value);

                case ConfigManager.SpeedUnits.Knots:
                    return Math.Round(spd.ToKnots().Value, 0)+"";

                case ConfigManager.SpeedUnits.MetersPerSecond:
                    return String.Format("{0:F1}", spd.ToMetersPerSecond().Value);

                case ConfigManager.SpeedUnits.StatuteMilesPerHour:
                    return String.Format("{0:F1}", spd.ToStatuteMilesPerHour().Value);

                case ConfigManager.SpeedUnits.MinutesPerKilometer:
                    if (spd.Value > 0)
                    {
                        double res = 1 / (spd.ToKilometersPerSecond().Value*60);
                        string ergmin = ((int)res).ToString();
                        if (res < 10)
                            ergmin = '0' + ergmin;
                        double tmp = (res - Math.Floor(res))*60;
                        string ergsek = ((int)tmp).ToString();
                        if (tmp < 10)
                            ergsek = '0' + ergsek;

                        return ergmin+'m'+ergsek+"s";
                    }
                    else
                        return "0 min";
                case ConfigManager.SpeedUnits.MinutesPerMile:
                    if (spd.Value > 0)
                    {
                        double res=60 / spd.ToStatuteMilesPerHour().Value;
                        string ergmin = ((int)res).ToString();
                        if (res < 10)
                            ergmin = '0' + ergmin;
                        double tmp = (res - Math.Floor(res)) * 60;
                        string ergsek = ((int)tmp).ToString();
                        if (tmp < 10)
                            ergsek = '0' + ergsek;

                        return ergmin + 'm' + ergsek + "s" ;
                    }
                    else
                        return "0 min";
            }
            return String.Format("{0:F1}", spd.ToStatuteMilesPerHour().Value);
            
        }

        /// <summary>
        /// Long names go through the translator and short ones are fixed abbreviations; an unlisted
        /// unit gives "mph", matching the fallback in FormatSpeed.
        /// </summary>
        public static string GetSpeedUnit(bool longunit)
        {
            switch (ConfigManager.SpeedUnit)
            {
                case ConfigManager.SpeedUnits.FeetPerSecond:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Feets per second");
                    else
                        return "ft/s";

                case ConfigManager.SpeedUnits.KilometersPerHour:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Kilometers per hour");
                    else
                        return "km/h";

                case ConfigManager.SpeedUnits.KilometersPerSecond:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Kilometers per second");
                    else
                        return "km/s";

                case ConfigManager.SpeedUnits.Knots:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Knots");
                    else
                        return "kts";

                case ConfigManager.SpeedUnits.MetersPerSecond:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Meters per second");
                    else
                        return "m/s";

                case ConfigManager.SpeedUnits.StatuteMilesPerHour:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Statute miles per hour");
                    else
                        return "mph";

                case ConfigManager.SpeedUnits.MinutesPerKilometer:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Minutes per kilometer");
                    else
                        return "min/km";
                case ConfigManager.SpeedUnits.MinutesPerMile:
                    if (longunit)
                        return ConfigManager.myLanguageManager.Translate("Minutes per mile");
                    else
                        return "min/mi";
            }
            return "mph";
        }

        /// <summary>
        /// Metric switches from meters to kilometers above 10000 m; nautical and statute switch
        /// above 10000 ft to NM or miles. Large values get one decimal and small ones are whole
        /// numbers, so 12345 m gives 12.3 km and 850.4 m gives 850 m. An unknown unit setting
        /// returns "".
        /// </summary>
        public static string FormatLength(GeoFramework.Distance dist, bool inclunits, bool longunits)
        {
            string metrickilometers = "";
            string statutemiles = "";
            string metricmeters = "";
            string feet = "";
            string nautmiles = "";

            if (inclunits)
            {
                metrickilometers = " km";
                if (longunits)
                    metrickilometers = " " + ConfigManager.myLanguageManager.Translate("Kilometers");

                statutemiles = " mi";
                if (longunits)
                    statutemiles = " " + ConfigManager.myLanguageManager.Translate("Miles");
                
                metricmeters = " m";
                if (longunits)
                    metricmeters = " " + ConfigManager.myLanguageManager.Translate("Meters");

                string yards = " yd";
                if (longunits)
                    yards = " " + ConfigManager.myLanguageManager.Translate("Yards");

                feet = " ft";
                if (longunits)
                    feet = " " + ConfigManager.myLanguageManager.Translate("Feet");

                nautmiles = " NM";
                if (longunits)
                    nautmiles = " " + ConfigManager.myLanguageManager.Translate("Nautical miles");
            }

            switch (ConfigManager.LenghtUnit)
            {
                case ConfigManager.LenghtUnits.metric:
                    if (dist.ToMeters().Value > 10000)
                        return Math.Round((dist.ToMeters().Value / 1000), 1) + metrickilometers;
                    else
                        return Math.Round(dist.ToMeters().Value) + metricmeters;
                case ConfigManager.LenghtUnits.nautical:
                    if (dist.ToFeet().Value > 10000)
                        return Math.Round((dist.ToNauticalMiles().Value), 1) + nautmiles;
                    else
                        return Math.Round(dist.ToFeet().Value) + feet;
                case ConfigManager.LenghtUnits.statute:
                    if (dist.ToFeet().Value > 10000)
                        return Math.Round((dist.ToStatuteMiles().Value), 1) + statutemiles;
                    else
                        return Math.Round(dist.ToFeet().Value) + feet;
            }
            return "";
        }

        

        /// <summary>
        /// Picks the unit with the same thresholds as FormatLength but returns it without a leading
        /// space; both methods must change together or the unit will stop matching the number.
        /// </summary>
        public static string FormatLength_unitonly(GeoFramework.Distance dist, bool longunits)
        {
            
            string metrickilometers = "km";
            
            if (longunits)
                metrickilometers = ConfigManager.myLanguageManager.Translate("Kilometers");

                string statutemiles = "mi";
                if (longunits)
                    statutemiles = ConfigManager.myLanguageManager.Translate("Miles");

                string metricmeters = "m";
                if (longunits)
                    metricmeters = ConfigManager.myLanguageManager.Translate("Meters");

                string yards = "yd";
                if (longunits)
                    yards = ConfigManager.myLanguageManager.Translate("Yards");

                string feet = "ft";
                if (longunits)
                    feet = ConfigManager.myLanguageManager.Translate("Feet");

                string nautmiles = "NM";
                if (longunits)
                    nautmiles = ConfigManager.myLanguageManager.Translate("Nautical miles");
            

            switch (ConfigManager.LenghtUnit)
            {
                case ConfigManager.LenghtUnits.metric:
                    if (dist.ToMeters().Value > 10000)
                        return metrickilometers;
                    else
                        return metricmeters;
                case ConfigManager.LenghtUnits.nautical:
                    if (dist.ToFeet().Value > 10000)
                        return nautmiles;
                    else
                        return feet;
                case ConfigManager.LenghtUnits.statute:
                    if (dist.ToFeet().Value > 10000)
                        return statutemiles;
                    else
                        return feet;
            }
            return "";
        }
        /// <summary>
        /// Only the Hours, Minutes and Seconds components are used, so whole days are not shown.
        /// With withMS, 3725.4 s gives "01:02:05.4", the digit after the dot being tenths of a
        /// second; without it the result is "01:02:05s".
        /// </summary>
        public static string FormatTimespan(TimeSpan dt, bool withMS)
        {
            string res = "";

            if (dt.Hours < 10)
                res = "0" + dt.Hours + ":";
            else
                res = dt.Hours + ":";

            if (dt.Minutes < 10)
                res += "0" + dt.Minutes + ":";
            else
                res += dt.Minutes + ":";

            if (withMS)
            {
                if (dt.Seconds < 10)
                    res += "0" + dt.Seconds + ".";
                else
                    res += dt.Seconds + ".";

                res += dt.Milliseconds / 100;
            }
            else
            {
                if (dt.Seconds < 10)
                    res += "0" + dt.Seconds + "s";
                else
                    res += dt.Seconds + "s";
            }
            return res;
        }

        /// <summary>
        /// Switches to the large unit above 100000 m² or 100000 ft² and then shows three decimals:
        /// 250000 m² gives 0.25 km² and 5000.6 m² gives 5001 m². An unknown unit setting returns
        /// "".
        /// </summary>
        public static string FormatArea(GeoFramework.Area area, bool inclunits, bool longunits)
        {
            string metrickilometers = "";
            string statutemiles = "";
            string metricmeters = "";
            string feet = "";
            string nautmiles = "";

            if (inclunits)
            {
                metrickilometers = " km²";
                if (longunits)
                    metrickilometers = " " + ConfigManager.myLanguageManager.Translate("Kilometers²");

                statutemiles = " mi²";
                if (longunits)
                    statutemiles = " " + ConfigManager.myLanguageManager.Translate("Miles²");

                metricmeters = " m²";
                if (longunits)
                    metricmeters = " " + ConfigManager.myLanguageManager.Translate("Meters²");

                feet = " ft²";
                if (longunits)
                    feet = " " + ConfigManager.myLanguageManager.Translate("Feet²");

                nautmiles = " NM²";
                if (longunits)
                    nautmiles = " " + ConfigManager.myLanguageManager.Translate("Nautical miles²");
            }

            switch (ConfigManager.LenghtUnit)
            {
                case ConfigManager.LenghtUnits.metric:
                    if (area.ToSquareMeters().Value > 100000)
                        return Math.Round((area.ToSquareKilometers().Value), 3) + metrickilometers;
                    else
                        return Math.Round(area.ToSquareMeters().Value) + metricmeters;
                case ConfigManager.LenghtUnits.nautical:
                    if (area.ToSquareFeet().Value > 100000)
                        return Math.Round((area.ToSquareNauticalMiles().Value), 3) + nautmiles;
                    else
                        return Math.Round(area.ToSquareFeet().Value) + feet;
                case ConfigManager.LenghtUnits.statute:
                    if (area.ToSquareFeet().Value > 100000)
                        return Math.Round((area.ToSquareStatuteMiles().Value), 3) + statutemiles;
                    else
                        return Math.Round(area.ToSquareFeet().Value) + feet;
            }
            return "";
        }

        /// <summary>
        /// Same thresholds as FormatArea; unlike FormatLength_unitonly, these labels keep their
        /// leading space.
        /// </summary>
        public static string FormatArea_unitonly(GeoFramework.Area area, bool longunits)
        {
            string metrickilometers = "";
            string statutemiles = "";
            string metricmeters = "";
            string feet = "";
            string nautmiles = "";

            
                metrickilometers = " km²";
                if (longunits)
                    metrickilometers = " " + ConfigManager.myLanguageManager.Translate("Kilometers²");

                statutemiles = " mi²";
                if (longunits)
                    statutemiles = " " + ConfigManager.myLanguageManager.Translate("Miles²");

                metricmeters = " m²";
                if (longunits)
                    metricmeters = " " + ConfigManager.myLanguageManager.Translate("Meters²");

                feet = " ft²";
                if (longunits)
                    feet = " " + ConfigManager.myLanguageManager.Translate("Feet²");

                nautmiles = " NM²";
                if (longunits)
                    nautmiles = " " + ConfigManager.myLanguageManager.Translate("Nautical miles²");
            

            switch (ConfigManager.LenghtUnit)
            {
                case ConfigManager.LenghtUnits.metric:
                    if (area.ToSquareMeters().Value > 100000)
                        return metrickilometers;
                    else
                        return metricmeters;
                case ConfigManager.LenghtUnits.nautical:
                    if (area.ToSquareFeet().Value > 100000)
                        return nautmiles;
                    else
                        return feet;
                case ConfigManager.LenghtUnits.statute:
                    if (area.ToSquareFeet().Value > 100000)
                        return statutemiles;
                    else
                        return feet;
            }
            return "";
        }

        /// <summary>
        /// Takes longitude first but passes latitude first to UTMSwiss; the text shows the Y result
        /// before the X result, both rounded to whole units, after a "y/x " prefix.
        /// </summary>
        public static string ToSwissGrid(double lon, double lat)
        {
            double out_X = 0, out_Y = 0;
                
            UTMSwiss.LL2SwissGrid(lat, lon, ref out_X, ref out_Y);
            
            return "y/x " + Math.Round(out_Y, 0) + '/' + Math.Round(out_X, 0);

        }

        /// <summary>
        /// The text is zone, hemisphere letter, then the Y result before the X result, each rounded
        /// to a whole number. 'Z' is only the initial value handed to UTMSwiss by ref.
        /// </summary>
        public static string LL2UTM(double lon, double lat)
        {
            double out_X = 0, out_Y = 0;
            int out_ZONE = 0;
            char out_HEMISPHERE = 'Z';

            UTMSwiss.LL2UTM(lat, lon, ref out_X, ref out_Y, ref out_ZONE, ref out_HEMISPHERE);

            return out_ZONE + " " + out_HEMISPHERE + " " + Math.Round(out_Y, 0) + " " + Math.Round(out_X, 0);
        }

        /// <summary>
        /// Builds a six-character locator: field letters from 'A', square digits from '0', then
        /// subsquare letters from 'A' using 24 steps per square. Trace for lon 8.3, lat 47.4:
        /// 188.3/20 = 9.415 gives 'J' and 137.4/10 = 13.74 gives 'N'. The fractions times 10 give 4
        /// and 7. The remaining 0.15·24 = 3.6 gives 'D' and 0.4·24 = 9.6 gives 'J', so the result
        /// is "JN47DJ".
        /// </summary>
        public static string LL2MH(double lo, double la)
        {
            // first get index into grid squares that covers 20x10 degrees (World->20degree squares)
            lo += 180d;
            lo /= 20;
            la += 90;
            la /= 10;

            int fieldX = (int)lo;
            int fieldY = (int)la;

            lo -= fieldX; // subtracts the normal part to keep the remaining fractial part
            la -= fieldY;

            // Calculates the first zone (10 degree squares)
            lo *= 10;
            la *= 10;

            int squareX = (int)lo;
            int squareY = (int)la;

            // create first part - 2 letters
            string first = (char)(fieldX + 65) + "" + (char)(fieldY + 65) + (char)(squareX + 48) +
                           (char)(squareY + 48);

            // then calculate for sub-squares, there will be 24x24 sub-squares
            lo -= squareX; // subtracts the already calculated part to keep the remaining fractial part
            la -= squareY;

            lo *= 24;
            la *= 24;

            fieldX = (int)lo;
            fieldY = (int)la;

            return first + "" + ((char)(fieldX + 65)) + ((char)(fieldY + 65));
        }

        /// <summary>
        /// The sign only chooses W or E; the absolute value is split into whole degrees, whole
        /// minutes and seconds. For -7.5125: degrees 7, 0.5125·60 = 30.75 gives minute 30, and
        /// 0.75·60 = 45 seconds, so the result is "07°30'45.00''W".
        /// </summary>
        public static string Longitude2DMS(double val)
        {
            string erg = "";
            string s;
            if (val < 0)
                s = "W";
            else
                s = "E";


            val = Math.Abs(val);
            double d = Math.Floor(val);
            val = (val - d) * 60;
            double m = Math.Floor(val);
            double sek = (val - m) * 60;

            erg = ConvertToTwoLength(d) + '°' + ConvertToTwoLength(m) + '\'' + ConvertToFourLength(sek)+"''"+s;

            // Replacing commas makes the output use a dot even when the current culture formats
            // decimals with a comma.
            return erg.Replace(',','.');
        }

        /// <summary>
        /// Keeps the minutes fractional instead of splitting off seconds: -7.5125 gives
        /// "07°30.750000'W". Minutes below 10 are not zero-padded, for example "5.2500000".
        /// </summary>
        public static string Longitude2DM(double val)
        {
            string erg = "";
            string s;
            if (val < 0)
                s = "W";
            else
                s = "E";
            
            val = Math.Abs(val);
            double d = Math.Floor(val);
            val = (val - d) * 60;
            double m =val;
            

            erg =ConvertToTwoLength(d) + '°' + ConvertToEightLength(m) + '\'' + s;
            
            return erg.Replace(',', '.');
        }

        /// <summary>
        /// Same split as Longitude2DMS with S for negative and N otherwise: 47.4 gives
        /// "47°24'00.00''N".
        /// </summary>
        public static string Latitude2DMS(double val)
        {
            string erg="";
            string s;
            if (val < 0)
                s = "S";
            else
                s = "N";

            
            val = Math.Abs(val);
            double d = Math.Floor(val);
            val = (val - d) * 60;
            double m = Math.Floor(val);
            double sek = (val-m) * 60;

            erg = ConvertToTwoLength(d) + '°' + ConvertToTwoLength(m) + '\'' + ConvertToFourLength(sek) + "''" + s;

            return erg.Replace(',', '.');
        }

        /// <summary>
        /// Same as Longitude2DM with S/N: 47.4 gives "47°24.000000'N".
        /// </summary>
        public static string Latitude2DM(double val)
        {
            string erg = "";
            string s;
            if (val < 0)
                s = "S";
            else
                s = "N";


            val = Math.Abs(val);
            double d = Math.Floor(val);
            val = (val - d) * 60;
            double m = val;

            erg =ConvertToTwoLength(d) + '°' + ConvertToEightLength(m) + '\'' + s;
            
            return erg.Replace(',', '.');
        }

        /// <summary>
        /// Pads only values below 10 and keeps any fraction; the callers pass floored degrees or
        /// minutes, and 100 or more stays three digits.
        /// </summary>
        private static string ConvertToTwoLength(double val)
        {
            if (val < 10)
                return '0'+val.ToString();
            else
                return val.ToString();
        }

        /// <summary>
        /// The "00" prefix guarantees two digits before the dot, and the result is those two
        /// digits, the dot and two decimals. For 5.7 the string is "005.70000000000", the dot is at
        /// 3, and Substring(1, 5) gives "05.70".
        /// </summary>
        private static string ConvertToFourLength(double val)
        {
            val = Math.Round(val,2);

            string res = "00" + val + "0000000000";
            res = res.Replace(',', '.');

            // A whole number such as 45 prints without a dot, so the string is rebuilt with an
            // explicit ".": "0045.0000000000" then yields "45.00".
            if (res.IndexOf('.') == -1)
            {
                res = "00" + val + ".0000000000";
            }

            res = res.Substring(res.IndexOf('.') - 2, 5);

            return res;
        }

        /// <summary>
        /// Rounds to six places, pads with zeros and keeps the first nine characters, counting sign
        /// and integer digits. So 30.75 gives "30.750000", 47.4 gives "47.400000", and -122.5 gives
        /// "-122.5000" with fewer decimals.
        /// </summary>
        private static string ConvertToEightLength(double val)
        {
            val = Math.Round(val,6);

            string res = "" + val + "0000000000";
            res = res.Replace(',', '.');

            if (res.IndexOf('.') == -1)
            {
                res = "" + val + ".0000000000";
            }

            res = res.Substring(0, 9);

            return res;
        }


        /// <summary>
        /// Spherical law of cosines: c is the dot product of the two points' unit vectors, which is
        /// the cosine of the angle between them. Multiplying the arc by R, in meters, gives meters.
        /// Two equator points 1° apart give about 0.0174533 rad · 6378388 ≈ 111324 m. Any exception
        /// yields -1.0.
        /// </summary>
        public static double CalculateDistance2D(double lat1, double long1, double lat2, double long2)
        {
            try
            {
               
                // Identical points return 0 directly. Rounding can push the Acos argument just
                // above 1, so it is kept within [-1, 1] before Math.Acos is called.
                if ((lat1 == lat2) && (long1 == long2))
                    return 0;

                // Degrees to radians; the trig functions below expect radians.
                lat1 = lat1 * (System.Math.PI / 180);
                lat2 = lat2 * (System.Math.PI / 180);
                long1 = long1 * (System.Math.PI / 180);
                long2 = long2 * (System.Math.PI / 180);

                double R = 6378388.0;
                
                double c = System.Math.Cos(lat1) * System.Math.Cos(long1) * System.Math.Cos(lat2) * System.Math.Cos(long2) + System.Math.Cos(lat1) * System.Math.Sin(long1) * System.Math.Cos(lat2) * System.Math.Sin(long2) + System.Math.Sin(lat1) * System.Math.Sin(lat2);
                double d = System.Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, c))) * R;

                return d;
            }
            catch (Exception ex)
				{
                    return -1.0;
                }
            
        }


        /// <summary>
        /// Treats the surface distance and the altitude difference as the legs of a right triangle:
        /// 300 m apart with a 400 m climb gives 500 m. The altitudes must be in the same unit as
        /// the 2D result.
        /// </summary>
        public static double CalculateDistance3D(double lat1, double long1, double alt1,double lat2, double long2, double alt2)
        { 
            try
            {
                double diffalt = Math.Abs(alt1 - alt2);

                double distance2d = CalculateDistance2D(lat1, long1, lat2, long2);

                double distance3d = Math.Sqrt(distance2d * distance2d + (diffalt * diffalt));

                return distance3d;
            }
            catch (Exception ex)
            {
                return -1.0;
            }
            
        }

    }


}
