using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Threading;
using GeoFramework;

namespace GPSmeter.Core
{
	/// <summary>
	/// Static store of the waypoints (POIs). Each waypoint lives in its own file,
	/// <c>_waypoints\&lt;n&gt;.wyp</c> beside the program, written in the .msr convention: UTF-16, a
	/// 'WAYPOINT' header line, then 'key';'value' lines escaped by Functions.PrepareForSave, the
	/// image as base64 JPEG. Every member may be called from any thread.
	/// </summary>
	public static class WaypointsManager
	{
		/// <summary>
		/// Guards the list and the selection.
		/// </summary>
		static readonly object myLock = new object();

		/// <summary>
		/// Serialises file writes, so a waypoint is never written by two threads at once.
		/// </summary>
		static readonly object mySaveLock = new object();

		static List<Waypoint> myWaypoints = new List<Waypoint>();

		/// <summary>
		/// -1 means no waypoint is selected.
		/// </summary>
		static int currentwaypointid = -1;

		static Thread myLoadingThread;

		static bool isloading = false;

		/// <summary>
		/// Runs on the first use of any member and starts loading the saved waypoints on their own
		/// thread; IsLoading tells whether the list is still filling.
		/// </summary>
		static WaypointsManager()
		{
			LoadWaypoints();
		}

		/// <summary>
		/// True while the saved waypoints are being read.
		/// </summary>
		public static bool IsLoading
		{
			get { return isloading; }
		}

		/// <summary>
		/// The number of waypoints.
		/// </summary>
		public static int Count
		{
			get
			{
				lock (myLock)
				{
					return myWaypoints.Count;
				}
			}
		}

		/// <summary>
		/// The waypoint at the index, or null for an unknown index.
		/// </summary>
		public static Waypoint Get(int index)
		{
			lock (myLock)
			{
				if ((index >= 0) && (index < myWaypoints.Count))
					return myWaypoints[index];
				else
					return null;
			}
		}

		/// <summary>
		/// Appends a waypoint; it is written by Waypoint2File or SaveWaypoints. Waypoints made in
		/// the same millisecond (an import) get the same file name from Waypoint, so one whose
		/// file name is taken gets a numbered one.
		/// </summary>
		public static void Add(Waypoint wp)
		{
			lock (myLock)
			{
				string filename = wp.Filename;
				for (int k = 1; FileTaken(filename); k++)
					filename = wp.Filename.Substring(0, wp.Filename.Length - 4) + "_" + k + ".wyp";
				if (filename != wp.Filename)
					wp.Filename = filename;
				myWaypoints.Add(wp);
			}
		}

