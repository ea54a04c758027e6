/*
 * Shows a 240x37 strip with a GPS status icon at its left and one chosen reading to its right:
 * time, GPS speed, heading, altitude, position, DOP, battery or memory load. A one-second timer
 * sets two strings, a title (modetext) and a value (modecontent), and then invalidates; OnPaint
 * draws both through an off-screen bitmap. Memory and battery alarms, and in GPS modes speed and
 * altitude alarms, take over the strings and flash them red. The context menu sets currentMode and
 * saves it as ConfigManager.TopRowInfoID, which the constructor reads back. Localize replaces the
 * designer's menu texts with translated ones.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.WindowsCE;


using DorsaVia.GPS;

using GeoFramework;
using DorsaVia;
using OpenNETCF;
using GPSmeter.Core;

namespace GPSmeter.Controls {
	/// <summary>
	/// Summary description for TopRow_CTRL.
	/// </summary>
	public class TopRow_CTRL : System.Windows.Forms.UserControl {
        private System.ComponentModel.IContainer components;

		public TopRow_CTRL() {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            
            // The PowerStatus is taken once here, and every tick reads BatteryLifePercent from
            // this same object for the battery alarm and the Battery reading.
            blc = new OpenNETCF.Windows.Forms.BatteryLife();
            ps = blc.PowerStatus;

            // OnPaint draws this image at the top-left only when it is not null; otherwise only
            // the BackColor fill shows.
            i_bg = GraphicsManager.GetImage("TOP_BG.png");

            // An out-of-range stored ID gets the Time title here. The field initializers above run
            // first and are overwritten.
            currentMode = (InfoModes)ConfigManager.TopRowInfoID;
            switch (currentMode) {
                case InfoModes.Heading:
                    modetext = ConfigManager.myLanguageManager.Translate("Heading");
                    break;
                case InfoModes.Speed:
                    modetext = ConfigManager.myLanguageManager.Translate("Speed");
                    break;
                case InfoModes.Time:
                    modetext = ConfigManager.myLanguageManager.Translate("Time");
                    break;
                case InfoModes.Memory:
                    modetext = ConfigManager.myLanguageManager.Translate("Memory Load");
                    break;
                case InfoModes.Battery:
                    modetext = ConfigManager.myLanguageManager.Translate("Battery");
                    break;
                case InfoModes.DOP:
                    modetext = "Dilution Of Precision (DOP)";
                    break;
                case InfoModes.Position:                    
                    modetext = ConfigManager.myLanguageManager.Translate("Position");
                    break;
                case InfoModes.Altitude:
                    modetext = ConfigManager.myLanguageManager.Translate("Altitude");
                    break;
                default:
                    modetext = ConfigManager.myLanguageManager.Translate("Time");
                    break;
            }

            // Fills the text right away instead of waiting a second for the first tick.
            myTimer_Tick(null, EventArgs.Empty);

        }


        #region Components
        /// <summary>
        /// InitializeComponent enables this timer at 1000 ms, so ticks start as soon as the control
        /// is built. Dispose releases it.
        /// </summary>
        private System.Windows.Forms.Timer myTimer;
        /// <summary>
        /// The icon sits at (-1,-1) and is 50 pixels wide. OnPaint centres the text in the space to
        /// its right, and clicking it opens the GPS status dialog.
        /// </summary>
        private GPSmeter.Core.GPSStatusIcon gpsStatusIcon1;

        /// <summary>
        /// The menu opens when the strip itself is clicked. Its order is Time, separator, Position,
        /// Altitude, Speed, Heading, separator, Memory, DOP, Battery.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem CMI_time;
        private System.Windows.Forms.MenuItem CMI_heading;
        private System.Windows.Forms.MenuItem CMI_speed;
        private System.Windows.Forms.MenuItem CMI_position;
        private System.Windows.Forms.MenuItem CMI_usage;
        private System.Windows.Forms.MenuItem CMI_dop;
        private System.Windows.Forms.MenuItem CMI_alt;
        private System.Windows.Forms.MenuItem CMI_battery;
        /// <summary>
        /// Both unnamed items have the text "-" and serve as the two separators in the menu.
        /// </summary>
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem9;
        #endregion

        #region Disposing
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}

            // Stops the ticks so no refresh runs on a disposed control.
            myTimer.Dispose();            

			base.Dispose( disposing );
		}
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent() {
            this.myTimer = new System.Windows.Forms.Timer();
            this.gpsStatusIcon1 = new GPSmeter.Core.GPSStatusIcon();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.CMI_time = new System.Windows.Forms.MenuItem();
            this.CMI_heading = new System.Windows.Forms.MenuItem();
            this.CMI_speed = new System.Windows.Forms.MenuItem();
            this.CMI_position = new System.Windows.Forms.MenuItem();
            this.CMI_usage = new System.Windows.Forms.MenuItem();
            this.CMI_dop = new System.Windows.Forms.MenuItem();
            this.CMI_alt = new System.Windows.Forms.MenuItem();
            this.CMI_battery = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // myTimer
            // 
            this.myTimer.Enabled = true;
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // gpsStatusIcon1
            // 
            this.gpsStatusIcon1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(150)), ((System.Byte)(150)));
            this.gpsStatusIcon1.ForeColor = System.Drawing.Color.Black;
            this.gpsStatusIcon1.Location = new System.Drawing.Point(-1, -1);
            this.gpsStatusIcon1.Name = "gpsStatusIcon1";
            this.gpsStatusIcon1.Size = new System.Drawing.Size(50, 33);
            this.gpsStatusIcon1.TabIndex = 1;
            this.gpsStatusIcon1.Click += new System.EventHandler(this.gpsStatusIcon1_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.CMI_time);
            this.contextMenu1.MenuItems.Add(this.menuItem10);
            this.contextMenu1.MenuItems.Add(this.CMI_position);
            this.contextMenu1.MenuItems.Add(this.CMI_alt);
            this.contextMenu1.MenuItems.Add(this.CMI_speed);
            this.contextMenu1.MenuItems.Add(this.CMI_heading);
            this.contextMenu1.MenuItems.Add(this.menuItem9);
            this.contextMenu1.MenuItems.Add(this.CMI_usage);
            this.contextMenu1.MenuItems.Add(this.CMI_dop);
            this.contextMenu1.MenuItems.Add(this.CMI_battery);
            // 
            // CMI_time
            // 
            this.CMI_time.Text = "Time";
            this.CMI_time.Click += new System.EventHandler(this.CMI_time_Click);
            // 
            // CMI_heading
            // 
            this.CMI_heading.Text = "Heading";
            this.CMI_heading.Click += new System.EventHandler(this.CMI_heading_Click);
            // 
            // CMI_speed
            // 
            this.CMI_speed.Text = "Speed";
            this.CMI_speed.Click += new System.EventHandler(this.CMI_speed_Click);
            // 
            // CMI_position
            // 
            this.CMI_position.Text = "Position";
            this.CMI_position.Click += new System.EventHandler(this.CMI_position_Click);
            // 
            // CMI_usage
            // 
            this.CMI_usage.Text = "Usage";
            this.CMI_usage.Click += new System.EventHandler(this.CMI_usage_Click);
            // 
            // CMI_dop
            // 
            this.CMI_dop.Text = "DOP";
            this.CMI_dop.Click += new System.EventHandler(this.CMI_dop_Click);
            // 
            // CMI_alt
            // 
            this.CMI_alt.Text = "Altitude";
            this.CMI_alt.Click += new System.EventHandler(this.CMI_alt_Click);
            // 
            // CMI_battery
            // 
            this.CMI_battery.Text = "Battery";
            this.CMI_battery.Click += new System.EventHandler(this.CMI_battery_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "-";
            // 
            // menuItem10
            // 
            this.menuItem10.Text = "-";
            // 
            // TopRow_CTRL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(77)), ((System.Byte)(77)), ((System.Byte)(77)));
            this.Controls.Add(this.gpsStatusIcon1);
            this.Name = "TopRow_CTRL";
            this.Size = new System.Drawing.Size(240, 37);
            this.Click += new System.EventHandler(this.TopRow_CTRL_Click);
            this.Resize += new System.EventHandler(this.TopRow_CTRL_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        private OpenNETCF.Windows.Forms.PowerStatus ps;
        private OpenNETCF.Windows.Forms.BatteryLife blc;
        /// <summary>
        /// Stays null if GraphicsManager finds no image.
        /// </summary>
        private Image i_bg;
        

        /// <summary>
        /// Each alarm branch of the tick sets this to true and the plain reading paths set it to
        /// false. A tick that ends in the catch block leaves it as it was.
        /// </summary>
        private bool alarmActive;

        /// <summary>
        /// True while the last tick found any limit crossed.
        /// </summary>
        public bool AlarmActive {
            get { return alarmActive; }
        }

        /// <summary>
        /// Shared by the memory and battery alarms. Each of them resets it to 0 when it starts and
        /// after every repeat sound, so it never passes 10. The speed and altitude alarms never
        /// touch it.
        /// </summary>
        private int soundcounter;

        /// <summary>
        /// Holds the title line drawn in small bold type. The constructor replaces this value, and
        /// every tick may replace it again.
        /// </summary>
        private string modetext = ConfigManager.myLanguageManager.Translate("Time");
        /// <summary>
        /// Holds the value line drawn in larger type. It stays empty until the constructor's first
        /// tick call.
        /// </summary>
        private string modecontent = "";

        /// <summary>
        /// TopRowInfoID stores these values as ints, so reordering the members changes what a saved
        /// setting selects.
        /// </summary>
        private enum InfoModes { Time, Speed, Altitude, Heading, Battery, DOP, Position, Memory };
        private InfoModes currentMode = (InfoModes)ConfigManager.TopRowInfoID;

        /// <summary>
        /// Each flag turns true when its alarm plays its first sound. Only the GPS-reading path
        /// with no speed or altitude alarm clears them. So in Time, Battery or Memory mode, an
        /// alarm that returns keeps counting from the old soundcounter and does not sound at once.
        /// </summary>
        private bool batteryalarmmode;
        private bool memoryalarmmode;
		
        /// <summary>
        /// Created on the first click of the status icon and then kept for later clicks.
        /// </summary>
        private gpsstatus_Dialog sf;

        /// <summary>
        /// An off-screen buffer the size of the control. It is null until the first paint or
        /// resize, and the resize handler swaps it out.
        /// </summary>
        private Image i_offi;

        /// <summary>
        /// Runs every 1000 ms. Priority is memory alarm, then battery alarm, then the Battery,
        /// Memory and Time readings, then GPS speed and altitude alarms, then the GPS readings.
        /// Only the first matching case sets the text for this tick.
        /// </summary>
        private void myTimer_Tick(object sender, System.EventArgs e) {            


            /**************************
            // ALARMS
            **************************/
            try {

                // The alarm fires when the load is at or above the limit. Memory is checked before
                // battery, so it wins when both are crossed.
                if (ConfigManager.limits_memory_activated && (ConfigManager.limits_memory <= MemoryManagement.MemoryLoad)) {
                    
                    // Other code can read this state through AlarmActive.
                    alarmActive = true;

                    // Flashing follows the parity of the wall-clock second. Even seconds show the
                    // red warning and odd seconds show blank text, so with a one-second tick the
                    // strip alternates about every tick.
                    if (DateTime.Now.Second % 2 == 0) {
                        ForeColor = Color.Red;

                        // For example, a load of 87 gives the value "Memory Load 87%", built from
                        // the translated label.
                        this.modecontent = ConfigManager.myLanguageManager.Translate("Memory Load") + " " + MemoryManagement.MemoryLoad + "%";
                        // The title becomes the translated word "Warning" in upper case.
                        this.modetext = ConfigManager.myLanguageManager.Translate("Warning").ToUpper();

                    } else {
                        ForeColor = Color.White;
                        this.modecontent = "";
                        this.modetext = "";
                    }

                    // The first tick of an alarm sounds at once and restarts the shared counter.
                    // After that the counter rises by one per tick and the sound repeats when it
                    // reaches 10, so about every 10 s at the 1000 ms interval.
                    if (!memoryalarmmode) {
                        memoryalarmmode = true;
                        soundcounter = 0;
                        ConfigManager.PlaySound("BatteryWarning");
                    } else {
                        soundcounter++;
                    }

                    if (soundcounter == 10) {
                        ConfigManager.PlaySound("BatteryWarning");
                        soundcounter = 0;
                    }
                } else if (ConfigManager.limits_battery_activated && (ConfigManager.limits_battery >= ps.BatteryLifePercent)) {
                    
                    // This alarm fires when the charge is at or below the limit. With a limit of
                    // 20, a reading of 20% fires it and 21% does not.
                    alarmActive = true;

                    if (DateTime.Now.Second % 2 == 0) {
                        ForeColor = Color.Red;

                        this.modecontent = ConfigManager.myLanguageManager.Translate("Battery") + " " + ps.BatteryLifePercent + "%";
                        this.modetext = ConfigManager.myLanguageManager.Translate("Warning").ToUpper();
                    } else {
                        ForeColor = Color.White;
                        this.modecontent = "";
                        this.modetext = "";
                    }

                    // This branch has its own first-sound flag but shares soundcounter with the
                    // memory alarm. If the memory alarm gives way to this one, the counter
                    // restarts at 0.
                    if (!batteryalarmmode) {
                        batteryalarmmode = true;
                        soundcounter = 0;
                        ConfigManager.PlaySound("BatteryWarning");
                    } else {
                        soundcounter++;
                    }

                    if (soundcounter == 10) {
                        ConfigManager.PlaySound("BatteryWarning");
                        soundcounter = 0;
                    }
                } else {
                    // Neither the memory nor the battery limit is crossed, so the chosen reading
                    // is shown instead.
                    alarmActive = false;

                    this.ForeColor = Color.White;

                    // These three readings need no GPS, so they show even while it is
                    // disconnected. The speed and altitude alarms are never checked in these
                    // modes.
                    if (currentMode == InfoModes.Battery) {
                        modetext = ConfigManager.myLanguageManager.Translate("Battery");
                        this.modecontent = ps.BatteryLifePercent + "%";
                    } else if (currentMode == InfoModes.Memory) {
                        modetext = ConfigManager.myLanguageManager.Translate("Memory Load");
                        this.modecontent = MemoryManagement.MemoryLoad + "%";
                    } else if (currentMode == TopRow_CTRL.InfoModes.Time) {
                        modetext = ConfigManager.myLanguageManager.Translate("Time");
                        // ToLongTimeString formats the time with the device's current culture.
                        modecontent = DateTime.Now.ToLongTimeString();
                    } else {
                        // Only the GPS readings reach this point: Speed, Heading, DOP, Altitude
                        // and Position.
                        if (GPSinterface.IsConnected && GPSinterface.CurrentPosition3D != null) {
                            // && binds tighter than ||, so each limit is tested only when its own
                            // switch is on. The speed alarm outranks the altitude alarm, and both
                            // are checked only while a GPS reading is the chosen mode, the GPS is
                            // connected and a 3D position exists.
                            if (ConfigManager.limits_lowspeed_activated && (GPSinterface.CurrentSpeed.ToKilometersPerHour().Value < ConfigManager.limits_lowspeed) || (ConfigManager.limits_topspeed_activated && (GPSinterface.CurrentSpeed.ToKilometersPerHour().Value > ConfigManager.limits_topspeed))) {
                                // The speed alarm flashes the same way as the others but plays no
                                // sound. The limits are compared in km/h. For example, with a top
                                // limit of 120, a speed of 130 km/h triggers it.
                                alarmActive = true;

                                if (DateTime.Now.Second % 2 == 0) {
                                    ForeColor = Color.Red;

                                    // The value goes through FormatSpeed, so the displayed unit
                                    // can differ from the km/h used for the limits.
                                    modecontent = MeasurementsManager.FormatSpeed(GPSinterface.CurrentSpeed);
                                    this.modetext = ConfigManager.myLanguageManager.Translate("Warning").ToUpper();

                                } else {
                                    ForeColor = Color.White;
                                    this.modecontent = "";
                                    this.modetext = "";
                                }
                            } else if (ConfigManager.limits_lowaltitude_activated && (GPSinterface.CurrentAltitude.Value < ConfigManager.limits_lowaltitude) || (ConfigManager.limits_topaltitude_activated && (GPSinterface.CurrentAltitude.Value > ConfigManager.limits_topaltitude))) {
                                // The limits are compared with CurrentAltitude.Value as it stands,
                                // with no unit conversion. The value shown is formatted from
                                // CurrentPosition3D.Altitude instead.
                                alarmActive = true;
                                

                                if (DateTime.Now.Second % 2 == 0) {
                                    ForeColor = Color.Red;

                                    this.modecontent = MeasurementsManager.FormatLength(GPSinterface.CurrentPosition3D.Altitude, true, false);
                                    this.modetext = ConfigManager.myLanguageManager.Translate("Warning").ToUpper();

                                } else {
                                    ForeColor = Color.White;
                                    this.modecontent = "";
                                    this.modetext = "";
                                }

                                
                            } else {

                                // Clearing both flags here makes the next memory or battery alarm
                                // sound immediately again.
                                batteryalarmmode = false;
                                memoryalarmmode = false;

                                ForeColor = Color.White;
                                alarmActive = false;

                                // Holds the heading text while it is being padded.
                                string pre;

                                // These tests are separate ifs, but only one can match because
                                // currentMode holds a single value.
                                if (currentMode == TopRow_CTRL.InfoModes.Speed) {
                                    modetext = ConfigManager.myLanguageManager.Translate("Speed");
                                    modecontent = MeasurementsManager.FormatSpeed(GPSinterface.CurrentSpeed);
                                }

                                if (currentMode == TopRow_CTRL.InfoModes.Heading) {
                                    modetext = ConfigManager.myLanguageManager.Translate("Heading");

                                    if (GPSinterface.CurrentBearing >= 0) {
                                        // The cast drops the fraction, so 359.9 shows as "359°".
                                        pre = ((int)GPSinterface.CurrentBearing).ToString() + "°";

                                        // Pads the whole degrees to three digits. For example, 7.9
                                        // becomes "7°" and then "007°", while 45.2 becomes "045°".
                                        // A negative bearing means no heading is known.
                                        if (GPSinterface.CurrentBearing < 10) {
                                            pre = "00" + pre;
                                        } else if (GPSinterface.CurrentBearing < 100) {
                                            pre = "0" + pre;
                                        }

                                        modecontent = pre;
                                    } else {
                                        modecontent = "-";
                                    }
                                }

                                if (currentMode == TopRow_CTRL.InfoModes.DOP) {
                                    modetext = "Dilution Of Precision (DOP)";
                                    // Each DOP is written with its Value's default string form,
                                    // for example "H:1.2 V:2.5".
                                    modecontent = "H:" + GPSinterface.CurrentHDOP.Value + " V:" + GPSinterface.CurrentVDOP.Value;
                                }

                                if (currentMode == TopRow_CTRL.InfoModes.Altitude) {
                                    modetext = ConfigManager.myLanguageManager.Translate("Altitude");
                                    // The check above guarantees that CurrentPosition3D is not
                                    // null at this point.
                                    modecontent = MeasurementsManager.FormatLength(GPSinterface.CurrentPosition3D.Altitude, true, false);
                                }

                                if (currentMode == TopRow_CTRL.InfoModes.Position) {
                                    modetext = ConfigManager.myLanguageManager.Translate("Position");
                                    modecontent = MeasurementsManager.FormatPosition(GPSinterface.CurrentPosition, "/");
                                }
                            }
                        } else {
                            // Without a connection or a 3D position only the value is blanked. The
                            // title keeps the chosen mode's name.
                            this.modecontent = "-";
                        }
                    }
                }




            } catch (Exception) {
                // Any exception raised while reading a value blanks the title and shows "-".
                // ForeColor, alarmActive and the alarm flags keep their last values. Execution
                // then falls through to Invalidate as usual.
                this.modetext = "";
                this.modecontent = "-";
            }



            // Queues a repaint so that OnPaint draws the new strings in the current ForeColor.
            this.Invalidate();
        }

        /// <summary>
        /// Draws into an off-screen bitmap and copies it in one step to avoid flicker. The bitmap
        /// is created on first paint and replaced on every resize.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            // Handles a paint that comes before any resize has created the buffer.
            if (i_offi == null) {
                i_offi = new Bitmap(this.Width, this.Height);
            }

            int iconPadding = 0;
            // The padding is 0 when the icon is hidden.
            if (gpsStatusIcon1.Visible) {
                iconPadding = gpsStatusIcon1.Width;
            }

            Graphics g = Graphics.FromImage(i_offi);

            g.Clear(this.BackColor);

            if (i_bg != null) {
                g.DrawImage(i_bg, 0, 0);
            }


            // Both fonts are created on every paint and disposed at the end of the method.
            Font f = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            Font f2 = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Regular);
           
            // The measured sizes are used for horizontal centring, and the title's height also
            // places the value line.
            SizeF size1 = g.MeasureString(modetext, f);
            SizeF size2 = g.MeasureString(modecontent, f2);

            // Mode text 1
            g.DrawString(modetext, f, new SolidBrush(Color.FromArgb(111, 111, 111)), (this.Width - size1.Width - gpsStatusIcon1.Width) / 2 + 1 + iconPadding, 1);
            // Each line is drawn twice: first in grey, 1 pixel right and down, as a shadow, then
            // in ForeColor. With a width of 240, an icon of 50 and text 60 wide, x =
            // (240-60-50)/2+50 = 115. The text then spans 115 to 175, centred on 145, which is the
            // middle of the area from 50 to 240.
            g.DrawString(modetext, f, new SolidBrush(this.ForeColor), (this.Width - size1.Width - gpsStatusIcon1.Width) / 2 + iconPadding, 0);

            // Mode text 2
            g.DrawString(modecontent, f2, new SolidBrush(Color.FromArgb(111, 111, 111)), (this.Width - size2.Width - gpsStatusIcon1.Width) / 2 + 1 + iconPadding, (int)size1.Height + 1);
            // The value line starts just below the title, at the title's height truncated to a
            // whole pixel.
            g.DrawString(modecontent, f2, new SolidBrush(this.ForeColor), (this.Width - size2.Width - gpsStatusIcon1.Width) / 2 + iconPadding, (int)size1.Height);

            // The finished frame is copied to the screen in a single draw.
            e.Graphics.DrawImage(i_offi, 0, 0);

            f.Dispose();
            f2.Dispose();
            g.Dispose();
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole area, and erasing first would cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e) {
            // Do Not Touch
        }

        /// <summary>
        /// Replaces the English designer texts with translations. The DOP label stays in English
        /// throughout this control.
        /// </summary>
        public void Localize() {
            this.CMI_time.Text = ConfigManager.myLanguageManager.Translate("Time");
            this.CMI_position.Text = ConfigManager.myLanguageManager.Translate("Position");
            this.CMI_alt.Text = ConfigManager.myLanguageManager.Translate("Altitude");
            this.CMI_speed.Text = ConfigManager.myLanguageManager.Translate("Speed");
            this.CMI_heading.Text = ConfigManager.myLanguageManager.Translate("Heading");
            // The Usage item gets the "Memory Load" text, the same as the title shown for Memory
            // mode.
            this.CMI_usage.Text = ConfigManager.myLanguageManager.Translate("Memory Load");
            this.CMI_dop.Text = "Dilution Of Precision (DOP)";
            this.CMI_battery.Text = ConfigManager.myLanguageManager.Translate("Battery");
        }

        private void gpsStatusIcon1_Click(object sender, EventArgs e) {
            // Gives touch feedback only when the vibrate setting is on. The strip's click handler
            // does the same.
            if (ConfigManager.VibrateOnTouch) {
                ConfigManager.TouchVibrate();
            }

            // One dialog is created and reused for every click. ShowDialog blocks until it closes.
            if (this.sf == null) {
                sf = new gpsstatus_Dialog();
            }

            sf.ShowDialog();
        }

        private void TopRow_CTRL_Resize(object sender, EventArgs e) {
            if (i_offi != null) {
                // Frees the old bitmap before it is replaced, so buffers do not pile up across
                // resizes.
                i_offi.Dispose();
            }

            // A zero width or height leaves the buffer null.
            i_offi = (this.Width > 0 && this.Height > 0) ? new Bitmap(this.Width, this.Height) : null;
        }

        private void TopRow_CTRL_Click(object sender, EventArgs e) {
            if (ConfigManager.VibrateOnTouch) {
                ConfigManager.TouchVibrate();
            }

            // Opens the mode menu at the right edge of the status icon.
            contextMenu1.Show(this, new Point(gpsStatusIcon1.Width, 0));
        }

        /// <summary>
        /// Each menu handler sets the title at once and saves the choice. The value appears on the
        /// next tick, within a second.
        /// </summary>
        private void CMI_time_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.Time;
            modetext = ConfigManager.myLanguageManager.Translate("Time");
            // The saved value is the enum's position, so Time is stored as 0.
            ConfigManager.TopRowInfoID = (int)currentMode;
        }

        private void CMI_position_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.Position;
            modetext = ConfigManager.myLanguageManager.Translate("Position");
            ConfigManager.TopRowInfoID = (int)currentMode;
        }

        private void CMI_alt_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.Altitude;
            modetext = ConfigManager.myLanguageManager.Translate("Altitude");
            ConfigManager.TopRowInfoID = (int)currentMode;
        }

        private void CMI_speed_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.Speed;
            modetext = ConfigManager.myLanguageManager.Translate("Speed");
            ConfigManager.TopRowInfoID = (int)currentMode;
        }

        private void CMI_heading_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.Heading;
            modetext = ConfigManager.myLanguageManager.Translate("Heading");
            ConfigManager.TopRowInfoID = (int)currentMode;
        }

        private void CMI_usage_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.Memory;
            modetext = ConfigManager.myLanguageManager.Translate("Memory Load");
            // Memory is stored as 7, and the constructor casts that back to InfoModes.Memory on
            // the next start.
            ConfigManager.TopRowInfoID = (int)currentMode;
        }

        private void CMI_dop_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.DOP;
            modetext = "Dilution Of Precision (DOP)";
            ConfigManager.TopRowInfoID = (int)currentMode;
        }

        private void CMI_battery_Click(object sender, EventArgs e) {
            this.currentMode = InfoModes.Battery;
            modetext = ConfigManager.myLanguageManager.Translate("Battery");
            // Battery is stored as 4. Its reading appears on the next tick unless an alarm branch
            // takes over first.
            ConfigManager.TopRowInfoID = (int)currentMode;
        }
	}
}
