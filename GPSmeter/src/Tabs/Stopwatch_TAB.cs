/*
 * A panel of five identical stopwatch controls laid out in a grid that is recomputed on every
 * resize. As many rows and columns as fit are filled, with equal gaps, and controls that do not
 * fit are hidden. Enabling or disabling the panel is passed on to each stopwatch.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia;
using GPSmeter.Controls;

namespace GPSmeter.Tabs {
	public class Stopwatch_TAB : System.Windows.Forms.UserControl {
		private System.ComponentModel.IContainer components;
		private Stopwatch_CTRL stopwatch_CTRL1;
		private Stopwatch_CTRL stopwatch_CTRL2;
		private Stopwatch_CTRL stopwatch_CTRL3;
		private Stopwatch_CTRL stopwatch_CTRL4;
		private Stopwatch_CTRL stopwatch_CTRL5;


		public Stopwatch_TAB() {
			InitializeComponent();
		}

    /// <summary>
    /// Each child is flipped to the opposite of the panel's state and then back, so every child
    /// goes through a state change even where its own Enabled already matched.
    /// </summary>
    private void Stopwatch_TAB_EnabledChanged(object sender, EventArgs e) {
      stopwatch_CTRL1.Enabled = !Enabled;
      stopwatch_CTRL2.Enabled = !Enabled;
      stopwatch_CTRL3.Enabled = !Enabled;
      stopwatch_CTRL4.Enabled = !Enabled;
      stopwatch_CTRL5.Enabled = !Enabled;
      stopwatch_CTRL1.Enabled = Enabled;
      stopwatch_CTRL2.Enabled = Enabled;
      stopwatch_CTRL3.Enabled = Enabled;
      stopwatch_CTRL4.Enabled = Enabled;
      stopwatch_CTRL5.Enabled = Enabled;
    }

    private void Stopwatch_TAB_Resize(object sender, EventArgs e) {
      // Column and row counts come from the first stopwatch's size; if the panel is narrower or
      // shorter than one stopwatch the count is 0 and every stopwatch is hidden.
      int tp1 = this.Width / stopwatch_CTRL1.Width;
      int tp2 = this.Height / stopwatch_CTRL1.Height;
      // Leftover space is split into count plus one equal gaps; for a 240 by 190 panel and 230 by
      // 69 stopwatches this gives 1 column with gap 5 and 2 rows with gap floor(52/3) = 17, so
      // positions (5,17) and (5,103).
      int espaciomediohor = (int)Math.Floor((double)(this.Width - tp1 * stopwatch_CTRL1.Width) / (tp1 + 1));
      int espaciomediover = (int)Math.Floor((double)(this.Height - tp2 * stopwatch_CTRL1.Height) / (tp2 + 1));
      int i = 0;
      // Fills each column top to bottom before moving right, in Controls order, where index 0 is
      // stopwatch_CTRL5 because it was added first.
      for (int px = 0; px < tp1; px++) {
        for (int py = 0; py < tp2; py++) {
          this.Controls[i].Location = new Point(px * this.Controls[i].Width + espaciomediohor + px * espaciomediohor, py * this.Controls[i].Height + espaciomediover + py * espaciomediover);
          this.Controls[i].Visible = true;
          i++;
          if(i>=this.Controls.Count) break;
        }
        if (i >= this.Controls.Count) break;
      }
      for (int ix = i; ix < this.Controls.Count;ix++ ) {
        this.Controls[ix].Visible = false;
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.stopwatch_CTRL4 = new Stopwatch_CTRL();
      this.stopwatch_CTRL3 = new Stopwatch_CTRL();
      this.stopwatch_CTRL2 = new Stopwatch_CTRL();
      this.stopwatch_CTRL1 = new Stopwatch_CTRL();
      this.stopwatch_CTRL5 = new Stopwatch_CTRL();
      this.SuspendLayout();
      // 
      // stopwatch_CTRL4
      // 
      this.stopwatch_CTRL4.Location = new System.Drawing.Point(5, 117);
      this.stopwatch_CTRL4.Name = "stopwatch_CTRL4";
      this.stopwatch_CTRL4.Size = new System.Drawing.Size(230, 69);
      this.stopwatch_CTRL4.TabIndex = 3;
      // 
      // stopwatch_CTRL3
      // 
      this.stopwatch_CTRL3.Location = new System.Drawing.Point(5, 79);
      this.stopwatch_CTRL3.Name = "stopwatch_CTRL3";
      this.stopwatch_CTRL3.Size = new System.Drawing.Size(230, 69);
      this.stopwatch_CTRL3.TabIndex = 2;
      // 
      // stopwatch_CTRL2
      // 
      this.stopwatch_CTRL2.Location = new System.Drawing.Point(5, 42);
      this.stopwatch_CTRL2.Name = "stopwatch_CTRL2";
      this.stopwatch_CTRL2.Size = new System.Drawing.Size(230, 69);
      this.stopwatch_CTRL2.TabIndex = 1;
      // 
      // stopwatch_CTRL1
      // 
      this.stopwatch_CTRL1.Location = new System.Drawing.Point(5, 4);
      this.stopwatch_CTRL1.Name = "stopwatch_CTRL1";
      this.stopwatch_CTRL1.Size = new System.Drawing.Size(230, 69);
      this.stopwatch_CTRL1.TabIndex = 0;
      // 
      // stopwatch_CTRL5
      // 
      this.stopwatch_CTRL5.Location = new System.Drawing.Point(5, 143);
      this.stopwatch_CTRL5.Name = "stopwatch_CTRL5";
      this.stopwatch_CTRL5.Size = new System.Drawing.Size(230, 69);
      this.stopwatch_CTRL5.TabIndex = 4;
      // 
      // Stopwatch_TAB
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.Controls.Add(this.stopwatch_CTRL5);
      this.Controls.Add(this.stopwatch_CTRL4);
      this.Controls.Add(this.stopwatch_CTRL3);
      this.Controls.Add(this.stopwatch_CTRL2);
      this.Controls.Add(this.stopwatch_CTRL1);
      this.Name = "Stopwatch_TAB";
      this.Size = new System.Drawing.Size(240, 190);
      this.Resize += new System.EventHandler(this.Stopwatch_TAB_Resize);
      this.EnabledChanged += new System.EventHandler(this.Stopwatch_TAB_EnabledChanged);
      this.ResumeLayout(false);

    }
    #endregion

	}
}
