/*
 * IResourceManager backed by a .NET ResourceManager for a given base name and assembly. Lookups
 * use the current UI culture, which ResourceTranslateManager.CurrentLangauge sets. The
 * parameterless constructor leaves the ResourceManager null, so that instance returns null for
 * every key and ResourceTranslateManager.Translate falls back to the key itself. The instance
 * GetInstance creates on its own is built that way.
 */
using System.Collections.Generic;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace EVRIVIK.Utilities
{
    public class LocalizeResxManager : IResourceManager
    {
        private readonly ResourceManager resourcemanager;

        public static LocalizeResxManager localresourcemanager;

        public LocalizeResxManager()
        {

        }

        public LocalizeResxManager(string baseName, Assembly assembly)
        {
            resourcemanager = new ResourceManager(baseName, assembly);
        }

        /// <summary>
        /// Created on first access with the parameterless constructor unless localresourcemanager
        /// has been assigned beforehand.
        /// </summary>
        public static LocalizeResxManager GetInstance
        {
            get
            {
                if (localresourcemanager == null)
                {
                    localresourcemanager = new LocalizeResxManager();
                }
                return localresourcemanager;
            }
        }

        /// <summary>
        /// A fixed list of German and English cultures, with fresh CultureInfo objects built on
        /// each enumeration.
        /// </summary>
        public IEnumerable<CultureInfo> Languages
        {
            get
            {
                yield return new CultureInfo("de-DE");
                yield return new CultureInfo("en-US");
            }
        }

        public object TranslateResValue(string resKey)
        {
            // Yields null when no ResourceManager exists, and ResourceManager.GetString also
            // returns null for a key it cannot find.
            return resourcemanager?.GetString(resKey);
        }
    }
}
