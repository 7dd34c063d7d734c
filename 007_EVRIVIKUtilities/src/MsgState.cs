/*
 * Deleted is 0, so an unset MsgState, as in a new Result, reads Deleted.
 */
namespace EVRIVIK.Utilities
{
	public enum MsgState
	{
		Deleted,
		Existing,
		New
	}
}
