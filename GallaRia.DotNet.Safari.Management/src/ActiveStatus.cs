/*
 * Runs one background thread that polls the wrapper in DeviceWrapper every PollInterval
 * milliseconds and turns what it reads into events. Each pass reads statistics for that wrapper.
 * It then uses the GPRS and WLAN wrappers found through ConMgr for signal strength, network state,
 * SMS store setup, receipts, new messages and wireless scans; the slower tasks run only on passes
 * whose counter is a multiple of 4, 5, 7 or 8. Start launches the thread once. Suspend and Resume
 * toggle m_blnPoll, which the loop checks between steps, and the loop sets m_blnSuspended once it
 * is idle.
 */
using System;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using GallaRia.DotNet.Safari.Bugs;
using GallaRia.DotNet.Safari.Modules;

namespace GallaRia.DotNet.Safari.Management
{
	/// <summary>
	/// Summary description for ActiveStatus.
	/// </summary>
	public class ActiveStatus : System.ComponentModel.Component
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The poller runs passes while this is true. Run rechecks it between steps, so clearing it
		/// stops a pass partway and sends the thread to its idle loop.
		/// </summary>
		private bool m_blnPoll;
		/// <summary>
		/// The wrapper whose statistics are read each pass. While it is null the thread sleeps
		/// without touching any device or advancing the pass counter.
		/// </summary>
		private Device m_objDevWrapper = null;
		/// <summary>
		/// Created once in the constructor, so Start can be called only once; later pauses go
		/// through Suspend and Resume.
		/// </summary>
		private Thread m_thrdPoller;
		/// <summary>
		/// Latest figures copied from the device each pass; resetStats clears them.
		/// </summary>
		private ConnectionStats m_objStats;
		/// <summary>
		/// Milliseconds slept after each pass and between checks while idle. At 3000, a task on
		/// every seventh pass runs roughly every 21 seconds, plus the time the passes themselves
		/// take.
		/// </summary>
		private int m_intInterval = 3000;
		private BugsHandler m_objBugHandler;
		/// <summary>
		/// Set true by Run when it has left the polling loop and false when it re-enters it;
		/// Suspend waits on this.
		/// </summary>
		private bool m_blnSuspended;
		private ConnectionManager m_objConMgr;
		/// <summary>
		/// Cleared by Run when the GPRS service status changes to 2 or 99 on a selected device with
		/// a fixed manufacturer name, and set again on other status changes. The step that raises
		/// SMSSend reads it through CanCallSIMFuncs.
		/// </summary>
		private bool m_blnCanCallSIMFuncs;

		public bool CanCallSIMFuncs{get{return m_blnCanCallSIMFuncs;}set{m_blnCanCallSIMFuncs = value;}}

		public Device DeviceWrapper
		{
			get
			{
				return m_objDevWrapper;
			}
			set
			{
				m_objDevWrapper = value;
			}
		}

		public int PollInterval
		{
			get
			{
				return m_intInterval;
			}
			set
			{
				m_intInterval = value;
			}
		}

		/// <summary>
		/// True once the thread has left the Unstarted state, including after it has ended.
		/// </summary>
		public bool HasStarted{get{return !(m_thrdPoller.ThreadState == System.Threading.ThreadState.Unstarted);}}

		public event ZafariEventHandler Connected;
		public event ZafariEventHandler Disconnected;
		public event ZafariEventHandler SMSArrived;
		public event ZafariEventHandler SMSAckArrived;
		public event ZafariEventHandler SMSSend;
		public event ZafariEventHandler SignalStrengthChanged;
		public event ZafariEventHandler VPNOff;
		public event ZafariEventHandler VPNOn;
		public event ZafariEventHandler BytesTransferred;
		public event ZafariEventHandler SMSConfigured;
		/// <summary>
		/// NetworkStateChanged carries a LAN or GSM/GPRS status value,
		/// SpecificSignalStrengthChanged a bearer name and a signal value, and NetworksAutoScanned
		/// a bearer name and a count of networks.
		/// </summary>
		public event ZafariNetworkStateChangedEventHandler NetworkStateChanged;
		public event ZafariSpecificSignalStrengthHandler SpecificSignalStrengthChanged;
		public event ZafariNetworkAutoScanHandler NetworksAutoScanned;

		/// <summary>
		/// Supplies the DeviceWrappers dictionary searched by getDevWrapper and the
		/// IsNetworkConnected flag. It must be set before any pass runs with a non-null
		/// DeviceWrapper, since every such pass looks up the GPRS wrapper.
		/// </summary>
		public ConnectionManager ConMgr
		{
			get {return m_objConMgr;}
			set {m_objConMgr = value;}
		}

