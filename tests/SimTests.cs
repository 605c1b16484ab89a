/*
 * Drives the main window's SIM PIN forms, network selection, GPRS radio item, administrator
 * password, trial upgrade, Buy Now and Help Topics through three jobs that Zafari runs, then
 * checks from outside the files each run leaves behind. The constructor puts a browser directory
 * first on PATH and names a log file for it, so the commands launched during a job can be read
 * back afterwards. Dispose restores PATH, kills the web-services process if it still runs and
 * disposes the Zafari instance. Jobs and helpers are static because they run in Zafari's process,
 * where they find controls and fields by name through Zafari.Get and read or set control
 * properties inside Zafari.Ui.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window's SIM PIN, network selection, radio tray item, administrator password, trial
    /// upgrade, Buy Now and Help Topics, behind the licence check (see Zafari), against the stand-in
    /// modem, the web-services stand-in and the browser stand-in (bin/browser on the PATH).
    /// </summary>
    public class SimTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new SimTests for each fact, so each fact gets its own Zafari, and
        /// Dispose runs after each one.
        /// </summary>
        readonly Zafari m_objZafari = new Zafari();
        /// <summary>
        /// Saved before the constructor changes PATH so Dispose can put it back.
        /// </summary>
        readonly string m_strPath = Environment.GetEnvironmentVariable("PATH");
        /// <summary>
        /// Set only by the admin and trial fact; it stays null otherwise, which Dispose checks
        /// before killing it.
        /// </summary>
        Process m_objStub;

        public SimTests()
        {
            // The browser directory is joined to the old PATH with ':', the Unix separator, so a
            // program started by name is looked for there first.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(m_objZafari.Root, "browser") + ":" + m_strPath);
            // AdminTrialBrowserJob and the admin fact both read the file this variable names,
            // expecting one line per launched command.
            Environment.SetEnvironmentVariable("ZAFARI_BROWSER_LOG", Path.Combine(m_objZafari.Dir, "browser.log"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", m_strPath);
            // HasExited is checked so Kill is not called on a process that has already ended; the
            // admin fact kills it itself before Dispose runs.
            if (m_objStub != null && !m_objStub.HasExited)
                m_objStub.Kill();
            m_objZafari.Dispose();
        }

        [Fact]
        public void SimPinIsRefusedWhenWrongThenEnabledChangedAndDisabled()
        {
            // After the job the modem file must hold the PIN given with the PUK at its end.
            m_objZafari.Job("SimTests.SimPinJob");
            string strModem = File.ReadAllText(Path.Combine(m_objZafari.Dir, "modem.txt"));
            // pin_enabled must stay 0: the last successful step before the unblock was the
            // disable, and every enable attempt after it was refused.
            Assert.Contains("pin 4321", strModem);
            Assert.Contains("pin_enabled 0", strModem);
        }

        [Fact]
        public void NetworkIsSelectedByHandAndBackToAutomaticAndTheTrayRadioItemReachesTheModem()
        {
            // Adds two networks in the modem file's pipe-separated format; with the one the file
            // already holds, the query in the job finds three.
            File.AppendAllText(Path.Combine(m_objZafari.Dir, "modem.txt"), "net 262|2|Vodafone.de|VODA|0|1\nnet 262|3|E-Plus|E+|1|0\n");
            m_objZafari.Job("SimTests.NetworkAndRadioJob");
        }

        [Fact]
        public void AdminPasswordTrialUpgradeBuyNowAndHelpTopics()
        {
            string strURL;
            // Starts the web-services process and gets back its base URL; KeyWSURL points the
            // application's key handler at it, and the process's standard output is read later for
            // the requests it received.
            m_objStub = Zafari.StartServices(m_objZafari.Dir, Path.Combine(m_objZafari.Dir, "sessions.log"), out strURL);
            m_objZafari.SetKey("KeyWSURL", strURL + "/ZMKeyHandler/ProductKey.asmx");
            // a trial with 30 days left, as an activation by date writes it
            m_objZafari.SetKey("KeyDT", TimeSpan.FromDays(30).Ticks.ToString());
            // The URL ends in 'email=' so the stored user e-mail can be appended to it; the fact
            // looks for the joined string in the browser log.
            m_objZafari.SetKey("KeyBuyURL", "http://shop.example/buy?email=");
            m_objZafari.SetKey("KeyUserEmail", "anna@example.com");
            m_objZafari.Job("SimTests.AdminTrialBrowserJob");
            // Killed before its output is read, because ReadToEnd blocks until the stream is
            // closed.
            m_objStub.Kill();
            // The trial upgrade request must have reached the services even though the job sees
            // the upgrade fail.
            Assert.Contains("/UpgradeTrial", m_objStub.StandardOutput.ReadToEnd());
            string strLog = File.ReadAllText(Path.Combine(m_objZafari.Dir, "browser.log"));
            // Buy Now launches a browser command with the buy URL plus the stored e-mail; Help
            // Topics opens the English help file from the Help folder under the root.
            Assert.Contains("Iexplore.exe http://shop.example/buy?email=anna@example.com\n", strLog);
            Assert.Contains("xdg-open " + Path.Combine(m_objZafari.Root, "Help", "enZM_Help.chm") + "\n", strLog);
        }

        // ---- jobs, in Zafari's process ----

        public static void SimPinJob()
        {
            // A wrong PIN costs one attempt, so pin_tries drops to 2; the correct one afterwards
            // resets it to 3.
            Pin("menuCommandEnableSIMPIN", "0000", null, "SIM PIN en error");
            Assert.Equal("2", Modem("pin_tries"));
            Pin("menuCommandEnableSIMPIN", "1234", null, "SIM PIN en suc");
            Assert.Equal("1", Modem("pin_enabled"));
            Assert.Equal("3", Modem("pin_tries"));
            // Change takes the current PIN in both PIN boxes and the new one in txtNewPin (see
            // Pin).
            Pin("menuCommandChangeSIMPIN", "1234", "5678", "SIM PIN CH suc");
            Assert.Equal("5678", Modem("pin"));
            // Disable needs the PIN just set by the change, not the first one.
            Pin("menuCommandDisableSIMPIN", "5678", null, "SIM PIN ds suc");

            // a wrong PIN, then two more in one dialog: it turns to PUK entry as the SIM asks for
            // the PUK, and one click with the PUK and a new PIN unblocks it
            Pin("menuCommandEnableSIMPIN", "0000", null, "SIM PIN en error");
            // The form is opened by hand and kept open across attempts, because Pin would cancel
            // it after one.
            Form objForm = Open("menuCommandEnableSIMPIN", "FrmSIMPin");
            // Two more wrong PINs after the one above make three in a row.
            for (int i = 0; i < 2; i++)
            {
                Zafari.Ui(delegate
                {
                    ((CheckBox)Zafari.Get(objForm, "chkSIMPin")).Checked = true;
                    ((TextBox)Zafari.Get(objForm, "txtSIMPin")).Text = ((TextBox)Zafari.Get(objForm, "txtSIMPinConf")).Text = "0000";
                });
                Zafari.Click(Zafari.Get(objForm, "imgButtonOption"));
                Answer("SIM PIN en error", "Ok");
            }
            // The form's title is what shows that PUK entry has begun; on timeout the assert
            // message shows the title actually present.
            Assert.True(Zafari.Until(delegate { return Text(objForm) == "SIM pin Enter PUK"; }, 10), Text(objForm));
            // In PUK entry the confirmation box takes the PUK and the PIN box the new PIN, unlike
            // normal entry where both hold the same PIN.
            Zafari.Ui(delegate
            {
                ((TextBox)Zafari.Get(objForm, "txtSIMPinConf")).Text = "12345678";
                ((TextBox)Zafari.Get(objForm, "txtSIMPin")).Text = "4321";
            });
            Zafari.Click(Zafari.Get(objForm, "imgButtonOption"));
            // No message box is answered after the unblock; the job only waits for the form to
            // close.
            Closed(objForm);
            Assert.Equal("4321", Modem("pin"));
        }

        public static void NetworkAndRadioJob()
        {
            Form objForm = Open("menuCommandNetworkSelection", "FrmNetworkSel");
            // Query is clicked only once it is enabled, polled through Enabled.
            Assert.True(Zafari.Until(delegate { return Enabled(objForm, "imgButtonQuery"); }, 30));
            Zafari.Click(Zafari.Get(objForm, "imgButtonQuery"));
            // The form's own table field is fetched once; the same object is polled below while
            // the query fills it.
            DataTable dtNetworks = (DataTable)Zafari.Get(objForm, "m_dtSource");
            // Done when the table holds all three networks and Query is enabled again; the row
            // count is read inside Zafari.Ui like the control state.
            Assert.True(Zafari.Until(delegate { return (int)Zafari.Ui(delegate { return dtNetworks.Rows.Count; }) == 3 && Enabled(objForm, "imgButtonQuery"); }, 30));
            // the grid sorted by name, Z to A, as a click on its header does
            Zafari.Ui(delegate { dtNetworks.DefaultView.Sort = "[" + dtNetworks.Columns[0].ColumnName + "] DESC"; });
            // Pick compares column 0 of the sorted view, so the row index it sets follows the
            // descending order.
            Pick(objForm, "E-Plus");
            Zafari.Click(Zafari.Get(objForm, "imgButtonSelect"));
            // The network the modem file marks as forbidden is refused with a message, and nothing
            // is selected.
            Answer("NTS forbidden", "Ok");
            Pick(objForm, "Vodafone.de");
            Zafari.Click(Zafari.Get(objForm, "imgButtonSelect"));
            Answer("NTS selected", "Ok");
            // GetNetSelMode writes mode and name into the argument array; mode 1 here and 0 after
            // Automatic below tell the two selection modes apart in the modem.
            Assert.Equal("1 \"Vodafone.de\"", Api("GetNetSelMode", 0u, ""));
            Zafari.Click(Zafari.Get(objForm, "imgButtonOk"));
            Closed(objForm);

            // Reopened so the form reads the mode back from the modem; the label must end in '
            // Manual' before Automatic is clicked.
            objForm = Open("menuCommandNetworkSelection", "FrmNetworkSel");
            Label lblMode = (Label)Zafari.Get(objForm, "lblNetSelMode");
            Assert.True(Zafari.Until(delegate { return Text(lblMode).EndsWith(" Manual") && Enabled(objForm, "imgButtonAuto"); }, 30), Text(lblMode));
            Zafari.Click(Zafari.Get(objForm, "imgButtonAuto"));
            Assert.True(Zafari.Until(delegate { return Text(lblMode).EndsWith(" Automatic"); }, 30), Text(lblMode));
            // After automatic selection the modem reports mode 0 and the network the file already
            // held, not either of the two added ones.
            Assert.Equal("0 \"T-Mobile D\"", Api("GetNetSelMode", 0u, ""));
            Zafari.Click(Zafari.Get(objForm, "imgButtonOk"));
            Closed(objForm);

            // The tray item toggles: the same object is clicked twice, first asking to turn the
            // radio off, then to turn it on.
            object objTrayItem = Zafari.Get(Zafari.Main, "menuItemDisableGPRS");
            Zafari.Click(objTrayItem);
            Answer("RU sure GPRS rad off", "Yes");
            Answer("GPRS radio off suc", "Ok");
            // The bool is passed boxed in the params array; Invoke writes the result back into the
            // array, so Api returns it as 'False' or 'True'.
            Assert.Equal("False", Api("GetRadioON", false));
            Zafari.Click(objTrayItem);
            Answer("RU sure GPRS rad on", "Yes");
            Answer("GPRS radio on suc", "Ok");
            Assert.Equal("True", Api("GetRadioON", false));
        }

        public static void AdminTrialBrowserJob()
        {
            // Sets the first admin password, with an empty old password.
            AdminPassword("", "adm1");
            // Clicked while logged in, the command logs out, so the flag must turn false before
            // the form is opened again to log in.
            Zafari.Click(Zafari.Get(Zafari.Main, "menuCommandAdministrator"));
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Get(Zafari.Main, "m_blnAdminLoggedIn"); }, 10));
            Form objForm = Open("menuCommandAdministrator", "FrmAdminPwd");
            Zafari.Ui(delegate { ((TextBox)Zafari.Get(objForm, "txtPassword")).Text = "adm2"; });
            Zafari.Click(Zafari.Get(objForm, "imgButtonOk"));
            // A wrong password leaves the form open and the flag false.
            Answer("Mismatched pwd", "Ok");
            Assert.False((bool)Zafari.Get(Zafari.Main, "m_blnAdminLoggedIn"));
            Zafari.Ui(delegate { ((TextBox)Zafari.Get(objForm, "txtPassword")).Text = "adm1"; });
            Zafari.Click(Zafari.Get(objForm, "imgButtonOk"));
            Closed(objForm);
            Assert.True((bool)Zafari.Get(Zafari.Main, "m_blnAdminLoggedIn"));
            // Changing the password needs the current one as the old; readKey must then give back
            // the new one.
            AdminPassword("adm1", "adm2");
            Assert.Equal("adm2", Key("KeyAdminPassword"));
            // Unticking the protection without the old password leaves it on
            objForm = Open("menuCommandAdminPassword", "FrmChAdminPwd");
            Zafari.Ui(delegate { ((CheckBox)Zafari.Get(objForm, "chkEnablePwd")).Checked = false; });
            Zafari.Click(Zafari.Get(objForm, "imgButtonOk"));
            Answer("Invalid old pwd", "Ok");
            // The flag stays 'True' because the change was refused.
            Assert.Equal("True", Key("FlagsAdminPassword"));
            // The refused form stays open, so it is closed from code and Closed waits for it to
            // hide.
            Zafari.Ui(delegate { objForm.Close(); });
            Closed(objForm);

            // The Help menu offers Upgrade Trial and Buy Now only when Main's expiry check, which
            // runs before the point where the jobs begin, found a trial: their handlers are called.
            string strTrial = Key("KeyST") + Key("KeyCT") + Key("KeyDT") + Key("KeyET") + Key("KeyRegType");
            // Called as the handler directly rather than through the menu; the fact still finds
            // the upgrade request in the services output.
            Zafari.Handler(Zafari.Main, "menuCommandUpgradeTrial_Click");
            Answer("Trial upgrade failure", "Ok");
            Assert.Equal(strTrial, Key("KeyST") + Key("KeyCT") + Key("KeyDT") + Key("KeyET") + Key("KeyRegType"));

            string strLog = Environment.GetEnvironmentVariable("ZAFARI_BROWSER_LOG");
            Zafari.Handler(Zafari.Main, "menuCommandBuyOnline_Click");
            // The log file appearing at all shows Buy Now launched a command.
            Assert.True(Zafari.Until(delegate { return File.Exists(strLog); }, 10));
            Zafari.Click(Zafari.Get(Zafari.Main, "menuCommandHelpTopics"));
            // The help launch is detected by the .chm path in the same log, after the Buy Now
            // line.
            Assert.True(Zafari.Until(delegate { return File.ReadAllText(strLog).Contains(".chm"); }, 10));
            // Buy Now and Help Topics must leave no message box open.
            Assert.Null(Zafari.MessageText());
        }

        // ---- helpers, in Zafari's process ----

        /// <summary>Clicks the main window's menu command once it is enabled and waits for the form.</summary>
        static Form Open(string strCommand, string strForm)
        {
            object objCommand = Zafari.Get(Zafari.Main, strCommand);
            // The command is looked up once and its Enabled property is read inside Zafari.Ui on
            // each poll; the command name is the failure message.
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return Zafari.Get(objCommand, "Enabled"); }); }, 60), strCommand);
            Zafari.Click(objCommand);
            // WaitForm gives null when no such form appears, which the assert turns into a failure
            // here rather than a null reference later.
            Form objForm = Zafari.WaitForm(strForm, 20);
            Assert.NotNull(objForm);
            return objForm;
        }

        static void Answer(string strText, string strButton)
        {
            // strText is matched as a substring; the failure message shows both the expected part
            // and the text found.
            string strMessage = Zafari.WaitMessage(30);
            Assert.True(strMessage != null && strMessage.Contains(strText), strText + " / " + strMessage);
            Zafari.Press(strButton);
            // Waits for the box to go before returning, so the next WaitMessage does not see the
            // same box again; the result is not checked.
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
        }

        static void Closed(Form objForm)
        {
            // Visible turning false is taken as closed.
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objForm.Visible; }); }, 20));
        }

        static bool Enabled(Form objForm, string strName)
        {
            return (bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(objForm, strName)).Enabled; });
        }

        static string Text(Control objControl)
        {
            return (string)Zafari.Ui(delegate { return objControl.Text; });
        }

        /// <summary>The SIM PIN form opened by its menu command, ticked and filled; closed by Cancel if it stays open.</summary>
        static void Pin(string strCommand, string strPin, string strNewPin, string strText)
        {
            Form objForm = Open(strCommand, "FrmSIMPin");
            Zafari.Ui(delegate
            {
                ((CheckBox)Zafari.Get(objForm, "chkSIMPin")).Checked = true;
                ((TextBox)Zafari.Get(objForm, "txtSIMPin")).Text = ((TextBox)Zafari.Get(objForm, "txtSIMPinConf")).Text = strPin;
                // Only the change command passes a new PIN; null leaves txtNewPin as it is for
                // enable and disable.
                if (strNewPin != null)
                    ((TextBox)Zafari.Get(objForm, "txtNewPin")).Text = strNewPin;
            });
            Zafari.Click(Zafari.Get(objForm, "imgButtonOption"));
            Answer(strText, "Ok");
            // After a refused PIN the form stays open and is cancelled here; after a success it
            // closes by itself.
            if ((bool)Zafari.Ui(delegate { return objForm.Visible; }))
                Zafari.Click(Zafari.Get(objForm, "imgButtonCancel"));
            Closed(objForm);
        }

        static void AdminPassword(string strOld, string strNew)
        {
            Form objForm = Open("menuCommandAdminPassword", "FrmChAdminPwd");
            Zafari.Ui(delegate
            {
                ((CheckBox)Zafari.Get(objForm, "chkEnablePwd")).Checked = true;
                ((TextBox)Zafari.Get(objForm, "txtOld")).Text = strOld;
                ((TextBox)Zafari.Get(objForm, "txtNew")).Text = ((TextBox)Zafari.Get(objForm, "txtConfNew")).Text = strNew;
            });
            Zafari.Click(Zafari.Get(objForm, "imgButtonOk"));
            Answer("Password changed", "Ok");
            Closed(objForm);
        }

        /// <summary>Makes the grid row of the named network the current one, as a click on it does.</summary>
        static void Pick(Form objForm, string strNetwork)
        {
            Zafari.Ui(delegate
            {
                DataView dvNetworks = ((DataTable)Zafari.Get(objForm, "m_dtSource")).DefaultView;
                // Searches the DefaultView, not the table, so the index matches the grid's sorted
                // order; if no row matches, the current cell is left as it was, and with two
                // matches the last one wins.
                for (int i = 0; i < dvNetworks.Count; i++)
                    if (dvNetworks[i][0].ToString() == strNetwork)
                        ((DataGrid)Zafari.Get(objForm, "dgNetworks")).CurrentCell = new DataGridCell(i, 0);
            });
        }

        /// <summary>A line of the stand-in modem's state file.</summary>
        static string Modem(string strKey)
        {
            // ZMODEM_STATE names the state file in the job's environment; lines are 'key value',
            // and the trailing space keeps 'pin' from matching 'pin_tries', so Modem("pin") on
            // 'pin 5678' gives '5678', and null when no line matches.
            foreach (string strLine in File.ReadAllLines(Environment.GetEnvironmentVariable("ZMODEM_STATE")))
                if (strLine.StartsWith(strKey + " "))
                    return strLine.Substring(strKey.Length + 1);
            return null;
        }

        /// <summary>A call of the GPRS plug-in's modem layer (GPRS_API); gives its ref arguments after the call.</summary>
        static string Api(string strName, params object[] objarrArgs)
        {
            Type typGUI = Zafari.Context.Assembly.GetType("GallaRia.DotNet.Safari.GUI.GUIFuncLib");
            // GPRS_API is found through the assembly of the object getDevWrapper returns for
            // 'GPRS', so the plug-in is reached without a reference to it.
            Type typApi = Zafari.Call(typGUI, "getDevWrapper", "GPRS").GetType().Assembly.GetType("GPRS.GPRS_API");
            // The static method must return 0; Invoke copies ref and out results back into
            // objarrArgs.
            Assert.Equal(0, (int)Zafari.Ui(delegate { return typApi.GetMethod(strName).Invoke(null, objarrArgs); }));
            // Each argument is turned into text and joined by spaces, e.g. mode 1 and a quoted
            // name give '1 "name"'.
            return string.Join(" ", Array.ConvertAll(objarrArgs, Convert.ToString));
        }

        static string Key(string strKey)
        {
            // readKey is a static method of AppData in the application's assembly, called through
            // Zafari.Call with the key name.
            return (string)Zafari.Call(Zafari.Context.Assembly.GetType("GallaRia.DotNet.Safari.GUI.AppData"), "readKey", strKey);
        }
    }
}
