/*
 * The underscore member is 0 and the default; SIL1 to SIL3 take values 1 to 3.
 */
namespace EVRIVIK.Utilities
{
	public enum SILCL
	{
		_,
		SIL1,
		SIL2,
		SIL3
	}
}
