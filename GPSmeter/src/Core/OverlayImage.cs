using System;
using System.Text;

using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using System.Collections.Generic;
using DorsaVia;
using GeoFramework;


namespace GPSmeter.Core
{
	/// <summary>
	/// the class to hold one overlay image.
	/// </summary>
	public class OverlayImage
	{
		private Image myImage;
		private List<CalibrationPoint> myPoints = new List<CalibrationPoint>();
		public String Name = "";
		public bool IsLoading;
		public String Description = "";

		private String myFilename = "";

		private System.Threading.Thread loadingThread;

		/// <summary>
		/// Bounds stay at -1.0 until Recalculate runs with an image and at least two points;
		/// latitude bounds are in degrees.
		/// </summary>
		private double latMin = -1.0;
		private double latMax = -1.0;
		private double lonMin = -1.0;
		private double lonMax = -1.0;

		private Position myNorthwest = Position.Empty;
		private Position mySoutheast = Position.Empty;

		/// <summary>
		/// creates a new instance of the <see cref="OverlayImage" /></summary>
		public OverlayImage ()
		{
			Reset ();
		}

		/// <summary>
		/// resets all data for this instance.
		/// </summary>
		public void Reset ()
		{
			// Dispose failures are swallowed. Bounds and corners are not cleared here, but
			// GeoRectangle and CalculatePosition ignore them until an image and two points exist
			// again.
			try {
				if (myImage != null) {
					myImage.Dispose ();
					myImage = null;
				}
			} catch (Exception) {
			}
			myPoints.Clear ();
		}

		/// <summary>
		/// Disposes data
		/// </summary>
		public void Dispose ()
		{
			Reset ();
		}

