/*
 * Two values; DemandRateLessthan100 is 0 and so is the default.
 */
namespace EVRIVIK.Utilities
{
	public enum Demandrate
	{
		DemandRateLessthan100,
		DemandRateLessthan25
	}
}
