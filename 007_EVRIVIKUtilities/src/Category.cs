/*
 * Six values; the underscore member is 0, so default(Category) is _.
 */
namespace EVRIVIK.Utilities
{
	public enum Category
	{
		_,
		CategoryB,
		Category1,
		Category2,
		Category3,
		Category4
	}
}
