/*
 * A Windows Forms control that draws the satellites reported by GPSinterface.Interpreter, either
 * as a sky plot (Circle) or as signal-strength columns above a summary strip (Bar). Every frame is
 * drawn into the off-screen bitmap offi, which Satellites_Resize creates and replaces to match the
 * control's size, and is then copied to the screen in one DrawImage call. The one-second timer
 * only invalidates the control, so each repaint reads the interpreter's current satellite list and
 * GPSinterface.CurrentBearing afresh. The timer follows the control's Enabled state through
 * EnabledChanged, and every property setter also invalidates so changes show at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using OpenNETCF.Win32;

using GeoFramework;
using GeoFramework.Gps;
using DorsaVia.GPS;

namespace GPSmeter.Controls
{
    /// <summary>
    /// To use the control just add it to the Windows.Forms.Form.
    /// There won't be any usefull data until you enable the
    /// used GPSinterface.
    /// </summary>
    public class Satellites : System.Windows.Forms.UserControl
    {
        #region modes
        /// <summary>
        /// Selects the layout OnPaint draws; each value is tested separately there, so any other
        /// value draws only the background and border.
        /// </summary>
        public enum Modes : int
        {
            Circle = 0,
            Bar = 1
        }

        /// <summary>
        /// The setter invalidates so the next paint uses the new layout; the default is Bar.
        /// </summary>
        public Modes Mode
        {
            get
            {
                return myMode;
            }
            set
            {
                myMode = value;
                this.Invalidate();
            }
        }
        #endregion

        #region northed
        /// <summary>
        /// Only PaintCircle reads this: when true the plot keeps north at the top (heading 0); when
        /// false it is rotated by the current bearing.
        /// </summary>
        public bool Northed
        {
            get
            {
                return northed;
            }
            set
            {
                northed = value;
                this.Invalidate();
            }
        }
        #endregion

        #region private stuff
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Drives the periodic repaint; its Enabled is copied from the control's Enabled in
        /// Satellites_EnabledChanged.
        /// </summary>
        private System.Windows.Forms.Timer myTimer;

        private Modes myMode = Modes.Bar;
        private bool northed = true;
        private bool border = true;
        private Color borderColor = Color.Black;
        #endregion

        #region constructor
        public Satellites()
        {
            InitializeComponent();
        }
        #endregion

        #region border
        /// <summary>
        /// When true, OnPaint draws a one-pixel outline at Width-1 by Height-1 after the chosen
        /// layout, so the outline lies on top of it.
        /// </summary>
        public bool Border
        {
            get
            {
                return border;
            }
            set
            {
                border = value;
                this.Invalidate();
            }
        }
        #endregion

        #region borderColor
        /// <summary>
        /// Besides the outer border, Bar mode uses this colour for the infobar outline and for each
        /// column's outline.
        /// </summary>
        public Color BorderColor
        {
            get
            {
                return borderColor;
            }
            set
            {
                borderColor = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Clean up any resources being used.
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region OnPaint
        /// <summary>
        /// Off-screen frame buffer, owned by this control and replaced on every Resize; it stays
        /// null until the first Resize with a non-zero size, and while it is null OnPaint draws
        /// nothing of its own.
        /// </summary>
        private Image offi = null;
        /// <summary>
        /// Clears the buffer to BackColor, draws the chosen layout and border into it, then copies
        /// it to the screen, so a partly drawn frame is never visible.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if(offi != null)
            {
                Graphics offg = Graphics.FromImage(offi);
                offg.Clear(this.BackColor);

                if (Mode == Modes.Bar)
                {
                    // The summary strip takes the bottom 15 pixels, or 30 on VGA screens; the
                    // columns get the rest. For a 240x200 control on a non-VGA screen: strip at
                    // y=185, height 15; columns in 0..185.
                    Rectangle InfobarRect = new Rectangle(
                        0,
                        this.Height - 15,
                        this.Width,
                        15
                        );
                    if (GraphicsManager.IsVGA)
                        InfobarRect = new Rectangle(
                            0,
                            this.Height - 30,
                            this.Width,
                            30
                        );

                    
                    //do some calculation here....
                    Rectangle barsrect = new Rectangle(
                        0,
                        0,
                        this.Width,
                        this.Height - InfobarRect.Height
                        );

                    // Columns are drawn first and the strip after, each in its own rectangle, so
                    // they do not overlap.
                    DrawBars(offg,barsrect);
                    DrawInfobar(offg,InfobarRect);
                }

                if (Mode == Modes.Circle)
                {
                    PaintCircle(offg, this.ClientRectangle);
                }

                // Drawn after the layout so that no layout drawing can cover the outline.
                if (Border)
                {
                    offg.DrawRectangle(new Pen(BorderColor), 0, 0, this.Width - 1, this.Height - 1);
                }

                // The Graphics is disposed after the copy, but the bitmap is kept and reused for
                // the next paint.
                e.Graphics.DrawImage(offi, 0, 0);
                offg.Dispose();
                offg = null;
            }

            base.OnPaint (e);
        }
        #endregion

        #region OnPaintBackground
        /// <summary>
        /// Left empty so the background is not erased separately before OnPaint; the buffer's Clear
        /// paints the whole area, which avoids a flash of background between frames.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //inorer this event alltogether
        }
        #endregion

        #region CalculateEndpoint
        /// <summary>
        /// Maps a compass bearing (0 = north, clockwise) to a point on the ellipse inscribed in
        /// clientrect, scaled by factor toward its centre. Subtracting 90 puts 0 at the top because
        /// screen y grows downward, and subtracting heading rotates the plot. Example, 200x200 at
        /// (0,0), heading 0, factor 1: degree 0 gives theta -90 degrees, so (100,0), the top;
        /// degree 90 gives theta 0, so (200,100), the right edge.
        /// </summary>
        private Point CalculateEndpoint(
            double degree,
            double factor,
            double heading,
            Rectangle clientrect
            )
        {
            degree -= 90;
            degree -= heading;
            double theta = degree / 180.0 * Math.PI;
            return new Point(
                (clientrect.X + clientrect.Width / 2) + (int)(Math.Cos(theta) * (clientrect.Width / 2) * factor),
                (clientrect.Y + clientrect.Height / 2) + (int)(Math.Sin(theta) * (clientrect.Height / 2) * factor)
                );
        }
        #endregion

        #region CalculateTextpositionDifference
        /// <summary>
        /// Returns the offset to subtract from a label's anchor so the text sits inward of it: the
        /// text box's centre plus half its size along the bearing. With text 10x14 and heading 0,
        /// north gives (5,0), so the label is centred horizontally with its top at the anchor; east
        /// gives (10,7), so its right edge is at the anchor and it is centred vertically.
        /// </summary>
        private Point CalculateTextpositionDifference(
            SizeF size,
            double degree,
            int heading
            )
        {
            Point center = new Point(
                (int)(size.Width / 2.0),
                (int)(size.Height / 2.0)
                );

            degree -= 90;
            degree -= heading;
            double theta = degree / 180.0 * Math.PI;
            return new Point(
                (int)(Math.Cos(theta) * (int)(size.Width / 2.0)) + center.X,
                (int)(Math.Sin(theta) * (int)(size.Height / 2.0)) + center.Y
                );
        }
        #endregion

        #region PaintCircle
        /// <summary>
        /// Draws the sky plot. The bearing is truncated to int, and values below 0 or above 360 are
        /// treated as 0, as is the case where Northed is set.
        /// </summary>
        private void PaintCircle(Graphics g, Rectangle clientrect)
        {
            //--- judge heading
            int heading = (int)GPSinterface.CurrentBearing;
            if ((heading < 0) || (heading > 360) || (this.Northed))
                heading = 0;

            Point center = new Point(
                clientrect.X + clientrect.Width / 2,
                clientrect.Y + clientrect.Height / 2);

            // Width and height are reduced by 2 so the 2-pixel rim pen stays inside the rectangle.
            g.FillEllipse(
                new SolidBrush(Color.FromArgb(150, 175, 175)),
                center.X - clientrect.Width / 2,
                center.Y - clientrect.Height / 2,
                clientrect.Width - 2,
                clientrect.Height - 2
                );

            g.DrawEllipse(
                new Pen(this.ForeColor, 2),
                center.X - clientrect.Width / 2,
                center.Y - clientrect.Height / 2,
                clientrect.Width - 2,
                clientrect.Height - 2
                );


            //--- Compass-Points
            for (int degree = 0; degree < 360; degree += 90)
            {
                // Each cardinal point gets a tick from the rim (factor 1.0) to 0.925, and its
                // label is anchored at 0.875 so it stays inside the tick.
                Point p = CalculateEndpoint(degree, 1.00, heading, clientrect);
                Point p2 = CalculateEndpoint(degree, 0.925, heading, clientrect);
                Point p3 = CalculateEndpoint(degree, 0.875, heading, clientrect);
                g.DrawLine(new Pen(this.ForeColor, 4), p.X, p.Y, p2.X, p2.Y);
                // A new font is created for each compass point and disposed at the end of that
                // iteration.
                Font txtFont1 = new Font(FontFamily.GenericMonospace, 11f, FontStyle.Regular);
				string text;
                switch (degree)
                {
                    case 0:
                        // The label is the first letter of the translated direction name,
                        // upper-cased; the loop only visits 0, 90, 180 and 270, so one of these
                        // four cases is taken each time.
                        text = GPSmeter.ConfigManager.myLanguageManager.Translate("North").Substring(0, 1).ToUpper();
                        break;
                    case 90:
                        text = GPSmeter.ConfigManager.myLanguageManager.Translate("East").Substring(0, 1).ToUpper();
                        break;
                    case 180:
                        text = GPSmeter.ConfigManager.myLanguageManager.Translate("South").Substring(0, 1).ToUpper();
                        break;
                    case 270:
                        text = GPSmeter.ConfigManager.myLanguageManager.Translate("West").Substring(0, 1).ToUpper();
                        break;
                    default:
                        text = degree + "";
                        break;
                }
                SizeF txtSize = g.MeasureString(text, txtFont1);
                Point txtPoint = CalculateTextpositionDifference(txtSize, degree, heading);
                g.DrawString(text, txtFont1, new SolidBrush(this.ForeColor), p3.X - txtPoint.X, p3.Y - txtPoint.Y);


                txtFont1.Dispose();
            }

            //--- Mittelpunkt
            g.FillEllipse(
                new SolidBrush(this.ForeColor),
                center.X - (int)(clientrect.Width * 0.05) / 2,
                center.Y - (int)(clientrect.Height * 0.05) / 2,
                (int)(clientrect.Width * 0.05),
                (int)(clientrect.Height * 0.05)
                );

            // Satellites are plotted only when an interpreter exists and its list is not empty.
            if ((GPSinterface.Interpreter != null) && (GPSinterface.Interpreter.Satellites.Count > 0))
            {
                // Each marker is 11% of the plot's width and height, so it scales with the
                // control.
                int boxWidth = (int)(clientrect.Width * 0.11f);
                int boxHeight = (int)(clientrect.Height * 0.11f);
                float max_font_size = 15;
                for (int i = 0; i < GPSinterface.Interpreter.Satellites.Count; i++)
                {
                    // Only fixed or tracked satellites at non-negative elevation get a marker; the
                    // rest are skipped.
                    if (GPSinterface.Interpreter.Satellites[i].IsFixed || GPSinterface.Interpreter.Satellites[i].IsTracked)
                    {
                        Elevation elevation = GPSinterface.Interpreter.Satellites[i].Elevation;
                        if (elevation.DecimalDegrees >= 0)
                        {
                            Font txtFont1 = new Font(FontFamily.GenericMonospace, max_font_size, FontStyle.Regular);
                            SizeF size1 = g.MeasureString(GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "", txtFont1);
                            // Starting at 15 points, the font shrinks one point at a time until
                            // the PRN text fits the marker in both directions, or until the size
                            // reaches 1.
                            while ((size1.Width > boxWidth || size1.Height > boxHeight) && txtFont1.Size > 1)
                            {
                                txtFont1 = new Font(FontFamily.GenericMonospace, (float)txtFont1.Size - 1, FontStyle.Regular);
                                size1 = g.MeasureString(GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "", txtFont1);
                            }
                            // The final font is one point below the first fitting size, but never
                            // below 1: if 12 fits, the text is drawn at 11.
                            if (txtFont1.Size <= 1)
                            {
                                txtFont1 = new Font(FontFamily.GenericMonospace, 1, FontStyle.Regular);
                            }
                            else
                            {
                                txtFont1 = new Font(FontFamily.GenericMonospace, (float)txtFont1.Size - 1, FontStyle.Regular);
                            }
                            // Elevation maps linearly onto the radius, 90° at the centre and 0° at
                            // the rim: 45° gives factor 0.5, halfway between the centre and the rim.
                            double factor = 1.0 - GPSinterface.Interpreter.Satellites[i].Elevation.DecimalDegrees / 90.0;

                            // Azimuth goes through the same rotation as the compass points, so
                            // markers turn with the plot when Northed is off.
                            Point center1 = CalculateEndpoint(
                                (double)GPSinterface.Interpreter.Satellites[i].Azimuth.DecimalDegrees,
                                factor,
                                heading,
                                clientrect
                            );

                            // Green marks a satellite used in the fix; light grey marks one that
                            // is only tracked.
                            Color box_color = Color.Green;
                            if (!GPSinterface.Interpreter.Satellites[i].IsFixed)
                                box_color = Color.LightGray;

                            g.FillEllipse(
                                new SolidBrush(box_color),
                                center1.X - boxWidth / 2,
                                center1.Y - boxHeight / 2,
                                boxWidth,
                                boxHeight
                            );

                            // Measured again with the final font so the text is centred in the
                            // marker.
                            size1 = g.MeasureString(GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "", txtFont1);
                            g.DrawString(
                                GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "",
                                txtFont1,
                                new SolidBrush(this.ForeColor),
                                center1.X - (int)(size1.Width / 2),
                                center1.Y - (int)(size1.Height / 2)
                            );

                            g.DrawEllipse(
                                new Pen(this.ForeColor),
                                center1.X - boxWidth / 2,
                                center1.Y - boxHeight / 2,
                                boxWidth,
                                boxHeight
                            );

                            txtFont1.Dispose();
                        }
                    }
                }
            }
        }
        #endregion

        #region DrawInfobar
        /// <summary>
        /// Fills the strip grey, outlines it, and writes found/tracked/fixed counts. The font
        /// starts at 15 and shrinks until the text fits or reaches 2 points, then drops one more
        /// point. The centring uses the size measured before that last step down.
        /// </summary>
        private void DrawInfobar(Graphics offg, Rectangle clientrect)
        {
            offg.FillRectangle(new SolidBrush(Color.Gray), clientrect.X, clientrect.Y, clientrect.Width - 1, clientrect.Height - 1);
            offg.DrawRectangle(new Pen(BorderColor), clientrect.X, clientrect.Y, clientrect.Width - 1, clientrect.Height - 1);

            if (GPSinterface.Interpreter != null)
            {
                Font txtFont1 = new Font(FontFamily.GenericMonospace, 15, FontStyle.Regular);
                string text = GPSinterface.Interpreter.Satellites.Count + " found / " + GPSinterface.Interpreter.Satellites.TrackedSatellites.Count + " tracked / " + GPSinterface.Interpreter.Satellites.FixedSatellites.Count + " fixed";
                SizeF size1 = offg.MeasureString(text, txtFont1);
                while ((size1.Width > clientrect.Width || size1.Height > clientrect.Height) && txtFont1.Size > 2)
                {
                    txtFont1 = new Font(FontFamily.GenericMonospace, (float)txtFont1.Size - 1, FontStyle.Regular);
                    size1 = offg.MeasureString(text, txtFont1);
                }
                txtFont1 = new Font(FontFamily.GenericMonospace, (float)txtFont1.Size - 1, FontStyle.Regular);
                offg.DrawString(text, txtFont1, new SolidBrush(this.ForeColor), clientrect.X + ((clientrect.Width / 2) - (size1.Width / 2)), clientrect.Y + ((clientrect.Height / 2) - (size1.Height / 2)));
            }
        }
        #endregion

        #region DrawBars
        /// <summary>
        /// Draws one column per satellite in the list, whatever its state, with column widths
        /// chosen so the row fits the rectangle.
        /// </summary>
        private void DrawBars(Graphics offg, Rectangle clientrect)
        {
            if ((GPSinterface.Interpreter != null) && (GPSinterface.Interpreter.Satellites.Count > 0))
            {
                // Spacing starts at 2; each column gets (Width - (n-1)*spacing)/n pixels,
                // truncated.
                int spacingpixels = 2;
                //preferred boxwidth
                int boxwidth = (int)(((clientrect.Width - ((GPSinterface.Interpreter.Satellites.Count - 1) * spacingpixels)) * (1f) / GPSinterface.Interpreter.Satellites.Count));

                //don't like big spaces so test for smaller spaces
                while ((spacingpixels < 7) && ((boxwidth * GPSinterface.Interpreter.Satellites.Count) + (spacingpixels * (GPSinterface.Interpreter.Satellites.Count - 1)) != (clientrect.Width - 1)))
                {
                    // Spacings 3 to 7 are tried until the columns and gaps add up to exactly
                    // Width-1. Example: Width 100, 4 satellites: spacing 2 gives 23 px columns (98
                    // in total), 3 gives 22 (97), 4 gives 22 (100), and 5 gives 21 (84+15=99),
                    // which matches, so the loop stops there.
                    spacingpixels++;
                    boxwidth = (int)(((clientrect.Width - ((GPSinterface.Interpreter.Satellites.Count - 1) * spacingpixels)) * (1f) / GPSinterface.Interpreter.Satellites.Count));
                }

                //do we need to decrease spacingpixels ?
                if (spacingpixels > 6)
                {
                    // When no spacing up to 7 gives an exact fit, the layout falls back to spacing
                    // 2 and its column width.
                    spacingpixels = 2;
                    boxwidth = (int)(((clientrect.Width - ((GPSinterface.Interpreter.Satellites.Count - 1) * spacingpixels)) * (1f) / GPSinterface.Interpreter.Satellites.Count));
                }

                // Bar heights are scaled against the full-signal value, so a satellite at full
                // signal fills its column.
                SignalToNoiseRatio max = SignalToNoiseRatio.FullSignal;
                int max_signal_strength = max.Value;
                float max_font_size = 15;
                //---Determine smallest font size to that all objects have the same
                for (int i = 0; i < GPSinterface.Interpreter.Satellites.Count; i++)
                {
                    // Each PRN is shrunk until its width fits a column or the font reaches 2
                    // points. max_font_size carries the smallest size found so far, so all labels
                    // share one size, and they are drawn one point below it.
                    Font txtFont1 = new Font(FontFamily.GenericMonospace, max_font_size, FontStyle.Regular);
                    SizeF size1 = offg.MeasureString(GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "", txtFont1);
                    while (size1.Width > boxwidth && txtFont1.Size > 2)
                    {
                        txtFont1 = new Font(FontFamily.GenericMonospace, (float)txtFont1.Size - 1, FontStyle.Regular);
                        size1 = offg.MeasureString(GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "", txtFont1);
                    }

                    if (txtFont1.Size < max_font_size)
                        max_font_size = (float)txtFont1.Size;
                }

                Font infoFont = new Font(FontFamily.GenericMonospace, max_font_size - 1, FontStyle.Regular);

                //now draw
                int curx = 0;
                for (int i = 0; i < GPSinterface.Interpreter.Satellites.Count; i++)
                {
                    SizeF size1 = offg.MeasureString(GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "", infoFont);

                    // Height is proportional to the signal: a ratio half of the full-signal value
                    // fills half the column, and any fraction of a pixel is truncated.
                    int barheight = (int)((clientrect.Height) * (GPSinterface.Interpreter.Satellites[i].SignalToNoiseRatio.Value) * (1f) / max_signal_strength);
                    // Satellites that are neither fixed nor tracked are filled with BackColor, so
                    // only their outline and number show.
                    Color BoxColor = this.BackColor;
                    if (GPSinterface.Interpreter.Satellites[i].IsFixed)
                        BoxColor = Color.Green;
                    else if (GPSinterface.Interpreter.Satellites[i].IsTracked)
                        BoxColor = Color.LightGray;

                    offg.FillRectangle(
                        new SolidBrush(BoxColor),
                        clientrect.X + curx,
                        clientrect.Y + clientrect.Height - barheight,
                        boxwidth,
                        barheight
                        );

                    // The outline spans the full column height whatever the signal, so empty
                    // columns stay visible.
                    offg.DrawRectangle(new Pen(BorderColor), clientrect.X + curx, clientrect.Y, boxwidth, clientrect.Height);

                    // The PRN is centred horizontally at the bottom of its column, over the bar.
                    offg.DrawString(GPSinterface.Interpreter.Satellites[i].PseudorandomNumber + "",
                        infoFont,
                        new SolidBrush(this.ForeColor),
                        clientrect.X + curx + ((boxwidth / 2) - (size1.Width / 2)),
                        clientrect.Y + clientrect.Height - size1.Height);

                    // The next column starts one column width plus the chosen spacing further
                    // right.
                    curx += boxwidth + spacingpixels;
                }
            }
        }
        #endregion

        #region Tick
        /// <summary>
        /// Each tick only invalidates; satellite data is read again during the repaint it causes.
        /// </summary>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Sets the timer to one second and hooks the Resize and EnabledChanged handlers that
        /// manage the buffer and the timer.
        /// </summary>
        private void InitializeComponent()
        {
            this.myTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
			
			//myTimer
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new EventHandler(myTimer_Tick);
			
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.Name = "Satellites";
			
			this.Resize += new System.EventHandler(Satellites_Resize);
			this.EnabledChanged += new System.EventHandler(this.Satellites_EnabledChanged);
			this.ResumeLayout(false);
        }
        #endregion

        #region Enabled
        /// <summary>
        /// Enabling or disabling the control starts or stops the periodic repaint.
        /// </summary>
        private void Satellites_EnabledChanged(object sender, EventArgs e)
        {
            this.myTimer.Enabled = this.Enabled;
        }
        #endregion

        #region Resize
        /// <summary>
        /// The old buffer is disposed before it is replaced, so only one bitmap is kept. If either
        /// dimension is zero the buffer becomes null, and OnPaint then skips its drawing.
        /// </summary>
        private void Satellites_Resize(object sender, EventArgs e)
        {
            if(offi != null)
                offi.Dispose();
            offi = (this.Width > 0 && this.Height > 0) ? new Bitmap(this.Width, this.Height) : null;
        }
        #endregion
    }
}
