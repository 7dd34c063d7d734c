using System;
using System.IO;
using EVRIVIK.Project.License;
using EVRIVIK.Project.View;
using Xunit;

namespace EVRIVIK.Tests.App
{
    public class LicenceTests
    {
        /// <summary>
        /// The start's licence decision without windows: no licence file is not activated; a
        /// trial within 30 days runs (trial mode), an older one has expired; the key check and
        /// the licence file check refuse, so a key written into the file does not activate.
        /// </summary>
        [Fact]
        public void LicenceRefusedUnlessTrialRunning()
        {
            string file = Path.Combine(Path.GetTempPath(), "EVRIVIK-lic-" + Guid.NewGuid().ToString("N"), "Licence.txt");
            try
            {
                Licence licence = Licence.Load(file);
                Assert.True(licence.FirstTime);
                Assert.Equal(0, licence.InstallTime);
                Assert.False(licence.IsActivated());

                long now = DateTime.Now.Ticks;
                licence.InstallTime = now - TimeSpan.FromDays(10).Ticks;
                licence.Save();
                licence = Licence.Load(file);
                Assert.False(licence.IsActivated());
                Assert.True(licence.IsTrialRunning(now));
                Assert.True(licence.IsTrialRunning(licence.InstallTime + TimeSpan.FromDays(30).Ticks));
                Assert.False(licence.IsTrialRunning(licence.InstallTime + TimeSpan.FromDays(31).Ticks));

                string key = "0123456789ABCDEF0123456789ABCDEF01234";
                byte[] keyBytes = new byte[4];
                string message = "";
                Assert.False(new RegisteredCheck().check(ref key, ref keyBytes, ref message));
                Assert.NotEqual("", message);

                licence.Key = key;
                licence.FirstTime = false;
                licence.Save();
                Assert.False(Licence.Load(file).IsActivated());

                var validator = new LicenseKeyValidator(file);
                Assert.Throws<InvalidKeyException>(() => validator.IsSameKey(key));
                Assert.Throws<InvalidKeyException>(() => validator.ValidateFileAndCopy());
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
