/*
 * Exercises library pieces one at a time, each test building its input in a fresh temp folder from
 * NewTempDir: string lookup under two cultures, exception logging, saving and reloading a binary
 * table, refusing a file of the wrong type, and applying a downloaded update list. Process-wide
 * culture settings are restored in finally blocks so later tests start from the state they expect.
 * The update test runs AutoUpdateComponent in a separate application domain and checks the files
 * left behind once that domain is unloaded.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using BraneDor;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Language;
using WiFiDBUtil;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        static string NewTempDir()
        {
            // A new GUID per call, formatted with "N" as 32 hex digits without dashes, keeps tests
            // from sharing or overwriting each other's files.
            string dir = Path.Combine(Path.GetTempPath(), "libtests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void KeyReadInSelectedCultureAndInCultureThatFallsBack()
        {
            LanguageManager lm = LanguageManager.getLanguageManager();
            // Both cultures are captured before anything changes, because setting SelectedCulture
            // also moves the thread's UI culture, as the assertion below expects.
            CultureInfo before = lm.SelectedCulture, thread = Thread.CurrentThread.CurrentUICulture;
            try
            {
                lm.SelectedCulture = new CultureInfo("en-US");
                Assert.Equal("Please wait", lm.getString(Common.Please_Wait));
                lm.SelectedCulture = new CultureInfo("fr-FR");
                // fr-FR still yields the English text, so a key missing in the selected culture is
                // expected to fall back rather than fail.
                Assert.Equal("Please wait", lm.getString(Common.Please_Wait));
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                lm.SelectedCulture = before;
                Thread.CurrentThread.CurrentUICulture = thread;
            }
        }

        [Fact]
        public void LoggedExceptionReachesLogFile()
        {
            BugsHandler.LogFilePath = Path.Combine(NewTempDir(), "Zafari.log");
            string log = BugsHandler.LogFilePath;   // the first path set in this process stays
            // The folder of whichever path is active is created, since that path may be one set
            // earlier in the process rather than the temp folder made here.
            Directory.CreateDirectory(Path.GetDirectoryName(log));
            BugsHandler.LogEnabled = true;
            // Encryption is off so the assertion can search the log as plain text.
            BugsHandler.EncryptLogs = false;
            try { throw new InvalidOperationException("card not found"); }
            catch (Exception e) { BugsHandler.getHandler().Log(e, false); }
            Assert.Contains("Message: card not found", File.ReadAllText(log));
        }

        [Fact]
        public void SavedTableLoadsBackWithDistinctValues()
        {
            BinaryDataTable.initSecurity("0123456789abcdef", "salt", "source");
            BinaryDataTable bdt = new BinaryDataTable("WiFi");
            bdt.Columns.Add("strState", typeof(string));
            bdt.Columns.Add("strCountry", typeof(string));
            bdt.Rows.Add("Bavaria", "Germany");
            bdt.Rows.Add("Bavaria", "Germany");
            bdt.Rows.Add("Kent", "UK");
            string path = Path.Combine(NewTempDir(), "ZM.WDB");
            BinaryDataTable.Save(bdt, path, true);

            string k, v1, v2;
            // strState is read as the key and strCountry as the value: the two identical Bavaria
            // rows fold into one entry, so three rows give two keys.
            Hashtable ht = BinaryDataTable.getDistinctValues(BinaryDataTable.Load(path, true), "strState", "strCountry", "", out k, out v1, out v2);
            Assert.Equal(2, ht.Count);
            Assert.Equal("Germany", ht["Bavaria"]);
            Assert.Equal("UK", ht["Kent"]);
        }

        [Fact]
        public void TableFileHoldingAnotherTypeIsRefused()
        {
            string path = Path.Combine(NewTempDir(), "ZM.WDB");
            // The file holds a serialized Hashtable instead of a table, so Load is expected to
            // throw SerializationException rather than return the wrong object.
            using (FileStream fs = File.Create(path))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(fs, new Hashtable());
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => BinaryDataTable.Load(path, false));
        }

        /// <summary>Runs AutoUpdateComponent in an application domain whose base folder is a temp folder.</summary>
        public class UpdateRunner : MarshalByRefObject
        {
            public void Apply()
            {
                new AutoUpdateComponent().ApplyChanges();
            }

            public void Remind()
            {
                // The 42 passed here is expected to reach the config file as ApplyUpdate="42".
                new AutoUpdateComponent(new System.ComponentModel.Container()).ReminderOfApplyChanges(42, true);
            }
        }

        [Fact]
        public void DownloadedUpdateListIsApplied()
        {
            string dir = NewTempDir();
            // The config marks batch 1 as pending, the same BatchId the update entry in the
            // downloaded list carries.
            File.WriteAllText(Path.Combine(dir, "AutoUpdateConfig.Xml"),
                "<AutoUpdateConfig><AutoUpdateConfigSettings Pending=\"True\" BatchId=\"1\" DownLoadValue=\"0\" ApplyUpdate=\"0\" " +
                "DownLoadonZafariStartup=\"False\" ApplyChangesonZafariStartup=\"False\" RollBack=\"False\" CriticalDownLoads=\"False\"/></AutoUpdateConfig>");
            File.WriteAllText(Path.Combine(dir, "Updates.Xml"), "<Updates/>");
            File.WriteAllText(Path.Combine(dir, "UpdatesApplied.Xml"), "<Updates/>");
            Directory.CreateDirectory(Path.Combine(dir, "UpdateArchive/Temp"));
            File.WriteAllText(Path.Combine(dir, "UpdateArchive/Temp/Updates.Xml"),
                "<Updates><Update Id=\"7\" FileName=\"Skin.txt\" Version=\"2\" ClientPath=\"Skins\" Priority=\"1\" BatchId=\"1\"/></Updates>");
            // The downloaded copy is named by the update's Id and FileName joined with an
            // underscore (7 and Skin.txt give 7_Skin.txt), while the current file in Skins holds
            // "old".
            File.WriteAllText(Path.Combine(dir, "UpdateArchive/Temp/7_Skin.txt"), "new");
            Directory.CreateDirectory(Path.Combine(dir, "Skins"));
            File.WriteAllText(Path.Combine(dir, "Skins/Skin.txt"), "old");

            AppDomain domain = AppDomain.CreateDomain("update", null, new AppDomainSetup { ApplicationBase = dir + "/" });
            try
            {
                // The object is created inside the new domain from the test assembly; because it
                // derives from MarshalByRefObject, the returned proxy forwards Apply and Remind
                // into that domain.
                UpdateRunner runner = (UpdateRunner)domain.CreateInstanceFromAndUnwrap(typeof(UpdateRunner).Assembly.Location, typeof(UpdateRunner).FullName);
                runner.Apply();
                runner.Remind();
            }
            finally { AppDomain.Unload(domain); }

            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "Skins/Skin.txt")));
            // After applying, the new content is expected in place, the old file kept under
            // UpdateArchive/7/OriginalFiles, the update recorded in Updates.Xml and Pending
            // cleared.
            Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "UpdateArchive/7/OriginalFiles/Skin.txt")));
            Assert.Contains("Id=\"7\"", File.ReadAllText(Path.Combine(dir, "Updates.Xml")));
            Assert.Contains("Pending=\"False\"", File.ReadAllText(Path.Combine(dir, "AutoUpdateConfig.Xml")));
            Assert.Contains("ApplyUpdate=\"42\"", File.ReadAllText(Path.Combine(dir, "AutoUpdateConfig.Xml")));
        }
    }
}
