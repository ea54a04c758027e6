/*
 * Lets the user reorder the program's thirteen modules and switch each one on or off, with the
 * settings kept in static ConfigManager position fields where -1 means inactive. On Load each list
 * item's Tag gets its stored position, and Refill builds the list with active items in ascending
 * position order followed by the inactive ones. Up, Down and Toggle change only the list order and
 * the sign of each Tag, and the sign also decides how DrawItem paints a row. Save refuses to write
 * anything while no item is active; otherwise it rebuilds every position from the current list
 * order and sets RestartNow for the caller to read once the dialog has closed. Cancel closes
 * without touching ConfigManager.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DorsaVia;
using OpenNETCF.Windows.Forms;

namespace GPSmeter
{
    /// <summary>
    /// Zusammfassung für TouchBarConfig_Dialog.
    /// </summary>
    public class TouchBarConfig_Dialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// One item per module, created once in the constructor and reused by every Refill. Each
        /// item's Tag holds a boxed int: a value of 0 or more means active and -1 means inactive.
        /// </summary>
        private OpenNETCF.Windows.Forms.ListItem li_measurements;
        private OpenNETCF.Windows.Forms.ListItem li_mapview;
        private OpenNETCF.Windows.Forms.ListItem li_pois;
        private OpenNETCF.Windows.Forms.ListItem li_mvalues;
        private OpenNETCF.Windows.Forms.ListItem li_compare;
        private OpenNETCF.Windows.Forms.ListItem li_graphics;
        private OpenNETCF.Windows.Forms.ListItem li_tabview;
        private OpenNETCF.Windows.Forms.ListItem li_stopwatch;
        private OpenNETCF.Windows.Forms.ListItem li_onetime;
        private OpenNETCF.Windows.Forms.ListItem li_motion;
        private OpenNETCF.Windows.Forms.ListItem li_geofence;
        private OpenNETCF.Windows.Forms.ListItem li_warnings;
        private OpenNETCF.Windows.Forms.ListItem li_gps;

        /// <summary>
        /// Read by the caller through RestartNow after the dialog closes. It is true only after a
        /// Save that passed the one-active-module check.
        /// </summary>
        private bool restart = false;

        private System.ComponentModel.IContainer components;
        private OpenNETCF.Windows.Forms.ListBox2 listBox21;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem MI_save;
        private System.Windows.Forms.MenuItem MI_cancel;
        private System.Windows.Forms.Button BTN_up;
        private System.Windows.Forms.Button BTN_down;
        private System.Windows.Forms.Button BTN_toggle;

        /// <summary>
        /// InitializeComponent must run first so that the list box and menu exist. The items are
        /// then built with translated captions. Their Tags are still unset here and are filled in
        /// TouchBarConfig_Dialog_Load.
        /// </summary>
        public TouchBarConfig_Dialog()
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung 
            //
            InitializeComponent();

            // The translated caption is also the key that MI_save_Click uses to map a row back to
            // its ConfigManager field. Save calls Translate again with the same key, so each key
            // there must match the one used here.
            this.li_measurements = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Measurements"));
            this.li_mapview = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Map view"));
            this.li_pois = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Points of interests"));
            this.li_mvalues = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Measurment values"));
            this.li_compare = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Compare Mode"));
            this.li_graphics = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Graphical view"));
            this.li_stopwatch = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Stopwatch"));
            this.li_tabview = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Tabular view"));
            this.li_onetime = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("One-time measurement"));
            this.li_motion = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Motion"));
            this.li_geofence = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("GeoFence"));
            this.li_warnings = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("Warnings"));
            this.li_gps = new OpenNETCF.Windows.Forms.ListItem(ConfigManager.myLanguageManager.Translate("GPS"));
        }

        /// <summary>
        /// Rebuilds the list from the stored ConfigManager positions, not from the item Tags.
        /// Calling it again loses any unsaved reordering.
        /// </summary>
        public void Refill()
        {
            listBox21.Items.Clear();
            // Slots run from 0 to tibi_count - 1, and each slot adds every module stored at that
            // index. With stored positions 2, 0 and -1 for three modules, the first pass adds the
            // module at 0, the third adds the one at 2, and the -1 module waits for the second
            // pass below.
            for (int i = 0; i < ConfigManager.tibi_count; i++)
            {
                // These are independent ifs rather than else-ifs. If two modules share a position,
                // both are added in this fixed order. A position of tibi_count or more matches no
                // slot, and since it is not -1 that item is not added at all.
                if( i == ConfigManager.tibi_measurements_position ){
                    this.listBox21.Items.Add(this.li_measurements);
                }

                if( i == ConfigManager.tibi_mapview_position ){
                    this.listBox21.Items.Add(this.li_mapview);
                }

                if( i == ConfigManager.tibi_pois_position ){
                    this.listBox21.Items.Add(this.li_pois);
                }

                if( i == ConfigManager.tibi_mvalues_position ){
                    this.listBox21.Items.Add(this.li_mvalues);
                }

                if( i == ConfigManager.tibi_compare_position ){
                    this.listBox21.Items.Add(this.li_compare);
                }

                if( i == ConfigManager.tibi_graphics_position ){
                    this.listBox21.Items.Add(this.li_graphics);
                }

                if( i == ConfigManager.tibi_tabview_position ){
                    this.listBox21.Items.Add(this.li_tabview);
                }

                if( i == ConfigManager.tibi_stopwatch_position ){
                    this.listBox21.Items.Add(this.li_stopwatch);
                }

                if( i == ConfigManager.tibi_onetime_position ){
                    this.listBox21.Items.Add(this.li_onetime);
                }

                if( i == ConfigManager.tibi_motion_position ){
                    this.listBox21.Items.Add(this.li_motion);
                }

                if( i == ConfigManager.tibi_geofence_position ){
                    this.listBox21.Items.Add(this.li_geofence);
                }

                if( i == ConfigManager.tibi_warnings_position ){
                    this.listBox21.Items.Add(this.li_warnings);
                }

                if( i == ConfigManager.tibi_gps_position ){
                    this.listBox21.Items.Add(this.li_gps);
                }
            }
            
            // Inactive modules are appended after all active ones, in this fixed order. That is
            // why a module that was just switched off moves to the bottom when the dialog is
            // reopened.
            if (ConfigManager.tibi_measurements_position == -1)
            {
                this.listBox21.Items.Add(this.li_measurements);
            }

            if (ConfigManager.tibi_mapview_position == -1)
            {
                this.listBox21.Items.Add(this.li_mapview);
            }

            if (ConfigManager.tibi_pois_position == -1)
            {
                this.listBox21.Items.Add(this.li_pois);
            }

            if (ConfigManager.tibi_mvalues_position == -1)
            {
                this.listBox21.Items.Add(this.li_mvalues);
            }

            if (ConfigManager.tibi_compare_position == -1)
            {
                this.listBox21.Items.Add(this.li_compare);
            }

            if (ConfigManager.tibi_graphics_position == -1)
            {
                this.listBox21.Items.Add(this.li_graphics);
            }

            if (ConfigManager.tibi_tabview_position == -1)
            {
                this.listBox21.Items.Add(this.li_tabview);
            }

            if (ConfigManager.tibi_stopwatch_position == -1)
            {
                this.listBox21.Items.Add(this.li_stopwatch);
            }

            if (ConfigManager.tibi_onetime_position == -1)
            {
                this.listBox21.Items.Add(this.li_onetime);
            }

            if (ConfigManager.tibi_motion_position == -1)
            {
                this.listBox21.Items.Add(this.li_motion);
            }

            if (ConfigManager.tibi_geofence_position == -1)
            {
                this.listBox21.Items.Add(this.li_geofence);
            }

            if (ConfigManager.tibi_warnings_position == -1)
            {
                this.listBox21.Items.Add(this.li_warnings);
            }

            if (ConfigManager.tibi_gps_position == -1)
            {
                this.listBox21.Items.Add(this.li_gps);
            }
        }

        /// <summary>
        /// Menu captions are translated here, overriding the designer defaults of "Save" and
        /// "Cancel".
        /// </summary>
        private void TouchBarConfig_Dialog_Load(object sender, System.EventArgs e)
        {
            this.MI_cancel.Text = ConfigManager.myLanguageManager.Translate("Cancel");
            this.MI_save.Text = ConfigManager.myLanguageManager.Translate("Save");
            // Copies each stored position into the item's Tag. From here on, only the sign of the
            // Tag matters, to Toggle, DrawItem and Save alike.
            this.li_measurements.Tag = ConfigManager.tibi_measurements_position;
            this.li_mapview.Tag = ConfigManager.tibi_mapview_position;
            this.li_pois.Tag = ConfigManager.tibi_pois_position;
            this.li_mvalues.Tag = ConfigManager.tibi_mvalues_position;
            this.li_compare.Tag = ConfigManager.tibi_compare_position;
            this.li_graphics.Tag = ConfigManager.tibi_graphics_position;
            this.li_stopwatch.Tag = ConfigManager.tibi_stopwatch_position;
            this.li_tabview.Tag = ConfigManager.tibi_tabview_position;
            this.li_onetime.Tag = ConfigManager.tibi_onetime_position;
            this.li_motion.Tag = ConfigManager.tibi_motion_position;
            this.li_geofence.Tag = ConfigManager.tibi_geofence_position;
            this.li_warnings.Tag = ConfigManager.tibi_warnings_position;
            this.li_gps.Tag = ConfigManager.tibi_gps_position;
            // Refill runs after the Tags are set because DrawItem casts each visible item's Tag to
            // int when it paints the row.
            this.Refill();
        }

        /// <summary>
        /// The caller reads this after the dialog closes: true after a successful Save, false after
        /// Cancel or if the dialog was never saved.
        /// </summary>
        public bool RestartNow
        {
            get
            {
                return restart;
            }
        }

        /// <summary>
        /// Saves the module order and active states into ConfigManager, then closes the dialog.
        /// </summary>
        private void MI_save_Click(object sender, System.EventArgs e)
        {
            // At least one active module is required. Otherwise nothing is written, the dialog
            // stays open and restart stays false.
            int anzahlmodule = 0;
            // Counts the rows whose Tag is 0 or more. The stored number itself does not matter,
            // because Toggle sets it to whatever row index was selected at the time.
            for (int i = 0; i < this.listBox21.Items.Count; i++)
            {
                if ((int)this.listBox21.Items[i].Tag >= 0)
                    anzahlmodule++;
            }
            if (anzahlmodule < 1)
            {
                MessageBox.Show(ConfigManager.myLanguageManager.Translate("You need to activate at least one module to keep GPSmeter running."), ConfigManager.myLanguageManager.Translate("Caution!"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            // All positions are reset first, so any module whose row is inactive, or whose caption
            // matches no key below, stays at -1.
            ConfigManager.tibi_measurements_position = -1;
            ConfigManager.tibi_mapview_position = -1;
            ConfigManager.tibi_pois_position = -1;
            ConfigManager.tibi_mvalues_position = -1;
            ConfigManager.tibi_compare_position = -1;
            ConfigManager.tibi_graphics_position = -1;
            ConfigManager.tibi_stopwatch_position = -1;
            ConfigManager.tibi_tabview_position = -1;
            ConfigManager.tibi_onetime_position = -1;
            ConfigManager.tibi_motion_position = -1;
            ConfigManager.tibi_geofence_position = -1;
            ConfigManager.tibi_warnings_position = -1;
            ConfigManager.tibi_gps_position = -1;

            // A position is the row's index in the whole list, and inactive rows take up indices
            // too. For rows A (active), B (inactive), C (active), the saved values are A=0, C=2
            // and B=-1.
            for (int i = 0; i < this.listBox21.Items.Count; i++)
            {
                if ((int)this.listBox21.Items[i].Tag >= 0) //At first we need to evaluate the new module order and active state of the items
                {
                    // These checks are independent ifs, so two keys with the same translation
                    // would both take index i.
                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Measurements")) == 0)
                    {
                        ConfigManager.tibi_measurements_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Map view")) == 0)
                    {
                        ConfigManager.tibi_mapview_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Points of interests")) == 0)
                    {
                        ConfigManager.tibi_pois_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Measurment values")) == 0)
                    {
                        ConfigManager.tibi_mvalues_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Compare Mode")) == 0)
                    {
                        ConfigManager.tibi_compare_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Graphical view")) == 0)
                    {
                        ConfigManager.tibi_graphics_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Stopwatch")) == 0)
                    {
                        ConfigManager.tibi_stopwatch_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Tabular view")) == 0)
                    {
                        ConfigManager.tibi_tabview_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("One-time measurement")) == 0)
                    {
                        ConfigManager.tibi_onetime_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Motion")) == 0)
                    {
                        ConfigManager.tibi_motion_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("GeoFence")) == 0)
                    {
                        ConfigManager.tibi_geofence_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("Warnings")) == 0)
                    {
                        ConfigManager.tibi_warnings_position = i;
                    }

                    if (this.listBox21.Items[i].Text.CompareTo(ConfigManager.myLanguageManager.Translate("GPS")) == 0)
                    {
                        ConfigManager.tibi_gps_position = i;
                    }
                }
            }

            // Resets ConfigManager.lastmodule to 0 as part of every successful save.
            ConfigManager.lastmodule = 0;

            // Set only after ConfigManager has been fully written, so a true RestartNow always
            // goes with the new positions.
            this.restart = true;
            this.Close();
        }

        /// <summary>
        /// Leaves ConfigManager untouched. Reordering and toggling affected only the list items and
        /// their Tags.
        /// </summary>
        private void MI_cancel_Click(object sender, System.EventArgs e)
        {
            this.restart = false;
            this.Close();
        }



        #region Properties

        /// <summary>
        /// Returns the highlighted item, or null when indexing throws, for example when
        /// SelectedIndex is -1 because nothing is selected. The three buttons rely on this null
        /// check.
        /// </summary>
        private OpenNETCF.Windows.Forms.ListItem SelectedItem
        {
            get
            {
                try
                {
                    return (OpenNETCF.Windows.Forms.ListItem)this.listBox21.Items[this.listBox21.SelectedIndex];
                }
                catch (Exception) { }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Swaps the selected row with the row above it and keeps it selected. The Tag moves with
        /// the item, so its active state is kept.
        /// </summary>
        private void BTN_up_Click(object sender, EventArgs e)
        {
            if (this.SelectedItem != null)
            {
                if (this.listBox21.SelectedIndex > 0)
                {
                    OpenNETCF.Windows.Forms.ListItem current = this.SelectedItem;
                    // With the selection at 3, index becomes 2. The item is removed from 3 and
                    // reinserted at 2, which pushes the old row 2 down to 3.
                    int index = this.listBox21.SelectedIndex - 1;
                    this.listBox21.Items.RemoveAt(index + 1);
                    this.listBox21.Items.Insert(index, current);
                    this.listBox21.SelectedIndex = index;
                    this.listBox21.Refresh();
                }
            }
        }

        /// <summary>
        /// Swaps the selected row with the row below it and keeps it selected.
        /// </summary>
        private void BTN_down_Click(object sender, EventArgs e)
        {
            if (this.SelectedItem != null)
            {
                // This guard keeps index valid for Insert after the removal. With Count 3 and the
                // selection at 1, index is 2, and after RemoveAt the list has 2 rows, so inserting
                // at 2 appends.
                if (this.listBox21.SelectedIndex < this.listBox21.Items.Count - 1)
                {
                    OpenNETCF.Windows.Forms.ListItem current = this.SelectedItem;
                    int index = this.listBox21.SelectedIndex + 1;
                    // The item is removed before the insert, so index counts positions in the
                    // shortened list. For [A,B,C] with A selected, removing A gives [B,C], and
                    // inserting at 1 gives [B,A,C].
                    this.listBox21.Items.RemoveAt(index - 1);
                    this.listBox21.Items.Insert(index, current);
                    this.listBox21.SelectedIndex = index;
                    this.listBox21.Refresh();
                }
            }
        }

        /// <summary>
        /// Owner-draws every row, because the designer sets DrawMode to OwnerDrawFixed. The
        /// selected row gets a colored background with black lines above and below it; other rows
        /// are white with a light gray line below.
        /// </summary>
        private void listBox21_DrawItem(object sender, OpenNETCF.Windows.Forms.DrawItemEventArgs e)
        {
            if (e.Index == this.listBox21.SelectedIndex)
            {
                e.DrawBackground(Color.FromArgb(200, 100, 50));
                e.Graphics.DrawLine(new Pen(Color.Black), 0, e.Bounds.Y, e.Bounds.X + e.Bounds.Width, e.Bounds.Y);
                e.Graphics.DrawLine(new Pen(Color.Black), 0, e.Bounds.Y + e.Bounds.Height, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height);
            }
            else
            {
                e.DrawBackground(Color.White);
                e.Graphics.DrawLine(new Pen(Color.LightGray), 0, e.Bounds.Y + e.Bounds.Height, e.Bounds.X + e.Bounds.Width, e.Bounds.Y + e.Bounds.Height);
            }
            // An active row (Tag 0 or more) is drawn in black. An inactive row is light gray, or a
            // darker tone when it is selected, so it stays readable on the colored background.
            if ((int)this.listBox21.Items[e.Index].Tag >= 0)
            {
                Font itemFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
                // The text height is measured with e.Font, while the text is drawn with itemFont.
                // The vertical offset, (Bounds.Height - textSize.Height) / 2, therefore centers
                // the row using e.Font's height.
                SizeF textSize = e.Graphics.MeasureString(this.listBox21.Items[e.Index].Text, e.Font);
                e.Graphics.DrawString(this.listBox21.Items[e.Index].Text, itemFont, new SolidBrush(Color.Black), 5, e.Bounds.Y + (e.Bounds.Height - textSize.Height) / 2);
                itemFont.Dispose();
            }
            else
            {
                // The font is created and disposed on each call. The brushes and pens created in
                // this method are not disposed here.
                Font itemFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
                SizeF textSize = e.Graphics.MeasureString(this.listBox21.Items[e.Index].Text, e.Font);

                if (e.Index == this.listBox21.SelectedIndex)
                {
                    e.Graphics.DrawString(this.listBox21.Items[e.Index].Text, itemFont, new SolidBrush(Color.FromArgb(150, 100, 50)), 5, e.Bounds.Y + (e.Bounds.Height - textSize.Height) / 2);
                }
                else
                {
                    e.Graphics.DrawString(this.listBox21.Items[e.Index].Text, itemFont, new SolidBrush(Color.LightGray), 5, e.Bounds.Y + (e.Bounds.Height - textSize.Height) / 2);
                }
                itemFont.Dispose();
            }
        }

        /// <summary>
        /// Switches the selected module between active and inactive. The list order is unchanged;
        /// only the Tag's sign flips.
        /// </summary>
        private void BTN_toggle_Click(object sender, EventArgs e)
        {
            if (this.SelectedItem != null)
            {
                if ((int)this.SelectedItem.Tag >= 0)
                {
                    this.SelectedItem.Tag = -1;
                }
                else
                {
                    // Any value of 0 or more marks the row as active. The selected index is used
                    // only to get such a value, because Save takes positions from row order, not
                    // from the Tag.
                    this.SelectedItem.Tag = this.listBox21.SelectedIndex;
                }
                // Refresh repaints every row so the new black or gray state of the toggled row
                // shows at once.
                this.listBox21.Refresh();
            }
        }

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container only on an explicit Dispose, then lets
            // the base Form release the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBox21 = new OpenNETCF.Windows.Forms.ListBox2();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MI_save = new System.Windows.Forms.MenuItem();
            this.MI_cancel = new System.Windows.Forms.MenuItem();
            this.BTN_up = new System.Windows.Forms.Button();
            this.BTN_down = new System.Windows.Forms.Button();
            this.BTN_toggle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBox21
            // 
            this.listBox21.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox21.BackColor = System.Drawing.Color.White;
            this.listBox21.DataSource = null;
            this.listBox21.DisplayMember = null;
            this.listBox21.DrawMode = OpenNETCF.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBox21.EvenItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(100)))), ((int)(((byte)(50)))));
            this.listBox21.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.listBox21.ForeColor = System.Drawing.Color.Black;
            this.listBox21.ImageList = null;
            this.listBox21.ItemHeight = 32;
            this.listBox21.LineColor = System.Drawing.Color.LightGray;
            this.listBox21.Location = new System.Drawing.Point(3, 41);
            this.listBox21.Name = "listBox21";
            this.listBox21.SelectedIndex = -1;
            this.listBox21.ShowLines = true;
            this.listBox21.Size = new System.Drawing.Size(251, 224);
            this.listBox21.TabIndex = 0;
            this.listBox21.WrapText = false;
            this.listBox21.DrawItem += new OpenNETCF.Windows.Forms.DrawItemEventHandler(this.listBox21_DrawItem);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.MI_save);
            this.mainMenu1.MenuItems.Add(this.MI_cancel);
            // 
            // MI_save
            // 
            this.MI_save.Text = "Save";
            this.MI_save.Click += new System.EventHandler(this.MI_save_Click);
            // 
            // MI_cancel
            // 
            this.MI_cancel.Text = "Cancel";
            this.MI_cancel.Click += new System.EventHandler(this.MI_cancel_Click);
            // 
            // BTN_up
            // 
            this.BTN_up.Location = new System.Drawing.Point(3, 3);
            this.BTN_up.Name = "BTN_up";
            this.BTN_up.Size = new System.Drawing.Size(72, 32);
            this.BTN_up.TabIndex = 1;
            this.BTN_up.Text = "Up";
            this.BTN_up.Click += new System.EventHandler(this.BTN_up_Click);
            // 
            // BTN_down
            // 
            this.BTN_down.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_down.Location = new System.Drawing.Point(182, 3);
            this.BTN_down.Name = "BTN_down";
            this.BTN_down.Size = new System.Drawing.Size(72, 32);
            this.BTN_down.TabIndex = 2;
            this.BTN_down.Text = "Down";
            this.BTN_down.Click += new System.EventHandler(this.BTN_down_Click);
            // 
            // BTN_toggle
            // 
            this.BTN_toggle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_toggle.Location = new System.Drawing.Point(81, 3);
            this.BTN_toggle.Name = "BTN_toggle";
            this.BTN_toggle.Size = new System.Drawing.Size(95, 32);
            this.BTN_toggle.TabIndex = 3;
            this.BTN_toggle.Text = "Toggle";
            this.BTN_toggle.Click += new System.EventHandler(this.BTN_toggle_Click);
            // 
            // TouchBarConfig_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.ClientSize = new System.Drawing.Size(257, 285);
            this.ControlBox = false;
            this.Controls.Add(this.BTN_toggle);
            this.Controls.Add(this.BTN_down);
            this.Controls.Add(this.BTN_up);
            this.Controls.Add(this.listBox21);
            this.Menu = this.mainMenu1;
            this.Name = "TouchBarConfig_Dialog";
            this.Text = "GPSmeter";
            this.Load += new System.EventHandler(this.TouchBarConfig_Dialog_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
