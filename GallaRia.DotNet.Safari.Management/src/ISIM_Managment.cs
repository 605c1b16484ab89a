/*
 * Defines the SIM contract: status, PIN handling, service-centre number, message storage and
 * device initialization progress. Most calls return an int and hand data back through ref
 * parameters, while GetError returns a string.
 */
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.Management
{
    #region SIM Status
    public enum SIMStatus
    {
        SIM_OK = 0x00,
        SIM_NOT_PRESENT = 0x01,
        SIM_PIN_REQD = 0x02,
        SIM_PUK_REQD = 0x03,
        SIM_FAILURE = 0x04,
        SIM_BUSY = 0x05,
        SIM_STATUS_UNKNOWN = 0x06,
        SIM_PIN_PUK_ENTERED = 0x07,
        /// <summary>
        /// 0xff covers the low byte, which holds every other member from 0 to 7.
        /// </summary>
        SIM_MASK = 0x000000ff
    }

    #endregion

    public interface ISIM
    {
        int NeedSimPin(ref string strPinStatus);
        int ChangePin(string strOldPin, string strNewPin);
        int EnableSimLock(bool bEnable, string strPinNum);
        int EnterPin(string strPinNum1, string strPinNum2);
        SIMStatus GetSIMStatus();
        int GetServiceCentreNumber(ref string strSCNo);
        int SetServiceCentreNumber(string strSCNo);
        int SetSMSValidity(uint uintValue, bool blnReport, int intMessageClass);
        int GetSMSCount(ref uint uintCurrentSMSCount, ref uint uintTotalSMS);
        /// <summary>
        /// Reads the message at uintIndex into three ref strings.
        /// </summary>
        int ReadSMS(uint uintIndex, ref string strDateTime, ref string strMobileNum, ref string strData);
        int DeleteSMS(uint uintSMSNo);
        /// <summary>
        /// The three Save methods share one shape: a count and a ShortMessage array, both passed by
        /// ref.
        /// </summary>
        int SaveUnreadMails(ref int intUnreadMails, ref ShortMessage[] objShortMessage);
        int SaveLSUnreadMails(ref int intUnreadMails, ref ShortMessage[] objShortMessage);
        int SaveAcknowledgements(ref int intUnreadMails, ref ShortMessage[] objShortMessage);
        string GetError();
        void RefreshSIMStatus();
        void SetSIMStatus(SIMStatus enStatus);

        bool SIMLockEnabled
        {
            get;
        }

        bool SMSConfigured
        {
            get;
        }

        /// <summary>
        /// Reports initialization stages as GPRSDeviceActivityStatus values.
        /// </summary>
        event DeviceActivityStatEventHandler DeviceActivityOccurred;

        bool DeviceFullyInitialized { get; }
        void ConfigSMSPBook();
        bool OnceInitialized { get; }
    }

}
