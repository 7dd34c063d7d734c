/*
 * Declares an internal enum whose members get implicit values by order: LibPath is 0 and LibFile
 * is 1.
 */
namespace EVRIVIK.Library.Model
{
    internal enum ConfigurationField
    {
        LibPath,
        LibFile
    }
}
