/*
 * Shows one GPS or measurement value as a large centred number, with a smaller line below it and a
 * caption at the top left. A one-second timer runs only while the control is enabled. On each tick
 * it reads the source chosen by MyMode: GPS speed or altitude, or the current measurement's route
 * length, beeline, perimeter or average speeds. It sets the caption and passes the value to the
 * Speed or Distance setter, which formats it into value1 and value2 for the configured units.
 * OnPaint draws the caption and both strings into an offscreen bitmap that Resize creates, then
 * copies that bitmap to the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GPSmeter.Core;
using GeoFramework.Gps.Nmea;

namespace GPSmeter.Controls
{
	public class SpeedDistanceDisplay_CTRL : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// In Custom mode no branch of the tick handler matches, so the caption and values stay as
        /// they were set from outside through Text, Speed and Distance.
        /// </summary>
        public enum Mode { CurrentSpeed, CurrentAltitude, AverageSpeedOverall, AverageSpeedMotion, RouteLength, Beeline, Custom, PerimeterMarkers};

        /// <summary>
        /// When true, the Distance setter puts "+" before values above zero; zero and negative
        /// values get no added sign.
        /// </summary>
        private bool showsign = false;

        /// <summary>
        /// Offscreen bitmap matching the control's size, recreated on each Resize. While it is
        /// null, OnPaint draws nothing of its own.
        /// </summary>
        private Image offi = null;
        private System.Windows.Forms.Timer myTimer;
        private System.ComponentModel.IContainer components;

        public Mode MyMode
        {
            get { return this.myMode; }
            set { this.myMode = value; }
        }

        /// <summary>
        /// value1 is the large centred text and value2 the small bottom line. Only the Speed and
        /// Distance setters write them, and OnPaint reads them.
        /// </summary>
        private string value1 = "";
        private string value2 = "";
        private Mode myMode = Mode.Custom;
        
        public SpeedDistanceDisplay_CTRL()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Paints the whole frame into offi and copies it to the screen in one DrawImage call.
        /// Fonts and the Graphics are created and disposed on every paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            
            if (offi != null)
            {
                Graphics g = Graphics.FromImage(offi);

                Font font = new Font(System.Drawing.FontFamily.GenericSansSerif, 12, FontStyle.Regular);
                Font labelf = new Font(System.Drawing.FontFamily.GenericSansSerif, 8, FontStyle.Bold);
                Font mainf = new Font(System.Drawing.FontFamily.GenericSansSerif, 16, FontStyle.Bold);

                Color maincolor = this.ForeColor;
            
                // Altitude is greyed without a 3D fix and current speed without a 2D fix; every
                // other mode always uses ForeColor.
                if ((myMode == Mode.CurrentAltitude) && !DorsaVia.GPS.GPSinterface.GotFix3D)
                    maincolor = System.Drawing.Color.LightGray;

                if ((myMode == Mode.CurrentSpeed) && !DorsaVia.GPS.GPSinterface.GotFix2D)
                    maincolor = System.Drawing.Color.LightGray;


                // This fill is the only background drawing, because OnPaintBackground does
                // nothing.
                g.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width - 1, this.Height - 1);
                g.DrawRectangle(new Pen(this.ForeColor), 0, 0, this.Width - 1, this.Height - 1);

                // Every text is drawn twice: first in white, one pixel right and down, as a
                // shadow, then in maincolor.
                g.DrawString(this.Text.ToUpper(), labelf, new SolidBrush(System.Drawing.Color.White), 3, 2);
                g.DrawString(this.Text.ToUpper(), labelf, new SolidBrush(maincolor), 2, 1);

                // Centring example: control 200x130 and text 60x26 gives x = (200-60)/2 = 70 and y
                // = 65-13-2 = 50, so the text sits slightly above centre.
                SizeF size = g.MeasureString(value1, mainf);

                

                g.DrawString(value1, mainf,
                  new SolidBrush(System.Drawing.Color.White),
                  (int)((this.Width - size.Width) / 2) + 1,
                  (int)(this.Height/2-size.Height/2)-2 + 1);
                
                
                g.DrawString(value1, mainf,
                    new SolidBrush(maincolor),
                    (int)((this.Width - size.Width) / 2),
                    (int)(this.Height/2-size.Height/2)-2);


                // The second line is centred horizontally and bottom-aligned, 2 px above the lower
                // edge.
                size = g.MeasureString(value2, font);

                g.DrawString(value2, font,
                  new SolidBrush(System.Drawing.Color.White),
                (int)((this.Width - size.Width) / 2) + 1,
                this.Height - size.Height - 2 + 1);

                g.DrawString(value2, font,
                    new SolidBrush(maincolor),
                    (int)((this.Width - size.Width) / 2), 
                    this.Height - size.Height - 2);

                e.Graphics.DrawImage(offi, 0, 0);
                
                font.Dispose();
                font = null;


                labelf.Dispose();
                labelf = null;

                mainf.Dispose();
                mainf = null;

                g.Dispose();
                g = null;
                
            }

            base.OnPaint (e);
        }

        /// <summary>
        /// Left empty so nothing erases the control before OnPaint; the bitmap copy covers the
        /// whole area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Write-only. Formats a distance for ConfigManager.LenghtUnit; if no case matches, value1
        /// and value2 keep their previous text.
        /// </summary>
        public GeoFramework.Distance Distance
        {
            set
            {
                switch (ConfigManager.LenghtUnit)
                {
                    case ConfigManager.LenghtUnits.metric:
                        // From one km upward the large text is whole kilometres and the small line
                        // the rest in metres, e.g. 2345 m gives "2 km" and "345 m".
                        if (value.ToMeters().Value >= 1000)
                        {
                            value1 = Math.Floor(value.ToKilometers().Value) + " km";
                            value2 = Math.Round(value.ToMeters().Value % 1000) + " m";
                        }
                        else
                        {
                            // Below one km the large text is the rounded number alone, e.g. 345.6
                            // m gives "346", and the small line names the unit.
                            value1 = Math.Round(value.ToMeters().Value).ToString();
                            value2 = ConfigManager.myLanguageManager.Translate("Meters") + " [m]";

                        }
                        break;

                    case ConfigManager.LenghtUnits.statute:
                        // 5280 ft make a statute mile, e.g. 6000 ft gives "1 mi" and "720 ft".
                        if (value.ToFeet().Value >= 5280)
                        {
                            value1 = Math.Floor(value.ToStatuteMiles().Value) + " mi";
                            value2 = Math.Round(value.ToFeet().Value % 5280) + " ft";

                        }
                        else
                        {
                            value1 = Math.Round(value.ToFeet().Value).ToString();
                            value2 = ConfigManager.myLanguageManager.Translate("Feet") + " [ft]";
                        }
                        break;

                    case ConfigManager.LenghtUnits.nautical:
                        // The nautical threshold and remainder are also counted in feet (6076 per
                        // mile), e.g. 7000 ft gives "1 nm" and "924 ft".
                        if (value.ToFeet().Value >= 6076)
                        {
                            value1 = Math.Floor(value.ToNauticalMiles().Value) + " nm";
                            value2 = Math.Round(value.ToFeet().Value % 6076) + " ft";

                        }
                        else
                        {
                            value1 = Math.Round(value.ToFeet().Value).ToString();
                            value2 = ConfigManager.myLanguageManager.Translate("Feet") + " [ft]";
                        }

                        break;


                }

                // The sign is added after formatting and tests the raw value in its own unit.
                if (showsign && (value.Value > 0))
                {
                    value1 = "+" + value1;
                }
            }
        }


        /// <summary>
        /// Write-only. Formats a speed as a bare number plus a bracketed unit label for
        /// ConfigManager.SpeedUnit.
        /// </summary>
        public GeoFramework.Speed Speed
        {
            set
            {
                // A zero speed shows "0" in the average modes and a translated stop word
                // otherwise. The unit line is cleared, and the method returns before the unit
                // switch.
                if (value.Value == 0)
                {
                    if (myMode == Mode.AverageSpeedMotion || myMode == Mode.AverageSpeedOverall)
                        value1 = "0"; 
                    else 
                        value1 = ConfigManager.myLanguageManager.Translate("STOP");
                    
                    value2 = "";
                    return;
                }

                value1 = GPSmeter.Core.MeasurementsManager.FormatSpeed_nounit(value);

                // An unlisted unit leaves value2 as it was before.
                switch (ConfigManager.SpeedUnit)
                {
                    case ConfigManager.SpeedUnits.FeetPerSecond:
                        value2 = "[ft/s]";
                        break;
                    case ConfigManager.SpeedUnits.KilometersPerHour:
                        value2 = "[km/h]";
                        break;
                    case ConfigManager.SpeedUnits.KilometersPerSecond:
                        value2 = "[km/s]";
                        break;
                    case ConfigManager.SpeedUnits.MetersPerSecond:
                        value2 = "[m/s]";
                        break;
                    case ConfigManager.SpeedUnits.StatuteMilesPerHour:
                        value2 = "[mph]";
                        break;
                    case ConfigManager.SpeedUnits.Knots:
                        value2 = "[kts]";
                        break;
                    case ConfigManager.SpeedUnits.MinutesPerKilometer:
                        value2 = "[/km]";
                        break;
                    case ConfigManager.SpeedUnits.MinutesPerMile:
                        value2 = "[/mi]";
                        break;
                }
            }
        }

        public bool ShowSign
        {
            get { return this.showsign; }
            set { this.showsign = value; }
        }



        /// <summary>
        /// Sets the caption for the mode, then the value, then requests a repaint. Any exception
        /// skips the rest, including Invalidate, so the last shown values remain.
        /// </summary>
        private void myTimer_Tick(object sender, System.EventArgs e)
        {
            try 
            {
                if (myMode == Mode.CurrentSpeed)
                    this.Text = ConfigManager.myLanguageManager.Translate("Speed");

                if (myMode ==  Mode.CurrentAltitude)
                    this.Text = ConfigManager.myLanguageManager.Translate("Altitude");

                if (myMode == Mode.AverageSpeedOverall)
                    this.Text = "Øv " + ConfigManager.myLanguageManager.Translate("overall");

                if (myMode == Mode.AverageSpeedMotion)
                    this.Text = "Øv " + ConfigManager.myLanguageManager.Translate("moving only");


                if (myMode == Mode.CurrentSpeed)
                    this.Speed = DorsaVia.GPS.GPSinterface.CurrentSpeed;

                if (myMode ==  Mode.CurrentAltitude)
                    Distance = DorsaVia.GPS.GPSinterface.CurrentAltitude;

                if (myMode == Mode.RouteLength)
                {
                    // With no current measurement, the distance modes show an empty distance.
                    if (MeasurementsManager.CurrentMeasurement != null)
                        Distance = MeasurementsManager.CurrentMeasurement.Distance;
                    else
                        Distance = GeoFramework.Distance.Empty;

                }

                if (myMode == Mode.PerimeterMarkers)
                {
                    this.Text = ConfigManager.myLanguageManager.Translate("Perimeter (Markers)");
                    if (MeasurementsManager.CurrentMeasurement != null)
                        Distance = MeasurementsManager.CurrentMeasurement.PerimeterMarkers;
                    else
                        Distance = GeoFramework.Distance.Empty;

                }

                if (myMode == Mode.Beeline)
                {
                    this.Text = ConfigManager.myLanguageManager.Translate("Beeline");
                    // The suffix follows the ground-route setting: [2D] when it is on, [3D]
                    // otherwise.
                    if (ConfigManager.showgndroutes)
                        this.Text += " [2D]";
                    else
                        this.Text += " [3D]";

                }
                
                if (myMode == Mode.RouteLength)
                {
                    this.Text = ConfigManager.myLanguageManager.Translate("Route length");
                    if (ConfigManager.showgndroutes)
                        this.Text += " [2D]";
                    else
                        this.Text += " [3D]";

                }


                if (myMode ==  Mode.Beeline)
                {
                    if (MeasurementsManager.CurrentMeasurement != null)
                        Distance = MeasurementsManager.CurrentMeasurement.BeelineDistance;
                    else
                        Distance = GeoFramework.Distance.Empty;
                }

                // With no current measurement, the average-speed modes keep their previous value.
                if (myMode == Mode.AverageSpeedOverall)
                    if (MeasurementsManager.CurrentMeasurement != null)
                        this.Speed = MeasurementsManager.CurrentMeasurement.AverageSpeedOverall;

                if (myMode == Mode.AverageSpeedMotion)
                    if (MeasurementsManager.CurrentMeasurement != null)
                        this.Speed = MeasurementsManager.CurrentMeasurement.AverageSpeedMotion;

                this.Invalidate();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Enabling the control runs one tick at once, so values appear without waiting a second.
        /// The timer then runs only while the control is enabled.
        /// </summary>
        private void SpeedDistanceDisplay_CTRL_EnabledChanged(object sender, System.EventArgs e)
        {
            if (this.Enabled)
                myTimer_Tick(null, new EventArgs());
            myTimer.Enabled = this.Enabled;
        }

        private void SpeedDistanceDisplay_CTRL_Resize(object sender, System.EventArgs e)
        {
            // The old bitmap is disposed before it is replaced, so only one bitmap is held at a
            // time.
            if (offi != null)
                offi.Dispose();

            offi = new Bitmap(this.Width,this.Height);
            
        }

		/// <summary> 
		/// Clean up any resources being used.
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
            myTimer.Dispose();
			base.Dispose( disposing );
		}

		#region Designer generated code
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
            // SpeedDistanceDisplay_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "SpeedDistanceDisplay_CTRL";
            this.Size = new System.Drawing.Size(200, 130);
            this.Resize += new System.EventHandler(this.SpeedDistanceDisplay_CTRL_Resize);
            this.EnabledChanged += new System.EventHandler(this.SpeedDistanceDisplay_CTRL_EnabledChanged);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
