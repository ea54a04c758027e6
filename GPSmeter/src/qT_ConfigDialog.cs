using System;
using System.Windows.Forms;

namespace GPSmeter
{
	/// <summary>
	/// Dialog that hosts a cytenixTracker_TAB below a header and closes from its single menu item.
	/// The header title and the menu text are translated in the constructor.
	/// </summary>
	public class qT_ConfigDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private GPSmeter.Tabs.cytenixTracker_TAB cytenixTracker_TAB1;
		private DorsaVia.Windows.Forms.DialogHeader DH;
		private MenuItem MI_close;
		private System.Windows.Forms.MainMenu mainMenu1;
		public qT_ConfigDialog()
		{
			InitializeComponent();
			// Runs after InitializeComponent because DH and MI_close only exist once it has
			// created them.
			DH.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("cytenix|TRACKER configuration");
			MI_close.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("Close");
		}

		private void MI_close_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.cytenixTracker_TAB1 = new GPSmeter.Tabs.cytenixTracker_TAB();
			this.DH = new DorsaVia.Windows.Forms.DialogHeader();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.MI_close = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// cytenixTracker_TAB1
			// 
			this.cytenixTracker_TAB1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cytenixTracker_TAB1.Location = new System.Drawing.Point(0, 25);
			this.cytenixTracker_TAB1.Name = "cytenixTracker_TAB1";
			this.cytenixTracker_TAB1.Size = new System.Drawing.Size(240, 243);
			this.cytenixTracker_TAB1.TabIndex = 0;
			// 
			// DH
			// 
			this.DH.Dock = System.Windows.Forms.DockStyle.Top;
			this.DH.Location = new System.Drawing.Point(0, 0);
			this.DH.Name = "DH";
			this.DH.Size = new System.Drawing.Size(240, 25);
			this.DH.TabIndex = 1;
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.MI_close);
			// 
			// MI_close
			// 
			this.MI_close.Text = "Close";
			this.MI_close.Click += new System.EventHandler(this.MI_close_Click);
			// 
			// qT_ConfigDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.cytenixTracker_TAB1);
			this.Controls.Add(this.DH);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "qT_ConfigDialog";
			this.Text = "GPSmeter";
			this.ResumeLayout(false);
		}
	}
}
