/*
 * Shows the stored waypoints as a list and, for the current one, as a compass panel with distance,
 * bearing and ETA from the live GPS position. Selecting a row sets
 * WaypointsManager.CurrentWaypointID, and ReformatIcons then enables or disables the buttons and
 * menu items that need a waypoint. Add, edit and delete go through a shared dialog or a
 * confirmation box, then call Refill so the list and oldcount match the stored waypoints. A
 * one-second timer, running only while the tab is enabled, updates the status line and the detail
 * panel. It falls back to the list when the fix is lost and refills the list whenever the waypoint
 * count changes. Export writes one waypoint or all of them to KML, GPX or CSV, using the type
 * picked in the save dialog.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using DorsaVia.GPS;
using GeoFramework;
using OpenNETCF.Windows.Forms;

using DorsaVia;
using DorsaVia.Windows.Forms;

using GPSmeter.Core;
using GPSmeter.Controls;
using GPS=DorsaVia.GPS.GPSinterface;
using CF = OpenNETCF.Windows.Forms;

namespace GPSmeter.Tabs
{
	/// <summary>
	/// Waypoint tab. Row i of listView1 always stands for WaypointsManager.Get(i), so selection
	/// indices are used directly as waypoint indices.
	/// </summary>
	public class Waypoints_TAB : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Picks which of the two Fill-docked panels in PNL_main is in front: the list or the
		/// compass detail panel.
		/// </summary>
		private enum Mode
		{
			ListView,
			DetailedView
		}
		/// <summary>
		/// Starts in list view, matching the constructor bringing listView1 to the front.
		/// </summary>
		private Waypoints_TAB.Mode myMode = Mode.ListView;
		/// <summary>
		/// Dot count for the "Loading waypoints" animation, cycling 1, 2, 3.
		/// </summary>
		private int counter = 0;
		/// <summary>
		/// Item count after the last Refill. Starting at -1 makes the first tick always refill,
		/// even with zero waypoints.
		/// </summary>
		private int oldcount = -1;


		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ContextMenu CM;
		private System.Windows.Forms.MenuItem CMI_add;
		private System.Windows.Forms.MenuItem CMI_edit;
		private System.Windows.Forms.MenuItem CMI_delete;
		private System.Windows.Forms.Panel PNL_main;
		/// <summary>
		/// Ticks every 1000 ms into myTime_Tick. It is started and stopped only by
		/// Waypoints_TAB_EnabledChanged, never by the constructor.
		/// </summary>
		private System.Windows.Forms.Timer myTimer;
		private System.Windows.Forms.Panel PNL_detail;
		private System.Windows.Forms.Label LBL_bearing_text;
		private System.Windows.Forms.Label LBL_bearing;
		private System.Windows.Forms.Label LBL_distance;
		private System.Windows.Forms.Label LBL_distance_test;
		private System.Windows.Forms.Label LBL_eta_text;
		private System.Windows.Forms.Label LBL_eta;
		/// <summary>
		/// The tick pushes heading, bearing, distance and ETA into it, and only in detail view.
		/// </summary>
		private GPSmeter.Controls.Compass_CTRL compass_CTRL1;
		private GPSmeter.Core.MyButton BTN_add;
		private GPSmeter.Core.MyButton BTN_edit;
		private GPSmeter.Core.MyButton BTN_delete;
		private GPSmeter.Core.MyButton BTN_switch;
		/// <summary>
		/// Large-icon list. Refill disposes it and creates a new one, so only listView1 is given
		/// the new object.
		/// </summary>
		private System.Windows.Forms.ImageList IL_dummy;
		private System.Windows.Forms.Panel PNL_sepa_left;
        private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.Panel PNL_sepa_right;
		private System.Windows.Forms.Panel PNL_sepa_bottom;
		private System.Windows.Forms.Label LBL_status;
		private System.Windows.Forms.MenuItem MI_exportcurrent;
		private System.Windows.Forms.MenuItem MI_exportall;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.MenuItem menuItem2;
		private GPSmeter.Core.MyButton BTN_switchlisticonview;
        /// <summary>
        /// Small-icon list. Refill clears and reuses it rather than replacing it.
        /// </summary>
        private ImageList IL_dummy2;

		/// <summary>
		/// InitializeComponent has to run first, because every later line uses controls it creates.
		/// The closing ReformatIcons call sets the first enabled state from whatever
		/// WaypointsManager already holds.
		/// </summary>
		public Waypoints_TAB()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			BTN_add.BackgroundImage = GraphicsManager.GetImage("BI_add.png");
			BTN_add.DisabledBackgroundImage = GraphicsManager.GetImage("BI_add_D.png");
			BTN_delete.BackgroundImage = GraphicsManager.GetImage("BI_delete.png");
			BTN_delete.DisabledBackgroundImage = GraphicsManager.GetImage("BI_delete_D.png");
			BTN_edit.BackgroundImage = GraphicsManager.GetImage("BI_edit.png");
			BTN_edit.DisabledBackgroundImage = GraphicsManager.GetImage("BI_edit_D.png");
			BTN_switch.BackgroundImage = GraphicsManager.GetImage("BI_info.png");
			BTN_switch.DisabledBackgroundImage = GraphicsManager.GetImage("BI_info_D.png");
			BTN_switchlisticonview.BackgroundImage = GraphicsManager.GetImage("BI_switch.png");
			BTN_switchlisticonview.DisabledBackgroundImage = GraphicsManager.GetImage("BI_switch_D.png");

			LocalizeForm();
			this.listView1.BringToFront();

			this.LBL_eta_text.Text = "ETA";

			compass_CTRL1.MyMode = Compass_CTRL.Mode.Custom;
			compass_CTRL1.Border = false;
			ReformatIcons();
		}
		/// <summary>
		/// Sets the translated texts and only that, so it can be called again after a language
		/// change. The "Export current" menu text from the designer is replaced here with the
		/// translated "Export". LBL_eta_text is left alone and keeps the fixed "ETA" set in the
		/// constructor.
		/// </summary>
		public void LocalizeForm()
		{
			this.LBL_bearing_text.Text = ConfigManager.myLanguageManager.Translate("Bearing");
			this.LBL_distance_test.Text = ConfigManager.myLanguageManager.Translate("Distance");

			CMI_add.Text = ConfigManager.myLanguageManager.Translate("Add");
			CMI_delete.Text = ConfigManager.myLanguageManager.Translate("Delete");
			CMI_edit.Text = ConfigManager.myLanguageManager.Translate("Edit");
			MI_exportall.Text = ConfigManager.myLanguageManager.Translate("Export all");
			MI_exportcurrent.Text = ConfigManager.myLanguageManager.Translate("Export");


		}
		/// <summary>
		/// Rebuilds the list from WaypointsManager. Image index 0 is the logo placeholder for
		/// waypoints without an image; each waypoint image is appended after it.
		/// </summary>
		private void Refill()
		{
			try
			{
				listView1.BeginUpdate();
				listView1.Items.Clear();
				// The large image list is replaced rather than cleared, so the new ImageSize below
				// takes effect.
				IL_dummy.Dispose();
				IL_dummy = new ImageList();
				// Both image lists get the same images in the same order, so one ImageIndex works
				// in both large-icon and list view.
				IL_dummy2.Images.Clear();
                
                // On VGA screens both icon sizes double: large icons go from 32 to 64 pixels and
                // small icons from 16 to 32.
                if(GraphicsManager.IsVGA)
                {
					IL_dummy.ImageSize = new Size(64,64);
					IL_dummy2.ImageSize = new Size(32,32);
                }
                else
                {
					IL_dummy.ImageSize = new Size(32,32);	
					IL_dummy2.ImageSize = new Size(16,16);	
				}

				
				// Must be reassigned on every fill, because IL_dummy is a new object each time.
				listView1.LargeImageList = IL_dummy;
				listView1.SmallImageList = IL_dummy2;

                try
                {
                    // A failed logo load is ignored so the waypoints still get listed.
                    IL_dummy.Images.Add(GraphicsManager.GetImage("Logo.gif"));
                    IL_dummy2.Images.Add(GraphicsManager.GetImage("Logo.gif"));
                }
                catch (Exception)
                {

                }
                
				// Each row is added before its image, and the row index matches i as long as no
				// earlier item threw.
				for(int i=0; i<WaypointsManager.Count;i++)
				{
					try
					{
						ListViewItem lvi = new ListViewItem(WaypointsManager.Get(i).Name);
						listView1 .Items.Add(lvi);
						if(WaypointsManager.Get(i).Image != null)
						{
							IL_dummy.Images.Add(WaypointsManager.Get(i).Image);
							IL_dummy2.Images.Add(WaypointsManager.Get(i).Image);
							// The image was just appended, so its index is Count-1. With three
							// imaged waypoints the indices are 1, 2, 3.
							lvi.ImageIndex =  IL_dummy.Images.Count-1;
						}
						else
						{
							lvi.ImageIndex = 0;
						}
        				// Selecting here raises SelectedIndexChanged, which writes the same index
        				// back to CurrentWaypointID.
        				if(i == WaypointsManager.CurrentWaypointID)
        				{
							lvi.Selected = true;
        				}

					}
					catch(Exception)
					{
						
					}
				}
				listView1.EndUpdate();
				// Recorded after filling so the timer can tell when the waypoint count changes,
				// e.g. while loading.
				oldcount = listView1.Items.Count;
			}
			catch(Exception)
			{
				
			}
		}

		/// <summary>
		/// The add/edit dialog is created once and kept in GPSmeter_WM, so add and edit share it.
		/// Set() with no argument prepares it for a new waypoint. ShowDialog blocks until the
		/// dialog is closed. The Refill afterwards shows the change at once and updates oldcount,
		/// so the next tick does not rebuild the list a second time.
		/// </summary>
		private void CMI_add_Click(object sender, System.EventArgs e)
		{
			if(GPSmeter_WM.AddEditWaypoint_Form == null) GPSmeter_WM.AddEditWaypoint_Form   = new AddEditWaypointForm();
			GPSmeter_WM.AddEditWaypoint_Form.Set();
			GPSmeter_WM.AddEditWaypoint_Form.ShowDialog();
			this.Refill();
		}

		private void CMI_edit_Click(object sender, System.EventArgs e)
		{
			// Without a selection the click does nothing, even when the context menu was opened.
			if(listView1.SelectedIndices.Count > 0)
			{
				if(GPSmeter_WM.AddEditWaypoint_Form == null) GPSmeter_WM.AddEditWaypoint_Form   = new AddEditWaypointForm();
				// The list index is passed as the waypoint index.
				GPSmeter_WM.AddEditWaypoint_Form.Set(listView1.SelectedIndices[0]);
				GPSmeter_WM.AddEditWaypoint_Form.ShowDialog();
				this.Refill();
			}
		}

		/// <summary>
		/// Deletes the first selected waypoint after a Yes/No question, and does nothing when no
		/// row is selected or the answer is No.
		/// </summary>
		private void CMI_delete_Click(object sender, System.EventArgs e)
		{
			if(listView1.SelectedIndices.Count > 0)
			{
				// The index is taken before the dialog opens. Button2 makes "No" the default
				// answer.
				int index = listView1.SelectedIndices[0];
				DialogResult result =System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Do you really want to delete this waypoint?"),ConfigManager.myLanguageManager.Translate("Are you sure?"),MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
				if(result == DialogResult.Yes)
				{
					// Refill right after removal keeps the rows aligned with the now-shifted
					// waypoint indices and sets oldcount to the new count.
					WaypointsManager.RemoveAt(index);
					Refill();
				}
			}
		}

		/// <summary>
		/// The tab's Enabled state drives all live updating: the timer, the list and the compass
		/// follow it.
		/// </summary>
		private void Waypoints_TAB_EnabledChanged(object sender, System.EventArgs e)
		{
			if(this.Enabled)
			{
				// Runs one tick at once so the status is current without waiting a second. The
				// tick ignores the null sender.
				this.myTime_Tick(null, EventArgs.Empty);
				// Called after the tick, so the list is rebuilt even when the tick found the count
				// unchanged. If the count had changed, the list is filled twice here.
				this.Refill();
			}
			// Setting the opposite value first makes the next assignment always a real change, so
			// the compass sees an Enabled change every time.
			compass_CTRL1.Enabled  = !this.Enabled;
			compass_CTRL1.Enabled = this.Enabled;	
			listView1.Enabled = this.Enabled;
			myTimer.Enabled = this.Enabled;

		}

		/// <summary>
		/// Edit, delete and export-current need a current waypoint. Export-all and the view switch
		/// need at least one waypoint.
		/// </summary>
		private void ReformatIcons()
		{
			// Edit and delete act on the selected row, while this check uses the current waypoint;
			// the selection handler keeps the two in step.
			if(WaypointsManager.CurrentWaypoint != null)
			{
				BTN_delete.Enabled = true;
				CMI_delete.Enabled = true;
				BTN_edit.Enabled = true;
				CMI_edit.Enabled = true;
				MI_exportcurrent.Enabled = true;
			}
			else
			{
				BTN_delete.Enabled = false;
				CMI_delete.Enabled = false;
				BTN_edit.Enabled = false;
				CMI_edit.Enabled = false;
				MI_exportcurrent.Enabled = false;
			}
			if(WaypointsManager.Count == 0)
			{
				MI_exportall.Enabled = false;
				BTN_switchlisticonview.Enabled = false;
			}
			else
			{
				MI_exportall.Enabled = true;
				BTN_switchlisticonview.Enabled = true;
			}


		}
		/// <summary>
		/// Runs every second while the tab is enabled. Detail view falls back to the list when
		/// there is no fix, or when the waypoint it shows is gone.
		/// </summary>
		private void myTime_Tick(object sender, System.EventArgs e)
		{
			// Also runs when the fix drops while the list is already showing. It then only brings
			// the list to the front again.
			if(GPS.GotFix2D == false || (WaypointsManager.CurrentWaypoint== null && myMode == Mode.DetailedView))
			{
				this.myMode = Waypoints_TAB.Mode.ListView;
				listView1.BringToFront();
			}
			// Detail view can only be opened with both a current waypoint and a 2D fix.
			if(WaypointsManager.CurrentWaypoint != null && GPS.GotFix2D == true)
			{
				BTN_switch.Enabled = true;
			}
			else
			{
				BTN_switch.Enabled = false;
			}
			// Loading status comes first and hides every other message. Four ticks show 1, 2, 3
			// dots and then 1 dot again.
			if(WaypointsManager.IsLoading)
			{
				counter++;
				if(counter==4) counter=1;
				LBL_status.Text = ConfigManager.myLanguageManager.Translate("Loading waypoints");
				for(int i=0;i<counter;i++)
				{
					LBL_status.Text +=".";
					
				}

			}
			else if(WaypointsManager.CurrentWaypoint == null)
			{
				LBL_status.Text = "- "+ConfigManager.myLanguageManager.Translate("No waypoint selected")+" -";				
			}
			else if(WaypointsManager.CurrentWaypoint != null && GPS.CurrentPosition != null)
			{
				if(this.myMode == Waypoints_TAB.Mode.ListView)
				{
					Waypoint wp = WaypointsManager.CurrentWaypoint;
					Position pos =wp.Position;
					Distance dist = GPS.CurrentPosition.DistanceTo(pos);
					Azimuth az = GPS.CurrentPosition.BearingTo(pos);
					// The degree value is rounded with Math.Round, which rounds halves to even. A
					// bearing of 47.6 shows as 48°, 46.5 as 46° and 47.5 as 48°.
					LBL_status.Text =  MeasurementsManager.FormatLength(dist, true, false)+" | "+az.ToString()+" ("+ Math.Round(az.DecimalDegrees)+"°)";
				}

				if(myMode == Waypoints_TAB.Mode.DetailedView)
				{
					Waypoint wp = WaypointsManager.CurrentWaypoint;
					TimeSpan ts = TimeSpan.Zero;
					// ETA is only computed while moving. Zero is kept as the "stopped" marker
					// below.
					if(GPS.CurrentSpeed.Value >0)
						ts = wp.Position.TimeTo(GPS.CurrentPosition, GPS.CurrentSpeed);
					Position pos =wp.Position;
					Distance dist = GPS.CurrentPosition.DistanceTo(pos);
					Azimuth az = GPS.CurrentPosition.BearingTo(pos);
					// A negative bearing leaves the compass at its last heading.
					if(GPS.CurrentBearing >= 0)
						compass_CTRL1.SetHeading((int)GPS.CurrentBearing);
					// Truncated like the heading, so the detail view can differ from the rounded
					// list status by one degree. A bearing of 47.6 shows 47 here and 48 in the
					// list.
					compass_CTRL1.SetBearing((int)az.DecimalDegrees);
					compass_CTRL1.SetDistance(MeasurementsManager.FormatLength(dist, true, false));
					compass_CTRL1.SetETA(ts);


					LBL_distance.Text = MeasurementsManager.FormatLength(dist, true, false);
					// Same truncation as the compass bearing, so the label and the needle agree.
					LBL_bearing.Text = Convert.ToString((int)az.DecimalDegrees )+"°";
					if(ts != TimeSpan.Zero)
					{
						LBL_eta.Text =MeasurementsManager.FormatTimespan(ts, false);

					}
					else
					{
						LBL_eta.Text = "- "+ConfigManager.myLanguageManager.Translate("stopped") + " -";
					}

					// In detail view the status line names the waypoint instead of showing
					// distance and bearing, which the labels already give.
					LBL_status.Text = wp.Name;


				}
			}
			else
			{
				LBL_status.Text = "- "+ConfigManager.myLanguageManager.Translate("No GPS fix") + " -";				
			}
			// The list is rebuilt whenever the waypoint count differs from the last fill,
			// including after a load finishes.
			if(WaypointsManager.Count != oldcount)
			{
				Refill();
			}
		}

		/// <summary>
		/// The toolbar buttons share their logic with the context menu items, so both paths behave
		/// the same.
		/// </summary>
		private void BTN_add_Click(object sender, System.EventArgs e)
		{
			CMI_add_Click(sender,e);
		}

		private void BTN_edit_Click(object sender, System.EventArgs e)
		{
			CMI_edit_Click(sender,e);
		}

		private void BTN_delete_Click(object sender, System.EventArgs e)
		{
			CMI_delete_Click(sender,e);
		}

		/// <summary>
		/// Toggles between list and detail view. Any other mode returns to the list.
		/// </summary>
		private void BTN_switch_Click(object sender, System.EventArgs e)
		{
			// BTN_switch is enabled only with a current waypoint and a 2D fix, so detail view can
			// be entered only when the tick can fill it. The tick forces the list back if either
			// one is lost.
			switch(this.myMode)
			{
				case Waypoints_TAB.Mode.DetailedView:
					myMode = Waypoints_TAB.Mode.ListView;
					break;
				case Waypoints_TAB.Mode.ListView:
					myMode = Waypoints_TAB.Mode.DetailedView;
					break;
				default:
					myMode = Waypoints_TAB.Mode.ListView;
					break;
			}
			if(this.myMode == Waypoints_TAB.Mode.ListView)
			{
				listView1.BringToFront();
			}
			if(myMode == Waypoints_TAB.Mode.DetailedView)
			{
				PNL_detail.BringToFront();

			}
		}

		/// <summary>
		/// No selection sets -1, which ReformatIcons sees as no current waypoint.
		/// </summary>
		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listView1.SelectedIndices.Count > 0)
			{
				// Uses the first selected index as the waypoint index, which is what the edit and
				// delete handlers use too.
				WaypointsManager.CurrentWaypointID = listView1.SelectedIndices[0];
			}
			else
			{
				WaypointsManager.CurrentWaypointID = -1;
			}
			// Runs on every selection change, including the ones raised while Refill reselects the
			// current row.
			ReformatIcons();
		}

		private void listView1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Any key press with a selection sets detail mode, so later ticks compute the compass
			// and label values instead of the list status text. The panel shown in front is not
			// changed here.
			if(listView1.SelectedIndices.Count > 0 && myMode != Waypoints_TAB.Mode.DetailedView)
			{
				myMode = Waypoints_TAB.Mode.DetailedView;
			}
		}

		private void Waypoints_TAB_Resize(object sender, System.EventArgs e)
		{
			// Fills the space left under the buttons and above the status label. At the designer
			// size this is 174 - 2*0 - 32 - 16 = 126.
			PNL_main.Height = Height -2* BTN_add.Location.Y-BTN_add.Height-LBL_status.Height;
		}

		/// <summary>
		/// Does nothing when no waypoint is current. Otherwise it asks for a file and reports
		/// success or failure in a message box.
		/// </summary>
		private void MI_exportcurrent_Click(object sender, System.EventArgs e)
		{
			if(WaypointsManager.CurrentWaypoint!= null)
			{
				Waypoint wp = WaypointsManager.CurrentWaypoint;
				// The order of the filter entries fixes the FilterIndex values checked below: 1 is
				// KML, 2 is GPX and 3 is CSV.
				saveFileDialog1.Filter = "Google Earth KML|*.kml|GPS Exchange Format GPX|*.gpx|CSV Raw Format|*.csv";
				DialogResult result = saveFileDialog1.ShowDialog();
				if(result == DialogResult.OK)
				{
					// If FilterIndex matches none of the three types, exported stays false and the
					// failure message is shown.
					bool exported = false;
					// FilterIndex is 1-based and follows the order of the filter string: KML, GPX,
					// CSV.
					if(saveFileDialog1.FilterIndex == 1)
					{
						exported = wp.ExportTo(saveFileDialog1.FileName, Waypoint.Exporters.KML);
					}
					if(saveFileDialog1.FilterIndex == 2)
					{
						exported = wp.ExportTo(saveFileDialog1.FileName, Waypoint.Exporters.GPX);
					}
					if(saveFileDialog1.FilterIndex == 3)
					{
						exported = wp.ExportTo(saveFileDialog1.FileName, Waypoint.Exporters.CSV);
					}
					if(exported)
						System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Waypoint export successfully done."),ConfigManager.myLanguageManager.Translate("Export done!"),MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
					else
						System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Waypoint export failed!"),ConfigManager.myLanguageManager.Translate("Error!"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);

				}
			}
		}

		/// <summary>
		/// Exports every waypoint into one file through WaypointsManager.ExportAllTo. With an empty
		/// list it does nothing.
		/// </summary>
		private void MI_exportall_Click(object sender, System.EventArgs e)
		{
			if(WaypointsManager.Count > 0)
			{
				saveFileDialog1.Filter = "Google Earth KML|*.kml|GPS Exchange Format GPX|*.gpx|CSV Raw Format|*.csv";
				DialogResult result = saveFileDialog1.ShowDialog();
				if(result == DialogResult.OK)
				{
					bool exported = false;
					// Same 1-based mapping as for the single-waypoint export.
					if(saveFileDialog1.FilterIndex == 1)
					{
						exported = WaypointsManager.ExportAllTo(saveFileDialog1.FileName, Waypoint.Exporters.KML);
					}
					if(saveFileDialog1.FilterIndex == 2)
					{
						exported = WaypointsManager.ExportAllTo(saveFileDialog1.FileName, Waypoint.Exporters.GPX);
					}
					if(saveFileDialog1.FilterIndex == 3)
					{
						exported = WaypointsManager.ExportAllTo(saveFileDialog1.FileName, Waypoint.Exporters.CSV);
					}

					if(exported)
						System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Waypoint export successfully done."),ConfigManager.myLanguageManager.Translate("Export done!"),MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
					else
						System.Windows.Forms.MessageBox.Show(ConfigManager.myLanguageManager.Translate("Waypoint export failed!"),ConfigManager.myLanguageManager.Translate("Error!"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				}



			}
		}

		private void BTN_switchlisticonview_Click(object sender, System.EventArgs e)
		{
			// Toggles between large icons and list. Any other view goes to List.
			switch(listView1.View)
			{
				// Both image lists hold the same images in the same order, so item icons stay
				// correct after either switch.
				case View.LargeIcon:
					listView1.View = View.List;
					break;
				case View.List:
					listView1.View = View.LargeIcon;
					break;
			default:
				listView1.View = View.List;
				break;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when disposing is true and it is not null.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// myTimer is created without a container, so components does not own it and it is
			// disposed here directly.
			this.myTimer.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.CM = new System.Windows.Forms.ContextMenu();
            this.CMI_add = new System.Windows.Forms.MenuItem();
            this.CMI_edit = new System.Windows.Forms.MenuItem();
            this.CMI_delete = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.MI_exportcurrent = new System.Windows.Forms.MenuItem();
            this.MI_exportall = new System.Windows.Forms.MenuItem();
            this.PNL_main = new System.Windows.Forms.Panel();
            this.PNL_sepa_bottom = new System.Windows.Forms.Panel();
            this.PNL_sepa_right = new System.Windows.Forms.Panel();
            this.PNL_sepa_left = new System.Windows.Forms.Panel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.IL_dummy = new System.Windows.Forms.ImageList();
            this.PNL_detail = new System.Windows.Forms.Panel();
            this.compass_CTRL1 = new GPSmeter.Controls.Compass_CTRL();
            this.LBL_eta_text = new System.Windows.Forms.Label();
            this.LBL_eta = new System.Windows.Forms.Label();
            this.LBL_bearing_text = new System.Windows.Forms.Label();
            this.LBL_bearing = new System.Windows.Forms.Label();
            this.LBL_distance = new System.Windows.Forms.Label();
            this.LBL_distance_test = new System.Windows.Forms.Label();
            this.myTimer = new System.Windows.Forms.Timer();
            this.BTN_add = new GPSmeter.Core.MyButton();
            this.BTN_edit = new GPSmeter.Core.MyButton();
            this.BTN_delete = new GPSmeter.Core.MyButton();
            this.BTN_switch = new GPSmeter.Core.MyButton();
            this.LBL_status = new System.Windows.Forms.Label();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.BTN_switchlisticonview = new GPSmeter.Core.MyButton();
            this.IL_dummy2 = new System.Windows.Forms.ImageList();
            this.PNL_main.SuspendLayout();
            this.PNL_detail.SuspendLayout();
            this.SuspendLayout();
            // 
            // CM
            // 
            this.CM.MenuItems.Add(this.CMI_add);
            this.CM.MenuItems.Add(this.CMI_edit);
            this.CM.MenuItems.Add(this.CMI_delete);
            this.CM.MenuItems.Add(this.menuItem2);
            this.CM.MenuItems.Add(this.MI_exportcurrent);
            this.CM.MenuItems.Add(this.MI_exportall);
            // 
            // CMI_add
            // 
            this.CMI_add.Text = "Add";
            this.CMI_add.Click += new System.EventHandler(this.CMI_add_Click);
            // 
            // CMI_edit
            // 
            this.CMI_edit.Text = "Edit";
            this.CMI_edit.Click += new System.EventHandler(this.CMI_edit_Click);
            // 
            // CMI_delete
            // 
            this.CMI_delete.Text = "Delete";
            this.CMI_delete.Click += new System.EventHandler(this.CMI_delete_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "-";
            // 
            // MI_exportcurrent
            // 
            this.MI_exportcurrent.Text = "Export current";
            this.MI_exportcurrent.Click += new System.EventHandler(this.MI_exportcurrent_Click);
            // 
            // MI_exportall
            // 
            this.MI_exportall.Text = "Export all";
            this.MI_exportall.Click += new System.EventHandler(this.MI_exportall_Click);
            // 
            // PNL_main
            // 
            this.PNL_main.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(175)), ((System.Byte)(175)));
            this.PNL_main.Controls.Add(this.PNL_sepa_bottom);
            this.PNL_main.Controls.Add(this.PNL_sepa_right);
            this.PNL_main.Controls.Add(this.PNL_sepa_left);
            this.PNL_main.Controls.Add(this.listView1);
            this.PNL_main.Controls.Add(this.PNL_detail);
            this.PNL_main.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_main.Location = new System.Drawing.Point(0, 49);
            this.PNL_main.Name = "PNL_main";
            this.PNL_main.Size = new System.Drawing.Size(240, 125);
            // 
            // PNL_sepa_bottom
            // 
            this.PNL_sepa_bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.PNL_sepa_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_sepa_bottom.Location = new System.Drawing.Point(2, 123);
            this.PNL_sepa_bottom.Name = "PNL_sepa_bottom";
            this.PNL_sepa_bottom.Size = new System.Drawing.Size(236, 2);
            // 
            // PNL_sepa_right
            // 
            this.PNL_sepa_right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.PNL_sepa_right.Dock = System.Windows.Forms.DockStyle.Right;
            this.PNL_sepa_right.Location = new System.Drawing.Point(238, 0);
            this.PNL_sepa_right.Name = "PNL_sepa_right";
            this.PNL_sepa_right.Size = new System.Drawing.Size(2, 125);
            // 
            // PNL_sepa_left
            // 
            this.PNL_sepa_left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.PNL_sepa_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.PNL_sepa_left.Location = new System.Drawing.Point(0, 0);
            this.PNL_sepa_left.Name = "PNL_sepa_left";
            this.PNL_sepa_left.Size = new System.Drawing.Size(2, 125);
            // 
            // listView1
            // 
            this.listView1.ContextMenu = this.CM;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.LargeImageList = this.IL_dummy;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(240, 125);
            this.listView1.TabIndex = 23;
            this.listView1.View = System.Windows.Forms.View.List;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView1_KeyPress);
            // 
            // IL_dummy
            // 
            this.IL_dummy.ImageSize = new System.Drawing.Size(32, 32);
            // 
            // PNL_detail
            // 
            this.PNL_detail.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.PNL_detail.Controls.Add(this.compass_CTRL1);
            this.PNL_detail.Controls.Add(this.LBL_eta_text);
            this.PNL_detail.Controls.Add(this.LBL_eta);
            this.PNL_detail.Controls.Add(this.LBL_bearing_text);
            this.PNL_detail.Controls.Add(this.LBL_bearing);
            this.PNL_detail.Controls.Add(this.LBL_distance);
            this.PNL_detail.Controls.Add(this.LBL_distance_test);
            this.PNL_detail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_detail.Location = new System.Drawing.Point(0, 0);
            this.PNL_detail.Name = "PNL_detail";
            this.PNL_detail.Size = new System.Drawing.Size(240, 125);
            // 
            // compass_CTRL1
            // 
            this.compass_CTRL1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.compass_CTRL1.CircleColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.compass_CTRL1.Location = new System.Drawing.Point(97, 3);
            this.compass_CTRL1.Name = "compass_CTRL1";
            this.compass_CTRL1.Size = new System.Drawing.Size(137, 120);
            this.compass_CTRL1.TabIndex = 6;
            // 
            // LBL_eta_text
            // 
            this.LBL_eta_text.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_eta_text.Location = new System.Drawing.Point(3, 83);
            this.LBL_eta_text.Name = "LBL_eta_text";
            this.LBL_eta_text.Size = new System.Drawing.Size(91, 20);
            this.LBL_eta_text.Text = "label1";
            // 
            // LBL_eta
            // 
            this.LBL_eta.Location = new System.Drawing.Point(3, 103);
            this.LBL_eta.Name = "LBL_eta";
            this.LBL_eta.Size = new System.Drawing.Size(91, 20);
            this.LBL_eta.Text = "label1";
            // 
            // LBL_bearing_text
            // 
            this.LBL_bearing_text.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_bearing_text.Location = new System.Drawing.Point(3, 43);
            this.LBL_bearing_text.Name = "LBL_bearing_text";
            this.LBL_bearing_text.Size = new System.Drawing.Size(91, 20);
            this.LBL_bearing_text.Text = "label1";
            // 
            // LBL_bearing
            // 
            this.LBL_bearing.Location = new System.Drawing.Point(3, 63);
            this.LBL_bearing.Name = "LBL_bearing";
            this.LBL_bearing.Size = new System.Drawing.Size(91, 20);
            this.LBL_bearing.Text = "label1";
            // 
            // LBL_distance
            // 
            this.LBL_distance.Location = new System.Drawing.Point(3, 23);
            this.LBL_distance.Name = "LBL_distance";
            this.LBL_distance.Size = new System.Drawing.Size(91, 20);
            this.LBL_distance.Text = "label1";
            // 
            // LBL_distance_test
            // 
            this.LBL_distance_test.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.LBL_distance_test.Location = new System.Drawing.Point(3, 3);
            this.LBL_distance_test.Name = "LBL_distance_test";
            this.LBL_distance_test.Size = new System.Drawing.Size(91, 20);
            this.LBL_distance_test.Text = "label1";
            // 
            // myTimer
            // 
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new System.EventHandler(this.myTime_Tick);
            // 
            // BTN_add
            // 
            this.BTN_add.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_add.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_add.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_add.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_add.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_add.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_add.ImageList = this.IL_dummy;
            this.BTN_add.Location = new System.Drawing.Point(0, 0);
            this.BTN_add.Name = "BTN_add";
            this.BTN_add.Size = new System.Drawing.Size(32, 32);
            this.BTN_add.TabIndex = 7;
            this.BTN_add.Click += new System.EventHandler(this.BTN_add_Click);
            // 
            // BTN_edit
            // 
            this.BTN_edit.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_edit.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_edit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_edit.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_edit.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_edit.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_edit.ImageList = this.IL_dummy;
            this.BTN_edit.Location = new System.Drawing.Point(35, 0);
            this.BTN_edit.Name = "BTN_edit";
            this.BTN_edit.Size = new System.Drawing.Size(32, 32);
            this.BTN_edit.TabIndex = 8;
            this.BTN_edit.Click += new System.EventHandler(this.BTN_edit_Click);
            // 
            // BTN_delete
            // 
            this.BTN_delete.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_delete.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_delete.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_delete.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_delete.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_delete.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_delete.ImageList = this.IL_dummy;
            this.BTN_delete.Location = new System.Drawing.Point(70, 0);
            this.BTN_delete.Name = "BTN_delete";
            this.BTN_delete.Size = new System.Drawing.Size(32, 32);
            this.BTN_delete.TabIndex = 9;
            this.BTN_delete.Click += new System.EventHandler(this.BTN_delete_Click);
            // 
            // BTN_switch
            // 
            this.BTN_switch.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switch.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switch.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switch.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switch.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switch.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switch.ImageList = this.IL_dummy;
            this.BTN_switch.Location = new System.Drawing.Point(105, 0);
            this.BTN_switch.Name = "BTN_switch";
            this.BTN_switch.Size = new System.Drawing.Size(32, 32);
            this.BTN_switch.TabIndex = 10;
            this.BTN_switch.Click += new System.EventHandler(this.BTN_switch_Click);
            // 
            // LBL_status
            // 
            this.LBL_status.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.LBL_status.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LBL_status.Location = new System.Drawing.Point(0, 33);
            this.LBL_status.Name = "LBL_status";
            this.LBL_status.Size = new System.Drawing.Size(240, 16);
            this.LBL_status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // BTN_switchlisticonview
            // 
            this.BTN_switchlisticonview.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switchlisticonview.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switchlisticonview.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.BTN_switchlisticonview.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switchlisticonview.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switchlisticonview.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switchlisticonview.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.BTN_switchlisticonview.ImageList = this.IL_dummy;
            this.BTN_switchlisticonview.Location = new System.Drawing.Point(208, 0);
            this.BTN_switchlisticonview.Name = "BTN_switchlisticonview";
            this.BTN_switchlisticonview.Size = new System.Drawing.Size(32, 32);
            this.BTN_switchlisticonview.TabIndex = 14;
            this.BTN_switchlisticonview.Click += new System.EventHandler(this.BTN_switchlisticonview_Click);
            // 
            // IL_dummy2
            // 
            this.IL_dummy2.ImageSize = new System.Drawing.Size(32, 32);
            // 
            // Waypoints_TAB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.Controls.Add(this.LBL_status);
            this.Controls.Add(this.PNL_main);
            this.Controls.Add(this.BTN_switchlisticonview);
            this.Controls.Add(this.BTN_switch);
            this.Controls.Add(this.BTN_delete);
            this.Controls.Add(this.BTN_edit);
            this.Controls.Add(this.BTN_add);
            this.Name = "Waypoints_TAB";
            this.Size = new System.Drawing.Size(240, 174);
            this.Resize += new System.EventHandler(this.Waypoints_TAB_Resize);
            this.EnabledChanged += new System.EventHandler(this.Waypoints_TAB_EnabledChanged);
            this.PNL_main.ResumeLayout(false);
            this.PNL_detail.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}

}
