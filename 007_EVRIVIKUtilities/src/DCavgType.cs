/*
 * Three ordered levels, from Low = 0 up to High = 2.
 */
namespace EVRIVIK.Utilities
{
	public enum DCavgType
	{
		Low,
		Medium,
		High
	}
}
