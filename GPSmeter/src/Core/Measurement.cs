/*
 * Records a GPS track on a background thread, keeps running statistics over its points, and saves
 * it to a semicolon-separated text file or exports it as KML, GPX or CSV. Start launches Runner,
 * which samples the GPS interface at the configured interval and adds points through Add. Each Add
 * updates the distance, altitude and speed totals step by step through RecalculateValues. Save,
 * Load, LoadFull and the exporters each do their work on a separate thread and report progress
 * through Status, MPStatusCounter and the read-once StatusChanged flag. Changed marks unsaved
 * edits: SaveRunner writes only when it is set, and LoadRunner clears it after reading. A partial
 * load stops at the count line and leaves the measurement Unloaded until LoadFull reads the
 * points.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GeoFramework;
using DorsaVia.GPS;
using System.Drawing;
using System.Xml;


namespace GPSmeter.Core
{
	/// <summary>
	/// A GPS measurement with its points, markers and statistics.
	/// </summary>
	public class Measurement
	{

		#region Available Exporters

			/// <summary>
			/// Selects which writer ExportTo starts on its own thread.
			/// </summary>
			public enum Exporters
			{
				KML,
				CSV,
				GPX,
			}

		#endregion

		#region Name and Description

			private string myName = "";
			/// <summary>
			/// Setting Name or Description marks the measurement as changed, so SaveRunner writes
			/// it on the next save.
			/// </summary>
			public string Name 
			{ 
				get{ return myName; } 
				set{ myName=value; Changed=true; }
			}

			private string myDescription = "";
			public string Description 
			{ 
				get{ return myDescription; } 
				set{ myDescription=value; Changed=true; }
			}

		#endregion 

		#region Markers

			/// <summary>
			/// User-placed positions kept apart from the recorded track; Clear leaves them
			/// untouched, and only a loaded 'markers' line replaces them.
			/// </summary>
			private PositionCollection Markers = new PositionCollection();

			public void AddMarker(Position pos)
			{
				Markers.Add(pos);
				Changed = true;
			}
			
			public int CountMarkers
			{
				get{ return Markers.Count; }
			}

			/// <summary>
			/// Returns null instead of throwing for an index outside 0..CountMarkers-1;
			/// DeleteMarker likewise ignores such an index and then leaves Changed unset.
			/// </summary>
			public Position GetMarker(int i)
			{
				if(i>=0 && i<Markers.Count)
					return Markers[i];
				else
					return null;
			}

			public void DeleteMarker(int i)
			{
				if(i>=0 && i<Markers.Count)
				{
					Markers.RemoveAt(i);
					Changed = true;
				}
			}

		#endregion

		#region Config and Values

			/// <summary>
			/// Runner sleeps this long in each loop; UseMilisecondsInterval only produces 100 or
			/// 1000, but a loaded file can set any value through its delayTimeMS line.
			/// </summary>
			private int delayTimeMS = 1000;  // Measuring interval in ms (100 or 1.000, default 1.000)

			/// <summary>
			/// Any interval below 1000 ms counts as the fast mode; setting true selects 100 ms and
			/// false selects 1000 ms. Changing it does not set Changed.
			/// </summary>
			public bool UseMilisecondsInterval 
			{
				get
				{
					if(delayTimeMS<1000)
						return true;
					else
						return false;
				}

				set
				{
					if(value==true)
						delayTimeMS = 100;
					else
						delayTimeMS = 1000;
				}
			}

			public int MeteringInterval 
			{
				get { return delayTimeMS; }
			}

			/// <summary>
			/// Public running totals, filled by RecalculateValues, by Runner's time meter or by
			/// LoadRunner, and reset by Clear.
			/// </summary>
			public TimeSpan MeteringTime = TimeSpan.Zero;
			public TimeSpan NoMoveTime = TimeSpan.Zero;
			public Distance DistanceAltitude = Distance.Empty;
			public Distance DistanceAltitudePOS = Distance.Empty;
			public Distance DistanceAltitudeNEG = Distance.Empty;
			public Distance Distance3D = Distance.Empty;
			public Distance Distance2D = Distance.Empty;

			public Speed MaximumSpeed = Speed.Empty;
			public Speed MinimumSpeed = Speed.Empty;

			public Distance MaximumAltitude = Distance.Empty;
			public Distance MinimumAltitude = Distance.Empty;
				
		#endregion

		#region Distances

			/// <summary>
			/// Picks the ground-only or the altitude-inclusive track length depending on the global
			/// showgndroutes setting.
			/// </summary>
			public Distance Distance
			{
				get
				{
					if(ConfigManager.showgndroutes==true)
						return Distance2D;
					else
						return Distance3D;
				}
			}

			public Area AreaMarkers
			{
				get
				{
					return this.Markers.Area;
				}
			}

			/// <summary>
			/// Treats the markers as a closed polygon: the collection's Perimeter plus the segment
			/// from the last marker back to the first. With two or fewer markers there is no
			/// polygon, and Empty is returned.
			/// </summary>
			public Distance PerimeterMarkers
			{
				get
				{
					if(this.Markers.Count>2)
						return (this.Markers.Perimeter + this.Markers[0].DistanceTo(this.Markers[this.Markers.Count-1]));
					else
						return Distance.Empty;
				}
			}

		#endregion


		#region Constructors

			/// <summary>
			/// Creator for the Measurement class
			/// </summary>
			public Measurement()
			{
				// The creation time serves as the default name and, through DBFilename, as the
				// basis of the file name.
				myCreatingTime=DateTime.Now;
				Name=myCreatingTime.ToString();
				// The description is the current GPS position when one is available; otherwise it
				// stays empty.
				Position3D p = GPSinterface.CurrentPosition3D;
				if(p!=null)
					Description = p.ToString();
				// Clear also sets Changed, so a fresh measurement counts as unsaved.
				Clear();
			}

			/// <summary>
			/// Creator for the Measurement class
			/// </summary>
			public Measurement(bool autosaving)
			{
				// Same as the parameterless constructor, but lets the caller switch off the
				// autosave that Runner triggers.
				autoSaveingEnabled = autosaving;
				myCreatingTime=DateTime.Now;
				Name=myCreatingTime.ToString();
				Position3D p = GPSinterface.CurrentPosition3D;
				if(p!=null)
					Description = p.ToString();
				Clear();
			}

			/// <summary>
			/// Creator for the Measurement class
			/// </summary>
			public Measurement(string name, string description)
			{
				// Unlike the other constructors, this one does not query the GPS interface.
				Name=name;
				Description=description;
				myCreatingTime=DateTime.Now;
				Clear();
			}

		#endregion

		#region File and Status

			/// <summary>
			/// Read by Runner after each sample; when true, Runner calls AutoSave.
			/// </summary>
			private bool autoSaveingEnabled = true;

			public bool AutoSavingEnabled
			{
				get{ return this.autoSaveingEnabled; }
				set{ this.autoSaveingEnabled = value; }
			}

			private string dbFilename = "";
			public string DBFilename
			{
				get
				{
					// Built once and cached: the measurements folder, then the creation time
					// formatted by PrepareForSave, then ".msr". Changing Created afterwards does
					// not change a name that is already cached.
					if(dbFilename.Trim().Length==0)
					{
						dbFilename = Functions.MeasurementsPath + @"\" + Functions.PrepareForSave(Created) + ".msr";
					}
					return dbFilename;
				}
				set{ dbFilename = value; }
			}

			/// <summary>
			/// Set by any edit, any added point and any status change made through MyStatus.
			/// SaveRunner clears it before writing and LoadRunner clears it after reading;
			/// SaveRunner skips writing when it is false.
			/// </summary>
			public bool Changed;

			public enum MeasurementStatus
			{
				New,
				Running,
				Paused,
				Stopped,
				Loading,
				Saving,
				Unloaded,
				Exporting,
				Importing,
				AutoSaving,
			}

			private MeasurementStatus myStatus = MeasurementStatus.New;

			/// <summary>
			/// Internal write path for the status: unlike the public Status setter, it also sets
			/// Changed, so the new state reaches the next save.
			/// </summary>
			private MeasurementStatus MyStatus
			{ 
				set
				{
					myStatus = value;
					Changed = true;
					statusChanged = true;
				} 
			}

			/// <summary>
			/// Setting Status from outside raises StatusChanged but does not mark the measurement
			/// as changed. The exporters and the load and save runners also assign myStatus
			/// directly so that Changed stays untouched.
			/// </summary>
			public MeasurementStatus Status
			{ 
				get{ return myStatus; } 
				set{ myStatus=value; statusChanged = true; }
			}

			/// <summary>
			/// Loading shows the points read so far over the total taken from the file's count
			/// line. Saving and Exporting show the progress counter over the current point count,
			/// so 40 of 200 points written reads as the translated word followed by "40/200".
			/// </summary>
			public string StatusString
			{ 
				get
				{
					switch(Status)
					{
						case MeasurementStatus.New:
							return ConfigManager.myLanguageManager.Translate("New");
						case MeasurementStatus.Paused:
							return ConfigManager.myLanguageManager.Translate("Paused");
						case MeasurementStatus.Running:
							return ConfigManager.myLanguageManager.Translate("Running");
						case MeasurementStatus.Stopped:
							return ConfigManager.myLanguageManager.Translate("Stopped");
						case MeasurementStatus.Loading:
							return ConfigManager.myLanguageManager.Translate("Loading") + " " + Count + "/" + MPStatusCounter;
						case MeasurementStatus.Unloaded:
							return ConfigManager.myLanguageManager.Translate("Unloaded");
						case MeasurementStatus.Saving:
							return ConfigManager.myLanguageManager.Translate("Saving") + " " + MPStatusCounter + "/" + Count;
						case MeasurementStatus.Exporting:
							return ConfigManager.myLanguageManager.Translate("Exporting") + " " + MPStatusCounter + "/" + Count;
						case MeasurementStatus.Importing:
							return ConfigManager.myLanguageManager.Translate("Importing");
						case MeasurementStatus.AutoSaving:
							return ConfigManager.myLanguageManager.Translate("AutoSaving");
						default:
							return ConfigManager.myLanguageManager.Translate("Status unknown!");
					}
				} 
			}

			/// <summary>
			/// Shared progress counter: the point total read from the file during loading, and the
			/// index being written during saving or exporting.
			/// </summary>
			public int MPStatusCounter = 0;

			private bool statusChanged = false;
			/// <summary>
			/// Read-once flag: the first read after a change returns true and resets it, so only
			/// one poller sees each change.
			/// </summary>
			public bool StatusChanged 
			{
				get
				{
					if(statusChanged)
					{
						statusChanged = false;
						return true;
					}
					else
						return false;
				}
			}

			private DateTime myCreatingTime;
			public DateTime Created 
			{
				get{ return myCreatingTime; } 
				set{ myCreatingTime=value; Changed=true; }
			}

		#endregion

		#region Measurement

			/// <summary>
			/// Thread that runs Runner; isMeasuring is the loop flag that Stop clears to end it.
			/// </summary>
			private Thread myThread;
			private bool isMeasuring = false;

			/// <summary>
			/// Set by Stop and read at the end of Runner to decide whether the file is written.
			/// </summary>
			private bool saveAfterStop = true;

			public void Start()
			{
				if(!this.isMeasuring)
				{
					// A previous runner may still be in its last sleep after Stop; joining it
					// first keeps two runners from recording at once. The current-thread check
					// keeps a thread from joining itself.
					if(myThread!=null && myThread.IsAlive && myThread!=Thread.CurrentThread)
						myThread.Join();
					this.isMeasuring=true;
					myThread = new Thread(new ThreadStart(this.Runner));
					// A background thread, so an active measurement does not keep the process
					// alive.
					myThread.IsBackground = true;
					myThread.Name = "GPSmeter measurement thread";
					myThread.Start();
				}
			}

			/// <summary>
			/// While recording, clearing isMeasuring lets Runner finish its current sleep, then
			/// stop and save on its own thread. When not recording, Runner is called directly on
			/// the caller's thread: it skips the loop, sets Stopped, and saves if asked.
			/// </summary>
			public void Stop(bool save)
			{
				saveAfterStop = save;
				if(this.isMeasuring)
					this.isMeasuring=false;
				else
					this.Runner();

			}

			/// <summary>
			/// Runner keeps looping while paused, but records no points and adds no time.
			/// </summary>
			public void Pause()
			{
				MyStatus=Measurement.MeasurementStatus.Paused;
			}

			/// <summary>
			/// If no runner is active, a new one is started, and it sets Running itself; otherwise
			/// only the status is switched back.
			/// </summary>
			public void Resume()
			{
				if(this.isMeasuring==false)
					Start();
				else
					MyStatus=Measurement.MeasurementStatus.Running;
			}

		#endregion

		#region Runner

			/// <summary>
			/// Runs the measurement
			/// </summary>
			private void Runner()
			{
				// Uses MyStatus, so the Running state also marks the measurement as changed.
				this.MyStatus=Measurement.MeasurementStatus.Running;

				// Holds the latest sample, whether stored or not, so the stop and move transitions
				// below can decide what to store.
				MeasurementPoint mp0 = null;

				long loopStart;
				// Adds up the slept milliseconds so a point is considered only once per second.
				// With a 100 ms interval, ten loops pass (waiter 100, 200 … 1000) before a sample;
				// with 1000 ms, every loop samples.
				int waiter = 0;

				while(this.isMeasuring)   // isMeasuring is set to false by the Stop() method, this is the breaking
				{
					#region measuring

						loopStart = Environment.TickCount;
						Thread.Sleep(delayTimeMS);   // The interval time before next measurement

						waiter+=delayTimeMS;  // Timediscretion for a measurement point is necessary to determine the quality of the measurement point

						if(waiter >= 1000)
						{
							if(Status!=MeasurementStatus.Paused) // Waits at least to the next measurement
							{
								// While moving, a still sample held in mp0 is stored first, so the
								// end of a stop is recorded with its time; the moving sample
								// follows it.
								if(GPSinterface.IsMoving) // only save points while moving
								{
									// store still-point?
									if(mp0!=null && mp0.Speed.Value==0)   // a stillpoint has to be saved
										this.Add(mp0);    // store still point before moving point

									// Create returns null without a fix; then nothing is stored
									// and mp0 keeps its old value.
									MeasurementPoint mp1 = MeasurementPoint.Create();  // Creating a new measurement point from the current GPS data
									if(mp1!=null)   // If there is no valid measurement point (no GPS fix), a new measurement point will not be created
									{
										// store moving-point
										this.Add(mp1);
										mp0 = mp1;		// save also the last MP
									}

								}
								else if(GPSinterface.GotFix2D) // saving last stillpoint
								{
									// Only the first still sample of a stop is stored. Later still
									// samples replace mp0 without being stored, and the last of
									// them is written once movement resumes. Speed is forced to
									// AtRest, which the zero-speed checks here and the AtRest
									// check in RecalculateValues treat as a stop. When mp0 is
									// null, the first still sample is not stored.
									MeasurementPoint mps = MeasurementPoint.Create();
									if(mps!=null)
									{
										mps.Speed=Speed.AtRest;
										if(mp0!=null)
											if(mp0.Speed.Value!=0)   // if the last measurementpoint is not a stillpoint
												this.Add(mps);		 // store only the first stillpoint!
										mp0 = mps;		// save also the last MP
									}
								}
								// Autosave is tried after each one-second sample; AutoSave itself
								// decides whether enough new points justify writing.
								if(this.AutoSavingEnabled)
									this.AutoSave();
							}
							// Reset even while paused, so after resuming the next sample is again
							// a full second away.
							waiter=0;
						}

					#endregion

					#region time meter

					// The elapsed ticks cover both the sleep and the sampling work, so
					// MeteringTime follows wall-clock recording time whatever number of points was
					// stored. Time without movement is added whenever the GPS interface reports no
					// movement, whether or not there is a fix.
					if(this.Status != Measurement.MeasurementStatus.Paused)
					{
						this.AddMeteringTime(TimeSpan.FromMilliseconds(Environment.TickCount-loopStart));		// Add full metering time (thread- independent)

						if(!GPSinterface.IsMoving)
							this.AddNoMoveTime(TimeSpan.FromMilliseconds(Environment.TickCount-loopStart));		// Add time while not moving

					}	

					#endregion

				}  // while(this.isMeasuring)

				// Measurement stop reached

				this.isMeasuring=false; // remind the status for later purpose

				// Waits for a running save or autosave before the final save, because Save
				// replaces mySaveThread and the save flags that SaveRunner reads. The field is
				// copied first so the checks and the join use the same thread.
				Thread pendingSave = mySaveThread;
				if(pendingSave!=null && pendingSave.IsAlive && pendingSave!=Thread.CurrentThread)
					pendingSave.Join();

				this.MyStatus=MeasurementStatus.Stopped;
				
				// A non-blocking save; it writes because Changed was just set by the Stopped
				// status.
				if(saveAfterStop)
					this.Save(false, false);			// ... save the data ...
			}

		#endregion

		#region String Output

			/// <summary>
			/// Shows the status, the name, the recorded time and the distance chosen by
			/// showgndroutes, all formatted by MeasurementsManager.
			/// </summary>
			public override string ToString()
			{
				return "[" + StatusString + "] " 
					+ Name + " " + MeasurementsManager.FormatTimespan(this.MeteringTime, this.UseMilisecondsInterval) + " " 
					+ MeasurementsManager.FormatLength(Distance, true, false);
			}

		#endregion

		#region Functions

			/// <summary>
			/// The recorded track points; every element is a MeasurementPoint and is cast back in
			/// Get and RecalculateValues.
			/// </summary>
			private PositionCollection myPositions = new PositionCollection();

			/// <summary>
			/// Add a MeasurementPoint to the Measurement
			/// </summary>
			public void Add(MeasurementPoint mp)
			{
				// Updates the statistics only for the new last point and leaves the time totals
				// alone, because Runner's tick counter already keeps MeteringTime and NoMoveTime.
				if(myPositions!=null)
				{
					myPositions.Add(mp);
					this.RecalculateValues(true, false);
					this.Changed = true;
				}
			}

			/// <summary>
			/// For bulk insertion; the caller must run RecalculateValues(false, ...) afterwards, or
			/// the totals stay stale.
			/// </summary>
			public void AddNoRecalculate(MeasurementPoint mp)
			{
				myPositions.Add(mp);
				this.Changed = true;
			}

			/// <summary>
			/// Corners of the track's bounding box; with zero or one point, Empty is returned.
			/// </summary>
			public GeoFramework.Position TopLeft
			{
				get
				{
					if(myPositions.Count>1)
						return myPositions.Extent.Northwest;
					else
						return GeoFramework.Position.Empty;
				}
			}

			public GeoFramework.Position BottomRight
			{
				get
				{
					if(myPositions.Count>1)
						return myPositions.Extent.Southeast;
					else
						return GeoFramework.Position.Empty;
				}
			}

			/// <summary>
			/// Recalculate the values of all positions
			/// </summary>
			/// <param name="lastOnly">Recalculate only the last value (for real-time)</param>
			/// <param name="recalculateTimes">Parameter to avoid double-work, when loading data. Use false to block recalculation of time values!</param>
			public void RecalculateValues(bool lastOnly, bool recalculateTimes)
			{
				MeasurementPoint mp;	// <-current
				MeasurementPoint mpb;	// <-before current (one to the left)

				// With lastOnly, only the final point is processed against its predecessor, so the
				// running totals must already be right up to the point before it; a full pass
				// starts at index 0 and rebuilds every total. Example: steps of 10 m and 15 m give
				// Distance2D 25 m after the third point, and that cumulative 25 m is copied into
				// the point itself.
				int i=0;
				if(lastOnly==true)
					i=myPositions.Count-1;

				// An empty collection gives -1 here; clamping to 0 lets the loop simply not run.
				if(i<0)
					i=0;

				for(;i<myPositions.Count;i++)
				{
					mp = (MeasurementPoint)myPositions[i];

					// Reset counter for first entry
					if(i==0)
					{
						// Index 0 resets the totals, so a lastOnly call with a single point also
						// starts fresh. Time totals are reset only when recalculateTimes is true.
						if(recalculateTimes)
						{
							this.MeteringTime = TimeSpan.Zero;
							this.NoMoveTime = TimeSpan.Zero;
						}
						// store all
						this.MaximumAltitude = this.MinimumAltitude = mp.Altitude;

						// Infinity marks the speed extremes as unset; the second point replaces
						// it, so the first point's own speed is never compared.
						this.MaximumSpeed = this.MinimumSpeed = Speed.Infinity;

						this.Distance2D = Distance.Empty;
						this.Distance3D = Distance.Empty;

						this.DistanceAltitude = Distance.Empty;

					}
						
					// Calculate from second on
					else
					{
						mpb = (MeasurementPoint)myPositions[i-1];

						// calculate distance between mpb and mp
						double dist;
						dist = MeasurementsManager.CalculateDistance2D(mpb.Latitude.DecimalDegrees, mpb.Longitude.DecimalDegrees, mp.Latitude.DecimalDegrees, mp.Longitude.DecimalDegrees);
						// A negative result from the distance helper is not added.
						if(dist>=0)
							this.Distance2D += new Distance(dist, DistanceUnit.Meter);  // Add last distance

						// calculate distance between mpb and mp including altitude
						double dist3d;
						dist3d = MeasurementsManager.CalculateDistance3D(mpb.Latitude.DecimalDegrees, mpb.Longitude.DecimalDegrees, mpb.Altitude.ToMeters().Value, mp.Latitude.DecimalDegrees, mp.Longitude.DecimalDegrees, mp.Altitude.ToMeters().Value);
						if(dist3d>=0)
							this.Distance3D += new Distance(dist3d, DistanceUnit.Meter);

						// Each point stores a copy of the cumulative distance up to and including
						// itself.
						mp.Distance2D = new Distance(this.Distance2D.Value, this.Distance2D.Units);
						mp.Distance3D = new Distance(this.Distance3D.Value, this.Distance3D.Units);

						// calculate distance between mpb and mp in altitude
						Distance dista;
						dista = mp.Altitude - mpb.Altitude;
						// Climb and descent are kept apart. A step from 500 m to 520 m adds 20 m
						// to DistanceAltitude and DistanceAltitudePOS. A step back to 510 m adds
						// -10 m to DistanceAltitude and DistanceAltitudeNEG, which therefore
						// collects negative values.
						if(dista!=Distance.Invalid)
						{
							this.DistanceAltitude += dista;
							if(dista.Value>0)
								this.DistanceAltitudePOS += dista;
							if(dista.Value<0)
								this.DistanceAltitudeNEG += dista;
						}

						// Timediscretion is necessary!!! Has to be positive?! Counter have to be actualized
						TimeSpan tsc = TimeSpan.Zero;
						// Equal timestamps give zero; otherwise the difference is taken as is, so
						// a point older than its predecessor yields a negative span.
						if(!mp.Timestamp.Equals(mpb.Timestamp))
							tsc = mp.Timestamp-mpb.Timestamp;

						// Only a full recalculation with recalculateTimes rebuilds the times from
						// timestamps. The interval that ends at a point marked AtRest counts as
						// time without movement.
						if(recalculateTimes)
						{
							this.MeteringTime += tsc;  // Add time measuring time

							// Add time of not moving
							if(mp.Speed==Speed.AtRest)
								this.NoMoveTime += tsc;
						}
						
						// Get minimum and maximum altitude

						if(mp.Altitude.ToMeters().Value>this.MaximumAltitude.ToMeters().Value || this.MaximumAltitude==Distance.Empty)
							this.MaximumAltitude = mp.Altitude;

						// Empty marks an unset altitude extreme and is always replaced.
						if(mp.Altitude.ToMeters().Value<this.MinimumAltitude.ToMeters().Value || this.MinimumAltitude==Distance.Empty)
							this.MinimumAltitude = mp.Altitude;

						// Get minimum and maximum speed

						if(this.MaximumSpeed==Speed.Infinity)
							this.MaximumSpeed = mp.Speed;

						if(this.MinimumSpeed==Speed.Infinity)
							this.MinimumSpeed = mp.Speed;

						// Speeds are compared in metres per second, so values in different units
						// are ordered correctly.
						if(mp.Speed.ToMetersPerSecond().Value>this.MaximumSpeed.ToMetersPerSecond().Value)
							this.MaximumSpeed = mp.Speed;

						if(mp.Speed.ToMetersPerSecond().Value<this.MinimumSpeed.ToMetersPerSecond().Value)
							this.MinimumSpeed = mp.Speed;

					}	// (i==0) else

				}	// for
			}

			/// <summary>
			/// How many measurement points are there in the current Measurement
			/// </summary>
			public int Count
			{
				get 
				{ 
					// Recreates a missing collection so callers never see null; the count is then
					// 0.
					if(myPositions==null)
					{
						myPositions = new PositionCollection();
						return 0;
					}
					else
						return myPositions.Count; 
				}
			}

			/// <summary>
			/// Deletes all data
			/// </summary>
			public void Clear()
			{
				// Markers, name, description and status are kept; only the track and its totals
				// are reset.
				if(myPositions==null)
					myPositions = new PositionCollection();

				myPositions.Clear();  

				DistanceAltitude = Distance.Empty;
				DistanceAltitudeNEG = Distance.Empty;
				DistanceAltitudePOS = Distance.Empty;
				Distance3D = Distance.Empty;
				Distance2D = Distance.Empty;

				MeteringTime = TimeSpan.Zero;
				NoMoveTime = TimeSpan.Zero;

				MaximumSpeed = Speed.Empty;
				MinimumSpeed = Speed.Empty;

				MaximumAltitude = Distance.Empty;
				MinimumAltitude = Distance.Empty;

				this.Changed=true;
			}

			/// <summary>
			/// Gets a desired point if you know the index
			/// </summary>
			public MeasurementPoint Get(int index)
			{
				// Returns null for any index outside the track instead of throwing; First and Last
				// build on this and are null for an empty track.
				if(Count>0 && index>=0 && index<Count)
					return (MeasurementPoint)myPositions[index];
				else
					return null;
			}

			/// <summary>
			/// Gets the first point of this Measurement
			/// </summary>
			public MeasurementPoint First
			{
				get
				{
					if(Count>0)
						return Get(0);
					else
						return null;
				}
			}

			/// <summary>
			/// Gets the last point of this Measurement
			/// </summary>
			public MeasurementPoint Last
			{
				get
				{
					if(Count>0)
						return Get(Count-1);
					else
						return null;
				}
			}

			/// <summary>
			/// Exports this Measurement to a file
			/// </summary>
			public void ExportTo(string filename, Exporters exporter)
			{
				// Each exporter runs on its own foreground thread at below-normal priority, so the
				// process waits for a running export before exiting. The file name is handed over
				// in a field that a second export of the same kind replaces; an enum value not
				// listed starts nothing.
				switch(exporter)
				{
					case Exporters.KML:
						this.exportFilenameKML = filename;
						this.myExportThreadKML = new Thread(new ThreadStart(this.ToKML));
						this.myExportThreadKML.IsBackground = false; 
						this.myExportThreadKML.Priority = ThreadPriority.BelowNormal;
						this.myExportThreadKML.Start();
						break;

					case Exporters.GPX:
						this.exportFilenameGPX = filename;
						this.myExportThreadGPX = new Thread(new ThreadStart(this.ToGPX));
						this.myExportThreadGPX.IsBackground = false; 
						this.myExportThreadGPX.Priority = ThreadPriority.BelowNormal;
						this.myExportThreadGPX.Start();
						break;

					case Exporters.CSV:
						this.exportFilenameCSV = filename;
						this.myExportThreadCSV = new Thread(new ThreadStart(this.ToCSV));
						this.myExportThreadCSV.IsBackground = false; 
						this.myExportThreadCSV.Priority = ThreadPriority.BelowNormal;
						this.myExportThreadCSV.Start();
						break;
				}
			}


			private Thread myExportThreadKML;
			private Thread myExportThreadCSV;
			private Thread myExportThreadGPX;

			private string exportFilenameKML = "";
			private string exportFilenameGPX = "";
			private string exportFilenameCSV = "";

			/// <summary>
			/// Export the measurement to a CSV file
			/// </summary>
			private void ToCSV()
			{
				// The status before exporting is restored at the end, unless it already was
				// Exporting, as when two exports overlap. The status is written to myStatus
				// directly, so exporting does not set Changed. Any failure is swallowed and only
				// ends the export early.
				MeasurementStatus ost = this.Status;

				try
				{
					myStatus = MeasurementStatus.Exporting;
					statusChanged = true;

					MPStatusCounter = 0;

					// Open file
					StreamWriter sw = new StreamWriter(exportFilenameCSV, false, System.Text.Encoding.Default);

					// Save name and description
					sw.WriteLine("\"" + Name.Replace("\"", "'") + "\"");
					// Double quotes inside the name and description become single quotes, so the
					// surrounding quotes stay balanced. The header row then names six translated,
					// semicolon-separated columns.
					sw.WriteLine("\"" + Description.Replace("\"", "'") + "\"");

					// Save description line
					sw.WriteLine("\"" + ConfigManager.myLanguageManager.Translate("Latitude") + "\";\"" + ConfigManager.myLanguageManager.Translate("Longitude") + "\";\"" + ConfigManager.myLanguageManager.Translate("Altitude")+" [m]\";\"" + ConfigManager.myLanguageManager.Translate("Speed")+" [m/s]\";\"" + ConfigManager.myLanguageManager.Translate("Bearing") + "\";\"" + ConfigManager.myLanguageManager.Translate("Timestamp") + "\"");

					int i;

					// Save
					for(i=0;i<this.Count;i++)
					{
						this.MPStatusCounter = i;
						// Each row comes from the point's own CSV format.
						sw.WriteLine((this.Get(i)).ToStringCSV());
					}

					sw.Flush();
					sw.Close();
				}

				catch(Exception){}

				if(ost!=MeasurementStatus.Exporting)
				{
					myStatus = ost;
					statusChanged = true;
				}
			}

			/// <summary>
			/// Export the measurement to a GPX file
			/// </summary>
			private void ToGPX()
			{
				// Same status and error handling as ToCSV. Decimal commas in coordinates and
				// elevation are replaced by dots, so the numbers are the same in every locale. The
				// time uses the sortable "s" format without a zone, and the elevation is rounded
				// to whole metres.
				MeasurementStatus ost = this.Status;

				try
				{
					myStatus = MeasurementStatus.Exporting;
					statusChanged = true;

					MPStatusCounter = 0;

					// Open file
					XmlTextWriter sw = new XmlTextWriter(exportFilenameGPX, System.Text.Encoding.UTF8);
					sw.Formatting = Formatting.Indented;

					// Save name and description
					sw.WriteStartElement("gpx");
					sw.WriteAttributeString("version","1.1");
					sw.WriteAttributeString("creator","DorsaVia GPSmeter Professional Edition");
					sw.WriteElementString("metadata", "DorsaVia GPSmeter Professional Edition " + ConfigManager.LongVersionString + " - " + ConfigManager.myLanguageManager.GetWebsite());

					// One track with a single segment holds all points.
					sw.WriteStartElement("trk");
					sw.WriteElementString("name",Name);
					sw.WriteStartElement("desc");
					sw.WriteCData(this.Description);
					sw.WriteEndElement();
					sw.WriteElementString("number","0");

					sw.WriteStartElement("trkseg");

					// Save
					int i;
					for(i=0;i<this.Count;i++)
					{
						MPStatusCounter = i;

						sw.WriteStartElement("trkpt");
						sw.WriteAttributeString("lon", this.Get(i).Longitude.DecimalDegrees.ToString().Replace(",","."));
						sw.WriteAttributeString("lat", this.Get(i).Latitude.DecimalDegrees.ToString().Replace(",","."));

						sw.WriteElementString("time", this.Get(i).Timestamp.ToString("s"));
						sw.WriteElementString("ele", Math.Round(this.Get(i).Altitude.ToMeters().Value,0).ToString().Replace(",","."));

						sw.WriteEndElement();
					}

					// Closes trkseg and trk; the markers then follow as ptType elements inside one
					// ptsegType element.
					sw.WriteEndElement();
					sw.WriteEndElement();

					// save marker
					
					sw.WriteStartElement("ptsegType");

					for(i=0;i<this.Markers.Count;i++)
					{
						sw.WriteStartElement("ptType");
						sw.WriteAttributeString("lon",((Position)this.Markers[i]).Longitude.DecimalDegrees.ToString().Replace(",","."));
						sw.WriteAttributeString("lat",((Position)this.Markers[i]).Latitude.DecimalDegrees.ToString().Replace(",","."));

						sw.WriteEndElement();
					}

					sw.WriteEndElement();

					sw.WriteEndElement();

					sw.Flush();
					sw.Close();
				}

				catch(Exception){}

				if(ost!=MeasurementStatus.Exporting)
				{
					myStatus = ost;
					statusChanged = true;
				}
			
			}


			/// <summary>
			/// Export the measurement to a KML file
			/// </summary>
			private void ToKML()
			{
				// Same status and error handling as the other exporters. One Folder holds a route
				// placemark for the track and one point placemark per marker.
				MeasurementStatus ost = this.Status;

				try
				{
					myStatus = MeasurementStatus.Exporting;
					statusChanged = true;

					MPStatusCounter = 0;

					// Open file
					XmlTextWriter sw = new XmlTextWriter(exportFilenameKML, System.Text.Encoding.UTF8);
					sw.Formatting = Formatting.Indented;

					// Save name and description
					sw.WriteStartElement("kml");
					sw.WriteAttributeString("xmlns","http://earth.google.com/kml/2.1");

					sw.WriteStartElement("Folder");


					sw.WriteElementString("name",this.Name);
					sw.WriteStartElement("description");
					sw.WriteCData(this.Description);
					sw.WriteEndElement();

					// WRITE ROUTE

					// Start 
					sw.WriteStartElement("Placemark");
					sw.WriteElementString("name", ConfigManager.myLanguageManager.Translate("Route"));

					// Focus
					sw.WriteStartElement("LookAt");
					// The view is centred on the first point, with range set to that point's
					// rounded altitude plus 300.
					sw.WriteElementString("longitude", this.Get(0).Longitude.DecimalDegrees.ToString());
					sw.WriteElementString("latitude", this.Get(0).Latitude.DecimalDegrees.ToString());
					sw.WriteElementString("altitude", Math.Round(this.Get(0).Altitude.ToMeters().Value,0).ToString());
					sw.WriteElementString("range", (Math.Round(this.Get(0).Altitude.ToMeters().Value,0)+300).ToString());
					sw.WriteEndElement();

					// Route style
					sw.WriteStartElement("Style");
					sw.WriteStartElement("IconStyle");
					sw.WriteStartElement("Icon");
					sw.WriteElementString("href","root://icons/palette-4.png");
					sw.WriteElementString("x","32");
					sw.WriteElementString("y","160");
					sw.WriteElementString("w","32");
					sw.WriteElementString("h","32");
					sw.WriteEndElement();
					sw.WriteEndElement();
					sw.WriteStartElement("LineStyle");
					sw.WriteElementString("color", "ffe1e1c8");
					sw.WriteElementString("width", "2");
					sw.WriteEndElement();
					sw.WriteEndElement();

					// Save
					sw.WriteStartElement("LineString");
					StringBuilder sb = new StringBuilder();
					int i;
					for(i=0;i<this.Count;i++)
					{
						MPStatusCounter = i;
						// KML coordinates are longitude,latitude,altitude triples separated by
						// spaces; Trim drops the space after the last triple.
						sb.Append(this.Get(i).Longitude.DecimalDegrees.ToString().Replace(',','.') + "," + this.Get(i).Latitude.DecimalDegrees.ToString().Replace(',','.') + "," + Math.Round(this.Get(i).Altitude.ToMeters().Value,0).ToString().Replace(',','.') + " ");
					}

					sw.WriteElementString("coordinates", sb.ToString().Trim());
					sw.WriteEndElement();

					sw.WriteEndElement();

					// WRITE MARKERS

					// Save
					for(i=0;i<this.Markers.Count;i++)
					{
						sw.WriteStartElement("Placemark");
						sw.WriteStartElement("Point");
						// Markers carry no altitude, so 0 is written as the third value.
						sw.WriteElementString("coordinates", ((Position)this.Markers[i]).Longitude.DecimalDegrees.ToString().Replace(',','.') + "," + ((Position)this.Markers[i]).Latitude.DecimalDegrees.ToString().Replace(',','.') + ",0");
						sw.WriteEndElement();
						sw.WriteEndElement();
					}

					sw.WriteEndElement();
					sw.WriteEndElement();

					sw.Flush();
					sw.Close();
				}

				catch(Exception){}

				if(ost!=MeasurementStatus.Exporting)
				{
					myStatus = ost;
					statusChanged = true;
				}
			}

		#endregion

		#region Load

			private Thread myLoadThread;

			/// <summary>
			/// Chooses between reading only the header values and reading all points and markers.
			/// </summary>
			private bool loadFull = false;

			/// <summary>
			/// Load information about Measurement, but not all positions
			/// </summary>
			public void Load()
			{
				// Uses DBFilename, which builds the default name from the creation time when none
				// is set.
				Load(this.DBFilename);
			}

			/// <summary>
			/// Load information about Measurement, but not all positions
			/// </summary>
			public void Load(string filename)
			{
				// Ignored while a load or save is running. The name is written straight into the
				// field, so DBFilename's default is not built.
				if(Status!=MeasurementStatus.Loading && Status!=MeasurementStatus.Saving)
				{
					loadFull = false;
					dbFilename = filename;
					myLoadThread = new Thread(new ThreadStart(this.LoadRunner));
					myLoadThread.Priority=ThreadPriority.Normal;
					myLoadThread.IsBackground = true;
					myLoadThread.Start();
				}
			}
			
		#endregion	

		#region Unload

			public void Unload()
			{
				// Saves without blocking and with unload set; the save thread clears the points
				// and sets Unloaded when it is done. If the status is Loading or Unloaded, Save
				// does nothing, and nothing is unloaded.
				this.Save(false, true);	
				// Work ist completly done in the threaded Save-runner 
			}

		#endregion

		#region LoadFull

			/// <summary>
			/// Load information including all positions
			/// </summary>
			public void LoadFull()
			{
				// Only an unloaded measurement is read in full, using the file name already
				// stored.
				if(Status==MeasurementStatus.Unloaded)
				{
					loadFull = true;
					myLoadThread = new Thread(new ThreadStart(this.LoadRunner));
					myLoadThread.Priority=ThreadPriority.Normal;
					myLoadThread.IsBackground = true;
					myLoadThread.Start();
				}
			}
		
		#endregion

		#region Fileruntime

			/// <summary>
			/// Runs the rest of the loading process of a measurement in a thread
			/// </summary>
			private void LoadRunner()
			{ 
				// File layout: a 'MEASUREMENT' line, then one key;value line per entry with single
				// quotes around each part, in the order SaveRunner writes them. The 'count' line
				// comes before 'points' and 'markers'.
				this.MyStatus = MeasurementStatus.Loading;

				// Holds the status read from the file until the end, because assigning it during
				// loading would end the Loading state early.
				MeasurementStatus tempst = MeasurementStatus.New;

				#region load

				try
				{
					if(File.Exists(this.DBFilename))
					{
						
						char[] sep = {';'};
						string[] parts = null;

						// Read as UTF-16 (Encoding.Unicode), the same encoding SaveRunner writes.
						StreamReader sr = new StreamReader(this.DBFilename, System.Text.Encoding.Unicode);

						string line = sr.ReadLine();     // the first line is always the header of the measurement framework
						
						if(line!=null)
						{
							parts=line.Split(sep);
							// A wrong first line, or an empty file, gets the file renamed with
							// ".INVALID" appended so it is not read again, and the measurement is
							// set to Unloaded.
							if(parts[0].Trim(new Char[]{'\''}).CompareTo("MEASUREMENT")!=0)
							{
								sr.Close();			// when the framework header is wrong the file is also wrong
								File.Move(this.DBFilename, this.DBFilename + ".INVALID");
								this.MyStatus=MeasurementStatus.Unloaded;
								return;
							}
						}
						else
						{
							sr.Close();			// there is no line, file is wrong
							File.Move(this.DBFilename, this.DBFilename + ".INVALID");
							this.MyStatus=MeasurementStatus.Unloaded;
							return;
						}

						// A full load calls Clear so the totals are rebuilt from the points; a
						// partial load only drops the points and keeps the totals read from the
						// file.
						if(this.loadFull==true)
							this.Clear();			// the Measurement contains data, we have to clear it to get empty arraylist for new data
						else
							this.myPositions.Clear();

						bool loadingfinished = false;


						while(!loadingfinished && (line=sr.ReadLine())!=null)
						{
							// The thread's priority follows whether this is the current
							// measurement: normal for it, below normal for all others.
							if(MeasurementsManager.CurrentMeasurement==this && this.myLoadThread.Priority!=ThreadPriority.Normal)
								this.myLoadThread.Priority=ThreadPriority.Normal;
							if(MeasurementsManager.CurrentMeasurement!=this && this.myLoadThread.Priority!=ThreadPriority.BelowNormal)
								this.myLoadThread.Priority=ThreadPriority.BelowNormal;

							try
							{
								// Splitting on ';' and trimming the single quotes yields the key
								// in parts[0] and the value in parts[1]. A malformed line throws
								// and is skipped by the inner catch; keys not listed are ignored.
								parts=line.Split(sep);

								switch(parts[0].Trim(new Char[]{'\''}))
								{
									case "name":
										this.Name=Functions.PrepareStringFromLoad(parts[1].Trim(new Char[]{'\''}));
										break;
									case "description":
										this.Description=Functions.PrepareStringFromLoad(parts[1].Trim(new Char[]{'\''}));
										break;
									case "created":
										this.Created=Functions.PrepareDateTimeFromLoad(parts[1].Trim(new Char[]{'\''}));
										break;
									case "status":
										// The stored status is the integer value of
										// MeasurementStatus.
										tempst = (MeasurementStatus)int.Parse(parts[1].Trim(new Char[]{'\''}));
										break;
									case "nomoveduration":
										this.NoMoveTime=Functions.PrepareTimeSpanFromLoad(parts[1].Trim(new Char[]{'\''}));
										break;
									case "duration":
										this.MeteringTime=Functions.PrepareTimeSpanFromLoad(parts[1].Trim(new Char[]{'\''}));
										break;
									case "distance3D":
										this.Distance3D=new Distance(Functions.PrepareDoubleFromLoad(parts[1].Trim(new Char[]{'\''})), DistanceUnit.Meter);
										break;
									case "distance2D":
										this.Distance2D=new Distance(Functions.PrepareDoubleFromLoad(parts[1].Trim(new Char[]{'\''})), DistanceUnit.Meter);
										break;
									case "delayTimeMS":
										this.delayTimeMS=Functions.PrepareIntegerFromLoad(parts[1].Trim(new Char[]{'\''}));
										break;
									case "count":
										// The count goes into MPStatusCounter for the Loading
										// progress text. A partial load stops here, before the
										// point data. A full load resets the distances so that
										// adding the points rebuilds them.
										this.MPStatusCounter=Functions.PrepareIntegerFromLoad(parts[1].Trim(new Char[]{'\''}));

										if(this.loadFull==false)
											loadingfinished = true;
										else
										{
											this.Distance2D=Distance.Empty;
											this.Distance3D=Distance.Empty;
										}
										break;

									case "points":
										// Points are space-separated strings in the point format,
										// and any that ParseDBString rejects with null are
										// skipped. Each Add recalculates step by step, so the
										// distances and extremes end up matching the points, while
										// the times read from the file stay, since Add leaves them
										// alone.
										string[] sparts = parts[1].Trim(new Char[]{'\''}).Trim().Split(" ".ToCharArray());
										for(int i = 0;i<sparts.Length;i++)
										{
											MeasurementPoint mp = MeasurementPoint.ParseDBString(sparts[i].Trim());			// read all measurement points and put them into the Measurement Arraylist
											if(mp!=null)
												this.Add(mp);					// put into the arraylist
										}
										break;

									case "markers":
										// Markers are space-separated "latitude,longitude" pairs;
										// a pair that fails to parse is skipped on its own.
										this.Markers.Clear();

										string[] mparts = parts[1].Trim(new Char[]{'\''}).Trim().Split(" ".ToCharArray());
										for(int i = 0;i<mparts.Length;i++)
										{
											try
											{
												string[] mmparts = mparts[i].Trim().Split(",".ToCharArray());
												Latitude lt = new Latitude(Functions.PrepareDoubleFromLoad(mmparts[0]));
												Longitude ln = new Longitude(Functions.PrepareDoubleFromLoad(mmparts[1]));
												this.Markers.Add(new Position(lt,ln));
											}
											catch(Exception){}
										}

										break;
								}
							}
							catch(Exception){}

						}			// while(!loadingfinished && (line=sr.ReadLine())!=null)

						sr.Close();

						// Cleanup status
						if(loadFull)
						{
							// Transient states from the file become Stopped, so a measurement
							// saved while running or saving reopens as stopped; New, Paused,
							// Stopped and Unloaded are kept. Direct assignment keeps Changed
							// unset.
							switch(tempst)
							{
								case MeasurementStatus.Exporting:
									tempst = MeasurementStatus.Stopped;
									break;
								case MeasurementStatus.Importing:
									tempst = MeasurementStatus.Stopped;
									break;
								case MeasurementStatus.Loading:
									tempst = MeasurementStatus.Stopped;
									break;
								case MeasurementStatus.Saving:
									tempst = MeasurementStatus.Stopped;
									break;
								case MeasurementStatus.Running:
									tempst = MeasurementStatus.Stopped;
									break;
								case MeasurementStatus.AutoSaving:
									tempst = MeasurementStatus.Stopped;
									break;
							}

							this.myStatus = tempst;
							statusChanged = true;
						}
						else
						{
							// After a partial load, only a measurement saved as New stays New;
							// every other one is Unloaded until LoadFull.
							if(tempst==MeasurementStatus.New)
								this.MyStatus=MeasurementStatus.New;
							else
								this.MyStatus=MeasurementStatus.Unloaded;
						}

					}				// if(File.Exists(this.DBFilename))
					else
						this.MyStatus=MeasurementStatus.Unloaded;
				}

				catch(Exception)
				{  
					// Any error while reading drops the points and leaves the measurement
					// Unloaded.
					myPositions.Clear();
					this.MyStatus=MeasurementStatus.Unloaded;
				}

				#endregion

				// Loading assigns Name and other values, which sets Changed; clearing it keeps a
				// freshly loaded file from being rewritten.
				this.Changed = false;
			}

		#endregion		

		#region AutoSave

			private DateTime lastAutoSave = new DateTime(1977,7,27);
			/// <summary>
			/// Starts at -1, so the first autosave fires as soon as diff reaches 10.
			/// </summary>
			private int lastAutoSaveCount = -1;

			public void AutoSave()
			{
				// If we are recording...
				if(this.Status==MeasurementStatus.Running)
				{
					// At least 10 % (and at least 10) measurement points more than in the last save
					int diff = (int)(this.Count * 0.1);
					// diff is 10 % of the point count, truncated, and must be at least 10, so
					// nothing is autosaved below 100 points. Example: 250 points give diff 25;
					// with the last autosave at 220 points, 30 new points trigger a save, while at
					// 230 the 20 new points do not. At 100 points the first check passes, since
					// the last count starts at -1.
					if(diff>=10)
						if((this.Count-this.lastAutoSaveCount)>=diff)
						{
							// When the directory doesn't exist, make it!
							if(!Directory.Exists(Functions.MeasurementsPath))
								Directory.CreateDirectory(Functions.MeasurementsPath);

							// A non-blocking, non-unloading save marked as an autosave.
							this.Save(DBFilename, false, false, true);
						}
				}
			}
		#endregion

		#region Save

			/// <summary>
			/// Saves to DBFilename and creates the folder first; block makes the caller wait until
			/// the file is written.
			/// </summary>
			public void Save(bool block, bool unload)
			{
				// When the directory doesn't exist, make it!
				if(!Directory.Exists(Functions.MeasurementsPath))
					Directory.CreateDirectory(Functions.MeasurementsPath);

				this.Save(this.DBFilename, block, unload, false);
				// Work ist completly done in the threaded Save-runner 
			}

			private Thread mySaveThread;

			private bool unloadAfterSave = false;

			private bool autoSaving = false;

			/// <summary>
			/// Skipped while loading or unloaded. The flags are stored in fields and read later by
			/// SaveRunner, so they hold the values of the most recent call. Errors while starting
			/// the thread are swallowed.
			/// </summary>
			public void Save(string filename, bool block, bool unload, bool autosave)
			{
				try
				{
					if(this.Status!=MeasurementStatus.Loading && this.Status!=MeasurementStatus.Unloaded)
					{
						dbFilename = filename;
						unloadAfterSave = unload;
						autoSaving = autosave;

						mySaveThread = new Thread(new ThreadStart(this.SaveRunner));
						mySaveThread.Priority=ThreadPriority.Normal;
						mySaveThread.IsBackground = false;
						mySaveThread.Start();

						if(block)
							mySaveThread.Join();
					}
				}

				catch(Exception){}
			}

			/// <summary>
			/// Saves the current measurement to the measurements dir
			/// </summary>
			private void SaveRunner()
			{
				// Status and count are captured first. The status saved and later restored is the
				// one from before saving, and only the first ccount points are written, so the
				// count line matches the points even while Runner keeps adding.
				MeasurementStatus ost = this.Status;
				int ccount = this.Count;

				// No reason to save, when there have not been any changes
				if(this.Changed==true)
				{
					try
					{
						this.MPStatusCounter=0;

						if(autoSaving==true)
							this.MyStatus=MeasurementStatus.AutoSaving;
						else
							this.MyStatus=MeasurementStatus.Saving;
						// Cleared before writing, so edits made during the write mark the
						// measurement changed again; a failed write sets it back in the catch, so
						// the next save tries again.
						this.Changed=false;
						
						// Overwrites any existing file, in UTF-16 to match LoadRunner.
						StreamWriter sw = new StreamWriter(this.DBFilename, false, System.Text.Encoding.Unicode);

						sw.WriteLine("'MEASUREMENT'");
						sw.WriteLine("'name';'" + Functions.PrepareForSave(this.Name) + "'");
						sw.WriteLine("'description';'" + Functions.PrepareForSave(this.Description) + "'");
						sw.WriteLine("'created';'" + Functions.PrepareForSave(this.Created) + "'");

						// Handle states
						MeasurementStatus sst = ost;
						// Transient states are saved as Stopped; New, Paused, Stopped and Unloaded
						// are saved as they are.
						switch(sst)
						{
							case MeasurementStatus.Exporting:
								sst = MeasurementStatus.Stopped;
								break;
							case MeasurementStatus.Importing:
								sst = MeasurementStatus.Stopped;
								break;
							case MeasurementStatus.Loading:
								sst = MeasurementStatus.Stopped;
								break;
							case MeasurementStatus.Saving:
								sst = MeasurementStatus.Stopped;
								break;
							case MeasurementStatus.Running:
								sst = MeasurementStatus.Stopped;
								break;
							case MeasurementStatus.AutoSaving:
								sst = MeasurementStatus.Stopped;
								break;
							default:
								sst = ost;
								break;
						}
						sw.WriteLine("'status';'" + (int)sst + "'");
						// End handle states

						sw.WriteLine("'nomoveduration';'" + Functions.PrepareForSave(this.NoMoveTime) + "'");
						sw.WriteLine("'duration';'" + Functions.PrepareForSave(this.MeteringTime) + "'");
						sw.WriteLine("'distance3D';'" + Functions.PrepareForSave(this.Distance3D.ToMeters().Value) + "'");
						sw.WriteLine("'distance2D';'" + Functions.PrepareForSave(this.Distance2D.ToMeters().Value) + "'");
						sw.WriteLine("'delayTimeMS';'" + Functions.PrepareForSave(this.delayTimeMS) + "'");
						sw.WriteLine("'count';'" + Functions.PrepareForSave(ccount) + "'");

						StringBuilder sb = new StringBuilder();
						int i;
						for(i=0;i<ccount;i++)
						{
							// The counter runs from 1 to ccount, so the Saving text reaches ccount
							// over Count at the end.
							this.MPStatusCounter=i+1;
							sb.Append(this.Get(i).ToStringDB() + " ");
						}

						sw.WriteLine("'points';'" + sb.ToString().Trim() + "'");

						sb = new StringBuilder();
						// Markers are written as latitude,longitude pairs joined by spaces, the
						// order in which LoadRunner reads them.
						for(i=0;i<this.Markers.Count;i++)
						{
							// this.ToStringDB is different to the double output here!
							sb.Append(Functions.PrepareForSave(this.Markers[i].Latitude.DecimalDegrees)+","+Functions.PrepareForSave(this.Markers[i].Longitude.DecimalDegrees) + " ");
						}

						sw.WriteLine("'markers';'" + sb.ToString().Trim() + "'");


						sw.Flush();
						sw.Close();	

						// An autosave stores its point count so AutoSave can measure new points
						// against it.
						if(this.autoSaving)
						{
							lastAutoSave = DateTime.Now;
							lastAutoSaveCount = ccount;
						}
					}
					catch(Exception){ this.Changed=true; }

				}	// if(this.Changed==true)

				// Only a normal save with unload drops the points; otherwise the earlier status
				// returns, such as Running after an autosave during recording. StatusChanged is
				// raised in both cases.
				if(this.autoSaving==false && this.unloadAfterSave)
				{
					myPositions.Clear();
					myStatus=MeasurementStatus.Unloaded;
				}
				else
					this.myStatus=ost;

				statusChanged = true;
			}

		#endregion

		#region Speed

			/// <summary>
			/// Average speed in comparision with the metering time
			/// </summary>
			public Speed AverageSpeedOverall
			{
				get
				{
					if(this.Count>1)
					{
						// Ticks are 100 ns, so dividing by TicksPerSecond gives seconds. Example: 1500
						// m in 600 s give 2.5 m/s. Always the ground distance, whatever
						// showgndroutes selects.
						double seconds = this.MeteringTime.Ticks/(double)TimeSpan.TicksPerSecond;
						if(seconds==0)
							return Speed.AtRest;
						else
						{
							double dst = this.Distance2D.ToMeters().Value;
							return new Speed(dst/seconds, SpeedUnit.MeterPerSecond);
						}
					}
					else
						return Speed.AtRest;
				}
			}

			/// <summary>
			/// Average speed in comparison with the metering time but minus the time with no movement
			/// </summary>
			public Speed AverageSpeedMotion
			{
				get
				{
					if(this.Count>1)
					{
						// Standing time is taken out of the divisor. Example: 1500 m over 600 s,
						// with 100 s standing still, gives 1500 / 500 = 3 m/s. Like the overall
						// average, it uses the ground distance.
						double seconds = this.MeteringTime.Subtract(this.NoMoveTime).Ticks/(double)TimeSpan.TicksPerSecond;
						if(seconds==0)
							return Speed.AtRest;
						else
						{
							double dst = this.Distance2D.ToMeters().Value;
							return new Speed(dst/seconds, SpeedUnit.MeterPerSecond);
						}
					}
					else
						return Speed.AtRest;
				}
			}

		#endregion
			
		#region Beelineing

			/// <summary>
			/// Straight distance from the first to the last point, ground-only or including
			/// altitude as showgndroutes selects.
			/// </summary>
			public Distance BeelineDistance
			{
				get
				{
					if(ConfigManager.showgndroutes==true)
						return this.BeelineDistance2D;
					else
						return this.BeelineDistance3D;
				}
			}

			public Distance BeelineDistance2D
			{
				get
				{
					// Needs at least two points; otherwise zero metres is returned.
					if(this.myPositions.Count>1)
					{
						MeasurementPoint mps = this.Get(0);
						MeasurementPoint mpl =  this.Get(this.Count-1);

						double dist = MeasurementsManager.CalculateDistance2D(mps.Latitude.DecimalDegrees, mps.Longitude.DecimalDegrees, mpl.Latitude.DecimalDegrees, mpl.Longitude.DecimalDegrees);
						return new Distance(dist, DistanceUnit.Meter);
					}
					else
						return new Distance(0, DistanceUnit.Meter);
				}
			}

			public Distance BeelineDistance3D
			{
				get
				{
					if(this.myPositions.Count>1)
					{
						MeasurementPoint mps = this.Get(0);
						MeasurementPoint mpl =  this.Get(this.Count-1);

						double dist = MeasurementsManager.CalculateDistance3D(mps.Latitude.DecimalDegrees, mps.Longitude.DecimalDegrees, mps.Altitude.ToMeters().Value, mpl.Latitude.DecimalDegrees, mpl.Longitude.DecimalDegrees, mpl.Altitude.ToMeters().Value);
						return new Distance(dist, DistanceUnit.Meter);
					}
					else
						return new Distance(0, DistanceUnit.Meter);

				}
			}

		#endregion

			/// <summary>
			/// Add Metering Time (thread independent)
			/// </summary>
			/// <param name="ts">Add timespan to Meteringtime</param>
			public void AddMeteringTime(TimeSpan ts)
			{
				// Called by Runner once per loop with the elapsed ticks; each call marks the
				// measurement as changed.
				MeteringTime+=ts;
				this.Changed=true;
			}

			
			/// <summary>
			/// Add Nomove Time (thread independent)
			/// </summary>
			/// <param name="ts">Add timespan to Nomovetime</param>
			public void AddNoMoveTime(TimeSpan ts)
			{
				NoMoveTime+=ts;
				this.Changed=true;
			}

	}		// public class Measurement

}
