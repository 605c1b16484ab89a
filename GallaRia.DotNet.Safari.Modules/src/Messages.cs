using System;
using System.Xml.Serialization;

namespace GallaRia.DotNet.Safari.Modules {
	/// <summary>
	/// The messages of one SMS folder, as kept in its file.
	/// </summary>
	[XmlRoot("Messages")]
	[Serializable()]
	public class Messages {
		[XmlElement("ShortMessage")]
		public ShortMessage[] ShortMessages = new ShortMessage[0];

		public Messages() {
		}

		public int GetUnreadMessages() {
			int intUnread = 0;
			foreach (ShortMessage objMessage in ShortMessages)
				if (objMessage.Read == 0)
					intUnread++;
			return intUnread;
		}
	}
}
