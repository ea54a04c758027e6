/*
 * Periodically posts the device's GPS position to a remote tracker endpoint as form-encoded data,
 * or posts an online-only status when there is no 3D fix. A one-second timer counts down the
 * chosen interval. When the countdown reaches zero, the tick checks for a non-loopback IP address
 * and hands a prepared request body to a background thread. The uploadData builder is state shared
 * between the UI thread and that worker: a non-null value means an upload is pending or running,
 * and the worker clears it when it finishes. Unchecking the checkbox, calling StopTracker or
 * disposing the control sends a logout request synchronously on the calling thread. The traffic
 * counters are static, so they accumulate across all instances of the tab.
 */
namespace GPSmeter.Tabs {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Data;
    using System.Net;
    using System.IO;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Tab that uploads the current position to the cytenix|TRACKER service.
    /// </summary>
    public class cytenixTracker_TAB : System.Windows.Forms.UserControl {
        #region Members

        #region Private

        // Uri where to send update data to 
        private string uploadURL = "http://www.cytenix.net/tracker/control/update.php";

        // Datetime for the last upload
        private DateTime lastUploadDatetime = new DateTime(1977, 07, 27);

        // UploadStates
        public enum UploadStates { none, done, failed };

        // Upload state of last upload
        private UploadStates lastUploadState = UploadStates.none;

        // Update every X seconds
        private int counter = 5;

        // Traffic counter
        private static int trafficIN = 0;

        // Traffic counter
        private static int trafficOUT = 0;

        // Upload thread object
        private Thread uploadThread = null;

        // Currently uploading?
        private bool uploading = false;

        // Upload data
        private StringBuilder uploadData = null;

        /// <summary>
        /// Toggling this starts or stops tracking through checkBox1_CheckStateChanged, which is
        /// where the timer gets enabled once the user confirms.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBox1;
        /// <summary>
        /// Holds the two ID text boxes. It is disabled while tracking runs, so the IDs sent with
        /// each upload stay fixed for the session.
        /// </summary>
        private OpenNETCF.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox TB_tid;
        private System.Windows.Forms.TextBox TB_quid;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Ticks every 1000 ms, and each tick takes one off counter while no upload is running, so
        /// counter is measured in seconds.
        /// </summary>
        private System.Windows.Forms.Timer myTimer;
        private System.Windows.Forms.Label LBL_traffic;
        private System.Windows.Forms.Label LBL_status;
        private System.Windows.Forms.Label LBL_laststate;
        private System.Windows.Forms.Label LBL_lastdoneDT;
        private System.Windows.Forms.Label LBL_trafficValue;
        private System.Windows.Forms.Label LBL_infoheader;
        /// <summary>
        /// Item index 0 to 3 maps to 5, 10, 15 and 30 seconds in UpdateInterval. Localize rebuilds
        /// the items in that same order.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label LBL_updateinterval;
        private System.ComponentModel.IContainer components;

        #endregion Private

        #endregion Members

	
        #region Constructor/Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public cytenixTracker_TAB() {
            // Must run first, because the next lines write into TB_quid and TB_tid and Localize
            // fills comboBox1.
            InitializeComponent();

            // Load last configuration
            this.TB_quid.Text = ConfigManager.quid;
            // Setting Text raises TextChanged when the value differs, and that handler writes the
            // trimmed value back into ConfigManager.
            this.TB_tid.Text = ConfigManager.tid;

            // On this first call nothing is selected yet, so Localize ends up selecting index 0,
            // the 5-second option.
            Localize();

            // Disposal triggers a logout, but Logout only posts if the timer is still enabled at
            // that point.
            this.Disposed += new EventHandler(cytenixTracker_TAB_Disposed);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Constructor/Destructor

