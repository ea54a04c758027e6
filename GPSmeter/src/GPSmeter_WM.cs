/*
 * Main window of the GPS meter on Windows Mobile. It holds a horizontal touch icon bar whose items
 * switch a full-size module tab, plus a top info row, a status bar and a two-part soft-key menu.
 * RefreshHTIB builds the bar items from ConfigManager positions and rewrites those positions to
 * item indexes, so htib_ActiveItemChanged can map a selected index back to a tab; the tab is
 * created on first use and shown through ChangeTab. PauseInvisibleTabs disables every created tab
 * before one is re-enabled, and the front-most control, Controls[0], is treated as the active
 * module. Menu toggles flip ConfigManager flags and then call ReformatMenuItems to redraw check
 * marks, while a one-second timer enables the measurement and position shortcuts from the current
 * measurement state and GPS fix.
 */
using System;

using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using DorsaVia;
using DorsaVia.Windows.Forms;

using GPSmeter.Controls;

namespace GPSmeter
{
	public partial class GPSmeter_WM : System.Windows.Forms.Form
	{
		// Main components
		System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem MI_action1;
		private System.Windows.Forms.MenuItem MI_action2;
		private System.Windows.Forms.MenuItem MI_about;
		private System.Windows.Forms.MenuItem MI_exit;
		private System.Windows.Forms.MenuItem MI_settings;
		private System.Windows.Forms.MenuItem MI_switchfullscreen;
		private System.Windows.Forms.Panel PNL_bottominfo;
		private System.Windows.Forms.Panel PNL_bottominfo_separator_top;
		private System.Windows.Forms.ImageList IL_dummy;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem MI_screenoff;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem MI_possound;
		private System.Windows.Forms.MenuItem MI_warnsound;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem MI_allsoundsoff;
		private System.Windows.Forms.MenuItem MI_minimize;
		private System.Windows.Forms.MenuItem MI_changelang;

		private System.Windows.Forms.MenuItem MI_update;
		private System.Windows.Forms.MenuItem MI_updatenow;

		private System.Windows.Forms.MenuItem MI_update_auto;
		private GPSmeter.Controls.StatusBar_CTRL statusBar_CTRL1;
		/// <summary>
		/// Tray icon; its visibility follows ConfigManager.showtaskbaricon at load and whenever the
		/// taskbar-icon menu item is toggled.
		/// </summary>
		private OpenNETCF.Windows.Forms.NotifyIcon notifyIcon1;

		private MenuItem MI_SendPosTo;
		private MenuItem MI_PosToSMS;
		private MenuItem MI_PosToMail;
		private MenuItem MI_import;
		/// <summary>
		/// Shared by MI_import_Click, which resets its filter on every import so FilterIndex 1
		/// means KML and 2 means GPX.
		/// </summary>
		private OpenFileDialog openFileDialog1;
		private MenuItem menuItem11;
		private MenuItem MI_settings_sensors;
		private MenuItem MI_settings_sensors_autorotation;
		private MenuItem MI_settings_sensors_videooff;
		private MenuItem CMI_facedown_keylock;
		private TopRow_CTRL topRow_CTRL1;
		private MenuItem CMI_showtopinfo;
		private MenuItem CMI_showtouchbar;
		private MenuItem MI_cur_markeradd;
		private MenuItem MI_cur_start;
		private MenuItem MI_cur_stop;
		private MenuItem MI_cur_add;
		private MenuItem MI_cur_edit;
		private MenuItem menuItem16;
		private MenuItem MI_cur_pause;
		private MenuItem menuItem14;
		private MenuItem MI_addwaypoint;
		private MenuItem menuItem7;
		private MenuItem menuItem2;
		private MenuItem MI_qoox;
		private MenuItem MI_touchvibrate;
		/// <summary>
		/// Ticks every 1000 ms, as set in the designer, and runs only while the form is enabled
		/// (see GPSmeter_WM_EnabledChanged).
		/// </summary>
		private Timer myTimer;
		private MenuItem MI_3dmode;
		private MenuItem MI_gpssettings;
		private MenuItem MI_showtaskbaricon;

		/// <summary>
		/// Touch bar that picks the module. Its items are the tibi_* fields, in the order
		/// RefreshHTIB adds them, and its item indexes are the ids passed to htib_ActiveItemChanged
		/// and htib_ActiveItemSelected.
		/// </summary>
		private HorizontalTouchIconBar htib = new HorizontalTouchIconBar();
		/// <summary>
		/// Full-form overlay with the chosen module's title and subtitle. htib_ActiveItemSelected
		/// brings it to the front and htib_ActiveItemChanged hides it again once the tab is in
		/// place.
		/// </summary>
		private ModuleAnnouncer module_announcer = new ModuleAnnouncer();

		private Fullscreen_TopBar_CTRL fullscreen_TopBar_CTRL1;
		private MenuItem MI_units;
		private MenuItem MI_touchmenu;		

		/// <summary>
		/// True only while the constructor runs, so GPSmeterPE_Resize ignores the resize events
		/// raised by InitializeComponent and the control setup.
		/// </summary>
		private bool isConstructor;
		/// <summary>
		/// G-sensor used for auto rotation and the face-down actions; null when the factory returns
		/// none or throws, and the constructor then turns those features off.
		/// </summary>
		private Sensors.IGSensor myGSEN;
		/// <summary>
		/// Lets GeoFence_PositionStateChanged run ChangeTouchMenuID on the form's thread through
		/// Invoke.
		/// </summary>
		private delegate void ChangeTouchMenuID_delegate(int id);

		#region Module Tabs
		/// <summary>
		/// Each module tab stays null until first needed and then lives for the form's lifetime.
		/// Only measurements_TAB is built in the constructor, and device_TAB is also built in Load
		/// when gpsautoconnect is on.
		/// </summary>
		private GPSmeter.Tabs.Details_TAB detail_TAB;
		private GPSmeter.Tabs.Device_TAB device_TAB;
		private GPSmeter.Tabs.Graphicals_TAB graphicals_TAB;
		private GPSmeter.Tabs.Measurements_TAB measurements_TAB;
		private GPSmeter.Tabs.Motion_TAB motion_TAB;
		private GPSmeter.Tabs.Stopwatch_TAB stopwatch_TAB;
		private GPSmeter.Tabs.Warnings_TAB warnings_TAB;
		private GPSmeter.Tabs.Waypoints_TAB waypoints_TAB;
		private GPSmeter.Tabs.TrackView_TAB trackview_TAB;
		private GPSmeter.Tabs.QuickMeasurement quickmeasurement_TAB;
		private GPSmeter.Tabs.MEdit_TAB medit_TAB;
		private GPSmeter.Tabs.GeoFence_TAB geofence_TAB;		
		private GPSmeter.Tabs.Compare_TAB compare_TAB;
		#endregion

		/// <summary>
		/// Last screen orientation seen by GPSmeterPE_Resize; it is updated there and not read
		/// anywhere else in this class.
		/// </summary>
		private ScreenOrientation oldso;

		/// <summary>
		/// Unit settings dialog, created on first use and reused for every later open.
		/// </summary>
		private UnitSettings_Form usf;

		/// <summary>
		/// Set after the run-in-background warning is shown once, so later minimizes in the same
		/// run skip the message box. It is not saved to the configuration.
		/// </summary>
		private bool backgroundInfoMessage;
		/// <summary>
		/// Static and shared: MI_addwaypoint_Click creates it once and calls Set on it before each
		/// ShowDialog.
		/// </summary>
		public static AddEditWaypointForm AddEditWaypoint_Form;
		/// <summary>
		/// Dialogs cached on first open, like usf; later clicks show the same instance again.
		/// </summary>
		private qT_ConfigDialog qtcd;
		private gpsprecision_Dialog gpd;
		private TouchBarConfig_Dialog tbcd;

