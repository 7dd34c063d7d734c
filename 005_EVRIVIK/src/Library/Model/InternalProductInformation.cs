using System;

namespace EVRIVIK.Library.Model
{
    /// <summary>
    /// Holds the product version and database schema version as plain strings.
    /// </summary>
    public class InternalProductInformation
    {
        /// <summary>
        /// Gets or sets the ProductVersion
        /// </summary>
        public String ProductVersion { get; set; }
        /// <summary>
        /// Gets or sets the DatabaseSchemaVersion
        /// </summary>
        public String DatabaseSchemaVersion { get; set; }
    }
}
