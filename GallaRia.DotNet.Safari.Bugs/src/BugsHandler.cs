/*
 * Central diagnostics sink: callers get one shared instance through getHandler and set the static
 * switches for tracing, file logging, log path and encryption before reporting exceptions or
 * caller-tagged messages. Trace methods write only to System.Diagnostics.Trace, and only while
 * DebugTrace is on. Log methods trace the same way, then append an entry to the log file when
 * LogEnabled is set, encrypting each field through SecurityHandler when EncryptLogs is set. Public
 * reporting calls lock the instance, so calls through the same handler run one at a time, and a
 * failure while reporting is traced rather than passed to the caller.
 */
#region Namespaces

using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using GallaRia.DotNet.Safari.Security;

#endregion

namespace GallaRia.DotNet.Safari.Bugs {
    public class BugsHandler {
        #region Enable Singleton Pattern

        static BugsHandler() {
            m_blnInstance = false;
        }

        private BugsHandler() {
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards, using
        /// m_blnInstance rather than a null check to tell whether it exists.
        /// </summary>
        public static BugsHandler getHandler() {
            lock (m_objInstanceLock) {
                if (!m_blnInstance) {
                    m_objExc = new BugsHandler();
                    m_blnInstance = true;
                }
            }

            return m_objExc;
        }

        #endregion

        static bool m_blnInstance = false;
        static BugsHandler m_objExc;
        static readonly object m_objInstanceLock = new object();

        #region Constants

        /// <summary>
        /// Joins the separately encrypted fields of one log entry.
        /// </summary>
        const string STR_SEPERATOR = "_";
        #endregion

        #region Configurations

        /// <summary>
        /// Configuration is static, so it applies to every caller whichever way the handler was
        /// obtained.
        /// </summary>
        static bool m_blnDebugTrace = false;
        static string m_strLogFilePath = "";
        static bool m_blnLog = false;
        static bool m_blnEncLog = false;

        public static bool DebugTrace {
            get {
                return m_blnDebugTrace;
            }
            set {
                m_blnDebugTrace = value;
            }
        }

        public static bool LogEnabled {
            get {
                return m_blnLog;
            }
            set {
                m_blnLog = value;
            }
        }

        public static string LogFilePath {
            get {
                return m_strLogFilePath;
            }
            set {
                // Only the first non-empty path sticks: after setting "a.log", a later "b.log" is
                // ignored; assigning an empty string leaves the path open to be set again.
                if (m_strLogFilePath == String.Empty)
                    m_strLogFilePath = value;
            }
        }

        public static bool EncryptLogs {
            get {
                return m_blnEncLog;
            }
            set {
                m_blnEncLog = value;
            }
        }

        #endregion


        private string removeStrings(string strValue) {
            if (strValue == null)
                return "";

            // Swaps one word and strips two namespace prefixes from messages and stack traces; a
            // null input becomes an empty string, so callers can concatenate the result safely.
            return strValue.Replace("Safari", "Zafari").Replace("GallaRia.", "").Replace("DotNet.", "");
        }

        #region Trace Methods

        public void TraceException(Exception objExc) {
            try {
                // Locks on the shared instance, so tracing and logging calls through getHandler
                // are serialized.
                Monitor.Enter(this);
                if (m_blnDebugTrace) {
                    Trace.WriteLine("\nException at " + System.DateTime.Now.ToString());
                    // A null objExc throws here, and that error is caught and traced instead.
                    Trace.WriteLine(objExc.Message);
                    Trace.WriteLine(removeStrings(objExc.StackTrace));
                }
            }
            catch (Exception exc) {
                LogTraceException(exc);
            }
            finally {
                Monitor.Exit(this);
            }
        }

        public void TraceMessage(string strCaller, string strMsg) {
            try {
                Monitor.Enter(this);
                if (m_blnDebugTrace) {
                    Trace.WriteLine("\nMessage at " + System.DateTime.Now.ToString());
                    Trace.WriteLine("Caller: " + strCaller);
                    Trace.WriteLine("Message: " + strMsg);
                }
            }
            catch (Exception exc) {
                LogTraceException(exc);
            }
            finally {
                Monitor.Exit(this);
            }

        }


        /// <summary>
        /// Lock-free helpers called from code that already holds the instance lock, including the
        /// catch blocks.
        /// </summary>
        private void LogTraceException(Exception objExc) {
            if (m_blnDebugTrace) {
                Trace.WriteLine("\nException at " + System.DateTime.Now.ToString());
                Trace.WriteLine(objExc.Message);
                Trace.WriteLine(removeStrings(objExc.StackTrace));
            }
        }

        private void LogTraceMessage(string strCaller, string strMsg) {
            if (m_blnDebugTrace) {
                Trace.WriteLine("\nMessage at " + System.DateTime.Now.ToString());
                Trace.WriteLine("Caller: " + strCaller);
                Trace.WriteLine("Message: " + strMsg);
            }
        }


        #endregion

        #region Action Methods

        public void Throw(Exception objExc) {
            // The new exception carries only the original message, not its type, stack trace or
            // inner exception.
            throw new ApplicationException(objExc.Message);
        }

        public void Log(Exception objExc, bool blnThrow) {
            try {
                Monitor.Enter(this);

                // The trace happens before the file step, so a failure in the file step still
                // leaves a trace.
                LogTraceException(objExc);

                if (m_blnLog) {
                    StreamWriter objWriter;
                    // AppendText and CreateText both give a writer positioned at the end of a new
                    // or existing file.
                    if (File.Exists(m_strLogFilePath))
                        objWriter = File.AppendText(m_strLogFilePath);
                    else
                        objWriter = File.CreateText(m_strLogFilePath);

                    if (!m_blnEncLog) {
                        objWriter.WriteLine("");
                        objWriter.WriteLine("Exception Time: " + System.DateTime.Now.ToString());
                        objWriter.WriteLine("Message: " + removeStrings(objExc.Message));
                        if (objExc.StackTrace != null)
                            objWriter.WriteLine("StackTrace: " + removeStrings(objExc.StackTrace));
                    }
                    else {
                        // Each field is encrypted on its own with the shared key and
                        // initialization vector, written with a line break and followed by the
                        // separator.
                        objWriter.WriteLine(SecurityHandler.encryptWithRijndael("Exception Time: " + System.DateTime.Now.ToString(), SecurityHandler.SecurityKey, SecurityHandler.InitializationVector));
                        objWriter.Write(STR_SEPERATOR);
                        objWriter.WriteLine(SecurityHandler.encryptWithRijndael("Message: " + removeStrings(objExc.Message), SecurityHandler.SecurityKey, SecurityHandler.InitializationVector));
                        objWriter.Write(STR_SEPERATOR);
                        if (objExc.StackTrace != null) {
                            objWriter.WriteLine(SecurityHandler.encryptWithRijndael("StackTrace: " + removeStrings(objExc.StackTrace), SecurityHandler.SecurityKey, SecurityHandler.InitializationVector));
                            objWriter.Write(STR_SEPERATOR);
                        }
                    }

                    // The writer is closed for every entry, so the file is not held open between
                    // calls.
                    objWriter.Flush();
                    objWriter.Close();
                }
            }
            catch (Exception exc) {
                // File or encryption errors are traced only; the caller never sees them.
                LogTraceException(exc);
            }
            finally {
                // The lock is released before rethrowing, so it is not held while the exception
                // propagates; running in finally means blnThrow rethrows even when logging failed.
                Monitor.Exit(this);
                if (blnThrow)
                    Throw(objExc);
            }
        }

        /// <summary>
        /// Message counterpart of the exception overload; it never rethrows.
        /// </summary>
        public void Log(string strCaller, string strMsg) {
            try {
                Monitor.Enter(this);

                LogTraceMessage(strCaller, strMsg);

                if (m_blnLog) {
                    StreamWriter objWriter;
                    if (File.Exists(m_strLogFilePath))
                        objWriter = File.AppendText(m_strLogFilePath);
                    else
                        objWriter = File.CreateText(m_strLogFilePath);

                    // Plain entries start with a blank line so entries stay visually apart in the
                    // file.
                    if (!m_blnEncLog) {
                        objWriter.WriteLine("");
                        objWriter.WriteLine("Message Time: " + System.DateTime.Now.ToString());
                        objWriter.WriteLine("Caller: " + removeStrings(strCaller));
                        objWriter.WriteLine("Message: " + removeStrings(strMsg));
                    }
                    else {
                        // Unlike the exception overload, encrypted fields here use Write, so a
                        // whole entry and its trailing separators stay on one line, and
                        // consecutive entries run together joined by the separator.
                        objWriter.Write(SecurityHandler.encryptWithRijndael("Message Time: " + System.DateTime.Now.ToString(), SecurityHandler.SecurityKey, SecurityHandler.InitializationVector));
                        objWriter.Write(STR_SEPERATOR);
                        objWriter.Write(SecurityHandler.encryptWithRijndael("Caller: " + removeStrings(strCaller), SecurityHandler.SecurityKey, SecurityHandler.InitializationVector));
                        objWriter.Write(STR_SEPERATOR);
                        objWriter.Write(SecurityHandler.encryptWithRijndael("Message: " + removeStrings(strMsg), SecurityHandler.SecurityKey, SecurityHandler.InitializationVector));
                        objWriter.Write(STR_SEPERATOR);
                    }

                    objWriter.Flush();
                    objWriter.Close();
                }
            }
            catch (Exception exc) {
                LogTraceException(exc);
            }
            finally {
                Monitor.Exit(this);
            }
            
        }

        #endregion
    }
}
