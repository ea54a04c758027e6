/*
 * Imports GPX and KML files on background threads. Tracks and line strings become measurements,
 * and waypoints and Point placemarks become waypoints. parseGPX and parseKML store the filename in
 * a static field, wait for any earlier import of the same format to finish, then start a runner
 * that walks the file node by node with an XmlTextReader. Measurements are registered with
 * MeasurementsManager as soon as their start tag is seen, filled point by point, and recalculated
 * once at the end. When reading ends, whether normally or through an error, both managers save and
 * the matching done event fires.
 */
using System;
using System.Threading;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using Microsoft.Win32;

namespace GPSmeter.Core
{
	/// <summary>
	/// Ihis is an manager that can import route / track files and waypoint files.
	/// </summary>
	public class ImportManager
	{
		/// <summary>
		/// Is there an measurement imported currently?
		/// </summary>
		private static bool importingGPX = false;
		/// <summary>
		/// The thread that imports GPX files.
		/// </summary>
		private static Thread t_importGPX = null;
		/// <summary>
		/// The filename of the gpx file to import.
		/// </summary>
		private static string s_importFilenameGPX = "";

		/// <summary>
		/// A delegate for an import done event.
		/// </summary>
		/// <param name="fromFile">the file, that was imported</param>
		public delegate void d_importDoneGPX(string  fromFile);
		/// <summary>
		/// The import is done event.
		/// </summary>
		public static event d_importDoneGPX ImportDoneGPX;

		/// <summary>
		/// Indicates an measurement is imporing right now.
		/// </summary>
		public static bool ImportingGPX
		{
			get
			{
				return ImportManager.importingGPX;
			}
		}

		public static void parseGPX(string filename)
		{
			// Joining the previous thread first means only one GPX import runs at a time, and
			// s_importFilenameGPX is not overwritten while a runner still reads it; the caller
			// blocks until that earlier import ends.
			if(ImportManager.t_importGPX != null)
				ImportManager.t_importGPX.Join();
			ImportManager.s_importFilenameGPX = filename;
			ImportManager.t_importGPX = new Thread(new ThreadStart(ImportManager.fromGPX_RUNNER));
			// As a background thread it does not keep the process alive if the application exits
			// during an import.
			ImportManager.t_importGPX.IsBackground = true;
			ImportManager.t_importGPX.Priority = ThreadPriority.BelowNormal;
			ImportManager.t_importGPX.Start();
		}
		