		/// <summary>
		/// One bar item per module. Images are assigned in RefreshHTIB and titles and subtitles in
		/// LocalizeForm, so both must run before the bar is shown with text.
		/// </summary>
		TouchIconBarItem tibi_measurements = new TouchIconBarItem();
		TouchIconBarItem tibi_mapview = new TouchIconBarItem();
		TouchIconBarItem tibi_pois = new TouchIconBarItem();
		TouchIconBarItem tibi_mvalues = new TouchIconBarItem();
		TouchIconBarItem tibi_compare = new TouchIconBarItem();
		TouchIconBarItem tibi_graphics = new TouchIconBarItem();
		TouchIconBarItem tibi_tabview = new TouchIconBarItem();
		TouchIconBarItem tibi_stopwatch = new TouchIconBarItem();
		TouchIconBarItem tibi_onetime = new TouchIconBarItem();		
		TouchIconBarItem tibi_motion = new TouchIconBarItem();		
		TouchIconBarItem tibi_geofence = new TouchIconBarItem();
		TouchIconBarItem tibi_warnings = new TouchIconBarItem();
		TouchIconBarItem tibi_gps = new TouchIconBarItem();

		#region CTOR
		public GPSmeter_WM()
		{
			// Raised before InitializeComponent because the designer code and the control setup
			// below can already raise Resize.
			isConstructor = true;
			
			InitializeComponent();

			// Fills the bar before its size is set. Titles are still empty at this point and are
			// filled in by LocalizeForm further down.
			RefreshHTIB();
			// VGA screens get twice the bar height and item width: 80 by 130 instead of 40 by 65.
			if(GraphicsManager.IsVGA)
			{
				htib.Height = 80;
				htib.ItemWidth = 130;
			}
			else
			{
				htib.Height = 40;
				htib.ItemWidth = 65;
			}
			htib.BGImage = GraphicsManager.GetImage("TBTN_BG.png");
			htib.Dock = DockStyle.Bottom;
			htib.ActiveItemChanged += new HorizontalTouchIconBar.d_ActiveItemChanged(this.htib_ActiveItemChanged);
			htib.ActiveItemSelected += new HorizontalTouchIconBar.d_ActiveItemSelected(this.htib_ActiveItemSelected);
			htib.VibrateOnTouch = ConfigManager.VibrateOnTouch;
			htib.UseSoundEffects = ConfigManager.systemsounds;
			// Added after the designer controls, so it is at the back of the z-order. WinForms
			// docks back controls first, so the bar takes the bottom edge before any Fill tab
			// does.
			this.Controls.Add(htib);

			this.module_announcer.Dock = DockStyle.Fill;
			this.module_announcer.BackgroundImage = GraphicsManager.GetImage("BG_modulechooser.png");
			this.Controls.Add(this.module_announcer);

			// Any exception from the factory or from subscribing counts as no sensor, so the form
			// still opens on devices without one.
			try
			{
				myGSEN = Sensors.GSensorFactory.CreateGSensor();
				if (myGSEN != null)
				{
					myGSEN.OrientationChanged += new Sensors.OrientationChangedHandler(this.myGSEN_OrientationChanged);
				}
			}
			catch (Exception)
			{
				myGSEN = null;
			}
			// Without a sensor the three sensor options are forced off in ConfigManager and their
			// menu items are greyed out. ReformatMenuItems then shows them unchecked.
			if(myGSEN == null)
			{
				ConfigManager.autorotation = false;
				ConfigManager.facedowndim = false;
				ConfigManager.facedownkeylock = false;
				this.MI_settings_sensors_videooff.Enabled = false;
				this.MI_settings_sensors_autorotation.Enabled = false;
				this.CMI_facedown_keylock.Enabled = false;
			}

			this.Disposed += new EventHandler(GPSmeterPE_Disposed);

			// For the "PL_OTA" custom version the manual update submenu is disabled.
			if (ConfigManager.VersionCustom.Equals("PL_OTA"))
			{
				this.MI_update.Enabled = false;
			}

			// Runs before measurements_TAB exists, so that tab is skipped here. Later calls from
			// MI_changelang_Click do reach it.
			LocalizeForm();

			measurements_TAB = new GPSmeter.Tabs.Measurements_TAB();

			// The geofence can report a state change at any time after this point. The handler
			// switches the bar to the geofence module.
			ConfigManager.GeoFence.PositionStateChanged += new DorsaVia.GPS.GeoFence.PositionStateChangeHandler(GeoFence_PositionStateChanged);

			isConstructor = false;
		}

		
		#endregion

		/// <summary>
		/// Rebuilds the touch bar from the per-module positions in ConfigManager and rewrites each
		/// used position to the item's index in the bar. Slot i runs from 0 to tibi_count-1, and
		/// every module whose stored position equals i is appended. A module whose position is
		/// outside that range is left out and keeps its old value. Example: tibi_count 4, gps at 0,
		/// measurements at 2, the rest outside. Then i=0 adds gps and keeps it at 0, c becomes 1,
		/// and i=2 adds measurements and sets its position to 1. The bar is gps, measurements, and
		/// the ids 0 and 1 match their positions.
		/// </summary>
		private void RefreshHTIB()
		{
			htib.Items.Clear();
			// c counts the items added so far, and each added module's position becomes that
			// count.
			int c = 0;
			for(int i=0; i<ConfigManager.tibi_count; i++)
			{								
				if(i==ConfigManager.tibi_measurements_position)
				{
					ConfigManager.tibi_measurements_position = c;
					c++;
					tibi_measurements.ActiveImage = GraphicsManager.GetImage("TBTN_measurements_A.png");
					tibi_measurements.Image = GraphicsManager.GetImage("TBTN_measurements.png");


					htib.Items.Add(tibi_measurements);
				}
				if(i==ConfigManager.tibi_mapview_position)
				{
					ConfigManager.tibi_mapview_position = c;
					c++;
					tibi_mapview.ActiveImage = GraphicsManager.GetImage("TBTN_mapview_A.png");
					tibi_mapview.Image = GraphicsManager.GetImage("TBTN_mapview.png");


					htib.Items.Add(tibi_mapview);
				}
				if(i==ConfigManager.tibi_pois_position)
				{
					ConfigManager.tibi_pois_position = c;
					c++;
					tibi_pois.ActiveImage = GraphicsManager.GetImage("TBTN_pois_A.png");
					tibi_pois.Image = GraphicsManager.GetImage("TBTN_pois.png");


					htib.Items.Add(tibi_pois);
				}
				if(i==ConfigManager.tibi_mvalues_position)
				{
					ConfigManager.tibi_mvalues_position = c;
					c++;
					tibi_mvalues.ActiveImage = GraphicsManager.GetImage("TBTN_mvalues_A.png");
					tibi_mvalues.Image = GraphicsManager.GetImage("TBTN_mvalues.png");


					htib.Items.Add(tibi_mvalues);
				}
				if(i==ConfigManager.tibi_compare_position)
				{
					ConfigManager.tibi_compare_position = c;
					c++;
					tibi_compare.ActiveImage = GraphicsManager.GetImage("TBTN_compare_A.png");
					tibi_compare.Image = GraphicsManager.GetImage("TBTN_compare.png");


					htib.Items.Add(tibi_compare);
				}
				if(i==ConfigManager.tibi_graphics_position)
				{
					ConfigManager.tibi_graphics_position = c;
					c++;
					tibi_graphics.ActiveImage = GraphicsManager.GetImage("TBTN_graphics_A.png");
					tibi_graphics.Image = GraphicsManager.GetImage("TBTN_graphics.png");


					htib.Items.Add(tibi_graphics);
				}
				if(i==ConfigManager.tibi_tabview_position)
				{
					ConfigManager.tibi_tabview_position = c;
					c++;
					tibi_tabview.ActiveImage = GraphicsManager.GetImage("TBTN_tabview_A.png");
					tibi_tabview.Image = GraphicsManager.GetImage("TBTN_tabview.png");


					htib.Items.Add(tibi_tabview);
				}
				if(i==ConfigManager.tibi_stopwatch_position)
				{
					ConfigManager.tibi_stopwatch_position = c;
					c++;
					tibi_stopwatch.ActiveImage = GraphicsManager.GetImage("TBTN_stopwatch_A.png");
					tibi_stopwatch.Image = GraphicsManager.GetImage("TBTN_stopwatch.png");


					htib.Items.Add(tibi_stopwatch);
				}
				if(i==ConfigManager.tibi_onetime_position)
				{
					ConfigManager.tibi_onetime_position = c;
					c++;
					tibi_onetime.ActiveImage = GraphicsManager.GetImage("TBTN_onetime_A.png");
					tibi_onetime.Image = GraphicsManager.GetImage("TBTN_onetime.png");


					htib.Items.Add(tibi_onetime);
				}
				if(i==ConfigManager.tibi_motion_position)
				{
					ConfigManager.tibi_motion_position = c;
					c++;
					tibi_motion.ActiveImage = GraphicsManager.GetImage("TBTN_motion_A.png");
					tibi_motion.Image = GraphicsManager.GetImage("TBTN_motion.png");


					htib.Items.Add(tibi_motion);
				}
				if(i==ConfigManager.tibi_geofence_position)
				{
					ConfigManager.tibi_geofence_position = c;
					c++;
					tibi_geofence.ActiveImage = GraphicsManager.GetImage("TBTN_fence_A.png");
					tibi_geofence.Image = GraphicsManager.GetImage("TBTN_fence.png");


					htib.Items.Add(tibi_geofence);
				}
				if(i==ConfigManager.tibi_warnings_position)
				{
					ConfigManager.tibi_warnings_position = c;
					c++;
					tibi_warnings.ActiveImage = GraphicsManager.GetImage("TBTN_warnings_A.png");
					tibi_warnings.Image = GraphicsManager.GetImage("TBTN_warnings.png");


					htib.Items.Add(tibi_warnings);
				}
				if(i==ConfigManager.tibi_gps_position)
				{
					ConfigManager.tibi_gps_position = c;
					c++;
					tibi_gps.ActiveImage = GraphicsManager.GetImage("TBTN_gps_A.png");
					tibi_gps.Image = GraphicsManager.GetImage("TBTN_gps.png");


					htib.Items.Add(tibi_gps);
				}
			}
			// If no module was placed, the bar falls back to measurements (id 0) and gps (id 1),
			// and the last module is reset to 0 so Load opens a valid item.
			if(c==0)
			{
				ConfigManager.tibi_measurements_position = c;
				c++;
				tibi_measurements.ActiveImage = GraphicsManager.GetImage("TBTN_measurements_A.png");
				tibi_measurements.Image = GraphicsManager.GetImage("TBTN_measurements.png");

				htib.Items.Add(tibi_measurements);

				ConfigManager.tibi_gps_position = c;
				c++;
				tibi_gps.ActiveImage = GraphicsManager.GetImage("TBTN_gps_A.png");
				tibi_gps.Image = GraphicsManager.GetImage("TBTN_gps.png");

				htib.Items.Add(tibi_gps);
				ConfigManager.lastmodule = 0;
			}
		}

