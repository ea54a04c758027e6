/*
 * Draws a time-series graph of speed or altitude for the current measurement, mapping each point's
 * timestamp to X and its value to Y. A one-second timer watches the measurement for a new
 * recording or newly added points and, once InvalidateCounter reaches InvalidateDelay, calls
 * RecalculateValues. RecalculateValues picks the visible index range, finds the extremes, builds a
 * padded Y scale, samples the points into pointsToDraw and renders labels and the line into the
 * cached bitmap offi through DrawImage. OnPaint copies offi into a fresh frame, adds the live
 * current-value line, the info box for the point nearest the pointer and a one-shot status
 * message, then copies that frame to the screen. Zoom and scroll methods only change zoomedValue
 * or startID and call RecalculateIDs, so the bitmap catches up on a later timer tick.
 */
namespace GPSmeter.Controls
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    using GeoFramework;

    using GPSmeter.Core;
    using DorsaVia.GPS;

    /// <summary>
    /// Summary description for ProgressGraphic_CTRL.
    /// </summary>
    public class ProgressGraphic_CTRL : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Designer container; Dispose checks it for null before releasing the cached bitmap offi
        /// together with it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Selects which quantity GetValue, GetFormattedValue, CurrentValue and
        /// FormattedCurrentValue read; Switch toggles between the two members.
        /// </summary>
        public enum DisplayMode { Speed, Altitude };

        #region Constructors, Dispose etc.

        /// <summary>
        /// The timer built here stays stopped until EnabledChanged copies the control's Enabled
        /// flag onto it.
        /// </summary>
        public ProgressGraphic_CTRL()
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The cached bitmap is released only on the disposing path, while the timer is
            // disposed on both paths before the base class runs.
            if (disposing)
            {
                if (components != null) 
                {
                    if (offi != null)
                    {
                        offi.Dispose();
                        offi = null;
                    }
                    components.Dispose();
                }
            }
            myTimer.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Class variables

        /// <summary>
        /// Upper limit for zoomedValue; zooming doubles through 1, 2, 4, 8, 16, 32 and 64, so at
        /// the deepest level ZoomRange is Count / 64.
        /// </summary>
        private const int maxZoomedValue = 64;

        private DisplayMode myMode = DisplayMode.Speed;

        /// <summary>
        /// Ticks every 1000 ms (set in InitializeComponent) and drives all recalculation through
        /// myTimer_Tick.
        /// </summary>
        private Timer myTimer;

        /// <summary>
        /// maxY and minY hold the largest and smallest values in the visible range, while minvalue
        /// and maxvalue are the padded scale bounds derived from them.
        /// </summary>
        private double maxY;
        private double minY;
        private double minvalue;
        private double maxvalue;
        /// <summary>
        /// Height of the padded scale (maxvalue - minvalue); GetY divides by it, so
        /// RecalculateValues never leaves it at zero.
        /// </summary>
        private double dminmaxY;

        /// <summary>
        /// Indices of the points holding maxY and minY, not pixel positions; DrawImage turns them
        /// into positions through GetX.
        /// </summary>
        private int maxX;
        private int minX;

        /// <summary>
        /// Inclusive range of measurement indices currently shown, kept inside 0..Count-1 by
        /// RecalculateIDs.
        /// </summary>
        private int startID;
        private int endID;

        /// <summary>
        /// Timestamps of the points at startID and endID; GetX and GetReverseX map linearly between
        /// this interval and 0..Width.
        /// </summary>
        private DateTime startDT;
        private DateTime endDT;

        /// <summary>
        /// Span between startDT and endDT, printed in brackets at the top centre of the graph.
        /// </summary>
        private TimeSpan tsToDisplay = new TimeSpan(0, 0, 1);
        /// <summary>
        /// Set to the first point's timestamp by the timer while no bitmap exists yet.
        /// </summary>
        private DateTime fromDT = new DateTime(1977, 7, 27);

        /// <summary>
        /// When true, RecalculateIDs pins the window to the newest points and scrolling is
        /// disabled.
        /// </summary>
        private bool liveView;

        /// <summary>
        /// Point.Empty means no info box is drawn; a press at exactly (0,0) compares equal to
        /// Point.Empty and so also shows none.
        /// </summary>
        private Point infopoint = Point.Empty;

        /// <summary>
        /// OnPaint draws a non-empty message once, centred, and then clears it, so each message
        /// appears for a single paint.
        /// </summary>
        private string statusMessage = "";

        /// <summary>
        /// Divisor applied to Count to get the number of points in view; 1 means the whole
        /// measurement is shown.
        /// </summary>
        private int zoomedValue = 1;

        /// <summary>
        /// Created stamp of the measurement last seen; a mismatch makes the timer and
        /// EnabledChanged reset the view.
        /// </summary>
        private DateTime oldcreated = DateTime.Now;
        /// <summary>
        /// Point count last seen; -1 forces the next tick to treat the measurement's points as new.
        /// </summary>
        private int oldcount = -1;

        /// <summary>
        /// The timer increments this every tick and recalculates only on the tick where it equals
        /// InvalidateDelay; setting it to 1 means the next tick, 0 means the tick after, and once
        /// past 2 it stays idle until reset.
        /// </summary>
        private int InvalidateCounter = 2;
        /// <summary>
        /// Pixel coordinates of the sampled curve, built by RecalculateValues and drawn by
        /// DrawImage on top of labels and markers.
        /// </summary>
        private Point[] pointsToDraw;
        private const int InvalidateDelay = 2;
        /// <summary>
        /// Cached background holding labels, markers and the curve; null means nothing is computed
        /// yet and OnPaint shows a waiting text instead.
        /// </summary>
        private Image offi;

        #endregion

        #region Private methods

        /// <summary>
        /// Euclidean distance in pixels used by the nearest-point search; for example (0,0) to
        /// (3,4) gives 5.
        /// </summary>
        private double Distance(Point p1, Point p2)
        {
            double squaredDeltaX = Math.Pow((p2.X - p1.X), 2);
            double squaredDeltaY = Math.Pow((p2.Y - p1.Y), 2);
            return Math.Sqrt(squaredDeltaX + squaredDeltaY);
        }

        /// <summary>
        /// Composes the whole frame into a temporary bitmap and copies it to the screen in one
        /// DrawImage call, disposing the bitmap, its Graphics and the last font afterwards.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            #region Create drawing objects and get settings

            // Reassigned by each section that draws text; only the last font created is disposed
            // at the end.
            Font f = null;

            SizeF s;

            Image offscreenimage = new Bitmap(Width, Height);
            Graphics offscreen = Graphics.FromImage(offscreenimage);

            float outlineWidth = 1f;

            // On VGA displays outlines are twice as wide, matching the doubled marker radius
            // further down.
            if (GraphicsManager.IsVGA)
            {
                outlineWidth *= 2f;
            }

            #endregion

            #region Draw custom background

            // Everything computed by DrawImage is reused as is; only the overlays below are drawn
            // fresh on each paint.
            if (offi != null)
            {
                offscreen.DrawImage(offi, 0, 0);

                // The live line is drawn only while the current reading is above zero, so a
                // standing receiver shows none.
                if (liveView && CurrentValue > 0)
                {
                    f = new Font(FontFamily.GenericSansSerif, 7.0f, FontStyle.Bold);
                    s = offscreen.MeasureString(FormattedCurrentValue, f);

                    // CurrentValue is in the same base units as GetValue, so GetY places it on the
                    // same scale as the plotted curve.
                    offscreen.DrawLine(
                        new Pen(Color.FromArgb(200, 100, 50), outlineWidth), // line
                        0, GetY(CurrentValue), // from
                        Width - 1, GetY(CurrentValue)); // to

                    offscreen.DrawString(FormattedCurrentValue, f,
                        new SolidBrush(Color.FromArgb(200, 100, 50)),
                        Width - s.Width, GetY(CurrentValue) - s.Height);
                }

                #region Draw info point

                // The info box needs the visible range computed by RecalculateValues, since it
                // searches only between startID and endID first.
                if (infopoint != Point.Empty)
                {
                    f = new Font(FontFamily.GenericMonospace, 8.0f, FontStyle.Regular);

                    // Converts the pointer's X back to a time within startDT..endDT.
                    DateTime timesearch = GetReverseX(infopoint.X);

                    int foundat = -1;

                    MeasurementPoint mp;

                    // Finds the first point later than that time and takes the one before it; if
                    // the first visible point is already later, foundat becomes startID - 1 (which
                    // is -1 when startID is 0), and if no point is later, foundat stays -1 and no
                    // box is drawn.
                    for (int i = startID; i <= endID; i++)
                    {
                        mp = GetMeasurementPoint(i);

                        if (mp.Timestamp > timesearch)
                        {
                            // found at [i - 1];
                            foundat = i - 1;
                            break;
                        }
                    }

                    // Only a valid starting index leads to a marker and info box.
                    if (foundat != -1)
                    {
                        #region Search closest point

                        // Starting point for the search: the pixel position of the point just
                        // before the pointer's time.
                        Point p = new Point(GetX(GetMeasurementPoint(foundat).Timestamp),
                            GetY(GetValue(foundat)));

                        // Walks from foundat toward lower indices while the pixel distance to the
                        // pointer keeps shrinking, then from the result toward higher indices,
                        // stopping at the first increase each way, so the marker lands on a
                        // locally nearest point instead of the one just before the pointer's time.
                        double lastDistance = Distance(infopoint, p);
                        double distance = 0;

                        // This leftward walk runs down toward index 0 rather than stopping at
                        // startID.
                        for (int i = foundat - 1; i >= 0; i--)
                        {
                            p = new Point(GetX(GetMeasurementPoint(i).Timestamp), GetY(GetValue(i)));

                            distance = Distance(infopoint, p);

                            if (distance > lastDistance)
                            {
                                foundat = i + 1;
                                break;
                            }

                            lastDistance = distance;
                        }

                        // Rightward walk, bounded by Count rather than endID; on the first
                        // increase the previous index becomes the result.
                        for (int i = foundat + 1; i < Count; i++)
                        {
                            p = new Point(GetX(GetMeasurementPoint(i).Timestamp), GetY(GetValue(i)));

                            distance = Distance(infopoint, p);

                            if (distance > lastDistance)
                            {
                                foundat = i -1;
                                break;
                            }

                            lastDistance = distance;
                        }

                        #endregion

                        // Distance travelled up to the chosen point, tagged 2D or 3D according to
                        // ConfigManager.showgndroutes.
                        string txtDistance = MeasurementsManager.FormatLength(
                            GetMeasurementPoint(foundat).Distance, true, false);
                        if (ConfigManager.showgndroutes)
                        {
                            txtDistance += " [2D]";
                        }
                        else
                        {
                            txtDistance += " [3D]";
                        }

                        // Elapsed time is measured from index 0, the first point of the whole
                        // measurement, not from the start of the visible window.
                        TimeSpan ts = GetMeasurementPoint(foundat).Timestamp -
                            GetMeasurementPoint(0).Timestamp;

                        string txtDuration = MeasurementsManager.FormatTimespan(ts, false);

                        // rx and ry start as the marker centre and rs is its radius, 2 px or 4 px
                        // on VGA.
                        int rx, ry, rs;
                        rx = GetX(GetMeasurementPoint(foundat).Timestamp);
                        ry = GetY(GetValue(foundat));
                        rs = 2;
                        if (GraphicsManager.IsVGA)
                        {
                            rs *= 2;
                        }

                        offscreen.FillEllipse(
                            new SolidBrush(Color.FromArgb(200, 100, 50)),
                            rx - rs,
                            ry - rs,
                            rs * 2,
                            rs * 2);

                        offscreen.DrawEllipse(new Pen(Color.Black, outlineWidth),
                            rx - rs,
                            ry - rs,
                            rs * 2,
                            rs * 2);

                        // First box lines: formatted value, local time and position, each
                        // separated by CRLF.
                        string text =
                            GetFormattedValue(foundat) + "\r\n" +
                            GetMeasurementPoint(foundat).Timestamp.ToLocalTime().ToString() + "\r\n" +
                            MeasurementsManager.FormatPosition((Position)GetMeasurementPoint(foundat),
                            "\r\n") + "\r\n";

                        s = offscreen.MeasureString(text, f);

                        // Keeps the first box's width so the second box below it matches; the
                        // first box sits up and to the left of the marker and is clamped to 0 at
                        // the left and top edges.
                        int maxstrwidth = (int)s.Width;
                        rx -= (int)s.Width;
                        ry -= (int)s.Height;

                        // Example: a marker at x 30 with a text 80 px wide gives rx -50, which is
                        // clamped to 0.
                        if (rx < 0)
                        {
                            rx = 0;
                        }
                        if (ry < 0)
                        {
                            ry = 0;
                        }

                        offscreen.FillRectangle(
                            new SolidBrush(Color.FromArgb(200, 100, 50)),
                            rx,
                            ry,
                            (int)s.Width,
                            (int)s.Height);
                        offscreen.DrawRectangle(
                            new Pen(Color.Black, outlineWidth),
                            rx,
                            ry,
                            (int)s.Width,
                            (int)s.Height);

                        offscreen.DrawString(text, f,
                            new SolidBrush(Color.Black),
                            rx,
                            ry);

                        // The second box starts directly below the first and holds distance and
                        // elapsed time.
                        ry += (int)s.Height;
                        text = txtDistance + "\r\n" + txtDuration;

                        s = offscreen.MeasureString(text, f);

                        offscreen.FillRectangle(
                            new SolidBrush(Color.FromArgb(150, 175, 175)), // bcg
                            rx,
                            ry,
                            maxstrwidth,
                            (int)s.Height);
                        offscreen.DrawRectangle(
                            new Pen(Color.Black, outlineWidth),
                            rx,
                            ry,
                            maxstrwidth,
                            (int)s.Height);

                        offscreen.DrawString(
                            text, f,
                            new SolidBrush(Color.Black),
                            rx,
                            ry);
                    }
                }

                #endregion

                #region Display status message

                // The message is centred over the graph and then cleared, so the next paint no
                // longer shows it.
                if (statusMessage.Length > 0)
                {
                    f = new Font(FontFamily.GenericMonospace, 12, FontStyle.Bold);
                    s = e.Graphics.MeasureString(statusMessage, f);

                    offscreen.FillRectangle(new SolidBrush(Color.FromArgb(200, 100, 50)),
                        (int)(Width / 2 - s.Width / 2),
                        (int)(Height / 2 - s.Height / 2),
                        (int)s.Width,
                        (int)s.Height);
                    offscreen.DrawRectangle(new Pen(Color.Black, outlineWidth),
                        (int)(Width / 2 - s.Width / 2),
                        (int)(Height / 2 - s.Height / 2),
                        (int)s.Width,
                        (int)s.Height);

                    offscreen.DrawString(statusMessage, f,
                        new SolidBrush(ForeColor),
                        (int)(Width / 2 - s.Width / 2),
                        (int)(Height / 2 - s.Height / 2));

                    // Clearing here means a message set by Switch, zoom or scroll lasts only until
                    // the next repaint.
                    statusMessage = "";
                }

                #endregion
            }
            else
            {
                // No cached bitmap: clear the area and show a framed waiting text in the centre.
                offscreen.FillRectangle(new SolidBrush(BackColor), ClientRectangle);

                string text;
                // Fewer than two points cannot be graphed; with two or more, the timer has not
                // produced the bitmap yet.
                if (Count < 2)
                {
                    text = ConfigManager.myLanguageManager.Translate("Waiting for") + "\r\n " +
                        ConfigManager.myLanguageManager.Translate("measurement points") + "...";
                }
                else
                {
                    text = ConfigManager.myLanguageManager.Translate("Please wait!");
                }

                // Padding spaces leave a margin between the text and its rectangle outline.
                text = " " + text + " ";

                f = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
                s = e.Graphics.MeasureString(text, f);

                offscreen.DrawRectangle(new Pen(Color.Black, outlineWidth),
                    (int)(Width / 2 - s.Width / 2),
                    (int)(Height / 2 - s.Height / 2),
                    (int)s.Width,
                    (int)s.Height);

                offscreen.DrawString(
                    text,
                    f,
                    new SolidBrush(ForeColor),
                    (int)(Width / 2 - s.Width / 2),
                    (int)(Height / 2 - s.Height / 2));
            }

            #endregion

            #region Draw offscreen bitmap

            // Copies the finished frame to the screen in a single call.
            e.Graphics.DrawImage(offscreenimage, 0, 0);

            if (f != null)
            {
                f.Dispose();
                f = null;
            }

            // A new bitmap and Graphics are created for every paint, so both are disposed here
            // each time.
            offscreen.Dispose();
            offscreen = null;

            offscreenimage.Dispose();
            offscreenimage = null;

            #endregion
        }

        /// <summary>
        /// Left empty because OnPaint fills the entire client area itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Do nothing
        }

        /// <summary>
        /// Formats time into single strings.
        /// </summary>
        private string ToShortTimeString(DateTime dt)
        {
            // Builds "HH:MM.SSs" with zero-padded fields; for example 9:05:03 gives "09:05.03s".
            string val = "";

            if (dt.Hour < 10)
            {
                val = "0" + dt.Hour + ":";
            }
            else
            {
                val = dt.Hour + ":";
            }
            if (dt.Minute < 10)
            {
                val += "0" + dt.Minute + ".";
            }
            else
            {
                val += dt.Minute + ".";
            }
            if (dt.Second < 10)
            {
                val += "0" + dt.Second + "s";
            }
            else
            {
                val += dt.Second + "s";
            }

            return val;
        }

        /// <summary>
        /// Use me to format TimeSpans into single digits etc.
        /// </summary>
        private string ToShortTimeString(TimeSpan dt)
        {
            // Same format for a span, using the Hours, Minutes and Seconds components; whole days
            // are not included, so 1 day 2 h 3 min 4 s gives "02:03.04s" and 1 h 2 min 30 s gives
            // "01:02.30s".
            string val = "";

            if (dt.Hours < 10)
            {
                val = "0" + dt.Hours + ":";
            }
            else
            {
                val = dt.Hours + ":";
            }
            if (dt.Minutes < 10)
            {
                val += "0" + dt.Minutes + ".";
            }
            else
            {
                val += dt.Minutes + ".";
            }
            if (dt.Seconds < 10)
            {
                val += "0" + dt.Seconds + "s";
            }
            else
            {
                val += dt.Seconds + "s";
            }

            return val;
        }

        /// <summary>
        /// Calculates coordinates according to Points' timestamps.
        /// </summary>
        private int GetX(DateTime dt)
        {
            // Linear map in ticks; for example startDT t0, endDT t0+100 s and Width 200 place
            // t0+25 s at x 50. Needs endDT different from startDT, which RecalculateValues ensures
            // by adding one tick when they are equal.
            return (int)(((dt.Ticks - startDT.Ticks) * Width) / (endDT.Ticks - startDT.Ticks));
        }

        /// <summary>
        /// Calculates coordinates according to Points' id in measurements.
        /// </summary>
        private int GetX(int id)
        {
            // Scales an index so that endID - startID indices span Width; the id is used as given,
            // and the two bounds must differ.
            return (id * Width) / (endID - startID);
        }

        /// <summary>
        /// Calculates a 'timestamp' according to coordinates.
        /// </summary>
        private DateTime GetReverseX(int x)
        {
            // Inverse of GetX(DateTime); with the numbers above, x 50 gives back t0+25 s. The
            // info-point search uses it.
            long delta = endDT.Ticks - startDT.Ticks;

            return new DateTime(startDT.Ticks + delta * x / Width);
        }

        /// <summary>
        /// Calculates coordinates according to some value.
        /// </summary>
        private int GetY(double val)
        {
            // minvalue maps to the bottom edge (Height) and maxvalue to the top (0); for example
            // minvalue 0, dminmaxY 30 and Height 120 put the value 10 at y 80.
            return Height - (int)(Height * (val - minvalue) / dminmaxY);
        }

        /// <summary>
        /// Calculates a 'value' according to coordinates.
        /// </summary>
        private int GetReverseY(double val)
        {
            return Height - (int)(dminmaxY * (val - minvalue) / Height);
        }
        #endregion

        #region Public and protected methods

        /// <summary>
        /// True if the graph always displays the latest values.
        /// </summary>
        public bool LiveView
        {
            // Returns the stored flag; the timer may clear it when the measurement stops running.
            get
            {
                return liveView;
            }
            set
            {
                // A stopped measurement cannot be followed live, so the requested value is
                // overridden to false below.
                liveView = value;
                if (MeasurementsManager.CurrentMeasurement.Status ==
                    Measurement.MeasurementStatus.Stopped)
                {
                    liveView = false;
                }

                if (liveView)
                {
                    statusMessage = ConfigManager.myLanguageManager.Translate("Live view!");
                }
                else
                {
                    statusMessage = ConfigManager.myLanguageManager.Translate("Custom view");
                }

                // The immediate repaint shows the status message over the old bitmap, and setting
                // the counter to 1 makes the next tick rebuild the window.
                Invalidate();

                InvalidateCounter = 1;
            }
        }

        /// <summary>
        /// Used to draw the scaling of the graph (rowns of data, axes.)
        /// </summary>
        private void DrawImage()
        {
            // The bitmap is kept between rebuilds and is created again only after ResetImage has
            // disposed it. The new bitmap takes the Width and Height current at that moment, and
            // a control of no width or height draws nothing.
            if (Width <= 0 || Height <= 0)
            {
                // Values of zero or less would give an invalid bitmap size, so nothing is drawn.
                return;
            }
            // The bitmap is reused across calls and fully repainted here, so stale content never
            // survives.
            if (offi == null)
	        {
                offi = new Bitmap(Width, Height);
	        }

            Font f;
            SizeF s;

            Graphics g = Graphics.FromImage(offi);
            g.FillRectangle(new SolidBrush(BackColor), ClientRectangle);

            // VGA displays use a slightly smaller label font.
            if (GraphicsManager.IsVGA)
            {
                f = new Font(FontFamily.GenericSansSerif, 10.0f, FontStyle.Regular);
            }
            else
            {
                f = new Font(FontFamily.GenericSansSerif, 11.0f, FontStyle.Regular);
            }

            #region Draw start/end/duration/count etc.

            // Start time top-left, end time top-right, shown span top-centre, point count
            // bottom-centre, zoom level bottom-left and, in live view, a red marker bottom-right.
            s = g.MeasureString(startDT.ToLocalTime().ToLongTimeString(), f);
            g.DrawString(startDT.ToLocalTime().ToLongTimeString(), f,
                new SolidBrush(ForeColor),
                2, 1);

            s = g.MeasureString(endDT.ToLocalTime().ToLongTimeString(), f);
            g.DrawString(endDT.ToLocalTime().ToLongTimeString(), f,
                new SolidBrush(ForeColor),
                Width - 2 - s.Width, 1);

            s = g.MeasureString("[" + ToShortTimeString(tsToDisplay) + "]", f);
            g.DrawString("[" + ToShortTimeString(tsToDisplay) + "]", f,
                new SolidBrush(ForeColor),
                Width / 2 - (int)(s.Width / 2), 1);

            // The count shown is endID - startID, the distance between the two indices.
            s = g.MeasureString("[" + (endID - startID) + " " +
                ConfigManager.myLanguageManager.Translate("Points") + "]", f);
            g.DrawString("[" + (endID - startID) + " " +
                ConfigManager.myLanguageManager.Translate("Points") + "]", f,
                new SolidBrush(ForeColor),
                Width / 2 - (int)(s.Width / 2), (int)(Height - s.Height - 1));

            // Shows "unzoomed" at factor 1, otherwise the factor, for example "8x Zoom".
            string label = ConfigManager.myLanguageManager.Translate("unzoomed");
            if (zoomedValue > 1)
            {
                label = zoomedValue + "x Zoom";
            }
            s = g.MeasureString(label, f);
            g.DrawString(label, f,
                new SolidBrush(ForeColor),
                2, (int)(Height - s.Height - 1));

            label = ConfigManager.myLanguageManager.Translate("Live view!");
            if (LiveView)
            {
                s = g.MeasureString(label, f);
                g.DrawString(label, f,
                    new SolidBrush(Color.Red),
                    Width - s.Width - 2, (int)(Height - s.Height - 1));
            }

            #endregion

            #region Display extra information

            // Marks each extreme with a light grey line across the full width, a short line
            // spanning 5 % of the width to each side of the point, and a 4 px dot.
            f = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Italic);
            s = g.MeasureString(GetFormattedValue(maxX), f);

            g.DrawLine(new Pen(Color.LightGray), // line
                0, GetY(maxY), // from
                Width, GetY(maxY)); // to
            g.DrawLine(new Pen(ForeColor), // line
                GetX(GetMeasurementPoint(maxX).Timestamp) - (int)(Width * 0.05), GetY(maxY), // from
                GetX(GetMeasurementPoint(maxX).Timestamp) + (int)(Width * 0.05), GetY(maxY)); // to

            g.FillEllipse(new SolidBrush(ForeColor), GetX(GetMeasurementPoint(maxX).Timestamp) - 2, GetY(maxY) - 2, 4, 4);

            // The label is centred on the point but shifted to touch the left or right edge when
            // it would overflow; the maximum's label sits above its line.
            if (GetX(GetMeasurementPoint(maxX).Timestamp) - (int)(s.Width / 2) < 0)
            {
                g.DrawString(GetFormattedValue(maxX), f, new SolidBrush(ForeColor),
                    0, GetY(maxY) - (int)s.Height);
            }
            else if (GetX(GetMeasurementPoint(maxX).Timestamp) - (int)(s.Width / 2) + s.Width > Width)
            {
                g.DrawString(GetFormattedValue(maxX), f, new SolidBrush(ForeColor),
                    Width - s.Width, GetY(maxY) - (int)s.Height);
            }
            else
            {
                g.DrawString(GetFormattedValue(maxX), f, new SolidBrush(ForeColor),
                    GetX(GetMeasurementPoint(maxX).Timestamp) - (int)(s.Width / 2), GetY(maxY) - (int)s.Height);
            }

            // Same layout for the minimum, except its label is drawn below the line.
            s = g.MeasureString(GetFormattedValue(minX), f);

            g.DrawLine(new Pen(Color.LightGray), // line
                0, GetY(minY), // from
                Width, GetY(minY)); // to
            g.DrawLine(new Pen(ForeColor), // line
                GetX(GetMeasurementPoint(minX).Timestamp) - (int)(Width * 0.05), GetY(minY), // from
                GetX(GetMeasurementPoint(minX).Timestamp) + (int)(Width * 0.05), GetY(minY)); // to

            g.FillEllipse(new SolidBrush(ForeColor), GetX(GetMeasurementPoint(minX).Timestamp) - 2, GetY(minY) - 2, 4, 4);

            if (GetX(GetMeasurementPoint(minX).Timestamp) - (int)(s.Width / 2) < 0)
            {
                g.DrawString(GetFormattedValue(minX), f, new SolidBrush(ForeColor),
                    0, GetY(minY));
            }
            else if (GetX(GetMeasurementPoint(minX).Timestamp) - (int)(s.Width / 2) + s.Width > Width)
            {
                g.DrawString(GetFormattedValue(minX), f, new SolidBrush(ForeColor),
                    Width - s.Width, GetY(minY));
            }
            else
            {
                g.DrawString(GetFormattedValue(minX), f, new SolidBrush(ForeColor),
                    GetX(GetMeasurementPoint(minX).Timestamp) - (int)(s.Width / 2), GetY(minY));
            }
            #endregion

            float outlineWidth = 1f;

            if (GraphicsManager.IsVGA)
            {
                outlineWidth *= 2f;
            }

            #region Draw lines

            // The curve is drawn last, on top of the labels and markers; it stays null until
            // RecalculateValues has run once.
            if (pointsToDraw != null)
            {
                g.DrawLines(new Pen(ForeColor, outlineWidth), pointsToDraw);
            }

            #endregion

            // Disposes the italic font; the header font created earlier was replaced in f before
            // this point.
            f.Dispose();
            f = null;

            g.Dispose();
            g = null;
        }

        /// <summary>
        /// Used to reset the image for recalcualtion.
        /// </summary>
        private void ResetImage()
        {
            // After this, OnPaint shows the waiting text until DrawImage creates a new bitmap at
            // the control's current size.
            if (offi != null)
            {
                offi.Dispose();
                offi = null;
            }
        }

        /// <summary>
        /// Internaly used to recalculate the displayed time interval.
        /// </summary>
        private void RecalculateIDs()
        {
            #region Liveview recalculation
            // Live view pins the window to the newest point; for example Count 100 at zoom 4 gives
            // ZoomRange 25, endID 99 and startID 74.
            if (liveView)
            {
                endID = Count - 1;
                startID = endID - ZoomRange;

                if (startID < 0)
                {
                    startID = 0;
                }
            }
            #endregion
            else
            {
                // Scrolling left may push startID below zero, so it is clamped first.
                if (startID < 0)
                {
                    startID = 0;
                }

                // At factor 1 the whole measurement is shown, whatever startID was.
                if (zoomedValue == 1)
                {
                    startID = 0;

                    endID = Count - 1;
                }
                else
                {
                    // The window starts at startID and is cut at the last point; for example
                    // startID 90 with range 25 gives 115, clamped to 99, so the last window can be
                    // shorter.
                    endID = startID + ZoomRange;

                    if (endID >= Count)
                    {
                        endID = Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Internally used method which recalculates all values necessary for the graph.
        /// </summary>
        private void RecalculateValues()
        {
            // Needs at least two points and a current measurement; otherwise nothing changes and
            // the old bitmap and scale stay as they were.
            if (Count > 1)
            {
                if (MeasurementsManager.CurrentMeasurement != null)
                {
                    #region Recalculate interval

                    // Index bounds must be settled before their timestamps are read.
                    RecalculateIDs();

                    startDT = MeasurementsManager.CurrentMeasurement.Get(startID).Timestamp;
                    endDT = MeasurementsManager.CurrentMeasurement.Get(endID).Timestamp;

                    // Recomputed on every pass, so the header always shows the span of the current
                    // window.
                    tsToDisplay = endDT - startDT;

                    #endregion

                    // A window of one index cannot be scaled, so the bitmap is dropped and OnPaint
                    // falls back to the waiting text.
                    if (startID >= 0 && endID >= 0 && startID != endID)
                    {
                        #region Extremeties search

                        #region Format timestamps

                        // Equal timestamps would make the GetX denominator zero, so endDT is moved
                        // on by one tick.
                        if (startDT.Ticks == endDT.Ticks)
                        {
                            endDT = new DateTime(endDT.Ticks + 1);
                        }

                        #endregion

                        // Scan from startID; the strict comparisons keep the first index on ties.
                        maxX = startID;
                        minX = startID;

                        maxY = GetValue(maxX);
                        minY = GetValue(minX);

                        for (int i = startID; i <= endID; i++)
                        {
                            if (GetValue(i) > maxY)
                            {
                                maxY = GetValue(i);
                                maxX = i;
                            }
                            if (GetValue(i) < minY)
                            {
                                minY = GetValue(i);
                                minX = i;
                            }
                        }

                        #endregion

                        #region Set y scale magic X/3 values off to top and bottom

                        // Verschiebe um X/3 vom Mitel weg

                        dminmaxY = (maxY - minY);
                        // Flat data (constant speed, level altitude) take a range of 3, so the
                        // line runs through the middle instead of GetY dividing by zero.
                        if (dminmaxY == 0)
                            dminmaxY = 3;


                        // Pads the range by a third on each side; for example minY 10 and maxY 40
                        // give range 30, bounds 0 and 50, and the data fills the middle 60 % of
                        // the height. Flat data at value v gives bounds v-1 and v+1.
                        maxvalue = (maxY + dminmaxY / 3);
                        minvalue = (minY - dminmaxY / 3);

                        // Replaces the raw range with the padded one that GetY divides by.
                        dminmaxY = (maxvalue - minvalue);

                        #endregion

                        // Factor by which indices are skipped so the curve has at most one point
                        // per pixel column.
                        double stepsizeFactor = 1;

                        // Example: an index span of 480 on a control 240 px wide gives factor 2
                        // and 240 points using every second index; otherwise every index from
                        // startID to endID is kept.
                        if (Width < (endID - startID))
                        {
                            stepsizeFactor = 1.0 * (endID - startID) / Width;
                            pointsToDraw = new Point[Width];
                        }
                        else
                        {
                            pointsToDraw = new Point[endID - startID + 1];
                        }

                        // Index startID + floor(i * factor) is sampled, converted to pixels with
                        // the same GetX and GetY used for the labels and markers.
                        for (int i = 0; i < pointsToDraw.Length; i++)
                        {
                            pointsToDraw[i] = new Point(
                                GetX(GetMeasurementPoint(startID + (int)(i * stepsizeFactor)).Timestamp),
                                GetY(GetValue(startID + (int)(i * stepsizeFactor))));
                        }

                        // Rebuilds the cached bitmap with the freshly computed scale and curve.
                        DrawImage();
                    }
                    else
                    {
                        ResetImage();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 0 when no measurement exists, which makes the range checks and ZoomRange fall back to
        /// their empty cases.
        /// </summary>
        private int Count
        {
            get
            {
                if (MeasurementsManager.CurrentMeasurement != null)
                {
                    return MeasurementsManager.CurrentMeasurement.Count;
                    
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Used in Liveview.
        /// </summary>
        private double CurrentValue
        {
            // Live GPS reading in m/s or metres, the same units GetValue returns.
            get
            {
                switch (myMode)
                {
                    case DisplayMode.Speed:
                        GeoFramework.Speed s = DorsaVia.GPS.GPSinterface.CurrentSpeed;
                        return s.ToMetersPerSecond().Value;
                    case DisplayMode.Altitude:
                        {
                            GeoFramework.Distance d = GPSinterface.CurrentAltitude;
                            return d.ToMeters().Value;
                        }
                    // Only reached for a value outside the enum; it resets the mode to Speed and
                    // reads again.
                    default:
                        myMode = DisplayMode.Speed;
                        return CurrentValue;
                }
            }
        }

        /// <summary>
        /// Used in Liveview.
        /// </summary>
        private string FormattedCurrentValue
        {
            // Formatted live reading shown next to the live line, using the same formatters as
            // GetFormattedValue.
            get
            {
                switch (myMode)
                {
                    case DisplayMode.Speed:
                        return MeasurementsManager.FormatSpeed(GPSinterface.CurrentSpeed);
                    case DisplayMode.Altitude:
                        return MeasurementsManager.FormatLength(GPSinterface.CurrentAltitude, true, false);
                    default:
                        myMode = DisplayMode.Speed;
                        return FormattedCurrentValue;
                }
            }
        }

        /// <summary>
        /// Returns null for indices outside 0..Count-1.
        /// </summary>
        private MeasurementPoint GetMeasurementPoint(int position)
        {
            if (position >= 0 && position < Count)
            {
                return MeasurementsManager.CurrentMeasurement.Get(position);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Used to get a (non-displayable) measurement value at some position.
        /// </summary>
        private double GetValue(int position)
        {
            // Returns speed in m/s or altitude in metres, and -1 for indices outside 0..Count-1.
            if (position >= 0 && position < Count)
            {
                switch (myMode)
                {
                    case DisplayMode.Speed:
                        GeoFramework.Speed s = MeasurementsManager.CurrentMeasurement.Get(position).Speed;
                        return s.ToMetersPerSecond().Value;
                    case DisplayMode.Altitude:
                        {
                            GeoFramework.Distance d = MeasurementsManager.CurrentMeasurement.Get(position).Altitude;
                            return d.ToMeters().Value;
                        }
                    default:
                        myMode = DisplayMode.Speed;
                        return GetValue(position);
                }
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// The formatted type of GetValue.
        /// </summary>
        private string GetFormattedValue(int position)
        {
            // Returns "?" for indices outside 0..Count-1, so a label for a missing point still has
            // text.
            if (position >= 0 && position < Count)
            {
                switch (myMode)
                {
                    case DisplayMode.Speed:
                        return MeasurementsManager.FormatSpeed(MeasurementsManager.CurrentMeasurement.Get(position).Speed);
                    case DisplayMode.Altitude:
                        return MeasurementsManager.FormatLength(MeasurementsManager.CurrentMeasurement.Get(position).Altitude, true, false);
                    default:
                        myMode = DisplayMode.Speed;
                        return GetFormattedValue(position);
                }
            }
            else
            {
                return "?";
            }
        }

        /// <summary>
        /// Switches the whole graph from speed to distance and reverse.
        /// </summary>
        public void Switch()
        {
            // Any value other than the two members falls back to Speed.
            switch (myMode)
            {
                case DisplayMode.Altitude:
                    myMode = DisplayMode.Speed;
                    statusMessage = ConfigManager.myLanguageManager.Translate("Speed progress");
                    break;
                case DisplayMode.Speed:
                    myMode = DisplayMode.Altitude;
                    statusMessage = ConfigManager.myLanguageManager.Translate("Altitude progress");
                    break;
                default:
                    myMode = DisplayMode.Speed;
                    statusMessage = ConfigManager.myLanguageManager.Translate("Speed progress");
                    break;
            }

            // The immediate repaint shows the message over the old bitmap; setting the counter to
            // 1 makes the next tick rescale for the new quantity.
            Invalidate();

            InvalidateCounter = 1;
        }

        #region Events

        #region Resize

        /// <summary>
        /// Resizing needs a bitmap of the new size, so the old one is dropped and rebuilt at once
        /// while enabled.
        /// </summary>
        private void ProgressGraphic_Resize(object sender, EventArgs e)
        {
            // Rebuilding only while enabled avoids work while the timer is stopped.
            if (Enabled)
            {
                ResetImage();

                RecalculateValues();

                Invalidate();
            }
            else
            {
                // When disabled, stamping the current time makes oldcreated differ from the
                // measurement's Created value unless the two happen to match, so the next enable
                // goes through the full reset path and rebuilds at the new size.
                oldcreated = DateTime.Now;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Entire time of the measurements.
        /// </summary>
        private TimeSpan OverallTimespan
        {
            get
            {
                // Last minus first timestamp once there are at least two points.
                if (MeasurementsManager.CurrentMeasurement != null &&
                    MeasurementsManager.CurrentMeasurement.Count > 1)
                {
                    return MeasurementsManager.CurrentMeasurement.Last.Timestamp -
                        MeasurementsManager.CurrentMeasurement.First.Timestamp;
                }
                else
                {
                    // Falls back to one second when there is no measurement or fewer than two
                    // points.
                    return new TimeSpan(TimeSpan.TicksPerSecond);
                }
            }
        }

        /// <summary>
        /// Gets the value in how many measurement points are in the displayed interval.
        /// </summary>
        private int ZoomRange
        {
            get
            {
                if (MeasurementsManager.CurrentMeasurement != null && Count > 1)
                {
                    // Integer division; for example Count 100 at zoom 8 gives 12.
                    return Count / zoomedValue;
                }
                else
                {
                    return 0;
                }
            }
        }

        #region Zoom/Scroll methods

        /// <summary>
        /// Unzooms the graph.
        /// </summary>
        public void Unzoom()
        {
            // Back to factor 1, which makes RecalculateIDs show every point.
            zoomedValue = 1;

            statusMessage = ConfigManager.myLanguageManager.Translate("unzoomed");

            Invalidate();

            // Counter 0 delays the rebuild by two ticks, unless new points arrive first and set it
            // to 1.
            InvalidateCounter = 0;

            // Only the indices change here; the bitmap is rebuilt by the timer.
            RecalculateIDs();
        }

        /// <summary>
        /// True if the grpah can be zoomed in zoomed out mode.
        /// </summary>
        public bool CanZoomIn
        {
            // True while the factor is below 64.
            get
            {
                if (zoomedValue < maxZoomedValue)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True if the graph can be unzoomed.
        /// </summary>
        public bool CanZoomOut
        {
            // True while the factor is above 1.
            get
            {
                if (zoomedValue > 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Zooms in the graph.
        /// </summary>
        public void ZoomIn()
        {
            if (CanZoomIn)
            {
                // Doubles the factor step by step, from 1 up to 64.
                switch (zoomedValue)
                {
                    case 1:
                        zoomedValue = 2;
                        break;
                    case 2:
                        zoomedValue = 4;
                        break;
                    case 4:
                        zoomedValue = 8;
                        break;
                    case 8:
                        zoomedValue = 16;
                        break;
                    case 16:
                        zoomedValue = 32;
                        break;
                    case 32:
                        zoomedValue = maxZoomedValue;
                        break;
                    // Any factor outside the sequence jumps straight to the maximum.
                    default:
                        zoomedValue = maxZoomedValue;
                        break;
                }

                // The message ends up as the new factor, for example "4x Zoom", since the factor
                // here is always at least 2.
                statusMessage = ConfigManager.myLanguageManager.Translate("unzoomed");
                if (zoomedValue > 1)
                {
                    statusMessage = zoomedValue + "x Zoom";
                }

                Invalidate();

                // Same delayed rebuild as Unzoom; RecalculateIDs keeps startID and recomputes
                // endID from the smaller ZoomRange.
                InvalidateCounter = 0;

                RecalculateIDs();
            }
        }

        /// <summary>
        /// Zooms out the graph.
        /// </summary>
        public void ZoomOut()
        {
            if (CanZoomOut)
            {
                // Halves the factor step by step down to 1; any factor outside the sequence drops
                // to 1.
                switch (zoomedValue)
                {
                    case maxZoomedValue:
                        zoomedValue = 32;
                        break;
                    case 32:
                        zoomedValue = 16;
                        break;
                    case 16:
                        zoomedValue = 8;
                        break;
                    case 8:
                        zoomedValue = 4;
                        break;
                    case 4:
                        zoomedValue = 2;
                        break;
                    case 2:
                        zoomedValue = 1;
                        break;
                    // Any factor outside the sequence returns to the whole-measurement view.
                    default:
                        zoomedValue = 1;
                        break;
                }

                statusMessage = ConfigManager.myLanguageManager.Translate("unzoomed");
                if (zoomedValue > 1)
                {
                    statusMessage = zoomedValue + "x Zoom";
                }

                Invalidate();

                InvalidateCounter = 0;

                RecalculateIDs();
            }
        }

        /// <summary>
        /// True if the graph can be scrolled right.
        /// </summary>
        public bool CanMoveRight
        {
            // Scrolling is possible only outside live view and while points remain after endID.
            get
            {
                if (!liveView && endID < (Count - 1))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// True if the graph can be scoolled left.
        /// </summary>
        public bool CanMoveLeft
        {
            // Scrolling is possible only outside live view and while points remain before startID.
            get
            {
                if (!liveView && startID > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Scrolls right.
        /// </summary>
        public void MoveRight()
        {
            if (CanMoveRight)
            {
                // The new window starts at the old endID, so neighbouring windows share one point;
                // RecalculateIDs then sets endID from ZoomRange and clamps it to the last index.
                startID = endID;

                statusMessage = "[>]";

                Invalidate();

                // Counter 1 rebuilds the bitmap on the next tick.
                InvalidateCounter = 1;

                RecalculateIDs();
            }
        }

        /// <summary>
        /// Scrolls left.
        /// </summary>
        public void MoveLeft()
        {
            if (CanMoveLeft)
            {
                // May go negative; RecalculateIDs clamps it to 0, so for example startID 10 with
                // range 25 ends at 0.
                startID -= ZoomRange;

                statusMessage = "[<]";

                Invalidate();

                InvalidateCounter = 1;

                // Recomputes endID from the moved startID before the next rebuild.
                RecalculateIDs();
            }
        }

        #endregion

        #region Mouse/Timer events

        /// <summary>
        /// Pressing starts the info box at the pointer; only a repaint is needed, since the box is
        /// drawn in OnPaint.
        /// </summary>
        private void ProgressGraphic_CTRL_MouseDown(object sender, MouseEventArgs e)
        {
            infopoint = new Point(e.X, e.Y);

            Invalidate();
        }

        /// <summary>
        /// Moving updates the searched position on every event, each one triggering a full OnPaint.
        /// </summary>
        private void ProgressGraphic_MouseMove(object sender, MouseEventArgs e)
        {
            infopoint = new Point(e.X, e.Y);

            Invalidate();
        }

        /// <summary>
        /// Releasing hides the info box by resetting to Point.Empty.
        /// </summary>
        private void ProgressGraphic_MouseUp(object sender, MouseEventArgs e)
        {
            infopoint = Point.Empty;

            Invalidate();
        }

        /// <summary>
        /// Runs once a second; any exception thrown during the tick is caught and ignored, so the
        /// timer keeps running.
        /// </summary>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Leaves live view once the measurement is no longer running, auto-saving or
                // exporting.
                if (MeasurementsManager.CurrentMeasurement != null &&
                    MeasurementsManager.CurrentMeasurement.Status !=
                    Measurement.MeasurementStatus.Running &&
                    MeasurementsManager.CurrentMeasurement.Status !=
                    Measurement.MeasurementStatus.AutoSaving &&
                    MeasurementsManager.CurrentMeasurement.Status !=
                    Measurement.MeasurementStatus.Exporting &&
                    liveView)
                {
                    liveView = false;

                    InvalidateCounter = 1;
                }

                // A different Created stamp means another measurement: drop the bitmap, unzoom,
                // reset the indices and force the point count to be treated as new.
                if (MeasurementsManager.CurrentMeasurement != null &&
                    oldcreated != MeasurementsManager.CurrentMeasurement.Created)
                {
                    ResetImage();
                    zoomedValue = 1;
                    RecalculateIDs();
                    Invalidate();
                    oldcreated = MeasurementsManager.CurrentMeasurement.Created;
                    oldcount = -1;

                    // Live view starts again only if the new measurement is currently recording.
                    if (MeasurementsManager.CurrentMeasurement.Status ==
                        Measurement.MeasurementStatus.Running)
                    {
                        liveView = true;
                    }
                    else
                    {
                        liveView = false;
                    }
                }

                // New points since the last tick trigger a rebuild during this same tick.
                if (Count > 1)
                {
                    if (oldcount != Count)
                    {
                        // Before the first bitmap exists, the start time and span are taken from
                        // the whole measurement.
                        if (offi == null)
                        {
                            fromDT = MeasurementsManager.CurrentMeasurement.First.Timestamp;
                            tsToDisplay = OverallTimespan;
                        }

                        oldcount = Count;

                        // Set to 1 so the increment below reaches InvalidateDelay and recalculates
                        // right away.
                        InvalidateCounter = 1;
                    }
                }

                // Other ticks only count up; a counter already past InvalidateDelay stays idle
                // until something resets it.
                InvalidateCounter++;

                // The one point where scale, curve and bitmap are recomputed from the measurement.
                if (InvalidateCounter == InvalidateDelay)
                {
                    RecalculateValues();
                    Invalidate();
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Repeats the timer's new-measurement check as soon as the control becomes enabled,
        /// instead of waiting a tick.
        /// </summary>
        private void ProgressGraphic_CTRL_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // Same reset as in myTimer_Tick: drop the bitmap, unzoom, reset the indices and
                // force a full rebuild.
                if (MeasurementsManager.CurrentMeasurement != null &&
                    oldcreated != MeasurementsManager.CurrentMeasurement.Created)
                {
                    ResetImage();
                    zoomedValue = 1;
                    RecalculateIDs();
                    Invalidate();
                    oldcreated = MeasurementsManager.CurrentMeasurement.Created;
                    oldcount = -1;

                    if (MeasurementsManager.CurrentMeasurement.Status ==
                        Measurement.MeasurementStatus.Running)
                    {
                        liveView = true;
                    }
                    else
                    {
                        liveView = false;
                    }
                }
            }

            // The timer runs only while the control is enabled, so a disabled graph does no
            // recalculation.
            myTimer.Enabled = Enabled;
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.myTimer = new System.Windows.Forms.Timer();

            this.SuspendLayout();
            // 
            // myTimer
            // 
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // ProgressGraphic_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "ProgressGraphic_CTRL";

            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ProgressGraphic_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressGraphic_CTRL_MouseDown);
            this.Resize += new System.EventHandler(this.ProgressGraphic_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ProgressGraphic_MouseUp);
            this.EnabledChanged += new System.EventHandler(this.ProgressGraphic_CTRL_EnabledChanged);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
