/*
 * Shows one display panel at a time inside a fixed frame, chosen by an integer ID from 0 to 15,
 * and lets the user switch panels through a context menu that opens on mouse down. Setting
 * ControlID stores the ID, calls Reformat to swap the single child control, and then raises
 * ControlIDChange with the new value. Each panel is created the first time its ID is selected and
 * is then kept in its own field for reuse. Every child forwards its MouseDown to the same handler,
 * so the menu opens wherever the user presses. The container's Enabled state is copied onto the
 * current child.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace GPSmeter.Controls
{
	public class ControlContainer_CTRL : System.Windows.Forms.Control
	{
		#region thread-safe event raise handling
		/// <summary>
		/// Subscribers receive the ID that was just applied, after the new child control is already
		/// in place.
		/// </summary>
		public delegate void ControlIDChangedEventHandler(int newid);
		/// <summary>
		/// Private backing delegate for ControlIDChange; the ControlID setter reads it directly to
		/// raise the event.
		/// </summary>
		private event ControlIDChangedEventHandler controlIDChanged;
		/// <summary>
		/// Custom add and remove accessors lock on the instance, so subscribing and unsubscribing
		/// from different threads cannot lose a handler while the delegate is being combined or
		/// removed.
		/// </summary>
		public event ControlIDChangedEventHandler ControlIDChange
		{
			add 
			{
				lock(this)
				{
					controlIDChanged += value;
				}
			}
			remove
			{
				lock(this)
				{
					controlIDChanged -= value;
				}
			}
		}
		#endregion

		/// <summary>
		/// Defaults to 0, but the constructor never calls Reformat, so the container stays empty
		/// until ControlID is assigned for the first time.
		/// </summary>
		private int controlID;

		#region CONTROLS
        /// <summary>
        /// Each field stays null until its ID is first chosen; after that the same instance is
        /// reused on every later switch, so its MouseDown handler is attached only once.
        /// </summary>
        private GPSmeter.Controls.Compass_CTRL COMPASS_ctrl = null;
        /// <summary>
        /// Several fields share the type SpeedDistanceDisplay_CTRL but each gets its own instance,
        /// so switching modes never reconfigures a panel that another ID also uses.
        /// </summary>
        private GPSmeter.Controls.SpeedDistanceDisplay_CTRL SP_ctrl = null;
        private GPSmeter.Controls.SpeedDistanceDisplay_CTRL DI_ctrl = null;
        private GPSmeter.Controls.SpeedDistanceDisplay_CTRL AV_ctrl = null;
        private GPSmeter.Controls.SpeedDistanceDisplay_CTRL AM_ctrl = null;
        private GPSmeter.Controls.SpeedDistanceDisplay_CTRL RL_ctrl = null;
        private GPSmeter.Controls.SpeedDistanceDisplay_CTRL BL_ctrl = null;
        private GPSmeter.Controls.MinMax_CTRL MM_ctrl = null;
        private GPSmeter.Controls.MinMax_CTRL AL_ctrl = null;
        private GPSmeter.Controls.Time_CTRL TI_ctrl = null;
        private GPSmeter.Controls.Clock_CTRL CL_ctrl = null;
        private GPSmeter.Controls.SpeedDistanceDisplay_CTRL PM_ctrl = null;
        private GPSmeter.Controls.Area_CTRL ARM_ctrl = null;
        private GPSmeter.Controls.POIbearing_CTRL WYPb_ctrl = null;
        private GPSmeter.Controls.POIbearing_CTRL WYPd_ctrl = null;
        private GPSmeter.Controls.POIbearing_CTRL WYPe_ctrl = null;
		#endregion
        
		/// <summary>
		/// Menu order differs from ID order: for example, Clock is the fourth entry but sets ID 10,
		/// so each item maps to its ID only through its Click handler.
		/// </summary>
		private System.Windows.Forms.ContextMenu CM;
		private System.Windows.Forms.MenuItem CMI_speed;
		private System.Windows.Forms.MenuItem CMI_avgspeedoverall;
		private System.Windows.Forms.MenuItem CMI_avgspeedmove;
		private System.Windows.Forms.MenuItem CMI_minmax;
		private System.Windows.Forms.MenuItem CMI_compass;
		private System.Windows.Forms.MenuItem CMI_curalt;
		/// <summary>
		/// menuItem8 and sepa have the text "-" and no Click handler; they only split the menu into
		/// groups.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem8;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MenuItem sepa;
		private System.Windows.Forms.MenuItem CMI_time;
		private System.Windows.Forms.MenuItem CMI_length;
		private System.Windows.Forms.MenuItem CMI_beeline;
		private System.Windows.Forms.MenuItem CMI_altdiff;
		private System.Windows.Forms.MenuItem CMI_clock;
		private System.Windows.Forms.MenuItem CMI_perimarkers;
		private System.Windows.Forms.MenuItem CMI_areamarkers;
		private System.Windows.Forms.MenuItem CMI_wyp_bearing;
		private System.Windows.Forms.MenuItem CMI_wyp_eta;
		private System.Windows.Forms.MenuItem CMI_wyp_distance;

		/// <summary>
		/// InitializeComponent must run first, because LocalizeForm writes to menu items that do
		/// not exist until then.
		/// </summary>
		public ControlContainer_CTRL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			LocalizeForm();
		}

		/// <summary>
		/// Fills every menu item caption through ConfigManager.myLanguageManager.Translate. It
		/// overwrites all captions each time, so calling it again applies whatever translation is
		/// current.
		/// </summary>
		public void LocalizeForm()
		{
			this.CMI_altdiff.Text = ConfigManager.myLanguageManager.Translate("Altitude difference");
			// Only the bracketed part is translated; the "Øv" prefix stays the same in every
			// language.
			this.CMI_avgspeedmove.Text = "Øv [" + ConfigManager.myLanguageManager.Translate("moving only") + "]";
			this.CMI_avgspeedoverall.Text = "Øv [" + ConfigManager.myLanguageManager.Translate("overall") + "]";
			this.CMI_beeline.Text = ConfigManager.myLanguageManager.Translate("Beeline");
			this.CMI_compass.Text = ConfigManager.myLanguageManager.Translate("Compass");
			this.CMI_curalt.Text = ConfigManager.myLanguageManager.Translate("Current altitude");
			this.CMI_length.Text = ConfigManager.myLanguageManager.Translate("Route length");
			this.CMI_minmax.Text = ConfigManager.myLanguageManager.Translate("Min/Max values");
			this.CMI_speed.Text = ConfigManager.myLanguageManager.Translate("Current speed");
			this.CMI_time.Text = ConfigManager.myLanguageManager.Translate("Metering times");
            this.CMI_clock.Text = ConfigManager.myLanguageManager.Translate("Clock");
            this.CMI_perimarkers.Text = ConfigManager.myLanguageManager.Translate("Perimeter (Markers)");
            this.CMI_areamarkers.Text = ConfigManager.myLanguageManager.Translate("Area (Markers)");

            // The three POI captions each join two separate translations with a space, so the word
            // order stays fixed whatever the language.
            this.CMI_wyp_eta.Text = ConfigManager.myLanguageManager.Translate("POI") + " " + ConfigManager.myLanguageManager.Translate("ETA");
            this.CMI_wyp_distance.Text = ConfigManager.myLanguageManager.Translate("POI") + " " + ConfigManager.myLanguageManager.Translate("Distance");
            this.CMI_wyp_bearing.Text = ConfigManager.myLanguageManager.Translate("POI") + " " + ConfigManager.myLanguageManager.Translate("Bearing");
		}

		#region MOUSE CONTROLS

		/// <summary>
		/// Shared by the container and every child. e.X and e.Y are relative to whichever control
		/// raised the event, but the menu is positioned relative to this. That works because the
		/// child is docked to Fill at the container's origin, so both coordinate systems match.
		/// </summary>
		private void ControlContainer_CTRL_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CM.Show(this, new Point(e.X, e.Y));
		}

		#endregion

		#region METHODS & PROPERTIES
		
		/// <summary>
		/// Control id.
		/// </summary>
		public int ControlID
		{
			get
			{
				return controlID;
			}
			// There is no equality check: assigning the current value again still rebuilds the
			// children and raises ControlIDChange a second time.
			set
			{
				controlID = value;
				//Reorganize controls
				Reformat();
				//Raise control ID set event
				if(controlIDChanged != null)
				{
					// Raised on the thread that assigned ControlID, after Reformat has finished.
					controlIDChanged(value);	// Notify something has happened
				}
			}
		}
		#endregion

		#region internal managing of controls
		/// <summary>
		/// Empties Controls and adds at most one child, because the ID branches are mutually
		/// exclusive; an ID outside 0 to 15 leaves the container blank. Controls.Clear only
		/// detaches the old child, so the cached instance can be added again later.
		/// </summary>
		private void Reformat()
		{
			// Layout is suspended so that removing the old child and adding the new one cause one
			// layout pass instead of two.
			this.SuspendLayout();
			this.Controls.Clear();
			//COMPASS_Ctrl
			if(controlID == 0)
			{
                // The instance is created and the MouseDown handler is attached only on first use;
                // attaching the handler on every reformat would make the menu open once per
                // subscription.
                if (this.COMPASS_ctrl == null)
                {
                    this.COMPASS_ctrl = new Compass_CTRL();
                    this.COMPASS_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                // These settings are applied again on every switch, not only when the control is
                // created, so the compass always returns to this configuration.
                COMPASS_ctrl.ShowWaypoint = false;
                COMPASS_ctrl.Zoomed = true;
				this.Controls.Add(COMPASS_ctrl);
			}
			//SPEED
			if(controlID == 1)
			{
                if (this.SP_ctrl == null)
                {
                    this.SP_ctrl = new SpeedDistanceDisplay_CTRL();
                    this.SP_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
				// The mode is set on each switch, even for a reused instance, so the panel always
				// matches the selected ID.
				SP_ctrl.MyMode = SpeedDistanceDisplay_CTRL.Mode.CurrentSpeed;
				this.Controls.Add(SP_ctrl);
			}
			//CurrentAltitude
			if(controlID == 2)
			{
                if (this.DI_ctrl == null)
                {
                    this.DI_ctrl = new SpeedDistanceDisplay_CTRL();
                    this.DI_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                DI_ctrl.MyMode = SpeedDistanceDisplay_CTRL.Mode.CurrentAltitude;
				this.Controls.Add(DI_ctrl);
			}
			//AverageSpeedOverall
			if(controlID == 3)
			{
                if (this.AV_ctrl == null)
                {
                    this.AV_ctrl = new SpeedDistanceDisplay_CTRL();
                    this.AV_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                AV_ctrl.MyMode = SpeedDistanceDisplay_CTRL.Mode.AverageSpeedOverall;
				this.Controls.Add(AV_ctrl);
			}
			//AverageSpeedMotion
			if(controlID == 4)
			{
                if (this.AM_ctrl == null)
                {
                    this.AM_ctrl = new SpeedDistanceDisplay_CTRL();
                    this.AM_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                AM_ctrl.MyMode = SpeedDistanceDisplay_CTRL.Mode.AverageSpeedMotion;
				this.Controls.Add(AM_ctrl);
			}
			//RouteLength
			if(controlID == 5)
			{
                if (this.RL_ctrl == null)
                {
                    this.RL_ctrl = new SpeedDistanceDisplay_CTRL();
                    this.RL_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                RL_ctrl.MyMode = SpeedDistanceDisplay_CTRL.Mode.RouteLength;
				this.Controls.Add(RL_ctrl);
			}
			//Beeline
			if(controlID == 6)
			{
                if (this.BL_ctrl == null)
                {
                    this.BL_ctrl = new SpeedDistanceDisplay_CTRL();
                    this.BL_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                BL_ctrl.MyMode = SpeedDistanceDisplay_CTRL.Mode.Beeline;
				this.Controls.Add(BL_ctrl);
			}
			//MinMax
			if(controlID == 7)
			{
                if (this.MM_ctrl == null)
                {
					this.MM_ctrl = new MinMax_CTRL();
					this.MM_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
				}
				// MM_ctrl and AL_ctrl are the same control type; only DatasetToShow tells them
				// apart: MinMax for ID 7 and Altitude for ID 8.
				MM_ctrl.MyMode = MinMax_CTRL.Mode.Live;
				MM_ctrl.DatasetToShow = MinMax_CTRL.Datasets.MinMax;
				this.Controls.Add(MM_ctrl);
			}
			//AltitudeDifference
			if (controlID == 8)
			{
                if (this.AL_ctrl == null)
                {
                    this.AL_ctrl = new MinMax_CTRL();
                    this.AL_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
				AL_ctrl.MyMode = MinMax_CTRL.Mode.Live;
				AL_ctrl.DatasetToShow = MinMax_CTRL.Datasets.Altitude;
				this.Controls.Add(AL_ctrl);
			}
			//TIMING
			if (controlID == 9)
			{
                if (this.TI_ctrl == null)
                {
                    this.TI_ctrl = new Time_CTRL();
                    this.TI_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
				TI_ctrl.MyMode = Time_CTRL.Mode.Live;
				this.Controls.Add(TI_ctrl);
			}
			//CLOCK
			if (controlID == 10)
			{
                if (this.CL_ctrl == null)
                {
                    this.CL_ctrl = new Clock_CTRL();
                    this.CL_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
				this.Controls.Add(CL_ctrl);
			}
            //PerimeterMarkers
            if (controlID == 11)
            {
                if (this.PM_ctrl == null)
                {
                    this.PM_ctrl = new SpeedDistanceDisplay_CTRL();
                    this.PM_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                PM_ctrl.MyMode = SpeedDistanceDisplay_CTRL.Mode.PerimeterMarkers;
                this.Controls.Add(PM_ctrl);
            }
			//AreaMarkers
			if (controlID == 12)
			{
				if (this.ARM_ctrl == null)
				{
					this.ARM_ctrl = new Area_CTRL();
					this.ARM_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
				}
				// Area_CTRL selects its display through a Mode property of type Area_CTRL.Modes,
				// not MyMode as the other children do.
				ARM_ctrl.Mode = Area_CTRL.Modes.Markers;
				this.Controls.Add(ARM_ctrl);
			}
            // WYP Compass bearing
            if (controlID == 13)
            {
                if (this.WYPb_ctrl == null)
                {
                    this.WYPb_ctrl = new POIbearing_CTRL();
                    this.WYPb_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                // IDs 13, 14 and 15 use three separate POIbearing_CTRL instances, set to bearing,
                // distance and eta respectively.
                WYPb_ctrl.MyMode = POIbearing_CTRL.Modes.bearing;
                this.Controls.Add(WYPb_ctrl);
            }
            // WYP Compass distance
            if (controlID == 14)
            {
                if (this.WYPd_ctrl == null)
                {
                    this.WYPd_ctrl = new POIbearing_CTRL();
                    this.WYPd_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                WYPd_ctrl.MyMode = POIbearing_CTRL.Modes.distance;
                this.Controls.Add(WYPd_ctrl);
            }
            // WYP ETA
            if (controlID == 15)
            {
                if (this.WYPe_ctrl == null)
                {
                    this.WYPe_ctrl = new POIbearing_CTRL();
                    this.WYPe_ctrl.MouseDown += new System.Windows.Forms.MouseEventHandler(ControlContainer_CTRL_MouseDown);
                }
                WYPe_ctrl.MyMode = POIbearing_CTRL.Modes.eta;
                this.Controls.Add(WYPe_ctrl);
            }
            

			//Child control formating
			if(this.Controls.Count > 0)
			{			
				// Controls[0] is the child that was just added, because the list was cleared at
				// the start and at most one child was added since.
				this.Controls[0].BackColor = Color.FromArgb(175, 175, 175);
				this.Controls[0].ForeColor = Color.Black;
				this.Controls[0].Dock = DockStyle.Fill;		
				this.Controls[0].Enabled = false;	//<- because of mouseclick handling if ChildControl is being held down in non-handled area: workaround to 'disable'
				// When the container is enabled, the line above switches the child off and this
				// line switches it back on, so the child goes through an actual Enabled change.
				// When the container is disabled, the child simply stays disabled.
				this.Controls[0].Enabled = this.Enabled;
			}
			// Resuming layout lets the new child's Fill docking take effect across the container's
			// current size.
			this.ResumeLayout();
		}

		private void CMI_compass_Click(object sender, System.EventArgs e)
		{
			ControlID = 0;
		}
		private void CMI_speed_Click(object sender, System.EventArgs e)
		{
			ControlID = 1;
		}
		private void CMI_curalt_Click(object sender, System.EventArgs e)
		{
			ControlID = 2;
		}
		private void CMI_avgspeedoverall_Click(object sender, System.EventArgs e)
		{
			ControlID = 3;
		}
		private void CMI_avgspeedmove_Click(object sender, System.EventArgs e)
		{
			ControlID = 4;
		}
		private void CMI_length_Click(object sender, System.EventArgs e)
		{
			ControlID = 5;
		}
		private void CMI_beeline_Click(object sender, System.EventArgs e)
		{
			ControlID = 6;
		}
		private void CMI_minmax_Click(object sender, System.EventArgs e)
		{
			ControlID = 7;
		}
		private void CMI_altdiff_Click(object sender, System.EventArgs e)
		{
			ControlID = 8;
		}
		private void CMI_time_Click(object sender, System.EventArgs e)
		{
			ControlID = 9;
		}
		private void CMI_clock_Click(object sender, System.EventArgs e)
		{
			ControlID = 10;
		}
		/// <summary>
		/// Wired to the Perimeter (Markers) item, not an area item; it selects ID 11, the
		/// PerimeterMarkers mode.
		/// </summary>
		private void CMI_areaall_Click(object sender, System.EventArgs e)
		{
			ControlID = 11;
		}
		private void CMI_areamarkers_Click(object sender, System.EventArgs e)
		{
			ControlID = 12;
		}
        private void CMI_wyp_bearing_Click(object sender, System.EventArgs e)
        {
            ControlID = 13;
        }
        private void CMI_wyp_distance_Click(object sender, System.EventArgs e)
        {
            ControlID = 14;
        }
        private void CMI_wyp_eta_Click(object sender, System.EventArgs e)
        {
            ControlID = 15;
        }
		/// <summary>
		/// Copies the container's Enabled state to the current child whenever it changes, so a
		/// child shown before a later Enable or Disable stays in sync.
		/// </summary>
		private void ControlContainer_CTRL_EnabledChanged(object sender, System.EventArgs e)
		{
			if(this.Controls.Count > 0)
			{
				this.Controls[0].Enabled = this.Enabled;
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer components container is disposed here; base.Dispose handles the
			// rest of the control's teardown.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CM = new System.Windows.Forms.ContextMenu();
			this.CMI_wyp_eta = new System.Windows.Forms.MenuItem();
			this.CMI_wyp_distance = new System.Windows.Forms.MenuItem();
			this.CMI_wyp_bearing = new System.Windows.Forms.MenuItem();
			this.CMI_compass = new System.Windows.Forms.MenuItem();
			this.CMI_speed = new System.Windows.Forms.MenuItem();
			this.CMI_curalt = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.sepa = new System.Windows.Forms.MenuItem();
			this.CMI_avgspeedoverall = new System.Windows.Forms.MenuItem();
			this.CMI_avgspeedmove = new System.Windows.Forms.MenuItem();
			this.CMI_minmax = new System.Windows.Forms.MenuItem();
			this.CMI_altdiff = new System.Windows.Forms.MenuItem();
			this.CMI_time = new System.Windows.Forms.MenuItem();
			this.CMI_length = new System.Windows.Forms.MenuItem();
			this.CMI_beeline = new System.Windows.Forms.MenuItem();
			this.CMI_clock = new System.Windows.Forms.MenuItem();
			this.CMI_perimarkers = new System.Windows.Forms.MenuItem();
			this.CMI_areamarkers = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// CM
			// 
			this.CM.MenuItems.Add(this.CMI_compass);
			this.CM.MenuItems.Add(this.CMI_speed);
			this.CM.MenuItems.Add(this.CMI_curalt);
			this.CM.MenuItems.Add(this.CMI_clock);
			this.CM.MenuItems.Add(this.menuItem8);
			this.CM.MenuItems.Add(this.CMI_wyp_bearing);
			this.CM.MenuItems.Add(this.CMI_wyp_distance);
			this.CM.MenuItems.Add(this.CMI_wyp_eta);
			this.CM.MenuItems.Add(this.sepa);
			this.CM.MenuItems.Add(this.CMI_avgspeedoverall);
			this.CM.MenuItems.Add(this.CMI_avgspeedmove);
			this.CM.MenuItems.Add(this.CMI_minmax);
			this.CM.MenuItems.Add(this.CMI_altdiff);
			this.CM.MenuItems.Add(this.CMI_time);
			this.CM.MenuItems.Add(this.CMI_length);
			this.CM.MenuItems.Add(this.CMI_beeline);
			this.CM.MenuItems.Add(this.CMI_perimarkers);
			this.CM.MenuItems.Add(this.CMI_areamarkers);
			// 
			// CMI_wyp_eta
			// 
			this.CMI_wyp_eta.Text = "";
			this.CMI_wyp_eta.Click += new System.EventHandler(this.CMI_wyp_eta_Click);
			// 
			// CMI_wyp_distance
			// 
			this.CMI_wyp_distance.Text = "";
			this.CMI_wyp_distance.Click += new System.EventHandler(this.CMI_wyp_distance_Click);
			// 
			// CMI_wyp_bearing
			// 
			this.CMI_wyp_bearing.Text = "";
			this.CMI_wyp_bearing.Click += new System.EventHandler(this.CMI_wyp_bearing_Click);
			// 
			// CMI_compass
			// 
			this.CMI_compass.Text = "";
			this.CMI_compass.Click += new System.EventHandler(this.CMI_compass_Click);
			// 
			// CMI_speed
			// 
			this.CMI_speed.Text = "";
			this.CMI_speed.Click += new System.EventHandler(this.CMI_speed_Click);
			// 
			// CMI_curalt
			// 
			this.CMI_curalt.Text = "";
			this.CMI_curalt.Click += new System.EventHandler(this.CMI_curalt_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "-";
			// 
			// sepa
			// 
			this.sepa.Text = "-";
			// 
			// CMI_avgspeedoverall
			// 
			this.CMI_avgspeedoverall.Text = "";
			this.CMI_avgspeedoverall.Click += new System.EventHandler(this.CMI_avgspeedoverall_Click);
			// 
			// CMI_avgspeedmove
			// 
			this.CMI_avgspeedmove.Text = "";
			this.CMI_avgspeedmove.Click += new System.EventHandler(this.CMI_avgspeedmove_Click);
			// 
			// CMI_minmax
			// 
			this.CMI_minmax.Text = "";
			this.CMI_minmax.Click += new System.EventHandler(this.CMI_minmax_Click);
			// 
			// CMI_altdiff
			// 
			this.CMI_altdiff.Text = "";
			this.CMI_altdiff.Click += new System.EventHandler(this.CMI_altdiff_Click);
			// 
			// CMI_time
			// 
			this.CMI_time.Text = "";
			this.CMI_time.Click += new System.EventHandler(this.CMI_time_Click);
			// 
			// CMI_length
			// 
			this.CMI_length.Text = "";
			this.CMI_length.Click += new System.EventHandler(this.CMI_length_Click);
			// 
			// CMI_beeline
			// 
			this.CMI_beeline.Text = "";
			this.CMI_beeline.Click += new System.EventHandler(this.CMI_beeline_Click);
			// 
			// CMI_clock
			// 
			this.CMI_clock.Text = "";
			this.CMI_clock.Click += new System.EventHandler(this.CMI_clock_Click);
			// 
			// CMI_perimarkers
			// 
			this.CMI_perimarkers.Text = "";
			this.CMI_perimarkers.Click += new System.EventHandler(this.CMI_areaall_Click);
			// 
			// CMI_areamarkers
			// 
			this.CMI_areamarkers.Text = "";
			this.CMI_areamarkers.Click += new System.EventHandler(this.CMI_areamarkers_Click);
            // 
            // ControlContainer_CTRL
            // 
            this.Size = new System.Drawing.Size(117, 85);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlContainer_CTRL_MouseDown);
			this.EnabledChanged += new System.EventHandler(this.ControlContainer_CTRL_EnabledChanged);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
