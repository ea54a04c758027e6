/*
 * Shows the current measurement as one line of text over a progress fill, polled once a second. A
 * timer tick reads MeasurementsManager.CurrentMeasurement, stores the text and the min, max and
 * value fields, then invalidates the control. OnPaint draws into the offscreen bitmap offi, which
 * the Resize handler rebuilds to the control's size, and copies it to the screen in one step.
 * OnPaint draws nothing of its own while offi is null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using OpenNETCF.Windows.Forms;
using GPSmeter.Core;

namespace GPSmeter.Controls
{
    public class StatusBar_CTRL : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer myTimer;

        private int min = 0;
        private int max = 0;
        private int value = 0;

        Image offi;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Disposing the timer stops further ticks from touching the control after it is gone.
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
            this.myTimer.Enabled = true;
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // StatusBar_CTRL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "StatusBar_CTRL";
            this.Size = new System.Drawing.Size(246, 7);
            this.Resize += new System.EventHandler(this.StatusBar_CTRL_Resize);
            this.ResumeLayout(false);
        }


        public StatusBar_CTRL()
        {
            InitializeComponent();
        }


        /// <summary>
        /// When value equals max the whole bar is filled, which includes the idle case where all
        /// three fields are 0. Otherwise the fill width is value * Width / (max - min); with value
        /// 30, max 120 and a width of 240 that is 60 pixels.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (offi != null)
            {

                Graphics gr = Graphics.FromImage(offi);

                if (value == max)
                {
                    gr.Clear(Color.FromArgb(200, 100, 50));
                }
                else
                {
                    gr.Clear(this.BackColor);
                    // Guards the division when min equals max.
                    if (max != min)
                    {
                        gr.FillRectangle(new SolidBrush(Color.FromArgb(200, 100, 50)), 0, 0, (value * this.Width) / (max - min), this.Height);
                    }
                }

                SizeF size = gr.MeasureString(this.Text, this.Font);
                // The text starts one pixel from the left and is centred vertically from its
                // measured height.
                gr.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), 1, (int)(this.Height - size.Height) / 2);

                e.Graphics.DrawImage(offi, 0, 0);

                gr.Dispose();
                gr = null;

            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole area from the bitmap, so erasing first would
        /// only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        /// <summary>
        /// Any exception while reading the measurement is swallowed, so the bar keeps its previous
        /// text and values until the next tick.
        /// </summary>
        private void myTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (MeasurementsManager.CurrentMeasurement != null)
                {
                    this.Text = MeasurementsManager.CurrentMeasurement.ToString();

                    if ((MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.Loading) || (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.Saving) || (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.AutoSaving) || (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.Exporting))
                    {
                        min = 0;

                        // While loading, progress is Count out of MPStatusCounter; for saving,
                        // autosaving and exporting the two are swapped.
                        if (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.Loading)
                        {
                            max = MeasurementsManager.CurrentMeasurement.MPStatusCounter;
                            value = MeasurementsManager.CurrentMeasurement.Count;
                        }
                        else
                        {
                            max = MeasurementsManager.CurrentMeasurement.Count;
                            value = MeasurementsManager.CurrentMeasurement.MPStatusCounter;
                        }
                    }
                    else
                    {
                        min = 0;
                        max = 0;
                        value = 0;
                    }

                }
                else
                {
                    min = 0;
                    max = 0;
                    value = 0;
                    this.Text = ConfigManager.myLanguageManager.Translate("No measurement selected!");
                }

                this.Invalidate();
            }
            catch (Exception)
            {
            }

        }

        private void StatusBar_CTRL_Resize(object sender, EventArgs e)
        {
            if (offi != null)
            {
                offi.Dispose();
            }


            // The buffer is rebuilt at the new size so it always matches the control, while that
            // size is not empty.
            offi = (this.Width > 0 && this.Height > 0) ? new Bitmap(this.Width, this.Height) : null;
        }
    }
}
