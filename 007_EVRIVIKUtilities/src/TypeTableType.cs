/*
 * Numbering starts at Type1 = 1, so the default value 0 names no member.
 */
namespace EVRIVIK.Utilities
{
	public enum TypeTableType
	{
		Type1 = 1,
		Type2,
		Type3,
		Type4
	}
}
