namespace EVRIVIK.Analyser
{
    /// <summary>
    /// One implementation per safety standard, chosen by SafetyAnalyser.
    /// </summary>
    public interface ICalculationStandard
    {
        void Analyse(EVRIVIK.Model.SafetyFunction safetyFunction, bool hasdefinedsb);
        void Analyse(EVRIVIK.Model.Subsystem subsystem);
        void Analyse(EVRIVIK.Model.Channel channel);
        void Analyse(EVRIVIK.Model.Element element);
        /// <summary>
        /// The self flag comes from EVRIVIKEventArgs.IsSeftCalculation and is false when no event
        /// arguments are given.
        /// </summary>
        void Calculate(EVRIVIK.Model.SafetyFunction safetyFunction, bool self);
        void Calculate(EVRIVIK.Model.Subsystem subsystem, bool self);
        void Calculate(EVRIVIK.Model.Channel channel, bool self);
        void Calculate(EVRIVIK.Model.Element element, bool self);
    }
}
