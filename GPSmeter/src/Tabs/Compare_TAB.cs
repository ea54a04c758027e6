/*
 * A Windows Forms user control that compares two measurements side by side. The left column shows
 * the manager's current measurement, and the right panel shows the one picked in the combo box. A
 * one-second timer runs only while the control is enabled. On each tick it refreshes both columns
 * from the shared MeasurementsManager, and it rebuilds the combo list when the measurement count
 * differs from the count recorded at the last fill. An unloaded measurement shows translated
 * "Unloaded" texts instead of values, and the left column shows "-" when there is no current
 * measurement.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using GPSmeter.Core;

namespace GPSmeter.Tabs
{
    public class Compare_TAB : UserControl
    {
        private IContainer components;
        private ComboBox COB_measurements;
        private Timer myTimer;
        private Label LBL_len1;
        private Label LBL_time1;
        private Label LBL_avgspd1;
        private Label LBL_area1;
        private Label LBL_maxspd1;
        private Label LBL_standtime1;
        private Label LBL_movetime1;
        private Label LBL_len2;
        private Label LBL_time2;
        private Label LBL_avgspd2;
        private Label LBL_area2;
        private Label LBL_standtime2;
        private Label LBL_movetime2;
        private Label LBL_maxspd2;
        private Panel PNL_comparedvalues;
        private Panel PNL_top;
        private Panel PNL_sepatop;
        private Panel PNL_separight;

        /// <summary>
        /// Item count recorded by the last FillMeasurements. It starts at -1, which no count
        /// equals, so the first tick triggers a fill. It stays -1 while there are no measurements,
        /// because only a fill with Count &gt; 0 updates it.
        /// </summary>
        private int oldmcount = -1;
        #region Konstruktor und Initialisierung
        public Compare_TAB()
        {
            InitializeComponent();
            LocalizeForm();
        }

        public void LocalizeForm()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose; the base call then
            // disposes the child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Left-column labels sit directly on the control, while right-column
        /// labels live in PNL_comparedvalues docked right, and the two separators are 1-pixel black
        /// panels. The order of Controls.Add decides which docked panel claims its edge first, so
        /// reordering it changes the layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.COB_measurements = new ComboBox();
            this.myTimer = new Timer();
            this.LBL_len1 = new Label();
            this.LBL_time1 = new Label();
            this.LBL_avgspd1 = new Label();
            this.LBL_area1 = new Label();
            this.LBL_maxspd1 = new Label();
            this.LBL_standtime1 = new Label();
            this.LBL_movetime1 = new Label();
            this.LBL_len2 = new Label();
            this.LBL_time2 = new Label();
            this.LBL_avgspd2 = new Label();
            this.LBL_area2 = new Label();
            this.LBL_standtime2 = new Label();
            this.LBL_movetime2 = new Label();
            this.LBL_maxspd2 = new Label();
            this.PNL_comparedvalues = new Panel();
            this.PNL_top = new Panel();
            this.PNL_sepatop = new Panel();
            this.PNL_separight = new Panel();
            this.PNL_comparedvalues.SuspendLayout();
            this.PNL_top.SuspendLayout();
            this.SuspendLayout();
            // 
            // COB_measurements
            // 
            this.COB_measurements.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.COB_measurements.Font = new Font("Tahoma", 10F, FontStyle.Regular);
            this.COB_measurements.Location = new Point(3, 3);
            this.COB_measurements.Name = "COB_measurements";
            this.COB_measurements.Size = new Size(234, 24);
            this.COB_measurements.TabIndex = 2;
            // 
            // myTimer
            // 
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new EventHandler(this.myTimer_Tick);
            // 
            // LBL_len1
            // 
            this.LBL_len1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LBL_len1.Location = new Point(3, 33);
            this.LBL_len1.Name = "LBL_len1";
            this.LBL_len1.Size = new Size(110, 20);
            this.LBL_len1.Text = "-";
            this.LBL_len1.TextAlign = ContentAlignment.TopRight;
            // 
            // LBL_time1
            // 
            this.LBL_time1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LBL_time1.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.LBL_time1.Location = new Point(3, 195);
            this.LBL_time1.Name = "LBL_time1";
            this.LBL_time1.Size = new Size(110, 20);
            this.LBL_time1.Text = "-";
            this.LBL_time1.TextAlign = ContentAlignment.TopRight;
            // 
            // LBL_avgspd1
            // 
            this.LBL_avgspd1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LBL_avgspd1.Location = new Point(3, 71);
            this.LBL_avgspd1.Name = "LBL_avgspd1";
            this.LBL_avgspd1.Size = new Size(110, 20);
            this.LBL_avgspd1.Text = "-";
            this.LBL_avgspd1.TextAlign = ContentAlignment.TopRight;
            // 
            // LBL_area1
            // 
            this.LBL_area1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LBL_area1.Location = new Point(3, 51);
            this.LBL_area1.Name = "LBL_area1";
            this.LBL_area1.Size = new Size(110, 20);
            this.LBL_area1.Text = "-";
            this.LBL_area1.TextAlign = ContentAlignment.TopRight;
            // 
            // LBL_maxspd1
            // 
            this.LBL_maxspd1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LBL_maxspd1.Location = new Point(3, 91);
            this.LBL_maxspd1.Name = "LBL_maxspd1";
            this.LBL_maxspd1.Size = new Size(110, 20);
            this.LBL_maxspd1.Text = "-";
            this.LBL_maxspd1.TextAlign = ContentAlignment.TopRight;
            // 
            // LBL_standtime1
            // 
            this.LBL_standtime1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LBL_standtime1.Location = new Point(3, 175);
            this.LBL_standtime1.Name = "LBL_standtime1";
            this.LBL_standtime1.Size = new Size(110, 20);
            this.LBL_standtime1.Text = "-";
            this.LBL_standtime1.TextAlign = ContentAlignment.TopRight;
            // 
            // LBL_movetime1
            // 
            this.LBL_movetime1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LBL_movetime1.Location = new Point(3, 155);
            this.LBL_movetime1.Name = "LBL_movetime1";
            this.LBL_movetime1.Size = new Size(110, 20);
            this.LBL_movetime1.Text = "-";
            this.LBL_movetime1.TextAlign = ContentAlignment.TopRight;
            // 
            // LBL_len2
            // 
            this.LBL_len2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LBL_len2.Location = new Point(7, 3);
            this.LBL_len2.Name = "LBL_len2";
            this.LBL_len2.Size = new Size(110, 20);
            this.LBL_len2.Text = "-";
            // 
            // LBL_time2
            // 
            this.LBL_time2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.LBL_time2.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.LBL_time2.Location = new Point(7, 165);
            this.LBL_time2.Name = "LBL_time2";
            this.LBL_time2.Size = new Size(110, 20);
            this.LBL_time2.Text = "-";
            // 
            // LBL_avgspd2
            // 
            this.LBL_avgspd2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LBL_avgspd2.Location = new Point(7, 41);
            this.LBL_avgspd2.Name = "LBL_avgspd2";
            this.LBL_avgspd2.Size = new Size(110, 20);
            this.LBL_avgspd2.Text = "-";
            // 
            // LBL_area2
            // 
            this.LBL_area2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LBL_area2.Location = new Point(7, 21);
            this.LBL_area2.Name = "LBL_area2";
            this.LBL_area2.Size = new Size(110, 20);
            this.LBL_area2.Text = "-";
            // 
            // LBL_standtime2
            // 
            this.LBL_standtime2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.LBL_standtime2.Location = new Point(7, 145);
            this.LBL_standtime2.Name = "LBL_standtime2";
            this.LBL_standtime2.Size = new Size(110, 20);
            this.LBL_standtime2.Text = "-";
            // 
            // LBL_movetime2
            // 
            this.LBL_movetime2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.LBL_movetime2.Location = new Point(7, 125);
            this.LBL_movetime2.Name = "LBL_movetime2";
            this.LBL_movetime2.Size = new Size(110, 20);
            this.LBL_movetime2.Text = "-";
            // 
            // LBL_maxspd2
            // 
            this.LBL_maxspd2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LBL_maxspd2.Location = new Point(7, 61);
            this.LBL_maxspd2.Name = "LBL_maxspd2";
            this.LBL_maxspd2.Size = new Size(110, 20);
            this.LBL_maxspd2.Text = "-";
            // 
            // PNL_comparedvalues
            // 
            this.PNL_comparedvalues.BackColor = Color.FromArgb(175, 175, 175);
            this.PNL_comparedvalues.Controls.Add(this.LBL_maxspd2);
            this.PNL_comparedvalues.Controls.Add(this.LBL_movetime2);
            this.PNL_comparedvalues.Controls.Add(this.LBL_standtime2);
            this.PNL_comparedvalues.Controls.Add(this.LBL_area2);
            this.PNL_comparedvalues.Controls.Add(this.LBL_avgspd2);
            this.PNL_comparedvalues.Controls.Add(this.LBL_time2);
            this.PNL_comparedvalues.Controls.Add(this.LBL_len2);
            this.PNL_comparedvalues.Dock = DockStyle.Right;
            this.PNL_comparedvalues.Location = new Point(120, 30);
            this.PNL_comparedvalues.Name = "PNL_comparedvalues";
            this.PNL_comparedvalues.Size = new Size(120, 187);
            // 
            // PNL_top
            // 
            this.PNL_top.BackColor = Color.FromArgb(175, 175, 175);
            this.PNL_top.Controls.Add(this.COB_measurements);
            this.PNL_top.Dock = DockStyle.Top;
            this.PNL_top.Location = new Point(0, 0);
            this.PNL_top.Name = "PNL_top";
            this.PNL_top.Size = new Size(240, 30);
            // 
            // PNL_sepatop
            // 
            this.PNL_sepatop.BackColor = Color.Black;
            this.PNL_sepatop.Dock = DockStyle.Top;
            this.PNL_sepatop.Location = new Point(0, 30);
            this.PNL_sepatop.Name = "PNL_sepatop";
            this.PNL_sepatop.Size = new Size(120, 1);
            // 
            // PNL_separight
            // 
            this.PNL_separight.BackColor = Color.Black;
            this.PNL_separight.Dock = DockStyle.Right;
            this.PNL_separight.Location = new Point(119, 31);
            this.PNL_separight.Name = "PNL_separight";
            this.PNL_separight.Size = new Size(1, 186);
            // 
            // Compare_TAB
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoValidate = AutoValidate.EnablePreventFocusChange;
            this.BackColor = Color.FromArgb(222, 222, 222);
            this.Controls.Add(this.PNL_separight);
            this.Controls.Add(this.PNL_sepatop);
            this.Controls.Add(this.LBL_movetime1);
            this.Controls.Add(this.LBL_standtime1);
            this.Controls.Add(this.LBL_maxspd1);
            this.Controls.Add(this.LBL_area1);
            this.Controls.Add(this.LBL_avgspd1);
            this.Controls.Add(this.LBL_time1);
            this.Controls.Add(this.LBL_len1);
            this.Controls.Add(this.PNL_comparedvalues);
            this.Controls.Add(this.PNL_top);
            this.Name = "Compare_TAB";
            this.Size = new Size(240, 217);
            this.EnabledChanged += new EventHandler(this.Compare_TAB_EnabledChanged);
            this.PNL_comparedvalues.ResumeLayout(false);
            this.PNL_top.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Weitere Methoden
        /// <summary>
        /// Rebuilds the combo box from the manager's names in index order, so combo index i always
        /// names MeasurementsManager.Get(i). With zero measurements it does nothing, leaving the
        /// old items and oldmcount in place.
        /// </summary>
        private void FillMeasurements()
        {
            if (GPSmeter.Core.MeasurementsManager.Count > 0)
            {
                int old = COB_measurements.SelectedIndex;
                // Suppresses repainting while the list is cleared and refilled.
                COB_measurements.BeginUpdate();
                COB_measurements.Items.Clear();

                // alle Messungen in die ComboBox übertragen
                for (int i = 0; i < GPSmeter.Core.MeasurementsManager.Count; i++)
                {
                    COB_measurements.Items.Add(GPSmeter.Core.MeasurementsManager.Get(i).Name);
                }
                // wenn der alte Wert noch vorhanden
                if (old >= 0 && old < COB_measurements.Items.Count)
                {
                    COB_measurements.SelectedIndex = old;
                }
                else
                {
                    COB_measurements.SelectedIndex = 0;
                }
                // Recording the count stops the timer from refilling, and resetting the user's
                // selection, on every tick until the count changes.
                oldmcount = COB_measurements.Items.Count;
                COB_measurements.EndUpdate();
            }
        }
        #endregion

        #region ereignisbehandlung
        /// <summary>
        /// Refills when the tab is enabled or disabled and starts or stops the timer to match, so
        /// refreshes happen only while the control is enabled.
        /// </summary>
        private void Compare_TAB_EnabledChanged(object sender, EventArgs e)
        {
            FillMeasurements();
            myTimer.Enabled = Enabled;
        }

        private void myTimer_Tick(object sender, EventArgs e)
        {
            // Processes pending window messages before the refresh work of this tick.
            Application.DoEvents();

            if (oldmcount != GPSmeter.Core.MeasurementsManager.Count)
            {
                FillMeasurements();
            }

            // With no measurements the labels keep whatever text they last had.
            if (GPSmeter.Core.MeasurementsManager.Count > 0)
            {
                // Any exception ends this tick's update silently. Labels already assigned keep
                // their new text, and the rest keep the old text until the next tick.
                try
                {
                    if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement != null)
                    {
                        if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Status != Measurement.MeasurementStatus.Unloaded)
                        {
                            LBL_area1.Text = GPSmeter.Core.MeasurementsManager.FormatArea(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.AreaMarkers, true, false);
                            // The left column prefixes its markers ("ø ", "[MAX] ") and aligns
                            // right, while the right column appends them, so the markers sit on
                            // the outer edges.
                            LBL_avgspd1.Text = "ø " + GPSmeter.Core.MeasurementsManager.FormatSpeed(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.AverageSpeedOverall);
                            LBL_len1.Text = GPSmeter.Core.MeasurementsManager.FormatLength(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Distance, true, false);
                            LBL_maxspd1.Text = "[MAX] " + GPSmeter.Core.MeasurementsManager.FormatSpeed(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.MaximumSpeed);
                            // Moving time is total metering time minus standing time. For example,
                            // 10 min metered with 3 min standing shows 7 min.
                            LBL_movetime1.Text = GPSmeter.Core.MeasurementsManager.FormatTimespan(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.MeteringTime.Subtract(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.NoMoveTime), false);
                            LBL_standtime1.Text = GPSmeter.Core.MeasurementsManager.FormatTimespan(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.NoMoveTime, false);
                            LBL_time1.Text = GPSmeter.Core.MeasurementsManager.FormatTimespan(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.MeteringTime, false);
                        }
                        else
                        {
                            LBL_area1.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                            LBL_avgspd1.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                            LBL_len1.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                            LBL_maxspd1.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                            LBL_movetime1.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                            LBL_standtime1.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                            LBL_time1.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                        }
                    }
                    else
                    {
                        LBL_area1.Text = "-";
                        LBL_avgspd1.Text = "-";
                        LBL_len1.Text = "-";
                        LBL_maxspd1.Text = "-";
                        LBL_movetime1.Text = "-";
                        LBL_standtime1.Text = "-";
                        LBL_time1.Text = "-";
                    }

                    // The combo's SelectedIndex is passed straight to Get, relying on the index
                    // order set by FillMeasurements. Anything thrown here for an out-of-range
                    // index is absorbed by the catch below.
                    if (GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).Status != Measurement.MeasurementStatus.Unloaded)
                    {
                        LBL_area2.Text = GPSmeter.Core.MeasurementsManager.FormatArea(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).AreaMarkers, true, false);
                        LBL_avgspd2.Text = GPSmeter.Core.MeasurementsManager.FormatSpeed(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).AverageSpeedOverall) + " ø";
                        LBL_len2.Text = GPSmeter.Core.MeasurementsManager.FormatLength(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).Distance, true, false);
                        LBL_maxspd2.Text = GPSmeter.Core.MeasurementsManager.FormatSpeed(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).MaximumSpeed) + " [MAX]";
                        // Same derivation as the left column: MeteringTime minus NoMoveTime.
                        LBL_movetime2.Text = GPSmeter.Core.MeasurementsManager.FormatTimespan(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).MeteringTime.Subtract(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).NoMoveTime), false);
                        LBL_standtime2.Text = GPSmeter.Core.MeasurementsManager.FormatTimespan(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).NoMoveTime, false);
                        LBL_time2.Text = GPSmeter.Core.MeasurementsManager.FormatTimespan(GPSmeter.Core.MeasurementsManager.Get(COB_measurements.SelectedIndex).MeteringTime, false);
                    }
                    else
                    {
                        LBL_area2.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                        LBL_avgspd2.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                        LBL_len2.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                        LBL_maxspd2.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                        LBL_movetime2.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                        LBL_standtime2.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                        LBL_time2.Text = ConfigManager.myLanguageManager.Translate("Unloaded");
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
