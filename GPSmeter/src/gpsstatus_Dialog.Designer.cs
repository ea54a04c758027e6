namespace GPSmeter
{
    partial class gpsstatus_Dialog
    {
        private System.ComponentModel.IContainer components = null;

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
            this.LBL_localtime_value = new System.Windows.Forms.Label();
            this.LBL_sattime_value = new System.Windows.Forms.Label();
            this.LBL_fixquality_value = new System.Windows.Forms.Label();
            this.LBL_fixmode_value = new System.Windows.Forms.Label();
            this.LBL_fixstatus_value = new System.Windows.Forms.Label();
            this.LBL_direction_value = new System.Windows.Forms.Label();
            this.LBL_bearing_value = new System.Windows.Forms.Label();
            this.LBL_speed_value = new System.Windows.Forms.Label();
            this.LBL_altitude_value = new System.Windows.Forms.Label();
            this.LBL_longitude_value = new System.Windows.Forms.Label();
            this.LBL_latitude_value = new System.Windows.Forms.Label();
            this.LBL_localtime_text = new System.Windows.Forms.Label();
            this.LBL_sattime_text = new System.Windows.Forms.Label();
            this.LBL_fixquality_text = new System.Windows.Forms.Label();
            this.LBL_fixmode_text = new System.Windows.Forms.Label();
            this.LBL_fixstatus_text = new System.Windows.Forms.Label();
            this.LBL_direction_text = new System.Windows.Forms.Label();
            this.LBL_bearing_text = new System.Windows.Forms.Label();
            this.LBL_speed_text = new System.Windows.Forms.Label();
            this.LBL_altitude_text = new System.Windows.Forms.Label();
            this.LBL_longitude_text = new System.Windows.Forms.Label();
            this.LBL_latitude_text = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.satelliteInfo_TAB1 = new GPSmeter.Tabs.SatelliteInfo_TAB();
            this.DH = new DorsaVia.Windows.Forms.DialogHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_localtime_value
            // 
            this.LBL_localtime_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_localtime_value.Location = new System.Drawing.Point(99, 253);
            this.LBL_localtime_value.Name = "LBL_localtime_value";
            this.LBL_localtime_value.Size = new System.Drawing.Size(138, 35);
            this.LBL_localtime_value.Text = "label12";
            // 
            // LBL_sattime_value
            // 
            this.LBL_sattime_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_sattime_value.Location = new System.Drawing.Point(99, 219);
            this.LBL_sattime_value.Name = "LBL_sattime_value";
            this.LBL_sattime_value.Size = new System.Drawing.Size(138, 35);
            this.LBL_sattime_value.Text = "label13";
            // 
            // LBL_fixquality_value
            // 
            this.LBL_fixquality_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_fixquality_value.Location = new System.Drawing.Point(99, 195);
            this.LBL_fixquality_value.Name = "LBL_fixquality_value";
            this.LBL_fixquality_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_fixquality_value.Text = "label14";
            // 
            // LBL_fixmode_value
            // 
            this.LBL_fixmode_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_fixmode_value.Location = new System.Drawing.Point(99, 171);
            this.LBL_fixmode_value.Name = "LBL_fixmode_value";
            this.LBL_fixmode_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_fixmode_value.Text = "label15";
            // 
            // LBL_fixstatus_value
            // 
            this.LBL_fixstatus_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_fixstatus_value.Location = new System.Drawing.Point(99, 147);
            this.LBL_fixstatus_value.Name = "LBL_fixstatus_value";
            this.LBL_fixstatus_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_fixstatus_value.Text = "label16";
            // 
            // LBL_direction_value
            // 
            this.LBL_direction_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_direction_value.Location = new System.Drawing.Point(99, 123);
            this.LBL_direction_value.Name = "LBL_direction_value";
            this.LBL_direction_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_direction_value.Text = "label17";
            // 
            // LBL_bearing_value
            // 
            this.LBL_bearing_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_bearing_value.Location = new System.Drawing.Point(99, 99);
            this.LBL_bearing_value.Name = "LBL_bearing_value";
            this.LBL_bearing_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_bearing_value.Text = "label18";
            // 
            // LBL_speed_value
            // 
            this.LBL_speed_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_speed_value.Location = new System.Drawing.Point(99, 75);
            this.LBL_speed_value.Name = "LBL_speed_value";
            this.LBL_speed_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_speed_value.Text = "label19";
            // 
            // LBL_altitude_value
            // 
            this.LBL_altitude_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_altitude_value.Location = new System.Drawing.Point(99, 51);
            this.LBL_altitude_value.Name = "LBL_altitude_value";
            this.LBL_altitude_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_altitude_value.Text = "label20";
            // 
            // LBL_longitude_value
            // 
            this.LBL_longitude_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_longitude_value.Location = new System.Drawing.Point(99, 27);
            this.LBL_longitude_value.Name = "LBL_longitude_value";
            this.LBL_longitude_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_longitude_value.Text = "label21";
            // 
            // LBL_latitude_value
            // 
            this.LBL_latitude_value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_latitude_value.Location = new System.Drawing.Point(99, 3);
            this.LBL_latitude_value.Name = "LBL_latitude_value";
            this.LBL_latitude_value.Size = new System.Drawing.Size(138, 20);
            this.LBL_latitude_value.Text = "label22";
            // 
            // LBL_localtime_text
            // 
            this.LBL_localtime_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_localtime_text.Location = new System.Drawing.Point(3, 253);
            this.LBL_localtime_text.Name = "LBL_localtime_text";
            this.LBL_localtime_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_localtime_text.Text = "Local Time:";
            this.LBL_localtime_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_sattime_text
            // 
            this.LBL_sattime_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_sattime_text.Location = new System.Drawing.Point(3, 219);
            this.LBL_sattime_text.Name = "LBL_sattime_text";
            this.LBL_sattime_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_sattime_text.Text = "Satellite Time:";
            this.LBL_sattime_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_fixquality_text
            // 
            this.LBL_fixquality_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_fixquality_text.Location = new System.Drawing.Point(3, 195);
            this.LBL_fixquality_text.Name = "LBL_fixquality_text";
            this.LBL_fixquality_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_fixquality_text.Text = "Fix-Quality:";
            this.LBL_fixquality_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_fixmode_text
            // 
            this.LBL_fixmode_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_fixmode_text.Location = new System.Drawing.Point(3, 171);
            this.LBL_fixmode_text.Name = "LBL_fixmode_text";
            this.LBL_fixmode_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_fixmode_text.Text = "Fix-Mode:";
            this.LBL_fixmode_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_fixstatus_text
            // 
            this.LBL_fixstatus_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_fixstatus_text.Location = new System.Drawing.Point(3, 147);
            this.LBL_fixstatus_text.Name = "LBL_fixstatus_text";
            this.LBL_fixstatus_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_fixstatus_text.Text = "Fix-Status:";
            this.LBL_fixstatus_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_direction_text
            // 
            this.LBL_direction_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_direction_text.Location = new System.Drawing.Point(3, 123);
            this.LBL_direction_text.Name = "LBL_direction_text";
            this.LBL_direction_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_direction_text.Text = "Direction:";
            this.LBL_direction_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_bearing_text
            // 
            this.LBL_bearing_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_bearing_text.Location = new System.Drawing.Point(3, 99);
            this.LBL_bearing_text.Name = "LBL_bearing_text";
            this.LBL_bearing_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_bearing_text.Text = "Bearing:";
            this.LBL_bearing_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_speed_text
            // 
            this.LBL_speed_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_speed_text.Location = new System.Drawing.Point(3, 75);
            this.LBL_speed_text.Name = "LBL_speed_text";
            this.LBL_speed_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_speed_text.Text = "Speed:";
            this.LBL_speed_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_altitude_text
            // 
            this.LBL_altitude_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_altitude_text.Location = new System.Drawing.Point(3, 51);
            this.LBL_altitude_text.Name = "LBL_altitude_text";
            this.LBL_altitude_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_altitude_text.Text = "Altitude:";
            this.LBL_altitude_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_longitude_text
            // 
            this.LBL_longitude_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_longitude_text.Location = new System.Drawing.Point(3, 27);
            this.LBL_longitude_text.Name = "LBL_longitude_text";
            this.LBL_longitude_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_longitude_text.Text = "Longitude:";
            this.LBL_longitude_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_latitude_text
            // 
            this.LBL_latitude_text.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_latitude_text.Location = new System.Drawing.Point(3, 3);
            this.LBL_latitude_text.Name = "LBL_latitude_text";
            this.LBL_latitude_text.Size = new System.Drawing.Size(95, 20);
            this.LBL_latitude_text.Text = "Latitude:";
            this.LBL_latitude_text.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // satelliteInfo_TAB1
            // 
            this.satelliteInfo_TAB1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.satelliteInfo_TAB1.Location = new System.Drawing.Point(0, 296);
            this.satelliteInfo_TAB1.Name = "satelliteInfo_TAB1";
            this.satelliteInfo_TAB1.Size = new System.Drawing.Size(240, 255);
            this.satelliteInfo_TAB1.TabIndex = 22;
            // 
            // DH
            // 
            this.DH.Dock = System.Windows.Forms.DockStyle.Top;
            this.DH.Location = new System.Drawing.Point(0, 0);
            this.DH.Name = "DH";
            this.DH.Size = new System.Drawing.Size(240, 25);
            this.DH.TabIndex = 45;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.panel1.Controls.Add(this.satelliteInfo_TAB1);
            this.panel1.Controls.Add(this.LBL_sattime_text);
            this.panel1.Controls.Add(this.LBL_latitude_text);
            this.panel1.Controls.Add(this.LBL_fixstatus_text);
            this.panel1.Controls.Add(this.LBL_direction_value);
            this.panel1.Controls.Add(this.LBL_fixstatus_value);
            this.panel1.Controls.Add(this.LBL_longitude_text);
            this.panel1.Controls.Add(this.LBL_fixmode_text);
            this.panel1.Controls.Add(this.LBL_direction_text);
            this.panel1.Controls.Add(this.LBL_localtime_value);
            this.panel1.Controls.Add(this.LBL_bearing_value);
            this.panel1.Controls.Add(this.LBL_fixquality_text);
            this.panel1.Controls.Add(this.LBL_fixmode_value);
            this.panel1.Controls.Add(this.LBL_altitude_text);
            this.panel1.Controls.Add(this.LBL_speed_value);
            this.panel1.Controls.Add(this.LBL_longitude_value);
            this.panel1.Controls.Add(this.LBL_bearing_text);
            this.panel1.Controls.Add(this.LBL_sattime_value);
            this.panel1.Controls.Add(this.LBL_localtime_text);
            this.panel1.Controls.Add(this.LBL_latitude_value);
            this.panel1.Controls.Add(this.LBL_fixquality_value);
            this.panel1.Controls.Add(this.LBL_speed_text);
            this.panel1.Controls.Add(this.LBL_altitude_value);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 551);
            // 
            // gpsstatus_Dialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.ClientSize = new System.Drawing.Size(240, 576);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.DH);
            this.ForeColor = System.Drawing.Color.Black;
            this.MinimizeBox = false;
            this.Name = "gpsstatus_Dialog";
            this.Text = "GPSmeter";
            this.Load += new System.EventHandler(this.gpsstatus_Dialog_Load);
            this.Closed += new System.EventHandler(this.StatusForm_Closed);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label LBL_localtime_value;
        private System.Windows.Forms.Label LBL_sattime_value;
        private System.Windows.Forms.Label LBL_fixquality_value;
        private System.Windows.Forms.Label LBL_fixmode_value;
        private System.Windows.Forms.Label LBL_fixstatus_value;
        private System.Windows.Forms.Label LBL_direction_value;
        private System.Windows.Forms.Label LBL_bearing_value;
        private System.Windows.Forms.Label LBL_speed_value;
        private System.Windows.Forms.Label LBL_altitude_value;
        private System.Windows.Forms.Label LBL_longitude_value;
        private System.Windows.Forms.Label LBL_latitude_value;
        private System.Windows.Forms.Label LBL_localtime_text;
        private System.Windows.Forms.Label LBL_sattime_text;
        private System.Windows.Forms.Label LBL_fixquality_text;
        private System.Windows.Forms.Label LBL_fixmode_text;
        private System.Windows.Forms.Label LBL_fixstatus_text;
        private System.Windows.Forms.Label LBL_direction_text;
        private System.Windows.Forms.Label LBL_bearing_text;
        private System.Windows.Forms.Label LBL_speed_text;
        private System.Windows.Forms.Label LBL_altitude_text;
        private System.Windows.Forms.Label LBL_longitude_text;
        private System.Windows.Forms.Label LBL_latitude_text;
        private System.Windows.Forms.Timer timer1;
        private GPSmeter.Tabs.SatelliteInfo_TAB satelliteInfo_TAB1;
        private DorsaVia.Windows.Forms.DialogHeader DH;
        private System.Windows.Forms.Panel panel1;
    }
}
