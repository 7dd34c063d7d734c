using System;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Properties have no XML attribute marks, so the serializer writes each one as a child
    /// element.
    /// </summary>
    [Serializable()]
    public class LibraryMetaData
    {
        # region Properties
        /// <summary>
        /// Gets or sets the library ID.
        /// </summary>
        /// <value>The library ID.</value>
        public int LibraryID { get; set; }

        /// <summary>
        /// Gets or sets the library version.
        /// </summary>
        /// <value>The library version.</value>
        public string LibraryVersion { get; set; }

        /// <summary>
        /// Gets or sets the library format version.
        /// </summary>
        /// <value>The library format version.</value>
        public string LibraryFormatVersion { get; set; }

        /// <summary>
        /// Gets or sets the CRC.
        /// </summary>
        /// <value>The CRC.</value>
        public string CRC { get; set; }

        /// <summary>
        /// Gets or sets the name of the library.
        /// </summary>
        /// <value>The name of the library.</value>
        public string LibraryName { get; set; }

        /// <summary>
        /// Gets or sets the name of the library file.
        /// </summary>
        /// <value>The name of the library file.</value>
        public string LibraryFileName { get; set; }

        /// <summary>
        /// Separate from LibraryFileName; both are stored, and the shown code sets neither from the
        /// other.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        /// <value>The author.</value>
        public string Author { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>The modified date.</value>
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the approved status.
        /// </summary>
        /// <value>The approved status.</value>
        public string ApprovedStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref = "LibraryMetaData" /> is locked.
        /// </summary>
        /// <value><c>true</c> if locked; otherwise, <c>false</c>.</value>
        public bool Locked { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the URL link.
        /// </summary>
        /// <value>The URL link.</value>
        public string URLink { get; set; }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>The language.</value>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the name of the display.
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the description_ key.
        /// </summary>
        /// <value>The description_ key.</value>
        public Guid Description_Key { get; set; }

        /// <summary>
        /// Gets or sets the URL_ key.
        /// </summary>
        /// <value>The URL_ key.</value>
        public Guid URL_Key { get; set; }

        /// <summary>
        /// Gets or sets the default language id.
        /// </summary>
        /// <value>The default language id.</value>
        public int DefaultLanguageId { get; set; }

        /// <summary>
        /// Gets or sets the selected language id.
        /// </summary>
        /// <value>The selected language id.</value>
        public int SelectedLanguage_Id { get; set; }

        /// <summary>
        /// Gets or sets the selected language code.
        /// </summary>
        /// <value>The selected language code.</value>
        public string SelectedLanguageCode { get; set; }

        /// <summary>
        /// Gets or sets the default language code.
        /// </summary>
        /// <value>The default language code.</value>
        public string DefaultLanguageCode { get; set; }

        #endregion
    }
}
