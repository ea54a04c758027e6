/*
 * Tries two sensor implementations in turn, returning the first created without throwing,
 * otherwise null.
 */
namespace Sensors
{
	public static class LightSensorFactory
	{
		public static ILightSensor CreateLightSensor()
		{
			try 
			{
				return HTCLightSensor.Create();
			}
			catch (System.Exception ) 
			{
			}

			try 
			{
				return SamsungLightSensor.Create();
			}
			catch (System.Exception ) 
			{
			}

			return null;
		}
	}
}
