/*
 * Lets the user enter one geographic position on three tabs: Lat/Lon, UTM or SwissGrid. Edits on
 * the active tab call Recalculate, which parses only that tab's fields into the shared lati/longi
 * pair. Setting Position or switching tabs calls Refill, which turns that pair back into text for
 * the tabs. Writing a text box raises TextChanged, so the recalcing and refilling flags stop each
 * method from setting off the other. Position returns null until a parse succeeds or a value is
 * assigned.
 */
using System;
using System.Windows.Forms;
using GeoFramework;

namespace OverlayCalibrator
{
	/// <summary>
	/// Summary description for CoordsEnterControl.
	/// </summary>
	public partial class CoordsEnterControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.Label LBL_x;
		private System.Windows.Forms.TextBox TB_x;
		private System.Windows.Forms.TextBox TB_y;
		private System.Windows.Forms.Label LBL_y;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.ComboBox COB_utm_zoneletter;
		private System.Windows.Forms.ComboBox COB_utm_zone;
		private System.Windows.Forms.Label LBL_zone;
		private System.Windows.Forms.Label LBL_northing;
		private System.Windows.Forms.TextBox TB_northing;
		private System.Windows.Forms.TextBox TB_easting;
		private System.Windows.Forms.Label LBL_easting;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label LBL_lon;
		private System.Windows.Forms.TextBox TB_lon;
		private System.Windows.Forms.TextBox TB_lat;
		private System.Windows.Forms.Label LBL_lat;
		private System.Windows.Forms.TabControl tabControl1;

		/// <summary>
		/// The last coordinate that parsed or was assigned, shared by all three tabs; a failed
		/// parse resets both to Empty.
		/// </summary>
		private Latitude lati = Latitude.Empty;
		private Longitude longi = Longitude.Empty;
		private bool positionOk=false;
		/// <summary>
		/// Refill writes to text boxes whose TextChanged handlers call Recalculate; each method
		/// does nothing while either flag is set, so text written by Refill is never parsed back.
		/// </summary>
		private bool recalcing=false;
		private bool refilling=false;

		/// <summary>
		/// Constructor
		/// </summary>
		public CoordsEnterControl()
		{
			InitializeComponent();

			// Zone items are the strings "1" to "60", because Recalculate reads the selected item
			// with Int32.Parse and Refill selects an item by its string.
			for(int i = 1; i <= 60; i++)
				COB_utm_zone.Items.Add(""+i);
			COB_utm_zone.SelectedIndex = 0;

			COB_utm_zoneletter.Items.Add ("C");
			COB_utm_zoneletter.Items.Add ("D");
			COB_utm_zoneletter.Items.Add ("E");
			COB_utm_zoneletter.Items.Add ("F");
			COB_utm_zoneletter.Items.Add ("G");
			COB_utm_zoneletter.Items.Add ("H");
			COB_utm_zoneletter.Items.Add ("J");
			COB_utm_zoneletter.Items.Add ("K");
			COB_utm_zoneletter.Items.Add ("L");
			COB_utm_zoneletter.Items.Add ("M");
			COB_utm_zoneletter.Items.Add ("N");
			COB_utm_zoneletter.Items.Add ("P");
			COB_utm_zoneletter.Items.Add ("Q");
			COB_utm_zoneletter.Items.Add ("R");
			COB_utm_zoneletter.Items.Add ("S");
			COB_utm_zoneletter.Items.Add ("T");
			COB_utm_zoneletter.Items.Add ("U");
			COB_utm_zoneletter.Items.Add ("V");
			COB_utm_zoneletter.Items.Add ("W");
			COB_utm_zoneletter.Items.Add ("X");
			COB_utm_zoneletter.SelectedIndex=0;
		}

		/// <summary>
		/// Gets or sets coordinates in the form of a Position class.
		/// </summary>
		public Position Position
		{
			get
			{
                // Null until any entry has parsed, and again after the last entry failed to parse.
                if (!positionOk) return null;

				return new Position(this.lati,this.longi);
			}

			set
			{
				this.lati = value.Latitude;
				this.longi = value.Longitude;
				positionOk = true;
				// Rewrites all three tabs at once; the TextChanged events this raises are ignored
				// because refilling is set.
				this.Refill(true);
			}
		}

