// Stand-in for the J# runtime's vjslib (java.util.Enumeration): walks the entries of a ZipFile.
namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();

        object nextElement();
    }
}
