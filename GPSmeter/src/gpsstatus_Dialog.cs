/*
 * Shows live GPS readings in the labels laid out by the designer part of this form, refreshing
 * them from the GPS interface once a second on a timer. The constructor fills the labels once
 * right away. Loading sets the translated header text and enables the timer, and closing disables
 * it.
 */
using System;
using System.Windows.Forms;
using OpenNETCF.Windows.Forms;
using DorsaVia.Windows.Forms;
using DorsaVia.GPS;

namespace GPSmeter
{
    public partial class gpsstatus_Dialog : Form
    {
        public gpsstatus_Dialog()
        {
            InitializeComponent();
            // Fills the labels at once so they don't show designer placeholder text until the
            // first tick, a second later.
            timer1_Tick(null, EventArgs.Empty);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // When disconnected, every reading is blanked and the status reads "Disconnected!".
            // The local time is updated in both cases.
            if (GPSinterface.IsConnected == true)
            {
                LBL_latitude_value.Text = GPSinterface.Interpreter.Position.Latitude.ToString();
                LBL_longitude_value.Text = GPSinterface.Interpreter.Position.Longitude.ToString();
                LBL_altitude_value.Text = GPSinterface.Interpreter.Altitude.ToLocalUnitType().ToString();
                LBL_speed_value.Text = GPSinterface.Interpreter.Speed.ToLocalUnitType().ToString();
                LBL_bearing_value.Text = GPSinterface.Interpreter.Bearing.ToString();
                LBL_direction_value.Text = GPSinterface.Interpreter.Bearing.ToString("c");
                LBL_fixmode_value.Text = GPSinterface.Interpreter.FixMode.ToString();
                LBL_fixquality_value.Text = GPSinterface.Interpreter.FixQuality.ToString();

                // The status text follows only the 2D fix flag, not FixMode or FixQuality.
                if (GPSinterface.GotFix2D == true)
                {
                    LBL_fixstatus_value.Text = "Fix Obtained!";
                }
                else 
                {
                    LBL_fixstatus_value.Text = "Fix Lost!";
                }
                LBL_sattime_value.Text = GPSinterface.Interpreter.DateTime.ToLocalTime().ToString();

                    
            }
            else
            {
                LBL_latitude_value.Text = "";
                LBL_longitude_value.Text = "";
                LBL_altitude_value.Text = "";
                LBL_speed_value.Text = "";
                LBL_bearing_value.Text = "";
                LBL_direction_value.Text = "";
                LBL_fixmode_value.Text = "";
                LBL_fixquality_value.Text = "";
                LBL_fixstatus_value.Text = "Disconnected!";
                LBL_sattime_value.Text = "";
            }

            LBL_localtime_value.Text = DateTime.Now.ToString();
        }

        private void StatusForm_Closed(object sender, EventArgs e)
        {
            // Stops the once-a-second refresh after the form has closed.
            timer1.Enabled = false;
        }

        // initialise
        private void gpsstatus_Dialog_Load(object sender, EventArgs e)
        {
            DH.Text = ConfigManager.myLanguageManager.Translate("GPS raw data");
            // The designer already enables this timer with a 1000 ms interval, so this only makes
            // sure updates are running.
            timer1.Enabled = true;

        }

    }
}