		private static void fromGPX_RUNNER()
		{
			// Set on the import thread itself, so ImportingGPX can still read false for a short
			// moment after parseGPX returns.
			importingGPX = true;

			// A missing file skips parsing but still falls through to the save and the done event
			// below.
			if(File.Exists(s_importFilenameGPX))
			{
				try
				{
					XmlTextReader reader = new XmlTextReader(s_importFilenameGPX);
					// With no resolver the reader does not fetch external DTDs or entities that
					// the file refers to.
					reader.XmlResolver = null;
					while(reader.Read())
					{
						switch(reader.NodeType)
						{
							case XmlNodeType.Element:
								if(reader.Name.Equals("trk"))
								{
									// The measurement is added to the manager before any point is
									// read, with Importing status, so it is already listed while
									// it fills.
									Measurement m = new Measurement();
									m.Status = Measurement.MeasurementStatus.Importing;
									MeasurementsManager.Add(m);
									bool schleife = false;
									// This inner loop consumes everything up to the matching
									// </trk>, so the outer loop resumes after the track.
									while(!schleife && reader.Read())
									{
										switch(reader.NodeType)
										{
											case XmlNodeType.Element:
												if(reader.Name.Equals("name"))
												{
													// Read steps onto the child text node, whose Value
													// is the element's content.
													reader.Read();
													m.Name = reader.Value;
												}
												if(reader.Name.Equals("desc"))
												{
													reader.Read();
													m.Description = reader.Value;
												}
												if(reader.Name.Equals("trkpt"))
												{
													// parseDoubleValue maps both ',' and '.' to the
													// current culture's separator, so "48.1351" parses
													// as 48.1351 even where ',' is the separator; a
													// missing attribute makes it throw, which ends the
													// import at the outer catch.
													double lat = Functions.parseDoubleValue(reader.GetAttribute("lat"));
													double lon = Functions.parseDoubleValue(reader.GetAttribute("lon"));
													// These defaults are used when a trkpt has no time
													// or ele child: the current time and an elevation of
													// 0 m.
													DateTime time = DateTime.Now;
													double e = 0;
													// Scans the trkpt's children up to its end tag;
													// other child elements are read past and ignored.
													while(reader.Read())
													{
													if(reader.NodeType == XmlNodeType.Element && reader.Name.Equals("ele"))
													{
														reader.Read();
														// we expect meters!
														e = double.Parse(reader.Value.Replace(".", Functions.GetFloatPointCharacter()));
													}
													if(reader.NodeType == XmlNodeType.Element && reader.Name.Equals("time"))
													{
														reader.Read();
														// DateTime.Parse follows the current culture; the
														// value is converted with ToUniversalTime when the
														// point is built below.
														time = DateTime.Parse(reader.Value);
													}
													if(reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals("trkpt"))
														break;
													}
													// AddNoRecalculate only appends; derived values are
													// computed once at </trk> instead of after every
													// point.
													m.AddNoRecalculate(new MeasurementPoint(new GeoFramework.Position3D(new GeoFramework.Latitude(lat), new GeoFramework.Longitude(lon), new GeoFramework.Distance(e, GeoFramework.DistanceUnit.Meter)), time.ToUniversalTime()));
												}
												break;
											case XmlNodeType.EndElement:
												if(reader.Name.Equals("trk"))
												{
													// Recalculation runs once over all imported points,
													// then the status leaves Importing.
													m.RecalculateValues(false, true);
													m.Status = Measurement.MeasurementStatus.Stopped;
													schleife = true;
												}
												break;
										}
									}
								}
								if(reader.Name.Equals("wpt"))
								{
									Waypoint w = new Waypoint();
									w.Latitude = new GeoFramework.Latitude(Functions.parseDoubleValue(reader.GetAttribute("lat")));
									w.Longitude = new GeoFramework.Longitude(Functions.parseDoubleValue(reader.GetAttribute("lon")));
									// Fields are filled from child elements, and the waypoint is
									// handed to WaypointsManager only at </wpt>.
									bool schleife = false;
									while(!schleife && reader.Read())
									{
										switch(reader.NodeType)
										{
											case XmlNodeType.Element:
												if(reader.Name.Equals("time"))
												{
													reader.Read();
													w.Created = DateTime.Parse(reader.Value);
												}
												if(reader.Name.Equals("name"))
												{
													reader.Read();
													w.Name = reader.Value;
												}
												if(reader.Name.Equals("desc"))
												{
													reader.Read();
													w.Description = reader.Value;
												}
												break;
											case XmlNodeType.EndElement:
												if(reader.Name.Equals("wpt"))
												{
													WaypointsManager.Add(w);
													schleife = true;
												}
												break;
										}
									}
								}
								break;
						}
					}
					// Reached only when reading finishes without an exception; any exception
					// abandons the rest of the file silently, keeping measurements and waypoints
					// already added.
					reader.Close();
				}
				catch(Exception)
				{
				}
			}
			// Saving and the event happen on every path, including a missing file and a parse
			// error.
			MeasurementsManager.SaveMeasurements(true);
			WaypointsManager.SaveWaypoints(true);
			if(ImportManager.ImportDoneGPX != null)
				ImportManager.ImportDoneGPX(s_importFilenameGPX);
			// Cleared after the event, so handlers of ImportDoneGPX still see ImportingGPX as
			// true.
			importingGPX = false;
		}


		#region KML
		/// <summary>
		/// The filename of the KML file to import.
		/// </summary>
		private static string s_importFilenameKML = "";
		/// <summary>
		/// Is there an measurement imported currently?
		/// </summary>
		private static bool importingKML = false;
		/// <summary>
		/// The thread that imports KML files.
		/// </summary>
		private static Thread t_importKML = null;

