/*
 * Pairs a display label with a float threshold and builds one shared, lazily filled list of four
 * such pairs. The first is the "-" default at 0, and the other three are localized bands whose
 * labels show their ranges and whose values are each band's lower bound: 60, 90 and 99. Every
 * caller gets the same collection instance.
 */
using System.Collections.ObjectModel;

namespace EVRIVIK.Utilities
{
    /// <summary>
    /// Define DCAvg standard type with some constants.
    /// </summary>
    public class DCAvgStandardType
    {
        private string _type ;
        private float _dcavg;
        /// <summary>
        /// Shared by all callers; it is created and filled on the first GetAllTypeItems call.
        /// </summary>
        static ObservableCollection<DCAvgStandardType> _typeItems;

        public const string DEFAULT_TYPE = "-";

        public DCAvgStandardType(string type, float value)
        {
            _type = type;
            _dcavg = value;
        }

        public string Type
        {
            get { return _type; }
        }

        public float Value
        {
            get { return _dcavg; }
        }

        public static ObservableCollection<DCAvgStandardType> GetAllTypeItems()
        {
            if (_typeItems == null)
            {
                _typeItems = new ObservableCollection<DCAvgStandardType>();
            }
            // Will be initialized only once.
            if (_typeItems.Count == 0)
            {
                // The check is on Count, so if a caller clears the returned collection, the next
                // call refills it.
                _typeItems.Add(new DCAvgStandardType(DEFAULT_TYPE, 0));
                var LowType = Localization.DCAVg_Low + " (60 ≤ DC <90)";
                _typeItems.Add(new DCAvgStandardType(LowType, (float)60.0));
                var MediumType = Localization.DCAVg_Medium + " (90 ≤ DC < 99)";
                _typeItems.Add(new DCAvgStandardType(MediumType, (float)90.0));
                var HighType = Localization.DCAVg_High + " (99 ≤ DC)";
                _typeItems.Add(new DCAvgStandardType(HighType, (float)99.0));               
            }
            return _typeItems;
        }
    }
}
