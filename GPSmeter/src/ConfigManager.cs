/*
 * Holds the application's settings as static properties that read and write named entries in one
 * config store object. Each getter supplies a default when its key is absent. LoadConfigData must
 * run first: it creates the store from the config file in the home path, loads it, pushes sound,
 * accuracy and geofence settings into GPSinterface and the geofence, and builds the language
 * manager from embedded translations. Some setters also push the new value straight to
 * GPSinterface, the geofence or the language manager. SaveConfigData copies the live geofence back
 * into the store and writes it out, and registration is checked by comparing the stored code with
 * one computed from the owner name and a token expression.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;

using DorsaVia;
using DorsaVia.Windows.Forms;
using DorsaVia.GPS;

using GeoFramework;

namespace GPSmeter
{
	/// <summary>
	/// Static, so every setting is process-wide. Most properties read or write myConfigManager, so
	/// LoadConfigData must have created it before they are used.
	/// </summary>
	public static class ConfigManager
	{
		#region public static class variables

        /// <summary>
        /// Passed to the about form only in the unregistered case; prodid below is the value
        /// substituted for P tokens in the registration expression.
        /// </summary>
        public const string prodid_PL = "31008";
        public const string prodid = "1404";

		/// <summary>
		/// Assigned in LoadConfigData. The LangID setter checks it for null, but LongVersionString
		/// and ShowUnregRestrictionMessageBox call it directly and need it to exist.
		/// </summary>
		public static LanguageManager myLanguageManager = null;

		/// <summary>
		/// True only when LoadConfigData found no config file at the moment it ran; saving later
		/// does not reset it.
		/// </summary>
		public static bool IsFirststart 
		{
			get 
			{
				return firststart;
			}
		}

		public static string LangID 
		{
			get
			{
				// Falls back to EN when no language is stored.
				return myConfigManager.Get("lang","EN").ValueAsString;
			}
			set
			{
				// Stores the value first, then passes the language manager the id re-read through
				// the getter, so both agree on the stored value.
				myConfigManager.Add(new ConfigItem("lang",value));
				if(myLanguageManager!=null)
					myLanguageManager.SetTargetID(LangID);
			}
		}

		public static string quid 
		{
			get
			{
                return myConfigManager.Get("quid").ValueAsString;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("quid",value));
			}
		}

		public static string tid 
		{
			get
			{
                return myConfigManager.Get("tid").ValueAsString;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tid",value));
			}
		}

		public static int AltitudeOffset 
		{
			get
			{
				return myConfigManager.Get("altitudeoffset",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("altitudeoffset",value));
				// Also pushed to GPSinterface, so the new offset takes effect without reloading
				// the config.
				GPSinterface.AltitudeOffset = value;
			}
		}

		public static string VersionCustom
		{
			get
			{
				return version_custom;
			}
			set
			{
				// Keeps only PL, HDG, M2D, PG and WMM, compared case-sensitively; any other value
				// clears it to empty. It is held in memory only and is never written to the store.
				// Calling Equals on a null value throws.
				if(value.Equals("PL"))
					version_custom = "PL";
				else if(value.Equals("HDG"))
					version_custom = "HDG";
				else if(value.Equals("M2D"))
					version_custom = "M2D";
				else if(value.Equals("PG"))
					version_custom = "PG";
				else if(value.Equals("WMM"))
					version_custom = "WMM";
				else
					version_custom = "";
			}
		}

		public static string regcode
		{
			get
			{
				return myConfigManager.Get("regcode").ValueAsString;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("regcode",value));
			}
		}
		
		public static string lastexportfile 
		{
			get
			{
				// The default is an export path under the device's personal folder, built again on
				// every read until a value is stored.
				return myConfigManager.Get("lastexportfile",@OpenNETCF.Environment2.GetFolderPath(OpenNETCF.Environment2.SpecialFolder.Personal)+"\\export").ValueAsString;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("lastexportfile",value));
			}
		}
		
		#region private static GeoFence members

		/// <summary>
		/// Backing field for the lazily created fence; SaveConfigData and LoadConfigData reach it
		/// through the GeoFence property.
		/// </summary>
		private static GeoFence myGeoFence = null;

		public static GeoFence GeoFence
		{
			get 
			{
				// First access builds the fence from the stored alarm flag, center and radius.
				// Later changes to the stored center or radius do not rebuild it; LoadConfigData
				// reapplies them with SetFence.
				if(myGeoFence == null)
				{
					myGeoFence = new GeoFence();
					myGeoFence.AlarmSoundEnabled = GeoFence_alarms;
					myGeoFence.AlarmVibrateEnabled = GeoFence_alarms;

					myGeoFence.SetFence(GeoFenceCenter,GeoFenceRadius);
				}
				return myGeoFence;
			}
		}

		public static Position GeoFenceCenter
		{
			get
			{
				// Defaults are 52 and 13 decimal degrees when nothing is stored.
				double lat = myConfigManager.Get("geofencecenter_lat",52).ValueAsDouble;
				double lon = myConfigManager.Get("geofencecenter_lon",13).ValueAsDouble;

				return new Position(new Latitude(lat),new Longitude(lon));
			}
			set
			{
				// Split into two decimal-degree keys so the getter can rebuild a Position from
				// plain doubles.
				myConfigManager.Add(new ConfigItem("geofencecenter_lat",value.Latitude.DecimalDegrees));
				myConfigManager.Add(new ConfigItem("geofencecenter_lon",value.Longitude.DecimalDegrees));
			}
		}

		public static Distance GeoFenceRadius
		{
			get
			{
				// Stored in meters, with a default of 100 m.
				return Distance.FromMeters(myConfigManager.Get("geofenceradius",100).ValueAsDouble);
			}
			set
			{
				// Converted to meters before storing, so a radius of 0.5 km is saved as 500.
				myConfigManager.Add(new ConfigItem("geofenceradius",value.ToMeters().Value));
			}
		}

		public static bool GeoFence_alarms
		{
			get
			{
				return myConfigManager.Get("geofencealarms",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("geofencealarms",value));
				// Updates the vibrate and sound alarms on the existing fence together with the
				// stored flag.
				myGeoFence.AlarmVibrateEnabled = value;
				myGeoFence.AlarmSoundEnabled = value;
			}
		}
		#endregion

		public static bool systemsounds 
		{
			get
			{
				return myConfigManager.Get("systemsounds",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("systemsounds",value));
				// Sets fix sounds and the fence alarm sound together. Going through the GeoFence
				// property creates the fence here if it does not exist yet.
				GPSinterface.FixSoundsEnabled = value;
				GeoFence.AlarmSoundEnabled = value;
			}
		}

		public static bool positionsound 
		{
			get
			{
				return myConfigManager.Get("positionsound",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("positionsound",value));
				// Forwarded to GPSinterface at once; LoadConfigData forwards the stored value at
				// startup as well.
				GPSinterface.PositionSoundsEnabled = value;
			}
		}

		public static bool warningsounds 
		{
			get
			{
				// The key is warningsound, without a final s, so renaming it would lose saved
				// values.
				return myConfigManager.Get("warningsound",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("warningsound",value));
			}
		}

		public static bool showgndroutes 
		{
			get
			{
				return myConfigManager.Get("showgndroutes",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("showgndroutes",value));
			}
		}

		public static bool gpsautoconnect 
		{
			get
			{
				return myConfigManager.Get("gpsautoconnect",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("gpsautoconnect",value));
			}
		}

		public static bool autoupdate 
		{
			get
			{
				return myConfigManager.Get("autoupdate",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("autoupdate",value));
			}
		}

		public static bool startmaximized 
		{
			get
			{
				return myConfigManager.Get("startmaximized",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("startmaximized",value));
			}
		}

		public static bool showbuttonbar 
		{
			get
			{
				return myConfigManager.Get("showbuttonbar",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("showbuttonbar",value));
			}
		}

		#region tabindizes

		/// <summary>
		/// Each tab position defaults to its own slot, from 0 through 12, in the order these
		/// properties appear.
		/// </summary>
		public static int tibi_measurements_position
		{
			get
			{
				return myConfigManager.Get("tibi_measurements_pos",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_measurements_pos",value));
			}
		}
		
		public static int tibi_mapview_position
		{
			get
			{
				return myConfigManager.Get("tibi_mapview_pos",1).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_mapview_pos",value));
			}
		}	

		public static int tibi_pois_position
		{
			get
			{
				return myConfigManager.Get("tibi_pois_pos",2).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_pois_pos",value));
			}
		}
		
		public static int tibi_mvalues_position
		{
			get
			{
				return myConfigManager.Get("tibi_mvalues_pos",3).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_mvalues_pos",value));
			}
		}

		public static int tibi_compare_position
		{
			get
			{
				return myConfigManager.Get("tibi_compare_pos",4).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_compare_pos",value));
			}
		}

		public static int tibi_graphics_position
		{
			get
			{
				return myConfigManager.Get("tibi_graphics_pos",5).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_graphics_pos",value));
			}
		}

		public static int tibi_tabview_position
		{
			get
			{
				return myConfigManager.Get("tibi_tabview_pos",6).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_tabview_pos",value));
			}
		}

		public static int tibi_stopwatch_position
		{
			get
			{
				return myConfigManager.Get("tibi_stopwatch_pos",7).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_stopwatch_pos",value));
			}
		}

		public static int tibi_onetime_position
		{
			get
			{
				return myConfigManager.Get("tibi_onetime_pos",8).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_onetime_pos",value));
			}
		}

		public static int tibi_motion_position
		{
			get
			{
				return myConfigManager.Get("tibi_motion_pos",9).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_motion_pos",value));
			}
		}

		public static int tibi_geofence_position
		{
			get
			{
				return myConfigManager.Get("tibi_geofence_pos",10).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_geofence_pos",value));
			}
		}

		public static int tibi_warnings_position
		{
			get
			{
				return myConfigManager.Get("tibi_warnings_pos",11).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_warnings_pos",value));
			}
		}

		public static int tibi_gps_position
		{
			get
			{
				return myConfigManager.Get("tibi_gps_pos",12).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("tibi_gps_pos",value));
			}
		}

		public static int tibi_count
		{
			get
			{
				// Fixed at 13, matching the thirteen tibi_ position properties above, so it must
				// change if one is added or removed.
				return 13;
			}
		}	
		#endregion

		public static bool autorotation 
		{
			get
			{
				return myConfigManager.Get("autorotation",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("autorotation",value));
			}
		}

		public static bool facedowndim 
		{
			get
			{
				return myConfigManager.Get("facedowndim",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("facedowndim",value));
			}
		}

		public static bool facedownkeylock 
		{
			get
			{
				return myConfigManager.Get("facedownkeylock",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("facedownkeylock",value));
			}
		}

		public static bool trackgraphic_showwaypoints 
		{
			get
			{
				return myConfigManager.Get("trackgraphic_showwaypoints",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("trackgraphic_showwaypoints",value));
			}
		}

		public static bool trackgraphic_showgeofence 
		{
			get
			{
				return myConfigManager.Get("trackgraphic_showgeofence",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("trackgraphic_showgeofence",value));
			}
		}

		public static Color trackgraphic_trackcolor 
		{
			get
			{
				// Stored as a color value, with black as the default.
				return myConfigManager.Get("trackgraphic_trackcolor",Color.Black).ValueAsColor;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("trackgraphic_trackcolor",value));
			}
		}

		public static bool trackgraphic_showinfo 
		{
			get
			{
				return myConfigManager.Get("trackgraphic_showinfo",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("trackgraphic_showinfo",value));
			}
		}
		
		public static bool trackgraphic_showvalues 
		{
			get
			{
				return myConfigManager.Get("trackgraphic_showvalues",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("trackgraphic_showvalues",value));
			}
		}

		public static bool onlinemaps_autoclearcache 
		{
			get
			{
				return myConfigManager.Get("om_autoclearcache",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("om_autoclearcache",value));
			}
		}

		public static bool onlinemaps_usecacheonly 
		{
			get
			{
				return myConfigManager.Get("om_usecacheonly",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("om_usecacheonly",value));
			}
		}

		public static bool showtoprow 
		{
			get
			{
				return myConfigManager.Get("showtoprow",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("showtoprow",value));
			}
		}

		public static bool showtaskbaricon 
		{
			get
			{
				return myConfigManager.Get("showtaskbaricon",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("showtaskbaricon",value));
			}
		}
		
		public static int lastmodule 
		{
			get
			{
				return myConfigManager.Get("lastmodule",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("lastmodule",value));
			}
		}
		
		public static double mapview_lastcenter_lat 
		{
			get
			{
				// Default map center used until a last position has been stored.
				return myConfigManager.Get("mapview_lastcenter_lat",52.508857).ValueAsDouble;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("mapview_lastcenter_lat",value));
			}
		}

		public static double mapview_lastcenter_lon 
		{
			get
			{
				return myConfigManager.Get("mapview_lastcenter_lon",13.390389).ValueAsDouble;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("mapview_lastcenter_lon",value));
			}
		}

		public static int mapview_lastzoom
		{
			get
			{
				return myConfigManager.Get("mapview_lastzoom",2).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("mapview_lastzoom",value));
			}
		}

		public static GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes mapview_lastonlinemapmode
		{
			get
			{
				// Stored as the enum's integer. The cast back does not check that the number is a
				// defined member, so any stored integer is returned as it is.
				return (GPSmeter.Controls.TrackGraphic_CTRL.OnlineMapModes)myConfigManager.Get("mapview_lastonlinemapmode",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("mapview_lastonlinemapmode",(int)value));
			}
		}
		
		#region accuracy threshold config
		
		public static int maxhdop
		{
			get
			{
				// Default 8. LoadConfigData passes maxhdop and maxvdop to GPSinterface at startup;
				// setting them afterwards changes only the stored value.
				return myConfigManager.Get("maxhdop",8).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("maxhdop",value));
			}
		}
		public static int maxvdop
		{
			get
			{
				return myConfigManager.Get("maxvdop",8).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("maxvdop",value));
			}
		}
		public static int maxmdop
		{
			get
			{
				return myConfigManager.Get("maxmdop",8).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("maxmdop",value));
			}
		}
		#endregion		

		#region limits
		
		// top speed
		public static int limits_topspeed 
		{
			get
			{
				// Each limit pairs a value (default 0) with an activation flag (default false);
				// the flag's key adds an _a suffix to the value's key.
				return myConfigManager.Get("limit_topspeed",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_topspeed",value));
			}
		}
		public static bool limits_topspeed_activated 
		{
			get
			{
				return myConfigManager.Get("limit_topspeed_a",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_topspeed_a",value));
			}
		}
		
		// low speed
		public static int limits_lowspeed 
		{
			get
			{
				return myConfigManager.Get("limit_lowspeed",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_lowspeed",value));
			}
		}
		public static bool limits_lowspeed_activated 
		{
			get
			{
				return myConfigManager.Get("limit_lowspeed_a",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_lowspeed_a",value));
			}
		}

		// top altitude
		public static int limits_topaltitude 
		{
			get
			{
				return myConfigManager.Get("limit_topalt",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_topalt",value));
			}
		}
		public static bool limits_topaltitude_activated 
		{
			get
			{
				return myConfigManager.Get("limit_topalt_a",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_topalt_a",value));
			}
		}

		// low altitude
		public static int limits_lowaltitude 
		{
			get
			{
				return myConfigManager.Get("limit_lowalt",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_lowalt",value));
			}
		}
		public static bool limits_lowaltitude_activated 
		{
			get
			{
				return myConfigManager.Get("limit_lowalt_a",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_lowalt_a",value));
			}
		}

		// battery

		public static int limits_battery
		{
			get
			{
				return myConfigManager.Get("limit_battery",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_battery",value));
			}
		}
		public static bool limits_battery_activated 
		{
			get
			{
				return myConfigManager.Get("limit_battery_a",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_battery_a",value));
			}
		}
		
		// memory

		public static int limits_memory
		{
			get
			{
				return myConfigManager.Get("limit_memory",0).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_memory",value));
			}
		}
		public static bool limits_memory_activated 
		{
			get
			{
				return myConfigManager.Get("limit_memory_a",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("limit_memory_a",value));
			}
		}
		#endregion

		public static DateTime sDT 
		{
			get
			{
				// Defaults to the current time when absent, so with no stored value the elapsed
				// time is zero days and TrialDaysLeft reports the full 10.
				return myConfigManager.Get("sdt",DateTime.Now).ValueAsDateTime;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("sdt",value));
			}
		}
		public static bool usecustom
		{
			get
			{
				return myConfigManager.Get("gps_usecustom",false).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("gps_usecustom",value));
			}
		}
		public static string GPS_COM 
		{
			get
			{
				// Defaults to COM4. The baud rate below is kept as the string 4800 rather than a
				// number.
				return myConfigManager.Get("gps_com","COM4").ValueAsString;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("gps_com",value));
			}
		}
		public static string GPS_BAUD 
		{
			get
			{
				return myConfigManager.Get("gps_baud","4800").ValueAsString;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("gps_baud",value));
			}
		}

		public static int CustomControl1_ID 
		{
			get
			{
                // Each custom control slot defaults to its own number, 1 through 11; the two
                // motion slots default to 1 and 2 in the same way.
                return myConfigManager.Get("customcontrol1", 1).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol1",value));
			}
		}

		public static int CustomControl2_ID 
		{
			get
			{
                return myConfigManager.Get("customcontrol2", 2).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol2",value));
			}
		}

		public static int CustomControl3_ID 
		{
			get
			{
                return myConfigManager.Get("customcontrol3", 3).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol3",value));
			}
		}

		public static int CustomControl4_ID 
		{
			get
			{
				return myConfigManager.Get("customcontrol4",4).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol4",value));
			}
		}

		public static int CustomControl5_ID 
		{
			get
			{
				return myConfigManager.Get("customcontrol5",5).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol5",value));
			}
		}

		public static int CustomControl6_ID 
		{
			get
			{
                return myConfigManager.Get("customcontrol6", 6).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol6",value));
			}
		}

		public static int CustomControl7_ID 
		{
			get
			{
				return myConfigManager.Get("customcontrol7",7).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol7",value));
			}
		}

		public static int CustomControl8_ID 
		{
			get
			{
                return myConfigManager.Get("customcontrol8", 8).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol8",value));
			}
		}

		public static int CustomControl9_ID 
		{
			get
			{
				return myConfigManager.Get("customcontrol9",9).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol9",value));
			}
		}

		public static int CustomControl10_ID 
		{
			get
			{
                return myConfigManager.Get("customcontrol10", 10).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol10",value));
			}
		}

		public static int CustomControl11_ID 
		{
			get
			{
                return myConfigManager.Get("customcontrol11", 11).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("customcontrol11",value));
			}
		}

		public static int MotionControl1_ID 
		{
			get
			{
                return myConfigManager.Get("motioncontrol1", 1).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("motioncontrol1",value));
			}
		}

		public static int MotionControl2_ID 
		{
			get
			{
                return myConfigManager.Get("motioncontrol2", 2).ValueAsInteger;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("motioncontrol2",value));
			}
		}

		/// <summary>
		/// Plain fields with no store key, so these backlight values start at 10 on each run and
		/// are not saved.
		/// </summary>
		public static int backlight = 10;
		public static int backlightAC = 10;

		public static int TopRowInfoID
		{
			get 
			{
				return myConfigManager.Get("toprowinfoid",0).ValueAsInteger;
			}
			set 
			{
				myConfigManager.Add(new ConfigItem("toprowinfoid",value));
			}
		}

		public enum CoordinateSystems
		{
			DecimalDegree,
			DegreeMinute,
			DegreeMinuteSecond,
			UTM,
			Maidenhead,
			SwissGrid
		}

		public static CoordinateSystems CoordinateSystem
		{
			get 
			{
				// Stored as an integer; the default, DegreeMinuteSecond, is 2 by declaration
				// order.
				return (CoordinateSystems) myConfigManager.Get("coordsys",(int)CoordinateSystems.DegreeMinuteSecond).ValueAsInteger;
			}
			set 
			{
				myConfigManager.Add(new ConfigItem("coordsys",(int)value));
			}
		}

		/// <summary>
		/// Member order fixes the stored integers (metric 0, statute 1, nautical 2), so reordering
		/// members changes what saved configs mean.
		/// </summary>
		public enum LenghtUnits
		{
			metric,
			statute,
			nautical
		}

		public static LenghtUnits LenghtUnit
		{
			get 
			{
				return (LenghtUnits) myConfigManager.Get("lenghtunits",(int)LenghtUnits.metric).ValueAsInteger;
			}
			set 
			{
				myConfigManager.Add(new ConfigItem("lenghtunits",(int)value));
			}
		}

		/// <summary>
		/// Stored by position with KilometersPerHour as 0 and the default; inserting a member
		/// shifts every later saved value.
		/// </summary>
		public enum SpeedUnits
		{
			KilometersPerHour,
			KilometersPerSecond,
			Knots,
			StatuteMilesPerHour,
			FeetPerSecond,
			MetersPerSecond,
			MinutesPerKilometer,
			MinutesPerMile
		}

		public static SpeedUnits SpeedUnit
		{
			get 
			{
				return (SpeedUnits) myConfigManager.Get("speedunits",(int)SpeedUnits.KilometersPerHour).ValueAsInteger;
			}
			set 
			{
				myConfigManager.Add(new ConfigItem("speedunits",(int)value));
			}
		}

		#endregion

		#region private static class variables

		/// <summary>
		/// The single store behind nearly every property; it stays null until LoadConfigData
		/// creates it.
		/// </summary>
		private static DorsaVia.ConfigManager myConfigManager = null;
		private static bool firststart = false;

		private static string version_custom = "";

		/// <summary>
		/// Six language ids for the PL edition and three for all others, chosen by LangIDs.
		/// </summary>
		private static string[] langIDs_PL = new string[]{"EN","DE","RU","FR","IT","ES"};
		private static string[] langIDs = new string[]{"EN","DE","RU"};

		public static string major = "5";
		public static string minor = "4";	
		/// <summary>
		/// The Build part of the version of the assembly that GetCallingAssembly returns when the
		/// static fields initialize, rendered as text.
		/// </summary>
		public static string patch = System.Reflection.Assembly.GetCallingAssembly().GetName().Version.Build.ToString();

		public static string ownername = "";

		private static string dbfile = "GPSmeter.cfg";

		/// <summary>
		/// The M and P tokens are replaced in RPN; all other tokens are passed as they stand to
		/// RPNCodeEvaluator.
		/// </summary>
		private static string RPNstring = "M M * M M c * * + c c * + i key * + P P * + M P M * * + M M * +";
		#endregion

		#region public static stuff

		public static string[] LangIDs
		{
			get
			{
				// PL selects the six-language list; any other VersionCustom value returns the
				// three-language list.
				if(VersionCustom.Equals("PL") || VersionCustom.Equals("PL_OTA"))
					return langIDs_PL;
				else
					return langIDs;
			}
		}

		public static bool VibrateOnTouch
		{
			get
			{
				return myConfigManager.Get("vibrateontouch",true).ValueAsBoolean;
			}
			set
			{
				myConfigManager.Add(new ConfigItem("vibrateontouch",value));
			}
		}

		public static void TouchVibrate()
		{
			OpenNETCF.WindowsCE.Notification.Led led = new OpenNETCF.WindowsCE.Notification.Led();
			// Runs only when the device reports more than one LED. It switches LED index 1 on for
			// 40 ms, then off, then waits 80 ms, so each call blocks the calling thread for about
			// 120 ms.
			if(led.Count>1)
			{
				led.SetLedStatus(1,OpenNETCF.WindowsCE.Notification.Led.LedState.On);
				System.Threading.Thread.Sleep(40);
				led.SetLedStatus(1,OpenNETCF.WindowsCE.Notification.Led.LedState.Off);
				System.Threading.Thread.Sleep(80);
			}
		}

		public static void PlaySound(string filename)
		{
			// Nothing plays when systemsounds is off. Otherwise the name maps to an embedded
			// resource, so alarm is read from GPSmeter._sounds.alarm.wav.
			if(systemsounds)
			{
				Sound mysound =  new Sound(Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._sounds."+filename+".wav"));
				mysound.Play();
			}
		}

		public static string ShortVersionString 
		{
			get
			{
				// With major 5, minor 4, patch 12 and the PL edition, this gives V5.4.12 [PL];
				// without an edition it gives V5.4.12.
				if(version_custom.Length>0)
				{
					return "V"+major+"."+minor+"."+patch + " [" + version_custom + "]";
				}
				else
				{
					return "V"+major+"."+minor+"."+patch;
				}
			}
		}

		public static string LongVersionString 
		{
			get
			{
				if(version_custom.Length>0)
				{
					// Same composition as ShortVersionString, but with the translated word Version
					// and a space in place of the V prefix.
					return myLanguageManager.Translate("Version")+" "+major+"."+minor+"."+patch + " [" + version_custom + "]";
				}
				else
				{
					return myLanguageManager.Translate("Version")+" "+major+"."+minor+"."+patch;
				}
			}
		}

		public static void ShowUnregRestrictionMessageBox()
		{
			// Does nothing when registered. The <X> placeholder is filled after translation, so
			// each translation must keep it literally. The text differs only by whether a custom
			// edition is set.
			if(!IsRegistered)
			{
				if(version_custom.Length>0)
				{
                    MessageBox.Show(myLanguageManager.Translate("Your are using the unregistered demoversion. You have <X> of 10 days left in you trial periode. To activate this version, please get an unlock key!").Replace("<X>", TrialDaysLeft.ToString()), myLanguageManager.Translate("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
				else
				{
                    MessageBox.Show(myLanguageManager.Translate("Your are using the unregistered demoversion. You have <X> of 10 days left in you trial periode. To activate this version, please get an unlock key at www.dorsavia.com!").Replace("<X>", TrialDaysLeft.ToString()), myLanguageManager.Translate("Hint"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
				}
			}
		}

		// restriction code

		private static int TrialDaysLeft
		{
			get 
			{
				// Counts whole days since sDT. If sDT was 3 days and 5 hours ago, Days is 3 and
				// the result is 7. After 12 days the result is -2, since nothing clamps it.
				return 10 - (DateTime.Now - sDT).Days;
			}
		}

		public static bool IsRegistered
		{
			get
			{
				try
				{
					// The PL_OTA and WMM editions count as registered without any code.
					if(version_custom.CompareTo("PL_OTA")==0)
					{
						return(true);
					}
					else if(version_custom.CompareTo("WMM")==0)
					{
						return(true);
					}
					else
					{
						// For every other edition, a code computed from ownername and the
						// substituted expression must equal the stored regcode exactly. Any
						// exception during this check makes the result false.
						string ins_code = RPNCodeEvaluator.CalculateCode(ownername, RPN);
						if (regcode == ins_code)
						{
							return(true);
						}
						else
						{
							return (false);
						}
					}
				}
				catch (Exception)
				{
					return(false);
				}
			}
		}

		private static string RPN
		{
			get
			{
				// Replaces every M with major and every P with prodid. With major 5, the leading M
				// M * becomes 5 5 *.
				return RPNstring.Replace("M",major).Replace("P",prodid);
			}
		}

		private static bool SetRegistrationCode(string code)
		{
			try
			{
				// The code is stored before it is checked, so even a non-matching code replaces
				// the stored one; the result reports whether it now matches.
				regcode = code;
				return (IsRegistered);
			}
			catch (Exception)
			{
				return(false);
			}
		}

		public static void ShowAboutScreen()
		{
			System.Drawing.Image icon = GraphicsManager.GetImage("product_icon.gif");
			DorsaVia.Windows.Forms.AboutForm myfrm;

			if(IsRegistered)
			{
				// When registered, the form gets fixed values and a null expression.
				myfrm = new DorsaVia.Windows.Forms.AboutForm(
					"GPSmeter",
					ConfigManager.LongVersionString,
					icon,
					ConfigManager.VersionCustom,
					"121212",
					(string)null,
					ConfigManager.LangID,
                    ConfigManager.ownername);
			}
			else
			{
				// When not registered, it gets prodid_PL and the substituted expression in their
				// place.
				myfrm = new DorsaVia.Windows.Forms.AboutForm(
					"GPSmeter",
					ConfigManager.LongVersionString,
					icon,
					ConfigManager.VersionCustom,
					prodid_PL,
					RPN,
					ConfigManager.LangID,
					ConfigManager.ownername);
			}

			myfrm.ShowDialog();
			// Any non-empty code returned by the dialog is stored and saved without being checked
			// here; IsRegistered evaluates it on its next read.
			if(myfrm.RegCode.Length>0)
			{
				regcode = myfrm.RegCode;
				ConfigManager.SaveConfigData();
			}
		}

		public static void SetLanguage(string lang)
		{
			// The LangID setter retargets the language manager, and saving then persists the
			// choice to the file.
			LangID = lang;
			SaveConfigData();
		}

		#endregion

		public static void SaveConfigData()
		{
			// Does nothing before LoadConfigData. The fence's current center and radius are copied
			// into the store before writing, so fence changes made on the object survive a
			// restart.
			if(myConfigManager!=null)
			{
				// save GeoFence
				ConfigManager.GeoFenceCenter = GeoFence.CurrentCenter;
				ConfigManager.GeoFenceRadius = GeoFence.CurrentRadius;

				myConfigManager.Save(true);
			}
		}
		public static void LoadConfigData()
		{
			// The config file lives in the home path under the fixed name from dbfile.
			string dbfilexml = Functions.Homepath+"\\"+dbfile;
			if(!File.Exists(dbfilexml))
			{
				// Checked before the store is created or loaded, so a first run is detected before
				// any file is written.
				firststart = true;
			}
			// The store is created only once; later calls reload into the same object.
			if(myConfigManager==null)
				myConfigManager = new DorsaVia.ConfigManager(dbfilexml);	
			myConfigManager.Load(true);
			
			// Pushes the loaded sound and accuracy settings into GPSinterface, because stored
			// values alone do not reach it.
			GPSinterface.PositionSoundsEnabled = ConfigManager.positionsound;
			GPSinterface.FixSoundsEnabled = ConfigManager.systemsounds;
			GPSinterface.SetMaximumHDOP(ConfigManager.maxhdop);
			GPSinterface.SetMaximumVDOP(ConfigManager.maxvdop);

			// With system sounds off, the fence's alarm sound is muted even though its alarm flag
			// is on. This is the first GeoFence access in this method, so the fence is created
			// from values just loaded.
			if(ConfigManager.systemsounds==false && ConfigManager.GeoFence_alarms)
				ConfigManager.GeoFence.AlarmSoundEnabled = false;
			
			// Reapplies the stored center and radius, which matters on a reload when the fence
			// already existed.
			ConfigManager.GeoFence.SetFence(GeoFenceCenter,GeoFenceRadius);

			// get owner
			ownername = Functions.ReadOwnerinformation();

			// language setup
			myLanguageManager = new LanguageManager("EN",ConfigManager.LangID);
			// A new language manager replaces any earlier one on each call, starting from EN and
			// the stored language id, and receives translations for six languages from embedded
			// resources.
			myLanguageManager.AddTranslation("EN",Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._translations.EN"));
			myLanguageManager.AddTranslation("DE",Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._translations.DE"));
			myLanguageManager.AddTranslation("ES",Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._translations.ES"));
			myLanguageManager.AddTranslation("FR",Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._translations.FR"));
			myLanguageManager.AddTranslation("IT",Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._translations.IT"));
			myLanguageManager.AddTranslation("RU",Assembly.GetExecutingAssembly().GetManifestResourceStream("GPSmeter._translations.RU"));
		}
	}
}
