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

        static string Caption()
        {
            return (string)Zafari.Ui(delegate { return Zafari.Get(Zafari.Get(Zafari.Main, "imgButtonConnect"), "Caption"); });
        }

        /// <summary>Connect, then one of the connection buttons of its sub-bar; waits for the link.</summary>
        static void Connect(string strButton)
        {
            Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(Zafari.Main, strButton)).Enabled; }); }, 30);
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonConnect"));
            System.Threading.Thread.Sleep(1000);
            Zafari.Click(Zafari.Get(Zafari.Main, strButton));
            Assert.True(Zafari.Until(delegate { return Caption() == "Disconnect"; }, 40), strButton + " did not connect: " + Zafari.MessageText());
            // the copy is not activated: a timed note that the link ends in two minutes
            Assert.StartsWith("Activation pending", Zafari.WaitMessage(10));
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
        }

        /// <summary>Disconnect on the Connect button, answering its question.</summary>
        static void Disconnect()
        {
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonConnect"));
            if (Zafari.WaitMessage(5) != null)
                Zafari.Press("Yes");
            Assert.True(Zafari.Until(delegate { return Caption() == "Connect"; }, 30), "still connected");
        }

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
            Assert.Contains("T-Mobile", Text("lblProfileValue"));
            Assert.True(Zafari.Until(delegate { return (int)Zafari.Ui(delegate { return Zafari.Get(Zafari.Get(Zafari.Main, "indicatorGPRS"), "Dots"); }) > 0; }, 20), "no signal dots");
            Disconnect();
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
            Zafari.Handler(Zafari.Main, "menuCommandVPNMgr_Click");
            Form objForm = Zafari.WaitForm("FrmVPNSettings", 10);
            Assert.True(objForm != null, "no VPN Manager: " + Zafari.MessageText());
            return objForm;
        }

        static string Pbk()
        {
            string strPath = Environment.GetEnvironmentVariable("ZAFARI_RAS_PBK");
            return File.Exists(strPath) ? File.ReadAllText(strPath) : "";
        }

        static bool VpnUp()
        {
            return (bool)Zafari.Ui(delegate { object o = Zafari.Get(Zafari.Main, "m_objVPNMgr"); return o != null && (bool)Zafari.Get(o, "IsConnected"); });
        }

        public static void VpnJob()
        {
            Form objForm = VpnManager();
            // an empty address is refused
            Zafari.Click(Zafari.Get(objForm, "imgSave"));
            Assert.StartsWith("Specify the VPN IP address", Zafari.WaitMessage(10));
            Zafari.Press("Ok");
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
            Zafari.Ui(delegate
            {
                ((Control)Zafari.Get(objForm, "txtIPAddress")).Text = "vpn.localhost";
                ((Control)Zafari.Get(objForm, "txtUserName")).Text = "anna";
                Zafari.Set(Zafari.Get(objForm, "flexVPNType"), "SelectedIndex", 1);
                ((CheckBox)Zafari.Get(objForm, "chkMSVPNShortCut")).Checked = true;
            });
            Zafari.Click(Zafari.Get(objForm, "imgSave"));
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objForm.Visible; }); }, 10), "VPN Manager still open");

            objForm = VpnManager();
            Assert.Equal("vpn.localhost", (string)Zafari.Ui(delegate { return ((Control)Zafari.Get(objForm, "txtIPAddress")).Text; }));
            Assert.Equal(1, (int)Zafari.Ui(delegate { return Zafari.Get(Zafari.Get(objForm, "flexVPNType"), "SelectedIndex"); }));
            Zafari.Click(Zafari.Get(objForm, "imgClose"));
            Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objForm.Visible; }); }, 10);

            Connect("imgButtonGPRS");
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonApplications"));
            System.Threading.Thread.Sleep(1000);
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonVPN"));
            Assert.True(Zafari.Until(VpnUp, 20), "VPN not connected");
            Assert.Contains("[ZafariVPN]\nType=2\nPhoneNumber=vpn.localhost\n", Pbk());
            Assert.Contains("VpnStrategy=1\n", Pbk());
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonApplications"));
            System.Threading.Thread.Sleep(1000);
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonVPN"));
            Assert.True(Zafari.Until(delegate { return !VpnUp(); }, 20), "VPN still connected");
            Assert.DoesNotContain("ZafariVPN", Pbk());
            Disconnect();
        }
    }
}
