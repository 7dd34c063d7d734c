/*
 * Pairs each performance level with its PFHd text for display, and serves fixed per-category lists
 * of these pairs plus numeric PFHd lookups. GetAllCategoryPLs builds each category's list lazily
 * in static fields on first request, and later calls return that same shared collection.
 * GetPFHDValue parses the same string constants into a static dictionary on first use. As a
 * result, the display list and the numeric lookup always agree on each level's value.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Collections.ObjectModel;

namespace EVRIVIK.Utilities
{
    public class PLPFHdOutputWOReliablity
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only, so an instance never changes after it
        /// is built.
        /// </summary>
        private PerformanceLevel _performanceLevel;
        /// <summary>
        /// Kept as text as given by the caller, with no parsing or validation, so the list can show
        /// "-" for the empty level.
        /// </summary>
        private string _pfhdstr;
        /// <summary>
        /// One lazily filled, shared list per category. The same instance is handed to every
        /// caller, so anything one caller adds to or removes from it is seen by all later callers.
        /// </summary>
        private static ObservableCollection<PLPFHdOutputWOReliablity> _categoryBPls;
        private static ObservableCollection<PLPFHdOutputWOReliablity> _category1Pls;
        private static ObservableCollection<PLPFHdOutputWOReliablity> _category2Pls;
        private static ObservableCollection<PLPFHdOutputWOReliablity> _category3Pls;
        private static ObservableCollection<PLPFHdOutputWOReliablity> _category4Pls;
        /// <summary>
        /// Filled from the PFHD_PL_ constants on the first GetPFHDValue call. It never holds an
        /// entry for PerformanceLevel._.
        /// </summary>
        private static Dictionary<PerformanceLevel, float> _pfhdValues;
        /// <summary>
        /// Shown for PerformanceLevel._ both as its PFHd text and as its level name.
        /// </summary>
        private const string PFHD_PL_Default = "-";
        private const string PFHD_PL_a = "2E-05";
        private const string PFHD_PL_b = "5E-06";
        private const string PFHD_PL_c = "1.7E-06";
        private const string PFHD_PL_d = "2.9E-07";
        private const string PFHD_PL_e = "4.7E-08";
        public PLPFHdOutputWOReliablity(PerformanceLevel performanceLevel, string pfhdvalue)
        {
            _performanceLevel = performanceLevel;
            _pfhdstr = pfhdvalue;
        }
        public PerformanceLevel PerformanceLevel 
        {
            get { return _performanceLevel; }
        }
        public string PerformanceLevelS
        {
            get
            {
                // The empty level has no useful enum name, so it shows the placeholder. Every
                // other level shows its enum name via ToString.
                if(_performanceLevel == PerformanceLevel._)
                {
                    return PFHD_PL_Default;
                }

                return _performanceLevel.ToString();
            }
        }
        public string PFHDstr
        {
            get { return _pfhdstr; }
        }
        /// <summary>
        /// Returns the top level allowed for the category. It matches the last item in the list
        /// from GetAllCategoryPLs, except that Category1 and Category2 both give c. None and any
        /// unlisted category give PerformanceLevel._.
        /// </summary>
        public static PerformanceLevel GetRecommendedPL(Category category)
        {
            PerformanceLevel recommendedPL;
            switch(category)
            {
                case Category.CategoryB:
                    recommendedPL = PerformanceLevel.b;
                    break;
                case Category.Category1:
                    recommendedPL = PerformanceLevel.c;
                    break;
                case Category.Category2:
                    recommendedPL = PerformanceLevel.c;
                    break;
                case Category.Category3:
                    recommendedPL = PerformanceLevel.d;
                    break;
                case Category.Category4:
                    recommendedPL = PerformanceLevel.e;
                    break;
                case Category._ :
                    recommendedPL = PerformanceLevel._;
                    break;
                default:
                    recommendedPL = PerformanceLevel._;
                    break;
            }
            return recommendedPL;
        }
        public static ObservableCollection<PLPFHdOutputWOReliablity> GetAllCategoryPLs(Category category)
        {
            // Null is only a starting value here. Every branch below assigns a collection, so
            // callers never get null.
            ObservableCollection<PLPFHdOutputWOReliablity> returnValues = null;
            switch (category)
            {
                case Category.CategoryB:
                    // The null check creates the list once. The Count check then fills it. If a
                    // caller empties the shared list, the next call fills it again; if a caller
                    // adds items instead, it is left as it is.
                    if(_categoryBPls == null)
                    {
                        _categoryBPls = new ObservableCollection<PLPFHdOutputWOReliablity>();
                    }
                    if(_categoryBPls.Count == 0)
                    {
                        // Each category list starts with the empty placeholder entry and then
                        // climbs from a up to the category's top level. For example, CategoryB
                        // gives three entries: _, a and b.
                        _categoryBPls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel._, PFHD_PL_Default));
                        _categoryBPls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.a, PFHD_PL_a));
                        _categoryBPls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.b, PFHD_PL_b));
                    }

                    returnValues = _categoryBPls;
                    break;

                // Category1 and Category2 build identical four-entry lists (_, a, b, c), but they
                // are kept in separate collections.
                case Category.Category1:
                    if (_category1Pls == null)
                    {
                        _category1Pls = new ObservableCollection<PLPFHdOutputWOReliablity>();
                    }
                    if(_category1Pls.Count == 0)
                    {
                        _category1Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel._, PFHD_PL_Default));
                        _category1Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.a, PFHD_PL_a));
                        _category1Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.b, PFHD_PL_b));
                        _category1Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.c, PFHD_PL_c));
                    }
                    returnValues = _category1Pls;
                    break;

                case Category.Category2:
                    if (_category2Pls == null)
                    {
                        _category2Pls = new ObservableCollection<PLPFHdOutputWOReliablity>();
                    }
                    if (_category2Pls.Count == 0)
                    {
                        _category2Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel._, PFHD_PL_Default));
                        _category2Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.a, PFHD_PL_a));
                        _category2Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.b, PFHD_PL_b));
                        _category2Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.c, PFHD_PL_c));
                    }
                    returnValues = _category2Pls;
                    break;

                case Category.Category3:
                    if (_category3Pls == null)
                    {
                        _category3Pls = new ObservableCollection<PLPFHdOutputWOReliablity>();
                    }
                    if (_category3Pls.Count == 0)
                    {
                        _category3Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel._, PFHD_PL_Default));
                        _category3Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.a, PFHD_PL_a));
                        _category3Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.b, PFHD_PL_b));
                        _category3Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.c, PFHD_PL_c));
                        _category3Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.d, PFHD_PL_d));
                    }
                    returnValues = _category3Pls;
                    break;

                // Category4 is the only list that reaches level e, giving six entries.
                case Category.Category4:
                    if (_category4Pls == null)
                    {
                        _category4Pls = new ObservableCollection<PLPFHdOutputWOReliablity>();
                    }
                    if (_category4Pls.Count == 0)
                    {
                        _category4Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel._, PFHD_PL_Default));
                        _category4Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.a, PFHD_PL_a));
                        _category4Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.b, PFHD_PL_b));
                        _category4Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.c, PFHD_PL_c));
                        _category4Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.d, PFHD_PL_d));
                        _category4Pls.Add(new PLPFHdOutputWOReliablity(PerformanceLevel.e, PFHD_PL_e));
                    }
                    returnValues = _category4Pls;
                    break;

                // Category._ and any unlisted value land here. They get a new, empty collection on
                // every call; it is not cached and has no placeholder entry.
                default:
                    returnValues = new ObservableCollection<PLPFHdOutputWOReliablity>();
                    break;
            }
            return returnValues;
        }
        public static float GetPFHDValue(PerformanceLevel pl)
        {
            // The dictionary is built once, on the first call, whatever level that call asks for.
            // Later calls only look up values.
            if (_pfhdValues == null)
            {
                _pfhdValues = new Dictionary<PerformanceLevel, float>();
                float tempValue = 0;
                // InvariantCulture makes "1.7E-06" parse with a dot as the decimal separator,
                // whatever culture the machine uses. NumberStyles.Float allows the exponent part.
                // If a string failed to parse, its level would get no entry and would read as 0
                // below.
                if (float.TryParse(PFHD_PL_a, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue))
                {
                    _pfhdValues.Add(PerformanceLevel.a, tempValue);
                }

                if (float.TryParse(PFHD_PL_b, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue))
                {
                    _pfhdValues.Add(PerformanceLevel.b, tempValue);
                }

                if (float.TryParse(PFHD_PL_c, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue))
                {
                    _pfhdValues.Add(PerformanceLevel.c, tempValue);
                }

                if (float.TryParse(PFHD_PL_d, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue))
                {
                    _pfhdValues.Add(PerformanceLevel.d, tempValue);
                }

                if (float.TryParse(PFHD_PL_e, NumberStyles.Float, CultureInfo.InvariantCulture, out tempValue))
                {
                    _pfhdValues.Add(PerformanceLevel.e, tempValue);
                }
            }
            // The empty level returns 0 without a lookup, because the dictionary has no entry for
            // it.
            if (pl == PerformanceLevel._)
            {
                return 0;
            }
            float toreturn = 0;
            // TryGetValue sets toreturn to 0 when the key is missing, so any level without an
            // entry also returns 0. For example, pl = c returns 1.7E-06f, while an unlisted level
            // returns 0.
            _pfhdValues.TryGetValue(pl, out toreturn);
            return toreturn;
        }
    }
}
