using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's auto-update path (FrmMDI.UserActions.cs: check, download dialog, apply dialog, restart)
    /// against the web-services stand-in, in a temporary copy of bin/. Behind the licence check: the
    /// copy's AppData.xml says FlagActivated=True, as activation writes it (see Zafari for the start).
    /// </summary>
    public class GuiUpdateTests : IDisposable
    {
        readonly Zafari m_objZafari = new Zafari();
        readonly string m_strDir, m_strRoot;
        Process m_objStub;

        public GuiUpdateTests()
        {
            m_strDir = m_objZafari.Dir;
            m_strRoot = m_objZafari.Root;
        }

        public void Dispose()
        {
            if (m_objStub != null && !m_objStub.HasExited)
                m_objStub.Kill();
            m_objZafari.Dispose();
        }

        [Fact]
        public void TheMainWindowFindsDownloadsAndAppliesAnUpdate()
        {
            File.WriteAllText(Path.Combine(m_strRoot, "Notes.txt"), "v1");
            string strUpdates = Path.Combine(m_strDir, "updates");
            Directory.CreateDirectory(strUpdates);
            File.WriteAllText(Path.Combine(strUpdates, "1_Notes.txt"), "v2");
            File.WriteAllText(Path.Combine(strUpdates, "Updates.xml"),
                "<Updates><Update Id=\"1\" Name=\"Release notes\" FileName=\"Notes.txt\" Version=\"2\" Priority=\"1\" SizeOfFile=\"2\" Remarks=\"New notes\" ClientPath=\"\" /></Updates>");
            string strURL;
            m_objStub = Zafari.StartServices(strUpdates, Path.Combine(m_strDir, "sessions.log"), out strURL);
            m_objZafari.SetKey("KeyAutoUpdateURL", strURL + "/TalvaRex/AutoUpdate.asmx");
            m_objZafari.SetKey("FlagActivated", "True");

            string strOut = m_objZafari.Job("GuiUpdateTests.UpdateJob");

            Assert.Contains("offered: Release notes", strOut);
            Assert.Contains("config: Pending=\"True\"", strOut);
            Assert.Contains("downloaded: 1_Notes.txt,Updates.Xml", strOut);
            Assert.Contains("ended", strOut);
            Assert.Equal("v2", File.ReadAllText(Path.Combine(m_strRoot, "Notes.txt")));
            Assert.Equal("v1", File.ReadAllText(Path.Combine(m_strRoot, "UpdateArchive", "1", "OriginalFiles", "Notes.txt")));
        }

        /// <summary>
        /// Ticks the Toolkit preference "auto updates" and marks the component connected, as a
        /// connection's OnConnected does; then answers the dialogs as a user would, clicking Download
        /// and Update, and waits for the program to end for its restart.
        /// </summary>
        public static void UpdateJob()
        {
            Zafari.Ui(delegate
            {
                object objAutoUpdates = Zafari.Get(Zafari.Get(Zafari.Context, "TKitPreferences"), "AutoUpdates");
                Zafari.Set(objAutoUpdates, "EnableAutoUpdate", true);
                Zafari.Set(Zafari.Get(Zafari.Main, "objAutoUpdate"), "Connected", true);
            });
            Form objForm = Zafari.WaitForm("frmDownLoads", 60);
            Console.WriteLine("offered: " + Zafari.Ui(delegate { return ((Control)((Control)Zafari.Get(objForm, "pnlUpdate")).Controls[0]).Text; }));
            Zafari.Click(Zafari.Get(objForm, "imgDownLoad"));
            objForm = Zafari.WaitForm("frmAutoUpdate", 60);
            foreach (string strLine in File.ReadAllLines(Path.Combine(Application.StartupPath, "AutoUpdateConfig.Xml")))
                if (strLine.Contains("Pending="))
                    Console.WriteLine("config: " + strLine.Substring(strLine.IndexOf("Pending=")).Split(' ')[0]);
            string[] strarrFiles = Array.ConvertAll(Directory.GetFiles(Path.Combine(Application.StartupPath, "UpdateArchive/Temp")), Path.GetFileName);
            Array.Sort(strarrFiles, StringComparer.Ordinal);
            Console.WriteLine("downloaded: " + string.Join(",", strarrFiles));
            Console.Out.Flush();
            Zafari.Click(Zafari.Get(objForm, "imgOK"));
            Thread.Sleep(180000);
        }
    }
}
