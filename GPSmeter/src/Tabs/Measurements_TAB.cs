/*
 * Shows the measurements held by MeasurementsManager in a ListView and drives them through buttons
 * and a context menu: add, edit, delete, start, pause, stop, load, unload and export. A one-second
 * timer polls the manager. It rebuilds the list through Refill when the count differs and
 * otherwise redraws items whose StatusChanged is set. Selecting an item writes its index to
 * MeasurementsManager.CurrentMeasurementID. FormatIconsAndMenuEntries then enables each control
 * according to the current measurement's status. List positions and manager indices must stay
 * aligned, and the refilling flag keeps selection events from breaking that while the list is
 * rebuilt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using OpenNETCF.Windows.Forms;
using GPSmeter.Core;

namespace GPSmeter.Tabs {
  /// <summary>
  /// UserControl for Measurements
  /// </summary>
  public class Measurements_TAB : System.Windows.Forms.UserControl {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel PNL_main;
    /// <summary>
    /// The designer never enables the timer. EnabledChanged starts and stops it together with the
    /// tab.
    /// </summary>
    private System.Windows.Forms.Timer myTimer;
    /// <summary>
    /// One menu serves both the list's own context menu and the add button, which opens it in code.
    /// </summary>
    private System.Windows.Forms.ContextMenu CM;
    private System.Windows.Forms.MenuItem CMI_new;
    private System.Windows.Forms.MenuItem CMI_edit;
    private System.Windows.Forms.MenuItem CMI_delete;
    private System.Windows.Forms.MenuItem CMI_unload;
    private System.Windows.Forms.MenuItem menuItem3;
    private System.Windows.Forms.MenuItem CMI_insert;
    private System.Windows.Forms.MenuItem menuItem2;
    private System.Windows.Forms.MenuItem CMI_load;
    private MyButton BTN_add;
    private MyButton BTN_start;
    private MyButton BTN_pause;
    private MyButton BTN_stop;
    private MyButton BTN_switch;
    /// <summary>
    /// Each of the three image lists holds six status images, indexed as described on ReformatItem.
    /// </summary>
    private ImageList IL_status_64x64;
    private Panel PNL_border_left;
    private Panel PNL_border_right;
    private Panel PNL_border_bottom;
    private MenuItem CMI_export;
    /// <summary>
    /// Item i always shows MeasurementsManager.Get(i). Selection is translated to a manager index
    /// by position.
    /// </summary>
    private ListView listView1;
    private ImageList IL_status_32x32;
    private ImageList IL_status_16x16;
    private MenuItem menuItem1;
    private OpenFileDialog openFileDialog1;
    private MyButton BTN_delete;
    private MyButton BTN_edit;
    /// <summary>
    /// Set while Refill rebuilds the list. Items.Clear and the reselection raise
    /// SelectedIndexChanged, and without this flag those events would overwrite
    /// CurrentMeasurementID, for example with -1 after the clear. The timer also skips its update
    /// while this is set.
    /// </summary>
    private bool refilling;

    /// <summary>
    /// myTimer is created without a container and components is never assigned here, so
    /// components.Dispose does not reach the timer. It is disposed separately, whether or not
    /// disposing is true.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }

      //Dispose the TimerThread before exit! The below line is very important.
      myTimer.Dispose();

      // The timer is disposed before the base call tears down the child controls, so a tick cannot
      // run against a disposed list.
      base.Dispose(disposing);
    }
    #region Vom Windows-Formular-Designer generierter Code
    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode muss nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Measurements_TAB));
      this.PNL_main = new System.Windows.Forms.Panel();
      this.listView1 = new System.Windows.Forms.ListView();
      this.CM = new System.Windows.Forms.ContextMenu();
      this.CMI_new = new System.Windows.Forms.MenuItem();
      this.menuItem2 = new System.Windows.Forms.MenuItem();
      this.CMI_insert = new System.Windows.Forms.MenuItem();
      this.CMI_edit = new System.Windows.Forms.MenuItem();
      this.CMI_delete = new System.Windows.Forms.MenuItem();
      this.menuItem3 = new System.Windows.Forms.MenuItem();
      this.CMI_load = new System.Windows.Forms.MenuItem();
      this.CMI_unload = new System.Windows.Forms.MenuItem();
      this.menuItem1 = new System.Windows.Forms.MenuItem();
      this.CMI_export = new System.Windows.Forms.MenuItem();
      this.PNL_border_left = new System.Windows.Forms.Panel();
      this.PNL_border_right = new System.Windows.Forms.Panel();
      this.PNL_border_bottom = new System.Windows.Forms.Panel();
      this.myTimer = new System.Windows.Forms.Timer();
      this.IL_status_64x64 = new System.Windows.Forms.ImageList();
      this.IL_status_32x32 = new System.Windows.Forms.ImageList();
      this.IL_status_16x16 = new System.Windows.Forms.ImageList();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.BTN_delete = new GPSmeter.Core.MyButton();
      this.BTN_edit = new GPSmeter.Core.MyButton();
      this.BTN_pause = new GPSmeter.Core.MyButton();
      this.BTN_add = new GPSmeter.Core.MyButton();
      this.BTN_start = new GPSmeter.Core.MyButton();
      this.BTN_stop = new GPSmeter.Core.MyButton();
      this.BTN_switch = new GPSmeter.Core.MyButton();
      this.PNL_main.SuspendLayout();
      this.SuspendLayout();
      // 
      // PNL_main
      // 
      this.PNL_main.AutoScroll = true;
      this.PNL_main.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.PNL_main.Controls.Add(this.listView1);
      this.PNL_main.Controls.Add(this.PNL_border_left);
      this.PNL_main.Controls.Add(this.PNL_border_right);
      this.PNL_main.Controls.Add(this.PNL_border_bottom);
      this.PNL_main.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PNL_main.Location = new System.Drawing.Point(0, 32);
      this.PNL_main.Name = "PNL_main";
      this.PNL_main.Size = new System.Drawing.Size(240, 140);
      // 
      // listView1
      // 
      this.listView1.BackColor = System.Drawing.Color.White;
      this.listView1.ContextMenu = this.CM;
      this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listView1.ForeColor = System.Drawing.Color.Black;
      this.listView1.FullRowSelect = true;
      this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listView1.Location = new System.Drawing.Point(2, 0);
      this.listView1.Name = "listView1";
      this.listView1.Size = new System.Drawing.Size(236, 138);
      this.listView1.TabIndex = 6;
      this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
      // 
      // CM
      // 
      this.CM.MenuItems.Add(this.CMI_new);
      this.CM.MenuItems.Add(this.menuItem2);
      this.CM.MenuItems.Add(this.CMI_insert);
      this.CM.MenuItems.Add(this.CMI_edit);
      this.CM.MenuItems.Add(this.CMI_delete);
      this.CM.MenuItems.Add(this.menuItem3);
      this.CM.MenuItems.Add(this.CMI_load);
      this.CM.MenuItems.Add(this.CMI_unload);
      this.CM.MenuItems.Add(this.menuItem1);
      this.CM.MenuItems.Add(this.CMI_export);
      // 
      // CMI_new
      // 
      this.CMI_new.Text = "Neue Sofort-Start-Messung";
      this.CMI_new.Click += new System.EventHandler(this.CMI_new_Click);
      // 
      // menuItem2
      // 
      this.menuItem2.Text = "-";
      // 
      // CMI_insert
      // 
      this.CMI_insert.Text = "Messung anlegen";
      this.CMI_insert.Click += new System.EventHandler(this.CMI_insert_Click);
      // 
      // CMI_edit
      // 
      this.CMI_edit.Text = "Messung bearbeiten";
      this.CMI_edit.Click += new System.EventHandler(this.CMI_edit_Click);
      // 
      // CMI_delete
      // 
      this.CMI_delete.Text = "Messung löschen";
      this.CMI_delete.Click += new System.EventHandler(this.CMI_delete_Click);
      // 
      // menuItem3
      // 
      this.menuItem3.Text = "-";
      // 
      // CMI_load
      // 
      this.CMI_load.Text = "Load selected measurement";
      this.CMI_load.Click += new System.EventHandler(this.CMI_load_Click);
      // 
      // CMI_unload
      // 
      this.CMI_unload.Text = "Unload selected measurement";
      this.CMI_unload.Click += new System.EventHandler(this.CMI_unload_Click);
      // 
      // menuItem1
      // 
      this.menuItem1.Text = "-";
      // 
      // CMI_export
      // 
      this.CMI_export.Text = "Export selected measurement";
      this.CMI_export.Click += new System.EventHandler(this.CMI_export_Click);
      // 
      // PNL_border_left
      // 
      this.PNL_border_left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.PNL_border_left.Dock = System.Windows.Forms.DockStyle.Left;
      this.PNL_border_left.Location = new System.Drawing.Point(0, 0);
      this.PNL_border_left.Name = "PNL_border_left";
      this.PNL_border_left.Size = new System.Drawing.Size(2, 138);
      // 
      // PNL_border_right
      // 
      this.PNL_border_right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.PNL_border_right.Dock = System.Windows.Forms.DockStyle.Right;
      this.PNL_border_right.Location = new System.Drawing.Point(238, 0);
      this.PNL_border_right.Name = "PNL_border_right";
      this.PNL_border_right.Size = new System.Drawing.Size(2, 138);
      // 
      // PNL_border_bottom
      // 
      this.PNL_border_bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.PNL_border_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PNL_border_bottom.Location = new System.Drawing.Point(0, 138);
      this.PNL_border_bottom.Name = "PNL_border_bottom";
      this.PNL_border_bottom.Size = new System.Drawing.Size(240, 2);
      // 
      // myTimer
      // 
      this.myTimer.Interval = 1000;
      this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
      // 
      // IL_status_64x64
      // 
      this.IL_status_64x64.ImageSize = new System.Drawing.Size(64, 64);
      this.IL_status_64x64.Images.Clear();
      this.IL_status_64x64.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
      this.IL_status_64x64.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
      this.IL_status_64x64.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
      this.IL_status_64x64.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
      this.IL_status_64x64.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
      this.IL_status_64x64.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
      // 
      // IL_status_32x32
      // 
      this.IL_status_32x32.ImageSize = new System.Drawing.Size(32, 32);
      this.IL_status_32x32.Images.Clear();
      this.IL_status_32x32.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
      this.IL_status_32x32.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
      this.IL_status_32x32.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
      this.IL_status_32x32.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
      this.IL_status_32x32.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
      this.IL_status_32x32.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
      // 
      // IL_status_16x16
      // 
      this.IL_status_16x16.Images.Clear();
      this.IL_status_16x16.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
      this.IL_status_16x16.Images.Add(((System.Drawing.Image)(resources.GetObject("resource13"))));
      this.IL_status_16x16.Images.Add(((System.Drawing.Image)(resources.GetObject("resource14"))));
      this.IL_status_16x16.Images.Add(((System.Drawing.Image)(resources.GetObject("resource15"))));
      this.IL_status_16x16.Images.Add(((System.Drawing.Image)(resources.GetObject("resource16"))));
      this.IL_status_16x16.Images.Add(((System.Drawing.Image)(resources.GetObject("resource17"))));
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.FileName = "openFileDialog1";
      // 
      // BTN_delete
      // 
      this.BTN_delete.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_delete.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_delete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_delete.BackgroundImage = null;
      this.BTN_delete.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_delete.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_delete.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_delete.ImageIndex = -1;
      this.BTN_delete.ImageList = null;
      this.BTN_delete.Location = new System.Drawing.Point(70, 0);
      this.BTN_delete.Name = "BTN_delete";
      this.BTN_delete.Size = new System.Drawing.Size(32, 32);
      this.BTN_delete.TabIndex = 7;
      this.BTN_delete.Click += new System.EventHandler(this.BTN_delete_Click);
      // 
      // BTN_edit
      // 
      this.BTN_edit.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_edit.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_edit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_edit.BackgroundImage = null;
      this.BTN_edit.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_edit.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_edit.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_edit.ImageIndex = -1;
      this.BTN_edit.ImageList = null;
      this.BTN_edit.Location = new System.Drawing.Point(35, 0);
      this.BTN_edit.Name = "BTN_edit";
      this.BTN_edit.Size = new System.Drawing.Size(32, 32);
      this.BTN_edit.TabIndex = 6;
      this.BTN_edit.Click += new System.EventHandler(this.BTN_edit_Click);
      // 
      // BTN_pause
      // 
      this.BTN_pause.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_pause.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_pause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_pause.BackgroundImage = null;
      this.BTN_pause.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_pause.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_pause.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_pause.ImageIndex = -1;
      this.BTN_pause.ImageList = null;
      this.BTN_pause.Location = new System.Drawing.Point(140, 0);
      this.BTN_pause.Name = "BTN_pause";
      this.BTN_pause.Size = new System.Drawing.Size(32, 32);
      this.BTN_pause.TabIndex = 3;
      this.BTN_pause.Click += new System.EventHandler(this.BTN_pause_Click);
      // 
      // BTN_add
      // 
      this.BTN_add.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_add.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_add.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_add.BackgroundImage = null;
      this.BTN_add.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_add.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_add.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_add.ImageIndex = -1;
      this.BTN_add.ImageList = null;
      this.BTN_add.Location = new System.Drawing.Point(0, 0);
      this.BTN_add.Name = "BTN_add";
      this.BTN_add.Size = new System.Drawing.Size(32, 32);
      this.BTN_add.TabIndex = 1;
      this.BTN_add.Click += new System.EventHandler(this.BTN_add_Click);
      // 
      // BTN_start
      // 
      this.BTN_start.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_start.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_start.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_start.BackgroundImage = null;
      this.BTN_start.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_start.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_start.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_start.ImageIndex = -1;
      this.BTN_start.ImageList = null;
      this.BTN_start.Location = new System.Drawing.Point(105, 0);
      this.BTN_start.Name = "BTN_start";
      this.BTN_start.Size = new System.Drawing.Size(32, 32);
      this.BTN_start.TabIndex = 2;
      this.BTN_start.Click += new System.EventHandler(this.BTN_start_Click);
      // 
      // BTN_stop
      // 
      this.BTN_stop.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_stop.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_stop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_stop.BackgroundImage = null;
      this.BTN_stop.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_stop.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_stop.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_stop.ImageIndex = -1;
      this.BTN_stop.ImageList = null;
      this.BTN_stop.Location = new System.Drawing.Point(174, 0);
      this.BTN_stop.Name = "BTN_stop";
      this.BTN_stop.Size = new System.Drawing.Size(32, 32);
      this.BTN_stop.TabIndex = 4;
      this.BTN_stop.Click += new System.EventHandler(this.BTN_stop_Click);
      // 
      // BTN_switch
      // 
      this.BTN_switch.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_switch.ActiveBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_switch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top)));
      this.BTN_switch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_switch.BackgroundImage = null;
      this.BTN_switch.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_switch.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_switch.DisabledBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.BTN_switch.ImageIndex = -1;
      this.BTN_switch.ImageList = null;
      this.BTN_switch.Location = new System.Drawing.Point(208, 0);
      this.BTN_switch.Name = "BTN_switch";
      this.BTN_switch.Size = new System.Drawing.Size(32, 32);
      this.BTN_switch.TabIndex = 5;
      this.BTN_switch.Click += new System.EventHandler(this.BTN_switch_Click);
      // 
      // Measurements_TAB
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
      this.Controls.Add(this.BTN_delete);
      this.Controls.Add(this.BTN_edit);
      this.Controls.Add(this.PNL_main);
      this.Controls.Add(this.BTN_pause);
      this.Controls.Add(this.BTN_add);
      this.Controls.Add(this.BTN_start);
      this.Controls.Add(this.BTN_stop);
      this.Controls.Add(this.BTN_switch);
      this.Name = "Measurements_TAB";
      this.Size = new System.Drawing.Size(240, 172);
      this.Resize += new System.EventHandler(this.Measurements_TAB_Resize);
      this.EnabledChanged += new System.EventHandler(this.Measurements_TAB_EnabledChanged);
      this.PNL_main.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public Measurements_TAB() {
      // This must come first, because every line below uses controls it creates.
      InitializeComponent();

      #region Buttons (user-controls)
      // The designer leaves BackgroundImage null. Each button gets a normal image and a _D image
      // that is shown while it is disabled.
      this.BTN_add.BackgroundImage = GraphicsManager.GetImage("BI_menu.png");
      this.BTN_add.DisabledBackgroundImage = GraphicsManager.GetImage("BI_menu_D.png");

      this.BTN_delete.BackgroundImage = GraphicsManager.GetImage("BI_delete.png");
      this.BTN_delete.DisabledBackgroundImage = GraphicsManager.GetImage("BI_delete_D.png");

      this.BTN_edit.BackgroundImage = GraphicsManager.GetImage("BI_edit.png");
      this.BTN_edit.DisabledBackgroundImage = GraphicsManager.GetImage("BI_edit_D.png");

      this.BTN_start.BackgroundImage = GraphicsManager.GetImage("BI_start.png");
      this.BTN_start.DisabledBackgroundImage = GraphicsManager.GetImage("BI_start_D.png");

      this.BTN_pause.BackgroundImage = GraphicsManager.GetImage("BI_pause.png");
      this.BTN_pause.DisabledBackgroundImage = GraphicsManager.GetImage("BI_pause_D.png");

      this.BTN_stop.BackgroundImage = GraphicsManager.GetImage("BI_stop.png");
      this.BTN_stop.DisabledBackgroundImage = GraphicsManager.GetImage("BI_stop_D.png");

      this.BTN_switch.BackgroundImage = GraphicsManager.GetImage("BI_switch.png");
      // The switch button is never disabled, so its disabled image is the same as the normal one.
      this.BTN_switch.DisabledBackgroundImage = GraphicsManager.GetImage("BI_switch.png");
      #endregion

      // This runs after InitializeComponent so the translated texts replace the designer's fixed
      // ones.
      LocalizeForm();

      // VGA screens get the 64/32 icon lists and others get 32/16. All lists hold the same six
      // status images in the same order.
      if (GraphicsManager.IsVGA) {
        listView1.LargeImageList = IL_status_64x64;
        listView1.SmallImageList = IL_status_32x32;
      } else {
        listView1.LargeImageList = IL_status_32x32;
        listView1.SmallImageList = IL_status_16x16;
      }

      // Fills the list before the timer first runs, so the tab is not empty for up to a second.
      Refill();
    }

    /// <summary>
    /// Localize form: Fill every component with the correct translation from the language table.
    /// </summary>
    public void LocalizeForm() {
      // These replace the designer's menu texts with translated ones.
      CMI_delete.Text = ConfigManager.myLanguageManager.Translate("Delete");
      CMI_edit.Text = ConfigManager.myLanguageManager.Translate("Edit");
      CMI_export.Text = ConfigManager.myLanguageManager.Translate("Export");
      CMI_insert.Text = ConfigManager.myLanguageManager.Translate("Add");
      CMI_new.Text = ConfigManager.myLanguageManager.Translate("Add and start now!");
      // The separators menuItem1 to menuItem3 keep their "-" text and are not translated. Because
      // the method is public, it can be called again to read the translations once more.
      CMI_unload.Text = ConfigManager.myLanguageManager.Translate("Unload");
      CMI_load.Text = ConfigManager.myLanguageManager.Translate("Load");
    }

    /// <summary>
    /// Ticks once right away so the list is current without waiting up to a second. The timer then
    /// runs only while the tab is enabled.
    /// </summary>
    private void Measurements_TAB_EnabledChanged(object sender, System.EventArgs e) {
      //Do update immediatly
      if (Enabled) myTimer_Tick(null, EventArgs.Empty);
      //Stop/Start timer
      myTimer.Enabled = Enabled;
    }

    /// <summary>
    /// Add and switch stay enabled at all times. The other controls follow the current
    /// measurement's status, and with no current measurement they are all disabled. The switch has
    /// no Exporting case and no default, so for those statuses the previous states stay in place.
    /// </summary>
    private void FormatIconsAndMenuEntries() {
      this.BTN_add.Enabled = true;
      this.BTN_switch.Enabled = true;

      if (MeasurementsManager.CurrentMeasurement != null) {
        switch (MeasurementsManager.CurrentMeasurement.Status) {
          // Loading disables every entry, export included.
          case Measurement.MeasurementStatus.Loading:
            this.BTN_start.Enabled = false;
            this.BTN_stop.Enabled = false;
            this.BTN_pause.Enabled = false;
            this.BTN_delete.Enabled = false;
            this.BTN_edit.Enabled = false;
            this.CMI_load.Enabled = false;
            this.CMI_unload.Enabled = false;
            this.CMI_edit.Enabled = false;
            this.CMI_delete.Enabled = false;
            this.CMI_export.Enabled = false;
            break;
          // Saving leaves export as the only enabled entry.
          case Measurement.MeasurementStatus.Saving:
            this.BTN_start.Enabled = false;
            this.BTN_stop.Enabled = false;
            this.BTN_pause.Enabled = false;
            this.BTN_delete.Enabled = false;
            this.BTN_edit.Enabled = false;
            this.CMI_load.Enabled = false;
            this.CMI_unload.Enabled = false;
            this.CMI_edit.Enabled = false;
            this.CMI_delete.Enabled = false;
            this.CMI_export.Enabled = true;
            break;
          // An unloaded measurement can only be loaded or deleted. Start, edit and export stay
          // off.
          case Measurement.MeasurementStatus.Unloaded:
            this.BTN_start.Enabled = false;
            this.BTN_stop.Enabled = false;
            this.BTN_pause.Enabled = false;
            this.BTN_edit.Enabled = false;
            this.BTN_delete.Enabled = true;
            this.CMI_load.Enabled = true;
            this.CMI_unload.Enabled = false;
            this.CMI_edit.Enabled = false;
            this.CMI_delete.Enabled = true;
            this.CMI_export.Enabled = false;
            break;
          // For New, start, edit, delete, unload and export are on. Stop and pause are off, and so
          // is load.
          case Measurement.MeasurementStatus.New:
            this.BTN_start.Enabled = true;
            this.BTN_stop.Enabled = false;
            this.BTN_pause.Enabled = false;
            this.BTN_delete.Enabled = true;
            this.BTN_edit.Enabled = true;
            this.CMI_load.Enabled = false;
            this.CMI_unload.Enabled = true;
            this.CMI_edit.Enabled = true;
            this.CMI_delete.Enabled = true;
            this.CMI_export.Enabled = true;
            break;
          // For Paused, start resumes (see BTN_start_Click) and stop is available. Unload and
          // export are off.
          case Measurement.MeasurementStatus.Paused:
            this.BTN_start.Enabled = true;
            this.BTN_stop.Enabled = true;
            this.BTN_pause.Enabled = false;
            this.BTN_delete.Enabled = true;
            this.BTN_edit.Enabled = true;
            this.CMI_load.Enabled = false;
            this.CMI_unload.Enabled = false;
            this.CMI_edit.Enabled = true;
            this.CMI_delete.Enabled = true;
            this.CMI_export.Enabled = false;
            break;
          // A running measurement cannot be deleted or started again. Only stop, pause and edit
          // are on.
          case Measurement.MeasurementStatus.Running:
            this.BTN_start.Enabled = false;
            this.BTN_stop.Enabled = true;
            this.BTN_pause.Enabled = true;
            this.BTN_delete.Enabled = false;
            this.BTN_edit.Enabled = true;
            this.CMI_load.Enabled = false;
            this.CMI_unload.Enabled = false;
            this.CMI_edit.Enabled = true;
            this.CMI_delete.Enabled = false;
            this.CMI_export.Enabled = false;
            break;
          // Stopped enables exactly the same entries as New. The start button then asks whether to
          // resume or restart.
          case Measurement.MeasurementStatus.Stopped:
            this.BTN_start.Enabled = true;
            this.BTN_stop.Enabled = false;
            this.BTN_pause.Enabled = false;
            this.BTN_delete.Enabled = true;
            this.BTN_edit.Enabled = true;
            this.CMI_load.Enabled = false;
            this.CMI_unload.Enabled = true;
            this.CMI_edit.Enabled = true;
            this.CMI_delete.Enabled = true;
            this.CMI_export.Enabled = true;
            break;
        }
      } else {
        // With no current measurement, only add and switch stay usable.
        this.BTN_start.Enabled = false;
        this.BTN_stop.Enabled = false;
        this.BTN_pause.Enabled = false;
        this.BTN_delete.Enabled = false;
        this.BTN_edit.Enabled = false;
        this.CMI_load.Enabled = false;
        this.CMI_unload.Enabled = false;
        this.CMI_edit.Enabled = false;
        this.CMI_delete.Enabled = false;
        this.CMI_export.Enabled = false;

      }
    }

    public void Refill() {
      // Must be set before Items.Clear. Otherwise clearing the selection resets
      // CurrentMeasurementID before the loop below can reselect it.
      refilling = true;
      // The redraw is suspended until EndUpdate, so the list does not repaint after every added
      // item.
      listView1.BeginUpdate();
      listView1.Items.Clear();
      listView1.Columns.Clear();
      listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      // With a count of zero the loop does nothing. The list stays empty, and
      // FormatIconsAndMenuEntries still runs below.
      for (int i = 0; i < MeasurementsManager.Count; i++) {
        // The item has to exist before ReformatItem, because ReformatItem ignores any index that
        // is not yet in Items.
        listView1.Items.Add(new ListViewItem());
        ReformatItem(i);

        // List indices and MeasurementsManager indices must match one to one. The selected item is
        // found by position, not by identity.
        if (i == MeasurementsManager.CurrentMeasurementID) {
          listView1.Items[i].Selected = true;
        }
      }
      listView1.EndUpdate();
      // Selection events were ignored during the rebuild, so button and menu states are set once
      // here for the reselected measurement.
      FormatIconsAndMenuEntries();
      // Cleared only after the states are set. From here on, user selections update
      // CurrentMeasurementID again.
      refilling = false;
    }

    /// <summary>
    /// Maps a measurement status to an icon in the current image lists, which each hold six images.
    /// 0 means busy (Loading, Saving, Exporting), 1 New, 2 Running, 3 Paused, 4 Stopped, and 5 is
    /// Unloaded or any unknown status. An index outside the list is ignored.
    /// </summary>
    private void ReformatItem(int index) {
      // This assumes the manager holds at least as many measurements as the list has items,
      // because Get is called with the same index.
      if (index >= 0 && index < listView1.Items.Count) {
        ListViewItem tempItem = listView1.Items[index];
        Measurement tempMeasurement = MeasurementsManager.Get(index);

        // Colors are reset to the list's own, so every item looks the same whatever its status.
        tempItem.ForeColor = listView1.ForeColor;
        tempItem.BackColor = listView1.BackColor;
        tempItem.Text = tempMeasurement.Name;

        switch (tempMeasurement.Status) {
          case Measurement.MeasurementStatus.Loading:
            tempItem.ImageIndex = 0;
            break;
          case Measurement.MeasurementStatus.Unloaded:
            tempItem.ImageIndex = 5;
            break;
          case Measurement.MeasurementStatus.Saving:
            tempItem.ImageIndex = 0;
            break;
          case Measurement.MeasurementStatus.Exporting:
            tempItem.ImageIndex = 0;
            break;
          case Measurement.MeasurementStatus.New:
            tempItem.ImageIndex = 1;
            break;
          case Measurement.MeasurementStatus.Running:
            tempItem.ImageIndex = 2;
            break;
          case Measurement.MeasurementStatus.Paused:
            tempItem.ImageIndex = 3;
            break;
          case Measurement.MeasurementStatus.Stopped:
            tempItem.ImageIndex = 4;
            break;
          default:
            tempItem.ImageIndex = 5;
            break;
        }
      }
    }

    #region Process events
    /// <summary>
    /// Runs every 1000 ms while the tab is enabled. While the manager is loading, only the cursor
    /// changes and the list is left untouched. A change in count rebuilds the whole list, for
    /// example after an add or delete. Otherwise only items whose StatusChanged is set are redrawn.
    /// </summary>
    private void myTimer_Tick(object sender, EventArgs e) {
      // Any exception ends the current tick quietly, and the next tick, one second later, tries
      // again.
      try {
        if (MeasurementsManager.IsLoading) {
          // Only the cursor changes while the manager loads. The list is not read or rebuilt until
          // loading ends.
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
          System.Windows.Forms.Cursor.Show();
        } else {
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
          System.Windows.Forms.Cursor.Hide();
          // The tick is skipped while a Refill is in progress. EnabledChanged calls this handler
          // directly as well.
          if (!refilling) {
            // Example: the list has 3 items and the manager has 4 after an add, so the whole list
            // is rebuilt, not patched.
            if (listView1.Items.Count != MeasurementsManager.Count) {
              Refill();
            } else {
              for (int i = 0; i < MeasurementsManager.Count; i++) {
                // StatusChanged is only read here, never cleared.
                if (MeasurementsManager.Get(i).StatusChanged) {
                  ReformatItem(i);
                  // This reads the status of the current measurement, not of item i. It runs once
                  // for each changed item.
                  FormatIconsAndMenuEntries();
                }
              }
            }
          }
        }
      } catch (Exception) {
        //Do nothing!
      }
    }

    /// <summary>
    /// The first selected index becomes the current measurement, and no selection gives -1. This is
    /// skipped while Refill reselects items.
    /// </summary>
    private void listView1_SelectedIndexChanged(object sender, EventArgs e) {
      if (!refilling) {
        if (listView1.SelectedIndices.Count > 0) {
          // The first selected index, in list order, becomes the current measurement.
          MeasurementsManager.CurrentMeasurementID = listView1.SelectedIndices[0];
        } else {
          MeasurementsManager.CurrentMeasurementID = -1;
        }
        // The states are applied right after the ID changes, so the buttons match the new
        // selection at once.
        FormatIconsAndMenuEntries();
      }
    }

    private void CMI_new_Click(object sender, EventArgs e) {
      // The list is not refilled here. The next tick sees the larger count and rebuilds it.
      MeasurementsManager.AddAndStart();
    }

    private void CMI_delete_Click(object sender, EventArgs e) {
      // An ID of -1 means nothing is selected, and then no dialog is shown.
      if (MeasurementsManager.CurrentMeasurementID >= 0) {
        // Button2 (No) is the default, so the removal needs an explicit Yes.
        if (MessageBox.Show(ConfigManager.myLanguageManager.Translate("Do you really want to remove the selected measurement?"), ConfigManager.myLanguageManager.Translate("Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
          // After removal, the count differs on the next tick, and Refill rebuilds the list with
          // new positions.
          MeasurementsManager.RemoveAt(MeasurementsManager.CurrentMeasurementID);
        }
      }
    }

    /// <summary>
    /// No Refill here. The next tick sees the changed count and rebuilds the list.
    /// </summary>
    private void CMI_insert_Click(object sender, EventArgs e) {
      new AddEditMeasurementForm().ShowDialog();
    }

    private void CMI_edit_Click(object sender, EventArgs e) {
      // Without a selection no dialog opens, and nothing is refilled.
      if (MeasurementsManager.CurrentMeasurementID >= 0) {
        // Refill after the dialog closes, so a changed name shows at once. A name change alone
        // does not change the count that the timer checks.
        new AddEditMeasurementForm(MeasurementsManager.CurrentMeasurementID).ShowDialog();
        Refill();
      }
    }

    ExportForm ef;
    /// <summary>
    /// One ExportForm is kept and shown again on later clicks instead of being recreated.
    /// </summary>
    private void CMI_export_Click(object sender, EventArgs e) {
      if (ef == null)
        ef = new ExportForm();
      ef.ShowDialog();
    }

    private void CMI_load_Click(object sender, EventArgs e) {
      // No refresh follows here. The item's icon changes only through the timer's StatusChanged
      // check or a Refill.
      if (MeasurementsManager.CurrentMeasurement != null) {
        MeasurementsManager.CurrentMeasurement.LoadFull();
      }
    }

    private void CMI_unload_Click(object sender, EventArgs e) {
      if (MeasurementsManager.CurrentMeasurement != null) {
        // As with load, the list shows the new status only when the timer or a Refill redraws the
        // item.
        MeasurementsManager.CurrentMeasurement.Unload();
      }
    }

    /// <summary>
    /// The add button opens the context menu at the list's top-left corner, with all its entries.
    /// </summary>
    private void BTN_add_Click(object sender, System.EventArgs e) {
      // The point is relative to listView1, so the menu opens at the list's top-left corner.
      CM.Show(listView1, new Point(0, 0));
    }

    /// <summary>
    /// Public entry point that behaves like pressing the start button for the current measurement.
    /// </summary>
    public void Start() {
      // sender is null here. BTN_start_Click reads only the manager, so it does not need one.
      BTN_start_Click(null, EventArgs.Empty);
    }

    /// <summary>
    /// The three status checks are not joined by else. Each one reads Status again after any call
    /// above it, so an earlier transition can let a later branch run in the same click.
    /// </summary>
    private void BTN_start_Click(object sender, EventArgs e) {
      if (MeasurementsManager.CurrentMeasurement != null) {
        // A paused measurement resumes directly, with no dialog.
        if (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.Paused) {
          MeasurementsManager.ResumeCurrent();
        }
        if (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.Stopped) {
          // Cancel is the default button, so an accidental confirm changes nothing. Yes resumes
          // and No leads to a restart.
          DialogResult result = MessageBox.Show(ConfigManager.myLanguageManager.Translate("This measurement has still been stopped. Do you want to resume this measurement? (press No to restart measurement)"), ConfigManager.myLanguageManager.Translate("Resume or restart?"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
          // Cancel, the default, skips both branches, and the stopped measurement stays as it is.
          if (result == DialogResult.Yes) {
            MeasurementsManager.ResumeCurrent();
          }
          if (result == DialogResult.No) {
            if (MessageBox.Show(ConfigManager.myLanguageManager.Translate("Do you really want to restart this measurement? (all measurement points will be discarded!)"), ConfigManager.myLanguageManager.Translate("Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
              // Clear runs before StartCurrent so the restarted measurement begins with no points.
              MeasurementsManager.CurrentMeasurement.Clear();
              MeasurementsManager.StartCurrent();
            }
          }
        }
        //Start new measurement
        if (MeasurementsManager.CurrentMeasurement.Status == Measurement.MeasurementStatus.New) {
          // A new measurement starts without any confirmation.
          MeasurementsManager.StartCurrent();
        }
      }
    }

    private void BTN_pause_Click(object sender, System.EventArgs e) {
      // No null check here. The button is enabled only while the current measurement is Running.
      MeasurementsManager.PauseCurrent();
    }

    private void BTN_stop_Click(object sender, System.EventArgs e) {
      // No null check here either. The button is enabled only for a Paused or Running current
      // measurement.
      MeasurementsManager.StopCurrent();
    }

    /// <summary>
    /// Toggles between LargeIcon and List. Any other view falls back to LargeIcon.
    /// </summary>
    private void BTN_switch_Click(object sender, System.EventArgs e) {
      // The view is not stored anywhere, so each new instance starts in the designer's default
      // view.
      switch (listView1.View) {
        case View.LargeIcon:
          listView1.View = View.List;
          break;
        case View.List:
          listView1.View = View.LargeIcon;
          break;
        default:
          listView1.View = View.LargeIcon;
          break;
      }
    }

    private void Measurements_TAB_Resize(object sender, System.EventArgs e) {
      // The panel fills the height below the button row. Example: Height 172, BTN_add at Y 0 with
      // height 32 gives 172 - 0 - 32 = 140, matching the designer size.
      PNL_main.Height = this.Height - 2 * (BTN_add.Location.Y) - BTN_add.Height;
    }
    #endregion

    private void BTN_edit_Click(object sender, EventArgs e) {
      // Sharing the menu handler means the button also refills the list after the dialog closes.
      this.CMI_edit_Click(sender, e);
    }

    private void BTN_delete_Click(object sender, EventArgs e) {
      // The button goes through the same Yes/No confirmation as the menu entry, with No as the
      // default.
      this.CMI_delete_Click(sender, e);
    }
  }
}
