/*
 * Shows eleven ControlContainer_CTRL cells on a grid that fits the tab's size. The constructor
 * gives each cell the ControlID stored in ConfigManager and subscribes to its change event, so a
 * change in any cell is written straight back to the matching setting. On resize the cells are
 * laid out column by column and any that do not fit are hidden. When the tab's enabled state
 * changes, the cells that were placed are switched to match it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using GPSmeter.Core;
using GPSmeter.Controls;
using OpenNETCF.Windows.Forms;

namespace GPSmeter.Tabs
{
    public class Details_TAB : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// All eleven cells share one size of 110 by 66, and the layout code takes the cell size
        /// from controlContainer_CTRL1 for all of them.
        /// </summary>
        private ControlContainer_CTRL controlContainer_CTRL1;
        private ControlContainer_CTRL controlContainer_CTRL2;
        private ControlContainer_CTRL controlContainer_CTRL3;
        private ControlContainer_CTRL controlContainer_CTRL4;
        private ControlContainer_CTRL controlContainer_CTRL5;
        private ControlContainer_CTRL controlContainer_CTRL6;
        private ControlContainer_CTRL controlContainer_CTRL7;
        private ControlContainer_CTRL controlContainer_CTRL8;
        private ControlContainer_CTRL controlContainer_CTRL9;
        private ControlContainer_CTRL controlContainer_CTRL10;
        private ControlContainer_CTRL controlContainer_CTRL11;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The cells start disabled and are switched on only by the resize and enabled-state
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlContainer_CTRL11 = new ControlContainer_CTRL();
            this.controlContainer_CTRL9 = new ControlContainer_CTRL();
            this.controlContainer_CTRL10 = new ControlContainer_CTRL();
            this.controlContainer_CTRL7 = new ControlContainer_CTRL();
            this.controlContainer_CTRL8 = new ControlContainer_CTRL();
            this.controlContainer_CTRL5 = new ControlContainer_CTRL();
            this.controlContainer_CTRL6 = new ControlContainer_CTRL();
            this.controlContainer_CTRL4 = new ControlContainer_CTRL();
            this.controlContainer_CTRL3 = new ControlContainer_CTRL();
            this.controlContainer_CTRL2 = new ControlContainer_CTRL();
            this.controlContainer_CTRL1 = new ControlContainer_CTRL();
            this.SuspendLayout();
            // 
            // controlContainer_CTRL11
            // 
            this.controlContainer_CTRL11.Enabled = false;
            this.controlContainer_CTRL11.Location = new System.Drawing.Point(223, 143);
            this.controlContainer_CTRL11.Name = "controlContainer_CTRL11";
            this.controlContainer_CTRL11.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL11.TabIndex = 10;
            // 
            // controlContainer_CTRL9
            // 
            this.controlContainer_CTRL9.Enabled = false;
            this.controlContainer_CTRL9.Location = new System.Drawing.Point(223, 72);
            this.controlContainer_CTRL9.Name = "controlContainer_CTRL9";
            this.controlContainer_CTRL9.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL9.TabIndex = 9;
            // 
            // controlContainer_CTRL10
            // 
            this.controlContainer_CTRL10.Enabled = false;
            this.controlContainer_CTRL10.Location = new System.Drawing.Point(223, 1);
            this.controlContainer_CTRL10.Name = "controlContainer_CTRL10";
            this.controlContainer_CTRL10.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL10.TabIndex = 8;
            // 
            // controlContainer_CTRL7
            // 
            this.controlContainer_CTRL7.Enabled = false;
            this.controlContainer_CTRL7.Location = new System.Drawing.Point(1, 214);
            this.controlContainer_CTRL7.Name = "controlContainer_CTRL7";
            this.controlContainer_CTRL7.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL7.TabIndex = 7;
            // 
            // controlContainer_CTRL8
            // 
            this.controlContainer_CTRL8.Enabled = false;
            this.controlContainer_CTRL8.Location = new System.Drawing.Point(112, 214);
            this.controlContainer_CTRL8.Name = "controlContainer_CTRL8";
            this.controlContainer_CTRL8.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL8.TabIndex = 6;
            // 
            // controlContainer_CTRL5
            // 
            this.controlContainer_CTRL5.Enabled = false;
            this.controlContainer_CTRL5.Location = new System.Drawing.Point(1, 143);
            this.controlContainer_CTRL5.Name = "controlContainer_CTRL5";
            this.controlContainer_CTRL5.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL5.TabIndex = 5;
            // 
            // controlContainer_CTRL6
            // 
            this.controlContainer_CTRL6.Enabled = false;
            this.controlContainer_CTRL6.Location = new System.Drawing.Point(112, 143);
            this.controlContainer_CTRL6.Name = "controlContainer_CTRL6";
            this.controlContainer_CTRL6.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL6.TabIndex = 4;
            // 
            // controlContainer_CTRL4
            // 
            this.controlContainer_CTRL4.Enabled = false;
            this.controlContainer_CTRL4.Location = new System.Drawing.Point(112, 72);
            this.controlContainer_CTRL4.Name = "controlContainer_CTRL4";
            this.controlContainer_CTRL4.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL4.TabIndex = 3;
            // 
            // controlContainer_CTRL3
            // 
            this.controlContainer_CTRL3.Enabled = false;
            this.controlContainer_CTRL3.Location = new System.Drawing.Point(112, 1);
            this.controlContainer_CTRL3.Name = "controlContainer_CTRL3";
            this.controlContainer_CTRL3.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL3.TabIndex = 2;
            // 
            // controlContainer_CTRL2
            // 
            this.controlContainer_CTRL2.Enabled = false;
            this.controlContainer_CTRL2.Location = new System.Drawing.Point(1, 72);
            this.controlContainer_CTRL2.Name = "controlContainer_CTRL2";
            this.controlContainer_CTRL2.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL2.TabIndex = 1;
            // 
            // controlContainer_CTRL1
            // 
            this.controlContainer_CTRL1.Enabled = false;
            this.controlContainer_CTRL1.Location = new System.Drawing.Point(1, 1);
            this.controlContainer_CTRL1.Name = "controlContainer_CTRL1";
            this.controlContainer_CTRL1.Size = new System.Drawing.Size(110, 66);
            this.controlContainer_CTRL1.TabIndex = 0;
            // 
            // Details_TAB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
            this.Controls.Add(this.controlContainer_CTRL11);
            this.Controls.Add(this.controlContainer_CTRL9);
            this.Controls.Add(this.controlContainer_CTRL10);
            this.Controls.Add(this.controlContainer_CTRL7);
            this.Controls.Add(this.controlContainer_CTRL8);
            this.Controls.Add(this.controlContainer_CTRL5);
            this.Controls.Add(this.controlContainer_CTRL6);
            this.Controls.Add(this.controlContainer_CTRL4);
            this.Controls.Add(this.controlContainer_CTRL3);
            this.Controls.Add(this.controlContainer_CTRL2);
            this.Controls.Add(this.controlContainer_CTRL1);
            this.Name = "Details_TAB";
            this.Size = new System.Drawing.Size(334, 285);
            this.Resize += new System.EventHandler(this.Details_TAB_Resize);
            this.EnabledChanged += new System.EventHandler(this.Details_TAB_EnabledChanged);
            this.ResumeLayout(false);
        }

        public Details_TAB()
        {
            InitializeComponent();

            // Runs before the IDs are assigned, so each cell is already localized when it receives
            // its setting.
            this.LocalizeForm();

            // The ID is assigned before the handler is attached, so loading the stored value does
            // not write it straight back to ConfigManager.
            controlContainer_CTRL1.ControlID = ConfigManager.CustomControl1_ID;
            controlContainer_CTRL1.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL1_ControlIDChange);
            controlContainer_CTRL2.ControlID = ConfigManager.CustomControl2_ID;
            controlContainer_CTRL2.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL2_ControlIDChange);
            controlContainer_CTRL3.ControlID = ConfigManager.CustomControl3_ID;
            controlContainer_CTRL3.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL3_ControlIDChange);
            controlContainer_CTRL4.ControlID = ConfigManager.CustomControl4_ID;
            controlContainer_CTRL4.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL4_ControlIDChange);
            controlContainer_CTRL5.ControlID = ConfigManager.CustomControl5_ID;
            controlContainer_CTRL5.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL5_ControlIDChange);
            controlContainer_CTRL6.ControlID = ConfigManager.CustomControl6_ID;
            controlContainer_CTRL6.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL6_ControlIDChange);
            controlContainer_CTRL7.ControlID = ConfigManager.CustomControl7_ID;
            controlContainer_CTRL7.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL7_ControlIDChange);
            controlContainer_CTRL8.ControlID = ConfigManager.CustomControl8_ID;
            controlContainer_CTRL8.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL8_ControlIDChange);
            controlContainer_CTRL9.ControlID = ConfigManager.CustomControl9_ID;
            controlContainer_CTRL9.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL9_ControlIDChange);
            controlContainer_CTRL10.ControlID = ConfigManager.CustomControl10_ID;
            controlContainer_CTRL10.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL10_ControlIDChange);
            controlContainer_CTRL11.ControlID = ConfigManager.CustomControl11_ID;
            controlContainer_CTRL11.ControlIDChange += new ControlContainer_CTRL.ControlIDChangedEventHandler(controlContainer_CTRL11_ControlIDChange);

        }

        /// <summary>
        /// Passes localization on to every cell and has no text of its own.
        /// </summary>
        public void LocalizeForm()
        {
            controlContainer_CTRL1.LocalizeForm();
            controlContainer_CTRL2.LocalizeForm();
            controlContainer_CTRL3.LocalizeForm();
            controlContainer_CTRL4.LocalizeForm();
            controlContainer_CTRL5.LocalizeForm();
            controlContainer_CTRL6.LocalizeForm();
            controlContainer_CTRL7.LocalizeForm();
            controlContainer_CTRL8.LocalizeForm();
            controlContainer_CTRL9.LocalizeForm();
            controlContainer_CTRL10.LocalizeForm();
            controlContainer_CTRL11.LocalizeForm();

        }

        #region controlContainer_CTRL
        /// <summary>
        /// Each handler below stores the new ID for its own cell under the setting with the same
        /// number.
        /// </summary>
        void controlContainer_CTRL1_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl1_ID = newid;
        }
        void controlContainer_CTRL2_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl2_ID = newid;
        }
        void controlContainer_CTRL3_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl3_ID = newid;
        }
        void controlContainer_CTRL4_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl4_ID = newid;
        }
        void controlContainer_CTRL5_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl5_ID = newid;
        }
        void controlContainer_CTRL6_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl6_ID = newid;
        }
        void controlContainer_CTRL7_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl7_ID = newid;
        }
        void controlContainer_CTRL8_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl8_ID = newid;
        }
        void controlContainer_CTRL9_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl9_ID = newid;
        }
        void controlContainer_CTRL10_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl10_ID = newid;
        }
        void controlContainer_CTRL11_ControlIDChange(int newid)
        {
            ConfigManager.CustomControl11_ID = newid;
        }
        #endregion

        /// <summary>
        /// Places cells in the order of this.Controls, not by the numbers in their field names,
        /// filling each column top to bottom before moving right.
        /// </summary>
        private void Details_TAB_Resize(object sender, EventArgs e)
        {
            //Resize the controls on the screen
            int x = this.Width / controlContainer_CTRL1.Width;
            // Integer division gives how many whole cells fit; at 334 by 285 that is 3 columns and
            // 4 rows.
            int y = this.Height / controlContainer_CTRL1.Height;

            //Devide rest of space between controls
            int hrest = (this.Width - x * controlContainer_CTRL1.Width) / (x + 1);
            // Leftover space is split into gaps before, between and after the cells: (334 - 330) /
            // 4 = 1 pixel across and (285 - 264) / 5 = 4 pixels down.
            int vrest = (this.Height - y * controlContainer_CTRL1.Height) / (y + 1);


            int j = 0;
            for (int wx = 0; wx < x; wx++)
            {
                for (int wy = 0; wy < y; wy++)
                {
                    // Cell wx, wy sits at wx * (width + gap) + gap; for column 2 that is 2 * 111 +
                    // 1 = 223.
                    this.Controls[j].Location = new Point(wx * this.Controls[j].Width + hrest + wx * hrest, wy * this.Controls[j].Height + vrest + wy * vrest);
                    this.Controls[j].Visible = true;
                    // Placed cells follow the tab's own enabled state.
                    this.Controls[j].Enabled = this.Enabled;
                    j++;
                    // Both loops stop once every control has a place, even if the grid has room
                    // for more, as 3 by 4 = 12 does for 11 cells.
                    if (j >= this.Controls.Count) break;
                }
                if (j >= this.Controls.Count) break;
            }
            //Hide not used controls
            for (int i = j; i < this.Controls.Count; i++)
            {
                // Cells past the grid are hidden; at a height of 200 only 3 rows fit, giving 9
                // cells, and the last two in the collection disappear.
                this.Controls[i].Visible = false;
            }
        }

        /// <summary>
        /// Repeats the grid count from the resize handler so that only the cells it placed are
        /// affected, and hidden ones are left alone.
        /// </summary>
        private void Details_TAB_EnabledChanged(object sender, EventArgs e)
        {
            int x = this.Width / controlContainer_CTRL1.Width;
            int y = this.Height / controlContainer_CTRL1.Height;

            int j = 0;
            for (int wx = 0; wx < x; wx++)
            {
                for (int wy = 0; wy < y; wy++)
                {
                    //Disable/enabled controlContainer to fix garbage after hide details screen
                    this.Controls[j].Enabled = !this.Enabled;
                    // Setting the opposite state first makes sure the final assignment is a real
                    // change, even if the cell already had this state.
                    this.Controls[j].Enabled = this.Enabled;
                    j++;

                    if (j >= this.Controls.Count) break;
                }
                if (j >= this.Controls.Count) break;
            }


        }

    }



}
