using System;
using System.Drawing;
using System.Windows.Forms;

namespace GPSmeter.Tabs
{
	/// <summary>
	/// "Graphical view" tab: the speed and altitude progress graph of the current measurement, with
	/// a button bar to switch the graph, follow the latest values and zoom or move through it.
	/// </summary>
	public class Graphicals_TAB : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private GPSmeter.Controls.ProgressGraphic_CTRL progressGraphic_CTRL1;
		private System.Windows.Forms.Panel PNL_menubar;
		private System.Windows.Forms.Panel PNL_separator_top;
		private GPSmeter.Core.MyButton BTN_info;
		private GPSmeter.Core.MyButton BTN_switch;
		private GPSmeter.Core.MyButton BTN_live;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem CMI_zoomin;
		private System.Windows.Forms.MenuItem CMI_zoomout;
		private System.Windows.Forms.MenuItem CMI_unzoom;
		private System.Windows.Forms.MenuItem CMI_moveleft;
		private System.Windows.Forms.MenuItem CMI_moveright;
		private System.Windows.Forms.Timer myTimer;

		public Graphicals_TAB()
		{
			InitializeComponent();

			this.BTN_info.BackgroundImage = GraphicsManager.GetImage("BI_menu.png");
			this.BTN_info.DisabledBackgroundImage = GraphicsManager.GetImage("BI_menu_D.png");
			this.BTN_switch.BackgroundImage = GraphicsManager.GetImage("BI_switch.png");
			this.BTN_switch.DisabledBackgroundImage = GraphicsManager.GetImage("BI_switch_D.png");
			this.BTN_live.BackgroundImage = GraphicsManager.GetImage("BI_life.png");
			this.BTN_live.DisabledBackgroundImage = GraphicsManager.GetImage("BI_life_D.png");
			// The main form's LocalizeForm does not cover this tab, so it localizes itself.
			this.LocalizeForm();
		}

		/// <summary>
		/// Translate uses the current language, so this must run again after a language change for
		/// the menu to follow it.
		/// </summary>
		public void LocalizeForm()
		{
			this.CMI_zoomin.Text = ConfigManager.myLanguageManager.Translate("Zoom in");
			this.CMI_zoomout.Text = ConfigManager.myLanguageManager.Translate("Zoom out");
			this.CMI_unzoom.Text = ConfigManager.myLanguageManager.Translate("Unzoom");
			this.CMI_moveleft.Text = ConfigManager.myLanguageManager.Translate("Move left");
			this.CMI_moveright.Text = ConfigManager.myLanguageManager.Translate("Move right");
		}

		#region Buttons and menu
		/// <summary>
		/// Opens the zoom and move menu at the graph's top-left corner, not at the button.
		/// </summary>
		private void BTN_info_Click(object sender, System.EventArgs e)
		{this.contextMenu1.Show(this.progressGraphic_CTRL1, new Point(0,0));}

		private void BTN_switch_Click(object sender, System.EventArgs e)
		{this.progressGraphic_CTRL1.Switch();}

		private void BTN_live_Click(object sender, System.EventArgs e)
		{this.progressGraphic_CTRL1.LiveView = !this.progressGraphic_CTRL1.LiveView;}

		private void CMI_zoomin_Click(object sender, System.EventArgs e)
		{this.progressGraphic_CTRL1.ZoomIn();}

		private void CMI_zoomout_Click(object sender, System.EventArgs e)
		{this.progressGraphic_CTRL1.ZoomOut();}

		private void CMI_unzoom_Click(object sender, System.EventArgs e)
		{this.progressGraphic_CTRL1.Unzoom();}

		private void CMI_moveleft_Click(object sender, System.EventArgs e)
		{this.progressGraphic_CTRL1.MoveLeft();}

		private void CMI_moveright_Click(object sender, System.EventArgs e)
		{this.progressGraphic_CTRL1.MoveRight();}
		#endregion

