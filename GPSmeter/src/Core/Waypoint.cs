/*
 * Holds one waypoint (name, description, creation time, coordinates, an optional image and a file
 * path) and turns it into KML, GPX or CSV text. Constructors take the position from the current
 * GPS fix, from a given position or from explicit arguments. Each constructor assigns a file name
 * made of the waypoints folder plus the tick count. Every settable property marks the point as
 * changed. ToString wraps one formatter's fragment in its document header, and ExportTo writes
 * that text to a file. GetImage builds a name label with an optional thumbnail lazily on a pool
 * thread.
 */
using System;
using System.Text;
using GeoFramework;
using DorsaVia.GPS;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace GPSmeter.Core
{
	public class Waypoint
	{
		/// <summary>
		/// Форматы экспорта путевой точки
		/// </summary>
		public enum Exporters
		{
			KML = 0,
			GPX = 1,
			CSV = 2
		}

		private String name;
		private String description;
		private Image image;
		private Longitude longitude;
		private Latitude latitude;
		private Distance altitude;
		private DateTime created;
		/// <summary>
		/// Cached label bitmap built by ThreadProc; stays null until the worker finishes, and is
		/// distinct from the user-set image field.
		/// </summary>
		private Image myImage;
		/// <summary>
		/// Starts false and the constructors write fields directly, so a freshly built point is not
		/// flagged as changed.
		/// </summary>
		private bool changed = false;
		private string filename="";
		/// <summary>
		/// Fill colour for every part of the label bitmap not covered by the name box or the
		/// thumbnail.
		/// </summary>
		private Color myTransparentColor = Color.Blue;

		/// <summary>
		/// Создает путевую точку. В качестве имени вводит Путевая точка + текущая дата, широта долгота берутся по данным от GPS
		/// </summary>
		public Waypoint()
		{
			created = DateTime.Now;
			name = ConfigManager.myLanguageManager.Translate("Waypoint") + " " + Functions.Timestamp;
			// Without a GPS fix the point gets empty coordinates and an empty description instead
			// of failing.
			if (GPSinterface.CurrentPosition3D != null)
			{
				latitude = GPSinterface.CurrentPosition3D.Latitude;
				longitude = GPSinterface.CurrentPosition3D.Longitude;
				altitude = GPSinterface.CurrentPosition3D.Altitude;
				// Description is latitude, longitude and altitude, each formatted by the
				// measurement settings and joined with " - ".
				description = MeasurementsManager.FormatLatitude(Latitude.DecimalDegrees) + " - " + MeasurementsManager.FormatLongitude(Longitude.DecimalDegrees) + " - " + MeasurementsManager.FormatLength(Altitude, true, true); 
			}
			else
			{
				latitude = Latitude.Empty;
				longitude = Longitude.Empty;
				altitude = Distance.Empty;
				description = "";
			}
			// TickCount is milliseconds since system start, so two points created within the same
			// tick receive the same file name.
			this.filename = Functions.WaypointsPath + "\\" + Environment.TickCount + ".wyp";
		}
		/// <summary>
		/// Путевая точка: параметры создаются на основе данных переменной Position, которая передается в конструктор.
		/// </summary>
		/// <param name="pos">Позиция</param>
		public Waypoint(Position3D pos)
		{
			created = DateTime.Now;
			name = ConfigManager.myLanguageManager.Translate("Waypoint") + " " + Functions.Timestamp;
			// Same as the parameterless constructor, but the position comes from the argument;
			// null is accepted and gives empty coordinates.
			if (pos != null)
			{
				latitude = pos.Latitude;
				longitude = pos.Longitude;
				altitude = pos.Altitude;
				description = MeasurementsManager.FormatLatitude(Latitude.DecimalDegrees) + " - " +MeasurementsManager.FormatLongitude(Longitude.DecimalDegrees) + " - " +  MeasurementsManager.FormatLength(Altitude, true, true); 
			}
			else
			{
				latitude = Latitude.Empty;
				longitude = Longitude.Empty;
				altitude = Distance.Empty;
				description = "";
			}
			this.filename = Functions.WaypointsPath + "\\" + Environment.TickCount + ".wyp";
		}

		/// <summary>
		/// Конструктор с параметрами
		/// </summary>
		/// <param name="position">позиция</param>
		/// <param name="name">имя</param>
		/// <param name="description">описание</param>
		public Waypoint(Position3D position, string name, string description)
		{
			created = DateTime.Now;
			this.name = name;
			this.description = description;
			// Unlike the other constructors, position is read directly and must not be null; name
			// and description are stored as given.
			latitude = position.Latitude;
			longitude = position.Longitude;
			altitude = position.Altitude;
			this.filename = Functions.WaypointsPath + "\\" + Environment.TickCount + ".wyp";
		}

		/// <summary>
		/// Загружает иконку
		/// </summary>
		/// <returns>картинка с иконкой</returns>
		public Image GetImage()
		{
			// The first calls queue ThreadProc and return null, so callers must handle null and
			// ask again later. Every call made before the worker stores its result queues another
			// build.
			if (myImage == null)
			{
				System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ThreadProc));
				return null;
			}
			return myImage;
		}

		/// <summary>
		/// Builds the label: a white, black-framed box with the name in green and, if Image is set,
		/// a square thumbnail below the box at the right edge.
		/// </summary>
		private void ThreadProc(Object stateInfo)
		{
			if (myImage == null)
			{
				// A 1×1 bitmap only supplies a Graphics to measure the name text; it is disposed
				// once the size is known.
				Image img = new Bitmap(1, 1);
				Graphics g = Graphics.FromImage(img);
				Font namefont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Regular);
				SizeF textSize = g.MeasureString(Name, namefont);
				g.Dispose();
				img.Dispose();

				int imgsize, bscroll, d, dd;

				if (Image != null)
				{
					// Thumbnail side is a twelfth of the screen width, or a sixteenth in
					// landscape; 480 wide portrait gives 40 px, and 640×480 landscape also gives
					// 40 px.
					imgsize = Screen.PrimaryScreen.Bounds.Width/12;
					if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
					{
						imgsize = Screen.PrimaryScreen.Bounds.Width / 16;
					}
					// Height adds the thumbnail side plus 3 px below the name box; width follows
					// the text width plus 4.
					img = new Bitmap((int) (textSize.Width + 4), (int) (textSize.Height + imgsize + 3));
				}
				else
				{
					img = new Bitmap((int) (textSize.Width + 4), (int) (textSize.Height + 4));
				}

				g = Graphics.FromImage(img);
				// Clearing first leaves everything outside the name box and thumbnail in the fill
				// colour.
				g.Clear(myTransparentColor);
				g.FillRectangle(new SolidBrush(Color.White), 0, 0, img.Width, (int) textSize.Height + 4);
				g.DrawRectangle(new Pen(Color.Black), 0, 0, img.Width - 1, (int) textSize.Height + 3);
				g.DrawString(Name, namefont, new SolidBrush(Color.Green), 2, 2);
				if (Image != null)
				{
					// Same side length as imgsize above, recomputed for drawing.
					bscroll = Screen.PrimaryScreen.Bounds.Width/12;
					if (Screen.PrimaryScreen.Bounds.Width > Screen.PrimaryScreen.Bounds.Height)
					{
						bscroll = Screen.PrimaryScreen.Bounds.Width / 16;
					}
					d = Image.Width;
					// Crops a centred d×d square: a 100×160 portrait image gives d=100 and dd=30,
					// taking rows 30–129; a square image gives dd=0.
					dd = (Image.Height - d) / 2;
					if (Image.Width > Image.Height)
					{
						// In landscape, d is the height and dd shifts the crop sideways; a 160×100
						// image takes columns 30–129.
						d = Image.Height;
						dd = (Image.Width - d) / 2;
						g.DrawImage(Image, new Rectangle(img.Width - bscroll, (int) textSize.Height + 3, bscroll, bscroll), new Rectangle(dd, 0, d, d), GraphicsUnit.Pixel);
					}
					else
					{
						g.DrawImage(Image, new Rectangle(img.Width - bscroll, (int) textSize.Height + 3, bscroll, bscroll), new Rectangle(0, dd, d, d), GraphicsUnit.Pixel);
					}
					g.DrawRectangle(new Pen(Color.Black), new Rectangle(img.Width - bscroll, (int) textSize.Height + 3, bscroll - 1, bscroll - 1));
				}
				g.Dispose();
				// Assigned only after drawing finishes, so a non-null value seen by GetImage is
				// already fully drawn.
				myImage = img;
			}
		}

		/// <summary>
		/// Признак "имелись изменения в точке". Будет true, если были произведены изменения в точке 
		/// </summary>
		public bool Changed
		{
			get{return changed;}
			set{changed = value;}
		}

		/// <summary>
		/// Имя файла точки
		/// </summary>
		public string Filename
		{
			get{return filename;}
			set
			{
				filename = value;
				changed = true;
			}
		}
		
		/// <summary>
		/// Дата создания точки
		/// </summary>
		public DateTime Created
		{
			get{return created;}
			set
			{
				created = value;
				changed = true;
			}
		}

		/// <summary>
		/// Имя путевой точки 
		/// </summary>
		public String Name
		{
			get { return name; }
			set 
			{
				name = value;
				changed = true;
			}
		}

		/// <summary>
		/// Описание путевой точки 
		/// </summary>
		public String Description
		{
			get { return description; }
			set 
			{
				description = value;
				changed = true;
			}
		}

		/// <summary>
		/// Широта точки
		/// </summary>
		public Latitude Latitude
		{
			get { return latitude; }
			set 
			{
				latitude = value;
				changed = true;
			}
		}

		/// <summary>
		/// Долгота точки
		/// </summary>
		public Longitude Longitude
		{
			get { return longitude; }
			set 
			{
				longitude = value;
				changed = true;
			}
		}

		/// <summary>
		/// Высота точки
		/// </summary>
		public Distance Altitude
		{
			get { return altitude; }
			set 
			{
				altitude = value;
				changed = true;
			}
		}

		/// <summary>
		/// Иконка путевой точки
		/// </summary>
		public Image Image
		{
			get { return image; }
			set 
			{
				image = value;
				changed = true;
			}
		}

		/// <summary>
		/// Возвращает позицию 
		/// </summary>
		public Position3D Position3D
		{
			// A new Position3D is built from the current fields on each read; Equals compares
			// these.
			get { return new Position3D(Latitude, Longitude, Altitude); }
		}

		/// <summary>
		/// Возвращает позицию 
		/// </summary>
		public GeoFramework.Position Position
		{
			get { return new GeoFramework.Position(Latitude, Longitude); }
		}


        /// <summary>
        /// Преобразует в формат google Kml Placemark
        /// </summary>
        /// <returns>placemark string</returns>
        public string ToKMLPlacemark()
        {
            StringBuilder waypointKmlString = new StringBuilder();
            String lon, lat, alt;

            waypointKmlString.Append("<Placemark><name>");
            // Escape replaces XML special characters in name and description so they cannot break
            // the surrounding markup.
            waypointKmlString.Append(System.Security.SecurityElement.Escape(Name));
            waypointKmlString.Append("</name><description>");
            waypointKmlString.Append(System.Security.SecurityElement.Escape(Description));
			waypointKmlString.Append("</description><Style><IconStyle><Icon><href>root://icons/palette-4.png</href><x>160</x><y>128</y><w>32</w><h>32</h></Icon></IconStyle></Style><LookAt><longitude>");
            // The number is converted with the current culture, then a decimal comma becomes a
            // point, so the output uses a point whatever the locale.
            lon = Longitude.DecimalDegrees + "";
            lon = lon.Replace(",",".");
            waypointKmlString.Append(lon);
            waypointKmlString.Append("</longitude><latitude>");
            lat = Latitude.DecimalDegrees + "";
            lat = lat.Replace(",",".");
            waypointKmlString.Append(lat);
            waypointKmlString.Append("</latitude><altitude>");
            alt = (Altitude.ToMeters().Value + "");
            alt = alt.Replace(",", ".");
            waypointKmlString.Append(alt);
            waypointKmlString.Append("</altitude></LookAt>");
            // Coordinates go in longitude, latitude, altitude order, reusing the strings already
            // converted for LookAt.
            waypointKmlString.Append("<Point><coordinates>");
            waypointKmlString.Append(lon);
            waypointKmlString.Append(",");
            waypointKmlString.Append(lat);
            waypointKmlString.Append(",");
            waypointKmlString.Append(alt);
            waypointKmlString.Append("</coordinates></Point></Placemark>");
            return waypointKmlString.ToString();
        }

        /// <summary>
        /// Преобразует в формат wypt xml
        /// </summary>
        /// <returns>wpt string</returns>
        public string ToGPXWaypoint()
        {
            StringBuilder waypointGpxString = new StringBuilder();
            String lon, lat, alt;

            // Latitude and longitude go into attributes, with the same comma-to-point conversion
            // as the KML output.
            waypointGpxString.Append("<wpt lat=\"");
            lat = Latitude.DecimalDegrees + "";
            lat = lat.Replace(",", ".");
            waypointGpxString.Append(lat);
            waypointGpxString.Append("\" lon=\"");
            lon = Longitude.DecimalDegrees + "";
            lon = lon.Replace(",", ".");
            waypointGpxString.Append(lon);
            waypointGpxString.Append("\"><ele>");
            alt = (Altitude.ToMeters().Value + "");
            alt = alt.Replace(",", ".");
            waypointGpxString.Append(alt);
            waypointGpxString.Append("</ele><name>");
            waypointGpxString.Append(System.Security.SecurityElement.Escape(Name));
            // Unlike the name, the description is not escaped but placed in a CDATA section as
            // written.
            waypointGpxString.Append("</name><desc><![CDATA[");
            waypointGpxString.Append(Description);
            waypointGpxString.Append("]]></desc></wpt>");
            return waypointGpxString.ToString();
        }

        /// <summary>
        /// Преобразует в строку в формате Csv
        /// </summary>
        /// <returns>Csv-string</returns>
        public String ToCSVRaw()
        {
            StringBuilder waypointRawString = new StringBuilder();

            // Semicolons separate fields, so any inside name or description become colons; Name
            // and Description must be non-null here.
            waypointRawString.Append(Name.Replace(";", ":"));
            waypointRawString.Append(";");
            waypointRawString.Append(Description.Replace(";", ":"));
            waypointRawString.Append(";");
            // Date, time and the numbers below use the current culture's formats without the
            // comma-to-point conversion, so the row's text depends on the locale.
            waypointRawString.Append(Created.ToLongDateString() + " " + Created.ToLongTimeString());
            waypointRawString.Append(";");
            waypointRawString.Append(Latitude.DecimalDegrees);
            waypointRawString.Append(";");
            waypointRawString.Append(Longitude.DecimalDegrees);
            waypointRawString.Append(";");
            waypointRawString.Append(Altitude.ToMeters().Value);
            return waypointRawString.ToString();
        }

        /// <summary>
        /// Преобразует путевую точку в строку с заданными спомощь параметра выходными данными
        /// </summary>
        /// <returns>строка</returns>
        public string ToString(Exporters format)
        {
            StringBuilder outputString = new StringBuilder();

            // An Exporters value outside the three cases matches nothing and yields an empty
            // string.
            switch (format)
            {
                case Exporters.KML:
                    // KML and GPX wrap the single fragment in a complete document, while CSV
                    // returns the bare row with no header.
                    outputString.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><kml xmlns=\"http://earth.google.com/kml/2.1\"><Document>");
                    outputString.Append(ToKMLPlacemark());
					outputString.Append("</Document></kml>");
					break;

                case Exporters.GPX:
					outputString.Append("<?xml version=\"1.0\"?><gpx version=\"1.0\" creator=\"DorsaVia GPSmeterPE\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"http://www.topografix.com/GPX/1/0\" xsi:schemaLocation=\"http://www.topografix.com/GPX/1/0 http://www.topografix.com/GPX/1/0/gpx.xsd\">");
                    outputString.Append(ToGPXWaypoint());
                    outputString.Append("</gpx>");

					break;
                
                case Exporters.CSV:
                    outputString.Append(ToCSVRaw());
                    break;
            }
            return outputString.ToString();
        }

        
        /// <summary>
        /// экспортирует файл в строку в заданном формате
        /// </summary>
        /// <param name="filename">имя файла</param>
        /// <param name="format">Формат</param>
        /// <returns>false, если файл не записан</returns>
        public bool ExportTo(string filename, Exporters format)
        {
            try
            {
                // Passing false overwrites an existing file; UTF-8 agrees with the encoding
                // declared in the KML header.
                StreamWriter exportFile = new StreamWriter(filename, false, System.Text.Encoding.UTF8);
                // Each case passes the same format through, so the result equals writing
                // ToString(format).
                switch (format)
                {
                    case Exporters.KML:
                        exportFile.WriteLine(ToString(Exporters.KML));
                        break;

                    case Exporters.GPX:
                        exportFile.WriteLine(ToString(Exporters.GPX));
						break;

                    case Exporters.CSV:
                        exportFile.WriteLine(ToString(Exporters.CSV));
                        break;
                }
                exportFile.Flush();
                exportFile.Close();


            }
            catch (Exception)
            {
                // Any exception from opening or writing the file is reported only as false.
                return false;
            }
            return true;
        }

		/// <summary>
		/// Сравнивает две точки и возвращает true если они одинаковые 
		/// </summary>
		/// <param name="wpt">сравнивающая точка</param>
		public bool Equals(Waypoint wpt)
		{
			// Equality uses name, description and position only; creation time, file name and
			// image are ignored. wpt and its Name and Description must be non-null.
			if (wpt.Name.Equals(Name) && wpt.Description.Equals(Description) && wpt.Position3D.Equals(Position3D))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
    }
}
