/*
 * Runs the program and, if an exception escapes it, appends the exception to a log file in the
 * Personal folder, tells the user, then tries to save configuration, stop measuring and GPS, and
 * save waypoints and measurements before Main returns.
 */
using System;

using System.IO;
using System.Resources;

using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;
using OpenNETCF;
using OpenNETCF.Runtime.InteropServices;

using Microsoft.WindowsMobile.Status;

//using minimal WinAPI

//using the form declarations of the app

//using the core function and structures of the app
using GPSmeter.Core;

using GeoFramework;

//using dorsavia gps/gpsutils library
using DorsaVia.GPS;
using DorsaVia.Windows.Forms;
using OpenNETCF.Configuration;

namespace GPSmeter {
    class ApplicationStarter {
        [MTAThread]
        static void Main(string[] args) {
            try {
                // Any exception thrown out of the run goes to the handler below.
                Program.Run();
                Cursor.Current = Cursors.Default;
            } catch (Exception err) {
                Cursor.Current = Cursors.Default;
                // Lets pending messages, including the cursor change, be processed before the slow
                // file write and the dialog.
                Application.DoEvents();

                String path = Environment2.GetFolderPath(Environment2.SpecialFolder.Personal) + @"\Error_GPSmeter.log";
                // Logging failures are ignored so the user still sees the message and the save
                // still runs.
                try {
                    // The true argument appends, so each crash adds a header-to-END block to the
                    // same file.
                    StreamWriter fs = new StreamWriter(path, true);
                    fs.WriteLine("---- " + DateTime.Today.ToString() + " - " + ConfigManager.LongVersionString + " - " + Environment2.OSVersion.ToString() + " - CLR:" + Environment2.Version.ToString());
                    fs.WriteLine("-- STACKTRACE --");
                    fs.WriteLine(err.StackTrace);
                    fs.WriteLine("-- MESSAGE --");
                    fs.WriteLine(err.Message);
                    fs.WriteLine("-- END --");
                    fs.Flush();
                    fs.Close();
                } catch (Exception) { }

                MessageBox.Show("GPSmeter saves all datasets and exits program. Errofile dumped to : " + path + ". Please send it to issue@support.example",
                    "A fatal error occured!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                Cursor.Current = Cursors.WaitCursor;
                Cursor.Show();
                // All five steps share one ignored catch, so the first one that throws skips every
                // later step.
                try {
                    ConfigManager.SaveConfigData();
                    MeasurementsManager.Stop();
                    GPSinterface.Stop();
                    WaypointsManager.SaveWaypoints(true);
                    MeasurementsManager.SaveMeasurements(true);
                } catch (Exception) { }
                Cursor.Current = Cursors.Default;
                Cursor.Hide();
            }
        }

    }
}
