/*
 * Shows a measurement's timing as a header, a large centred elapsed time at the bottom, and a
 * two-line block above a divider line. In Live mode the timer fills these texts from the current
 * measurement in MeasurementsManager and sets its own interval to the measurement's metering
 * interval. In Custom mode only the Text, TimeSpan, NoMoveTimeSpan and BottomText setters change
 * the texts, and each setter repaints. OnPaint composes the frame in an off-screen bitmap that is
 * rebuilt on every resize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GeoFramework;
using GPSmeter.Core;     

namespace GPSmeter.Controls
{
	/// <summary>
	/// Summary description for Time_CTRL.
	/// </summary>
	public class Time_CTRL : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer myTimer;
		
		public Time_CTRL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}
		/// <summary>
		/// Text drawn upper-cased in the top-left corner.
		/// </summary>
		private  string header="";
		/// <summary>
		/// Main time text, drawn centred along the bottom edge.
		/// </summary>
		private  string timeval="";
		/// <summary>
		/// Second line of the block above the divider.
		/// </summary>
		private  string nomoveval="";
		/// <summary>
		/// First line of the block above the divider.
		/// </summary>
		private  string bottom="";
		/// <summary>
		/// Live lets the timer overwrite the texts from the current measurement; Custom leaves them
		/// to the public setters.
		/// </summary>
		private Time_CTRL.Mode myMode;							
		private Image offi;
		public enum Mode{Live,Custom};


		#region properties
		public Time_CTRL.Mode MyMode
		{
			get {return myMode;}
			set {myMode=value;}
		}
		#endregion
		protected override void OnPaint(PaintEventArgs e)
		{
            if (offi != null)
			{
				Graphics g=Graphics.FromImage(offi);				
				Font largeFont=new Font(FontFamily.GenericSansSerif,8,FontStyle.Bold);
				Font mediumFont=new Font(FontFamily.GenericSansSerif,11,FontStyle.Regular);

				// clear all
				g.FillRectangle(new SolidBrush(this.BackColor),0,0,Width-1,Height-1);
				// Outline drawn over the cleared area in ForeColor.
				g.DrawRectangle(new Pen(this.ForeColor),0,0,Width,Height);
				// the first text
				g.DrawString(header.ToUpper(),largeFont,new SolidBrush(Color.White),3,2);
				g.DrawString(header.ToUpper(),largeFont,new SolidBrush(this.ForeColor),2,1);
				// the time text
				SizeF size=g.MeasureString(timeval,mediumFont);
				// The time text sits 2 pixels above the bottom edge, and the divider is 2 pixels
				// above it.
				int timeTop=Height-(int)size.Height-2;
				g.DrawString(timeval,mediumFont,new SolidBrush(Color.White),(int)((Width-size.Width)/2f)+1,timeTop+1);
				g.DrawString(timeval,mediumFont,new SolidBrush(this.ForeColor),(int)((Width-size.Width)/2f),timeTop);
				// The divider spans from one twelfth to eleven twelfths of the width.
				g.DrawLine(new Pen(this.ForeColor),Width/12,Height-(int)size.Height-4,Width-Width/12,Height-(int)size.Height-4);
				// the bottom text
				string bottomText=bottom+"\r\n"+nomoveval;
				SizeF bottomSize=g.MeasureString(bottomText,mediumFont);
				// The two-line block ends just above the divider; for example Height 130, time
				// text height 18 and block height 36 put its top at 130-18-6-36 = 70.
				int bottomTop=Height-(int)size.Height-6-(int)bottomSize.Height;
				g.DrawString(bottomText,mediumFont,new SolidBrush(Color.White),(int)((Width-bottomSize.Width)/2f)+1,bottomTop+1);
				g.DrawString(bottomText,mediumFont,new SolidBrush(this.ForeColor),(int)((Width-bottomSize.Width)/2f),bottomTop);
				
				e.Graphics.DrawImage(offi,0,0);	
				largeFont.Dispose();largeFont=null;
				mediumFont.Dispose();mediumFont=null;
				g.Dispose(); g=null;				
			}
			base.OnPaint (e);
		}
	
		/// <summary>
		/// Left empty because OnPaint covers the whole area with the bitmap.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
            myTimer.Dispose();
			base.Dispose( disposing );
            
		}

		#endregion

        /// <summary>
        /// Only sets the header shown on the control and repaints; in Live mode the next tick
        /// replaces it.
        /// </summary>
        public override string Text
        {
            set
            {
                header = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Stored as the default TimeSpan text, not through MeasurementsManager.FormatTimespan as
        /// in Live mode.
        /// </summary>
        public TimeSpan TimeSpan
        {            
            set
            {
                timeval = value.ToString();
                Invalidate();
            }
        }
        public TimeSpan NoMoveTimeSpan
        {            
            set
            {
                nomoveval = value.ToString();
                Invalidate();
            }
        }
        public string BottomText
        {
            set
            {
                bottom = value;
                Invalidate();
            }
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
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // Time_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "Time_CTRL";
            this.Size = new System.Drawing.Size(200, 130);
            this.Resize += new System.EventHandler(this.Time_CTRL_Resize);
            this.EnabledChanged += new System.EventHandler(this.Time_CTRL_EnabledChanged);
            this.ResumeLayout(false);

		}
        #endregion

        private void myTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Runs only in Live mode with a current measurement; otherwise the texts keep
                // their last values.
                if (Mode.Live == myMode && MeasurementsManager.CurrentMeasurement != null)
                {
                    
                    if (MeasurementsManager.CurrentMeasurement != null)
                    {
                        header = ConfigManager.myLanguageManager.Translate("Time");
                        timeval = MeasurementsManager.FormatTimespan(MeasurementsManager.CurrentMeasurement.MeteringTime,MeasurementsManager.CurrentMeasurement.UseMilisecondsInterval);
                        nomoveval = MeasurementsManager.FormatTimespan(MeasurementsManager.CurrentMeasurement.NoMoveTime,MeasurementsManager.CurrentMeasurement.UseMilisecondsInterval);
                        // Time spent moving, that is metering time minus no-move time.
                        bottom = MeasurementsManager.FormatTimespan(MeasurementsManager.CurrentMeasurement.MeteringTime.Subtract(MeasurementsManager.CurrentMeasurement.NoMoveTime),MeasurementsManager.CurrentMeasurement.UseMilisecondsInterval);
                        Invalidate();
                        // Later ticks run at the measurement's metering interval; before the first
                        // Live update the timer keeps the Windows Forms default interval.
                        myTimer.Interval = MeasurementsManager.CurrentMeasurement.MeteringInterval;
                    }
                    else
                    {
                        header = ConfigManager.myLanguageManager.Translate("No data");
                        timeval = "";
                        nomoveval = "";
                        bottom = "";
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void Time_CTRL_EnabledChanged(object sender, EventArgs e)
        {
           // The timer runs only while the control is enabled, and enabling does not start an
           // immediate update.
           myTimer.Enabled = Enabled;
        }

        private void Time_CTRL_Resize(object sender, EventArgs e)
        {
            if (offi != null) offi.Dispose();
            // A zero-size control gets no bitmap, and OnPaint then skips drawing.
            offi = (Width > 0 && Height > 0) ? new Bitmap(Width, Height) : null;
        }

        
       
    }
}
