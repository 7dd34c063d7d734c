namespace EVRIVIK.Utilities
{
	/// <summary>
	/// Values of Element.Mode: 1 non-wearing (MTTFd given), 2 wearing (from B10d), 3 fault
	/// exclusion.
	/// </summary>
	public enum ItemModes
	{
		NonWearing = 1,
		Calculated,
		ExcludedMode
	}
}
