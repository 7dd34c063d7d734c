using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace EVRIVIK.Library.Model
{
    public class LibraryCollection
    {
        /// <summary>
        /// Lazily created single instance shared by the whole application.
        /// </summary>
        private static LibraryCollection instance;
        private ObservableCollection<LibraryMetaData> results;

        /// <summary>
        /// Prevents a default instance of the <see cref="LibraryCollection"/> class from being created.
        /// </summary>
        private LibraryCollection()
        {
            results = new ObservableCollection<LibraryMetaData>();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static LibraryCollection Instance
        {
            get
            {
                // This check is not locked, so two threads calling at the same moment can each
                // create an instance.
                if (instance == null)
                {
                    instance = new LibraryCollection();
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets the results.
        /// </summary>
        /// <value>The results.</value>
        public ObservableCollection<LibraryMetaData> Results
        {
            get
            {
                return results;
            }
        }

    }
}
