/*
 * Checks the connection, location and application managers end to end: each test runs a job inside
 * Zafari's process, then inspects the files and registry values left under m_objZafari.Root and
 * Dir. The jobs drive forms through small helpers that read and set controls, pick combo items by
 * value, find tree nodes by a slash path and call handlers by name, polling with Zafari.Until
 * wherever the program answers later. ProfilesJob is ordered: the profiles it makes are those the
 * location steps pick and the delete step removes, and the default GPRS profile is what the final
 * connect dials.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Profile Manager behind the licence check (see Zafari): connection profiles made, read back
    /// and deleted in the Connection manager, a GPRS profile used by Connect > GPRS, locations made and
    /// switched, application buttons, bespoke applications and the preferences.
    /// </summary>
    public class ProfileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own Zafari,
        /// disposed in Dispose.
        /// </summary>
        readonly Zafari m_objZafari = new Zafari();

        public void Dispose()
        {
            m_objZafari.Dispose();
        }

        [Fact]
        public void ConnectionProfilesAreMadeReadBackDeletedSwitchedAndUsedByConnect()
        {
            m_objZafari.Job("ProfileTests.ProfilesJob");
            string strUser = Path.Combine(m_objZafari.Root, "profiles", "UserDefined");
            Assert.Contains("<APN>internet.work</APN>", File.ReadAllText(Path.Combine(strUser, "GPRS", "Work GPRS.xml")));
            // Office LAN is deleted near the end of ProfilesJob, so its file is expected to be
            // gone.
            Assert.False(File.Exists(Path.Combine(strUser, "LAN", "Office LAN.xml")));
            Assert.Contains("<DataEncryption>WEP</DataEncryption><Is8021xEnabled>true</Is8021xEnabled><AuthenticationType>LEAP</AuthenticationType>", File.ReadAllText(Path.Combine(strUser, "WLAN", "Cafe WLAN.xml")));
            // |internet.work| shows the default GPRS profile's APN reached the modem when Connect
            // > GPRS dialled.
            Assert.Contains("|internet.work|", File.ReadAllText(Path.Combine(m_objZafari.Dir, "modem.txt")));
        }

        [Fact]
        public void ApplicationsStartAndPreferencesAreSaved()
        {
            foreach (string strName in new[] { "app1", "app2", "bespoke" })
            {
                string strScript = Path.Combine(m_objZafari.Dir, strName + ".sh");
                // Each script writes a marker file next to itself when run; ApplicationsJob looks
                // for markers in the parent folder of its startup path, so that folder has to be
                // Dir.
                File.WriteAllText(strScript, "#!/bin/sh\necho ran > " + Path.Combine(m_objZafari.Dir, strName + ".out") + "\n");
                // WaitForExit keeps the job from starting before the scripts are executable.
                Process.Start("chmod", "+x " + strScript).WaitForExit();
            }
            m_objZafari.Job("ProfileTests.ApplicationsJob");
            Assert.Contains("<strAppName>Bespoke</strAppName>", File.ReadAllText(Path.Combine(m_objZafari.Root, "BespokeApps.xml")));
            Assert.Contains("<LaunchOnWindowsStart>true</LaunchOnWindowsStart>", File.ReadAllText(Path.Combine(m_objZafari.Root, "Preferences.xml")));
            // The Run registry value written by the preferences step is expected in the registry
            // files under Dir/home.
            Assert.Contains(Path.Combine(m_objZafari.Root, "ZMInit.exe"), File.ReadAllText(Path.Combine(m_objZafari.Dir, "home", ".mono", "registry", "CurrentUser", "software", "microsoft", "windows", "currentversion", "run", "values.xml")));
        }

        // ---- in Zafari's process ----

        static void Text(Form objForm, string strName, string strValue) { Zafari.Ui(delegate { ((Control)Zafari.Get(objForm, strName)).Text = strValue; }); }
        static string Text(Form objForm, string strName) { return (string)Zafari.Ui(delegate { return ((Control)Zafari.Get(objForm, strName)).Text; }); }
        static void Check(Form objForm, string strName, bool blnValue) { Zafari.Ui(delegate { ((CheckBox)Zafari.Get(objForm, strName)).Checked = blnValue; }); }
        /// <summary>
        /// The control's type is checked first so one helper reads either a CheckBox or a
        /// RadioButton, as the toolkit check at the end needs.
        /// </summary>
        static bool Checked(Form objForm, string strName) { return (bool)Zafari.Ui(delegate { return Zafari.Get(objForm, strName) is CheckBox ? ((CheckBox)Zafari.Get(objForm, strName)).Checked : ((RadioButton)Zafari.Get(objForm, strName)).Checked; }); }
        /// <summary>
        /// AppData is found by name in the main form's assembly and its static readKey called with
        /// the key name, giving the stored string.
        /// </summary>
        static string Key(string strKey) { return (string)Zafari.Ui(delegate { return Zafari.Call(Zafari.Main.GetType().Assembly.GetType("GallaRia.DotNet.Safari.GUI.AppData"), "readKey", strKey); }); }

        /// <summary>Selects the item of a FlexComboBox whose value is strValue (the first item for null).</summary>
        static void Pick(Form objForm, string strName, string strValue)
        {
            Zafari.Ui(delegate
            {
                ComboBox objCombo = (ComboBox)Zafari.Get(objForm, strName);
                // null picks index 0; otherwise each item's ItemValue is compared and the first
                // match is selected.
                for (int i = 0; i < objCombo.Items.Count; i++)
                    if (strValue == null || (string)Zafari.Get(objCombo.Items[i], "ItemValue") == strValue) { objCombo.SelectedIndex = i; return; }
                // Reached only when no item matches.
                Assert.Fail(strValue + " not in " + strName);
            });
        }

        /// <summary>The tree node at "Profiles/User-Defined/LAN/..." or null.</summary>
        static TreeNode Node(TreeView tvw, string strPath)
        {
            return (TreeNode)Zafari.Ui(delegate
            {
                TreeNode tnode = null;
                foreach (string strText in strPath.Split('/'))
                {
                    TreeNode tnodeParent = tnode;
                    tnode = null;
                    // Top-level nodes come from the TreeView itself, deeper ones from the previous
                    // match; among siblings with the same text the last one wins.
                    foreach (TreeNode x in tnodeParent == null ? tvw.Nodes : tnodeParent.Nodes)
                        if (x.Text == strText) tnode = x;
                    // A missing segment ends the walk, so an unfinished tree gives null and
                    // callers retry with Zafari.Until.
                    if (tnode == null) return null;
                }
                return tnode;
            });
        }

        /// <summary>Selects a node and calls the Connection manager's handler, then waits for the dialog.</summary>
        static Form OnNode(Form objProfiles, TreeView tvw, string strPath, string strHandler, string strDialog)
        {
            TreeNode tnode = null;
            // The node may appear later than the call, so it is polled for up to ten seconds, with
            // the path as the failure message.
            Assert.True(Zafari.Until(delegate { return (tnode = Node(tvw, strPath)) != null; }, 10), strPath);
            Zafari.Ui(delegate { tvw.SelectedNode = tnode; });
            Zafari.Handler(objProfiles, strHandler);
            // Pass null for a handler that opens no dialog, as the delete step does.
            return strDialog == null ? null : Zafari.WaitForm(strDialog, 10);
        }

        static void Ok(Form objForm, string strHandler)
        {
            Zafari.Handler(objForm, strHandler);
            // A refused OK leaves the form visible, so the failure text carries the message box
            // text explaining why.
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objForm.Visible; }); }, 10), objForm.Text + " stays open: " + Zafari.MessageText());
        }

        static void Message(string strText)
        {
            Assert.Equal(strText, Zafari.WaitMessage(10));
            Zafari.Press("Ok");
            // The close is waited for but not asserted.
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
        }

        public static void ProfilesJob()
        {
            Form objMain = Zafari.Main;
            Zafari.Handler(objMain, "menuCommandConProfMgr_Click");
            Form objProfiles = Zafari.WaitForm("FrmProfiles", 20);
            TreeView tvw = (TreeView)Zafari.Get(objProfiles, "tvwProfiles");
            // The tree fills in after the form appears, so the User-Defined LAN node is waited for
            // before the Pre-Defined nodes are checked.
            Assert.True(Zafari.Until(delegate { return Node(tvw, "Profiles/User-Defined/LAN") != null; }, 20), "no bearer nodes");
            foreach (string strBearer in new[] { "GPRS", "LAN", "WLAN" })
                Assert.NotNull(Node(tvw, "Profiles/Pre-Defined/" + strBearer));

            // GPRS, made as the default, then once more under the same name, then read back
            Form objDlg = OnNode(objProfiles, tvw, "Profiles/User-Defined/GPRS", "imgButtonNew_Click", "FrmGPRSProf");
            Text(objDlg, "txtProfName", "Work GPRS");
            Text(objDlg, "txtPhone", "*99#");
            Text(objDlg, "txtAPN", "internet.work");
            Check(objDlg, "chkSetAsDefault", true);
            Ok(objDlg, "imgButtonOk_Click");
            Assert.True(Zafari.Until(delegate { return Node(tvw, "Profiles/User-Defined/GPRS/Work GPRS") != null; }, 10), "Work GPRS not listed");
            objDlg = OnNode(objProfiles, tvw, "Profiles/User-Defined/GPRS", "imgButtonNew_Click", "FrmGPRSProf");
            Text(objDlg, "txtProfName", "Work GPRS");
            // Handler is called here instead of Ok because the duplicate name is refused and the
            // dialog stays open until cancelled.
            Zafari.Handler(objDlg, "imgButtonOk_Click");
            Message("Profile already exists");
            Ok(objDlg, "imgButtonCancel_Click");
            // Double-clicking a saved profile opens it, which reads the stored APN back.
            objDlg = OnNode(objProfiles, tvw, "Profiles/User-Defined/GPRS/Work GPRS", "tvwProfiles_DoubleClick", "FrmGPRSProf");
            Assert.Equal("internet.work", Text(objDlg, "txtAPN"));
            Ok(objDlg, "imgButtonCancel_Click");

            // LAN with a static address: without it the dialog asks, with it the address is kept
            objDlg = OnNode(objProfiles, tvw, "Profiles/User-Defined/LAN", "imgButtonNew_Click", "FrmLANProf");
            Text(objDlg, "txtProfName", "Office LAN");
            Check(objDlg, "chkDHCP", false);
            Check(objDlg, "chkAutoDNS", false);
            // With chkDHCP and chkAutoDNS off and no addresses typed, OK is refused with the
            // mandatory-details message and the dialog stays open for the addresses.
            Zafari.Handler(objDlg, "imgButtonOk_Click");
            Message("Enter mandatory prof det");
            Text(objDlg, "txtIPAddr", "10.1.2.3");
            Text(objDlg, "txtSubnet", "255.255.255.0");
            Text(objDlg, "txtGateway", "10.1.2.1");
            Text(objDlg, "txtPrimaryDNS", "10.1.2.53");
            Text(objDlg, "txtSecondaryDNS", "10.1.2.54");
            Ok(objDlg, "imgButtonOk_Click");
            objDlg = OnNode(objProfiles, tvw, "Profiles/User-Defined/LAN/Office LAN", "tvwProfiles_DoubleClick", "FrmLANProf");
            // The three values are joined so one assertion shows all of them on failure.
            Assert.Equal("10.1.2.3 10.1.2.53 False", Text(objDlg, "txtIPAddr") + " " + Text(objDlg, "txtPrimaryDNS") + " " + Checked(objDlg, "chkDHCP"));
            Ok(objDlg, "imgButtonCancel_Click");

            // WLAN with WEP and LEAP
            objDlg = OnNode(objProfiles, tvw, "Profiles/User-Defined/WLAN", "imgButtonNew_Click", "FrmWLANProf");
            Text(objDlg, "txtProfName", "Cafe WLAN");
            Text(objDlg, "txtSSID", "CafeNet");
            Pick(objDlg, "flexComboBoxNetAuth", "Open");
            Pick(objDlg, "flexComboBoxEncryption", "WEP");
            Check(objDlg, "chk8021x", true);
            Pick(objDlg, "flexComboBoxAuthType", "LEAP");
            Pick(objDlg, "flexComboBoxEncLevel", "bit64");
            Text(objDlg, "txtEncKey", "12345");
            Ok(objDlg, "imgButtonOk_Click");
            // The saved file is polled for rather than assumed, since the next steps view it.
            Assert.True(Zafari.Until(delegate { return File.Exists(Path.Combine(Application.StartupPath, "profiles", "UserDefined", "WLAN", "Cafe WLAN.xml")); }, 10), "Cafe WLAN not saved");
            // viewed from its right-click menu, its choices show locked
            TreeNode tnodeCafe = null;
            Assert.True(Zafari.Until(delegate { return (tnodeCafe = Node(tvw, "Profiles/User-Defined/WLAN/Cafe WLAN")) != null; }, 10), "Cafe WLAN not listed");
            // m_tnodeLast is given the Cafe WLAN node before menuItemView_Click runs, so the view
            // opens that profile.
            Zafari.Ui(delegate { Zafari.Set(objProfiles, "m_tnodeLast", tnodeCafe); });
            Zafari.Handler(objProfiles, "menuItemView_Click");
            objDlg = Zafari.WaitForm("FrmWLANProf", 10);
            // Opened to view, flexComboBoxEncryption, chk8021x and flexComboBoxEncLevel are
            // expected disabled while the combo still shows WEP.
            Assert.Equal("WEP False False False", (string)Zafari.Ui(delegate { return Text(objDlg, "flexComboBoxEncryption") + " " + ((Control)Zafari.Get(objDlg, "flexComboBoxEncryption")).Enabled + " " + ((Control)Zafari.Get(objDlg, "chk8021x")).Enabled + " " + ((Control)Zafari.Get(objDlg, "flexComboBoxEncLevel")).Enabled; }));
            Ok(objDlg, "imgButtonCancel_Click");
            Ok(objProfiles, "imgButtonOK_Click");

            // Office gets the LAN profile (a profile twice in one location is refused) and GPRS,
            // Roaming GPRS; Roaming is switched to from the tray, then Office from the menu
            Zafari.Handler(objMain, "menuCommandLocProfMgr_Click");
            Form objLoc = Zafari.WaitForm("FrmLocProfile", 20);
            Pick(objLoc, "flexComboBoxOB1", "LAN");
            Pick(objLoc, "flexComboBoxOP1", null);
            Pick(objLoc, "flexComboBoxOB2", "LAN");
            Pick(objLoc, "flexComboBoxOP2", null);
            // Both combo pairs name LAN with its first profile, so OK is refused; the second pair
            // is then moved to GPRS.
            Zafari.Handler(objLoc, "imgButtonOk_Click");
            Message("Loc profile already selected");
            Pick(objLoc, "flexComboBoxOB2", "GPRS");
            Pick(objLoc, "flexComboBoxOP2", null);
            Pick(objLoc, "flexComboBoxRB1", "GPRS");
            Pick(objLoc, "flexComboBoxRP1", null);
            Ok(objLoc, "imgButtonOk_Click");
            MenuItem objItem = (MenuItem)Zafari.Ui(delegate { return ((MenuItem)Zafari.Get(objMain, "menuItemRoaming")).MenuItems[0]; });
            Zafari.Click(objItem);
            // a switch ends when it has been mirrored onto the other menu
            Func<string, string, bool> At = delegate(string strLoc, string strBearer) { return Key("KeyLastLocation") == strLoc && Key("KeyLastBearer") == strBearer && Zafari.Get(objMain, "m_objLocProfUpdateInitiator") == null; };
            Assert.True(Zafari.Until(delegate { return At("Roaming", "GPRS"); }, 10), "not Roaming");
            // Finds the Office menu command whose text joins bearer and profile name, or null once
            // the profile is gone.
            Func<object> OfficeLAN = delegate
            {
                return Zafari.Ui(delegate
                {
                    foreach (object x in (IEnumerable)Zafari.Get(Zafari.Get(objMain, "menuCommandOffice"), "MenuCommands"))
                        if ((string)Zafari.Get(x, "Text") == "LAN - Office LAN") return x;
                    return null;
                });
            };
            Assert.NotNull(OfficeLAN());
            Zafari.Click(OfficeLAN());
            Assert.True(Zafari.Until(delegate { return At("Office", "LAN"); }, 10), "not in Office");
            // KeyLastProfile holds the profile file path, hence the EndsWith check.
            Assert.EndsWith("Office LAN.xml", Key("KeyLastProfile"));

            // Deleting the profile in use removes its file, node, location entry and last-profile keys
            Zafari.Handler(objMain, "menuCommandConProfMgr_Click");
            objProfiles = Zafari.WaitForm("FrmProfiles", 20);
            tvw = (TreeView)Zafari.Get(objProfiles, "tvwProfiles");
            string strLAN = Path.Combine(Application.StartupPath, "profiles", "UserDefined", "LAN", "Office LAN.xml");
            // No dialog is awaited; deletion is checked by the file and the node disappearing.
            OnNode(objProfiles, tvw, "Profiles/User-Defined/LAN/Office LAN", "imgButtonDelete_Click", null);
            Assert.True(Zafari.Until(delegate { return !File.Exists(strLAN) && Node(tvw, "Profiles/User-Defined/LAN/Office LAN") == null; }, 10), "Office LAN stays");
            Ok(objProfiles, "imgButtonOK_Click");
            Assert.Null(OfficeLAN());
            Assert.Equal("", Key("KeyLastProfile"));

            // Connect > GPRS dials with the default GPRS profile
            Zafari.Handler(objMain, "imgButtonGPRS_Click");
            // The modem state file named by ZMODEM_STATE is polled for up to a minute until the
            // default profile's APN appears between pipes.
            Assert.True(Zafari.Until(delegate { return File.ReadAllText(Environment.GetEnvironmentVariable("ZMODEM_STATE")).Contains("|internet.work|"); }, 60), "no APN at the modem");
        }

        public static void ApplicationsJob()
        {
            Form objMain = Zafari.Main;
            string strDir = Path.GetDirectoryName(Application.StartupPath);
            // Ran polls for up to ten seconds for the marker file a script writes when started.
            Func<string, bool> Ran = delegate(string strName) { return Zafari.Until(delegate { return File.Exists(Path.Combine(strDir, strName + ".out")); }, 10); };

            // Two application buttons; a name without its program is refused
            Zafari.Handler(objMain, "menuCommandAppProfMgr_Click");
            Form objDlg = Zafari.WaitForm("FrmStdAppProfile", 20);
            Text(objDlg, "txtCustom1_Name", "App One");
            Zafari.Handler(objDlg, "imgButtonOk_Click");
            // A button name without its program path is refused; the path is then filled in on the
            // same open dialog.
            Message("Please enter app name");
            Text(objDlg, "txtCustom1", Path.Combine(strDir, "app1.sh"));
            Text(objDlg, "txtCustom2_Name", "App Two");
            Text(objDlg, "txtCustom2", Path.Combine(strDir, "app2.sh"));
            Ok(objDlg, "imgButtonOk_Click");
            Zafari.Handler(objMain, "imgButtonCustom1_Click");
            Zafari.Handler(objMain, "imgButtonCustom2_Click");
            Assert.True(Ran("app1") && Ran("app2"), "the application buttons start nothing");

            // A bespoke application on the shortcut bar
            Zafari.Handler(objMain, "menuCommandEditBespoke_Click");
            objDlg = Zafari.WaitForm("FrmEditBespokApp", 20);
            // The bespoke row's controls are addressed by position: 0 the enable box, 1 the name,
            // 2 the program path.
            Zafari.Ui(delegate
            {
                Control pnlInner = (Control)Zafari.Get(objDlg, "pnlInner");
                ((CheckBox)pnlInner.Controls[0]).Checked = true;
                pnlInner.Controls[1].Text = "Bespoke";
                pnlInner.Controls[2].Text = Path.Combine(strDir, "bespoke.sh");
            });
            Ok(objDlg, "imgButtonOk_Click");
            Label lblApp = (Label)Zafari.Ui(delegate
            {
                // The new label is found by its text among the shortcut bar's controls; clicking
                // it is expected to run the script.
                foreach (Control x in ((Control)Zafari.Get(objMain, "collapsiblePanelSCBar")).Controls)
                    if (x.Text == "Bespoke") return x;
                return null;
            });
            Assert.NotNull(lblApp);
            Zafari.Click(lblApp);
            Assert.True(Ran("bespoke"), "the shortcut starts nothing");

            // Preferences and Toolkit preferences, saved and read back
            Zafari.Handler(objMain, "menuCommandPreferences_Click");
            objDlg = Zafari.WaitForm("FrmPreferences", 20);
            Check(objDlg, "chkWinStart", true);
            Check(objDlg, "chkAskExit", false);
            Ok(objDlg, "imgButtonOK_Click");
            // The dialog is opened a second time so the check reads the saved state, not the one
            // just set.
            Zafari.Handler(objMain, "menuCommandPreferences_Click");
            objDlg = Zafari.WaitForm("FrmPreferences", 20);
            Assert.True(Checked(objDlg, "chkWinStart") && !Checked(objDlg, "chkAskExit"));
            Ok(objDlg, "imgButtonOK_Click");
            // Turning on chkWinStart is expected to write the ZMInit.exe path as the Zafari value
            // under the Run key.
            Assert.Equal(Path.Combine(Application.StartupPath, "ZMInit.exe"), Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run").GetValue("Zafari"));

            Zafari.Handler(objMain, "menuCommandToolkitPreferences_Click");
            objDlg = Zafari.WaitForm("FrmToolkitPrefs", 20);
            Check(objDlg, "chkSessionLog", true);
            Check(objDlg, "chkUsage", true);
            // The weekly radio button is set directly because the Check helper only handles
            // CheckBox.
            Zafari.Ui(delegate { ((RadioButton)Zafari.Get(objDlg, "radioButtonUsgWeekly")).Checked = true; });
            Ok(objDlg, "imgButtonOK_Click");
            Zafari.Handler(objMain, "menuCommandToolkitPreferences_Click");
            objDlg = Zafari.WaitForm("FrmToolkitPrefs", 20);
            Assert.True(Checked(objDlg, "chkSessionLog") && Checked(objDlg, "chkUsage") && Checked(objDlg, "radioButtonUsgWeekly"));
        }
    }
}
