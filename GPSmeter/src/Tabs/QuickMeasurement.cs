/*
 * Runs a one-off GPS measurement panel. The constructor loads the button images, zeroes the
 * display through Reset and leaves only start and reset usable. The start/stop button starts the
 * shared one-time measurement held by MeasurementsManager, but only with a 3D fix, or stops it,
 * and enables the pause button only while running. A form timer, switched on and off with the
 * control's Enabled state, copies track, beeline, altitude and speed figures from that measurement
 * into the fields and labels on each tick. Pause lives entirely in this control: while it is set,
 * ticks only show a paused status and the start and reset buttons are disabled.
 */
using System;
using System.Windows.Forms;

using DorsaVia.GPS;
using GeoFramework;
using DorsaVia;
using GPSmeter.Core;

namespace GPSmeter.Tabs
{
    /// <summary>
    /// Schnellmessung: Labels
    /// </summary>
    public partial class QuickMeasurement : UserControl
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public QuickMeasurement()
        {
            // Controls must exist before the image assignments and Reset below touch them.
            InitializeComponent();

            // Each button gets a normal and a disabled image, so that the Enabled changes made
            // later are visible on screen.
            BTN_action.BackgroundImage = GraphicsManager.GetImage("BI_start.png");
            BTN_action.DisabledBackgroundImage = GraphicsManager.GetImage("BI_start_D.png");

            BTN_pause.BackgroundImage = GraphicsManager.GetImage("BI_pause.png");
            BTN_pause.DisabledBackgroundImage = GraphicsManager.GetImage("BI_pause_D.png");

            BTN_reset.BackgroundImage = GraphicsManager.GetImage("BI_reset.png");
            BTN_reset.DisabledBackgroundImage = GraphicsManager.GetImage("BI_reset_D.png");

            // Reset also calls ResetOTM, so constructing this control clears the shared one-time
            // measurement.
            Reset();

            // Going through the property rather than the field enables the start and reset
            // buttons; Reset only clears the field.
            Pause = false;

            LBL_status.Text = ConfigManager.myLanguageManager.Translate("Stopped") + ".";

            // Pause stays unavailable until a measurement is started with a GPS fix.
            BTN_pause.Enabled = false;

            // The hint blocks construction until it is dismissed, and it appears every time this
            // control is created.
            MessageBox.Show(ConfigManager.myLanguageManager.Translate("One-time measurements are for one single short measurement only. One-time measurements are neither saved nor added to database."), ConfigManager.myLanguageManager.Translate("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        #region Daten

        /// <summary>
        /// strecke
        /// </summary>
        private double track;

        /// <summary>
        /// luftlinie
        /// </summary>
        private double beeline;

        /// <summary>
        /// differenz höhe
        /// </summary>
        private double diffh;

        /// <summary>
        /// max höhe
        /// </summary>
        private double maxalt;

        /// <summary>
        /// min höhe
        /// </summary>
        private double minalt;

        /// <summary>
        /// max geschw
        /// </summary>
        private double topspeed;

        /// <summary>
        /// pause
        /// </summary>
        private bool pause;

        #endregion

        #region Timer

        /// <summary>
        /// enable timer when control is enabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QuickMeasurement_EnabledChanged(object sender, EventArgs e)
        {
            // Nothing else here switches the timer, so labels update only while the control is
            // enabled, and disabling the control stops all refreshing.
            myTimer.Enabled = this.Enabled;
        }

        /// <summary>
        /// Reset
        /// </summary>
        private void Reset()
        {
            // reset OTM
            GPSmeter.Core.MeasurementsManager.ResetOTM();

            // zero data
            track = 0.0;
            beeline = 0.0;
            diffh = 0.0;
            maxalt = 0.0;
            minalt = 0.0;
            topspeed = 0.0;
            // This clears the pause field directly without touching the button states; callers
            // that need the buttons re-enabled set Pause instead, as the reset handler does.
            pause = false;

            // display it
            LBL_track_text.Text = ConfigManager.myLanguageManager.Translate("Track") + " [" + MeasurementsManager.FormatLength_unitonly(new Distance(track, DistanceUnit.Meters), false) + "]";
            // Values are held in meters, and the unit-only call builds the bracketed caption unit
            // from the same Distance the value is formatted from, so caption and figure agree.
            LBL_strecke.Text = MeasurementsManager.FormatLength(new Distance(track, DistanceUnit.Meters), false, false);

            LBL_beeline_text.Text = ConfigManager.myLanguageManager.Translate("Beeline") + " [" + MeasurementsManager.FormatLength_unitonly(new Distance(beeline, DistanceUnit.Meters), false) + "]";
            LBL_beeline.Text = MeasurementsManager.FormatLength(new Distance(beeline, DistanceUnit.Meters), false, false);

            LBL_diffh_text.Text = ConfigManager.myLanguageManager.Translate("Altitude diff.") + " [" + MeasurementsManager.FormatLength_unitonly(new Distance(beeline, DistanceUnit.Meters), false) + "]";
            LBL_diffh.Text = MeasurementsManager.FormatLength(new Distance(beeline, DistanceUnit.Meters), false, false);

            LBL_maxalt.Text = MeasurementsManager.FormatLength(new Distance(maxalt, DistanceUnit.Meters), true, false) + " (" + ConfigManager.myLanguageManager.Translate("max") + ")";
            LBL_minalt.Text = MeasurementsManager.FormatLength(new Distance(minalt, DistanceUnit.Meters), true, false) + " (" + ConfigManager.myLanguageManager.Translate("min") + ")";

            LBL_topspeed.Text = MeasurementsManager.FormatSpeed(new Speed(topspeed, SpeedUnit.MetersPerSecond)) + " (" + ConfigManager.myLanguageManager.Translate("max") + ")";

            LBL_curpos_text.Text = ConfigManager.myLanguageManager.Translate("Current position");
            // Positions show a dash until a tick with recorded points or a 3D fix replaces them.
            LBL_curpos.Text = "-";
            LBL_startpos.Text = "-";
            LBL_startpos_text.Text = ConfigManager.myLanguageManager.Translate("Starting position");
            LBL_curpos_alt.Text = "-";
            LBL_startpos_alt.Text = "-";

            // The zero time is formatted with the measurement's own millisecond setting, so it
            // matches the running display; this reads OneTimeMeasurement, so that object is
            // expected to exist whenever Reset runs.
            LBL_messzeit.Text = MeasurementsManager.FormatTimespan(new TimeSpan(0, 0, 0), MeasurementsManager.OneTimeMeasurement.UseMilisecondsInterval);
            LBL_messpunkte.Text = "0 " + ConfigManager.myLanguageManager.Translate("Points");
        }

        /// <summary>
        /// Timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            // Any exception thrown during a tick is discarded, so a tick that fails partway leaves
            // earlier labels updated and later ones unchanged until the next tick.
            try
            {
                // While paused, the tick returns before reading the measurement, so every figure
                // stays frozen at its last value and only the status text changes.
                if (pause)
                {
                    // only pausing
                    LBL_status.Text = ConfigManager.myLanguageManager.Translate("Paused") + ".";

                    return;
                }

                // measurement available?
                if (MeasurementsManager.OneTimeMeasurement != null)
                {
                    // main path
                    track = MeasurementsManager.OneTimeMeasurement.Distance.ToMeters().Value;
                    // All figures are copied into fields in base units (meters, meters per second)
                    // before formatting, so the display code below only deals with one unit.
                    beeline = MeasurementsManager.OneTimeMeasurement.BeelineDistance.ToMeters().Value;
                    diffh = MeasurementsManager.OneTimeMeasurement.DistanceAltitude.ToMeters().Value;
                    topspeed = MeasurementsManager.OneTimeMeasurement.MaximumSpeed.ToMetersPerSecond().Value;
                    maxalt = MeasurementsManager.OneTimeMeasurement.MaximumAltitude.ToMeters().Value;
                    minalt = MeasurementsManager.OneTimeMeasurement.MinimumAltitude.ToMeters().Value;

                    // The point count is refreshed even at zero points, so the counter reads 0 as
                    // soon as a measurement object exists.
                    LBL_messpunkte.Text = MeasurementsManager.OneTimeMeasurement.Count + " " + ConfigManager.myLanguageManager.Translate("Points");

                    // some data entered
                    if (MeasurementsManager.OneTimeMeasurement.Count > 0)
                    {
                        // The figures below are shown only once at least one point is recorded,
                        // because the start coordinate and start altitude are read from First.
                        LBL_track_text.Text = ConfigManager.myLanguageManager.Translate("Track") + " [" + MeasurementsManager.FormatLength_unitonly(new Distance(track, DistanceUnit.Meters), false) + "]";
                        LBL_strecke.Text = MeasurementsManager.FormatLength(new Distance(track, DistanceUnit.Meters), false, false);

                        LBL_beeline_text.Text = ConfigManager.myLanguageManager.Translate("Beeline") + " [" + MeasurementsManager.FormatLength_unitonly(new Distance(beeline, DistanceUnit.Meters), false) + "]";
                        LBL_beeline.Text = MeasurementsManager.FormatLength(new Distance(beeline, DistanceUnit.Meters), false, false);

                        // maximum altitude
                        LBL_maxalt.Text = MeasurementsManager.FormatLength(new Distance(maxalt, DistanceUnit.Meters), true, false) + " (max)";
                        LBL_minalt.Text = MeasurementsManager.FormatLength(new Distance(minalt, DistanceUnit.Meters), true, false) + " (min)";

                        // top speed
                        LBL_topspeed.Text = MeasurementsManager.FormatSpeed(new Speed(topspeed, SpeedUnit.MetersPerSecond)) + " (max)";

                        // Höhendifferenz
                        LBL_diffh_text.Text = ConfigManager.myLanguageManager.Translate("Altitude diff.") + " [" + MeasurementsManager.FormatLength_unitonly(new Distance(diffh, DistanceUnit.Meters), false) + "]";
                        LBL_diffh.Text = MeasurementsManager.FormatLength(new Distance(diffh, DistanceUnit.Meters), false, false);

                        // Startkoordinate
                        LBL_startpos.Text = MeasurementsManager.FormatPosition(MeasurementsManager.OneTimeMeasurement.First);
                        LBL_startpos_text.Text = ConfigManager.myLanguageManager.Translate("Starting position");
                        // Start altitude comes from the first recorded point, while the current
                        // altitude below comes from the receiver.
                        LBL_startpos_alt.Text = MeasurementsManager.FormatLength(MeasurementsManager.OneTimeMeasurement.First.Altitude, true, false);
                    }

                    // read current coordinate
                    if (GPSinterface.GotFix3D)
                    {
                        // Current position updates only with a 3D fix; without one, these labels
                        // keep their previous text, for example the dashes set by Reset.
                        LBL_curpos_text.Text = ConfigManager.myLanguageManager.Translate("Current position");
                        LBL_curpos.Text = MeasurementsManager.FormatPosition(GPSinterface.CurrentPosition);
                        LBL_curpos_alt.Text = MeasurementsManager.FormatLength(GPSinterface.CurrentAltitude, true, false);
                    }

                    // measuring time
                    LBL_messzeit.Text = MeasurementsManager.FormatTimespan(MeasurementsManager.OneTimeMeasurement.MeteringTime, MeasurementsManager.OneTimeMeasurement.UseMilisecondsInterval);

                    // The status comes from the measurement itself, so on the next unpaused tick
                    // it replaces the Stopped text set by the start/stop button.
                    LBL_status.Text = MeasurementsManager.OneTimeMeasurement.StatusString + ".";
                }
                else
                {
                    // display status
                    LBL_status.Text = "";
                }
            }
            catch (Exception) { }
        }

        #endregion Timer

        #region Start / Stop

        /// <summary>
        /// Start + stop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_action_Click(object sender, EventArgs e)
        {
            // status of measurement
            if (MeasurementsManager.OneTimeMeasurement.Status != Measurement.MeasurementStatus.Running)
            {
                // gps have location?
                if (GPSinterface.GotFix3D)
                {
                    // start new measurement
                    Reset();
                    // Reset runs first so that ResetOTM clears the old data and the fields and
                    // labels start from zero before StartOTM begins recording.
                    MeasurementsManager.StartOTM();

                    // allow pausing
                    BTN_pause.Enabled = true;
                }
                else
                {
                    // inform that is not possible without current location
                    MessageBox.Show(ConfigManager.myLanguageManager.Translate("No GPS fix! A GPS fix is required for starting measurements."), ConfigManager.myLanguageManager.Translate("No GPS fix"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                // stop
                MeasurementsManager.StopOTM();

                // disable pausing
                BTN_pause.Enabled = false;

                // Stopping does not clear any values; the last figures stay visible until a reset
                // or a new start.
                LBL_status.Text = ConfigManager.myLanguageManager.Translate("Stopped") + ".";
            }
        }

        #endregion

        #region Pause measurement

        /// <summary>
        /// Pause property
        /// </summary>
        private bool Pause
        {
            get { return pause; }
            set
            {
                // Example: starting from false, one click sets true and disables start and reset,
                // so a paused measurement can be neither stopped nor cleared; a second click sets
                // false and enables both again.
                pause = value;

                // set (Dis)Allow resume
                if (pause)
                {
                    // paused
                    BTN_action.Enabled = false;

                    BTN_reset.Enabled = false;
                }
                else
                {
                    // not paused
                    BTN_action.Enabled = true;

                    BTN_reset.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Pause
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_pause_Click(object sender, EventArgs e)
        {
            // The pause button is enabled only between a successful start and a stop, so this
            // toggle is reachable only during a running measurement.
            Pause = !Pause;
        }

        #endregion

        #region Reset

        /// <summary>
        /// Reset
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BTN_reset_Click(object sender, EventArgs e)
        {
            // abfrage
            DialogResult d = MessageBox.Show(ConfigManager.myLanguageManager.Translate("Do you really want to reset this measurement? This will zero all values!"), ConfigManager.myLanguageManager.Translate("Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            // The dialog defaults to No (Button2), so only an explicit Yes clears the data.
            if (d == DialogResult.Yes)
            {
                // Unpausing first re-enables start and reset, and Reset then zeroes both the
                // shared measurement and the labels; the pause button's own enabled state is left
                // as it was.
                Pause = false;

                Reset();
            }
        }

        #endregion reset

        private void LBL_messzeit_ParentChanged(object sender, EventArgs e)
        {

        }
    }
}
