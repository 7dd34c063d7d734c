namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Main View Model Locator class
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// MVVM ViewModel main object 
        /// </summary>
        private static MainViewModel _main;

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // Every locator instance shares the one static MainViewModel; creating another locator
            // does not replace it.
            CreateMain();
        }

        /// <summary>
        /// Gets the Main.
        /// </summary>
        public static MainViewModel MainStatic
        {
            get
            {
                // After ClearMain, the next read builds a new MainViewModel.
                if (_main == null)
                {
                    CreateMain();
                }

                return _main;
            }
        }

        /// <summary>
        /// Gets the Main property.
        /// </summary>
        public MainViewModel Main
        {
            get
            {
                return MainStatic;
            }
        }

        /// <summary>
        /// Clear the main view model
        /// </summary>
        public static void ClearMain()
        {
            // Old bindings keep their reference to the cleared instance until they read Main
            // again.
            _main = null;
        }

        /// <summary>
        /// Creates the Main.
        /// </summary>
        public static void CreateMain()
        {
            if (_main == null)
            {
                _main = new MainViewModel();
            }
        }
    }
}
