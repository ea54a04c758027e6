using System.Threading;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// Provides a map session that delivers no tiles.
	/// </summary>
	class EmptyMapSession	: TiledMapSession
	{
		/// <summary>
		/// Always returns null and never invokes the callback, so callers must handle a missing
		/// tile.
		/// </summary>
		public override TileData GetTile(Key key, IMapRenderer renderer, WaitCallback callback, object state)
		{
			return null;
		}
		
		public override void ClearFileCache()
		{
		}
	}
}
