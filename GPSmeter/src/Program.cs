/*
 * Runs application startup in a fixed order. It shows the splash, loads configuration before
 * anything reads ConfigManager, asks for a language on first start and optionally checks for
 * updates. For unregistered installs it then checks a registry-stored trial start date. The main
 * form opens only when the install is registered or the trial is still running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using DorsaVia.GPS;
using DorsaVia.Updater;
using GPSmeter.Core;
using Microsoft.Win32;
using System.Data;

namespace GPSmeter
{
    public sealed class Program
    {
        /// <summary>
        /// Shared static splash that stays up across the startup steps and is closed only when the
        /// user declines to enter a key.
        /// </summary>
        public static FullscreenSplash splash = new FullscreenSplash();
        public static LanguageChooserDialog lcd = null;

        /// <summary>
        /// Main method
        /// </summary>
        internal static void Run()
        {
            // show splash
            Program.splash.SplashImage = GraphicsManager.Splash;
            Program.splash.BackColor = Color.White;
            Program.splash.Show();
            // Refresh forces the splash to paint before the blocking configuration load.
            Program.splash.Refresh();

            // load data from config file
            ConfigManager.LoadConfigData();


            // show LanguageChooser on first use of the application
            if (ConfigManager.IsFirststart)
            {
                // The dialog is created lazily, and an existing instance is reused.
                if (Program.lcd == null)
                    Program.lcd = new LanguageChooserDialog(ConfigManager.LangIDs);
                Program.lcd.ShowDialog();
                // Redraws the splash where the modal dialog covered it.
                Program.splash.Refresh();
                ConfigManager.LangID = Program.lcd.SelectedLanguage;
            }

            //Check for updates
            if (ConfigManager.VersionCustom.Equals("PL_OTA") == false && ConfigManager.autoupdate == true && UpdateManager.IsConnected())
            {
                try
                {
                    // Version parts are parsed with int.Parse inside the try, so a non-numeric
                    // part is swallowed along with connection errors.
                    UpdateManager.DoUpdateCheck(ConfigManager.prodid, ConfigManager.VersionCustom,
                       int.Parse(ConfigManager.major), int.Parse(ConfigManager.minor), int.Parse(ConfigManager.patch),
                       ConfigManager.LangID, ConfigManager.systemsounds, true);
                }
                catch (Exception)
                {
                    // Connection error
                }
            }

            //Check for trialperiod and set the boolean
            bool startApp = false;
            if (ConfigManager.IsRegistered == false)
            {
                RegistryKey rk;
                bool change = false;
                String tmp;
                try
                {
                    change = false;
                    try
                    {
                        // OpenSubKey returns null for a missing key. The resulting exception from
                        // GetValue sets change, so a missing key and a missing value are handled
                        // alike.
                        rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\DorsaVia\\GPSmeter");
                        tmp = (String)rk.GetValue("sdt" + ConfigManager.major); //sdt = start date of the trial period
                        if (tmp != null)
                        {
                            ConfigManager.sDT = Functions.PrepareDateTimeFromLoad(tmp);
                        }
                        else
                            change = true;
                    }
                    catch (Exception)
                    {
                        change = true;
                    }

                    if (change == true)
                    {
                        // Writes the current ConfigManager.sDT as the trial start. The value name
                        // includes the major version, so each major version keeps its own start
                        // date.
                        rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("Software\\DorsaVia\\GPSmeter");
                        rk.SetValue("sdt" + ConfigManager.major, Functions.PrepareForSave(ConfigManager.sDT));
                        rk.Flush();
                    }

                    // Days counts whole elapsed days, so 9 days 23 hours still starts the app
                    // while exactly 10 days does not.
                    TimeSpan span = DateTime.Now - ConfigManager.sDT; if (span.Days >= 10)
                    {
                        startApp = false;
                    }
                    else
                    {
                        startApp = true;
                    }
                }
                catch (Exception)
                {
                    // Any failure, including a registry write error, blocks the start.
                    startApp = false;
                }

                //Test wether the User has no valid License and the Trial has expired
                if (startApp == false)
                {
                    DialogResult enterlicenseresult = MessageBox.Show(ConfigManager.myLanguageManager.Translate("Your trial periode of 10 days has been expired! Do you want to enter an unlock key?"),
                                                                   ConfigManager.myLanguageManager.Translate("Trial expired!"), MessageBoxButtons.YesNo,
                                                                   MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    // ConfigManager.IsRegistered is read again in the final check, so after the
                    // about screen the main form opens only if registration has become true.
                    if (enterlicenseresult == DialogResult.Yes)
                        ConfigManager.ShowAboutScreen();
                    else
                        Program.splash.Close();
                }

            }
            if (ConfigManager.IsRegistered || startApp == true)
            {
                Program.splash.Refresh();
                // Application.Run blocks until the main form closes.
                Application.Run(new GPSmeter_WM());
            }
        }

    }
}
