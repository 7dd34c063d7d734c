using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Maps an enum property to radio buttons: each button passes its own value as the parameter.
    /// </summary>
    internal class BoolEnumConverter : IValueConverter
    {
        #region IValueConverter implementation
        // for back-end Property to front GUI level
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here; the bound property must always have a value.
            if (value.Equals(parameter))
                return true;
            return false;
        }

        // for front GUI level to back-end Property (2-way binding: TwoWay or OneWayToSource)
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unchecking returns DoNothing so only the newly checked button writes back.
            if (value.Equals(true))
                return parameter;
            else
                return Binding.DoNothing;            
        }    
        #endregion
    }
}
