using System.Collections.Generic;

namespace EVRIVIK.Project.components
{
    /// <summary>
    /// Collects the texts of one entry from all language parts, keyed by language code.
    /// </summary>
    class AllLanguageText
    {
        private IDictionary<string, string> _texts;

        /// <summary>
        /// Null until a part has added its texts, so null means no part could be read.
        /// </summary>
        public IDictionary<string, string> Texts
        {
            get { return _texts; }
        }

        /// <summary>
        /// Adds the texts of one part. A language already added keeps its first text.
        /// </summary>
        public void AddText(IDictionary<string, string> mapText)
        {
            if (_texts == null)
            {
                _texts = new Dictionary<string, string>();
            }
            foreach (KeyValuePair<string, string> text in mapText)
            {
                if (!_texts.ContainsKey(text.Key))
                {
                    _texts.Add(text.Key, text.Value);
                }
            }
        }
    }
}
