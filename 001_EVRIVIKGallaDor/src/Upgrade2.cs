/*
 * Declares an abstract base that meets IUpgrade by leaving both UpgradeLibrary overloads abstract,
 * so every subclass must supply each one.
 */
using EVRIVIK.LibraryManager;
using EVRIVIK.Utilities;
using System.Data.SqlServerCe;
using EVRIVIK.Library.Model;

namespace EVRIVIK.GallaDor
{
    abstract class Upgrade2 :IUpgrade
    {
        #region IUpgrade Members

        public abstract void UpgradeLibrary(string fileName, string languagecode, string targetversion);

        public abstract void UpgradeLibrary(string fileName, string languagecode, string dbSchemaVersion, string targetversion);
        #endregion
    }
}