		/// <summary>
		/// Unlike the parameterless constructor, this one names the thread and leaves
		/// m_blnCanCallSIMFuncs unset, although Run sets it to true when the thread begins.
		/// </summary>
		public ActiveStatus(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
			m_blnPoll = false;
			m_objStats = new ConnectionStats();
			m_thrdPoller = new Thread(new ThreadStart(this.Run));
			m_thrdPoller.Name = "ActiveStatusThread";
			m_objBugHandler = BugsHandler.getHandler();
			m_intInterval = 3000;
		}

		/// <summary>
		/// Leaves the thread unnamed and sets m_blnCanCallSIMFuncs to true before any pass.
		/// </summary>
		public ActiveStatus()
		{
			InitializeComponent();
			m_blnPoll = false;
			m_objStats = new ConnectionStats();
			m_thrdPoller = new Thread(new ThreadStart(this.Run));
			m_objBugHandler = BugsHandler.getHandler();
			m_intInterval = 3000;
			m_blnCanCallSIMFuncs = true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Zeroes signal strength, byte counters and duration in the kept snapshot. LinkSpeed keeps
		/// its last value, and the next pass with statistics overwrites the counters again.
		/// </summary>
		public void resetStats()
		{
			m_objStats.SignalStrength = m_objStats.BytesReceived = m_objStats.BytesSent = 0;
			m_objStats.ConnectionDuration = 0;
		}

		/// <summary>
		/// Sets the flag before starting the thread so Run enters its polling loop at once.
		/// Thread.Start throws if called a second time, so restarts go through Resume.
		/// </summary>
		public void Start()
		{
			m_blnPoll = true;
			m_thrdPoller.Start();
		}

		/// <summary>
		/// Only clears the flag and returns without waiting. The thread stays alive in Run's idle
		/// loop, and Resume can restart polling.
		/// </summary>
		public void Stop()
		{
			lock(this)
			{
				m_blnPoll = false;
			}
		}

		/// <summary>
		/// Returns at once if the thread never started or is already suspended. Otherwise it blocks
		/// the caller, checking once a second, until Run reports it is idle; the wait can last the
		/// rest of the current pass plus one PollInterval sleep.
		/// </summary>
		public void Suspend()
		{
			if (this.m_thrdPoller.ThreadState == System.Threading.ThreadState.Unstarted || m_blnSuspended == true)
				return;
			lock (m_blnPoll.GetType())
			{
				m_blnPoll = false;
			}
			while (m_blnSuspended == false)
			{
				m_objBugHandler.TraceMessage("ActiveStatus Run", "Waiting for suspension of status retrieval...");
				Thread.Sleep(1000);
			}
		}

		
		/// <summary>
		/// Clears the flag, then aborts the poller thread and waits for it to end; the thread
		/// cannot be started again afterwards.
		/// </summary>
		public void FullStop()
		{
			lock(this)
			{
				m_blnPoll = false;
			}
			m_thrdPoller.Abort();
			m_thrdPoller.Join();
		}
		/// <summary>
		/// Run notices the flag only after its idle sleep, so polling restarts up to one
		/// PollInterval later, and m_blnSuspended turns false at that point.
		/// </summary>
		public void Resume()
		{
			if (m_blnPoll == true)
				return;
			lock (m_blnPoll.GetType())
			{
				m_blnPoll = true;
			}
		}

		/// <summary>
		/// Forwards the wrapper's SMS notification with a fresh, empty ZafariEventArgs, so handlers
		/// get no message array here, unlike the SMSArrived raised from Run.
		/// </summary>
		protected void OnSMSArrived(object sender, EventArgs e)
		{
			if(SMSArrived != null)
			{
				ZafariEventArgs args = new ZafariEventArgs();
				SMSArrived(sender, args);
			}
		}

		/// <summary>
		/// Same pattern as OnSMSArrived, for receipts raised by the wrapper, forwarded through
		/// SMSAckArrived.
		/// </summary>
		protected void OnSMSAcknowledged(object sender, EventArgs e)
		{
			if(SMSAckArrived != null)
			{
				ZafariEventArgs args = new ZafariEventArgs();
				SMSAckArrived(sender, args);
			}
		}

		/// <summary>
		/// Traces the change, then forwards the original sender with empty args, so handlers see no
		/// statistics.
		/// </summary>
		protected void OnConnection(object sender, EventArgs e)
		{
			m_objBugHandler.TraceMessage("ActiveStatus OnConnection", "Connected to network.");
			if(Connected != null)
			{
				ZafariEventArgs args = new ZafariEventArgs();
				Connected(sender, args);
			}

		}

		protected void OnDisconnection(object sender, EventArgs e)
		{
			m_objBugHandler.TraceMessage("ActiveStatus OnDisconnection", "Disconnected from network.");
			if(Disconnected != null)
			{
				ZafariEventArgs args = new ZafariEventArgs();
				Disconnected(sender, args);
			}
		}

		protected void OnSignalStrengthChanged(object sender, EventArgs e)
		{
			if(SignalStrengthChanged != null)
			{
				ZafariEventArgs args = new ZafariEventArgs();
				SignalStrengthChanged(sender, args);
			}
		}

		/// <summary>
		/// Walks the values of ConMgr.DeviceWrappers and stops at the first whose Bearer equals
		/// strBearer. Null comes back when nothing matches or when the dictionary is null or
		/// empty. Throws if ConMgr is unset.
		/// </summary>
		private Device getDevWrapper(string strBearer)
		{	
			Device objDevWrapper = null;
			if (m_objConMgr.DeviceWrappers != null)
			{
				IDictionaryEnumerator objDevEnum = m_objConMgr.DeviceWrappers.GetEnumerator();

				while(objDevEnum.MoveNext())
				{
					objDevWrapper = (Device) objDevEnum.Value;
					if (objDevWrapper.Bearer == strBearer)
						break;
					objDevWrapper = null;
				}
			}
			else
				m_objBugHandler.Log("ActiveStatus getDevWrapper", "No wrappers available.");

			return objDevWrapper;
		}

		private void beginInvokeEach(ZafariEventHandler objHandler, ZafariEventArgs objArgs)
		{
			foreach (ZafariEventHandler objTarget in objHandler.GetInvocationList())
				objTarget.BeginInvoke(null, objArgs, null, null);
		}

		/// <summary>
		/// Thread body: an outer endless loop idles while m_blnPoll is false, and an inner loop
		/// runs one pass per PollInterval while it is true. The method ends only when the thread is
		/// aborted.
		/// </summary>
		private void Run()
		{
			// Declared outside the loops, so it keeps the last successful read; a pass whose read
			// is skipped or fails reuses those figures.
			ConnectionStats objCurrentStats = null;
			// Signal figures from the GPRS wrapper when it is not the active one. If a read
			// throws, the earlier object is kept and raised again.
			ConnectionStats objPreviousStats = new ConnectionStats();
			// Each event that sets fields gets a fresh args object, so handlers running on pool
			// threads never see their fields overwritten by later events.
			ZafariEventArgs args = new ZafariEventArgs();
			// Counts passes that had a DeviceWrapper, and the modulo tests below spread slower
			// work over those passes. For example, at pass 20 the receipt step (20 % 5) and the
			// network-state step (20 % 4) run, but the SMS steps (20 % 7) and the scan (20 % 8) do
			// not.
			uint lng = 0;
			int intAck = 0;
			uint intSelectedMessage = 0;
			uint intStorage = 0;
			// Service status, type and roaming values from before the GPRS wrapper's refresh,
			// compared afterwards to detect a change.
			uint selMsgServStatus = 0;
			uint selMsgServType = 0;
			uint selMsgRoamStatus = 0;
			m_blnCanCallSIMFuncs = true;
			while (true)
			{
				while (m_blnPoll == true)
				{
					// Marks the loop active again on each pass, so a later Suspend waits until the
					// idle branch is reached.
					lock(m_blnSuspended.GetType())
					{
						m_blnSuspended = false;
					}
				
					if (m_objDevWrapper != null)
					{
						// Only wrappers implementing IConnection supply statistics; others skip
						// straight to the GPRS, SMS and scan tasks.
						if (m_objDevWrapper.GetType().GetInterface("IConnection") != null)
						{
							if (m_objDevWrapper.Bearer == "GPRS")
							{
								// GPRS statistics are read only while attached to GPRS or UMTS, or
								// when the selected device's description contains a fixed model
								// string, in which case they are read regardless of attach state.
								if (((IGPRSNetworkStats)m_objDevWrapper).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)m_objDevWrapper).GPRSStatus == GSM_GPRS_Status.UMTS_Attached || (m_objDevWrapper.SelectedHDevIndex != -1 && m_objDevWrapper.DetectedDevices[m_objDevWrapper.SelectedHDevIndex].DeviceDesc.IndexOf("Nokia D211") >= 0))
								{
									try
									{
										lock(m_objDevWrapper)
										{
											objCurrentStats = ((IConnection) m_objDevWrapper).ConnectionStatistics;
										}
									}
									catch(Exception e)
									{
										m_objBugHandler.Log(e, false);
									}
								}
							}
							else if (m_objDevWrapper.Bearer == "LAN")
							{
								// LAN and WLAN figures are read unless the wrapper reports itself
								// disconnected; any other bearer is always read.
								if (((ILANStats) m_objDevWrapper).LanStatus != LAN_Status.LAN_Disconnected)
								{
									try
									{
										lock(m_objDevWrapper)
										{
											objCurrentStats = ((IConnection) m_objDevWrapper).ConnectionStatistics;
										}
									}
									catch(Exception e)
									{
										m_objBugHandler.Log(e, false);
									}
								}
							}
							else if (m_objDevWrapper.Bearer == "WLAN")
							{
								if (((IWLan_Stats)m_objDevWrapper).WLanStatus != WLAN_Status.WLAN_Disconnected)
								{
									try
									{
										lock(m_objDevWrapper)
										{
											objCurrentStats = ((IConnection) m_objDevWrapper).ConnectionStatistics;
										}
									}
									catch(Exception e)
									{
										m_objBugHandler.Log(e, false);
									}
								}
							}
							else
							{
								try
								{
									lock(m_objDevWrapper)
									{
										objCurrentStats = ((IConnection) m_objDevWrapper).ConnectionStatistics;
									}
								}
								catch(Exception e)
								{
									m_objBugHandler.Log(e, false);
								}
							}

							// Each m_blnPoll check between steps lets Stop or Suspend end the pass
							// without running the remaining tasks.
							if (m_blnPoll == false)
								break;

							if (objCurrentStats != null)
							{
								// Signal strength is reported for GPRS only while attached, never
								// for LAN, and for other bearers together with FullSignalStrength.
								// Events raised by BeginInvoke run on pool threads, so this loop
								// does not wait for their handlers.
								if (m_objDevWrapper.Bearer == "GPRS")
								{
									if (((IGPRSNetworkStats)m_objDevWrapper).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)m_objDevWrapper).GPRSStatus == GSM_GPRS_Status.UMTS_Attached)
									{
										m_objStats.SignalStrength = objCurrentStats.SignalStrength;
										if (SignalStrengthChanged != null)
										{
											m_objBugHandler.TraceMessage("ActiveStatus Run", "Signal strength changed to " + objCurrentStats.SignalStrength);
											args = new ZafariEventArgs();
											args.SignalStrength = objCurrentStats.SignalStrength;
											beginInvokeEach(SignalStrengthChanged, args);
										}
									}
								}
								else if (m_objDevWrapper.Bearer != "LAN")
								{
									m_objStats.SignalStrength = objCurrentStats.SignalStrength;
									if (SignalStrengthChanged != null)
									{
										m_objBugHandler.TraceMessage("ActiveStatus Run", "Signal strength changed to " + objCurrentStats.SignalStrength);
										args = new ZafariEventArgs();
										args.SignalStrength = objCurrentStats.SignalStrength;
										args.FullSignalStrength = objCurrentStats.FullSignalStrength;
										beginInvokeEach(SignalStrengthChanged, args);
									}
								}
								if (m_blnPoll == false)
									break;
								m_objStats.BytesReceived = objCurrentStats.BytesReceived;
								m_objStats.BytesSent = objCurrentStats.BytesSent;
								m_objStats.LinkSpeed = objCurrentStats.LinkSpeed;
								// The byte event fires only if a counter is above zero.
								// objShortMessages is cleared first so handlers do not see
								// messages left over from an SMS event.
								if (BytesTransferred != null)
									if (m_objStats.BytesSent > 0 || m_objStats.BytesReceived > 0)
									{
										args = new ZafariEventArgs();
										args.BytesRecd = objCurrentStats.BytesReceived;
										args.BytesSent = objCurrentStats.BytesSent;
										args.LinkSpeed = objCurrentStats.LinkSpeed;
										args.objShortMessages = null;
										try
										{
											beginInvokeEach(BytesTransferred, args);
										}
										catch (Exception e)
										{
											m_objBugHandler.Log(e, false);
										}
									}
							}
						}

						if (m_blnPoll == false)
							break;
						// When the active wrapper is not the GPRS one, the GPRS signal is still
						// reported, keyed by the bearer name "GPRS", as long as that wrapper is
						// initialised and attached.
						Device objGPRSw_WANDevWrapper = this.getDevWrapper("GPRS");
						if (objGPRSw_WANDevWrapper != null && m_objDevWrapper != objGPRSw_WANDevWrapper && ((ISIM)objGPRSw_WANDevWrapper).DeviceFullyInitialized)
							if (((IGPRSNetworkStats)objGPRSw_WANDevWrapper).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objGPRSw_WANDevWrapper).GPRSStatus == GSM_GPRS_Status.UMTS_Attached)
							{
								try
								{
									lock(objGPRSw_WANDevWrapper)
									{
										objPreviousStats = ((IConnection) objGPRSw_WANDevWrapper).ConnectionStatistics;
									}
								}
								catch (Exception)
								{
								}
								if (SpecificSignalStrengthChanged != null)
									foreach (ZafariSpecificSignalStrengthHandler objTarget in SpecificSignalStrengthChanged.GetInvocationList()) objTarget.BeginInvoke("GPRS", objPreviousStats.SignalStrength, null, null);
							}

