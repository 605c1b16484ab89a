/*
 * Keeps the main window's network indicators, connection-state picture and active device in step
 * with the connection manager. setIndicators reads the WLAN, GPRS, dial-up and LAN device wrappers
 * and decides which indicators are visible from the active device's bearer and whether it is
 * connected. It then lays the indicators out and fills the mobile indicator's caption and colour;
 * SigStrengthOn colours the indicators first and then calls it. setConnectionValidState activates
 * a device through setInternalConnectionValidState, picking a profile from m_objProfForCon, the
 * stored last bearer, location and profile keys, or the standard profile, and unhooks and rehooks
 * connection events around a bearer switch. drawGPRSConStateChange turns RAS and internal state
 * strings into localized progress text shown over the connection picture.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Microsoft.Win32;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;
using WiFiDBUtil;
using GallaRia.DotNet.Safari.GUI;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Main-Form of Safari-GUI
	/// </summary>
		public partial class FrmMDI
		{
			#region GUI-Specific Functions

			/// <summary>
			/// Function to set/change the status of network indicators
			/// </summary>
			private void setIndicators()
			{
				// Any failure, including a cast of a wrapper to an interface it does not
				// implement, is logged and swallowed, so a refresh never throws into the caller.
				try
				{
					// The WLAN, GPRS, dial-up and LAN wrappers are fetched once; objDeviceWrapper
					// is fetched again later for the GPRS caption only.
					Device objDeviceWrapper = null;
					Device objWLANDevice = null;
					Device objGPRSDevice = null;
					Device objDialupDevice = null;
					Device objLANDevice = null;
					bool blnLANCheck = false;
					string strActiveNetwork = "";
					objWLANDevice = GUIFuncLib.getDevWrapper("WLAN");
					objGPRSDevice = GUIFuncLib.getDevWrapper("GPRS");
					objDialupDevice = GUIFuncLib.getDevWrapper("DIALUP");
					objLANDevice = GUIFuncLib.getDevWrapper("LAN");
					// This is false only for the OEM edition combined with the one OEM card value
					// tested here; that combination never shows the dial-up or LAN indicator.
					blnLANCheck = GUIContext.ZafariEdition != ZMEdition.OEM || GUIContext.ZafariOEMCard != OEMCard.LightSpeed;

					// A missing wrapper is only logged; the visibility expressions below treat a
					// null wrapper as an absent card, so the method carries on.
					if (objWLANDevice == null)
					{
						GUIContext.AppBugsHandler.Log("FrmMDI setIndicators", "WLAN Wrapper is not available.");
					}
					if (objGPRSDevice == null)
					{
						GUIContext.AppBugsHandler.Log("FrmMDI setIndicators", "GPRS Wrapper is not available.");
					}
					if (objLANDevice == null)
					{
						GUIContext.AppBugsHandler.Log("FrmMDI setIndicators", "LAN Wrapper is not available.");
					}
					if (objDialupDevice == null)
					{
						GUIContext.AppBugsHandler.Log("FrmMDI setIndicators", "Dialup Wrapper is not available.");
					}

					// Read up front; it stays empty when there is no GPRS wrapper, and an empty
					// value later leaves the GPRS caption untouched.
					if (objGPRSDevice != null)
					{
						strActiveNetwork = ((INetworkSelection)objGPRSDevice).ActiveNetwork;
					}

					// With no active device, every card whose wrapper exists and whose
					// SelectedHDevIndex is not -1 is shown. A bearer other than the four tested
					// below matches no branch and leaves visibility as it was.
					if (GUIContext.AppConManager.ActiveDevice == null)
					{
						indicatorWLAN.Visible = objWLANDevice != null && objWLANDevice.SelectedHDevIndex != -1;
						if (blnLANCheck)
						{
							indicatorDialup.Visible = objDialupDevice != null && objDialupDevice.SelectedHDevIndex != -1;
							indicatorLAN.Visible = objLANDevice != null && objLANDevice.SelectedHDevIndex != -1;
						}
						else
						{
							indicatorLAN.Visible = indicatorDialup.Visible = false;
						}
						indicatorGPRS.Visible = objGPRSDevice != null && objGPRSDevice.SelectedHDevIndex != -1;
						setPosIndicators();
					}
					else if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
					{
						// Connected on GPRS: only the GPRS indicator can stay visible, and the
						// other three are hidden.
						if (GUIContext.AppConManager.IsNetworkConnected)
						{
							indicatorGPRS.Visible = objGPRSDevice != null && objGPRSDevice.SelectedHDevIndex != -1;
							indicatorWLAN.Visible = indicatorDialup.Visible = indicatorLAN.Visible = false;
							setPosIndicators();
						}
						else
						{
							// Not connected: the Dots of all four indicators go back to 0, and
							// then every present card is shown exactly as in the no-device case.
							indicatorWLAN.Dots = indicatorGPRS.Dots = indicatorDialup.Dots = indicatorLAN.Dots = 0;
							indicatorWLAN.Visible = objWLANDevice != null && objWLANDevice.SelectedHDevIndex != -1;
							if (blnLANCheck)
							{
								indicatorDialup.Visible = objDialupDevice != null && objDialupDevice.SelectedHDevIndex != -1;
								indicatorLAN.Visible = objLANDevice != null && objLANDevice.SelectedHDevIndex != -1;
							}
							else
							{
								indicatorLAN.Visible = indicatorDialup.Visible = false;
							}
							indicatorGPRS.Visible = objGPRSDevice != null && objGPRSDevice.SelectedHDevIndex != -1;
							setPosIndicators();
						}
					}
					else if (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
					{
						// Connected on WLAN: only the WLAN indicator can stay visible.
						if (GUIContext.AppConManager.IsNetworkConnected)
						{
							indicatorWLAN.Visible = objWLANDevice != null && objWLANDevice.SelectedHDevIndex != -1;
							indicatorGPRS.Visible = indicatorDialup.Visible = indicatorLAN.Visible = false;
							setPosIndicators();
						}
						else
						{
							// Same reset as in the disconnected GPRS case.
							indicatorWLAN.Dots = indicatorGPRS.Dots = indicatorDialup.Dots = indicatorLAN.Dots = 0;
							indicatorWLAN.Visible = objWLANDevice != null && objWLANDevice.SelectedHDevIndex != -1;
							if (blnLANCheck)
							{
								indicatorDialup.Visible = objDialupDevice != null && objDialupDevice.SelectedHDevIndex != -1;
								indicatorLAN.Visible = objLANDevice != null && objLANDevice.SelectedHDevIndex != -1;
							}
							else
							{
								indicatorLAN.Visible = indicatorDialup.Visible = false;
							}
							indicatorGPRS.Visible = objGPRSDevice != null && objGPRSDevice.SelectedHDevIndex != -1;
							setPosIndicators();
						}
					}
					else if (GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP")
					{
						if (GUIContext.AppConManager.IsNetworkConnected)
						{
							// Connected on dial-up: even the active dial-up indicator is hidden
							// when blnLANCheck is false.
							if (blnLANCheck)
							{
								indicatorDialup.Visible = objDialupDevice != null && objDialupDevice.SelectedHDevIndex != -1;
							}
							else
							{
								indicatorDialup.Visible = false;
							}
							indicatorGPRS.Visible = indicatorWLAN.Visible = indicatorLAN.Visible = false;
							setPosIndicators();
						}
						else
						{
							// Same reset as in the disconnected GPRS case.
							indicatorWLAN.Dots = indicatorGPRS.Dots = indicatorDialup.Dots = indicatorLAN.Dots = 0;
							indicatorWLAN.Visible = objWLANDevice != null && objWLANDevice.SelectedHDevIndex != -1;
							if (blnLANCheck)
							{
								indicatorDialup.Visible = objDialupDevice != null && objDialupDevice.SelectedHDevIndex != -1;
								indicatorLAN.Visible = objLANDevice != null && objLANDevice.SelectedHDevIndex != -1;
							}
							else
							{
								indicatorLAN.Visible = indicatorDialup.Visible = false;
							}
							indicatorGPRS.Visible = objGPRSDevice != null && objGPRSDevice.SelectedHDevIndex != -1;
							setPosIndicators();
						}
					}
					else if (GUIContext.AppConManager.ActiveDevice.Bearer == "LAN")
					{
						if (GUIContext.AppConManager.IsNetworkConnected)
						{
							// Connected on LAN: same rule as dial-up, so the LAN indicator is
							// hidden when blnLANCheck is false.
							if (blnLANCheck)
							{
								indicatorLAN.Visible = objLANDevice != null && objLANDevice.SelectedHDevIndex != -1;
							}
							else
							{
								indicatorLAN.Visible = false;
							}
							indicatorGPRS.Visible = indicatorWLAN.Visible = indicatorDialup.Visible = false;
							setPosIndicators();
						}
						else
						{
							// Same reset as in the disconnected GPRS case.
							indicatorWLAN.Dots = indicatorGPRS.Dots = indicatorDialup.Dots = indicatorLAN.Dots = 0;
							indicatorWLAN.Visible = objWLANDevice != null && objWLANDevice.SelectedHDevIndex != -1;
							if (blnLANCheck)
							{
								indicatorDialup.Visible = objDialupDevice != null && objDialupDevice.SelectedHDevIndex != -1;
								indicatorLAN.Visible = objLANDevice != null && objLANDevice.SelectedHDevIndex != -1;
							}
							else
							{
								indicatorLAN.Visible = indicatorDialup.Visible = false;
							}
							indicatorGPRS.Visible = objGPRSDevice != null && objGPRSDevice.SelectedHDevIndex != -1;
							setPosIndicators();
						}
					}

					// The caption changes only when the GPRS indicator ended up visible. An
					// enabled device must be registered (GSM, GPRS or UMTS) and have a non-empty
					// active network; otherwise the caption and colour are left as they were. A
					// disabled device gets the name for an empty network, drawn in black.
					if (indicatorGPRS.Visible)
					{
						objDeviceWrapper = GUIFuncLib.getDevWrapper("GPRS");

						if (objDeviceWrapper != null)
						{
							if (objDeviceWrapper.IsDeviceEnabled)
							{
								if (((IGPRSNetworkStats)objDeviceWrapper).GPRSStatus == GSM_GPRS_Status.GSM_Available || ((IGPRSNetworkStats)objDeviceWrapper).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDeviceWrapper).GPRSStatus == GSM_GPRS_Status.UMTS_Attached)
								{
									if (strActiveNetwork != string.Empty)
									{
										indicatorGPRS.Caption = SearchNetwork.GetNetworkName(strActiveNetwork, true);

										// RoamingType 1 draws the caption in blue. 0 or any other
										// value, and every other card, use the skin's fill colour.
										if (this.IsNovatelCard())
										{
											if (((IGPRSNetworkStats)objDeviceWrapper).RoamingType == 0)
											{
												indicatorGPRS.ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;
											}
											else if (((IGPRSNetworkStats)objDeviceWrapper).RoamingType == 1)
											{
												indicatorGPRS.ForeColor = Color.Blue;
											}
											else
											{
												indicatorGPRS.ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;
											}
										}
										else
										{
											indicatorGPRS.ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;
										}

										// Scrolling starts only if it is not already running, so
										// repeated refreshes do not restart it; the interval is
										// 200.
										if (!indicatorGPRS.IsScrolling)
										{
											indicatorGPRS.ScrollInterval = 200L;
											indicatorGPRS.beginScroll();
										}
									}
								}
							}
							else
							{
								indicatorGPRS.Caption = SearchNetwork.GetNetworkName("", true);
								indicatorGPRS.ForeColor = Color.Black;
							}
						}
					}

					// A final override for that OEM card combination: dial-up and LAN are hidden
					// whatever branch ran above, and the layout is redone.
					if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
					{
						indicatorDialup.Visible = indicatorLAN.Visible = false;
						setPosIndicators();
					}
				}
				catch (Exception ex)
				{
					// Logged with false as the second argument, the same as the other handlers in
					// this document.
					GUIContext.AppBugsHandler.Log(ex, false);
				}
			}

			/// <summary>
			/// To set LAN indicator with connected or failed
			/// </summary>
			/// <param name="objDev"></param>
			private void setLANIndicator(Device objDev)
			{
				// Connected turns the indicator green and failed turns it red; any other LAN
				// status leaves the colour unchanged. The cast throws if objDev does not implement
				// ILANStats.
				if(((ILANStats)objDev).LanStatus == LAN_Status.LAN_Plugged)
				{
                    indicatorLAN.ForeColor = Color.Green;
				}
				else if(((ILANStats)objDev).LanStatus == LAN_Status.LAN_Disconnected)
				{
					//every time when its LAN fail, set indicator icon to RED
                    indicatorLAN.ForeColor = Color.Red;
				}
			}

			/// <summary>
            /// To set GPRS indicator with connected or failed state
			/// </summary>
			/// <param name="objDev"></param>
			private void setGPRSIndicator(Device objDev)
			{
				// Nothing changes unless the SIM reports ready.
				if(((ISIM)objDev).GetSIMStatus()== SIMStatus.SIM_OK)
				{
					// ServiceStatus 2 or 99 forces black. The caption is replaced only when no
					// active network is known, and then shows the localized GPRS text, or UMTS on
					// the tested card with RoamingType 1. Any ServiceStatus other than 2, 99 or 0
					// changes nothing.
					if(((IGPRSNetworkStats)objDev).ServiceStatus == 2 || ((IGPRSNetworkStats)objDev).ServiceStatus == 99)
					{
						((Indicator)indicatorGPRS).ForeColor = Color.Black;
						if (((INetworkSelection)objDev).ActiveNetwork == String.Empty)
						{
							
							if(this.IsNovatelCard())
							{
								if(((IGPRSNetworkStats)objDev).RoamingType == 0)
								{
									indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
								}
								else if(((IGPRSNetworkStats)objDev).RoamingType == 1)
								{
									indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.UMTS), true);
								}
								else
								{
									indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
								}
							}
							else 
							{
								indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
							}
						}
					}
					else if(((IGPRSNetworkStats)objDev).ServiceStatus == 0)
					{
						// With ServiceStatus 0, ServiceType 1 colours the caption (blue for
						// RoamingType 1 on the tested card, otherwise the skin fill colour); any
						// other ServiceType makes it black.
						if(((IGPRSNetworkStats)objDev).ServiceType == 1)
						{
							if(this.IsNovatelCard())
							{
								if(((IGPRSNetworkStats)objDev).RoamingType == 0)
								{
									((Indicator)indicatorGPRS).ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;
								}
								else if(((IGPRSNetworkStats)objDev).RoamingType == 1)
								{
									((Indicator)indicatorGPRS).ForeColor = Color.Blue;
								}
								else
								{
									((Indicator)indicatorGPRS).ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;
								}
							}
							else 
							{
								((Indicator)indicatorGPRS).ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;
							}
						}
						else
						{
							((Indicator)indicatorGPRS).ForeColor = Color.Black;
						}


						// An empty active network falls back to the localized bearer label;
						// otherwise the caption is the network's name from SearchNetwork.
						if (((INetworkSelection)objDev).ActiveNetwork == String.Empty)
						{
							if(this.IsNovatelCard())
							{
								if(((IGPRSNetworkStats)objDev).RoamingType == 0)
								{
									indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
								}
								else if(((IGPRSNetworkStats)objDev).RoamingType == 1)
								{
                                    indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.UMTS), true);
								}
								else
								{
                                    indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
								}
							}
							else 
							{
                                indicatorGPRS.Caption = SearchNetwork.GetNetworkName(GUIContext.ActiveLang.getString(Common.GPRS), true);
							}
						}
						else
						{
							((Indicator)indicatorGPRS).Caption = SearchNetwork.GetNetworkName(((INetworkSelection)objDev).ActiveNetwork, true);
						}
					}
				}// if sim card ready
			}

			/// <summary>
			/// To activate the signal strength in GUIs
			/// </summary>
			private void SigStrengthOn()
			{
                // Only the active bearer's indicator gets highlighted; a LAN bearer changes no
                // colour here.
                if (GUIContext.AppConManager.ActiveDevice != null)
                {
                    if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
                    {
                        // For GPRS, colour and caption come from the device's SIM and service
                        // state, and the WLAN and dial-up indicators are reset to black.
                        setGPRSIndicator(GUIContext.AppConManager.ActiveDevice);

                        indicatorWLAN.ForeColor = Color.Black;
                        indicatorDialup.ForeColor = Color.Black;
                    }
                    else if (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
                    {
                        indicatorWLAN.ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;

                        indicatorDialup.ForeColor = Color.Black;
                    }
                    else if (GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP")
                    {
                        indicatorDialup.ForeColor = GUIContext.ActiveSkin.COLORS_FILL_HEXAGON_BAR;

                        indicatorWLAN.ForeColor = Color.Black;
                    }
				}

				// Runs even with no active device, so visibility is refreshed every time.
				setIndicators();
			}

			/// <summary>
			/// Fills the space between the toolbar's bottom and the status bar's top, inset by the
			/// dock padding. For example, a toolbar at Top 0 with Height 40 and a status bar at Top
			/// 500 give Top 40 and Height 460, so both bars must already be placed.
			/// </summary>
			private void setContainerPanel()
			{
                flexPanelContainer.Left = DockPadding.Left;
                flexPanelContainer.Top = flexPanelToolBar.Top + flexPanelToolBar.Height;
                flexPanelContainer.Width = Width - (DockPadding.Left + DockPadding.Right);
                flexPanelContainer.Height = flexPanelStatusBar.Top - flexPanelContainer.Top;
			}
			#endregion

			/// <summary>
			/// Chooses between a full activation and keeping the current device. With no active
			/// device, or a different bearer, the device is activated through
			/// setInternalConnectionValidState between unhooking and hooking connection events. For
			/// the same bearer, only the profile is reassigned.
			/// </summary>
			public void setConnectionValidState(string strBearer)
			{
				Device objWrapper;
				SafariProfile objProfileToLoad = null;
				string strProfileName;
                // The lock is taken on the current instance before the field is cleared, so code
                // holding that instance's lock finishes first.
                if (this.objActivationCtrl != null)
                {
                    lock (this.objActivationCtrl)
                    {
                        this.objActivationCtrl = null;
                    }
                }
								
                //logic: if AppConManager.ActiveDevice is assigned null then there is no device active till now
                // that means Zafari is starting fresh, no connections were active when it loaded, in 
				// such case the device should be activated without altering its profile as current 
				// profile must be preserved for the selected bearer
                if (GUIContext.AppConManager.ActiveDevice == null)
                {
					setInternalConnectionValidState(strBearer);
          
                    // Events are hooked only after activation, so they attach to the device that
                    // was just made active.
                    hookToConnectionEvents();
                }
                else if (GUIContext.AppConManager.ActiveDevice.Bearer != strBearer)
                {
                    // Switching bearer: the old device's events are unhooked before the new device
                    // is activated, then hooked again.
                    GUIContext.AppBugsHandler.Log("FrmMDI setConnectionValidState", "Device=" + GUIContext.AppConManager.ActiveDevice.Bearer); 

					unHookFromConnectionEvents();

					setInternalConnectionValidState(strBearer);

					hookToConnectionEvents();
                }
				
				// APP DEVICE IS NOT NULL AND CONNECTION VALID MADE FOR THE SECOND TIME : THIS TIME 
				// DEVICE WILL BE ASSIGNED NULL BY UNHOOK METHOD
				// 
				// HERE THE BUT IF PROFILE IS NULL THEN IT IS TAKEN FROM PROFILE MANAGER THUS FADING THE 
				// CHANGE MAKE DY USER
                else if (GUIContext.AppConManager.ActiveDevice.Bearer == strBearer)
                {
					GUIContext.AppBugsHandler.Log("FrmMDI setConnectionValidState", "Device=" + GUIContext.AppConManager.ActiveDevice.Bearer); 
					
                    // The wrapper is used only for its Name, which looks up the ProfileType that
                    // profiles are loaded as.
                    objWrapper = GUIFuncLib.getDevWrapper(strBearer);
					
					// An explicit profile in m_objProfForCon always wins. Otherwise, when the
					// bearer differs from KeyLastBearer, the location or standard profile is
					// tried; for example, KeyLastBearer "WLAN", strBearer "GPRS" and location
					// "home" load the home GPRS default. An empty name throws unless in ad hoc
					// mode.
					if(this.m_objProfForCon == null)
                    {
						if (AppData.readKey("KeyLastBearer") != strBearer)
						{
							strProfileName = getValidProfile(strBearer);
							if (strProfileName == string.Empty)
							{
								if (intAdHoc == 0)
									throw new ApplicationException(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.CheckSelectedProfile));
							}
							else if (intAdHoc == 0)
							{
								objProfileToLoad = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().loadProfile(strProfileName, GUIContext.AppConManager[objWrapper.Name].ProfileType);
							}						
						}


                        // The fallback when nothing was loaded: the Standard edition reloads
                        // KeyLastProfile, and other editions use the bearer's standard profile. In
                        // ad hoc mode nothing is loaded.
                        if (intAdHoc == 0 && objProfileToLoad == null)
						{
							if (GUIContext.ZafariEdition == ZMEdition.Standard)
							{
								objProfileToLoad = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().loadProfile(AppData.readKey("KeyLastProfile"), GUIContext.AppConManager[objWrapper.Name].ProfileType);
							}
							else
							{
								objProfileToLoad = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().loadProfile(GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().getStdProfile(strBearer), GUIContext.AppConManager[objWrapper.Name].ProfileType);
							}
						}
	                }
                    else
                        objProfileToLoad = this.m_objProfForCon;

                    // Ad hoc mode leaves the active profile untouched.
                    if (intAdHoc == 0)
                    {
                        GUIContext.AppConManager.ActiveProfile = objProfileToLoad;

                        GUIContext.AppConManager.ActiveDevice.Profile = objProfileToLoad;

                        // The profile is assigned first and checked afterwards, so a type mismatch
                        // throws with the new profile already set on the manager and device.
                        if (objProfileToLoad.GetType() != GUIContext.AppConManager.ActiveDevice.ProfileType)
                            throw new ApplicationException(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.CheckSelectedProfile));
                    }

                    // A one-shot flag: the handlers are unhooked, the flag is cleared, and then
                    // they are hooked again once.
                    if (this.m_blnGPRSDefaultActivated == true)
                    {
                        unHookFromConnectionEvents();
                        this.m_blnGPRSDefaultActivated = false;

                        hookToConnectionEvents();
                    }
                }
            }

            /// <summary>
            /// Picks the profile and activates the device for a bearer, then binds the status
            /// monitor to the device and refreshes the File and Settings menus.
            /// </summary>
            private void setInternalConnectionValidState(string strBearer)
            {
                Device objWrapper = null;
				SafariProfile objProfileToLoad = null;

				// UMTS has no wrapper of its own and is served by the GPRS wrapper.
				if(strBearer == "UMTS")
				{
                    objWrapper = GUIFuncLib.getDevWrapper("GPRS");
				}
				else
				{
                    objWrapper = GUIFuncLib.getDevWrapper(strBearer);
				}

				// Only logged; the lookups below still dereference the wrapper.
				if(objWrapper == null)
				{
					GUIContext.AppBugsHandler.Log("FrmMDI setInternalConnectionValidState", "Device is null.");
				}

				// FOR DEFAULT PROFILES 
				// first test that it is opening for the first time, check if the lastbearer is the same as selected
				// if not then check if the last time the user used a default profile
				// then obtain the default profile for that location
				if (this.m_objProfForCon == null)
				{
					// An admin on WLAN activates without a profile, binds the status monitor,
					// refreshes the menus and returns at once.
					if (AppData.readKey("KeyLastBearer") != strBearer)
					{
						string strProfileName;
						if (strBearer == "WLAN")
						{
							if (this.m_blnAdminLoggedIn == true)
							{
                                GUIContext.AppConManager.ActivateDevice(objWrapper.Name);
                                GUIContext.AppConStatus.DeviceWrapper = GUIContext.AppConManager.ActiveDevice;
                                GUIContext.AppConManager.StatusOfMonitor = GUIContext.AppConStatus;
                                checkFileMenus();
                                checkSettingsMenus();
								return;
							}

							strProfileName = getValidProfile(strBearer);
							if (strProfileName == string.Empty)
							{
								if (intAdHoc == 0)
									throw new ApplicationException(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.CheckSelectedProfile));
							}
							else
							{
								objProfileToLoad =
									GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().loadProfile(
									strProfileName, GUIContext.AppConManager[objWrapper.Name].ProfileType);
							}
						}
						else
						{
							// Same as the WLAN path without the admin shortcut: an empty name
							// throws unless in ad hoc mode.
							strProfileName = getValidProfile(strBearer);
							if (strProfileName == string.Empty)
							{
								if (intAdHoc == 0)
									throw new ApplicationException(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.CheckSelectedProfile));
							}
							else
							{
								objProfileToLoad =
                                    GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().loadProfile(strProfileName, GUIContext.AppConManager[objWrapper.Name].ProfileType);
							}
						}
					}

                    // IF NO ERROR CONDITION (READ AS DIFFERENT LOCATION)
					// FIRST TRY OBTAINING LAST USED PROFILE ON THAT BEARER
					// SO READ STANDARD PROFILE
					if (objProfileToLoad == null && intAdHoc == 0)
					{
						// The same fallback as in setConnectionValidState, used when no profile
						// was loaded and not in ad hoc mode.
						if (GUIContext.ZafariEdition == ZMEdition.Standard)
						{
							objProfileToLoad = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().loadProfile(AppData.readKey("KeyLastProfile"), GUIContext.AppConManager[objWrapper.Name].ProfileType);
						}
						else
						{
							objProfileToLoad = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().loadProfile(GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().getStdProfile(strBearer), GUIContext.AppConManager[objWrapper.Name].ProfileType);
						}
					}
				}
				else
				{
					// An explicit profile bypasses the stored keys entirely.
					objProfileToLoad = this.m_objProfForCon;
				}


            //devices are either activated for monitoring services or to connect,
                //here admin will have full access 
                if (this.m_blnAdminLoggedIn == true)
                {
                    // An admin activates WLAN without a profile and every other bearer with one.
                    // Otherwise, intAdHoc 0 passes the profile, 1 passes none, and any other value
                    // activates nothing.
                    if (strBearer == "WLAN")
                        GUIContext.AppConManager.ActivateDevice(objWrapper.Name);
                    else
                        GUIContext.AppConManager.ActivateDevice(objWrapper.Name, objProfileToLoad);
                }
                else
                {
                    //for all other cases the device should activate with passed profile for connection
                    //and without any profile for ad hoc
                    if (intAdHoc == 0)
                        GUIContext.AppConManager.ActivateDevice(objWrapper.Name, objProfileToLoad);
                    else if (intAdHoc == 1)
                        GUIContext.AppConManager.ActivateDevice(objWrapper.Name);
                }


                // Binds the status monitor to whichever device is active now, and then hands it to
                // the manager.
                GUIContext.AppConStatus.DeviceWrapper = GUIContext.AppConManager.ActiveDevice;
                GUIContext.AppConManager.StatusOfMonitor = GUIContext.AppConStatus;

                checkFileMenus();
                checkSettingsMenus();
            }

			/// <summary>
			/// Check if there is a locations profile that has been selected and return the name of the profile
			/// else an empty string
			/// </summary>
			/// <param name="strBearer"></param>
			/// <returns></returns>
            private string getValidProfile(string strBearer)
			{
				string strLocation;
				string strDefaultProfileName = "";

				// The Standard edition compares the stored location with the enum names office,
				// home and travel; an unknown or missing location returns the empty string, which
				// callers treat as an error unless in ad hoc mode. Other editions always use the
				// bearer's standard profile name.
				if (GUIContext.ZafariEdition == ZMEdition.Standard)
				{
					strLocation = AppData.readKey("KeyLastLocation");
					if (strLocation == Locations.Office.ToString())
						strDefaultProfileName = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().getDefaultLocationProfilePath(Locations.Office, strBearer);
					else if (strLocation == Locations.Home.ToString())
						strDefaultProfileName = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().getDefaultLocationProfilePath(Locations.Home, strBearer);
					else if (strLocation == Locations.Roaming.ToString())
						strDefaultProfileName = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().getDefaultLocationProfilePath(Locations.Roaming, strBearer);
				}
				else
				{
					strDefaultProfileName = GallaRia.DotNet.Safari.Modules.ProfilesManager.getProfilesManager().getStdProfile(strBearer);
				}

				return strDefaultProfileName;
            }

			/// <summary>
			/// Shows or hides the connection state picture and its label
			/// </summary>
			/// <param name="blnValue"></param>
			private void SetPosOfConPictureBox(bool blnValue)
			{
				try
				{
					// Showing acts only while the picture is hidden, so repeated calls during a
					// connection do not move or resize it.
					if (blnValue)
					{
						if (pctbxConState != null && !pctbxConState.Visible && GUIContext.ActiveSkin != null)
						{
							// Fixed position at half the skin image size; for example, a 300×200
							// image gives a 150×100 picture and a 148-wide label.
							pctbxConState.Location = new Point(410, 25);
							pctbxConState.Height = GUIContext.ActiveSkin.IMAGES_Z5.Size.Height / 2;
							pctbxConState.Width = GUIContext.ActiveSkin.IMAGES_Z5.Size.Width / 2;
							lblConState.Width = pctbxConState.Width - 2;
							// ClientRectangle starts at 0,0, so the label goes to Left 40 and Top
							// 125 within its own parent.
							lblConState.Left = pctbxConState.ClientRectangle.X + 40;
							lblConState.Top = pctbxConState.ClientRectangle.Y + 125;
							pctbxConState.Visible = true;
							// Lets the picture paint before the label appears; other queued events
							// may run here too.
							Application.DoEvents();
							lblConState.Visible = true;
						}
					}
					else if (pctbxConState != null)
					{
						// Hiding also clears the text, so the next show starts blank until the
						// caller sets it.
						lblConState.Text = "";
						lblConState.Visible = false;
						pctbxConState.Visible = false;
					}
				}
				catch (Exception ex)
				{
					GUIContext.AppBugsHandler.Log(ex, false);
				}
			}

			/// <summary>
			/// Shows the text for a change of the connection state
			/// </summary>
			/// <param name="strState"></param>
			private void drawGPRSConStateChange(string strState)
			{
				// Every state is traced, even when the animation is off.
				Trace.WriteLine(strState);
				if (blnShowAnimation)
				{
					// RAS port and device states, plus the internal "Connecting...", count as
					// device initialization.
					if (strState == "RASCS_OpenPort" || strState == "RASCS_PortOpened" || strState == "RASCS_ConnectDevice" || strState == "RASCS_DeviceConnected" || strState == "RASCS_AllDevicesConnected" || strState == "Connecting...")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.InitializingDev) + "...";
					}
					else if (strState == "RASCS_Authenticate" || strState == "RASCS_AuthProject" || strState == "RASCS_AuthNotify")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.Authenticating) + "...";
					}
					else if (strState == "RASCS_AuthAck" || strState == "RASCS_Projected" || strState == "RASCS_ReAuthenticate" || strState == "RASCS_Authenticated" || strState == "WLANConnect")
					{
						// Late authentication and projection states, plus "WLANConnect", show the
						// connecting text.
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.Connecting) + "...";
					}
					else if (strState == "Disconnect")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.Disconnecting) + "...";
					}
					else if (strState == "SearchGPRSNokia")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.SearchStateChange) + "...";
					}
					else if (strState == "ActivateGPRSNokia")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.ActivateStateChange) + "...";
					}
					else if (strState == "ResettingConnectivity")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.ResetConnectivity) + "...";
					}
					else if (strState == "ConfiguringGSM")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.ConfigGSM) + "...";
					}
					else if (strState == "ConfiguringSIM")
					{
						SetPosOfConPictureBox(true);
						lblConState.Text = GUIContext.ActiveLang.getString(Common.ConfigSIM) + "...";
					}
					else
					{
						// Any state not listed, such as a final connected state, hides the picture
						// and clears its label.
						SetPosOfConPictureBox(false);
					}
					// Pumps messages so the new text paints at once while the connection work
					// continues.
					Application.DoEvents();
				}
			}
    }
    }
