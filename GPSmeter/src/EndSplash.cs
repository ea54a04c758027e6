/*
 * Full-screen, borderless form that shows a translated wait message in an orange band across the
 * top, with a one-pixel black line under it and a background image painted below the band. The
 * constructor builds the controls and then swaps in the translated text. Painting uses panel1's
 * height to place the image.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GPSmeter
{
    /// <summary>
    /// Splash screen shown while data is being saved on exit.
    /// </summary>
    public class EndSplash : System.Windows.Forms.Form
    {
        /// <summary>
        /// Top band, 85 px high, holding the message label and the BOTTOM line; its height is also
        /// the vertical offset used when painting the background image.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// One-pixel black strip docked to the bottom of panel1, drawn as a separator under the
        /// message.
        /// </summary>
        private System.Windows.Forms.Panel BOTTOM;
        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="EndSplash"/> class.
        /// </summary>
        public EndSplash()
        {

          InitializeComponent();
          // Set after InitializeComponent so the translated text replaces the designer text
          // assigned there.
          this.label1.Text = ConfigManager.myLanguageManager.Translate("Please wait while GPSmeter is saving data. Please do not turn off device!");

        }

        /// <summary>
        /// Custom form background drawing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //Background begining under notification bar (if visible)
          e.Graphics.DrawImage(GraphicsManager.GetImage("BG_modulechooser.png"), 0, this.panel1.Height);
        }

        /// <summary>
        /// Dispose all unmanaged resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.BOTTOM = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(100)), ((System.Byte)(50)));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.BOTTOM);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 85);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 84);
            this.label1.Text = "Please wait while GPSmeter is saving data! Please dont turn off device.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BOTTOM.BackColor = System.Drawing.Color.Black;
            this.BOTTOM.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.BOTTOM.Location = new System.Drawing.Point(0, 84);
            this.BOTTOM.Name = "BOTTOM";
            this.BOTTOM.Size = new System.Drawing.Size(240, 1);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            base.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "EndSplash";
            this.Text = "GPSmeter";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
