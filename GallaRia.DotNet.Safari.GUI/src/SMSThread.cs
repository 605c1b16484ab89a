/*
 * Sends the SMS messages queued in the outbox folder through the active connection device and
 * files each one by its result. Start runs RetrieveUnSentMessages on the caller's thread. That
 * method reads the outbox through SMSManager, sends one message at a time with SendMessageToSIM,
 * and rereads the folder after each attempt. A sent message moves to sent items and flags
 * OutboxStatus as modified, while a failed one is marked failed in the outbox. All state is
 * static, so every caller shares one run.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using GallaRia.DotNet.Safari;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Management;

namespace GallaRia.DotNet.Safari.GUI
{
	public class SMSThread
	{
		public SMSThread()
		{
			blSMSThreadFree = false;
		}
		
		private static Thread SendSMSThread;
		/// <summary>
		/// Built once, when the class is first used, from the FolderMessages app setting under the
		/// startup folder, and ends with a backslash.
		/// </summary>
		private static string MessageFolderPath = Application.StartupPath + "\\" + System.Configuration.ConfigurationSettings.AppSettings["FolderMessages"].ToString() +@"\";
		private static SMSManager objSMSManager = null;	
		/// <summary>
		/// Filled by SendSMS through ref and read right after a successful send to become the sent
		/// message's MSGID.
		/// </summary>
		private static uint uintRefNo = 0;	
		private static Messages objMessages = null;
		private delegate void TransferSMS();

		private static bool SendMessageToSIM(ShortMessage objShortMessage)
		{
			string objMessage = "";
			int ret = 0;
			uintRefNo = 0;

			Device objCurrDevice;
			HardwareDevice objCurrHDev = new HardwareDevice();
			try
			{


				// The selected hardware device of the GPRS wrapper decides the send format; with
				// no wrapper or no selection, a blank HardwareDevice is used.
				objCurrDevice = (Device)GUIFuncLib.getDevWrapper("GPRS");
				if(objCurrDevice != null && objCurrDevice.SelectedHDevIndex != -1)
					objCurrHDev = (HardwareDevice)objCurrDevice.DetectedDevices[objCurrDevice.SelectedHDevIndex];

				if(GUIContext.AppConManager.ActiveDevice == null)
					return false;
				try
				{
					// The OEM edition with that card, or a device whose manufacturer string
					// matches, gets the prebuilt PDU form with an empty recipient; every other
					// device gets the plain text plus the To number.
					if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed) ||
						objCurrHDev.Manufacturer.IndexOf("Sony Ericsson") >= 0)
					{
						objMessage = objShortMessage.PDUMessage;
						ret = GUIContext.AppConManager.SendSMS(objMessage,"", ref uintRefNo);

					}
					else
						ret = GUIContext.AppConManager.SendSMS(objShortMessage.SMSMessage,objShortMessage.To, ref uintRefNo);					
				}
				catch(Exception objException)
				{	
					return false;					
				}
  
				// A return code of zero is the only success.
				if(ret==0)
					return true;
				else
					return false;
			}
			catch(Exception objEx)
			{
				return false;
			}

		}
		private static Boolean blSMSThreadFree=false;

		private static void StartThread()
		{
		}

		// Routine to retrieve all unsent SMSs from outbox and send them
		private static void RetrieveUnSentMessages()
		{
			int intMsgCount = 0;

			objSMSManager = new SMSManager();
			objSMSManager.SMSFolderPath = MessageFolderPath;

			objSMSManager.MessagesFolder = SMSFolderType.OUTBOX;
			Messages objMessages = objSMSManager.GetMessages();

			if(objMessages == null)
				return;

			objSMSManager.ChangeMessageStatus();

			intMsgCount = objMessages.ShortMessages.Length;
			// Each pass sends at most one message and then rereads the outbox, because that send
			// moves or marks the message and the old list is stale. The loop stops when the outbox
			// is empty or unreadable, or when a pass finds only messages whose MSGID reads Failed.
			// Example: outbox A and B, with B already failed; pass one sends A, pass two finds
			// only B and ends.
			while(intMsgCount > 0)
			{
				bool blProcessed = false;
				if(objMessages != null)
				{
					foreach(ShortMessage objShortMessage in objMessages.ShortMessages)
					{	// Put a condition that it should send only unsent messages
						if(objShortMessage.MSGID.Trim() != "Failed")
						{
							blProcessed = true;
							if(SendMessageToSIM(objShortMessage))
							{						
								// MessagesFolder chooses the folder the next call acts on, so it
								// is set before each remove, save or mark.
								objSMSManager.MessagesFolder = SMSFolderType.OUTBOX;
								objSMSManager.RemoveMessage(objShortMessage);
								
								objSMSManager.MessagesFolder = SMSFolderType.SENTITEMS;
								objShortMessage.MSGID = uintRefNo.ToString();
								objSMSManager.SaveMessage(objShortMessage);
								m_intOutboxStatus = 1;
							}
							else		// If Unable to send mark as failed.
							{								
								objSMSManager.MessagesFolder = SMSFolderType.OUTBOX;
								objSMSManager.MarkasFailed(objShortMessage);
							}
							break; // Break from inner loop to move from item to item
						}
					}
				}

				objSMSManager.MessagesFolder = SMSFolderType.OUTBOX;
				objMessages = objSMSManager.GetMessages();

				if(objMessages == null)
					break;

				intMsgCount = objMessages.ShortMessages.Length;
				if(!blProcessed)
					break;
			}
			objMessages = null;
			objSMSManager = null;
		}

		private static int m_intOutboxStatus = 0; // 0: Noop, 1:Modified
		public static int OutboxStatus
		{
			get{ return m_intOutboxStatus;}
			set{ m_intOutboxStatus = value;}
		}

		public static bool ConfigureSMS()
		{
			try
			{
				if(GUIContext.AppConManager.HasSMSCapability == true)
				{
					int intRetVal = GUIContext.AppConManager.ConfigureSMS();

					if (intRetVal == 0)
						return true;
					else
						return false;
				}
				else
					return false;
			}
			catch(Exception Ex)
			{
				return false;
			}
		}
		
		/// <summary>
		/// Completion callback for an asynchronously invoked TransferSMS; EndInvoke finishes that
		/// call, and then the busy flag is cleared.
		/// </summary>
		private static void EndProcess(IAsyncResult iAResult)
		{
			TransferSMS tDelegate = (TransferSMS)((System.Runtime.Remoting.Messaging.AsyncResult)iAResult).AsyncDelegate;
		
			tDelegate.EndInvoke(iAResult);
			blSMSThreadFree = false;
		}

		public static bool blCallFromSendSMS_For_Abort=false;

		// To be called before starting
		public static void Start()
		{
 			// Runs the whole outbox flush synchronously, so the caller waits until every sendable
 			// message has been tried.
 			RetrieveUnSentMessages();	//Retrieve Unsent Messages
		}
		
		// To be called to stop 
		public static void Stop()
		{
		}

		// To be called to suspend 
		public static void Suspend()
		{
			if(SendSMSThread != null)
			{
				if(SendSMSThread.IsAlive)				
					SendSMSThread.Suspend();			
			}
		}

		// To be called to resume 
		public static void Resume()
		{
			if(SendSMSThread != null)
			{
				if(SendSMSThread.IsAlive)
					SendSMSThread.Resume();				
			}
		}

		public static void GetSIMInbox()
		{			
		}

	}
}
