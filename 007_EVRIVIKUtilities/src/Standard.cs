/*
 * Two enums whose first member, None, is 0 and therefore the default value.
 */
namespace EVRIVIK.Utilities
{
	public enum Std
	{
		None,
		ISO,
		IEC,
		ISOIEC
	}

	public enum Standard
	{
		None,
		ISO13849_1,
		IEC62061
	}
}