		/// <summary>
		/// recalculates the coordinates from what is entered in the textboxes
		/// </summary>
		private void Recalculate()
		{
			if(!recalcing && !refilling)
			{
				recalcing = true;
				
				try
				{
	
					// Only the selected tab is read, so the other tabs may show stale text until
					// Refill runs.
					if(this.tabControl1.SelectedIndex == 0)
					{
						if(TB_lat.Text.Trim().Length > 0 && TB_lon.Text.Trim().Length > 0)
						{
							try
							{
								// Tries a plain decimal such as "47.5" first; if double.Parse
								// throws, Latitude.Parse gets the text, and if that also throws,
								// the outer catch clears the position.
								this.lati = new Latitude(double.Parse(Core.ReplaceFloatPointChar(TB_lat.Text.Trim())));
							}
							catch(Exception)
							{
								this.lati = Latitude.Parse(Core.ReplaceFloatPointChar(TB_lat.Text.Trim()));
							}
							try
							{
								this.longi = new Longitude(double.Parse(Core.ReplaceFloatPointChar(TB_lon.Text.Trim())));
							}
							catch(Exception)
							{
								this.longi= Longitude.Parse(Core.ReplaceFloatPointChar(TB_lon.Text.Trim()));
							}
						}
						else
						{
							// A blank latitude or longitude box counts as invalid input.
							throw new FormatException();
						}
					}


					if(this.tabControl1.SelectedIndex == 1)
					{
						double x = double.Parse(Core.ReplaceFloatPointChar(TB_easting.Text.Trim()));
						double y = double.Parse(Core.ReplaceFloatPointChar(TB_northing.Text.Trim()));
						int zoneNumber = Int32.Parse((string)COB_utm_zone.SelectedItem);
						char zoneLetter = ((string)COB_utm_zoneletter.SelectedItem)[0];
						double dLat = -1;
						double dLong = -1;

						// Northing is passed before easting here.
						UTMSwiss.UTM2LL(y,x,zoneNumber,zoneLetter,ref dLat,ref dLong);
						this.lati = new Latitude(dLat);
						this.longi = new Longitude(dLong);
					}

					if(this.tabControl1.SelectedIndex == 2)
					{
						double x = double.Parse(Core.ReplaceFloatPointChar(TB_x.Text.Trim()));
						double y = double.Parse(Core.ReplaceFloatPointChar(TB_y.Text.Trim()));
						double dLat = -1;
						double dLong = -1;

						UTMSwiss.SwissGrid2LL (x,y,ref dLat,ref dLong);
						this.lati = new Latitude(dLat);
						this.longi = new Longitude(dLong);
					}

					// Reached only when the selected tab parsed and converted without an
					// exception.
					positionOk = true;
				}
				catch(Exception)
				{
					this.lati=Latitude.Empty;
					this.longi=Longitude.Empty;
					positionOk=false;
				}
				// Sits outside the try, so the flag is cleared after a failure too.
				recalcing = false;
			}
		}

		/// <summary>
		/// fills the textboxes according with the entered coordinates.
		/// </summary>
		/// <param name="all">true to fill the textboxes of all tabpages, false for the selected one only</param>
		private void Refill(bool all)
		{
			if(!refilling && !recalcing)
			{
				refilling = true;

				// latitude and longitude
				if(this.tabControl1.SelectedIndex == 0 || all)
				{
					TB_lat.Text = this.lati.ToString();
					TB_lon.Text = this.longi.ToString();
				}
				// UTM coordinates
				if(this.tabControl1.SelectedIndex == 1 || all)
				{
					double utmX=0;
					double utmY=0;
					Int32 utmZoneNumber=0;
					char utmZoneLetter='Z';
					
					// The zone number and letter come from the coordinate itself, not from the
					// combo boxes.
					UTMSwiss.LL2UTM(this.lati.DecimalDegrees,this.longi.DecimalDegrees,ref utmX,ref utmY,ref utmZoneNumber,ref utmZoneLetter);

					// utmX goes to the northing box and utmY to the easting box, each rounded to
					// whole units, so 5262345.6 shows as "5262346".
					TB_northing.Text = ""+Math.Round(utmX,0);
					TB_easting.Text = ""+Math.Round(utmY,0);
					COB_utm_zone.SelectedItem = ""+utmZoneNumber;
					COB_utm_zoneletter.SelectedItem = ""+utmZoneLetter;
				}
				if(this.tabControl1.SelectedIndex == 2 || all)
				{
					double x=0;
					double y=0;
					UTMSwiss.LL2SwissGrid(this.lati.DecimalDegrees,this.longi.DecimalDegrees,ref x,ref y);
					TB_x.Text= ""+Math.Round (x,0);
					TB_y.Text= ""+Math.Round (y,0);
				}


				refilling = false;
			}
		}

		// events:

		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the newly selected tab is refreshed from the stored coordinate.
			this.Refill(false);
		}

		private void TB_lat_TextChanged(object sender, System.EventArgs e)
		{
			// Every input handler below goes to Recalculate, which ignores the event while Refill
			// is writing.
			this.Recalculate();
		}

		private void TB_lon_TextChanged(object sender, System.EventArgs e)
		{
			this.Recalculate();
		}

		private void TB_easting_TextChanged(object sender, System.EventArgs e)
		{
			this.Recalculate();
		}

		private void TB_northing_TextChanged(object sender, System.EventArgs e)
		{
			this.Recalculate();
		}

		private void COB_utm_zone_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Recalculate();
		}

		private void COB_utm_zoneletter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.Recalculate();
		}

		private void TB_y_TextChanged(object sender, System.EventArgs e)
		{
			this.Recalculate();
		}

		private void TB_x_TextChanged(object sender, System.EventArgs e)
		{
			this.Recalculate();
		}
	}

}
