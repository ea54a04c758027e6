namespace DorsaVia.OnlineMaps
{
	/// <summary>
	/// A route to be shown on the map. The map view keeps one but puts nothing into it yet.
	/// </summary>
	public class Route
	{
	}
}
