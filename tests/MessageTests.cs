/*
 * Each test has the Zafari object run a public static job in the program's process, named as class
 * and method in a string, so renaming a job method breaks its test. RadioJob writes labelled lines
 * to the console and the test matches them in the text Job returns, while ToolkitPrefsJob asserts
 * inside the job. A new m_objZafari is made for each test and disposed afterwards.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's own message boxes and dialogs under Mono, behind the licence check (see Zafari):
    /// a Yes/No question waits for the answer that is clicked, and a dialog opens enabled.
    /// </summary>
    public class MessageTests : IDisposable
    {
        readonly Zafari m_objZafari = new Zafari();

        public void Dispose()
        {
            m_objZafari.Dispose();
        }

        [Fact]
        public void TheRadioQuestionWaitsForItsAnswer()
        {
            string strOut = m_objZafari.Job("MessageTests.RadioJob");
            Assert.Contains("asked: RU sure GPRS rad off", strOut);
            Assert.Contains("after No: Switch GSM GPRS radio off, no message", strOut);
            Assert.Contains("after Yes: GPRS radio off suc", strOut);
            Assert.Contains("menu: Switch GSM GPRS radio on", strOut);
        }

        public static void RadioJob()
        {
            object objMenu = Zafari.Get(Zafari.Main, "menuCommandSwitchGPRS");
            Func<object> Text = delegate { return Zafari.Get(objMenu, "Text"); };
            Zafari.Handler(Zafari.Main, "menuCommandSwitchGPRS_Click");
            Console.WriteLine("asked: " + Zafari.WaitMessage(20));
            // The one-second pause before checking shows the question stays up until answered
            // rather than closing on its own.
            System.Threading.Thread.Sleep(1000);
            Assert.NotNull(Zafari.MessageText());
            Zafari.Press("No");
            Assert.True(Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10));
            System.Threading.Thread.Sleep(1000);
            // After No the menu text is unchanged and no further message appears.
            Console.WriteLine("after No: " + Zafari.Ui(Text) + ", " + (Zafari.MessageText() ?? "no message"));

            Zafari.Handler(Zafari.Main, "menuCommandSwitchGPRS_Click");
            Assert.NotNull(Zafari.WaitMessage(20));
            Zafari.Press("Yes");
            // After Yes the question is replaced by a different message, recognised by its text no
            // longer starting with the question.
            Assert.True(Zafari.Until(delegate { string s = Zafari.MessageText(); return s != null && !s.StartsWith("RU sure"); }, 20));
            Console.WriteLine("after Yes: " + Zafari.MessageText());
            Zafari.Press("Ok");
            Assert.True(Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10));
            Console.WriteLine("menu: " + Zafari.Ui(Text));
        }

        [Fact]
        public void ToolkitPreferencesOpensEnabledAndSavesAClick()
        {
            m_objZafari.Job("MessageTests.ToolkitPrefsJob");
        }

        public static void ToolkitPrefsJob()
        {
            Zafari.Handler(Zafari.Main, "menuCommandToolkitPreferences_Click");
            Form objPrefs = Zafari.WaitForm("FrmToolkitPrefs", 20);
            Assert.NotNull(objPrefs);
            Assert.True((bool)Zafari.Ui(delegate { return objPrefs.Enabled; }));
            CheckBox chkSessionLog = (CheckBox)Zafari.Get(objPrefs, "chkSessionLog");
            Assert.False((bool)Zafari.Ui(delegate { return chkSessionLog.Checked; }));
            Zafari.Click(chkSessionLog);
            Zafari.Click(Zafari.Get(objPrefs, "imgButtonOK"));
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objPrefs.Visible; }); }, 10));
            // loadPreferences is called on the type of the live TKitPreferences object with the
            // startup path, so the check reads what was saved, not the open form.
            object objSaved = Zafari.Call(Zafari.Get(Zafari.Context, "TKitPreferences").GetType(), "loadPreferences", Application.StartupPath);
            Assert.True((bool)Zafari.Get(objSaved, "EnableSessionLog"));
        }
    }
}
