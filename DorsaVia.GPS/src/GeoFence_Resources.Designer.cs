namespace DorsaVia.GPS
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [DebuggerNonUserCode, CompilerGenerated, EditorBrowsable(EditorBrowsableState.Never)]
    internal class GeoFence_Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal GeoFence_Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("DorsaVia.GPS.GeoFence_Resources", typeof(GeoFence_Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static byte[] Alarm_Beeps
        {
            get
            {
                object obj2 = ResourceManager.GetObject("Alarm_Beeps", resourceCulture);
                return (byte[])obj2;
            }
        }
    }
}
