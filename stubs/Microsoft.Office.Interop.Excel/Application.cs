// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: the
// application, which opens workbooks read-only.
namespace Microsoft.Office.Interop.Excel
{
    public sealed class Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }
    }
}
