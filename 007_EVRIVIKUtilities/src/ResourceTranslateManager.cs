/*
 * Central translator shared through a lazily created singleton. A pluggable IResourceManager
 * supplies translations, and Translate falls back to the key text when the translator is missing
 * or returns null. Setting CurrentLangauge changes the current thread's UI culture and raises
 * LanguageChanged. ResourceWeakEventManager forwards that event to each LocalizeResource, which
 * makes bindings call Translate again. Assigning resourceTranslator raises no event, so bindings
 * that were evaluated earlier keep showing keys until the next language change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Resources;
using System.Globalization;

namespace EVRIVIK.Utilities
{
    public interface IResourceManager
    {
        object TranslateResValue(string resKey);

        IEnumerable<CultureInfo> Languages { get; }
    }

    public class ResourceTranslateManager
    {

        /// <summary>
        /// Can be null; Translate and Languages both check for that case.
        /// </summary>
        public IResourceManager resourceTranslator { get; set; }

        private static ResourceTranslateManager translationManager;

        public event EventHandler LanguageChanged;

        public CultureInfo CurrentLangauge
        {
            get
            {
                // Reads only the calling thread's UI culture.
                return Thread.CurrentThread.CurrentUICulture;
            }
            set
            {
                // CultureInfo does not overload the != operator, so this compares references, and
                // a new instance of an equal culture still raises LanguageChanged.
                if (value != Thread.CurrentThread.CurrentUICulture)
                {
                    Thread.CurrentThread.CurrentUICulture = value;
                    this.OnLanguageChanged();
                }
            }
        }

        public static ResourceTranslateManager GetInstance
        {
            get
            {
                if (translationManager == null)
                {
                    translationManager = new ResourceTranslateManager();
                }
                return translationManager;
            }
        }

        private void OnLanguageChanged()
        {
            if (LanguageChanged != null)
            {
                this.LanguageChanged(this, EventArgs.Empty);
            }
        }

        public object Translate(string key)
        {
            object perfResult = null;
            if (resourceTranslator != null)
            {
                perfResult = resourceTranslator.TranslateResValue(key);
            }

            // Example: with no translator, Translate("Save") returns "Save"; a null key formats to
            // an empty string.
            return perfResult ?? String.Format("{0}", key);
        }

        public IEnumerable<CultureInfo> Languages
        {
            get
            {
                if (this.resourceTranslator != null)
                {
                    return this.resourceTranslator.Languages;
                }
                else
                {
                    // With no translator there are no languages to offer, so the list is empty
                    // rather than null.
                    return Enumerable.Empty<CultureInfo>();
                }
            }
        }
    }
}
