/*
 * Exports a library as an archive built in the application's Temp folder. Export copies the
 * library's database file into Temp, copies any folder named after the library into Temp, and then
 * passes both to LibraryManagerHelper.Zip. A false return from Zip becomes a ZipFailedException.
 */
using System;
using System.IO;
using System.Linq;
using EVRIVIK.Library.Model;
using EVRIVIK.Utilities;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.View;

namespace EVRIVIK.Project.LibraryBLayer
{
    internal class DRAVEVIOLibraryExporter
    {
        private LibraryMetaData _library;
        public DRAVEVIOLibraryExporter(LibraryMetaData library)
        {
            _library = library;
        }

        public void Export(string srcpath)
        {
            String dbPath = LibraryManagementWindow.GetDBPath();
            // The file name is appended straight to dbPath, so dbPath must already end with a path
            // separator.
            String dbpathandfile = dbPath + @"" + _library.LibraryFileName + "." + Localization.Export_abbExtension;
            string Temp = SCTcommon.GetApplicationPath() + "\\Temp\\";
            string destfileNameandpath = string.Empty;

            // Example: a srcpath of C:\out\MyLib.zip gives "MyLibUnzip", so the database is copied
            // to Temp\MyLibUnzip.<extension>.
            string exportabbunzipfolder = Path.GetFileNameWithoutExtension(srcpath);
            exportabbunzipfolder = exportabbunzipfolder + "Unzip";

            destfileNameandpath = Temp + exportabbunzipfolder + "." + Localization.Export_abbExtension;
            // The overwrite flag lets an earlier copy with the same name in Temp be replaced
            // instead of throwing.
            File.Copy(dbpathandfile, destfileNameandpath, true);
            
            
            // This optional step runs only when a folder named after the library sits next to the
            // database file. Its contents go to Temp\<srcpath name without extension>, the same
            // folder later handed to Zip.
            if (Directory.Exists(Path.GetDirectoryName(dbpathandfile) + "\\" + _library.LibraryFileName))
            {

                DirectoryInfo diSource = new DirectoryInfo(dbPath + _library.LibraryFileName);

                DirectoryInfo diTarget = new DirectoryInfo(Temp + Path.GetFileNameWithoutExtension(srcpath));

                SCTcommon.CopyFilesRecursively(diSource, diTarget);
            }
            if(!LibraryManagerHelper.Zip(srcpath, destfileNameandpath, Temp + Path.GetFileNameWithoutExtension(srcpath)))
            {
                throw new ZipFailedException();
            }
        }
    }
    internal class ZipFailedException : Exception
    {
        public ZipFailedException()
            : base()
        {

        }
        public ZipFailedException(string message)
            : base(message)
        {
        }
        public ZipFailedException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
