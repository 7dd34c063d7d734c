namespace EVRIVIK.Utilities
{
	/// <summary>
	/// Values of Element.Mode used by the ISO calculation: 2 wearing (from B10d), 3 fault
	/// exclusion. Mode 1, non-wearing, has no member here.
	/// </summary>
	public enum ItemModes
	{
		Calculated = 2,
		ExcludedMode
	}
}
