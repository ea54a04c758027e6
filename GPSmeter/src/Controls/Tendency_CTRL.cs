/*
 * Draws a centred bar meter for a signed reading, with green cells on one side of a middle cell
 * for positive values and red cells on the other side for negative ones. Once a second, while the
 * control is enabled, the timer reads acceleration or vertical speed from GPSinterface according
 * to MyMode. It scales the reading against the largest magnitudes seen so far, stores the result
 * as a cell count and asks for a repaint. OnPaint draws into an off-screen bitmap that is rebuilt
 * on every resize, then copies it to the screen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia.GPS;

namespace GPSmeter.Controls
{
	/// <summary>
	/// Summary description for Tendency_CTRL.
	/// </summary>
	public class Tendency_CTRL : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private Timer myTimer;
		public Tendency_CTRL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}
        /// <summary>
        /// Picks the GPS reading that matches myMode and returns 0 for any other mode; each read
        /// queries GPSinterface again, so one tick can see several values.
        /// </summary>
        double CurrentValue
        {
            get
            {
                if (myMode == Mode.Acelleration) return GPSinterface.CurrentAcceleration.Value;
                else if (Mode.VerticalSpeed == myMode) return GPSinterface.CurrentVerticalSpeed.Value;
                return 0;
                
            }
        }
        /// <summary>
        /// Number of cells on each side of the middle cell; the setter does not repaint, so a new
        /// count shows at the next paint.
        /// </summary>
        private int totalSteps=9;
		/// <summary>
		/// Signed count of lit cells: positive lights that many green cells, negative lights that
		/// many red cells, and zero fills the middle cell.
		/// </summary>
		private int value;
		/// <summary>
		/// Largest positive reading seen, used as full scale for green; it shrinks by 10% every 60
		/// ticks so an old peak stops flattening the display.
		/// </summary>
		private double max;
		/// <summary>
		/// Most negative reading seen, used as full scale for red and decayed together with max.
		/// </summary>
		private double min;
        /// <summary>
        /// Counts timer ticks (about one per second at the 1000 ms interval) up to 60 before the
        /// decay of max and min.
        /// </summary>
        private int seccounter;
        public enum Orientation { Vertical, Horizontal}
        public enum Mode { VerticalSpeed, Acelleration }
		private Orientation myOrientation;
        private Mode myMode;
		private Image offi;		

		public Orientation MyOrientation
		{
			get {return myOrientation; }
			set {myOrientation=value;Invalidate();}

		}
        public Mode MyMode
        {
            get { return myMode; }
            // No repaint here; the next tick reads from the new source.
            set { myMode = value; }

        }
		public int Steps 
		{
			get {return totalSteps;}
			set {totalSteps=value;}
		}
		public int Value
		{
			get{return this.value;}
			set{this.value=value;Invalidate();}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			
			if(offi!=null)
			{
				Graphics g=Graphics.FromImage(offi);
				g.Clear(BackColor);
				// The length is split into 2*totalSteps+1 equal cells, one per step on each side
				// plus the middle cell; for example Height 190 with 9 steps gives 10 pixels per
				// cell.
				int stepheight=Height/((totalSteps*2)+1);
				if(myOrientation==Orientation.Horizontal) stepheight=Width/((totalSteps*2)+1);
				Color clr;
				for(int i=1;i<=totalSteps;i++)
				{
					if(myOrientation==Orientation.Vertical)
					{
						if(Value>=i) clr=Color.Green;
						else clr=BackColor;
						// Green cells stack upward from just above the middle cell, so i=1 sits
						// next to the centre and i=totalSteps is at the top edge.
						g.FillRectangle(new SolidBrush(clr),0,totalSteps*stepheight-(i*stepheight),Width,stepheight);
						g.DrawRectangle(new Pen(ForeColor),0,totalSteps*stepheight-(i*stepheight),Width,stepheight);
						if(Value<=i*-1) clr=Color.Red;
						else clr=BackColor;
						// Red cells are placed below the middle cell and go downward as i grows,
						// mirroring the green ones.
						g.FillRectangle(new SolidBrush(clr),0,Height-totalSteps*stepheight-stepheight-1+(i*stepheight),Width,stepheight);
						g.DrawRectangle(new Pen(ForeColor),0,Height-totalSteps*stepheight-stepheight-1+(i*stepheight),Width,stepheight);
					}
					if(myOrientation==Orientation.Horizontal)
					{
						if(Value>=i) clr=Color.Green;
						else clr=BackColor;
						// Horizontal layout mirrors the vertical one, with green cells to the
						// right of centre and red cells to the left.
						g.FillRectangle(new SolidBrush(clr),Width-totalSteps*stepheight-stepheight-1+(i*stepheight),0,stepheight,Height);
						g.DrawRectangle(new Pen(ForeColor),Width-totalSteps*stepheight-stepheight-1+(i*stepheight),0,stepheight,Height);
						
						if(Value<=i*-1) clr=Color.Red;
						else clr=BackColor;
						g.FillRectangle(new SolidBrush(clr),totalSteps*stepheight-(i*stepheight),0,stepheight,Height);
						g.DrawRectangle(new Pen(ForeColor),totalSteps*stepheight-(i*stepheight),0,stepheight,Height);
						
					}
				}
				// Marks a zero reading by filling the middle cell, whose size is whatever is left
				// after the two runs of steps (190 - 2*9*10 = 10 pixels in the example above).
				if(Value==0) 
				{
					if(myOrientation==Orientation.Vertical)		g.FillRectangle(new SolidBrush(ForeColor),0,totalSteps*stepheight,Width,Height-totalSteps*2*stepheight);
					if(myOrientation==Orientation.Horizontal)	g.FillRectangle(new SolidBrush(ForeColor),totalSteps*stepheight,0,Width-totalSteps*2*stepheight,Height);
				}
				g.DrawRectangle(new Pen(ForeColor),0,0,Width-1,Height-1);
				// The whole frame is composed in offi first and then copied in one call; when offi
				// is null (zero size) nothing is drawn.
				e.Graphics.DrawImage(offi,0,0);
				g.Dispose();g=null;
				
			}
			base.OnPaint (e);
		}
		/// <summary>
		/// Left empty so the control is not erased before OnPaint covers it with the bitmap.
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
            // Tendency_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "Tendency_CTRL";
            this.Resize += new System.EventHandler(this.Tendency_CTRL_Resize);
            this.EnabledChanged += new System.EventHandler(this.Tendency_CTRL_EnabledChanged);
            this.ResumeLayout(false);

		}
        #endregion

        private void myTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                seccounter++;
                // After 60 ticks both full-scale limits shrink to 90%, so later readings fill more
                // cells.
                if (seccounter == 60)
                {
                    max *= 0.9;
                    min *= 0.9;
                    seccounter = 0;
                }
                // A reading of exactly 0 leaves value at 0, which lights only the middle cell.
                value = 0;
                if (CurrentValue < 0)
                {
                    if (CurrentValue < min) min = CurrentValue;
                    // Both the reading and min are negative here, so the quotient is positive and
                    // is then negated; for example -1.5 with min -3 and 9 steps gives -4.5,
                    // truncated to -4 red cells.
                    if (min != 0) value = (int)((CurrentValue * totalSteps) / min * -1);
                }
                if (CurrentValue > 0)
                {
                    if (CurrentValue > max) max = CurrentValue;
                    // The reading is never above max here, so the count runs from 0 to totalSteps;
                    // for example 1.0 with max 2.0 and 9 steps gives 4 green cells.
                    if (max != 0) value = (int)((CurrentValue * totalSteps) / max);
                }
                Invalidate();
            }
            catch (System.Exception)
            {
            }
        }

        private void Tendency_CTRL_EnabledChanged(object sender, EventArgs e)
        {
            // Runs one update at once when the control is enabled, so the meter does not wait a
            // full interval before showing a value.
            if (Enabled) myTimer_Tick(null, EventArgs.Empty);
            myTimer.Enabled = Enabled;
        }

        private void Tendency_CTRL_Resize(object sender, EventArgs e)
        {
            if (offi != null) offi.Dispose();
            offi = null;
            // The bitmap must match the client size because OnPaint draws at full Width and
            // Height; at a zero size offi stays null and painting is skipped.
            if (Width > 0 && Height > 0) offi = new Bitmap(Width, Height);
        }


	}
}
