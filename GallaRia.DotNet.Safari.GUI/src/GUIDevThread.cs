/*
 * Runs device detection once on a background thread and records whether a detected GPRS device is
 * unsupported by the running edition. StartDevsThread resets the shared static flags and then
 * starts DevProcess. DevProcess starts services, builds the connection manager and status objects
 * in GUIContext, waits for detection to finish and then scans the devices. Other code reads
 * OEMNotSupported and IsThreadRunning from those statics, and StopDevsThread aborts the thread.
 */
using System;
using System.Collections;
using System.Threading;
using GallaRia.DotNet.Safari.Management;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// This class is responsible for detecting the devices.
	/// </summary>
	public class GUIDevThread
	{
		/// <summary>
		/// The single worker thread. StartDevsThread creates it, and StopDevsThread and
		/// IsThreadRunning use it, so both need StartDevsThread to have run first.
		/// </summary>
		private static System.Threading.Thread m_thrdDevs;
		
		/// <summary>
		/// Set once a device fails the edition checks in DevProcess. Only the next StartDevsThread
		/// clears it again.
		/// </summary>
		private static bool m_blnOEMNotSupported;
		
		/// <summary>
		/// True from the start of DevProcess until its finally block, whether the thread ends
		/// normally or by abort, or until an error leads to the shutdown.
		/// </summary>
		private static bool m_blnRunning;

		public static void StartDevsThread()
		{
			// Both flags are reset before the thread starts, so a reader never sees the result of
			// an earlier run.
			m_blnOEMNotSupported = false;
			m_blnRunning = false;

            m_thrdDevs = new System.Threading.Thread(new ThreadStart(DevProcess));
            m_thrdDevs.IsBackground = true; //prevents thread from preventing app exit on File > Exit
            m_thrdDevs.Start();
		}

		public static void StopDevsThread()
		{
			// Abort raises ThreadAbortException inside DevProcess. Join then waits at most 2000 ms
			// for the thread to end and returns either way.
			m_thrdDevs.Abort();
			m_thrdDevs.Join(2000);
		}

		public static bool OEMNotSupported
		{
			get
			{
				return m_blnOEMNotSupported;
			}
		}

		public static bool IsThreadRunning
		{
			get
			{
				// Both conditions must hold. ThreadState is Running only while the thread
				// executes, not while it is blocked in Sleep, so this reads false during most of
				// the detection wait.
				return (((m_thrdDevs.ThreadState & ~System.Threading.ThreadState.Background) == System.Threading.ThreadState.Running) && (m_blnRunning == true));
			}
		}
		
		private static void DevProcess()
		{
			try
			{
				m_blnRunning = true;

                // Services start first. The manager and status object built below are published
                // through GUIContext for the rest of the GUI.
                GUIContext.StartServices();

				GUIContext.AppConManager = new GallaRia.DotNet.Safari.Management.ConnectionManager();
				GUIContext.AppConManager.URL = AppData.readKey("KeyURL");
				// This is pointing to the "Bearers" folder.
				GUIContext.AppConManager.PluginPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,	System.Configuration.ConfigurationSettings.AppSettings["FolderBearerDlls"].ToString());

				#region Status
					GUIContext.AppConStatus = new GallaRia.DotNet.Safari.Management.ActiveStatus();
					// The status object is tied to the same manager instance that the rest of the
					// application uses.
					GUIContext.AppConStatus.ConMgr = GUIContext.AppConManager;
				#endregion

				// DetectDevices returns before detection ends, so the loop polls IsDetectingDevice
				// once a second until it clears.
				GUIContext.AppConManager.DetectDevices();
				while (GUIContext.AppConManager.IsDetectingDevice)
					System.Threading.Thread.Sleep(1000);
					
				if (GUIContext.AppConManager.Devices != null)
				{
					ArrayList arrDevs = GUIContext.AppConManager.Devices;
					if (arrDevs.Count > 0)
					{
						for(int i = 0; i < arrDevs.Count; i++)
						{
							HardwareDevice objDev = (HardwareDevice)arrDevs[i];
							// Only GPRS devices are checked. A manufacturer outside this list is
							// unsupported in every edition, and the edition rules below then
							// narrow things further. For example, a Nokia GPRS device passes in
							// Standard but is flagged in OEM LightSpeed, where only
							// GPRS+Wireless_LAN is allowed. In Standard and StandardForCloud,
							// GPRS+Wireless_LAN is the one that gets flagged.
							if (objDev.Bearer == "GPRS")
							{
								if (objDev.Manufacturer != "Sony Ericsson" &&
									objDev.Manufacturer != "WCM" &&
									objDev.Manufacturer != "Sierra Wireless Inc" &&
									objDev.Manufacturer != "Nokia" &&
									objDev.Manufacturer != "GPRS+Wireless_LAN" &&
									objDev.Manufacturer != "Novatel Wireless Inc")
								{
									m_blnOEMNotSupported = true;
									// The scan stops at the first unsupported device, because one
									// is enough to set the flag.
									break;
								}
							}

							if (GUIContext.ZafariEdition == ZMEdition.OEM &&
								GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
							{
								if (objDev.Bearer == "GPRS" &&
									objDev.Manufacturer != "GPRS+Wireless_LAN")
								{
									m_blnOEMNotSupported = true;
									break;
								}
							}
							else if (GUIContext.ZafariEdition == ZMEdition.Standard ||
								GUIContext.ZafariEdition == ZMEdition.StandardForCloud)
							{
								if (objDev.Bearer == "GPRS" &&
									objDev.Manufacturer == "GPRS+Wireless_LAN")
								{
									m_blnOEMNotSupported = true;
									break;
								}
							}
						}
					}
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				// Any failure while starting services or detecting is logged, and then the
				// application is shut down. The flag is cleared first, so terminateApp, running
				// on this thread, does not abort it before the shutdown is done.
				GUIContext.AppBugsHandler.Log(ex, false);
				m_blnRunning = false;
				GUIContext.terminateApp();
			}			
			finally
			{
				m_blnRunning = false;
			}
		}
	}
}
