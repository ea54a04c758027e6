/*
 * Builds the map tab: a track graphic control filling the middle, a button bar on top, a context
 * menu, and a marker grid docked at the bottom that starts hidden. Most button and menu clicks are
 * forwarded to the map control as a working mode, a view mode or a property toggle. ReformatMenu
 * then copies the control's state back into the menu check marks. A one-second timer, running only
 * while the tab is enabled, polls the GPS fix and the current measurement to enable buttons and
 * rebuild the marker list when the marker count changes. Grid rows map one-to-one by index onto
 * the measurement's markers, which lets selection and removal pass the row index straight through.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GeoFramework;

namespace GPSmeter.Tabs
{
	/// <summary>
	/// Map tab: the track graphic control plus a button bar, a context menu for view and online-map
	/// options, and an optional marker list docked at the bottom.
	/// </summary>
	public class TrackView_TAB : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The map control. Nearly every handler here reads or sets its properties, and
		/// ReformatMenu mirrors those properties into the menu check marks.
		/// </summary>
		private GPSmeter.Controls.TrackGraphic_CTRL trackGraphic_CTRL1;

		private System.Windows.Forms.Panel PNL_menubar;
		private GPSmeter.Core.MyButton BTN_unzoom;
		private GPSmeter.Core.MyButton BTN_info;
		private GPSmeter.Core.MyButton BTN_live;
		private GPSmeter.Core.MyButton BTN_lineal;
		private GPSmeter.Core.MyButton BTN_move;

		private System.Windows.Forms.Panel PNL_separator_top;
		/// <summary>
		/// Fires every 1000 ms. TrackView_TAB_EnabledChanged starts and stops it together with the
		/// tab's Enabled state.
		/// </summary>
		private System.Windows.Forms.Timer myTimer;
		private System.Windows.Forms.MenuItem CMI_loadovl;
		private System.Windows.Forms.MenuItem CMI_hideovl;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem MI_trackcolor;
		private System.Windows.Forms.MenuItem MI_trackcolor_black;
		private System.Windows.Forms.MenuItem MI_trackcolor_white;
		private System.Windows.Forms.MenuItem MI_trackcolor_red;
		private System.Windows.Forms.MenuItem MI_trackcolor_green;
		private System.Windows.Forms.MenuItem CMI_showwaypoints;
		private System.Windows.Forms.MenuItem CMI_onlinemaps;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem CMI_showlegend;
		private System.Windows.Forms.MenuItem CMI_om_none;
		private System.Windows.Forms.MenuItem CMI_om_roads;
		private System.Windows.Forms.MenuItem CMI_om_sat;
		private System.Windows.Forms.MenuItem CMI_om_hybrid;
		/// <summary>
		/// Also assigned as the tab's own ContextMenu. BTN_info opens it anchored at the map's
		/// top-left corner.
		/// </summary>
		public System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem CMI_showvalues;
		private System.Windows.Forms.MenuItem MI_area_markers;
		private GPSmeter.Core.MyButton BTN_addmarker;
		private GPSmeter.Core.MyButton BTN_infomode;
		private System.Windows.Forms.MenuItem CMI_marker_list;
		private System.Windows.Forms.Panel PNL_markers;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Row i of this grid is marker i of the current measurement. Removal, highlighting and
		/// selection all depend on that match.
		/// </summary>
		private System.Windows.Forms.DataGrid DG_markers;
		private System.Windows.Forms.ContextMenu CM_markers;
		private System.Windows.Forms.MenuItem CMI_markers_remove;
		private System.Windows.Forms.Panel PNL_markers_sepa_top;
		private System.Windows.Forms.MenuItem menuItem4;
		/// <summary>
		/// Created lazily by FillMarkers and reused afterwards. Its column names are translated
		/// strings, so rows are addressed through the same Translate calls.
		/// </summary>
		private System.Data.DataTable dt;
		private System.Windows.Forms.MenuItem MI_alwaysfittoscreen;
		private System.Windows.Forms.MenuItem MI_autoclearcache;
		private System.Windows.Forms.MenuItem MI_clearcachenow;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem MI_usecacheonly;
		private System.Windows.Forms.MenuItem menuItem7;
		/// <summary>
		/// The overlay filter is assigned on each use in CMI_loadovl_Click.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Last marker count seen by the timer. -1 forces a fill.
		/// </summary>
		private int oldmarkercounter = -1;
		/// <summary>
		/// Set true when the user accepts the online-map prompt in ShowInfo, or as soon as
		/// MI_usecacheonly_Click reaches its prompt. Nothing resets it, so each tab instance asks
		/// at most once.
		/// </summary>
		private bool onlinemapInfoShowed = false;
		/// <summary>
		/// Its check mark follows the map control's ShowGeoFence through ReformatMenu.
		/// </summary>
		private System.Windows.Forms.MenuItem CMI_geofence;
		/// <summary>
		/// Last grid row that was highlighted. -1 means none.
		/// </summary>
		private int oldrow = -1;

		/// <summary>
		/// InitializeComponent has to run first, because the image assignments and LocalizeForm
		/// write to controls it creates.
		/// </summary>
		public TrackView_TAB()
		{
			InitializeComponent();

			// Each button gets one image for its normal state and one for its disabled state.
			// myTimer_Tick toggles Enabled on the live, move and add-marker buttons.
			this.BTN_info.BackgroundImage = GraphicsManager.GetImage("BI_menu.png");
			this.BTN_info.DisabledBackgroundImage = GraphicsManager.GetImage("BI_menu_D.png");
			this.BTN_addmarker.BackgroundImage = GraphicsManager.GetImage("BI_marker.png");
			this.BTN_addmarker.DisabledBackgroundImage = GraphicsManager.GetImage("BI_marker_D.png");
			this.BTN_infomode.BackgroundImage = GraphicsManager.GetImage("BI_info.png");
			this.BTN_infomode.DisabledBackgroundImage = GraphicsManager.GetImage("BI_info_D.png");
			this.BTN_lineal.BackgroundImage = GraphicsManager.GetImage("BI_lineal.png");
			this.BTN_lineal.DisabledBackgroundImage = GraphicsManager.GetImage("BI_lineal_D.png");
			this.BTN_move.BackgroundImage = GraphicsManager.GetImage("BI_move.png");
			this.BTN_move.DisabledBackgroundImage = GraphicsManager.GetImage("BI_move_D.png");
			this.BTN_unzoom.BackgroundImage = GraphicsManager.GetImage("BI_poi.png");
			this.BTN_unzoom.DisabledBackgroundImage = GraphicsManager.GetImage("BI_poi_D.png");
			this.BTN_live.BackgroundImage = GraphicsManager.GetImage("BI_life.png");
			this.BTN_live.DisabledBackgroundImage = GraphicsManager.GetImage("BI_life_D.png");
			// Replaces the designer's fixed texts with translated ones and, through ReformatMenu,
			// sets the initial check marks from the map control.
			this.LocalizeForm();
		}

		#region FillMarkers()
		/// <summary>
		/// Rebuilds the marker table from the current measurement. The table and its columns are
		/// created on first use and only cleared afterwards.
		/// </summary>
		private void FillMarkers()
		{
			// An exception anywhere in the rebuild is swallowed here. Any steps after the failing
			// one are skipped, so the grid can be left disabled, with layout suspended, and
			// unbound.
			try
			{
				// The grid is disabled and its layout suspended while rows are replaced. Both are
				// restored at the end of the try block.
				this.DG_markers.Enabled = false;
				this.DG_markers.SuspendLayout();

				// The grid is unbound before the table is cleared and refilled.
				this.DG_markers.DataSource = null;

				// The table is built only on the first call. Later calls just empty it and keep
				// its columns.
				if(this.dt == null)
				{
					this.dt = new System.Data.DataTable();

					// The ID column is typed Int16, which holds values up to 32767. The other
					// columns are untyped.
					System.Data.DataColumn dcol = new System.Data.DataColumn("ID", System.Type.GetType("System.Int16"));
					this.dt.Columns.Add(dcol);

					// These column names are fixed when the table is built. If Translate later
					// returned a different text, the row assignments below would name a column
					// that does not exist. The DataRow indexer would then throw, and the catch
					// would swallow it.
					this.dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Latitude"));
					this.dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Longitude"));
					this.dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Location"));
				}
				else
				{
					// Clear removes every row but keeps the column definitions.
					this.dt.Clear();
				}

				#region Add rows
				if(GPSmeter.Core.MeasurementsManager.CurrentMeasurement!=null &&
					GPSmeter.Core.MeasurementsManager.CurrentMeasurement.CountMarkers>0)
				{
					// BeginLoadData and EndLoadData bracket the bulk insert, so notifications and
					// constraint checks are suspended until all rows are added.
					this.dt.BeginLoadData();

					DataRow currentrow;
					Position pos;

					// With three markers, rows get IDs 1, 2 and 3, and grid rows 0 to 2 hold
					// markers 0 to 2 in the same order.
					for(int i=0;i<GPSmeter.Core.MeasurementsManager.CurrentMeasurement.CountMarkers;i++)
					{
						currentrow = dt.NewRow();
						pos = GPSmeter.Core.MeasurementsManager.CurrentMeasurement.GetMarker(i);

						// IDs are shown 1-based: marker 0 appears as ID 1.
						currentrow["ID"]	= i+1;
						// Columns added by name alone are string-typed, so the formatted text from
						// MeasurementsManager is stored as it is.
						currentrow[ConfigManager.myLanguageManager.Translate("Latitude")] = GPSmeter.Core.MeasurementsManager.FormatLatitude(pos.Latitude.DecimalDegrees);
						currentrow[ConfigManager.myLanguageManager.Translate("Longitude")] = GPSmeter.Core.MeasurementsManager.FormatLongitude(pos.Longitude.DecimalDegrees);
						currentrow[ConfigManager.myLanguageManager.Translate("Location")] = GPSmeter.Core.MeasurementsManager.FormatPosition(pos);

						dt.Rows.Add(currentrow);
					}

					this.dt.EndLoadData();
					// The grid is bound again only when there are markers, so with no measurement
					// or zero markers it stays unbound and empty.
					this.DG_markers.DataSource = dt;
				}
				#endregion

				// Runs only when no exception occurred before it.
				this.DG_markers.ResumeLayout();
				this.DG_markers.Enabled = true;
			}
			catch(Exception)
			{this.oldmarkercounter = -1;}

			// Cleared on every refill because the highlighted index refers to the old rows.
			this.trackGraphic_CTRL1.HightlightMarker = -1;
		}
		#endregion

		/// <summary>
		/// Handles enabling and disabling of the whole tab, which is how the tab is activated and
		/// deactivated.
		/// </summary>
		private void TrackView_TAB_EnabledChanged(object sender, System.EventArgs e)
		{
			if(this.Enabled == true)
			{
				// Runs one tick at once so buttons, menu state and the marker list are current
				// right away instead of after the first 1000 ms interval.
				this.myTimer_Tick(null, EventArgs.Empty);
			}

			// The timer only polls while the tab is enabled.
			this.myTimer.Enabled = this.Enabled;
			// Setting the opposite value first makes the next assignment a real change, so the map
			// control reacts even when its Enabled already matched the tab.
			this.trackGraphic_CTRL1.Enabled = !this.Enabled;
			this.trackGraphic_CTRL1.Enabled = this.Enabled;
		}

		/// <summary>
		/// Public so the tab can be re-translated. The track-colour parent gets a trailing "..."
		/// and each colour item a leading "...", so together they read, for example, "Set track
		/// color to..." / "...Black". The marker table's column names are not touched here.
		/// </summary>
		public void LocalizeForm()
		{
			this.CMI_hideovl.Text = ConfigManager.myLanguageManager.Translate("Hide overlays");
			this.CMI_loadovl.Text = ConfigManager.myLanguageManager.Translate("Load overlays");
			this.CMI_onlinemaps.Text = ConfigManager.myLanguageManager.Translate("Online map");
			this.CMI_om_hybrid.Text = ConfigManager.myLanguageManager.Translate("Hybrid view");
			this.CMI_om_none.Text = ConfigManager.myLanguageManager.Translate("None");
			this.CMI_om_roads.Text = ConfigManager.myLanguageManager.Translate("Roads view");
			this.CMI_om_sat.Text = ConfigManager.myLanguageManager.Translate("Satellite view");
			this.CMI_geofence.Text = ConfigManager.myLanguageManager.Translate("Show GeoFence");
			this.CMI_showwaypoints.Text = ConfigManager.myLanguageManager.Translate("Show POIs/waypoints");
			this.CMI_showlegend.Text = ConfigManager.myLanguageManager.Translate("Show map info");
			this.MI_area_markers.Text = ConfigManager.myLanguageManager.Translate("Area (Markers)");
			this.CMI_showvalues.Text = ConfigManager.myLanguageManager.Translate("Show values");
			this.MI_alwaysfittoscreen.Text = ConfigManager.myLanguageManager.Translate("Fit to screen");
			this.MI_autoclearcache.Text = ConfigManager.myLanguageManager.Translate("Auto clear cache");
			this.MI_usecacheonly.Text = ConfigManager.myLanguageManager.Translate("Use cache only!");
			this.MI_clearcachenow.Text = ConfigManager.myLanguageManager.Translate("Clear cache now!");
			this.CMI_marker_list.Text = ConfigManager.myLanguageManager.Translate("Show markers list");
			this.MI_trackcolor.Text = ConfigManager.myLanguageManager.Translate("Set track color to")+"...";
			this.MI_trackcolor_black.Text = "..."+ConfigManager.myLanguageManager.Translate("Black");
			this.MI_trackcolor_white.Text = "..."+ConfigManager.myLanguageManager.Translate("White");
			this.MI_trackcolor_green.Text = "..."+ConfigManager.myLanguageManager.Translate("Green");
			this.MI_trackcolor_red.Text = "..."+ConfigManager.myLanguageManager.Translate("Red");
			// Also sets the initial check marks, because the constructor calls LocalizeForm.
			this.ReformatMenu();
		}

		/// <summary>
		/// Clears all four online-map checks first, so that only the one matching the control's
		/// mode ends up checked.
		/// </summary>
		private void ReformatMenu()
		{
			this.CMI_om_sat.Checked = false;
			this.CMI_om_roads.Checked = false;
			this.CMI_om_none.Checked = false;
			this.CMI_om_hybrid.Checked = false;

			// A mode outside these four cases leaves all four online-map items unchecked.
			switch(this.trackGraphic_CTRL1.OnlineMapMode)
			{
				case GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.none: this.CMI_om_none.Checked = true; break;
				case GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.Hybrid: this.CMI_om_hybrid.Checked = true; break;
				case GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.Road: this.CMI_om_roads.Checked = true; break;
				case GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.Satellite: this.CMI_om_sat.Checked = true; break;
			}

			// These checks mirror the map control's properties. The two cache items below mirror
			// ConfigManager instead.
			this.CMI_showwaypoints.Checked = this.trackGraphic_CTRL1.ShowWaypoints;
			this.CMI_showlegend.Checked = this.trackGraphic_CTRL1.ShowLegend;
			this.MI_area_markers.Checked = this.trackGraphic_CTRL1.AreaModeMarkers;
			this.CMI_showvalues.Checked = this.trackGraphic_CTRL1.ShowValues;
			this.CMI_geofence.Checked = this.trackGraphic_CTRL1.ShowGeoFence;

			this.MI_alwaysfittoscreen.Checked = this.trackGraphic_CTRL1.KeepUnzoomed;
			this.MI_autoclearcache.Checked = ConfigManager.onlinemaps_autoclearcache;
			this.MI_usecacheonly.Checked = ConfigManager.onlinemaps_usecacheonly;
		}

		/// <summary>
		/// Toggles between custom and live through CMI_switch_Click. The button is only enabled
		/// while the timer sees a 2D fix.
		/// </summary>
		private void BTN_live_Click(object sender, System.EventArgs e)
		{this.CMI_switch_Click(sender, e);}

		/// <summary>
		/// Opens the context menu at the top-left corner of the map.
		/// </summary>
		private void BTN_info_Click(object sender, System.EventArgs e)
		{this.contextMenu1.Show(this.trackGraphic_CTRL1, new Point(0,0));}

		private void BTN_zoomin_Click(object sender, System.EventArgs e)
		{this.CMI_zoomin_Click(sender, e);}

		private void BTN_zoomout_Click(object sender, System.EventArgs e)
		{this.CMI_zoomout_Click(sender, e);}

		/// <summary>
		/// Delegates to CMI_move_Click, which puts the map into its move working mode.
		/// </summary>
		private void BTN_move_Click(object sender, System.EventArgs e)
		{this.CMI_move_Click(sender, e);}

		/// <summary>
		/// Delegates to CMI_lineal_Click, which sets the Beeline working mode.
		/// </summary>
		private void BTN_lineal_Click(object sender, System.EventArgs e)
		{this.CMI_lineal_Click(sender, e);}

		/// <summary>
		/// In live mode with a 3D position, this opens the waypoint dialog at the current position.
		/// The dialog form is created once and reused. Otherwise the map switches to a mode where
		/// the user picks the point.
		/// </summary>
		private void BTN_unzoom_Click(object sender, System.EventArgs e)
		{
			// Both conditions must hold. In live mode without a 3D position, the click falls
			// through to the pick-on-map mode.
			if(this.trackGraphic_CTRL1.Mode == GPSmeter.Controls.TrackGraphic_CTRL.Modes.live &&
				DorsaVia.GPS.GPSinterface.CurrentPosition3D!=null)
			{
				#region Waypoint einfügen
				// The dialog is stored in a shared GPSmeter_WM field. It is created only if none
				// exists yet and is reused on later clicks.
				if(GPSmeter_WM.AddEditWaypoint_Form == null)
				{GPSmeter_WM.AddEditWaypoint_Form = new AddEditWaypointForm();}

				GPSmeter_WM.AddEditWaypoint_Form.Set(DorsaVia.GPS.GPSinterface.CurrentPosition3D);
				// Modal, so this handler blocks until the dialog closes.
				GPSmeter_WM.AddEditWaypoint_Form.ShowDialog();
				#endregion
			}
			else
			{this.trackGraphic_CTRL1.CurrentMode = GPSmeter.Controls.TrackGraphic_CTRL.WorkingModes.AddWaypoint;}
		}

		/// <summary>
		/// Polls GPS and measurement state once per second to enable buttons and keep the marker
		/// list current.
		/// </summary>
		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			#region Fill GridMarkers, when showed
			// The list is rebuilt only when the marker count changes, so an edit that keeps the
			// count does not refresh it. The field starts at -1, which no count equals, so the
			// first tick always fills the list.
			if(((GPSmeter.Core.MeasurementsManager.CurrentMeasurement!=null) && (this.oldmarkercounter != GPSmeter.Core.MeasurementsManager.CurrentMeasurement.CountMarkers)))
			{
				// Rebuilds the list whether or not the list is visible.
				this.FillMarkers();
				// Storing the count after the rebuild makes the next tick skip the rebuild until
				// the count changes again.
				this.oldmarkercounter = GPSmeter.Core.MeasurementsManager.CurrentMeasurement.CountMarkers;
			}
			#endregion

			#region Check, if geofence is running
			if(ConfigManager.GeoFence.IsRunning == false)
			{this.CMI_geofence.Enabled = false;}
			this.CMI_geofence.Enabled = true;
			#endregion

			#region Only enable live-mode, when we've got GPS-Fix
			// Live mode needs at least a 2D fix. Losing the fix disables the live button and drops
			// an active live view back to custom mode.
			if(DorsaVia.GPS.GPSinterface.GotFix2D == true)
			{this.BTN_live.Enabled = true;}
			else
			{
				this.BTN_live.Enabled = false;
				// Example: if the fix is lost while following the position, within one tick the
				// map is back in custom mode and the live button is disabled.
				if(this.trackGraphic_CTRL1.Mode == GPSmeter.Controls.TrackGraphic_CTRL.Modes.live)
				{this.trackGraphic_CTRL1.Mode = GPSmeter.Controls.TrackGraphic_CTRL.Modes.custom;}
			}
			#endregion

			#region Disable move when in live-mode
			// While following the live position, fit-to-screen is forced off and moving the map is
			// disabled.
			if(this.trackGraphic_CTRL1.Mode == GPSmeter.Controls.TrackGraphic_CTRL.Modes.live)
			{
				// KeepUnzoomed is forced off on every live tick, so turning it on from the menu
				// cannot last while live mode is active.
				this.trackGraphic_CTRL1.KeepUnzoomed = false;
				this.MI_alwaysfittoscreen.Checked = false;
				this.MI_alwaysfittoscreen.Enabled = false;
				this.BTN_move.Enabled = false;
			}
			else
			{
				this.BTN_move.Enabled = true;
				this.MI_alwaysfittoscreen.Enabled = true;
			}
			#endregion

			// Re-syncs the check mark with the control, since KeepUnzoomed may have been changed
			// above or elsewhere.
			this.MI_alwaysfittoscreen.Checked = this.trackGraphic_CTRL1.KeepUnzoomed;

			#region Enable AddMarker-Button when Measurement is running
			// Markers can only be added while the current measurement is running or auto-saving.
			if(GPSmeter.Core.MeasurementsManager.CurrentMeasurement != null &&
				(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status == GPSmeter.Core.Measurement.MeasurementStatus.Running ||
				GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status == GPSmeter.Core.Measurement.MeasurementStatus.AutoSaving))
			{this.BTN_addmarker.Enabled = true;}
			else
			{this.BTN_addmarker.Enabled = false;}
			#endregion
		}

		/// <summary>
		/// Loads one overlay per accepted dialog. Each load creates a new OverlayImage and hands it
		/// to the map control.
		/// </summary>
		private void CMI_loadovl_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog1.Filter = "GPSmeter Overlays (*.ovl)|*.ovl";
			// A cancelled dialog loads nothing.
			DialogResult dr = this.openFileDialog1.ShowDialog();
			if(dr == DialogResult.OK)
			{
				GPSmeter.Core.OverlayImage img = new GPSmeter.Core.OverlayImage();
				img.LoadFromFile(this.openFileDialog1.FileName);
				this.trackGraphic_CTRL1.AddOverlayImage(img);
			}
		}

		/// <summary>
		/// Forwards to the map control.
		/// </summary>
		private void CMI_hideovl_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.HideOverlayImage();}

		private void CMI_zoomin_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.ZoomIn();}

		private void CMI_zoomout_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.ZoomOut();}

		/// <summary>
		/// Public wrappers let code outside the tab zoom the map and clear its caches without
		/// reaching the private control.
		/// </summary>
		public void ZoomIn()
		{this.trackGraphic_CTRL1.ZoomIn();}

		public void ZoomOut()
		{this.trackGraphic_CTRL1.ZoomOut();}

		public void ClearAllCaches()
		{this.trackGraphic_CTRL1.ClearAllCaches();}

		private void CMI_move_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.CurrentMode = GPSmeter.Controls.TrackGraphic_CTRL.WorkingModes.Move;}

		/// <summary>
		/// Any mode other than custom is switched to custom. Going to live here does not check for
		/// a fix. Without one, the next timer tick drops the map back to custom.
		/// </summary>
		private void CMI_switch_Click(object sender, System.EventArgs e)
		{
			if(this.trackGraphic_CTRL1.Mode == GPSmeter.Controls.TrackGraphic_CTRL.Modes.custom)
			{
				this.trackGraphic_CTRL1.Mode = GPSmeter.Controls.TrackGraphic_CTRL.Modes.live;
			}
			else
			{this.trackGraphic_CTRL1.Mode = GPSmeter.Controls.TrackGraphic_CTRL.Modes.custom;}
		}

		private void CMI_info_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.CurrentMode = GPSmeter.Controls.TrackGraphic_CTRL.WorkingModes.Info;}

		/// <summary>
		/// The Beeline working mode, reached from BTN_lineal.
		/// </summary>
		private void CMI_lineal_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.CurrentMode = GPSmeter.Controls.TrackGraphic_CTRL.WorkingModes.Beeline;}

		/// <summary>
		/// Each colour item sets a fixed colour on the control. No check mark shows the current
		/// colour.
		/// </summary>
		private void MI_trackcolor_black_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.TrackColor = Color.Black;}

		private void MI_trackcolor_white_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.TrackColor = Color.White;}

		private void MI_trackcolor_red_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.TrackColor = Color.Red;}

		private void MI_trackcolor_green_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.TrackColor = Color.Green;}

		/// <summary>
		/// The check mark is read back from the control after the toggle, so it shows the value the
		/// control actually holds.
		/// </summary>
		private void CMI_showwaypoints_Click(object sender, System.EventArgs e)
		{
			this.trackGraphic_CTRL1.ShowWaypoints = !this.trackGraphic_CTRL1.ShowWaypoints;
			this.CMI_showwaypoints.Checked = this.trackGraphic_CTRL1.ShowWaypoints;
		}

		private void CMI_showlegend_Click(object sender, System.EventArgs e)
		{
			this.trackGraphic_CTRL1.ShowLegend = !this.trackGraphic_CTRL1.ShowLegend;
			this.CMI_showlegend.Checked = this.trackGraphic_CTRL1.ShowLegend;
		}

		/// <summary>
		/// Switching online maps off needs no confirmation, so ShowInfo is not consulted.
		/// </summary>
		private void CMI_om_none_Click(object sender, System.EventArgs e)
		{
			this.trackGraphic_CTRL1.OnlineMapMode = GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.none;
			this.ReformatMenu();
		}

		/// <summary>
		/// ReformatMenu runs even if the prompt is declined. The check then stays on the previous
		/// mode, because the control's mode did not change.
		/// </summary>
		private void CMI_om_roads_Click(object sender, System.EventArgs e)
		{
			if(this.ShowInfo() == true)
			{this.trackGraphic_CTRL1.OnlineMapMode = GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.Road;}
			this.ReformatMenu();
		}

		private void CMI_om_sat_Click(object sender, System.EventArgs e)
		{
			if(this.ShowInfo() == true)
			{this.trackGraphic_CTRL1.OnlineMapMode = GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.Satellite;}
			this.ReformatMenu();
		}

		private void CMI_om_hybrid_Click(object sender, System.EventArgs e)
		{
			if(this.ShowInfo() == true)
			{this.trackGraphic_CTRL1.OnlineMapMode = GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.Hybrid;}
			this.ReformatMenu();
		}

		private void CMI_showvalues_Click(object sender, System.EventArgs e)
		{
			this.trackGraphic_CTRL1.ShowValues = !this.trackGraphic_CTRL1.ShowValues;
			this.CMI_showvalues.Checked = this.trackGraphic_CTRL1.ShowValues;
			// Unlike the other view toggles, this one is also stored in ConfigManager.
			ConfigManager.trackgraphic_showvalues = this.trackGraphic_CTRL1.ShowValues;
		}

		/// <summary>
		/// Toggles whether the map's area mode uses markers. The check mark is read back from the
		/// control.
		/// </summary>
		private void MI_area_markers_Click(object sender, System.EventArgs e)
		{
			this.trackGraphic_CTRL1.AreaModeMarkers = !this.trackGraphic_CTRL1.AreaModeMarkers;
			this.MI_area_markers.Checked = this.trackGraphic_CTRL1.AreaModeMarkers;
		}

		/// <summary>
		/// Asks for confirmation at most once per tab instance. It asks only when cache-only is off
		/// and no online layer is active yet, so switching between online layers does not ask
		/// again. "No" is the default button, and a "No" answer returns false so the mode stays
		/// unchanged.
		/// </summary>
		private bool ShowInfo()
		{
			// Example: the mode is none, cache-only is off and no prompt has been shown, so the
			// prompt appears. After Yes, switching Road to Satellite skips it, because the flag is
			// set and the mode is no longer none.
			if(this.onlinemapInfoShowed == false &&
				ConfigManager.onlinemaps_usecacheonly == false &&
				this.trackGraphic_CTRL1.OnlineMapMode == GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes.none)
			{
				DialogResult dr = MessageBox.Show(
					ConfigManager.myLanguageManager.Translate("Using onlinemaps may cause additional costs, because an internet connection is needed. Please make sure, an internet connection is available because GPSmeter does not establish internet connection for security reasons. Do you want to proceed?"),
					ConfigManager.myLanguageManager.Translate("Internet connection needed!"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Asterisk,
					MessageBoxDefaultButton.Button2);
				if(dr == DialogResult.Yes)
				{
					this.onlinemapInfoShowed = true;
					return true;
				}
				return false;
			}
			// No prompt was needed, so the caller may change the mode.
			return true;
		}

		/// <summary>
		/// In live mode the marker is placed at the current position straight away. Without a
		/// current measurement nothing is added and no sound plays. Outside live mode the user
		/// picks the marker position on the map.
		/// </summary>
		private void BTN_addmarker_Click(object sender, System.EventArgs e)
		{
			if(	this.trackGraphic_CTRL1.Mode == GPSmeter.Controls.TrackGraphic_CTRL.Modes.live &&
					DorsaVia.GPS.GPSinterface.CurrentPosition != null)
			{
				if(GPSmeter.Core.MeasurementsManager.CurrentMeasurement != null)
				{
					GPSmeter.Core.MeasurementsManager.CurrentMeasurement.AddMarker(DorsaVia.GPS.GPSinterface.CurrentPosition);
					// The sound plays only after a marker was actually added to a measurement.
					ConfigManager.PlaySound("AddMarker");
				}
			}
			else
			{this.trackGraphic_CTRL1.CurrentMode = GPSmeter.Controls.TrackGraphic_CTRL.WorkingModes.AddMarker;}
		}

		private void BTN_infomode_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.CurrentMode = GPSmeter.Controls.TrackGraphic_CTRL.WorkingModes.Info;}

		/// <summary>
		/// The check mark itself holds the list's shown or hidden state. The splitter and the two
		/// panels follow it.
		/// </summary>
		private void CMI_marker_list_Click(object sender, System.EventArgs e)
		{
			this.CMI_marker_list.Checked = !this.CMI_marker_list.Checked;

			if(this.CMI_marker_list.Checked)
			{
				// The list is refilled on opening because the timer only refreshes on count
				// changes.
				this.FillMarkers();
				this.splitter1.Visible = true;
				this.PNL_markers.Visible = true;
				this.PNL_markers_sepa_top.Visible = true;
			}
			else
			{
				#region Clear list
				this.splitter1.Visible = false;
				this.PNL_markers.Visible = false;
				this.PNL_markers_sepa_top.Visible = false;
				this.trackGraphic_CTRL1.HightlightMarker = -1;
				// Resetting the remembered row makes the next selection highlight again after the
				// list is reopened.
				this.oldrow = -1;
				#endregion
			}
		}

		/// <summary>
		/// DataGrid.CurrentRowIndex is -1 when there is no current row, so nothing is removed then.
		/// </summary>
		private void CMI_markers_remove_Click(object sender, System.EventArgs e)
		{
			if(GPSmeter.Core.MeasurementsManager.CurrentMeasurement != null &&
				this.DG_markers.CurrentRowIndex >=0)
			{
				// Uses the grid row index as the marker index. This holds because FillMarkers adds
				// the rows in marker order.
				GPSmeter.Core.MeasurementsManager.CurrentMeasurement.DeleteMarker(this.DG_markers.CurrentRowIndex);
				// The immediate rebuild renumbers the IDs. Deleting ID 2 of 3 turns the former ID
				// 3 into ID 2. The next timer tick sees the lower count and rebuilds once more.
				this.FillMarkers();
			}
		}

		private void DG_markers_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Selecting a different cell in the same row does nothing. Only a row change selects
			// the whole row and highlights its marker.
			if(this.oldrow != this.DG_markers.CurrentRowIndex)
			{
				this.DG_markers.Select(this.DG_markers.CurrentRowIndex);
				// The row index is passed as the marker index, which matches because the rows are
				// filled in marker order.
				this.trackGraphic_CTRL1.HightlightMarker = this.DG_markers.CurrentRowIndex;
				this.oldrow = this.DG_markers.CurrentRowIndex;
			}
		}

		/// <summary>
		/// In live mode this item is disabled, and the timer forces the value back to false.
		/// </summary>
		private void MI_alwaysfittoscreen_Click(object sender, System.EventArgs e)
		{
			this.trackGraphic_CTRL1.KeepUnzoomed = !this.trackGraphic_CTRL1.KeepUnzoomed;
			this.MI_alwaysfittoscreen.Checked = this.trackGraphic_CTRL1.KeepUnzoomed;
		}

		/// <summary>
		/// The setting lives in ConfigManager, not in the map control, so ReformatMenu reads it
		/// from there.
		/// </summary>
		private void MI_autoclearcache_Click(object sender, System.EventArgs e)
		{
			ConfigManager.onlinemaps_autoclearcache = !ConfigManager.onlinemaps_autoclearcache;
			this.MI_autoclearcache.Checked = ConfigManager.onlinemaps_autoclearcache;
		}

		/// <summary>
		/// Same action as the public ClearAllCaches.
		/// </summary>
		private void MI_clearcachenow_Click(object sender, System.EventArgs e)
		{this.trackGraphic_CTRL1.ClearAllCaches();}

		/// <summary>
		/// Switching cache-only off while an online layer is shown asks the same question as
		/// ShowInfo. The flag is set before the dialog, so it is never asked again even if the user
		/// declines. Declining leaves cache-only on.
		/// </summary>
		private void MI_usecacheonly_Click(object sender, System.EventArgs e)
		{
			// The prompt applies only when this click would turn cache-only off, an online layer
			// is checked (read from the None item's check), and no prompt has been shown yet.
			if(ConfigManager.onlinemaps_usecacheonly &&
				this.CMI_om_none.Checked == false && this.onlinemapInfoShowed==false)
			{
				this.onlinemapInfoShowed = true;
				DialogResult dr = MessageBox.Show(
					ConfigManager.myLanguageManager.Translate("Using onlinemaps may cause additional costs, because an internet connection is needed. Please make sure, an internet connection is available because GPSmeter does not establish internet connection for security reasons. Do you want to proceed?"),
					ConfigManager.myLanguageManager.Translate("Internet connection needed!"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Asterisk,
					MessageBoxDefaultButton.Button2);

				if(dr == DialogResult.Yes)
				{
					// Cache-only is on in this branch, so toggling here always turns it off.
					ConfigManager.onlinemaps_usecacheonly = !ConfigManager.onlinemaps_usecacheonly;
					this.MI_usecacheonly.Checked = ConfigManager.onlinemaps_usecacheonly;
				}
			}
			else
			{
				// All other cases toggle without asking, including turning cache-only on.
				ConfigManager.onlinemaps_usecacheonly = !ConfigManager.onlinemaps_usecacheonly;
				this.MI_usecacheonly.Checked = ConfigManager.onlinemaps_usecacheonly;
			}
		}

		/// <summary>
		/// Calls ReformatMenu instead of setting one check, which re-syncs every check mark with
		/// the control at once.
		/// </summary>
		private void CMI_geofence_Click(object sender, System.EventArgs e)
		{
			this.trackGraphic_CTRL1.ShowGeoFence = !this.trackGraphic_CTRL1.ShowGeoFence;
			this.ReformatMenu();
		}

		#region Dispose
		/// <summary>
		/// Disposes the component container when disposing is true, then always defers to
		/// UserControl.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PNL_menubar = new System.Windows.Forms.Panel();
			this.BTN_addmarker = new GPSmeter.Core.MyButton();
			this.BTN_infomode = new GPSmeter.Core.MyButton();
			this.BTN_unzoom = new GPSmeter.Core.MyButton();
			this.BTN_info = new GPSmeter.Core.MyButton();
			this.BTN_live = new GPSmeter.Core.MyButton();
			this.BTN_lineal = new GPSmeter.Core.MyButton();
			this.BTN_move = new GPSmeter.Core.MyButton();
			this.PNL_separator_top = new System.Windows.Forms.Panel();
			this.myTimer = new System.Windows.Forms.Timer();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.MI_alwaysfittoscreen = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.CMI_showwaypoints = new System.Windows.Forms.MenuItem();
			this.CMI_showlegend = new System.Windows.Forms.MenuItem();
			this.CMI_showvalues = new System.Windows.Forms.MenuItem();
			this.CMI_marker_list = new System.Windows.Forms.MenuItem();
			this.MI_area_markers = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.MI_trackcolor = new System.Windows.Forms.MenuItem();
			this.MI_trackcolor_black = new System.Windows.Forms.MenuItem();
			this.MI_trackcolor_white = new System.Windows.Forms.MenuItem();
			this.MI_trackcolor_red = new System.Windows.Forms.MenuItem();
			this.MI_trackcolor_green = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.CMI_loadovl = new System.Windows.Forms.MenuItem();
			this.CMI_hideovl = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.CMI_onlinemaps = new System.Windows.Forms.MenuItem();
			this.CMI_om_none = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.CMI_om_roads = new System.Windows.Forms.MenuItem();
			this.CMI_om_sat = new System.Windows.Forms.MenuItem();
			this.CMI_om_hybrid = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.MI_usecacheonly = new System.Windows.Forms.MenuItem();
			this.MI_autoclearcache = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.MI_clearcachenow = new System.Windows.Forms.MenuItem();
			this.PNL_markers = new System.Windows.Forms.Panel();
			this.DG_markers = new System.Windows.Forms.DataGrid();
			this.CM_markers = new System.Windows.Forms.ContextMenu();
			this.CMI_markers_remove = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.PNL_markers_sepa_top = new System.Windows.Forms.Panel();
			this.trackGraphic_CTRL1 = new GPSmeter.Controls.TrackGraphic_CTRL();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.CMI_geofence = new System.Windows.Forms.MenuItem();
			this.PNL_menubar.SuspendLayout();
			this.PNL_markers.SuspendLayout();
			this.SuspendLayout();
			// 
			// PNL_menubar
			// 
			this.PNL_menubar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.PNL_menubar.Controls.Add(this.BTN_addmarker);
			this.PNL_menubar.Controls.Add(this.BTN_infomode);
			this.PNL_menubar.Controls.Add(this.BTN_unzoom);
			this.PNL_menubar.Controls.Add(this.BTN_info);
			this.PNL_menubar.Controls.Add(this.BTN_live);
			this.PNL_menubar.Controls.Add(this.BTN_lineal);
			this.PNL_menubar.Controls.Add(this.BTN_move);
			this.PNL_menubar.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_menubar.Location = new System.Drawing.Point(0, 0);
			this.PNL_menubar.Name = "PNL_menubar";
			this.PNL_menubar.Size = new System.Drawing.Size(240, 32);
			// 
			// BTN_addmarker
			// 
			this.BTN_addmarker.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_addmarker.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_addmarker.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_addmarker.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_addmarker.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_addmarker.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_addmarker.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_addmarker.Location = new System.Drawing.Point(42, 0);
			this.BTN_addmarker.Name = "BTN_addmarker";
			this.BTN_addmarker.Size = new System.Drawing.Size(32, 32);
			this.BTN_addmarker.TabIndex = 8;
			this.BTN_addmarker.Click += new System.EventHandler(this.BTN_addmarker_Click);
			// 
			// BTN_infomode
			// 
			this.BTN_infomode.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_infomode.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_infomode.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_infomode.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_infomode.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_infomode.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_infomode.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_infomode.Location = new System.Drawing.Point(114, 0);
			this.BTN_infomode.Name = "BTN_infomode";
			this.BTN_infomode.Size = new System.Drawing.Size(32, 32);
			this.BTN_infomode.TabIndex = 7;
			this.BTN_infomode.Click += new System.EventHandler(this.BTN_infomode_Click);
			// 
			// BTN_unzoom
			// 
			this.BTN_unzoom.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_unzoom.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_unzoom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_unzoom.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_unzoom.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_unzoom.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_unzoom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_unzoom.Location = new System.Drawing.Point(73, 0);
			this.BTN_unzoom.Name = "BTN_unzoom";
			this.BTN_unzoom.Size = new System.Drawing.Size(32, 32);
			this.BTN_unzoom.TabIndex = 6;
			this.BTN_unzoom.Click += new System.EventHandler(this.BTN_unzoom_Click);
			// 
			// BTN_info
			// 
			this.BTN_info.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_info.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_info.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_info.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_info.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_info.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_info.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_info.Location = new System.Drawing.Point(0, 0);
			this.BTN_info.Name = "BTN_info";
			this.BTN_info.Size = new System.Drawing.Size(32, 32);
			this.BTN_info.TabIndex = 0;
			this.BTN_info.Click += new System.EventHandler(this.BTN_info_Click);
			// 
			// BTN_live
			// 
			this.BTN_live.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_live.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_live.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_live.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_live.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_live.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_live.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_live.Location = new System.Drawing.Point(207, 0);
			this.BTN_live.Name = "BTN_live";
			this.BTN_live.Size = new System.Drawing.Size(32, 32);
			this.BTN_live.TabIndex = 5;
			this.BTN_live.Click += new System.EventHandler(this.BTN_live_Click);
			// 
			// BTN_lineal
			// 
			this.BTN_lineal.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_lineal.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_lineal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_lineal.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_lineal.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_lineal.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_lineal.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_lineal.Location = new System.Drawing.Point(176, 0);
			this.BTN_lineal.Name = "BTN_lineal";
			this.BTN_lineal.Size = new System.Drawing.Size(32, 32);
			this.BTN_lineal.TabIndex = 4;
			this.BTN_lineal.Click += new System.EventHandler(this.BTN_lineal_Click);
			// 
			// BTN_move
			// 
			this.BTN_move.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_move.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_move.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_move.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_move.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_move.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_move.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_move.Location = new System.Drawing.Point(145, 0);
			this.BTN_move.Name = "BTN_move";
			this.BTN_move.Size = new System.Drawing.Size(32, 32);
			this.BTN_move.TabIndex = 3;
			this.BTN_move.Click += new System.EventHandler(this.BTN_move_Click);
			// 
			// PNL_separator_top
			// 
			this.PNL_separator_top.BackColor = System.Drawing.Color.Black;
			this.PNL_separator_top.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_separator_top.Location = new System.Drawing.Point(0, 32);
			this.PNL_separator_top.Name = "PNL_separator_top";
			this.PNL_separator_top.Size = new System.Drawing.Size(240, 1);
			// 
			// myTimer
			// 
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.MI_alwaysfittoscreen);
			this.contextMenu1.MenuItems.Add(this.menuItem4);
			this.contextMenu1.MenuItems.Add(this.CMI_showwaypoints);
			this.contextMenu1.MenuItems.Add(this.CMI_geofence);
			this.contextMenu1.MenuItems.Add(this.CMI_showlegend);
			this.contextMenu1.MenuItems.Add(this.CMI_showvalues);
			this.contextMenu1.MenuItems.Add(this.CMI_marker_list);
			this.contextMenu1.MenuItems.Add(this.MI_area_markers);
			this.contextMenu1.MenuItems.Add(this.menuItem3);
			this.contextMenu1.MenuItems.Add(this.MI_trackcolor);
			this.contextMenu1.MenuItems.Add(this.menuItem8);
			this.contextMenu1.MenuItems.Add(this.CMI_loadovl);
			this.contextMenu1.MenuItems.Add(this.CMI_hideovl);
			this.contextMenu1.MenuItems.Add(this.menuItem1);
			this.contextMenu1.MenuItems.Add(this.CMI_onlinemaps);
			// 
			// MI_alwaysfittoscreen
			// 
			this.MI_alwaysfittoscreen.Text = "Always fit to screen";
			this.MI_alwaysfittoscreen.Click += new System.EventHandler(this.MI_alwaysfittoscreen_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "-";
			// 
			// CMI_showwaypoints
			// 
			this.CMI_showwaypoints.Text = "Show Waypoints";
			this.CMI_showwaypoints.Click += new System.EventHandler(this.CMI_showwaypoints_Click);
			// 
			// CMI_showlegend
			// 
			this.CMI_showlegend.Text = "Show Legend";
			this.CMI_showlegend.Click += new System.EventHandler(this.CMI_showlegend_Click);
			// 
			// CMI_showvalues
			// 
			this.CMI_showvalues.Text = "Show Values";
			this.CMI_showvalues.Click += new System.EventHandler(this.CMI_showvalues_Click);
			// 
			// CMI_marker_list
			// 
			this.CMI_marker_list.Text = "Marker list";
			this.CMI_marker_list.Click += new System.EventHandler(this.CMI_marker_list_Click);
			// 
			// MI_area_markers
			// 
			this.MI_area_markers.Text = "Markers";
			this.MI_area_markers.Click += new System.EventHandler(this.MI_area_markers_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "-";
			// 
			// MI_trackcolor
			// 
			this.MI_trackcolor.MenuItems.Add(this.MI_trackcolor_black);
			this.MI_trackcolor.MenuItems.Add(this.MI_trackcolor_white);
			this.MI_trackcolor.MenuItems.Add(this.MI_trackcolor_red);
			this.MI_trackcolor.MenuItems.Add(this.MI_trackcolor_green);
			this.MI_trackcolor.Text = "Set track color to...";
			// 
			// MI_trackcolor_black
			// 
			this.MI_trackcolor_black.Text = "...black";
			this.MI_trackcolor_black.Click += new System.EventHandler(this.MI_trackcolor_black_Click);
			// 
			// MI_trackcolor_white
			// 
			this.MI_trackcolor_white.Text = "...white";
			this.MI_trackcolor_white.Click += new System.EventHandler(this.MI_trackcolor_white_Click);
			// 
			// MI_trackcolor_red
			// 
			this.MI_trackcolor_red.Text = "...red";
			this.MI_trackcolor_red.Click += new System.EventHandler(this.MI_trackcolor_red_Click);
			// 
			// MI_trackcolor_green
			// 
			this.MI_trackcolor_green.Text = "...green";
			this.MI_trackcolor_green.Click += new System.EventHandler(this.MI_trackcolor_green_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "-";
			// 
			// CMI_loadovl
			// 
			this.CMI_loadovl.Text = "Load overlay";
			this.CMI_loadovl.Click += new System.EventHandler(this.CMI_loadovl_Click);
			// 
			// CMI_hideovl
			// 
			this.CMI_hideovl.Text = "Hide overlay";
			this.CMI_hideovl.Click += new System.EventHandler(this.CMI_hideovl_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "-";
			// 
			// CMI_onlinemaps
			// 
			this.CMI_onlinemaps.MenuItems.Add(this.CMI_om_none);
			this.CMI_onlinemaps.MenuItems.Add(this.menuItem5);
			this.CMI_onlinemaps.MenuItems.Add(this.CMI_om_roads);
			this.CMI_onlinemaps.MenuItems.Add(this.CMI_om_sat);
			this.CMI_onlinemaps.MenuItems.Add(this.CMI_om_hybrid);
			this.CMI_onlinemaps.MenuItems.Add(this.menuItem2);
			this.CMI_onlinemaps.MenuItems.Add(this.MI_usecacheonly);
			this.CMI_onlinemaps.MenuItems.Add(this.MI_autoclearcache);
			this.CMI_onlinemaps.MenuItems.Add(this.menuItem7);
			this.CMI_onlinemaps.MenuItems.Add(this.MI_clearcachenow);
			this.CMI_onlinemaps.Text = "Onlinemaps";
			// 
			// CMI_om_none
			// 
			this.CMI_om_none.Text = "None";
			this.CMI_om_none.Click += new System.EventHandler(this.CMI_om_none_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "-";
			// 
			// CMI_om_roads
			// 
			this.CMI_om_roads.Text = "Roads";
			this.CMI_om_roads.Click += new System.EventHandler(this.CMI_om_roads_Click);
			// 
			// CMI_om_sat
			// 
			this.CMI_om_sat.Text = "Satellite";
			this.CMI_om_sat.Click += new System.EventHandler(this.CMI_om_sat_Click);
			// 
			// CMI_om_hybrid
			// 
			this.CMI_om_hybrid.Text = "Hybrid";
			this.CMI_om_hybrid.Click += new System.EventHandler(this.CMI_om_hybrid_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// MI_usecacheonly
			// 
			this.MI_usecacheonly.Text = "Use cache only!";
			this.MI_usecacheonly.Click += new System.EventHandler(this.MI_usecacheonly_Click);
			// 
			// MI_autoclearcache
			// 
			this.MI_autoclearcache.Text = "Auto clear cache";
			this.MI_autoclearcache.Click += new System.EventHandler(this.MI_autoclearcache_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Text = "-";
			// 
			// MI_clearcachenow
			// 
			this.MI_clearcachenow.Text = "Clear cache now";
			this.MI_clearcachenow.Click += new System.EventHandler(this.MI_clearcachenow_Click);
			// 
			// PNL_markers
			// 
			this.PNL_markers.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.PNL_markers.Controls.Add(this.DG_markers);
			this.PNL_markers.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PNL_markers.Location = new System.Drawing.Point(0, 143);
			this.PNL_markers.Name = "PNL_markers";
			this.PNL_markers.Size = new System.Drawing.Size(240, 49);
			this.PNL_markers.Visible = false;
			// 
			// DG_markers
			// 
			this.DG_markers.BackColor = System.Drawing.Color.White;
			this.DG_markers.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.DG_markers.ColumnHeadersVisible = false;
			this.DG_markers.ContextMenu = this.CM_markers;
			this.DG_markers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DG_markers.GridLineColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.DG_markers.Location = new System.Drawing.Point(0, 0);
			this.DG_markers.Name = "DG_markers";
			this.DG_markers.SelectionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(100)), ((System.Byte)(50)));
			this.DG_markers.Size = new System.Drawing.Size(240, 49);
			this.DG_markers.TabIndex = 2;
			this.DG_markers.CurrentCellChanged += new System.EventHandler(this.DG_markers_CurrentCellChanged);
			// 
			// CM_markers
			// 
			this.CM_markers.MenuItems.Add(this.CMI_markers_remove);
			// 
			// CMI_markers_remove
			// 
			this.CMI_markers_remove.Text = "Remove";
			this.CMI_markers_remove.Click += new System.EventHandler(this.CMI_markers_remove_Click);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 133);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(240, 10);
			this.splitter1.Visible = false;
			// 
			// PNL_markers_sepa_top
			// 
			this.PNL_markers_sepa_top.BackColor = System.Drawing.Color.Black;
			this.PNL_markers_sepa_top.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PNL_markers_sepa_top.Location = new System.Drawing.Point(0, 132);
			this.PNL_markers_sepa_top.Name = "PNL_markers_sepa_top";
			this.PNL_markers_sepa_top.Size = new System.Drawing.Size(240, 1);
			this.PNL_markers_sepa_top.Visible = false;
			// 
			// trackGraphic_CTRL1
			// 
			this.trackGraphic_CTRL1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trackGraphic_CTRL1.Location = new System.Drawing.Point(0, 32);
			this.trackGraphic_CTRL1.Name = "trackGraphic_CTRL1";
			this.trackGraphic_CTRL1.Size = new System.Drawing.Size(240, 160);
			this.trackGraphic_CTRL1.TabIndex = 0;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// CMI_geofence
			// 
			this.CMI_geofence.Text = "Show GeoFence";
			this.CMI_geofence.Click += new System.EventHandler(this.CMI_geofence_Click);
			// 
			// TrackView_TAB
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ContextMenu = this.contextMenu1;
			this.Controls.Add(this.PNL_markers_sepa_top);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.PNL_markers);
			this.Controls.Add(this.PNL_separator_top);
			this.Controls.Add(this.trackGraphic_CTRL1);
			this.Controls.Add(this.PNL_menubar);
			this.Name = "TrackView_TAB";
			this.Size = new System.Drawing.Size(240, 192);
			this.EnabledChanged += new System.EventHandler(this.TrackView_TAB_EnabledChanged);
			this.PNL_menubar.ResumeLayout(false);
			this.PNL_markers.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
