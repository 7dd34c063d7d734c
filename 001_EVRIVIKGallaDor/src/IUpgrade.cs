/*
 * Declares two UpgradeLibrary overloads that take a library file, language code and target
 * versions.
 */
namespace EVRIVIK.GallaDor
{
    public interface IUpgrade
    {
        void UpgradeLibrary(string fileName, string languagecode, string targetversion);
        void UpgradeLibrary(string fileName, string languagecode, string dbSchemaVersion, string targetversion);
    }
}
