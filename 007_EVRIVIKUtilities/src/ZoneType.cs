/*
 * Three values, Zone1 = 0 through Zone3 = 2; Zone1 is the default.
 */
namespace EVRIVIK.Utilities
{
	public enum ZoneType
	{
		Zone1,
		Zone2,
		Zone3
	}
}
