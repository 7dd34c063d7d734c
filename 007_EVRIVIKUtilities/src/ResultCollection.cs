/*
 * Lazily created singleton wrapping one ObservableCollection of Result. The constructor is private
 * and Results has no setter, so every caller shares the same collection, and bound views see each
 * addition or removal through its change notifications.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace EVRIVIK.Utilities
{
    public class ResultCollection
    {
        private static ResultCollection instance;
        private ResultCollection()
        {
            this.results = new ObservableCollection<Result>();
        }

        public static ResultCollection Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ResultCollection();
                }
                return instance;
            }            
        }

        ObservableCollection<Result> results;
        public ObservableCollection<Result> Results
        {
            get
            {
                return this.results;
            }           
        }
    }
}
