/*
 * A Windows Forms control that shows GPS status from GPSinterface and redraws once a second
 * because its timer invalidates it. Each paint builds the picture in an off-screen bitmap and then
 * copies it to the screen. The background image is picked from the connection, the 2D fix, and
 * HDOP and VDOP compared with their maximums. A corner box shows green or red for the connection,
 * and the middle shows the fixed-satellite count or an X.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using DorsaVia.GPS;

namespace GPSmeter.Core
{
	public class GPSStatusIcon : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Flips on every paint where VDOP is above its maximum, so the icon alternates between the
		/// NOSAT and REDSAT images. In all other cases it keeps its value.
		/// </summary>
		bool satblink = false;
		private Color BorderColor = Color.Black;
		
		public GPSStatusIcon() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Left empty so the background is not erased before OnPaint covers the whole control with
		/// the bitmap.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// With the 1000 ms interval set in InitializeComponent, this gives one repaint per second,
		/// which also sets the blink rate.
		/// </summary>
		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			try
			{
				this.Invalidate();
			}
			catch  (Exception)
			{
				
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// The bitmap matches the control size, so the final DrawImage at (0, 0) covers the
			// control exactly.
			Bitmap canvas = new Bitmap(this.Width, this.Height);
			Graphics canvasGraphics = Graphics.FromImage(canvas);

			Image statusIcon;
			// green / yellow / yellow no sat / red / red sat
			if(GPSinterface.IsConnected && GPSinterface.GotFix2D)	
			{
				// yellow
				if(GPSinterface.CurrentHDOP > (GeoFramework.Gps.DilutionOfPrecision)GPSinterface.CurrentMaximumHDOP)
				{
					statusIcon = GraphicsManager.GetImage("statusicon_YELLOW.png");
					// When VDOP is also above its limit, the blinking variant replaces the plain
					// yellow image chosen above.
					if(GPSinterface.CurrentVDOP > (GeoFramework.Gps.DilutionOfPrecision)GPSinterface.CurrentMaximumVDOP)
					{
						if(satblink == false)
						{
							statusIcon = GraphicsManager.GetImage("statusicon_YELLOW_NOSAT.png");
							satblink = true;
						}
						else
						{
							statusIcon = GraphicsManager.GetImage("statusicon_YELLOW_REDSAT.png");
							satblink = false;
						}
					}
				}
				// green
				else
				{
					statusIcon = GraphicsManager.GetImage("statusicon_GREEN.png");
					if(GPSinterface.CurrentVDOP > (GeoFramework.Gps.DilutionOfPrecision)GPSinterface.CurrentMaximumVDOP)
					{
						if(satblink == false)
						{
							statusIcon = GraphicsManager.GetImage("statusicon_GREEN_NOSAT.png");
							satblink = true;
						}
						else
						{
							statusIcon = GraphicsManager.GetImage("statusicon_GREEN_REDSAT.png");
							satblink = false;
						}
					}
				}
			}
			// red
			else
			{
				statusIcon = GraphicsManager.GetImage("statusicon_RED.png");			
			}
			// back
			canvasGraphics.DrawImage(statusIcon, new Rectangle(0, 0, this.Width, this.Height), new Rectangle(0, 0, statusIcon.Width, statusIcon.Height), GraphicsUnit.Pixel);
			// border
			canvasGraphics.DrawRectangle(new Pen(this.BorderColor), 0, 0, this.Width - 1, this.Height - 1);	
			// line gps
			canvasGraphics.DrawRectangle(new Pen(this.BorderColor), 0, 0, (int)(this.Width / 7.5), this.Height / 5);
			// color of gps symbol
			if(GPSinterface.IsConnected == true)
			{
				// For the default 60x40 size, Width/7.5 gives 8 and Height/5 gives 8. The fill
				// starts at (1, 1) and is one pixel smaller, so it stays inside the black outline
				// drawn above.
				canvasGraphics.FillRectangle(new SolidBrush(Color.FromArgb(0x00, 0xFF, 0x00)), 1, 1, (int)(this.Width/7.5) - 1, this.Height / 5 - 1);
			}
			else
			{
				canvasGraphics.FillRectangle(new SolidBrush(Color.FromArgb(0xFF, 0x00, 0x00)), 1, 1, (int)(this.Width/7.5) - 1, this.Height / 5 - 1);
			}

			Font OSDFont = new Font(FontFamily.GenericSansSerif, Convert.ToSingle(14), FontStyle.Bold);
			
			if(GPSinterface.IsConnected && GPSinterface.GotFix2D)
			{
				SizeF satSize = canvasGraphics.MeasureString(GPSinterface.FixedSatellites.ToString(), OSDFont);
				// The text is centred at Width - Width*0.67/2, which is 40 for a width of 60. A
				// light gray copy offset by one pixel is drawn first as a shadow under the black
				// text.
				canvasGraphics.DrawString(GPSinterface.FixedSatellites.ToString(), OSDFont, new SolidBrush(Color.LightGray), (this.Width - (int)(this.Width * 0.67 / 2) - (int)(satSize.Width / 2) + 1), this.Height/2 - satSize.Height/2 + 1);
				canvasGraphics.DrawString(GPSinterface.FixedSatellites.ToString(), OSDFont, new SolidBrush(Color.Black), (this.Width - (int)(this.Width * 0.67 / 2) - (int)(satSize.Width / 2)), this.Height/2 - satSize.Height/2);
			}
			else
			{
				SizeF crossSize = canvasGraphics.MeasureString("X", OSDFont);
				canvasGraphics.DrawString("X", OSDFont, new SolidBrush(Color.Black), (this.Width - (int)(this.Width * 0.67 / 2) - (int)(crossSize.Width / 2)), this.Height/2 - crossSize.Height/2);
			}

			OSDFont.Dispose();			
			
			e.Graphics.DrawImage(canvas, 0, 0);
			
			// Cleanup
			statusIcon.Dispose();
			statusIcon = null;
			canvasGraphics.Dispose();
			canvasGraphics = null;
			canvas.Dispose();
			canvas = null;
		}

		#region Designer generated code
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
			// Disposing the timer stops further ticks from invalidating the control.
			this.myTimer.Dispose();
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
			this.myTimer.Enabled = true;
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// GPSStatusIcon
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "GPSStatusIcon";
			this.Size = new System.Drawing.Size(60, 40);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		/// <summary>
		/// InitializeComponent never assigns this, so the null check in Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer myTimer;
	}
}
