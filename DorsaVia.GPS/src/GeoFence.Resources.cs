/*
 * Periodically reports the GPS position to a tracking service over HTTP from background threads.
 * Start launches Runner once QUID and TID are set. Runner counts down one second at a time,
 * pausing while an upload runs. At zero it calls UpdatePosition if a 2D fix exists, or
 * UpdateOnlinestatus if not. Both fill the shared uploadData buffer and start UploadThread, which
 * posts it, records the outcome and traffic, and clears the buffer; a non-null buffer blocks any
 * new upload. After Stop, Logout sends a final request on the runner thread.
 */
using System;
using System.Text;
using System.Threading;
using DorsaVia;

namespace DorsaVia.GPS
{
    public class qxTracker
    {

        private Thread uploadThread;

        public string QUID
        {
            get { return quid; }
            set { quid = value; }
        }
        private string quid = null;

        public string TID
        {
            get { return tid; }
            set { tid = value; }
        }
        private string tid = null;

        /// <summary>
        /// Clamps to 5..30 seconds and restarts the countdown: setting 2 stores 5, setting 45
        /// stores 30.
        /// </summary>
        public int UpdateIntervalSeconds
        {
            get { return updateInterval; }
            set { 
                updateInterval = value;
                if (updateInterval < 5) updateInterval = 5;
                if (updateInterval > 30) updateInterval = 30;
                nextUpdateInXSeconds = updateInterval;
            }
        }
        private int updateInterval = 15;

        public int TrafficIN
        {
            get { return trafficIN; }
            set { trafficIN = value; }
        }
        private int trafficIN = 0;

        public int TrafficOUT
        {
            get { return trafficOUT; }
            set { trafficOUT = value; }
        }
        private int trafficOUT = 0;

        public int Traffic
        {
            get { return TrafficIN + TrafficOUT; }
        }



        #region Runner

        private Thread t_runner = null;
        private bool b_runner = false;
        private int nextUpdateInXSeconds = 0;
        public void Start()
        {
            if (!string.IsNullOrEmpty(QUID) && !string.IsNullOrEmpty(TID))
            {
                if (!b_runner)
                {
                    b_runner = true;
                    t_runner = new Thread(new ThreadStart(Runner));
                    t_runner.IsBackground = true;
                    t_runner.Start();
                }
            }
        }

        public void Stop()
        {
            b_runner = false;
        }

        /// <summary>
        /// The first report goes out one full interval after Start. The counter drops only when no
        /// upload is running, so a slow request stretches the gap instead of queuing more reports.
        /// </summary>
        private void Runner()
        {
            nextUpdateInXSeconds = UpdateIntervalSeconds;
            while (b_runner)
            {
                if (nextUpdateInXSeconds == 0)
                {                    
                    if (GPSinterface.GotFix2D && GPSinterface.CurrentPosition != null)
                    {
                        UpdatePosition(
                            GPSinterface.CurrentPosition.Latitude.DecimalDegrees,
                            GPSinterface.CurrentPosition.Longitude.DecimalDegrees,
                            GPSinterface.CurrentAltitude.ToMeters().Value,
                            GPSinterface.CurrentSpeed.ToMetersPerSecond().Value,
                            GPSinterface.CurrentBearing);
                    } else UpdateOnlinestatus();
                    nextUpdateInXSeconds = UpdateIntervalSeconds;
                }
                Thread.Sleep(1000);
                if (!Uploading) nextUpdateInXSeconds--;
            }
            // Logout runs on this thread after the loop, so the runner ends only when the final
            // request finishes.
            Logout();
        }

        public int NextUpdateInXseconds
        {
            get { return nextUpdateInXSeconds; }
        }

        #endregion

        public enum UploadStates { none, done, failed };
        private UploadStates lastUploadState = UploadStates.none;
        private DateTime lastUploadDatetime = new DateTime(1977,07,27);
        public UploadStates LastUploadState { get { return lastUploadState; } }
        public DateTime LastUploadDatetime { get { return lastUploadDatetime; } }

        private string uploadURL = "http://www.tracker-service.example/tracker/control/update.php";

        private bool uploading = false;
        public bool Uploading { get { return uploading; } }

