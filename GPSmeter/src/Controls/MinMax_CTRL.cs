/*
 * A user control that draws a header and three text values (max, min and bottom) into an
 * off-screen bitmap, then copies that bitmap to the screen in OnPaint. DatasetToShow picks one of
 * two layouts. In Live mode, a one-second timer reads MeasurementsManager.CurrentMeasurement,
 * formats altitude and speed values into the shared string fields and invalidates the control. In
 * Custom mode the tick changes nothing, so values arrive only through the Text, MaxText, MinText
 * and BottomText setters, each of which repaints. The bitmap is created only by the Resize
 * handler, and the timer runs only after an EnabledChanged event turns it on.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Threading; 
using System.Windows.Forms; 
using OpenNETCF.Windows.Forms;
using GPSmeter.Core;

#pragma warning disable 1591
namespace GPSmeter.Controls
{
    public class MinMax_CTRL : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// In Custom mode the timer tick leaves every displayed value untouched, so callers must
        /// supply them through the setters.
        /// </summary>
        private Mode myMode;
        /// <summary>
        /// Chooses both the drawing layout in OnPaint and which measurement values the Live tick
        /// loads.
        /// </summary>
        private Datasets myDatasetToShow;
        public enum Mode
        {
            Live,
            Custom
        }
        public enum Datasets
        {
            MinMax,
            Altitude
        }
        /// <summary>
        /// Off-screen bitmap matching the control's size. It stays null until the first Resize, and
        /// OnPaint draws nothing at all while it is null.
        /// </summary>
        private Image offi; 
        /// <summary>
        /// These four strings are written both by the public setters and directly by the timer
        /// tick. The tick then calls Invalidate once rather than going through each setter.
        /// </summary>
        private string header = "";
        private string max = "";
        private string min = "";
        private string bottomvalue = "";
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer myTimer;

        public MinMax_CTRL()
        {
            InitializeComponent();
        }

        public Mode MyMode
        {
            get { return myMode; }
            set { myMode = value; }
        }

        public Datasets DatasetToShow
        {
            get { return myDatasetToShow; }
            set { myDatasetToShow = value; }
        }

        /// <summary>
        /// All drawing goes to the bitmap first, then reaches the screen in one DrawImage. Each
        /// string is drawn twice: white at a one-pixel offset, then in ForeColor, which gives a
        /// light shadow.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (offi != null)
            {
                Graphics offGraphics = Graphics.FromImage(offi);
                Font f = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
                Font fb = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
                offGraphics.FillRectangle(new SolidBrush(BackColor), 0, 0, Width - 1, Height - 1);
                offGraphics.DrawRectangle(new Pen(ForeColor), 0, 0, Width, Height);
                offGraphics.DrawString(header.ToUpper(), fb, new SolidBrush(Color.White), 3, 2);
                offGraphics.DrawString(header.ToUpper(), fb, new SolidBrush(ForeColor), 2, 1);
                // MinMax layout: max sits at the upper left with an up arrow, and min sits at the
                // lower right with a down arrow. A divider runs at Height/2, and the bottom value
                // is centred under a line. Integer division sets the positions: at Width 200,
                // Width/8 is 25, Width/32 is 6 and Width/12 is 16, so the max text starts at x=31.
                if (myDatasetToShow == Datasets.MinMax)
                {
                    SizeF mf = offGraphics.MeasureString(max, fb);
                    offGraphics.DrawString(max, fb, new SolidBrush(Color.White), Width / 8 + Width / 32 + 1, (int)(Height / 2 - mf.Height) - 2 + 1);
                    offGraphics.DrawString(max, fb, new SolidBrush(ForeColor), Width / 8 + Width / 32, (int)(Height / 2 - mf.Height) - 2);
                    // The arrow is built from a bar across the top of the text height, a stem down
                    // to the midline and two slanted heads. With Width 200, the stem is at x=16
                    // and the heads end at x=10 and x=22, one third of the text height lower.
                    offGraphics.DrawLine(new Pen(ForeColor), Width / 32, (int)(Height / 2 - mf.Height), Width / 8, (int)(Height / 2 - mf.Height));
                    offGraphics.DrawLine(new Pen(ForeColor), Width / 12, (int)(Height / 2 - mf.Height), Width / 12, Height / 2);
                    offGraphics.DrawLine(new Pen(ForeColor), Width / 12, (int)(Height / 2 - mf.Height), Width / 12 - Width / 32, (int)(Height / 2 - mf.Height * 2 / 3));
                    offGraphics.DrawLine(new Pen(ForeColor), Width / 12, (int)(Height / 2 - mf.Height), Width / 12 + Width / 32, (int)(Height / 2 - mf.Height * 2 / 3));
                    mf = offGraphics.MeasureString(min, fb);
                    offGraphics.DrawString(min, fb, new SolidBrush(Color.White), Width - Width / 8 - (int)mf.Width - Width / 32 + 1, Height / 2 + 2 + 1);
                    offGraphics.DrawString(min, fb, new SolidBrush(ForeColor), Width - Width / 8 - (int)mf.Width - Width / 32, Height / 2 + 2);
                    // This mirrors the max arrow at the right edge, pointing down from the midline
                    // to below it.
                    offGraphics.DrawLine(new Pen(ForeColor), Width - Width / 32, (int)(Height / 2 + mf.Height), Width - Width / 8, (int)(Height / 2 + mf.Height));
                    offGraphics.DrawLine(new Pen(ForeColor), Width - Width / 12, (int)(Height / 2 + mf.Height), Width - Width / 12, Height / 2);
                    offGraphics.DrawLine(new Pen(ForeColor), Width - Width / 12, (int)(Height / 2 + mf.Height), Width - Width / 12 - Width / 32, (int)(Height / 2 + mf.Height * 2 / 3));
                    offGraphics.DrawLine(new Pen(ForeColor), Width - Width / 12, (int)(Height / 2 + mf.Height), Width - Width / 12 + Width / 32, (int)(Height / 2 + mf.Height * 2 / 3));
                    offGraphics.DrawLine(new Pen(ForeColor), Width - Width / 12, Height / 2, Width / 12, Height / 2);
                    mf = offGraphics.MeasureString(bottomvalue, f);
                    offGraphics.DrawString(bottomvalue, f, new SolidBrush(Color.White), (int)((Width - mf.Width) / 2) + 1, Height - mf.Height - 2 + 1);
                    offGraphics.DrawString(bottomvalue, f, new SolidBrush(ForeColor), (int)((Width - mf.Width) / 2), Height - mf.Height - 2);
                    // The separator sits just above the bottom text, so its height follows the
                    // measured font height.
                    offGraphics.DrawLine(new Pen(ForeColor), 0, (int)(Height - mf.Height - 2), Width - 1, (int)(Height - mf.Height - 2));
                }
                // Altitude layout: the bottom value is drawn large and centred above a line at
                // Height/2+2. Max is drawn at the left under that line, and min is right-aligned
                // at the bottom.
                if (myDatasetToShow == Datasets.Altitude)
                {
                    // The regular 8-point font is released before f is replaced, so the Dispose
                    // after DrawImage frees the 14-point font instead.
                    f.Dispose();
                    f = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
                    SizeF mf = offGraphics.MeasureString(bottomvalue, f);
                    offGraphics.DrawString(bottomvalue, f, new SolidBrush(Color.White), (int)(Width / 2 - mf.Width / 2) + 1, Height / 2 - mf.Height + 1);
                    offGraphics.DrawString(bottomvalue, f, new SolidBrush(ForeColor), (int)(Width / 2 - mf.Width / 2), Height / 2 - mf.Height);
                    offGraphics.DrawLine(new Pen(ForeColor), Width - Width / 12, Height / 2 + 2, Width / 12, Height / 2 + 2);
                    offGraphics.DrawString(max, fb, new SolidBrush(Color.White), Width / 12 + 1, Height / 2 + 4 + 1);
                    offGraphics.DrawString(max, fb, new SolidBrush(ForeColor), Width / 12, Height / 2 + 4);
                    mf = offGraphics.MeasureString(min, fb);
                    offGraphics.DrawString(min, fb, new SolidBrush(Color.White), Width - Width / 12 - (int)mf.Width + 1, (int)(Height - mf.Height - 2) + 1);
                    offGraphics.DrawString(min, fb, new SolidBrush(ForeColor), Width - Width / 12 - (int)mf.Width, (int)(Height - mf.Height - 2));
                }
                e.Graphics.DrawImage(offi, 0, 0);
                f.Dispose();
                f = null;
                fb.Dispose();
                fb = null;
                offGraphics.Dispose();
                offGraphics = null;
            }
            base.OnPaint(e);
        }
        /// <summary>
        /// Left empty so the background is never erased before the bitmap is drawn, which would
        /// show as flicker; the bitmap already fills the whole area.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // Do nothing..
        }
        /// <summary>
        /// Only a setter is overridden. It stores the header for OnPaint and repaints; reads still
        /// go to the base Text.
        /// </summary>
        public override string Text
        {
            set
            {
                header = value;
                Invalidate();
            }
        }
        public string MaxText
        {
            set
            {
                max = value;
                Invalidate();
            }
        }
        public string MinText
        {
            set
            {
                min = value;
                Invalidate();
            }
        }
        public string BottomText
        {
            set
            {
                bottomvalue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Runs every second and on enable. It does work only in Live mode. Any exception from
        /// translation, formatting or the measurement is swallowed, leaving the previous values on
        /// screen.
        /// </summary>
        private void myTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                if (myMode == Mode.Live)
                {
                    if (MeasurementsManager.CurrentMeasurement != null)
                    {
                        switch (myDatasetToShow)
                        {
                            case Datasets.MinMax:
                                Text = ConfigManager.myLanguageManager.Translate("Min/Max");
                                // The fields are assigned directly, so a single Invalidate after
                                // the switch repaints all three values at once.
                                max = MeasurementsManager.FormatLength(MeasurementsManager.CurrentMeasurement.MaximumAltitude, true, false);
                                min = MeasurementsManager.FormatLength(MeasurementsManager.CurrentMeasurement.MinimumAltitude, true, false);
                                bottomvalue = MeasurementsManager.FormatSpeed(MeasurementsManager.CurrentMeasurement.MaximumSpeed);
                                Invalidate();
                                break;
                            case Datasets.Altitude:
                                Text = ConfigManager.myLanguageManager.Translate("Altitude diff.");
                                // The gain value always gets a "+" prefix.
                                max = "+" + MeasurementsManager.FormatLength(MeasurementsManager.CurrentMeasurement.DistanceAltitudePOS, true, false);
                                min = MeasurementsManager.FormatLength(MeasurementsManager.CurrentMeasurement.DistanceAltitudeNEG, true, false);
                                // A minus sign is added only when the loss is exactly 0.00, so a
                                // zero loss reads "-0"-style. Any other value is shown exactly as
                                // FormatLength returns it.
                                if (MeasurementsManager.CurrentMeasurement.DistanceAltitudeNEG.Value == 0.00)
                                {
                                    min = "-" + min;
                                }
                                bottomvalue = MeasurementsManager.FormatLength(MeasurementsManager.CurrentMeasurement.DistanceAltitude, true, false);
                                Invalidate();
                                break;
                        }
                    }
                    else 
                    {
                        // With no current measurement, the header shows the translated "No data"
                        // and the values are cleared. The control is not invalidated again, so the
                        // Text setter's repaint shows the cleared fields.
                        Text = ConfigManager.myLanguageManager.Translate("No data");
                        min = "";
                        max = "";
                        bottomvalue = "";
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Enabling runs one tick at once, so fresh values appear without waiting a full interval.
        /// The timer then follows Enabled, stopping when the control is disabled.
        /// </summary>
        private void MinMax_CTRL_EnabledChanged(object sender, System.EventArgs e)
        {
            if (Enabled)
            {
                myTimer_Tick(null, EventArgs.Empty);
            }
            myTimer.Enabled = Enabled;
        }

        /// <summary>
        /// The bitmap is rebuilt at the new size and the old one is released. Until this runs at
        /// least once, OnPaint has nothing to draw on.
        /// </summary>
        private void MinMax_CTRL_Resize(object sender, System.EventArgs e)
        {
            if (offi != null)
            {
                offi.Dispose();
            }
            offi = new Bitmap(Width, Height);
        }

        /// <summary>
        /// myTimer is created without being added to components, so it has to be disposed
        /// separately here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            myTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The timer interval is 1000 ms, but the timer is left stopped; only the EnabledChanged
        /// handler starts it. The Resize handler is attached after Size is set, so that initial
        /// size does not create the bitmap.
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
            // MinMax_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "MinMax_CTRL";
            this.Size = new System.Drawing.Size(200, 130);
            this.Resize += new System.EventHandler(this.MinMax_CTRL_Resize);
            this.EnabledChanged += new System.EventHandler(this.MinMax_CTRL_EnabledChanged);
            this.ResumeLayout(false);

        }
    }
}
#pragma warning restore 1591
