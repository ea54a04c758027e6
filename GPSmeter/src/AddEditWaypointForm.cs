/*
 * A dialog for creating or editing a waypoint. A caller picks the mode with one of the Set
 * overloads, which set the title, the field myWypID and the controls. On Load the texts are
 * translated and the first tab is selected. Save reads the controls back through the Waypoint
 * property, then adds or replaces the entry in WaypointsManager and writes it to file. Cancel
 * closes the form without saving.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorsaVia;
using GPSmeter.Core;

namespace GPSmeter
{
	public partial class AddEditWaypointForm : Form
	{
		/// <summary>
		/// -1 marks a new waypoint. Set() and Set(Position3D) put it back, Set(int) with an ID that
		/// WaypointsManager finds changes it, and MI_save_Click uses it to choose between Add and
		/// Replace.
		/// </summary>
		private int myWypID = -1;
		
		public AddEditWaypointForm()
		{
			// A wait cursor is shown while InitializeComponent builds the controls, then hidden
			// again.
			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			
            InitializeComponent();
			
            Cursor.Current = Cursors.Default;
			Cursor.Hide();
		}
		
		public void Set()
		{
			DH.Text = ConfigManager.myLanguageManager.Translate("Add waypoint");
			myWypID = -1;
			// A default Waypoint gives the fields their empty starting values.
			FillWithWaypointData(new Waypoint());
		}
		
		public void Set(GeoFramework.Position3D pos)
		{
			DH.Text = ConfigManager.myLanguageManager.Translate("Add waypoint");
			myWypID = -1;
            // The given position prefills the coordinates, so the user only has to name the new
            // waypoint.
            FillWithWaypointData(new Waypoint(pos));
		}
		
		public void Set(int wypID)
		{
			DH.Text = ConfigManager.myLanguageManager.Translate("Edit waypoint");
			Waypoint wyp = WaypointsManager.Get(wypID);
			if(wyp != null)
			{
				myWypID = wypID;
				FillWithWaypointData(wyp);
			}
			else
			{
				// If the ID is not found, the fields get a blank waypoint, but the title still
				// reads "Edit waypoint".
				FillWithWaypointData(new Waypoint());
			}
		}
		
		void LocalizeForm()
		{
			MI_save.Text = ConfigManager.myLanguageManager.Translate("Save");
			MI_cancel.Text = ConfigManager.myLanguageManager.Translate("Cancel");
			
			LBL_name.Text = ConfigManager.myLanguageManager.Translate("Name");
			LBL_description.Text = ConfigManager.myLanguageManager.Translate("Description");
			
			TP_general.Text = ConfigManager.myLanguageManager.Translate("General");
			TP_position.Text = ConfigManager.myLanguageManager.Translate("Position");
			TP_image.Text = ConfigManager.myLanguageManager.Translate("Image");
			
			BTN_cur.Text = ConfigManager.myLanguageManager.Translate("Use current GPS position");
			
			BTN_clear.Text = ConfigManager.myLanguageManager.Translate("Clear");
			// This replaces the designer's text on this button, since LocalizeForm runs on
			// Load.
			BTN_search.Text = ConfigManager.myLanguageManager.Translate("Search") + "...";
		}
		
		void FillWithWaypointData(Waypoint wyp)
		{
			TB_name.Text = wyp.Name;
			TB_description.Text = wyp.Description;
			
            coordsEnterControl1.Position = wyp.Position;
			coordsEnterControl1.Altitude = wyp.Altitude;
            
			pictureBox1.Image = wyp.Image;
		}
		
		/// <summary>
		/// Builds a new Waypoint from the current controls, or returns null if the coordinates or
		/// altitude are unusable or any step throws.
		/// </summary>
		Waypoint Waypoint
		{
			get
			{
				try
				{
                    if( coordsEnterControl1.Position == null)
                    {
                        return null;
                    }

                    if (coordsEnterControl1.Altitude == GeoFramework.Distance.Invalid)
                    {
                        return null;
                    }

					Waypoint wyp = new Waypoint();
					
					// A blank or whitespace-only name is replaced by the translated word
					// "Waypoint" plus a timestamp. It is written back to TB_name, so the text box
					// shows the generated name too.
					if(TB_name.Text.Trim().Length == 0)
					{
						TB_name.Text = ConfigManager.myLanguageManager.Translate("Waypoint") + " " + Functions.Timestamp;
					}
					
					wyp.Name = TB_name.Text.Trim();
					wyp.Description = TB_description.Text.Trim();
					
					wyp.Latitude = coordsEnterControl1.Position.Latitude;
					wyp.Longitude = coordsEnterControl1.Position.Longitude;
					wyp.Altitude = coordsEnterControl1.Altitude;
					
					// With no picture, the Waypoint keeps whatever image its constructor gave it.
					if(pictureBox1.Image != null)
					{
						wyp.Image = pictureBox1.Image;
					}
					
					return wyp;
				}
				catch(Exception)
				{
					return null;
				}
			}
		}
		
		void MI_cancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void MI_save_Click(object sender, EventArgs e)
		{
			// A null result means the input was rejected. The form then stays open with a warning,
			// so the user can correct the values.
			Waypoint wyp = Waypoint;
			if(wyp != null)
			{
				if(myWypID == -1)
				{
					WaypointsManager.Add(wyp);
				}
				else
				{
					WaypointsManager.Replace(myWypID, wyp);
				}
				
				// The file is written after Add or Replace, for either mode.
				WaypointsManager.Waypoint2File(wyp);
				
				this.Close();
			}
			else
			{
				MessageBox.Show(
					ConfigManager.myLanguageManager.Translate("Please recheck your values! Waypoint cannot be created using this data!"), 
					ConfigManager.myLanguageManager.Translate("Wrong values set!"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1);
			}
		}
		
		void AddEditWaypointForm_Resize(object sender, EventArgs e)
		{
		}
		
		void BTN_clear_Click(object sender, EventArgs e)
		{
			// The image is disposed before it is detached, which frees its bitmap at once.
			if(pictureBox1.Image != null)
			{
				pictureBox1.Image.Dispose();
				pictureBox1.Image = null;
			}
		}
		
		void BTN_search_Click(object sender, EventArgs e)
		{
			// Only files ending in .jpg are listed in the dialog.
			openFileDialog1.Filter = "JPEG|*.jpg";
			
            DialogResult res = openFileDialog1.ShowDialog();
            
			if(res == DialogResult.OK)
			{
				try
				{
					// Constructing the Bitmap throws on a file it cannot decode, and that case
					// falls to the warning below.
					Image img = new Bitmap(openFileDialog1.FileName);
					pictureBox1.Image = img;	
				}
				catch(Exception)
				{
					MessageBox.Show(
						ConfigManager.myLanguageManager.Translate("Cannot load image. Please recheck your image format!"), 
						ConfigManager.myLanguageManager.Translate("Error loading image!"), 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning, 
						MessageBoxDefaultButton.Button1);
				}
			}
		}
		
		void BTN_cur_Click(object sender, EventArgs e)
		{
			// Both a 2D fix and a non-null position are required. Altitude is copied along with
			// the position, and may still be Distance.Invalid, which Save then rejects.
			if(DorsaVia.GPS.GPSinterface.GotFix2D && DorsaVia.GPS.GPSinterface.CurrentPosition != null)
			{
				coordsEnterControl1.Position = DorsaVia.GPS.GPSinterface.CurrentPosition;
				coordsEnterControl1.Altitude = DorsaVia.GPS.GPSinterface.CurrentAltitude;
			}
			else
			{
				MessageBox.Show(
					ConfigManager.myLanguageManager.Translate("No GPS position is available!"), 
					ConfigManager.myLanguageManager.Translate("Error!"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1);
			}
		}
		
		void AddEditWaypointForm_Load(object sender, System.EventArgs e)
		{
			LocalizeForm();
            // Selecting index 0 opens the form on the General tab.
            tabControl1.SelectedIndex = 0;
		}
	}
}
