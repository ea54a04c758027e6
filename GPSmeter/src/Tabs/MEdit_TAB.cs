/*
 * Shows the points of the current measurement in a DataGrid one page at a time, with buttons that
 * move the page start and a header that shows the visible range or the selected point. Enabling
 * the control or pressing a paging button calls Refill, which starts a background thread whose
 * only work is to marshal UpdateGrid back onto the UI thread. UpdateGrid fills a reused DataTable
 * row by row and pumps messages between rows. Refill clears the shared update flag, which the fill
 * loop checks before each row. startIndex is shared by the buttons, the fill and the cell-change
 * handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;
namespace GPSmeter.Tabs
{
    /// <summary>
    /// Tab that lists the points of the current measurement in a paged grid.
    /// </summary>
    public class MEdit_TAB : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Worker started by Refill; its only work is RefillRunner, and each Refill replaces it
        /// with a new thread.
        /// </summary>
        private System.Threading.Thread refillerThread;
        private System.Windows.Forms.Panel PNL_top;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel PNL_left;
        private System.Windows.Forms.Panel PNL_right;
        /// <summary>
        /// Zero-based index of the first point on the page; the left buttons clamp it at 0 and the
        /// right buttons at Count - 1, and UpdateGrid and the cell handler add it to row positions
        /// to get point indexes.
        /// </summary>
        private int startIndex;
        private System.Windows.Forms.Panel PNL_info;
        private System.Windows.Forms.Panel PNL_info_right;
        private System.Windows.Forms.Panel PNL_info_left;
        private System.Windows.Forms.Panel PNL_info_bottom;
        private System.Windows.Forms.Label LBL_info;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button BTN_right_fast;
        private System.Windows.Forms.Button BTN_right_slow;
        private System.Windows.Forms.Button BTN_left_fast;
        private System.Windows.Forms.Button BTN_left_slow;
        private System.Windows.Forms.Panel PNL_header;
        private System.Windows.Forms.Label LBL_header;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel6;
        /// <summary>
        /// True while UpdateGrid is adding rows; Refill clears it, and both the fill loop and the
        /// binding step check it.
        /// </summary>
        private bool update = false;
        /// <summary>
        /// Table built once with an integer ID column and text columns named by translated headers,
        /// then cleared and refilled for each page.
        /// </summary>
        private DataTable dt;

        /// <summary>
        /// Lets the worker thread marshal UpdateGrid through Invoke.
        /// </summary>
        private delegate void d_UpdateDataGrid();

        /// <summary>
        /// Initializes a new instance of the <see cref="MEdit_TAB"/> class.
        /// </summary>
        public MEdit_TAB()
        {
          InitializeComponent();

          // Hidden until a fill begins; UpdateGrid shows it for the loop and hides it again.
          progressBar1.Hide();
        }


        /// <summary>
        /// Localizes the form.
        /// </summary>
        public void LocalizeForm()
        {
        }

        /// <summary>
        /// Handles the EnabledChanged event of the MEdit_TAB control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MEdit_TAB_EnabledChanged(object sender, System.EventArgs e)
        {

          //We are opened - refill the grid
          if (this.Enabled == true)
          {
            // The page is rebuilt each time the tab is enabled, so the grid reflects the current
            // measurement at that moment.
            this.Refill();
          }
        }


        /// <summary>
        /// Refills this instance.
        /// </summary>
        private void Refill()
        {

          // The previous worker is stopped before a new one is started.
          if (this.refillerThread != null)
          {
            this.refillerThread.Abort();
          }

          // A paging click handled inside the DoEvents call in UpdateGrid reaches here, so
          // clearing the flag makes the running fill loop stop at its next check.
          update = false;
          (this.refillerThread = new Thread(new ThreadStart(this.RefillRunner))).IsBackground = true;
          // As a background thread it does not keep the application running at exit; the lower
          // priority only affects the short step before Invoke.
          this.refillerThread.Priority = ThreadPriority.BelowNormal;
          this.refillerThread.Start();
        }


        /// <summary>
        /// Refillers the runner.
        /// </summary>
        private void RefillRunner()
        {
          //We are invoking from thread!
          if (this.InvokeRequired == true)
          {
            // Invoke blocks this worker until UpdateGrid finishes on the UI thread, so all grid
            // and label access happens there.
            Invoke(new d_UpdateDataGrid(UpdateGrid));
          }
          else
          {
            // Reached only when RefillRunner is called on the UI thread itself.
            this.UpdateGrid();
          }
        }

        /// <summary>
        /// Updates the grid.
        /// </summary>
        private void UpdateGrid()
        {

          // Read once so the whole fill works on one measurement object.
          GPSmeter.Core.Measurement Measurement = GPSmeter.Core.MeasurementsManager.CurrentMeasurement;
          if (Measurement != null)
          {
            //Measurement should be stopped or paused!
            if (Measurement.Status == GPSmeter.Core.Measurement.MeasurementStatus.Stopped ||
                Measurement.Status == GPSmeter.Core.Measurement.MeasurementStatus.Paused)
            {
              // Any status other than stopped or paused falls through to the message at the end
              // and leaves the grid as it was.
              dataGrid1.Enabled = false;
              dataGrid1.SuspendLayout();

              // Unbinding before the table is cleared and refilled keeps the grid off the table
              // while it changes; it is rebound only if the fill completes.
              dataGrid1.DataSource = null;

              //reset the datatatable
              if (dt == null)
              {
                dt = new DataTable();

                // ID is typed Int32; the other columns default to string. Their names are the
                // translated strings, and rows are later filled through the same Translate calls.
                DataColumn column = new DataColumn("ID", System.Type.GetType("System.Int32"));
                dt.Columns.Add(column);
                dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Timestamp"));
                dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Location"));
                dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Altitude"));
                dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Speed"));
                dt.Columns.Add(ConfigManager.myLanguageManager.Translate("Heading"));
              }
              else
              {
                // Clear removes the rows but keeps the columns made on the first fill.
                dt.Clear();
              }



              // A page covers ten percent of the points, and endIndex is inclusive. For 250 points
              // and startIndex 50, the page runs from 50 to 75, which is 26 rows, capped at the
              // last point. Fewer than ten points still give pages of two rows.
              int endIndex = this.startIndex + Math.Max(1, (int)(Measurement.Count * 0.1));
              // Capping at Count - 1 keeps Get in range; with no points endIndex becomes -1 and
              // the loop adds nothing.
              if (endIndex > Measurement.Count - 1)
              {
                endIndex = Measurement.Count - 1;
              }

              progressBar1.Minimum = startIndex;
              // Max keeps Maximum from falling below Minimum when endIndex is capped below
              // startIndex, as with an empty measurement.
              progressBar1.Maximum = Math.Max(startIndex, endIndex);
              progressBar1.Show();
              DataRow dr;
              GPSmeter.Core.MeasurementPoint mp;

              int i = startIndex;
              this.update = true;
              // Header shows 1-based IDs: startIndex 50 and endIndex 75 give 51 - 76.
              LBL_header.Text = ConfigManager.myLanguageManager.Translate("Visible IDs") + ": " + (i + 1).ToString() + " - " + (endIndex + 1).ToString();

              // BeginLoadData suspends notifications, index upkeep and constraints until
              // EndLoadData, which is reached even when the loop ends early.
              dt.BeginLoadData();
              for (; this.update == true && i <= endIndex; i++)
              {

                progressBar1.Value = i;
                // Counter is relative to the page: the first row of a 26-row page shows [1/26].
                LBL_info.Text = ConfigManager.myLanguageManager.Translate("Loading") + " [" + (i - startIndex + 1).ToString() + '/' + (endIndex - startIndex + 1).ToString() + "]";

                dr = dt.NewRow();
                mp = Measurement.Get(i);
                // IDs are one-based, so point 0 shows as ID 1; the cell handler applies the same
                // +1.
                dr["ID"] = i + 1;
                // Short date and long time joined by a space.
                dr[ConfigManager.myLanguageManager.Translate("Timestamp")] = mp.Timestamp.ToShortDateString() + " " + mp.Timestamp.ToLongTimeString();
                dr[ConfigManager.myLanguageManager.Translate("Location")] = GPSmeter.Core.MeasurementsManager.FormatPosition(mp);
                dr[ConfigManager.myLanguageManager.Translate("Altitude")] = GPSmeter.Core.MeasurementsManager.FormatLength(mp.Altitude, true, false);
                dr[ConfigManager.myLanguageManager.Translate("Speed")] = GPSmeter.Core.MeasurementsManager.FormatSpeed(mp.Speed);
                // Heading is rounded to whole degrees, so 187.6 becomes 188°.
                dr[ConfigManager.myLanguageManager.Translate("Heading")] = Math.Round(mp.Heading, 0) + "°";

                dt.Rows.Add(dr);
                // Pumps pending messages between rows so the progress bar and label repaint and
                // paging clicks are handled during the fill.
                Application.DoEvents();
              }
              dt.EndLoadData();

              // Checked again so that a cleared flag skips the summary label and the binding.
              if (this.update == true)
              {
                // Shows, for example, 51 - 76 [250]: the first and last 1-based ID and the total
                // point count.
                LBL_info.Text = (startIndex + 1) + " - " + (endIndex + 1) + " [" + Measurement.Count + "]";
              }

              if (this.update == true)
              {
                dataGrid1.DataSource = dt;
              }

              // Layout and input are restored on every pass that reaches here, whether or not the
              // table was bound.
              dataGrid1.ResumeLayout();
              dataGrid1.Enabled = true;
              progressBar1.Hide();
              return;
            }

            LBL_header.Text = ConfigManager.myLanguageManager.Translate("Please stop or pause measurement!");
          }
          else
          {
            LBL_header.Text = ConfigManager.myLanguageManager.Translate("No measurement selected!");
          }

        }


        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.PNL_top = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PNL_left = new System.Windows.Forms.Panel();
            this.PNL_right = new System.Windows.Forms.Panel();
            this.PNL_info = new System.Windows.Forms.Panel();
            this.LBL_info = new System.Windows.Forms.Label();
            this.BTN_left_fast = new System.Windows.Forms.Button();
            this.BTN_left_slow = new System.Windows.Forms.Button();
            this.BTN_right_fast = new System.Windows.Forms.Button();
            this.BTN_right_slow = new System.Windows.Forms.Button();
            this.PNL_info_right = new System.Windows.Forms.Panel();
            this.PNL_info_left = new System.Windows.Forms.Panel();
            this.PNL_info_bottom = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.PNL_header = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.LBL_header = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.PNL_info.SuspendLayout();
            this.PNL_header.SuspendLayout();
            this.SuspendLayout();
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(128)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(5, 21);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(265, 174);
            this.dataGrid1.TabIndex = 0;
            this.dataGrid1.CurrentCellChanged += new System.EventHandler(this.dataGrid1_CurrentCellChanged);
            this.PNL_top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.PNL_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_top.Location = new System.Drawing.Point(0, 0);
            this.PNL_top.Name = "PNL_top";
            this.PNL_top.Size = new System.Drawing.Size(275, 5);
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 231);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(275, 5);
            this.PNL_left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.PNL_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.PNL_left.Location = new System.Drawing.Point(0, 5);
            this.PNL_left.Name = "PNL_left";
            this.PNL_left.Size = new System.Drawing.Size(5, 226);
            this.PNL_right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.PNL_right.Dock = System.Windows.Forms.DockStyle.Right;
            this.PNL_right.Location = new System.Drawing.Point(270, 5);
            this.PNL_right.Name = "PNL_right";
            this.PNL_right.Size = new System.Drawing.Size(5, 226);
            this.PNL_info.BackColor = System.Drawing.SystemColors.Control;
            this.PNL_info.Controls.Add(this.LBL_info);
            this.PNL_info.Controls.Add(this.BTN_left_fast);
            this.PNL_info.Controls.Add(this.BTN_left_slow);
            this.PNL_info.Controls.Add(this.BTN_right_fast);
            this.PNL_info.Controls.Add(this.BTN_right_slow);
            this.PNL_info.Controls.Add(this.PNL_info_right);
            this.PNL_info.Controls.Add(this.PNL_info_left);
            this.PNL_info.Controls.Add(this.PNL_info_bottom);
            this.PNL_info.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_info.Location = new System.Drawing.Point(5, 215);
            this.PNL_info.Name = "PNL_info";
            // 25 high, so the paging buttons are 24: Mono draws no caption on a button lower than
            // its font's line plus 10 px.
            this.PNL_info.Size = new System.Drawing.Size(265, 25);
            this.LBL_info.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
            this.LBL_info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_info.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LBL_info.ForeColor = System.Drawing.Color.White;
            this.LBL_info.Location = new System.Drawing.Point(61, 0);
            this.LBL_info.Name = "LBL_info";
            this.LBL_info.Size = new System.Drawing.Size(143, 15);
            this.LBL_info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BTN_left_fast.Dock = System.Windows.Forms.DockStyle.Left;
            this.BTN_left_fast.Location = new System.Drawing.Point(21, 0);
            this.BTN_left_fast.Name = "BTN_left_fast";
            this.BTN_left_fast.Size = new System.Drawing.Size(40, 15);
            this.BTN_left_fast.TabIndex = 7;
            this.BTN_left_fast.Text = "<<";
            this.BTN_left_fast.Click += new System.EventHandler(this.BTN_left_fast_Click);
            this.BTN_left_slow.Dock = System.Windows.Forms.DockStyle.Left;
            this.BTN_left_slow.Location = new System.Drawing.Point(1, 0);
            this.BTN_left_slow.Name = "BTN_left_slow";
            this.BTN_left_slow.Size = new System.Drawing.Size(20, 15);
            this.BTN_left_slow.TabIndex = 6;
            this.BTN_left_slow.Text = "<";
            this.BTN_left_slow.Click += new System.EventHandler(this.BTN_left_slow_Click);
            this.BTN_right_fast.Dock = System.Windows.Forms.DockStyle.Right;
            this.BTN_right_fast.Location = new System.Drawing.Point(204, 0);
            this.BTN_right_fast.Name = "BTN_right_fast";
            this.BTN_right_fast.Size = new System.Drawing.Size(40, 15);
            this.BTN_right_fast.TabIndex = 5;
            this.BTN_right_fast.Text = ">>";
            this.BTN_right_fast.Click += new System.EventHandler(this.BTN_right_fast_Click);
            this.BTN_right_slow.Dock = System.Windows.Forms.DockStyle.Right;
            this.BTN_right_slow.Location = new System.Drawing.Point(244, 0);
            this.BTN_right_slow.Name = "BTN_right_slow";
            this.BTN_right_slow.Size = new System.Drawing.Size(20, 15);
            this.BTN_right_slow.TabIndex = 4;
            this.BTN_right_slow.Text = ">";
            this.BTN_right_slow.Click += new System.EventHandler(this.BTN_right_slow_Click);
            this.PNL_info_right.BackColor = System.Drawing.Color.Black;
            this.PNL_info_right.Dock = System.Windows.Forms.DockStyle.Right;
            this.PNL_info_right.Location = new System.Drawing.Point(264, 0);
            this.PNL_info_right.Name = "PNL_info_right";
            this.PNL_info_right.Size = new System.Drawing.Size(1, 15);
            this.PNL_info_left.BackColor = System.Drawing.Color.Black;
            this.PNL_info_left.Dock = System.Windows.Forms.DockStyle.Left;
            this.PNL_info_left.Location = new System.Drawing.Point(0, 0);
            this.PNL_info_left.Name = "PNL_info_left";
            this.PNL_info_left.Size = new System.Drawing.Size(1, 15);
            this.PNL_info_bottom.BackColor = System.Drawing.Color.Black;
            this.PNL_info_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_info_bottom.Location = new System.Drawing.Point(0, 15);
            this.PNL_info_bottom.Name = "PNL_info_bottom";
            this.PNL_info_bottom.Size = new System.Drawing.Size(265, 1);
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(5, 195);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(265, 20);
            this.PNL_header.BackColor = System.Drawing.SystemColors.Control;
            this.PNL_header.Controls.Add(this.panel6);
            this.PNL_header.Controls.Add(this.LBL_header);
            this.PNL_header.Controls.Add(this.panel3);
            this.PNL_header.Controls.Add(this.panel4);
            this.PNL_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_header.Location = new System.Drawing.Point(5, 5);
            this.PNL_header.Name = "PNL_header";
            this.PNL_header.Size = new System.Drawing.Size(265, 16);
            this.panel6.BackColor = System.Drawing.Color.Black;
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(1, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(263, 1);
            this.LBL_header.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
            this.LBL_header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_header.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LBL_header.ForeColor = System.Drawing.Color.White;
            this.LBL_header.Location = new System.Drawing.Point(1, 0);
            this.LBL_header.Name = "LBL_header";
            this.LBL_header.Size = new System.Drawing.Size(263, 16);
            this.LBL_header.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel3.Location = new System.Drawing.Point(264, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1, 16);
            this.panel4.BackColor = System.Drawing.Color.Black;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1, 16);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.PNL_header);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.PNL_info);
            this.Controls.Add(this.PNL_right);
            this.Controls.Add(this.PNL_left);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PNL_top);
            this.Name = "MEdit_TAB";
            this.Size = new System.Drawing.Size(275, 236);
            this.EnabledChanged += new System.EventHandler(this.MEdit_TAB_EnabledChanged);
            this.PNL_info.ResumeLayout(false);
            this.PNL_header.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// Handles the Click event of the BTN_left_slow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BTN_left_slow_Click(object sender, System.EventArgs e)
        {
          // Without a measurement there is no count to step by, so the page stays where it is.
          if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement == null)
          {
            return;
          }
          // Slow paging steps by ten percent of the points, truncated, and at least one point.
          this.startIndex -= Math.Max(1, (int)(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count * 0.1));
          // Clamped at 0: with 250 points, startIndex 10 minus the slow step of 25 gives -15,
          // which is reset to 0.
          if (this.startIndex < 0)
          {
            this.startIndex = 0;
          }
          this.Refill();
        }

        /// <summary>
        /// Handles the Click event of the BTN_left_fast control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BTN_left_fast_Click(object sender, System.EventArgs e)
        {
          if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement == null)
          {
            return;
          }
          // Fast paging steps by a quarter of the points, truncated and at least one, so 250
          // points give a step of 62.
          this.startIndex -= Math.Max(1, (int)(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count * 0.25));
          if (this.startIndex < 0)
          {
            this.startIndex = 0;
          }
          this.Refill();
        }

        /// <summary>
        /// Handles the Click event of the BTN_right_fast control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BTN_right_fast_Click(object sender, System.EventArgs e)
        {
          if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement == null)
          {
            return;
          }
          this.startIndex += Math.Max(1, (int)(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count * 0.25));
          // The cap lets the last page start at the last point: 250 points, startIndex 200 and
          // step 62 give 262, capped at 249, so one row shows.
          if (this.startIndex > GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count - 1)
          {
            this.startIndex = GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count - 1;
          }
          this.Refill();
        }

        /// <summary>
        /// Handles the Click event of the BTN_right_slow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void BTN_right_slow_Click(object sender, System.EventArgs e)
        {
          if (GPSmeter.Core.MeasurementsManager.CurrentMeasurement == null)
          {
            return;
          }
          this.startIndex += Math.Max(1, (int)(GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count * 0.1));
          // Same cap as the fast button but with the 10 percent step: with 100 points, 95 plus 10
          // gives 105, capped at 99.
          if (this.startIndex > GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count - 1)
          {
            this.startIndex = GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Count - 1;
          }
          this.Refill();
        }

        /// <summary>
        /// Handles the CurrentCellChanged event of the dataGrid1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
        {
          // CurrentRowIndex is -1 when no row is current, and then the header is left alone.
          if (dataGrid1.CurrentRowIndex >= 0 && GPSmeter.Core.MeasurementsManager.CurrentMeasurement != null)
          {
            // Grid rows start at 0 on each page, so adding startIndex gives the point index: row 3
            // with startIndex 50 is point 53, shown as [54].
            GPSmeter.Core.MeasurementPoint mp = GPSmeter.Core.MeasurementsManager.CurrentMeasurement.Get(dataGrid1.CurrentRowIndex + this.startIndex);
            if (mp != null)
            {
              LBL_header.Text = "[" + (dataGrid1.CurrentRowIndex + this.startIndex + 1).ToString() + "] " + mp.Timestamp.ToString();
            }
            else
            {
              // Header is blanked when Get returns null for the computed index.
              LBL_header.Text = "";
            }
          }
        }

    }
}
