using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's auto-update path (FrmMDI.12: check, download dialog, apply dialog, restart)
    /// against the web-services stand-in, in a temporary copy of bin/. Behind the licence check: the
    /// copy's AppData.xml says FlagActivated=True, as activation writes it, and a starter compiled
    /// here creates the GUIContext and main window as Main does after its checks. Once the window is
    /// up it ticks the Toolkit preference "auto updates" and marks the component connected, as a
    /// connection's OnConnected does; then it answers the dialogs as a user would, clicking
    /// Download and Update, and prints what it saw.
    /// </summary>
    public class GuiUpdateTests : IDisposable
    {
        static readonly string Bin = Path.GetDirectoryName(Path.GetDirectoryName(typeof(GuiUpdateTests).Assembly.Location));
        readonly string m_strDir = Path.Combine(Path.GetTempPath(), "guiupdate-" + Guid.NewGuid().ToString("N"));
        readonly string m_strRoot;
        Process m_objStub;

        const string STARTER = @"
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
class Start
{
    const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
    static Type s_typContext;
    static bool s_blnPrimed;
    static DateTime s_dtEnd = DateTime.Now.AddSeconds(120);

    [STAThread]
    static void Main()
    {
        s_typContext = Assembly.LoadFrom(Application.StartupPath + ""/Zafari.exe"").GetType(""GallaRia.DotNet.Safari.GUI.GUIContext"");
        Timer objTimer = new Timer();
        objTimer.Interval = 500;
        objTimer.Tick += new EventHandler(OnTick);
        objTimer.Start();
        Application.Run((ApplicationContext)Activator.CreateInstance(s_typContext, true));
        Console.WriteLine(""ended"");
    }

    static FieldInfo Field(Type typ, string strName)
    {
        for (; typ != null; typ = typ.BaseType)
            if (typ.GetField(strName, ANY) != null) return typ.GetField(strName, ANY);
        return null;
    }

    static object Get(object obj, string strName)
    {
        Type typ = obj as Type ?? obj.GetType();
        FieldInfo fi = Field(typ, strName);
        if (fi != null) return fi.GetValue(obj is Type ? null : obj);
        PropertyInfo pi = typ.GetProperty(strName, ANY);
        return pi == null ? null : pi.GetValue(obj is Type ? null : obj, null);
    }

    static void Click(object objButton)
    {
        typeof(Control).GetMethod(""OnClick"", ANY).Invoke(objButton, new object[] { EventArgs.Empty });
    }

    static void OnTick(object sender, EventArgs e)
    {
        if (DateTime.Now > s_dtEnd)
        {
            Console.WriteLine(""timed out"");
            Environment.Exit(1);
        }
        foreach (Form objForm in new System.Collections.ArrayList(Application.OpenForms))
        {
            if (!objForm.Visible)
                continue;
            if (Get(objForm, ""msgbox_text"") != null)
                Console.WriteLine(""message: "" + Get(objForm, ""msgbox_text""));
            else if (objForm.GetType().Name == ""frmDownLoads"")
            {
                Console.WriteLine(""offered: "" + ((Control)((Control)Get(objForm, ""pnlUpdate"")).Controls[0]).Text);
                Click(Get(objForm, ""imgDownLoad""));
            }
            else if (objForm.GetType().Name == ""frmAutoUpdate"")
            {
                PrintPending();
                string[] strarrFiles = Array.ConvertAll(Directory.GetFiles(Path.Combine(Application.StartupPath, ""UpdateArchive/Temp"")), Path.GetFileName);
                Array.Sort(strarrFiles, StringComparer.Ordinal);
                Console.WriteLine(""downloaded: "" + string.Join("","", strarrFiles));
                Click(Get(objForm, ""imgOK""));
            }
        }
        Form objMain = (Form)Get(s_typContext, ""SafariMainForm"");
        if (!s_blnPrimed && objMain != null && objMain.Visible)
        {
            object objAutoUpdates = Get(Get(s_typContext, ""TKitPreferences""), ""AutoUpdates"");
            Field(objAutoUpdates.GetType(), ""EnableAutoUpdate"").SetValue(objAutoUpdates, true);
            object objAutoUpdate = Get(objMain, ""objAutoUpdate"");
            objAutoUpdate.GetType().GetProperty(""Connected"").SetValue(objAutoUpdate, true, null);
            s_blnPrimed = true;
        }
    }

    static void PrintPending()
    {
        foreach (string strLine in File.ReadAllLines(Path.Combine(Application.StartupPath, ""AutoUpdateConfig.Xml"")))
            if (strLine.Contains(""Pending=""))
                Console.WriteLine(""config: "" + strLine.Substring(strLine.IndexOf(""Pending="")).Split(' ')[0]);
    }
}";

        public GuiUpdateTests()
        {
            m_strRoot = Path.Combine(m_strDir, "bin");
            StartTests.Copy(Bin, m_strRoot);
            CompilerResults objResults = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll" }, Path.Combine(m_strRoot, "Start.exe"), false) { GenerateExecutable = true },
                STARTER);
            Assert.Empty(objResults.Errors);
            File.Copy(Path.Combine(m_strRoot, "Zafari.exe.config"), Path.Combine(m_strRoot, "Start.exe.config"), true);
        }

        public void Dispose()
        {
            if (m_objStub != null && !m_objStub.HasExited)
                m_objStub.Kill();
            Directory.Delete(m_strDir, true);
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
            SetKey("KeyAutoUpdateURL", StartStub(strUpdates));
            SetKey("FlagActivated", "True");

            string strOut = Run();

            Assert.Contains("offered: Release notes", strOut);
            Assert.Contains("config: Pending=\"True\"", strOut);
            Assert.Contains("downloaded: 1_Notes.txt,Updates.Xml", strOut);
            Assert.Contains("ended", strOut);
            Assert.Equal("v2", File.ReadAllText(Path.Combine(m_strRoot, "Notes.txt")));
            Assert.Equal("v1", File.ReadAllText(Path.Combine(m_strRoot, "UpdateArchive", "1", "OriginalFiles", "Notes.txt")));
        }

        void SetKey(string strKey, string strValue)
        {
            string strPath = Path.Combine(m_strRoot, "AppData.xml");
            XmlDocument objDoc = new XmlDocument();
            objDoc.Load(strPath);
            ((XmlElement)objDoc.SelectSingleNode("//Key[@Id='" + strKey + "']")).SetAttribute("Value", strValue);
            objDoc.Save(strPath);
        }

        string StartStub(string strUpdates)
        {
            TcpListener objFree = new TcpListener(IPAddress.Loopback, 0);
            objFree.Start();
            int intPort = ((IPEndPoint)objFree.LocalEndpoint).Port;
            objFree.Stop();
            m_objStub = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "WebServicesStub.exe") + "\" " + intPort + " \"" + strUpdates + "\" \"" + Path.Combine(m_strDir, "sessions.log") + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            m_objStub.StandardOutput.ReadLine();
            return "http://127.0.0.1:" + intPort + "/TalvaRex/AutoUpdate.asmx";
        }

        /// <summary>Runs the starter under a window manager (the main window's first Activated arms the check; frmRestart works in its Activated) and gives what it printed.</summary>
        string Run()
        {
            Process objWM = null;
            try { objWM = Process.Start(new ProcessStartInfo("evilwm") { UseShellExecute = false }); }
            catch (Exception) { }
            try
            {
                ProcessStartInfo objPSI = new ProcessStartInfo("mono", "Start.exe") { WorkingDirectory = m_strRoot, UseShellExecute = false, RedirectStandardOutput = true };
                objPSI.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process objProc = Process.Start(objPSI))
                {
                    System.Threading.Tasks.Task<string> objOut = objProc.StandardOutput.ReadToEndAsync();
                    if (!objProc.WaitForExit(150000))
                        objProc.Kill();
                    return objOut.Result;
                }
            }
            finally
            {
                if (objWM != null && !objWM.HasExited)
                    objWM.Kill();
            }
        }
    }
}
