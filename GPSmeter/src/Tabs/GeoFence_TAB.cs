/*
 * Lets the user set up and switch a geofence, either a polygon built from a selected measurement's
 * points or markers, or a circle from a centre and radius. The constructor disables every fence
 * input, then toggles the radio buttons so their handlers enable only the controls for the chosen
 * mode. A 1000 ms timer is switched on and off with the tab's Enabled state. Each tick refreshes
 * the measurement list when the count changes, writes the status text and decides whether the
 * action button may be pressed. The action button either stops the running fence and unlocks the
 * inputs, or locks them, passes the fence shape to ConfigManager.GeoFence and starts it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DorsaVia;
using DorsaVia.GPS;

using GPSmeter.Core;
using GeoFramework;

namespace GPSmeter.Tabs
{
	/// <summary>
	/// A user control whose fence state lives in ConfigManager.GeoFence; the control keeps only the
	/// edited centre and radius and the list shown in the combo box.
	/// </summary>
	public class GeoFence_TAB : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button BTN_action;
		private System.Windows.Forms.ComboBox COB_measurements;
		private System.Windows.Forms.RadioButton RAB_polygon;
		private System.Windows.Forms.RadioButton RAB_circular;
		private System.Windows.Forms.Label LBL_status;
		private System.Windows.Forms.Label LBL_radius;
		private System.Windows.Forms.Label LBL_position;
		private System.Windows.Forms.CheckBox CHB_markeronly;
		private System.Windows.Forms.Timer myTimer;
		private System.Windows.Forms.CheckBox CHB_alarms;
		private GPSmeter.Core.MyButton BTN_position;
		private GPSmeter.Core.MyButton BTN_radius;
		private System.Windows.Forms.Panel PNL_top;
		private System.Windows.Forms.Panel PNL_sepa1;
		private System.Windows.Forms.Panel PNL_sepa2;
		private System.Windows.Forms.Label LBL_center;
		private System.Windows.Forms.Label LBL_radiushead;
        private System.Windows.Forms.Label LBL_outofbounds;
		/// <summary>
		/// Working copies of the circle, read from the configuration when the control is created;
		/// the centre and radius dialogs replace them, and starting a circular fence uses them.
		/// </summary>
		private GeoFramework.Distance radius = ConfigManager.GeoFence.CurrentRadius;
		private GeoFramework.Position center = ConfigManager.GeoFence.CurrentCenter;

		/// <summary>
		/// Created on first use by the position and radius buttons and kept for later openings.
		/// </summary>
		private EnterCoords_Dialog ecd;
		private EnterDistance_Dialog edd;

		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public GeoFence_TAB()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
			BTN_position.BackgroundImage = GraphicsManager.GetImage("BI_edit.png");
		    BTN_position.DisabledBackgroundImage = GraphicsManager.GetImage("BI_edit_D.png");
			BTN_radius.BackgroundImage = GraphicsManager.GetImage("BI_edit.png");
		    BTN_radius.DisabledBackgroundImage = GraphicsManager.GetImage("BI_edit_D.png");
			
			// Starts with every fence input disabled; the radio toggles below then enable only the
			// set for the active mode.
			COB_measurements.Enabled = false;
			CHB_markeronly.Enabled = false;
			LBL_radiushead.Enabled = false;
			LBL_center.Enabled = false;
			LBL_position.Enabled = false;
			LBL_radius.Enabled = false;
			BTN_position.Enabled = false;
			BTN_radius.Enabled = false;

			// Each pair of assignments makes the radio button fire CheckedChanged, so both
			// handlers set the enabled state of their dependent controls; the form ends in polygon
			// mode.
			RAB_circular.Checked = true;
			RAB_circular.Checked = false;
			RAB_polygon.Checked = false;
			RAB_polygon.Checked = true;

			// The labels show the configured centre and radius, which the radius and center fields
			// also hold at this point.
			LBL_position.Text = MeasurementsManager.FormatPosition(ConfigManager.GeoFence.CurrentCenter);
			LBL_radius.Text = MeasurementsManager.FormatLength(ConfigManager.GeoFence.CurrentRadius, true, true);
			
			CHB_alarms.Checked = ConfigManager.GeoFence_alarms;
			
			this.LocalizeForm();
			// Runs one tick by hand so the status text and button caption are filled before the
			// timer first fires.
			myTimer_Tick(null, EventArgs.Empty);
		}

		/// <summary>
		/// Sets only the fixed captions; the status label and action button text are translated on
		/// each timer tick instead.
		/// </summary>
		public void LocalizeForm()
		{
			this.LBL_outofbounds.Text = ConfigManager.myLanguageManager.Translate("Alarms");
			this.CHB_alarms.Text = ConfigManager.myLanguageManager.Translate("enabled");

			this.CHB_markeronly.Text = ConfigManager.myLanguageManager.Translate("Markers only");
			this.LBL_center.Text = ConfigManager.myLanguageManager.Translate("Center");
			this.LBL_radiushead.Text = ConfigManager.myLanguageManager.Translate("Radius");
			this.RAB_polygon.Text = ConfigManager.myLanguageManager.Translate("Polygon fence");
			this.RAB_circular.Text = ConfigManager.myLanguageManager.Translate("Circular fence");
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the controls are released by the base
			// class through the Controls collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.BTN_action = new System.Windows.Forms.Button();
			this.COB_measurements = new System.Windows.Forms.ComboBox();
			this.RAB_polygon = new System.Windows.Forms.RadioButton();
			this.RAB_circular = new System.Windows.Forms.RadioButton();
			this.LBL_status = new System.Windows.Forms.Label();
			this.LBL_radius = new System.Windows.Forms.Label();
			this.LBL_position = new System.Windows.Forms.Label();
			this.CHB_markeronly = new System.Windows.Forms.CheckBox();
			this.myTimer = new System.Windows.Forms.Timer();
			this.CHB_alarms = new System.Windows.Forms.CheckBox();
			this.PNL_top = new System.Windows.Forms.Panel();
			this.PNL_sepa1 = new System.Windows.Forms.Panel();
			this.PNL_sepa2 = new System.Windows.Forms.Panel();
			this.LBL_center = new System.Windows.Forms.Label();
			this.LBL_radiushead = new System.Windows.Forms.Label();
			this.LBL_outofbounds = new System.Windows.Forms.Label();
			this.BTN_radius = new GPSmeter.Core.MyButton();
			this.BTN_position = new GPSmeter.Core.MyButton();
			this.SuspendLayout();
			// 
			// BTN_action
			// 
			this.BTN_action.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.BTN_action.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(175)), ((System.Byte)(175)));
			this.BTN_action.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold); 
			this.BTN_action.Location = new System.Drawing.Point(135, 160);
			this.BTN_action.Name = "BTN_action";
			this.BTN_action.Size = new System.Drawing.Size(103, 40);
			this.BTN_action.TabIndex = 0;
			this.BTN_action.Text = "button1";
			this.BTN_action.Click += new System.EventHandler(this.BTN_action_Click);
			// 
			// COB_measurements
			// 
			this.COB_measurements.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.COB_measurements.Location = new System.Drawing.Point(3, 38);
			this.COB_measurements.Name = "COB_measurements";
			this.COB_measurements.Size = new System.Drawing.Size(234, 22);
			this.COB_measurements.TabIndex = 1;
			// 
			// RAB_polygon
			// 
			this.RAB_polygon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.RAB_polygon.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.RAB_polygon.Location = new System.Drawing.Point(3, 18);
			this.RAB_polygon.Name = "RAB_polygon";
			this.RAB_polygon.Size = new System.Drawing.Size(230, 20);
			this.RAB_polygon.TabIndex = 2;
			this.RAB_polygon.Text = "Polygon fence";
			this.RAB_polygon.CheckedChanged += new System.EventHandler(this.RAB_polygon_CheckedChanged);
			// 
			// RAB_circular
			// 
			this.RAB_circular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.RAB_circular.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.RAB_circular.Location = new System.Drawing.Point(3, 83);
			this.RAB_circular.Name = "RAB_circular";
			this.RAB_circular.Size = new System.Drawing.Size(230, 20);
			this.RAB_circular.TabIndex = 3;
			this.RAB_circular.Text = "Circular fence";
			this.RAB_circular.CheckedChanged += new System.EventHandler(this.RAB_circular_CheckedChanged);
			// 
			// LBL_status
			// 
			this.LBL_status.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(175)), ((System.Byte)(175))); 
			this.LBL_status.Dock = System.Windows.Forms.DockStyle.Top;
			this.LBL_status.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.LBL_status.ForeColor = System.Drawing.Color.Red;
			this.LBL_status.Location = new System.Drawing.Point(0, 0);
			this.LBL_status.Name = "LBL_status";
			this.LBL_status.Size = new System.Drawing.Size(240, 16); 
			this.LBL_status.Text = "Status";
			this.LBL_status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// LBL_radius
			// 
			this.LBL_radius.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.LBL_radius.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LBL_radius.Location = new System.Drawing.Point(122, 122);
			this.LBL_radius.Name = "LBL_radius";
			this.LBL_radius.Size = new System.Drawing.Size(79, 32); 
			this.LBL_radius.Text = "label1";
			// 
			// LBL_position
			// 
			this.LBL_position.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular); 
			this.LBL_position.Location = new System.Drawing.Point(3, 122);
			this.LBL_position.Name = "LBL_position";
			this.LBL_position.Size = new System.Drawing.Size(80, 32); 
			this.LBL_position.Text = "label1";
			// 
			// CHB_markeronly
			// 
			this.CHB_markeronly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					| System.Windows.Forms.AnchorStyles.Right))); 
			this.CHB_markeronly.Location = new System.Drawing.Point(3, 60);
			this.CHB_markeronly.Name = "CHB_markeronly";
			this.CHB_markeronly.Size = new System.Drawing.Size(230, 20);
			this.CHB_markeronly.TabIndex = 15;
			this.CHB_markeronly.Text = "Marker only";
			this.CHB_markeronly.CheckStateChanged += new System.EventHandler(this.CHB_markeronly_CheckStateChanged);
			// 
			// myTimer
			// 
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// CHB_alarms
			// 
			this.CHB_alarms.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.CHB_alarms.Location = new System.Drawing.Point(3, 179);
			this.CHB_alarms.Name = "CHB_alarms";
			this.CHB_alarms.Size = new System.Drawing.Size(130, 22);
			this.CHB_alarms.TabIndex = 19;
			this.CHB_alarms.Text = "checkBox1";
			this.CHB_alarms.CheckStateChanged += new System.EventHandler(this.CHB_alarms_CheckStateChanged);
			// 
			// PNL_top
			// 
			this.PNL_top.BackColor = System.Drawing.Color.Black;
			this.PNL_top.Dock = System.Windows.Forms.DockStyle.Top; 
			this.PNL_top.Location = new System.Drawing.Point(0, 16); 
			this.PNL_top.Name = "PNL_top";
			this.PNL_top.Size = new System.Drawing.Size(240, 1);
			// 
			// PNL_sepa1
			// 
			this.PNL_sepa1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.PNL_sepa1.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa1.Location = new System.Drawing.Point(0, 81);
			this.PNL_sepa1.Name = "PNL_sepa1";
			this.PNL_sepa1.Size = new System.Drawing.Size(240, 1);
			// 
			// PNL_sepa2
			// 
			this.PNL_sepa2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.PNL_sepa2.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa2.Location = new System.Drawing.Point(0, 157);
			this.PNL_sepa2.Name = "PNL_sepa2";
			this.PNL_sepa2.Size = new System.Drawing.Size(240, 1);
			// 
			// LBL_center
			// 
			this.LBL_center.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold); 
			this.LBL_center.Location = new System.Drawing.Point(3, 103);
			this.LBL_center.Name = "LBL_center";
			this.LBL_center.Size = new System.Drawing.Size(114, 16); 
			this.LBL_center.Text = "label1";
			// 
			// LBL_radiushead
			// 
			this.LBL_radiushead.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right))); 
			this.LBL_radiushead.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold); 
			this.LBL_radiushead.Location = new System.Drawing.Point(122, 103);
			this.LBL_radiushead.Name = "LBL_radiushead";
			this.LBL_radiushead.Size = new System.Drawing.Size(115, 16); 
			this.LBL_radiushead.Text = "label1";
			// 
			// LBL_outofbounds
			// 
			this.LBL_outofbounds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right))); 
			this.LBL_outofbounds.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold); 
			this.LBL_outofbounds.Location = new System.Drawing.Point(3, 161);
			this.LBL_outofbounds.Name = "LBL_outofbounds";
			this.LBL_outofbounds.Size = new System.Drawing.Size(130, 16); 
			this.LBL_outofbounds.Text = "label1";
			// 
			// BTN_radius
			// 
			this.BTN_radius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
			this.BTN_radius.BorderStyle = System.Windows.Forms.BorderStyle.None; 
			this.BTN_radius.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_radius.Location = new System.Drawing.Point(206, 122);
			this.BTN_radius.Name = "BTN_radius";
			this.BTN_radius.ShowFocusBorder = false;
			this.BTN_radius.Size = new System.Drawing.Size(32, 32);
			this.BTN_radius.TabIndex = 11;
			this.BTN_radius.Click += new System.EventHandler(this.BTN_radius_Click);
			// 
			// BTN_position
			// 
			this.BTN_position.BorderStyle = System.Windows.Forms.BorderStyle.None; 
			this.BTN_position.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_position.Location = new System.Drawing.Point(85, 122);
			this.BTN_position.Name = "BTN_position";
			this.BTN_position.ShowFocusBorder = false;
			this.BTN_position.Size = new System.Drawing.Size(32, 32);
			this.BTN_position.TabIndex = 10;
			this.BTN_position.Click += new System.EventHandler(this.BTN_position_Click);
			// 
			// GeoFence_TAB
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.Controls.Add(this.LBL_outofbounds);
			this.Controls.Add(this.LBL_radiushead);
			this.Controls.Add(this.LBL_center);
			this.Controls.Add(this.PNL_sepa2);
			this.Controls.Add(this.PNL_sepa1);
			this.Controls.Add(this.PNL_top);
			this.Controls.Add(this.CHB_alarms);
			this.Controls.Add(this.CHB_markeronly);
			this.Controls.Add(this.BTN_radius);
			this.Controls.Add(this.BTN_position);
			this.Controls.Add(this.LBL_position);
			this.Controls.Add(this.LBL_radius);
			this.Controls.Add(this.LBL_status);
			this.Controls.Add(this.RAB_circular);
			this.Controls.Add(this.RAB_polygon);
			this.Controls.Add(this.COB_measurements);
			this.Controls.Add(this.BTN_action);
			this.Name = "GeoFence_TAB";
			this.Size = new System.Drawing.Size(240, 227); 
			this.EnabledChanged += new System.EventHandler(this.GeoFence_TAB_EnabledChanged);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Starts at -1 so the first tick always calls FillMeasurements; it only changes once at
		/// least one measurement exists.
		/// </summary>
		private int oldmcount = -1;
		/// <summary>
		/// Rebuilds the combo box from MeasurementsManager. With zero measurements the list is left
		/// as it is.
		/// </summary>
		private void FillMeasurements()
		{
			if (MeasurementsManager.Count > 0)
			{
				// The old selection is kept if it is still in range, otherwise the first item is
				// chosen. For example, index 4 with only 3 items left selects index 0.
				int index = COB_measurements.SelectedIndex;

				// BeginUpdate and EndUpdate stop the combo box from repainting while it is cleared
				// and refilled.
				COB_measurements.BeginUpdate();
				COB_measurements.Items.Clear();

				for (int i = 0; i < MeasurementsManager.Count; i++)
				{
					COB_measurements.Items.Add(MeasurementsManager.Get(i).Name);
				}

				if(index >= 0 && index < COB_measurements.Items.Count)
				{
					COB_measurements.SelectedIndex = index;
				}
				else
				{
					COB_measurements.SelectedIndex = 0;
				}

				// The tick compares this against MeasurementsManager.Count, so the list is rebuilt
				// only when the number of measurements changes.
				oldmcount = COB_measurements.Items.Count;
				COB_measurements.EndUpdate();
			}
		}

		#region ---------------------- PROPERTIES ------------------------------
		/// <summary>
		/// Null when nothing is selected or the combo index is past the manager's current count.
		/// </summary>
		private GPSmeter.Core.Measurement SelectedMeasurement
		{
			get
			{
				// Checked against the manager's count rather than the combo's, because the list
				// may be stale until the next tick rebuilds it.
				if(this.COB_measurements.SelectedIndex >= 0 && this.COB_measurements.SelectedIndex < MeasurementsManager.Count)
				{
					return MeasurementsManager.Get(this.COB_measurements.SelectedIndex);
				}
				return null;
			}
		}
		#endregion
		#region ---------------------- EVENT HANDLERS ------------------------------
		/// <summary>
		/// Switches the fence on or off, depending on whether ConfigManager.GeoFence is already
		/// running.
		/// </summary>
		private void BTN_action_Click(object sender, System.EventArgs e)
		{
			// Stopping re-enables the mode buttons and reruns the current mode's handler, so only
			// that mode's controls become editable again.
			if(ConfigManager.GeoFence.IsRunning)
			{
				ConfigManager.GeoFence.Stop();

				this.RAB_circular.Enabled = true;
				this.RAB_polygon.Enabled = true;

				// The mode is read from the running fence, not from the radio buttons, which stay
				// checked as they were at start.
				if(ConfigManager.GeoFence.CurrentFenceMode == GeoFence.FenceModes.circular)
				{
					this.RAB_circular_CheckedChanged(null, EventArgs.Empty);
				}
				if(ConfigManager.GeoFence.CurrentFenceMode == GeoFence.FenceModes.custom)
				{
					this.RAB_polygon_CheckedChanged(null, EventArgs.Empty);
				}
			}
			else
			{
				// Starting locks every fence input, so the area cannot be edited while the fence
				// is running.
				this.COB_measurements.Enabled = false;
				this.CHB_markeronly.Enabled = false;
				this.LBL_radiushead.Enabled = false;
				this.LBL_center.Enabled = false;
				this.LBL_position.Enabled = false;
				this.LBL_radius.Enabled = false;
				this.BTN_position.Enabled = false;
				this.BTN_radius.Enabled = false;
				this.RAB_circular.Enabled = false;
				this.RAB_polygon.Enabled = false;

				if(RAB_polygon.Checked)
				{
					// Shows a wait cursor while the polygon is copied out of the measurement,
					// which may hold many points.
					Cursor.Current = Cursors.WaitCursor;
					Cursor.Show();

					GeoFramework.PositionCollection positions;
					if(CHB_markeronly.Checked)
					{
						// Relies on the tick keeping this button disabled while no measurement is
						// selected or it has fewer than 3 markers or points.
						positions = new GeoFramework.PositionCollection(SelectedMeasurement.CountMarkers);
						for (int i = 0; i < SelectedMeasurement.CountMarkers; i++)
						{    
							positions.Add(SelectedMeasurement.GetMarker(i));
						}
					}
					else
					{
						positions = new PositionCollection(SelectedMeasurement.Count);
						for (int i = 0; i < SelectedMeasurement.Count; i++)
						{    
							// Builds a new Position from latitude and longitude only.
							positions.Add(new GeoFramework.Position( ((GeoFramework.Position)SelectedMeasurement.Get(i)).Latitude ,  ((GeoFramework.Position)SelectedMeasurement.Get(i)).Longitude));
						}
					}

					// The shape is set before Start, so the fence begins with the polygon just
					// built.
					ConfigManager.GeoFence.SetFence(positions);
					ConfigManager.GeoFence.Start();
					Cursor.Current = Cursors.Default;
					Cursor.Hide();
				}
				if(RAB_circular.Checked)
				{    
					// Uses this control's centre and radius copies, which the dialogs may have
					// changed since the control was created.
					ConfigManager.GeoFence.SetFence(center, radius);
					ConfigManager.GeoFence.Start();
				}

			}
		}

		/// <summary>
		/// The dialog is created once and reused. Only the first opening is seeded from
		/// CurrentCenter; later openings show the last value entered.
		/// </summary>
		private void BTN_position_Click(object sender, System.EventArgs e)
		{   
			if(ecd == null)
			{
				ecd = new EnterCoords_Dialog();
				ecd.Position = ConfigManager.GeoFence.CurrentCenter;
			} 
			// ShowDialog blocks until the dialog closes; a result other than OK leaves the centre
			// and label unchanged.
			DialogResult res = ecd.ShowDialog();
			if (res == DialogResult.OK)
			{
				center = ecd.Position;
				// The fence gets the new centre at once, so CurrentCenter matches the label.
				ConfigManager.GeoFence.SetFence(center, radius);
				this.LBL_position.Text = MeasurementsManager.FormatPosition(ecd.Position);
			}
		}

		/// <summary>
		/// Also runs when polygon mode is unchecked, because checking the other radio button in the
		/// same container clears this one; this disables the combo box and check box.
		/// </summary>
		private void RAB_polygon_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RAB_polygon.Checked)
			{
				this.COB_measurements.Enabled = true;
				this.CHB_markeronly.Enabled = true;
			}
			else
			{
				this.COB_measurements.Enabled = false;
				this.CHB_markeronly.Enabled = false;
			}
		}

		/// <summary>
		/// Enables or disables the centre and radius labels and edit buttons, so they are editable
		/// only in circular mode.
		/// </summary>
		private void RAB_circular_CheckedChanged(object sender, System.EventArgs e)
		{
			if(RAB_circular.Checked)
			{
				this.LBL_position.Enabled = true;
				this.LBL_radius.Enabled = true;
				this.BTN_position.Enabled = true;
				this.BTN_radius.Enabled = true;
				this.LBL_radiushead.Enabled = true;
				this.LBL_center.Enabled = true;
			}
			else
			{
				this.LBL_radiushead.Enabled = false;
				this.LBL_center.Enabled = false;
				this.LBL_position.Enabled = false;
				this.LBL_radius.Enabled = false;
				this.BTN_position.Enabled = false;
				this.BTN_radius.Enabled = false;
			}
		}

		/// <summary>
		/// Like the position button, the dialog is created once and first filled from
		/// CurrentRadius; later openings show the last distance entered.
		/// </summary>
		private void BTN_radius_Click(object sender, System.EventArgs e)
		{
			if(edd == null)
			{
				edd = new EnterDistance_Dialog();
				edd.Distance = ConfigManager.GeoFence.CurrentRadius;
			} 
			// The dialog result is not checked. Any distance other than Invalid is taken as the
			// new radius.
			edd.ShowDialog();
			if(edd.Distance != GeoFramework.Distance.Invalid)
			{
				radius = edd.Distance;
				// Like the centre, the new radius goes to the fence at once.
				ConfigManager.GeoFence.SetFence(center, radius);
				this.LBL_radius.Text = MeasurementsManager.FormatLength(edd.Distance, true, true);
			}
		}

		/// <summary>
		/// Also called directly by the constructor with a null sender.
		/// </summary>
		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			if(oldmcount != MeasurementsManager.Count)
			{
				this.FillMeasurements();
			}
			
			if(ConfigManager.GeoFence.IsRunning)
			{
				// While running, the status shows the fence's position state after the translated
				// text, for example "GeoFence active! [Inside]".
				LBL_status.Text = ConfigManager.myLanguageManager.Translate("GeoFence active!") + " [" + ConfigManager.GeoFence.CurrentPositionState + "]";

				this.BTN_action.Text = ConfigManager.myLanguageManager.Translate("Deactivate");
				
				if(ConfigManager.GeoFence.CurrentPositionState == GeoFence.PositionStates.Outside)
				{
					// With the 1000 ms timer, the warning is blank on even seconds and shown on
					// odd seconds, so it flashes.
					if(DateTime.Now.Second%2 == 0)
					{
						LBL_status.Text = "";
					}
					else
					{
						LBL_status.Text = ConfigManager.myLanguageManager.Translate("OUT OF BOUNDS!");
					}
						// Skips the rest of the tick, so the flashing text is not overwritten.
						return;
				}
				
			}
			else
			{
				this.BTN_action.Text = ConfigManager.myLanguageManager.Translate("Activate");
				this.LBL_status.Text = ConfigManager.myLanguageManager.Translate("GeoFence inactive.");

				// Only while stopped: in polygon mode the button is enabled only for a loaded
				// measurement with enough markers or points; with no selection it stays disabled.
				if(RAB_polygon.Checked)
				{
					if(this.SelectedMeasurement != null)
					{
						if(SelectedMeasurement.Status == GPSmeter.Core.Measurement.MeasurementStatus.Unloaded)
						{
							LBL_status.Text = ConfigManager.myLanguageManager.Translate("Selected measurement is unloaded!");
							BTN_action.Enabled = false;
						}
						else if(CHB_markeronly.Checked)
						{
							// A polygon needs at least 3 vertices.
							if(this.SelectedMeasurement.CountMarkers > 2) 
							{
								BTN_action.Enabled = true;
								LBL_status.Text = "";
							}
							else 
							{
								BTN_action.Enabled = false;
								LBL_status.Text = ConfigManager.myLanguageManager.Translate("At least 3 markers needed!");
							};
						}
						else
						{
							if(this.SelectedMeasurement.Count > 2) 
							{
								LBL_status.Text = "";
								BTN_action.Enabled = true;
							}
							else 
							{
								BTN_action.Enabled = false;
								LBL_status.Text = ConfigManager.myLanguageManager.Translate("At least 3 points needed!");
							};
						}
					}
					else
					{
						this.BTN_action.Enabled = false;
					}
				}

				// A circular fence always has a centre and radius, so it can always be started.
				if(RAB_circular.Checked) 
				{    
					this.BTN_action.Enabled = true;
				}
			}
		}

		private void CHB_markeronly_CheckStateChanged(object sender, EventArgs e)
		{
			// Refuses marker-only mode when the selected measurement has no markers; with no
			// selection the check is allowed.
			if(CHB_markeronly.Checked)
			{
				if(SelectedMeasurement != null && this.SelectedMeasurement.CountMarkers == 0)
				{
					MessageBox.Show(ConfigManager.myLanguageManager.Translate("The selected measurement does not contain any markers!"), ConfigManager.myLanguageManager.Translate("No markers"), MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					// Unchecking fires this handler again, but with Checked false it does nothing.
					CHB_markeronly.Checked = false;
				}
			}
		}

        /// <summary>
        /// The timer runs only while the tab is enabled, and enabling it refreshes the list at
        /// once.
        /// </summary>
        private void GeoFence_TAB_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                FillMeasurements();
            }
            myTimer.Enabled = Enabled;
        }

        /// <summary>
        /// Runs on every state change, including the constructor's assignment from the
        /// configuration, which writes back the same value.
        /// </summary>
        private void CHB_alarms_CheckStateChanged(object sender, EventArgs e)
        {
            // Saves the choice in the configuration, not in this control.
            ConfigManager.GeoFence_alarms = CHB_alarms.Checked;
        }
		#endregion

	
	}
}
