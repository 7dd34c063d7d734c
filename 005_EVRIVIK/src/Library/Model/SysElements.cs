namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Kinds of subsystem elements, numbered as the use case device types (3: wearing element).
    /// </summary>
    internal enum SysElements
    {
        /// <summary>
        /// A wearing element (type table 3).
        /// </summary>
        WearingUnit = 3
    }
}