		/// <summary>
		/// Only a change to Outside reacts; every other state is ignored. The event may come from a
		/// thread other than the form's, so the switch is marshalled with Invoke when needed.
		/// </summary>
		private void GeoFence_PositionStateChanged(DorsaVia.GPS.GeoFence.PositionStates newState)
		{
			if (newState == DorsaVia.GPS.GeoFence.PositionStates.Outside)
			{
				if (this.InvokeRequired)
				{
					ChangeTouchMenuID_delegate d = new ChangeTouchMenuID_delegate(ChangeTouchMenuID);
					this.Invoke(d, new Object[] { ConfigManager.tibi_geofence_position });
				}
				else
				{
					ChangeTouchMenuID(ConfigManager.tibi_geofence_position);
				}
			}
		}

		/// <summary>
		/// Sets the bar's highlighted item and then calls the change handler directly, as Load,
		/// MI_gpssettings_Click and MI_touchmenu_Click also do.
		/// </summary>
		private void ChangeTouchMenuID(int i)
		{
			htib.ActiveID = i;
			htib_ActiveItemChanged(i);
		}

		#region HTIB

		/// <summary>
		/// Maps a bar index to its module. The index equals a module's ConfigManager position
		/// because RefreshHTIB rewrote the positions to item indexes. Each test is a separate if,
		/// so every module whose position matches gets shown in turn. The id is stored as
		/// lastmodule, and Load reopens that module on the next start.
		/// </summary>
		private void htib_ActiveItemChanged(int id)
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Show();

			ConfigManager.lastmodule = id;

			if (id == ConfigManager.tibi_measurements_position)
			{
				// The tab is built on first selection and reused afterwards, so its state stays in
				// place between switches.
				if (measurements_TAB == null)
				{
					measurements_TAB = new GPSmeter.Tabs.Measurements_TAB();
				}
				ChangeTab(measurements_TAB);
			}
			if (id == ConfigManager.tibi_mapview_position)
			{
				if (trackview_TAB == null)
				{
					trackview_TAB = new GPSmeter.Tabs.TrackView_TAB();
				}
				ChangeTab(trackview_TAB);
			}
			if (id == ConfigManager.tibi_pois_position)
			{
				if (waypoints_TAB == null)
				{
					waypoints_TAB = new GPSmeter.Tabs.Waypoints_TAB();
				}
				ChangeTab(waypoints_TAB);
			}
			if (id == ConfigManager.tibi_mvalues_position)
			{
				if (detail_TAB == null)
				{
					detail_TAB = new GPSmeter.Tabs.Details_TAB();
				}
				ChangeTab(detail_TAB);
			}
			if (id == ConfigManager.tibi_compare_position)
			{
				if (compare_TAB == null)
				{
					compare_TAB = new GPSmeter.Tabs.Compare_TAB();
				}
				ChangeTab(compare_TAB);
			}
			if (id == ConfigManager.tibi_graphics_position)
			{
				if (graphicals_TAB == null)
				{
					graphicals_TAB = new GPSmeter.Tabs.Graphicals_TAB();
				}
				ChangeTab(graphicals_TAB);
			}
			if (id == ConfigManager.tibi_tabview_position)
			{
				if (medit_TAB == null)
				{
					medit_TAB = new GPSmeter.Tabs.MEdit_TAB();
				}
				ChangeTab(medit_TAB);
			}
			if (id == ConfigManager.tibi_stopwatch_position)
			{
				if (stopwatch_TAB == null)
				{
					stopwatch_TAB = new GPSmeter.Tabs.Stopwatch_TAB();
				}
				ChangeTab(stopwatch_TAB);
			}
			if (id == ConfigManager.tibi_onetime_position)
			{
				if (quickmeasurement_TAB == null)
				{
					quickmeasurement_TAB = new GPSmeter.Tabs.QuickMeasurement();
				}
				ChangeTab(quickmeasurement_TAB);
			}
			if (id == ConfigManager.tibi_motion_position)
			{
				if (motion_TAB == null)
				{
					motion_TAB = new GPSmeter.Tabs.Motion_TAB();
				}
				ChangeTab(motion_TAB);
			}
			if (id == ConfigManager.tibi_geofence_position)
			{
				if (geofence_TAB == null)
				{
					geofence_TAB = new GPSmeter.Tabs.GeoFence_TAB();
				}
				ChangeTab(geofence_TAB);
			}
			if (id == ConfigManager.tibi_warnings_position)
			{
				if (warnings_TAB == null)
				{
					warnings_TAB = new GPSmeter.Tabs.Warnings_TAB();
				}
				ChangeTab(warnings_TAB);
			}
			if (id == ConfigManager.tibi_gps_position)
			{
				if (device_TAB == null)
				{
					device_TAB = new GPSmeter.Tabs.Device_TAB();
				}
				ChangeTab(device_TAB);
			}


			// The wait cursor shown above stays up for the whole build and switch, which can take
			// a while the first time a tab is constructed.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.Cursor.Hide();

			// Removes the overlay brought up by htib_ActiveItemSelected, uncovering the tab
			// ChangeTab just moved to the front.
			module_announcer.Hide();
		}

		/// <summary>
		/// Covers the form with the announcer showing the item's title and subtitle, and pauses all
		/// tabs while the switch is pending. id indexes htib.Items directly, so it must come from
		/// the bar's current item list.
		/// </summary>
		private void htib_ActiveItemSelected(int id)
		{
			PauseInvisibleTabs();
			module_announcer.Title = htib.Items[id].Title;
			module_announcer.Subtitle = htib.Items[id].Subtitle;
			module_announcer.BringToFront();
			module_announcer.Show();
			// Refresh paints the overlay at once instead of waiting for the message loop.
			module_announcer.Refresh();
		}

