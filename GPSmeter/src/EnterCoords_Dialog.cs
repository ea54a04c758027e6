/*
 * Shows a coordinate entry control in a panel that is kept centered in the form, above the soft
 * keyboard when the keyboard is up. A caller prefills and reads the position through two
 * properties that forward to that control, and the two menu items close the form with OK or
 * Cancel. From load on, a one-second timer enables the current-position button only while
 * GPSinterface reports a 2D fix. That button copies the live GPS position into the control, and
 * closing stops the timer and hides the keyboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DorsaVia.GPS;



namespace GPSmeter
{
	/// <summary>
	/// Edits a position through the coordinates control. A caller sets Position or Position3D to
	/// prefill it and reads them back after DialogResult.OK.
	/// </summary>
	public class EnterCoords_Dialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem MI_action1;
		private System.Windows.Forms.MenuItem MI_action2;
		private GPSmeter.Controls.CoordsEnterControl coordsEnterControl1;
		private System.Windows.Forms.Panel PNL_content;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button BTN_usecurrent;
		private System.Windows.Forms.Timer myTimer;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;


		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.MI_action1 = new System.Windows.Forms.MenuItem();
			this.MI_action2 = new System.Windows.Forms.MenuItem();
			this.coordsEnterControl1 = new GPSmeter.Controls.CoordsEnterControl();
			this.PNL_content = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.BTN_usecurrent = new System.Windows.Forms.Button();
			this.myTimer = new System.Windows.Forms.Timer();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.PNL_content.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.MI_action1);
			this.mainMenu1.MenuItems.Add(this.MI_action2);
			// 
			// MI_action1
			// 
			this.MI_action1.Text = "Save";
			this.MI_action1.Click += new System.EventHandler(this.MI_action1_Click);
			// 
			// MI_action2
			// 
			this.MI_action2.Text = "Cancel";
			this.MI_action2.Click += new System.EventHandler(this.MI_action2_Click);
			// 
			// coordsEnterControl1
			// 
			this.coordsEnterControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.coordsEnterControl1.Location = new System.Drawing.Point(0, 36);
			this.coordsEnterControl1.Name = "coordsEnterControl1";
			this.coordsEnterControl1.Size = new System.Drawing.Size(220, 161);
			this.coordsEnterControl1.TabIndex = 0;
			// 
			// PNL_content
			// 
			this.PNL_content.Controls.Add(this.coordsEnterControl1);
			this.PNL_content.Controls.Add(this.panel2);
			this.PNL_content.Controls.Add(this.BTN_usecurrent);
			this.PNL_content.Location = new System.Drawing.Point(16, 16);
			this.PNL_content.Name = "PNL_content";
			this.PNL_content.Size = new System.Drawing.Size(220, 197);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 31);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(220, 5);
            // 
            // BTN_usecurrent
            // 
            this.BTN_usecurrent.Dock = System.Windows.Forms.DockStyle.Top;
			this.BTN_usecurrent.Enabled = false;
			this.BTN_usecurrent.Location = new System.Drawing.Point(0, 0);
			this.BTN_usecurrent.Name = "BTN_usecurrent";
			this.BTN_usecurrent.Size = new System.Drawing.Size(220, 31);
			this.BTN_usecurrent.TabIndex = 1;
			this.BTN_usecurrent.Text = "CURRENT";
			this.BTN_usecurrent.Click += new System.EventHandler(this.BTN_usecurrent_Click);			
			// 
			// myTimer
			// 
			this.myTimer.Interval = 1000;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// inputPanel1
			// 
			this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
			// 
			// EnterCoords_Dialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(111)))), ((int)(((byte)(111)))), ((int)(((byte)(111)))));
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.PNL_content);
			this.Location = new System.Drawing.Point(0,0);
			this.Menu = this.mainMenu1;
			this.Name = "EnterCoords_Dialog";
			this.Text = "GPSmeter";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.EnterCoords_Dialog_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EnterCoords_Dialog_Closing);
			this.Resize += new System.EventHandler(this.EnterCoords_Dialog_Resize);
			this.PNL_content.ResumeLayout(false);
			this.ResumeLayout(false);

		}


		public EnterCoords_Dialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Centers the content in the space above the soft keyboard when it is up. For a 294 high
		/// client, an 80 high keyboard and a 197 high panel, y = (294-80-197)/2 = 8; without the
		/// keyboard it is 48.
		/// </summary>
		private void EnterCoords_Dialog_Resize(object sender, System.EventArgs e)
		{
			if (inputPanel1.Enabled)
			{
				// The horizontal offset is worked out the same way in both branches: a 240 wide
				// client and the 220 wide panel give x = (240-220)/2 = 10. Integer division drops
				// any half pixel.
				PNL_content.Location = new Point((this.ClientRectangle.Width-PNL_content.Width)/2,(this.ClientRectangle.Height-inputPanel1.Bounds.Height-PNL_content.Height)/2);
				
			}
			else
			{
				PNL_content.Location = new Point((this.ClientRectangle.Width-PNL_content.Width)/2,(this.ClientRectangle.Height-PNL_content.Height)/2);
			}
		}


		/// <summary>
		/// Both properties hold no state of their own and read and write the control directly, so a
		/// value set before the dialog is shown is what the user starts editing.
		/// </summary>
		public GeoFramework.Position3D Position3D
		{
			get
			{
				return coordsEnterControl1.Position3D;
			}
			set
			{
				coordsEnterControl1.Position3D = value;
			}
		}

		public GeoFramework.Position Position
		{
			get
			{
				return coordsEnterControl1.Position;
			}
			set
			{
				coordsEnterControl1.Position = value;
			}
		}

		private void MI_action1_Click(object sender, System.EventArgs e)
		{
			// DialogResult is set before Close so the caller gets OK, and Close then runs the
			// Closing handler.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void MI_action2_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void EnterCoords_Dialog_Load(object sender, System.EventArgs e)
		{
			// The designer texts are replaced here, so the first menu item shows the translation
			// of Done rather than Save.
			MI_action1.Text = ConfigManager.myLanguageManager.Translate("Done");
			MI_action2.Text = ConfigManager.myLanguageManager.Translate("Cancel");
			BTN_usecurrent.Text = ConfigManager.myLanguageManager.Translate("Use current position");
			// The button starts disabled and follows the fix state from the first tick, one second
			// later.
			myTimer.Enabled = true;
		}

		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			// The fix state is rechecked on every tick, so the button is disabled again within
			// about a second of losing the fix.
			if (GPSinterface.GotFix2D) 
			{
				BTN_usecurrent.Enabled = true;
			}
			else
			{
				BTN_usecurrent.Enabled = false;
			}
		}

		private void EnterCoords_Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The timer is stopped first so no tick runs during teardown. Errors while hiding the
			// keyboard are swallowed so closing always proceeds.
			myTimer.Enabled = false;
			try
			{
				if(inputPanel1.Enabled) 
				{
					inputPanel1.Enabled = false;
					
				}
			}
			catch (Exception)
			{
			}			
		}

		private void BTN_usecurrent_Click(object sender, System.EventArgs e)
		{
			// The 2D and 3D values are each copied only when present; a null one leaves what is
			// already entered.
			if (GPSinterface.CurrentPosition != null)
			{
				coordsEnterControl1.Position = GPSinterface.CurrentPosition;
			}
			if(GPSinterface.CurrentPosition3D != null)
			{
				coordsEnterControl1.Position3D = GPSinterface.CurrentPosition3D;
			}
			
		}

		private void inputPanel1_EnabledChanged(object sender, System.EventArgs e)
		{
			// Showing or hiding the keyboard does not resize the form, so the layout is recomputed
			// here.
			this.EnterCoords_Dialog_Resize(sender,e);
		}
	}
}
