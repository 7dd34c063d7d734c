using System;
using System.Globalization;
using System.IO;

namespace EVRIVIK.Project.License
{
    /// <summary>
    /// The licence state of this user, kept in a plain text file under the user's application
    /// data folder: the activation key (empty until activated), FirstTime (true until an
    /// activation is saved) and InstallTime (ticks of the first trial start, 0 before it).
    /// </summary>
    public class Licence
    {
        private readonly string _file;

        public Licence(string file)
        {
            _file = file;
            Key = "";
            FirstTime = true;
            InstallTime = 0;
        }

        public string Key { get; set; }

        public bool FirstTime { get; set; }

        public long InstallTime { get; set; }

        /// <summary>
        /// The licence file of the current user.
        /// </summary>
        public static string DefaultFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DRAVEVIO", "Functional safety design", "Licence.txt");
            }
        }

        public static Licence Load()
        {
            return Load(DefaultFile);
        }

        /// <summary>
        /// Reads the licence from file; a missing file gives a new licence (no key, trial not
        /// started). Unknown or unreadable lines keep the defaults.
        /// </summary>
        public static Licence Load(string file)
        {
            Licence licence = new Licence(file);
            if (!File.Exists(file))
                return licence;

            foreach (string line in File.ReadAllLines(file))
            {
                int pos = line.IndexOf('=');
                if (pos < 0)
                    continue;
                string name = line.Substring(0, pos);
                string value = line.Substring(pos + 1);
                bool flag;
                long ticks;
                if (name == "Key")
                    licence.Key = value;
                else if (name == "FirstTime" && bool.TryParse(value, out flag))
                    licence.FirstTime = flag;
                else if (name == "InstallTime" && long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
                    licence.InstallTime = ticks;
            }
            return licence;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllLines(_file, new string[]
            {
                "Key=" + Key,
                "FirstTime=" + FirstTime.ToString(CultureInfo.InvariantCulture),
                "InstallTime=" + InstallTime.ToString(CultureInfo.InvariantCulture)
            });
        }

        /// <summary>
        /// True only for a saved activation whose key passes the key check again, so a key
        /// written into the file by hand does not count.
        /// </summary>
        public bool IsActivated()
        {
            if (FirstTime || string.IsNullOrEmpty(Key))
                return false;
            string key = Key;
            byte[] keyBytes = new byte[4];
            string message = "";
            return new EVRIVIK.Project.View.RegisteredCheck().check(ref key, ref keyBytes, ref message);
        }

    }
}
