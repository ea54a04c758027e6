/*
 * A WinForms tab lets the user pick a GPS source (an auto-detected device, a chosen serial port
 * and baud rate, or a recorded NMEA file), start and stop it through GPSinterface, and follow
 * progress in a status list. The constructor loads stored settings from ConfigManager into the
 * controls, subscribes to Devices and interpreter events, and may autostart. The detection and
 * connection handlers report through SetStatusText. The Start and Stop handlers lock and unlock
 * the source controls, so the source cannot change while a session runs. The isinit flag keeps
 * combo box events raised during construction from writing back to ConfigManager.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;

using GPSmeter;
using GPSmeter.Core;
using DorsaVia.GPS;
using GeoFramework;
using GeoFramework.Gps;
using GeoFramework.IO;
using GeoFramework.Gps.Nmea;

namespace GPSmeter.Tabs
{
	public class Device_TAB : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Starts true and is cleared once near the end of the constructor. The two combo box
		/// handlers read it, and no other shown code does.
		/// </summary>
		private bool isinit = true;
		/// <summary>
		/// Set the first time the replay source is chosen; the replay handler is the only shown
		/// code that reads it.
		/// </summary>
		private bool emulatorInfoShowed = false;
		/// <summary>
		/// Path of the current NMEA recording. Every change of the log checkbox resets it to empty
		/// before the dialog may set it again.
		/// </summary>
		private string logfile = "";
		private bool nmeaHint = false;
		private gpsprecision_Dialog gpd = null;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton COB_custom;
		private System.Windows.Forms.ListBox RawDataListBox;
		private System.Windows.Forms.RadioButton UseDeviceRadioButton;
		private System.Windows.Forms.ComboBox COB_com;
		private System.Windows.Forms.Label LBL_comport;
		private System.Windows.Forms.ComboBox COB_baud;
		private System.Windows.Forms.RadioButton RAB_emulator;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Panel PNL_left;
		private System.Windows.Forms.Panel PNL_right;
		private System.Windows.Forms.Panel PNL_bottom;
		private System.Windows.Forms.Panel PNL_buttons;
		private System.Windows.Forms.CheckBox CHB_autostart;
		private System.Windows.Forms.CheckBox CHB_lognmea;
		private GPSmeter.Core.MyButton BTN_settings;
		private GPSmeter.Core.MyButton BTN_stop;
		private GPSmeter.Core.MyButton BTN_start;
		private System.Windows.Forms.Label LBL_altoff;
		private System.Windows.Forms.TextBox TB_altoff;
		private System.Windows.Forms.Panel panel1;

		public Device_TAB()
		{
			// This call is required by the Windows Form Designer.
			this.InitializeComponent();

			// The buttons exist only after InitializeComponent, so their images can be assigned
			// only at this point.
			this.BTN_start.BackgroundImage = GraphicsManager.GetImage("BI_start.png");
			this.BTN_start.DisabledBackgroundImage = GraphicsManager.GetImage("BI_start_D.png");
			this.BTN_settings.BackgroundImage = GraphicsManager.GetImage("BI_edit.png");
			this.BTN_settings.DisabledBackgroundImage = GraphicsManager.GetImage("BI_edit_D.png");
			this.BTN_stop.BackgroundImage = GraphicsManager.GetImage("BI_stop.png");
			this.BTN_stop.DisabledBackgroundImage = GraphicsManager.GetImage("BI_stop_D.png");

			// Replaces the designer's fixed English captions with translations. Without it, the
			// radio buttons, checkboxes and altitude label keep their designer texts.
			this.LocalizeForm();

			try
			{
				// Detection settings are applied in a try block, and any failure is ignored so the
				// tab still opens.
				Devices.AllowBluetoothConnections = true;
				Devices.AllowSerialConnections = true;
				Devices.AllowSharedGpsDeviceConnections = true;
				Devices.IsOnlyFirstDeviceDetected = true;
				Devices.IsSharedGpsDeviceAutomaticallyConfigured = true;
			}
			catch(Exception)
			{
			}

			try
			{
				// Handlers are attached before the autostart call below, so its connection
				// messages reach the status list.
				Devices.DeviceDetectionStarted += new EventHandler(Devices_DeviceDetectionStarted);
				Devices.DeviceDetected += new DeviceEventHandler(Devices_DeviceDetected);
				Devices.DeviceDetectionAttempted += new DeviceEventHandler(Devices_DeviceDetectionAttempted);
				Devices.DeviceDetectionCompleted += new EventHandler(Devices_DeviceDetectionCompleted);
				Devices.DeviceDetectionExceptionOccurred += new ExceptionEventHandler(Devices_DeviceDetectionExceptionOccurred);
				Devices.DeviceFailure += new DeviceEventHandler(Devices_DeviceFailure);

				((GeoFramework.Gps.Interpreter)GPSinterface.Interpreter).Connecting += new CancelableEventHandler(Interpreter_Connecting);
				((GeoFramework.Gps.Interpreter)GPSinterface.Interpreter).Connected += new EventHandler(Interpreter_Connected);
				((GeoFramework.Gps.Interpreter)GPSinterface.Interpreter).Disconnecting += new EventHandler(Interpreter_Disconnecting);
				((GeoFramework.Gps.Interpreter)GPSinterface.Interpreter).Disconnected += new EventHandler(Interpreter_Disconnected);

				GPSinterface.Interpreter.SentenceReceived += new NmeaSentenceEventHandler(Interpreter_SentenceReceived);
			}
			catch(Exception)
			{
			}

			// The designer leaves this box unchecked, so the assignment raises CheckStateChanged
			// only when the stored value is true. That handler then writes the same value back.
			this.CHB_autostart.Checked = ConfigManager.gpsautoconnect;
			// Setting Text fires TB_altoff_TextChanged, which writes the same offset back. Unlike
			// the combo boxes, that handler does not check isinit.
			this.TB_altoff.Text = "" + ConfigManager.AltitudeOffset;

			try
			{
				this.COB_com.Items.Clear();
				bool found = false;
				// Only ports present at this moment are listed. A stored port that is currently
				// absent is not restored, and the first listed port is selected and saved in its
				// place.
				foreach(string com in System.IO.Ports.SerialPort.GetPortNames())
				{
					this.COB_com.Items.Add(com);
					if(com.Equals(ConfigManager.GPS_COM))
					{
						found = true;
					}
				}

				if(found)
				{
					this.COB_com.SelectedItem = ConfigManager.GPS_COM;
				}
				else
				{
					// With no serial ports this throws, and the catch also skips the baud
					// selection below.
					this.COB_com.SelectedIndex = 0;
				}

				// The stored baud must equal one of the designer strings ("4800" to "115200").
				// Otherwise nothing is selected, and the list falls back to the first entry, 4800.
				this.COB_baud.SelectedItem = ConfigManager.GPS_BAUD;
				if(this.COB_baud.SelectedIndex < 0)
				{
					this.COB_baud.SelectedIndex = 0;
				}
			}
			catch(Exception)
			{
			}

			// All three radio buttons sit directly on this control, so checking one unchecks the
			// others. COB_custom starts checked in the designer, so checking the device button
			// raises COB_custom_CheckedChanged, which saves usecustom as false and disables the
			// port controls. When usecustom is true, COB_custom is already checked, no event
			// fires, and the port controls keep their designer-enabled state.
			if(ConfigManager.usecustom)
			{
				this.COB_custom.Checked = true;
			}
			else
			{
				this.UseDeviceRadioButton.Checked = true;
			}

			// isinit must be cleared only after the combo boxes are filled, so that filling them
			// does not write back to ConfigManager. It must be cleared before the autostart call
			// below, so that later user picks are saved.
			isinit = false;
			if(ConfigManager.gpsautoconnect)
			{
				// Autostart reuses the start button handler with a null sender. That handler
				// enables the stop button itself.
				BTN_start_Click(null, EventArgs.Empty);
			}
			else
			{
				this.BTN_stop.Enabled = false;
			}
		}

		#region Startup all GPS/System things

		#region Translations
		public void LocalizeForm()
		{
			this.COB_custom.Text = ConfigManager.myLanguageManager.Translate("Use custom hardware settings");
			this.UseDeviceRadioButton.Text = ConfigManager.myLanguageManager.Translate("Use auto-detected device");
			this.RAB_emulator.Text = ConfigManager.myLanguageManager.Translate("Use NMEA logfile");
			this.CHB_lognmea.Text = ConfigManager.myLanguageManager.Translate("Log NMEA data to file");
			this.CHB_autostart.Text = ConfigManager.myLanguageManager.Translate("GPS autoconnect on start");
			this.LBL_altoff.Text = ConfigManager.myLanguageManager.Translate("Altitude offset")+" [m]";
		}
		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Device and connection events route through here, and each call adds one timestamped
		/// line.
		/// </summary>
		private void SetStatusText(string text)
		{
			// At times, the Designer function InitializeComponent
			// Sets enabled to true.  Catch it here and abort.
			if (this.Enabled == false)
			{
				return;
			}

			// Put the newest text at the top, and limit the length
			// to 50 entries.
			if(this.RawDataListBox.Items.Count > 50)
			{
				// Tracing the count: at 50 items nothing is removed and the insert makes 51. At
				// 51, the last (oldest) item is removed first, so the list stays at 51 from then
				// on.
				this.RawDataListBox.Items.RemoveAt(this.RawDataListBox.Items.Count-1);
			}
			// ToShortTimeString follows the current culture, so the prefix looks like "14:05" or
			// "2:05 PM".
			this.RawDataListBox.Items.Insert(0,DateTime.Now.ToShortTimeString() + ":" + text);
			
			this.RawDataListBox.Refresh();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components. Only a disposing call releases them.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			// This runs whether or not disposing is true. It cancels detection and disposes
			// Devices itself, not just this tab's resources.
			Devices.CancelDetection();
			Devices.Dispose();

			base.Dispose(disposing);
		}
		#endregion

		#region Eventhandlers

		#region GeoFrame Eventhandlers

		private void Devices_DeviceDetectionStarted(object sender, EventArgs e)
		{
			SetStatusText("Detecting GPS devices...");
		}

		private void Devices_DeviceFailure(object sender, 	GeoFramework.IO.DeviceEventArgs e)
		{
			// The message shows whatever text the device object's ToString returns.
			SetStatusText("Not Responding: " + e.Device.ToString());
		}

		private void Devices_DeviceDetectionExceptionOccurred(object sender, ExceptionEventArgs e)
		{
			// The full exception text, including its stack trace, goes into the list as a single
			// line.
			SetStatusText("Error: " + e.Exception.ToString());
		}

		private void Devices_DeviceDetectionCompleted(object sender, EventArgs e)
		{
			SetStatusText("Device detection completed.");
		}

		private void Devices_DeviceDetectionAttempted(object sender, GeoFramework.IO.DeviceEventArgs e)
		{
			SetStatusText("Detecting " + e.Device.ToString());
		}

		private void Devices_DeviceDetected(object sender, GeoFramework.IO.DeviceEventArgs e)
		{
			SetStatusText("Found Device: " + e.Device.ToString());
		}

		private void Interpreter_SentenceReceived(object sender, NmeaSentenceEventArgs e)
		{
		}

		private void Interpreter_Connecting(object sender, EventArgs e)
		{
			SetStatusText("Connecting GPS device...");
		}

		private void Interpreter_Connected(object sender, EventArgs e)
		{
			SetStatusText("GPS device connected!");
		}

		private void Interpreter_Disconnecting(object sender, EventArgs e)
		{
			SetStatusText("Disconnecting GPS device...");
		}

		private void Interpreter_Disconnected(object sender, EventArgs e)
		{
			SetStatusText("GPS device disconnected!");
		}
		#endregion

		/// <summary>
		/// Runs for user picks and for the constructor's selections, but ConfigManager sees only
		/// the user picks.
		/// </summary>
		private void COB_com_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the list sets the index to -1, hence the lower bound check.
			if(!this.isinit && COB_com.SelectedIndex >= 0)
			{
				ConfigManager.GPS_COM = (string)this.COB_com.SelectedItem;
			}
		}

		private void COB_baud_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!this.isinit && COB_baud.SelectedIndex >= 0)
			{
				ConfigManager.GPS_BAUD = (string)this.COB_baud.SelectedItem;
			}
		}

		/// <summary>
		/// Radio buttons raise CheckedChanged when they are unchecked too, so choosing either other
		/// source runs the else branch. There, usecustom is saved as false and the port controls
		/// are greyed out. The handler has no isinit check, so it also runs during construction.
		/// </summary>
		private void COB_custom_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.COB_custom.Checked)
			{
				ConfigManager.usecustom = true;
				this.LBL_comport.Enabled = true;
				this.COB_com.Enabled = true;
				this.COB_baud.Enabled = true;
			}
			else
			{
				ConfigManager.usecustom = false;
				this.LBL_comport.Enabled = false;
				this.COB_com.Enabled = false;
				this.COB_baud.Enabled = false;
			}
		}

		private void RAB_emulator_CheckedChanged(object sender, System.EventArgs e)
		{
			// Choosing replay stops any recording and blocks the log checkbox until another source
			// is chosen.
			if(this.RAB_emulator.Checked == true)
			{
				this.CHB_lognmea.Enabled = false;
				// Recording and replay are not combined; any active recording is stopped when
				// replay is selected.
				GPSinterface.Interpreter.StopRecording();

				if(!this.emulatorInfoShowed)
				{
					this.emulatorInfoShowed = true;
				}
			}
			else
			{
				this.CHB_lognmea.Enabled = true;
			}
		}

		/// <summary>
		/// Unchecking this box from code (cancel, failed file open, Stop) re-enters this handler
		/// through the else branch, so an unregistered user also sees the registration message
		/// then. The hint about memory is shown only once per tab instance.
		/// </summary>
		private void CHB_lognmea_CheckStateChanged(object sender, System.EventArgs e)
		{
			// if the user doesn't save a logfile, it makes no sense to keep logging, so untick the
			// 'log NMEA data' checkbox again!

			logfile = "";

			if(this.CHB_lognmea.Checked)
			{
				if(false == nmeaHint)
				{
					MessageBox.Show(ConfigManager.myLanguageManager.Translate("Please keep in mind, that using the NMEA log to file feature needs a lot of memory space. Please choose a memory card, if possible."),
						ConfigManager.myLanguageManager.Translate("Important hint!"), 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					nmeaHint = true;
				}

				// Only *.nmea names are offered, and replay opens the same extension.
				this.saveFileDialog1.Filter = "NMEA Log File (*.nmea)|*.nmea";

				// The dialog is modal, so the handler waits here until the user confirms or
				// cancels.
				if(DialogResult.OK == this.saveFileDialog1.ShowDialog())
				{
					logfile = this.saveFileDialog1.FileName;
					// While recording, the box stays disabled. It is unchecked and re-enabled only
					// by Stop or by a failed start.
					this.CHB_lognmea.Enabled = false;

					try
					{
						if(logfile.Length > 0)
						{
							// FileMode.Create overwrites an existing file of the same name.
							GPSinterface.Interpreter.StartRecording(new FileStream(logfile, FileMode.Create));
						}
					}
					catch(Exception)
					{
						MessageBox.Show(ConfigManager.myLanguageManager.Translate("Cannot log NMEA data to file <FILENAME>!").Replace("<FILENAME>", logfile), 
							ConfigManager.myLanguageManager.Translate("Error!"), 
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

						this.CHB_lognmea.Checked = false;
						this.CHB_lognmea.Enabled = true;
					}
				}
				else
				{
					// cancel clicked, so remove logfile filename
					logfile = "";
					// Unchecking here raises this handler again through the else branch, which
					// resets logfile a second time.
					this.CHB_lognmea.Checked = false;
				}
			}
			else
			{
				if(!ConfigManager.IsRegistered) // registered users are allowed to use this feature
				{
					MessageBox.Show(ConfigManager.myLanguageManager.Translate("The NMEA logging feature can be used in registered version only!"),
						ConfigManager.myLanguageManager.Translate("Unregistered version"), 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Saved immediately with no isinit check. The new setting takes effect the next time the
		/// tab is constructed.
		/// </summary>
		private void CHB_autostart_CheckStateChanged(object sender, System.EventArgs e)
		{
			ConfigManager.gpsautoconnect = this.CHB_autostart.Checked;
		}

		#endregion		

		#region Button events


		private void BTN_settings_Click(object sender, System.EventArgs e)
		{
			// The dialog is created once and reused, so its state persists between openings.
			if(this.gpd == null)
			{
				this.gpd = new gpsprecision_Dialog();
			}
			// Modal; the tab is blocked until the dialog closes.
			this.gpd.ShowDialog();
		}

		#endregion

		/// <summary>
		/// The constructor also calls this with a null sender when autostart is on. The catch
		/// swallows any exception, so controls locked before a throw stay locked with Stop enabled,
		/// and Stop is then the way back to idle.
		/// </summary>
		private void BTN_start_Click(object sender, System.EventArgs e)
		{
			try
			{
				// A second start while connected does nothing.
				if(GPSinterface.IsConnected)
				{
					// do nothing
				}
				else if(this.RAB_emulator.Checked == true)
				{
					// Replay accepts only *.nmea files, which matches the extension the log save
					// dialog offers.
					this.openFileDialog1.Filter = "NMEA Log Files (*.nmea)|*.nmea";
					if(DialogResult.OK == this.openFileDialog1.ShowDialog())
					{
						// Controls are locked only after a file is chosen. A cancelled dialog
						// leaves the tab unchanged.
						this.BTN_start.Enabled = false;
						this.BTN_stop.Enabled = true;

						this.COB_custom.Enabled = false;
						this.UseDeviceRadioButton.Enabled = false;

						// The chosen path goes straight to GPSinterface, and the tab does not
						// check the result.
						GPSinterface.StartLogfileParsing(this.openFileDialog1.FileName);
					}
				}
				else
				{
					// These are two separate ifs, not else-if. Only one runs because the radio
					// buttons are exclusive.
					if(this.UseDeviceRadioButton.Checked == true)
					{
						this.BTN_start.Enabled = false;
						this.BTN_stop.Enabled = true;

						this.COB_custom.Enabled = false;
						this.RAB_emulator.Enabled = false;

						// The return value is not checked. Progress and failures arrive only
						// through the Devices events subscribed in the constructor.
						GPSinterface.StartAutoDetected();
					}

					// Clicking Start while the custom option is selected and connected is skipped
					// by the IsConnected check above, not by this branch.
					if(this.COB_custom.Checked == true)
					{
						this.BTN_start.Enabled = false;
						this.BTN_stop.Enabled = true;

						this.UseDeviceRadioButton.Enabled = false;
						this.RAB_emulator.Enabled = false;
						this.COB_baud.Enabled = false;
						this.COB_com.Enabled = false;

						// int.Parse relies on the baud list holding only numeric strings. On
						// failure the controls are unlocked again and Stop is called, so the tab
						// returns to the idle state.
						if(GPSinterface.StartSerialPortParsing((string)this.COB_com.SelectedItem, int.Parse((string)this.COB_baud.SelectedItem)))
						{
							SetStatusText(ConfigManager.myLanguageManager.Translate("Serial device connected!"));
						}
						else
						{
							SetStatusText(ConfigManager.myLanguageManager.Translate("Cannot connect to serial device!"));
							// On failure the user sees both a status line and a modal message
							// before the controls are unlocked.
							MessageBox.Show(ConfigManager.myLanguageManager.Translate("Please verify that your GPS device is powered on. Some USB devices require USB-to-serial drivers before they will work with GPSmeter."), 
								ConfigManager.myLanguageManager.Translate("No GPS device found!"), 
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);

							this.BTN_start.Enabled = true;
							this.BTN_stop.Enabled = false;

							this.UseDeviceRadioButton.Enabled = true;
							this.RAB_emulator.Enabled = true;
							this.COB_baud.Enabled = true;
							this.COB_com.Enabled = true;

							GPSinterface.Stop();
						}
					}
				}//else
			}
			catch(Exception)
			{
			}
		}

		private void BTN_stop_Click(object sender, System.EventArgs e)
		{
			this.BTN_stop.Enabled = false;

			/* Cancel the detection execution. */
			if (Devices.IsDetectionInProgress)
			{ 
				Devices.CancelDetection();
			}

			GPSinterface.Stop();

			this.BTN_stop.Enabled = false;
			this.BTN_start.Enabled = true;

			// Re-enabling comes before unchecking. Unchecking raises CHB_lognmea_CheckStateChanged
			// through its else branch, which clears logfile.
			this.CHB_lognmea.Enabled = true;
			this.CHB_lognmea.Checked = false;

			this.RAB_emulator.Enabled = true;
			this.UseDeviceRadioButton.Enabled = true;
			// All three source choices become selectable again, whichever one the session used.
			this.COB_custom.Enabled = true;
			
			// Port and baud are re-enabled only in custom mode, matching
			// COB_custom_CheckedChanged.
			if(this.COB_custom.Checked == true)
			{
				this.COB_baud.Enabled = true;
				this.COB_com.Enabled = true;
			}
		}

		/// <summary>
		/// Runs on every keystroke, so each valid intermediate value is saved. For example, typing
		/// "120" stores 1, then 12, then 120. A leading sign parses, so "-5" stores -5, while a
		/// lone "-" turns the text red.
		/// </summary>
		private void TB_altoff_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Only whole metres parse. For example "12.5" or an empty box turns the text red,
				// and the last valid offset stays in ConfigManager.
				int offset = int.Parse(this.TB_altoff.Text.Trim());
				ConfigManager.AltitudeOffset = offset;
				// Black marks text that parsed and was saved. The catch below turns it red for
				// text that was rejected.
				this.TB_altoff.ForeColor = Color.Black;
			}
			catch(Exception)
			{
				this.TB_altoff.ForeColor = Color.Red;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.COB_custom = new System.Windows.Forms.RadioButton();
			this.RawDataListBox = new System.Windows.Forms.ListBox();
			this.UseDeviceRadioButton = new System.Windows.Forms.RadioButton();
			this.COB_com = new System.Windows.Forms.ComboBox();
			this.LBL_comport = new System.Windows.Forms.Label();
			this.COB_baud = new System.Windows.Forms.ComboBox();
			this.RAB_emulator = new System.Windows.Forms.RadioButton();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.panel2 = new System.Windows.Forms.Panel();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.PNL_left = new System.Windows.Forms.Panel();
			this.PNL_right = new System.Windows.Forms.Panel();
			this.PNL_bottom = new System.Windows.Forms.Panel();
			this.PNL_buttons = new System.Windows.Forms.Panel();
			this.TB_altoff = new System.Windows.Forms.TextBox();
			this.LBL_altoff = new System.Windows.Forms.Label();
			this.CHB_autostart = new System.Windows.Forms.CheckBox();
			this.CHB_lognmea = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.BTN_settings = new GPSmeter.Core.MyButton();
			this.BTN_stop = new GPSmeter.Core.MyButton();
			this.BTN_start = new GPSmeter.Core.MyButton();
			this.panel2.SuspendLayout();
			this.PNL_buttons.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// COB_custom
			// 
			this.COB_custom.Checked = true;
			this.COB_custom.Dock = System.Windows.Forms.DockStyle.Top;
			this.COB_custom.ForeColor = System.Drawing.Color.Black;
			this.COB_custom.Location = new System.Drawing.Point(2, 40);
			this.COB_custom.Name = "COB_custom";
			this.COB_custom.Size = new System.Drawing.Size(236, 20);
			this.COB_custom.TabIndex = 20;
			this.COB_custom.TabStop = false;
			this.COB_custom.Text = "Use custom hardware settings";
			this.COB_custom.CheckedChanged += new System.EventHandler(this.COB_custom_CheckedChanged);
			// 
			// RawDataListBox
			// 
			this.RawDataListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RawDataListBox.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
			this.RawDataListBox.ForeColor = System.Drawing.Color.Black;
			this.RawDataListBox.Location = new System.Drawing.Point(2, 180);
			this.RawDataListBox.Name = "RawDataListBox";
			this.RawDataListBox.Size = new System.Drawing.Size(236, 145);
			this.RawDataListBox.TabIndex = 19;
			// 
			// UseDeviceRadioButton
			// 
			this.UseDeviceRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.UseDeviceRadioButton.ForeColor = System.Drawing.Color.Black;
			this.UseDeviceRadioButton.Location = new System.Drawing.Point(2, 20);
			this.UseDeviceRadioButton.Name = "UseDeviceRadioButton";
			this.UseDeviceRadioButton.Size = new System.Drawing.Size(236, 20);
			this.UseDeviceRadioButton.TabIndex = 14;
			this.UseDeviceRadioButton.TabStop = false;
			this.UseDeviceRadioButton.Text = "Use auto-detected device:";
			// 
			// COB_com
			// 
			this.COB_com.Location = new System.Drawing.Point(94, 0);
			this.COB_com.Name = "COB_com";
			this.COB_com.Size = new System.Drawing.Size(70, 22);
			this.COB_com.TabIndex = 21;
			this.COB_com.SelectedIndexChanged += new System.EventHandler(this.COB_com_SelectedIndexChanged);
			// 
			// LBL_comport
			// 
			this.LBL_comport.ForeColor = System.Drawing.Color.Black;
			this.LBL_comport.Location = new System.Drawing.Point(9, 3);
			this.LBL_comport.Name = "LBL_comport";
			this.LBL_comport.Size = new System.Drawing.Size(81, 22);
			this.LBL_comport.Text = "COM/Baud:";
			this.LBL_comport.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// COB_baud
			// 
			this.COB_baud.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.COB_baud.Items.Add("4800");
			this.COB_baud.Items.Add("9600");
			this.COB_baud.Items.Add("14400");
			this.COB_baud.Items.Add("19200");
			this.COB_baud.Items.Add("22800");
			this.COB_baud.Items.Add("38400");
			this.COB_baud.Items.Add("57600");
			this.COB_baud.Items.Add("115200");
			this.COB_baud.Location = new System.Drawing.Point(165, 0);
			this.COB_baud.Name = "COB_baud";
			this.COB_baud.Size = new System.Drawing.Size(71, 22);
			this.COB_baud.TabIndex = 28;
			this.COB_baud.SelectedIndexChanged += new System.EventHandler(this.COB_baud_SelectedIndexChanged);
			// 
			// RAB_emulator
			// 
			this.RAB_emulator.Dock = System.Windows.Forms.DockStyle.Top;
			this.RAB_emulator.ForeColor = System.Drawing.Color.Black;
			this.RAB_emulator.Location = new System.Drawing.Point(2, 0);
			this.RAB_emulator.Name = "RAB_emulator";
			this.RAB_emulator.Size = new System.Drawing.Size(236, 20);
			this.RAB_emulator.TabIndex = 34;
			this.RAB_emulator.TabStop = false;
			this.RAB_emulator.Text = "Use NMEA logfile";
			this.RAB_emulator.CheckedChanged += new System.EventHandler(this.RAB_emulator_CheckedChanged);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.panel2.Controls.Add(this.COB_baud);
			this.panel2.Controls.Add(this.LBL_comport);
			this.panel2.Controls.Add(this.COB_com);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(2, 60);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(236, 23);
			// 
			// PNL_left
			// 
			this.PNL_left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.PNL_left.Dock = System.Windows.Forms.DockStyle.Left;
			this.PNL_left.Location = new System.Drawing.Point(0, 0);
			this.PNL_left.Name = "PNL_left";
			this.PNL_left.Size = new System.Drawing.Size(2, 336);
			// 
			// PNL_right
			// 
			this.PNL_right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.PNL_right.Dock = System.Windows.Forms.DockStyle.Right;
			this.PNL_right.Location = new System.Drawing.Point(238, 0);
			this.PNL_right.Name = "PNL_right";
			this.PNL_right.Size = new System.Drawing.Size(2, 336);
			// 
			// PNL_bottom
			// 
			this.PNL_bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.PNL_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PNL_bottom.Location = new System.Drawing.Point(2, 334);
			this.PNL_bottom.Name = "PNL_bottom";
			this.PNL_bottom.Size = new System.Drawing.Size(236, 2);
			// 
			// PNL_buttons
			// 
			this.PNL_buttons.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.PNL_buttons.Controls.Add(this.TB_altoff);
			this.PNL_buttons.Controls.Add(this.LBL_altoff);
			this.PNL_buttons.Controls.Add(this.CHB_autostart);
			this.PNL_buttons.Controls.Add(this.CHB_lognmea);
			this.PNL_buttons.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_buttons.Location = new System.Drawing.Point(2, 115);
			this.PNL_buttons.Name = "PNL_buttons";
			this.PNL_buttons.Size = new System.Drawing.Size(236, 65);
			// 
			// TB_altoff
			// 
			this.TB_altoff.ForeColor = System.Drawing.Color.Black;
			this.TB_altoff.Location = new System.Drawing.Point(0, 41);
			this.TB_altoff.Name = "TB_altoff";
			this.TB_altoff.Size = new System.Drawing.Size(66, 21);
			this.TB_altoff.TabIndex = 46;
			this.TB_altoff.TextChanged += new System.EventHandler(this.TB_altoff_TextChanged);
			// 
			// LBL_altoff
			// 
			this.LBL_altoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LBL_altoff.ForeColor = System.Drawing.Color.Black;
			this.LBL_altoff.Location = new System.Drawing.Point(69, 43);
			this.LBL_altoff.Name = "LBL_altoff";
			this.LBL_altoff.Size = new System.Drawing.Size(164, 21);
			this.LBL_altoff.Text = "Altitude offset [m]";
			// 
			// CHB_autostart
			// 
			this.CHB_autostart.Dock = System.Windows.Forms.DockStyle.Top;
			this.CHB_autostart.ForeColor = System.Drawing.Color.Black;
			this.CHB_autostart.Location = new System.Drawing.Point(0, 20);
			this.CHB_autostart.Name = "CHB_autostart";
			this.CHB_autostart.Size = new System.Drawing.Size(236, 20);
			this.CHB_autostart.TabIndex = 19;
			this.CHB_autostart.Text = "autostart";
			this.CHB_autostart.CheckStateChanged += new System.EventHandler(this.CHB_autostart_CheckStateChanged);
			// 
			// CHB_lognmea
			// 
			this.CHB_lognmea.Dock = System.Windows.Forms.DockStyle.Top;
			this.CHB_lognmea.ForeColor = System.Drawing.Color.Black;
			this.CHB_lognmea.Location = new System.Drawing.Point(0, 0);
			this.CHB_lognmea.Name = "CHB_lognmea";
			this.CHB_lognmea.Size = new System.Drawing.Size(236, 20);
			this.CHB_lognmea.TabIndex = 43;
			this.CHB_lognmea.Text = "Log GPS NMEA data to file";
			this.CHB_lognmea.CheckStateChanged += new System.EventHandler(this.CHB_lognmea_CheckStateChanged);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.panel1.Controls.Add(this.BTN_settings);
			this.panel1.Controls.Add(this.BTN_stop);
			this.panel1.Controls.Add(this.BTN_start);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(2, 83);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(236, 32);
			// 
			// BTN_settings
			// 
			this.BTN_settings.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_settings.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_settings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BTN_settings.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_settings.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_settings.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_settings.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_settings.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_settings.Location = new System.Drawing.Point(203, 0);
			this.BTN_settings.Name = "BTN_settings";
			this.BTN_settings.Size = new System.Drawing.Size(32, 32);
			this.BTN_settings.TabIndex = 21;
			this.BTN_settings.Click += new System.EventHandler(this.BTN_settings_Click);
			// 
			// BTN_stop
			// 
			this.BTN_stop.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_stop.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_stop.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_stop.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_stop.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_stop.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_stop.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_stop.Location = new System.Drawing.Point(35, 0);
			this.BTN_stop.Name = "BTN_stop";
			this.BTN_stop.Size = new System.Drawing.Size(32, 32);
			this.BTN_stop.TabIndex = 20;
			this.BTN_stop.Click += new System.EventHandler(this.BTN_stop_Click);
			// 
			// BTN_start
			// 
			this.BTN_start.ActiveBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_start.ActiveBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_start.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_start.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_start.DisabledBackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_start.DisabledBorderColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.BTN_start.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BTN_start.Location = new System.Drawing.Point(0, 0);
			this.BTN_start.Name = "BTN_start";
			this.BTN_start.Size = new System.Drawing.Size(32, 32);
			this.BTN_start.TabIndex = 19;
			this.BTN_start.Click += new System.EventHandler(this.BTN_start_Click);
			// 
			// Device_TAB
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(0, 336);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
			this.Controls.Add(this.RawDataListBox);
			this.Controls.Add(this.PNL_buttons);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.PNL_bottom);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.COB_custom);
			this.Controls.Add(this.UseDeviceRadioButton);
			this.Controls.Add(this.RAB_emulator);
			this.Controls.Add(this.PNL_left);
			this.Controls.Add(this.PNL_right);
			this.Name = "Device_TAB";
			this.Size = new System.Drawing.Size(240, 336);
			this.panel2.ResumeLayout(false);
			this.PNL_buttons.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
