using System.Windows.Controls;

namespace EVRIVIK.Project.View
{
    /// <summary>
    /// Art placeholder: the warning stripe beside a field (5 px). Code sets only its Visibility.
    /// </summary>
    public class WarningStripe5 : UserControl
    {
    }

    /// <summary>
    /// Art placeholder: the warning stripe beside a step (10 px). Code sets only its Visibility.
    /// </summary>
    public class WarningStripe10 : UserControl
    {
    }
}
