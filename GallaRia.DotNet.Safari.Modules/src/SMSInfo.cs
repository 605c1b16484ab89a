using System;
using System.Text;
using System.Text.RegularExpressions;

namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// Summary description for SMSInfo.
	/// </summary>
	public class SMSInfo {
		#region Constants
		private const int INT_UDH_UCS2_MAXLEN = 67;
		private const int INT_UDH_DEFALPHABET_MAXLEN = 152;
		#endregion
		#region Private members
		private TypOfAddr m_objSMSC;
		private TypOfAddr m_objPhone;
		private string m_strSMSC;
		private string m_strPhone;
		private FirstOctet m_objFO;
		private DataCodingScheme m_objDCS;
		private string m_strMsg;
		private DateTime m_dtSMS;
		#endregion
		#region Public members
		public DateTime DateTimeStamp {
			get {return m_dtSMS;}
		}
		public string Message {
			get {return m_strMsg;}
		}
		public TypOfAddr TypeOfAddress_Of_SMSC {
			get {return m_objSMSC;}
		}
		public TypOfAddr TypeOfAddress_Of_Phone {
			get {return m_objPhone;}
		}
		public string SMSCNo {
			get {return m_strSMSC;}
		}
		public string PhoneNo {
			get {return m_strPhone;}
		}
		public FirstOctet SMS_FirstOctet {
			get {return m_objFO;}
		}
		public DataCodingScheme SMS_DataCodingScheme {
			get {return m_objDCS;}
		}
		#endregion

		#region Private Functions
		private static string stripCharsFromPhone(string strP) {
			// this function, strips off any unwanted characters from the given
			// phone number - like (,),+(only in the beginning)
			string str = Regex.Replace(strP, @"[\+|\(|\)]", "");
			return str;
		}
		#endregion
		
		/// <summary>
		/// A function to convert a SMS Submit string into a SMS PDU string
		/// </summary>
		/// <param name="strPhone">Phone Number to which the SMS is to be submitted</param>
		/// <param name="strMessage">SMS Message to be sent</param>
		/// <param name="enScheme">Data Coding Scheme which is to be used - this depends upon the message type</param>
		/// <param name="enMessageClass">Message class for this SMS</param>
		/// <returns></returns>
		public static string ConvertToPDU(string strPhone, string strMessage, DCScheme enScheme, MsgClass enMessageClass) {
			StringBuilder strBldr = new StringBuilder();
			strBldr.Append(SMSUtil.ConvertToHexString("0"));
			strBldr.Append(SMSUtil.ConvertToHexString("1"));
			strBldr.Append(SMSUtil.ConvertToHexString("0"));

			string strChars;
			int intCharLen;
			
			string strOldPhone = strPhone;
			if (strOldPhone.StartsWith("+"))
				strPhone = stripCharsFromPhone(strPhone);
			
			strBldr.Append(SMSUtil.ConvertToHexString(strPhone.Length.ToString()));
			if (strOldPhone.StartsWith("+")) strBldr.Append(SMSUtil.ConvertToHexString("145"));
			else strBldr.Append(SMSUtil.ConvertToHexString("128"));
		
			strBldr.Append(SMSUtil.ConvertToSemiOctet(strPhone));
			strBldr.Append(SMSUtil.ConvertToHexString("0"));

			if (enScheme == DCScheme.UCS2) {
				switch (enMessageClass) {
					case MsgClass.ImmediateDisplay_0 :
						strBldr.Append(SMSUtil.ConvertToHexString("24"));
						break;
					case MsgClass.MESpecific_1 :
						strBldr.Append(SMSUtil.ConvertToHexString("25"));
						break;
					case MsgClass.SIMSpecific_2 :
						strBldr.Append(SMSUtil.ConvertToHexString("26"));
						break;
					case MsgClass.TESpecific_3 :
						strBldr.Append(SMSUtil.ConvertToHexString("27"));
						break;
					default :
						strBldr.Append(SMSUtil.ConvertToHexString("8"));
						break;
					}
				}
			else if (enScheme == DCScheme.DefaultAlphabet) {
				switch (enMessageClass) {
					case MsgClass.ImmediateDisplay_0 :
						strBldr.Append(SMSUtil.ConvertToHexString("16"));
						break;
					case MsgClass.MESpecific_1 :
						strBldr.Append(SMSUtil.ConvertToHexString("17"));
						break;
					case MsgClass.SIMSpecific_2 :
						strBldr.Append(SMSUtil.ConvertToHexString("18"));
						break;
					case MsgClass.TESpecific_3 :
						strBldr.Append(SMSUtil.ConvertToHexString("19"));
						break;
					default :
						strBldr.Append(SMSUtil.ConvertToHexString("0"));
						break;
					}
				}
			
			strChars = "";
			intCharLen = 0;

			if (enScheme == DCScheme.UCS2) {
				strChars = SMSUtil.ConvertToHexString(strMessage.ToCharArray());
				intCharLen = strChars.Length/2;
				}
			else if (enScheme == DCScheme.DefaultAlphabet)
				strChars = SMSUtil.ConvertTo7BitOctets(strMessage.ToCharArray(), out intCharLen);
			
			strBldr.Append(SMSUtil.ConvertToHexString(intCharLen.ToString()));
			strBldr.Append(strChars);

			return strBldr.ToString();
		}
		/// <summary>
		/// A function to convert a SMS Submit string into a SMS PDU string
		/// </summary>
		/// <param name="strPhone">Phone Number to which the SMS is to be submitted</param>
		/// <param name="strMessage">SMS Message to be sent</param>
		/// <param name="enScheme">Data Coding Scheme which is to be used - this depends upon the message type</param>
		/// <returns></returns>
		public static string ConvertToPDU(string strPhone, string strMessage, DCScheme enScheme) {
			StringBuilder strBldr = new StringBuilder();
			strBldr.Append(SMSUtil.ConvertToHexString("0"));
			strBldr.Append(SMSUtil.ConvertToHexString("1"));
			strBldr.Append(SMSUtil.ConvertToHexString("0"));

			string strChars;
			int intCharLen;
			
			string strOldPhone = strPhone;
			if (strOldPhone.StartsWith("+"))
				strPhone = stripCharsFromPhone(strPhone);
			
			strBldr.Append(SMSUtil.ConvertToHexString(strPhone.Length.ToString()));
			if (strOldPhone.StartsWith("+")) strBldr.Append(SMSUtil.ConvertToHexString("145"));
			else strBldr.Append(SMSUtil.ConvertToHexString("128"));
		
			strBldr.Append(SMSUtil.ConvertToSemiOctet(strPhone));
			strBldr.Append(SMSUtil.ConvertToHexString("0"));
		
			if (enScheme == DCScheme.UCS2)
				strBldr.Append(SMSUtil.ConvertToHexString("8"));
			else if (enScheme == DCScheme.DefaultAlphabet)
				strBldr.Append(SMSUtil.ConvertToHexString("0"));
		
			strChars = "";
			intCharLen = 0;

			if (enScheme == DCScheme.UCS2) {
				strChars = SMSUtil.ConvertToHexString(strMessage.ToCharArray());
				intCharLen = strChars.Length/2;
			}
			else if (enScheme == DCScheme.DefaultAlphabet)
				strChars = SMSUtil.ConvertTo7BitOctets(strMessage.ToCharArray(), out intCharLen);
			
			strBldr.Append(SMSUtil.ConvertToHexString(intCharLen.ToString()));
			strBldr.Append(strChars);

			return strBldr.ToString();
		}
		/// <summary>
		/// A function to convert a large string into a SMS PDU string - by breaking it into chuncks of required size - depending upon the
		/// Data Coding Scheme
		/// </summary>
		/// <param name="strPhone">Phone Number to which the SMS is to be submitted</param>
		/// <param name="strMessage">SMS Message to be sent</param>
		/// <param name="enScheme">Data Coding Scheme which is to be used - this depends upon the message type</param>
		/// <param name="intMsgRefNo">A random common no. which is used while breaking the large message</param>
		/// <param name="enMessageClass">Message class for this SMS</param>
		/// <returns></returns>
		public static PDUExtract[] ConvertToConcatenatedPDU(string strPhone, string strMessage, DCScheme enScheme, int intMsgRefNo, MsgClass enMessageClass) {
			PDUExtract[] arrRet;
			int i, j, intLenToCalc;
			int intTotalMsgs = 0;
			arrRet = null;
			//getting the total no. of messages which will be required
			//for UCS2, a single SMS message can contain a max of 67 characters
			if (enScheme == DCScheme.UCS2)
				intLenToCalc = INT_UDH_UCS2_MAXLEN;
			//for Default Alphabets, to accomodate the header we have to reduce the max length,
			//making this value 152.
			else
				intLenToCalc = INT_UDH_DEFALPHABET_MAXLEN;
			
			if (strMessage.Length <= intLenToCalc)
					intTotalMsgs = 1;
			else if (strMessage.Length > intLenToCalc) {
				if (strMessage.Length%intLenToCalc == 0)
						intTotalMsgs = strMessage.Length/intLenToCalc;
				else
					intTotalMsgs = strMessage.Length/intLenToCalc + 1;
			}

			if (intTotalMsgs > 255) throw new ApplicationException("Total number of concatenated messages cannot exceed 255.");

			arrRet = new PDUExtract[intTotalMsgs];

			i = 0;
			j = 0;
			for (i = 0; i < intTotalMsgs; i ++, j += intLenToCalc) {
				if (j + intLenToCalc > strMessage.Length) {
					arrRet[i].OriginalMsg = strMessage.Substring(j);
					arrRet[i].PDUString = ConvertToPDU(strPhone, strMessage.Substring(j), enScheme, intMsgRefNo, intTotalMsgs, i + 1, enMessageClass);
				}
				else {
					arrRet[i].OriginalMsg = strMessage.Substring(j, intLenToCalc);
					arrRet[i].PDUString = ConvertToPDU(strPhone, strMessage.Substring(j, intLenToCalc), enScheme, intMsgRefNo, intTotalMsgs, i + 1, enMessageClass);
				}
			}
			return arrRet;
		}

		/// <summary>
		/// A function to convert a SMS Submit string into a SMS PDU string
		/// </summary>
		/// <param name="strPhone">Phone Number to which the SMS is to be submitted</param>
		/// <param name="strMessage">SMS Message to be sent</param>
		/// <param name="enScheme">Data Coding Scheme which is to be used - this depends upon the message type</param>
		/// <param name="intMsgRefNo">A random common no. which is used while breaking the large message</param>
		/// <param name="intTotalMsgs">Total no. of messages into which the sent out message was broken into</param>
		/// <param name="intMsgSeqNo">Message Sequence No.</param>
		/// <returns></returns>
		public static string ConvertToPDU(string strPhone, string strMessage, DCScheme enScheme, int intMsgRefNo, int intTotalMsgs, int intMsgSeqNo) {
			StringBuilder strBldr = new StringBuilder();
			strBldr.Append(SMSUtil.ConvertToHexString("0"));
			strBldr.Append(SMSUtil.ConvertToHexString("65"));
			strBldr.Append(SMSUtil.ConvertToHexString(intMsgRefNo.ToString()));
			
			string strChars;
			int intCharLen;
			
			StringBuilder strharVal;
			
			string strOldPhone = strPhone;
			if (strOldPhone.StartsWith("+"))
				strPhone = stripCharsFromPhone(strPhone);
			
			strBldr.Append(SMSUtil.ConvertToHexString(strPhone.Length.ToString()));
			if (strOldPhone.StartsWith("+")) strBldr.Append(SMSUtil.ConvertToHexString("145"));
			else strBldr.Append(SMSUtil.ConvertToHexString("128"));
		
			strBldr.Append(SMSUtil.ConvertToSemiOctet(strPhone));
			strBldr.Append(SMSUtil.ConvertToHexString("0"));

			if (enScheme == DCScheme.UCS2)
				strBldr.Append(SMSUtil.ConvertToHexString("8"));
			else if (enScheme == DCScheme.DefaultAlphabet)
				strBldr.Append(SMSUtil.ConvertToHexString("0"));
		
			strChars = "";
			intCharLen = 0;
			strharVal = new StringBuilder();

			if (enScheme == DCScheme.UCS2) {
				strharVal.Append(SMSUtil.ConvertToHexString("5"));
				strharVal.Append(SMSUtil.ConvertToHexString("0"));
				strharVal.Append(SMSUtil.ConvertToHexString("3"));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgRefNo.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intTotalMsgs.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgSeqNo.ToString()));
				strChars = SMSUtil.ConvertToHexString(strMessage.ToCharArray());

				intCharLen = strChars.Length/2 + 6;
			}
			else if (enScheme == DCScheme.DefaultAlphabet) {
				strharVal.Append(SMSUtil.ConvertToHexString("5"));
				strharVal.Append(SMSUtil.ConvertToHexString("0"));
				strharVal.Append(SMSUtil.ConvertToHexString("3"));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgRefNo.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intTotalMsgs.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgSeqNo.ToString()));
				// The text follows the header's 6 octets and one fill bit: it is packed behind 7
				// blank septets (49 bits), whose first 6 octets the header takes.
				strChars = SMSUtil.ConvertTo7BitOctets(("\0\0\0\0\0\0\0" + strMessage).ToCharArray(), out intCharLen).Substring(12);
			}
			
			strBldr.Append(SMSUtil.ConvertToHexString(intCharLen.ToString()));
			strBldr.Append(strharVal.ToString());
			strBldr.Append(strChars);

			return strBldr.ToString();
		}

		/// <summary>
		/// A function to convert a SMS Submit string into a SMS PDU string
		/// </summary>
		/// <param name="strPhone">Phone Number to which the SMS is to be submitted</param>
		/// <param name="strMessage">SMS Message to be sent</param>
		/// <param name="enScheme">Data Coding Scheme which is to be used - this depends upon the message type</param>
		/// <param name="intMsgRefNo">A random common no. which is used while breaking the large message</param>
		/// <param name="intTotalMsgs">Total no. of messages into which the sent out message was broken into</param>
		/// <param name="intMsgSeqNo">Message Sequence No.</param>
		/// <param name="enMessageClass">Message class for this SMS</param>
		/// <returns></returns>
		public static string ConvertToPDU(string strPhone, string strMessage, DCScheme enScheme, int intMsgRefNo, int intTotalMsgs, int intMsgSeqNo, MsgClass enMessageClass) {
			StringBuilder strBldr = new StringBuilder();
			strBldr.Append(SMSUtil.ConvertToHexString("0"));
			strBldr.Append(SMSUtil.ConvertToHexString("65"));
			strBldr.Append(SMSUtil.ConvertToHexString(intMsgRefNo.ToString()));
			
			string strChars;
			int intCharLen;
			
			StringBuilder strharVal;
			
			string strOldPhone = strPhone;
			if (strOldPhone.StartsWith("+"))
				strPhone = stripCharsFromPhone(strPhone);
			
			strBldr.Append(SMSUtil.ConvertToHexString(strPhone.Length.ToString()));
			if (strOldPhone.StartsWith("+")) strBldr.Append(SMSUtil.ConvertToHexString("145"));
			else strBldr.Append(SMSUtil.ConvertToHexString("128"));
		
			strBldr.Append(SMSUtil.ConvertToSemiOctet(strPhone));
			strBldr.Append(SMSUtil.ConvertToHexString("0"));

			if (enScheme == DCScheme.UCS2) {
				switch (enMessageClass) {
					case MsgClass.ImmediateDisplay_0 :
						strBldr.Append(SMSUtil.ConvertToHexString("24"));
						break;
					case MsgClass.MESpecific_1 :
						strBldr.Append(SMSUtil.ConvertToHexString("25"));
						break;
					case MsgClass.SIMSpecific_2 :
						strBldr.Append(SMSUtil.ConvertToHexString("26"));
						break;
					case MsgClass.TESpecific_3 :
						strBldr.Append(SMSUtil.ConvertToHexString("27"));
						break;
					default :
						strBldr.Append(SMSUtil.ConvertToHexString("8"));
						break;
					}
				}
			else if (enScheme == DCScheme.DefaultAlphabet) {
				switch (enMessageClass) {
					case MsgClass.ImmediateDisplay_0 :
						strBldr.Append(SMSUtil.ConvertToHexString("16"));
						break;
					case MsgClass.MESpecific_1 :
						strBldr.Append(SMSUtil.ConvertToHexString("17"));
						break;
					case MsgClass.SIMSpecific_2 :
						strBldr.Append(SMSUtil.ConvertToHexString("18"));
						break;
					case MsgClass.TESpecific_3 :
						strBldr.Append(SMSUtil.ConvertToHexString("19"));
						break;
					default :
						strBldr.Append(SMSUtil.ConvertToHexString("0"));
						break;
					}
				}
			
			strChars = "";
			intCharLen = 0;
			strharVal = new StringBuilder();

			if (enScheme == DCScheme.UCS2) {
				strharVal.Append(SMSUtil.ConvertToHexString("5"));
				strharVal.Append(SMSUtil.ConvertToHexString("0"));
				strharVal.Append(SMSUtil.ConvertToHexString("3"));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgRefNo.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intTotalMsgs.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgSeqNo.ToString()));
				strChars = SMSUtil.ConvertToHexString(strMessage.ToCharArray());

				intCharLen = strChars.Length/2 + 6;
			}
			else if (enScheme == DCScheme.DefaultAlphabet) {
				strharVal.Append(SMSUtil.ConvertToHexString("5"));
				strharVal.Append(SMSUtil.ConvertToHexString("0"));
				strharVal.Append(SMSUtil.ConvertToHexString("3"));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgRefNo.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intTotalMsgs.ToString()));
				strharVal.Append(SMSUtil.ConvertToHexString(intMsgSeqNo.ToString()));
				// The text follows the header's 6 octets and one fill bit: it is packed behind 7
				// blank septets (49 bits), whose first 6 octets the header takes.
				strChars = SMSUtil.ConvertTo7BitOctets(("\0\0\0\0\0\0\0" + strMessage).ToCharArray(), out intCharLen).Substring(12);
			}
			
			strBldr.Append(SMSUtil.ConvertToHexString(intCharLen.ToString()));
			strBldr.Append(strharVal.ToString());
			strBldr.Append(strChars);

			return strBldr.ToString();
		}

		/// <summary>
		/// A function to convert a SMS Deliver string into a SMS PDU string - which is used
		/// for further interpretation
		/// </summary>
		/// <param name="strPDU">SMS Deliver PDU in any form</param>
		/// <returns></returns>
		public static SMSInfo ConvertFromPDU(string strPDU) {
			int intSMSC, intPhone, intUDL, intDataLen, intUDLLen;
			byte bytTypOfAddr;
			string strArr, strSMSC;
			string strRetSeg, strTmpPDU;
			string strFO, strUDL;
			intSMSC = intPhone = intDataLen = intUDLLen = 0;
			SMSInfo objret = new SMSInfo();

			intSMSC = SMSUtil.ConvertNumFromHexString(strPDU.Substring(0, 2));
			
			if (intSMSC > 0)
			{
				strArr = strPDU.Substring(2, intSMSC * 2);
				bytTypOfAddr = (byte) SMSUtil.ConvertNumFromHexString(strArr.Substring(0, 2));
				objret.m_objSMSC = new TypOfAddr(bytTypOfAddr);
				objret.m_strSMSC = SMSUtil.ConvertFromSemiOctet(strArr.Substring(2,intSMSC*2-2));
				strTmpPDU = strPDU.Substring(intSMSC * 2 + 2);
				
			} 
			else 
			{
				strTmpPDU = strPDU.Substring(2);
			}

			strRetSeg = strTmpPDU.Substring(0, 2);

			objret.m_objFO = new FirstOctet((byte) SMSUtil.ConvertNumFromHexString(strRetSeg));
			intPhone = SMSUtil.ConvertNumFromHexString(strTmpPDU.Substring(2, 2));
			// The address fills whole octets: an odd count of digits ends in an F filler.
			intPhone += intPhone % 2;
			bytTypOfAddr = (byte)SMSUtil.ConvertNumFromHexString(strTmpPDU.Substring(4, 2));
			objret.m_objPhone = new TypOfAddr(bytTypOfAddr);
			if (objret.m_objPhone.TypeOfNumber == TypOfNum.Unknown)
				objret.m_strPhone = SMSUtil.ConvertFromSemiOctet(strTmpPDU.Substring(6, intPhone));
			else if (objret.m_objPhone.TypeOfNumber == TypOfNum.Alphanumeric)
				objret.m_strPhone = SMSUtil.ConvertFrom7BitOctets(strTmpPDU.Substring(6, intPhone));
			else
				//have to reverse the semioctet no.
				objret.m_strPhone = SMSUtil.ConvertFromSemiOctet(strTmpPDU.Substring(6,intPhone));
			
			if (objret.m_objPhone.TypeOfNumber == TypOfNum.InternationalNumber)
				objret.m_strPhone = "+" + objret.m_strPhone;

			strRetSeg = strTmpPDU.Substring(6 + intPhone, 2);
			strFO = strTmpPDU.Substring(8 + intPhone, 2);
			objret.m_objDCS = new DataCodingScheme((byte) SMSUtil.ConvertNumFromHexString(strFO));
			
			//in case of semi octet of date - 20 03 42 51 73 13 24 
			//it has to be read as 02/03/24 15:37:31 i.e. (02 32 24 51 37 31 42)
			//so invert each pair of no.
			strSMSC = strTmpPDU.Substring(10 + intPhone, 14);
			try{
				objret.m_dtSMS = SMSUtil.ConvertToDateTime(strSMSC);
			} 
			catch {}
			
			strUDL = strTmpPDU.Substring(24 + intPhone, 2);
			intUDL = SMSUtil.ConvertNumFromHexString(strUDL);
			intUDLLen = intDataLen = 0;
			if (objret.m_objFO.DataFieldBeginsWithHeader) {
				strUDL = strTmpPDU.Substring(26+intPhone, 2);
				intUDLLen = SMSUtil.ConvertNumFromHexString(strUDL);
				if (objret.m_objDCS.SMSDataEncoding == DCScheme.UCS2)
					intDataLen = 2 + intUDLLen*2;
				else if (objret.m_objDCS.SMSDataEncoding == DCScheme.DefaultAlphabet)
					intDataLen = 4 + intUDLLen*2;
			}

			if (objret.m_objDCS.SMSDataEncoding == DCScheme.UCS2)
				objret.m_strMsg = SMSUtil.ConvertFromHexString(strTmpPDU.Substring(26 + intPhone + intDataLen,intUDL*2 - intDataLen));
			else if (objret.m_objDCS.SMSDataEncoding == DCScheme.DefaultAlphabet)
				objret.m_strMsg = SMSUtil.ConvertFrom7BitOctets(strTmpPDU.Substring(26 + intPhone + intDataLen));

			return objret;
		}
	}
}
