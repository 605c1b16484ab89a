/*
 * Decodes one SMS data coding scheme octet into public fields, starting from fixed defaults. The
 * top four bits pick the coding group, and the group decides which lower bits are read: encoding
 * and class for the general groups, an indication flag and wait type for groups 12 to 14, and
 * encoding plus class for group 15.
 */
using System;

namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for DataCodingScheme.
	/// </summary>
	public class DataCodingScheme {
		#region Public members
		// One octet
		public CodeGroup CodingGroup;
		// for Coding Group 0
		//** Bit 0
		public bool TextIsCompressed;
		//** Bit 1
		public bool MessageClassPresent;
		//** Bit 2,3
		public DCScheme SMSDataEncoding;
		//** Bit 4,5
		public MsgClass MessageClass;
		// for Coding Group 11xx
		//** Bit 0
		public bool IndicationActive;
		//** Bit 1
		public MsgWaitIndication MessageWaitIndication;
		#endregion
		
		private void setDefaultValues() {
			CodingGroup = CodeGroup.GeneralCoding;
			TextIsCompressed = false;
			MessageClassPresent = false;
			SMSDataEncoding = DCScheme.UCS2;
			MessageClass = MsgClass.ImmediateDisplay_0;
			IndicationActive = false;
			MessageWaitIndication = MsgWaitIndication.OtherMsgWaiting;
	}
		public DataCodingScheme() {
			setDefaultValues();
		}
		public DataCodingScheme(byte bytSource) {
			setDefaultValues();

			string strBin = SMSUtil.ConvertToBinary(bytSource, 8);
			int intGroup = Convert.ToInt32(strBin.Substring(0,4),2);
			// Upper nibbles 0 to 3 fold to 0 or 1 by their lowest bit, so 3 gives
			// GeneralCodingWithMsgClass; nibbles 4 to 11 parse to unnamed values that match no
			// branch below, so the defaults stay.
			if (intGroup < 4) intGroup &= 0x01;
			CodingGroup = (CodeGroup) Enum.Parse(typeof(CodeGroup), intGroup.ToString(), false);
			if (CodingGroup == CodeGroup.GeneralCoding || CodingGroup == CodeGroup.GeneralCodingWithMsgClass ) {
				TextIsCompressed = ((bytSource & 0x20) == 0x20) ? true : false;
				MessageClassPresent = ((bytSource & 0x10) == 0x10) ? true : false;
				// These are bits 3-2, and the next line reads bits 1-0: 0x08 is 00001000, which
				// gives UCS2 and ImmediateDisplay_0. The class is read even when
				// MessageClassPresent is false.
				SMSDataEncoding = (DCScheme) Enum.Parse(typeof(DCScheme), Convert.ToInt32(strBin.Substring(4,2),2).ToString(), false);
				MessageClass = (MsgClass) Enum.Parse(typeof(MsgClass), Convert.ToInt32(strBin.Substring(6,2),2).ToString(), false);
			}
			else if (CodingGroup == CodeGroup.DiscardMsg || CodingGroup == CodeGroup.StoreMsg || CodingGroup == CodeGroup.StoreMsgUCS2) {
				IndicationActive = ((bytSource & 0x08) == 0x08) ? true : false;
				MessageWaitIndication = (MsgWaitIndication) Enum.Parse(typeof(MsgWaitIndication), Convert.ToInt32(strBin.Substring(6,2),2).ToString(), false);
				}
			else if (CodingGroup == CodeGroup.DataCodingMsgClass) {
				if ((bytSource & 0x04) == 0x04) SMSDataEncoding = DCScheme.EightBitData;
				else if ((bytSource & 0x04) == 0x00) SMSDataEncoding = DCScheme.DefaultAlphabet;
				MessageClass = (MsgClass) Enum.Parse(typeof(MsgClass), Convert.ToInt32(strBin.Substring(6,2),2).ToString(), false);
				}
		}
	}
}
