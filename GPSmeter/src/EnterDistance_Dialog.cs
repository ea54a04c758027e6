/*
 * A Windows CE form that lets the user type a distance, cycle its unit and read the result back
 * through the Distance property. A caller may set Distance before showing the form. The setter and
 * Load both call RefillDistance, which writes a rounded value and a unit label. TB_alt_TextChanged
 * parses each edit back into distance, keeping the current unit. The refilling and distanceOk
 * flags let these two tell text written by the code from text typed by the user. The content panel
 * is centred above the soft input panel whenever the form resizes or the input panel is toggled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;

using GeoFramework;
using GPSmeter;
using GPSmeter.Core;

namespace GPSmeter
{
	/// <summary>
	/// Description résumée de EnterDistance_Dialog.
	/// </summary>
	public class EnterDistance_Dialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by the setter or by a successful parse, and cleared when parsing fails; the getter
		/// returns distance only while this is true.
		/// </summary>
		private bool distanceOk = false;
		/// <summary>
		/// True only while RefillDistance runs, so TB_alt_TextChanged can tell text written by code
		/// from typed text.
		/// </summary>
		private bool refilling = false;

		// Altimeter
		private Distance distance = Distance.FromMeters ( 0 );

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem MI_action1;
		private System.Windows.Forms.MenuItem MI_action2;
		private System.Windows.Forms.Panel PNL_content;
		private System.Windows.Forms.Button BTN_distanceunit;
		private System.Windows.Forms.Label LBL_alt_unit;
		private System.Windows.Forms.TextBox TB_alt;
		private System.Windows.Forms.Panel PNL_sepabottom;
		private System.Windows.Forms.Panel PNL_sepatop;
		private System.Windows.Forms.Panel PNL_sepa_right;
		private System.Windows.Forms.Panel PNL_sepalef;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		#region Constructors
		public EnterDistance_Dialog ()
		{
			//
			// Requis pour la prise en charge du concepteur Windows Forms
			//
			InitializeComponent();
		}
		#endregion

		private void EnterDistance_Dialog_Resize ( object sender, System.EventArgs e )
		{
			// When the soft input panel is shown, its height is taken off the client height. For
			// example, with a 240x294 client, the 187x53 panel and an 80-high input panel, the
			// panel goes to (26, 80); without the input panel it goes to (26, 120).
			if ( inputPanel1.Enabled )
				PNL_content.Location = new Point(( this.ClientRectangle.Width - PNL_content.Width ) / 2, ( this.ClientRectangle.Height - inputPanel1.Bounds.Height - PNL_content.Height ) / 2);
			else
				PNL_content.Location = new Point(( this.ClientRectangle.Width - PNL_content.Width ) / 2, ( this.ClientRectangle.Height - PNL_content.Height ) / 2);
		}

		private void EnterDistance_Dialog_Load ( object sender, System.EventArgs e )
		{
			// If Distance was not set before, this writes "0" over the designer text, and
			// TextChanged turns it into zero metres, the unit of the field's initial value.
			this.RefillDistance();

			MI_action1.Text = ConfigManager.myLanguageManager.Translate ( "Done" );
			MI_action2.Text = ConfigManager.myLanguageManager.Translate ( "Cancel" );
		}

		#region Accesseurs
		/**
			<summary>
			Get or set the current Distance.
			</summary>
			<seealso cref="Distance"/>
		*/
		public Distance	Distance
		{
			get
			{
				// Unparsable text yields Distance.Invalid. After Cancel, distance itself is Invalid,
				// so either branch returns Invalid.
				if ( distanceOk )
					return distance;
				else
					return Distance.Invalid;
			}
			set
			{
				// Marking the value valid before refilling makes RefillDistance show this value
				// instead of resetting the box to "0". Controls exist from the constructor on, so
				// this may be called before the form loads.
				distance = value;
				distanceOk = true;
				this.RefillDistance();
			}
		}
		#endregion
		
		private void TB_alt_TextChanged ( object sender, System.EventArgs e )
		{
			try
			{
				// Text written by RefillDistance is rounded; distance keeps its exact value.
				if ( refilling && distanceOk )
				{
					MI_action1.Enabled = true;
					return;
				}
				// Typed text replaces the value but keeps its unit. Any exception from parsing
				// lands in the catch, which disables Done until the text parses again.
				double current = double.Parse ( Functions.ReplaceFloatPointChar ( TB_alt.Text.Trim() ) );
				// On conserve les unités
				distance = new Distance ( current, distance.Units );
				MI_action1.Enabled = true;
				distanceOk = true;
			}
			catch ( Exception )
			{
				// Parse pas correct
				distanceOk = false;
				MI_action1.Enabled = false;
			}
		}

		/**
			<summary>
			Refresh on-screen the altitude.
			Unit is displayed and value of altitude too.
			</summary>
		*/
		private void	RefillDistance ()
		{
			if (! refilling )
			{
				// Must be set before TB_alt.Text is written below, because that write raises
				// TextChanged at once.
				refilling = true;
				if ( distanceOk )
				{
					string temp = "";
					string tempunit = "";

					// Each value is rounded for display (whole feet or metres, three decimals
					// otherwise). Writing TB_alt.Text raises TextChanged, which leaves distance as it
					// is, so only the display is rounded. For example, 100 ft shown in metres is
					// 30.48, displayed as "30", and distance stays 30.48 m.
					switch ( distance.Units )
					{
						case  DistanceUnit.Foot :
							tempunit = ConfigManager.myLanguageManager.Translate ( "Feet" ); 
							temp = Math.Round ( distance.Value, 0 ).ToString();
							break;
						case  DistanceUnit.Meter :
							tempunit = ConfigManager.myLanguageManager.Translate ( "Meters" ); 
							temp = Math.Round ( distance.Value , 0 ).ToString();
							break;
						case  DistanceUnit.Kilometer :
							tempunit = ConfigManager.myLanguageManager.Translate ( "Kilometers" ); 
							temp = Math.Round ( distance.Value , 3 ).ToString();
							break;
						case  DistanceUnit.NauticalMile :
							tempunit = ConfigManager.myLanguageManager.Translate ( "Nautical miles" ); 
							temp = Math.Round ( distance.Value , 3 ).ToString();
							break;
						case  DistanceUnit.StatuteMile :
							tempunit = ConfigManager.myLanguageManager.Translate ( "Miles" ); 
							temp = Math.Round ( distance.Value , 3 ).ToString();
							break;
						default :
							// Any other unit is converted to metres here, so merely displaying the
							// value changes distance's unit.
							distance = distance.ToMeters();
							tempunit = ConfigManager.myLanguageManager.Translate ( "Meters" ); 
							temp = Math.Round ( distance.Value , 0 ).ToString();
							break;
					}
					TB_alt.Text = temp;
					LBL_alt_unit.Text = "[" + tempunit + "]";
				}
				else
				{
					// If this differs from the current text, TextChanged parses "0", sets distance to
					// zero in the current unit and marks it valid.
					TB_alt.Text = "0";
					LBL_alt_unit.Text = "[" + MeasurementsManager.FormatLength_unitonly ( new Distance ( 0,  distance.Units ), true ) + "]";
				}
				refilling = false;
			}
		}

		/**
			<summary>
			<p>Change the distance unit for the saved one.</p>
			<p>Meters --> KM --> NM --> Miles --> feet</p>
			</summary>
		 */
		private void BTN_distanceunit_Click ( object sender, System.EventArgs e )
		{
			// With unparsable text the unit stays as it is, and RefillDistance writes "0", which
			// TextChanged parses as zero in that same unit.
			if ( distanceOk )
			{
				// Each step converts the exact stored value, not the rounded text. For example,
				// 1000 m becomes 1 km, then about 0.54 NM, about 0.621 mi, about 3281 ft, and back
				// to about 1000 m.
				switch ( distance.Units )
				{
					case  GeoFramework.DistanceUnit.Foot :
						this.distance = distance.ToMeters();
						break;
					case  GeoFramework.DistanceUnit.Meter :
						this.distance = distance.ToKilometers();
						break;
					case  GeoFramework.DistanceUnit.Kilometer :
						this.distance = distance.ToNauticalMiles();
						break;
					case  GeoFramework.DistanceUnit.NauticalMile :
						this.distance = distance.ToStatuteMiles();
						break;
					case  GeoFramework.DistanceUnit.StatuteMile :
						this.distance = distance.ToFeet();
						break;
					default :
						this.distance = distance.ToMeters();
						break;
				}
			}
			this.RefillDistance();
		}

		#region MENUS
		/**
			<summary>
			<p>Allow to close current form with value entered.</p>
			</summary>
		 */
		private void MI_action1_Click ( object sender, System.EventArgs e )
		{
			// Done is disabled whenever the last parse failed, so closing here leaves a value the
			// getter returns.
			this.Close();
		}

		/**
			<summary>
			<p>Close the form without any value.</p>
			</summary>
		 */
		private void MI_action2_Click ( object sender, System.EventArgs e )
		{
			distance = Distance.Invalid;
			this.Close();
		}
		#endregion

		private void EnterDistance_Dialog_Closing ( object sender, System.ComponentModel.CancelEventArgs e )
		{
			try
			{
				// Hides the soft input panel as the form closes; any exception from this is
				// ignored so closing goes on.
				if ( inputPanel1.Enabled )
					inputPanel1.Enabled = false;
			}
			catch ( Exception )
			{
			}
		}

		private void inputPanel1_EnabledChanged ( object sender, System.EventArgs e )
		{
			// Recentres the content panel when the soft input panel is shown or hidden.
			EnterDistance_Dialog_Resize ( sender, e );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.MI_action1 = new System.Windows.Forms.MenuItem();
			this.MI_action2 = new System.Windows.Forms.MenuItem();
			this.PNL_content = new System.Windows.Forms.Panel();
			this.PNL_sepa_right = new System.Windows.Forms.Panel();
			this.PNL_sepalef = new System.Windows.Forms.Panel();
			this.PNL_sepabottom = new System.Windows.Forms.Panel();
			this.PNL_sepatop = new System.Windows.Forms.Panel();
			this.BTN_distanceunit = new System.Windows.Forms.Button();
			this.LBL_alt_unit = new System.Windows.Forms.Label();
			this.TB_alt = new System.Windows.Forms.TextBox();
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
			this.MI_action1.Text = "Done";
			this.MI_action1.Click += new System.EventHandler(this.MI_action1_Click);
			// 
			// MI_action2
			// 
			this.MI_action2.Text = "Cancel";
			this.MI_action2.Click += new System.EventHandler(this.MI_action2_Click);
			// 
			// PNL_content
			// 
			this.PNL_content.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(100)), ((System.Byte)(50)));
			this.PNL_content.Controls.Add(this.PNL_sepa_right);
			this.PNL_content.Controls.Add(this.PNL_sepalef);
			this.PNL_content.Controls.Add(this.PNL_sepabottom);
			this.PNL_content.Controls.Add(this.PNL_sepatop);
			this.PNL_content.Controls.Add(this.BTN_distanceunit);
			this.PNL_content.Controls.Add(this.LBL_alt_unit);
			this.PNL_content.Controls.Add(this.TB_alt);
			this.PNL_content.Location = new System.Drawing.Point(32, 35);
			this.PNL_content.Name = "PNL_content";
			this.PNL_content.Size = new System.Drawing.Size(187, 53);
			// 
			// PNL_sepa_right
			// 
			this.PNL_sepa_right.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa_right.Dock = System.Windows.Forms.DockStyle.Right;
			this.PNL_sepa_right.Location = new System.Drawing.Point(186, 1);
			this.PNL_sepa_right.Name = "PNL_sepa_right";
			this.PNL_sepa_right.Size = new System.Drawing.Size(1, 51);
			// 
			// PNL_sepalef
			// 
			this.PNL_sepalef.BackColor = System.Drawing.Color.Black;
			this.PNL_sepalef.Dock = System.Windows.Forms.DockStyle.Left;
			this.PNL_sepalef.Location = new System.Drawing.Point(0, 1);
			this.PNL_sepalef.Name = "PNL_sepalef";
			this.PNL_sepalef.Size = new System.Drawing.Size(1, 51);
			// 
			// PNL_sepabottom
			// 
			this.PNL_sepabottom.BackColor = System.Drawing.Color.Black;
			this.PNL_sepabottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PNL_sepabottom.Location = new System.Drawing.Point(0, 52);
			this.PNL_sepabottom.Name = "PNL_sepabottom";
			this.PNL_sepabottom.Size = new System.Drawing.Size(187, 1);
			// 
			// PNL_sepatop
			// 
			this.PNL_sepatop.BackColor = System.Drawing.Color.Black;
			this.PNL_sepatop.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_sepatop.Location = new System.Drawing.Point(0, 0);
			this.PNL_sepatop.Name = "PNL_sepatop";
			this.PNL_sepatop.Size = new System.Drawing.Size(187, 1);
			// 
			// BTN_distanceunit
			// 
			this.BTN_distanceunit.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(200)), ((System.Byte)(200)));
			this.BTN_distanceunit.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.BTN_distanceunit.Location = new System.Drawing.Point(152, 3);
			this.BTN_distanceunit.Name = "BTN_distanceunit";
			this.BTN_distanceunit.Size = new System.Drawing.Size(32, 32);
			this.BTN_distanceunit.TabIndex = 5;
			this.BTN_distanceunit.Text = "[>]";
			this.BTN_distanceunit.Click += new System.EventHandler(this.BTN_distanceunit_Click);
			// 
			// LBL_alt_unit
			// 
			this.LBL_alt_unit.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.LBL_alt_unit.Location = new System.Drawing.Point(3, 37);
			this.LBL_alt_unit.Name = "LBL_alt_unit";
			this.LBL_alt_unit.Size = new System.Drawing.Size(181, 15);
			this.LBL_alt_unit.Text = "[meters]";
			// 
			// TB_alt
			// 
			this.TB_alt.Font = new System.Drawing.Font("Courier New", 17F, System.Drawing.FontStyle.Bold);
			this.TB_alt.Location = new System.Drawing.Point(3, 3);
			this.TB_alt.Name = "TB_alt";
			this.TB_alt.Size = new System.Drawing.Size(147, 32);
			this.TB_alt.TabIndex = 4;
			this.TB_alt.Text = "1103,32";
			this.TB_alt.TextChanged += new System.EventHandler(this.TB_alt_TextChanged);
			// 
			// inputPanel1
			// 
			this.inputPanel1.EnabledChanged += new System.EventHandler(this.inputPanel1_EnabledChanged);
			// 
			// EnterDistance_Dialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(111)), ((System.Byte)(111)));
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.PNL_content);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "EnterDistance_Dialog";
			this.Text = "GPSmeter";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.EnterDistance_Dialog_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.EnterDistance_Dialog_Closing);
			this.Resize += new System.EventHandler(this.EnterDistance_Dialog_Resize);
			this.PNL_content.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Méthodes de CE dispose
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the disposing path releases the components container, which may be null.
			// base.Dispose runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
