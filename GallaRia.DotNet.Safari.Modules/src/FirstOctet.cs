using System;

namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for FirstOctet.
	/// </summary>
	public class FirstOctet {
		#region Public members
		// First Bit
		// [RP] Reply Path
		public bool ReplyPathExist;
		// [UDHI] User Data Header Indicator
		public bool DataFieldBeginsWithHeader;
		// [SRI] Status Report Indication
		public bool RequestStatusReport;
		// [VPF] Validity Period Format
		public VPFormat ValidityPeriodFormat;
		// [RD] Reject Duplicates
		public bool RejectDuplicates;
		// [MTI] Message Type Indicator
		public bool SMSSubmit;				// SMS-SUBMIT indicator
		public bool SMSDeliver;				// SMS-DELIVER indicator
		public bool SMSStatusReport;		// SMS-STATUS-REPORT indicator
		#endregion
		
		public FirstOctet() {
			ReplyPathExist = false;
			DataFieldBeginsWithHeader = false;
			RequestStatusReport = false;
			ValidityPeriodFormat = VPFormat.VPPresent_Relative;
			RejectDuplicates = false;
			SMSSubmit = true;
			SMSStatusReport = SMSDeliver = false;
		}
		public FirstOctet(byte bytSource) {
			ReplyPathExist = ((bytSource & 0x80) == 0x80) ? true : false;
			DataFieldBeginsWithHeader = ((bytSource & 0x40) == 0x40) ? true : false;
			RequestStatusReport = ((bytSource & 0x20) == 0x20) ? true : false;
			if ((bytSource & 0x18) == 0x18) ValidityPeriodFormat = VPFormat.VPPresent_Absolute;
			else if ((bytSource & 0x10) == 0x10) ValidityPeriodFormat = VPFormat.VPPresent_Relative;
			else if ((bytSource & 0x08) == 0x08) ValidityPeriodFormat = VPFormat.VPPresent_Enhanced;
			else ValidityPeriodFormat = VPFormat.VPNotPresent;
			RejectDuplicates = ((bytSource & 0x04) == 0x04) ? true : false;
			SMSSubmit = ((bytSource & 0x01) == 0x01) ? true : false;
			SMSDeliver = ((bytSource & 0x03) == 0x00) ? true : false;
			SMSStatusReport = ((bytSource & 0x02) == 0x02) ? true : false;
		}
	}
}
