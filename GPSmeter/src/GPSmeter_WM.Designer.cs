using System;
using System.Runtime.InteropServices;

using System.Drawing;
using System.Reflection;

using Microsoft.WindowsCE.Forms;
using DorsaVia;
using DorsaVia.Windows.Forms;

using GPSmeter.Controls;

namespace GPSmeter
{
	public partial class GPSmeter_WM : System.Windows.Forms.Form
	{
		[DllImport("coredll.dll", CharSet=CharSet.Auto, SetLastError=true)]
		internal static extern void keybd_event(byte bVk, byte bScan, Int32 dwFlags, Int32 dwExtraInfo);

		[DllImport("CoreDll.dll")]
		public static extern IntPtr FindWindow(string className, string WindowsName);

		[DllImport("CoreDll.dll")]
		public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.MI_action1 = new System.Windows.Forms.MenuItem();
			this.MI_cur_add = new System.Windows.Forms.MenuItem();
			this.MI_cur_edit = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.MI_cur_start = new System.Windows.Forms.MenuItem();
			this.MI_cur_stop = new System.Windows.Forms.MenuItem();
			this.MI_cur_pause = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.MI_cur_markeradd = new System.Windows.Forms.MenuItem();
			this.MI_addwaypoint = new System.Windows.Forms.MenuItem();
			this.MI_SendPosTo = new System.Windows.Forms.MenuItem();
			this.MI_PosToSMS = new System.Windows.Forms.MenuItem();
			this.MI_PosToMail = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.CMI_showtopinfo = new System.Windows.Forms.MenuItem();
			this.CMI_showtouchbar = new System.Windows.Forms.MenuItem();
			this.MI_action2 = new System.Windows.Forms.MenuItem();
			this.MI_about = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.MI_units = new System.Windows.Forms.MenuItem();
			this.MI_gpssettings = new System.Windows.Forms.MenuItem();
			this.MI_settings = new System.Windows.Forms.MenuItem();
			this.MI_changelang = new System.Windows.Forms.MenuItem();
			this.MI_update = new System.Windows.Forms.MenuItem();
			this.MI_updatenow = new System.Windows.Forms.MenuItem();
			this.MI_update_auto = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.MI_allsoundsoff = new System.Windows.Forms.MenuItem();
			this.MI_possound = new System.Windows.Forms.MenuItem();
			this.MI_warnsound = new System.Windows.Forms.MenuItem();
			this.MI_showtaskbaricon = new System.Windows.Forms.MenuItem();
			this.MI_switchfullscreen = new System.Windows.Forms.MenuItem();
			this.MI_3dmode = new System.Windows.Forms.MenuItem();
			this.MI_touchvibrate = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.MI_touchmenu = new System.Windows.Forms.MenuItem();
			this.MI_qoox = new System.Windows.Forms.MenuItem();
			this.MI_settings_sensors = new System.Windows.Forms.MenuItem();
			this.MI_settings_sensors_autorotation = new System.Windows.Forms.MenuItem();
			this.MI_settings_sensors_videooff = new System.Windows.Forms.MenuItem();
			this.CMI_facedown_keylock = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.MI_import = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.MI_screenoff = new System.Windows.Forms.MenuItem();
			this.MI_minimize = new System.Windows.Forms.MenuItem();
			this.MI_exit = new System.Windows.Forms.MenuItem();
			this.IL_dummy = new System.Windows.Forms.ImageList();
			this.PNL_bottominfo = new System.Windows.Forms.Panel();
			this.statusBar_CTRL1 = new GPSmeter.Controls.StatusBar_CTRL();
			this.PNL_bottominfo_separator_top = new System.Windows.Forms.Panel();
			this.notifyIcon1 = new OpenNETCF.Windows.Forms.NotifyIcon();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.topRow_CTRL1 = new GPSmeter.Controls.TopRow_CTRL();
			this.myTimer = new System.Windows.Forms.Timer();
			this.fullscreen_TopBar_CTRL1 = new GPSmeter.Controls.Fullscreen_TopBar_CTRL();
			this.PNL_bottominfo.SuspendLayout();
			this.SuspendLayout();
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.Add(this.MI_action1);
			this.mainMenu1.MenuItems.Add(this.MI_action2);
			//
			// MI_action1
			//
			this.MI_action1.MenuItems.Add(this.MI_cur_add);
			this.MI_action1.MenuItems.Add(this.MI_cur_edit);
			this.MI_action1.MenuItems.Add(this.menuItem16);
			this.MI_action1.MenuItems.Add(this.MI_cur_start);
			this.MI_action1.MenuItems.Add(this.MI_cur_stop);
			this.MI_action1.MenuItems.Add(this.MI_cur_pause);
			this.MI_action1.MenuItems.Add(this.menuItem14);
			this.MI_action1.MenuItems.Add(this.MI_cur_markeradd);
			this.MI_action1.MenuItems.Add(this.MI_addwaypoint);
			this.MI_action1.MenuItems.Add(this.MI_SendPosTo);
			this.MI_action1.MenuItems.Add(this.menuItem7);
			this.MI_action1.MenuItems.Add(this.CMI_showtopinfo);
			this.MI_action1.MenuItems.Add(this.CMI_showtouchbar);
			this.MI_action1.Text = "Shortcuts";
			//
			// MI_cur_add
			//
			this.MI_cur_add.Text = "Add measurement";
			this.MI_cur_add.Click += new System.EventHandler(this.MI_cur_add_Click);
			//
			// MI_cur_edit
			//
			this.MI_cur_edit.Text = "Edit measurement";
			this.MI_cur_edit.Click += new System.EventHandler(this.MI_cur_edit_Click);
			//
			// menuItem16
			//
			this.menuItem16.Text = "-";
			//
			// MI_cur_start
			//
			this.MI_cur_start.Text = "Start current";
			this.MI_cur_start.Click += new System.EventHandler(this.MI_cur_start_Click);
			//
			// MI_cur_stop
			//
			this.MI_cur_stop.Text = "Stop current";
			this.MI_cur_stop.Click += new System.EventHandler(this.MI_cur_stop_Click);
			//
			// MI_cur_pause
			//
			this.MI_cur_pause.Text = "Pause current";
			this.MI_cur_pause.Click += new System.EventHandler(this.MI_cur_pause_Click);
			//
			// menuItem14
			//
			this.menuItem14.Text = "-";
			//
			// MI_cur_markeradd
			//
			this.MI_cur_markeradd.Text = "Add Marker to current";
			this.MI_cur_markeradd.Click += new System.EventHandler(this.MI_cur_markeradd_Click);
			//
			// MI_addwaypoint
			//
			this.MI_addwaypoint.Text = "Add Waypoint here";
			this.MI_addwaypoint.Click += new System.EventHandler(this.MI_addwaypoint_Click);
			//
			// MI_SendPosTo
			//
			this.MI_SendPosTo.MenuItems.Add(this.MI_PosToSMS);
			this.MI_SendPosTo.MenuItems.Add(this.MI_PosToMail);
			this.MI_SendPosTo.Text = "Send position to...";
			//
			// MI_PosToSMS
			//
			this.MI_PosToSMS.Text = "...SMS receiver";
			this.MI_PosToSMS.Click += new System.EventHandler(this.MI_PosToSMS_Click);
			//
			// MI_PosToMail
			//
			this.MI_PosToMail.Text = "...MAIL receiver";
			this.MI_PosToMail.Click += new System.EventHandler(this.MI_PosToMail_Click);
			//
			// menuItem7
			//
			this.menuItem7.Text = "-";
			//
			// CMI_showtopinfo
			//
			this.CMI_showtopinfo.Text = "Toggle Top Info Panel";
			this.CMI_showtopinfo.Click += new System.EventHandler(this.CMI_showtopinfo_Click);
			//
			// CMI_showtouchbar
			//
			this.CMI_showtouchbar.Text = "Toggle Touch Module Bar";
			this.CMI_showtouchbar.Click += new System.EventHandler(this.CMI_showtouchbar_Click);
			//
			// MI_action2
			//
			this.MI_action2.MenuItems.Add(this.MI_about);
			this.MI_action2.MenuItems.Add(this.menuItem10);
			this.MI_action2.MenuItems.Add(this.MI_units);
			this.MI_action2.MenuItems.Add(this.MI_gpssettings);
			this.MI_action2.MenuItems.Add(this.MI_settings);
			this.MI_action2.MenuItems.Add(this.menuItem3);
			this.MI_action2.MenuItems.Add(this.MI_import);
			this.MI_action2.MenuItems.Add(this.menuItem2);
			this.MI_action2.MenuItems.Add(this.MI_screenoff);
			this.MI_action2.MenuItems.Add(this.MI_minimize);
			this.MI_action2.MenuItems.Add(this.MI_exit);
			this.MI_action2.Text = "Menu";
			//
			// MI_about
			//
			this.MI_about.Text = "About";
			this.MI_about.Click += new System.EventHandler(this.MI_about_Click);
			//
			// menuItem10
			//
			this.menuItem10.Text = "-";
			//
			// MI_units
			//
			this.MI_units.Text = "Unit settings";
			this.MI_units.Click += new System.EventHandler(this.MI_units_Click);
			//
			// MI_gpssettings
			//
			this.MI_gpssettings.Text = "GPS Settings";
			this.MI_gpssettings.Click += new System.EventHandler(this.MI_gpssettings_Click);
			//
			// MI_settings
			//
			this.MI_settings.MenuItems.Add(this.MI_changelang);
			this.MI_settings.MenuItems.Add(this.MI_update);
			this.MI_settings.MenuItems.Add(this.menuItem11);
			this.MI_settings.MenuItems.Add(this.MI_allsoundsoff);
			this.MI_settings.MenuItems.Add(this.MI_possound);
			this.MI_settings.MenuItems.Add(this.MI_warnsound);
			this.MI_settings.MenuItems.Add(this.MI_showtaskbaricon);
			this.MI_settings.MenuItems.Add(this.MI_switchfullscreen);
			this.MI_settings.MenuItems.Add(this.MI_3dmode);
			this.MI_settings.MenuItems.Add(this.MI_touchvibrate);
			this.MI_settings.MenuItems.Add(this.menuItem9);
			this.MI_settings.MenuItems.Add(this.MI_touchmenu);
			this.MI_settings.MenuItems.Add(this.MI_qoox);
			this.MI_settings.MenuItems.Add(this.MI_settings_sensors);
			this.MI_settings.Text = "Settings";
			//
			// MI_changelang
			//
			this.MI_changelang.Text = "Change language";
			this.MI_changelang.Click += new System.EventHandler(this.MI_changelang_Click);
			//
			// MI_update
			//
			this.MI_update.MenuItems.Add(this.MI_updatenow);
			this.MI_update.MenuItems.Add(this.MI_update_auto);
			this.MI_update.Text = "Update";
			//
			// MI_updatenow
			//
			this.MI_updatenow.Text = "Check now!";
			this.MI_updatenow.Click += new System.EventHandler(this.MI_updatenow_Click);
			//
			// MI_update_auto
			//
			this.MI_update_auto.Text = "Auto update check";
			this.MI_update_auto.Click += new System.EventHandler(this.MI_update_auto_Click);
			//
			// menuItem11
			//
			this.menuItem11.Text = "-";
			//
			// MI_allsoundsoff
			//
			this.MI_allsoundsoff.Text = "All sounds disabled";
			this.MI_allsoundsoff.Click += new System.EventHandler(this.MI_allsoundsoff_Click);
			//
			// MI_possound
			//
			this.MI_possound.Text = "Position sound";
			this.MI_possound.Click += new System.EventHandler(this.MI_possound_Click);
			//
			// MI_warnsound
			//
			this.MI_warnsound.Text = "Warning sound";
			this.MI_warnsound.Click += new System.EventHandler(this.MI_warnsound_Click);
			//
			// MI_showtaskbaricon
			//
			this.MI_showtaskbaricon.Text = "Show taskbar icon";
			this.MI_showtaskbaricon.Click += new System.EventHandler(this.MI_showtaskbaricon_Click);
			//
			// MI_switchfullscreen
			//
			this.MI_switchfullscreen.Text = "Switch Fullscreen";
			this.MI_switchfullscreen.Click += new System.EventHandler(this.MI_switchfullscreen_Click);
			//
			// MI_3dmode
			//
			this.MI_3dmode.Text = "3D Mode";
			this.MI_3dmode.Click += new System.EventHandler(this.MI_3dmode_Click);
			//
			// MI_touchvibrate
			//
			this.MI_touchvibrate.Text = "Touch vibrate enabled";
			this.MI_touchvibrate.Click += new System.EventHandler(this.MI_touchvibrate_Click);
			//
			// menuItem9
			//
			this.menuItem9.Text = "-";
			//
			// MI_touchmenu
			//
			this.MI_touchmenu.Text = "Touch menu";
			this.MI_touchmenu.Click += new System.EventHandler(this.MI_touchmenu_Click);
			//
			// MI_qoox
			//
			this.MI_qoox.Text = "cytenix|TRACKER";
			this.MI_qoox.Click += new System.EventHandler(this.MI_qoox_Click);
			//
			// MI_settings_sensors
			//
			this.MI_settings_sensors.MenuItems.Add(this.MI_settings_sensors_autorotation);
			this.MI_settings_sensors.MenuItems.Add(this.MI_settings_sensors_videooff);
			this.MI_settings_sensors.MenuItems.Add(this.CMI_facedown_keylock);
			this.MI_settings_sensors.Text = "Sensors";
			//
			// MI_settings_sensors_autorotation
			//
			this.MI_settings_sensors_autorotation.Text = "Use auto rotation";
			this.MI_settings_sensors_autorotation.Click += new System.EventHandler(this.MI_settings_sensors_autorotation_Click);
			//
			// MI_settings_sensors_videooff
			//
			this.MI_settings_sensors_videooff.Text = "Video off on face down";
			this.MI_settings_sensors_videooff.Click += new System.EventHandler(this.MI_settings_sensors_videooff_Click);
			//
			// CMI_facedown_keylock
			//
			this.CMI_facedown_keylock.Text = "Face down key lock";
			this.CMI_facedown_keylock.Click += new System.EventHandler(this.CMI_facedown_keylock_Click);
			//
			// menuItem3
			//
			this.menuItem3.Text = "-";
			//
			// MI_import
			//
			this.MI_import.Text = "Import";
			this.MI_import.Click += new System.EventHandler(this.MI_import_Click);
			//
			// menuItem2
			//
			this.menuItem2.Text = "-";
			//
			// MI_screenoff
			//
			this.MI_screenoff.Text = "Turn screen off";
			this.MI_screenoff.Click += new System.EventHandler(this.MI_screenoff_Click);
			//
			// MI_minimize
			//
			this.MI_minimize.Text = "Minimize";
			this.MI_minimize.Click += new System.EventHandler(this.MI_minimize_Click);
			//
			// MI_exit
			//
			this.MI_exit.Text = "Exit";
			this.MI_exit.Click += new System.EventHandler(this.MI_exit_Click);
			//
			// IL_dummy
			//
			this.IL_dummy.ImageSize = new System.Drawing.Size(16, 16);
			//
			// PNL_bottominfo
			//
			this.PNL_bottominfo.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(100)), ((System.Byte)(50)));
			this.PNL_bottominfo.Controls.Add(this.statusBar_CTRL1);
			this.PNL_bottominfo.Controls.Add(this.PNL_bottominfo_separator_top);
			this.PNL_bottominfo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PNL_bottominfo.Location = new System.Drawing.Point(0, 253);
			this.PNL_bottominfo.Name = "PNL_bottominfo";
			this.PNL_bottominfo.Size = new System.Drawing.Size(240, 15);
			//
			// statusBar_CTRL1
			//
			this.statusBar_CTRL1.BackColor = System.Drawing.Color.Yellow;
			this.statusBar_CTRL1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statusBar_CTRL1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.statusBar_CTRL1.ForeColor = System.Drawing.Color.Black;
			this.statusBar_CTRL1.Location = new System.Drawing.Point(0, 1);
			this.statusBar_CTRL1.Name = "statusBar_CTRL1";
			this.statusBar_CTRL1.Size = new System.Drawing.Size(240, 14);
			this.statusBar_CTRL1.TabIndex = 3;
			this.statusBar_CTRL1.TabStop = false;
			//
			// PNL_bottominfo_separator_top
			//
			this.PNL_bottominfo_separator_top.BackColor = System.Drawing.Color.Black;
			this.PNL_bottominfo_separator_top.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_bottominfo_separator_top.Location = new System.Drawing.Point(0, 0);
			this.PNL_bottominfo_separator_top.Name = "PNL_bottominfo_separator_top";
			this.PNL_bottominfo_separator_top.Size = new System.Drawing.Size(240, 1);
			//
			// notifyIcon1
			//
			this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
			//
			// openFileDialog1
			//
			this.openFileDialog1.FileName = "openFileDialog1";
			//
			// topRow_CTRL1
			//
			this.topRow_CTRL1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(77)), ((System.Byte)(77)));
			this.topRow_CTRL1.Dock = System.Windows.Forms.DockStyle.Top;
			this.topRow_CTRL1.ForeColor = System.Drawing.Color.White;
			this.topRow_CTRL1.Location = new System.Drawing.Point(0, 11);
			this.topRow_CTRL1.Name = "topRow_CTRL1";
			this.topRow_CTRL1.Size = new System.Drawing.Size(240, 37);
			this.topRow_CTRL1.TabIndex = 3;
			//
			// myTimer
			//
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			//
			// fullscreen_TopBar_CTRL1
			//
			this.fullscreen_TopBar_CTRL1.Dock = System.Windows.Forms.DockStyle.Top;
			this.fullscreen_TopBar_CTRL1.Location = new System.Drawing.Point(0, 0);
			this.fullscreen_TopBar_CTRL1.Name = "fullscreen_TopBar_CTRL1";
			this.fullscreen_TopBar_CTRL1.Size = new System.Drawing.Size(240, 11);
			this.fullscreen_TopBar_CTRL1.TabIndex = 4;
			//
			// GPSmeter_WM
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.PNL_bottominfo);
			this.Controls.Add(this.topRow_CTRL1);
			this.Controls.Add(this.fullscreen_TopBar_CTRL1);
			this.ForeColor = System.Drawing.Color.White;
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "GPSmeter_WM";
			this.Text = "GPSmeter";
			this.Deactivate += new System.EventHandler(this.GPSmeterPE_Deactivate);
			this.Load += new System.EventHandler(this.GPSmeterPE_Load);
			this.EnabledChanged += new System.EventHandler(this.GPSmeter_WM_EnabledChanged);
			this.Activated += new System.EventHandler(this.GPSmeterPE_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GPSmeterPE_Closing);
			this.Resize += new System.EventHandler(this.GPSmeterPE_Resize);
			this.PNL_bottominfo.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
