using System;
using System.Xml.Serialization;

namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// One stored message. The fields are written in this order as the columns of a folder file,
	/// which the SMS window reads by position (0 From ... 10 CTID).
	/// </summary>
	[Serializable()]
	public class ShortMessage {
		public string From = "";
		public string To = "";
		[XmlElement("DateTime")]
		public string Recvd_Sent_Date = "";
		/// <summary>0 unread, 1 read.</summary>
		public int Read;
		public string SMSMessage = "";
		/// <summary>Given by SMSManager when the message is saved into a folder.</summary>
		public string ID = "";
		/// <summary>Reference number of a sent message, or "Failed" for an outbox message that could not be sent.</summary>
		public string MSGID = "";
		public string Acknowledge = "";
		public DCScheme DataEncoding;
		public string PDUMessage = "";
		/// <summary>"id|count|part" for a part of a concatenated message, else "".</summary>
		public string CTID = "";

		public ShortMessage() {
		}
	}
}