						if (m_blnPoll == false)
							break;
						// Retrieve SMS Acks
						if (lng % 5 == 0)
						{
							// Runs on passes 0, 5, 10 and so on. The wrapper must expose ISMS, be
							// initialised and enabled, be registered on a network and report SIM
							// OK before receipts are read.
							Device objSMSDevWrapper = this.getDevWrapper("GPRS");
							if (objSMSDevWrapper != null && objSMSDevWrapper.GetType().GetInterface("ISMS") != null)
								if (((ISIM)objSMSDevWrapper).DeviceFullyInitialized && objSMSDevWrapper.IsDeviceEnabled && ((INetworkSelection)objSMSDevWrapper).ActiveNetwork != string.Empty && (SIMStatus)((ISIM)objSMSDevWrapper).GetSIMStatus() == SIMStatus.SIM_OK)
								{
									try
									{
										ISIM objSMS = (ISIM) objSMSDevWrapper;
										intAck = 0;
										intSelectedMessage = 0;
										intStorage = 0;
										int intArraySize = 0;
										ShortMessage[] arrLastSM = null;
										try
										{
											lock(objSMSDevWrapper)
											{
												// A return of 0 counts as success, and arrLastSM
												// then holds the stored receipts. They are delivered
												// through SMSArrived, synchronously on this thread.
												intAck = objSMS.SaveAcknowledgements(ref intArraySize, ref arrLastSM);
											}
										}
										catch(Exception e)
										{
											m_objBugHandler.Log(e, false);
										}
										if (intAck == 0)
											if (arrLastSM != null)
											{
												m_objBugHandler.Log("ActiveStatus", "Preparing to fire " + intSelectedMessage.ToString() + " SMS acknowledge arrived...");
												args = new ZafariEventArgs();
												args.objShortMessages = arrLastSM;
												if (SMSArrived != null)
												{
													SMSArrived(this, args);
													m_objBugHandler.Log("ActiveStatus", "Fired " + intSelectedMessage.ToString() + " SMS acknowledge arrived...");
												}
											}
											else
												m_objBugHandler.Log("ActiveStatus Run", "No SMS acknowledge retrieved.");
									}
									catch(Exception e)
									{
										m_objBugHandler.Log(e, false);
									}
								}
						}
					
