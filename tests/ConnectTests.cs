/*
 * Drives the main window's Connect tab by control name: each [Fact] hands the fixture field a
 * "ConnectTests.<Job>" name, and the matching static job clicks buttons and reads control
 * properties through the Zafari helpers. Connect and Disconnect bracket every job that opens a
 * link, so each one ends with the Connect button back on "Connect". The VPN job needs the GPRS
 * link up before it dials. The dial-up job must create a profile, then pick it for the office
 * location, and only then connect. Pbk reads the phonebook file named by ZAFARI_RAS_PBK, and the
 * jobs check which entries it holds while linked and after hanging up.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Connect tab of the main window (FrmMDI), behind the licence check with the stand-in modem and
    /// this machine's wired card (see Zafari): GPRS, LAN, the VPN over GPRS and the dial-up bearer.
    /// </summary>
    public class ConnectTests : IDisposable
    {
        readonly Zafari z = new Zafari();

        public void Dispose()
        {
            z.Dispose();
        }

        /// <summary>
        /// The jobs read the Connect button's Caption property to tell link state: "Disconnect"
        /// while a link is up, "Connect" once it is down.
        /// </summary>
        static string Caption()
        {
            return (string)Zafari.Ui(delegate { return Zafari.Get(Zafari.Get(Zafari.Main, "imgButtonConnect"), "Caption"); });
        }

        /// <summary>Connect, then one of the connection buttons of its sub-bar; waits for the link.</summary>
        static void Connect(string strButton)
        {
            // A bearer button that stays disabled for the whole 30 s fails here, and the message
            // names the button, before anything is clicked.
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(Zafari.Main, strButton)).Enabled; }); }, 30), strButton + " stays disabled");
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonConnect"));
            // The bearer button is clicked a second after Connect, and the same pause comes before
            // every sub-bar click in these jobs.
            System.Threading.Thread.Sleep(1000);
            Zafari.Click(Zafari.Get(Zafari.Main, strButton));
            // Up to 40 s for the link. Any message text on screen is appended, so a refused
            // connection explains itself in the failure.
            Assert.True(Zafari.Until(delegate { return Caption() == "Disconnect"; }, 40), strButton + " did not connect: " + Zafari.MessageText());
            // the copy is not activated: a timed note that the link ends in two minutes
            Assert.StartsWith("Activation pending", Zafari.WaitMessage(10));
            // The Until result is not asserted, so a note that stays up past 10 s does not fail
            // the job. The job just goes on.
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
        }

        /// <summary>Disconnect on the Connect button, answering its question.</summary>
        static void Disconnect()
        {
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonConnect"));
            // WaitMessage gives null when no question appears within 5 s. Yes is then not pressed,
            // so this works whether or not the app asks to confirm.
            if (Zafari.WaitMessage(5) != null)
                Zafari.Press("Yes");
            Assert.True(Zafari.Until(delegate { return Caption() == "Connect"; }, 30), "still connected");
        }

        /// <summary>
        /// Reads a main-window control's Text through Zafari.Ui, as every other UI read in this
        /// class does.
        /// </summary>
        static string Text(string strControl)
        {
            return (string)Zafari.Ui(delegate { return ((Control)Zafari.Get(Zafari.Main, strControl)).Text; });
        }

        [Fact]
        public void GprsShowsItsProfileAndSignalAndDisconnects()
        {
            z.Job("ConnectTests.GprsJob");
        }

        public static void GprsJob()
        {
            Connect("imgButtonGPRS");
            // The profile label must name the operator of the profile the GPRS link came up on.
            Assert.Contains("T-Mobile", Text("lblProfileValue"));
            // The signal indicator's Dots count must rise above zero within 20 s of the link
            // coming up.
            Assert.True(Zafari.Until(delegate { return (int)Zafari.Ui(delegate { return Zafari.Get(Zafari.Get(Zafari.Main, "indicatorGPRS"), "Dots"); }) > 0; }, 20), "no signal dots");
            Disconnect();
        }

        [Fact]
        public void WlanOpensTheScanWithTheStatusOnTheCard()
        {
            z.Job("ConnectTests.WlanJob");
        }

        public static void WlanJob()
        {
            // as administrator (the shipped settings) WLAN opens the scan, connecting nothing
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(Zafari.Main, "imgButtonWLAN")).Enabled; }); }, 30), "WLAN stays disabled");
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonConnect"));
            System.Threading.Thread.Sleep(1000);
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonWLAN"));
            // The scan window is looked for by its form class name. Any message shown instead goes
            // into the failure text.
            Assert.True(Zafari.WaitForm("frmWLanScan", 20) != null, "no scan: " + Zafari.MessageText());
            // The status object is fetched outside Ui and read inside it. A null DeviceWrapper
            // gives null, so the assertion reports a mismatch rather than throwing.
            object objStatus = Zafari.Get(Zafari.Context, "AppConStatus");
            Assert.Equal("WLAN", (string)Zafari.Ui(delegate { object o = Zafari.Get(objStatus, "DeviceWrapper"); return o == null ? null : Zafari.Get(o, "Bearer"); }));
        }

        [Fact]
        public void LanStaysUpUntilDisconnected()
        {
            z.Job("ConnectTests.LanJob");
        }

        public static void LanJob()
        {
            Connect("imgButtonLAN");
            // the status monitor polls the wired card every 3 s
            System.Threading.Thread.Sleep(7000);
            Assert.Equal("Disconnect", Caption());
            // Besides the caption, the connection manager itself must report the network as
            // connected.
            Assert.True((bool)Zafari.Ui(delegate { return Zafari.Get(Zafari.Get(Zafari.Context, "AppConManager"), "IsNetworkConnected"); }));
            Disconnect();
        }

        [Fact]
        public void VpnManagerSavesItsSettingsAndTheVpnDialsOverGprs()
        {
            z.Job("ConnectTests.VpnJob");
        }

        static Form VpnManager()
        {
            // The VPN Manager is opened through the menu handler named here and then waited for by
            // its form class name for up to 10 s.
            Zafari.Handler(Zafari.Main, "menuCommandVPNMgr_Click");
            Form objForm = Zafari.WaitForm("FrmVPNSettings", 10);
            Assert.True(objForm != null, "no VPN Manager: " + Zafari.MessageText());
            return objForm;
        }

        static string Pbk()
        {
            // If ZAFARI_RAS_PBK is unset, File.Exists(null) is false and Pbk returns "". The
            // Contains checks then fail and the DoesNotContain checks pass.
            string strPath = Environment.GetEnvironmentVariable("ZAFARI_RAS_PBK");
            return File.Exists(strPath) ? File.ReadAllText(strPath) : "";
        }

        static bool VpnUp()
        {
            // The VPN counts as down while m_objVPNMgr is still null, before any VPN has been
            // dialled.
            return (bool)Zafari.Ui(delegate { object o = Zafari.Get(Zafari.Main, "m_objVPNMgr"); return o != null && (bool)Zafari.Get(o, "IsConnected"); });
        }

        public static void VpnJob()
        {
            Form objForm = VpnManager();
            // an empty address is refused
            Zafari.Click(Zafari.Get(objForm, "imgSave"));
            // Saving with an empty address must show this message first. After Ok the job waits
            // for it to go before filling the form.
            Assert.StartsWith("Specify the VPN IP address", Zafari.WaitMessage(10));
            Zafari.Press("Ok");
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
            Zafari.Ui(delegate
            {
                ((Control)Zafari.Get(objForm, "txtIPAddress")).Text = "vpn.localhost";
                ((Control)Zafari.Get(objForm, "txtUserName")).Text = "anna";
                // Index 1 of the type combo is checked again after reopening, together with the
                // address and the Windows-logon box.
                Zafari.Set(Zafari.Get(objForm, "flexVPNType"), "SelectedIndex", 1);
                ((CheckBox)Zafari.Get(objForm, "chkMSVPNShortCut")).Checked = true;
                ((CheckBox)Zafari.Get(objForm, "chkUseWindows")).Checked = true;
            });
            // A save that passes closes the form. A form still visible after 10 s fails the job.
            Zafari.Click(Zafari.Get(objForm, "imgSave"));
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objForm.Visible; }); }, 10), "VPN Manager still open");

            // Opening the manager a second time shows that the saved settings are read back, not
            // just kept in the closed form.
            objForm = VpnManager();
            Assert.Equal("vpn.localhost", (string)Zafari.Ui(delegate { return ((Control)Zafari.Get(objForm, "txtIPAddress")).Text; }));
            Assert.Equal(1, (int)Zafari.Ui(delegate { return Zafari.Get(Zafari.Get(objForm, "flexVPNType"), "SelectedIndex"); }));
            Assert.True((bool)Zafari.Ui(delegate { return ((CheckBox)Zafari.Get(objForm, "chkUseWindows")).Checked; }), "Windows logon not kept");
            Zafari.Click(Zafari.Get(objForm, "imgClose"));
            Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objForm.Visible; }); }, 10);

            // The VPN is dialled over the GPRS link, so that link is brought up first.
            Connect("imgButtonGPRS");
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonApplications"));
            System.Threading.Thread.Sleep(1000);
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonVPN"));
            // Clicking the VPN button under Applications must set IsConnected on the VPN manager
            // within 20 s.
            Assert.True(Zafari.Until(VpnUp, 20), "VPN not connected");
            // Lines of the phonebook entry are joined by "\n", and the address saved above appears
            // as its PhoneNumber.
            Assert.Contains("[ZafariVPN]\nType=2\nPhoneNumber=vpn.localhost\n", Pbk());
            Assert.Contains("VpnStrategy=1\n", Pbk());
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonApplications"));
            System.Threading.Thread.Sleep(1000);
            // A second click on the same button must take the VPN down again.
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonVPN"));
            Assert.True(Zafari.Until(delegate { return !VpnUp(); }, 20), "VPN still connected");
            // Hanging up the VPN removes its entry from the phonebook before the GPRS link is
            // dropped.
            Assert.DoesNotContain("ZafariVPN", Pbk());
            Disconnect();
        }

        [Fact]
        public void DialupProfileDialsThroughRasAndHangsUp()
        {
            z.Job("ConnectTests.DialupJob");
        }

        /// <summary>Sets a bound text box as typing and leaving it would.</summary>
        static void Type(Form objForm, string strControl, string strText)
        {
            // Setting Text alone leaves the bound source unchanged. Binding.WriteValue pushes the
            // control's value into each bound source. Callers run this inside Zafari.Ui.
            TextBox txt = (TextBox)Zafari.Get(objForm, strControl);
            txt.Text = strText;
            foreach (Binding b in txt.DataBindings)
                b.WriteValue();
        }

        /// <summary>Selects the item; false while the combo does not hold it.</summary>
        static bool Select(object objCombo, string strValue)
        {
            // Matches an item on either ItemValue or ItemText and selects the first match.
            // Returning false lets an Until caller retry while the combo is still filling.
            System.Collections.IList items = (System.Collections.IList)Zafari.Get(objCombo, "Items");
            for (int i = 0; i < items.Count; i++)
                if ((string)Zafari.Get(items[i], "ItemValue") == strValue || (string)Zafari.Get(items[i], "ItemText") == strValue)
                {
                    Zafari.Set(objCombo, "SelectedIndex", i);
                    return true;
                }
            return false;
        }

        public static void DialupJob()
        {
            // Profile Manager: a new profile of the DIALUP bearer under User-Defined
            Zafari.Handler(Zafari.Main, "menuCommandConProfMgr_Click");
            Form objProfiles = Zafari.WaitForm("FrmProfiles", 10);
            TreeView tvw = (TreeView)Zafari.Get(objProfiles, "tvwProfiles");
            // the User-Defined bearers are added after the Pre-Defined ones
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate
            {
                // The guard keeps an empty or half-built tree from throwing while it loads.
                // Selecting the DIALUP node is what makes New below create a profile of that
                // bearer.
                if (tvw.Nodes.Count > 0 && tvw.Nodes[0].Nodes.Count > 1)
                    foreach (TreeNode n in tvw.Nodes[0].Nodes[1].Nodes)
                        if (n.Text == "DIALUP") { tvw.SelectedNode = n; return true; }
                return false;
            }); }, 20), "no DIALUP bearer under User-Defined");
            // The dialog is filled with just a name first, so that OK is refused for the missing
            // phone number.
            Zafari.Click(Zafari.Get(objProfiles, "imgButtonNew"));
            Form objDialog = Zafari.WaitForm("FrmDialupProf", 10);
            Zafari.Ui(delegate { Type(objDialog, "txtProfName", "Office line"); });
            // no phone number: refused
            Zafari.Click(Zafari.Get(objDialog, "imgButtonOk"));
            // OK with mandatory fields still empty must show this message and leave the dialog
            // open.
            Assert.StartsWith("Enter mandatory", Zafari.WaitMessage(10));
            Zafari.Press("Ok");
            Assert.True(Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10), "message stays");
            Zafari.Ui(delegate
            {
                // Each value goes through Type so the dialog's bound data sees it before OK is
                // clicked.
                Type(objDialog, "txtPhone", "0301234567");
                Type(objDialog, "txtUserName", "anna");
                Type(objDialog, "txtPassword", "secret");
                ((CheckBox)Zafari.Get(objDialog, "chkSetAsDefault")).Checked = true;
            });
            Zafari.Click(Zafari.Get(objDialog, "imgButtonOk"));
            // The dialog must close within 10 s once the mandatory fields are set. Any message
            // shown is added to the failure.
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objDialog.Visible; }); }, 10), "profile dialog still open: " + Zafari.MessageText());
            // the Profile Manager saves the profile after its dialog closes: it shows it under DIALUP
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate
            {
                // The tree was already found to hold these nodes above, so indexing it here cannot
                // go out of range. A DIALUP node with children means the new profile is listed.
                foreach (TreeNode n in tvw.Nodes[0].Nodes[1].Nodes)
                    if (n.Text == "DIALUP" && n.Nodes.Count > 0) return true;
                return false;
            }); }, 20), "the new profile is not listed");
            // The Profile Manager is closed with its OK button before the location manager is
            // opened.
            Zafari.Click(Zafari.Get(objProfiles, "imgButtonOK"));
            Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objProfiles.Visible; }); }, 10);

            // Location Profile Manager: the profile for the office
            Zafari.Handler(Zafari.Main, "menuCommandLocProfMgr_Click");
            Form objLocations = Zafari.WaitForm("FrmLocProfile", 10);
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate
            {
                // a new pick of the bearer reloads its profiles
                Zafari.Set(Zafari.Get(objLocations, "flexComboBoxOB1"), "SelectedIndex", -1);
                // Because && short-circuits, the profile combo is only searched once DIALUP is
                // selected. Both must succeed within 10 s.
                return Select(Zafari.Get(objLocations, "flexComboBoxOB1"), "DIALUP") && Select(Zafari.Get(objLocations, "flexComboBoxOP1"), "Office line");
            }); }, 10), "the office's dial-up profile is not offered");
            Zafari.Click(Zafari.Get(objLocations, "imgButtonOk"));
            Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objLocations.Visible; }); }, 10);

            Connect("imgButtonDialUp");
            // The profile label must name the profile chosen for the location.
            Assert.Contains("Office line", Text("lblProfileValue"));
            // While dialled, the phonebook holds an entry whose phone number is the one typed into
            // the dialog, on the modem device.
            Assert.Contains("[ZafariDialup]\nType=1\nPhoneNumber=0301234567\nDeviceType=modem\nDeviceName=Sony Ericsson GC75 GPRS Modem\n", Pbk());
            Disconnect();
            // Hanging up removes the dial-up entry from the phonebook.
            Assert.DoesNotContain("ZafariDialup", Pbk());
        }
    }
}
