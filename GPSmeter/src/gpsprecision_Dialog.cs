/*
 * Dialog that shows a Precision_TAB below a header, filling the area that remains. The header
 * title is translated when the form loads, and the designer text stays on it until then.
 */
using System;
using System.Windows.Forms;


namespace GPSmeter
{
	
	public class gpsprecision_Dialog : System.Windows.Forms.Form
	{

		private System.ComponentModel.IContainer components;

		private DorsaVia.Windows.Forms.DialogHeader DH;
		private GPSmeter.Tabs.Precision_TAB precision_TAB1;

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
			this.DH = new DorsaVia.Windows.Forms.DialogHeader();
			this.precision_TAB1 = new GPSmeter.Tabs.Precision_TAB();
			this.SuspendLayout();
			// 
			// DH
			// 
			this.DH.Dock = System.Windows.Forms.DockStyle.Top;
			this.DH.Location = new System.Drawing.Point(0, 0);
			this.DH.Name = "DH";
			this.DH.Size = new System.Drawing.Size(240, 25);
			this.DH.TabIndex = 0;
			// 
			// precision_TAB1
			// 
			this.precision_TAB1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.precision_TAB1.Location = new System.Drawing.Point(0, 25);
			this.precision_TAB1.Name = "precision_TAB1";
			this.precision_TAB1.Size = new System.Drawing.Size(240, 269);
			this.precision_TAB1.TabIndex = 1;
			// 
			// gpsprecision_Dialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.precision_TAB1);
			this.Controls.Add(this.DH);
			this.MinimizeBox = false;
			this.Name = "gpsprecision_Dialog";
			this.Text = "GPSmeter";
			this.Load += new System.EventHandler(this.gpsprecision_Dialog_Load);
			this.ResumeLayout(false);

		}

		public gpsprecision_Dialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		private void gpsprecision_Dialog_Load(object sender, System.EventArgs e)
		{
			this.DH.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("GPS precision settings");
		}
	}
}
