/*
 * This control edits six warning settings held as static fields on ConfigManager: top speed, low
 * speed, top altitude, low altitude, battery and memory. Each +1, +10, -1 and -10 button handler
 * changes one ConfigManager field directly and then calls Reformat. Reformat rewrites every text
 * box, check box, slider and enabled state from ConfigManager. The check box and slider handlers
 * copy the control's state back into ConfigManager only when isreformatting is false, because
 * Reformat's own writes to Checked and Value raise those same events. The constructor must run
 * InitializeComponent before LocalizeForm and Reformat, since both use the controls it creates.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using OpenNETCF.WindowsCE.Forms;
using DorsaVia;
using DorsaVia.Windows.Forms;

namespace GPSmeter.Tabs
{
	/// <summary>
	/// Text in the altitude and speed boxes is written only by Reformat, and no handler here reads
	/// it back, so these limits reach ConfigManager only through the step buttons.
	/// </summary>
	public class Warnings_TAB : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TextBox TXTB_warnings_battery;

		/// <summary>
		/// The designer gives this slider a range of 0 to 100, so Reformat needs
		/// ConfigManager.limits_battery in that range; TrackBar.Value throws outside it.
		/// </summary>
		private System.Windows.Forms.TrackBar TB_warnings_battery;

		private System.Windows.Forms.CheckBox CB_warnings_battery;

		private System.Windows.Forms.Button BTN_warnings_minus_1_topalt;

		private System.Windows.Forms.Button BTN_warnings_minus_10_topalt;

		private System.Windows.Forms.Button BTN_warnings_plus_10_topalt;

		private System.Windows.Forms.Button BTN_warnings_plus_1_topalt;

		private System.Windows.Forms.TextBox TB_warnings_topalt;

		private System.Windows.Forms.CheckBox CB_warnings_topalt;

		private System.Windows.Forms.Button BTN_warnings_minus_1_topspeed;

		private System.Windows.Forms.Button BTN_warnings_minus_10_topspeed;

		private System.Windows.Forms.Button BTN_warnings_plus_10_topspeed;

		private System.Windows.Forms.Button BTN_warnings_plus_1_topspeed;

		private System.Windows.Forms.TextBox TB_warnings_topspeed;

		private System.Windows.Forms.CheckBox CB_warnings_topspeed;

		private System.Windows.Forms.Button BTN_warnings_minus_1_lowalt;

		private System.Windows.Forms.Button BTN_warnings_minus_10_lowalt;

		private System.Windows.Forms.Button BTN_warnings_plus_10_lowalt;

		private System.Windows.Forms.Button BTN_warnings_plus_1_lowalt;

		private System.Windows.Forms.TextBox TB_warnings_lowalt;

		private System.Windows.Forms.CheckBox CB_warnings_lowalt;

		private System.Windows.Forms.Button BTN_warnings_minus_1_lowspeed;

		private System.Windows.Forms.Button BTN_warnings_minus_10_lowspeed;

		private System.Windows.Forms.Button BTN_warnings_plus_10_lowspeed;

		private System.Windows.Forms.Button BTN_warnings_plus_1_lowspeed;

		private System.Windows.Forms.TextBox TB_warnings_lowspeed;

		private System.Windows.Forms.CheckBox CB_warnings_lowspeed;

		/// <summary>
		/// Shows ConfigManager.limits_memory followed by "%", refreshed on every Reformat.
		/// </summary>
		private System.Windows.Forms.TextBox TXTB_warnings_memory;

		/// <summary>
		/// Has the same 0 to 100 range as the battery slider, and Reformat has the same requirement
		/// on ConfigManager.limits_memory.
		/// </summary>
		private System.Windows.Forms.TrackBar TB_warnings_memory;

		private System.Windows.Forms.CheckBox CB_warnings_memory;

		/// <summary>
		/// Set for the whole of Reformat so that events raised by its own assignments are ignored
		/// rather than written back to ConfigManager.
		/// </summary>
		private bool isreformatting;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the designer container; finalizer calls skip it
			// and go straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			this.TXTB_warnings_battery = new System.Windows.Forms.TextBox();
			this.TB_warnings_battery = new System.Windows.Forms.TrackBar();
			this.CB_warnings_battery = new System.Windows.Forms.CheckBox();
			this.BTN_warnings_minus_1_topalt = new System.Windows.Forms.Button();
			this.BTN_warnings_minus_10_topalt = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_10_topalt = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_1_topalt = new System.Windows.Forms.Button();
			this.TB_warnings_topalt = new System.Windows.Forms.TextBox();
			this.CB_warnings_topalt = new System.Windows.Forms.CheckBox();
			this.BTN_warnings_minus_1_topspeed = new System.Windows.Forms.Button();
			this.BTN_warnings_minus_10_topspeed = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_10_topspeed = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_1_topspeed = new System.Windows.Forms.Button();
			this.TB_warnings_topspeed = new System.Windows.Forms.TextBox();
			this.CB_warnings_topspeed = new System.Windows.Forms.CheckBox();
			this.BTN_warnings_minus_1_lowalt = new System.Windows.Forms.Button();
			this.BTN_warnings_minus_10_lowalt = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_10_lowalt = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_1_lowalt = new System.Windows.Forms.Button();
			this.TB_warnings_lowalt = new System.Windows.Forms.TextBox();
			this.CB_warnings_lowalt = new System.Windows.Forms.CheckBox();
			this.BTN_warnings_minus_1_lowspeed = new System.Windows.Forms.Button();
			this.BTN_warnings_minus_10_lowspeed = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_10_lowspeed = new System.Windows.Forms.Button();
			this.BTN_warnings_plus_1_lowspeed = new System.Windows.Forms.Button();
			this.TB_warnings_lowspeed = new System.Windows.Forms.TextBox();
			this.CB_warnings_lowspeed = new System.Windows.Forms.CheckBox();
			this.TXTB_warnings_memory = new System.Windows.Forms.TextBox();
			this.TB_warnings_memory = new System.Windows.Forms.TrackBar();
			this.CB_warnings_memory = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// TXTB_warnings_battery
			// 
			this.TXTB_warnings_battery.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.TXTB_warnings_battery.Location = new System.Drawing.Point(172, 226);
			this.TXTB_warnings_battery.Name = "TXTB_warnings_battery";
			this.TXTB_warnings_battery.Size = new System.Drawing.Size(51, 23);
			this.TXTB_warnings_battery.TabIndex = 41;
			this.TXTB_warnings_battery.Text = "100%";
			// 
			// TB_warnings_battery
			// 
			this.TB_warnings_battery.Location = new System.Drawing.Point(5, 226);
			this.TB_warnings_battery.Maximum = 100;
			this.TB_warnings_battery.Name = "TB_warnings_battery";
			this.TB_warnings_battery.Size = new System.Drawing.Size(159, 24);
			this.TB_warnings_battery.TabIndex = 40;
			this.TB_warnings_battery.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TB_warnings_battery.ValueChanged += new System.EventHandler(this.TB_warnings_battery_ValueChanged);
			// 
			// CB_warnings_battery
			// 
			this.CB_warnings_battery.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.CB_warnings_battery.ForeColor = System.Drawing.Color.Black;
			this.CB_warnings_battery.Location = new System.Drawing.Point(4, 208);
			this.CB_warnings_battery.Name = "CB_warnings_battery";
			this.CB_warnings_battery.Size = new System.Drawing.Size(216, 20);
			this.CB_warnings_battery.TabIndex = 39;
			this.CB_warnings_battery.Text = "Maximum speed warning (km/h)";
			this.CB_warnings_battery.CheckStateChanged += new System.EventHandler(this.CB_warnings_battery_CheckStateChanged);
			// 
			// BTN_warnings_minus_1_topalt
			// 
			this.BTN_warnings_minus_1_topalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_1_topalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_1_topalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_1_topalt.Location = new System.Drawing.Point(185, 132);
			this.BTN_warnings_minus_1_topalt.Name = "BTN_warnings_minus_1_topalt";
			this.BTN_warnings_minus_1_topalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_1_topalt.TabIndex = 34;
			this.BTN_warnings_minus_1_topalt.Text = "-1";
			this.BTN_warnings_minus_1_topalt.Click += new System.EventHandler(this.BTN_warnings_minus_1_topalt_Click);
			// 
			// BTN_warnings_minus_10_topalt
			// 
			this.BTN_warnings_minus_10_topalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_10_topalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_10_topalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_10_topalt.Location = new System.Drawing.Point(148, 132);
			this.BTN_warnings_minus_10_topalt.Name = "BTN_warnings_minus_10_topalt";
			this.BTN_warnings_minus_10_topalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_10_topalt.TabIndex = 33;
			this.BTN_warnings_minus_10_topalt.Text = "-10";
			this.BTN_warnings_minus_10_topalt.Click += new System.EventHandler(this.BTN_warnings_minus_10_topalt_Click);
			// 
			// BTN_warnings_plus_10_topalt
			// 
			this.BTN_warnings_plus_10_topalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_10_topalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_10_topalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_10_topalt.Location = new System.Drawing.Point(42, 132);
			this.BTN_warnings_plus_10_topalt.Name = "BTN_warnings_plus_10_topalt";
			this.BTN_warnings_plus_10_topalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_10_topalt.TabIndex = 32;
			this.BTN_warnings_plus_10_topalt.Text = "+10";
			this.BTN_warnings_plus_10_topalt.Click += new System.EventHandler(this.BTN_warnings_plus_10_topalt_Click);
			// 
			// BTN_warnings_plus_1_topalt
			// 
			this.BTN_warnings_plus_1_topalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_1_topalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_1_topalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_1_topalt.Location = new System.Drawing.Point(5, 132);
			this.BTN_warnings_plus_1_topalt.Name = "BTN_warnings_plus_1_topalt";
			this.BTN_warnings_plus_1_topalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_1_topalt.TabIndex = 31;
			this.BTN_warnings_plus_1_topalt.Text = "+1";
			this.BTN_warnings_plus_1_topalt.Click += new System.EventHandler(this.BTN_warnings_plus_1_topalt_Click);
			// 
			// TB_warnings_topalt
			// 
			this.TB_warnings_topalt.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.TB_warnings_topalt.Location = new System.Drawing.Point(79, 132);
			this.TB_warnings_topalt.Name = "TB_warnings_topalt";
			this.TB_warnings_topalt.Size = new System.Drawing.Size(70, 23);
			this.TB_warnings_topalt.TabIndex = 30;
			this.TB_warnings_topalt.Text = "999";
			// 
			// CB_warnings_topalt
			// 
			this.CB_warnings_topalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.CB_warnings_topalt.ForeColor = System.Drawing.Color.Black;
			this.CB_warnings_topalt.Location = new System.Drawing.Point(4, 111);
			this.CB_warnings_topalt.Name = "CB_warnings_topalt";
			this.CB_warnings_topalt.Size = new System.Drawing.Size(219, 20);
			this.CB_warnings_topalt.TabIndex = 29;
			this.CB_warnings_topalt.Text = "Maximum speed warning (km/h)";
			this.CB_warnings_topalt.CheckStateChanged += new System.EventHandler(this.CB_warnings_topalt_CheckStateChanged);
			// 
			// BTN_warnings_minus_1_topspeed
			// 
			this.BTN_warnings_minus_1_topspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_1_topspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_1_topspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_1_topspeed.Location = new System.Drawing.Point(185, 26);
			this.BTN_warnings_minus_1_topspeed.Name = "BTN_warnings_minus_1_topspeed";
			this.BTN_warnings_minus_1_topspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_1_topspeed.TabIndex = 28;
			this.BTN_warnings_minus_1_topspeed.Text = "-1";
			this.BTN_warnings_minus_1_topspeed.Click += new System.EventHandler(this.BTN_warnings_minus_1_topspeed_Click);
			// 
			// BTN_warnings_minus_10_topspeed
			// 
			this.BTN_warnings_minus_10_topspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_10_topspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_10_topspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_10_topspeed.Location = new System.Drawing.Point(148, 26);
			this.BTN_warnings_minus_10_topspeed.Name = "BTN_warnings_minus_10_topspeed";
			this.BTN_warnings_minus_10_topspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_10_topspeed.TabIndex = 27;
			this.BTN_warnings_minus_10_topspeed.Text = "-10";
			this.BTN_warnings_minus_10_topspeed.Click += new System.EventHandler(this.BTN_warnings_minus_10_topspeed_Click);
			// 
			// BTN_warnings_plus_10_topspeed
			// 
			this.BTN_warnings_plus_10_topspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_10_topspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_10_topspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_10_topspeed.Location = new System.Drawing.Point(42, 26);
			this.BTN_warnings_plus_10_topspeed.Name = "BTN_warnings_plus_10_topspeed";
			this.BTN_warnings_plus_10_topspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_10_topspeed.TabIndex = 26;
			this.BTN_warnings_plus_10_topspeed.Text = "+10";
			this.BTN_warnings_plus_10_topspeed.Click += new System.EventHandler(this.BTN_warnings_plus_10_topspeed_Click);
			// 
			// BTN_warnings_plus_1_topspeed
			// 
			this.BTN_warnings_plus_1_topspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_1_topspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_1_topspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_1_topspeed.Location = new System.Drawing.Point(5, 26);
			this.BTN_warnings_plus_1_topspeed.Name = "BTN_warnings_plus_1_topspeed";
			this.BTN_warnings_plus_1_topspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_1_topspeed.TabIndex = 25;
			this.BTN_warnings_plus_1_topspeed.Text = "+1";
			this.BTN_warnings_plus_1_topspeed.Click += new System.EventHandler(this.BTN_warnings_plus_1_topspeed_Click);
			// 
			// TB_warnings_topspeed
			// 
			this.TB_warnings_topspeed.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.TB_warnings_topspeed.Location = new System.Drawing.Point(79, 26);
			this.TB_warnings_topspeed.Name = "TB_warnings_topspeed";
			this.TB_warnings_topspeed.Size = new System.Drawing.Size(70, 23);
			this.TB_warnings_topspeed.TabIndex = 24;
			this.TB_warnings_topspeed.Text = "999";
			// 
			// CB_warnings_topspeed
			// 
			this.CB_warnings_topspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.CB_warnings_topspeed.ForeColor = System.Drawing.Color.Black;
			this.CB_warnings_topspeed.Location = new System.Drawing.Point(5, 5);
			this.CB_warnings_topspeed.Name = "CB_warnings_topspeed";
			this.CB_warnings_topspeed.Size = new System.Drawing.Size(218, 20);
			this.CB_warnings_topspeed.TabIndex = 23;
			this.CB_warnings_topspeed.Text = "Maximum speed warning (km/h)";
			this.CB_warnings_topspeed.CheckStateChanged += new System.EventHandler(this.CB_warnings_topspeed_CheckStateChanged);
			// 
			// BTN_warnings_minus_1_lowalt
			// 
			this.BTN_warnings_minus_1_lowalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_1_lowalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_1_lowalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_1_lowalt.Location = new System.Drawing.Point(185, 179);
			this.BTN_warnings_minus_1_lowalt.Name = "BTN_warnings_minus_1_lowalt";
			this.BTN_warnings_minus_1_lowalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_1_lowalt.TabIndex = 47;
			this.BTN_warnings_minus_1_lowalt.Text = "-1";
			this.BTN_warnings_minus_1_lowalt.Click += new System.EventHandler(this.BTN_warnings_minus_1_lowalt_Click);
			// 
			// BTN_warnings_minus_10_lowalt
			// 
			this.BTN_warnings_minus_10_lowalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_10_lowalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_10_lowalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_10_lowalt.Location = new System.Drawing.Point(148, 179);
			this.BTN_warnings_minus_10_lowalt.Name = "BTN_warnings_minus_10_lowalt";
			this.BTN_warnings_minus_10_lowalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_10_lowalt.TabIndex = 46;
			this.BTN_warnings_minus_10_lowalt.Text = "-10";
			this.BTN_warnings_minus_10_lowalt.Click += new System.EventHandler(this.BTN_warnings_minus_10_lowalt_Click);
			// 
			// BTN_warnings_plus_10_lowalt
			// 
			this.BTN_warnings_plus_10_lowalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_10_lowalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_10_lowalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_10_lowalt.Location = new System.Drawing.Point(42, 179);
			this.BTN_warnings_plus_10_lowalt.Name = "BTN_warnings_plus_10_lowalt";
			this.BTN_warnings_plus_10_lowalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_10_lowalt.TabIndex = 45;
			this.BTN_warnings_plus_10_lowalt.Text = "+10";
			this.BTN_warnings_plus_10_lowalt.Click += new System.EventHandler(this.BTN_warnings_plus_10_lowalt_Click);
			// 
			// BTN_warnings_plus_1_lowalt
			// 
			this.BTN_warnings_plus_1_lowalt.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_1_lowalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_1_lowalt.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_1_lowalt.Location = new System.Drawing.Point(5, 179);
			this.BTN_warnings_plus_1_lowalt.Name = "BTN_warnings_plus_1_lowalt";
			this.BTN_warnings_plus_1_lowalt.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_1_lowalt.TabIndex = 44;
			this.BTN_warnings_plus_1_lowalt.Text = "+1";
			this.BTN_warnings_plus_1_lowalt.Click += new System.EventHandler(this.BTN_warnings_plus_1_lowalt_Click);
			// 
			// TB_warnings_lowalt
			// 
			this.TB_warnings_lowalt.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.TB_warnings_lowalt.Location = new System.Drawing.Point(79, 179);
			this.TB_warnings_lowalt.Name = "TB_warnings_lowalt";
			this.TB_warnings_lowalt.Size = new System.Drawing.Size(70, 23);
			this.TB_warnings_lowalt.TabIndex = 43;
			this.TB_warnings_lowalt.Text = "999";
			// 
			// CB_warnings_lowalt
			// 
			this.CB_warnings_lowalt.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.CB_warnings_lowalt.ForeColor = System.Drawing.Color.Black;
			this.CB_warnings_lowalt.Location = new System.Drawing.Point(5, 158);
			this.CB_warnings_lowalt.Name = "CB_warnings_lowalt";
			this.CB_warnings_lowalt.Size = new System.Drawing.Size(218, 20);
			this.CB_warnings_lowalt.TabIndex = 42;
			this.CB_warnings_lowalt.Text = "Maximum speed warning (km/h)";
			this.CB_warnings_lowalt.CheckStateChanged += new System.EventHandler(this.CB_warnings_lowalt_CheckStateChanged);
			// 
			// BTN_warnings_minus_1_lowspeed
			// 
			this.BTN_warnings_minus_1_lowspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_1_lowspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_1_lowspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_1_lowspeed.Location = new System.Drawing.Point(185, 78);
			this.BTN_warnings_minus_1_lowspeed.Name = "BTN_warnings_minus_1_lowspeed";
			this.BTN_warnings_minus_1_lowspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_1_lowspeed.TabIndex = 53;
			this.BTN_warnings_minus_1_lowspeed.Text = "-1";
			this.BTN_warnings_minus_1_lowspeed.Click += new System.EventHandler(this.BTN_warnings_minus_1_lowspeed_Click);
			// 
			// BTN_warnings_minus_10_lowspeed
			// 
			this.BTN_warnings_minus_10_lowspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_minus_10_lowspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_minus_10_lowspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_minus_10_lowspeed.Location = new System.Drawing.Point(148, 78);
			this.BTN_warnings_minus_10_lowspeed.Name = "BTN_warnings_minus_10_lowspeed";
			this.BTN_warnings_minus_10_lowspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_minus_10_lowspeed.TabIndex = 52;
			this.BTN_warnings_minus_10_lowspeed.Text = "-10";
			this.BTN_warnings_minus_10_lowspeed.Click += new System.EventHandler(this.BTN_warnings_minus_10_lowspeed_Click);
			// 
			// BTN_warnings_plus_10_lowspeed
			// 
			this.BTN_warnings_plus_10_lowspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_10_lowspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_10_lowspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_10_lowspeed.Location = new System.Drawing.Point(42, 78);
			this.BTN_warnings_plus_10_lowspeed.Name = "BTN_warnings_plus_10_lowspeed";
			this.BTN_warnings_plus_10_lowspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_10_lowspeed.TabIndex = 51;
			this.BTN_warnings_plus_10_lowspeed.Text = "+10";
			this.BTN_warnings_plus_10_lowspeed.Click += new System.EventHandler(this.BTN_warnings_plus_10_lowspeed_Click);
			// 
			// BTN_warnings_plus_1_lowspeed
			// 
			this.BTN_warnings_plus_1_lowspeed.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.BTN_warnings_plus_1_lowspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_warnings_plus_1_lowspeed.ForeColor = System.Drawing.Color.White;
			this.BTN_warnings_plus_1_lowspeed.Location = new System.Drawing.Point(5, 78);
			this.BTN_warnings_plus_1_lowspeed.Name = "BTN_warnings_plus_1_lowspeed";
			this.BTN_warnings_plus_1_lowspeed.Size = new System.Drawing.Size(38, 23);
			this.BTN_warnings_plus_1_lowspeed.TabIndex = 50;
			this.BTN_warnings_plus_1_lowspeed.Text = "+1";
			this.BTN_warnings_plus_1_lowspeed.Click += new System.EventHandler(this.BTN_warnings_plus_1_lowspeed_Click);
			// 
			// TB_warnings_lowspeed
			// 
			this.TB_warnings_lowspeed.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.TB_warnings_lowspeed.Location = new System.Drawing.Point(79, 78);
			this.TB_warnings_lowspeed.Name = "TB_warnings_lowspeed";
			this.TB_warnings_lowspeed.Size = new System.Drawing.Size(70, 23);
			this.TB_warnings_lowspeed.TabIndex = 49;
			this.TB_warnings_lowspeed.Text = "999";
			// 
			// CB_warnings_lowspeed
			// 
			this.CB_warnings_lowspeed.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.CB_warnings_lowspeed.ForeColor = System.Drawing.Color.Black;
			this.CB_warnings_lowspeed.Location = new System.Drawing.Point(5, 57);
			this.CB_warnings_lowspeed.Name = "CB_warnings_lowspeed";
			this.CB_warnings_lowspeed.Size = new System.Drawing.Size(218, 20);
			this.CB_warnings_lowspeed.TabIndex = 48;
			this.CB_warnings_lowspeed.Text = "Maximum speed warning (km/h)";
			this.CB_warnings_lowspeed.CheckStateChanged += new System.EventHandler(this.CB_warnings_lowspeed_CheckStateChanged);
			// 
			// TXTB_warnings_memory
			// 
			this.TXTB_warnings_memory.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.TXTB_warnings_memory.Location = new System.Drawing.Point(173, 273);
			this.TXTB_warnings_memory.Name = "TXTB_warnings_memory";
			this.TXTB_warnings_memory.Size = new System.Drawing.Size(51, 23);
			this.TXTB_warnings_memory.TabIndex = 56;
			this.TXTB_warnings_memory.Text = "100%";
			// 
			// TB_warnings_memory
			// 
			this.TB_warnings_memory.Location = new System.Drawing.Point(6, 273);
			this.TB_warnings_memory.Maximum = 100;
			this.TB_warnings_memory.Name = "TB_warnings_memory";
			this.TB_warnings_memory.Size = new System.Drawing.Size(159, 24);
			this.TB_warnings_memory.TabIndex = 55;
			this.TB_warnings_memory.TickStyle = System.Windows.Forms.TickStyle.None;
			this.TB_warnings_memory.ValueChanged += new System.EventHandler(this.TB_warnings_memory_ValueChanged);
			// 
			// CB_warnings_memory
			// 
			this.CB_warnings_memory.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.CB_warnings_memory.ForeColor = System.Drawing.Color.Black;
			this.CB_warnings_memory.Location = new System.Drawing.Point(5, 255);
			this.CB_warnings_memory.Name = "CB_warnings_memory";
			this.CB_warnings_memory.Size = new System.Drawing.Size(216, 20);
			this.CB_warnings_memory.TabIndex = 54;
			this.CB_warnings_memory.Text = "Maximum speed warning (km/h)";
			this.CB_warnings_memory.CheckStateChanged += new System.EventHandler(this.CB_warnings_memory_CheckStateChanged);
			// 
			// Warnings_TAB
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.Controls.Add(this.TXTB_warnings_memory);
			this.Controls.Add(this.TB_warnings_memory);
			this.Controls.Add(this.CB_warnings_memory);
			this.Controls.Add(this.BTN_warnings_minus_1_lowspeed);
			this.Controls.Add(this.BTN_warnings_minus_10_lowspeed);
			this.Controls.Add(this.BTN_warnings_plus_10_lowspeed);
			this.Controls.Add(this.BTN_warnings_plus_1_lowspeed);
			this.Controls.Add(this.TB_warnings_lowspeed);
			this.Controls.Add(this.CB_warnings_lowspeed);
			this.Controls.Add(this.BTN_warnings_minus_1_lowalt);
			this.Controls.Add(this.BTN_warnings_minus_10_lowalt);
			this.Controls.Add(this.BTN_warnings_plus_10_lowalt);
			this.Controls.Add(this.BTN_warnings_plus_1_lowalt);
			this.Controls.Add(this.TB_warnings_lowalt);
			this.Controls.Add(this.CB_warnings_lowalt);
			this.Controls.Add(this.TXTB_warnings_battery);
			this.Controls.Add(this.TB_warnings_battery);
			this.Controls.Add(this.CB_warnings_battery);
			this.Controls.Add(this.BTN_warnings_minus_1_topalt);
			this.Controls.Add(this.BTN_warnings_minus_10_topalt);
			this.Controls.Add(this.BTN_warnings_plus_10_topalt);
			this.Controls.Add(this.BTN_warnings_plus_1_topalt);
			this.Controls.Add(this.TB_warnings_topalt);
			this.Controls.Add(this.CB_warnings_topalt);
			this.Controls.Add(this.BTN_warnings_minus_1_topspeed);
			this.Controls.Add(this.BTN_warnings_minus_10_topspeed);
			this.Controls.Add(this.BTN_warnings_plus_10_topspeed);
			this.Controls.Add(this.BTN_warnings_plus_1_topspeed);
			this.Controls.Add(this.TB_warnings_topspeed);
			this.Controls.Add(this.CB_warnings_topspeed);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "Warnings_TAB";
			this.Size = new System.Drawing.Size(240, 323);
			this.ResumeLayout(false);

		}
		#endregion


		public Warnings_TAB()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Replaces the designer's placeholder caption, which reads the same on all six check
			// boxes, with translated text.
			LocalizeForm();
			// Loads the current limits into the controls, so the tab opens showing ConfigManager's
			// state rather than the designer's "999" and "100%".
			Reformat();
		}

		/// <summary>
		/// This is public and can run again to re-translate the six captions; it does not touch any
		/// values.
		/// </summary>
		public void LocalizeForm()
		{
			CB_warnings_battery.Text = ConfigManager.myLanguageManager.Translate("Minimum battery warning");
			CB_warnings_memory.Text = ConfigManager.myLanguageManager.Translate("Maximium memory load");
			CB_warnings_topalt.Text = ConfigManager.myLanguageManager.Translate("Maximum altitude warning");
			CB_warnings_topspeed.Text = ConfigManager.myLanguageManager.Translate("Maximum speed warning");
			CB_warnings_lowalt.Text = ConfigManager.myLanguageManager.Translate("Minimum altitude warning");
			CB_warnings_lowspeed.Text = ConfigManager.myLanguageManager.Translate("Minimum speed warning");
		}

		/// <summary>
		/// This is a one-way sync from ConfigManager into the controls, called after every change.
		/// For example, if limits_battery is 35 and limits_battery_activated is false, the text
		/// becomes "35%", the box is disabled and unchecked, and the slider is moved to 35.
		/// </summary>
		private void Reformat()
		{
			// This must be set before the first Checked or Value assignment below, since those can
			// raise CheckStateChanged or ValueChanged on this control.
			isreformatting = true;
			TB_warnings_lowalt.Text = ConfigManager.limits_lowaltitude.ToString();
			TB_warnings_lowspeed.Text = ConfigManager.limits_lowspeed.ToString();
			TB_warnings_topalt.Text = ConfigManager.limits_topaltitude.ToString();
			TB_warnings_topspeed.Text = ConfigManager.limits_topspeed.ToString();
			TXTB_warnings_battery.Text = ConfigManager.limits_battery.ToString() + "%";
			TXTB_warnings_memory.Text = ConfigManager.limits_memory.ToString() + "%";
			// For battery, only the percentage text box follows the check box; the slider itself
			// stays enabled.
			if (ConfigManager.limits_battery_activated)
			{
				CB_warnings_battery.Checked = true;
				TXTB_warnings_battery.Enabled = true;
			}
			else
			{
				CB_warnings_battery.Checked = false;
				TXTB_warnings_battery.Enabled = false;
			}
			// If this differs from the slider's current position, ValueChanged fires, and the
			// guard stops it from writing the same value back and calling Reformat again.
			TB_warnings_battery.Value = ConfigManager.limits_battery;
			if (ConfigManager.limits_memory_activated)
			{
				CB_warnings_memory.Checked = true;
				TXTB_warnings_memory.Enabled = true;
			}
			else
			{
				CB_warnings_memory.Checked = false;
				TXTB_warnings_memory.Enabled = false;
			}
			TB_warnings_memory.Value = ConfigManager.limits_memory;
			// For each altitude and speed limit, the check box decides whether its four step
			// buttons and its text box can be used.
			if (ConfigManager.limits_lowaltitude_activated)
			{
				CB_warnings_lowalt.Checked = true;
				BTN_warnings_minus_1_lowalt.Enabled = true;
				BTN_warnings_minus_10_lowalt.Enabled = true;
				BTN_warnings_plus_1_lowalt.Enabled = true;
				BTN_warnings_plus_10_lowalt.Enabled = true;
				TB_warnings_lowalt.Enabled = true;
			}
			else
			{
				CB_warnings_lowalt.Checked = false;
				BTN_warnings_minus_1_lowalt.Enabled = false;
				BTN_warnings_minus_10_lowalt.Enabled = false;
				BTN_warnings_plus_1_lowalt.Enabled = false;
				BTN_warnings_plus_10_lowalt.Enabled = false;
				TB_warnings_lowalt.Enabled = false;
			}
			if (ConfigManager.limits_topaltitude_activated)
			{
				CB_warnings_topalt.Checked = true;
				BTN_warnings_minus_1_topalt.Enabled = true;
				BTN_warnings_minus_10_topalt.Enabled = true;
				BTN_warnings_plus_1_topalt.Enabled = true;
				BTN_warnings_plus_10_topalt.Enabled = true;
				TB_warnings_topalt.Enabled = true;
			}
			else
			{
				CB_warnings_topalt.Checked = false;
				BTN_warnings_minus_1_topalt.Enabled = false;
				BTN_warnings_minus_10_topalt.Enabled = false;
				BTN_warnings_plus_1_topalt.Enabled = false;
				BTN_warnings_plus_10_topalt.Enabled = false;
				TB_warnings_topalt.Enabled = false;
			}
			if (ConfigManager.limits_topspeed_activated)
			{
				CB_warnings_topspeed.Checked = true;
				BTN_warnings_minus_1_topspeed.Enabled = true;
				BTN_warnings_minus_10_topspeed.Enabled = true;
				BTN_warnings_plus_1_topspeed.Enabled = true;
				BTN_warnings_plus_10_topspeed.Enabled = true;
				TB_warnings_topspeed.Enabled = true;
			}
			else
			{
				CB_warnings_topspeed.Checked = false;
				BTN_warnings_minus_1_topspeed.Enabled = false;
				BTN_warnings_minus_10_topspeed.Enabled = false;
				BTN_warnings_plus_1_topspeed.Enabled = false;
				BTN_warnings_plus_10_topspeed.Enabled = false;
				TB_warnings_topspeed.Enabled = false;
			}
			if (ConfigManager.limits_lowspeed_activated)
			{
				CB_warnings_lowspeed.Checked = true;
				BTN_warnings_minus_1_lowspeed.Enabled = true;
				BTN_warnings_minus_10_lowspeed.Enabled = true;
				BTN_warnings_plus_1_lowspeed.Enabled = true;
				BTN_warnings_plus_10_lowspeed.Enabled = true;
				TB_warnings_lowspeed.Enabled = true;
			}
			else
			{
				CB_warnings_lowspeed.Checked = false;
				BTN_warnings_minus_1_lowspeed.Enabled = false;
				BTN_warnings_minus_10_lowspeed.Enabled = false;
				BTN_warnings_plus_1_lowspeed.Enabled = false;
				BTN_warnings_plus_10_lowspeed.Enabled = false;
				TB_warnings_lowspeed.Enabled = false;
			}
			// Once cleared, a change made by the user to a check box or slider is stored again.
			isreformatting = false;
		}

		/// <summary>
		/// This handler can only be clicked while top speed is activated, because Reformat disables
		/// the button otherwise. For example, 120 becomes 121, and Reformat then shows "121".
		/// </summary>
		private void BTN_warnings_plus_1_topspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topspeed++;
			Reformat();
		}

		private void BTN_warnings_plus_10_topspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topspeed += 10;
			Reformat();
		}

		/// <summary>
		/// For example, a value of 5 becomes -5; Reformat displays whatever the field holds.
		/// </summary>
		private void BTN_warnings_minus_10_topspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topspeed -= 10;
			Reformat();
		}

		private void BTN_warnings_minus_1_topspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topspeed--;
			Reformat();
		}

		/// <summary>
		/// The top altitude step handlers follow the same pattern as the speed ones: adjust the
		/// field by the stated step, then refresh every control.
		/// </summary>
		private void BTN_warnings_plus_1_topalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topaltitude++;
			Reformat();
		}

		private void BTN_warnings_plus_10_topalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topaltitude += 10;
			Reformat();
		}

		private void BTN_warnings_minus_10_topalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topaltitude -= 10;
			Reformat();
		}

		private void BTN_warnings_minus_1_topalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_topaltitude--;
			Reformat();
		}

		/// <summary>
		/// The low speed steps change only limits_lowspeed; nothing here compares the low and top
		/// speed limits.
		/// </summary>
		private void BTN_warnings_plus_1_lowspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowspeed++;
			Reformat();
		}

		private void BTN_warnings_plus_10_lowspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowspeed += 10;
			Reformat();
		}

		private void BTN_warnings_minus_10_lowspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowspeed -= 10;
			Reformat();
		}

		private void BTN_warnings_minus_1_lowspeed_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowspeed--;
			Reformat();
		}

		/// <summary>
		/// The low altitude steps likewise leave limits_topaltitude untouched.
		/// </summary>
		private void BTN_warnings_plus_1_lowalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowaltitude++;
			Reformat();
		}

		private void BTN_warnings_plus_10_lowalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowaltitude += 10;
			Reformat();
		}

		private void BTN_warnings_minus_10_lowalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowaltitude -= 10;
			Reformat();
		}

		private void BTN_warnings_minus_1_lowalt_Click(object sender, System.EventArgs e)
		{
			ConfigManager.limits_lowaltitude--;
			Reformat();
		}

		/// <summary>
		/// When the user toggles the box, its new state is stored, and Reformat then enables or
		/// disables the four top speed buttons and the text box to match.
		/// </summary>
		private void CB_warnings_topspeed_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_topspeed_activated = CB_warnings_topspeed.Checked;
				Reformat();
			}
		}

		/// <summary>
		/// This follows the same guarded pattern for top altitude.
		/// </summary>
		private void CB_warnings_topalt_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_topaltitude_activated = CB_warnings_topalt.Checked;
				Reformat();
			}
		}

		/// <summary>
		/// Stores the battery flag; Reformat then enables or disables only the percentage text box.
		/// </summary>
		private void CB_warnings_battery_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_battery_activated = CB_warnings_battery.Checked;
				Reformat();
			}
		}

		private void CB_warnings_lowalt_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_lowaltitude_activated = CB_warnings_lowalt.Checked;
				Reformat();
			}
		}

		/// <summary>
		/// Dragging the slider stores its position, from 0 to 100, as the battery limit, and
		/// Reformat then rewrites the text box, for example to "42%".
		/// </summary>
		private void TB_warnings_battery_ValueChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_battery = TB_warnings_battery.Value;
				Reformat();
			}
		}

		/// <summary>
		/// This follows the same guarded pattern for low speed.
		/// </summary>
		private void CB_warnings_lowspeed_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_lowspeed_activated = CB_warnings_lowspeed.Checked;
				Reformat();
			}
		}

		/// <summary>
		/// This stores the memory limit in the same way as the battery slider, and Reformat then
		/// updates the memory percentage text.
		/// </summary>
		private void TB_warnings_memory_ValueChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_memory = TB_warnings_memory.Value;
				Reformat();
			}
		}

		/// <summary>
		/// Stores the memory flag, which Reformat uses to enable or disable the memory percentage
		/// text box.
		/// </summary>
		private void CB_warnings_memory_CheckStateChanged(object sender, System.EventArgs e)
		{
			if (!isreformatting)
			{
				ConfigManager.limits_memory_activated = CB_warnings_memory.Checked;
				Reformat();
			}
		}
	}
}