		/// <summary>
		/// Enables the buttons and menu items that can act on the current measurement.
		/// </summary>
		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			// Polled once a second, so the bar can lag a change of measurement by up to that long.
			// Without a measurement, the three buttons and the zoom-in, zoom-out and move items
			// are off.
			bool hasMeasurement = GPSmeter.Core.MeasurementsManager.CurrentMeasurement != null;
			this.BTN_switch.Enabled = hasMeasurement;
			this.BTN_live.Enabled = hasMeasurement;
			this.BTN_info.Enabled = hasMeasurement;
			// The graph's Can checks are only the second operand of &&, so without a measurement
			// they are never called.
			this.CMI_zoomin.Enabled = hasMeasurement && this.progressGraphic_CTRL1.CanZoomIn;
			this.CMI_zoomout.Enabled = hasMeasurement && this.progressGraphic_CTRL1.CanZoomOut;
			this.CMI_moveleft.Enabled = hasMeasurement && this.progressGraphic_CTRL1.CanMoveLeft;
			this.CMI_moveright.Enabled = hasMeasurement && this.progressGraphic_CTRL1.CanMoveRight;
		}

		private void Graphicals_TAB_EnabledChanged(object sender, System.EventArgs e)
		{
			if(this.Enabled == true)
			{
				// Runs once right away so the bar is right as soon as the tab is enabled, not only
				// after the first one-second tick.
				this.myTimer_Tick(null, EventArgs.Empty);
			}
			// The poll runs only while the tab is enabled.
			this.myTimer.Enabled = this.Enabled;
			// Setting the opposite value first makes the next assignment a real change, so the
			// graph starts or stops its own timer even when its Enabled already matched the tab.
			this.progressGraphic_CTRL1.Enabled = !this.Enabled;
			this.progressGraphic_CTRL1.Enabled = this.Enabled;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// myTimer was created with components, so it is disposed here along with them.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.progressGraphic_CTRL1 = new GPSmeter.Controls.ProgressGraphic_CTRL();
			this.PNL_menubar = new System.Windows.Forms.Panel();
			this.PNL_separator_top = new System.Windows.Forms.Panel();
			this.BTN_info = new GPSmeter.Core.MyButton();
			this.BTN_switch = new GPSmeter.Core.MyButton();
			this.BTN_live = new GPSmeter.Core.MyButton();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.CMI_zoomin = new System.Windows.Forms.MenuItem();
			this.CMI_zoomout = new System.Windows.Forms.MenuItem();
			this.CMI_unzoom = new System.Windows.Forms.MenuItem();
			this.CMI_moveleft = new System.Windows.Forms.MenuItem();
			this.CMI_moveright = new System.Windows.Forms.MenuItem();
			this.myTimer = new System.Windows.Forms.Timer(this.components);
			this.PNL_menubar.SuspendLayout();
			this.SuspendLayout();
			// 
			// progressGraphic_CTRL1
			// 
			this.progressGraphic_CTRL1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.progressGraphic_CTRL1.Location = new System.Drawing.Point(0, 33);
			this.progressGraphic_CTRL1.Name = "progressGraphic_CTRL1";
			this.progressGraphic_CTRL1.Size = new System.Drawing.Size(240, 157);
			this.progressGraphic_CTRL1.TabIndex = 2;
			// 
			// PNL_menubar
			// 
			this.PNL_menubar.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.PNL_menubar.Controls.Add(this.BTN_info);
			this.PNL_menubar.Controls.Add(this.BTN_switch);
			this.PNL_menubar.Controls.Add(this.BTN_live);
			this.PNL_menubar.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_menubar.Location = new System.Drawing.Point(0, 0);
			this.PNL_menubar.Name = "PNL_menubar";
			this.PNL_menubar.Size = new System.Drawing.Size(240, 32);
			this.PNL_menubar.TabIndex = 0;
			// 
			// PNL_separator_top
			// 
			this.PNL_separator_top.BackColor = System.Drawing.Color.Black;
			this.PNL_separator_top.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_separator_top.Location = new System.Drawing.Point(0, 32);
			this.PNL_separator_top.Name = "PNL_separator_top";
			this.PNL_separator_top.Size = new System.Drawing.Size(240, 1);
			this.PNL_separator_top.TabIndex = 1;
			// 
			// BTN_info
			// 
			this.SetButtonColors(this.BTN_info);
			this.BTN_info.Location = new System.Drawing.Point(0, 0);
			this.BTN_info.Name = "BTN_info";
			this.BTN_info.Size = new System.Drawing.Size(32, 32);
			this.BTN_info.TabIndex = 0;
			this.BTN_info.Click += new System.EventHandler(this.BTN_info_Click);
			// 
			// BTN_switch
			// 
			this.SetButtonColors(this.BTN_switch);
			this.BTN_switch.Location = new System.Drawing.Point(33, 0);
			this.BTN_switch.Name = "BTN_switch";
			this.BTN_switch.Size = new System.Drawing.Size(32, 32);
			this.BTN_switch.TabIndex = 1;
			this.BTN_switch.Click += new System.EventHandler(this.BTN_switch_Click);
			// 
			// BTN_live
			// 
			this.SetButtonColors(this.BTN_live);
			this.BTN_live.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.BTN_live.Location = new System.Drawing.Point(207, 0);
			this.BTN_live.Name = "BTN_live";
			this.BTN_live.Size = new System.Drawing.Size(32, 32);
			this.BTN_live.TabIndex = 2;
			this.BTN_live.Click += new System.EventHandler(this.BTN_live_Click);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.CMI_zoomin);
			this.contextMenu1.MenuItems.Add(this.CMI_zoomout);
			this.contextMenu1.MenuItems.Add(this.CMI_unzoom);
			this.contextMenu1.MenuItems.Add(this.CMI_moveleft);
			this.contextMenu1.MenuItems.Add(this.CMI_moveright);
			this.CMI_zoomin.Click += new System.EventHandler(this.CMI_zoomin_Click);
			this.CMI_zoomout.Click += new System.EventHandler(this.CMI_zoomout_Click);
			this.CMI_unzoom.Click += new System.EventHandler(this.CMI_unzoom_Click);
			this.CMI_moveleft.Click += new System.EventHandler(this.CMI_moveleft_Click);
			this.CMI_moveright.Click += new System.EventHandler(this.CMI_moveright_Click);
			// 
			// myTimer
			// 
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// Graphicals_TAB
			// 
			this.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.Controls.Add(this.progressGraphic_CTRL1);
			this.Controls.Add(this.PNL_separator_top);
			this.Controls.Add(this.PNL_menubar);
			this.Name = "Graphicals_TAB";
			this.Size = new System.Drawing.Size(240, 190);
			this.EnabledChanged += new System.EventHandler(this.Graphicals_TAB_EnabledChanged);
			this.PNL_menubar.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gives a bar button the grey of the bar in every state, as the other tabs' bars do.
		/// </summary>
		private void SetButtonColors(GPSmeter.Core.MyButton button)
		{
			Color grey = System.Drawing.Color.FromArgb(222, 222, 222);
			button.ActiveBackColor = grey;
			button.ActiveBorderColor = grey;
			button.BackColor = grey;
			button.BorderColor = grey;
			button.DisabledBackColor = grey;
			button.DisabledBorderColor = grey;
			button.ForeColor = System.Drawing.SystemColors.ControlText;
		}
	}
}
