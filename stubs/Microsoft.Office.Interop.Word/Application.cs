// Stand-in for Microsoft Word (a host program, not here) through Microsoft.Office.Interop.Word:
// the application. PDF export and printing need Microsoft Word, which is not installed, so
// creating the application throws and no instance ever exists.
//
// Callers write "new Application()" and also read its Application property, so, as in the interop
// assembly, Application is an interface whose CoClass attribute names the class that "new"
// creates (ApplicationClass); that needs ComImport and a Guid (this stand-in's own).
//
// The report code (Step4ViewModel.SaveDocument) shows the user its report error for a
// Win32Exception and only logs any other exception, so the failure is a Win32Exception (carrying
// REGDB_E_CLASSNOTREG, what COM gives for a class that is not registered) rather than the
// COMException the real interop throws.
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public interface _Application
    {
        Application Application { get; }

        Dialogs Dialogs { get; }

        Documents Documents { get; }

        bool Visible { get; set; }

        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    [ComImport]
    [Guid("B9AD5131-BB9A-4D24-B091-535D795C0291")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application : _Application
    {
    }

    public sealed class ApplicationClass : Application
    {
        /// <summary>REGDB_E_CLASSNOTREG: the COM class is not registered.</summary>
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw NotInstalled();
        }

        Application _Application.Application
        {
            get { throw NotInstalled(); }
        }

        Dialogs _Application.Dialogs
        {
            get { throw NotInstalled(); }
        }

        Documents _Application.Documents
        {
            get { throw NotInstalled(); }
        }

        bool _Application.Visible
        {
            get { throw NotInstalled(); }
            set { throw NotInstalled(); }
        }

        void _Application.Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            throw NotInstalled();
        }

        internal static Win32Exception NotInstalled()
        {
            return new Win32Exception(ClassNotRegistered,
                "Microsoft Word is not installed (the class Word.Application is not registered): PDF export and printing need Microsoft Word.");
        }
    }
}
