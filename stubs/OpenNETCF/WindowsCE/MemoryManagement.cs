// Stands in for OpenNETCF.WindowsCE.MemoryManagement (OpenNETCF.WindowsCE.dll), which read the
// device's memory status. Here it reads the machine's memory from /proc/meminfo.
using System.IO;

namespace OpenNETCF.WindowsCE
{
	/// <summary>
	/// The memory status of the machine.
	/// </summary>
	public static class MemoryManagement
	{
		/// <summary>
		/// The share of physical memory in use, in percent (0 to 100): MemTotal less MemAvailable, over
		/// MemTotal, from /proc/meminfo.
		/// </summary>
		public static int MemoryLoad
		{
			get
			{
				long total = 0;
				long available = 0;
				foreach (string line in File.ReadAllLines("/proc/meminfo"))
				{
					string[] parts = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
					if (parts[0] == "MemTotal:")
					{
						total = long.Parse(parts[1]);
					}
					else if (parts[0] == "MemAvailable:")
					{
						available = long.Parse(parts[1]);
					}
				}
				return (int)((total - available) * 100 / total);
			}
		}
	}
}
