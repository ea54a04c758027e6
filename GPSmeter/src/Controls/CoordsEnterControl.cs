/*
 * Provides a user control for entering one geographic position, as latitude/longitude, UTM or
 * Swiss grid, together with an altitude in a selectable unit. Each edit in the visible tab's
 * inputs runs Recalculate, which parses those inputs into lati and longi and sets positionOk.
 * Refill goes the other way and writes lati and longi into the tabs' text boxes. Flags shared
 * between the two keep each one's writes from setting off the other. The altitude follows the same
 * pattern on its own: TB_alt_TextChanged parses the text, and RefillAltitude formats alti back
 * into TB_alt.
 */
using GeoFramework;
using OpenNETCF.Net;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GPSmeter.Controls
{
	public class CoordsEnterControl : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// lati, longi and alti are the values behind the text boxes; Refill and RefillAltitude
		/// always format from these fields, never from another tab's text.
		/// </summary>
		private GeoFramework.Latitude lati = GeoFramework.Latitude.Empty;
		private GeoFramework.Longitude longi = GeoFramework.Longitude.Empty;
		private GeoFramework.Distance alti = GeoFramework.Distance.Empty;
		/// <summary>
		/// These tell whether lati/longi and alti came from a successful parse or a setter; the
		/// public getters use them to return null or Distance.Invalid instead of the fields.
		/// </summary>
		private bool positionOk = false;
		private bool altitudeOk = false;
		/// <summary>
		/// These are re-entrancy guards set only for the length of Recalculate, Refill and
		/// RefillAltitude. altrefilling guards RefillAltitude alone and is not checked by
		/// TB_alt_TextChanged.
		/// </summary>
		private bool recalcing = false;
		private bool refilling = false;
		private bool altrefilling = false;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label LBL_lon;
		private System.Windows.Forms.TextBox TB_lon;
        private System.Windows.Forms.Label LBL_lat;
		private System.Windows.Forms.TextBox TB_lat;
		private System.Windows.Forms.ComboBox COB_utm_zone;
		private System.Windows.Forms.Label LBL_zone;
		private System.Windows.Forms.Label LBL_northing;
		private System.Windows.Forms.TextBox TB_northing;
		private System.Windows.Forms.Label LBL_easting;
		private System.Windows.Forms.TextBox TB_easting;
		private System.Windows.Forms.ComboBox COB_utm_zoneletter;
		private System.Windows.Forms.Label LBL_x;
		private System.Windows.Forms.TextBox TB_x;
		private System.Windows.Forms.Label LBL_y;
		private System.Windows.Forms.TextBox TB_y;
		private System.Windows.Forms.Panel sepa_right;
		private System.Windows.Forms.Panel sepa_top;
		private System.Windows.Forms.Panel sepa_left;
		private System.Windows.Forms.Panel PNL_top;
		private System.Windows.Forms.Panel sepa_top_2;
		private System.Windows.Forms.Label LBL_header;
		private System.Windows.Forms.Panel PNL_alt;
		private System.Windows.Forms.Label LBL_alt_unit;
		private System.Windows.Forms.Label LBL_alt;
		private System.Windows.Forms.TextBox TB_alt;
		private System.Windows.Forms.Panel sepa_top_3;
		private System.Windows.Forms.Button BTN_distanceunit;

		public CoordsEnterControl()
		{
			this.InitializeComponent();
			
			// This must run after InitializeComponent, because it overwrites the designer's label
			// texts.
			this.LocalizeForm();

			// These are UTM zones 1 to 60, stored as strings. Refill selects them by string.
			for (int i = 1; i <= 60; i++)
			{
				this.COB_utm_zone.Items.Add(i.ToString());
			}
			this.COB_utm_zone.SelectedIndex = 0;
			
			this.COB_utm_zoneletter.Items.Add("C");
			this.COB_utm_zoneletter.Items.Add("D");
			this.COB_utm_zoneletter.Items.Add("E");
			this.COB_utm_zoneletter.Items.Add("F");
			this.COB_utm_zoneletter.Items.Add("G");
			this.COB_utm_zoneletter.Items.Add("H");
			this.COB_utm_zoneletter.Items.Add("J");
			this.COB_utm_zoneletter.Items.Add("K");
			this.COB_utm_zoneletter.Items.Add("L");
			this.COB_utm_zoneletter.Items.Add("M");
			this.COB_utm_zoneletter.Items.Add("N");
			this.COB_utm_zoneletter.Items.Add("P");
			this.COB_utm_zoneletter.Items.Add("Q");
			this.COB_utm_zoneletter.Items.Add("R");
			this.COB_utm_zoneletter.Items.Add("S");
			this.COB_utm_zoneletter.Items.Add("T");
			this.COB_utm_zoneletter.Items.Add("U");
			this.COB_utm_zoneletter.Items.Add("V");
			this.COB_utm_zoneletter.Items.Add("W");
			this.COB_utm_zoneletter.Items.Add("X");
			
			// Index 0 selects "C", so a new control starts in zone 1, band C until a position is
			// set.
			this.COB_utm_zoneletter.SelectedIndex = 0;
		
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components stays null unless the designer adds non-control components, so the null
			// check is needed on every disposal.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.LBL_lon = new System.Windows.Forms.Label();
			this.TB_lon = new System.Windows.Forms.TextBox();
			this.LBL_lat = new System.Windows.Forms.Label();
			this.TB_lat = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.COB_utm_zoneletter = new System.Windows.Forms.ComboBox();
			this.COB_utm_zone = new System.Windows.Forms.ComboBox();
			this.LBL_zone = new System.Windows.Forms.Label();
			this.LBL_northing = new System.Windows.Forms.Label();
			this.TB_northing = new System.Windows.Forms.TextBox();
			this.LBL_easting = new System.Windows.Forms.Label();
			this.TB_easting = new System.Windows.Forms.TextBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.LBL_x = new System.Windows.Forms.Label();
			this.TB_x = new System.Windows.Forms.TextBox();
			this.LBL_y = new System.Windows.Forms.Label();
			this.TB_y = new System.Windows.Forms.TextBox();
			this.sepa_right = new System.Windows.Forms.Panel();
			this.sepa_top = new System.Windows.Forms.Panel();
			this.sepa_left = new System.Windows.Forms.Panel();
			this.PNL_top = new System.Windows.Forms.Panel();
			this.LBL_header = new System.Windows.Forms.Label();
			this.sepa_top_2 = new System.Windows.Forms.Panel();
			this.PNL_alt = new System.Windows.Forms.Panel();
			this.BTN_distanceunit = new System.Windows.Forms.Button();
			this.LBL_alt_unit = new System.Windows.Forms.Label();
			this.LBL_alt = new System.Windows.Forms.Label();
			this.TB_alt = new System.Windows.Forms.TextBox();
			this.sepa_top_3 = new System.Windows.Forms.Panel();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.PNL_top.SuspendLayout();
			this.PNL_alt.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(1, 57);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(218, 103);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.LBL_lon);
			this.tabPage1.Controls.Add(this.TB_lon);
			this.tabPage1.Controls.Add(this.LBL_lat);
			this.tabPage1.Controls.Add(this.TB_lat);
			this.tabPage1.Location = new System.Drawing.Point(0, 0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(218, 80);
			this.tabPage1.Text = "Lat/Lon";
			// 
			// LBL_lon
			// 
			this.LBL_lon.Location = new System.Drawing.Point(1, 43);
			this.LBL_lon.Name = "LBL_lon";
			this.LBL_lon.Size = new System.Drawing.Size(104, 20);
			this.LBL_lon.Text = "Longitude:";
			this.LBL_lon.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_lon
			// 
			this.TB_lon.Location = new System.Drawing.Point(105, 42);
			this.TB_lon.Name = "TB_lon";
			this.TB_lon.Size = new System.Drawing.Size(106, 21);
			this.TB_lon.TabIndex = 3;
			this.TB_lon.TextChanged += new System.EventHandler(this.TB_lon_TextChanged);
			// 
			// LBL_lat
			// 
			this.LBL_lat.Location = new System.Drawing.Point(1, 18);
			this.LBL_lat.Name = "LBL_lat";
			this.LBL_lat.Size = new System.Drawing.Size(104, 20);
			this.LBL_lat.Text = "Latitude:";
			this.LBL_lat.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_lat
			// 
			this.TB_lat.Location = new System.Drawing.Point(105, 17);
			this.TB_lat.Name = "TB_lat";
			this.TB_lat.Size = new System.Drawing.Size(106, 21);
			this.TB_lat.TabIndex = 0;
			this.TB_lat.TextChanged += new System.EventHandler(this.TB_lat_TextChanged);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.COB_utm_zoneletter);
			this.tabPage2.Controls.Add(this.COB_utm_zone);
			this.tabPage2.Controls.Add(this.LBL_zone);
			this.tabPage2.Controls.Add(this.LBL_northing);
			this.tabPage2.Controls.Add(this.TB_northing);
			this.tabPage2.Controls.Add(this.LBL_easting);
			this.tabPage2.Controls.Add(this.TB_easting);
			this.tabPage2.Location = new System.Drawing.Point(0, 0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(210, 77);
			this.tabPage2.Text = "UTM";
			// 
			// COB_utm_zoneletter
			// 
			this.COB_utm_zoneletter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.COB_utm_zoneletter.Location = new System.Drawing.Point(161, 55);
			this.COB_utm_zoneletter.Name = "COB_utm_zoneletter";
			this.COB_utm_zoneletter.Size = new System.Drawing.Size(50, 22);
			this.COB_utm_zoneletter.TabIndex = 20;
			this.COB_utm_zoneletter.SelectedIndexChanged += new System.EventHandler(this.COB_utm_zoneletter_SelectedIndexChanged);
			// 
			// COB_utm_zone
			// 
			this.COB_utm_zone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.COB_utm_zone.Location = new System.Drawing.Point(105, 55);
			this.COB_utm_zone.Name = "COB_utm_zone";
			this.COB_utm_zone.Size = new System.Drawing.Size(50, 22);
			this.COB_utm_zone.TabIndex = 13;
			this.COB_utm_zone.SelectedIndexChanged += new System.EventHandler(this.COB_utm_zone_SelectedIndexChanged);
			// 
			// LBL_zone
			// 
			this.LBL_zone.Location = new System.Drawing.Point(13, 57);
			this.LBL_zone.Name = "LBL_zone";
			this.LBL_zone.Size = new System.Drawing.Size(92, 20);
			this.LBL_zone.Text = "Zone:";
			this.LBL_zone.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LBL_northing
			// 
			this.LBL_northing.Location = new System.Drawing.Point(2, 31);
			this.LBL_northing.Name = "LBL_northing";
			this.LBL_northing.Size = new System.Drawing.Size(103, 20);
			this.LBL_northing.Text = "Northing:";
			this.LBL_northing.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_northing
			// 
			this.TB_northing.Location = new System.Drawing.Point(105, 30);
			this.TB_northing.Name = "TB_northing";
			this.TB_northing.Size = new System.Drawing.Size(106, 21);
			this.TB_northing.TabIndex = 7;
			this.TB_northing.TextChanged += new System.EventHandler(this.TB_northing_TextChanged);
			// 
			// LBL_easting
			// 
			this.LBL_easting.Location = new System.Drawing.Point(2, 6);
			this.LBL_easting.Name = "LBL_easting";
			this.LBL_easting.Size = new System.Drawing.Size(103, 20);
			this.LBL_easting.Text = "Easting:";
			this.LBL_easting.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_easting
			// 
			this.TB_easting.Location = new System.Drawing.Point(105, 5);
			this.TB_easting.Name = "TB_easting";
			this.TB_easting.Size = new System.Drawing.Size(106, 21);
			this.TB_easting.TabIndex = 5;
			this.TB_easting.TextChanged += new System.EventHandler(this.TB_easting_TextChanged);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.LBL_x);
			this.tabPage3.Controls.Add(this.TB_x);
			this.tabPage3.Controls.Add(this.LBL_y);
			this.tabPage3.Controls.Add(this.TB_y);
			this.tabPage3.Location = new System.Drawing.Point(0, 0);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(210, 77);
			this.tabPage3.Text = "SwissGrid";
			// 
			// LBL_x
			// 
			this.LBL_x.Location = new System.Drawing.Point(2, 43);
			this.LBL_x.Name = "LBL_x";
			this.LBL_x.Size = new System.Drawing.Size(103, 20);
			this.LBL_x.Text = "Northing [y]:";
			this.LBL_x.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_x
			// 
			this.TB_x.Location = new System.Drawing.Point(105, 42);
			this.TB_x.Name = "TB_x";
			this.TB_x.Size = new System.Drawing.Size(106, 21);
			this.TB_x.TabIndex = 7;
			this.TB_x.TextChanged += new System.EventHandler(this.TB_x_TextChanged);
			// 
			// LBL_y
			// 
			this.LBL_y.Location = new System.Drawing.Point(2, 18);
			this.LBL_y.Name = "LBL_y";
			this.LBL_y.Size = new System.Drawing.Size(103, 20);
			this.LBL_y.Text = "Easting [x]:";
			this.LBL_y.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_y
			// 
			this.TB_y.Location = new System.Drawing.Point(105, 17);
			this.TB_y.Name = "TB_y";
			this.TB_y.Size = new System.Drawing.Size(106, 21);
			this.TB_y.TabIndex = 5;
			this.TB_y.TextChanged += new System.EventHandler(this.TB_y_TextChanged);
			// 
			// sepa_right
			// 
			this.sepa_right.BackColor = System.Drawing.Color.Black;
			this.sepa_right.Dock = System.Windows.Forms.DockStyle.Right;
			this.sepa_right.Location = new System.Drawing.Point(219, 0);
			this.sepa_right.Name = "sepa_right";
			this.sepa_right.Size = new System.Drawing.Size(1, 160);
			// 
			// sepa_top
			// 
			this.sepa_top.BackColor = System.Drawing.Color.Black;
			this.sepa_top.Dock = System.Windows.Forms.DockStyle.Top;
			this.sepa_top.Location = new System.Drawing.Point(0, 0);
			this.sepa_top.Name = "sepa_top";
			this.sepa_top.Size = new System.Drawing.Size(219, 1);
			// 
			// sepa_left
			// 
			this.sepa_left.BackColor = System.Drawing.Color.Black;
			this.sepa_left.Dock = System.Windows.Forms.DockStyle.Left;
			this.sepa_left.Location = new System.Drawing.Point(0, 1);
			this.sepa_left.Name = "sepa_left";
			this.sepa_left.Size = new System.Drawing.Size(1, 159);
			// 
			// PNL_top
			// 
			this.PNL_top.BackColor = System.Drawing.SystemColors.Control;
			this.PNL_top.Controls.Add(this.LBL_header);
			this.PNL_top.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_top.Location = new System.Drawing.Point(1, 1);
			this.PNL_top.Name = "PNL_top";
			this.PNL_top.Size = new System.Drawing.Size(218, 15);
			// 
			// LBL_header
			// 
			this.LBL_header.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.LBL_header.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LBL_header.ForeColor = System.Drawing.Color.White;
			this.LBL_header.Location = new System.Drawing.Point(0, 0);
			this.LBL_header.Name = "LBL_header";
			this.LBL_header.Size = new System.Drawing.Size(218, 15);
			this.LBL_header.Text = "Koordinateneingabe";
			// 
			// sepa_top_2
			// 
			this.sepa_top_2.BackColor = System.Drawing.Color.Black;
			this.sepa_top_2.Dock = System.Windows.Forms.DockStyle.Top;
			this.sepa_top_2.Location = new System.Drawing.Point(1, 16);
			this.sepa_top_2.Name = "sepa_top_2";
			this.sepa_top_2.Size = new System.Drawing.Size(218, 1);
			// 
			// PNL_alt
			// 
			this.PNL_alt.Controls.Add(this.BTN_distanceunit);
			this.PNL_alt.Controls.Add(this.LBL_alt_unit);
			this.PNL_alt.Controls.Add(this.LBL_alt);
			this.PNL_alt.Controls.Add(this.TB_alt);
			this.PNL_alt.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_alt.Location = new System.Drawing.Point(1, 17);
			this.PNL_alt.Name = "PNL_alt";
			this.PNL_alt.Size = new System.Drawing.Size(218, 40);
			// 
			// BTN_distanceunit
			// 
			this.BTN_distanceunit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(100)), ((System.Byte)(50)));
			this.BTN_distanceunit.Font = new System.Drawing.Font("Tahoma", ((float)(8)), System.Drawing.FontStyle.Regular);
			this.BTN_distanceunit.Location = new System.Drawing.Point(175, 4);
			this.BTN_distanceunit.Name = "BTN_distanceunit";
			this.BTN_distanceunit.Size = new System.Drawing.Size(36, 21);
			this.BTN_distanceunit.TabIndex = 2;
			this.BTN_distanceunit.Text = "[>]";
			this.BTN_distanceunit.Click += new System.EventHandler(this.BTN_distanceunit_Click);
			// 
			// LBL_alt_unit
			// 
			this.LBL_alt_unit.Font = new System.Drawing.Font("Tahoma", ((float)(7)), System.Drawing.FontStyle.Regular);
			this.LBL_alt_unit.Location = new System.Drawing.Point(5, 25);
			this.LBL_alt_unit.Name = "LBL_alt_unit";
			this.LBL_alt_unit.Size = new System.Drawing.Size(171, 14);
			this.LBL_alt_unit.Text = "[meters]";
			this.LBL_alt_unit.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LBL_alt
			// 
			this.LBL_alt.Location = new System.Drawing.Point(2, 5);
			this.LBL_alt.Name = "LBL_alt";
			this.LBL_alt.Size = new System.Drawing.Size(103, 20);
			this.LBL_alt.Text = "Altitude:";
			this.LBL_alt.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_alt
			// 
			this.TB_alt.Location = new System.Drawing.Point(105, 4);
			this.TB_alt.Name = "TB_alt";
			this.TB_alt.Size = new System.Drawing.Size(71, 21);
			this.TB_alt.TabIndex = 1;
			this.TB_alt.TextChanged += new System.EventHandler(this.TB_alt_TextChanged);
			// 
			// sepa_top_3
			// 
			this.sepa_top_3.BackColor = System.Drawing.Color.Black;
			this.sepa_top_3.Dock = System.Windows.Forms.DockStyle.Top;
			this.sepa_top_3.Location = new System.Drawing.Point(1, 57);
			this.sepa_top_3.Name = "sepa_top_3";
			this.sepa_top_3.Size = new System.Drawing.Size(218, 1);
			// 
			// CoordsEnterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.sepa_top_3);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.PNL_alt);
			this.Controls.Add(this.sepa_top_2);
			this.Controls.Add(this.PNL_top);
			this.Controls.Add(this.sepa_left);
			this.Controls.Add(this.sepa_top);
			this.Controls.Add(this.sepa_right);
			this.Name = "CoordsEnterControl";
			this.Size = new System.Drawing.Size(220, 160);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.PNL_top.ResumeLayout(false);
			this.PNL_alt.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//=====================================================================
		#region toolkit function(s)

		private void LocalizeForm()
		{
			
			// Each label is the translated term plus a colon, so the translation keys must be the
			// English words used here.
			this.LBL_easting.Text = ConfigManager.myLanguageManager.Translate("Easting")+":";
			this.LBL_northing.Text = ConfigManager.myLanguageManager.Translate("Northing")+":";
			this.LBL_lat.Text = ConfigManager.myLanguageManager.Translate("Latitude")+":";
			this.LBL_lon.Text = ConfigManager.myLanguageManager.Translate("Longitude")+":";
			this.LBL_x.Text = ConfigManager.myLanguageManager.Translate("North")+ " [x]:";
			this.LBL_y.Text = ConfigManager.myLanguageManager.Translate("East")+" [y]:";
			this.LBL_zone.Text = ConfigManager.myLanguageManager.Translate("Zone")+":";
			this.LBL_header.Text = " "+ConfigManager.myLanguageManager.Translate("Coordinate input");
			this.LBL_alt.Text = ConfigManager.myLanguageManager.Translate("Altitude")+":";
			// The unit label is built by passing a zero-length meter distance to the formatter and
			// asking for the unit name only.
			this.LBL_alt_unit.Text = "["+ GPSmeter.Core.MeasurementsManager.FormatLength_unitonly(new GeoFramework.Distance(0, DistanceUnit.Meter), true)+"]";
		}

		#endregion
		//=====================================================================
		#region values

		public GeoFramework.Position Position
		{
			get
			{
				// This returns null until a position is set or a recalculation for the visible tab
				// has succeeded.
				if (this.positionOk)
					return new Position(this.lati, this.longi);
				else
					return null;
			}
			set
			{
                // A null value throws here on value.Latitude, before positionOk is changed.
                lati = value.Latitude;
                longi = value.Longitude;
                positionOk = true;
                // All three tabs are refreshed so that switching tabs shows the new position at
                // once.
                Refill(true);
			}
		}

		public GeoFramework.Distance Altitude
		{
			get
			{
				// Callers get Distance.Invalid instead of a stale value when the altitude text did
				// not parse.
				if (!this.altitudeOk)
					return GeoFramework.Distance.Invalid;
				else
                    return alti;
			}
			set
			{
                // RefillAltitude writes TB_alt, and that raises TB_alt_TextChanged, so alti ends
                // up as the rounded value shown in the box.
                alti = value;
                altitudeOk = true;
                RefillAltitude();
			}
		}


        public GeoFramework.Position3D Position3D
        {
            get
            {
                // This returns null when there is no valid position. The altitude part may still
                // be Distance.Invalid.
                if (Position == null)
                    return null;
                // Position is read twice here, and each read builds a new Position from lati and
                // longi.
                return new Position3D(Position.Latitude, Position.Longitude, Altitude);
            }
            set
            {
                // The Position and Altitude setters already refill, so the Refill(true) and
                // RefillAltitude calls below run a second time over the same values.
                Position = value;
                Altitude = value.Altitude;
                Refill(true);
                RefillAltitude();
            }
        }

        #endregion
        //=====================================================================
        #region functions


        private void Recalculate()
        {
            // TextChanged fires whenever Refill writes a box and whenever the user types. The
            // refilling check stops those programmatic writes from being parsed back as user
            // input. The recalcing check stops a recalculation from re-entering itself.
            if ( recalcing || refilling )
                return;
            
            // This is set before the try so that any TextChanged raised while parsing returns at
            // once.
            this.recalcing = true;
            try
            {
                // The indices must match the order in which tabPage1 to tabPage3 are added: 0 is
                // Lat/Lon, 1 is UTM and 2 is SwissGrid. Only the visible tab's inputs are read.
                if (this.tabControl1.SelectedIndex == 0)
                {
                    // LatLon
					try
                    {
                        // Plain decimal degrees are tried first. If they fail, GeoFramework's own
                        // parser gets the text. If that also throws, the outer catch clears the
                        // position.
                        this.lati = new GeoFramework.Latitude(double.Parse(Functions.ReplaceFloatPointChar(this.TB_lat.Text.Trim())));
                    }
                    catch (Exception)
                    { this.lati = GeoFramework.Latitude.Parse(Functions.ReplaceFloatPointChar(this.TB_lat.Text.Trim())); }
					try
                    {
                        this.longi = new GeoFramework.Longitude(double.Parse(Functions.ReplaceFloatPointChar(this.TB_lon.Text.Trim())));
                    }
                    catch (Exception)
                    { this.longi = GeoFramework.Longitude.Parse(Functions.ReplaceFloatPointChar(this.TB_lon.Text.Trim())); }
				
                }
                // These are separate ifs, not else-ifs, but SelectedIndex has one value, so at
                // most one branch runs. Any other index leaves lati and longi unchanged and still
                // sets positionOk.
                if (this.tabControl1.SelectedIndex == 1)
                {
                    // UTM
					double easting = double.Parse(Functions.ReplaceFloatPointChar(this.TB_easting.Text.Trim()));
					double northing = double.Parse(Functions.ReplaceFloatPointChar(this.TB_northing.Text.Trim()));
					// The casts rely on the combo items being strings, as the constructor adds
					// them.
					int zone = int.Parse((string)this.COB_utm_zone.SelectedItem);
					char zoneletter = ((string)this.COB_utm_zoneletter.SelectedItem)[0];
					
					double latr = -1;
					double lonr = -1;
					// UTM2LL takes northing before easting, and it returns the result through the
					// two ref variables, so their -1 start values are only placeholders.
					GPSmeter.Core.UTMSwiss.UTM2LL(northing, easting, zone, zoneletter, ref latr, ref lonr);
                    this.lati = new Latitude(latr);
                    this.longi = new Longitude(lonr);
                }
                if (this.tabControl1.SelectedIndex == 2)
                {
                    // Swiss Towers
					double x = double.Parse(Functions.ReplaceFloatPointChar(this.TB_x.Text.Trim()));
					double y = double.Parse(Functions.ReplaceFloatPointChar(this.TB_y.Text.Trim()));
					
					double latr = -1;
					double lonr = -1;
					// The x box is labelled as north, and x is passed first to SwissGrid2LL.
					GPSmeter.Core.UTMSwiss.SwissGrid2LL(x, y, ref latr, ref lonr);
					this.lati = new Latitude(latr);
					this.longi = new Longitude(lonr);
                }
				// This is reached only when every parse and conversion for the visible tab
				// succeeded. Any exception clears lati and longi and marks the position invalid.
				this.positionOk = true;

			}
			catch (Exception)
			{
                // The position is cleared so that Position returns null and a later Refill does
                // not format the half-parsed values.
                this.lati = GeoFramework.Latitude.Empty;
                this.longi = GeoFramework.Longitude.Empty;
				this.positionOk = false;
			}
            // The flag is cleared after the catch, so a failed parse cannot leave recalcing stuck.
            this.recalcing = false;
        }


		private void Refill(bool all)
		{
			// Refill returns while a recalculation is running, so text the user is typing in is
			// not overwritten by a reformatted version of itself.
			if (this.refilling || this.recalcing)
				return;
			// While this flag is set, every TextChanged and SelectedIndexChanged raised by the
			// writes below returns early in Recalculate. Because of that, lati and longi stay as
			// they were and positionOk is not changed by a refill.
			this.refilling = true;

			// With all set, every tab is rewritten from lati and longi. Otherwise only the visible
			// one is, and the other tabs are filled when the user switches to them.
			if (this.tabControl1.SelectedIndex == 0 || all) // LatLon
			{
				this.TB_lat.Text = GPSmeter.Core.MeasurementsManager.FormatLatitude(this.lati.DecimalDegrees);
				this.TB_lon.Text = GPSmeter.Core.MeasurementsManager.FormatLongitude(this.longi.DecimalDegrees);
			}
            if (this.tabControl1.SelectedIndex == 1 || all) // UTM
			{
				double northingr = 0;
				double eastingr = 0;
				int zoner = 0;
				char zonelettr = 'Z';
				// LL2UTM picks the zone and band from the position, so the combo boxes follow the
				// coordinates rather than the user's earlier choice.
				GPSmeter.Core.UTMSwiss.LL2UTM(lati.DecimalDegrees, longi.DecimalDegrees, ref northingr, ref eastingr, ref zoner, ref zonelettr);
				// The UTM values are rounded to whole units. For example, 5234567.6 is shown as
				// 5234568.
				this.TB_northing.Text = ""+Math.Round(northingr, 0);
				this.TB_easting.Text = ""+Math.Round(eastingr, 0);
				// Both combo boxes hold strings, so the zone and letter are converted to strings
				// before selecting them.
				this.COB_utm_zone.SelectedItem = ""+zoner;
				this.COB_utm_zoneletter.SelectedItem = ""+zonelettr;
            }
            if (this.tabControl1.SelectedIndex == 2 || all) // Swiss Towers
			{
				double xr = 0;
				double yr = 0;
				// The grid values are rounded to whole units like the UTM ones. For example,
				// 600000.4 is shown as 600000.
				GPSmeter.Core.UTMSwiss.LL2SwissGrid(lati.DecimalDegrees, longi.DecimalDegrees, ref xr, ref yr);
				this.TB_x.Text = ""+Math.Round(xr, 0);
				this.TB_y.Text = ""+Math.Round(yr, 0);
			}
			this.refilling = false;
		}

        
		private void RefillAltitude()
		{
			// A second call that arrives while the box is being written returns here, so the write
			// does not repeat.
			if (this.altrefilling)
				return;
			this.altrefilling = true;

			if (this.altitudeOk)
			{
				// ok
				string val = "";
				string units = "";
				// The unit of alti decides both the label text and the rounding, so a unit change
				// made by BTN_distanceunit_Click shows up here.
				switch (alti.Units)
				{
						// feet
					case GeoFramework.DistanceUnit.Foot:
						units = ConfigManager.myLanguageManager.Translate("Feet");
						// Feet and meters are shown as whole numbers. The larger units keep three
						// decimals, so 1234.567 m shows as 1235 and 1.234567 km shows as 1.235.
						val = ""+Math.Round(alti.Value, 0);
						break;
						// meters
					case GeoFramework.DistanceUnit.Meter:
						units = ConfigManager.myLanguageManager.Translate("Meters");
						val = ""+Math.Round(alti.Value, 0);
						break;
						// kilometers
					case GeoFramework.DistanceUnit.Kilometer:
						units = ConfigManager.myLanguageManager.Translate("Kilometers");
						val = ""+Math.Round(alti.Value, 3);
						break;
						// nautical miles
					case GeoFramework.DistanceUnit.NauticalMile:
						units = ConfigManager.myLanguageManager.Translate("Nautical miles");
						val = ""+Math.Round(alti.Value, 3);
						break;
						// miles
					case GeoFramework.DistanceUnit.Mile:
						units = ConfigManager.myLanguageManager.Translate("Miles");
						val = ""+Math.Round(alti.Value, 3);
						break;
					// Units outside the five cycled ones are converted to meters, so the value and
					// label always show one of the listed units.
					default:
                        alti = ( alti.ToMeters() );
						units = ConfigManager.myLanguageManager.Translate("Meters");
						val = ""+Math.Round(alti.Value, 0);
						break;
				}
				// Setting the text raises TB_alt_TextChanged, which has no altrefilling check. It
				// parses the rounded text back into alti in the same unit, so 0.12345 km becomes
				// 0.123 km.
				this.TB_alt.Text = val;
	            this.LBL_alt_unit.Text = "["+units+"]";
			}
			else
			{
				// not ok
				this.TB_alt.Text = "0";
	            // Writing "0" goes through TB_alt_TextChanged like any other text, so a successful
	            // parse there makes the altitude valid again at zero in the current unit.
	            this.LBL_alt_unit.Text = "["+GPSmeter.Core.MeasurementsManager.FormatLength_unitonly(new GeoFramework.Distance(0, alti.Units), true)+"]";

			}
			this.altrefilling = false;
		}


        #endregion
        //=====================================================================
        #region events

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A tab switch rewrites only the newly visible tab from lati and longi, so a position
            // entered as UTM shows as Swiss grid after switching.
            Refill(false);
        }

        /// <summary>
        /// Each keystroke in any coordinate box triggers a full recalculation, so positionOk
        /// changes as the user types and is false while the text is incomplete.
        /// </summary>
        private void TB_lat_TextChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }
        private void TB_lon_TextChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }

        private void TB_easting_TextChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }
        private void TB_northing_TextChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }
        /// <summary>
        /// Changing the zone or letter recalculates too, but only while the UTM tab is visible,
        /// since Recalculate reads only that tab.
        /// </summary>
        private void COB_utm_zone_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }

        private void COB_utm_zoneletter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }

        private void TB_y_TextChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }
        private void TB_x_TextChanged(object sender, System.EventArgs e)
        {
            Recalculate();
        }

		private void TB_alt_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double altitude = double.Parse(Functions.ReplaceFloatPointChar(this.TB_alt.Text.Trim()));
                // The typed number is taken in the unit currently shown. If parsing fails, the
                // altitude is marked invalid but the previous alti is kept.
                alti = new Distance(altitude, alti.Units);
				// No refill follows, so the box keeps the user's exact text while alti gets the
				// parsed value.
				this.altitudeOk = true;

			}
			catch (Exception)
			{
				this.altitudeOk = false;
			}
		}

		private void BTN_distanceunit_Click(object sender, System.EventArgs e)
		{
            // Each click cycles the unit: feet, meters, kilometers, nautical miles, miles, then
            // back to feet. For example, 1000 m becomes 1 km. Other units are left here and turned
            // into meters by RefillAltitude.
            if ( altitudeOk )
            {
                // ok
                switch (alti.Units)
                {
                        // feet
                    case GeoFramework.DistanceUnit.Foot:
                        // Every conversion keeps the length and changes only the unit. For
                        // example, 3280.84 ft becomes about 1000 m, and the next click turns that
                        // into 1 km.
                        alti = alti.ToMeters();
                        break;
                        // meters
                    case GeoFramework.DistanceUnit.Meter:
                        alti = alti.ToKilometers();
                        break;
                        // kilometers
                    case GeoFramework.DistanceUnit.Kilometer:
                        alti = alti.ToNauticalMiles();
                        break;
                        // nautical miles
                    case GeoFramework.DistanceUnit.NauticalMile:
                        alti = alti.ToStatuteMiles();
                        break;
                        // miles
                    case GeoFramework.DistanceUnit.Mile:
                        alti = alti.ToFeet();
                        break;
                    default:
                        break;
                }
            }
            // This also runs when the altitude is invalid, so the click shows "0" and the unit
            // label without changing alti's unit.
            RefillAltitude();
		}

		
		#endregion
	
	}
}
