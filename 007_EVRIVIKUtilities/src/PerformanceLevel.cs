/*
 * The underscore member is 0 and the default; a through e follow as 1 to 5.
 */
namespace EVRIVIK.Utilities
{
	public enum PerformanceLevel
	{
		_,
		a,
		b,
		c,
		d,
		e
	}
}
