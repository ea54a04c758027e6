/*
 * A stopwatch control with start, pause (split), stop and reset buttons. Elapsed time is the
 * Environment.TickCount difference from startTicks, recomputed on every 1 ms timer tick. While
 * split, the main labels freeze and LBL_full keeps showing the running time with milliseconds;
 * pressing start again clears the split. After every action, ReformatButtons enables only the
 * buttons that fit the current running, split and elapsed state. The two static formatters are
 * public and can be used elsewhere.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GPSmeter.Core;

namespace GPSmeter.Controls
{
	public class Stopwatch_CTRL : System.Windows.Forms.UserControl
	{
        private System.ComponentModel.IContainer components;
        private GPSmeter.Core.MyButton BTN_start;
        private GPSmeter.Core.MyButton BTN_pause;
        private GPSmeter.Core.MyButton BTN_stop;
        private GPSmeter.Core.MyButton BTN_reset;
        private System.Windows.Forms.Label LBL_T;
        private System.Windows.Forms.Label LBL_MS;
        private System.Windows.Forms.Timer myTimer;
        private System.Windows.Forms.Label LBL_full;

        public Stopwatch_CTRL()
        {
            InitializeComponent();

            BTN_start.BackgroundImage = GraphicsManager.GetImage("BI_start.png");
            BTN_start.DisabledBackgroundImage = GraphicsManager.GetImage("BI_start_D.png");

            BTN_pause.BackgroundImage = GraphicsManager.GetImage("BI_pause.png");
            BTN_pause.DisabledBackgroundImage = GraphicsManager.GetImage("BI_pause_D.png");

            BTN_stop.BackgroundImage = GraphicsManager.GetImage("BI_stop.png");
            BTN_stop.DisabledBackgroundImage = GraphicsManager.GetImage("BI_stop_D.png");

            BTN_reset.BackgroundImage = GraphicsManager.GetImage("BI_reset.png");
            BTN_reset.DisabledBackgroundImage = GraphicsManager.GetImage("BI_reset.png");
            myTS = new TimeSpan(0);

            FillData();
            ReformatButtons();

        }

        /// <summary>
        /// Writes myTS to the two main labels. The millisecond label is not padded, e.g. 7 ms shows
        /// as "7ms".
        /// </summary>
        private void FillData()
        {
            LBL_T.Text = FormatTimespan(this.myTS);
            LBL_MS.Text = myTS.Milliseconds.ToString() + "ms";
        }

        /// <summary>
        /// Uses only the Hours, Minutes and Seconds components, each padded to two digits; days are
        /// not shown. Example: 1 h 5 min 9 s gives "01:05.09s".
        /// </summary>
        public static string FormatTimespan(TimeSpan dt)
        {
            string st="";

            if (dt.Hours<10)
                st+="0"+dt.Hours+":";
            else 
                st+=dt.Hours+":";

            if (dt.Minutes < 10)
                st +="0"+ dt.Minutes + ".";
            else
                st += dt.Minutes + ".";

            if (dt.Seconds < 10)
                st += "0" + dt.Seconds+"s";
            else
                st += dt.Seconds +"s";

            return st;
        }

        /// <summary>
        /// Like FormatTimespan but with colons and three-digit milliseconds. Example: 2 min 3 s 45
        /// ms gives "00:02:03.045ms".
        /// </summary>
        public static string FormatTimespanWithMiliseconds(TimeSpan dt)
        {
            string st = "";

            if (dt.Hours < 10)
                st += "0" + dt.Hours + ":";
            else
                st += dt.Hours + ":";

            if (dt.Minutes < 10)
                st += "0" + dt.Minutes + ":";
            else
                st += dt.Minutes + ":";

            if (dt.Seconds < 10)
                st += "0" + dt.Seconds + ".";
            else
                st += dt.Seconds + ".";

            if (dt.Milliseconds < 10)
                st += "00" + dt.Milliseconds + "ms";
            else
                if (dt.Milliseconds < 100)
                    st += "0" + dt.Milliseconds + "ms";
                else
                    st += dt.Milliseconds + "ms";
            
            return st;
        
        }

        /// <summary>
        /// Last measured elapsed time. ReformatButtons treats zero as "nothing measured yet".
        /// </summary>
        TimeSpan myTS = TimeSpan.Zero;

        private void myTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                myTS = TimeSpan.FromMilliseconds(Environment.TickCount - startTicks);

                // While split, the main labels stay at the split moment and only LBL_full follows
                // the running time.
                if (!split)
                {
                    FillData();
                    LBL_full.Text = "";
                }
                else
                {
                    LBL_full.Text = FormatTimespanWithMiliseconds(myTS);
                }


                
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Enables all four buttons, then turns off the ones that don't fit. Running: no start or
        /// reset; running while split: start is on again to resume, and pause is off. Stopped: no
        /// stop or pause; start is off while a time is shown, so reset must come first, and reset
        /// is off at zero.
        /// </summary>
        private void ReformatButtons()
        {
            BTN_start.Enabled = true;
            BTN_reset.Enabled = true;
            BTN_pause.Enabled = true;
            BTN_stop.Enabled = true;


            if (myTimer.Enabled)
            {

                // we are runnig
                BTN_start.Enabled = false;
                BTN_reset.Enabled = false;

                if (split)
                {
                    BTN_start.Enabled = true;
                    BTN_pause.Enabled = false;
                }


            }
            else
            {


                
                BTN_stop.Enabled = false;
                BTN_pause.Enabled = false;

                if (myTS != TimeSpan.Zero)
                {
                    BTN_start.Enabled = false;
                    
                }
                else
                {
                    BTN_reset.Enabled = false;
                }
                
            }
        }


        /// <summary>
        /// TickCount at the last fresh start; a resume after a split keeps it.
        /// </summary>
        int startTicks = 0;
        bool split=false;

        private void BTN_start_Click(object sender, System.EventArgs e)
        {
            if (split)
            {
                // just unsplit it, keep going
                split = false;
            }
            else
            {
                // start from beginning
                startTicks = Environment.TickCount;
            }
            
            
            myTimer.Enabled = true;
            
            ReformatButtons();

        }

        private void BTN_pause_Click(object sender, System.EventArgs e)
        {
            split = true;
            ReformatButtons();
        }

        /// <summary>
        /// The labels show the myTS of the last tick, which becomes the final time.
        /// </summary>
        private void BTN_stop_Click(object sender, System.EventArgs e)
        {
            myTimer.Enabled = false;
            split = false;
            FillData();
            LBL_full.Text = "";

            ReformatButtons();
        }

        /// <summary>
        /// Zeroes the time; after that ReformatButtons enables start again.
        /// </summary>
        private void BTN_reset_Click(object sender, System.EventArgs e)
        {
            myTS = TimeSpan.Zero;
            FillData();
            ReformatButtons();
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
            this.LBL_T = new System.Windows.Forms.Label();
            this.LBL_MS = new System.Windows.Forms.Label();
            this.myTimer = new System.Windows.Forms.Timer();
            this.LBL_full = new System.Windows.Forms.Label();
            this.BTN_reset = new GPSmeter.Core.MyButton();
            this.BTN_stop = new GPSmeter.Core.MyButton();
            this.BTN_pause = new GPSmeter.Core.MyButton();
            this.BTN_start = new GPSmeter.Core.MyButton();
            this.SuspendLayout();
            // 
            // LBL_T
            // 
            this.LBL_T.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LBL_T.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold);
            // LBL_T and LBL_MS are as high as their font's line (they overlap a little): Mono
            // draws no text in a label lower than that.
            this.LBL_T.Location = new System.Drawing.Point(3, 0);
            this.LBL_T.Name = "LBL_T";
            this.LBL_T.Size = new System.Drawing.Size(144, 29);
            this.LBL_T.Text = "00:23:12s";
            this.LBL_T.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_MS
            // 
            this.LBL_MS.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LBL_MS.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.LBL_MS.Location = new System.Drawing.Point(3, 26);
            this.LBL_MS.Name = "LBL_MS";
            this.LBL_MS.Size = new System.Drawing.Size(144, 26);
            this.LBL_MS.Text = "123ms";
            this.LBL_MS.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // myTimer
            // 
            this.myTimer.Interval = 1;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // LBL_full
            // 
            this.LBL_full.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.LBL_full.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.LBL_full.Location = new System.Drawing.Point(3, 50);
            this.LBL_full.Name = "LBL_full";
            this.LBL_full.Size = new System.Drawing.Size(144, 16);
            this.LBL_full.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BTN_reset
            // 
            this.BTN_reset.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.BTN_reset.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.BackgroundImage = null;
            this.BTN_reset.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_reset.ImageIndex = -1;
            this.BTN_reset.ImageList = null;
            this.BTN_reset.Location = new System.Drawing.Point(186, 35);
            this.BTN_reset.Name = "BTN_reset";
            this.BTN_reset.Size = new System.Drawing.Size(32, 32);
            this.BTN_reset.TabIndex = 3;
            this.BTN_reset.Click += new System.EventHandler(this.BTN_reset_Click);
            // 
            // BTN_stop
            // 
            this.BTN_stop.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_stop.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_stop.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.BTN_stop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_stop.BackgroundImage = null;
            this.BTN_stop.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_stop.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_stop.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_stop.ImageIndex = -1;
            this.BTN_stop.ImageList = null;
            this.BTN_stop.Location = new System.Drawing.Point(153, 35);
            this.BTN_stop.Name = "BTN_stop";
            this.BTN_stop.Size = new System.Drawing.Size(32, 32);
            this.BTN_stop.TabIndex = 2;
            this.BTN_stop.Click += new System.EventHandler(this.BTN_stop_Click);
            // 
            // BTN_pause
            // 
            this.BTN_pause.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.BTN_pause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.BackgroundImage = null;
            this.BTN_pause.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_pause.ImageIndex = -1;
            this.BTN_pause.ImageList = null;
            this.BTN_pause.Location = new System.Drawing.Point(186, 2);
            this.BTN_pause.Name = "BTN_pause";
            this.BTN_pause.Size = new System.Drawing.Size(32, 32);
            this.BTN_pause.TabIndex = 1;
            this.BTN_pause.Click += new System.EventHandler(this.BTN_pause_Click);
            // 
            // BTN_start
            // 
            this.BTN_start.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_start.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_start.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.BTN_start.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_start.BackgroundImage = null;
            this.BTN_start.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_start.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_start.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.BTN_start.ImageIndex = -1;
            this.BTN_start.ImageList = null;
            this.BTN_start.Location = new System.Drawing.Point(153, 2);
            this.BTN_start.Name = "BTN_start";
            this.BTN_start.Size = new System.Drawing.Size(32, 32);
            this.BTN_start.TabIndex = 0;
            this.BTN_start.Click += new System.EventHandler(this.BTN_start_Click);
            // 
            // Stopwatch_CTRL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.Controls.Add(this.LBL_full);
            this.Controls.Add(this.LBL_T);
            this.Controls.Add(this.LBL_MS);
            this.Controls.Add(this.BTN_reset);
            this.Controls.Add(this.BTN_stop);
            this.Controls.Add(this.BTN_pause);
            this.Controls.Add(this.BTN_start);
            this.Name = "Stopwatch_CTRL";
            this.Size = new System.Drawing.Size(220, 69);
            this.EnabledChanged += new System.EventHandler(this.Stopwatch_CTRL_EnabledChanged);
            this.ResumeLayout(false);
        }
		#endregion

        /// <summary>
        /// Refreshes the labels from myTS whenever the control becomes enabled.
        /// </summary>
        private void Stopwatch_CTRL_EnabledChanged(object sender, System.EventArgs e)
        {
            if (this.Enabled)
            {
                FillData();
            }
        }

	}
}
