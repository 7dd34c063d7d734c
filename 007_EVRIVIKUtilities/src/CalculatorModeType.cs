namespace EVRIVIK.Utilities
{
	/// <summary>
	/// Values of Subsystem.Standard. ISO is 0, so a subsystem whose Standard is never set is
	/// calculated by ISO.
	/// </summary>
	public enum CalculatorModeType
	{
		ISO,
		IEC
	}
}
