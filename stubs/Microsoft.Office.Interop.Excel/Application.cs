// Stand-in for Excel (a host program, not here) through Microsoft.Office.Interop.Excel: the
// application. Excel is not installed, so creating it throws the COMException that COM gives for
// a class that is not registered; no instance ever exists.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public sealed class Application
    {
        /// <summary>REGDB_E_CLASSNOTREG: the COM class is not registered.</summary>
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public Application()
        {
            throw NotInstalled();
        }

        public Workbooks Workbooks
        {
            get { throw NotInstalled(); }
        }

        internal static COMException NotInstalled()
        {
            return new COMException("Microsoft Excel is not installed: the class Excel.Application is not registered.", ClassNotRegistered);
        }
    }
}
