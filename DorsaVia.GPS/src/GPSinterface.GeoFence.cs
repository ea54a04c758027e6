/*
 * Watches the current GPS fix against a circle or polygon fence on a background thread and raises
 * alarms when the position is outside. SetFence picks the mode and stores the shape. Start
 * launches Runner, which every 500 ms reads GPSinterface, decides Inside, Outside or Unknown,
 * drives the alarm threads and raises PositionStateChanged only when the state changes. The alarm
 * flags and threads are static, so all instances share one vibrate loop and one sound loop. Stop
 * only clears a flag; the loop ends on its next pass and switches the alarms off.
 */
namespace DorsaVia.GPS
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using GeoFramework;
    using OpenNETCF.WindowsCE;
    using OpenNETCF.WindowsCE.Notification;

    public class GeoFence
    {
        private GeoFence.PositionStateChangeHandler positionStateChanged;
        private Thread t_runner;
        private static Thread t_vibrate;
        private static Thread t_warning;

        public GeoFence()
        {            
        }

        #region Properties

        public FenceModes CurrentFenceMode
        {
            get
            {
                return fenceMode;
            }
        }

        public PositionStates CurrentPositionState
        {
            get
            {
                return posStat;
            }
        }

        /// <summary>
        /// Subscription changes lock the instance; Runner invokes the delegate on its own thread,
        /// so handlers run on the fence thread, not the subscriber's.
        /// </summary>
        public event PositionStateChangeHandler PositionStateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                positionStateChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                positionStateChanged -= value;
            }
        }

        public bool AlarmVibrateEnabled
        {
            get
            {
                return vibrate;
            }
            set
            {
                vibrate = value;
            }
        }

        public bool AlarmSoundEnabled
        {
            get
            {
                return alarmSound;
            }
            set
            {
                alarmSound = value;
            }
        }

        public GeographicRectangle CurrentGeographicRectangle
        {
            get
            {
                return currentGeographicRectangle;
            }
        }

        public PositionCollection CurrentPositionCollection
        {
            get
            {
                return currentPositionCollection;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Needs at least three vertices. With null or fewer, the collection is cleared and the
        /// rectangle emptied, but the mode still becomes custom, so Runner then reports every fixed
        /// position as Outside because the polygon branch is skipped.
        /// </summary>
        public void SetFence(PositionCollection positionCollection)
        {
            if (positionCollection != null && positionCollection.Count > 2)
            {
                currentPositionCollection = positionCollection;
                myPolygon = new List<PointD>();
                // -1 marks a bound as unset; the first vertex seeds all four bounds and the
                // comparisons below widen them.
                double minLat = -1;
                double minLon = -1;
                double maxLat = -1;
                double maxLon = -1;

                for (int i = 0; i < currentPositionCollection.Count; i++)
                {
                    PointD pp = new PointD(currentPositionCollection[i].ToCartesianPoint().X.ToMeters().Value,
                        currentPositionCollection[i].ToCartesianPoint().Y.ToMeters().Value);
                    myPolygon.Add(pp);

                    if (minLat == -1) minLat = currentPositionCollection[i].Latitude.DecimalDegrees;
                    if (minLon == -1) minLon = currentPositionCollection[i].Longitude.DecimalDegrees;
                    if (maxLat == -1) maxLat = currentPositionCollection[i].Latitude.DecimalDegrees;
                    if (maxLon == -1) maxLon = currentPositionCollection[i].Longitude.DecimalDegrees;

                    if (currentPositionCollection[i].Latitude.DecimalDegrees < minLat) minLat = currentPositionCollection[i].Latitude.DecimalDegrees;
                    if (currentPositionCollection[i].Latitude.DecimalDegrees > maxLat) maxLat = currentPositionCollection[i].Latitude.DecimalDegrees;
                    if (currentPositionCollection[i].Longitude.DecimalDegrees < minLon) minLon = currentPositionCollection[i].Longitude.DecimalDegrees;
                    if (currentPositionCollection[i].Longitude.DecimalDegrees > maxLon) maxLon = currentPositionCollection[i].Longitude.DecimalDegrees;
                }
                // The box runs from its north-west corner (max latitude, min longitude) to its
                // south-east corner (min latitude, max longitude); Runner uses it as a cheap
                // pre-check before the polygon test.
                currentGeographicRectangle = new GeographicRectangle(new Position(new Latitude(maxLat), new Longitude(minLon)), new Position(new Latitude(minLat), new Longitude(maxLon)));                
            } 
            else
            {
                currentPositionCollection = null;
                currentGeographicRectangle = GeographicRectangle.Empty;                
            }
            fenceMode = FenceModes.custom;            
        }

        public Position CurrentCenter
        {
            get
            {
                return center;
            }
        }

        public Distance CurrentRadius
        {
            get
            {
                return radius;
            }
        }

        public void SetFence(Position centerPosition, Distance radius)
        {
            center = centerPosition;
            this.radius = radius;
            fenceMode = FenceModes.circular;
        }


        /// <summary>
        /// Winding-number test by quadrants: each vertex falls in quadrant 0 to 3 around the point
        /// (0 lower-left, 1 lower-right, 2 upper-right, 3 upper-left, with ties counted as lower or
        /// left), and each step between vertices adds quarter turns. Returns 1 for one winding in
        /// either direction, -1 for none, 0 when the point lies on an edge crossing, else the raw
        /// count; coordinates are truncated to whole meters.
        /// </summary>
        private int IsInside(Position position)
        {
            int px = (int)position.ToCartesianPoint().X.ToMeters().Value;
            int py = (int)position.ToCartesianPoint().Y.ToMeters().Value;
            int i,
              cross = 0,
              d1,
              d2,
              v1,
              v2,
              xinters;

            if (myPolygon.Count == 0)
                return -1;

            // Starting from the last vertex makes the first step the closing edge from the last
            // vertex back to the first.
            v1 = (int)myPolygon[myPolygon.Count - 1].X;
            v2 = (int)myPolygon[myPolygon.Count - 1].Y;
            if (v2 <= py)
                if (v1 <= px)
                    d1 = 0;
                else
                    d1 = 1;
            else
                if (v1 <= px)
                    d1 = 3;
                else
                    d1 = 2;
            for (i = 0; i < myPolygon.Count; i++)
            {
                int x = (int)myPolygon[i].X;
                int y = (int)myPolygon[i].Y;
                if (y <= py)
                    if (x <= px)
                        d2 = 0;
                    else
                        d2 = 1;
                else
                    if (x <= px)
                        d2 = 3;
                    else
                        d2 = 2;
                // (d2 - d1) & 3 is the quadrant change modulo 4: 1 is a counterclockwise quarter
                // turn, 3 a clockwise one, and 2 a jump across that needs the edge crossing to set
                // its sign. Example: point (0,0) and square (-1,-1),(1,-1),(1,1),(-1,1) give
                // quadrants 0,1,2,3; with d1 starting at 3, four steps of 1 make cross 4, so the
                // result is 1.
                switch ((d2 - d1) & 3)
                {
                    case 0:
                        break;
                    case 1:
                        cross++;
                        break;
                    case 3:
                        cross--;
                        break;
                    default:
                        // Opposite quadrants lie on different sides of py, so y never equals v2
                        // here and the division is defined; xinters is where the edge crosses row
                        // py, and the comparison below uses that side plus the edge direction to
                        // pick a half turn either way.
                        xinters = ((x - v1) * (py - v2) / (y - v2)) + v1;
                        if (px == xinters)
                            return 0;

                        if ((px > xinters) == (y > v2))
                            cross -= 2;
                        else
                            cross += 2;
                        break;
                }
                v1 = x;
                v2 = y;
                d1 = d2;
            }

            // A single full turn sums to 4 or -4, depending on vertex order; any other multiple of
            // four is returned as is, and a count that is not a multiple of four throws.
            switch (cross)
            {
                case 4:
                case -4:
                    return 1;
                case 0:
                    return -1;
                default:
                    if ((cross & 3) == 0)
                        return cross;
                    throw new Exception();
            }
        }


        private bool b_runner = false;

        public bool IsRunning
        {
            get
            {
                return b_runner;
            }
        }
        
        public void Start()
        {
            if (!b_runner)
            {
                b_runner = true;
                t_runner = new Thread(new ThreadStart(Runner));
                t_runner.IsBackground = true;
                t_runner.Start();
            }
        }

        /// <summary>
        /// Runner sees the cleared flag within one 500 ms sleep, leaves its loop and turns the
        /// alarms off; posStat keeps its last value.
        /// </summary>
        public void Stop()
        {
            b_runner = false;
        }

        private void TurnAllAlarmsOff()
        {
            VibrateOff();
            WarningSoundOff();
        }        

        private void Runner()
        {
            while (b_runner)
            {
                // Resets the system idle timer on each pass, keeping the device from idling while
                // the fence is watched.
                PowerManagement.ResetSystemIdleTimer();
                if (GPSinterface.GotFix2D)
                {
                    bool isOut = true;
                    switch (fenceMode)
                    {
                        case FenceModes.circular:
                            if (center.DistanceTo(GPSinterface.CurrentPosition) <= radius)
                                isOut = false;
                            break;
                        case FenceModes.custom:
                            // The position counts as inside only when it lies in the bounding box
                            // and IsInside returns exactly 1; a point on an edge or a multiple
                            // winding counts as outside.
                            if (CurrentPositionCollection != null)
                            {
                                if (CurrentGeographicRectangle.IsOverlapping(GPSinterface.CurrentPosition))
                                {
                                    int res = IsInside(GPSinterface.CurrentPosition);
                                    if (res == 1)
                                        isOut = false;
                                }
                            }
                            break;
                        default:
                            isOut = false;
                            posStat = PositionStates.Unknown;
                            break;
                    }

                    // oldStatus is read after the switch, so the event fires only on a real
                    // change, including the first Inside or Outside after Unknown.
                    PositionStates oldStatus = posStat;
                    if (isOut)
                    {
                        posStat = PositionStates.Outside;
                        if (AlarmVibrateEnabled)
                            VibrateOn();
                        else
                            VibrateOff();

                        if (AlarmSoundEnabled)
                            WarningSoundOn();
                        else
                            WarningSoundOff();
                    } 
                    else
                    {
                        posStat = PositionStates.Inside;
                        TurnAllAlarmsOff();
                    }

                    if (oldStatus != posStat)
                    {
                        if (positionStateChanged != null)
                            positionStateChanged(posStat);
                    }
                }
                else
                {
                    // Losing the 2D fix sets Unknown and silences the alarms without raising
                    // PositionStateChanged.
                    posStat = PositionStates.Unknown;
                    TurnAllAlarmsOff();
                }
                Thread.Sleep(500);                
            }
            TurnAllAlarmsOff();
        }

        /// <summary>
        /// Before any SetFence the fence is a 1000 m circle around a random center, so starting
        /// early tests against that circle.
        /// </summary>
        private FenceModes fenceMode = FenceModes.circular;
        private PositionStates posStat = PositionStates.Unknown;
        private bool vibrate = false;
        private static bool b_vibrate = false;
        private bool alarmSound = false;
        private static bool warning = false;

        private GeographicRectangle currentGeographicRectangle = GeographicRectangle.Empty;
        private PositionCollection currentPositionCollection = null;

        private Position center = Position.Random();
        private Distance radius = Distance.FromMeters(1000);
        private List<PointD> myPolygon = null;

        #endregion Methods
        #region Nested Types

        public enum FenceModes
        {
            circular = 0,
            custom = 1
        }

        public delegate void PositionStateChangeHandler(PositionStates newState);

        public enum PositionStates
        {
            Inside,
            Outside,
            Unknown
        }
        #endregion

        #region Alarms

        private static void VibrateOn()
        {
            if (!b_vibrate)
            {
                b_vibrate = true;
                t_vibrate = new Thread(new ThreadStart(VibrateRunner));
                t_vibrate.IsBackground = true;
                t_vibrate.Start();                                
            }
        }

        private static void VibrateOff()
        {
            b_vibrate = false;                        
        }

        /// <summary>
        /// Pulses LED index 1 on for 100 ms and off for 900 ms, once per second, and leaves it off
        /// when the flag clears; if the device reports fewer than two LEDs, the thread ends at
        /// once.
        /// </summary>
        private static void VibrateRunner()
        {
            Led l = new Led();
            if (l.Count > 1)
            {
                while (b_vibrate)
                {
                    l.SetLedStatus(1, Led.LedState.On);
                    Thread.Sleep(100);
                    l.SetLedStatus(1, Led.LedState.Off);
                    Thread.Sleep(900);
                }
                l.SetLedStatus(1, Led.LedState.Off);
            }            
        }

        private static void WarningSoundOn()
        {
            if (!warning)
            {
                warning = true;
                t_warning = new Thread(new ThreadStart(WarningRunner));
                t_warning.IsBackground = true;
                t_warning.Start();
            }
        }

        private static void WarningSoundOff()
        {
            warning = false;
        }

        /// <summary>
        /// Plays the embedded alarm and waits 4 s after each Play call while warning stays set; the
        /// stream is closed once the loop ends.
        /// </summary>
        private static void WarningRunner()
        {            
            System.IO.MemoryStream ms = new System.IO.MemoryStream(GeoFence_Resources.Alarm_Beeps);
            DorsaVia.Sound so = new Sound(ms);
            
            while (warning)
            {
                so.Play();
                Thread.Sleep(4000);                
            }
            ms.Close();
        }
        #endregion
    }
}
