/*
 * Draws a compass dial that turns with the heading, shows a heading readout and can add an arrow
 * and a name label pointing to a waypoint. Drawing goes into an offscreen bitmap that the Resize
 * handler recreates at the control's size, and OnPaint fills it and copies it to the screen.
 * Heading, bearing, waypoint name, distance and ETA live in fields that the public Set methods
 * write or, in Live mode, the timer tick reads from GPSinterface and WaypointsManager. OnPaint
 * works out the dial size and center, then PaintCircle draws every part through CalculateEndpoint,
 * which rotates each angle by the heading so the heading sits at the top. A click toggles a zoomed
 * layout, and the timer is switched on and off with the control's Enabled state.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GPSmeter.Core;
using DorsaVia.GPS;
using DorsaVia;
using GeoFramework;

namespace GPSmeter.Controls
{
	public class Compass_CTRL : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer myTimer;

		/// <summary>
		/// In Live the timer overwrites heading and waypoint values from the GPS on each tick; in
		/// Custom the tick does nothing and only the Set methods change them.
		/// </summary>
		public enum Mode
		{
			Live = 0,
			Custom = 1
		}

		private Mode myMode = Mode.Live;
		private bool border = true;
		private bool arrow = true;
		private bool circle = true;
		private Color circlecolor = Color.FromArgb(150,175,175);
		private Color bordercolor = Color.Black;
		private Color arrowcolor = Color.FromArgb(200,100,50);
		private bool showWaypoint = true;

		[DefaultValue(false)]
		private bool showzoomed = false;

		/// <summary>
		/// The waypoint label is drawn only while this is non-empty; the tick empties it when no
		/// waypoint is active.
		/// </summary>
		private string distance = "";
		private TimeSpan etaTS = TimeSpan.Zero;
		/// <summary>
		/// Degrees kept within 0 to 360 by SetHeading and the tick, with a reset to 0 in OnPaint as
		/// a fallback.
		/// </summary>
		private int heading = 0;
		/// <summary>
		/// The tick sets -1 when there is no waypoint, and the arrow is drawn only for values above
		/// 0 up to 360.
		/// </summary>
		private int bearing = 0;
		private string wptname = "";

		/// <summary>
		/// The dial diameters and center are recomputed on every paint and read by PaintCircle and
		/// both Calculate helpers.
		/// </summary>
		private int circleheight;
		private int circlewidth;

		private Point center;

		private Font myfont;
		private Font myfont_bold;

		/// <summary>
		/// Null until a resize gives a non-empty size.
		/// </summary>
		private Image offi = null;

		public Compass_CTRL()
		{
			InitializeComponent();
		}

		public Mode MyMode
		{
			set { myMode = value; }
			get { return myMode; }
		}

		public bool Zoomed
		{
			// Only this setter repaints; the other appearance properties show on the next repaint.
			set { showzoomed = value; Invalidate(); }
			get { return showzoomed; }
		}

		[DefaultValue(true)]
		public bool Border
		{
			set { this.border = value; }
			get { return this.border; }
		}

		[DefaultValue(true)]
		public bool Arrow
		{
			set { this.arrow = value; }
			get { return this.arrow; }
		}

		[DefaultValue(true)]
		public bool Circle
		{
			set { this.circle = value; }
			get { return this.circle; }
		}

		public Color CircleColor
		{
			set { this.circlecolor = value; }
			get { return this.circlecolor; }
		}

		public Color BorderColor
		{
			set { this.bordercolor = value; }
			get { return this.bordercolor; }
		}

		public Color ArrowColor
		{
			set { this.arrowcolor = value; }
			get { return this.arrowcolor; }
		}

		public bool ShowWaypoint
		{
			set { this.showWaypoint = value; }
			get { return this.showWaypoint; }
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// Only Resize creates the bitmap, so before the first non-empty resize nothing is
			// drawn.
			if (offi == null)
			{
				return;
			}

			myfont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
			myfont_bold = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);

			Graphics g = Graphics.FromImage(offi);
			g.Clear(BackColor);

			// Calculate circle size
			circleheight = (int)(Height * 0.95);
			// In normal mode the dial is 95% of the control height, centered in the client area.
			center = new Point(ClientRectangle.Width / 2, ClientRectangle.Height / 2);

			if (showzoomed == true)
			{
				myfont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
				myfont_bold = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
				// The zoomed dial is 1.4 times the width: Width 200 gives diameter 280 and center
				// (100, 160), so the top edge sits at 20 (5% of width) and the dial extends past
				// both sides.
				circleheight = (int)(Width * 1.4);
				center = new Point(Width / 2, circleheight / 2 + (int)(Width * 0.05));
			}

			circlewidth = circleheight;

			PaintCircle(g);

			if (border == true)
			{
				Color color = ForeColor;

				Font myfont_bold_new = myfont_bold;
				if (Zoomed == true)
				{
					myfont_bold_new = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold);
				}

				// In Live mode without a 2D fix the heading text is greyed out.
				if ( (myMode == Mode.Live)&&(GPSinterface.GotFix2D == false) )
				{
					color = Color.LightGray;
				}

				// draw top bar
				if ((heading < 0) || (heading > 360))
				{
					heading = 0;
				}
				string headingString = heading + "°";

				// Pads to three digits: 7 gives "007°", 45 gives "045°", 123 stays "123°".
				if (heading < 10)
				{
					headingString = "00" + heading + "°";
				}
				else if (heading < 100)
				{
					headingString = "0" + heading + "°";
				}

				SizeF size = g.MeasureString(headingString, myfont_bold_new);

				// When zoomed, the box sits at a third of the height, and a white copy of the text
				// one pixel down and right acts as a shadow.
				if (Zoomed == true)
				{
					g.FillRectangle(
						new SolidBrush(BackColor),
						center.X - ((int)(size.Width * 1.2) / 2),
						Height / 3,
						(int)(size.Width * 1.2),
						(int)(size.Height * 1.2)
						);

					g.DrawRectangle(
						new Pen(BorderColor),
						center.X - ((int)(size.Width * 1.2) / 2),
						Height / 3,
						(int)(size.Width * 1.2),
						(int)(size.Height * 1.2)
						);

					g.DrawString(
						headingString,
						myfont_bold_new,
						new SolidBrush(Color.White),
						center.X - (int)(size.Width / 2) + 1,
						Height / 3 + 1
						);

					g.DrawString(
						headingString,
						myfont_bold_new,
						new SolidBrush(color),
						center.X - (int)(size.Width / 2),
						Height / 3
						);

					// These fonts replace the dial fonts after PaintCircle has used them, and
					// serve the waypoint label below.
					myfont = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Regular);
					myfont_bold = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold);
				}
				else
				{
					// The box is centered halfway between the dial center and its top edge, at
					// center.Y minus a quarter of the diameter.
					g.FillRectangle(
						new SolidBrush(BackColor),
						center.X - ((int)(size.Width * 1.2) / 2),
						center.Y - circleheight / 2 / 2 - (int)(size.Height * 1.2) / 2,
						(int)(size.Width * 1.2),
						(int)(size.Height * 1.2)
						);

					g.DrawRectangle(
						new Pen(BorderColor),
						center.X - ((int)(size.Width * 1.2) / 2),
						center.Y - circleheight / 2 / 2 - (int)(size.Height * 1.2) / 2,
						(int)(size.Width * 1.2),
						(int)(size.Height * 1.2)
						);

					g.DrawString(
						headingString,
						myfont_bold_new,
						new SolidBrush(color),
						center.X - (int)(size.Width / 2),
						center.Y - circleheight / 2 / 2 - (int)(size.Height / 2)
						);

					myfont = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Regular);
					myfont_bold = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);
				}
				// myfont_bold has already been replaced, so this releases either the 14 pt font or
				// the bold font the dial labels used.
				myfont_bold_new.Dispose();

				//
				// Waypoint Info
				//
				if ((showWaypoint == true) && (distance.Length > 0))
				{
						// A blank name falls back to the translated word, and names over 28
						// characters become 25 plus "...". The result is then padded with one
						// space on each side.
						string wptStr = wptname.Trim();
						if (wptStr.Length == 0)
						{
							wptStr = ConfigManager.myLanguageManager.Translate("Waypoint");
						}

						if (wptStr.Length > 28)
						{
							wptStr = wptStr.Substring(0, 25) + "...";
						}

						wptStr = " " + wptStr + " ";

						size = g.MeasureString(wptStr, myfont_bold);

						// The label is centered on the bottom edge, and its box is sized from the
						// measured padded text.
						g.FillRectangle(
							new SolidBrush(BackColor),
							(int)(Width - size.Width) / 2,
							(int)(Height - size.Height),
							(int)size.Width,
							(int)size.Height
							);
						g.DrawRectangle(
							new Pen(BorderColor),
							(int)(Width - size.Width) / 2,
							(int)(Height - size.Height),
							(int)size.Width,
							(int)size.Height
							);
						g.DrawString(wptStr, myfont_bold, new SolidBrush(ArrowColor), (int)(Width - size.Width) / 2, (int)(Height - size.Height));
				}

				// draw main border
				g.DrawRectangle(new Pen(BorderColor), 0, 0, Width - 1, Height - 1);
			}

			// Everything above went into the bitmap; the screen is touched only here.
			e.Graphics.DrawImage(offi, 0, 0);

			// The fonts are released after each paint and created again on the next one.
			myfont.Dispose();
			myfont = null;
			myfont_bold.Dispose();
			myfont_bold = null;

			g.Dispose();
			g = null;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// prevent flickering
		}

		/// <summary>
		/// Draws back to front: disc and outline, north and south needles, scale, heading marker
		/// and waypoint arrow, then the center dot over the needles and arrow.
		/// </summary>
		private void PaintCircle(Graphics g)
		{
			int smallStep = 10;
			int bigStep = 30;
			Point point, point1, point2, point3;
			// The scale loop starts at heading minus 90, wrapped into 0 to 359; heading 30 gives k
			// 300. The loop visits all 360 degrees once, so the start only changes drawing order.
			int k = heading - 90;

			if (k < 0)
			{
				k += 360;
			}

			if (circle == true)
			{
				//
				// Draw Compass Body
				//
				g.FillEllipse(
					new SolidBrush(CircleColor), 
					center.X - (circlewidth / 2), 
					center.Y - (circleheight / 2), 
					circlewidth, 
					circleheight);
				g.DrawEllipse(new Pen(ForeColor, 2),
					center.X - (circlewidth / 2), 
					center.Y - (circleheight / 2), 
					circlewidth, 
					circleheight);

				// calculate arrow
				Point[] v;
				v = new Point[3];
				// The needles use absolute degrees 0 and 180, so the heading rotation in
				// CalculateEndpoint keeps green pointing north and red south. Both share a base at
				// 10% of the radius, at 90 and 270.
				v[0] = CalculateEndpoint(0, 0.75);
				v[1] = CalculateEndpoint(270, 0.1);
				v[2] = CalculateEndpoint(90, 0.1);

				g.FillPolygon(new SolidBrush(Color.Green), v);
				g.DrawPolygon(new Pen(ForeColor), v);

				v[0] = CalculateEndpoint(180, 0.75);

				g.FillPolygon(new SolidBrush(Color.Red), v);
				g.DrawPolygon(new Pen(ForeColor), v);

				//
				// Draw Compass Scale
				//
				int iSteps = 360;
				for (int i = 0; i < iSteps; i++)
				{
					// Wraps into 0 to 359, e.g. k 300 and i 100 give 40.
					int step = k + i;

					if (step > 359)
					{
						step -= 360;
					}

					// calculate points
					point = CalculateEndpoint(step, 1);
					point1 = CalculateEndpoint(step, 0.95);
					point2 = CalculateEndpoint(step, 0.925);
					point3 = CalculateEndpoint(step, 0.875);

					// draw lines
					// thick
					if (step % bigStep == 0)
					{
						// Multiples of 30 get a tick from the rim to 92.5% of the radius: 4 pixels
						// wide at the cardinal points and 2 elsewhere. Other multiples of 10 get a
						// thin tick to 95%.
						if ((step == 0) || (step == 90) || (step == 180) || (step == 270))
						{
							g.DrawLine(new Pen(ForeColor, 4), point.X, point.Y, point2.X, point2.Y);
						}
						else
						{
							g.DrawLine(new Pen(ForeColor, 2), point.X, point.Y, point2.X, point2.Y);
						}

						// print number
						string str;
						Font labelFont = myfont;
						switch (step)
						{
							case 0:
								// Cardinal points show the upper-cased first letter of the
								// translated name in bold; other 30-degree marks show the number.
								str = ConfigManager.myLanguageManager.Translate("North").Substring(0,1).ToUpper();
								labelFont = myfont_bold;
								break;

							case 90:
								str = ConfigManager.myLanguageManager.Translate("East").Substring(0,1).ToUpper();
								labelFont = myfont_bold;
								break;

							case 180:
								str = ConfigManager.myLanguageManager.Translate("South").Substring(0,1).ToUpper();
								labelFont = myfont_bold;
								break;

							case 270:
								str = ConfigManager.myLanguageManager.Translate("West").Substring(0,1).ToUpper();
								labelFont = myfont_bold;
								break;

							default:
								str = step.ToString();
								break;
						}

						SizeF size = g.MeasureString(str, labelFont);
						// The text's top-left corner is point3 minus this offset, which keeps the
						// label just inside the 87.5% radius.
						Point diff = CalculateTextpositionDifference(size, step);

						// calculate new position
						g.DrawString(str, labelFont, new SolidBrush(ForeColor), point3.X - diff.X, point3.Y - diff.Y);
					}
					// thin
					else if (step % smallStep == 0)
					{
						g.DrawLine(new Pen(ForeColor), point.X, point.Y, point1.X, point1.Y);
					}
				}

				// create direction arrow
				v = new Point[12];
				// The tip is at 90% radius at the heading, which maps to the top, and 11 rim
				// points run from heading-5 to heading+5, forming a 10-degree wedge. Wrapping past
				// 360 changes nothing, since cos and sin are periodic.
				v[0] = CalculateEndpoint(heading, 0.9);
				for (int i=0; i<=10; i++)
				{
					if (heading-5+i > 360)
					{
						v[1+i] = CalculateEndpoint(heading-5+i-360, 1);
					}
					else
					{
						v[1+i] = CalculateEndpoint(heading-5+i, 1);
					}
				}
				g.FillPolygon(new SolidBrush(ForeColor), v);

			}

			//
			// Draw Waypoint Arrow
			//
			if ((Arrow == true) && (showWaypoint == true) && (bearing > 0) && (bearing <= 360))
			{
				int iPPs = 32;
				Point[] points = new Point[iPPs];
				// The tip is at 90% radius toward the bearing, and a 30-degree arc at the same
				// radius runs from bearing+165 to bearing+195. The arrow therefore spans the dial,
				// with its base opposite the tip.
				points[0] = CalculateEndpoint(bearing, 0.9);
				for (int i=0; i<=30; i++)
				{
					if (bearing + 165 + i > 360)
					{
						points[1+i] = CalculateEndpoint(bearing + 165 + i -360, 0.9);
					}
					else
					{
						points[1+i] = CalculateEndpoint(bearing + 165 + i, 0.9);
					}
				}
				g.FillPolygon(new SolidBrush(ArrowColor), points);
				g.DrawPolygon(new Pen(ForeColor), points);
			}

			// Drawn last so the dot, 10% of the diameter, covers where the needles and arrow meet.
			if (circle == true)
			{
				//
				// Draw Compass Center
				//
				g.FillEllipse(
					new SolidBrush(ForeColor), 
					center.X - (int)(circlewidth * 0.1) / 2, 
					center.Y - (int)(circleheight * 0.1) / 2, 
					(int)(circlewidth * 0.1), 
					(int)(circleheight * 0.1));
			}
		}

		/// <summary>
		/// Maps a compass degree and a fraction of the radius to a pixel. Subtracting 90 puts 0 at
		/// the top (screen y grows downward), and subtracting heading turns the dial. With heading
		/// 90, degree 90 becomes -90, at the top, and degree 0 becomes -180, at the left.
		/// </summary>
		private Point CalculateEndpoint(double degree, double factor)
		{
			degree -= 90;
			degree -= heading;
			double rad = (degree / 180.0 * System.Math.PI);

			return new Point(
				(int)(System.Math.Cos(rad) * (circlewidth / 2) * factor) + center.X,
				(int)(System.Math.Sin(rad) * (circleheight / 2) * factor) + center.Y
				);
		}

		/// <summary>
		/// The offset is (w/2, 0) at the top of the dial, so text hangs centered below the point.
		/// At the right edge it is (w, h/2), so text ends at the point. The label always lies
		/// inward of point3.
		/// </summary>
		private Point CalculateTextpositionDifference(SizeF size, double degree)
		{
			Point wh = new Point((int)size.Width / 2, (int)size.Height / 2);

			degree -= 90;
			degree -= heading;
			double rad = (degree / 180.0 * System.Math.PI);

			return new Point(
				(int)(System.Math.Cos(rad) * ((size.Width / 2))) + wh.X,
				(int)(System.Math.Sin(rad) * ((size.Height / 2))) + wh.Y);
		}

		public void SetWaypointName(string wpt)
		{
			wptname = wpt;
			Invalidate();
		}

		/// <summary>
		/// Values outside 0 to 360 are ignored; in Live mode the next tick overwrites whatever is
		/// set here.
		/// </summary>
		public void SetHeading(int deg)
		{
			if ((deg >= 0) && (deg <= 360))
			{
				heading = deg;
				Invalidate();
			}
		}

		public void SetBearing(int deg)
		{
			if ((deg >= 0) && (deg <= 360))
			{
				bearing = deg;
				Invalidate();
			}
		}

		public void SetDistance(string ds)
		{
			distance = ds;
			Invalidate();
		}

		public void SetETA(TimeSpan eta)
		{
			etaTS = eta;
			Invalidate();
		}

		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			// Any exception keeps the earlier values and skips the repaint.
			try
			{
				// Heading is truncated to whole degrees.
				if ((myMode == Mode.Live) && (GPSinterface.CurrentBearing >= 0) && (GPSinterface.CurrentBearing <= 360))
				{
					heading = (int)GPSinterface.CurrentBearing;

					if ((WaypointsManager.CurrentWaypoint != null) && (showWaypoint == true) && (GPSinterface.CurrentPosition3D != null))
					{
						Waypoint wpt = WaypointsManager.CurrentWaypoint;
						wptname = wpt.Name;

						//
						// ETA
						//
						TimeSpan ts = TimeSpan.Zero;

						//
						// Calculated remaining time
						//
						if (GPSinterface.CurrentSpeed.Value > 0)
						{
							// ETA is computed only at positive speed; otherwise it stays zero.
							ts = wpt.Position3D.TimeTo(GPSinterface.CurrentPosition3D, GPSinterface.CurrentSpeed);
						}

						Position3D point = wpt.Position3D;

						Distance dist = GPSinterface.CurrentPosition3D.DistanceTo(point);
						Azimuth deg = GPSinterface.CurrentPosition3D.BearingTo(point);
						bearing = (int)deg.DecimalDegrees;

						//
						// Distance
						//
						distance = MeasurementsManager.FormatLength(dist, true, false);

						etaTS = ts;
					}
					else
					{
						// -1 hides the arrow, and an empty distance hides the label.
						bearing = -1;
						distance = "";
						etaTS = TimeSpan.Zero;
						wptname = "";
					}

					Invalidate();
				}
			}
			catch (Exception)
			{
			}
		}

		private void Compass_CTRL_Click(object sender, System.EventArgs e)
		{
			Zoomed = !Zoomed;
		}

		private void Compass_CTRL_EnabledChanged(object sender, System.EventArgs e)
		{
			if (Enabled == true)
			{
				// InitializeComponent leaves the 1000 ms timer off, so this handler starts it.
				// Running a tick at once updates the display without waiting a full interval.
				myTimer_Tick(null, EventArgs.Empty);
			}

			myTimer.Enabled = Enabled;
		}

		private void Compass_CTRL_Resize(object sender, System.EventArgs e)
		{
			if (offi != null)
			{
				offi.Dispose();
				offi = null;
			}

			// The offscreen bitmap matches the control size while that size is not empty. The old one is released first.
			if ((Width > 0) && (Height > 0))
			{
				offi = new Bitmap(Width, Height);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();
			
			myTimer.Dispose();

			base.Dispose( disposing );
		}

		#region Component Designer generated code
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
			// Compass_CTRL
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "Compass_CTRL";
			this.Click += new System.EventHandler(this.Compass_CTRL_Click);
			this.Resize += new System.EventHandler(this.Compass_CTRL_Resize);
			this.EnabledChanged += new System.EventHandler(this.Compass_CTRL_EnabledChanged);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
