namespace EVRIVIK.Project.View
{
    /// <summary>
    /// A call with no arguments, handed to the dispatcher.
    /// </summary>
    public delegate void MyDelegate();
}
