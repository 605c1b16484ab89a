using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Xml;
using BraneDor;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The launcher ZmInit.exe run as a user starts it, in a temporary copy of bin/, with a
    /// "Zafari.exe" compiled here that notes its start and end in runs.txt; updates come from the
    /// web-services stand-in through Autoupdate's AutoUpdateComponent, as the GUI downloads them.
    /// </summary>
    public class LauncherTests : IDisposable
    {
        static readonly string Bin = Path.GetDirectoryName(Path.GetDirectoryName(typeof(LauncherTests).Assembly.Location));
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
        readonly string m_strRoot;
        Process m_objStub;

        public LauncherTests()
        {
            m_strRoot = Path.Combine(m_strDir, "bin");
            Directory.CreateDirectory(m_strRoot);
            foreach (string strFile in Directory.GetFiles(Bin))
                File.Copy(strFile, Path.Combine(m_strRoot, Path.GetFileName(strFile)));
            CompileZafari("v1", 0, Path.Combine(m_strRoot, "Zafari.exe"));
            File.WriteAllText(Path.Combine(m_strRoot, "AppData.xml"),
                "<root><Key Id=\"FlagCleanShutdown\" Value=\"True\" /><Key Id=\"ApplyChanges\" Value=\"False\" /><Key Id=\"PendingUpdates\" Value=\"False\" /></root>");
        }

        public void Dispose()
        {
            if (m_objStub != null && !m_objStub.HasExited)
                m_objStub.Kill();
            Directory.Delete(m_strDir, true);
        }

        [Fact]
        public void PendingUpdateIsAppliedOnExitAndZafariStartsAgain()
        {
            string strUpdates = Path.Combine(m_strDir, "updates");
            Directory.CreateDirectory(strUpdates);
            CompileZafari("v2", 0, Path.Combine(strUpdates, "1_Zafari.exe"));
            File.WriteAllText(Path.Combine(strUpdates, "Updates.xml"),
                "<Updates><Update Id=\"1\" FileName=\"Zafari.exe\" Version=\"2\" Priority=\"1\" ClientPath=\"\" /></Updates>");
            string strUrl;
            m_objStub = Zafari.StartServices(strUpdates, Path.Combine(m_strDir, "sessions.log"), out strUrl);
            strUrl += "/TalvaRex/AutoUpdate.asmx";

            // The GUI's part: download through the component in an AppDomain based in the copy of
            // bin/, as Zafari.exe runs there, then ask for the changes to be applied on exit.
            // Mono binds an assembly, once loaded, in every later AppDomain: load Autoupdate here
            // first, so that no later domain binds to the copy that Dispose deletes.
            GC.KeepAlive(typeof(AutoUpdateComponent));
            // The domain is not unloaded: the component's Application.DoEvents starts Windows Forms in it, which
            // sets the process-wide X error handler to a delegate of the domain, freed by an unload for later X errors.
            AppDomain objDomain = AppDomain.CreateDomain("gui", null, new AppDomainSetup { ApplicationBase = m_strRoot + Path.DirectorySeparatorChar });
            Downloader objDownloader = (Downloader)objDomain.CreateInstanceFromAndUnwrap(typeof(Downloader).Assembly.Location, typeof(Downloader).FullName);
            Assert.True(objDownloader.Download(strUrl));
            Zafari.SetKey(Path.Combine(m_strRoot, "AppData.xml"), "ApplyChanges", "True");

            Assert.Equal(0, RunLauncher());

            Assert.Equal(new[] { "v1 /START", "v1 end", "v2 /START", "v2 end" }, File.ReadAllLines(Path.Combine(m_strRoot, "runs.txt")));
            Assert.True(File.Exists(Path.Combine(m_strRoot, "UpdateArchive", "1", "OriginalFiles", "Zafari.exe")));
        }

        [Fact]
        public void WithoutApplyChangesTheLauncherEndsWithZafariAndKeepsAppDataEncrypted()
        {
            // Zafari runs past two watcher checks (5 s apart), which must not take it for hung.
            CompileZafari("v1", 7000, Path.Combine(m_strRoot, "Zafari.exe"));
            // No ApplyChanges key: nothing to apply, as with ApplyChanges False.
            File.WriteAllText(Path.Combine(m_strRoot, "AppData.xml"), "<root><Key Id=\"FlagCleanShutdown\" Value=\"True\" /></root>");

            Assert.Equal(0, RunLauncher());

            Assert.Equal(new[] { "v1 /START", "v1 end" }, File.ReadAllLines(Path.Combine(m_strRoot, "runs.txt")));
            Assert.Throws<XmlException>(() => new XmlDocument().Load(Path.Combine(m_strRoot, "AppData.xml")));
        }

        /// <summary>Runs in the AppDomain based in the copy of bin/: one update check that downloads every update offered.</summary>
        public class Downloader : MarshalByRefObject
        {
            public bool Download(string strUrl)
            {
                AutoUpdateComponent objAutoUpdate = new AutoUpdateComponent();
                objAutoUpdate.UpdatesAvailable += OnUpdatesAvailable;
                objAutoUpdate.DownLoaded += delegate { };
                objAutoUpdate.WebServiceURL = strUrl;
                objAutoUpdate.Connected = true;
                objAutoUpdate.Start();
                objAutoUpdate.CheckUpdates();
                return objAutoUpdate.PendingUpdates;
            }

            static void OnUpdatesAvailable(XmlNode objList, out bool blnDownload, out string strIds, out long lngTicks, out bool blnOnStartup)
            {
                blnDownload = true;
                strIds = "~";
                foreach (XmlNode objUpdate in objList.ChildNodes)
                    strIds += objUpdate.Attributes["Id"].Value + "~";
                lngTicks = 0;
                blnOnStartup = false;
            }
        }

        int RunLauncher()
        {
            Process objLauncher = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(m_strRoot, "ZmInit.exe") + "\"") { UseShellExecute = false, WorkingDirectory = m_strDir });
            bool blnEnded = objLauncher.WaitForExit(120000);
            if (!blnEnded)
                objLauncher.Kill();
            Assert.True(blnEnded, "the launcher did not end");
            return objLauncher.ExitCode;
        }

        /// <summary>A "Zafari.exe" that notes its start in runs.txt beside it, runs for intMilliseconds and notes its end.</summary>
        static void CompileZafari(string strVersion, int intMilliseconds, string strPath)
        {
            CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = strPath },
                "class Zafari { static void Main(string[] a) { string r = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, \"runs.txt\");"
                + " System.IO.File.AppendAllText(r, \"" + strVersion + " \" + string.Join(\" \", a) + \"\\n\");"
                + " System.Threading.Thread.Sleep(" + intMilliseconds + "); System.IO.File.AppendAllText(r, \"" + strVersion + " end\\n\"); } }");
            Assert.False(objResults.Errors.HasErrors);
        }
    }
}