        #region Disposed
        private void cytenixTracker_TAB_Disposed(object sender, EventArgs e) {
            // Send last "offline" information
            Logout();
        }
        #endregion Disposed

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new OpenNETCF.Windows.Forms.GroupBox();
            this.TB_tid = new System.Windows.Forms.TextBox();
            this.TB_quid = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.myTimer = new System.Windows.Forms.Timer();
            this.LBL_traffic = new System.Windows.Forms.Label();
            this.LBL_status = new System.Windows.Forms.Label();
            this.LBL_laststate = new System.Windows.Forms.Label();
            this.LBL_lastdoneDT = new System.Windows.Forms.Label();
            this.LBL_trafficValue = new System.Windows.Forms.Label();
            this.LBL_infoheader = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.LBL_updateinterval = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // checkBox1
            //
            this.checkBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBox1.Location = new System.Drawing.Point(3, 77);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(230, 20);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "Enable cytenix|TRACKER";
            this.checkBox1.CheckStateChanged += new System.EventHandler(this.checkBox1_CheckStateChanged);
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(150)), ((System.Byte)(0)), ((System.Byte)(150)));
            this.groupBox1.Controls.Add(this.TB_tid);
            this.groupBox1.Controls.Add(this.TB_quid);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(3, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(230, 52);
            //
            // TB_tid
            //
            this.TB_tid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_tid.Location = new System.Drawing.Point(70, 27);
            this.TB_tid.Name = "TB_tid";
            this.TB_tid.Size = new System.Drawing.Size(156, 21);
            this.TB_tid.TabIndex = 4;
            this.TB_tid.TextChanged += new System.EventHandler(this.TB_tid_TextChanged);
            //
            // TB_quid
            //
            this.TB_quid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_quid.Location = new System.Drawing.Point(70, 4);
            this.TB_quid.Name = "TB_quid";
            this.TB_quid.Size = new System.Drawing.Size(156, 21);
            this.TB_quid.TabIndex = 3;
            this.TB_quid.TextChanged += new System.EventHandler(this.TB_quid_TextChanged);
            //
            // label2
            //
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(2, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 21);
            this.label2.Text = "tracker ID:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // label1
            //
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(2, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 21);
            this.label1.Text = "cytenix ID:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // myTimer
            //
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            //
            // LBL_traffic
            //
            this.LBL_traffic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_traffic.Location = new System.Drawing.Point(3, 183);
            this.LBL_traffic.Name = "LBL_traffic";
            this.LBL_traffic.Size = new System.Drawing.Size(230, 20);
            this.LBL_traffic.Text = "-";
            //
            // LBL_status
            //
            this.LBL_status.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_status.Location = new System.Drawing.Point(3, 123);
            this.LBL_status.Name = "LBL_status";
            this.LBL_status.Size = new System.Drawing.Size(230, 20);
            this.LBL_status.Text = "-";
            //
            // LBL_laststate
            //
            this.LBL_laststate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_laststate.Location = new System.Drawing.Point(3, 143);
            this.LBL_laststate.Name = "LBL_laststate";
            this.LBL_laststate.Size = new System.Drawing.Size(230, 20);
            this.LBL_laststate.Text = "-";
            //
            // LBL_lastdoneDT
            //
            this.LBL_lastdoneDT.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_lastdoneDT.Location = new System.Drawing.Point(3, 163);
            this.LBL_lastdoneDT.Name = "LBL_lastdoneDT";
            this.LBL_lastdoneDT.Size = new System.Drawing.Size(230, 20);
            this.LBL_lastdoneDT.Text = "-";
            //
            // LBL_trafficValue
            //
            this.LBL_trafficValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_trafficValue.Location = new System.Drawing.Point(3, 203);
            this.LBL_trafficValue.Name = "LBL_trafficValue";
            this.LBL_trafficValue.Size = new System.Drawing.Size(230, 20);
            this.LBL_trafficValue.Text = "-";
            //
            // LBL_infoheader
            //
            this.LBL_infoheader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_infoheader.Location = new System.Drawing.Point(3, 3);
            this.LBL_infoheader.Name = "LBL_infoheader";
            this.LBL_infoheader.Size = new System.Drawing.Size(230, 20);
            this.LBL_infoheader.Text = "Information at http://www.cytenix.net";
            this.LBL_infoheader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // comboBox1
            //
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox1.Location = new System.Drawing.Point(102, 98);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(127, 22);
            this.comboBox1.TabIndex = 7;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            //
            // LBL_updateinterval
            //
            this.LBL_updateinterval.Location = new System.Drawing.Point(3, 100);
            this.LBL_updateinterval.Name = "LBL_updateinterval";
            this.LBL_updateinterval.Size = new System.Drawing.Size(93, 20);
            this.LBL_updateinterval.Text = "Updateinterval:";
            this.LBL_updateinterval.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // cytenixTracker_TAB
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(222)), ((System.Byte)(222)));
            this.Controls.Add(this.LBL_updateinterval);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.LBL_infoheader);
            this.Controls.Add(this.LBL_trafficValue);
            this.Controls.Add(this.LBL_lastdoneDT);
            this.Controls.Add(this.LBL_laststate);
            this.Controls.Add(this.LBL_status);
            this.Controls.Add(this.LBL_traffic);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.checkBox1);
            this.Name = "cytenixTracker_TAB";
            this.Size = new System.Drawing.Size(236, 234);
            this.EnabledChanged += new System.EventHandler(this.cytenixTracker_TAB_EnabledChanged);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        #region Localize
        // localize tab
        private void Localize() {
            // fill upload interval combo box, keeping the interval chosen
            int interval = this.comboBox1.SelectedIndex;
            // Clearing the items resets the selection, which is why the previous index is captured
            // first and restored below.
            this.comboBox1.Items.Clear();
            // One translated template is reused with the number substituted in. The order of these
            // four adds must match the index mapping in UpdateInterval.
            this.comboBox1.Items.Add(ConfigManager.myLanguageManager.Translate("every <X> seconds").Replace("<X>", "5"));
            this.comboBox1.Items.Add(ConfigManager.myLanguageManager.Translate("every <X> seconds").Replace("<X>", "10"));
            this.comboBox1.Items.Add(ConfigManager.myLanguageManager.Translate("every <X> seconds").Replace("<X>", "15"));
            this.comboBox1.Items.Add(ConfigManager.myLanguageManager.Translate("every <X> seconds").Replace("<X>", "30"));
            // Math.Max turns -1 (nothing selected) into 0. Assigning the index raises
            // SelectedIndexChanged, which restarts counter at the interval.
            this.comboBox1.SelectedIndex = Math.Max(interval, 0);
            // localize header
            this.LBL_infoheader.Text = ConfigManager.myLanguageManager.Translate("Information at <X>").Replace("<X>", "http://www.cytenix.net");
            this.checkBox1.Text = ConfigManager.myLanguageManager.Translate("cytenix|TRACKER enabled");
        }

        // localize if tab is changed in settings [newly created tabs uses "old" language settings otherwise]
        private void cytenixTracker_TAB_EnabledChanged(object sender, EventArgs e) {
            // Rebuilds every translated text whenever the control's Enabled state flips, picking
            // up the current language.
            Localize();
        }
        #endregion Localize

        #region Traffic
        // get set incoming traffic
        public static int TrafficIN {
            get {
                // The backing field is static and shared by every tab instance. UploadThread adds
                // to it directly from the worker thread.
                return cytenixTracker_TAB.trafficIN;
            }
            set {
                cytenixTracker_TAB.trafficIN = value;
            }
        }

        // get set outgoing traffic
        public static int TrafficOUT {
            get {
                return cytenixTracker_TAB.trafficOUT;
            }
            set {
                cytenixTracker_TAB.trafficOUT = value;
            }
        }

        // get traffic [in+out]
        public static int Traffic {
            get {
                // Sum of response characters received and request bytes sent, e.g. 250 out plus 1
                // in gives 251.
                return cytenixTracker_TAB.TrafficIN + cytenixTracker_TAB.TrafficOUT;
            }
        }
        #endregion Traffic

        #region IsConnected((server, location))

        // is connected to the internet
        public static bool IsConnected() {
            // Starts as false, so any exception, such as a DNS failure or an empty address list,
            // reports not connected.
            bool ipok = false;
            try {
                //Get the machine name using System.Net.Dns
                string strHostName;
                strHostName = Dns.GetHostName();
                IPHostEntry oIPHost = Dns.GetHostEntry(strHostName);
                // Only the first address in the list is inspected. If it equals the loopback
                // string, the device counts as offline.
                string strAddress = oIPHost.AddressList[0].ToString();
                // Is there a valid IP address other than the loopback device?
                if (strAddress.CompareTo(IPAddress.Loopback.ToString()) != 0) {
                    ipok = true;
                }
            } catch (Exception) {
                // error or not connected
            }
            return ipok;
        }
        #endregion IsConnected((server, location))

        #region Upload

        // get last upload state
        public UploadStates LastUploadState {
            get {
                return this.lastUploadState;
            }
        }

        // get last upload datetime
        public DateTime LastUploadDatetime {
            get {
                return this.lastUploadDatetime;
            }
        }
        public bool Uploading {
            get {
                return this.uploading;
            }
        }

        // upload Thread ;)
        private void UploadThread() {
            // A null value means there is nothing to send. UpdatePosition, UpdateOnlinestatus and
            // Logout each fill uploadData before starting or calling this.
            if (uploadData != null) {
                // The timer tick reads this flag to show "Uploading..." and to hold the countdown
                // still.
                this.uploading = true;
                try {
                    // store data
                    var data = new ASCIIEncoding().GetBytes(this.uploadData.ToString());

                    // set connection
                    var Web_Req = (HttpWebRequest)WebRequest.Create(this.uploadURL);
                    Web_Req.Method = "POST";
                    Web_Req.ContentType = "application/x-www-form-urlencoded";
                    // The length must equal the ASCII byte count written to the request stream
                    // below.
                    Web_Req.ContentLength = data.Length;

                    // start upload
                    var newStream = Web_Req.GetRequestStream();
                    newStream.Write(data, 0, data.Length);
                    // update traffic
                    cytenixTracker_TAB.trafficOUT += data.Length;
                    newStream.Close();

                    // get response
                    var Web_Resp = Web_Req.GetResponse();
                    var s = Web_Resp.GetResponseStream();
                    var sr = new System.IO.StreamReader(s);
                    // The whole response body is read, and its character count is what gets added
                    // to trafficIN.
                    var response = sr.ReadToEnd();
                    // update traffic
                    cytenixTracker_TAB.trafficIN += response.Length;
                    sr.Close();
                    s.Close();
                    Web_Resp.Close();
                    newStream.Close();

                    // check server response
                    if (response.Trim().Equals("1")) {
                        // status: done
                        this.lastUploadState = UploadStates.done;
                        // Only a body of exactly "1" after trimming counts as success and advances
                        // the time. A failure leaves the previously shown time in place.
                        this.lastUploadDatetime = DateTime.Now;
                    } else {
                        // status failed
                        this.lastUploadState = UploadStates.failed;
                    }


                } catch (Exception) {
                    // exception during upload
                    this.lastUploadState = UploadStates.failed;
                }
                // clear upload data
                this.uploadData = null;
                // uploadData is cleared before the flag drops, on both the success and the
                // exception path, so a later tick can queue a new upload.
                this.uploading = false;
            }
        }
        // upload tracking position
        private void UpdatePosition(double lat, double lon, double alt, double spd, double dir) {
            // The null check turns this into a no-op while a previous upload is still pending or
            // running; the tick then just restarts its countdown.
            if (this.uploadData == null && this.TB_tid.Text.Trim() != null) {
                // Resets the target, because Logout may have switched uploadURL to the logout
                // endpoint.
                this.uploadURL = "http://www.cytenix.net/tracker/control/update.php";

                // prepare upload
                this.uploadData = new StringBuilder();
                this.uploadData.Append("quid=" + this.TB_quid.Text.Trim());
                this.uploadData.Append("&tid=" + this.TB_tid.Text.Trim());
                // Latitude and longitude are passed unrounded, while altitude, speed and direction
                // are rounded first, e.g. a speed of 12.6 m/s is formatted from 13.
                this.uploadData.Append("&lat=" + Functions.PrepareForSave(lat));
                this.uploadData.Append("&lon=" + Functions.PrepareForSave(lon));
                this.uploadData.Append("&alt=" + Functions.PrepareForSave(Math.Round(alt)));
                this.uploadData.Append("&spd=" + Functions.PrepareForSave(Math.Round(spd)));
                this.uploadData.Append("&dir=" + Functions.PrepareForSave(Math.Round(dir)));

                // start upload thread
                this.uploadThread = new Thread(new ThreadStart(UploadThread));
                // A background thread does not keep the process alive at exit, and the lower
                // priority yields to the UI thread.
                this.uploadThread.IsBackground = true;
                this.uploadThread.Priority = ThreadPriority.BelowNormal;
                this.uploadThread.Start();
            }
        }

        // upload online status without lat/lon ;)
        private void UpdateOnlinestatus() {
            // Uses the same gating as UpdatePosition, but the body carries only the two IDs, with
            // no coordinates.
            if (this.uploadData == null && this.TB_tid.Text.Trim() != null) {
                this.uploadURL = "http://www.cytenix.net/tracker/control/update.php";

                // prepare upload
                this.uploadData = new StringBuilder();
                this.uploadData.Append("quid=" + this.TB_quid.Text.Trim());
                this.uploadData.Append("&tid=" + this.TB_tid.Text.Trim());

                // start upload thread
                this.uploadThread = new Thread(new ThreadStart(UploadThread));
                this.uploadThread.IsBackground = true;
                this.uploadThread.Priority = ThreadPriority.BelowNormal;
                this.uploadThread.Start();
            }
        }

        // send offline status (logout) synchronously
        private void Logout() {
            // If an upload is pending, its worker is aborted and joined before uploadData and
            // uploadURL are overwritten below. Any exception from Abort or Join is swallowed.
            if (this.uploadData != null) {
                // abort uploading thread
                try {
                    this.uploadThread.Abort();
                    this.uploadThread.Join();
                } catch (Exception) {
                    // must be started first
                }
            }
            // Posts only while tracking is active. The checkbox handler turns the timer off only
            // after this returns.
            if (this.myTimer.Enabled && this.TB_tid.Text.Trim() != null) {
                this.uploadURL = "http://www.cytenix.net/tracker/control/logout.php";

                // prepare upload
                this.uploadData = new StringBuilder();
                this.uploadData.Append("quid=" + this.TB_quid.Text.Trim());
                this.uploadData.Append("&tid=" + this.TB_tid.Text.Trim());

                // Called directly rather than on a thread, so the caller blocks until the response
                // arrives or fails. The result updates lastUploadState like any other upload.
                UploadThread();
            }
        }

        // convert combobox state to upload interval time in seconds
        private int UpdateInterval {
            get {
                if (this.comboBox1.SelectedIndex == 0) {
                    return 5;
                }
                if (this.comboBox1.SelectedIndex == 1) {
                    return 10;
                }
                if (this.comboBox1.SelectedIndex == 2) {
                    return 15;
                }
                if (this.comboBox1.SelectedIndex == 3) {
                    return 30;
                }
                // Any other index, including -1 when nothing is selected, falls back to 5 seconds.
                return 5;
            }
        }

        // upload if timer has to
        private void myTimer_Tick(object sender, EventArgs e) {
            // Any failure here, for example while reading GPS values or translating, silently
            // skips the rest of the tick.
            try {
                // show upload state
                if (this.Uploading) {
                    this.LBL_status.Text = "Uploading...";
                } else {
                    this.LBL_status.Text = ConfigManager.myLanguageManager.Translate("Next upload in <X> seconds").Replace("<X>", "" + counter) + "...";
                    // The countdown only moves while no upload is running. With an interval of 5,
                    // the ticks show 5, 4, 3, 2 and 1, and counter reaches 0 on the fifth tick,
                    // which triggers the upload.
                    counter--;
                }
                // need to upload?
                if (counter == 0) {
                    // device connected to internet?
                    if (IsConnected()) {
                        // 3d fix?
                        if (DorsaVia.GPS.GPSinterface.GotFix3D) {
                            // upload position
                            UpdatePosition(DorsaVia.GPS.GPSinterface.CurrentPosition3D.Latitude.DecimalDegrees,
                                                DorsaVia.GPS.GPSinterface.CurrentPosition3D.Longitude.DecimalDegrees,
                                                DorsaVia.GPS.GPSinterface.CurrentPosition3D.Altitude.ToMeters().Value,
                                                DorsaVia.GPS.GPSinterface.CurrentSpeed.ToMetersPerSecond().Value,
                                                DorsaVia.GPS.GPSinterface.CurrentBearing);

                        } else {
                            // send online without latitude, longitude
                            this.LBL_status.Text = ConfigManager.myLanguageManager.Translate("No GPS fix");
                            // Sends only the IDs, so the service still receives an update without
                            // a position.
                            UpdateOnlinestatus();

                        }
                    } else {
                        // device is not connected to the internet
                        this.LBL_status.Text = ConfigManager.myLanguageManager.Translate("No internet connection available!");

                    }
                    // The countdown restarts in every case: an upload was queued, was skipped
                    // because one was pending, or no connection was found.
                    counter = this.UpdateInterval;
                    // show traffic, but only every upload to save cpu usage
                    this.LBL_traffic.Text = "Traffic IN/OUT:ALL (byte):";
                    // For example, 250 bytes sent and 1 character received shows "1/250:251".
                    this.LBL_trafficValue.Text = "" + cytenixTracker_TAB.TrafficIN + "/" + cytenixTracker_TAB.TrafficOUT + ":" + cytenixTracker_TAB.Traffic;
                }
                // show last upload state
                this.LBL_laststate.Text = "Last upload state: " + this.LastUploadState.ToString();
                // The year check matches the initial value of lastUploadDatetime, which only a
                // successful upload replaces, so this separates "never succeeded" from a real
                // time.
                if (this.LastUploadDatetime.Year != 1977) {
                    this.LBL_lastdoneDT.Text = "Last upload: " + this.LastUploadDatetime.ToLongTimeString();
                } else {
                    this.LBL_lastdoneDT.Text = "Last upload done: -";
                }


            } catch (Exception) {
                // ignore errors during display update
            }
        }
        #endregion Upload

        #region EventHandlers

        // state of the "enable cytenix|TRACKER" checkbox changed
        private void checkBox1_CheckStateChanged(object sender, EventArgs e) {
            // state checked?
            if (this.checkBox1.Checked) {
                // data entered by user?
                if (ConfigManager.quid.Trim().Length == 0
                    || ConfigManager.tid.Trim().Length == 0) {
                    // show message that user has to enter quid, tid
                    MessageBox.Show(ConfigManager.myLanguageManager.Translate("You need to enter your cytenix|TRACKER data!"),
                            ConfigManager.myLanguageManager.Translate("Data missing!"), MessageBoxButtons.OK, MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1);
                    // cancel checking
                    this.checkBox1.Checked = false;
                } else {

                    // ask user to confirm possible costs
                    DialogResult result = MessageBox.Show(ConfigManager.myLanguageManager.Translate("cytenix|TRACKER service may cause additional costs since data is transfered via internet! Do you want to continue?"),
                    ConfigManager.myLanguageManager.Translate("Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2);
                    // On confirmation, counter restarts at the chosen interval, the timer starts
                    // and the ID boxes are locked.
                    if (result == DialogResult.Yes) {
                        counter = this.UpdateInterval;
                        this.myTimer.Enabled = true;
                        this.groupBox1.Enabled = false;
                    } else {
                        // Unchecking re-enters this handler. Since the timer is not enabled, no
                        // logout is sent and the labels are simply cleared.
                        checkBox1.Checked = false;
                    }
                }
            } else {
                // state unchecked
                // send last packet
                if (this.myTimer.Enabled) {
                    // Logout runs before the timer is disabled, because Logout itself checks
                    // myTimer.Enabled.
                    Logout();
                }

                // and disable Timer
                this.myTimer.Enabled = false;
                // and enable tid/quid textboxes
                this.groupBox1.Enabled = true;
                // clear debug stuff
                this.LBL_status.Text = "";
                this.LBL_traffic.Text = "";
                this.LBL_laststate.Text = "";
                this.LBL_lastdoneDT.Text = "";
                this.LBL_trafficValue.Text = "";
            }
        }

        // quid changed
        private void TB_quid_TextChanged(object sender, EventArgs e) {
            // Keeps ConfigManager in step on every edit. The enable check validates against
            // ConfigManager, not against the text boxes.
            ConfigManager.quid = this.TB_quid.Text.Trim();
        }
        // tid changed
        private void TB_tid_TextChanged(object sender, EventArgs e) {
            ConfigManager.tid = this.TB_tid.Text.Trim();
        }

        // updateinterval changed
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            // Changing the interval restarts the countdown at once at the new value.
            this.counter = this.UpdateInterval;
        }
        #endregion EventHandlers

        #region Methods
        /// <summary>
        /// Sends a logout only while tracking runs. It leaves the timer and the checkbox state as
        /// they are.
        /// </summary>
        public void StopTracker() {
            // tracker uploading coords ( = paid online) check and send offline message if enabled
            if (this.myTimer.Enabled) {
                Logout();
            }
        }
        #endregion Methods
    }
}
