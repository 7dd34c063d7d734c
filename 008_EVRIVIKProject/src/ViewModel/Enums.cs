namespace EVRIVIK.Project.ViewModel.Enums
{
    /// <summary>
    /// Report languages by their index: 0 English, 1 German.
    /// </summary>
    public enum Languageenum
    {
        ENGLISH,
        DEUTSCH
    }

    /// <summary>
    /// Time unit indexes as the calculation converts them (ISOCalculation.convertUnitstoSec).
    /// </summary>
    public enum Timeunit
    {
        Year,
        Month,
        Week,
        Day,
        Hours,
        Minutes,
        Seconds
    }
}
