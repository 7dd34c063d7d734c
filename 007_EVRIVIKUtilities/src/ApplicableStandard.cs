namespace EVRIVIK.Utilities
{
	/// <summary>
	/// Values of Element.Mode as the element's setters read them: 1 non-wearing (MTTFd or
	/// lambda), 2 wearing (B10d), 3 fault exclusion.
	/// </summary>
	public enum ApplicableStandard
	{
		IEC_PL = 1,
		IEC_SIL,
		IEC_Mgmt
	}
}
