namespace DorsaVia.GPS
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [DebuggerNonUserCode, CompilerGenerated, EditorBrowsable(EditorBrowsableState.Never)]
    internal class GPSinterface_Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal GPSinterface_Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("DorsaVia.GPS.GPSinterface_Resources", typeof(GPSinterface_Resources).Assembly);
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

        internal static byte[] FixLost
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FixLost", resourceCulture);
                return (byte[])obj2;
            }
        }

        internal static byte[] FixObtained
        {
            get
            {
                object obj2 = ResourceManager.GetObject("FixObtained", resourceCulture);
                return (byte[])obj2;
            }
        }

        internal static byte[] PositionReceived
        {
            get
            {
                object obj2 = ResourceManager.GetObject("PositionReceived", resourceCulture);
                return (byte[])obj2;
            }
        }
    }
}
