namespace EVRIVIK.Utilities
{
	/// <summary>
	/// Values of Subsystem.IsoModeType: 1 PL entered, 2 MTTFd entered, 3 channels with
	/// elements, 4 fault exclusion, 5 output without reliability data (PL by category).
	/// </summary>
	public enum ISOModeType
	{
		SensorCalculator = 1,
		Simple,
		Advanced,
		ByFaultExclusion,
		ByCategory
	}
}
