namespace EVRIVIK.Project.Properties
{
    /// <summary>
    /// The user's settings, kept between runs: language, text size, basic/expert mode and the
    /// recently used projects.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// Culture name of the user interface language ("en-US" or "de-DE").
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en-US")]
        public string CurrentLanguage
        {
            get
            {
                return ((string)(this["CurrentLanguage"]));
            }
            set
            {
                this["CurrentLanguage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExpertMode
        {
            get
            {
                return ((bool)(this["ExpertMode"]));
            }
            set
            {
                this["ExpertMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection RecentProjects
        {
            get
            {
                return ((global::System.Collections.Specialized.StringCollection)(this["RecentProjects"]));
            }
            set
            {
                this["RecentProjects"] = value;
            }
        }

        /// <summary>
        /// 1 normal, 2 large, 3 largest.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int TextSize
        {
            get
            {
                return ((int)(this["TextSize"]));
            }
            set
            {
                this["TextSize"] = value;
            }
        }
    }
}
