using System;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// Provides access to the online Virtual Earth aerial pictures.
	/// </summary>
	public class VirtualEarthSatelliteSession : VirtualEarthMapSession
	{
		protected override Uri GetUriForKey(Key key)
		{
			return GetUri('a', key, "jpeg");
		}
	}
}
