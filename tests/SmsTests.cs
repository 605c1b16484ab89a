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
        readonly Zafari m_objZafari = new Zafari();

        public void Dispose()
        {
            m_objZafari.Dispose();
        }

        static string Messages(string strFolder)
        {
            string strPath = Path.Combine(Application.StartupPath, "Messages", strFolder + ".xml");
            return File.Exists(strPath) ? File.ReadAllText(strPath) : "";
        }

        static void Row(Form objForm, string strGrid, int intRow)
        {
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
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
        }

        [Fact]
        public void TheSmsManagerReadsMovesDeletesSendsAndKeepsItsSettings()
        {
            File.AppendAllLines(Path.Combine(m_objZafari.Dir, "modem.txt"), new[] {
                "contact 1|+491701234567|Anna",
                "sms 1|unread|+491701234567|26/12/18,09:30:00+04|Meeting at ten?",
                "sms 2|unread|+491607654321|26/12/17,18:02:11+04|See you tomorrow" });
            File.WriteAllText(Path.Combine(m_objZafari.Root, "Contacts", "PhoneBook.xml"),
                "<Contacts><SIM><Contact Email=\"\" Company=\"\" ContactName=\"Anna\" Phone=\"+491701234567\" Type=\"3\" ID=\"1\" /></SIM></Contacts>");

            m_objZafari.Job("SmsTests.SmsJob");

            string strModem = File.ReadAllText(Path.Combine(m_objZafari.Dir, "modem.txt"));
            Assert.Contains("smsc +491700000001", strModem);
            Assert.Contains("sms_validity 193", strModem);
            Assert.DoesNotContain("unread", strModem);
            string strLong = string.Concat(Enumerable.Repeat("abcdefghij", 20));
            string[] strarrSent = strModem.Split('\n').Where(s => s.StartsWith("sent ")).Select(s => s.Substring(s.IndexOf('|') + 1)).ToArray();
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
            Assert.True(Zafari.Until(delegate { return (int)Zafari.Ui(delegate { return Zafari.Get(objMain, "UnReadMails"); }) == 2; }, 30));
            Zafari.Handler(objMain, "imgButtonSMS_Click");
            Form objSMS = Zafari.WaitForm("FrmSMS", 20);
            Assert.Contains("Meeting at ten?", Messages("Inbox"));
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return Zafari.Get(objSMS, "blFormActivated"); }); }, 20));

            Row(objSMS, "dgFolder", 0);
            Assert.True(Zafari.Until(delegate { return Text(objSMS, "txtMessage") == "Meeting at ten?"; }, 10));
            Assert.Equal(1, (int)Zafari.Ui(delegate { return Zafari.Get(objMain, "UnReadMails"); }));
            Assert.Contains("<Read>1</Read>", Messages("Inbox"));
            Zafari.Handler(objSMS, "imgButtonDelete_Click");
            Assert.True(Zafari.Until(delegate { return !Messages("Inbox").Contains("Meeting") && Messages("DeletedItems").Contains("Meeting"); }, 10));
            Row(objSMS, "dgFolder", 0);
            Zafari.Handler(objSMS, "imgButtonDelete_Click");
            Assert.True(Zafari.Until(delegate { return !Messages("Inbox").Contains("See you") && Messages("DeletedItems").Contains("See you"); }, 10));

            Zafari.Handler(objSMS, "flexButtonDeleteItems_Click");
            Thread.Sleep(1000);
            Row(objSMS, "dgFolder", 0);
            Zafari.Handler(objSMS, "imgButtonDelete_Click");
            Assert.True(Zafari.Until(delegate { return !Messages("DeletedItems").Contains("Meeting"); }, 10));
            Assert.Contains("See you", Messages("DeletedItems"));
            Zafari.Handler(objSMS, "imgButtonForward_Click");
            Answer("", "No");
            Assert.Contains("See you", Messages("DeletedItems"));
            Zafari.Handler(objSMS, "imgButtonForward_Click");
            Answer("", "Yes");
            Assert.True(Zafari.Until(delegate { return !Messages("DeletedItems").Contains("See you"); }, 10));

            // SMS settings: the centre number typed in place of the SIM's, validity one week
            Zafari.Click(Zafari.Get(objMain, "menuCommandSMS"));
            Form objSettings = Zafari.WaitForm("FrmSMSSettings", 20);
            Assert.True(Zafari.Until(delegate { return Text(objSettings, "txtSMSCNo") == "+491710760000"; }, 10));
            Zafari.Ui(delegate
            {
                ((CheckBox)Zafari.Get(objSettings, "chkDefSMSC")).Checked = false;
                ((Control)Zafari.Get(objSettings, "txtSMSCNo")).Text = "+491700000001";
                ((ComboBox)Zafari.Get(objSettings, "flexComboBoxMsgValid")).SelectedIndex = 2;
            });
            Zafari.Handler(objSettings, "imgButtonOk_Click");
            Answer("", "Ok");
            Zafari.Click(Zafari.Get(objMain, "menuCommandSMS"));
            objSettings = Zafari.WaitForm("FrmSMSSettings", 20);
            Thread.Sleep(1000);
            Assert.Equal(2, (int)Zafari.Ui(delegate { return ((ComboBox)Zafari.Get(objSettings, "flexComboBoxMsgValid")).SelectedIndex; }));
            Zafari.Ui(delegate { ((CheckBox)Zafari.Get(objSettings, "chkDefSMSC")).Checked = true; });
            Assert.Equal("+491700000001", Text(objSettings, "txtSMSCNo"));
            Zafari.Handler(objSettings, "imgButtonCancel_Click");

            // Send SMS: Send stays off without a number; a typed number and a contact of the phone book
            Zafari.Handler(objSMS, "flexButtonSendSMS_Click");
            Form objSend = Zafari.WaitForm("FrmSendSMS", 20);
            string strLong = string.Concat(Enumerable.Repeat("abcdefghij", 20));
            SetText(objSend, "txtMessage", strLong);
            Assert.False((bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(objSend, "imgButtonSend")).Enabled; }));
            SetText(objSend, "txtPhoneNo", "0171234");
            Zafari.Ui(delegate
            {
                TreeView objTree = (TreeView)Zafari.Get(objSend, "tvwContacts");
                objTree.ExpandAll();
                objTree.SelectedNode = objTree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Anna");
                Zafari.Call(objSend, "tvwContacts_DoubleClick", objTree, EventArgs.Empty);
            });
            Assert.Equal("0171234;+491701234567", Text(objSend, "txtPhoneNo"));
            Zafari.Handler(objSend, "imgButtonSend_Click");
            Assert.True(Zafari.Until(delegate { return Messages("SentItems").Split(new[] { "<ShortMessage>" }, StringSplitOptions.None).Length == 5; }, 120), Messages("Outbox"));
        }
    }
}
