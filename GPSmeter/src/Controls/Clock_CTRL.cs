/*
 * A WinForms user control draws a clock title, a time line and a date line into an off-screen
 * bitmap, then copies that bitmap to the screen in OnPaint. The Resize handler creates the bitmap,
 * so nothing is drawn before the first resize. A one-second timer runs while the control is
 * enabled. In Live mode each tick passes DateTime.Now to SetDateTime. In Custom mode the shown
 * value changes only when outside code calls SetDateTime. SetDateTime stores the value and
 * invalidates the control, which causes the repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GPSmeter.Controls
{
    public class Clock_CTRL : UserControl
    {
        /// <summary>
        /// Live follows the system clock on each timer tick; Custom keeps whatever SetDateTime last
        /// received.
        /// </summary>
        public enum Mode
        {
            Live,
            Custom

        }
        private Mode myMode;
        public Mode MyMode
        {
            get { return myMode; }
            set { myMode = value; }

        }
        private DateTime myDt = DateTime.Now;
        /// <summary>
        /// Starting sizes in points; OnPaint only lowers these fields, so a reduced size persists
        /// across later paints.
        /// </summary>
        private float datesize = 14;
        private float timesize = 16;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer myTimer;
        /// <summary>
        /// Back buffer at the control's size, replaced on every resize; null until the first
        /// resize.
        /// </summary>
        private Image offi = null;

        protected override void OnPaint(PaintEventArgs e)
        {
            if (offi != null)
            {
                Graphics g = Graphics.FromImage(offi);

                Font dateFont = new Font(FontFamily.GenericSansSerif, datesize, FontStyle.Regular);
                Font titleFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
                Font timeFont = new Font(FontFamily.GenericSansSerif, timesize, FontStyle.Bold);
                Color myColor = this.ForeColor;

                // The whole buffer is filled here because OnPaintBackground does nothing.
                g.FillRectangle(new SolidBrush(this.BackColor), 0, 0, Width - 1, Height - 1);

                g.DrawRectangle(new Pen(this.ForeColor), 0, 0, this.Width - 1, this.Height - 1);

                // A white copy offset one pixel right and down, drawn under the coloured copy,
                // gives a shadow; the time and date use the same pattern.
                g.DrawString(ConfigManager.myLanguageManager.Translate("Clock").ToUpper(), titleFont, new SolidBrush(Color.White), 3, 2);
                g.DrawString(ConfigManager.myLanguageManager.Translate("Clock").ToUpper(), titleFont, new SolidBrush(myColor),2,1);

                string st = myDt.ToLongTimeString();

                SizeF stf = g.MeasureString(st, timeFont);

                // Shrinks the font by half a point until the text fits in 95% of the width. For
                // example, at width 100 the time must measure at most 95 pixels.
                while (stf.Width > (Width * 0.95))
                {
                    timesize -= 0.5f;
                    timeFont = new Font(FontFamily.GenericSansSerif, timesize, FontStyle.Bold);
                     stf = g.MeasureString(st, timeFont);
                }



                string sd = myDt.ToShortDateString();

                SizeF sdf = g.MeasureString(sd, dateFont);

                while (sdf.Width > (Width * 0.95))
                {
                    datesize -= 0.5f;
                    dateFont = new Font(FontFamily.GenericSansSerif, datesize, FontStyle.Regular);
                    sdf = g.MeasureString(sd, dateFont);
                }

                // The time and date are centred as one block whose top is (Height - time height -
                // date height) / 2. For example, Height 60, time 25 and date 20 give top 7 (7.5
                // truncated), and the date is drawn at 32.
                g.DrawString(st, timeFont, new SolidBrush(Color.White), ((int)((Width - stf.Width) / 2))+1, ((int)((Height - stf.Height - sdf.Height) / 2)-1));
                g.DrawString(st, timeFont, new SolidBrush(myColor), ((int)((Width - stf.Width) / 2)), ((int)((Height - stf.Height - sdf.Height) / 2)));

                g.DrawString(sd, dateFont, new SolidBrush(Color.White), ((int)((Width - sdf.Width) / 2))+1, (((int)((Height - stf.Height - sdf.Height) / 2)) + stf.Height)+1);
                g.DrawString(sd, dateFont, new SolidBrush(myColor), ((int)((Width - sdf.Width) / 2)), ((int)((Height - stf.Height - sdf.Height) / 2)) + stf.Height);

                // The finished frame reaches the screen in a single draw.
                e.Graphics.DrawImage(offi, 0, 0);
                dateFont.Dispose();
                dateFont = null;
                titleFont.Dispose();
                titleFont = null;
                timeFont.Dispose();
                timeFont = null;
                g.Dispose();


            }
            base.OnPaint(e);
        }
        /// <summary>
        /// Left empty so the background is not erased before the buffer is copied over it.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        public Clock_CTRL()
        {
            InitializeComponent();
        }
        public void SetDateTime(DateTime dt)
        {
            myDt = dt;
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            myTimer.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.myTimer = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // myTimer
            // 
            myTimer.Interval = 1000;
            myTimer.Tick += new System.EventHandler(myTimer_Tick);
            // 
            // Clock_CTRL
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "Clock_CTRL";
            this.Resize += new System.EventHandler(this.Clock_CTRL_Resize);
            this.EnabledChanged += new System.EventHandler(this.Clock_CTRL_EnabledChanged);
            this.ResumeLayout(false);

        }
        private void myTimer_Tick(object sender, System.EventArgs e)
        {
            if (myMode == Mode.Live)
            {
                SetDateTime(DateTime.Now);
            }
        }
        /// <summary>
        /// Enabling refreshes the time at once instead of waiting for the first tick, then the
        /// timer follows the Enabled state.
        /// </summary>
        private void Clock_CTRL_EnabledChanged(object sender, System.EventArgs e)
        {
            if (this.Enabled)
            {
                myTimer_Tick(null, System.EventArgs.Empty);
            }
            myTimer.Enabled = this.Enabled;

        }

        private void Clock_CTRL_Resize(object sender, System.EventArgs e)
        {
            // The old bitmap is released before being replaced at the new size.
            if (offi != null) { offi.Dispose(); }
            // make the offIamge to the same size as the control
            offi = new Bitmap(Width, Height);
        }
    }
}
