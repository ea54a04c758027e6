/*
 * Tile that shows the area enclosed by the current measurement's markers as a large centred
 * number, with its unit beneath and a translated header above. A timer runs every five seconds,
 * and only while the control is enabled. On each tick it formats the area into value1 and value2
 * and invalidates; OnPaint then draws these strings into the off-screen bitmap offi and copies it
 * to the screen. The area is reformatted only when the measurement's point count or the configured
 * length unit changes, as tracked by oldcount and lu. Resizing rebuilds offi at the new size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GeoFramework;
using DorsaVia.GPS;
using DorsaVia;
using GPSmeter.Core;

namespace GPSmeter.Controls
{
    /// <summary>
    /// Area display tile; Mode selects whether it shows the marker area or stays blank.
    /// </summary>
    public class Area_CTRL : UserControl
    {
        #region Variables
        /// <summary>
        /// Snapshot of the length unit used for the last formatting, compared on each tick to
        /// detect a settings change.
        /// </summary>
        private ConfigManager.LenghtUnits lu = ConfigManager.LenghtUnit;
        
        private String value1 = "";
        private String value2 = "";

        /// <summary>
        /// Point count at the last formatting; -1 forces the next tick to reformat because it
        /// matches no non-negative count.
        /// </summary>
        private int oldcount = -1;

        public enum Modes
        {
           All = 0,
           Markers
        }

        private Modes myMode = Modes.All;

        private System.Drawing.Image offi = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer myTimer;

        #endregion

        #region Properties

        /// <summary>
        /// Setting the mode only stores it; the display changes on the next timer tick or when the
        /// control is enabled again.
        /// </summary>
        public Area_CTRL.Modes Mode
        {
            get { return myMode; }
            set { myMode = value;}
        }

        #endregion

        #region Constructor

        public Area_CTRL()
        {
            InitializeComponent();
        }

        #endregion

        #region Paint Events

        /// <summary>
        /// Draws only when offi exists; with a zero width or height there is no bitmap and only
        /// base.OnPaint runs.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (offi != null)
            {
                Graphics g = Graphics.FromImage(offi);
                Font littlefontBold = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Regular);
                Font headfont = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold);
                Font valuefont = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold);

                Color ForeColor = this.ForeColor;
                
                
                // Background
                g.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width - 1, this.Height - 1);

                // Frame
                g.DrawRectangle(new Pen(this.ForeColor), 0, 0, this.Width - 1, this.Height - 1);
                
                // Header
                g.DrawString(this.Text.ToUpper(), headfont, new SolidBrush(Color.White), 3, 2);
                // Each text is drawn twice: first in white, one pixel right and down, as a shadow,
                // then in ForeColor on top.
                g.DrawString(this.Text.ToUpper(), headfont, new SolidBrush(ForeColor), 2, 1);

                // Main value
                SizeF size = g.MeasureString(value1, valuefont);
                // Centres the value: for Width 120 and a text 60 wide, x is 30; for Height 80 and
                // a text 26 high, y is 40 - 13 - 2 = 25, plus 1 for the shadow.
                g.DrawString(value1, valuefont, new SolidBrush(Color.White), (int)((this.Width - size.Width) / 2) + 1, (this.Height) / 2 - (int)(size.Height) / 2 - 2 + 1);
                g.DrawString(value1, valuefont, new SolidBrush(ForeColor), (int)((this.Width - size.Width) / 2), (this.Height) / 2 - (int)(size.Height) / 2 - 2);

                // Unit
                size = g.MeasureString(value2, littlefontBold);
                // The unit sits 2 pixels above the bottom edge and is centred horizontally the
                // same way as the value.
                g.DrawString(value2, littlefontBold, new SolidBrush(Color.White), (int)((this.Width - size.Width) / 2) + 1, this.Height - size.Height - 2 + 1);
                g.DrawString(value2, littlefontBold, new SolidBrush(ForeColor), (int)((this.Width - size.Width) / 2), this.Height - size.Height - 2);

                // Close
                e.Graphics.DrawImage(offi, 0, 0);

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
        /// No background erase is done; OnPaint covers the whole control by copying offi.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // do not paint
        } 
        #endregion

        #region Events

        private void myTimer_Tick(object sender, System.EventArgs e)
        {
            // A unit change resets oldcount, so an unchanged point count still triggers
            // reformatting with the new unit.
            if (lu != ConfigManager.LenghtUnit) // in case of lenght settings were changed
            {
                oldcount = -1;
                lu = ConfigManager.LenghtUnit;
            }

            // Any exception thrown here is ignored; it also skips the Invalidate call, so the last
            // drawn values stay on screen until a later tick succeeds.
            try
            {
                if (myMode == Modes.Markers)
                {
                    this.Text = ConfigManager.myLanguageManager.Translate("Area (Markers)");
                    // Reformats only when a measurement is current and its Count differs from
                    // oldcount; otherwise value1 and value2 keep their last text.
                    if (MeasurementsManager.CurrentMeasurement != null && MeasurementsManager.CurrentMeasurement.Count != oldcount)
                    {
                        value1 = MeasurementsManager.FormatArea(MeasurementsManager.CurrentMeasurement.AreaMarkers, false, false);
                        value2 = MeasurementsManager.FormatArea_unitonly(MeasurementsManager.CurrentMeasurement.AreaMarkers,false);
                        oldcount = MeasurementsManager.CurrentMeasurement.Count;
                    }
                }
                else
                {
                    // Any mode other than Markers blanks both strings and resets oldcount, so
                    // switching back to Markers reformats on the next tick.
                    value1 = "";
                    value2 = "";
                    oldcount = -1;
                }

                 

                this.Invalidate();
                
            }
            catch (Exception)
            { }
        }

        private void Area_CTRL_EnabledChanged(object sender, EventArgs e)
        {
            // Enabling runs a tick at once, so values appear without waiting the five-second
            // interval; the timer then follows Enabled.
            if (this.Enabled) myTimer_Tick(null, EventArgs.Empty);
            myTimer.Enabled = this.Enabled;
        }

        private void Area_CTRL_Resize(object sender, EventArgs e)
        {
            // The old bitmap is disposed before it is replaced; offi stays null when either
            // dimension is zero, which OnPaint treats as nothing to draw.
            if (offi != null) offi.Dispose();
            offi = null;
            if (this.Width > 0 && this.Height > 0) offi = new Bitmap(this.Width, this.Height);
        }
 
        #endregion

        #region Designer Generated Code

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
            this.myTimer.Interval = 5000;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // Area_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "Area_CTRL";
            this.Resize += new System.EventHandler(this.Area_CTRL_Resize);
            this.EnabledChanged += new System.EventHandler(this.Area_CTRL_EnabledChanged);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
