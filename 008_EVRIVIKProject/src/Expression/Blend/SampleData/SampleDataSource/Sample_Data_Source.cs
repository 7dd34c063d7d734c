/*
 * Empty collection types for sample data, each an observable list of its matching item type.
 */
using System.Collections.ObjectModel;

namespace Expression.Blend.SampleData.SampleDataSource
{
    public class PFHd : ObservableCollection<PFHdItem> { }

    public class Iso_ss_categories : ObservableCollection<Iso_ss_categoriesItem> { }

    public class TimeUnits_plural : ObservableCollection<TimeUnits_pluralItem> { }

    public class TimeUnits : ObservableCollection<TimeUnitsItem> { }
}
