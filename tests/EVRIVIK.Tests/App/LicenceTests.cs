using System;
using System.IO;
using EVRIVIK.Project.License;
using Xunit;

namespace EVRIVIK.Tests.App
{
    public class LicenceTests
    {
        /// <summary>
        /// The start's licence decision: no licence file is not activated, and a key written into
        /// the file is read back but does not activate, because the key check refuses it.
        /// </summary>
        [Fact]
        public void StartIsNotActivatedWithoutAcceptedKey()
        {
            string file = Path.Combine(Path.GetTempPath(), "EVRIVIK-lic-" + Guid.NewGuid().ToString("N"), "Licence.txt");
            try
            {
                Licence licence = Licence.Load(file);
                Assert.True(licence.FirstTime);
                Assert.False(licence.IsActivated());

                licence.Key = "0123456789ABCDEF0123456789ABCDEF01234";
                licence.FirstTime = false;
                licence.InstallTime = 42;
                licence.Save();
                licence = Licence.Load(file);
                Assert.Equal("0123456789ABCDEF0123456789ABCDEF01234", licence.Key);
                Assert.Equal(42, licence.InstallTime);
                Assert.False(licence.IsActivated());
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
