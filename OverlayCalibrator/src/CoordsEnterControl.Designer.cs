namespace OverlayCalibrator {
	partial class CoordsEnterControl {
		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.LBL_x = new System.Windows.Forms.Label();
			this.TB_x = new System.Windows.Forms.TextBox();
			this.TB_y = new System.Windows.Forms.TextBox();
			this.LBL_y = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.COB_utm_zoneletter = new System.Windows.Forms.ComboBox();
			this.COB_utm_zone = new System.Windows.Forms.ComboBox();
			this.LBL_zone = new System.Windows.Forms.Label();
			this.LBL_northing = new System.Windows.Forms.Label();
			this.TB_northing = new System.Windows.Forms.TextBox();
			this.TB_easting = new System.Windows.Forms.TextBox();
			this.LBL_easting = new System.Windows.Forms.Label();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.LBL_lon = new System.Windows.Forms.Label();
			this.TB_lon = new System.Windows.Forms.TextBox();
			this.TB_lat = new System.Windows.Forms.TextBox();
			this.LBL_lat = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage3.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.Color.White;
			this.tabPage3.Controls.Add(this.LBL_x);
			this.tabPage3.Controls.Add(this.TB_x);
			this.tabPage3.Controls.Add(this.TB_y);
			this.tabPage3.Controls.Add(this.LBL_y);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(212, 99);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "SwissGrid";
			// 
			// LBL_x
			// 
			this.LBL_x.Location = new System.Drawing.Point(7, 40);
			this.LBL_x.Name = "LBL_x";
			this.LBL_x.Size = new System.Drawing.Size(92, 20);
			this.LBL_x.TabIndex = 0;
			this.LBL_x.Text = "North [x]:";
			this.LBL_x.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_x
			// 
			this.TB_x.Location = new System.Drawing.Point(101, 39);
			this.TB_x.Name = "TB_x";
			this.TB_x.Size = new System.Drawing.Size(106, 20);
			this.TB_x.TabIndex = 7;
			this.TB_x.TextChanged += new System.EventHandler(this.TB_x_TextChanged);
			// 
			// TB_y
			// 
			this.TB_y.Location = new System.Drawing.Point(101, 14);
			this.TB_y.Name = "TB_y";
			this.TB_y.Size = new System.Drawing.Size(106, 20);
			this.TB_y.TabIndex = 5;
			this.TB_y.TextChanged += new System.EventHandler(this.TB_y_TextChanged);
			// 
			// LBL_y
			// 
			this.LBL_y.Location = new System.Drawing.Point(7, 15);
			this.LBL_y.Name = "LBL_y";
			this.LBL_y.Size = new System.Drawing.Size(92, 20);
			this.LBL_y.TabIndex = 8;
			this.LBL_y.Text = "East [y]:";
			this.LBL_y.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.Color.White;
			this.tabPage2.Controls.Add(this.COB_utm_zoneletter);
			this.tabPage2.Controls.Add(this.COB_utm_zone);
			this.tabPage2.Controls.Add(this.LBL_zone);
			this.tabPage2.Controls.Add(this.LBL_northing);
			this.tabPage2.Controls.Add(this.TB_northing);
			this.tabPage2.Controls.Add(this.TB_easting);
			this.tabPage2.Controls.Add(this.LBL_easting);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(212, 99);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "UTM";
			// 
			// COB_utm_zoneletter
			// 
			this.COB_utm_zoneletter.Location = new System.Drawing.Point(161, 64);
			this.COB_utm_zoneletter.Name = "COB_utm_zoneletter";
			this.COB_utm_zoneletter.Size = new System.Drawing.Size(46, 21);
			this.COB_utm_zoneletter.TabIndex = 20;
			this.COB_utm_zoneletter.SelectedIndexChanged += new System.EventHandler(this.COB_utm_zoneletter_SelectedIndexChanged);
			// 
			// COB_utm_zone
			// 
			this.COB_utm_zone.Location = new System.Drawing.Point(101, 64);
			this.COB_utm_zone.Name = "COB_utm_zone";
			this.COB_utm_zone.Size = new System.Drawing.Size(50, 21);
			this.COB_utm_zone.TabIndex = 13;
			this.COB_utm_zone.SelectedIndexChanged += new System.EventHandler(this.COB_utm_zone_SelectedIndexChanged);
			// 
			// LBL_zone
			// 
			this.LBL_zone.Location = new System.Drawing.Point(7, 66);
			this.LBL_zone.Name = "LBL_zone";
			this.LBL_zone.Size = new System.Drawing.Size(92, 20);
			this.LBL_zone.TabIndex = 21;
			this.LBL_zone.Text = "Zone:";
			this.LBL_zone.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LBL_northing
			// 
			this.LBL_northing.Location = new System.Drawing.Point(7, 40);
			this.LBL_northing.Name = "LBL_northing";
			this.LBL_northing.Size = new System.Drawing.Size(92, 20);
			this.LBL_northing.TabIndex = 22;
			this.LBL_northing.Text = "Northing:";
			this.LBL_northing.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_northing
			// 
			this.TB_northing.Location = new System.Drawing.Point(101, 39);
			this.TB_northing.Name = "TB_northing";
			this.TB_northing.Size = new System.Drawing.Size(106, 20);
			this.TB_northing.TabIndex = 7;
			this.TB_northing.TextChanged += new System.EventHandler(this.TB_northing_TextChanged);
			// 
			// TB_easting
			// 
			this.TB_easting.Location = new System.Drawing.Point(101, 14);
			this.TB_easting.Name = "TB_easting";
			this.TB_easting.Size = new System.Drawing.Size(106, 20);
			this.TB_easting.TabIndex = 5;
			this.TB_easting.TextChanged += new System.EventHandler(this.TB_easting_TextChanged);
			// 
			// LBL_easting
			// 
			this.LBL_easting.Location = new System.Drawing.Point(7, 15);
			this.LBL_easting.Name = "LBL_easting";
			this.LBL_easting.Size = new System.Drawing.Size(92, 20);
			this.LBL_easting.TabIndex = 23;
			this.LBL_easting.Text = "Easting:";
			this.LBL_easting.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.White;
			this.tabPage1.Controls.Add(this.LBL_lon);
			this.tabPage1.Controls.Add(this.TB_lon);
			this.tabPage1.Controls.Add(this.TB_lat);
			this.tabPage1.Controls.Add(this.LBL_lat);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(212, 99);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Lat/Lon";
			// 
			// LBL_lon
			// 
			this.LBL_lon.Location = new System.Drawing.Point(10, 40);
			this.LBL_lon.Name = "LBL_lon";
			this.LBL_lon.Size = new System.Drawing.Size(89, 20);
			this.LBL_lon.TabIndex = 0;
			this.LBL_lon.Text = "Longitude:";
			this.LBL_lon.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// TB_lon
			// 
			this.TB_lon.Location = new System.Drawing.Point(101, 39);
			this.TB_lon.Name = "TB_lon";
			this.TB_lon.Size = new System.Drawing.Size(106, 20);
			this.TB_lon.TabIndex = 3;
			this.TB_lon.TextChanged += new System.EventHandler(this.TB_lon_TextChanged);
			// 
			// TB_lat
			// 
			this.TB_lat.Location = new System.Drawing.Point(101, 14);
			this.TB_lat.Name = "TB_lat";
			this.TB_lat.Size = new System.Drawing.Size(106, 20);
			this.TB_lat.TabIndex = 0;
			this.TB_lat.TextChanged += new System.EventHandler(this.TB_lat_TextChanged);
			// 
			// LBL_lat
			// 
			this.LBL_lat.Location = new System.Drawing.Point(10, 15);
			this.LBL_lat.Name = "LBL_lat";
			this.LBL_lat.Size = new System.Drawing.Size(89, 20);
			this.LBL_lat.TabIndex = 4;
			this.LBL_lat.Text = "Latitude:";
			this.LBL_lat.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(220, 125);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// CoordsEnterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.tabControl1);
			this.Name = "CoordsEnterControl";
			this.Size = new System.Drawing.Size(220, 125);
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
