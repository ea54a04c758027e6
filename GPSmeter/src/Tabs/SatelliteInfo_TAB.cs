using System;
using System.Windows.Forms;

namespace GPSmeter.Tabs
{
	/// <summary>
	/// Satellite page of the GPS raw data dialog: the satellites in view, as signal bars or as a sky
	/// plot. A tap switches between the two.
	/// </summary>
	public class SatelliteInfo_TAB : System.Windows.Forms.UserControl
	{
		private GPSmeter.Controls.Satellites satellites1;

		public SatelliteInfo_TAB()
		{
			InitializeComponent();
			// The satellite view runs its timer only after its Enabled changes, so it is switched
			// off and on once here.
			this.satellites1.Enabled = false;
			this.satellites1.Enabled = true;
		}

		private void satellites1_Click(object sender, System.EventArgs e)
		{
			if(this.satellites1.Mode == GPSmeter.Controls.Satellites.Modes.Bar)
			{this.satellites1.Mode = GPSmeter.Controls.Satellites.Modes.Circle;}
			else
			{this.satellites1.Mode = GPSmeter.Controls.Satellites.Modes.Bar;}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.satellites1 = new GPSmeter.Controls.Satellites();
			this.SuspendLayout();
			// 
			// satellites1
			// 
			this.satellites1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.satellites1.Location = new System.Drawing.Point(0, 0);
			this.satellites1.Name = "satellites1";
			this.satellites1.Size = new System.Drawing.Size(240, 255);
			this.satellites1.TabIndex = 0;
			this.satellites1.Click += new System.EventHandler(this.satellites1_Click);
			// 
			// SatelliteInfo_TAB
			// 
			this.Controls.Add(this.satellites1);
			this.Name = "SatelliteInfo_TAB";
			this.Size = new System.Drawing.Size(240, 255);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
