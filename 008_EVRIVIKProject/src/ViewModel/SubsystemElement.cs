using EVRIVIK.Library.Model;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// An element with the library device and use case it was taken from.
    /// </summary>
    public class SubsystemElement
    {
        public EVRIVIK.Model.Element ele;
        public Device dev;
        public Usecase uc;
    }
}