						if (m_blnPoll == false)
							break;
						//Get LAN status
						if (m_objDevWrapper.Bearer=="LAN")
						{
							// For a LAN wrapper, the status is refreshed and NetworkStateChanged
							// raised on every pass, whether or not the status changed.
							try
							{
								lock (m_objDevWrapper)
								{
									((ILANStats)m_objDevWrapper).getNetworkStats();
									if(this.NetworkStateChanged != null)
										foreach (ZafariNetworkStateChangedEventHandler objTarget in NetworkStateChanged.GetInvocationList()) objTarget.BeginInvoke(((ILANStats)m_objDevWrapper).LanStatus, null, null);
								}
							}
							catch (Exception e)
							{
								m_objBugHandler.Log(e, false);
							}
						}
						if (m_blnPoll == false)
							break;
						//Get GPRS Network stats
						if (lng % 4 == 0)
						{
							// Every fourth pass, a ready GPRS wrapper has its service status, type
							// and roaming values snapshotted, refreshed under lock and compared;
							// nothing below runs unless one of them changed.
							Device objConnDevWrapper = getDevWrapper("GPRS");
							if (objConnDevWrapper != null && objConnDevWrapper.Bearer == "GPRS" && ((ISIM)objConnDevWrapper).DeviceFullyInitialized && (((ISIM)objConnDevWrapper).GetSIMStatus() == SIMStatus.SIM_OK) && objConnDevWrapper.IsDeviceEnabled)
							{
								selMsgServStatus = ((IGPRSNetworkStats)objConnDevWrapper).ServiceStatus;
								selMsgServType = ((IGPRSNetworkStats)objConnDevWrapper).ServiceType;
								selMsgRoamStatus = ((IGPRSNetworkStats)objConnDevWrapper).RoamingType;
								try
								{
									lock (objConnDevWrapper)
									{
										((IGPRSNetworkStats)objConnDevWrapper).getNetworkStats();
									}
								}
								catch (Exception e)
								{
									m_objBugHandler.Log(e, false);
								}
								if(((IGPRSNetworkStats)objConnDevWrapper).ServiceStatus != selMsgServStatus || ((IGPRSNetworkStats)objConnDevWrapper).ServiceType != selMsgServType || ((IGPRSNetworkStats)objConnDevWrapper).RoamingType != selMsgRoamStatus)
								{
									m_objBugHandler.Log("ActiveStatus Run", "Network status changed. Previous Status=" + selMsgServStatus.ToString()
										+ " Type=" + selMsgServType.ToString() + " New Status=" + ((IGPRSNetworkStats)objConnDevWrapper).ServiceStatus
										+ " Type=" + ((IGPRSNetworkStats)objConnDevWrapper).ServiceType.ToString());
									if (m_blnPoll == false)
										break;
									// Status 2 or 99 marks GSM as not available. The SIM-function
									// flag is cleared only for the fixed manufacturer name, and is
									// left unchanged when no device is selected.
									if(((IGPRSNetworkStats)objConnDevWrapper).ServiceStatus == 2 
										|| ((IGPRSNetworkStats)objConnDevWrapper).ServiceStatus == 99)
									{
										if (objConnDevWrapper.SelectedHDevIndex!= -1)
											// For Nokia phones only.
											if (objConnDevWrapper.DetectedDevices[objConnDevWrapper.SelectedHDevIndex].Manufacturer == "Nokia")
												m_blnCanCallSIMFuncs = false;
											else
												m_blnCanCallSIMFuncs = true;

										((IGPRSNetworkStats)objConnDevWrapper).GPRSStatus = GSM_GPRS_Status.GSM_Not_Available;
										if(this.NetworkStateChanged != null)
											foreach (ZafariNetworkStateChangedEventHandler objTarget in NetworkStateChanged.GetInvocationList()) objTarget.BeginInvoke(((IGPRSNetworkStats)objConnDevWrapper).GPRSStatus, null, null);
									}
									else if (((IGPRSNetworkStats)objConnDevWrapper).ServiceStatus == 0)
									{
										// Status 0 while not yet attached marks GSM as available.
										// When ServiceType is 2, it then starts a GPRS attach for
										// RoamingType 0 or a UMTS attach for RoamingType 1. An
										// already attached device, or any status other than 0, 2
										// or 99, only re-enables SIM functions.
										if (((IGPRSNetworkStats)objConnDevWrapper).GPRSStatus != GSM_GPRS_Status.GPRS_Attached && ((IGPRSNetworkStats)objConnDevWrapper).GPRSStatus != GSM_GPRS_Status.UMTS_Attached)
										{
											m_blnCanCallSIMFuncs = true;
											((IGPRSNetworkStats)objConnDevWrapper).GPRSStatus = GSM_GPRS_Status.GSM_Available;
											if (((IGPRSNetworkStats)objConnDevWrapper).ServiceType == 2)
											{
												if (((IGPRSNetworkStats)objConnDevWrapper).RoamingType == 0)
													((IGPRSNetworkStats)objConnDevWrapper).attachToGPRS();
												else if (((IGPRSNetworkStats)objConnDevWrapper).RoamingType == 1)
													((IGPRSNetworkStats)objConnDevWrapper).attachToUMTS();
											}
										}
										else
											m_blnCanCallSIMFuncs = true;
									
										// Raised after every status-0 change, carrying the
										// GPRSStatus as it stands after the attach attempt.
										if(this.NetworkStateChanged != null)
											foreach (ZafariNetworkStateChangedEventHandler objTarget in NetworkStateChanged.GetInvocationList()) objTarget.BeginInvoke(((IGPRSNetworkStats)objConnDevWrapper).GPRSStatus, null, null);
									}
									else
										// Phone Not Ready to be messed with.
										m_blnCanCallSIMFuncs = true;
								}
							}//End GPRS && SIMReady
						}
						if (m_blnPoll == false)
							break;
						// On every fifth pass after the first, SMSSend is raised synchronously,
						// but only if a device is selected. For a device matching the fixed model
						// string, it is raised while connected only if the active bearer is not
						// WLAN and SIM functions are allowed. While not connected, it is raised
						// only if the GPRS wrapper is attached and CanSendSMS is true. Other
						// devices raise it unconditionally.
						Device objConnRaiseDevWrapper = getDevWrapper("GPRS");
						if (lng > 0 && lng % 5 == 0)
							if (m_objDevWrapper.SelectedHDevIndex != -1)
								if (m_objDevWrapper.DetectedDevices[m_objDevWrapper.SelectedHDevIndex].DeviceDesc.IndexOf("Nokia D211") >= 0)
								{
									if (m_objConMgr.IsNetworkConnected)
									{
										// We don't want to check messages while the LAN wrapper is connected.
										if (m_objDevWrapper.Bearer != "WLAN" && this.CanCallSIMFuncs == true)
											if (SMSSend != null)
												SMSSend(this, args);
									}
									else if (((IGPRSNetworkStats)objConnRaiseDevWrapper).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objConnRaiseDevWrapper).GPRSStatus == GSM_GPRS_Status.UMTS_Attached)
										if (((ISMS)objConnRaiseDevWrapper).CanSendSMS)
											if (SMSSend != null)
												SMSSend(this, args);
								}
								else
									if (SMSSend != null)
										SMSSend(this, args);
						if (m_blnPoll == false)
							break;
						// Every seventh pass configures the SIM message store on a ready GPRS
						// wrapper until SMSConfigured turns true, which stops further attempts.
						// The event fires only on the pass where configuration succeeded.
						if (lng % 7 == 0)
						{
							Device objWrapper = getDevWrapper("GPRS");
							if (objWrapper != null)
								if (((ISIM)objWrapper).DeviceFullyInitialized)
									if (objWrapper.IsDeviceEnabled)
										if (((ISIM)objWrapper).GetSIMStatus() == SIMStatus.SIM_OK)
											if (((ISIM)objWrapper).SMSConfigured == false)
											{
												((ISIM)objWrapper).ConfigSMSPBook();
												if (((ISIM)objWrapper).SMSConfigured)
													if (SMSConfigured != null)
														beginInvokeEach(SMSConfigured, args);
											}
						}

						if (m_blnPoll == false)
							break;
						//WLAN AutoScan
						if (lng % 8 == 0)
						{
							// Every eighth pass starts a scan on the WLAN wrapper when it supports
							// auto scanning and is not already scanning. The lock keeps other
							// callers off the wrapper during the scan, and the event carries the
							// number of cached networks.
							Device objWrapper = getDevWrapper("WLAN");
							if (objWrapper != null)
								if(((IAutoScanForNetworks)objWrapper).CanAutoScan)
								{
									try
									{
										lock (objWrapper)
										{
											if (! ((IAutoScanForNetworks)objWrapper).IsAutoScanning)
											{
												m_objBugHandler.Log("ActiveStatus Run", "Auto scanning for networks...");
												((IAutoScanForNetworks)objWrapper).ScanForNetworks();
												if (NetworksAutoScanned != null && ((IAutoScanForNetworks)objWrapper).GetNetworksFromCache() != null)
													foreach (ZafariNetworkAutoScanHandler objTarget in NetworksAutoScanned.GetInvocationList()) objTarget.BeginInvoke("WLAN", ((IAutoScanForNetworks)objWrapper).GetNetworksFromCache().Length, null, null);
											}
										}
									}
									catch(Exception e)
									{
										m_objBugHandler.Log(e, false);
									}
								}
						}

						if (m_blnPoll == false)
							break;
						// Retrieve SMSs
						if (lng % 7 == 0)
						{
							// Also runs every seventh pass, after the store step. A GetSMSCount
							// return of 0 means success and fills the message count and storage
							// value; messages are read only when the count is above zero.
							Device objSMSDevWrapper = this.getDevWrapper("GPRS");
							if (objSMSDevWrapper != null && objSMSDevWrapper.GetType().GetInterface("ISMS") != null && ((ISIM)objSMSDevWrapper).DeviceFullyInitialized && objSMSDevWrapper.IsDeviceEnabled && ((INetworkSelection)objSMSDevWrapper).ActiveNetwork != string.Empty && (SIMStatus)((ISIM)objSMSDevWrapper).GetSIMStatus() == SIMStatus.SIM_OK)
							{
								try
								{
									ISIM objSMS = (ISIM) objSMSDevWrapper;
									intAck = 0;
									intSelectedMessage = 0;
									intStorage = 0;
									intAck = objSMS.GetSMSCount(ref intSelectedMessage, ref intStorage);
									if (intAck == 0)
										if (intSelectedMessage > 0)
										{
											int intArraySize = 0;
											ShortMessage[] arrSM = null;
											m_objBugHandler.Log("ActiveStatus", "SMS Count: " + intSelectedMessage);
											try
											{
												lock(objSMSDevWrapper)
												{
													// The read method depends on the selected device's
													// manufacturer string: two fixed values use
													// SaveLSUnreadMails, and all others use
													// SaveUnreadMails. Both fill arrSM, and a return of
													// 0 is treated as success.
													if (objSMSDevWrapper.DetectedDevices[objSMSDevWrapper.SelectedHDevIndex].Manufacturer == "GPRS+Wireless_LAN"
														|| objSMSDevWrapper.DetectedDevices[objSMSDevWrapper.SelectedHDevIndex].Manufacturer.IndexOf("Sony Ericsson") >= 0)
														intAck = objSMS.SaveLSUnreadMails(ref intArraySize, ref arrSM);
													else
														intAck = objSMS.SaveUnreadMails(ref intArraySize, ref arrSM);
												}
											}
											catch(Exception e)
											{
												m_objBugHandler.Log(e, false);
											}
											m_objBugHandler.Log("ActiveStatus", "Preparing to fire " + intSelectedMessage.ToString() + " SMS arrived...");
											if (intAck == 0)
												if (arrSM != null)
												{
													args = new ZafariEventArgs();
													args.objShortMessages = arrSM;
													if (SMSArrived != null)
													{
														// Raised synchronously, so the next step waits until
														// all handlers return. args keeps this array
														// until a later event replaces args.
														SMSArrived(this, args);
														m_objBugHandler.Log("ActiveStatus", "Fired " + intSelectedMessage.ToString() + " SMS arrived...");
													}
												}
												else
													m_objBugHandler.Log("ActiveStatus Run", "No SMS retrieved.");

											// This break leaves the polling loop itself, not just
											// the SMS step.
											if (m_blnPoll == false)
												break;
										}
								}
								catch(Exception e)
								{
									m_objBugHandler.Log(e, false);
								}
							}
						}
						// Incremented only on passes with a DeviceWrapper, so passes without one
						// do not advance the schedule.
						lng++;
					}

					if (m_blnPoll == false)
						break;
					// With the default 3000 ms, one pass plus this sleep sets the base period of
					// the modulo schedule.
					Thread.Sleep(this.m_intInterval);
				}//End while m_Poll

				// Reached once m_blnPoll is false; setting this tells a waiting Suspend that no
				// device work is in progress.
				lock (m_blnSuspended.GetType())
				{
					m_blnSuspended = true;
				}
				// Idle polling, so Resume takes effect after at most one interval.
				Thread.Sleep(this.m_intInterval);
			}
		}

		/// <summary>
		/// Subscribes the forwarding handlers to the wrapper's SMS and receipt events.
		/// UnHookSMSEvents removes them using new delegate instances, which works because delegates
		/// compare equal by target and method.
		/// </summary>
		private void HookSMSEvents()
		{
			if (m_objDevWrapper.GetType().GetInterface(typeof(IConnection).Name.ToString()) != null)
			{
				ISMS objSMSInterface = (ISMS) m_objDevWrapper;
				objSMSInterface.SMSArrived += new EventHandler(OnSMSArrived);
				objSMSInterface.SMSAcknowledgement += new EventHandler(OnSMSAcknowledged);
			}
		}

		private void UnHookSMSEvents()
		{
			if (m_objDevWrapper.GetType().GetInterface(typeof(ISMS).Name.ToString()) != null)
			{
				ISMS objSMSInterface = (ISMS) m_objDevWrapper;
				objSMSInterface.SMSArrived -= new EventHandler(OnSMSArrived);
				objSMSInterface.SMSAcknowledgement -= new EventHandler(OnSMSAcknowledged);
			}
		}

		/// <summary>
		/// Routes the wrapper's Connected and Disconnected events to OnConnection and
		/// OnDisconnection. Call UnHookConnectionEvents before DeviceWrapper is replaced, or the
		/// old wrapper keeps this component subscribed.
		/// </summary>
		private void HookConnectionEvents()
		{
			m_objBugHandler.TraceMessage("ActiveStatus Run", "Hooking to connection events...");
			if (m_objDevWrapper.GetType().GetInterface(typeof(IConnection).Name.ToString()) != null)
			{
				IConnection objConnInterface = (IConnection) m_objDevWrapper;
				objConnInterface.Connected += new EventHandler(OnConnection);
				objConnInterface.Disconnected += new EventHandler(OnDisconnection);
			}
		}

		private void UnHookConnectionEvents()
		{
			m_objBugHandler.TraceMessage("ActiveStatus Run", "Unhooking from connection events...");
			if (m_objDevWrapper.GetType().GetInterface(typeof(IConnection).Name.ToString()) != null)
			{
				IConnection objConnInterface = (IConnection) m_objDevWrapper;
				objConnInterface.Connected -= new EventHandler(OnConnection);
				objConnInterface.Disconnected -= new EventHandler(OnDisconnection);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
