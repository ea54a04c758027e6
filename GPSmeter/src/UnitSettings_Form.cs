/*
 * A settings screen where tapping a button chooses the length unit, speed unit or coordinate
 * display format, each stored as a static value on ConfigManager. The constructor builds the
 * controls and stores on each speed and coordinate button the enum value it stands for in Tag. On
 * load the button and label texts are replaced, then Reformat highlights the button matching each
 * stored value. Every tap writes one ConfigManager value and calls Reformat again, so the
 * highlighting always follows the stored settings, not the last button pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using OpenNETCF.Windows.Forms;
using OpenNETCF.WindowsCE;


namespace GPSmeter
{
    public class UnitSettings_Form : System.Windows.Forms.Form
    {

        /// <summary>
        /// Disposed in Dispose only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private OpenNETCF.Windows.Forms.Button2 btn_metric;
        private OpenNETCF.Windows.Forms.Button2 btn_statute;
        private OpenNETCF.Windows.Forms.Button2 btn_nautic;
        private OpenNETCF.Windows.Forms.Button2 BTN_mps;
        private OpenNETCF.Windows.Forms.Button2 BTN_kms;
        private OpenNETCF.Windows.Forms.Button2 BTN_kmh;
        private OpenNETCF.Windows.Forms.Button2 BTN_mph;
        private OpenNETCF.Windows.Forms.Button2 BTN_mpm;
        private OpenNETCF.Windows.Forms.Button2 BTN_mpk;
        private OpenNETCF.Windows.Forms.Button2 BTN_fps;
        private OpenNETCF.Windows.Forms.Button2 BTN_kts;
        private OpenNETCF.Windows.Forms.Button2 BTN_swiss;
        private OpenNETCF.Windows.Forms.Button2 BTN_maidenhead;
        private OpenNETCF.Windows.Forms.Button2 BTN_utm;
        private OpenNETCF.Windows.Forms.Button2 BTN_dms;
        private OpenNETCF.Windows.Forms.Button2 BTN_dm;
        private OpenNETCF.Windows.Forms.Button2 BTN_d;
        private System.Windows.Forms.Label LBL_coordinates;
        private System.Windows.Forms.Label LBL_speedunits;
        private System.Windows.Forms.Label LBL_lengthunits;

        /// <summary>
        /// Releases the components container if there is one, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three groups of 70x32 buttons in columns at x 13, 84 and 155: coordinates at y
        /// 26 and 59, length at 123, speed at 187, 220 and 253. All eight speed buttons share
        /// BTN_mpm_MouseDown and all six coordinate buttons share BTN_swiss_MouseDown. The Text
        /// values set here are overwritten by Localize when the form loads.
        /// </summary>
        private void InitializeComponent() {
 			this.btn_metric = new OpenNETCF.Windows.Forms.Button2();
			this.btn_statute = new OpenNETCF.Windows.Forms.Button2();
			this.btn_nautic = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_mps = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_kms = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_kmh = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_mph = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_mpm = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_mpk = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_fps = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_kts = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_swiss = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_maidenhead = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_utm = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_dms = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_dm = new OpenNETCF.Windows.Forms.Button2();
			this.BTN_d = new OpenNETCF.Windows.Forms.Button2();
			this.LBL_coordinates = new System.Windows.Forms.Label();
			this.LBL_speedunits = new System.Windows.Forms.Label();
			this.LBL_lengthunits = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btn_metric
			// 
			this.btn_metric.BackColor = System.Drawing.Color.LightGray;
			this.btn_metric.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.btn_metric.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.btn_metric.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_metric.Location = new System.Drawing.Point(13, 123);
			this.btn_metric.Name = "btn_metric";
			this.btn_metric.ShowFocusBorder = false;
			this.btn_metric.Size = new System.Drawing.Size(70, 32);
			this.btn_metric.TabIndex = 0;
			this.btn_metric.Text = "metric";
			this.btn_metric.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_metric_MouseDown);
			// 
			// btn_statute
			// 
			this.btn_statute.BackColor = System.Drawing.Color.LightGray;
			this.btn_statute.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.btn_statute.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.btn_statute.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_statute.Location = new System.Drawing.Point(84, 123);
			this.btn_statute.Name = "btn_statute";
			this.btn_statute.ShowFocusBorder = false;
			this.btn_statute.Size = new System.Drawing.Size(70, 32);
			this.btn_statute.TabIndex = 1;
			this.btn_statute.Text = "statute";
			this.btn_statute.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_statute_MouseDown);
			// 
			// btn_nautic
			// 
			this.btn_nautic.BackColor = System.Drawing.Color.LightGray;
			this.btn_nautic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.btn_nautic.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.btn_nautic.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btn_nautic.Location = new System.Drawing.Point(155, 123);
			this.btn_nautic.Name = "btn_nautic";
			this.btn_nautic.ShowFocusBorder = false;
			this.btn_nautic.Size = new System.Drawing.Size(70, 32);
			this.btn_nautic.TabIndex = 2;
			this.btn_nautic.Text = "nautic";
			this.btn_nautic.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btn_nautic_MouseDown);
			// 
			// BTN_mps
			// 
			this.BTN_mps.BackColor = System.Drawing.Color.LightGray;
			this.BTN_mps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_mps.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_mps.Location = new System.Drawing.Point(13, 253);
			this.BTN_mps.Name = "BTN_mps";
			this.BTN_mps.ShowFocusBorder = false;
			this.BTN_mps.Size = new System.Drawing.Size(70, 32);
			this.BTN_mps.TabIndex = 5;
			this.BTN_mps.Text = "min/km";
			this.BTN_mps.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_kms
			// 
			this.BTN_kms.BackColor = System.Drawing.Color.LightGray;
			this.BTN_kms.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_kms.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_kms.Location = new System.Drawing.Point(13, 220);
			this.BTN_kms.Name = "BTN_kms";
			this.BTN_kms.ShowFocusBorder = false;
			this.BTN_kms.Size = new System.Drawing.Size(70, 32);
			this.BTN_kms.TabIndex = 4;
			this.BTN_kms.Text = "min/km";
			this.BTN_kms.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_kmh
			// 
			this.BTN_kmh.BackColor = System.Drawing.Color.LightGray;
			this.BTN_kmh.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_kmh.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_kmh.Location = new System.Drawing.Point(13, 187);
			this.BTN_kmh.Name = "BTN_kmh";
			this.BTN_kmh.ShowFocusBorder = false;
			this.BTN_kmh.Size = new System.Drawing.Size(70, 32);
			this.BTN_kmh.TabIndex = 3;
			this.BTN_kmh.Text = "min/km";
			this.BTN_kmh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_mph
			// 
			this.BTN_mph.BackColor = System.Drawing.Color.LightGray;
			this.BTN_mph.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_mph.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_mph.Location = new System.Drawing.Point(155, 187);
			this.BTN_mph.Name = "BTN_mph";
			this.BTN_mph.ShowFocusBorder = false;
			this.BTN_mph.Size = new System.Drawing.Size(70, 32);
			this.BTN_mph.TabIndex = 6;
			this.BTN_mph.Text = "min/km";
			this.BTN_mph.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_mpm
			// 
			this.BTN_mpm.BackColor = System.Drawing.Color.LightGray;
			this.BTN_mpm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_mpm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_mpm.Location = new System.Drawing.Point(84, 187);
			this.BTN_mpm.Name = "BTN_mpm";
			this.BTN_mpm.ShowFocusBorder = false;
			this.BTN_mpm.Size = new System.Drawing.Size(70, 32);
			this.BTN_mpm.TabIndex = 10;
			this.BTN_mpm.Text = "min/km";
			this.BTN_mpm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_mpk
			// 
			this.BTN_mpk.BackColor = System.Drawing.Color.LightGray;
			this.BTN_mpk.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_mpk.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_mpk.Location = new System.Drawing.Point(84, 253);
			this.BTN_mpk.Name = "BTN_mpk";
			this.BTN_mpk.ShowFocusBorder = false;
			this.BTN_mpk.Size = new System.Drawing.Size(70, 32);
			this.BTN_mpk.TabIndex = 9;
			this.BTN_mpk.Text = "min/km";
			this.BTN_mpk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_fps
			// 
			this.BTN_fps.BackColor = System.Drawing.Color.LightGray;
			this.BTN_fps.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_fps.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_fps.Location = new System.Drawing.Point(155, 220);
			this.BTN_fps.Name = "BTN_fps";
			this.BTN_fps.ShowFocusBorder = false;
			this.BTN_fps.Size = new System.Drawing.Size(70, 32);
			this.BTN_fps.TabIndex = 8;
			this.BTN_fps.Text = "min/km";
			this.BTN_fps.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_kts
			// 
			this.BTN_kts.BackColor = System.Drawing.Color.LightGray;
			this.BTN_kts.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_kts.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_kts.Location = new System.Drawing.Point(155, 253);
			this.BTN_kts.Name = "BTN_kts";
			this.BTN_kts.ShowFocusBorder = false;
			this.BTN_kts.Size = new System.Drawing.Size(70, 32);
			this.BTN_kts.TabIndex = 7;
			this.BTN_kts.Text = "min/km";
			this.BTN_kts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_mpm_MouseDown);
			// 
			// BTN_swiss
			// 
			this.BTN_swiss.BackColor = System.Drawing.Color.LightGray;
			this.BTN_swiss.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_swiss.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_swiss.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_swiss.Location = new System.Drawing.Point(155, 59);
			this.BTN_swiss.Name = "BTN_swiss";
			this.BTN_swiss.ShowFocusBorder = false;
			this.BTN_swiss.Size = new System.Drawing.Size(70, 32);
			this.BTN_swiss.TabIndex = 16;
			this.BTN_swiss.Text = "nautic";
			this.BTN_swiss.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_swiss_MouseDown);
			// 
			// BTN_maidenhead
			// 
			this.BTN_maidenhead.BackColor = System.Drawing.Color.LightGray;
			this.BTN_maidenhead.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_maidenhead.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_maidenhead.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_maidenhead.Location = new System.Drawing.Point(84, 59);
			this.BTN_maidenhead.Name = "BTN_maidenhead";
			this.BTN_maidenhead.ShowFocusBorder = false;
			this.BTN_maidenhead.Size = new System.Drawing.Size(70, 32);
			this.BTN_maidenhead.TabIndex = 15;
			this.BTN_maidenhead.Text = "statute";
			this.BTN_maidenhead.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_swiss_MouseDown);
			// 
			// BTN_utm
			// 
			this.BTN_utm.BackColor = System.Drawing.Color.LightGray;
			this.BTN_utm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_utm.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_utm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_utm.Location = new System.Drawing.Point(13, 59);
			this.BTN_utm.Name = "BTN_utm";
			this.BTN_utm.ShowFocusBorder = false;
			this.BTN_utm.Size = new System.Drawing.Size(70, 32);
			this.BTN_utm.TabIndex = 14;
			this.BTN_utm.Text = "metric";
			this.BTN_utm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_swiss_MouseDown);
			// 
			// BTN_dms
			// 
			this.BTN_dms.BackColor = System.Drawing.Color.LightGray;
			this.BTN_dms.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_dms.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_dms.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_dms.Location = new System.Drawing.Point(155, 26);
			this.BTN_dms.Name = "BTN_dms";
			this.BTN_dms.ShowFocusBorder = false;
			this.BTN_dms.Size = new System.Drawing.Size(70, 32);
			this.BTN_dms.TabIndex = 13;
			this.BTN_dms.Text = "nautic";
			this.BTN_dms.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_swiss_MouseDown);
			// 
			// BTN_dm
			// 
			this.BTN_dm.BackColor = System.Drawing.Color.LightGray;
			this.BTN_dm.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_dm.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_dm.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_dm.Location = new System.Drawing.Point(84, 26);
			this.BTN_dm.Name = "BTN_dm";
			this.BTN_dm.ShowFocusBorder = false;
			this.BTN_dm.Size = new System.Drawing.Size(70, 32);
			this.BTN_dm.TabIndex = 12;
			this.BTN_dm.Text = "statute";
			this.BTN_dm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_swiss_MouseDown);
			// 
			// BTN_d
			// 
			this.BTN_d.BackColor = System.Drawing.Color.LightGray;
			this.BTN_d.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.BTN_d.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.BTN_d.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_d.Location = new System.Drawing.Point(13, 26);
			this.BTN_d.Name = "BTN_d";
			this.BTN_d.ShowFocusBorder = false;
			this.BTN_d.Size = new System.Drawing.Size(70, 32);
			this.BTN_d.TabIndex = 11;
			this.BTN_d.Text = "metric";
			this.BTN_d.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BTN_swiss_MouseDown);
			// 
			// LBL_coordinates
			// 
			this.LBL_coordinates.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.LBL_coordinates.Location = new System.Drawing.Point(13, 9);
			this.LBL_coordinates.Name = "LBL_coordinates";
			this.LBL_coordinates.Size = new System.Drawing.Size(212, 20);
			this.LBL_coordinates.Text = "Coordinate Display Format";
			// 
			// LBL_speedunits
			// 
			this.LBL_speedunits.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.LBL_speedunits.Location = new System.Drawing.Point(13, 171);
			this.LBL_speedunits.Name = "LBL_speedunits";
			this.LBL_speedunits.Size = new System.Drawing.Size(212, 20);
			this.LBL_speedunits.Text = "Speed units";
			// 
			// LBL_lengthunits
			// 
			this.LBL_lengthunits.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.LBL_lengthunits.Location = new System.Drawing.Point(13, 106);
			this.LBL_lengthunits.Name = "LBL_lengthunits";
			this.LBL_lengthunits.Size = new System.Drawing.Size(212, 20);
			this.LBL_lengthunits.Text = "Length Units";
			// 
			// UnitSettings_Form
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.ClientSize = new System.Drawing.Size(240, 302);
			this.Controls.Add(this.BTN_mpm);
			this.Controls.Add(this.BTN_mpk);
			this.Controls.Add(this.BTN_fps);
			this.Controls.Add(this.BTN_kts);
			this.Controls.Add(this.BTN_mph);
			this.Controls.Add(this.BTN_mps);
			this.Controls.Add(this.BTN_kms);
			this.Controls.Add(this.BTN_kmh);
			this.Controls.Add(this.btn_nautic);
			this.Controls.Add(this.btn_statute);
			this.Controls.Add(this.btn_metric);
			this.Controls.Add(this.BTN_swiss);
			this.Controls.Add(this.BTN_maidenhead);
			this.Controls.Add(this.BTN_utm);
			this.Controls.Add(this.BTN_dms);
			this.Controls.Add(this.BTN_dm);
			this.Controls.Add(this.BTN_d);
			this.Controls.Add(this.LBL_lengthunits);
			this.Controls.Add(this.LBL_speedunits);
			this.Controls.Add(this.LBL_coordinates);
			this.MinimizeBox = false;
			this.Name = "UnitSettings_Form";
			this.Text = "GPSmeter";
			this.Load += new System.EventHandler(this.UnitSettings_Form_Load);
			this.ResumeLayout(false);

		}

        #region user defined methods

        public UnitSettings_Form()
        {
            // Tags must be set after InitializeComponent creates the buttons. The shared handlers
            // unbox Tag to the enum, so a button wired to them without a Tag of that enum type
            // would throw on the cast.
            InitializeComponent();
            // link button to enum values
            BTN_fps.Tag = ConfigManager.SpeedUnits.FeetPerSecond;
            BTN_kmh.Tag = ConfigManager.SpeedUnits.KilometersPerHour;
            BTN_kms.Tag = ConfigManager.SpeedUnits.KilometersPerSecond;
            BTN_kts.Tag = ConfigManager.SpeedUnits.Knots;
            BTN_mph.Tag = ConfigManager.SpeedUnits.StatuteMilesPerHour;
            BTN_mpk.Tag = ConfigManager.SpeedUnits.MinutesPerKilometer;
            BTN_mpm.Tag = ConfigManager.SpeedUnits.MinutesPerMile;
            BTN_mps.Tag = ConfigManager.SpeedUnits.MetersPerSecond;

            // link button to enum values
            BTN_d.Tag = ConfigManager.CoordinateSystems.DecimalDegree;
            BTN_dm.Tag = ConfigManager.CoordinateSystems.DegreeMinute;
            BTN_dms.Tag = ConfigManager.CoordinateSystems.DegreeMinuteSecond;
            BTN_maidenhead.Tag = ConfigManager.CoordinateSystems.Maidenhead;
            BTN_utm.Tag = ConfigManager.CoordinateSystems.UTM;
            BTN_swiss.Tag = ConfigManager.CoordinateSystems.SwissGrid;
        }

        /// <summary>
        /// Unit abbreviations and coordinate format names are fixed strings; only the length group
        /// names and the three section labels go through the language manager.
        /// </summary>
        private void Localize() {
            BTN_kmh.Text = "km/h";
            BTN_kms.Text = "km/s";

            BTN_mps.Text = "m/s";

            BTN_kts.Text = "kts";
            BTN_fps.Text = "ft/s";

            BTN_mph.Text = "mph";
            BTN_mpk.Text = "min/km";
            BTN_mpm.Text = "min/mile";

            btn_metric.Text = ConfigManager.myLanguageManager.Translate("Metric");
            btn_nautic.Text = ConfigManager.myLanguageManager.Translate("Nautical");
            btn_statute.Text = ConfigManager.myLanguageManager.Translate("Statute");
            BTN_d.Text = "D";
            BTN_dm.Text = "DM";
            BTN_dms.Text = "DMS";
            BTN_maidenhead.Text = "QTH";
            BTN_utm.Text = "UTM";
            BTN_swiss.Text = "Swiss";
            LBL_coordinates.Text = ConfigManager.myLanguageManager.Translate("Coordinate Display Format");
            LBL_lengthunits.Text = ConfigManager.myLanguageManager.Translate("Length Units");
            LBL_speedunits.Text = ConfigManager.myLanguageManager.Translate("Speed Units");
        }

        /// <summary>
        /// Active buttons get a single border and the RGB (200,100,50) background; inactive ones go
        /// back to the LightGray, Fixed3D look the designer gives them.
        /// </summary>
        private void SetButton(OpenNETCF.Windows.Forms.Button2 btn, bool active)
        {
            if (active)
            {
                btn.BorderStyle = BorderStyle.FixedSingle;
                btn.BackColor = Color.FromArgb(200,100,50);
            }
            else
            {
                btn.BorderStyle = BorderStyle.Fixed3D;
                btn.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Sets every button explicitly, active or not, so the previously highlighted one in each
        /// group is reset. If a stored value matches no button, that group shows no highlight. A
        /// new unit needs both a Tag in the constructor and a line here.
        /// </summary>
        private void Reformat()
        {
            // Length buttons have no Tag; their values are compared and set by name.
            if (ConfigManager.LenghtUnit == ConfigManager.LenghtUnits.metric) SetButton(btn_metric, true); else SetButton(btn_metric, false);
            if (ConfigManager.LenghtUnit == ConfigManager.LenghtUnits.statute) SetButton(btn_statute, true); else SetButton(btn_statute, false);
            if (ConfigManager.LenghtUnit == ConfigManager.LenghtUnits.nautical) SetButton(btn_nautic, true); else SetButton(btn_nautic, false);

            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.FeetPerSecond) SetButton(BTN_fps, true); else SetButton(BTN_fps, false);
            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.KilometersPerHour) SetButton(BTN_kmh, true); else SetButton(BTN_kmh, false);
            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.KilometersPerSecond) SetButton(BTN_kms, true); else SetButton(BTN_kms, false);
            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.Knots) SetButton(BTN_kts, true); else SetButton(BTN_kts, false);
            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.MetersPerSecond) SetButton(BTN_mps, true); else SetButton(BTN_mps, false);
            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.MinutesPerKilometer) SetButton(BTN_mpk, true); else SetButton(BTN_mpk, false);
            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.MinutesPerMile) SetButton(BTN_mpm, true); else SetButton(BTN_mpm, false);
            if (ConfigManager.SpeedUnit == ConfigManager.SpeedUnits.StatuteMilesPerHour) SetButton(BTN_mph, true); else SetButton(BTN_mph, false);

            if (ConfigManager.CoordinateSystem == ConfigManager.CoordinateSystems.DecimalDegree) SetButton(BTN_d, true); else SetButton(BTN_d, false);
            if (ConfigManager.CoordinateSystem == ConfigManager.CoordinateSystems.DegreeMinute) SetButton(BTN_dm, true); else SetButton(BTN_dm, false);
            if (ConfigManager.CoordinateSystem == ConfigManager.CoordinateSystems.DegreeMinuteSecond) SetButton(BTN_dms, true); else SetButton(BTN_dms, false);
            if (ConfigManager.CoordinateSystem == ConfigManager.CoordinateSystems.Maidenhead) SetButton(BTN_maidenhead, true); else SetButton(BTN_maidenhead, false);
            if (ConfigManager.CoordinateSystem == ConfigManager.CoordinateSystems.UTM) SetButton(BTN_utm, true); else SetButton(BTN_utm, false);
            if (ConfigManager.CoordinateSystem == ConfigManager.CoordinateSystems.SwissGrid) SetButton(BTN_swiss, true); else SetButton(BTN_swiss, false);


        }

        #endregion user defined methods

        /// <summary>
        /// MouseDown acts on press, not release; the value is stored before Reformat repaints.
        /// </summary>
        private void btn_metric_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConfigManager.LenghtUnit = ConfigManager.LenghtUnits.metric;
            Reformat();
        }

        private void btn_statute_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConfigManager.LenghtUnit = ConfigManager.LenghtUnits.statute;
            Reformat();
        }

        private void btn_nautic_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConfigManager.LenghtUnit = ConfigManager.LenghtUnits.nautical;
            Reformat();
        }

        /// <summary>
        /// Handles all eight speed buttons by reading the value from the sender's Tag. For example,
        /// tapping BTN_kts reads Knots, stores it as SpeedUnit, and Reformat then highlights
        /// BTN_kts and resets the other seven.
        /// </summary>
        private void BTN_mpm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConfigManager.SpeedUnit = (ConfigManager.SpeedUnits)((OpenNETCF.Windows.Forms.Button2)sender).Tag;
            Reformat();
        }



        /// <summary>
        /// Handles all six coordinate buttons the same way: for BTN_utm the Tag is UTM, which
        /// becomes CoordinateSystem before Reformat runs.
        /// </summary>
        private void BTN_swiss_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ConfigManager.CoordinateSystem = (ConfigManager.CoordinateSystems)((OpenNETCF.Windows.Forms.Button2)sender).Tag;
            Reformat();
        }

        /// <summary>
        /// Texts and highlighting are set only here, so the designer placeholders are visible only
        /// until the form loads.
        /// </summary>
        private void UnitSettings_Form_Load(object sender, System.EventArgs e)
        {
            Localize();
            Reformat();
        }






    }//class
}
