/*
 * Plain data pairing a device object with a view model.
 */
namespace EVRIVIK.Project.ViewModel
{
    public class DiagSlotButtonData
    {
        public object CurrentDevice { get; set; }

        public ViewModelBase ArrowVM { get; set; }
    }
}
