/*
 * Shared static helpers for the client's forms. They localise property lists, write a DataTable to
 * a comma-separated file, find detected devices and their wrappers through
 * GUIContext.AppConManager, launch external programs and mail, name and list log files, and apply
 * the active skin to forms, buttons, combos and menus. Most methods read GUIContext state such as
 * ActiveLang, ActiveSkin, AppConManager and ZafariEdition, so that state must be set up first, and
 * the device lookups need the manager built by the detection thread. openEmail builds a mailto
 * link or reads a configured mail command, then hands it to openApp, which splits it into program
 * and arguments and starts it through the shell. Failures are mostly logged through AppBugsHandler
 * rather than thrown.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
    /// <summary>
    /// This class contains all the functions commonly used in the application.
    /// </summary>
    public class GUIFuncLib
    {
        #region Constants

        /// <summary>
        /// This constant represents the standard button height used throughout the application.
        /// </summary>
        public const int INT_STD_BUTTON_HEIGHT = 24;

        #endregion

        #region Static Variables

        /// <summary>
        /// This object provides the email client to open in case of mail= in query string
        /// </summary>
        public static System.Diagnostics.Process m_procEmail;

        #endregion

        #region Funtions

        /// <summary> Gets the localised display property of each list item.
        /// </summary>
        /// <param name="dtProps"></param>
        public static void GetDisplayProperties(DataTable dtProps)
        {
            // Each row's Display cell is overwritten with the active language's string for its
            // Property cell, so the table must already have both columns. An empty table is left
            // unchanged.
            for (int i = 0; i < dtProps.Rows.Count; i++)
                dtProps.Rows[i]["Display"] = GUIContext.ActiveLang.getString(dtProps.Rows[i]["Property"].ToString());
        }

        /// <summary> Converts the datatable to CSV file
        /// </summary>
        /// <param name="objDT"></param>
        /// <param name="strPath"></param>
        public static void DataTableToCSV(DataTable objDT, string strPath)
        {
            // Any failure while writing, such as a bad path or a locked file, is logged and
            // swallowed, so the caller gets no signal that the file was not written.
            try
            {
                // A null table writes nothing and creates no file.
                if (objDT != null)
                {
                    // The writer creates the file at strPath, or overwrites the file already
                    // there.
                    StreamWriter sw = new StreamWriter(strPath);

                    // The header row holds the upper-cased column names joined by commas, with no
                    // comma after the last. For columns Name and Count the header is NAME,COUNT.
                    for (int i = 0; i < objDT.Columns.Count; i++)
                    {
                        sw.Write(objDT.Columns[i].ColumnName.ToUpper());
                        if ((i + 1) < objDT.Columns.Count)
                            sw.Write(",");
                    }

                    // Environment.NewLine ends the header and, below, each data row, so the file
                    // has the header line plus one line per row.
                    sw.Write(Environment.NewLine);

                    foreach (DataRow dr in objDT.Rows)
                    {
                        for (int i = 0; i < objDT.Columns.Count; i++)
                        {
                            // Each cell is written in its text form, so a row holding "a" and 3
                            // becomes a,3. DBNull cells come out empty.
                            string strCell = dr[i].ToString();
                            if (strCell.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                                strCell = "\"" + strCell.Replace("\"", "\"\"") + "\"";
                            sw.Write(strCell);
                            if ((i + 1) < objDT.Columns.Count)
                                sw.Write(",");
                        }
                        sw.Write(Environment.NewLine);
                    }
                    // Closing flushes the buffered text to disk; until then the file may be
                    // incomplete.
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        /// <summary> Check whether PDU option will be applicable oonly for SE JP5 & W800
        /// </summary>
        public static bool IsPDUApplicable()
        {
            // Stays false unless every check below passes.
            bool blnPDU = false;

            // Finds the wrapper for the GPRS bearer. getDevWrapper returns null when there is
            // none.
            Device objDev = GUIFuncLib.getDevWrapper("GPRS");
            if (objDev != null)
            {
                // An index of -1 means no detected device is selected, so there is nothing to
                // index into.
                if (objDev.SelectedHDevIndex != -1)
                {
                    // This is a substring match, so any manufacturer name that contains Sony
                    // Ericsson counts.
                    if (objDev.DetectedDevices[objDev.SelectedHDevIndex].Manufacturer.IndexOf("Sony Ericsson") >= 0)
                        blnPDU = true;
                }
            }
            return blnPDU;
        }

        /// <summary> Returns the string containing the version of the application formatted to the 
        /// required edition.
        /// </summary>
        /// <returns></returns>
        public static string getZMVersion()
        {
            // Starts from the full four-part assembly version, such as A.B.C.D, which then gets
            // the localised edition name as a prefix.
            string strVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // The edition decides the prefix. OEM LightSpeed is the only branch that discards the
            // assembly version and appends a fixed 1.0. Any edition not listed falls back to the
            // plain product name.
            if (GUIContext.ZafariEdition == ZMEdition.Standard)
                strVersion = GUIContext.ActiveLang.getString(Language.Common.ZafariMobileStandard) + " " + strVersion;
            else if (GUIContext.ZafariEdition == ZMEdition.StandardForCloud)
                strVersion = GUIContext.ActiveLang.getString(Language.Common.ZafariMobileCloud) + " " + strVersion;
            else if (GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
                strVersion = GUIContext.ActiveLang.getString(Language.Common.ZafariMobileCallabex) + " " + strVersion;
            else if (GUIContext.ZafariEdition == ZMEdition.Professional)
                strVersion = GUIContext.ActiveLang.getString(Language.Common.ZafariMobileProfessional) + " " + strVersion;
            else if (GUIContext.ZafariEdition == ZMEdition.OEM &&
                GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
                strVersion = GUIContext.ActiveLang.getString(Language.Common.ZafariMobileLightspeed) + " 1.0";
            else
                strVersion = GUIContext.ActiveLang.getString(Language.Common.Zafari) + " " + strVersion;

            return strVersion;
        }

        /// <summary>
        /// This function swaps the given listitems - used in preferred networks for moving up and down
        /// </summary>
        /// <param name="chklstSource">The list whose items will be swapped</param>
        /// <param name="intIndex1">Index of the first item to be swapped.</param>
        /// <param name="intIndex2">Index of the second item to be swapped</param>
        public static void swapCheckedListItems(CheckedListBox chklstSource, int intIndex1, int intIndex2)
        {
            // Swaps two items of a CheckedListBox and carries each item's check state with it.
            // Both indexes must be valid, or the list throws.
            object objTemp;

            //Save the check state of the items.
            CheckState objState1 = chklstSource.GetItemCheckState(intIndex1);
            // Both states are read before either item is replaced, so the second read is not
            // affected by the first swap step.
            CheckState objState2 = chklstSource.GetItemCheckState(intIndex2);

            //swap the two items
            objTemp = chklstSource.Items[intIndex2];
            chklstSource.Items[intIndex2] = chklstSource.Items[intIndex1];
            // Each state is reapplied right after its item lands at the new index, so every item
            // keeps its own check mark.
            chklstSource.SetItemCheckState(intIndex2, objState1);
            chklstSource.Items[intIndex1] = objTemp;
            chklstSource.SetItemCheckState(intIndex1, objState2);
        }

        /// <summary> This function returns the device of the required bearer type.
        /// </summary>
        /// <param name="strBearer"></param>
        /// <returns></returns>
        public static HardwareDevice getDetectedDev(string strBearer)
        {
            int intDev;
            // Searches the manager's detected devices in order and stops at the first whose Bearer
            // equals strBearer exactly, with case counting. The device list must not be null.
            ArrayList arrDevs = GUIContext.AppConManager.Devices;
            // Stays null when the device list is empty.
            HardwareDevice objHD = null;

            for (intDev = 0; intDev < arrDevs.Count; intDev++)
            {
                objHD = (HardwareDevice)arrDevs[intDev];
                if (objHD.Bearer == strBearer)
                    break;
                objHD = null;
            }

            return objHD;
        }

        /// <summary> This function returns the device wrapper of a given bearer type.
        /// </summary>
        /// <param name="strBearer"></param>
        /// <returns></returns>
        public static Device getDevWrapper(string strBearer)
        {
            // Returned as null when there are no wrappers, when none matches, or when the lookup
            // throws.
            Device objDev = null;
            try
            {
                if (GUIContext.AppConManager.DeviceWrappers != null)
                {
                    // Wrappers are read by key from DeviceWrappers. If two wrappers share a
                    // bearer, the first key in enumeration order wins.
                    foreach (object objKey in GUIContext.AppConManager.DeviceWrappers.Keys)
                    {
                        objDev = (Device)GUIContext.AppConManager.DeviceWrappers[objKey];
                        if (objDev.Bearer == strBearer)
                            break;
                        // Cleared after each mismatch, so a search that finds nothing ends with
                        // null instead of the last wrapper visited.
                        objDev = null;
                    }
                }
                else
                    GUIContext.AppBugsHandler.Log("GUIFuncLib getDevWrapper", "No wrappers available.");
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the caller only sees a null wrapper.
                GUIContext.AppBugsHandler.Log(ex, false);
            }

            return objDev;
        }

        /// <summary>
        /// Returns the first wrapper whose isDetectedDevice reports objDevice as one of its
        /// devices. Unlike the bearer overload, it neither checks for a null wrapper collection nor
        /// catches errors.
        /// </summary>
        public static Device getDevWrapper(HardwareDevice objDevice)
        {
            Device objDev = null;

            foreach (object objKey in GUIContext.AppConManager.DeviceWrappers.Keys)
            {
                objDev = (Device)GUIContext.AppConManager.DeviceWrappers[objKey];
                if (objDev.isDetectedDevice(objDevice))
                    break;
                objDev = null;
            }

            return objDev;
        }

        /// <summary>
        /// The running processes whose names can still be read; one that exits while the list is
        /// taken is passed over.
        /// </summary>
        private static Process[] getProcesses()
        {
            return Array.FindAll(Process.GetProcesses(), delegate(Process objProc)
            {
                try { return objProc.ProcessName != null; }
                catch (InvalidOperationException) { return false; }
            });
        }

        /// <summary>
        /// Starts an external program from a command string and returns 1 on success, or 0 after
        /// showing an error message. For Email, a mail client that is already running, found by
        /// process name, is brought forward instead of a new one being started. Every failure ends
        /// in the outer catch, including the empty-path and invalid-path ApplicationExceptions
        /// thrown inside.
        /// </summary>
        public static int openApp(string strPath, ExternalApplications enmExtApp)
        {
            try
            {
                Process objProc;
                Process[] objProcesses;
                string strFileName, strArgs;
                strFileName = strArgs = "";
                // An empty path throws the localised EmptyAppPath message. The outer catch shows
                // that text for Email and replaces it with InvalidAppPath for other kinds.
                if (strPath == string.Empty)
                    throw new ApplicationException(GUIContext.ActiveLang.getString(Language.Common.EmptyAppPath));
                // A mailto link goes whole to the shell. Any other string is split into a program
                // part and an argument part.
                if (strPath.StartsWith("mailto:") == false)
                {
                    // The split first looks for the last backslash, then for a space after it.
                    int intIndex = strPath.LastIndexOf(@"\");
                    if (intIndex > 0)
                    {
                        int intIdx = strPath.Substring(intIndex).IndexOf(" ");
                        if (intIdx > 0)
                        {
                            strFileName = strPath.Substring(0, intIndex + intIdx);
                            strArgs = strPath.Substring(intIndex + intIdx);
                        }
                        else
                        {
                            strFileName = strPath;
                            strArgs = "";
                        }
                    }
                    else
                    {
                        // Without a backslash, the split is at the last space. For example,
                        // notepad readme.txt gives the file name notepad and, after trimming, the
                        // arguments readme.txt. A string with no space is used whole as the file
                        // name.
                        int intIdx = strPath.LastIndexOf(" ");
                        if (intIdx > -1)
                            if (strPath.Substring(intIdx).Length > 0)
                            {
                                strFileName = strPath.Substring(0, strPath.LastIndexOf(" "));
                                strArgs = strPath.Substring(intIdx);
                            }
                            else
                            {
                                strFileName = strPath;
                                strArgs = "";
                            }
                        else
                        {
                            strFileName = strPath;
                            strArgs = "";
                        }
                    }
                }
                else
                {
                    strFileName = strPath;
                    strArgs = "";
                }

                // The process list is taken once, and it is scanned only for Email requests.
                objProcesses = getProcesses();
                int intPos = 0;
                // A case-insensitive substring search of process names for MSIMN or OUTLOOK.
                // intPos ends equal to the array length when no mail client is running.
                if (enmExtApp == ExternalApplications.Email)
                {
                    for (intPos = 0; intPos < objProcesses.Length; intPos++)
                        if (objProcesses[intPos].ProcessName.ToUpper().IndexOf("MSIMN") >= 0 ||
                            objProcesses[intPos].ProcessName.ToUpper().IndexOf("OUTLOOK") >= 0)
                            break;
                }

                if (enmExtApp == ExternalApplications.Email)
                {
                    if (intPos < objProcesses.Length)
                    {
                        // A zero handle means the process has no main window to raise, so a new
                        // instance is started instead.
                        if (objProcesses[intPos].MainWindowHandle.ToInt32() > 0)
                            WIN32_API.SetForegroundWindow(objProcesses[intPos].MainWindowHandle);
                        else
                        {
                            // With shell execution, the file name can be a document or a mailto
                            // link, not only an executable.
                            try
                            {
                                objProc = new Process();
                                objProc.StartInfo.FileName = strFileName.Trim();
                                objProc.StartInfo.Arguments = strArgs.Trim();
                                objProc.StartInfo.UseShellExecute = true;
                                objProc.StartInfo.RedirectStandardOutput = false;
                                objProc.Start();
                            }
                            catch (Exception)
                            {
                                // Any start failure is rethrown as the localised InvalidAppPath
                                // message, so the outer catch shows that text rather than the
                                // system's.
                                throw new ApplicationException(GUIContext.ActiveLang.getString(Language.Common.InvalidAppPath));
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            objProc = new Process();
                            objProc.StartInfo.FileName = strFileName.Trim();
                            objProc.StartInfo.Arguments = strArgs.Trim();
                            objProc.StartInfo.UseShellExecute = true;
                            objProc.StartInfo.RedirectStandardOutput = false;
                            objProc.Start();
                        }
                        catch (Exception)
                        {
                            throw new ApplicationException(GUIContext.ActiveLang.getString(Language.Common.InvalidAppPath));
                        }
                    }
                }
                else
                {
                    // Kinds other than Email are started directly, and their exceptions go
                    // straight to the outer catch.
                    objProc = new Process();
                    objProc.StartInfo.FileName = strFileName.Trim();
                    objProc.StartInfo.Arguments = strArgs.Trim();
                    objProc.StartInfo.UseShellExecute = true;
                    objProc.StartInfo.RedirectStandardOutput = false;
                    objProc.Start();
                }

            }

            catch (Exception ex)
            {
                // The message depends on the kind. VPN shows a fixed information text, and Email
                // shows the caught exception's message. Every other kind shows InvalidAppPath, and
                // only that case is logged.
                switch (enmExtApp)
                {
                    case ExternalApplications.VPN:
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.VPNError),
                            GUIFuncLib.getZMVersion(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case ExternalApplications.Email:
                        DisplayMessage.Show(ex.Message,
                        GUIFuncLib.getZMVersion(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.InvalidAppPath),
                                    GUIFuncLib.getZMVersion(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GUIContext.AppBugsHandler.Log(ex, false);
                        break;
                }

                // A return of 0 tells the caller that the program was neither started nor raised.
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Opens mail in one of two ways. When no KeyStdAppEmail command is configured, it builds a
        /// mailto link from the parts. Otherwise it uses the configured command unchanged and
        /// ignores the parts. Either way, if a mail client is already running, found by process
        /// name, it is only brought forward, and the link or command is not used.
        /// </summary>
        public static void openEmail(string strTo, string strCC, string strBCC, string strSubject, string strBody, string strAttachmentPath)
        {
            StringBuilder sbPath;
            string strMailLink = AppData.readKey("KeyStdAppEmail");
            // Treats both an empty value and a missing key as not configured.
            if (strMailLink == string.Empty || strMailLink == null)
            {
                sbPath = new StringBuilder();
                sbPath.Append("mailto:" + strTo);

                // The first part present is joined with ? and later ones with &. For example, To
                // x, CC y and Subject z give mailto:x?cc=y&subject=z.
                string strSeparator = "?";
                // A part is skipped only when it equals the empty string.
                if (strCC != string.Empty)
                {
                    sbPath.Append(strSeparator + "cc=" + strCC);
                    strSeparator = "&";
                }
                if (strBCC != string.Empty)
                {
                    sbPath.Append(strSeparator + "bcc=" + strBCC);
                    strSeparator = "&";
                }
                // The subject and body are escaped, so that a space, &, ? or line break in them
                // stays in the text.
                if (strSubject != string.Empty)
                {
                    sbPath.Append(strSeparator + "subject=" + Uri.EscapeDataString(strSubject));
                    strSeparator = "&";
                }
                if (strBody != string.Empty)
                {
                    sbPath.Append(strSeparator + "body=" + Uri.EscapeDataString(strBody));
                    strSeparator = "&";
                }
                if (strAttachmentPath != string.Empty)
                    sbPath.Append(strSeparator + "attachment=" + strAttachmentPath);

                // The same MSIMN/OUTLOOK scan as in openApp. If intPos reaches the array length,
                // no mail client is running.
                Process[] objProcesses = getProcesses();
                int intPos = 0;
                intPos = 0;
                for (intPos = 0; intPos < objProcesses.Length; intPos++)
                    if (objProcesses[intPos].ProcessName.ToUpper().IndexOf("MSIMN") >= 0 ||
                        objProcesses[intPos].ProcessName.ToUpper().IndexOf("OUTLOOK") >= 0)
                        break;

                if (intPos < objProcesses.Length)
                    WIN32_API.SetForegroundWindow(objProcesses[intPos].MainWindowHandle);
                else
                    openApp(sbPath.ToString(), ExternalApplications.Email);
            }
            else
            {
                // The configured command follows the same path: it either raises a running client
                // or goes to openApp, which splits it into program and arguments.
                Process[] objProcesses = getProcesses();
                int intPos = 0;
                intPos = 0;
                for (intPos = 0; intPos < objProcesses.Length; intPos++)
                    if (objProcesses[intPos].ProcessName.ToUpper().IndexOf("MSIMN") >= 0 ||
                        objProcesses[intPos].ProcessName.ToUpper().IndexOf("OUTLOOK") >= 0)
                        break;

                if (intPos < objProcesses.Length)
                    WIN32_API.SetForegroundWindow(objProcesses[intPos].MainWindowHandle);
                else
                    openApp(strMailLink, ExternalApplications.Email);
            }
        }

        /// <summary> Generates and returns the log file name based on the frequency of occurance of
        /// the generation of the log file and a given date.
        /// </summary>
        /// <param name="objFrequency"></param>
        /// <param name="dtObj"></param>
        /// <returns></returns>
        public static string getLogFileName(PrefFrequency objFrequency, DateTime dtObj)
        {
            // Returns the empty string for any frequency other than Daily, Weekly or Monthly.
            string strLogFile = "";
            if (objFrequency == PrefFrequency.Daily)
            {
                // The short date follows the current culture, so the name changes with the
                // regional settings. Only / separators are replaced; any other separator stays in
                // the name.
                strLogFile = dtObj.ToShortDateString();
                // The D prefix marks a daily log. getLogFiles relies on these prefixes to list
                // files by frequency.
                strLogFile = "D" + strLogFile.Replace("/", "_") + ".txt";
            }
            else if (objFrequency == PrefFrequency.Weekly)
            {
                GregorianCalendar cal = new GregorianCalendar(GregorianCalendarTypes.USEnglish);
                // FirstDay is combined with the weekday of the year's first day as the week start.
                // As a result, week 1 is always days 1 to 7 of the year, week 2 is days 8 to 14,
                // and so on. Day 8 of any year gives W2_ followed by the year.
                int intVal = cal.GetWeekOfYear(dtObj, CalendarWeekRule.FirstDay, new DateTime(dtObj.Year, 01, 01).DayOfWeek);
                strLogFile = intVal + @"/" + dtObj.Year;
                strLogFile = "W" + strLogFile.Replace("/", "_") + ".txt";
            }
            else if (objFrequency == PrefFrequency.Monthly)
            {
                // The month is not zero-padded, so month 3 of year Y gives M3_Y.txt.
                strLogFile = dtObj.Month + @"/" + dtObj.Year;
                strLogFile = "M" + strLogFile.Replace("/", "_") + ".txt";
            }

            return strLogFile;
        }

        /// <summary>Returns a string list of the log files in the given directory
        /// based on the frequency of generation.
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="objFrequency"></param>
        /// <returns></returns>
        public static string[] getLogFiles(string strPath, PrefFrequency objFrequency)
        {
            // Stays null for any frequency that has no prefix.
            string[] strLogFiles = null;

            // The pattern matches every .txt file in strPath that starts with the prefix letter,
            // not only names built by getLogFileName. A missing directory makes Directory.GetFiles
            // throw.
            if (objFrequency == PrefFrequency.Daily)
                strLogFiles = Directory.GetFiles(strPath, "D*.txt");
            else if (objFrequency == PrefFrequency.Weekly)
                strLogFiles = Directory.GetFiles(strPath, "W*.txt");
            else if (objFrequency == PrefFrequency.Monthly)
                strLogFiles = Directory.GetFiles(strPath, "M*.txt");

            return strLogFiles;
        }

        /// <summary>Initialises the RoundForm images
        /// </summary>
        /// <param name="frmObj"></param>
        /// <param name="blnIsDialog"></param>
        public static void initFormImages(RoundForm frmObj, bool blnIsDialog)
        {
            // Applies the active skin's caption font, title bar, button images, border and
            // sub-form background to a skinned form. The form stays off the taskbar and is centred
            // on its parent.
            frmObj.ShowInTaskbar = false;
            frmObj.CaptionFont = GUIContext.ActiveSkin.FONTS_CAPTION;
            frmObj.ImageTitleBar = GUIContext.ActiveSkin.IMAGES_BACK_TITLEBAR;
            frmObj.ImageMinimizeButtonOff = GUIContext.ActiveSkin.IMAGES_MINIMIZED_OFF;
            frmObj.ImageMinimizeButtonOn = GUIContext.ActiveSkin.IMAGES_MINIMIZED_ON;
            frmObj.ImageMaximizeButtonOff = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF1;
            frmObj.ImageMaximizeButtonOn = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON1;
            frmObj.ImageMaximizeButtonOffMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF2;
            frmObj.ImageMaximizeButtonOnMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON2;
            frmObj.ImageCloseButtonOff = GUIContext.ActiveSkin.IMAGES_CLOSEOFF;
            frmObj.ImageCloseButtonOn = GUIContext.ActiveSkin.IMAGES_CLOSEON;
            frmObj.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_FORM;
            frmObj.BackColor = GUIContext.ActiveSkin.COLORS_BACK_SUBFORM;
            frmObj.Icon = GUIContext.ActiveSkin.IMAGES_ICON;
            frmObj.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>Initialises the Dialog images
        /// </summary>
        /// <param name="frmObj"></param>
        /// <param name="blnIsDialog"></param>
        public static void initDialogImages(RoundForm frmObj, bool blnIsDialog)
        {
            frmObj.ShowInTaskbar = false;
            frmObj.CaptionFont = GUIContext.ActiveSkin.FONTS_CAPTION;
            frmObj.ImageTitleBar = GUIContext.ActiveSkin.IMAGES_BACK_TITLEBAR;
            frmObj.ImageMinimizeButtonOff = GUIContext.ActiveSkin.IMAGES_MINIMIZED_OFF;
            frmObj.ImageMinimizeButtonOn = GUIContext.ActiveSkin.IMAGES_MINIMIZED_ON;
            frmObj.ImageMaximizeButtonOff = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF1;
            frmObj.ImageMaximizeButtonOn = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON1;
            frmObj.ImageMaximizeButtonOffMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF2;
            frmObj.ImageMaximizeButtonOnMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON2;
            frmObj.ImageCloseButtonOff = GUIContext.ActiveSkin.IMAGES_CLOSEOFF;
            frmObj.ImageCloseButtonOn = GUIContext.ActiveSkin.IMAGES_CLOSEON;
            frmObj.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_FORM;
            // Differs from initFormImages only in this white background and the bottom image
            // below.
            frmObj.BackColor = System.Drawing.Color.White;
            frmObj.Icon = GUIContext.ActiveSkin.IMAGES_ICON;
            frmObj.BottomImage = GUIContext.ActiveSkin.IMAGES_FORM_BOTTOM;
            frmObj.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The standard skinned button: only the off and on images are replaced, and the designed
        /// size and font are kept.
        /// </summary>
        public static void initImgButton(ImgButton objButton)
        {
            objButton.ImageOff = GUIContext.ActiveSkin.IMAGES_BUTTONOFF;
            objButton.ImageOn = GUIContext.ActiveSkin.IMAGES_BUTTONON;
        }

        /// <summary>
        /// The second button style also forces the shared standard height and the skin's control
        /// font.
        /// </summary>
        public static void initImgButton2(ImgButton objButton)
        {
            objButton.Height = GUIFuncLib.INT_STD_BUTTON_HEIGHT;
            objButton.ImageOff = GUIContext.ActiveSkin.IMAGES_BUTTON_OFF2;
            objButton.ImageOn = GUIContext.ActiveSkin.IMAGES_BUTTON_ON2;
            objButton.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
        }

        public static void initCombo(FlexComboBox flCombo)
        {
            // The drop-down background colours are fixed; the remaining colours and the font come
            // from the active skin.
            flCombo.BackGroundColorDropDown = Color.Silver;
            flCombo.BackGroundColorDropDownTwo = Color.White;
            flCombo.Font = GUIContext.ActiveSkin.FONTS_COMBO;
            flCombo.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_CONTROL_TEXT;

            flCombo.DefaultBGColor = GUIContext.ActiveSkin.COLORS_BACK_COMBOBOX_ITEM;
            flCombo.DefaultSelColor = GUIContext.ActiveSkin.COLORS_BACK_COMBOBOX_SELECTED;
            flCombo.ForeSelColor = GUIContext.ActiveSkin.COLORS_FORE_COMBOBOX_SELECTED;
        }

        /// <summary>
        /// Sets OwnerDraw on mnuItem and, through recursion, on every submenu at any depth, so a
        /// whole menu tree switches between owner drawing and system drawing at once.
        /// </summary>
        public static void setMenuOwnerDraw(MenuItem mnuItem, bool blnValue)
        {
            mnuItem.OwnerDraw = blnValue;

            if (mnuItem.MenuItems.Count > 0)
            {
                foreach (MenuItem objmnu in mnuItem.MenuItems)
                {
                    objmnu.OwnerDraw = blnValue;
                    // Recursion happens only for items with children; the assignment above already
                    // covers leaf items.
                    if (objmnu.MenuItems.Count > 0)
                        setMenuOwnerDraw(objmnu, blnValue);
                }
            }
        }

        /// <summary> This function looks for the find string in the list box and returns the 
        /// index to the item containing the find string as its value.
        /// </summary>
        /// <param name="flCombo">The flex-combo to load.</param>
        /// <param name="strValue">The value to search for.</param>
        /// <param name="blnSelAlso">Flag to indicate if the combo box item must be automatically selected</param>
        /// <returns>intReturn The index of the item having the value as fValue.</returns>
        public static int findByValueInFlexCombo(FlexComboBox flCombo, string strValue,
            bool blnSelAlso)
        {
            int intIndex = flCombo.Items.Count;

            // Scans the items in order and stops at the first FlexListItem whose ItemValue equals
            // strValue exactly. Every item must be a FlexListItem, or the cast throws.
            for (int intTemp = 0; intTemp < flCombo.Items.Count; intTemp++)
            {
                FlexListItem flItem = (FlexListItem)flCombo.Items[intTemp];
                if (flItem.ItemValue == strValue)
                {
                    intIndex = intTemp;
                    break;
                }
            }
            if (intIndex < flCombo.Items.Count)
            {
                if (blnSelAlso)
                    flCombo.SelectedIndex = intIndex;
            }
            return intIndex;
        }

        /// <summary> This procedure invokes the help for the selected form.
        /// </summary>
        /// <param name="objRoundForm"></param>
        public static void ShowHelp(RoundForm objRoundForm)
        {
            // The help file path is the FolderHelp app setting joined to the startup folder. If
            // the setting is missing, ToString is called on null and throws.
            string strPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,
                System.Configuration.ConfigurationSettings.AppSettings["FolderHelp"].ToString());
            // Opens the keyword index with the form's caption as the keyword, so each form's help
            // topic is found by its title text.
            System.Windows.Forms.Help.ShowHelp(objRoundForm, strPath,
                System.Windows.Forms.HelpNavigator.KeywordIndex, objRoundForm.Text);
        }
        #endregion
    }
}
