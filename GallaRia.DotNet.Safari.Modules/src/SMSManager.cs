/*
 * The SMS folder store. Each folder (SMSFolderType) is one XML file in the folder SMSFolderPath
 * names (the FolderMessages setting below the program folder): a Messages root with one
 * ShortMessage element per message. The SMS window reads the same file as a DataSet, so every
 * message is written with all its columns. MessagesFolder chooses the folder that each call acts
 * on. A message gets its ID when it is saved into a folder.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace GallaRia.DotNet.Safari.Modules {
	public class SMSManager {
		private static readonly object s_objLock = new object();
		private static readonly XmlSerializer s_objSerializer = new XmlSerializer(typeof(Messages));
		private string m_strFolderPath = "";
		private SMSFolderType m_enFolder = SMSFolderType.INBOX;

		public SMSManager() {
		}

		public string SMSFolderPath {
			get {return m_strFolderPath;}
			set {m_strFolderPath = value;}
		}

		public SMSFolderType MessagesFolder {
			get {return m_enFolder;}
			set {m_enFolder = value;}
		}

		/// <summary>Path of the current folder's file.</summary>
		public string GetMessagesXML() {
			string strFile;
			switch (m_enFolder) {
				case SMSFolderType.INBOX: strFile = "Inbox.xml"; break;
				case SMSFolderType.OUTBOX: strFile = "Outbox.xml"; break;
				case SMSFolderType.DRAFT: strFile = "Drafts.xml"; break;
				case SMSFolderType.SENTITEMS: strFile = "SentItems.xml"; break;
				case SMSFolderType.DELETEITEMS: strFile = "DeletedItems.xml"; break;
				default: throw new ArgumentException("Unknown SMS folder: " + m_enFolder);
			}
			return Path.Combine(m_strFolderPath, strFile);
		}

		/// <summary>The current folder's messages; an empty set when it has no file yet.</summary>
		public Messages GetMessages() {
			lock (s_objLock) {
				return Load();
			}
		}

		public ArrayList GetMessagesArray() {
			return new ArrayList(GetMessages().ShortMessages);
		}

		public void SaveMessage(ShortMessage objMessage) {
			SaveMessage(new ShortMessage[] {objMessage});
		}

		/// <summary>Appends the messages to the current folder, giving each one an ID that is free there.</summary>
		public void SaveMessage(ShortMessage[] arrMessages) {
			lock (s_objLock) {
				Messages objMessages = Load();
				ArrayList arrAll = new ArrayList(objMessages.ShortMessages);
				int intNextID = 1;
				foreach (ShortMessage objStored in arrAll) {
					int intID;
					if (int.TryParse(objStored.ID, out intID) && intID >= intNextID)
						intNextID = intID + 1;
				}
				foreach (ShortMessage objMessage in arrMessages) {
					if (objMessage == null)
						continue;
					objMessage.ID = (intNextID++).ToString();
					arrAll.Add(objMessage);
				}
				objMessages.ShortMessages = (ShortMessage[])arrAll.ToArray(typeof(ShortMessage));
				Store(objMessages);
			}
		}

		public void RemoveMessage(ShortMessage objMessage) {
			RemoveMessage(objMessage.ID);
		}

		/// <summary>Removes the message with this ID from the current folder.</summary>
		public void RemoveMessage(string strID) {
			lock (s_objLock) {
				Messages objMessages = Load();
				ArrayList arrKept = new ArrayList();
				foreach (ShortMessage objStored in objMessages.ShortMessages)
					if (objStored.ID != strID)
						arrKept.Add(objStored);
				objMessages.ShortMessages = (ShortMessage[])arrKept.ToArray(typeof(ShortMessage));
				Store(objMessages);
			}
		}

		public void DeleteAllMessages() {
			lock (s_objLock) {
				Store(new Messages());
			}
		}

		/// <summary>Sets the read flag (0 unread, 1 read) of the message with this ID.</summary>
		public void SetMessageReadStatus(string strID, int intStatus) {
			lock (s_objLock) {
				Messages objMessages = Load();
				foreach (ShortMessage objStored in objMessages.ShortMessages)
					if (objStored.ID == strID)
						objStored.Read = intStatus;
				Store(objMessages);
			}
		}

		/// <summary>Gives the read flag of the message with this ID as text; leaves it as it is when there is no such message.</summary>
		public void GetMessageReadStatus(string strID, ref string strStatus) {
			foreach (ShortMessage objStored in GetMessages().ShortMessages)
				if (objStored.ID == strID)
					strStatus = objStored.Read.ToString();
		}

		/// <summary>Marks the message with this ID as not sent.</summary>
		public void MarkasFailed(ShortMessage objMessage) {
			lock (s_objLock) {
				Messages objMessages = Load();
				foreach (ShortMessage objStored in objMessages.ShortMessages)
					if (objStored.ID == objMessage.ID)
						objStored.MSGID = "Failed";
				objMessage.MSGID = "Failed";
				Store(objMessages);
			}
		}

		/// <summary>Clears the failed mark of every message in the current folder, so they are sent again.</summary>
		public void ChangeMessageStatus() {
			lock (s_objLock) {
				Messages objMessages = Load();
				foreach (ShortMessage objStored in objMessages.ShortMessages)
					if (objStored.MSGID.Trim() == "Failed")
						objStored.MSGID = "";
				Store(objMessages);
			}
		}

		private Messages Load() {
			string strPath = GetMessagesXML();
			if (!File.Exists(strPath))
				return new Messages();
			Messages objMessages;
			using (FileStream objStream = new FileStream(strPath, FileMode.Open, FileAccess.Read))
				objMessages = (Messages)s_objSerializer.Deserialize(objStream);
			if (objMessages.ShortMessages == null)
				objMessages.ShortMessages = new ShortMessage[0];
			return objMessages;
		}

		/// <summary>Writes the folder with every column present: a null text is written as "".</summary>
		private void Store(Messages objMessages) {
			foreach (ShortMessage objMessage in objMessages.ShortMessages) {
				objMessage.From = objMessage.From == null ? "" : objMessage.From;
				objMessage.To = objMessage.To == null ? "" : objMessage.To;
				objMessage.Recvd_Sent_Date = objMessage.Recvd_Sent_Date == null ? "" : objMessage.Recvd_Sent_Date;
				objMessage.SMSMessage = objMessage.SMSMessage == null ? "" : objMessage.SMSMessage;
				objMessage.MSGID = objMessage.MSGID == null ? "" : objMessage.MSGID;
				objMessage.Acknowledge = objMessage.Acknowledge == null ? "" : objMessage.Acknowledge;
				objMessage.PDUMessage = objMessage.PDUMessage == null ? "" : objMessage.PDUMessage;
				objMessage.CTID = objMessage.CTID == null ? "" : objMessage.CTID;
			}
			string strPath = GetMessagesXML();
			Directory.CreateDirectory(Path.GetDirectoryName(strPath));
			using (FileStream objStream = new FileStream(strPath, FileMode.Create, FileAccess.Write))
				s_objSerializer.Serialize(objStream, objMessages);
		}
	}
}
