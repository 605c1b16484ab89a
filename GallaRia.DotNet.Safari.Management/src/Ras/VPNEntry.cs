/*
 * Holds the settings of one VPN entry as independent flags: tunnel strategy, allowed
 * authentication protocols, use of logon credentials, and encryption level. Nothing here validates
 * combinations. Several encryption flags, or none, may be true at once, and the class never maps
 * them to EncryptionTypes.
 */
using System;

namespace GallaRia.DotNet.Safari.Management.Ras
{
    public class VPNEntry
    {
        #region Flags for the connection
        /// <summary>
        /// The values are stored through the int property VPNStrategy, so callers cast between this
        /// enum and int.
        /// </summary>
        public enum EnumVPNStrategy : int
        {
            Automatic=0,
            PPTPOnly=1,
            TryPPTPfirst=2,
            UseL2TPonly=3,
            TryL2TPfirst=4
        }

        /// <summary>
        /// Starts at 0, which matches Automatic.
        /// </summary>
        int m_intVpnStrategy = 0;
        bool m_boolPAP = false;
        bool m_boolSPAP = false;
        bool m_boolCHAP = false;
        bool m_boolMSCHAP = false;
        bool m_boolOlderMSCHAP = false;
        bool m_boolMSCHAPV2 = false;
        bool m_boolUseLogonCredential = false;
        bool m_boolMaxEncryption = false;
        bool m_boolRequiredEncryption = false;
        bool m_boolOptionEncryption = false;
        bool m_boolNoEncryption = false;

        

        #endregion

        #region Properties

        /// <summary>
        /// Accepts any int, including ones outside EnumVPNStrategy.
        /// </summary>
        public int VPNStrategy
        {
            get { return m_intVpnStrategy; }
            set { m_intVpnStrategy = value; }
        }

        public bool PAP
        {
            get { return m_boolPAP; }
            set { m_boolPAP = value; }
        }

        public bool SPAP
        {
            get { return m_boolSPAP; }
            set { m_boolSPAP = value; }
        }

        public bool CHAP
        {
            get { return m_boolCHAP; }
            set { m_boolCHAP = value; }
        }

        public bool MSCHAP
        {
            get { return m_boolMSCHAP; }
            set { m_boolMSCHAP = value; }
        }

        public bool OlderMSCHAP
        {
            get { return m_boolOlderMSCHAP; }
            set { m_boolOlderMSCHAP = value; }
        }

        public bool MSCHAPV2
        {
            get { return m_boolMSCHAPV2; }
            set { m_boolMSCHAPV2 = value; }
        }

        public bool UseLogonCredential
        {
            get { return m_boolUseLogonCredential; }
            set { m_boolUseLogonCredential = value; }
        }

        /// <summary>
        /// The four encryption properties are separate booleans, not one choice. Setting one does
        /// not clear the others.
        /// </summary>
        public bool NoEncryption
        {
            get { return m_boolNoEncryption; }
            set { m_boolNoEncryption = value; }
        }

        public bool OptionalEncryption
        {
            get { return m_boolOptionEncryption; }
            set { m_boolOptionEncryption = value; }
        }

        public bool RequiredEncryption
        {
            get { return m_boolRequiredEncryption; }
            set { m_boolRequiredEncryption = value; }
        }

        public bool MaxEncryption
        {
            get { return m_boolMaxEncryption; }
            set { m_boolMaxEncryption = value; }
        }

        #endregion

        #region Constructor
        public VPNEntry()
        {

        }
        #endregion

    }
}
