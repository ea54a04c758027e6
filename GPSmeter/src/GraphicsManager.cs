/*
 * Loads pictures and icons embedded as manifest resources in the executing assembly, choosing a
 * dpi192 or dpi96 variant from DorsaVia.Core.IsHighResolution. GetImage looks for the
 * resolution-matched resource first and returns a 1x1 bitmap if loading fails or nothing is found.
 * Splash and Icon each choose between two fixed resource names. Every call builds a new Image or
 * Icon, and no state is kept between calls.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace GPSmeter
{
    class GraphicsManager
    {
        #region Public Static Methods

        public static bool IsVGA
        {
            get
            {
                return DorsaVia.Core.IsHighResolution;
            }
        }

        public static bool IsSquareScreen
        {
            get
            {
                // Compares width with height of the primary screen bounds, so a 240x240 screen
                // gives true and 240x320 gives false.
                Rectangle r = Screen.PrimaryScreen.Bounds;
                if (r.Width == Screen.PrimaryScreen.Bounds.Height)
                {
                    return true;
                }
                return false;
            }
        }

        private static bool Exists(string s)
        {
            // Scans the names one by one for an exact, case-sensitive match, so the full dotted
            // resource path is needed.
            string[] names = Assembly.GetExecutingAssembly().GetManifestResourceNames();

            bool found = false;
            foreach (string name in names)
            {
                if (name.Equals(s))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        public static Image GetImage(string filename)
        {
            // Try the picture matching the screen resolution first
            string M = "GPSmeter._graphics.dpi96." + filename;
            if (IsVGA)
            {
                M = "GPSmeter._graphics.dpi192." + filename;
            }
            try
            {
                if (Exists(M))
                {
                    return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(M));
                }
                else
                {
                    // Switch from low resolution attempt to high resolution
                    // When no low resolution dpi96 picture is in the resources
                    if (IsVGA == false)
                    {
                        M = "GPSmeter._graphics.dpi192." + filename;
                        if (Exists(M))
                        {
                            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(M));
                        }
                    }

                    // Returns a 1x1 placeholder instead of null when neither variant exists.
                    return new Bitmap(1, 1);
                }
            }
            catch (Exception)
            {
                return new Bitmap(1, 1);
            }
        }

        public static Image Splash
        {
            get
            {
                if (IsVGA)
                {
                    return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._graphics.dpi192.splash.jpg"));
                }
                else
                {
                    return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._graphics.dpi96.splash.jpg"));
                }
            }
        }

        public static Icon Icon
        {
            get
            {
                // High resolution gets the 32x32 icon, otherwise the 16x16 one.
                if (IsVGA)
                {
                    return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._graphics.Icon_32x32.ico"));
                }
                else
                {
                    return new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._graphics.Icon_16x16.ico"));
                }
            }
        }

        #endregion
    }
}
