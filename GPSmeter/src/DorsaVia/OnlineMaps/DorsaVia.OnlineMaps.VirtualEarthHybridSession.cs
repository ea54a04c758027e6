using System;

namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// Provides access to the online Virtual Earth aerial pictures with roads and names on them.
	/// </summary>
	public class VirtualEarthHybridSession : VirtualEarthMapSession
	{
		protected override Uri GetUriForKey(Key key)
		{
			return GetUri('h', key, "jpeg");
		}
	}
}
