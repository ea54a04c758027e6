/*
 * A settings panel that lets the user pick maximum horizontal and vertical DOP thresholds from 1
 * to 8 and shows the current DOP readings against them. Each track bar change is written both to
 * GPSinterface and to ConfigManager. A timer tick clamps the stored thresholds to 8, moves the
 * track bars to the stored values, rebuilds the translated labels and turns the status lines red
 * when the current DOP is above its threshold. The timer runs only while the control is enabled,
 * and enabling it refreshes the labels at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia.GPS;

namespace GPSmeter.Tabs {
  public class Precision_TAB : System.Windows.Forms.UserControl {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label LBL_precision_vertical;
    private System.Windows.Forms.Label LBL_precision_horizontal;
    private System.Windows.Forms.Label LBL_maximumVDOP;
    private System.Windows.Forms.Label LBL_maximumHDOP;
    private System.Windows.Forms.Label LBL_current_VDOP;
    private System.Windows.Forms.Label LBL_current_HDOP;
    private System.Windows.Forms.TrackBar TB_vdop;
    private System.Windows.Forms.TrackBar TB_hdop;
    private System.Windows.Forms.Timer myTimer;

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
      // The timer is created directly rather than through components, so it is disposed here on
      // its own.
      myTimer.Dispose();
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.LBL_precision_vertical = new System.Windows.Forms.Label();
      this.LBL_precision_horizontal = new System.Windows.Forms.Label();
      this.LBL_maximumVDOP = new System.Windows.Forms.Label();
      this.LBL_maximumHDOP = new System.Windows.Forms.Label();
      this.LBL_current_VDOP = new System.Windows.Forms.Label();
      this.LBL_current_HDOP = new System.Windows.Forms.Label();
      this.TB_vdop = new System.Windows.Forms.TrackBar();
      this.TB_hdop = new System.Windows.Forms.TrackBar();
      this.myTimer = new System.Windows.Forms.Timer();
      this.SuspendLayout();
      // 
      // LBL_precision_vertical
      // 
      this.LBL_precision_vertical.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.LBL_precision_vertical.ForeColor = System.Drawing.Color.Black;
      this.LBL_precision_vertical.Location = new System.Drawing.Point(3, 151);
      this.LBL_precision_vertical.Name = "LBL_precision_vertical";
      this.LBL_precision_vertical.Size = new System.Drawing.Size(234, 20);
      this.LBL_precision_vertical.Text = "label2";
      // 
      // LBL_precision_horizontal
      // 
      this.LBL_precision_horizontal.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.LBL_precision_horizontal.ForeColor = System.Drawing.Color.Black;
      this.LBL_precision_horizontal.Location = new System.Drawing.Point(3, 67);
      this.LBL_precision_horizontal.Name = "LBL_precision_horizontal";
      this.LBL_precision_horizontal.Size = new System.Drawing.Size(234, 20);
      this.LBL_precision_horizontal.Text = "label1";
      // 
      // LBL_maximumVDOP
      // 
      this.LBL_maximumVDOP.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.LBL_maximumVDOP.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.LBL_maximumVDOP.ForeColor = System.Drawing.Color.Black;
      this.LBL_maximumVDOP.Location = new System.Drawing.Point(3, 109);
      this.LBL_maximumVDOP.Name = "LBL_maximumVDOP";
      this.LBL_maximumVDOP.Size = new System.Drawing.Size(234, 20);
      this.LBL_maximumVDOP.Text = "Horizontal (HDOP)";
      // 
      // LBL_maximumHDOP
      // 
      this.LBL_maximumHDOP.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.LBL_maximumHDOP.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.LBL_maximumHDOP.ForeColor = System.Drawing.Color.Black;
      this.LBL_maximumHDOP.Location = new System.Drawing.Point(3, 25);
      this.LBL_maximumHDOP.Name = "LBL_maximumHDOP";
      this.LBL_maximumHDOP.Size = new System.Drawing.Size(234, 20);
      this.LBL_maximumHDOP.Text = "Horizontal (HDOP)";
      // 
      // LBL_current_VDOP
      // 
      this.LBL_current_VDOP.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.LBL_current_VDOP.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.LBL_current_VDOP.ForeColor = System.Drawing.Color.Black;
      this.LBL_current_VDOP.Location = new System.Drawing.Point(3, 88);
      this.LBL_current_VDOP.Name = "LBL_current_VDOP";
      this.LBL_current_VDOP.Size = new System.Drawing.Size(234, 20);
      this.LBL_current_VDOP.Text = "Current HDOP: 2,23 (Good)";
      // 
      // LBL_current_HDOP
      // 
      this.LBL_current_HDOP.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.LBL_current_HDOP.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.LBL_current_HDOP.ForeColor = System.Drawing.Color.Black;
      this.LBL_current_HDOP.Location = new System.Drawing.Point(3, 4);
      this.LBL_current_HDOP.Name = "LBL_current_HDOP";
      this.LBL_current_HDOP.Size = new System.Drawing.Size(234, 20);
      this.LBL_current_HDOP.Text = "Current";
      // 
      // TB_vdop
      // 
      this.TB_vdop.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.TB_vdop.Location = new System.Drawing.Point(3, 130);
      this.TB_vdop.Maximum = 8;
      this.TB_vdop.Minimum = 1;
      this.TB_vdop.Name = "TB_vdop";
      this.TB_vdop.Size = new System.Drawing.Size(234, 20);
      this.TB_vdop.TabIndex = 13;
      this.TB_vdop.TickStyle = System.Windows.Forms.TickStyle.None;
      this.TB_vdop.Value = 1;
      this.TB_vdop.ValueChanged += new System.EventHandler(this.TB_vdop_ValueChanged);
      // 
      // TB_hdop
      // 
      this.TB_hdop.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.TB_hdop.Location = new System.Drawing.Point(3, 46);
      this.TB_hdop.Maximum = 8;
      this.TB_hdop.Minimum = 1;
      this.TB_hdop.Name = "TB_hdop";
      this.TB_hdop.Size = new System.Drawing.Size(234, 20);
      this.TB_hdop.TabIndex = 6;
      this.TB_hdop.TickStyle = System.Windows.Forms.TickStyle.None;
      this.TB_hdop.Value = 1;
      this.TB_hdop.ValueChanged += new System.EventHandler(this.TB_hdop_ValueChanged);
      // 
      // myTimer
      // 
      this.myTimer.Enabled = true;
      this.myTimer.Tick += new EventHandler(myTimer_Tick);
      // 
      // Precision_TAB
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
      this.Controls.Add(this.LBL_precision_vertical);
      this.Controls.Add(this.LBL_precision_horizontal);
      this.Controls.Add(this.LBL_maximumVDOP);
      this.Controls.Add(this.LBL_maximumHDOP);
      this.Controls.Add(this.LBL_current_VDOP);
      this.Controls.Add(this.LBL_current_HDOP);
      this.Controls.Add(this.TB_vdop);
      this.Controls.Add(this.TB_hdop);
      this.Name = "Precision_TAB";
      this.Size = new System.Drawing.Size(240, 176);
      this.EnabledChanged += new EventHandler(this.Precision_TAB_EnabledChanged);
      this.ResumeLayout(false);

    }
    #endregion

    public Precision_TAB() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary>
    /// The track bar range of 1 to 8 bounds the value written to both places.
    /// </summary>
    private void TB_hdop_ValueChanged(object sender, EventArgs e) {
      GPSinterface.SetMaximumHDOP(TB_hdop.Value);
      ConfigManager.maxhdop = TB_hdop.Value;
    }

    private void TB_vdop_ValueChanged(object sender, EventArgs e) {
      GPSinterface.SetMaximumVDOP(TB_vdop.Value);
      ConfigManager.maxvdop = TB_vdop.Value;
    }

    private void Precision_TAB_EnabledChanged(object sender, EventArgs e) {
      // Refreshes immediately so the labels are current without waiting for the first tick.
      if (this.Enabled) myTimer_Tick(null, new EventArgs());
      myTimer.Enabled = this.Enabled;
    }

    private void myTimer_Tick(object sender, EventArgs e) {
      try {

        // Stored values above 8 would not fit the track bar maximum, so they are capped at 8 in
        // both places before being assigned.
        if (ConfigManager.maxhdop > 8) {
          GPSinterface.SetMaximumHDOP(8);
          ConfigManager.maxhdop = 8;
        }
        if (ConfigManager.maxvdop > 8) {
          GPSinterface.SetMaximumVDOP(8);
          ConfigManager.maxvdop = 8;
        }

        // When the assigned value differs, ValueChanged fires and writes the same value back, so
        // the bars follow thresholds changed elsewhere. A stored value below 1 makes the
        // assignment throw, and the empty catch then skips the rest of this tick.
        TB_vdop.Value = ConfigManager.maxvdop;
        TB_hdop.Value = ConfigManager.maxhdop;

        LBL_current_HDOP.Text = ConfigManager.myLanguageManager.Translate("Current") + " HDOP: " + GPSinterface.CurrentHDOP.Value + " (" + GPSinterface.CurrentHDOPRating + ")";
        LBL_maximumHDOP.Text = "HDOP " + ConfigManager.myLanguageManager.Translate("Threshold value") + ": " + GPSinterface.CurrentMaximumHDOP + " (" + GPSinterface.GetDOPRating(GPSinterface.CurrentMaximumHDOP) + ")";
        LBL_current_VDOP.Text = ConfigManager.myLanguageManager.Translate("Current") + " VDOP: " + GPSinterface.CurrentVDOP.Value + " (" + GPSinterface.CurrentVDOPRating + ")";
        LBL_maximumVDOP.Text = "VDOP " + ConfigManager.myLanguageManager.Translate("Threshold value") + ": " + GPSinterface.CurrentMaximumVDOP + " (" + GPSinterface.GetDOPRating(GPSinterface.CurrentMaximumVDOP) + ")";

        // Compares against the ConfigManager threshold; for example a current HDOP of 2.23 with a
        // threshold of 2 shows the red "ignored" text.
        if (GPSinterface.CurrentHDOP.Value > ConfigManager.maxhdop) {
          LBL_precision_horizontal.ForeColor = Color.Red;
          LBL_precision_horizontal.Text = ConfigManager.myLanguageManager.Translate("Positions are being ignored!");
        } else {
          LBL_precision_horizontal.ForeColor = Color.Black;
          LBL_precision_horizontal.Text = ConfigManager.myLanguageManager.Translate("Positions are being accepted.");
        }
        if (GPSinterface.CurrentVDOP.Value > ConfigManager.maxvdop) {
          LBL_precision_vertical.ForeColor = Color.Red;
          LBL_precision_vertical.Text = ConfigManager.myLanguageManager.Translate("Altitudes are being ignored!");
        } else {
          LBL_precision_vertical.ForeColor = System.Drawing.Color.Black;
          LBL_precision_vertical.Text = ConfigManager.myLanguageManager.Translate("Altitudes are being accepted.");
        }
      } catch (Exception) { }
    }

  }
}
