/*
 * Draws a pannable, zoomable map view with a GPS track, markers, geofence, waypoints and overlay
 * images, all composed into one back buffer that OnPaint copies to the screen in a single call. A
 * 500 ms timer compares the measurement's name, point count and marker count, the waypoint count
 * and the custom geofence point count against snapshots. It raises redraw flags and invalidates.
 * OnPaint draws each costly layer from a cached bitmap and, at most every 3 seconds, queues a
 * thread-pool build of a fresh one, which is swapped in under imageLock together with the
 * geographic corners it covers. Because each layer is stretched between those corners' projected
 * pixels, it follows zoom and pan until rebuilt. Mouse handlers turn presses into zoom-panel taps,
 * map drags, info and beeline readouts, or marker and waypoint placement, while zoom, center, map
 * mode and most display switches are written back to ConfigManager as they change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using GeoFramework;
using DorsaVia;
using DorsaVia.GPS;
using DorsaVia.OnlineMaps;
using System.Threading;
using GPSmeter.Core;

namespace GPSmeter.Controls
{
    /// <summary>
    /// Each cached layer (measurement, geofence, waypoints) follows the same protocol: a bitmap,
    /// the zoom level and geographic corners it was built for, a tick timestamp for the 3000 tick
    /// throttle, a flag marking a build in flight and a flag requesting a rebuild. The timer and
    /// mouse handlers only set flags, and the Draw methods decide when to queue a build.
    /// </summary>
    public class TrackGraphic_CTRL : UserControl
    {
        #region Members and constants
        /// <summary>
        /// Color key: layer bitmaps are cleared to this color, and every DrawImage that passes attr
        /// leaves out pixels of exactly this color, so only what was drawn on a layer shows. The
        /// key is copied into attr once in the constructor, so changing this static afterwards does
        /// not affect controls already built.
        /// </summary>
        public static Color transparentColor = Color.Blue;

        private IContainer components;
        /// <summary>
        /// The mode before the most recent change. ResetCurrentMode restores it, and so do the
        /// one-shot AddWaypoint and AddMarker modes once they have placed their item.
        /// </summary>
        private WorkingModes currentMode = WorkingModes.Move;
        private WorkingModes oldMode = WorkingModes.Move;

        /// <summary>
        /// Shared by all layer and icon draws; it carries the transparentColor key set in the
        /// constructor.
        /// </summary>
        private ImageAttributes attr = new ImageAttributes();
        /// <summary>
        /// Runs only while the control is Enabled. TrackGraphic_CTRL_EnabledChanged copies Enabled
        /// onto it, and the out-of-memory handlers disable the control, which stops the ticks.
        /// </summary>
        private System.Windows.Forms.Timer myTimer;
        /// <summary>
        /// Top-right icon for the current working mode. It is disposed and reloaded on every
        /// CurrentMode assignment, and it is null for modes without an icon, such as Track.
        /// </summary>
        private Image CurrentModeImage = null;
        /// <summary>
        /// keepUnzoomed asks for the whole track to stay in view. When a layer build finds a point
        /// projecting outside the buffer, it copies keepUnzoomed into unzoomNow, and the timer then
        /// calls Unzoom while the measurement is running.
        /// </summary>
        private bool keepUnzoomed = false;
        private bool unzoomNow = false;
        /// <summary>
        /// Index of the marker drawn with a ring in CreateCurrentImage; -1 matches no index, so no
        /// ring is drawn.
        /// </summary>
        private int hightlightMarker = -1;
        private bool showWaypoints = true;
        private bool showGeoFence = true;
        private Position DorsaViaPosition = new Position(new Latitude(52.508857), new Longitude(13.390389));
        private Position Northwest = Position.Empty;
        private Position Southeast = Position.Empty;
        /// <summary>
        /// When true, OnPaint outlines the client area in ForeColor as its last drawing step.
        /// </summary>
        private bool border = false;
        private bool showExtendedGeoRectangle = false;
        private bool showLegend = true;
        /// <summary>
        /// Cached legend bitmap, drawn at the bottom-right corner and rebuilt by RedrawLegende at
        /// most once per 3000 ticks after last_redraw_legend.
        /// </summary>
        private Image i_Legende;
        private bool showValues = true;
        private bool redrawLegende = true;
        /// <summary>
        /// Radius in pixels of the GPS position ring: 8 on even seconds and 4 on odd ones, doubled
        /// on VGA, so the ring pulses.
        /// </summary>
        private int curPosMulti = 4;
        /// <summary>
        /// Tick counts of the last legend and values builds. They are reset to 0 while no bitmap
        /// exists, so the 3000 tick throttle passes at once whenever the tick count is at least
        /// 3000.
        /// </summary>
        private int last_redraw_legend = 0;
        /// <summary>
        /// redrawingLegend and redrawingValues keep a second build from starting while one is under
        /// way; redrawLegende and redrawValues request a build.
        /// </summary>
        private bool redrawingLegend = false;
        /// <summary>
        /// Cached measurement readout (distance, plus area when AreaModeMarkers is set). It is
        /// drawn centered over the measurement's bounding box and rebuilt on a pool thread by
        /// RedrawValues.
        /// </summary>
        private Image i_Values;
        private int last_redraw_value = 0;
        private bool redrawingValues = false;
        private bool redrawValues = false;
        /// <summary>
        /// Overlay images drawn between the map tiles and the GPS layers; null when none are set.
        /// Entries are disposed here by SetOverlayImages, HideOverlayImage and the failed-load
        /// handling in OnPaint.
        /// </summary>
        private List<OverlayImage> CustomOIs = null;
        /// <summary>
        /// Centered message. The timer clears it on the fourth tick after SetInfotext, about two
        /// seconds at 500 ms per tick.
        /// </summary>
        private string infoText = "";

        /// <summary>
        /// Zoom panel image, loaded by the first paint that shows it. MouseDown only hit-tests the
        /// panel once it is loaded, so before that a press on the left edge starts an ordinary tap.
        /// </summary>
        private Image zoomPanel = null;
        /// <summary>
        /// One tile session per OnlineMapModes value, and TMS returns the one for ommode. Each
        /// keeps its own zoom and center, which the OnlineMapMode setter copies across when
        /// switching.
        /// </summary>
        private EmptyMapSession tm_NONE = new EmptyMapSession();
        private VirtualEarthMapSession tm_ROAD = new VirtualEarthMapSession();
        private VirtualEarthSatelliteSession tm_SATELLITE = new VirtualEarthSatelliteSession();
        private VirtualEarthHybridSession tm_HYBRID = new VirtualEarthHybridSession();
        private Image i_poi = null;
        private OnlineMapModes ommode;
        private Modes myMode;
        /// <summary>
        /// Renderer the sessions draw tiles through. The resize handler points its Graphics at the
        /// back buffer, the same surface OnPaint composes on.
        /// </summary>
        private GraphicsRenderer gRender = new GraphicsRenderer();
        private Route mroute = new Route();
        /// <summary>
        /// Set while any overlay is still loading. On the first paint after all have loaded, the
        /// map is fitted once to their combined bounds and the flag is cleared.
        /// </summary>
        private bool loadingOIS = false;

        /// <summary>
        /// Counts timer ticks from 0 to 3. At 2 a live view recenters on the GPS position. On
        /// reaching 4, aged tiles and infoText are cleared and the count restarts.
        /// </summary>
        private int refreshCounter = 0;

        /// <summary>
        /// Snapshots of the current measurement's point count, marker count and name. The timer
        /// compares them with the live values to decide when the measurement layer needs
        /// rebuilding.
        /// </summary>
        private int oldcount = 0;
        private int oldmarkercount = 0;
        private string lastName = "";

        /// <summary>
        /// Waypoint and custom geofence point counts last seen. oldGFcount starts at -1 so it
        /// differs from any real count, and the first tick with a custom fence requests a geofence
        /// build.
        /// </summary>
        private int oldWypCount = 0;
        private int oldGFcount = -1;

        /// <summary>
        /// Set by the Center setter. In live mode the timer recenters on the GPS position on every
        /// tick while it is false.
        /// </summary>
        private bool stillcentered = false;
        /// <summary>
        /// offi is the back buffer all drawing goes to, and bg is the grid background copied into
        /// it at the start of each paint. offg is the Graphics on offi, also used by gRender.
        /// </summary>
        private Image offi = null;
        private Image bg = null;
        private Graphics offg = null;
        /// <summary>
        /// tapPoint is where the current press began, in client pixels, and Point.Empty when no
        /// press is active; a press exactly at (0,0) therefore reads as no press. moverPoint is the
        /// latest drag position.
        /// </summary>
        private Point tapPoint = Point.Empty;
        private Point moverPoint = Point.Empty;
        /// <summary>
        /// lastMP holds the previous mouse position in screen coordinates, for incremental panning.
        /// panPoint is the drag offset from tapPoint, added to cached layers whose corners stay
        /// frozen during a press.
        /// </summary>
        private Point lastMP = Point.Empty;
        private Point panPoint = Point.Empty;
        /// <summary>
        /// True when the current press started on the zoom panel, so the move and up handlers do
        /// not treat it as a drag.
        /// </summary>
        private bool zoomTapped = false;
        /// <summary>
        /// areaMode fills the track polygon. areaModeMarkers draws the marker polygon and adds the
        /// area line to the values box.
        /// </summary>
        private bool areaMode = false;
        private bool areaModeMarkers = false;
        /// <summary>
        /// Measurement layer cache: the zoom level and tick it was built at, its bitmap, its
        /// projected screen corners and the geographic corners it covers. currentCreating marks a
        /// build queued on the pool, and redrawCurrent requests a rebuild even at an unchanged
        /// zoom.
        /// </summary>
        private int currentZoomLevel = -1;
        private int currentOldTS = Environment.TickCount;
        private Image currentImage = null;
        private Point msr_pTL = Point.Empty;
        private Point msr_pBR = Point.Empty;
        private DorsaVia.OnlineMaps.Geocode currentTopLeft;
        private DorsaVia.OnlineMaps.Geocode currentBottomRight;
        private bool currentCreating = false;
        private bool redrawCurrent = false;
        /// <summary>
        /// Geofence layer cache, used only for custom fences; its fields play the same roles as the
        /// measurement layer's.
        /// </summary>
        private int currentGFZoomLevel = -1;
        private int currentGFOldTS = Environment.TickCount;
        private Image currentGFImage = null;
        private Point gf_pTL = Point.Empty;
        private Point gf_pBR = Point.Empty;
        private DorsaVia.OnlineMaps.Geocode currentGFTopLeft;
        private DorsaVia.OnlineMaps.Geocode currentGFBottomRight;
        private bool currentCreatingGF = false;
        private bool redrawCurrentGF = false;
        /// <summary>
        /// Waypoint layer cache; its fields play the same roles as the measurement layer's.
        /// </summary>
        private int waypointsZoomLevel = -1;
        private int waypointsOldTS = Environment.TickCount;
        private Image waypointsImage = null;
        private Point wyp_pTL = Point.Empty;
        private Point wyp_pBR = Point.Empty;
        private DorsaVia.OnlineMaps.Geocode waypointsTopLeft;
        private DorsaVia.OnlineMaps.Geocode waypointsBottomRight;
        private bool waypointsCreating = false;
        private bool redrawWaypoints = false;
        /// <summary>
        /// Number of visible waypoints whose icon was null at the last build. A nonzero count keeps
        /// DrawWaypoints queueing rebuilds every 3000 ticks, so the icons appear once they are
        /// available.
        /// </summary>
        private int waypointsLeftUndrawn = 0;
        // Held while OnPaint draws the cached layers and while a pool thread swaps in a new one.
        private object imageLock = new object();

        #endregion

        #region Initialize

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the 500 ms timer and the mouse, resize and enabled-changed handlers. The timer is
        /// left disabled here and only starts when EnabledChanged fires.
        /// </summary>
        private void InitializeComponent()
        {
            this.myTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // myTimer
            // 
            this.myTimer.Interval = 500;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // TrackGraphic_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "TrackGraphic_CTRL";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TrackGraphic_CTRL_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TrackGraphic_CTRL_MouseDown);
            this.Resize += new System.EventHandler(this.TrackGraphic_CTRL_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TrackGraphic_CTRL_MouseUp);
            this.EnabledChanged += new System.EventHandler(this.TrackGraphic_CTRL_EnabledChanged);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Goes back to the mode before the last change. Because this goes through the setter,
        /// oldMode afterwards holds the mode just left, so a second call toggles back again.
        /// </summary>
        public void ResetCurrentMode()
        {
            if (CurrentMode != oldMode)
            {
                CurrentMode = oldMode;
            }
        }


        /// <summary>
        /// Assigning a different mode stores the current one in oldMode. Assigning the mode that is
        /// already active is the re-press gesture: AddWaypoint then opens the waypoint dialog at
        /// the map center, AddMarker adds a marker at the center, and both fall back to oldMode
        /// without changing it. Either way the mode icon is reloaded and the view invalidated.
        /// </summary>
        public WorkingModes CurrentMode
        {
            get
            {
                return currentMode;
            }
            set
            {
                if (value != currentMode)
                {
                    oldMode = currentMode;
                    currentMode = value;
                }
                else
                {
                    // Reached only when the mode being set equals the current one. This matches
                    // the add-mode prompt drawn in OnPaint, which tells the user to press the
                    // button again to use the center.
                    if (value == WorkingModes.AddWaypoint)
                    {
                        Position3D newpos = new Position3D(Center.Latitude, Center.Longitude, Distance.Empty);
                        if (GPSmeter_WM.AddEditWaypoint_Form == null)
                        {
                            GPSmeter_WM.AddEditWaypoint_Form = new AddEditWaypointForm();
                        }
                        GPSmeter_WM.AddEditWaypoint_Form.Set(newpos);
                        // ShowDialog blocks until the form closes. The waypoint layer is then
                        // flagged for rebuild so that a new waypoint appears.
                        GPSmeter_WM.AddEditWaypoint_Form.ShowDialog();
                        
                        redrawWaypoints = true;
                        // Set on the field, not the property, so oldMode keeps its value and the
                        // icon switch below uses the restored mode.
                        currentMode = oldMode;
                    }

                    if (value == WorkingModes.AddMarker)
                    {
                        if (MeasurementsManager.CurrentMeasurement != null)
                        {
                            MeasurementsManager.CurrentMeasurement.AddMarker(Center);
                            ConfigManager.PlaySound("AddMarker");
                            redrawCurrent = true;
                        }
                        currentMode = oldMode;
                    }
                }

                if (CurrentModeImage != null)
                {
                    CurrentModeImage.Dispose();
                    CurrentModeImage = null;
                }

                // Track, and any mode not listed, leaves CurrentModeImage null, so OnPaint draws
                // no mode icon.
                switch (currentMode)
                {
                    case WorkingModes.Info:
                        CurrentModeImage = GraphicsManager.GetImage("trackmodeicon_INFO.png");
                        break;
                    case WorkingModes.Beeline:
                        CurrentModeImage = GraphicsManager.GetImage("trackmodeicon_BEELINE.png");
                        break;
                    case WorkingModes.Move:
                        CurrentModeImage = GraphicsManager.GetImage("trackmodeicon_MOVE.png");
                        break;
                    case WorkingModes.AddMarker:
                        CurrentModeImage = GraphicsManager.GetImage("trackmodeicon_MARKER.png");
                        break;
                    case WorkingModes.AddWaypoint:
                        CurrentModeImage = GraphicsManager.GetImage("trackmodeicon_POI.png");
                        break;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Translated label for the four viewing modes; the add modes yield an empty string.
        /// </summary>
        private string CurrentModeString
        {
            get
            {
                switch (CurrentMode)
                {
                    case WorkingModes.Info: return ConfigManager.myLanguageManager.Translate("Info");
                    case WorkingModes.Beeline: return ConfigManager.myLanguageManager.Translate("Lineal");
                    case WorkingModes.Move: return ConfigManager.myLanguageManager.Translate("Move");
                    case WorkingModes.Track: return ConfigManager.myLanguageManager.Translate("Track length");
                }
                return "";
            }
        }

        /// <summary>
        /// Loads the saved view from ConfigManager. Display switches are assigned to fields, so the
        /// property setters' write-back to ConfigManager and their invalidation do not run. ommode
        /// is set before TMS.Zoom and Center because TMS picks its session from ommode, and the
        /// zoom and center must land on that session.
        /// </summary>
        public TrackGraphic_CTRL()
            : base()
        {
            InitializeComponent();

            this.attr.SetColorKey(transparentColor, transparentColor);

            // Moving from the initial Move to Info also records Move as oldMode and loads the Info
            // icon.
            this.CurrentMode = WorkingModes.Info;
            this.showWaypoints = ConfigManager.trackgraphic_showwaypoints;
            this.showGeoFence = ConfigManager.trackgraphic_showgeofence;
            this.showLegend = ConfigManager.trackgraphic_showinfo;
            this.showValues = ConfigManager.trackgraphic_showvalues;
            this.trackColor = ConfigManager.trackgraphic_trackcolor;

            this.ommode = ConfigManager.mapview_lastonlinemapmode;
            this.TMS.Zoom = ConfigManager.mapview_lastzoom;

            // The Center setter also sets stillcentered and writes the same values back to
            // ConfigManager.
            this.Center = new Position(new Latitude(ConfigManager.mapview_lastcenter_lat), new Longitude(ConfigManager.mapview_lastcenter_lon));

            HideOverlayImage();
        }

        #endregion

        /// <summary>
        /// Setting the index only requests a layer rebuild. The ring appears after the next
        /// measurement build, which is throttled to one per 3000 ticks.
        /// </summary>
        public int HightlightMarker
        {
            get
            {
                return hightlightMarker;
            }
            set
            {
                hightlightMarker = value;
                redrawCurrent = true;
            }
        }

        /// <summary>
        /// True fits the view at once through Unzoom and rebuilds the track layer. False only
        /// clears the flag; ZoomIn and ZoomOut set it to false, so a manual zoom ends automatic
        /// fitting.
        /// </summary>
        public bool KeepUnzoomed
        {
            get
            {
                return keepUnzoomed;
            }
            set
            {
                keepUnzoomed = value;
                if (value)
                {
                    Unzoom();
                    redrawCurrent = true;
                }
            }
        }

        public bool Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
            }
        }

        /// <summary>
        /// Turning waypoints off drops the cached layer. Turning them on again shows nothing until
        /// a rebuild has been queued after the 3000 tick throttle. The choice is saved to
        /// ConfigManager.
        /// </summary>
        public bool ShowWaypoints
        {
            get
            {
                return showWaypoints;
            }
            set
            {
                showWaypoints = value;
                if (!value && this.waypointsImage != null)
                {
                    this.waypointsImage.Dispose();
                    this.waypointsImage = null;
                }
                ConfigManager.trackgraphic_showwaypoints = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Like ShowWaypoints, turning the fence off drops the cached custom-fence layer, and the
        /// choice is saved.
        /// </summary>
        public bool ShowGeoFence
        {
            get
            {
                return showGeoFence;
            }
            set
            {
                showGeoFence = value;
                if (!value && this.currentGFImage != null)
                {
                    this.currentGFImage.Dispose();
                    this.currentGFImage = null;
                }
                ConfigManager.trackgraphic_showgeofence = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Draws the measurement's bounding rectangle in the track color when the measurement has
        /// more than two points. The choice is not saved.
        /// </summary>
        public bool ShowExtendedGeoRectangle
        {
            get
            {
                return showExtendedGeoRectangle;
            }
            set
            {
                showExtendedGeoRectangle = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Point in relation to back buffer!
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        private Point ConvertPosition(Position pos)
        {
            // Projects through the active session against the back buffer's size. Before the first
            // buffer exists, every position maps to Point.Empty, the top-left corner.
            if (offi != null)
            {
                return TMS.ConvertToScreenpoint(new DorsaVia.OnlineMaps.Geocode(pos.Latitude.DecimalDegrees, pos.Longitude.DecimalDegrees), offi.Width, offi.Height);
            }
            else
            {
                return Point.Empty;
            }
        }

        /// <summary>
        /// Inverse of ConvertPosition: maps a back-buffer pixel to a geographic position. It
        /// returns Position.Empty while no buffer exists, which RedrawLegende detects through
        /// Center.
        /// </summary>
        private Position ConvertScreenpoint(Point p)
        { 
            if (offi != null)
            {
                DorsaVia.OnlineMaps.Geocode g = TMS.ConvertFromScreenpoint(p, offi.Width, offi.Height);
                return new Position(new Latitude(g.Latitude), new Longitude(g.Longitude));
            }
            else
            {
                return Position.Empty;
            }
        }

        /// <summary>
        /// Reads the position under the middle of the client area. The setter moves only the active
        /// session, so the other sessions keep their own centers until OnlineMapMode copies this
        /// one across.
        /// </summary>
        public Position Center
        {
            get
            {
                return ConvertScreenpoint(new Point(ClientSize.Width / 2, ClientSize.Height / 2));
            }
            set
            {
                TMS.CenterMap(new DorsaVia.OnlineMaps.Geocode(value.Latitude.DecimalDegrees, value.Longitude.DecimalDegrees));
                ConfigManager.mapview_lastcenter_lat = value.Latitude.DecimalDegrees;
                ConfigManager.mapview_lastcenter_lon = value.Longitude.DecimalDegrees;
                stillcentered = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Half the shorter visible side. In landscape it uses the north-south extent along the
        /// west edge; otherwise it uses the west-east extent along the north edge. For example, an
        /// 800×480 view spanning 2 km from north to south gives a radius of 1 km.
        /// </summary>
        public Distance Radius
        {
            get
            {
                Size s = this.ClientSize;
                if (s.Width >	this.ClientSize.Height)
                {
                    Distance di = this.NorthwestVisible.DistanceTo(new Position(this.SoutheastVisible.Latitude, this.NorthwestVisible.Longitude));
                    return di.Divide(2);
                }
                else
                {
                    return this.NorthwestVisible.DistanceTo(new Position(this.NorthwestVisible.Latitude, this.SoutheastVisible.Longitude)).Divide(2);
                }
            }

        }

        /// <summary>
        /// Zoom in image on GPSMA3.
        /// </summary>
        public void ZoomIn()
        {
            // Does nothing at the session's zoom limit. The info text is shown only without an
            // online map, and it states the level after the step, computed before TMS changes it.
            if (TMS.CanZoomIn)
            {
                KeepUnzoomed = false; // reset unzoom mode
                if (this.OnlineMapMode == OnlineMapModes.none)
                {
                    SetInfotext("Zoom " + (TMS.Zoom + 1));
                }
                TMS.ZoomIn();
                this.redrawLegende = true;
                ConfigManager.mapview_lastzoom = TMS.Zoom;
            }
        }

        /// <summary>
        /// Zoom out image on GPSMAP.
        /// </summary>
        public void ZoomOut()
        {
            // Mirror of ZoomIn. The legend is flagged because its width, height and radius all
            // depend on the zoom.
            if (TMS.CanZoomOut)
            {
                KeepUnzoomed = false; // reset unzoom mode
                if (this.OnlineMapMode == OnlineMapModes.none)
                {
                    this.SetInfotext("Zoom " + (TMS.Zoom - 1));
                }
                TMS.ZoomOut();
                this.redrawLegende = true;
                ConfigManager.mapview_lastzoom = TMS.Zoom;
            }
        }

        /// <summary>
        /// Geographic position of the top-left client pixel.
        /// </summary>
        private Position NorthwestVisible
        {
            get
            {
                return this.ConvertScreenpoint(new Point(0, 0));
            }
        }

        /// <summary>
        /// Position of the bottom-right client pixel, (Width−1, Height−1). The layer builders
        /// instead sample (Width, Height), one pixel past it.
        /// </summary>
        private Position SoutheastVisible
        {
            get
            {
                return this.ConvertScreenpoint(new Point(this.ClientSize.Width - 1, this.ClientSize.Height - 1));
            }
        }

        /// <summary>
        /// Fits the view. With more than five points, the measurement's bounding box is fitted into
        /// the client size, passing 19 to FitPOIToDimensions. Otherwise, with a 2D fix, the view
        /// goes to zoom 10 around the GPS position; failing that, to zoom 0 around the current
        /// center. It then saves the view and switches to custom mode.
        /// </summary>
        public void Unzoom()
        {
            try
            {
                if (MeasurementsManager.CurrentMeasurement != null && MeasurementsManager.CurrentMeasurement.Count > 5)
                {
                    Geocode[] gca = { new Geocode(MeasurementsManager.CurrentMeasurement.TopLeft.Latitude.DecimalDegrees, MeasurementsManager.CurrentMeasurement.TopLeft.Longitude.DecimalDegrees), new Geocode(MeasurementsManager.CurrentMeasurement.BottomRight.Latitude.DecimalDegrees, MeasurementsManager.CurrentMeasurement.BottomRight.Longitude.DecimalDegrees) };
                    TMS.FitPOIToDimensions(this.ClientSize.Width, this.ClientSize.Height, 19, gca);
                    this.SetInfotext("Zoom " + TMS.Zoom);
                }
                else
                {
                    if (GPSinterface.GotFix2D)
                    {
                        TMS.Zoom = 10;
                        this.Center = GPSinterface.CurrentPosition;
                    }
                    else
                    { 
                        // The center is read before the zoom changes, since Center is computed
                        // through the session at its current zoom; it is then reapplied at zoom 0.
                        Position p = this.Center;
                        TMS.Zoom = 0;
                        this.SetInfotext("Zoom " + TMS.Zoom);
                        this.Center = p;
                    }
                }

                ConfigManager.mapview_lastzoom = TMS.Zoom;
                ConfigManager.mapview_lastcenter_lat = this.Center.Latitude.DecimalDegrees;
                ConfigManager.mapview_lastcenter_lon = this.Center.Longitude.DecimalDegrees;

                // The Mode setter also sets CurrentMode to Move when switching to custom.
                this.Mode = Modes.custom;
                redrawLegende = true;
                // Cleared only on success. If anything above throws, the empty catch leaves
                // unzoomNow set, and the timer tries again on its next tick while the measurement
                // runs.
                this.unzoomNow = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Rounds to a whole unit with Math.Round's default round-half-to-even. Metric switches to
        /// km above 10000 m: 12345 m gives "12km" and 9876.4 m gives "9876m". An unknown unit falls
        /// through to an empty string.
        /// </summary>
        public string FormatLength(Distance dist)
        {
            string NormalKm = "km";
            string NormalMi = "mi";
            string NormalM = "m";
            string NormalFt = "ft";
            string NormalNm = "NM";
                        
            switch (ConfigManager.LenghtUnit)
            {
                case ConfigManager.LenghtUnits.metric :
                    // km, m
                    if (dist.ToMeters().Value > 10000)
                    {
                        return Math.Round(dist.ToMeters().Value / 1000) + NormalKm;
                    }
                    else
                    {
                        return Math.Round(dist.ToMeters().Value) + NormalM;
                    }
                // Nautical and statute both switch on feet. Above 10000 ft they give whole NM or
                // mi; otherwise they give feet, so 3048 m (exactly 10000 ft) gives "10000ft".
                case ConfigManager.LenghtUnits.nautical:
                    if (dist.ToFeet().Value > 10000)
                    {
                        return Math.Round(dist.ToNauticalMiles().Value) + NormalNm;
                    }
                    else
                    {
                        return Math.Round(dist.ToFeet().Value) + NormalFt;
                    }
                case ConfigManager.LenghtUnits.statute :
                    //mi, ft
                    if (dist.ToFeet().Value > 10000)
                    {
                        return Math.Round(dist.ToStatuteMiles().Value) + NormalMi;
                    }
                    else
                    {
                        return Math.Round(dist.ToFeet().Value) + NormalFt;
                    }
            }
            return "";
        }

        /// <summary>
        /// Turning the legend on requests a build; turning it off drops the bitmap. The choice is
        /// saved to ConfigManager.
        /// </summary>
        public bool ShowLegend
        {
            get
            {
                return showLegend;
            }
            set
            {
                this.showLegend = value;
                this.redrawLegende = value;
                if (!value && this.i_Legende != null)
                {
                    this.i_Legende.Dispose();
                    this.i_Legende = null;
                }
                ConfigManager.trackgraphic_showinfo = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Turning values off drops the readout bitmap. Unlike the other display switches, this one
        /// is not written to ConfigManager.
        /// </summary>
        public bool ShowValues
        {
            get
            {
                return showValues;
            }
            set
            {
                showValues = value;
                if (!value && this.i_Values != null)
                {
                    this.i_Values.Dispose();
                    this.i_Values = null;
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Disposes the current overlays, then keeps a copy of the given list. The copy shares the
        /// OverlayImage objects with the caller's list, and this control disposes them later. A
        /// null list makes the List constructor throw.
        /// </summary>
        public void SetOverlayImages(List<OverlayImage> ois)
        {
            if (CustomOIs != null)
            {
                for (int i = 0; i < CustomOIs.Count; i++)
                {
                    CustomOIs[i].Dispose();
                }
            }
            CustomOIs = new List<OverlayImage>(ois);
            this.Invalidate();
        }

        /// <summary>
        /// Disposes and forgets all overlays. It invalidates only when there were some.
        /// </summary>
        public void HideOverlayImage()
        {
            if (CustomOIs != null)
            {
                for (int i = 0; i < CustomOIs.Count; i++)
                {
                    CustomOIs[i].Dispose();
                }
                CustomOIs.Clear();
                CustomOIs = null;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Appends without disposing anything; the list is created on first use.
        /// </summary>
        public void AddOverlayImage(OverlayImage oi)
        {
            if (CustomOIs == null)
            {
                CustomOIs = new List<OverlayImage>();
            }
            CustomOIs.Add(oi);

            this.Invalidate();
        }

        /// <summary>
        /// Reads zoom and center from the session for the old mode before switching, since TMS
        /// follows ommode, then applies both to the new session. For example, going from Road at
        /// zoom 12 to Satellite keeps zoom 12 and the same center. The Center setter does the
        /// invalidation.
        /// </summary>
        public OnlineMapModes OnlineMapMode
        {
            get
            {
                return ommode;
            }
            set
            {
                int zoom = this.TMS.Zoom;
                Position c = this.Center;

                ommode = value;

                TMS.Zoom = zoom;
                this.Center = c;

                ConfigManager.mapview_lastonlinemapmode = value;
            }
        }

        /// <summary>
        /// Session for the current ommode; values outside the enum fall back to the blank session.
        /// </summary>
        private TiledMapSession TMS
        {
            get
            {
                switch (ommode)
                {
                    case OnlineMapModes.none: return tm_NONE;
                    case OnlineMapModes.Road: return tm_ROAD;
                    case OnlineMapModes.Satellite: return tm_SATELLITE;
                    case OnlineMapModes.Hybrid: return tm_HYBRID;

                    default : return tm_NONE;
                }
            }
        }

        /// <summary>
        /// none skips tile drawing, leaving the grid background under the layers; the others draw
        /// tiles through their session.
        /// </summary>
        public enum OnlineMapModes
        {
            none,
            Road,
            Satellite,
            Hybrid
        }

        /// <summary>
        /// live keeps the view centered on the GPS position through the timer and the Mode setter;
        /// custom lets the user pan in Move mode.
        /// </summary>
        public enum Modes
        {
            live = 0,
            custom = 1
        }

        /// <summary>
        /// Info and Beeline show readouts during a press, and Move pans. AddWaypoint and AddMarker
        /// are one-shot modes that revert after placing an item.
        /// </summary>
        public enum WorkingModes
        {
            Info,
            Move,
            Beeline,
            Track,
            AddWaypoint,
            AddMarker
        }

        /// <summary>
        /// Resetting refreshCounter gives the message the full four ticks before the timer clears
        /// it. It also delays the tile aging and the live recentering tied to the same counter.
        /// </summary>
        private void SetInfotext(string text)
        {
            infoText = text;
            refreshCounter = 0;
            this.Invalidate();
        }

        /// <summary>
        /// Draws the existing legend first, so a rebuild started here shows on the next paint. The
        /// rebuild runs synchronously on the paint thread, unlike the values box.
        /// </summary>
        private void DrawLegend(Graphics offg)
        {
            try
            {
                // Placed 2 px in from the bottom-right corner of the control.
                if (i_Legende != null) offg.DrawImage(this.i_Legende, this.Width - 2 - i_Legende.Width, this.Height - i_Legende.Height - 2);
                else last_redraw_legend = 0;

                // Builds only on request and at most once per 3000 ticks after the last build;
                // redrawingLegend guards against re-entry.
                if (redrawLegende && !redrawingLegend && Environment.TickCount - last_redraw_legend >= 3000)
                {
                    redrawingLegend = true;
                    RedrawLegende();
                }
            }
            catch (Exception) { ;}
        }

        /// <summary>
        /// Builds a small boxed text with the width, height and radius of the visible area, each
        /// labeled by the first letter of its translated word, plus the zoom level. The text is
        /// measured on a throwaway 1×1 bitmap so the real bitmap can be sized with 4 px to spare.
        /// </summary>
        private void RedrawLegende()
        {
            try
            {
                // Center is Position.Empty before the back buffer exists, so no legend is built
                // then.
                if (ShowLegend && Center != Position.Empty)
                {

                    Font f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);

                    Distance distWidth = NorthwestVisible.DistanceTo(new Position(NorthwestVisible.Latitude, SoutheastVisible.Longitude));
                    Distance distHeight = NorthwestVisible.DistanceTo(new Position(SoutheastVisible.Latitude, NorthwestVisible.Longitude));

                    // An empty translation makes the [0] index throw. The catch then leaves the
                    // previous legend in place, because it is only disposed further down.
                    string legendText = "[" + ConfigManager.myLanguageManager.Translate("Width").ToUpper()[0] + "] " + FormatLength(distWidth) + "\r\n[" + ConfigManager.myLanguageManager.Translate("Height").ToUpper()[0] + "] " + FormatLength(distHeight) + "\r\n[" + ConfigManager.myLanguageManager.Translate("Radius").ToUpper()[0] + "] " + FormatLength(Radius);
                    legendText += "\r\n[Zoom] " + TMS.Zoom;
                    Image itemp = new Bitmap(1, 1);
                    Graphics gtemp = Graphics.FromImage(itemp);

                    SizeF sf = gtemp.MeasureString(legendText, f);

                    gtemp.Dispose();
                    itemp.Dispose();

                    if (i_Legende != null) i_Legende.Dispose();
                    i_Legende = new Bitmap((int)sf.Width + 4, (int)sf.Height + 4);
                    Graphics g = Graphics.FromImage(i_Legende);

                    // VGA fills one pixel past the bitmap, and the excess is clipped. It also
                    // insets the text by 2 px instead of 1.
                    if (GraphicsManager.IsVGA)
                    {
                        g.FillRectangle(new SolidBrush(Color.LightGray), 0, 0, (int)sf.Width + 5, (int)sf.Height + 5);
                        g.DrawRectangle(new Pen(Color.Gray), 0, 0, (int)sf.Width + 3, (int)sf.Height + 3);
                        g.DrawString(legendText, f, new SolidBrush(Color.Black), 2, 2);
                    }
                    else
                    {
                        g.FillRectangle(new SolidBrush(Color.LightGray), 0, 0, (int)sf.Width + 3, (int)sf.Height + 3);
                        g.DrawRectangle(new Pen(Color.Gray), 0, 0, (int)sf.Width + 3, (int)sf.Height + 3);
                        g.DrawString(legendText, f, new SolidBrush(Color.Black), 1, 1);
                    }

                    g.Dispose();
                    f.Dispose();
                }
            }
            catch (Exception) { ;}
            // Runs after success and after failure alike. A failed build is therefore retried only
            // when something sets redrawLegende again, and never sooner than 3000 ticks later.
            last_redraw_legend = Environment.TickCount;
            this.redrawLegende = false;
            redrawingLegend = false;
        }

        /// <summary>
        /// Centers the values box on the middle of the measurement's bounding box and clamps it
        /// inside the control. GeocodeToCenterRelativePoint gives offsets from the view center,
        /// hence the added half width and half height. Example: in a 480 px wide control with a 100
        /// px box and a midpoint at x 450, x starts at 400, would overrun to 500, and is clamped to
        /// 380.
        /// </summary>
        private void DrawValues(Graphics offg)
        {
            try
            {
                if (i_Values != null && MeasurementsManager.CurrentMeasurement != null )
                {
                    Point pTL = TMS.GeocodeToCenterRelativePoint(new Geocode(MeasurementsManager.CurrentMeasurement.TopLeft.Latitude.DecimalDegrees, MeasurementsManager.CurrentMeasurement.TopLeft.Longitude.DecimalDegrees));
                    pTL.X += this.Width / 2;
                    pTL.Y += this.Height / 2;

                    Point pBR = TMS.GeocodeToCenterRelativePoint(new Geocode(MeasurementsManager.CurrentMeasurement.BottomRight.Latitude.DecimalDegrees, MeasurementsManager.CurrentMeasurement.BottomRight.Longitude.DecimalDegrees));
                    pBR.X += this.Width / 2;
                    pBR.Y += this.Height / 2;

                    int x = pTL.X + (pBR.X - pTL.X) / 2 - i_Values.Width / 2;
                    int y = pTL.Y + (pBR.Y - pTL.Y) / 2 - i_Values.Height / 2;
                    if (x < 0) x = 0;
                    if (x + i_Values.Width > this.Width) x = this.Width - i_Values.Width;
                    if (y < 0) y = 0;
                    if (y + i_Values.Height > this.Height) y = this.Height - i_Values.Height;

                    offg.DrawImage(this.i_Values, x, y);
                    
                }
                else last_redraw_value = 0;

                // Same throttle as the legend, but the build is handed to the thread pool.
                if (redrawValues && !redrawingValues && Environment.TickCount - last_redraw_value >= 3000)
                {
                    redrawingValues = true;
                    ThreadPool.QueueUserWorkItem(new WaitCallback(RedrawValues));
                }
            }
            catch (Exception) { ;}
        }

        /// <summary>
        /// Runs on a pool thread. It builds the readout text (area first when AreaModeMarkers is
        /// set, then distance) and draws it into a new boxed bitmap laid out like the legend.
        /// </summary>
        private void RedrawValues(object state)
        {
            try
            {
                if (ShowValues && MeasurementsManager.CurrentMeasurement != null)
                {

                    Font f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
                    string t = "";
                    // Area
                    if (AreaModeMarkers)
                    {
                        t += MeasurementsManager.FormatArea(MeasurementsManager.CurrentMeasurement.AreaMarkers, true, true) + "\r\n";
                    }
                    t += MeasurementsManager.FormatLength(MeasurementsManager.CurrentMeasurement.Distance, true, true);

                    Image itemp = new Bitmap(1, 1);
                    Graphics gtemp = Graphics.FromImage(itemp);
                    
                    SizeF sf = gtemp.MeasureString(t, f);

                    gtemp.Dispose();
                    itemp.Dispose();

                    if (i_Values != null) i_Values.Dispose();
                    i_Values = new Bitmap((int)sf.Width + 4, (int)sf.Height + 4);
                    Graphics g = Graphics.FromImage(i_Values);

                    if (GraphicsManager.IsVGA)
                    {
                        g.FillRectangle(new SolidBrush(Color.LightGray), 0, 0, (int)sf.Width + 5, (int)sf.Height + 5);
                        g.DrawRectangle(new Pen(Color.Gray), 0, 0, (int)sf.Width + 3, (int)sf.Height + 3);
                        g.DrawString(t, f, new SolidBrush(Color.Black), 2, 2);
                    }
                    else
                    {
                        g.FillRectangle(new SolidBrush(Color.LightGray), 0, 0, (int)sf.Width + 3, (int)sf.Height + 3);
                        g.DrawRectangle(new Pen(Color.Gray), 0, 0, (int)sf.Width + 3, (int)sf.Height + 3);
                        g.DrawString(t, f, new SolidBrush(Color.Black), 1, 1);
                    }

                    g.Dispose();
                    f.Dispose();
                }
            }
            catch (Exception) { ;}
            // The timestamp and flags are reset whether or not the build succeeded.
            last_redraw_value = Environment.TickCount;
            this.redrawValues = false;
            redrawingValues = false;
        }

        /// <summary>
        /// Composes the frame on the back buffer from bottom to top: grid, map tiles, overlays,
        /// measurement layer, bounding rectangle, geofence, waypoints, GPS position, mode icon,
        /// live label, tap readouts, crosshair, legend, values, add-mode prompt, working icon, zoom
        /// panel, info text and border. Only OutOfMemoryException is caught here.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Font f = new Font(FontFamily.GenericMonospace, 12, FontStyle.Regular);

                // True in the add modes; the legend, values and zoom panel are then left out of
                // the frame.
                bool isNotWaypointDisplay = false;

                if (CurrentMode == WorkingModes.AddWaypoint)
                {
                    isNotWaypointDisplay = true;
                }

                if (CurrentMode == WorkingModes.AddMarker)
                {
                    isNotWaypointDisplay = true;
                }

                // Backbuffer
                if (offi == null)
                {
                    // Created here when no resize has run yet. gRender.Graphics is set only in the
                    // resize handler.
                    offi = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                }
                if (offg == null) offg = Graphics.FromImage(offi);

                bool needUpdate = false; // Set whether we need updates from the image renderer
                int ret = 0;

                // Copying bg first erases the previous frame; BackColor serves as the fallback
                // before the grid exists.
                if (bg != null)
                {
                    offg.DrawImage(bg, 0, 0);
                }
                else
                {
                    offg.Clear(this.BackColor);
                }

                // Draw online maps
                if (ommode != OnlineMapModes.none)
                {
                    // Tiles can arrive on another thread. The callback marshals Invalidate onto
                    // the UI thread with Invoke. With cache-only on, the session fetches none.
                    TMS.UseCacheOnly = ConfigManager.onlinemaps_usecacheonly;
                    // Invoke waits until the UI thread has run the delegate, so the tile thread is
                    // held until Invalidate has been called.
                    ret = TMS.DrawMap(gRender, 0, 0, offi.Width, offi.Height, new WaitCallback(delegate(object o)
                    {
                        this.Invoke(new EventHandler(delegate(object sender, EventArgs args)
                        {
                            this.Invalidate();
                        }));
                    }), null);
                    // ret = 0 : no updates possible or no updates needed
                    // ret > 0 : downloaded at least one tile
                    if (ret > 0 && !ConfigManager.onlinemaps_usecacheonly)
                    {
                        needUpdate = true;
                    }
                }

                // A waypoint build in flight also shows the working icon.
                if (waypointsCreating)
                {
                    needUpdate = true;
                }

                // custom overlay images
                if (CustomOIs != null)
                {
                    // stillLoading stops the loop at the first overlay still loading, so overlays
                    // after it are not drawn on this frame.
                    bool stillLoading = false;
                    // The bounds start at the opposite extremes so the first drawn overlay sets
                    // all four.
                    double minN = Double.MinValue,
                        maxW = Double.MaxValue,
                        maxS = Double.MaxValue,
                        maxE = Double.MinValue;

                    List<int> errorlist = new List<int>();
                    
                    try
                    {
                        for (int i = 0; i < CustomOIs.Count; i++)
                        {
                            if (CustomOIs[i].IsLoading)
                            {
                                needUpdate = true;
                                stillLoading = true;
                                this.loadingOIS = true;
                                break;
                            }
                            // Each overlay is stretched from its own pixels to its projected
                            // corners, so it scales with the zoom.
                            Point pNW = ConvertPosition(new Position(new Latitude(this.CustomOIs[i].Northwest.Latitude.DecimalDegrees), new Longitude(this.CustomOIs[i].Northwest.Longitude.DecimalDegrees)));
                            Point pSE = ConvertPosition(new Position(new Latitude(this.CustomOIs[i].Southeast.Latitude.DecimalDegrees), new Longitude(this.CustomOIs[i].Southeast.Longitude.DecimalDegrees)));
                            if (CustomOIs[i].Image != null)
                            {
                                // The kept bounds are the largest north, the smallest west, the
                                // smallest south and the largest east: the area around all drawn
                                // overlays.
                                minN = Math.Max(minN, this.CustomOIs[i].Northwest.Latitude.DecimalDegrees);
                                maxW = Math.Min(maxW, this.CustomOIs[i].Northwest.Longitude.DecimalDegrees);
                                maxS = Math.Min(maxS, this.CustomOIs[i].Southeast.Latitude.DecimalDegrees);
                                maxE = Math.Max(maxE, this.CustomOIs[i].Southeast.Longitude.DecimalDegrees);

                                offg.DrawImage(this.CustomOIs[i].Image, new Rectangle(pNW.X, pNW.Y, pSE.X - pNW.X, pSE.Y - pNW.Y), new Rectangle(0, 0, CustomOIs[i].Image.Width, CustomOIs[i].Image.Height), GraphicsUnit.Pixel);
                            }
                            else
                            {
                                // An overlay without an image is disposed here and listed for
                                // removal.
                                this.CustomOIs[i].Dispose();
                                errorlist.Add(i);
                            }
                        }

                        // Failed overlays are removed from the highest index down, so earlier
                        // removals do not shift indexes still to be removed. All are removed
                        // before the first message, as the timer paints again under the modal box.
                        List<string> failed = new List<string>();
                        for (int i = errorlist.Count - 1; i >= 0; i--)
                        {
                            failed.Add(this.CustomOIs[errorlist[i]].Filename);
                            this.CustomOIs.RemoveAt(errorlist[i]);
                        }
                        foreach (string filename in failed)
                        {
                            MessageBox.Show(ConfigManager.myLanguageManager.Translate("Could not load overlay image <FILENAME>. Please recheck your overlay file and keep as much as possible memory free.").Replace("<FILENAME>", filename), ConfigManager.myLanguageManager.Translate("Error loading overlay!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        }
                    }
                    catch (Exception) { ;}
                    
                    // Runs once after loading finishes. The map is fitted to the combined bounds
                    // of the drawn overlays, passing 20 to FitPOIToDimensions, and the legend is
                    // rebuilt for the new view.
                    if (loadingOIS && !stillLoading)
                    {
                        TMS.FitPOIToDimensions(offi.Width, offi.Height, 20, new Geocode(minN, maxW), new Geocode(maxS, maxE));
                        redrawLegende = true;
                        loadingOIS = false;
                    }
                }

                // GPS data on top of online maps
                lock (imageLock) DrawCurrentMeasurement(offg);

                if (MeasurementsManager.CurrentMeasurement != null)
                { 
                    // A measurement build in flight shows the working icon only when the
                    // measurement is neither running nor auto-saving.
                    if (currentCreating && MeasurementsManager.CurrentMeasurement.Status != Measurement.MeasurementStatus.Running && MeasurementsManager.CurrentMeasurement.Status != Measurement.MeasurementStatus.AutoSaving)
                    {
                        needUpdate = true;
                    }

                    if (ShowExtendedGeoRectangle && MeasurementsManager.CurrentMeasurement.Count > 2)
                    {
                        // The corners come from the measurement's TopLeft and BottomRight and are
                        // projected again every frame, so the rectangle follows pan and zoom at
                        // once.
                        Point p1 = ConvertPosition(MeasurementsManager.CurrentMeasurement.TopLeft);
                        Point p2 = ConvertPosition(MeasurementsManager.CurrentMeasurement.BottomRight);
                        offg.DrawRectangle(new Pen(TrackColor, 2), p1.X, p1.Y, p2.X -p1.X, p2.Y-p1.Y);
                    }
                }

                if (ShowGeoFence && ConfigManager.GeoFence.IsRunning)
                {
                    // Outside the fence, the fence and a warning with a 2 px black shadow appear
                    // only on even seconds, so they blink. Inside the fence, it is drawn on every
                    // frame.
                    if (ConfigManager.GeoFence.CurrentPositionState == GeoFence.PositionStates.Outside)
                    {
                        DateTime dt = DateTime.Now;
                        if (dt.Second % 2 == 0)
                        {
                            lock (imageLock) DrawCurrentGeoFence(offg);
                            string t = "GeoFence\r\n" + ConfigManager.myLanguageManager.Translate("OUT OF BOUNDS!");

                            if (f != null) f.Dispose();
                            f = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
                            SizeF sf = offg.MeasureString(t, f);

                            offg.DrawString(t, f, new SolidBrush(Color.Black), 2 + (this.Width - sf.Width) / 2, 2 + (this.Height - sf.Height) / 2);
                            offg.DrawString(t, f, new SolidBrush(Color.Red), (this.Width - sf.Width) / 2, (this.Height - sf.Height) / 2);
                        }
                    }
                    else
                    {
                        lock (imageLock) DrawCurrentGeoFence(offg);
                    }
                }

                // With no waypoints, the layer is neither drawn nor rebuilt.
                if (ShowWaypoints && WaypointsManager.Count > 0)
                {
                    lock (imageLock) DrawWaypoints(offg);
                }

                // GPS-Point
                if (GPSinterface.GotFix2D && GPSinterface.CurrentPosition != null)
                {
                    Point p = this.ConvertPosition(GPSinterface.CurrentPosition);
                    float penwidth = 1;
                    int stroke = 1;
                    // A position that projects exactly onto (0,0) reads as Point.Empty and is not
                    // drawn.
                    if (p != Point.Empty)
                    {

                        DateTime dt = DateTime.Now;
                        if (dt.Second % 2 == 0)
                        {
                            curPosMulti = 8;
                        }
                        else
                        {
                            curPosMulti = 4;
                        }

                        if (GraphicsManager.IsVGA)
                        {
                            curPosMulti *= 2;
                            stroke *= 2;
                            penwidth *= 2;
                        }

                        // A filled dot of radius stroke plus a ring of radius curPosMulti: 1 px
                        // and 8 or 4 px normally, and 2 px and 16 or 8 px on VGA.
                        offg.FillEllipse(new SolidBrush(Color.Red), p.X - stroke, p.Y - stroke, 2 * stroke, 2 * stroke);
                        offg.DrawEllipse(new Pen(Color.Red, penwidth), p.X - curPosMulti, p.Y - curPosMulti, 2 * curPosMulti, 2 * curPosMulti);
                    }
                }

                // Square mode icon in the top-right corner, sized to a twelfth of the width, or a
                // sixteenth when the primary screen is landscape; 480 px wide gives 40 px or 30
                // px. It is hidden during a press.
                if (tapPoint == Point.Empty && CurrentModeImage != null )
                {
                    int ico_width = this.Width / 12;
                    Rectangle r = Screen.PrimaryScreen.Bounds;
                    if (r.Width > Screen.PrimaryScreen.Bounds.Height)
                    {
                        ico_width = (int)(this.Width / 16);
                    }

                    offg.DrawImage(CurrentModeImage, new Rectangle(this.Width - ico_width, 0, ico_width, ico_width), 0, 0, CurrentModeImage.Width, CurrentModeImage.Height, GraphicsUnit.Pixel, attr);
                }

                // locked to position?
                if (Mode == Modes.live)
                {
                    // Red label in the bottom-left corner while the view follows the GPS.
                    SizeF soffy = offg.MeasureString(ConfigManager.myLanguageManager.Translate("Live view!"), f);
                    offg.DrawString(ConfigManager.myLanguageManager.Translate("Live view!"), f, new SolidBrush(Color.Red), 1, this.Height - soffy.Height - 1);
                }

                if (tapPoint != Point.Empty)
                {
                    Position pFrom = this.ConvertScreenpoint(tapPoint);
                    Position pTo = this.ConvertScreenpoint(moverPoint);

                    if (CurrentMode == WorkingModes.Info)
                    {
                        // Info mode shows the pressed position's coordinates in a box at the press
                        // point, shifted left or up so it stays inside the client area.
                        SizeF sf = offg.MeasureString(MeasurementsManager.FormatPosition(pFrom, "\r\n"), f);
                        int xx = tapPoint.X;
                        int yy = tapPoint.Y;
                        if (xx + (int)sf.Width > this.ClientSize.Width) xx = this.ClientSize.Width - (int)sf.Width;
                        if (yy + (int)sf.Height > this.ClientSize.Height) yy = this.ClientSize.Height - (int)sf.Height;
                        offg.FillRectangle(new SolidBrush(Color.FromArgb(200, 100, 50)), xx, yy, (int)sf.Width + 2, (int)sf.Height + 2);
                        offg.DrawRectangle(new Pen(Color.Black), xx, yy, (int)sf.Width + 2, (int)sf.Height + 2);
                        offg.DrawString(MeasurementsManager.FormatPosition(pFrom, "\r\n"), f, new SolidBrush(Color.Black), xx + 1, yy + 1);
                    }
                    // Beeline mode marks the press point and drag point, joins them, and writes
                    // the distance between them at the line's midpoint.
                    if (CurrentMode == WorkingModes.Beeline)
                    {
                        int dotWidth = 2;
                        if (GraphicsManager.IsVGA)
                        {
                            dotWidth *= 2;
                        }
                        int lineWidth = 1;
                        if (GraphicsManager.IsVGA)
                        {
                            lineWidth *= 2;
                        }

                        offg.FillRectangle(new SolidBrush(Color.FromArgb(200, 100, 50)), tapPoint.X - dotWidth, tapPoint.Y - dotWidth, dotWidth * 2, dotWidth * 2);

                        if (moverPoint != Point.Empty)
                        {
                            offg.FillRectangle(new SolidBrush(Color.FromArgb(200, 100, 50)), moverPoint.X - dotWidth, moverPoint.Y - dotWidth, dotWidth * 2, dotWidth * 2);
                            offg.DrawLine(new Pen(Color.FromArgb(200, 100, 50), lineWidth), tapPoint.X, tapPoint.Y, moverPoint.X, moverPoint.Y);

                            string text = MeasurementsManager.FormatLength(pFrom.DistanceTo(pTo), true, false);

                            f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);
                            SizeF sf = offg.MeasureString(text, f);

                            // Half the absolute span minus half the label, added to the smaller
                            // coordinate. Example: press (100,100), drag (300,200) and a 60×14
                            // label give x 100+100−30 = 170 and y 100+50−7 = 143.
                            float x = (Math.Abs(moverPoint.X - tapPoint.X)) / 2 - sf.Width / 2;
                            float y = (Math.Abs(moverPoint.Y - tapPoint.Y)) / 2 - sf.Height / 2;
                            if (tapPoint.X < moverPoint.X) x = tapPoint.X + x; else x = moverPoint.X + x;
                            if (tapPoint.Y < moverPoint.Y) y = tapPoint.Y + y; else y = moverPoint.Y + y;
                            offg.DrawString(text, f, new SolidBrush(Color.Black), x, y);
                        }
                    }
                }

                if (Mode == Modes.custom)
                {
                    // While dragging in custom Move mode, a red crosshair marks the view center,
                    // and its coordinates are boxed a quarter of the height down.
                    if (CurrentMode == WorkingModes.Move && tapPoint != Point.Empty)
                    {
                        float coursWidth = 1;
                        if (GraphicsManager.IsVGA)
                        {
                            coursWidth *= 2;
                        }
                        offg.DrawLine(new Pen(Color.Red, coursWidth), 0, this.Height / 2, this.Width, this.Height / 2);
                        offg.DrawLine(new Pen(Color.Red, coursWidth), this.Width / 2, 0, this.Width / 2, this.Height);

                        string text = MeasurementsManager.FormatPosition(this.Center, "\r\n");
                        f = new Font(FontFamily.GenericMonospace, 10, FontStyle.Bold);
                        SizeF sf = e.Graphics.MeasureString(text, f);

                        offg.FillRectangle(new SolidBrush(Color.White), (this.Width / 2) - (int)sf.Width / 2, (this.Height / 4) - (int)sf.Height / 2, (int)sf.Width, (int)sf.Height);
                        offg.DrawRectangle(new Pen(Color.Red), (this.Width / 2) - (int)sf.Width / 2, (this.Height / 4) - (int)sf.Height / 2, (int)sf.Width, (int)sf.Height);
                        offg.DrawString(text, f, new SolidBrush(Color.Red), this.Width / 2 - (int)sf.Width / 2, this.Height / 4 - (int)sf.Height / 2);
                    }
                }

                // Legend and values are hidden during a press and in the add modes.
                if (!isNotWaypointDisplay && tapPoint == Point.Empty && ShowLegend)
                {
                    DrawLegend(offg);
                }

                if (!isNotWaypointDisplay && tapPoint == Point.Empty && ShowValues)
                {
                    DrawValues(offg);
                }

                if (CurrentMode == WorkingModes.AddWaypoint || CurrentMode == WorkingModes.AddMarker)
                {
                    // The <R> and <N> placeholders become CR and LF, giving a two-line prompt at
                    // the top-left.
                    string text = ConfigManager.myLanguageManager.Translate("Tap on screenpoint position.<R><N>Repress button to use center.").Replace("<R>", "\r").Replace("<N>", "\n");

                    if (f != null) f.Dispose();
                    f = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Bold);

                    offg.DrawString(text, f, new SolidBrush(Color.Red), 0, 0);
                }

                if (needUpdate)
                {
                    Image workingIcon;
                    // Alternates between two icons by second parity, centered on the top edge.
                    if (DateTime.Now.Second % 2 == 0)
                    {
                        workingIcon = GraphicsManager.GetImage("trackview_workingicon_1.png");
                    }
                    else
                    {
                        workingIcon = GraphicsManager.GetImage("trackview_workingicon_2.png");
                    }

                    offg.DrawImage(workingIcon, new Rectangle((this.Width - workingIcon.Width) / 2, 0, workingIcon.Width, workingIcon.Height), 0, 0, workingIcon.Width, workingIcon.Height, GraphicsUnit.Pixel, attr);
                }

                // The zoom panel is drawn at the left edge, centered vertically. MouseDown uses
                // the same rectangle as its hit area.
                if (!isNotWaypointDisplay && tapPoint == Point.Empty)
                {
                    if (zoomPanel == null)
                    {
                        zoomPanel = GraphicsManager.GetImage("trackview_zoom.png");
                    }
                    offg.DrawImage(this.zoomPanel, new Rectangle(0, (this.Height - zoomPanel.Height) / 2, zoomPanel.Width, zoomPanel.Height), 0, 0, zoomPanel.Width, zoomPanel.Height, GraphicsUnit.Pixel, attr);
                }

                // The timer clears infoText, so this box disappears after about two seconds.
                if (infoText.Trim().Length > 0)
                {
                    f = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
                    SizeF sf = offg.MeasureString(infoText, f);
                    offg.FillRectangle(new SolidBrush(Color.FromArgb(200, 100, 50)), (this.Width - (int)sf.Width) / 2, (this.Height - (int)sf.Height) / 2, (int)sf.Width, (int)sf.Height);
                    offg.DrawRectangle(new Pen(Color.Black), (this.Width - (int)sf.Width) / 2, (this.Height - (int)sf.Height) / 2, (int)sf.Width, (int)sf.Height);
                    offg.DrawString(infoText, f, new SolidBrush(Color.Black), (this.Width - (int)sf.Width) / 2, (this.Height - (int)sf.Height) / 2);
                }

                if (Border)
                {
                    offg.DrawRectangle(new Pen(this.ForeColor), this.ClientRectangle);
                }

                // Drawing Backbuffer
                e.Graphics.DrawImage(offi, 0, 0);

                // offg stays open: it is the back buffer's Graphics, which the next paint and the
                // tile renderer (gRender) draw on; Resize replaces it.
                if (f != null) f.Dispose();

                // Raises the Paint event for any subscribers after the frame is on screen.
                base.OnPaint(e);
            }
            catch (OutOfMemoryException)
            {
                // Disabling the control stops the timer through EnabledChanged, so the timer no
                // longer repaints while the message is open.
                this.Enabled = false;
                MessageBox.Show(ConfigManager.myLanguageManager.Translate("Please recheck your memory state!"), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            // do nothing at all because we redraw the complete background in the OnPaint-method
            // this way we get a anti flicker / anti-tearing behaviour
        }


        /// <summary>
        /// live with a 2D fix centers on the GPS position at once and changes Move mode to Info.
        /// live without a fix only sets the field, and the timer recenters once a position is
        /// available. custom always forces Move mode, which the mode icon shows.
        /// </summary>
        public Modes Mode
        {
            get
            {
                return myMode;
            }
            set
            {
                myMode = value;
                if (value == Modes.live && GPSinterface.GotFix2D && GPSinterface.CurrentPosition != null)
                {
                    Center = GPSinterface.CurrentPosition;
                    if (CurrentMode == WorkingModes.Move) CurrentMode = WorkingModes.Info;
                }
                else if (value == Modes.custom)
                {
                    CurrentMode = WorkingModes.Move;
                }
            }
        }

        /// <summary>
        /// Timer event : refresh view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Processes pending messages first, so queued input is handled before the checks
                // below.
                Application.DoEvents();

                if (Mode == Modes.live)
                {
                    // Every fourth tick, on counter value 2, the live view recenters on the latest
                    // position; this needs a position but not a fix.
                    if (GPSinterface.CurrentPosition != null && this.refreshCounter == 2)
                    {
                        Center = GPSinterface.CurrentPosition;
                    }
                    // Also recenters on every tick while stillcentered is false and there is a 2D
                    // fix.
                    if (!this.stillcentered && GPSinterface.GotFix2D && GPSinterface.CurrentPosition != null)
                    {
                        Center = GPSinterface.CurrentPosition;
                    }
                }

                // Geofence redraw check
                if (ConfigManager.GeoFence.IsRunning)
                {
                    // Only custom fences use the cached layer; a change in point count from
                    // oldGFcount requests a rebuild.
                    if (ConfigManager.GeoFence.CurrentFenceMode == GeoFence.FenceModes.custom)
                    {
                        if (oldGFcount != ConfigManager.GeoFence.CurrentPositionCollection.Count)
                        {
                            this.redrawCurrentGF = true;
                        }
                    }
                }

                // Measurement redraw check
                if (MeasurementsManager.CurrentMeasurement != null && MeasurementsManager.CurrentMeasurement.Status != Measurement.MeasurementStatus.Unloaded)
                {
                    // unzoomNow is set by layer builds that found points off-screen while
                    // KeepUnzoomed was on.
                    if (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.Running && this.unzoomNow)
                    {
                        this.Unzoom();
                    }

                    // A different name means another measurement was loaded. Its count becomes the
                    // snapshot, the layer is rebuilt, and the view is fitted to it.
                    if (!this.lastName.Equals(MeasurementsManager.CurrentMeasurement.Name))
                    {
                        this.lastName = MeasurementsManager.CurrentMeasurement.Name;
                        this.oldcount = MeasurementsManager.CurrentMeasurement.Count;
                        this.redrawCurrent = true;
                        this.Unzoom();
                    }

                    if (this.oldcount != MeasurementsManager.CurrentMeasurement.Count)
                    {
                        this.oldcount = MeasurementsManager.CurrentMeasurement.Count;
                        this.redrawCurrent = true;
                    }

                    if (this.oldmarkercount != MeasurementsManager.CurrentMeasurement.CountMarkers)
                    {
                        this.oldmarkercount = MeasurementsManager.CurrentMeasurement.CountMarkers;
                        this.redrawCurrent = true;
                    }
                }
                else
                {
                    // With no loaded measurement, the layer is dropped and lastName cleared, so
                    // reloading one with the same name is seen as new.
                    if (this.currentImage != null)
                    {
                        this.currentImage.Dispose();
                        this.currentImage = null;
                    }
                    this.lastName = "";
                }

                // Waypoints redraw check
                if (this.oldWypCount != WaypointsManager.Count)
                {
                    redrawWaypoints = true;
                    this.oldWypCount = WaypointsManager.Count;
                }

                // Invalidated on every tick, so the view repaints at least twice a second.
                this.Invalidate();
                this.refreshCounter++;
                // drop tiles older than 10 seconds
                if (this.refreshCounter == 4)
                {
                    // Only the active session's tiles are aged. This runs every fourth tick, about
                    // every two seconds.
                    TMS.ClearAgedTiles(10000);
                    this.refreshCounter = 0;
                    this.infoText = "";
                }
            }
            catch (OutOfMemoryException)
            {
                this.Enabled = false;
                MessageBox.Show(ConfigManager.myLanguageManager.Translate("Please recheck your memory state!"), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Rebuilds the back buffer and grid background at the new client size, then reattaches
        /// offg and gRender to the new buffer. Cached layers keep their old size, but they are
        /// stretched to their projected corners, so they still line up until rebuilt.
        /// </summary>
        private void TrackGraphic_CTRL_Resize(object sender, EventArgs e)
        {
            try
            {
                if (offi != null) offi.Dispose();                

                if (bg != null) bg.Dispose();
                offi = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                // A background with a light grid every 20 px, or 40 px on VGA (32-bit: Mono's
                // libgdiplus cannot draw on a 16-bit bitmap).
                bg = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                offg = Graphics.FromImage(bg);
                offg.Clear(Color.White);
                
                int i = 0;
                int distance = 20;
                if (GraphicsManager.IsVGA)
                {
                    distance *= 2;
                }
                Color c = Color.FromArgb(235, 235, 235);
                // One loop draws both directions and runs while either dimension has room, so
                // lines past the shorter side fall outside the bitmap. At 480×272 with spacing 20,
                // i takes the values 20, 40, … 460, and horizontal lines below 272 are clipped.
                while ((i + distance < this.ClientSize.Height) || ( i + distance < this.ClientSize.Width))
                {
                    i += distance;
                    offg.DrawLine(new Pen(c), 0, i, bg.Width, i);
                    offg.DrawLine(new Pen(c), i, 0, i, bg.Height);
                }

                // offg first draws the grid on bg, then is replaced by a Graphics on the back
                // buffer, which OnPaint and gRender use.
                offg.Dispose();
                offg = Graphics.FromImage(offi);

                gRender.Graphics = offg; // offscreen render surface
            }
            catch (Exception) { ;}
            // Invalidates even when the rebuild threw.
            this.Invalidate();
        }

        /// <summary>
        /// Dispatches a press. The add modes place their item at the pressed point and revert, and
        /// a press on the zoom panel zooms one step. Any other press starts a tap, which Info,
        /// Beeline and Move act on during mouse moves.
        /// </summary>
        private void TrackGraphic_CTRL_MouseDown(object sender, MouseEventArgs e)
        {
            if (CurrentMode == WorkingModes.AddWaypoint)
            {
                Position p = ConvertScreenpoint(new Point(e.X, e.Y));
                Position3D newpos = new Position3D(p.Latitude, p.Longitude, Distance.Empty);
                if (GPSmeter_WM.AddEditWaypoint_Form == null)
                {
                    GPSmeter_WM.AddEditWaypoint_Form = new AddEditWaypointForm();
                }
                GPSmeter_WM.AddEditWaypoint_Form.Set(newpos);
                GPSmeter_WM.AddEditWaypoint_Form.ShowDialog();
                
                redrawWaypoints = true;
                // Returns to the mode before AddWaypoint; oldMode then holds AddWaypoint.
                this.ResetCurrentMode();
                return;
            }

            if (CurrentMode == WorkingModes.AddMarker)
            {
                if (MeasurementsManager.CurrentMeasurement != null)
                {
                    MeasurementsManager.CurrentMeasurement.AddMarker(ConvertScreenpoint(new Point(e.X, e.Y)));
                    ConfigManager.PlaySound("AddMarker");
                    redrawCurrent = true;
                }
                this.ResetCurrentMode();
                return;
            }

            // The hit area spans x within the panel width and y inside the vertically centered
            // band the panel is drawn in. Presses on the upper half zoom in and presses on the
            // lower half zoom out; vibration is given only when the step can actually happen.
            if (zoomPanel != null && e.X <= this.zoomPanel.Width && e.Y >= (this.Height - zoomPanel.Height) / 2 && e.Y <= (this.Height + zoomPanel.Height) / 2)
            {
                this.zoomTapped = true;
                if (e.Y <= this.Height / 2)
                {
                    if (this.TMS.CanZoomIn && ConfigManager.VibrateOnTouch)
                    {
                        ConfigManager.TouchVibrate();
                    }

                    this.ZoomIn();
                }
                else
                {
                    if (this.TMS.CanZoomOut && ConfigManager.VibrateOnTouch)
                    {
                        ConfigManager.TouchVibrate();
                    }

                    this.ZoomOut();
                }
            }
            else
            {
                // Pending layer rebuilds are dropped while a press is active; MouseUp requests
                // them again for the final view.
                redrawCurrent = false;
                redrawWaypoints = false;
                zoomTapped = false;
                tapPoint = new Point(e.X, e.Y);
                moverPoint = new Point(e.X, e.Y);
                // Screen coordinates, matching the Control.MousePosition deltas used by MouseMove.
                lastMP = Control.MousePosition;
                this.Invalidate();
            }
        }

        /// <summary>
        /// While a tap is active, pans the session by the screen-pixel movement since the last
        /// event (custom Move mode only). It also updates moverPoint and panPoint for the readouts
        /// and for the frozen cached layers.
        /// </summary>
        private void TrackGraphic_CTRL_MouseMove(object sender, MouseEventArgs e)
        {
            if (!zoomTapped && (tapPoint != Point.Empty)) // mouse down before
            {
                if (CurrentMode == WorkingModes.Move && Mode == Modes.custom)
                {
                    TMS.Pan(Control.MousePosition.X - lastMP.X, Control.MousePosition.Y - lastMP.Y);
                }
                moverPoint = new Point(e.X, e.Y);
                panPoint.X = moverPoint.X - tapPoint.X;
                panPoint.Y = moverPoint.Y - tapPoint.Y;
                lastMP = Control.MousePosition;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Ends a tap: clears the points, requests rebuilds of all three layers for the new view,
        /// and saves the center. A release after a zoom-panel press only clears zoomTapped.
        /// </summary>
        private void TrackGraphic_CTRL_MouseUp(object sender, MouseEventArgs e)
        {
            if (!zoomTapped && tapPoint != Point.Empty)
            {
                moverPoint = Point.Empty;
                tapPoint = Point.Empty;
                panPoint = Point.Empty;
                this.redrawCurrent = true;
                this.redrawCurrentGF = true;
                this.redrawWaypoints = true;
                this.Invalidate();
                ConfigManager.mapview_lastcenter_lat = this.Center.Latitude.DecimalDegrees;
                ConfigManager.mapview_lastcenter_lon = this.Center.Longitude.DecimalDegrees;
            }
            else
            {
                zoomTapped = false;
            }
        }

        /// <summary>
        /// Switching fills or unfills the track polygon on the next measurement build.
        /// </summary>
        public bool AreaMode
        {
            get
            {
                return this.areaMode;
            }
            set
            {
                this.areaMode = value;
                this.redrawCurrent = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Determine whether to draw Area only Markers (eg. to mark an area) or also square between all points (this is Area)
        /// </summary>
        public bool AreaModeMarkers
        {
            get
            {
                return this.areaModeMarkers;
            }
            set
            {
                // Also changes the values text, which gains an area line when this is true. That
                // box is rebuilt together with the next measurement build.
                this.areaModeMarkers = value;
                this.redrawCurrent = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Create and Draw GPS measures
        /// </summary>
        /// <param name="offg"></param>
        private void DrawCurrentMeasurement(Graphics offg)
        {
            try
            {

                // Draws the cached track bitmap stretched to its projected corners. During a press
                // the corners stay as they were at press time, shifted by panPoint in Move mode to
                // match the panned map.
                if (currentImage != null)
                {
                    if (tapPoint == Point.Empty)
                    {
                        msr_pTL = TMS.ConvertToScreenpoint(new DorsaVia.OnlineMaps.Geocode(this.currentTopLeft.Latitude, this.currentTopLeft.Longitude), offi.Width, offi.Height);
                        msr_pBR = TMS.ConvertToScreenpoint(new DorsaVia.OnlineMaps.Geocode(this.currentBottomRight.Latitude, this.currentBottomRight.Longitude), offi.Width, offi.Height);
                    }
                    if (CurrentMode == WorkingModes.Move)
                    {
                        offg.DrawImage(currentImage, new Rectangle(msr_pTL.X+panPoint.X, msr_pTL.Y+panPoint.Y, msr_pBR.X - msr_pTL.X, msr_pBR.Y - msr_pTL.Y), 0, 0, currentImage.Width, currentImage.Height, GraphicsUnit.Pixel, attr);
                    }
                    else
                    {
                        offg.DrawImage(currentImage, new Rectangle(msr_pTL.X, msr_pTL.Y, msr_pBR.X - msr_pTL.X, msr_pBR.Y - msr_pTL.Y), 0, 0, currentImage.Width, currentImage.Height, GraphicsUnit.Pixel, attr);
                    }
                    // Same zoom and no request means the cached image is current, so no build is
                    // started.
                    if (currentZoomLevel == this.TMS.Zoom && !redrawCurrent)
                    {
                        return;
                    }
                }

                
                // A build is queued at most once per 3000 ticks and never during a press. Example:
                // after a build at tick 10000, nothing is queued at 12000 and a build is queued at
                // 13100. When nothing can be built, the timestamp is renewed, so the next attempt
                // waits another 3000 ticks.
                if (tapPoint == Point.Empty && (Environment.TickCount - currentOldTS) >= 3000)
                {
                    if (MeasurementsManager.CurrentMeasurement != null && !currentCreating && MeasurementsManager.CurrentMeasurement.Status != Measurement.MeasurementStatus.Unloaded)
                    {
                        currentCreating = true;
                        redrawValues = true;
                        // redrawValues makes DrawValues rebuild the readout alongside the track.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(CreateCurrentImage));
                    }
                    else
                    {
                        currentOldTS = Environment.TickCount;
                    }
                }
            }
            catch (Exception) { ;}
        }

        /// <summary>
        /// Create bitmap and load into the image
        /// </summary>
        private void CreateCurrentImage(object state)
        {
            // Runs on a pool thread. It draws the track line and markers into a full-size bitmap
            // cleared to the color key, and records the geographic corners of the view it was
            // drawn for.
            try
            {
                if (MeasurementsManager.CurrentMeasurement != null)
                {
                    Graphics offi2g = null;
                    Bitmap image = null;
                    // Recorded first so that DrawCurrentMeasurement can compare it with the zoom
                    // at paint time.
                    currentZoomLevel = TMS.Zoom;
                    Position pTopLeft = ConvertScreenpoint(new Point(0, 0));
                    // The corners are sampled at (0,0) and (Width,Height), matching the bitmap
                    // size, so stretching the bitmap between their projections reproduces it
                    // unchanged at the same zoom.
                    Position pBottomRight = ConvertScreenpoint(new Point(offi.Width, offi.Height));

                    Point p;
                    
                    if (MeasurementsManager.CurrentMeasurement.Count > 2)
                    {
                        // draw measurement line

                        List<Point> plist = new List<Point>();
                        int skip = 1;
                        // Points are thinned to about one per pixel of the buffer's diagonal. For
                        // example, 480×640 gives 800, so 2500 points give skip 3 and 834 plotted
                        // points: indexes 0 to 2499 in steps of 3.
                        int maxcount = (int)(Math.Sqrt(Math.Pow(offi.Height, 2) + Math.Pow(offi.Width, 2)));
                        if (MeasurementsManager.CurrentMeasurement.Count > maxcount) skip = MeasurementsManager.CurrentMeasurement.Count / maxcount;

                        for (int i = 0; i * skip < MeasurementsManager.CurrentMeasurement.Count; i++)
                        {
                            p = ConvertPosition(MeasurementsManager.CurrentMeasurement.Get(i * skip));

                            // Any point outside the buffer copies KeepUnzoomed into unzoomNow, so
                            // the timer refits the view while the measurement runs.
                            if (p.X < 0 || p.Y < 0 || p.X > offi.Width || p.Y > offi.Height)
                            {
                                this.unzoomNow = keepUnzoomed;
                            }
                            plist.Add(p);
                        }

                        if (plist != null && plist.Count > 2)
                        {
                            int tx = 2;
                            int ty = 1;
                            if (GraphicsManager.IsVGA)
                            {
                                tx *= 2;
                                ty *= 2;
                            }

                            image = new Bitmap(offi.Width, offi.Height);
                            offi2g = Graphics.FromImage(image);
                            offi2g.Clear(transparentColor);
                                
                            Pen pen = new Pen(TrackColor, tx);
                            // Area mode fills the polygon with the inverted track color before
                            // outlining it.
                            if (AreaMode)
                            {
                                offi2g.FillPolygon(new SolidBrush(TrackColorReverse), plist.ToArray());
                                offi2g.DrawPolygon(pen, plist.ToArray());
                            }
                            else
                            {
                                offi2g.DrawLines(pen, plist.ToArray());
                            }
                        }
                    }


                    // draw markers
                    Point[] pm = new Point[MeasurementsManager.CurrentMeasurement.CountMarkers];
                    // Markers get a bitmap even when there is no track line.
                    if (pm.Length > 0)
                    {
                        if (offi2g == null)
                        {
                            image = new Bitmap(offi.Width, offi.Height);
                            offi2g = Graphics.FromImage(image);
                            offi2g.Clear(transparentColor);
                        }

                        for (int i = 0; i < MeasurementsManager.CurrentMeasurement.CountMarkers; i++)
                        {
                            pm[i] = this.ConvertPosition(MeasurementsManager.CurrentMeasurement.GetMarker(i));
                        }
                        Image img = GraphicsManager.GetImage("Marker.png");
                        // With more than two markers and AreaModeMarkers set, the markers are
                        // joined into a yellow polygon drawn under the icons.
                        if (pm.Length > 2 && AreaModeMarkers)
                        {
                            offi2g.FillPolygon(new SolidBrush(Color.Yellow), pm);
                            offi2g.DrawPolygon(new Pen(TrackColor), pm);
                        }
                        for (int i = 0; i < MeasurementsManager.CurrentMeasurement.CountMarkers; i++)
                        {
                            // Each marker icon is centered on its point. The highlighted one gets
                            // a ring twice the icon size, 4 px wide or 8 px on VGA.
                            offi2g.DrawImage(img, new Rectangle(pm[i].X - img.Width / 2, pm[i].Y - img.Height / 2, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, attr);

                            if (i == this.hightlightMarker)
                            {
                                float penWidth = 4;
                                if (GraphicsManager.IsVGA)
                                {
                                    penWidth *= 2;
                                }
                                offi2g.DrawEllipse(new Pen(Color.FromArgb(200, 100, 50), penWidth), pm[i].X - img.Width, pm[i].Y - img.Height, img.Width * 2, img.Height * 2);
                            }
                        }

                        pm = null;
                        img.Dispose();
                        img = null;
                    }

                    if (offi2g != null) offi2g.Dispose();
                    offi2g = null;
                    // The finished image and the corners it was drawn for replace the shown ones
                    // together; with no line and no markers the old track goes.
                    lock (imageLock)
                    {
                        if (this.currentImage != null) this.currentImage.Dispose();
                        currentImage = image;
                        this.currentTopLeft = new DorsaVia.OnlineMaps.Geocode(pTopLeft.Latitude.DecimalDegrees, pTopLeft.Longitude.DecimalDegrees);
                        this.currentBottomRight = new DorsaVia.OnlineMaps.Geocode(pBottomRight.Latitude.DecimalDegrees, pBottomRight.Longitude.DecimalDegrees);
                    }
                }
            }
            catch (Exception)
            {
                currentOldTS = Environment.TickCount;
                redrawCurrent = false;
                currentCreating = false;
            }

            // Reached after success and after the catch alike, so the next build waits 3000 ticks
            // whether or not this one succeeded.
            currentOldTS = Environment.TickCount;
            redrawCurrent = false;
            currentCreating = false;
        }

        /// <summary>
        /// Create and draw the geofence
        /// </summary>
        /// <param name="offg"></param>
        private void DrawCurrentGeoFence(Graphics offg)
        {
            // Custom fences use a cached bitmap built like the measurement layer. Other fence
            // modes draw a circle straight onto the buffer every frame and drop any cached fence
            // bitmap.
            try
            {
                // A stopped fence drops its layer.
                if (!ConfigManager.GeoFence.IsRunning)
                {
                    if (currentGFImage != null)
                    {
                        currentGFImage.Dispose();
                        currentGFImage = null;
                    }
                    return;
                }

                if (ConfigManager.GeoFence.IsRunning && ConfigManager.GeoFence.CurrentFenceMode == GeoFence.FenceModes.custom)
                {
                    if (currentGFImage != null)
                    {
                        if (tapPoint == Point.Empty)
                        {
                            gf_pTL = TMS.ConvertToScreenpoint(new DorsaVia.OnlineMaps.Geocode(this.currentGFTopLeft.Latitude, this.currentGFTopLeft.Longitude), offi.Width, offi.Height);
                            gf_pBR = TMS.ConvertToScreenpoint(new DorsaVia.OnlineMaps.Geocode(this.currentGFBottomRight.Latitude, this.currentGFBottomRight.Longitude), offi.Width, offi.Height);
                        }
                        if (CurrentMode == WorkingModes.Move)
                        {
                            offg.DrawImage(currentGFImage, new Rectangle(gf_pTL.X + panPoint.X, gf_pTL.Y + panPoint.Y, gf_pBR.X - gf_pTL.X, gf_pBR.Y - gf_pTL.Y), 0, 0, currentGFImage.Width, currentGFImage.Height, GraphicsUnit.Pixel, attr);
                        }
                        else
                        {
                            offg.DrawImage(currentGFImage, new Rectangle(gf_pTL.X, gf_pTL.Y, gf_pBR.X - gf_pTL.X, gf_pBR.Y - gf_pTL.Y), 0, 0, currentGFImage.Width, currentGFImage.Height, GraphicsUnit.Pixel, attr);
                        }
                        if (currentGFZoomLevel == this.TMS.Zoom && !redrawCurrentGF)
                        {
                            return;
                        }
                    }

                    if (tapPoint == Point.Empty && (Environment.TickCount - currentGFOldTS) >= 3000)
                    {
                        if (ConfigManager.GeoFence.IsRunning && !currentCreatingGF)
                        {
                            currentCreatingGF = true;
                            redrawValues = true;
                            ThreadPool.QueueUserWorkItem(new WaitCallback(CreateCurrentGFImage));
                        }
                        else
                        {
                            currentGFOldTS = Environment.TickCount;
                        }
                    }
                }
                else
                {
                    
                    int tx = 2;
                    int ty = 1;
                    if (GraphicsManager.IsVGA)
                    {
                        tx *= 2;
                        ty *= 2;
                    }
                    
                    if (this.currentGFImage != null) this.currentGFImage.Dispose();
                    this.currentGFImage = null;

                    // Points at the fence radius due north, east, south and west of its center
                    // (bearings 0, 90, 180 and 270) bound the ellipse. Its left edge is the west
                    // x, its top is the north y, its width is east minus west, and its height is
                    // south minus north.
                    Point[] r =
                    {
                        ConvertPosition(ConfigManager.GeoFence.CurrentCenter.TranslateTo(0, ConfigManager.GeoFence.CurrentRadius)),
                        ConvertPosition(ConfigManager.GeoFence.CurrentCenter.TranslateTo(90, ConfigManager.GeoFence.CurrentRadius)),
                        ConvertPosition(ConfigManager.GeoFence.CurrentCenter.TranslateTo(180, ConfigManager.GeoFence.CurrentRadius)),
                        ConvertPosition(ConfigManager.GeoFence.CurrentCenter.TranslateTo(270, ConfigManager.GeoFence.CurrentRadius))
                    };

                    // Pen width is tx*2: 4 px, or 8 px on VGA.
                    Pen pen = new Pen(Color.Red, tx*2);
                    offg.DrawEllipse(pen, new Rectangle(r[3].X, r[0].Y, r[1].X - r[3].X, r[2].Y - r[0].Y));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Create bitmap and load into the image
        /// </summary>
        private void CreateCurrentGFImage(object state)
        {
            // Pool-thread build of the custom fence outline, thinned like the track and closed by
            // repeating its first point.
            try
            {
                if (ConfigManager.GeoFence.IsRunning)
                {
                    Graphics offi2g = null;
                    Bitmap image = null;
                    currentGFZoomLevel = TMS.Zoom;
                    Position pTopLeft = ConvertScreenpoint(new Point(0, 0));
                    Position pBottomRight = ConvertScreenpoint(new Point(offi.Width, offi.Height));

                    Point p;

                    // draw geofence line

                    List<Point> plist = new List<Point>();
                    int skip = 1;
                    int maxcount = (int)(Math.Sqrt(Math.Pow(offi.Height, 2) + Math.Pow(offi.Width, 2)));
                    if (ConfigManager.GeoFence.CurrentPositionCollection.Count > maxcount) skip = ConfigManager.GeoFence.CurrentPositionCollection.Count / maxcount;

                    for (int i = 0; i * skip < ConfigManager.GeoFence.CurrentPositionCollection.Count; i++)
                    {
                        p = ConvertPosition(ConfigManager.GeoFence.CurrentPositionCollection[i * skip]);

                        if (p.X < 0 || p.Y < 0 || p.X > offi.Width || p.Y > offi.Height)
                        {
                            this.unzoomNow = keepUnzoomed;
                        }
                        plist.Add(p);
                    }
                    // Closes the outline. An empty collection throws here, and the catch plus the
                    // resets below keep the previous bitmap.
                    plist.Add(plist[0]);

                    if (plist != null && plist.Count > 2)
                    {

                        int tx = 2;
                        int ty = 1;
                        if (GraphicsManager.IsVGA)
                        {
                            tx *= 2;
                            ty *= 2;
                        }

                        image = new Bitmap(offi.Width, offi.Height);
                        offi2g = Graphics.FromImage(image);
                        offi2g.Clear(transparentColor);

                        Pen pen = new Pen(Color.Red, tx * 2);
                        offi2g.DrawLines(pen, plist.ToArray());
                    }

                    if (offi2g != null) offi2g.Dispose();
                    offi2g = null;
                    lock (imageLock)
                    {
                        if (this.currentGFImage != null) this.currentGFImage.Dispose();
                        currentGFImage = image;
                        this.currentGFTopLeft = new DorsaVia.OnlineMaps.Geocode(pTopLeft.Latitude.DecimalDegrees, pTopLeft.Longitude.DecimalDegrees);
                        this.currentGFBottomRight = new DorsaVia.OnlineMaps.Geocode(pBottomRight.Latitude.DecimalDegrees, pBottomRight.Longitude.DecimalDegrees);
                    }
                }
            }
            catch (Exception)
            {
                this.currentGFOldTS = Environment.TickCount;
                this.redrawCurrentGF = false;
                this.currentCreatingGF = false;
            }

            this.currentGFOldTS = Environment.TickCount;
            // The count is recorded even after a failure, so the timer requests no further build
            // until the fence's point count changes.
            this.oldGFcount = ConfigManager.GeoFence.CurrentPositionCollection.Count;
            this.redrawCurrentGF = false;
            this.currentCreatingGF = false;
        }

        /// <summary>
        /// Create and Draw waypoints
        /// </summary>
        /// <param name="offg"></param>
        private void DrawWaypoints(Graphics offg)
        {
            // Draws the cached waypoint bitmap stretched to its projected corners, always shifted
            // by panPoint during a press. It rebuilds after the 3000 tick throttle when the zoom
            // changed, a rebuild was requested, or some visible waypoints still lack an icon.
            try
            {
                if (ShowWaypoints)
                {
                    if (waypointsImage != null)
                    {
                        if (tapPoint == Point.Empty)
                        {
                            this.wyp_pTL = TMS.ConvertToScreenpoint(new DorsaVia.OnlineMaps.Geocode(this.waypointsTopLeft.Latitude, this.waypointsTopLeft.Longitude), offi.Width, offi.Height);
                            this.wyp_pBR = TMS.ConvertToScreenpoint(new DorsaVia.OnlineMaps.Geocode(this.waypointsBottomRight.Latitude, this.waypointsBottomRight.Longitude), offi.Width, offi.Height);
                        }
                        offg.DrawImage(waypointsImage, new Rectangle(wyp_pTL.X + panPoint.X, wyp_pTL.Y + panPoint.Y, wyp_pBR.X - wyp_pTL.X, wyp_pBR.Y - wyp_pTL.Y), 0, 0, waypointsImage.Width, waypointsImage.Height, GraphicsUnit.Pixel, attr);
                        if (waypointsZoomLevel == this.TMS.Zoom && !redrawWaypoints && this.waypointsLeftUndrawn == 0)
                        {
                            return;
                        }
                    }

                    
                    if ((Environment.TickCount - waypointsOldTS) >= 3000)
                    {
                        // With no waypoints, or with a build in flight, only the timestamp is
                        // renewed.
                        if (WaypointsManager.Count > 0 && !waypointsCreating)
                        {
                            waypointsCreating = true;
                            ThreadPool.QueueUserWorkItem(new WaitCallback(CreateWaypointsImage));
                        }
                        else
                        {
                            waypointsOldTS = Environment.TickCount;
                        }
                    }
                }
            }
            catch (Exception) { ;}
        }

        /// <summary>
        /// Create bitmap and load into the image
        /// </summary>
        private void CreateWaypointsImage(object state)
        {
            // Pool-thread build. For each waypoint inside the buffer, it draws the POI pin with
            // its bottom-left corner on the point and the waypoint's own icon with its top-left
            // corner on the point.
            try
            {
                if (WaypointsManager.Count > 0)
                {
                    Graphics offi2g = null;

                    Bitmap image = new Bitmap(offi.Width, offi.Height);
                    offi2g = Graphics.FromImage(image);
                    offi2g.Clear(transparentColor);
                    
                    waypointsZoomLevel = TMS.Zoom;
                    Position pTopLeft = ConvertScreenpoint(new Point(0, 0));
                    Position pBottomRight = ConvertScreenpoint(new Point(offi.Width, offi.Height));

                    Image icon = null;
                    Point p;
                    int maxcount = 0;
                    waypointsLeftUndrawn = 0;
                    for (int i = 0; i < WaypointsManager.Count; i++)
                    {
                        p = ConvertPosition(WaypointsManager.Get(i).Position);

                        // Waypoints outside the buffer are skipped and count toward neither the
                        // icon limit nor the undrawn count.
                        if (p.X >= 0 && p.X < offi.Width && p.Y >= 0 && p.Y < offi.Height)
                        {
                            icon = WaypointsManager.Get(i).GetImage();

                            if (i_poi == null)
                            {
                                i_poi = GraphicsManager.GetImage("POI.png");
                            }

                            offi2g.DrawImage(i_poi, new Rectangle(p.X, p.Y - i_poi.Height, i_poi.Width, i_poi.Height), 0, 0, i_poi.Width, i_poi.Height, GraphicsUnit.Pixel, attr);

                            if (icon != null)
                            {
                                if (p.X + icon.Width >= 0 && p.X <= offi.Width && p.Y >= 0 && p.Y <= offi.Height)
                                {
                                    offi2g.DrawImage(icon, new Rectangle(p.X, p.Y, icon.Width, icon.Height), 0, 0, icon.Width, icon.Height, GraphicsUnit.Pixel, attr);
                                    maxcount++;
                                }
                            }
                            else
                            {
                                // A visible waypoint without an icon keeps waypointsLeftUndrawn
                                // above zero, which makes DrawWaypoints keep queueing rebuilds.
                                waypointsLeftUndrawn++;
                            }
                        }

                        // At most 20 icons are drawn; waypoints after the twentieth drawn icon are
                        // left out of this bitmap.
                        if (maxcount == 20)
                        {
                            break;
                        }
                    }

                    if (offi2g != null) offi2g.Dispose();
                    offi2g = null;
                    // Swaps the bitmap and its corners together under imageLock, since OnPaint
                    // draws this layer under the same lock.
                    lock (imageLock)
                    {
                        if (this.waypointsImage != null)
                        {
                            this.waypointsImage.Dispose();
                            this.waypointsImage = null;
                        }
                        waypointsImage = image;
                        this.waypointsTopLeft = new DorsaVia.OnlineMaps.Geocode(pTopLeft.Latitude.DecimalDegrees, pTopLeft.Longitude.DecimalDegrees);
                        this.waypointsBottomRight = new DorsaVia.OnlineMaps.Geocode(pBottomRight.Latitude.DecimalDegrees, pBottomRight.Longitude.DecimalDegrees);
                    }
                }
            }
            catch (Exception)
            {
                waypointsOldTS = Environment.TickCount;
                redrawWaypoints = false;
                waypointsCreating = false;
            }
            waypointsOldTS = Environment.TickCount;
            redrawWaypoints = false;
            waypointsCreating = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Track line and outline color. It defaults to black and is replaced from ConfigManager in
        /// the constructor.
        /// </summary>
        private Color trackColor = Color.Black;
        /// <summary>
        /// Track color
        /// </summary>
        public Color TrackColor
        {
            get
            {
                return trackColor;
            }
            set
            {
                // Saved to ConfigManager and applied on the next measurement build.
                trackColor = value;
                ConfigManager.trackgraphic_trackcolor = value;
                this.redrawCurrent = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Inverted track color, used to fill the area
        /// </summary>
        public Color TrackColorReverse
        {
            get
            {
                // Inverts each channel at full opacity: black gives white, and (255,0,0) gives
                // (0,255,255).
                return Color.FromArgb(255-TrackColor.R,255-TrackColor.G,255-TrackColor.B );
            }
        }

        /// <summary>
        /// Keeps the timer's state in step with Enabled; re-enabling also repaints.
        /// </summary>
        private void TrackGraphic_CTRL_EnabledChanged(object sender, EventArgs e)
        {
            myTimer.Enabled = this.Enabled;
            if (this.Enabled) this.Invalidate();
        }

        /// <summary>
        /// Clears the memory and file tile caches of all four sessions under a wait cursor, then
        /// repaints.
        /// </summary>
        public void ClearAllCaches()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();
            tm_NONE.ClearTileCache();
            tm_HYBRID.ClearTileCache();
            tm_ROAD.ClearTileCache();
            tm_SATELLITE.ClearTileCache();

            tm_NONE.ClearFileCache();
            tm_HYBRID.ClearFileCache();
            tm_ROAD.ClearFileCache();
            tm_SATELLITE.ClearFileCache();
            this.Invalidate();
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

    }
}
