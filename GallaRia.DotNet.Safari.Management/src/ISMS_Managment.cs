/*
 * Lists the bearer kinds, from LAN at 0 to UMTS at 5, and declares the contracts for switching to
 * GPRS and for sending and receiving text messages.
 */
using System;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.Management
{
    #region Network Status
    public enum NetworkType
    {
        LAN = 0,
        DIALUP = 1,
        WLAN = 2,
        GPRS = 3,
        EDGE = 4,
        UMTS = 5

    }
    public interface ISwitchNetwork
    {
        void SwitchToGPRS();
    }
    #endregion

    #region SMS Interface 
    public interface ISMS
    {
        int ConfigureSMS();
        /// <summary>
        /// Returns an int result and hands back the message reference through uintRefNo.
        /// </summary>
        int SendSMS(string szText, string szAddress, ref uint uintRefNo);
        /// <summary>
        /// Incoming messages and delivery acknowledgements are separate events, both with plain
        /// EventArgs.
        /// </summary>
        event EventHandler SMSArrived;
        event EventHandler SMSAcknowledgement;
        int SaveUnreadMails(ref int intNoofMails, ref ShortMessage[] objShortMessages);
        int SaveLSUnreadMails(ref int intNoofMails, ref ShortMessage[] objShortMessages);
        bool CanSendSMS { get; set; }
       }
         #endregion


    
}
