/*
 * Lays out a user control holding a compass, a horizontal acceleration trend bar, a vertical speed
 * trend bar and two control containers. The constructor builds the layout, then sets each trend
 * bar's orientation, mode and step count. It also replaces the containers' designer IDs with the
 * IDs kept in ConfigManager. Each container's ID-change handler writes that container's current ID
 * back to ConfigManager. Enabling or disabling the tab is passed on to every child control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GPSmeter.Tabs
{
	public class Motion_TAB : System.Windows.Forms.UserControl {
		
		private System.ComponentModel.IContainer components;
		private GPSmeter.Controls.Tendency_CTRL tendency_CTRL_accerlation;
		private GPSmeter.Controls.Tendency_CTRL tendency_CTRL_verticalspeed;
		private GPSmeter.Controls.Compass_CTRL compass_CTRL1;
		private GPSmeter.Controls.ControlContainer_CTRL controlContainer_CTRL1;
		private GPSmeter.Controls.ControlContainer_CTRL controlContainer_CTRL2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.controlContainer_CTRL2 = new GPSmeter.Controls.ControlContainer_CTRL();
			this.controlContainer_CTRL1 = new GPSmeter.Controls.ControlContainer_CTRL();
			this.tendency_CTRL_verticalspeed = new GPSmeter.Controls.Tendency_CTRL();
			this.compass_CTRL1 = new GPSmeter.Controls.Compass_CTRL();
			this.tendency_CTRL_accerlation = new GPSmeter.Controls.Tendency_CTRL();
			this.SuspendLayout();
			// 
			// controlContainer_CTRL2
			// 
			this.controlContainer_CTRL2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.controlContainer_CTRL2.ControlID = 2;
			this.controlContainer_CTRL2.Location = new System.Drawing.Point(127, 204);
			this.controlContainer_CTRL2.Name = "controlContainer_CTRL2";
			this.controlContainer_CTRL2.Size = new System.Drawing.Size(108, 65);
			this.controlContainer_CTRL2.TabIndex = 7;
			this.controlContainer_CTRL2.Text = "controlContainer_CTRL2";
			this.controlContainer_CTRL2.ControlIDChange += new GPSmeter.Controls.ControlContainer_CTRL.ControlIDChangedEventHandler(this.controlContainer_CTRL2_ControlIDChange);
			// 
			// controlContainer_CTRL1
			// 
			this.controlContainer_CTRL1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.controlContainer_CTRL1.ControlID = 1;
			this.controlContainer_CTRL1.Location = new System.Drawing.Point(1, 204);
			this.controlContainer_CTRL1.Name = "controlContainer_CTRL1";
			this.controlContainer_CTRL1.Size = new System.Drawing.Size(108, 65);
			this.controlContainer_CTRL1.TabIndex = 6;
			this.controlContainer_CTRL1.Text = "controlContainer_CTRL1";
			this.controlContainer_CTRL1.ControlIDChange += new GPSmeter.Controls.ControlContainer_CTRL.ControlIDChangedEventHandler(this.controlContainer_CTRL1_ControlIDChange);
			// 
			// tendency_CTRL_verticalspeed
			// 
			this.tendency_CTRL_verticalspeed.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tendency_CTRL_verticalspeed.BackColor = System.Drawing.Color.White;
			this.tendency_CTRL_verticalspeed.ForeColor = System.Drawing.Color.Black;
			this.tendency_CTRL_verticalspeed.Location = new System.Drawing.Point(108, 204);
			this.tendency_CTRL_verticalspeed.Name = "tendency_CTRL_verticalspeed";
			this.tendency_CTRL_verticalspeed.Size = new System.Drawing.Size(20, 65);
			this.tendency_CTRL_verticalspeed.TabIndex = 4;
			// 
			// compass_CTRL1
			// 
			this.compass_CTRL1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.compass_CTRL1.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.compass_CTRL1.Location = new System.Drawing.Point(1, 1);
			this.compass_CTRL1.Name = "compass_CTRL1";
			this.compass_CTRL1.Size = new System.Drawing.Size(234, 190);
			this.compass_CTRL1.TabIndex = 5;
			// 
			// tendency_CTRL_accerlation
			// 
			this.tendency_CTRL_accerlation.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tendency_CTRL_accerlation.BackColor = System.Drawing.Color.White;
			this.tendency_CTRL_accerlation.ForeColor = System.Drawing.Color.Black;
			this.tendency_CTRL_accerlation.Location = new System.Drawing.Point(1, 190);
			this.tendency_CTRL_accerlation.Name = "tendency_CTRL_accerlation";
			this.tendency_CTRL_accerlation.Size = new System.Drawing.Size(234, 15);
			this.tendency_CTRL_accerlation.TabIndex = 3;
			// 
			// Motion_TAB
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
			this.Controls.Add(this.tendency_CTRL_verticalspeed);
			this.Controls.Add(this.controlContainer_CTRL2);
			this.Controls.Add(this.controlContainer_CTRL1);
			this.Controls.Add(this.compass_CTRL1);
			this.Controls.Add(this.tendency_CTRL_accerlation);
			this.Name = "Motion_TAB";
			this.Size = new System.Drawing.Size(236, 270);
			this.EnabledChanged += new System.EventHandler(this.Motion_TAB_EnabledChanged);
			this.ResumeLayout(false);
		}

		public Motion_TAB() {
			InitializeComponent();
			
			this.tendency_CTRL_accerlation.MyOrientation = GPSmeter.Controls.Tendency_CTRL.Orientation.Horizontal;
			this.tendency_CTRL_accerlation.MyMode = GPSmeter.Controls.Tendency_CTRL.Mode.Acelleration;
			tendency_CTRL_accerlation.Steps = 20;
			
			this.tendency_CTRL_verticalspeed.MyOrientation = GPSmeter.Controls.Tendency_CTRL.Orientation.Vertical;			
			this.tendency_CTRL_verticalspeed.MyMode = GPSmeter.Controls.Tendency_CTRL.Mode.VerticalSpeed;
			tendency_CTRL_verticalspeed.Steps = 5;
			
			this.compass_CTRL1.Zoomed = true;
			
			// The config values overwrite the IDs 1 and 2 assigned in InitializeComponent.
			this.controlContainer_CTRL1.ControlID=ConfigManager.MotionControl1_ID;

			this.controlContainer_CTRL2.ControlID=ConfigManager.MotionControl2_ID;
		}

		private void Motion_TAB_EnabledChanged(object sender, EventArgs e)
		{
			// Each child is first set to the opposite state so that the second assignment below is
			// a real change of its Enabled value, even if the child already matched the tab.
			this.compass_CTRL1.Enabled=!this.Enabled;
			this.controlContainer_CTRL1.Enabled=!this.Enabled;
			this.controlContainer_CTRL2.Enabled=!this.Enabled;
			this.tendency_CTRL_accerlation.Enabled=!this.Enabled;
			this.tendency_CTRL_verticalspeed.Enabled=!this.Enabled;

	
			this.compass_CTRL1.Enabled=this.Enabled;
			this.controlContainer_CTRL1.Enabled=this.Enabled;
			this.controlContainer_CTRL2.Enabled=this.Enabled;
			this.tendency_CTRL_accerlation.Enabled=this.Enabled;
			this.tendency_CTRL_verticalspeed.Enabled=this.Enabled;

		}

		private void controlContainer_CTRL1_ControlIDChange(int newid)
		{
			// The newid argument is ignored, and the ID is read from the container's ControlID
			// property instead.
			ConfigManager.MotionControl1_ID=this.controlContainer_CTRL1.ControlID;
		}

		private void controlContainer_CTRL2_ControlIDChange(int newid)
		{
			ConfigManager.MotionControl2_ID =this.controlContainer_CTRL2.ControlID;
		}
	}
}
