/*
 * Lets the user export the current measurement to CSV, GPX and KML files that share one base path
 * with no extension. The text box is the single source of that path: its change handler copies the
 * text into the filename field and into ConfigManager.lastexportfile, and both the load handler
 * and the browse button write to the box. The Save menu item exports each checked format in a
 * fixed order, and the Cancel item closes the form.
 */
using System;
using System.Windows.Forms;
using System.IO;

using GPSmeter.Core;

namespace GPSmeter
{

	public class ExportForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Base path without extension; each export appends ".csv", ".gpx" or ".kml" to it.
		/// </summary>
		private string filename = "";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox TB_filename;
		private System.Windows.Forms.Button BTN_setfile;
		private System.Windows.Forms.MenuItem BTN_action1;
		private System.Windows.Forms.MenuItem BTN_action2;
		private System.Windows.Forms.Label LBL_path;
		private System.Windows.Forms.Panel PNL_separator;
		private OpenNETCF.Windows.Forms.CheckBox2 CHB_csv;
		private OpenNETCF.Windows.Forms.CheckBox2 CHB_gpx;
		private OpenNETCF.Windows.Forms.CheckBox2 CHB_kml;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private DorsaVia.Windows.Forms.DialogHeader DH;

		public ExportForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();		
		}

		private void BTN_action1_Click(object sender, EventArgs e)
		{
			// With no current measurement, Save does nothing and the form stays open.
			if(MeasurementsManager.CurrentMeasurement != null)
			{
				// Goes false when the user declines an overwrite, which skips the remaining
				// formats and keeps the form open.
				bool doexport = true;

				// Starts as Yes so that a file that does not exist yet is written without asking.
				DialogResult tempresult = DialogResult.Yes;

				if(CHB_csv.Checked)
				{
					// Button2 (No) is the default, so simply confirming the box does not overwrite
					// the file.
					if(File.Exists(FileName + ".csv"))
						tempresult = MessageBox.Show(ConfigManager.myLanguageManager.Translate("The file <X> still exists! Do you really want to override it?").Replace("<X>",FileName + ".csv"), ConfigManager.myLanguageManager.Translate("File exists!"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					
					// The order is CSV, then GPX, then KML; files written before a declined prompt
					// stay on disk.
					if(tempresult == DialogResult.Yes)
						MeasurementsManager.CurrentMeasurement.ExportTo(FileName + ".csv", Measurement.Exporters.CSV);
					else
						doexport = false;
				}

				if(doexport)
				{
					// Reset so that an answer given for the previous format does not carry over to
					// this one.
					tempresult = DialogResult.Yes;
					if(CHB_gpx.Checked)
					{
						if(File.Exists(FileName + ".gpx"))
							tempresult = MessageBox.Show(ConfigManager.myLanguageManager.Translate("The file <X> still exists! Do you really want to override it?").Replace("<X>",FileName + ".gpx"), ConfigManager.myLanguageManager.Translate("File exists!"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					
						if(tempresult == DialogResult.Yes)
							MeasurementsManager.CurrentMeasurement.ExportTo(FileName + ".gpx", Measurement.Exporters.GPX);
						else
							doexport = false;
					}
				}

				if(doexport)
				{
					tempresult = DialogResult.Yes;
					if(CHB_kml.Checked)
					{
						if(File.Exists(FileName + ".kml"))
							tempresult = MessageBox.Show(ConfigManager.myLanguageManager.Translate("The file <X> still exists! Do you really want to override it?").Replace("<X>",FileName + ".kml"), ConfigManager.myLanguageManager.Translate("File exists!"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					
						if(tempresult == DialogResult.Yes)
							MeasurementsManager.CurrentMeasurement.ExportTo(FileName + ".kml", Measurement.Exporters.KML);
						else
							doexport = false;
					}
				}

				if(doexport)
					this.Close();

			}
		}

		private void BTN_action2_Click(object sender, EventArgs e)
		{
			Close();
		}

		private string FileName
		{
			get
			{
				return filename;
				
			}

		}



		private void BTN_setfile_Click(object sender, System.EventArgs e)
		{
			// Pre-fills the dialog with the current base path, which has no extension.
			saveFileDialog1.FileName = FileName;
			DialogResult result = saveFileDialog1.ShowDialog();
			
			if(result == DialogResult.OK)
			{
				// Removes the file name from the full path to get the folder, e.g. "\My
				// Documents\track.gpx" becomes "\My Documents\".
				string folder = Path.GetFullPath(saveFileDialog1.FileName).Replace(Path.GetFileName(saveFileDialog1.FileName),"");
				string name = Path.GetFileNameWithoutExtension(saveFileDialog1.FileName);
				// Setting the text raises TextChanged, which updates the stored base path, here
				// "\My Documents\track".
				TB_filename.Text = folder + name;  
			}
		}

		private void TB_filename_TextChanged(object sender, System.EventArgs e)
		{
			filename = TB_filename.Text;
			// Stored so that the next time the form loads, the box starts with this path.
			ConfigManager.lastexportfile = TB_filename.Text;
		}

		private void ExportForm_Load(object sender, System.EventArgs e)
		{
			// Closes right away when there is no measurement to export.
			if(MeasurementsManager.CurrentMeasurement == null)
			{
				this.Close();
				return;
			}

			this.DH.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("Export measurement");
			
			LBL_path.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("Export to file") + ":";

			BTN_action1.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("Save");
			BTN_setfile.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("Search") + "...";
			BTN_action2.Text = GPSmeter.ConfigManager.myLanguageManager.Translate("Cancel");

			// Raises TB_filename_TextChanged, which copies the saved path into the filename field.
			TB_filename.Text = ConfigManager.lastexportfile;
		}


		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.BTN_action1 = new System.Windows.Forms.MenuItem();
			this.BTN_action2 = new System.Windows.Forms.MenuItem();
			this.TB_filename = new System.Windows.Forms.TextBox();
			this.BTN_setfile = new System.Windows.Forms.Button();
			this.LBL_path = new System.Windows.Forms.Label();
			this.PNL_separator = new System.Windows.Forms.Panel();
			this.CHB_csv = new OpenNETCF.Windows.Forms.CheckBox2();
			this.CHB_gpx = new OpenNETCF.Windows.Forms.CheckBox2();
			this.CHB_kml = new OpenNETCF.Windows.Forms.CheckBox2();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.DH = new DorsaVia.Windows.Forms.DialogHeader();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.BTN_action1);
			this.mainMenu1.MenuItems.Add(this.BTN_action2);
			// 
			// BTN_action1
			// 
			this.BTN_action1.Text = "Save";
			this.BTN_action1.Click += new System.EventHandler(this.BTN_action1_Click);
			// 
			// BTN_action2
			// 
			this.BTN_action2.Text = "Cancel";
			this.BTN_action2.Click += new System.EventHandler(this.BTN_action2_Click);
			// 
			// TB_filename
			// 
			this.TB_filename.AcceptsTab = true;
			this.TB_filename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.TB_filename.Location = new System.Drawing.Point(12, 98);
			this.TB_filename.Name = "TB_filename";
			this.TB_filename.Size = new System.Drawing.Size(216, 21);
			this.TB_filename.TabIndex = 0;
			this.TB_filename.TextChanged += new System.EventHandler(this.TB_filename_TextChanged);
			// 
			// BTN_setfile
			// 
			this.BTN_setfile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BTN_setfile.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(175)), ((System.Byte)(175)));
			this.BTN_setfile.Location = new System.Drawing.Point(118, 125);
			this.BTN_setfile.Name = "BTN_setfile";
			this.BTN_setfile.Size = new System.Drawing.Size(110, 25);
			this.BTN_setfile.TabIndex = 1;
			this.BTN_setfile.Text = "Durchsuchen";
			this.BTN_setfile.Click += new System.EventHandler(this.BTN_setfile_Click);
			// 
			// LBL_path
			// 
			this.LBL_path.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.LBL_path.Location = new System.Drawing.Point(12, 75);
			this.LBL_path.Name = "LBL_path";
			this.LBL_path.Size = new System.Drawing.Size(216, 20);
			this.LBL_path.Text = "label1";
			// 
			// PNL_separator
			// 
			this.PNL_separator.BackColor = System.Drawing.Color.Black;
			this.PNL_separator.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_separator.Location = new System.Drawing.Point(0, 0);
			this.PNL_separator.Name = "PNL_separator";
			this.PNL_separator.Size = new System.Drawing.Size(240, 1);
			// 
			// CHB_csv
			// 
			this.CHB_csv.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CHB_csv.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.CHB_csv.CheckBoxColor = System.Drawing.SystemColors.ControlText;
			this.CHB_csv.Checked = true;
			this.CHB_csv.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CHB_csv.Location = new System.Drawing.Point(160, 43);
			this.CHB_csv.Name = "CHB_csv";
			this.CHB_csv.Size = new System.Drawing.Size(68, 20);
			this.CHB_csv.TabIndex = 2;
			this.CHB_csv.Text = "CSV";
			// 
			// CHB_gpx
			// 
			this.CHB_gpx.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CHB_gpx.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.CHB_gpx.CheckBoxColor = System.Drawing.SystemColors.ControlText;
			this.CHB_gpx.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.CHB_gpx.Location = new System.Drawing.Point(86, 43);
			this.CHB_gpx.Name = "CHB_gpx";
			this.CHB_gpx.Size = new System.Drawing.Size(68, 20);
			this.CHB_gpx.TabIndex = 1;
			this.CHB_gpx.Text = "GPX";
			// 
			// CHB_kml
			// 
			this.CHB_kml.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.CHB_kml.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.CHB_kml.CheckBoxColor = System.Drawing.SystemColors.ControlText;
			this.CHB_kml.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.CHB_kml.Location = new System.Drawing.Point(12, 43);
			this.CHB_kml.Name = "CHB_kml";
			this.CHB_kml.Size = new System.Drawing.Size(68, 20);
			this.CHB_kml.TabIndex = 0;
			this.CHB_kml.Text = "KML";
			// 
			// DH
			// 
			this.DH.Dock = System.Windows.Forms.DockStyle.Top;
			this.DH.Location = new System.Drawing.Point(0, 1);
			this.DH.Name = "DH";
			this.DH.Size = new System.Drawing.Size(240, 25);
			this.DH.TabIndex = 4;
			// 
			// ExportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.ControlBox = false;
			this.Controls.Add(this.CHB_csv);
			this.Controls.Add(this.DH);
			this.Controls.Add(this.CHB_gpx);
			this.Controls.Add(this.CHB_kml);
			this.Controls.Add(this.TB_filename);
			this.Controls.Add(this.PNL_separator);
			this.Controls.Add(this.LBL_path);
			this.Controls.Add(this.BTN_setfile);
			this.Menu = this.mainMenu1;
			this.Name = "ExportForm";
			this.Text = "GPSmeter";
			this.Load += new System.EventHandler(this.ExportForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
