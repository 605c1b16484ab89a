/*
 * Tests that drive the usage-related screens from inside the program's own process. Each test
 * first prepares files in its private Zafari copy, such as preferences, log files, a certificate
 * folder or a locator table. It then runs a static job through Zafari.Job, which the started
 * program calls once its main window is visible. The job prints lines to the console, and the test
 * asserts on that output after the process has exited. The GPRS test also starts the web-services
 * process and writes its URL into the copy's AppData.xml, so the session Begin and End calls land
 * in a log file the test reads.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using WiFiDBUtil;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Behind the licence check (see Zafari): a GPRS session logged to the session-log service
    /// stand-in and shown in Usage Data, the Log Files and Diagnostics screens, the certificate list
    /// from the crypt32 stand-in's folder, and the Wi-Fi locator's search over a table written with
    /// BinaryDataTable.Save.
    /// </summary>
    public class UsageTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own temporary copy,
        /// which Dispose deletes.
        /// </summary>
        readonly Zafari m_objZafari = new Zafari();
        /// <summary>
        /// Only the GPRS test sets this, so it stays null in the other tests and Dispose checks for
        /// that.
        /// </summary>
        Process m_objStub;

        public void Dispose()
        {
            // The services process writes its log inside Dir, so it is killed before the directory
            // is deleted.
            if (m_objStub != null && !m_objStub.HasExited)
                m_objStub.Kill();
            m_objZafari.Dispose();
        }

        [Fact]
        public void GprsSessionIsLoggedWithTheOperatorAndTheViewMenuShowsUsageLogsAndDevices()
        {
            // the preferences as the Toolkit screen saves them: log files and session logs on
            File.WriteAllText(Path.Combine(m_objZafari.Root, "ToolkitPreferences.xml"),
                "<ToolkitPreferences><AutoUpdates /><EnableLog>true</EnableLog><LogFrequency>Daily</LogFrequency><EnableSessionLog>true</EnableSessionLog></ToolkitPreferences>");
            // An empty log file with a fixed name, so the Log Files list must show it next to
            // today's file (asserted further down).
            File.WriteAllText(Path.Combine(m_objZafari.Root, "Logs", "D1_2_2026.txt"), "");
            string strLog = Path.Combine(m_objZafari.Dir, "sessions.log");
            string strURL;
            // StartServices picks a free loopback port and reads the process's first output line,
            // so the service is answering when the URL comes back.
            m_objStub = Zafari.StartServices(m_objZafari.Dir, strLog, out strURL);
            // The program reads the session-log URL from AppData.xml, so the key must be written
            // before Job starts the program.
            m_objZafari.SetKey("KeySessionURL", strURL + "/zmSessionLogs/SessionLogs.asmx");

            string strOut = m_objZafari.Job("UsageTests.ViewJob");

            // The service writes one line per call. Exactly a Begin line followed by an End line
            // means one connect and one disconnect.
            string[] strarrLines = File.ReadAllLines(strLog);
            Assert.True(strarrLines.Length == 2 && strarrLines[0].StartsWith("Begin") && strarrLines[1].StartsWith("End"), string.Join("\n", strarrLines));
            // The Begin line carries the home network name taken from the modem state that the
            // Zafari constructor writes.
            Assert.Contains("<HomeNetwork>T-Mobile D</HomeNetwork>", strarrLines[0]);
            Assert.Contains("<SessionId>1</SessionId>", strarrLines[1]);
            // This is the GPRS tooltip printed by ViewJob. The pattern accepts any connected time
            // from zero to nine minutes.
            Assert.Matches("Last session\\s+Time connected: 00:0\\d:\\d\\d", strOut);
            // ViewJob moved CurrentMonth to start on the first of last month and run for one hour,
            // and the disconnect shifts it to PreviousMonth. AddDays(1 - Day) gives the first of
            // the month: on the 17th, AddDays(-16) lands on the 1st.
            Assert.Contains("PreviousMonth " + DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1).ToString("yyyy-MM-dd") + " 1.0", strOut);
            // The new current month starts on the first of this month and has no length yet.
            Assert.Contains("CurrentMonth " + DateTime.Today.AddDays(1 - DateTime.Today.Day).ToString("yyyy-MM-dd") + " 0.0", strOut);
            Assert.Contains("log: D1_2_2026", strOut);
            // Today's log name is D followed by the short date with slashes replaced by
            // underscores, so it follows the machine's culture.
            Assert.Contains("log: D" + DateTime.Now.ToShortDateString().Replace("/", "_"), strOut);
            // These values come from the imei line in modem.txt and the card line in wlan.txt,
            // read through the Diagnostics grid.
            Assert.Contains("GPRS IMEINo: 351234567890123", strOut);
            Assert.Contains("WLAN MACAddress: 00:0F:3D:12:34:56", strOut);
        }

        /// <summary>
        /// Connects through the GPRS button, disconnects through the Disconnect button (last month's
        /// totals move to the previous month), then opens View > Usage Data, Log Files and
        /// Diagnostics (GPRS and WLAN picked in its tree, Save cancelled).
        /// </summary>
        public static void ViewJob()
        {
            object objManager = Zafari.Get(Zafari.Context, "AppConManager");
            // The GPRS button is enabled only once device detection has finished.
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(Zafari.Main, "imgButtonGPRS")).Enabled; }); }, 60));
            // Click is queued with BeginInvoke and is not waited for, so the connection state is
            // polled instead.
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonGPRS"));
            Assert.True(Zafari.Until(delegate { return (bool)Zafari.Get(objManager, "IsNetworkConnected"); }, 40), "not connected");
            // the unactivated copy's "activation pending" note, which closes by itself after 2 s
            Zafari.WaitMessage(10);
            // Waiting for the note to close matters because the disconnect loop below presses Yes
            // on any open message box.
            Zafari.Until(delegate { return Zafari.MessageText() == null; }, 10);
            // the month's totals as they stand from last month: this disconnect moves them to the previous month
            DateTime dtLastMonth = DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1);
            // Ui waits for the UI thread. saveSessions(false) stores the changed month so the
            // disconnect works from it.
            Zafari.Ui(delegate
            {
                object objMonth = Zafari.Get(Zafari.Call(Zafari.Main, "getCurrentSessionData"), "CurrentMonth");
                Zafari.Set(objMonth, "BeganOn", dtLastMonth);
                Zafari.Set(objMonth, "EndOn", dtLastMonth.AddHours(1));
                Zafari.Call(Zafari.Main, "saveSessions", false);
            });
            // A confirmation box may appear after this click; the loop below answers it.
            Zafari.Click(Zafari.Get(Zafari.Main, "imgButtonConnect"));
            Assert.True(Zafari.Until(delegate
            {
                // Yes is pressed on each poll that finds a message box, until the connection is
                // down.
                if (Zafari.MessageText() != null) Zafari.Press("Yes");
                return !(bool)Zafari.Get(objManager, "IsNetworkConnected");
            }, 30), "not disconnected");
            // A fixed pause after the disconnect, before the month totals are read.
            System.Threading.Thread.Sleep(2000);
            Zafari.Ui(delegate
            {
                object objData = Zafari.Call(Zafari.Main, "getCurrentSessionData");
                foreach (string strMonth in new[] { "PreviousMonth", "CurrentMonth" })
                {
                    object objMonth = Zafari.Get(objData, strMonth);
                    // Prints the month name, its start date and its length in hours to one decimal
                    // place, for example "PreviousMonth … 1.0".
                    Console.WriteLine(strMonth + " " + ((DateTime)Zafari.Get(objMonth, "BeganOn")).ToString("yyyy-MM-dd") + " "
                        + ((DateTime)Zafari.Get(objMonth, "EndOn") - (DateTime)Zafari.Get(objMonth, "BeganOn")).TotalHours.ToString("0.0"));
                }
            });

            // Handler queues the menu handler with (sender, EventArgs.Empty), and WaitForm then
            // finds the form by its type name.
            Zafari.Handler(Zafari.Main, "menuCommandUsageData_Click");
            Form objForm = Zafari.WaitForm("FrmSessionsData", 20);
            Zafari.Ui(delegate
            {
                // Only the control tagged Gprs is read; its tooltip holds the last-session text.
                foreach (Control c in ((Control)Zafari.Get(objForm, "pnlInner")).Controls)
                    if (c.Tag != null && c.Tag.ToString() == "Gprs")
                        Console.WriteLine(((ToolTip)Zafari.Get(objForm, "toolTipSessions")).GetToolTip(c));
                // The form is closed on the UI thread before the next menu command opens another
                // one.
                objForm.Close();
            });

            Zafari.Handler(Zafari.Main, "menuCommandLogFiles_Click");
            objForm = Zafari.WaitForm("FrmLogFiles", 20);
            Zafari.Ui(delegate
            {
                // ItemText is read by reflection, so the item type's own member gives the printed
                // name.
                foreach (object objItem in ((ComboBox)Zafari.Get(objForm, "flexComboBoxDates")).Items)
                    Console.WriteLine("log: " + Zafari.Get(objItem, "ItemText"));
                objForm.Close();
            });

            Zafari.Handler(Zafari.Main, "menuCommandDiagnostics_Click");
            objForm = Zafari.WaitForm("FrmDiagnostics", 20);
            // For each bearer, its tree node is selected, then the loop waits until the grid
            // caption names it, so m_dtSource holds that bearer's rows before printing.
            foreach (string strBearer in new[] { "GPRS", "WLAN" })
            {
                Zafari.Ui(delegate
                {
                    TreeView tvw = (TreeView)Zafari.Get(objForm, "tvwBearers");
                    // The bearer nodes are the children of the first root node.
                    foreach (TreeNode objNode in tvw.Nodes[0].Nodes)
                        if (objNode.Text == strBearer) tvw.SelectedNode = objNode;
                });
                Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((DataGrid)Zafari.Get(objForm, "dgBearer")).CaptionText == strBearer; }); }, 20);
                Zafari.Ui(delegate
                {
                    // Columns 2 and 4 are printed as name and value, for example "GPRS IMEINo:
                    // 351234567890123".
                    foreach (DataRow objRow in ((DataTable)Zafari.Get(objForm, "m_dtSource")).Rows)
                        Console.WriteLine(strBearer + " " + objRow[2] + ": " + objRow[4]);
                });
            }
            // Save, then Cancel in its file dialog, leaves a file of the offered name as it was
            string strSaved = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "WLAN_Diagnostics.xml");
            // The Desktop folder under HOME in Dir/home may not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(strSaved));
            // A file with known content at the offered name; the test checks that Cancel leaves it
            // in place.
            File.WriteAllText(strSaved, "kept");
            // Save opens a modal dialog, so the handler is queued with Handler rather than called
            // through Ui, which would block.
            Zafari.Handler(objForm, "imgButtonSave_Click");
            Assert.NotNull(Zafari.WaitForm("DialogForm", 20));
            Zafari.Press("Cancel");
            // With zero seconds, WaitForm checks only once per call, so Until polls until the
            // dialog has gone.
            Assert.True(Zafari.Until(delegate { return Zafari.WaitForm("DialogForm", 0) == null; }, 10));
            Assert.True(File.Exists(strSaved), "the offered file was deleted");
        }

        [Fact]
        public void TheCertificateListShowsTheCertificatesOfTheStandInFolder()
        {
            // HOME is Dir/home: the stand-in reads the ROOT store from ~/.zwin32/certs/ROOT
            string strStore = Path.Combine(m_objZafari.Dir, "home", ".zwin32", "certs", "ROOT");
            // The certificate folder sits under HOME, which Run sets to Dir/home.
            Directory.CreateDirectory(strStore);
            File.WriteAllText(Path.Combine(strStore, "leaf.pem"), "-----BEGIN CERTIFICATE-----\n"
                + "MIIBQTCB6QIBBzAKBggqhkjOPQQDAjAzMRgwFgYDVQQKDA9aYWZhcmkgVGVzdCBP\ncmcxFzAVBgNVBAMMDlphZmFyaSBUZXN0IENBMB4XDTI2MTIxODA4MTMxN1oXDTM2\n"
                + "MTIxNTA4MTMxN1owKDETMBEGA1UECwwKRmllbGQgVW5pdDERMA8GA1UECgwITGVh\nZiBPcmcwWTATBgcqhkjOPQIBBggqhkjOPQMBBwNCAARlb5o9CX8exUwIu+hgftlc\n"
                + "mzuCeZd8/PumC7okENU4ePAhDSgX4miSvQwVl9IYWEO4pZAruwQ+m+jwbby8iSYt\nMAoGCCqGSM49BAMCA0cAMEQCID8L/lT/qov3qtrrrOrpr27iNUGytwhXTA4BLmTI\n"
                + "LvEEAiA8CmV/2gespNsvjzA+6da7irSebbWD0qbThH+PIFPLkA==\n-----END CERTIFICATE-----\n");

            string strOut = m_objZafari.Job("UsageTests.CertificatesJob");

            // The issuer combo lists the issuer of the certificate in the folder.
            Assert.Contains("issuer: Zafari Test CA", strOut);
            // The row holds the subject's unit, the issuer and the expiry date in the machine's
            // short date format.
            Assert.Contains("certificate: Field Unit | Zafari Test CA | " + new DateTime(2036, 12, 15).ToShortDateString(), strOut);
        }

        /// <summary>
        /// The WLAN profile's TLS dialog (which its More button opens): its issuer list, then its
        /// Select button's certificate list.
        /// </summary>
        public static void CertificatesJob()
        {
            // ShowDialog blocks until the dialog closes, so it is queued on the UI thread. Passing
            // true to Activator allows a non-public constructor.
            Zafari.Main.BeginInvoke((Action)delegate
            {
                ((Form)Activator.CreateInstance(Zafari.Context.Assembly.GetType("GallaRia.DotNet.Safari.GUI.FrmWLANTLS"), true)).ShowDialog(Zafari.Main);
            });
            Form objForm = Zafari.WaitForm("FrmWLANTLS", 20);
            Zafari.Ui(delegate
            {
                foreach (object objItem in ((ComboBox)Zafari.Get(objForm, "flexComboBoxCertIssuer")).Items)
                    Console.WriteLine("issuer: " + Zafari.Get(objItem, "ItemText"));
            });
            // The Select button opens FrmDigCerts, which fills its table after it appears.
            Zafari.Click(Zafari.Get(objForm, "imgButtonSel"));
            objForm = Zafari.WaitForm("FrmDigCerts", 20);
            // If no row ever appears, Until gives false, nothing is printed and the test's
            // assertions fail.
            Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((DataTable)Zafari.Get(objForm, "m_dtSource")).Rows.Count > 0; }); }, 10);
            Zafari.Ui(delegate
            {
                foreach (DataRow objRow in ((DataTable)Zafari.Get(objForm, "m_dtSource")).Rows)
                    Console.WriteLine("certificate: " + objRow[0] + " | " + objRow[1] + " | " + objRow[2]);
            });
        }

        [Fact]
        public void TheLocatorFindsTheRowsOfItsTableByCountryAndCityAndAllWithNothingSelected()
        {
            // as the update service would serve it: written with the program's key
            BinaryDataTable.initSecurity("<SECURITY_IV_16>", "<SECURITY_SALT>", "<SECURITY_APP_ID>");
            BinaryDataTable objTable = new BinaryDataTable();
            // Thirteen string columns whose names are the ones LocatorJob and the locator read,
            // such as strLocation.
            foreach (string strColumn in "strProvider strLocation LocType strAddress1 strAddress2 strCity strState strPostalCode strCountry strCountryName strEmail strPhone strCoverage".Split(' '))
                objTable.Columns.Add(strColumn, typeof(string));
            // Five rows in all: three in Germany (two in Berlin, one in Munich) and two in France.
            objTable.Rows.Add("T-Mobile", "Cafe Alpha", "Cafe", "Hauptstr 1", "", "Berlin", "BE", "10115", "DE", "Germany", "", "", "");
            objTable.Rows.Add("Vodafone", "Hotel Beta", "Hotel", "Ring 2", "", "Berlin", "BE", "10117", "DE", "Germany", "", "", "");
            objTable.Rows.Add("T-Mobile", "Airport Gamma", "Airport", "Flughafen", "", "Munich", "BY", "85356", "DE", "Germany", "", "", "");
            objTable.Rows.Add("Orange", "Station Delta", "Station", "Gare 4", "", "Paris", "", "75010", "FR", "France", "", "", "");
            objTable.Rows.Add("Orange", "Cafe Epsilon", "Cafe", "Rue 5", "", "Lyon", "", "69001", "FR", "France", "", "", "");
            // The table is saved into the copy's WiFiLocator folder, where the program loads it.
            BinaryDataTable.Save(objTable, Path.Combine(m_objZafari.Root, "WiFiLocator", "ZM.WDB"), true);

            string strOut = m_objZafari.Job("UsageTests.LocatorJob");

            // Germany with Berlin selected gives the two Berlin rows.
            Assert.Contains("found: Cafe Alpha, Hotel Beta", strOut);
            // With nothing selected, all five rows come back; the expected order is alphabetical
            // by location, not the order in which the rows were added.
            Assert.Contains("found: Airport Gamma, Cafe Alpha, Cafe Epsilon, Hotel Beta, Station Delta", strOut);
        }

        /// <summary>
        /// Profile Manager > WLAN Locator: Germany and Berlin, Search; then New Search with nothing
        /// selected, Search.
        /// </summary>
        public static void LocatorJob()
        {
            Zafari.Handler(Zafari.Main, "menuCommandWLANLocator_Click");
            // Two passes: the first selects Germany and Berlin, and null stands for a search with
            // nothing selected.
            foreach (string strCountry in new[] { "Germany", null })
            {
                Form objForm = Zafari.WaitForm("FrmWiFiSearch", 20);
                // The Search button is enabled only after the form has loaded its lists.
                Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((Control)Zafari.Get(objForm, "imgButtonSearch")).Enabled; }); }, 20), "search stays disabled");
                // On the null pass, no combo is touched.
                foreach (string strCombo in strCountry == null ? new string[0] : new[] { "flexComboBoxCountry", "flexComboBoxCity" })
                    Zafari.Ui(delegate
                    {
                        ComboBox objCombo = (ComboBox)Zafari.Get(objForm, strCombo);
                        // The city combo gets Berlin and the country combo gets strCountry.
                        foreach (object objItem in objCombo.Items)
                            if ((string)Zafari.Get(objItem, "ItemText") == (strCombo == "flexComboBoxCity" ? "Berlin" : strCountry))
                                objCombo.SelectedItem = objItem;
                    });
                Zafari.Click(Zafari.Get(objForm, "imgButtonSearch"));
                objForm = Zafari.WaitForm("FrmWiFiSearchRes", 20);
                // The results form is ready once the grid's DataSource is a DataView.
                Assert.True(Zafari.Until(delegate { return (bool)Zafari.Ui(delegate { return ((DataGrid)Zafari.Get(objForm, "dgResults")).DataSource is DataView; }); }, 20), "no results");
                Zafari.Ui(delegate
                {
                    ArrayList arlFound = new ArrayList();
                    foreach (DataRowView objRow in (DataView)((DataGrid)Zafari.Get(objForm, "dgResults")).DataSource)
                        arlFound.Add(objRow["strLocation"]);
                    Console.WriteLine("found: " + string.Join(", ", (string[])arlFound.ToArray(typeof(string))));
                });
                // New Search returns to FrmWiFiSearch, which the next pass's WaitForm finds. After
                // the last pass the job returns and the starter ends the process.
                Zafari.Click(Zafari.Get(objForm, "lblNewSearch"));
            }
        }
    }
}
