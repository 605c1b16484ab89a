/*
 * Builds a ConnectionManager on the Bearers plug-in folder after writing the modem and
 * wireless-card text into fresh temp files named by ZMODEM_STATE and ZWLAN_STATE. Each test
 * detects devices, activates one, calls its operations and checks both return values and the lines
 * rewritten in those files. A SIM PIN is given from inside the DeviceInitializing event handler
 * during activation. WiredCard derives the expected wired adapter name from /sys/class/net.
 */
using System;
using System.IO;
using System.Linq;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The device plug-ins (GPRS, WLAN, LAN, dial-up) as ConnectionManager loads them from the plug-in
    /// folder bin/Bearers, on the stand-in modem and wireless card (stubs/modem, stubs/wlan) and this
    /// machine's wired adapter.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// One "key value" setting per line, with pipe-separated fields in net, contact and sms
        /// lines. The tests enter the pin line's value and count only the first sms line as unread.
        /// </summary>
        const string Modem =
            "maker Sony Ericsson\nmodel Sony Ericsson GC75 GPRS Modem\nport COM5\nhwid PCMCIA\\GC75\n" +
            "driver {4D36E96D-E325-11CE-BFC1-08002BE10318}\\0001\nvport GC75_CTRL0|GC75 control|1\n" +
            "imei 351234567890123\nfirmware R2A007\npin 1234\npuk 12345678\npin_enabled 1\npin_tries 3\n" +
            "home_mcc 262\nhome_mnc 1\nrssi 22\nnet 262|1|T-Mobile D|TMO D|0|1\nnet 262|3|E-Plus|E+|1|0\n" +
            "contact 1|+491701234567|Anna\ncontact 2|+491607654321|Ben\n" +
            "sms 1|unread|+491701234567|26/12/18,09:30:00+04|Meeting at ten?\n" +
            "sms 2|read|+491607654321|26/12/17,18:02:11+04|See you tomorrow\n";

        /// <summary>
        /// The first ap line has 0 in its third field and the second has 1, matching the WEPEnabled
        /// values asserted in the WLAN listing test.
        /// </summary>
        const string Card =
            "card \\DEVICE\\{6A3F0C1E-55B2-4D2A-9E0B-1C2D3E4F5A6B}|TI ACX100 WLAN Adapter|00:0F:3D:12:34:56|1.9.8.0|Texas Instruments\n" +
            "radio 1\nap 00:14:BF:11:22:33|HomeNet|0|-52||6\nap 00:18:39:44:55:66|Office|1|-67|abcde|11\n" +
            "ssid Office\nwep_status 1\n";

        static string Seed(string env, string text)
        {
            // A Guid in "N" form gives every call its own file. The variable is set for the whole
            // process, so later reads go to the new file.
            string file = Path.Combine(Path.GetTempPath(), "devtests_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, text);
            Environment.SetEnvironmentVariable(env, file);
            return file;
        }

        static ConnectionManager Manager()
        {
            // Both files are seeded on every call, so a test can overwrite the file just named by
            // ZMODEM_STATE before DetectDevices, as the no-GPRS test does.
            Seed("ZMODEM_STATE", Modem);
            Seed("ZWLAN_STATE", Card);
            ConnectionManager cm = new ConnectionManager();
            cm.PluginPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(DeviceTests).Assembly.Location), "..", "Bearers"));
            return cm;
        }

        static string WiredCard()
        {
            // Sorts the names, drops lo and any adapter with a wireless directory, then puts those
            // with a device directory first. OrderBy is stable, so with docker0 and eth0, where
            // only eth0 has a device directory, eth0 is picked. First throws when none remain.
            return Directory.GetDirectories("/sys/class/net").Select(Path.GetFileName).OrderBy(n => n)
                .Where(n => n != "lo" && !Directory.Exists("/sys/class/net/" + n + "/wireless"))
                .OrderBy(n => Directory.Exists("/sys/class/net/" + n + "/device") ? 0 : 1).First();
        }

        [Fact]
        public void DetectionFindsTheModemTheWirelessCardAndTheWiredCard()
        {
            ConnectionManager cm = Manager();
            cm.DetectDevices();

            // Detection fills exactly these four wrapper keys, compared after sorting.
            Assert.Equal(new[] { "DialupModem", "GPRSModem", "LANModem", "WLANModem" }, cm.DeviceWrappers.Keys.Cast<string>().OrderBy(k => k).ToArray());
            HardwareDevice modem = cm["GPRSModem"].DetectedDevices.Single();
            Assert.Equal("GPRS", modem.Bearer);
            Assert.Equal("Sony Ericsson GC75 GPRS Modem", modem.DeviceDesc);
            Assert.Equal("COM5", modem.Port);
            Device wlan = cm["WLANModem"];
            Assert.Equal("WLAN", wlan.DetectedDevices[wlan.SelectedHDevIndex].Bearer);
            Assert.Equal("TI ACX100 WLAN Adapter", wlan.DetectedDevices[wlan.SelectedHDevIndex].DeviceDesc);
            Assert.Equal(WiredCard(), cm["LANModem"].DetectedDevices.Single().DeviceDesc);
            // the dial-up plug-in finds the same modem as RAS lists it
            Assert.Equal("Sony Ericsson GC75 GPRS Modem", cm["DialupModem"].DetectedDevices.Single().DeviceDesc);
            Assert.Equal(4, cm.Devices.Count);
        }

        [Fact]
        public void ModemSimTakesThePinListsContactsAndSendsAnSms()
        {
            ConnectionManager cm = Manager();
            string state = Environment.GetEnvironmentVariable("ZMODEM_STATE");
            cm.DetectDevices();
            // asked keeps only the first status reported, which must be the PIN request.
            DeviceInitStatus asked = DeviceInitStatus.NONE;
            cm["GPRSModem"].DeviceInitializing += delegate (DeviceInitStatus status, ref bool canContinue)
            {
                if (asked == DeviceInitStatus.NONE) asked = status;
                // EnterPin returning 0 is taken as success, and only then may activation continue.
                if (status == DeviceInitStatus.GPRS_SIM_PIN_REQD) canContinue = cm.EnterPin("1234", null) == 0;
            };

            Assert.True(cm.ActivateDevice("GPRSModem"));
            Assert.Equal(DeviceInitStatus.GPRS_SIM_PIN_REQD, asked);
            Assert.Equal(SIMStatus.SIM_OK, cm.GetSIMStatus());
            Assert.True(cm.ActiveDevice.InitializeSIM());
            Assert.Equal("", cm.GetError());
            string pinStatus = "";
            // Once the PIN is in, NeedSimPin returns 0 and reports READY.
            Assert.Equal(0, cm.NeedSimPin(ref pinStatus));
            Assert.Equal("READY", pinStatus);

            Assert.Equal(0, cm.GetListofContacts());
            Assert.Equal(new[] { "Anna +491701234567", "Ben +491607654321" },
                ImportExport.objSIMContact.contacts.Select(c => c.Contact_Name + " " + c.Phone_Number).ToArray());

            uint refNo = 0;
            // SendSMS fills refNo, and the state file must then hold a line that is exactly "sent
            // <refNo>|<number>|<text>".
            Assert.Equal(0, cm.SendSMS("Running late", "+491609999999", ref refNo));
            Assert.Contains("sent " + refNo + "|+491609999999|Running late", File.ReadAllLines(state));
        }

        [Fact]
        public void SonyEricssonUnreadSmsGoesIntoTheInboxAndOffTheSim()
        {
            ConnectionManager cm = Manager();
            string state = Environment.GetEnvironmentVariable("ZMODEM_STATE");
            cm.DetectDevices();
            cm["GPRSModem"].DeviceInitializing += delegate (DeviceInitStatus status, ref bool canContinue)
            {
                if (status == DeviceInitStatus.GPRS_SIM_PIN_REQD) canContinue = cm.EnterPin("1234", null) == 0;
            };
            Assert.True(cm.ActivateDevice("GPRSModem"));
            Assert.True(cm.ActiveDevice.InitializeSIM());

            // As FrmMDI.SaveUnReadMails does for a Sony Ericsson card (GUIFuncLib.IsPDUApplicable).
            Assert.Contains("Sony Ericsson", cm.ActiveDevice.DetectedDevices[cm.ActiveDevice.SelectedHDevIndex].Manufacturer);
            int unread = 0;
            ShortMessage[] messages = null;
            // The unread messages are collected and then saved into a new inbox folder next to the
            // state file.
            Assert.Equal(0, ((ISMS)cm.ActiveDevice).SaveLSUnreadMails(ref unread, ref messages));
            SMSManager inbox = new SMSManager();
            inbox.SMSFolderPath = Directory.CreateDirectory(Path.ChangeExtension(state, ".sms")).FullName;
            inbox.MessagesFolder = SMSFolderType.INBOX;
            inbox.SaveMessage(messages);

            Assert.Equal(1, unread);
            Assert.Equal(new[] { "+491701234567 Meeting at ten? 0" },
                inbox.GetMessages().ShortMessages.Select(m => m.From + " " + m.SMSMessage + " " + m.Read).ToArray());
            // Only the read message stays on the SIM. The unread one is removed after it is
            // collected.
            Assert.Equal(new[] { "sms 2|read|+491607654321|26/12/17,18:02:11+04|See you tomorrow" },
                File.ReadAllLines(state).Where(l => l.StartsWith("sms ")).ToArray());
        }

        [Fact]
        public void ACardWithoutGprsIsNotInitializedAndANovatelCardReopens()
        {
            ConnectionManager cm = Manager();
            // Changing the model name before detection makes the modem come out with bearer
            // "Unknown", and activating it fails.
            File.WriteAllText(Environment.GetEnvironmentVariable("ZMODEM_STATE"), Modem.Replace("GC75 GPRS Modem", "Bluetooth Modem"));
            cm.DetectDevices();
            Assert.Equal("Unknown", cm["GPRSModem"].DetectedDevices.Single().Bearer);
            Assert.False(cm.ActivateDevice("GPRSModem"));
            Assert.Equal(-1, cm["GPRSModem"].SelectedHDevIndex);

            cm = Manager();
            // With the PIN disabled, this activation needs no DeviceInitializing handler.
            File.WriteAllText(Environment.GetEnvironmentVariable("ZMODEM_STATE"), Modem.Replace("maker Sony Ericsson", "maker Novatel Wireless").Replace("pin_enabled 1", "pin_enabled 0"));
            cm.DetectDevices();
            Device gprs = cm["GPRSModem"];
            Assert.True(cm.ActivateDevice("GPRSModem"));
            gprs.DeInitializeDevice();
            Assert.True(gprs.ReOpenDevice());
            gprs.DeInitializeDevice();
        }

        [Fact]
        public void WrongPinLeavesTheSimWaitingForItsPin()
        {
            ConnectionManager cm = Manager();
            cm.DetectDevices();
            cm["GPRSModem"].DeviceInitializing += delegate (DeviceInitStatus status, ref bool canContinue)
            {
                // As the PIN window does, a refused PIN (thrown) leaves the SIM waiting.
                try { canContinue = cm.EnterPin("0000", null) == 0; }
                catch (ApplicationException) { canContinue = false; }
            };

            cm.ActivateDevice("GPRSModem");
            Assert.Equal(SIMStatus.SIM_PIN_REQD, cm.GetSIMStatus());
            uint refNo = 0;
            // SendSMS returns -1 while the SIM still needs its PIN.
            Assert.Equal(-1, cm.SendSMS("x", "+491609999999", ref refNo));
        }

        [Fact]
        public void WlanListsTheAccessPointsAndAssociatesWithTheProfilesNetwork()
        {
            ConnectionManager cm = Manager();
            string state = Environment.GetEnvironmentVariable("ZWLAN_STATE");
            cm.DetectDevices();
            // The profile is built from the plug-in's ProfileType and reached by reflection, since
            // it is only typed as SafariProfile.
            SafariProfile profile = (SafariProfile)Activator.CreateInstance(cm["WLANModem"].ProfileType);
            ((WLANGeneralInfo)profile.GetType().GetProperty("GeneralInformation").GetValue(profile, null)).SSID = "HomeNet";
            bool connected = false;
            Assert.True(cm.ActivateDevice("WLANModem", profile));
            ((IConnection)cm.ActiveDevice).Connected += delegate { connected = true; };

            BearerNetwork[] networks = cm.getListOfNetworks();
            // Access points are listed in state-file order, with the WEP flag taken from each ap
            // line.
            Assert.Equal(new[] { "HomeNet", "Office" }, networks.Select(n => n.ShortName).ToArray());
            Assert.Equal(new uint[] { 0, 1 }, networks.Select(n => ((IWLANNetwork)n).WEPEnabled).ToArray());

            Assert.True(cm.Connect());
            Assert.True(connected);
            // Assert.Contains on lines needs a whole line equal to this, so association must be
            // with the first access point's address.
            Assert.Contains("associated 00:14:BF:11:22:33", File.ReadAllLines(state));
        }

        [Fact]
        public void WlanRefusesAWepKeyOfTheWrongLength()
        {
            ConnectionManager cm = Manager();
            cm.DetectDevices();
            SafariProfile profile = (SafariProfile)Activator.CreateInstance(cm["WLANModem"].ProfileType);
            Type t = profile.GetType();
            ((WLANGeneralInfo)t.GetProperty("GeneralInformation").GetValue(profile, null)).SSID = "Office";
            ((WLANSecurityInfo)t.GetProperty("SecurityInformation").GetValue(profile, null)).DataEncryption = WLANDataEncr.WEP;
            ((WLANEncryptionInfo)t.GetProperty("EncryptionInformation").GetValue(profile, null)).Key = "abcdef";
            int error = 0;
            cm.ActivateDevice("WLANModem", profile);
            cm.ActiveDevice.Error += delegate (int code, string text) { error = code; };

            cm.Connect();
            // The six-character key must be refused with error code 55.
            Assert.Equal(55, error);
            // The state must hold a line exactly equal to "associated ", with nothing after the
            // prefix.
            Assert.Contains("associated ", File.ReadAllLines(Environment.GetEnvironmentVariable("ZWLAN_STATE")));
        }

        [Fact]
        public void RemovingTheSelectedModemDeinitializesIt()
        {
            ConnectionManager cm = Manager();
            cm.DetectDevices();
            Device gprs = cm["GPRSModem"];
            gprs.DeviceInitializing += delegate (DeviceInitStatus status, ref bool canContinue)
            {
                if (status == DeviceInitStatus.GPRS_SIM_PIN_REQD) canContinue = cm.EnterPin("1234", null) == 0;
            };
            Assert.True(cm.ActivateDevice("GPRSModem"));
            Assert.True(gprs.DeviceInitialized);

            // Removing the selected hardware device empties the list, clears the selection to -1
            // and deinitializes the device.
            Assert.True(((IRemovableDevice)gprs).RemoveDevice(gprs.DetectedDevices[gprs.SelectedHDevIndex]));
            Assert.Empty(gprs.DetectedDevices);
            Assert.Equal(-1, gprs.SelectedHDevIndex);
            Assert.False(gprs.DeviceInitialized);
        }

        [Fact]
        public void LanConnectWithNoAdapterFoundReportsError21()
        {
            // DetectDevices is not called, so the LAN plug-in has no adapter and Connect reports
            // error 21.
            Device lan = Manager()["LANModem"];     // not detected: no adapter found
            lan.Profile = (SafariProfile)Activator.CreateInstance(lan.ProfileType);
            int error = 0;
            lan.Error += delegate (int code, string text) { error = code; };
            ((IConnection)lan).Connect();
            Assert.Equal(21, error);
        }

        [Fact]
        public void LanReportsTheWiredAdapter()
        {
            ConnectionManager cm = Manager();
            cm.DetectDevices();
            string nic = WiredCard();

            Assert.True(cm.ActivateDevice("LANModem"));
            LANHardwareDevice card = (LANHardwareDevice)cm.ActiveDevice.GetSelectedDevice();
            Assert.Equal(nic, card.DeviceDesc);
            // The expected MAC is the sysfs address, trimmed and upper-cased.
            Assert.Equal(File.ReadAllText("/sys/class/net/" + nic + "/address").Trim().ToUpper(), card.CardMacAddress);

            BearerNetwork[] networks = cm.getListOfNetworks();
            // Single throws unless exactly one interface has that name. The first IPv4 unicast
            // address is what the single listed network must report.
            string ip = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().Single(n => n.Name == nic)
                .GetIPProperties().UnicastAddresses.First(a => a.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).Address.ToString();
            Assert.Equal(ip, ((ILANNetwork)networks.Single()).objTCPIPInfo.IPAddress);
        }
    }
}
