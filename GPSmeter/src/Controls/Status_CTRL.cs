/*
 * Shows a small status strip whose content is switched by a one-second timer. The strip cycles
 * through a battery bar, an HDOP line and a VDOP line. The battery alarm overrides that cycle
 * whenever the configured battery limit is reached. Fields are written by myTimer_Tick and read by
 * OnPaint, which is triggered by the tick's Invalidate. OnPaint draws into the offscreen bitmap
 * offi and copies it to the screen in one call. Nothing is drawn until a Resize has created that
 * bitmap.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.Windows;
using OpenNETCF.Windows.Forms;
using DorsaVia.Windows.Forms;
using DorsaVia.GPS;

namespace GPSmeter.Controls
{
	public class Status_CTRL : System.Windows.Forms.UserControl
	{

		string toptext="";
		string bottomtext="";
		int minbar=0;
		int maxbar=100;
		int barvalue=0;
		bool barmode=true;
		bool batteryalarmmode=false;

		OpenNETCF.Windows.Forms.PowerStatus ps;
		BatteryLife blc; 

		Color barcolor=Color.FromArgb(125,150,150);
		Color barbackColor=Color.FromArgb(200,225,225);

		bool showbar=false;
		/// <summary>
		/// Counts ticks since the warning sound last played during an alarm, so the sound repeats
		/// every 10 ticks (about 10 seconds at the 1000 ms interval).
		/// </summary>
		int soundcounter=0;
		/// <summary>
		/// Position in the 15-tick display cycle.
		/// </summary>
		int counter=0;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer myTimer;

		/// <summary>
		/// Offscreen buffer the size of the control, replaced on every resize.
		/// </summary>
		Image offi=null;

		public Status_CTRL()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			blc=new BatteryLife();
			ps = blc.PowerStatus;
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (offi!=null)
			{
				// An alarm forces the bar layout, while outside an alarm showbar is held true so
				// the blink toggle below cannot leave the bar hidden.
				if (batteryalarmmode)
				{
					barmode=true;
				}
				else
				{
					showbar=true;
				}

				Graphics offscreenGraphics;
				Font f3,fb3;
				SizeF sizeString;
				int halfH=base.Height/2;

				offscreenGraphics=Graphics.FromImage(offi);

				offscreenGraphics.Clear(this.BackColor);

				f3=new Font(FontFamily.GenericSansSerif,7,FontStyle.Regular);
				fb3=new Font(FontFamily.GenericSansSerif,7,FontStyle.Bold);

				offscreenGraphics.FillRectangle(new SolidBrush(this.BackColor),0,0,base.Width,base.Height);
				if (barmode)
				{
					// Filled width in pixels, using integer arithmetic: a 120 px wide control with
					// barvalue 40 over 0..100 gives 120*40/100 = 48.
					int value=base.Width*barvalue/(maxbar-minbar);
					if (showbar)
					{
						if (batteryalarmmode)
						{
							offscreenGraphics.FillRectangle(new SolidBrush(Color.Red),1,1,value,halfH);
						}
						else
						{
							offscreenGraphics.FillRectangle(new SolidBrush(barcolor),1,1,value,halfH);
						}
						offscreenGraphics.FillRectangle(new SolidBrush(barbackColor),1+value,1,base.Width-2,halfH);
						offscreenGraphics.DrawRectangle(new Pen(this.ForeColor),0,0,base.Width-1,halfH);
						sizeString=offscreenGraphics.MeasureString(toptext,f3);
						offscreenGraphics.DrawString(toptext,f3,new SolidBrush(this.ForeColor),(int)(base.Width/2-sizeString.Width/2),(int)(halfH/2-sizeString.Height/2));

					}
					if (batteryalarmmode) 
					{
						// Alternates the bar between drawn and hidden on each paint, which makes
						// it flash while the alarm lasts.
						showbar=!showbar; 
					}
					sizeString=offscreenGraphics.MeasureString(bottomtext,fb3);
					offscreenGraphics.DrawString(bottomtext,fb3,new SolidBrush(this.ForeColor),(int)(base.Width/2-sizeString.Width/2),halfH);
				}
				else
				{
					sizeString=offscreenGraphics.MeasureString(toptext,f3);
					// Without a bar, the top line ends at the vertical midpoint and the bottom
					// line starts there.
					offscreenGraphics.DrawString(toptext,f3,new SolidBrush(this.ForeColor),(int)(base.Width/2-sizeString.Width/2),(base.Height/2-sizeString.Height));
					sizeString=offscreenGraphics.MeasureString(bottomtext,f3);
					offscreenGraphics.DrawString(bottomtext,f3,new SolidBrush(this.ForeColor),(int)(base.Width/2-sizeString.Width/2),(base.Height/2));
				}

				// Copying the finished buffer in one draw, together with the empty
				// OnPaintBackground, avoids visible flicker.
				e.Graphics.DrawImage(offi,0,0);

				f3.Dispose();f3=null;fb3.Dispose();fb3=null;offscreenGraphics.Dispose();offscreenGraphics=null;
			}
			base.OnPaint(e);
		}
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// DO NOT CALL BASE TO DISABLE FLICKER
		}

		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			// Any exception raised during a tick is discarded, and that tick neither updates the
			// fields nor repaints.
			try
			{
				// The cycle advances only outside an alarm. Ticks 1-4 show battery, 5-9 HDOP and
				// 10-14 VDOP. Tick 15 resets the counter and keeps the VDOP text for one more
				// tick.
				if (!batteryalarmmode)
				{
					counter++;

					if (counter>=15)
					{
						//switch back to battery display
						counter=0;
					} 
					else if (counter>=10)
					{
						//switch to VDOP display
						barmode=false;
						toptext="VDOP "+GPSinterface.CurrentVDOP.Value.ToString();
						bottomtext="("+GPSinterface.CurrentVDOPRating+")";
					}
					else if (counter>=5)
					{
						//switch to HDOP display
						barmode=false;
						toptext="HDOP "+GPSinterface.CurrentHDOP.Value.ToString();
						bottomtext="("+GPSinterface.CurrentHDOPRating+")";
					}
					else 
					{
						//battery display
						barmode=true;
						barvalue=ps.BatteryLifePercent;
						toptext=ps.BatteryLifePercent.ToString()+"%";
						bottomtext=ConfigManager.myLanguageManager.Translate("Battery");
					}
				}

				// The alarm holds while the percentage is at or below the limit; for example, a
				// limit of 20 with the battery at 20 triggers it. The battery text overwrites
				// whatever the cycle set.
				if ((ConfigManager.limits_battery_activated)&&(ConfigManager.limits_battery>=ps.BatteryLifePercent))
				{
					barvalue=ps.BatteryLifePercent;
					toptext=ps.BatteryLifePercent.ToString()+"%";
					bottomtext=ConfigManager.myLanguageManager.Translate("Battery");
					// The first alarm tick plays the sound at once and restarts soundcounter.
					// Later ticks count up to 10 and then replay it.
					if (!batteryalarmmode)
					{
						batteryalarmmode=true;
						soundcounter=0;
						ConfigManager.PlaySound("BatteryWarning");
					}
					else
					{
						soundcounter++;
					}

					if (soundcounter==10)
					{
						ConfigManager.PlaySound("BatteryWarning");
						soundcounter=0;
					}
				}
				else
				{
					// Leaving the alarm lets the cycle resume from the counter value it stopped
					// at.
					batteryalarmmode=false;
				}

				this.Invalidate();
			}
			catch (Exception)
			{
			}
		}

		private void Status_CTRL_EnabledChanged(object sender, System.EventArgs e)
		{
			// A disabled control stops its timer and so stops updating.
			myTimer.Enabled=this.Enabled;
		}

		private void Status_CTRL_Resize(object sender, System.EventArgs e)
		{
			if (offi!=null) offi.Dispose();
			// Recreated at the new size, so OnPaint always draws into a buffer matching the
			// control.
			offi=new Bitmap(base.Width,base.Height);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{ 
			// The battery object and the timer are released whether or not disposing is true.
			blc.Dispose();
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
			// Status_CTRL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "Status_CTRL";
			this.Resize += new System.EventHandler(this.Status_CTRL_Resize);
			this.EnabledChanged += new System.EventHandler(this.Status_CTRL_EnabledChanged);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
