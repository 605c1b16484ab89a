/*
 * Tests the SMS manager, SMS settings, Send SMS, the phone book and the contact import and export:
 * each fact seeds the modem state file, the phone book or the message store, runs a job in
 * Zafari's process and then checks the files left behind. Jobs and helpers are static; they find
 * controls and fields by name through Zafari.Get, call event handlers directly with Zafari.Handler
 * where no click is used, and read or set control properties inside Zafari.Ui. The message folders
 * are XML files under Messages beside the application, which Messages reads as plain text so jobs
 * can look for fragments of it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SMS manager, Send SMS, SMS settings, the phone book and the contact import and export,
    /// behind the licence check through the main window's own buttons and menus (see Zafari), with
    /// the stand-in modem's SIM (z.Dir/modem.txt) holding the SMS, the contacts and the centre number.
    /// </summary>
    public class SmsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new SmsTests for each fact, so each fact gets its own Zafari, released
        /// in Dispose.
        /// </summary>
        readonly Zafari m_objZafari = new Zafari();

        public void Dispose()
        {
            m_objZafari.Dispose();
        }

        static string Messages(string strFolder)
        {
            // The folder file is found from the startup path of the job's process; a missing file
            // reads as empty, so Contains checks fail and DoesNotContain checks pass before the
            // first save.
            string strPath = Path.Combine(Application.StartupPath, "Messages", strFolder + ".xml");
            return File.Exists(strPath) ? File.ReadAllText(strPath) : "";
        }

        static void Row(Form objForm, string strGrid, int intRow)
        {
            // Setting the current cell in column 1 selects the row; the jobs rely on this to show
            // a message or pick the one to delete.
            Zafari.Ui(delegate { ((DataGrid)Zafari.Get(objForm, strGrid)).CurrentCell = new DataGridCell(intRow, 1); });
        }

        static string Text(Form objForm, string strControl)
        {
            return (string)Zafari.Ui(delegate { return ((Control)Zafari.Get(objForm, strControl)).Text; });
        }

        static void SetText(Form objForm, string strControl, string strText)
        {
            Zafari.Ui(delegate { ((Control)Zafari.Get(objForm, strControl)).Text = strText; });
        }

        /// <summary>Waits for the message box, asserts its text holds strPart, answers it.</summary>
        static void Answer(string strPart, string strButton)
        {
            string strText = Zafari.WaitMessage(20);
            Assert.True(strText != null && strText.Contains(strPart), "message: " + strText);
            Zafari.Press(strButton);
            // Waits for the box to go so the next WaitMessage sees a new one; an empty strPart
            // accepts any text.
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
        }

        /// <summary>Waits until the form has closed (a form closes after its own message box).</summary>
        static void Closed(Form objForm)
        {
            Assert.True(Zafari.Until(delegate { return !(bool)Zafari.Ui(delegate { return objForm.Visible; }); }, 20));
        }

        [Fact]
        public void TheSmsManagerReadsMovesDeletesSendsAndKeepsItsSettings()
        {
            // One contact and two unread messages are appended to the modem file in its
            // pipe-separated format; the first message comes from the contact's number.
            File.AppendAllLines(Path.Combine(m_objZafari.Dir, "modem.txt"), new[] {
                "contact 1|+491701234567|Anna",
                "sms 1|unread|+491701234567|26/12/18,09:30:00+04|Meeting at ten?",
                "sms 2|unread|+491607654321|26/12/17,18:02:11+04|See you tomorrow" });
            // The phone book holds the same contact under SIM, so Send SMS can pick it from the
            // tree.
            File.WriteAllText(Path.Combine(m_objZafari.Root, "Contacts", "PhoneBook.xml"),
                "<Contacts><SIM><Contact Email=\"\" Company=\"\" ContactName=\"Anna\" Phone=\"+491701234567\" Type=\"3\" ID=\"1\" /></SIM></Contacts>");

            m_objZafari.Job("SmsTests.SmsJob");

            string strModem = File.ReadAllText(Path.Combine(m_objZafari.Dir, "modem.txt"));
            // The centre number typed in the settings form reached the modem, along with the
            // validity value written for the list entry at index 2.
            Assert.Contains("smsc +491700000001", strModem);
            Assert.Contains("sms_validity 193", strModem);
            // Both messages were selected in the grid before being deleted, and no unread message
            // may remain in the modem file.
            Assert.DoesNotContain("unread", strModem);
            // 200 characters: ten letters repeated 20 times.
            string strLong = string.Concat(Enumerable.Repeat("abcdefghij", 20));
            // Everything before the first '|' of a sent line is dropped, leaving 'number|text'.
            string[] strarrSent = strModem.Split('\n').Where(s => s.StartsWith("sent ")).Select(s => s.Substring(s.IndexOf('|') + 1)).ToArray();
            // Each recipient gets two parts, 152 + 48 = 200 characters, the typed number first and
            // then the contact.
            Assert.Equal(new[] { "0171234|" + strLong.Substring(0, 152), "0171234|" + strLong.Substring(152),
                "+491701234567|" + strLong.Substring(0, 152), "+491701234567|" + strLong.Substring(152) }, strarrSent);
        }

        /// <summary>
        /// Inbox: the two SMS of the SIM, one read, both moved to Deleted Items, one deleted there,
        /// Delete All answered No and Yes. SMS settings: a centre number and validity to the SIM, read
        /// back. Send SMS: a long text to a typed number and a phone-book entry, in parts, to the modem.
        /// </summary>
        public static void SmsJob()
        {
            Form objMain = Zafari.Main;
            // Polls until both SIM messages are counted as unread, before the manager is opened.
            Assert.True(Zafari.Until(delegate { return (int)Zafari.Ui(delegate { return Zafari.Get(objMain, "UnReadMails"); }) == 2; }, 30));
            Zafari.Handler(objMain, "imgButtonSMS_Click");
            Form objSMS = Zafari.WaitForm("FrmSMS", 20);
            // The Inbox file already holds the first message once the form appears.
            Assert.Contains("Meeting at ten?", Messages("Inbox"));
            // The job waits for this flag before touching the grid.
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return Zafari.Get(objSMS, "blFormActivated"); }); }, 20));

            // Row 0 is the first message; selecting it shows its text, lowers the unread count to
            // 1 and stores it as read.
            Row(objSMS, "dgFolder", 0);
            Assert.True(Zafari.Until(delegate { return Text(objSMS, "txtMessage") == "Meeting at ten?"; }, 10));
            Assert.Equal(1, (int)Zafari.Ui(delegate { return Zafari.Get(objMain, "UnReadMails"); }));
            Assert.Contains("<Read>1</Read>", Messages("Inbox"));
            // Delete in the Inbox moves the message to Deleted Items rather than removing it.
            Zafari.Handler(objSMS, "imgButtonDelete_Click");
            Assert.True(Zafari.Until(delegate { return !Messages("Inbox").Contains("Meeting") && Messages("DeletedItems").Contains("Meeting"); }, 10));
            // After the move the other message is at row 0.
            Row(objSMS, "dgFolder", 0);
            Zafari.Handler(objSMS, "imgButtonDelete_Click");
            Assert.True(Zafari.Until(delegate { return !Messages("Inbox").Contains("See you") && Messages("DeletedItems").Contains("See you"); }, 10));

            // Switches to Deleted Items; the pause lets the grid load before row 0 is chosen.
            Zafari.Handler(objSMS, "flexButtonDeleteItems_Click");
            Thread.Sleep(1000);
            Row(objSMS, "dgFolder", 0);
            // Delete inside Deleted Items removes the message from the folder file altogether.
            Zafari.Handler(objSMS, "imgButtonDelete_Click");
            Assert.True(Zafari.Until(delegate { return !Messages("DeletedItems").Contains("Meeting"); }, 10));
            Assert.Contains("See you", Messages("DeletedItems"));
            // In this folder this handler asks the Delete All question: No keeps the remaining
            // message, and Yes below empties the folder.
            Zafari.Handler(objSMS, "imgButtonForward_Click");
            Answer("", "No");
            Assert.Contains("See you", Messages("DeletedItems"));
            Zafari.Handler(objSMS, "imgButtonForward_Click");
            Answer("", "Yes");
            Assert.True(Zafari.Until(delegate { return !Messages("DeletedItems").Contains("See you"); }, 10));

            // SMS settings: the centre number typed in place of the SIM's, validity one week
            Zafari.Click(Zafari.Get(objMain, "menuCommandSMS"));
            Form objSettings = Zafari.WaitForm("FrmSMSSettings", 20);
            // The form first shows the SIM's centre number; waiting for it means the read is done
            // before the box is overwritten.
            Assert.True(Zafari.Until(delegate { return Text(objSettings, "txtSMSCNo") == "+491710760000"; }, 10));
            Zafari.Ui(delegate
            {
                ((CheckBox)Zafari.Get(objSettings, "chkDefSMSC")).Checked = false;
                ((Control)Zafari.Get(objSettings, "txtSMSCNo")).Text = "+491700000001";
                ((ComboBox)Zafari.Get(objSettings, "flexComboBoxMsgValid")).SelectedIndex = 2;
            });
            Zafari.Handler(objSettings, "imgButtonOk_Click");
            Answer("", "Ok");
            Closed(objSettings);
            // Reopened to check that both values are read back.
            Zafari.Click(Zafari.Get(objMain, "menuCommandSMS"));
            objSettings = Zafari.WaitForm("FrmSMSSettings", 20);
            Thread.Sleep(1000);
            Assert.Equal(2, (int)Zafari.Ui(delegate { return ((ComboBox)Zafari.Get(objSettings, "flexComboBoxMsgValid")).SelectedIndex; }));
            Zafari.Ui(delegate { ((CheckBox)Zafari.Get(objSettings, "chkDefSMSC")).Checked = true; });
            // Ticking the default box again shows the SIM's number, which is now the one just
            // saved.
            Assert.Equal("+491700000001", Text(objSettings, "txtSMSCNo"));
            // Cancelled, so the tick above is not saved.
            Zafari.Handler(objSettings, "imgButtonCancel_Click");

            // Send SMS: Send stays off without a number; a typed number and a contact of the phone book
            Zafari.Handler(objSMS, "flexButtonSendSMS_Click");
            Form objSend = Zafari.WaitForm("FrmSendSMS", 20);
            string strLong = string.Concat(Enumerable.Repeat("abcdefghij", 20));
            SetText(objSend, "txtMessage", strLong);
            // Send stays disabled while there is text but no number.
            Assert.False((bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(objSend, "imgButtonSend")).Enabled; }));
            SetText(objSend, "txtPhoneNo", "0171234");
            Zafari.Ui(delegate
            {
                TreeView objTree = (TreeView)Zafari.Get(objSend, "tvwContacts");
                objTree.ExpandAll();
                // The contact is searched one level below the children of the tree's first root,
                // so it must sit inside a group node.
                objTree.SelectedNode = objTree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Anna");
                // The double-click handler is called with the tree as sender; it appends the
                // contact's number to the typed one after ';'.
                Zafari.Call(objSend, "tvwContacts_DoubleClick", objTree, EventArgs.Empty);
            });
            Assert.Equal("0171234;+491701234567", Text(objSend, "txtPhoneNo"));
            Zafari.Handler(objSend, "imgButtonSend_Click");
            // Four ShortMessage elements split the file into five pieces: two recipients times two
            // parts; the Outbox contents are shown if this times out.
            Assert.True(Zafari.Until(delegate { return Messages("SentItems").Split(new[] { "<ShortMessage>" }, StringSplitOptions.None).Length == 5; }, 120), Messages("Outbox"));
        }

        [Fact]
        public void DeletingAMultipartMessageMovesItsOwnPartsOnly()
        {
            // two sent messages in two parts each, the id of the first inside the id of the second
            GallaRia.DotNet.Safari.Modules.SMSManager objStore = new GallaRia.DotNet.Safari.Modules.SMSManager();
            // The store writes into the Messages folder under the Zafari root, and the job reads
            // Sent Items from there.
            objStore.SMSFolderPath = Path.Combine(m_objZafari.Root, "Messages");
            objStore.MessagesFolder = GallaRia.DotNet.Safari.Modules.SMSFolderType.SENTITEMS;
            // Each entry is 'id|count|part|text'; the CTID keeps what comes before the last '|',
            // e.g. '17|2|1' for 'Good'.
            foreach (string strPart in new[] { "7|2|1|Hel", "7|2|2|lo", "17|2|1|Good", "17|2|2|bye" })
            {
                string[] strarrPart = strPart.Split('|');
                GallaRia.DotNet.Safari.Modules.ShortMessage objMessage = new GallaRia.DotNet.Safari.Modules.ShortMessage();
                objMessage.To = "+491701234567";
                objMessage.SMSMessage = strarrPart[3];
                objMessage.CTID = strPart.Substring(0, strPart.LastIndexOf('|'));
                objStore.SaveMessage(objMessage);
            }
            m_objZafari.Job("SmsTests.MultipartJob");
        }

        public static void MultipartJob()
        {
            Zafari.Handler(Zafari.Main, "imgButtonSMS_Click");
            Form objSMS = Zafari.WaitForm("FrmSMS", 20);
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return Zafari.Get(objSMS, "blFormActivated"); }); }, 20));
            // Opens Sent Items; the pause lets the grid load before row 0, a part of message 7, is
            // selected.
            Zafari.Handler(objSMS, "flexButtonSentItems_Click");
            Thread.Sleep(1000);
            Row(objSMS, "dgFolder", 0);
            Zafari.Handler(objSMS, "imgButtonDelete_Click");
            // The delete of a multipart message asks for confirmation, answered Yes.
            Answer("", "Yes");
            // Both parts of message 7 move to Deleted Items, while both parts of 17, whose id
            // contains 7, stay in Sent Items.
            Assert.True(Zafari.Until(delegate { return Messages("DeletedItems").Contains("<SMSMessage>lo<"); }, 10), Zafari.MessageText());
            Assert.Contains("<SMSMessage>Hel<", Messages("DeletedItems"));
            Assert.DoesNotContain("Good", Messages("DeletedItems"));
            Assert.Contains("<SMSMessage>Good<", Messages("SentItems"));
            Assert.Contains("<SMSMessage>bye<", Messages("SentItems"));
            Assert.DoesNotContain("Hel", Messages("SentItems"));
        }

        [Fact]
        public void ContactsAreImportedKeptInThePhoneBookAndExported()
        {
            // Two SIM contacts and a name length limit of 14 for the SIM; the second file
            // contact's 21-character name exceeds it.
            File.AppendAllLines(Path.Combine(m_objZafari.Dir, "modem.txt"), new[] {
                "contact 1|+491701234567|Anna", "contact 2|+491607654321|Ben", "pb_namelen 14" });
            // Lines are e-mail, company, name and number; the second line has no e-mail or
            // company.
            File.WriteAllLines(Path.Combine(m_objZafari.Dir, "contacts.csv"), new[] {
                "eve@example.com,ACME,Eve,+4917022222", ",,Maximilian Mustermann,+4917033333" });
            // A semicolon-separated line, which the file import refuses.
            File.WriteAllLines(Path.Combine(m_objZafari.Dir, "bad.csv"), new[] { "Eve;+4917022222" });

            m_objZafari.Job("SmsTests.ContactsJob");

            string strPhoneBook = File.ReadAllText(Path.Combine(m_objZafari.Root, "Contacts", "PhoneBook.xml"));
            // The contact added and then edited in the job keeps the edited number, and the
            // deleted one is gone.
            Assert.Contains("ContactName=\"Carl\" Phone=\"+4917099999\"", strPhoneBook);
            Assert.DoesNotContain("Dora", strPhoneBook);
            // The export holds the two file contacts and the added one in the same four-field
            // form; the SIM contacts are filtered out before comparing.
            Assert.Equal(new[] { "eve@example.com,ACME,Eve,+4917022222", ",,Maximilian Mustermann,+4917033333", ",,Carl,+4917099999" },
                File.ReadAllLines(Path.Combine(m_objZafari.Dir, "out.csv")).Where(s => !s.Contains("Anna") && !s.Contains("Ben")).ToArray());
            string strModem = File.ReadAllText(Path.Combine(m_objZafari.Dir, "modem.txt"));
            // Export to the SIM wrote the checked file contact and the added one, but not the name
            // too long for the SIM.
            Assert.Contains("|+4917022222|Eve", strModem);
            Assert.Contains("|+4917099999|Carl", strModem);
            Assert.DoesNotContain("Maximilian", strModem);
        }

        /// <summary>Fills the open file dialog (Mono's) with the path and clicks Open or Save.</summary>
        static void ChooseFile(string strPath)
        {
            Form objDialog = Zafari.WaitForm("DialogForm", 20);
            Assert.NotNull(objDialog);
            Zafari.Ui(delegate
            {
                // The path goes into every editable combo box of the dialog, where a typed file
                // name is taken from.
                foreach (Control c in objDialog.Controls)
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                        c.Text = strPath;
            });
            // Only out.csv is saved; any other path is opened.
            Zafari.Press(Path.GetFileName(strPath) == "out.csv" ? "Save" : "Open");
        }

        static void Import(string strMenu, string strFile)
        {
            // Waits until no import status form is left from an earlier import; WaitForm with 0
            // returns null when none is open.
            Assert.True(Zafari.Until(delegate { return Zafari.WaitForm("FrmImportStatus", 0) == null; }, 20));
            Zafari.Click(Zafari.Get(Zafari.Main, strMenu));
            // A null file means the SIM import, which asks for no file.
            if (strFile != null)
                ChooseFile(strFile);
            Form objImport = Zafari.WaitForm("FrmImportStatus", 20);
            Zafari.Handler(objImport, "imgButtonStart_Click");
        }

        static TreeNode Node(TreeView objTree, string strText)
        {
            return (TreeNode)Zafari.Ui(delegate
            {
                objTree.ExpandAll();
                // Searches the children of the first root and their children, returning the first
                // node with the text, or null.
                return objTree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).FirstOrDefault(n => n.Text == strText);
            });
        }

        /// <summary>
        /// Import from the SIM and from a file (a malformed one refused); the phone book lists them,
        /// adds two contacts, refuses one without a name, edits and deletes one; export to a file and
        /// to the SIM, where a name too long for the SIM is reported.
        /// </summary>
        public static void ContactsJob()
        {
            // Files the fact wrote into Zafari's Dir are reached here as the parent of the startup
            // directory.
            string strDir = Path.GetDirectoryName(Application.StartupPath);
            Import("menuCommandImpFromSIM", null);
            // the worker's message is shown on the window's own thread
            Zafari.WaitMessage(20);
            // InvokeRequired, read inside Zafari.Ui on the topmost visible form, must be false,
            // showing the box belongs to the window's thread.
            Assert.False((bool)Zafari.Ui(delegate { return Application.OpenForms.Cast<Form>().Last(f => f.Visible).InvokeRequired; }));
            // The SIM import reports the two SIM contacts.
            Answer("2", "Ok");
            Import("menuCommandImpFromFile", Path.Combine(strDir, "bad.csv"));
            Answer("failed", "Ok");
            Import("menuCommandImpFromFile", Path.Combine(strDir, "contacts.csv"));
            // The semicolon file fails, and the comma file imports its two contacts.
            Answer("2", "Ok");

            Zafari.Handler(Zafari.Main, "imgButtonSMS_Click");
            Form objSMS = Zafari.WaitForm("FrmSMS", 20);
            Zafari.Handler(objSMS, "flexButtonPhonebook_Click");
            Form objBook = Zafari.WaitForm("FrmPhoneBook", 20);
            TreeView objTree = (TreeView)Zafari.Get(objBook, "tvwContacts");
            // SIM contacts hang under a node titled 'SIM'.
            Assert.Equal("SIM", (string)Zafari.Ui(delegate { return Node(objTree, "Ben").Parent.Text; }));
            Assert.NotNull(Node(objTree, "Eve"));
            // Three passes through the new-contact form: two valid names, then a blank name that
            // must be refused.
            foreach (string strName in new[] { "Carl", "Dora", " " })
            {
                // This handler starts a new contact, filling dtContact with its fields; the pause
                // lets it finish.
                Zafari.Handler(objBook, "imgButtonExport_Click");
                Thread.Sleep(500);
                Zafari.Ui(delegate
                {
                    System.Data.DataTable dt = (System.Data.DataTable)Zafari.Get(objBook, "dtContact");
                    // Row 5 holds the name and row 7 the number, in column 1.
                    dt.Rows[5][1] = strName;
                    dt.Rows[7][1] = "+4917012345";
                });
                Zafari.Handler(objBook, "imgButtonDone_Click");
                // A blank name brings a message about the name; the others bring a success
                // message.
                Answer(strName == " " ? "name" : "success", "Ok");
                // After a success Export is enabled again, and after the refused blank name it
                // stays disabled: for ' ' the expected Enabled is false.
                Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(objBook, "imgButtonExport")).Enabled; }) != (strName == " "); }, 10));
            }
            // The form is still in new-contact mode after the refusal.
            Assert.True((bool)Zafari.Get(objBook, "m_bNewContact"));
            Zafari.Ui(delegate { objTree.SelectedNode = Node(objTree, "Carl"); });
            // Selecting the contact leaves new-contact mode; the changed number is saved by Done.
            Zafari.Ui(delegate { ((System.Data.DataTable)Zafari.Get(objBook, "dtContact")).Rows[7][1] = "+4917099999"; });
            Zafari.Handler(objBook, "imgButtonDone_Click");
            Answer("", "Ok");
            Zafari.Ui(delegate { objTree.SelectedNode = Node(objTree, "Dora"); });
            Zafari.Handler(objBook, "menuCommandDelete_Click");
            // The deleted contact must vanish from the tree.
            Assert.True(Zafari.Until(delegate { return Node(objTree, "Dora") == null; }, 10));
            Zafari.Handler(objBook, "imgButtonCancel_Click");

            Zafari.Click(Zafari.Get(Zafari.Main, "menuCommandExpToFile"));
            Form objExport = Zafari.WaitForm("FrmExportContacts", 20);
            objTree = (TreeView)Zafari.Get(objExport, "tvwContacts");
            // Ticks the first root node, whose contacts are then written to the file.
            Zafari.Ui(delegate { objTree.Nodes[0].Checked = true; });
            Zafari.Handler(objExport, "imgButtonExport_Click");
            ChooseFile(Path.Combine(strDir, "out.csv"));
            Answer("", "Ok");
            // Cancel aborts an export still running: wait for it to end, as a user does.
            Thread objWorker = (Thread)Zafari.Get(Zafari.Context.Assembly.GetType("GallaRia.DotNet.Safari.GUI.GUIImportExport"), "ExportContactsThread");
            Assert.True(Zafari.Until(delegate { return !objWorker.IsAlive; }, 20));
            Zafari.Handler(objExport, "imgButtonCancel_Click");
            Closed(objExport);

            Zafari.Click(Zafari.Get(Zafari.Main, "menuCommandExpToSIM"));
            objExport = Zafari.WaitForm("FrmExportContacts", 20);
            objTree = (TreeView)Zafari.Get(objExport, "tvwContacts");
            // Ticks the FILE group and the added contact for export to the SIM.
            Zafari.Ui(delegate { Node(objTree, "FILE").Checked = true; Node(objTree, "Carl").Checked = true; });
            Zafari.Handler(objExport, "imgButtonExport_Click");
            Answer("", "Ok");
            Form objStatus = Zafari.WaitForm("FrmShowSIMContactsStatus", 20);
            // The status form's error text names the contact whose name exceeds the SIM's name
            // length.
            Assert.Contains("Maximilian", Text(objStatus, "txtErrorString"));
        }
    }
}
