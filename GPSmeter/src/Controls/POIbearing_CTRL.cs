/*
 * Tile that shows the bearing, distance or estimated time of arrival from the current GPS position
 * to the current waypoint, as chosen by MyMode. Every value is computed inside OnPaint from
 * GPSinterface and WaypointsManager. A one-second timer, running only while the control is
 * enabled, just invalidates to force a fresh paint. Drawing goes to the off-screen bitmap offi,
 * which is rebuilt on resize and then copied to the screen in one call. Without a current waypoint
 * or a 2D fix, the value shows as a dash.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using GeoFramework;
using GPSmeter.Core;

namespace GPSmeter.Controls
{
    /// <summary>
    /// Waypoint display tile; all the state it reads lives in WaypointsManager, GPSinterface and
    /// ConfigManager.
    /// </summary>
    public class POIbearing_CTRL : System.Windows.Forms.UserControl
    {
        public enum Modes
        {
            bearing = 0,
            distance,
            eta
        }

        private Modes myMode = Modes.bearing;
        private System.Drawing.Image offi = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer myTimer;

        public POIbearing_CTRL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the mode invalidates at once, so the new header and value appear without waiting
        /// for the timer.
        /// </summary>
        public Modes MyMode
        {
            get { return myMode; }
            set { myMode = value; this.Invalidate(); }
        }

        /// <summary>
        /// Draws only when offi exists, so a control with zero width or height paints nothing of
        /// its own.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (offi != null)
            {
                Graphics g = Graphics.FromImage(offi);

                // Background
                g.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width - 1, this.Height - 1);

                // Frame
                g.DrawRectangle(new Pen(this.ForeColor), 0, 0, this.Width - 1, this.Height - 1);


                

                // Actual value
                string value = "-";

                // Units (small under)
                string unit = "";

                // Name
                string name = "";

                // The defaults set above (value "-", empty unit and name) remain whenever no
                // branch assigns them or an exception interrupts this block; any exception is
                // ignored and the tile is still drawn.
                try
                {
                    if (myMode == Modes.bearing) 
                        name = ConfigManager.myLanguageManager.Translate("POI") + " " + ConfigManager.myLanguageManager.Translate("Bearing");
                   
                    if (myMode == Modes.distance)
                        name = ConfigManager.myLanguageManager.Translate("POI") + " " + ConfigManager.myLanguageManager.Translate("Distance");
            
                    if (myMode == Modes.eta)
                        name = ConfigManager.myLanguageManager.Translate("POI") + " " + ConfigManager.myLanguageManager.Translate("ETA");


                    // ONLY IF THERE IS VALID WAYPOINT AND VALID GPS POSITION
                    if (WaypointsManager.CurrentWaypoint != null && DorsaVia.GPS.GPSinterface.GotFix2D)
                    {
                        if (myMode == Modes.bearing)
                        {
                            // The bearing in decimal degrees is truncated toward zero, so 45.9
                            // becomes 45.
                            int bear = (int)(DorsaVia.GPS.GPSinterface.CurrentPosition.BearingTo(WaypointsManager.CurrentWaypoint.Position)).DecimalDegrees;
                            value = bear + "°";
                            // Pads to three digits: 7 becomes "007°", 45 becomes "045°", and 270
                            // stays "270°".
                            if (bear < 10)
                                value = "00" + bear + "°";
                            else
                                if (bear < 100)
                                    value = "0" + bear + "°";
                        }

                        if (myMode == Modes.distance)
                        {
                            // The distance number and its unit string come from two separate
                            // DistanceTo calls on the same positions; the unit is shown in square
                            // brackets beneath the number.
                            value = MeasurementsManager.FormatLength(DorsaVia.GPS.GPSinterface.CurrentPosition.DistanceTo(WaypointsManager.CurrentWaypoint.Position),false,false);
                            unit = "[" + MeasurementsManager.FormatLength_unitonly(DorsaVia.GPS.GPSinterface.CurrentPosition.DistanceTo(WaypointsManager.CurrentWaypoint.Position),false) + "]";
                        }

                        if (myMode == Modes.eta)
                        {
                            TimeSpan ts = WaypointsManager.CurrentWaypoint.Position.TimeTo(DorsaVia.GPS.GPSinterface.CurrentPosition, DorsaVia.GPS.GPSinterface.CurrentSpeed); 
                            // When GPSinterface reports no movement the span is forced to zero,
                            // and a zero span shows the translated word for stopped between
                            // dashes.
                            if (!DorsaVia.GPS.GPSinterface.IsMoving) ts = TimeSpan.Zero;
                            if (ts == TimeSpan.Zero)
                                value = "-" + ConfigManager.myLanguageManager.Translate("stopped") + "-";
                            else
                            {
                                // Builds HH:MM.SS with each part padded to two digits, so 1 h 5
                                // min 9 s gives "01:05.09".
                                value = "";
                                if (ts.Hours < 10)
                                    value += "0" + ts.Hours + ":";
                                else
                                    value += ts.Hours + ":";

                                if (ts.Minutes < 10)
                                    value += "0" + ts.Minutes + ".";
                                else
                                    value += ts.Minutes + ".";

                                if (ts.Seconds < 10)
                                    value += "0" + ts.Seconds;
                                else
                                    value += ts.Seconds;
                            }
                        }
                        
                    }
                }
                catch (Exception)
                { }               
               
                // Fonts are created on each paint and disposed after the bitmap is copied: 8 pt
                // bold for the header, 16 pt bold for the value and 12 pt regular for the unit.
                Font littlefontBold = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular);
                Font headfont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
                Font valuefont = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold);
                
                

                // The header, value and unit are each drawn twice: in white, offset by one pixel,
                // as a shadow, then in ForeColor.
                g.DrawString(name.ToUpper(), headfont, new SolidBrush(Color.White), 3, 2);
                g.DrawString(name.ToUpper(), headfont, new SolidBrush(this.ForeColor), 2, 1);
                SizeF size = g.MeasureString(value, valuefont);
                // Centres the value: Width 100 and a text width of 40 give x = 30; Height 60 and a
                // text height of 20 give y = 30 - 10 - 2 = 18.
                g.DrawString(value, valuefont, new SolidBrush(Color.White), (int)((this.Width - size.Width) / 2)+1, (this.Height) / 2 - (int)(size.Height) / 2 - 2 + 1);
                g.DrawString(value, valuefont, new SolidBrush(this.ForeColor), (int)((this.Width - size.Width) / 2), (this.Height) / 2 - (int)(size.Height) / 2 - 2);
                size = g.MeasureString(unit, littlefontBold);
                // The unit line sits 2 pixels above the bottom edge; an empty unit draws nothing
                // visible.
                g.DrawString(unit, littlefontBold, new SolidBrush(Color.White), (int)((this.Width - size.Width) / 2) +1, this.Height - size.Height - 2 + 1);
                g.DrawString(unit, littlefontBold, new SolidBrush(this.ForeColor), (int)((this.Width - size.Width) / 2), this.Height - size.Height - 2);
                

                // Close
                 e.Graphics.DrawImage(offi, 0, 0 );
                // dispose temporary cache
                littlefontBold.Dispose();
                littlefontBold = null;
                headfont.Dispose();
                headfont = null;
                valuefont.Dispose();
                valuefont = null;
                g.Dispose();
                g = null;
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// No background erase is done; OnPaint covers the control by copying offi.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // do not paint
        }

        /// <summary>
        /// The timer only requests a repaint; OnPaint re-reads the GPS and waypoint state each
        /// second.
        /// </summary>
        private void myTimer_Tick(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        private void POIbearing_CTRL_EnabledChanged(object sender, EventArgs e)
        {
            // The timer runs only while the control is enabled.
            myTimer.Enabled = this.Enabled;
        }

        private void POIbearing_CTRL_Resize(object sender, EventArgs e)
        {
            // The old bitmap is disposed before a new one of the current size is made; a zero
            // width or height leaves offi null.
            if (offi != null) offi.Dispose();
            offi = null;
            if (this.Width > 0 && this.Height > 0)
                offi = new Bitmap(this.Width, this.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            // POIbearing_CTRL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "POIbearing_CTRL";
            this.Resize += new System.EventHandler(this.POIbearing_CTRL_Resize);
            this.EnabledChanged += new System.EventHandler(this.POIbearing_CTRL_EnabledChanged);
            this.ResumeLayout(false);
        }
    }
}
