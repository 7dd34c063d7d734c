/*
 * This enum is named Type, so inside this namespace it hides System.Type, and code here must write
 * System.Type in full.
 */
using System;
namespace EVRIVIK.Utilities
{
	public enum Type
	{
		None,
		Element,
		Block,
		Channel,
		Subsystem,
		SafetyFunction,
		Project
	}
}
