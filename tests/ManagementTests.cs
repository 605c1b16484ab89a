/*
 * Drives management classes directly against files in fresh temp folders: the SMS store, PDU
 * decoding, contact import and export, location profiles, dial-up phonebook entries and plug-in
 * loading. The SMS tests build a new manager for most steps through Store, so assertions read what
 * was written to disk rather than what one object holds. Environment variables pointing the
 * contact wizard at a file are cleared in finally blocks, and ProfilesManager.ProfilesRootPath is
 * set before getProfilesManager and loadLocationProfiles run.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Management.Ras;
using GallaRia.DotNet.Safari.Modules;
using Xunit;

namespace Tests
{
    public class ManagementTests
    {
        static string NewTempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mgmttests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        static SMSManager Store(string dir, SMSFolderType folder)
        {
            // Each call yields a new SMSManager for dir and one message folder, so INBOX and
            // OUTBOX in the same dir stay apart, as the empty OUTBOX check shows.
            SMSManager sms = new SMSManager();
            sms.SMSFolderPath = dir;
            sms.MessagesFolder = folder;
            return sms;
        }

        static ShortMessage Message(string from, string text)
        {
            ShortMessage m = new ShortMessage();
            m.From = from;
            m.SMSMessage = text;
            return m;
        }

        [Fact]
        public void SmsStoreSavesListsMarksReadAndRemovesAcrossReload()
        {
            string dir = NewTempDir();
            Store(dir, SMSFolderType.INBOX).SaveMessage(new ShortMessage[] { Message("+4911", "first"), Message("+4922", "second") });

            ShortMessage[] inbox = Store(dir, SMSFolderType.INBOX).GetMessages().ShortMessages;
            Assert.Equal(new[] { "first", "second" }, Array.ConvertAll(inbox, m => m.SMSMessage));
            // Saving gives each message its own ID; later steps address messages only by these
            // IDs.
            Assert.NotEqual(inbox[0].ID, inbox[1].ID);
            Assert.Equal(2, Store(dir, SMSFolderType.INBOX).GetMessages().GetUnreadMessages());
            Assert.Empty(Store(dir, SMSFolderType.OUTBOX).GetMessages().ShortMessages);

            // Read status 1 marks the first message read, so the unread count drops from 2 to 1
            // and GetMessageReadStatus hands back "1" through its ref argument.
            Store(dir, SMSFolderType.INBOX).SetMessageReadStatus(inbox[0].ID, 1);
            string status = "";
            Store(dir, SMSFolderType.INBOX).GetMessageReadStatus(inbox[0].ID, ref status);
            Assert.Equal("1", status);
            Assert.Equal(1, Store(dir, SMSFolderType.INBOX).GetMessages().GetUnreadMessages());

            // Removing the second message by ID leaves only the first, checked by its sender.
            Store(dir, SMSFolderType.INBOX).RemoveMessage(inbox[1].ID);
            ShortMessage[] left = Store(dir, SMSFolderType.INBOX).GetMessages().ShortMessages;
            Assert.Single(left);
            Assert.Equal("+4911", left[0].From);

            // The SMS window reads the folder file as a DataSet by column position: 4 text, 5 ID.
            DataSet ds = new DataSet();
            ds.ReadXml(Store(dir, SMSFolderType.INBOX).GetMessagesXML());
            // Row 0 is the first message saved, so the saved order is kept in the file.
            Assert.Equal("first", ds.Tables[0].Rows[0].ItemArray[4]);
            Assert.Equal(inbox[0].ID, ds.Tables[0].Rows[0].ItemArray[5]);
        }

        [Fact]
        public void FailedOutboxMessageIsMarkedAndClearedForResend()
        {
            string dir = NewTempDir();
            SMSManager outbox = Store(dir, SMSFolderType.OUTBOX);
            ShortMessage m = Message("", "to send");
            // The same outbox instance saves, marks and clears the message, while each check reads
            // through a fresh store to see the stored MSGID.
            outbox.SaveMessage(m);

            outbox.MarkasFailed(m);
            Assert.Equal("Failed", Store(dir, SMSFolderType.OUTBOX).GetMessages().ShortMessages[0].MSGID);
            // ChangeMessageStatus takes no arguments and is expected to reset the Failed mark to
            // an empty MSGID so the message can be sent again.
            outbox.ChangeMessageStatus();
            Assert.Equal("", Store(dir, SMSFolderType.OUTBOX).GetMessages().ShortMessages[0].MSGID);
        }

        [Fact]
        public void ReceivedPduWithOddLengthSenderDecodes()
        {
            SMSInfo sms = SMSInfo.ConvertFromPDU("07917283010010F5040BC87238880900F10000993092516195800AE8329BFD4697D9EC37");
            // Only the decoded sender number and text are checked.
            Assert.Equal("27838890001", sms.PhoneNo);
            Assert.Equal("hellohello", sms.Message);
        }

        [Fact]
        public void ContactsExportedToNewOutlookFolderAreImportedBack()
        {
            string file = Path.Combine(NewTempDir(), "outlook.txt");
            // The variable points the wizard at a plain file in the temp folder, where the export
            // and the later import meet.
            Environment.SetEnvironmentVariable("ZAFARI_OUTLOOK_FILE", file);
            try
            {
                IOutlook outlook = new ImportExportWizard();
                Assert.True(outlook.CanExport());
                outlook.NewFolderName = "Zafari";
                // The folder must not exist before CreateFolder, so the later IsFolderExists check
                // on a new wizard shows it was written out.
                Assert.False(outlook.IsFolderExists("Zafari"));
                Assert.True(outlook.CreateFolder());
                ContactType export = new ContactType();
                export.AddContact(new Contact("ann@example.org", "Acme", "Ann", "+491701", ImportExportContactCategory.FROMFILE));
                Assert.True(((ImportExportWizard)outlook).ExportContacts(export, ImportExportContactCategory.FROMOUTLOOK));

                // A second wizard instance reads the file afresh, so the import shows what the
                // first one stored.
                IOutlook again = new ImportExportWizard();
                Assert.True(again.CanImport());
                Assert.True(again.IsFolderExists("Zafari"));
                Contact[] imported = again.GetData().contacts;
                Assert.Single(imported);
                Assert.Equal("Ann", imported[0].Contact_Name);
                Assert.Equal("+491701", imported[0].Phone_Number);
            }
            finally
            {
                // Cleared even on failure so other tests do not pick up this file.
                Environment.SetEnvironmentVariable("ZAFARI_OUTLOOK_FILE", null);
            }
        }

        [Fact]
        public void AddressBookContactsAreImported()
        {
            string file = Path.Combine(NewTempDir(), "addressbook.txt");
            // Each line holds four tab-separated fields; the first, third and fourth are expected
            // as name, email and phone, and the second line still imports with the middle two
            // empty.
            File.WriteAllText(file, "Bob Smith\tBob\tbob@example.org\t+491702\nCarol\t\t\t+491703\n");
            Environment.SetEnvironmentVariable("ZAFARI_ADDRESSBOOK", file);
            try
            {
                Contact[] imported = new ImportExportWizard().GetData().contacts;
                Assert.Equal(new[] { "Bob Smith", "Carol" }, Array.ConvertAll(imported, c => c.Contact_Name));
                Assert.Equal("bob@example.org", imported[0].Email);
                Assert.Equal("+491703", imported[1].Phone_Number);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ZAFARI_ADDRESSBOOK", null);
            }
        }

        /// <summary>Office holds three GPRS slots, the last one default; Home and Roaming are empty.</summary>
        static ProfilesManager OfficeWithThreeGprsSlots(string dir, string firstPath)
        {
            // {0} is filled with H or R, giving the empty Home and Roaming slots the IDs H1 and
            // R1.
            string empty = "<Profile PId='{0}1' Bearer='' Path='' IsDefault='False' />";
            // firstPath goes inside double quotes while the other attributes use single quotes, so
            // a path with an apostrophe still parses.
            File.WriteAllText(Path.Combine(dir, "LocationProfiles.xml"), "<LocationProfiles>"
                + "<Location LocId='Home'>" + string.Format(empty, "H") + "</Location>"
                + "<Location LocId='Office'><Profile PId='O1' Bearer='GPRS' Path=\"" + firstPath + "\" IsDefault='False' />"
                + "<Profile PId='O2' Bearer='GPRS' Path='b.xml' IsDefault='False' /><Profile PId='O3' Bearer='GPRS' Path='c.xml' IsDefault='True' /></Location>"
                + "<Location LocId='Roaming'>" + string.Format(empty, "R") + "</Location></LocationProfiles>");
            // The root path is set before the manager is fetched and loaded, so
            // loadLocationProfiles reads the file just written.
            ProfilesManager.ProfilesRootPath = dir;
            ProfilesManager pm = ProfilesManager.getProfilesManager();
            pm.loadLocationProfiles();
            return pm;
        }

        [Fact]
        public void ChosenLocationDefaultStaysDefault()
        {
            ProfilesManager pm = OfficeWithThreeGprsSlots(NewTempDir(), "a.xml");
            // O3 starts as the Office default; making O1 default with true is expected to move the
            // default to a.xml and keep it there.
            pm.setDefaultLocationProfile(Locations.Office, "O1", true);
            Assert.Equal("a.xml", pm.getDefaultLocationProfilePath(Locations.Office));
        }

        [Fact]
        public void DeletedProfileWithApostropheLeavesItsLocationSlot()
        {
            ProfilesManager pm = OfficeWithThreeGprsSlots(NewTempDir(), "Bob's GPRS.xml");
            // Deleting by file path is expected to report success and empty the O1 slot despite
            // the apostrophe in the path.
            Assert.True(pm.updateLocProfiles("Bob's GPRS.xml", "", ProfileAction.Deleted));
            Assert.Equal("", pm.getLocationProfile(Locations.Office, "O1"));
        }

        [Fact]
        public void SavedEntryDialsToConnectedAndHangsUpToDisconnected()
        {
            string pbk = Path.Combine(NewTempDir(), "test.pbk");
            // The entry is written to a phonebook file in the temp folder and dialled from there
            // by EntryName.
            RasEntry entry = new RasEntry("ZafariGPRS", "*99#", "RASDT_Modem", "Test Modem", 1, 16);
            entry.NetProtocols = (int)NetProtocols.IP;
            RasEntry.SetEntry(pbk, entry);

            RasConnection conn = new RasConnection();
            conn.Phonebook = pbk;
            conn.EntryName = "ZafariGPRS";
            conn.PhoneNumber = "*99#";
            ManualResetEvent connected = new ManualResetEvent(false);
            string firstState = null;
            bool disconnected = false;
            // Only the first dial state is recorded, which must be RASCS_OpenPort; any Error event
            // fails the test from inside its handler.
            conn.DialNotify1 += (s, e) => { if (firstState == null) firstState = e.ConnectionState.ToString(); };
            conn.Connected += (s, e) => connected.Set();
            conn.Disconnected += (s, e) => disconnected = true;
            conn.Error += (s, e) => Assert.Fail("RAS error " + e.ErrorCode + ": " + e.ErrorMessage);

            conn.Connect();
            // Connected is awaited for up to five seconds; the 20 ms pause after it lets the
            // connect duration grow above zero.
            Assert.True(connected.WaitOne(5000));
            Assert.Equal("RASCS_OpenPort", firstState);
            Thread.Sleep(20);
            Assert.True(conn.GetStats().dwConnectDuration > 0);

            conn.Disconnect();
            // disconnected is read right after Disconnect returns, so the Disconnected event is
            // expected to have fired by then; statistics then come back null.
            Assert.True(disconnected);
            Assert.Null(conn.GetStats());
        }

        [Fact]
        public void DeletedEntryCannotBeDialled()
        {
            string pbk = Path.Combine(NewTempDir(), "test.pbk");
            RasEntry.SetEntry(pbk, new RasEntry("ZafariVPN", "127.0.0.1", "vpn", "VPN Connection", 1, 0, new VPNEntry()));
            RasEntry.DeleteEntry(pbk, "ZafariVPN");
            // The second delete targets an entry already gone and is expected not to throw.
            RasEntry.DeleteEntry(pbk, "ZafariVPN");

            RasConnection conn = new RasConnection();
            conn.Phonebook = pbk;
            conn.EntryName = "ZafariVPN";
            // error starts at 0, so if no Error event is raised the final assertion fails.
            uint error = 0;
            conn.Error += (s, e) => error = e.ErrorCode;
            conn.Connect();
            Assert.Equal((uint)RasError.ERROR_CANNOT_FIND_PHONEBOOK_ENTRY, error);
        }

        [Fact]
        public void PluginsLoadPastFilesThatAreNoAssemblies()
        {
            string dir = NewTempDir();
            foreach (string strName in new[] { "Dialup", "LAN" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Bearers", strName + ".dll"), Path.Combine(dir, strName + ".dll"));
            // Eight files that are not loadable assemblies sit beside the two bearer plug-ins;
            // only the two are expected in PluginNames, so loading has to pass over the rest.
            for (int i = 0; i < 8; i++)
                File.WriteAllText(Path.Combine(dir, "native" + i + ".dll"), "MZ");
            ConnectionManager cm = new ConnectionManager();
            cm.PluginPath = dir;
            Assert.Equal(2, cm.PluginNames.Length);
        }

        [Fact]
        public void SmsWithNoDeviceToSendItReportsItsLoggedError()
        {
            // the active LAN device has no SIM, and no GPRS plug-in is loaded to send through:
            // the error is logged and passed on as an ApplicationException
            string dir = NewTempDir();
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Bearers", "LAN.dll"), Path.Combine(dir, "LAN.dll"));
            ConnectionManager cm = new ConnectionManager();
            cm.PluginPath = dir;
            // Activating the LAN device must succeed first, so the exception comes from SendSMS
            // and not from a missing device.
            Assert.True(cm.ActivateDeviceWithoutInit("LANModem"));
            uint uintRefNo = 0;
            Assert.Throws<ApplicationException>(() => cm.SendSMS("Hello", "+491701234567", ref uintRefNo));
        }

        [Fact]
        public void ConnectionManagerWithEmptyPluginFolderReportsNoDevices()
        {
            ConnectionManager cm = new ConnectionManager();
            cm.PluginPath = NewTempDir();
            // With no plug-ins nothing is found; detection is expected to be over when
            // DetectDevices returns, with no device active.
            cm.DetectDevices();
            Assert.Empty(cm.Devices);
            Assert.Empty(cm.PluginNames);
            Assert.False(cm.IsDetectingDevice);
            Assert.Null(cm.ActiveDevice);
        }
    }
}
