/*
 * Keeps the GPRS/UMTS, SMS, Wi-Fi, LAN and dial-up menu items and toolbar buttons in step with the
 * device wrappers, stored profiles, product edition and any live connection. checkDeviceButtons
 * fetches each bearer's wrapper through GUIFuncLib.getDevWrapper in turn, reusing one Device
 * variable. For each bearer it picks a rule by edition and by whether AppConManager has an active
 * device: Professional asks IsProfileAvailable, and every other edition needs a non-empty standard
 * profile. On a Novatel card it first relabels the GPRS controls as GPRS or UMTS from the roaming
 * type, which also decides the profile checked. enabledisableDeviceButtons overrides only the four
 * toolbar buttons.
 */
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;
using Crownwood.DotNetMagic.Menus;


namespace GallaRia.DotNet.Safari.GUI
{
	public partial class FrmMDI
	{
		/// <summary>
		/// Rebuilds every connection control from scratch on each call, so it can be run after any
		/// device, SIM or connection change. Each Enabled value is overwritten and never combined
		/// with its previous value.
		/// </summary>
		private void checkDeviceButtons()
		{
			// Always true, so comparing a bool with it gives the bool itself. Because == binds
			// tighter than &&, in some rules below it compares only the last operand before it,
			// not the whole expression.
			bool blnDeviceReady					= true;
			ProfilesManager objProfile			= ProfilesManager.getProfilesManager();
			
			// The GPRS wrapper is cast to IGPRSNetworkStats and ISIM below, so it must implement
			// both or the casts throw InvalidCastException.
			Device objDevice					= GUIFuncLib.getDevWrapper(ProfileDetails.GPRS);
			if(objDevice != null)
			{
				// m_strProfiles stays empty unless the card is Novatel. It is read only in the
				// Novatel branches, where it holds the GPRS or UMTS profile key chosen from the
				// roaming type.
				bool m_blnNovatel				= false;
				string m_strProfiles			= "";

				m_blnNovatel					= IsNovatelCard();

				#region GPRS
				// Only Novatel cards are relabelled. RoamingType 1 selects the UMTS caption and
				// profile, while 0 or any other value selects GPRS. The radio switch text is moved
				// between GSM/GPRS and UMTS wording but keeps its on/off sense. For example, at
				// RoamingType 1 a switch reading Switch_GSM_GPRS_Radio_off becomes
				// Switch_UMTS_Radio_off. Text matching neither wording is left as it is.
				if(m_blnNovatel)
				{
					if(((IGPRSNetworkStats)objDevice).RoamingType == 0)
					{
						imgButtonGPRS.Caption			= menuItemGPRS.Text	= GUIContext.ActiveLang.getString(Common.GPRS);
						m_strProfiles					= ProfileDetails.GPRS;
						// The test compares against the localized string, so it only matches
						// captions produced with the same active language.
						if(menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_off))
							menuItemDisableGPRS.Text	= menuCommandSwitchGPRS.Text = GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_off);
						else if(menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_on))
							menuItemDisableGPRS.Text	= menuCommandSwitchGPRS.Text = GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_on);
					}
					else if(((IGPRSNetworkStats)objDevice).RoamingType == 1)
					{
						imgButtonGPRS.Caption			= menuItemGPRS.Text	= GUIContext.ActiveLang.getString(Common.UMTS);
						m_strProfiles					= ProfileDetails.UMTS;
						if(menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_off))
							menuItemDisableGPRS.Text	= menuCommandSwitchGPRS.Text	= GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_off);
						else if(menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_on))
							menuItemDisableGPRS.Text	= menuCommandSwitchGPRS.Text	= GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_on);
					}
					else
					{
						imgButtonGPRS.Caption			= menuItemGPRS.Text	= GUIContext.ActiveLang.getString(Common.GPRS);
						m_strProfiles					= ProfileDetails.GPRS;
						if(menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_off))
							menuItemDisableGPRS.Text	= menuCommandSwitchGPRS.Text = GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_off);
						else if(menuCommandSwitchGPRS.Text == GUIContext.ActiveLang.getString(Common.Switch_UMTS_Radio_on))
							menuItemDisableGPRS.Text	= menuCommandSwitchGPRS.Text = GUIContext.ActiveLang.getString(Common.Switch_GSM_GPRS_Radio_on);
					}
				}

				// Professional edition asks IsProfileAvailable. The other editions, further down,
				// treat a profile as present when getStdProfile returns a non-empty string.
				if( GUIContext.ZafariEdition == ZMEdition.Professional )
				{
					if(m_blnNovatel)
					{
						// With no active device, GPRS is enabled only when all of these hold: a
						// hardware device is selected (index not -1), the profile exists, the SIM
						// is SIM_OK, GPRS or UMTS is attached, and the device is
						// enabled and fully initialized. && short-circuits, so with no selected
						// device the SIM and status getters are never called.
						if( GUIContext.AppConManager.ActiveDevice == null )
						{
							menuItemGPRS.Enabled	= imgButtonGPRS.Enabled =
								objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(m_strProfiles) && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
								(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
								 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
							// SMS is enabled on every path, including when no GPRS wrapper exists.
							menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
						}
						else
						{
							// Whatever the active device's bearer, both branches add the same
							// requirement that no network is connected. For example, a live Wi-Fi
							// link disables the GPRS button even on a ready card.
							if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.GPRS)
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = 
									objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(m_strProfiles) && GUIContext.AppConManager.IsNetworkConnected== false && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
									 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
							else
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = 
									objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(m_strProfiles) && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&  
									(objDevice.IsDeviceEnabled && GUIContext.AppConManager.IsNetworkConnected== false) && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
						}
					}
					else
					{
						// Non-Novatel cards always check the GPRS profile, whatever the roaming
						// type.
						if( GUIContext.AppConManager.ActiveDevice == null )
						{
							menuItemGPRS.Enabled	= imgButtonGPRS.Enabled =
								objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.GPRS) && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
								(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
								 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
							menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
						}
						else
						{
							if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.GPRS)
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = 
									objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.GPRS) && GUIContext.AppConManager.IsNetworkConnected== false && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
									 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
							else
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = 
									objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.GPRS) && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&  
									(objDevice.IsDeviceEnabled && GUIContext.AppConManager.IsNetworkConnected== false) && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
						}
					}
				}
				else
				{
					// Uses the same conditions as the Professional branch, except that the profile
					// test is a non-empty standard profile for the GPRS or UMTS key.
					if(m_blnNovatel)
					{
						if( GUIContext.AppConManager.ActiveDevice == null )
						{
							menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = 
								objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(m_strProfiles) != string.Empty && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK && 
								(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
								 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
							menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
						}
						else
						{
							if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.GPRS)
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = 
									objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(m_strProfiles) != string.Empty && GUIContext.AppConManager.IsNetworkConnected == false && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
									 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
							else
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled =
									objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(m_strProfiles) != string.Empty && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
									(objDevice.IsDeviceEnabled && GUIContext.AppConManager.IsNetworkConnected== false) && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
						}
					}
					else
					{
						if( GUIContext.AppConManager.ActiveDevice == null )
						{
							menuItemGPRS.Enabled	= imgButtonGPRS.Enabled =
								objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.GPRS) != string.Empty && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
								(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
								 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
							menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
						}
						else
						{
							if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.GPRS)
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = 
									objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.GPRS) != string.Empty && GUIContext.AppConManager.IsNetworkConnected == false && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
									 objDevice.IsDeviceEnabled && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
							else
							{
								menuItemGPRS.Enabled	= imgButtonGPRS.Enabled =
									objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.GPRS) != string.Empty && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK &&
									(((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.GPRS_Attached || ((IGPRSNetworkStats)objDevice).GPRSStatus == GSM_GPRS_Status.UMTS_Attached) &&
									(objDevice.IsDeviceEnabled && GUIContext.AppConManager.IsNetworkConnected== false) && ((ISIM)objDevice).DeviceFullyInitialized == blnDeviceReady;
								menuItemSMS.Enabled	= imgButtonSMS.Enabled	= true;
							}
						}
					}
				}
				#endregion
			}
			else
			{
				// With no GPRS wrapper, GPRS is disabled but SMS stays enabled.
				menuItemGPRS.Enabled	= imgButtonGPRS.Enabled = false;
                menuItemSMS.Enabled = imgButtonSMS.Enabled = true;
			}

			#region WIFI
			// The shared variable is reused for the Wi-Fi wrapper, so from here on objDevice no
			// longer refers to the GPRS device.
			objDevice					= GUIFuncLib.getDevWrapper(ProfileDetails.WLAN);
			if(objDevice != null)
			{
				if( GUIContext.ZafariEdition == ZMEdition.Professional )
				{
					if( GUIContext.AppConManager.ActiveDevice == null )
					{
						// Wi-Fi needs a selected device, a profile and an enabled device. It has
						// no SIM or initialization checks.
						menuItemWLAN.Enabled	= imgButtonWLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.WLAN) && objDevice.IsDeviceEnabled == blnDeviceReady;
					}
					else
					{
						// With a live connection on any bearer, Wi-Fi is enabled only while
						// IsNetworkConnected is false, and both branches give that same result.
						if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.WLAN)
							menuItemWLAN.Enabled	= imgButtonWLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.WLAN) && 
								GUIContext.AppConManager.IsNetworkConnected== false && objDevice.IsDeviceEnabled == blnDeviceReady;
						else
							menuItemWLAN.Enabled	= imgButtonWLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.WLAN) && 
								objDevice.IsDeviceEnabled && GUIContext.AppConManager.IsNetworkConnected== false;
					}
				}
				else
				{
					if( GUIContext.AppConManager.ActiveDevice == null )
					{
						menuItemWLAN.Enabled	= imgButtonWLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.WLAN) != string.Empty && objDevice.IsDeviceEnabled == blnDeviceReady;
					}
					else
					{
						if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.WLAN)
							menuItemWLAN.Enabled	= imgButtonWLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.WLAN) != string.Empty && 
								GUIContext.AppConManager.IsNetworkConnected == false && objDevice.IsDeviceEnabled == blnDeviceReady;
						else
							menuItemWLAN.Enabled	= imgButtonWLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.WLAN) != string.Empty && 
								objDevice.IsDeviceEnabled && GUIContext.AppConManager.IsNetworkConnected== false;
					}
				}
			}
			else
			{
				menuItemWLAN.Enabled	= imgButtonWLAN.Enabled = false;
			}
			#endregion

			#region LAN
			// LAN has only a toolbar button here, so no menu item is updated.
			objDevice					= GUIFuncLib.getDevWrapper(ProfileDetails.LAN);
			if(objDevice != null)
			{
				if( GUIContext.ZafariEdition == ZMEdition.Professional )
				{
					if( GUIContext.AppConManager.ActiveDevice == null )
					{
                        // Read as SelectedHDevIndex != -1 && (IsProfileAvailable(LAN) == true), so
                        // in Professional edition the LAN button never looks at IsDeviceEnabled.
                        imgButtonLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.LAN) == blnDeviceReady;
					}
					else
					{
						if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.LAN)
                            imgButtonLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.LAN) && 
								GUIContext.AppConManager.IsNetworkConnected== false;
						else
                            imgButtonLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.LAN) && 
								GUIContext.AppConManager.IsNetworkConnected== false;
					}
				}
				else
				{
					if( GUIContext.AppConManager.ActiveDevice == null )
					{
                        // Outside Professional edition, LAN also requires the device to be
                        // enabled.
                        imgButtonLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.LAN) != string.Empty && objDevice.IsDeviceEnabled == blnDeviceReady;
					}
					else
					{
						if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.LAN)
                            imgButtonLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.LAN) != string.Empty && 
								GUIContext.AppConManager.IsNetworkConnected == false && objDevice.IsDeviceEnabled == blnDeviceReady;
						else
                            imgButtonLAN.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.LAN) != string.Empty && 
								objDevice.IsDeviceEnabled && GUIContext.AppConManager.IsNetworkConnected== false;
					}
				}
			}
			else
			{
                imgButtonLAN.Enabled = false;
			}
			#endregion

			#region DIALUP
			// Dial-up is evaluated last. Unlike the other bearers, its rules never test
			// IsDeviceEnabled in either edition.
			objDevice					= GUIFuncLib.getDevWrapper(ProfileDetails.DIALUP);
			if(objDevice != null)
			{
				if( GUIContext.ZafariEdition == ZMEdition.Professional )
				{
					if( GUIContext.AppConManager.ActiveDevice == null )
					{
                        menuItemDialup.Enabled = imgButtonDialUp.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.DIALUP) == blnDeviceReady;
					}
					else
					{
						// With any active device, dial-up is enabled only when a device is
						// selected, the profile exists and no network is connected.
						if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.WLAN)
                            menuItemDialup.Enabled = imgButtonDialUp.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.DIALUP) && 
								GUIContext.AppConManager.IsNetworkConnected== false;
						else
                            menuItemDialup.Enabled = imgButtonDialUp.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.IsProfileAvailable(ProfileDetails.DIALUP) && 
								GUIContext.AppConManager.IsNetworkConnected== false;
					}
				}
				else
				{
					if( GUIContext.AppConManager.ActiveDevice == null )
					{
                        menuItemDialup.Enabled = imgButtonDialUp.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.DIALUP) != string.Empty;
					}
					else
					{
						if(GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.WLAN)
                            menuItemDialup.Enabled = imgButtonDialUp.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.DIALUP) != string.Empty && 
								GUIContext.AppConManager.IsNetworkConnected == false;
						else
                            menuItemDialup.Enabled = imgButtonDialUp.Enabled = objDevice.SelectedHDevIndex != -1 && objProfile.getStdProfile(ProfileDetails.DIALUP) != string.Empty && 
								GUIContext.AppConManager.IsNetworkConnected== false;
					}
				}
			}
			else
			{
                menuItemDialup.Enabled = imgButtonDialUp.Enabled = false;
			}
			#endregion
		}

		/// <summary>
		/// Sets all four toolbar buttons to blnFlag. The matching menu items and the SMS button
		/// keep their state, and the next checkDeviceButtons call overwrites these values.
		/// </summary>
		private void enabledisableDeviceButtons(bool blnFlag)
		{
            imgButtonDialUp.Enabled = imgButtonGPRS.Enabled = imgButtonWLAN.Enabled = imgButtonLAN.Enabled = blnFlag;
		}
	}
}