		#endregion

		/// <summary>
		/// Releases the sensor when the form is disposed; the null check and reset keep a second
		/// call harmless.
		/// </summary>
		private void GPSmeterPE_Disposed(object sender, EventArgs e)
		{
			if (myGSEN != null)
			{
				myGSEN.Dispose();
				myGSEN = null;
			}
		}

		/// <summary>
		/// Zooms the map by rotation direction only when the track view is the front-most control:
		/// a positive radialDelta zooms in, and zero or a negative value zooms out. Any exception
		/// is swallowed.
		/// </summary>
		private void myNSEN_Rotated(double rotationsPerSecond, double radialDelta)
		{
			try
			{
				if (this.Controls.Count > 0)
				{
					if (this.Controls[0] == trackview_TAB)
					{
						if (radialDelta > 0)
						{
							trackview_TAB.ZoomIn();
						}
						else
						{
							trackview_TAB.ZoomOut();
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Shows newc as the only active module. Every tab is disabled first. If newc is already a
		/// child it is re-enabled and raised; otherwise it is added with Dock Fill. BringToFront
		/// moves it to Controls[0], which GPSmeterPE_Activated and myNSEN_Rotated read as the
		/// active tab. Being at the front also makes WinForms dock it last, so Fill takes only the
		/// space left between the top rows and the touch bar.
		/// </summary>
		private void ChangeTab(Control newc)
		{
			this.SuspendLayout();
			PauseInvisibleTabs();

			bool alreadyAdded = false;
			for (int i = 0; i < this.Controls.Count; i++)
			{
				if (this.Controls[i] == newc)
				{
					this.Controls[i].Enabled = true;
					this.Controls[i].BringToFront();
					alreadyAdded = true;
					break;
				}
			}
			if (!alreadyAdded)
			{
				this.Controls.Add(newc);
				newc.Dock = DockStyle.Fill;
				newc.Enabled = true;
				newc.BringToFront();
			}

			// Lays the tabs out now: under Mono a tab added here keeps its designer size until
			// something else lays the form out.
			this.ResumeLayout(true);
		}

		/// <summary>
		/// Re-applies translated texts to the menu, the top row, each tab created so far, and the
		/// bar item titles. It is called again after a language change. Tabs that are still null
		/// get nothing here.
		/// </summary>
		private void LocalizeForm()
		{
			ReformatMenuItems();

			if (topRow_CTRL1 != null)
			{
				topRow_CTRL1.Localize();
			}
			if (device_TAB != null)
			{
				device_TAB.LocalizeForm();
			}
			if (warnings_TAB != null)
			{
				warnings_TAB.LocalizeForm();
			}
			if (waypoints_TAB != null)
			{
				waypoints_TAB.LocalizeForm();
			}
			if (measurements_TAB != null)
			{
				measurements_TAB.LocalizeForm();
			}
			if (trackview_TAB != null)
			{
				trackview_TAB.LocalizeForm();
			}
			if (medit_TAB != null)
			{
				medit_TAB.LocalizeForm();
			}
			if (geofence_TAB != null)
			{
				geofence_TAB.LocalizeForm();
			}
			if (compare_TAB != null)
			{
				compare_TAB.LocalizeForm();
			}

			MI_settings_sensors.Text = ConfigManager.myLanguageManager.Translate("Sensors");
			MI_settings_sensors_autorotation.Text = ConfigManager.myLanguageManager.Translate("Auto rotation");
			MI_settings_sensors_videooff.Text = ConfigManager.myLanguageManager.Translate("Face down video off");
			CMI_facedown_keylock.Text = ConfigManager.myLanguageManager.Translate("Face down key lock");

			MI_changelang.Text = ConfigManager.myLanguageManager.Translate("Change language");
			MI_action1.Text = ConfigManager.myLanguageManager.Translate("Shortcuts");
			MI_action2.Text = ConfigManager.myLanguageManager.Translate("Menu");
			
			MI_exit.Text = ConfigManager.myLanguageManager.Translate("Exit");
			MI_about.Text = ConfigManager.myLanguageManager.Translate("About");

			MI_update.Text = ConfigManager.myLanguageManager.Translate("Program update");
			MI_update_auto.Text = ConfigManager.myLanguageManager.Translate("Auto update check");
			MI_updatenow.Text = ConfigManager.myLanguageManager.Translate("Check for update now!");

			MI_minimize.Text = ConfigManager.myLanguageManager.Translate("Run in background");

			MI_import.Text = ConfigManager.myLanguageManager.Translate("Import");

			MI_touchvibrate.Text = ConfigManager.myLanguageManager.Translate("Touch vibrate");
			// The vibrate check mark is set here and in MI_touchvibrate_Click; ReformatMenuItems
			// does not touch it.
			MI_touchvibrate.Checked = ConfigManager.VibrateOnTouch;

			MI_cur_add.Text = ConfigManager.myLanguageManager.Translate("Add measurement");
			MI_cur_edit.Text = ConfigManager.myLanguageManager.Translate("Edit measurement");
			MI_cur_markeradd.Text = ConfigManager.myLanguageManager.Translate("Add marker here");
			MI_cur_pause.Text = ConfigManager.myLanguageManager.Translate("Pause measurement");
			MI_cur_start.Text = ConfigManager.myLanguageManager.Translate("Start measurement");
			MI_cur_stop.Text = ConfigManager.myLanguageManager.Translate("Stop measurement");

			MI_addwaypoint.Text = ConfigManager.myLanguageManager.Translate("Add POI/waypoint here");
			
			CMI_showtopinfo.Text = ConfigManager.myLanguageManager.Translate("Toggle top info");
			CMI_showtouchbar.Text = ConfigManager.myLanguageManager.Translate("Toggle touch menu");

			MI_SendPosTo.Text = ConfigManager.myLanguageManager.Translate("Send current position via...");
			MI_PosToSMS.Text = ConfigManager.myLanguageManager.Translate("...SMS");
			MI_PosToMail.Text = ConfigManager.myLanguageManager.Translate("...eMail");

			MI_touchmenu.Text = ConfigManager.myLanguageManager.Translate("Touch menu");

			tibi_measurements.Title = ConfigManager.myLanguageManager.Translate("Measurements");
			tibi_measurements.Subtitle = ConfigManager.myLanguageManager.Translate("Adminstration for all measurements and tracks");

			tibi_mapview.Title = ConfigManager.myLanguageManager.Translate("Map view");
			tibi_mapview.Subtitle = ConfigManager.myLanguageManager.Translate("Measurements and track visualisation in a map view");

			tibi_pois.Title = ConfigManager.myLanguageManager.Translate("Points of interests");
			tibi_pois.Subtitle = ConfigManager.myLanguageManager.Translate("Administration of POIs and Waypoints");

			tibi_mvalues.Title = ConfigManager.myLanguageManager.Translate("Measurment values");
			tibi_mvalues.Subtitle = ConfigManager.myLanguageManager.Translate("View for collected and calculated measurement data");

			tibi_compare.Title = ConfigManager.myLanguageManager.Translate("Compare Mode");
			tibi_compare.Subtitle = ConfigManager.myLanguageManager.Translate("Compare metering values of two measurements");

			tibi_graphics.Title = ConfigManager.myLanguageManager.Translate("Graphical view");
			tibi_graphics.Subtitle = ConfigManager.myLanguageManager.Translate("Speed and altitude progress graphics");

			tibi_stopwatch.Title = ConfigManager.myLanguageManager.Translate("Stopwatch");

			tibi_tabview.Title = ConfigManager.myLanguageManager.Translate("Tabular view");
			tibi_tabview.Subtitle = ConfigManager.myLanguageManager.Translate("All measurement data in a tabular view");

			tibi_onetime.Title = ConfigManager.myLanguageManager.Translate("One-time measurement");
			tibi_onetime.Subtitle = ConfigManager.myLanguageManager.Translate("Database independent one-time measurement");

			tibi_motion.Title = ConfigManager.myLanguageManager.Translate("Motion");
			tibi_motion.Subtitle = ConfigManager.myLanguageManager.Translate("Compass, acceleration and poi/waypoint heading view");

			tibi_geofence.Title = ConfigManager.myLanguageManager.Translate("GeoFence");
			tibi_geofence.Subtitle = ConfigManager.myLanguageManager.Translate("Manage a virtual geographic fence");

			tibi_warnings.Title = ConfigManager.myLanguageManager.Translate("Warnings");
			tibi_warnings.Subtitle = ConfigManager.myLanguageManager.Translate("Manage warnings while running this program");

			tibi_gps.Title = ConfigManager.myLanguageManager.Translate("GPS");
			tibi_gps.Subtitle = ConfigManager.myLanguageManager.Translate("Manage GPS device settings");
		}

		/// <summary>
		/// Copies the ConfigManager flags into the menu check marks and sets the texts of the
		/// settings items. Every toggle handler calls it after flipping a flag, so the menu always
		/// shows the stored values.
		/// </summary>
		private void ReformatMenuItems()
		{
			if(ConfigManager.autorotation)
			{
				MI_settings_sensors_autorotation.Checked = true;
			}
			else
			{
				MI_settings_sensors_autorotation.Checked = false;
			}
			if(ConfigManager.facedowndim)
			{
				MI_settings_sensors_videooff.Checked = true;
			}
			else
			{
				MI_settings_sensors_videooff.Checked = false;
			}
			if (ConfigManager.facedownkeylock)
			{
				CMI_facedown_keylock.Checked = true;
			}
			else
			{
				CMI_facedown_keylock.Checked = false;
			}

			MI_units.Text = ConfigManager.myLanguageManager.Translate("Unit Settings");

			MI_settings.Text = ConfigManager.myLanguageManager.Translate("Global Settings");
			MI_gpssettings.Text = ConfigManager.myLanguageManager.Translate("GPS Settings");
			
			MI_possound.Text = ConfigManager.myLanguageManager.Translate("Position sounds");
			if(ConfigManager.positionsound)
			{
				MI_possound.Checked = true;
			}
			else
			{
				MI_possound.Checked = false;
			}

			MI_screenoff.Text = ConfigManager.myLanguageManager.Translate("Turn screen off");
			
			MI_warnsound.Text = ConfigManager.myLanguageManager.Translate("Warning sounds");
			if(ConfigManager.warningsounds)
			{
				MI_warnsound.Checked = true;
			}
			else
			{
				MI_warnsound.Checked = false;
			}
			
			MI_switchfullscreen.Text = ConfigManager.myLanguageManager.Translate("Fullscreen");
			// The fullscreen check mark comes from the window state, not from ConfigManager, so
			// SetFullscreen must change WindowState before calling this.
			if(this.WindowState==FormWindowState.Maximized)
			{
				MI_switchfullscreen.Checked=true;
			}
			else
			{
				MI_switchfullscreen.Checked=false;
			}

			MI_3dmode.Text = ConfigManager.myLanguageManager.Translate("3D Mode");
			// The check mark is the inverse of showgndroutes: 3D mode shows as checked when ground
			// routes are off.
			if (ConfigManager.showgndroutes)
			{
				MI_3dmode.Checked = false;
			}
			else
			{
				MI_3dmode.Checked = true;
			}
			
			MI_allsoundsoff.Text = ConfigManager.myLanguageManager.Translate("Sounds disabled");
			// Turning all sounds off also disables the position and warning sound items. Their own
			// flags stay as they were and show again when sounds are turned back on.
			if(ConfigManager.systemsounds)
			{
				MI_allsoundsoff.Checked=false;
				MI_possound.Enabled=true;
				MI_warnsound.Enabled=true;
			}
			else
			{
				MI_allsoundsoff.Checked=true;
				MI_possound.Enabled=false;
				MI_warnsound.Enabled=false;
			}

			MI_showtaskbaricon.Text = ConfigManager.myLanguageManager.Translate("Taskbar icon");
			MI_showtaskbaricon.Checked = ConfigManager.showtaskbaricon;
			
			if(ConfigManager.autoupdate)
			{
				MI_update_auto.Checked=true;
			}
			else
			{
				MI_update_auto.Checked=false;
			}
		}

		/// <summary>
		/// Disables every tab created so far, including the visible one. Callers then re-enable the
		/// tab that should stay active: ChangeTab does it for the new tab and GPSmeterPE_Activated
		/// for Controls[0]. This leaves at most one tab enabled.
		/// </summary>
		private void PauseInvisibleTabs()
		{
			if (motion_TAB != null)
			{
				motion_TAB.Enabled = false;
			}
			if (measurements_TAB != null)
			{
				measurements_TAB.Enabled = false;
			}
			if (device_TAB != null)
			{
				device_TAB.Enabled = false;
			}
			if (warnings_TAB != null)
			{
				warnings_TAB.Enabled = false;
			}
			if (waypoints_TAB != null)
			{
				waypoints_TAB.Enabled = false;
			}
			if (graphicals_TAB != null)
			{
				graphicals_TAB.Enabled = false;
			}
			if (stopwatch_TAB != null)
			{
				stopwatch_TAB.Enabled = false;
			}
			if (detail_TAB != null)
			{
				detail_TAB.Enabled = false;
			}
			if (trackview_TAB != null)
			{
				trackview_TAB.Enabled = false;
			}
			if (quickmeasurement_TAB != null)
			{
				quickmeasurement_TAB.Enabled = false;
			}
			if (medit_TAB != null)
			{
				medit_TAB.Enabled = false;
			}
			if (geofence_TAB != null)
			{
				geofence_TAB.Enabled = false;
			}
			if (compare_TAB != null)
			{
				compare_TAB.Enabled = false;
			}
		}

		private void MI_exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Records a changed screen orientation. It is skipped during construction and on square
		/// screens, and any exception is swallowed.
		/// </summary>
		private void GPSmeterPE_Resize(object sender, System.EventArgs e)
		{
			try
			{
				if (!isConstructor && !GraphicsManager.IsSquareScreen)
				{
					if (oldso != SystemSettings.ScreenOrientation)
					{
						oldso = SystemSettings.ScreenOrientation;
					}
				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Stores the choice as the start preference, so the next launch opens the same way. It
		/// then changes WindowState through the property below, which also hides or shows the
		/// taskbar, and shows the small top bar only in fullscreen. ReformatMenuItems runs
		/// afterwards because it reads WindowState for the check mark.
		/// </summary>
		private void SetFullscreen(bool fullscreen)
		{
			ConfigManager.startmaximized = fullscreen;
			if(ConfigManager.startmaximized)
			{
				this.WindowState = FormWindowState.Maximized;
				
				this.fullscreen_TopBar_CTRL1.Visible=true;
			}
			else
			{
				this.WindowState = FormWindowState.Normal;
				
				this.fullscreen_TopBar_CTRL1.Visible=false;
			}
			ReformatMenuItems();
			this.Show();
		}

		private void MI_switchfullscreen_Click(object sender, System.EventArgs e)
		{
			// Flips the stored preference; the current window state isn't consulted.
			this.SetFullscreen(!ConfigManager.startmaximized);
		}

		private void MI_units_Click(object sender, System.EventArgs e)
		{
			if(usf==null)
			{
				usf = new UnitSettings_Form();
			}
			usf.ShowDialog();
		}

		/// <summary>
		/// Sends the key event, waits one second, then clears KeepLightOn and powers the video off.
		/// The face-down handler in myGSEN_OrientationChanged uses the same steps.
		/// </summary>
		private void MI_screenoff_Click(object sender, System.EventArgs e)
		{
			keybd_event(0x85, 0, 0, 0);
			System.Threading.Thread.Sleep(1000);
			GPSmeter.Core.MeasurementsManager.KeepLightOn = false;
			Video.PowerOff();
		}

		private void MI_possound_Click(object sender, System.EventArgs e)
		{
			ConfigManager.positionsound = !ConfigManager.positionsound;
			ReformatMenuItems();
		}

		private void MI_warnsound_Click(object sender, System.EventArgs e)
		{
			ConfigManager.warningsounds = !ConfigManager.warningsounds;
			ReformatMenuItems();
		}

		private void MI_allsoundsoff_Click(object sender, System.EventArgs e)
		{
			ConfigManager.systemsounds = !ConfigManager.systemsounds;
			// The bar keeps its own sound flag, so it is updated together with the config value.
			htib.UseSoundEffects = ConfigManager.systemsounds;
			ReformatMenuItems();
		}

		private void MI_gpsautoconnect_Click(object sender, System.EventArgs e)
		{
			ConfigManager.gpsautoconnect = !ConfigManager.gpsautoconnect;
			ReformatMenuItems();
		}

		/// <summary>
		/// The about screen is shown by ConfigManager, not by this form.
		/// </summary>
		private void MI_about_Click(object sender, System.EventArgs e)
		{
			ConfigManager.ShowAboutScreen();
		}

		private void notifyIcon1_Click(object sender, System.EventArgs e)
		{
			// Tapping the tray icon brings the window back to the front.
			this.Activate();
		}

		/// <summary>
		/// Warns once per run that recording continues in the background, then minimizes.
		/// </summary>
		private void MI_minimize_Click(object sender, System.EventArgs e)
		{
			if (!backgroundInfoMessage)
			{
				MessageBox.Show(ConfigManager.myLanguageManager.Translate(@"GPSmeter will run in the background. Please don't turn off your device! Turning off your device would stop all measurements."), ConfigManager.myLanguageManager.Translate("Important hint!"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				backgroundInfoMessage = true;
			}
			Minimize();
		}
		/// <summary>
		/// Finds this window by its caption text and passes the handle to ShowWindow with command
		/// 6. The caption must be unique, because FindWindow returns the first match.
		/// </summary>
		public void Minimize()
		{
			IntPtr hwnd = FindWindow(null, this.Text);
			ShowWindow(hwnd, 6);
		}

		/// <summary>
		/// The language dialog is cached on Program, so it is shared with other callers. Whatever
		/// SelectedLanguage holds when the dialog closes becomes the language, and the form is then
		/// re-localized.
		/// </summary>
		private void MI_changelang_Click(object sender, System.EventArgs e)
		{
			if(Program.lcd==null)
			{
				Program.lcd = new DorsaVia.Windows.Forms.LanguageChooserDialog(ConfigManager.LangIDs);
			}
			Program.lcd.ShowDialog();
			
			ConfigManager.LangID=Program.lcd.SelectedLanguage;

			LocalizeForm();
		}

		/// <summary>
		/// Plays an embedded WAV, but only while system sounds are on. The resource name is built
		/// from filename, so PlaySound("Start") loads "GPSmeter._sounds.Start.wav". Static, so any
		/// code can call it without the form.
		/// </summary>
		public static void PlaySound(string filename)
		{
			if (ConfigManager.systemsounds)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				System.IO.Stream resourceStream = assembly.GetManifestResourceStream("GPSmeter._sounds." + filename + ".wav");
				DorsaVia.Sound s = new Sound(resourceStream);
				s.Play();
			}
		}

		/// <summary>
		/// Asks before dialing out when no connection is up, with No as the default button;
		/// answering No skips the check. Only three results produce a message: Updated shows the
		/// latest-version hint, and UpdateCheckFailed and FTPError show the same connection
		/// failure.
		/// </summary>
		private void MI_updatenow_Click(object sender, System.EventArgs e)
		{
			bool doCheck = true;
			if (!DorsaVia.Updater.UpdateManager.IsConnected())
			{
				DialogResult dr = System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Do you want to establish an internet connection? (This may cause additional charges!)"), ConfigManager.myLanguageManager.Translate("Question"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if(dr == DialogResult.No)
				{
					doCheck=false;
				}
			}

			if(doCheck)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				System.Windows.Forms.Cursor.Show();

				// major, minor and patch are config strings parsed with int.Parse, which throws on
				// text that isn't a whole number. The call blocks the UI thread behind the wait
				// cursor.
				DorsaVia.Updater.UpdateManager.UpdateResult ur = DorsaVia.Updater.UpdateManager.DoUpdateCheck(ConfigManager.prodid, ConfigManager.VersionCustom, int.Parse(ConfigManager.major), int.Parse(ConfigManager.minor), int.Parse(ConfigManager.patch), ConfigManager.LangID, ConfigManager.systemsounds, false);
				
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.Cursor.Hide();

				if(ur == DorsaVia.Updater.UpdateManager.UpdateResult.Updated)
				{
					MessageBox.Show(ConfigManager.myLanguageManager.Translate("You are using the latest version!"), ConfigManager.myLanguageManager.Translate("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				if(ur == DorsaVia.Updater.UpdateManager.UpdateResult.UpdateCheckFailed)
				{
					MessageBox.Show(ConfigManager.myLanguageManager.Translate("Failed to connect!"), ConfigManager.myLanguageManager.Translate("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
				if(ur == DorsaVia.Updater.UpdateManager.UpdateResult.FTPError)
				{
					MessageBox.Show(ConfigManager.myLanguageManager.Translate("Failed to connect!"), ConfigManager.myLanguageManager.Translate("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
			}
		}

		private void MI_update_auto_Click(object sender, System.EventArgs e)
		{
			ConfigManager.autoupdate = !ConfigManager.autoupdate;
			ReformatMenuItems();
		}

		/// <summary>
		/// Closing is never cancelled. The splash stays up for two seconds before saving. Config is
		/// saved first. Measurements and GPS are stopped before waypoints and measurements are
		/// written, then the map's tile caches are cleared if "Auto clear cache" is on. An
		/// exception in the config save or in the stops skips the rest of that step only, so the
		/// data is still written; one in the writing skips the remaining steps. The window still
		/// closes.
		/// </summary>
		private void GPSmeterPE_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The splash is refreshed at once so it paints before the two-second sleep below
			// blocks the UI thread.
			EndSplash _endsplash = new EndSplash();
			
			_endsplash.Show();
			_endsplash.Refresh();
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.Cursor.Show();

			try
			{
				System.Threading.Thread.Sleep(2000);
				Application.DoEvents();
				ConfigManager.SaveConfigData();
			}
			catch (Exception)
			{
			}
			try
			{
				GPSmeter.Core.MeasurementsManager.Stop();
				DorsaVia.GPS.GPSinterface.Stop();
			}
			catch (Exception)
			{
			}
			try
			{
				GPSmeter.Core.WaypointsManager.SaveWaypoints(true);
				GPSmeter.Core.MeasurementsManager.SaveMeasurements(true);

				// Tiles are cached only by an opened map view.
				if (ConfigManager.onlinemaps_autoclearcache && trackview_TAB != null)
					trackview_TAB.ClearAllCaches();

				// The tray icon is hidden before the window goes away, and DoEvents lets that and
				// the splash update be processed.
				notifyIcon1.Visible = false;
				Application.DoEvents();
			}
			catch (Exception)
			{
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.Cursor.Hide();

			_endsplash.Hide();
		}

		/// <summary>
		/// Each setting reacts on its own: with key lock and video-off both enabled, a face-down
		/// turn runs both actions. With auto rotation on, portrait maps to 0°, reverse portrait to
		/// 180°, landscape to 90° and reverse landscape to 270°. Other orientations change nothing,
		/// and any exception is swallowed.
		/// </summary>
		private void myGSEN_OrientationChanged(Sensors.IGSensor sender)
		{		
			try
			{
				if(sender != null)
				{
					if (ConfigManager.facedownkeylock)
					{
						if (sender.Orientation == Sensors.ScreenOrientation.FaceDown)
						{
							keybd_event(0x85, 0, 0, 0);
							System.Threading.Thread.Sleep(1000);
						}
					}
					if (ConfigManager.facedowndim)
					{
						if (sender.Orientation == Sensors.ScreenOrientation.FaceDown)
						{
							GPSmeter.Core.MeasurementsManager.KeepLightOn = false;
							DorsaVia.Video.PowerOff();
						}
					}

					if (ConfigManager.autorotation)
					{
						if (sender.Orientation == Sensors.ScreenOrientation.Portrait)
						{
							SystemSettings.ScreenOrientation = ScreenOrientation.Angle0;
						}
						if (sender.Orientation == Sensors.ScreenOrientation.ReversePortrait)
						{
							SystemSettings.ScreenOrientation = ScreenOrientation.Angle180;
						}
						if (sender.Orientation == Sensors.ScreenOrientation.Landscape)
						{
							SystemSettings.ScreenOrientation = ScreenOrientation.Angle90;
						}
						if (sender.Orientation == Sensors.ScreenOrientation.ReverseLandscape)
						{
							SystemSettings.ScreenOrientation = ScreenOrientation.Angle270;
						}
					}

				}
			}
			catch (Exception)
			{

			}
		}

		/// <summary>
		/// Runs once when the form is first shown. It applies the stored layout and fullscreen
		/// state, starts the timer, reopens the last module and then hides the startup splash.
		/// </summary>
		private void GPSmeterPE_Load(object sender, System.EventArgs e)
		{
			if (!ConfigManager.IsRegistered)
			{
				ConfigManager.ShowUnregRestrictionMessageBox();
			}

			try
			{
				// A failure while loading or setting the tray icon is ignored, so loading
				// continues without it.
				notifyIcon1.Icon = GraphicsManager.Icon;
				notifyIcon1.Visible = ConfigManager.showtaskbaricon;
			}
			catch (Exception)
			{
				
			}

			// All tabs are disabled first; the htib_ActiveItemChanged call below enables only the
			// restored module.
			PauseInvisibleTabs();

			SetFullscreen(ConfigManager.startmaximized);

			if(!ConfigManager.showtoprow)
			{
				topRow_CTRL1.Visible = false;
			}
			if(!ConfigManager.showbuttonbar)
			{
				htib.Visible = false;
			}
			// With auto connect the device tab is built here, before any module is picked, rather
			// than on first selection.
			if(ConfigManager.gpsautoconnect)
			{
				device_TAB = new GPSmeter.Tabs.Device_TAB();
				this.Activate();
			}

			myTimer.Enabled = true;
			PlaySound("Start");

			// Restores the module used last. lastmodule is an index into the bar as built by
			// RefreshHTIB.
			htib.ActiveID = ConfigManager.lastmodule;
			htib_ActiveItemChanged(ConfigManager.lastmodule);
			
			Program.splash.Hide();
			this.Refresh();
		}

		/// <summary>
		/// Sending is offered only once the GPS interface has a current position; otherwise an
		/// error box is shown. The SMS handler below follows the same rule.
		/// </summary>
		private void MI_PosToMail_Click(object sender, System.EventArgs e)
		{
			if(DorsaVia.GPS.GPSinterface.CurrentPosition!=null)
			{
				new SendMailDialog().ShowDialog();
			}
			else
			{
				MessageBox.Show(ConfigManager.myLanguageManager.Translate("No GPS position is available!"), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
		}

		private void MI_PosToSMS_Click(object sender, System.EventArgs e)
		{
			if(DorsaVia.GPS.GPSinterface.CurrentPosition!=null)
			{
				new SendSMSDialog().ShowDialog();
			}
			else
			{
				MessageBox.Show(ConfigManager.myLanguageManager.Translate("No GPS position is available!"), ConfigManager.myLanguageManager.Translate("Error!"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Only one import runs at a time: if either a KML or a GPX import is in progress, a hint
		/// is shown and nothing starts.
		/// </summary>
		private void MI_import_Click(object sender, System.EventArgs e)
		{
			if(GPSmeter.Core.ImportManager.ImportingKML || GPSmeter.Core.ImportManager.ImportingGPX)
			{
				MessageBox.Show(ConfigManager.myLanguageManager.Translate("Another import process is running. Please let this process end, before starting a new import."), ConfigManager.myLanguageManager.Translate("Please wait"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				return;
			}

			this.openFileDialog1.Filter = @"Google (.kml)|*.kml|GPS Exchange Format (.gpx)|*.gpx";
			if(this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				DialogResult dr = MessageBox.Show(ConfigManager.myLanguageManager.Translate("This will import ALL tracks and waypoints from the selected file. Do you want to proceed?"), ConfigManager.myLanguageManager.Translate("Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if(dr == DialogResult.Yes)
				{
					// FilterIndex is 1-based and follows the filter string set above: 1 is KML and
					// 2 is GPX.
					if(openFileDialog1.FilterIndex == 1)
					{
						// Detached first, so the done handler is attached once however many imports run.
						GPSmeter.Core.ImportManager.ImportDoneKML -=new GPSmeter.Core.ImportManager.d_importDoneKML(ImportManager_ImportDoneKML);
						GPSmeter.Core.ImportManager.ImportDoneKML +=new GPSmeter.Core.ImportManager.d_importDoneKML(ImportManager_ImportDoneKML);
						GPSmeter.Core.ImportManager.parseKML(openFileDialog1.FileName);
					}
					if(openFileDialog1.FilterIndex == 2)
					{
						// Same detach-then-attach step as the KML branch.
						GPSmeter.Core.ImportManager.ImportDoneGPX -=new GPSmeter.Core.ImportManager.d_importDoneGPX(ImportManager_ImportDoneGPX);
						GPSmeter.Core.ImportManager.ImportDoneGPX +=new GPSmeter.Core.ImportManager.d_importDoneGPX(ImportManager_ImportDoneGPX);
						GPSmeter.Core.ImportManager.parseGPX(openFileDialog1.FileName);
					}
				}
			}
		}

		/// <summary>
		/// Raised on the import's thread, so the box is marshalled to the form's thread with Invoke.
		/// </summary>
		private void ImportManager_ImportDoneKML(string fromFile)
		{
			// Invoke calls this same method again on the form's thread, where InvokeRequired is
			// false and the message box is shown.
			if (this.InvokeRequired)
			{
				this.Invoke(new GPSmeter.Core.ImportManager.d_importDoneKML(ImportManager_ImportDoneKML), new Object[] { fromFile });
			}
			else
			{
				// "<X>" in the translated text is replaced by the imported file name.
				MessageBox.Show(ConfigManager.myLanguageManager.Translate("Importing from file <X> done!").Replace("<X>",fromFile), ConfigManager.myLanguageManager.Translate("Done."), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
			}
		}
		/// <summary>
		/// GPX completion reuses the KML handler, so both formats show the same message and get the
		/// same thread handling.
		/// </summary>
		private void ImportManager_ImportDoneGPX(string fromFile)
		{
			ImportManager_ImportDoneKML(fromFile);
		}

		/// <summary>
		/// Hides Form.WindowState, so every assignment made through this class also hides the
		/// taskbar when maximized and shows it otherwise. Code that sets WindowState through a Form
		/// reference bypasses this and leaves the taskbar unchanged.
		/// </summary>
		new private FormWindowState WindowState
		{
			get
			{
				return base.WindowState;
			}
			set
			{
				base.WindowState = value;
				if(this.WindowState==FormWindowState.Maximized)
				{
					TaskBarHelper.Hide();
				}
				else
				{
					TaskBarHelper.Show();
				}
			}
		}

		/// <summary>
		/// Each activation reapplies the stored fullscreen state, because Deactivate shows the
		/// taskbar again. It re-enables the front-most control, which Deactivate paused, and asks
		/// for the backlight to stay on.
		/// </summary>
		private void GPSmeterPE_Activated(object sender, System.EventArgs e)
		{
			this.SetFullscreen(ConfigManager.startmaximized);
			if(this.Controls.Count>0)
			{
				// While the announcer overlay is up, Controls[0] is the overlay and not a tab.
				this.Controls[0].Enabled=true;
			}
			GPSmeter.Core.MeasurementsManager.KeepLightOn = true;
		}

		/// <summary>
		/// Undoes what Activated sets up: the taskbar comes back, every tab is paused and the
		/// backlight may turn off.
		/// </summary>
		private void GPSmeterPE_Deactivate(object sender, System.EventArgs e)
		{
			TaskBarHelper.Show();
			PauseInvisibleTabs();
			GPSmeter.Core.MeasurementsManager.KeepLightOn = false;
		}

		private void MI_settings_sensors_autorotation_Click(object sender, System.EventArgs e)
		{
			ConfigManager.autorotation = !ConfigManager.autorotation;
			ReformatMenuItems();
		}

		private void MI_settings_sensors_videooff_Click(object sender, System.EventArgs e)
		{
			ConfigManager.facedowndim = !ConfigManager.facedowndim;
			ReformatMenuItems();
		}

		private void CMI_facedown_keylock_Click(object sender, System.EventArgs e)
		{
			ConfigManager.facedownkeylock = !ConfigManager.facedownkeylock;
			ReformatMenuItems();
		}

		/// <summary>
		/// Hiding the top row plays "Maximize" and showing it plays "Minimize". The new visibility
		/// is stored so Load applies it on the next start.
		/// </summary>
		private void CMI_showtopinfo_Click(object sender, System.EventArgs e)
		{
			if(this.topRow_CTRL1.Visible)
			{
				this.topRow_CTRL1.Visible = false;
				PlaySound("Maximize");
				ConfigManager.showtoprow = false;
			}
			else
			{
				this.topRow_CTRL1.Visible = true;
				PlaySound("Minimize");
				ConfigManager.showtoprow = true;
			}
		}

		/// <summary>
		/// Same toggle pattern as the top info row, applied to the touch bar and showbuttonbar.
		/// </summary>
		private void CMI_showtouchbar_Click(object sender, System.EventArgs e)
		{
			if(this.htib.Visible)
			{
				this.htib.Visible = false;
				PlaySound("Maximize");
				ConfigManager.showbuttonbar = false;
			}
			else
			{
				this.htib.Visible = true;
				PlaySound("Minimize");
				ConfigManager.showbuttonbar = true;
			}
		}

		private void MI_cur_markeradd_Click(object sender, System.EventArgs e)
		{
			GPSmeter.Core.MeasurementsManager.AddMarker();
		}

		private void MI_cur_add_Click(object sender, System.EventArgs e)
		{
			new AddEditMeasurementForm().ShowDialog();
		}

		/// <summary>
		/// Opens the editor only when a current measurement ID is set (zero or higher). The list
		/// tab, if it exists, is refilled afterwards to show the edits.
		/// </summary>
		private void MI_cur_edit_Click(object sender, System.EventArgs e)
		{
			if (GPSmeter.Core.MeasurementsManager.CurrentMeasurementID >= 0)
			{
				new AddEditMeasurementForm(GPSmeter.Core.MeasurementsManager.CurrentMeasurementID).ShowDialog();
				if(measurements_TAB != null)
				{
					measurements_TAB.Refill();
				}
			}
		}

		/// <summary>
		/// Recording starts through the measurements tab, so the tab is built here if no module has
		/// created it yet.
		/// </summary>
		private void MI_cur_start_Click(object sender, System.EventArgs e)
		{
			if (measurements_TAB == null)
			{
				measurements_TAB = new GPSmeter.Tabs.Measurements_TAB();
			}
			measurements_TAB.Start();
		}

		private void MI_cur_pause_Click(object sender, System.EventArgs e)
		{
			GPSmeter.Core.MeasurementsManager.PauseCurrent();
		}

		private void MI_cur_stop_Click(object sender, System.EventArgs e)
		{
			GPSmeter.Core.MeasurementsManager.StopCurrent();
		}

		private void MI_addwaypoint_Click(object sender, System.EventArgs e)
		{
			if (AddEditWaypoint_Form == null)
			{
				AddEditWaypoint_Form = new AddEditWaypointForm();
			}
			AddEditWaypoint_Form.Set();
			AddEditWaypoint_Form.ShowDialog();
		}

		private void MI_qoox_Click(object sender, System.EventArgs e)
		{
			if(qtcd==null)
			{
				qtcd=new qT_ConfigDialog();
			}
			qtcd.ShowDialog();
		}

		private void MI_precision_Click(object sender, System.EventArgs e)
		{
			if(gpd==null)
			{
				gpd=new gpsprecision_Dialog();
			}
			gpd.ShowDialog();
		}

		private void MI_touchvibrate_Click(object sender, System.EventArgs e)
		{
			ConfigManager.VibrateOnTouch = !ConfigManager.VibrateOnTouch;
			MI_touchvibrate.Checked = ConfigManager.VibrateOnTouch;
			this.htib.VibrateOnTouch = ConfigManager.VibrateOnTouch;
		}

		/// <summary>
		/// Refreshes the menu state once a second. The top row is shown again when an alarm is
		/// active even if the user hid it. Edit is enabled only for a measurement that is not
		/// unloaded, loading or importing. Pause, stop and add-marker need Running or AutoSaving,
		/// and add-marker also needs a 2D fix. Start is enabled only for a loaded measurement that
		/// isn't recording. Adding a waypoint and sending the position need a 2D fix.
		/// </summary>
		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			// Processes pending messages at the start of each tick.
			Application.DoEvents();
			
			if (topRow_CTRL1.AlarmActive && !this.topRow_CTRL1.Visible)
			{
				this.topRow_CTRL1.Visible = true;
			}

			if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement != null &&
				GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status != Core.Measurement.MeasurementStatus.Unloaded &&
				GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status != Core.Measurement.MeasurementStatus.Loading &&
				GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status != Core.Measurement.MeasurementStatus.Importing)
			{
				this.MI_cur_edit.Enabled = true;

				if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status == Core.Measurement.MeasurementStatus.Running || GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status == Core.Measurement.MeasurementStatus.AutoSaving)
				{
					if (DorsaVia.GPS.GPSinterface.GotFix2D)
					{
						this.MI_cur_markeradd.Enabled = true;
					}
					else
					{
						this.MI_cur_markeradd.Enabled = false;
					}
					this.MI_cur_pause.Enabled = true;
					this.MI_cur_stop.Enabled = true;
					this.MI_cur_start.Enabled = false;
				}
				else
				{
					this.MI_cur_markeradd.Enabled = false;
					this.MI_cur_pause.Enabled = false;
					this.MI_cur_stop.Enabled = false;
					this.MI_cur_start.Enabled = true;
				}
			}
			else
			{
				this.MI_cur_edit.Enabled = false;
				this.MI_cur_markeradd.Enabled = false;
				this.MI_cur_pause.Enabled = false;
				this.MI_cur_start.Enabled = false;
				this.MI_cur_stop.Enabled = false;
			}
			if (DorsaVia.GPS.GPSinterface.GotFix2D)
			{
				this.MI_addwaypoint.Enabled = true;
				this.MI_SendPosTo.Enabled = true;
			}
			else
			{
				this.MI_addwaypoint.Enabled = false;
				this.MI_SendPosTo.Enabled = false;
			}
		}

		private void GPSmeter_WM_EnabledChanged(object sender, System.EventArgs e)
		{
			// The timer runs only while the form is enabled, so menu state isn't refreshed while
			// the form is disabled.
			this.myTimer.Enabled = this.Enabled;
		}

		private void MI_3dmode_Click(object sender, System.EventArgs e)
		{
			ConfigManager.showgndroutes = !ConfigManager.showgndroutes;
			ReformatMenuItems();
		}

		/// <summary>
		/// Switches to the GPS module through the bar, the same way a tap would, so the bar
		/// highlight and lastmodule stay in step.
		/// </summary>
		private void MI_gpssettings_Click(object sender, System.EventArgs e)
		{
			htib.ActiveID = ConfigManager.tibi_gps_position;
			htib_ActiveItemChanged(ConfigManager.tibi_gps_position);
		}

		private void MI_showtaskbaricon_Click(object sender, System.EventArgs e)
		{
			ConfigManager.showtaskbaricon = !ConfigManager.showtaskbaricon;
			this.notifyIcon1.Visible = ConfigManager.showtaskbaricon;
			ReformatMenuItems();
		}

		/// <summary>
		/// When the touch bar dialog reports RestartNow, the bar is rebuilt from the new positions
		/// and the first item is opened. lastmodule may otherwise point past the end of the new
		/// item list.
		/// </summary>
		private void MI_touchmenu_Click(object sender, System.EventArgs e)
		{
			if (tbcd == null)
			{
				tbcd = new TouchBarConfig_Dialog();
			}
			tbcd.ShowDialog();
			if (tbcd.RestartNow)
			{
				RefreshHTIB();
				htib.ActiveID = 0;
				htib_ActiveItemChanged(0);
			}
		}
	}
}
