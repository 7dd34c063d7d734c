/*
 * None is 0 and the default; Sensor through Actuator follow as 1 to 5.
 */
namespace EVRIVIK.Utilities
{
	public enum SubsystemTypes
	{
		None,
		Sensor,
		Input,
		Logic,
		Output,
		Actuator
	}
}
