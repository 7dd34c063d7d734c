/*
 * Numbering starts at SS = 1, so the default value 0 names no member.
 */
namespace EVRIVIK.Utilities
{
	public enum DeviceTypeSubSystem
	{
		SS = 1,
		SSE,
		Element,
		OnlyDevice,
		OnlyElement,
		SSEinvalid
	}
}
