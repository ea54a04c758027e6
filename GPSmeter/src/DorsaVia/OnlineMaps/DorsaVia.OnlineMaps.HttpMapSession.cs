using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// A map session whose tiles come from a web server. A tile is taken from memory, else from
	/// the file cache beside the program (_mapcache, one folder per session type, one file per
	/// tile), else downloaded on a worker thread.
	/// </summary>
	public abstract class HttpMapSession : TiledMapSession
	{
		HashSet<Key> myDownloads = new HashSet<Key>();

		/// <summary>
		/// The address of the tile on its server.
		/// </summary>
		protected abstract Uri GetUriForKey(Key key);

		/// <summary>
		/// Gives the tile from memory or from the file cache. Otherwise it starts the download,
		/// unless one is running for that tile or UseCacheOnly is set, and returns null; once the
		/// tile is stored, callback(state) is invoked on the worker thread. A failed download calls
		/// nothing, so the next request tries again.
		/// </summary>
		public override TileData GetTile(Key key, IMapRenderer renderer, WaitCallback callback, object state)
		{
			TileData tile = FindTile(key);
			if (tile != null)
				return tile;

			lock (myDownloads)
			{
				if (myDownloads.Contains(key))
					return null;
			}

			string file = GetFileName(key);
			if (File.Exists(file))
			{
				using (FileStream stream = File.OpenRead(file))
				{
					tile = new TileData(renderer.GetBitmapFromStream(stream));
				}
				StoreTile(key, tile);
				return tile;
			}

			if (UseCacheOnly)
				return null;

			lock (myDownloads)
			{
				myDownloads.Add(key);
			}
			Uri uri = GetUriForKey(key);
			ThreadPool.QueueUserWorkItem(delegate(object o)
			{
				Download(key, uri, file, renderer, callback, state);
			});
			return null;
		}

		void Download(Key key, Uri uri, string file, IMapRenderer renderer, WaitCallback callback, object state)
		{
			try
			{
				byte[] data;
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
				using (WebResponse response = request.GetResponse())
				using (Stream stream = response.GetResponseStream())
				using (MemoryStream memory = new MemoryStream())
				{
					stream.CopyTo(memory);
					data = memory.ToArray();
				}

				// Decoded before it is saved, so the file cache holds images only.
				TileData tile = new TileData(renderer.GetBitmapFromStream(new MemoryStream(data)));
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, data);
				StoreTile(key, tile);
				if (callback != null)
					callback(state);
			}
			catch (Exception)
			{
				// No tile: server unreachable, an error answer, no image, or the callback failed.
			}
			finally
			{
				lock (myDownloads)
				{
					myDownloads.Remove(key);
				}
			}
		}

		/// <summary>
		/// Deletes this session's folder of the file cache.
		/// </summary>
		public override void ClearFileCache()
		{
			string folder = CacheFolder;
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
		}

		string CacheFolder
		{
			get { return Path.Combine(Path.Combine(Path.GetDirectoryName(typeof(HttpMapSession).Assembly.Location), "_mapcache"), GetType().Name); }
		}

		string GetFileName(Key key)
		{
			return Path.Combine(CacheFolder, key.Zoom + "_" + key.X + "_" + key.Y + ".tile");
		}
	}
}
