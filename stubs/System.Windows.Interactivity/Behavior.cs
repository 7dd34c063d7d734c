// Stand-in for Expression Blend's System.Windows.Interactivity (not served): the members of
// Behavior<T> that ScrollIntoViewBehavior uses.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }
    }
}