		/// <summary>
		/// A delegate for an import done event.
		/// </summary>
		/// <param name="fromFile">the file, that was imported</param>
		public delegate void d_importDoneKML(string  fromFile);
		/// <summary>
		/// The import is done event.
		/// </summary>
		public static event d_importDoneKML ImportDoneKML;


		public static void parseKML(string filename)
		{
			// Same one-at-a-time rule as parseGPX, but with KML's own thread, filename and flag,
			// so a GPX and a KML import can run at the same time.
			if(ImportManager.t_importKML != null)
				ImportManager.t_importKML.Join();
			ImportManager.s_importFilenameKML = filename;
			ImportManager.t_importKML = new Thread(new ThreadStart(ImportManager.fromKML_RUNNER));
			ImportManager.t_importKML.IsBackground = true;
			ImportManager.t_importKML.Priority = ThreadPriority.BelowNormal;
			ImportManager.t_importKML.Start();
		}
     
		/// <summary>
		/// Indicates an measurement is imporing right now.
		/// </summary>
		public static bool ImportingKML
		{
			get
			{
				return ImportManager.importingKML;
			}
		}
		
		private static void fromKML_RUNNER()
		{
			importingKML = true;

			if(File.Exists(s_importFilenameKML))
			{
				try
				{
					XmlTextReader reader = new XmlTextReader(s_importFilenameKML);
					reader.XmlResolver = null;
					while(reader.Read())
					{
						// Only content inside a Placemark is used; everything outside is read past
						// by this loop.
						if(reader.NodeType == XmlNodeType.Element && reader.Name.Equals("Placemark"))
						{
							// An unnamed Placemark gets the 14-digit Functions.Timestamp of the
							// current time; name and desc are copied when Point or LineString is
							// met, so they only apply if they come earlier in the Placemark.
							string name = Functions.Timestamp;
							string desc = "";
							bool schleife = false;

							// read next...
							while(!schleife && reader.Read())
							{
								switch(reader.NodeType)
								{
									case XmlNodeType.Element:
										if(reader.Name.Equals("name"))
										{
											reader.Read();
											name = reader.Value;
										}
										// Accepts both desc and the KML description element.
										if(reader.Name.Equals("desc") || reader.Name.Equals("description"))
										{
											reader.Read();
											desc = reader.Value;
										}
										// is it an waypoint?
										if(reader.Name.Equals("Point"))
										{
											Waypoint w = new Waypoint();
											w.Name = name;
											w.Description = desc;
									
											// Reads up to </Point>; if several coordinates
											// elements appear, the last one wins.
											while(reader.Read())
											{
												if(reader.NodeType == XmlNodeType.Element && reader.Name.Equals("coordinates"))
												{
													reader.Read();
													string coords = reader.Value;
													// A malformed coordinate string leaves the position
													// as the Waypoint constructor set it, but the
													// waypoint is still added below.
													try
													{
														double lat = 0;
														double lon = 0;
														double alt = 0;
														// google earth has this LONG,LAT,ALT format...
														lon = Functions.parseDoubleValue(coords.Substring(0, coords.IndexOf(",")));
														// Example: "11.58,48.14,520" gives lon 11.58,
														// leaving "48.14,520", which gives lat 48.14 and alt
														// 520; "11.58,48.14" has no second comma, so alt
														// stays 0.
														coords  = coords.Substring(coords.IndexOf(",") + 1);
														if(coords.IndexOf(",") < 0)
														{
															lat = Functions.parseDoubleValue(coords);
														}
														else
														{
															lat = Functions.parseDoubleValue(coords.Substring(0, coords.IndexOf(",")));
															coords = coords.Substring(coords.IndexOf(",") + 1);
															alt = Functions.parseDoubleValue(coords);
														}
														w.Latitude = new GeoFramework.Latitude(lat);
														w.Longitude = new GeoFramework.Longitude(lon);
														w.Altitude = new GeoFramework.Distance(alt, GeoFramework.DistanceUnit.Meter);
													}
													catch(Exception)
													{ }
												}
												if(reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals("Point"))
													break;
											}
											WaypointsManager.Add(w);
										}

										// is it an measurement?
										if(reader.Name.Equals("LineString"))
										{
											Measurement m = new Measurement();
											m.Name = name;
											m.Description = desc;
											m.Status = Measurement.MeasurementStatus.Importing;
											// Registered with Importing status before any
											// coordinate is read, as in the GPX path.
											MeasurementsManager.Add(m);

											while(reader.Read())
											{
												if(reader.NodeType == XmlNodeType.EndElement && reader.Name.Equals("LineString"))
													break;

												// read all coordinates
												if(reader.NodeType == XmlNodeType.Element && reader.Name.Equals("coordinates"))
												{
													reader.Read();
													// One bad tuple ends parsing of this coordinates
													// element; points already added stay in the
													// measurement.
													try
													{
														// Line breaks become spaces so tuples can be split
														// on ' ' alone; tabs are not treated as separators.
														string coords = reader.Value.Replace("\r", " ").Replace("\n", " ").Trim();
														// Taken once, so every point of this line string
														// shares the same timestamp.
														DateTime dt = DateTime.Now;
														// Splits off one tuple per pass. "11.5,48.1,500
														// 11.6,48.2,510" yields "11.5,48.1,500" and leaves
														// "11.6,48.2,510", which has no space and is taken
														// whole on the next pass.
														while(coords.Length > 0)
														{
															string val = "";
															if(coords.IndexOf(" ") < 0)
															{
																val = coords.Trim();
																coords = "";
															}
															else
															{
																val = coords.Substring(0, coords.IndexOf(" ")).Trim();
																coords = coords.Substring(coords.IndexOf(" ") + 1).Trim();
															}
															// Skips empty pieces left by runs of spaces.
															if(val.Trim().Length > 0)
															{
																double lat = 0;
																double lon = 0;
																double alt = 0;
																// google earth has this LONG,LAT,ALT format...
																lon = Functions.parseDoubleValue(val.Substring(0, val.IndexOf(",")));
																val = val.Substring(val.IndexOf(",") + 1);
																if(val.IndexOf(",") < 0)
																{
																	lat = Functions.parseDoubleValue(val);
																}
																else
																{
																	lat = Functions.parseDoubleValue(val.Substring(0, val.IndexOf(",")));
																	val = val.Substring(val.IndexOf(",") + 1);
																	alt = Functions.parseDoubleValue(val);
																}
												m.AddNoRecalculate(new MeasurementPoint(new GeoFramework.Position3D(new GeoFramework.Latitude(lat), new GeoFramework.Longitude(lon), new GeoFramework.Distance(alt, GeoFramework.DistanceUnit.Meter)), dt));
															}
														}
													}
													catch(Exception)
													{ }
												}
											}
											// Recalculated once after all tuples; unlike the GPX
											// path, the second argument is false.
											m.RecalculateValues(false, false);
											m.Status = Measurement.MeasurementStatus.Stopped;
										}
									break; // NodeType.Element:
								
									case XmlNodeType.EndElement:
										// Ends this Placemark's loop; a Placemark holding both a
										// Point and a LineString yields both a waypoint and a
										// measurement.
										if(reader.Name.Equals("Placemark"))
										{
											schleife = true;
										}
									break; // NodeTypeEndElement:
								}
							} // while(!schleife && reader.Read())
						} // if(reader.NodeType == XmlNodeType.Element && reader.Name.Equals("Placemark"))

					}
					reader.Close();
				}
				catch(Exception)
				{
				}
			}
			// As for GPX, saving and ImportDoneKML happen even when the file is missing or parsing
			// failed, and importingKML is cleared only after the handlers return.
			MeasurementsManager.SaveMeasurements(true);
			WaypointsManager.SaveWaypoints(true);
			if(ImportManager.ImportDoneKML != null)
				ImportManager.ImportDoneKML(s_importFilenameKML);
			importingKML = false;
		}


		#endregion
	}
}
