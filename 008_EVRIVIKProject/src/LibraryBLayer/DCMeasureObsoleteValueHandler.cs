/*
 * Finds library type entries whose DC selection is 29 or 30 and switches them to manual DC.
 * UpdateCurrentLibraryElements loads all TypeTable2 rows and then all TypeTable3 rows through
 * LibraryManagerDA, and saves each matching row on its own.
 */
using System.Collections.ObjectModel;
using EVRIVIK.Library.Model;

namespace EVRIVIK.Project.LibraryBLayer
{
    static class DCMeasureObsoleteValueHandler
    {
        public static void UpdateCurrentLibraryElements()
        {

            ObservableCollection<TypeTable2> lsttype2 = LibraryManagerDA.GetAllTypeTable2();
            // A null result from the data layer skips that table without error. The TypeTable3
            // pass still runs.
            if (lsttype2 != null)
            {
                foreach (TypeTable2 type in lsttype2)
                {
                    if (IsDCObsolete(type))
                    {
                        UpdateManualDC(type);
                    }
                }
            }

            ObservableCollection<TypeTable3> lsttype3 = LibraryManagerDA.GetAllTypeTable3();
            if (lsttype3 != null)
            {
                foreach (TypeTable3 type in lsttype3)
                {
                    if (IsDCObsolete(type))
                    {
                        UpdateManualDC(type);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for DCSelected 29 or 30. The reset value 0 is not in that set, so a
        /// row that has already been converted is not picked up on a later run.
        /// </summary>
        static bool IsDCObsolete(TypeTable2 type)
        {
            bool isobsolete = false;
            if (type.DCSelected == 29 || type.DCSelected == 30)
            {
                isobsolete = true;
            }
            return isobsolete;
        }

        static bool IsDCObsolete(TypeTable3 type)
        {
            bool isobsolete = false;
            if (type.DCSelected == 29 || type.DCSelected == 30)
            {
                isobsolete = true;
            }
            return isobsolete;
        }

        /// <summary>
        /// Both fields are set before the single UpdateTypeTable3 call, so the saved row carries
        /// the cleared selection and the manual flag together.
        /// </summary>
        static void UpdateManualDC(TypeTable3 type3)
        {
            type3.DCSelected = 0;
            type3.DCManual = true;
            LibraryManagerDA.UpdateTypeTable3(type3);
        }

        static void UpdateManualDC(TypeTable2 type2)
        {
            type2.DCSelected = 0;
            type2.DCManual = true;
            LibraryManagerDA.UpdateTypeTable2(type2);
        }
    }
}
