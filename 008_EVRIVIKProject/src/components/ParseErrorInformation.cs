namespace EVRIVIK.Project.components
{
    /// <summary>
    /// Why a language part could not be read.
    /// </summary>
    enum VDMALanguageParseErrorCode
    {
        NullReference
    }

    /// <summary>
    /// One language part that failed while its texts were read: the error, the language codes
    /// the part carries (empty when unknown) and the exception's message, if any.
    /// </summary>
    class ParseErrorInformation
    {
        private string[] _languageCodes = new string[0];

        public VDMALanguageParseErrorCode ErrorCode { get; set; }

        public string[] LanguageCodes
        {
            get { return _languageCodes; }
            set { _languageCodes = value; }
        }

        public string ExceptionMessage { get; set; }
    }
}
