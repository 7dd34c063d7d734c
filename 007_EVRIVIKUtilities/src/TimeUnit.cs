namespace EVRIVIK.Utilities
{
	/// <summary>
	/// Values of Element.IntervalUnit as Element.UpdateIntervalLimits reads them; each limit is
	/// 20 years in the unit of the same index (0 years, 1 months, 2 weeks, 3 days, 4 hours,
	/// 5 minutes, 6 seconds). Starts at 1, so index 0 matches no named member.
	/// </summary>
	public enum TimeUnit
	{
		Hr = 1,
		Week,
		Month,
		Year,
		Decade,
		Century
	}
}