        /// <summary>
        /// Does nothing when no body is queued. Only a trimmed reply of exactly "1" counts as done
        /// and stamps LastUploadDatetime; any other reply or any exception marks failed. Either way
        /// uploadData is cleared, which lets the next tick queue a new upload.
        /// </summary>
        private void UploadThread()
        {
            if (uploadData != null)
            {
                uploading = true;
                try
                {
                    // TrafficOUT grows by the ASCII body's byte count, while TrafficIN below
                    // counts response characters, not bytes.
                    byte[] my_data = (new System.Text.ASCIIEncoding()).GetBytes(uploadData.ToString());
                    System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(uploadURL);
                    req.Method = "POST";
                    req.ContentType = "application/x-www-form-urlencoded";
                    req.ContentLength = my_data.Length;
                    System.IO.Stream stOut = req.GetRequestStream();
                    stOut.Write(my_data, 0, my_data.Length);
                    this.trafficOUT = this.trafficOUT + my_data.Length;
                    stOut.Close();

                    System.Net.WebResponse resp = req.GetResponse();
                    System.IO.Stream stIn = resp.GetResponseStream();
                    System.IO.StreamReader stRead = new System.IO.StreamReader(stIn);
                    string retr = stRead.ReadToEnd();
                    this.trafficIN = this.trafficIN + retr.Length;
                    stRead.Close();
                    stRead = null;
                    stIn.Close();
                    resp.Close();
                    stOut.Close();
                    if (retr.Trim().Equals("1"))
                    {
                        lastUploadState = UploadStates.done;
                        lastUploadDatetime = DateTime.Now;
                    }
                    else lastUploadState = UploadStates.failed;
                }
                catch (Exception)
                {
                    lastUploadState = UploadStates.failed;
                }
                uploadData = null;
                uploading = false;
            }
        }

        private System.Text.StringBuilder uploadData = null;

        /// <summary>
        /// Skipped while a body is still queued or TID is null. Altitude, speed and bearing are
        /// rounded to whole numbers, and the request runs on a below-normal-priority background
        /// thread.
        /// </summary>
        private void UpdatePosition(double lat, double lon, double alt, double spd, double dir)
        {
            if (uploadData == null && TID != null)
            {
                uploadURL = "http://www.tracker-service.example/tracker/control/update.php";                
                uploadData = new StringBuilder();
                uploadData.Append("quid=" + QUID);
                uploadData.Append("&tid=" + TID);
                uploadData.Append("&lat=" + Core.PrepareForSave(lat));
                uploadData.Append("&lon=" + Core.PrepareForSave(lon));
                uploadData.Append("&alt=" + Core.PrepareForSave(Math.Round(alt)));
                uploadData.Append("&spd=" + Core.PrepareForSave(Math.Round(spd)));
                uploadData.Append("&dir=" + Core.PrepareForSave(Math.Round(dir)));
                uploadThread = new Thread(UploadThread);
                uploadThread.IsBackground = true;
                uploadThread.Priority = ThreadPriority.BelowNormal;
                uploadThread.Start();                
            }
        }

        private void UpdateOnlinestatus()
        {
            if (uploadData == null && TID != null)
            {
                uploadURL = "http://www.tracker-service.example/tracker/control/update.php";
                uploadData = new StringBuilder();
                uploadData.Append("quid=" + QUID);
                uploadData.Append("&tid=" + TID);                
                uploadThread = new Thread(UploadThread);
                uploadThread.IsBackground = true;
                uploadThread.Priority = ThreadPriority.BelowNormal;
                uploadThread.Start();
            }
        }

        /// <summary>
        /// A pending upload is aborted and joined, with any error ignored, so the logout body can
        /// take over uploadData; the logout request then runs synchronously through UploadThread.
        /// </summary>
        private void Logout()
        {
            if (uploadData != null)
            {
               // last update, perform brutal abort
               try
               {
                   uploadThread.Abort();
                   uploadThread.Join();
               } catch (Exception)
               {}
            }
            if (TID != null)
            {
                uploadURL = "http://www.tracker-service.example/tracker/control/logout.php";
                uploadData = new StringBuilder();
                uploadData.Append("quid=" + QUID);
                uploadData.Append("&tid=" + TID);
                
                UploadThread();                
            }            
        }


    }
}
