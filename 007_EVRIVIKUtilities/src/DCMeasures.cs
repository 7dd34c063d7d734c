/*
 * Two fixed integer codes, declared const so they can serve as switch case labels.
 */
namespace EVRIVIK.Utilities
{
	public static class DCMeasures
	{
		public const int RedntShutoffNoMonitoring = 29;

		public const int RedntShutoffWithMonitoring = 30;
	}
}