		/// <summary>
		/// Indicates whether this instance can calculate coordinates.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance can calculate coordinates; otherwise, <c>false</c>.
		/// </returns>
		public bool CanCalculateCoordinates {
			get {
				// Two points are the minimum: one fixes the offset, the second the scale on each
				// axis.
				if ((myImage != null) && (myPoints.Count > 1)) {
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// Gets the center of the image
		/// </summary>
		/// <value>The center.</value>
		public Position Center {
			get {
				if (CanCalculateCoordinates) {
					return CalculatePosition (new Point (myImage.Width / 2, myImage.Height / 2));
				} else {
					return Position.Empty;
				}
			}
		}
	
		/// <summary>
		/// Gets the Radius
		/// </summary>
		/// <value>The Radius.</value>
		public Distance Radius {
			get {
				if (CanCalculateCoordinates) {
					// Distance from the center east to the southeast longitude, i.e. half the
					// image width along the center latitude.
					return new Position (this.Center.Latitude, this.Center.Longitude).DistanceTo (new Position (this.Center.Latitude, Southeast.Longitude));
				} else {
					return Distance.Empty;
				}
			}
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		/// <value>The filename.</value>
		public String Filename {
			get { return myFilename;}
		}

		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <value>The image.</value>
		public Image Image {
			get { return myImage; }
			set {
				// Setting an image drops all calibration points, so points must be added after the
				// image.
				Reset ();
				myImage = value;
			}
		}

		/// <summary>
		/// Adds a calibration point
		/// </summary>
		/// <param name="cp">The calibration point</param>
		public void CalibrationPoint_Add (CalibrationPoint cp)
		{
			myPoints.Add (cp);
			Recalculate ();
		}
		
        /// <summary>
		/// Gets the amount of calibration points.
		/// </summary>
		/// <value>The amount of calibration points.</value>
		public int CalibrationPoint_Count {
			get { return myPoints.Count; }
		}
		
		/// <summary>
		/// Gets the requested calibration point.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns></returns>
		public CalibrationPoint CalibrationPoint_Get (int id)
		{
			return myPoints [id];
		}

		/// <summary>
		/// Gets a rectangle for this overlay map
		/// </summary>
		/// <value>The geo rectangle.</value>
		public GeographicRectangle GeoRectangle {
			get {
				if (CanCalculateCoordinates) {
					return new GeographicRectangle (myNorthwest, mySoutheast);
				} else {
					return GeographicRectangle.Empty;
				}
			}
		}
		
		/// <summary>
		/// Checks if a position lies on this map
		/// </summary>
		/// <param name="pos">The position to check</param>
		/// <returns></returns>
		public Boolean OnMap (Position pos)
		{
			if (GeoRectangle.IsEmpty) {
				return false;
			} else {
				return GeoRectangle.IsOverlapping (pos);
			}
		}
		
		/// <summary>
		/// Recalculate the northwest and southeast coordinate pair from calibration points
		/// </summary>
		private void Recalculate ()
		{
			// Each pair of points extrapolates the four image edges from point i and the pair's
			// scale, then all pairs are averaged. Latitude works in Mercator y. Example: height
			// 400, points at Y=100 and Y=300 with y 0.80 and 0.78 give 0.0001 per pixel, so latMax
			// 0.81 and latMin 0.77.
			if (CanCalculateCoordinates) {
				latMin = 0.0;
				latMax = 0.0;
				lonMin = 0.0;
				lonMax = 0.0;
				int amount = 0;
				for (int i = 0; i < myPoints.Count - 1; i++) {
					for (int h = 1 + i; h < myPoints.Count; h++) {
						// Absolute differences assume the image has north up and east to the
						// right.
						double lat = Math.Abs (ConvertLatitude (new Latitude (myPoints [i].Latitude)) - ConvertLatitude (new Latitude (myPoints [h].Latitude)));
						int dY = Math.Abs (myPoints [i].ImagePoint.Y - myPoints [h].ImagePoint.Y);
						int dX = Math.Abs (myPoints [i].ImagePoint.X - myPoints [h].ImagePoint.X);
						if (dY == 0 || dX == 0)
							continue;
						latMin += ConvertLatitude (new Latitude (myPoints [i].Latitude)) - ((lat * (myImage.Height - myPoints [i].ImagePoint.Y)) / dY);
						latMax += ConvertLatitude (new Latitude (myPoints [i].Latitude)) + ((lat * (myPoints [i].ImagePoint.Y)) / dY);

						double lon = Math.Abs (myPoints [i].Longitude - myPoints [h].Longitude);
						lonMin += myPoints [i].Longitude - ((lon * myPoints [i].ImagePoint.X) / dX);
						lonMax += myPoints [i].Longitude + ((lon * (myImage.Width - myPoints [i].ImagePoint.X)) / dX);

						amount += 1;
					}
				}
				if (amount == 0)
					return;
				// Divides by the pairs used, n(n-1)/2 (3 for three points) when no two points share a row or
				// column, and turns Mercator
				// y back into degrees; longitude is averaged linearly.
				latMin = Latitude.FromRadians (ReConvertLatitude (latMin / amount)).DecimalDegrees;
				latMax = Latitude.FromRadians (ReConvertLatitude (latMax / amount)).DecimalDegrees;
				lonMin /= amount;
				lonMax /= amount;
				myNorthwest = new Position (new Latitude (latMax), new Longitude (lonMin));
				mySoutheast = new Position (new Latitude (latMin), new Longitude (lonMax));
			}
		}
        #region Coordinate-Calculations

		public Position Northwest {
			get { return myNorthwest; }
		}
		
		public Position Southeast {
			get { return mySoutheast; }
		}
		
		/// <summary>
		/// Gets the Position of an imagepoint
		/// </summary>
		/// <param name="point">The point</param>
		/// <returns>The Position</returns>
		public Position CalculatePosition (Point point)
		{
			if (CanCalculateCoordinates) {
				double lonDiff = lonMax - lonMin;
				// Longitude is linear in X: width 400, lonMin 10, lonMax 12 and X=100 give 10.5.
				double lon = (point.X * lonDiff) / (myImage.Width) + lonMin;
				
				double latDiff = ConvertLatitude (new Latitude (latMax)) - ConvertLatitude (new Latitude (latMin));
				// Image Y grows downward, so it is flipped before the linear step in Mercator y.
				double lat = ((myImage.Height - point.Y) * latDiff) / myImage.Height + ConvertLatitude (new Latitude (latMin));
				
				return new Position (Latitude.FromRadians (ReConvertLatitude (lat)), new Longitude (lon));
			} else {
				return Position.Empty;
			}
		}
		
		/// <summary>
		/// Calculates the pixelcoordinates of an position
		/// </summary>
		/// <param name="pos">The that should be converted</param>
		/// <returns>A Point object that indicates the position.</returns>
		public Point CalculateImagePoint (Position pos)
		{
			if (CanCalculateCoordinates) {
				// Mercator y grows without bound towards the poles, so only latitudes within ±85°
				// map. Others return Point.Empty, which equals the top-left pixel (0,0).
				if ((pos.Latitude.DecimalDegrees <= 85.0) && (pos.Latitude.DecimalDegrees >= -85.0)) {
					double latDiff = ConvertLatitude (new Latitude (latMax)) - ConvertLatitude (new Latitude (latMin));
					double lonDiff = lonMax - lonMin;
					
					double lon = ((pos.Longitude.DecimalDegrees - lonMin) * myImage.Width) / lonDiff;
					double lat = myImage.Height - ((ConvertLatitude (pos.Latitude) - ConvertLatitude (new Latitude (latMin))) * myImage.Height) / latDiff;
					
					// The cast truncates toward zero; positions left of or above the image give
					// negative values.
					return new Point ((int)lon, (int)lat);
				}
			} 
			
			return Point.Empty;
		}
		
		private double ConvertLatitude (Latitude lat)
		{
			// Natural log of tan(π/4 + φ/2), the Mercator y; 0° gives 0 and 45° about 0.8814.
			return Math.Log10 (Math.Tan (Math.PI / 4 + (lat.ToRadians ().Value / 2.0))) / Math.Log10 (Math.E);
		}
		
		private double ReConvertLatitude (double y)
		{
			// Inverse of ConvertLatitude; the result is in radians, hence Latitude.FromRadians at
			// the callers.
			return 2 * Math.Atan (Math.Exp (y)) - Math.PI / 2;
		}
        #endregion
		#region skaler subimage
		/// <summary>
		/// Gets the skaled subimage.
		/// </summary>
		/// <param name="width">The width.</param>
		/// <param name="height">The height.</param>
		/// <param name="pTL">The p TL.</param>
		/// <param name="pBR">The p BR.</param>
		/// <returns></returns>
		public Image GetSkaledSubimage (int width, int height, Position pTL, Position pBR, Color bg)
		{
			// Any failure returns null; the caller owns the returned bitmap. A corner outside ±85°
			// maps to (0,0) as the source.
			try {
				Image i = new Bitmap (width, height);
				Graphics g = Graphics.FromImage (i);
				g.Clear (bg);

				if (myImage != null) {
					Point imgleft = CalculateImagePoint (pTL);
					Point imgright = CalculateImagePoint (pBR);

					g.DrawImage (myImage,
                                 new Rectangle(0, 0, width, height),
                                 new Rectangle(imgleft.X, imgleft.Y, imgright.X - imgleft.X, imgright.Y - imgleft.Y),
                                 GraphicsUnit.Pixel);
				}
				g.Dispose ();
				g = null;
				return i;
			} catch (Exception) {

			}
			return null;
		}

		#endregion
        #region File I/O

        public static string FloatPointCharacter {
            get {
                // Current culture's decimal separator, used to turn the file's "." back into a
                // number this culture parses.
                var nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                string numberDecimalSeparator = nfi.NumberDecimalSeparator;
                string numberGroupSeparator = nfi.NumberGroupSeparator;
                string negativeSign = nfi.NegativeSign;
                return numberDecimalSeparator;
            }
        }

        /// <summary>
		/// saves all properties including the the image and loaded points as a binary encoded string into xml file
		/// </summary>
		/// <param name="filename">Filename to save results in</param>
		/// <returns>If successful</returns>
		public bool SaveToFile (String filename)
		{
			try {
				// Create XmlDocument and rootNode
				XmlDocument d = new XmlDocument ();
				XmlNode root, n, n1;

				root = d.CreateElement ("overlay");
				d.AppendChild (root);
				{
					n = d.CreateElement ("name");
					n.InnerText = Name;
					root.AppendChild (n);

					n1 = d.CreateElement ("desc");
					n1.InnerText = Description;
					root.AppendChild (n1);
				}

				for (int i = 0; i < myPoints.Count; i++) {
					XmlNode nc, n2, n3, n4;
					nc = d.CreateElement ("calibrationpoint");
					{
						n2 = d.CreateElement ("point");
						// Stored as "x,y"; the loader splits on the first comma.
						n2.InnerText = myPoints [i].ImagePoint.X + "," + myPoints [i].ImagePoint.Y;
						n3 = d.CreateElement ("lat");
						// A comma becomes a dot so the file does not depend on the writing
						// culture; loading reverses this.
						n3.InnerText = myPoints [i].Latitude.ToString ().Replace (",", ".");
						n4 = d.CreateElement ("lon");
						n4.InnerText = myPoints [i].Longitude.ToString ().Replace (",", ".");

						nc.AppendChild (n2);
						nc.AppendChild (n3);
						nc.AppendChild (n4);
						root.AppendChild (nc);
					}
				}

				if (myImage != null) {
					// Save image as jpeg (way smaller in size than a png would be for overlay maps)
					try {
						// A failure here drops only the image element; the rest is still saved and
						// the method still returns true.
						XmlNode n2 = d.CreateElement ("image");
						MemoryStream s = new MemoryStream ();
						myImage.Save (s, System.Drawing.Imaging.ImageFormat.Jpeg);
						StringBuilder sb = new StringBuilder ();
						DorsaVia.Base64Encoder encode = new DorsaVia.Base64Encoder (s.ToArray ());
						char[] base64Chars = encode.GetEncoded ();
						for (int i = 0; i < base64Chars.Length; i++) {
							sb.Append (base64Chars [i]);
						}
						// CDATA keeps the base64 text as the single node the loader reads after
						// the image tag.
						XmlCDataSection cdata = d.CreateCDataSection (sb.ToString ());
						s.Close ();

						n2.AppendChild (cdata);
						root.AppendChild (n2);
					} catch (Exception) {
					}
				}

				d.Save (filename);
				// The filename is recorded only after the document is written.
				myFilename = filename;
				return true;
			} catch (Exception) {
				return false;
			}
		}

		private String loadFilename = "";

		/// <summary>
		/// loads all properties including the the image and loaded points as a binary encoded string from xml file
		/// </summary>
		/// <param name="filename">The file to load</param>
		public void LoadFromFile (String filename)
		{
			if (loadingThread != null) {
				// wenn schon ein thread besth, warten bis zuende geladen wurde
				loadingThread.Join ();
			}
			// The worker thread reads loadFilename, so it must be set before Start.
			loadFilename = filename;
			myFilename = filename;
			loadingThread = new System.Threading.Thread (new System.Threading.ThreadStart (LoadingRunner));

			// This returns before the data is ready. IsLoading turns true only once the worker
			// runs, so it can still read false right after this call.
			loadingThread.IsBackground = true;
			loadingThread.Priority = System.Threading.ThreadPriority.Normal;
			loadingThread.Start ();
		}

		/// <summary>
		/// This function is used to load an overlaymap from an XML file.
		/// </summary>
		public void LoadingRunner ()
		{
			// all old data should be deletet, we give it a new chance over here.
			Reset ();
			IsLoading = true;
			try {
				CalibrationPoint cp = null;

				XmlTextReader r = new XmlTextReader (loadFilename);
				// No resolver, so external DTDs and entities are not fetched.
				r.XmlResolver = null;
				r.WhitespaceHandling = WhitespaceHandling.None;

				while (r.Read ()) {
					// A point is added only at its closing tag, after point, lat and lon have
					// filled it.
					if (r.NodeType == XmlNodeType.EndElement) {
						switch (r.Name) {
							case "calibrationpoint":
								if (cp != null) {
									CalibrationPoint_Add (cp);
								}
								cp = null;
								break;
							default:
								break;
						}
					}

					if (r.NodeType == XmlNodeType.Element) {
						switch (r.Name) {
							case "name":
								r.Read ();
								Name = r.Value.Trim ();
								break;
							case "desc":
								r.Read ();
								Description = r.Value.Trim ();
								break;
							case "calibrationpoint":
								cp = new CalibrationPoint ();
								break;
							case "point":
								r.Read ();
								int x = int.Parse (r.Value.Substring (0, r.Value.IndexOf (",")));
								int y = int.Parse (r.Value.Substring (r.Value.IndexOf (",") + 1));
								// Outside a calibrationpoint element cp is null; the exception
								// ends the load through the outer catch, which resets.
								cp.ImagePoint = new Point (x, y);
								break;
							case "lat":
								r.Read ();
								cp.Latitude = double.Parse (r.Value.Replace (".", FloatPointCharacter));
								break;
							case "lon":
								r.Read ();
								cp.Longitude = double.Parse (r.Value.Replace (".", FloatPointCharacter));
								break;
							case "image":
								try {
									r.Read ();
									char[] chars = r.Value.Trim ().ToCharArray ();
									DorsaVia.Base64Decoder decoder = new DorsaVia.Base64Decoder (chars);

									// Assigned to the field, not the Image property, so points
									// already read are kept.
									myImage = new Bitmap (new System.IO.MemoryStream (decoder.GetDecoded ()));

									if (myImage == null) {
										Reset ();
									}
								} catch (Exception) {
									// A bad image also drops the points read so far; points after
									// it are still added.
									Reset ();
								}
								break;
							default:
								break;
						}
					}
				}
				r.Close ();
				// Points are written before the image, so their adds ran without an image and
				// computed nothing; bounds are built here.
				Recalculate ();
			} catch (Exception) {
				// Any parse error clears image and points; Name and Description keep whatever was
				// read.
				Reset ();
			}
			IsLoading = false;
		}
		#endregion
	}
}