		/// <summary>
		/// Whether a listed waypoint uses the file name; the caller holds the lock.
		/// </summary>
		private static bool FileTaken(string filename)
		{
			for (int i = 0; i < myWaypoints.Count; i++)
			{
				if (myWaypoints[i].Filename == filename)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Puts a waypoint in place of the one at the index. The new one takes over the old one's
		/// file and creation time, so the file is overwritten rather than duplicated.
		/// </summary>
		public static void Replace(int index, Waypoint wp)
		{
			lock (myLock)
			{
				if ((index >= 0) && (index < myWaypoints.Count))
				{
					wp.Filename = myWaypoints[index].Filename;
					wp.Created = myWaypoints[index].Created;
					myWaypoints[index] = wp;
				}
			}
		}

		/// <summary>
		/// Removes the waypoint at the index and deletes its file. The selection is cleared,
		/// because the indexes behind it shift.
		/// </summary>
		public static void RemoveAt(int index)
		{
			lock (myLock)
			{
				if ((index >= 0) && (index < myWaypoints.Count))
				{
					try
					{
						lock (mySaveLock)
						{
							if (File.Exists(myWaypoints[index].Filename))
								File.Delete(myWaypoints[index].Filename);
						}
					}
					catch (Exception)
					{
					}
					myWaypoints.RemoveAt(index);
					currentwaypointid = -1;
				}
			}
		}

		/// <summary>
		/// Index of the selected waypoint, -1 for none. An index outside the list clears the
		/// selection.
		/// </summary>
		public static int CurrentWaypointID
		{
			get
			{
				lock (myLock)
				{
					if ((currentwaypointid >= 0) && (currentwaypointid < myWaypoints.Count))
						return currentwaypointid;
					else
						return -1;
				}
			}
			set
			{
				lock (myLock)
				{
					if ((value >= 0) && (value < myWaypoints.Count))
						currentwaypointid = value;
					else
						currentwaypointid = -1;
				}
			}
		}

		/// <summary>
		/// The selected waypoint, or null when none is selected.
		/// </summary>
		public static Waypoint CurrentWaypoint
		{
			get
			{
				lock (myLock)
				{
					if ((currentwaypointid >= 0) && (currentwaypointid < myWaypoints.Count))
						return myWaypoints[currentwaypointid];
					else
						return null;
				}
			}
		}

		#region Save

		/// <summary>
		/// Writes every changed waypoint to its file; on a foreground thread of its own unless
		/// block is true.
		/// </summary>
		public static void SaveWaypoints(bool block)
		{
			if (!block)
			{
				Thread t = new Thread(new ThreadStart(SavingThread));
				// A foreground thread, so the files are finished even if the UI closes first.
				t.IsBackground = false;
				t.Start();
			}
			else
				SavingThread();
		}

		private static void SavingThread()
		{
			Waypoint[] all;
			lock (myLock)
			{
				all = myWaypoints.ToArray();
			}
			for (int i = 0; i < all.Length; i++)
			{
				if (all[i].Changed)
					Waypoint2File(all[i]);
			}
		}

		/// <summary>
		/// Writes one waypoint to its file (wp.Filename) and clears its Changed flag.
		/// </summary>
		public static void Waypoint2File(Waypoint wp)
		{
			lock (mySaveLock)
			{
				try
				{
					if (!Directory.Exists(Functions.WaypointsPath))
						Directory.CreateDirectory(Functions.WaypointsPath);

					StreamWriter sw = new StreamWriter(wp.Filename, false, Encoding.Unicode);
					sw.WriteLine("'WAYPOINT'");
					sw.WriteLine("'name';'" + Functions.PrepareForSave(wp.Name) + "'");
					sw.WriteLine("'description';'" + Functions.PrepareForSave(wp.Description) + "'");
					sw.WriteLine("'created';'" + Functions.PrepareForSave(wp.Created) + "'");
					sw.WriteLine("'latitude';'" + Functions.PrepareForSave(wp.Latitude.DecimalDegrees) + "'");
					sw.WriteLine("'longitude';'" + Functions.PrepareForSave(wp.Longitude.DecimalDegrees) + "'");
					sw.WriteLine("'altitude';'" + Functions.PrepareForSave(wp.Altitude.ToMeters().Value) + "'");
					if (wp.Image != null)
					{
						MemoryStream ms = new MemoryStream();
						wp.Image.Save(ms, ImageFormat.Jpeg);
						sw.WriteLine("'image';'" + new string(new DorsaVia.Base64Encoder(ms.ToArray()).GetEncoded()) + "'");
						ms.Close();
					}
					sw.Flush();
					sw.Close();
					wp.Changed = false;
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion

		#region Load

		private static void LoadWaypoints()
		{
			// Set before the thread starts, so IsLoading is true as soon as the constructor ends.
			isloading = true;
			myLoadingThread = new Thread(new ThreadStart(LoadingThread));
			myLoadingThread.Priority = ThreadPriority.BelowNormal;
			myLoadingThread.IsBackground = true;
			myLoadingThread.Start();
		}

		private static void LoadingThread()
		{
			List<Waypoint> loaded = new List<Waypoint>();
			try
			{
				if (Directory.Exists(Functions.WaypointsPath))
				{
					string[] files = Directory.GetFiles(Functions.WaypointsPath, "*.wyp");
					for (int i = 0; i < files.Length; i++)
					{
						Waypoint wp = LoadFromFile(files[i]);
						if (wp != null)
							loaded.Add(wp);
					}
				}
				// Oldest first, so the order does not depend on the file system.
				loaded.Sort(delegate(Waypoint a, Waypoint b) { return a.Created.CompareTo(b.Created); });

				lock (myLock)
				{
					// Waypoints added meanwhile stay behind the loaded ones; one already written
					// to its file before the folder was read is not taken twice.
					for (int i = loaded.Count - 1; i >= 0; i--)
					{
						if (FileTaken(loaded[i].Filename))
							loaded.RemoveAt(i);
					}
					myWaypoints.InsertRange(0, loaded);
					if (currentwaypointid >= 0)
						currentwaypointid += loaded.Count;
				}
			}
			catch (Exception)
			{
			}
			isloading = false;
		}

		/// <summary>
		/// Reads one .wyp file; null when it has no 'WAYPOINT' header or cannot be read. A broken
		/// line is skipped alone.
		/// </summary>
		private static Waypoint LoadFromFile(string filename)
		{
			try
			{
				string name = "";
				string description = "";
				DateTime created = DateTime.Now;
				double lat = 0, lon = 0, alt = 0;
				Image image = null;
				char[] sep = { ';' };
				char[] quote = { '\'' };

				StreamReader sr = new StreamReader(filename, Encoding.Unicode);
				string line = sr.ReadLine();
				if (line == null || line.Split(sep)[0].Trim(quote).CompareTo("WAYPOINT") != 0)
				{
					sr.Close();
					return null;
				}
				while ((line = sr.ReadLine()) != null)
				{
					try
					{
						string[] parts = line.Split(sep);
						string value = parts[1].Trim(quote);
						switch (parts[0].Trim(quote))
						{
							case "name":
								name = Functions.PrepareStringFromLoad(value);
								break;
							case "description":
								description = Functions.PrepareStringFromLoad(value);
								break;
							case "created":
								created = Functions.PrepareDateTimeFromLoad(value);
								break;
							case "latitude":
								lat = Functions.PrepareDoubleFromLoad(value);
								break;
							case "longitude":
								lon = Functions.PrepareDoubleFromLoad(value);
								break;
							case "altitude":
								alt = Functions.PrepareDoubleFromLoad(value);
								break;
							case "image":
								// The stream stays open: the bitmap reads from it for its lifetime.
								image = new Bitmap(new MemoryStream(new DorsaVia.Base64Decoder(value.Trim().ToCharArray()).GetDecoded()));
								break;
						}
					}
					catch (Exception)
					{
					}
				}
				sr.Close();

				Waypoint wp = new Waypoint(new Position3D(new Latitude(lat), new Longitude(lon), new Distance(alt, DistanceUnit.Meter)), name, description);
				// Named the way Waypoint names its files, so names compare equal.
				wp.Filename = Functions.WaypointsPath + "\\" + Path.GetFileName(filename);
				wp.Created = created;
				wp.Image = image;
				// Only what changes after loading needs saving.
				wp.Changed = false;
				return wp;
			}
			catch (Exception)
			{
				return null;
			}
		}

		#endregion

		#region Export

		/// <summary>
		/// Writes all waypoints into one KML, GPX or CSV file (UTF-8), built from the waypoints'
		/// own pieces with the same head and tail as Waypoint.ToString(format).
		/// </summary>
		/// <returns>false when no file was written</returns>
		public static bool ExportAllTo(string file, Waypoint.Exporters format)
		{
			Waypoint[] all;
			lock (myLock)
			{
				all = myWaypoints.ToArray();
			}
			if (all.Length == 0)
				return false;

			try
			{
				// The head and tail are what Waypoint.ToString puts around a single piece.
				string single = all[0].ToString(format);
				string piece = Piece(all[0], format);
				int at = single.IndexOf(piece);
				string head = single.Substring(0, at);
				string tail = single.Substring(at + piece.Length);

				StreamWriter exportFile = new StreamWriter(file, false, Encoding.UTF8);
				exportFile.Write(head);
				for (int i = 0; i < all.Length; i++)
					exportFile.WriteLine(Piece(all[i], format));
				exportFile.Write(tail);
				exportFile.Flush();
				exportFile.Close();
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// The part of one waypoint in an export file.
		/// </summary>
		private static string Piece(Waypoint wp, Waypoint.Exporters format)
		{
			switch (format)
			{
				case Waypoint.Exporters.KML:
					return wp.ToKMLPlacemark();
				case Waypoint.Exporters.GPX:
					return wp.ToGPXWaypoint();
				default:
					return wp.ToCSVRaw();
			}
		}

		#endregion
	}
}
