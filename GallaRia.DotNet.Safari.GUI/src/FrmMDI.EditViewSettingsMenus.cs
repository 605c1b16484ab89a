/*
 * Builds the main window's Edit, View, Settings and profile menus from localized strings. Separate
 * check calls then enable, check or hide their entries from the edition, the GPRS and WLAN device
 * wrappers, and the connection manager's state. The create methods construct the MenuCommand
 * fields and wire their click handlers, so each must run before any check method that reads those
 * fields; checkSettingsMenus also reads menuCommandAdHoc and menuCommandSwitchLocs, which only
 * createProfileMgrMenus builds. The check methods can be called repeatedly because they recompute
 * Enabled from current state each time, and the band submenu is cleared before it is refilled.
 * Device facts are read through interface casts on the wrapper that GUIFuncLib.getDevWrapper
 * returns for a bearer name.
 */
using System;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ServiceProcess;
using System.Windows.Forms;
using Microsoft.CSharp;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;
using GallaRia.DotNet.Safari.SafariGUILib;
namespace GallaRia.DotNet.Safari.GUI {
	/// <summary>
	/// This is the MDI container for Safari.
	/// </summary>
	public partial class FrmMDI : RoundForm
	{
		/// <summary>
		/// Create Edit menus.
		/// </summary>
		private void createEditMenus()
		{
			// The Edit menu starts hidden, and its PopupStart handler runs each time the menu
			// begins to pop up.
			menuCommandEdit.Visible = false;
			menuCommandEdit.PopupStart += new CommandHandler(menuCommandEdit_PopupStart);
			
			// An ampersand before a letter makes that letter the keyboard access key. Replace
			// inserts one before each matching letter of the localized text, so here the t of Cut
			// becomes the key. Entries built with a leading ampersand use their first letter
			// instead.
			menuCommandCut = new MenuCommand (GUIContext.ActiveLang.getString(Language.Common.Cut).Replace("t","&t"));
			menuCommandCut.Click += new System.EventHandler (menuCommandCut_Click);
			menuCommandEdit.MenuCommands.Add(menuCommandCut);
			
			menuCommandCopy = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Copy));
			menuCommandCopy.Click += new System.EventHandler (menuCommandCopy_Click);
			menuCommandEdit.MenuCommands.Add(menuCommandCopy);
			
			menuCommandPaste = new MenuCommand (GUIContext.ActiveLang.getString(Language.Common.Paste).Replace("P","&P"));
			menuCommandPaste.Click += new System.EventHandler (menuCommandPaste_Click);
			menuCommandEdit.MenuCommands.Add(menuCommandPaste);
			
			menuCommandDelete = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Delete));
			menuCommandDelete.Click += new System.EventHandler(menuCommandDelete_Click);
			menuCommandEdit.MenuCommands.Add(menuCommandDelete);
			
			menuCommandUndo = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Undo));
			menuCommandUndo.Click += new System.EventHandler(menuCommandUndo_Click);
			menuCommandEdit.MenuCommands.Add(menuCommandUndo);
			
			menuCommandSelect = new MenuCommand (GUIContext.ActiveLang.getString(Language.Common.Select_All).Replace("A","&A"));
			menuCommandSelect.Click += new System.EventHandler(menuCommandSelect_Click);
			menuCommandEdit.MenuCommands.Add(menuCommandSelect);
		}

		/// <summary>
		/// Create View menus.
		/// </summary>
		private void createViewMenus()
		{
			// Each View entry is only labelled and wired to its click handler; none of them has
			// edition or state rules in this code.
			menuCommandUsageData = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Usage_Data));
			menuCommandUsageData.Click += new System.EventHandler(menuCommandUsageData_Click);
			menuCommandView.MenuCommands.Add(menuCommandUsageData);

			menuCommandLogFiles = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Log_Files));
			menuCommandLogFiles.Click += new System.EventHandler(menuCommandLogFiles_Click);
			menuCommandView.MenuCommands.Add(menuCommandLogFiles);	
			
			menuCommandDiagnostics = new MenuCommand("&" + GUIContext.ActiveLang.getString(Language.Common.Diagnostics));
			menuCommandDiagnostics.Click += new System.EventHandler(menuCommandDiagnostics_Click);
			menuCommandView.MenuCommands.Add(menuCommandDiagnostics);
		}

		/// <summary>
		/// Create the settings menus.
		/// </summary>
		private void createSettingsMenus()
		{			
			// menuCommandSwitchGPRS and menuItemDisableGPRS, like the WLAN pair below, are always
			// enabled or hidden together in this class, so the two items stay in step.
			menuCommandSwitchGPRS = new MenuCommand (GUIContext.ActiveLang.getString(Language.Common.Switch_GSM_GPRS_Radio_off));
			menuCommandSwitchGPRS.Click += new System.EventHandler(menuCommandSwitchGPRS_Click);
			menuCommandSettings.MenuCommands.Add(menuCommandSwitchGPRS);
			
			menuCommandSwitchWLAN = new MenuCommand (GUIContext.ActiveLang.getString(Language.Common.Switch_WLAN_802_11_Radio_Off).Replace("W","&W"));
			menuCommandSwitchWLAN.Click += new System.EventHandler(menuCommandSwitchWLAN_Click);
			menuCommandSettings.MenuCommands.Add(menuCommandSwitchWLAN);


			menuCommandSMS = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.SMS));
			menuCommandSMS.Click += new System.EventHandler(menuCommandSMS_Click);
			menuCommandSettings.MenuCommands.Add(menuCommandSMS);

			
			menuCommandPassword = new MenuCommand (GUIContext.ActiveLang.getString(Language.Common.Change_Safari_Password).Replace("P","&P"));
			menuCommandPassword.Click += new System.EventHandler(menuCommandPassword_Click);
			menuCommandSettings.MenuCommands.Add(menuCommandPassword);
			
			// SIM PIN and band selection have no click handler because they only hold submenus:
			// the three PIN actions added below, and the band list that checkSettingsMenus fills
			// in.
			menuCommandSIMOptions = new MenuCommand(GUIContext.ActiveLang.getString(Language.Common.SIM_Pin).Replace("I","&I"));
			menuCommandSettings.MenuCommands.Add(menuCommandSIMOptions);
			
			menuCommandBandSelection = new MenuCommand(GUIContext.ActiveLang.getString(Language.Common.Band_Selection).Replace("B","&B"));
			menuCommandSettings.MenuCommands.Add(menuCommandBandSelection);
			
			menuCommandNetworkSelection = new MenuCommand(GUIContext.ActiveLang.getString(Language.Common.Network_Selection).Replace("N","&N"));
			menuCommandNetworkSelection.Click += new System.EventHandler(menuCommandNetworkSelection_Click);
			menuCommandSettings.MenuCommands.Add(menuCommandNetworkSelection);
			
			
			// Each PIN label joins two localized strings with a space, such as the Enable text, a
			// space, then the SIM PIN text, with the first letter as access key.
			menuCommandEnableSIMPIN = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Enable) + " " + GUIContext.ActiveLang.getString(Language.Common.SIM_Pin));
			menuCommandEnableSIMPIN.Click += new System.EventHandler (menuCommandEnableSIMPIN_Click);
			menuCommandSIMOptions.MenuCommands.Add(menuCommandEnableSIMPIN);
				
			menuCommandDisableSIMPIN = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Disable) + " " + GUIContext.ActiveLang.getString(Language.Common.SIM_Pin));
			menuCommandDisableSIMPIN.Click += new System.EventHandler (menuCommandDisableSIMPIN_Click);
			menuCommandSIMOptions.MenuCommands.Add(menuCommandDisableSIMPIN);
			
			menuCommandChangeSIMPIN = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Change) + " " + GUIContext.ActiveLang.getString(Language.Common.SIM_Pin));
			menuCommandChangeSIMPIN.Click += new System.EventHandler (menuCommandChangeSIMPIN_Click);
			menuCommandSIMOptions.MenuCommands.Add(menuCommandChangeSIMPIN);
			
			//Check for the OEM - LightSpeed
			if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed) 
			{ 
				// For the OEM edition with this card type, both radio switch pairs are hidden
				// rather than disabled. Later Enabled changes in checkSettingsMenus and the radio
				// checks therefore do not bring them back.
				menuCommandSwitchGPRS.Visible = menuCommandSwitchWLAN.Visible = false;
				menuItemDisableGPRS.Visible = menuItemDisableWLAN.Visible = false;
			}
		}

		/// <summary>
		/// Check the settings menus.
		/// </summary>
		private void checkSettingsMenus()
		{
			// blnErrFlag is only ever true, so each comparison with it just requires
			// CanCallSIMFuncs to be true.
			bool blnErrFlag = true;

			GallaRia.DotNet.Safari.Management.Device objDev = null;

			//Check the GPRS Settings
			objDev = GUIFuncLib.getDevWrapper("GPRS");
			// Only the Professional edition ties the password entry to the EnablePassword
			// preference; other editions leave its state unchanged.
			if (GUIContext.ZafariEdition == ZMEdition.Professional)
				menuCommandPassword.Enabled = GUIContext.TKitPreferences.EnablePassword;

			// A null wrapper means no GPRS device is available, which sends control to the else
			// branch that disables every GPRS-dependent entry.
			if (objDev != null)
			{
				if (GUIContext.AppConManager.ActiveDevice == null)
				{
					// With no active device, the radio switch needs only a selected hardware index
					// (-1 means none) and CanCallSIMFuncs. The other entries also need a ready (SIM_OK) SIM
					// and a device that is enabled and fully initialized. For example, a ready,
					// initialized device with SMSConfigured false gets band, network and SIM
					// options enabled but SMS disabled. The explicit ISIM casts throw
					// InvalidCastException if the wrapper does not implement ISIM.
					menuCommandSwitchGPRS.Enabled = menuItemDisableGPRS.Enabled = objDev.SelectedHDevIndex != -1 && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
					menuCommandBandSelection.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
					menuCommandNetworkSelection.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
					menuCommandSMS.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).SMSConfigured && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
					menuCommandSIMOptions.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;	
				}
				else
				{
					if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
					{
						// Once any device is active, every GPRS entry also requires
						// IsNetworkConnected to be false, so an open connection greys out the
						// radio switch and the SMS, SIM, band and network entries. The rule is the
						// same whether the active bearer is GPRS or another one.
						menuCommandSwitchGPRS.Enabled = menuItemDisableGPRS.Enabled = objDev.SelectedHDevIndex != -1 && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandBandSelection.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandNetworkSelection.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandSMS.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && !GUIContext.AppConManager.IsNetworkConnected && objDev.IsDeviceEnabled && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).SMSConfigured && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandSIMOptions.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;	
					}
					else
					{
						menuCommandSwitchGPRS.Enabled = menuItemDisableGPRS.Enabled = objDev.SelectedHDevIndex != -1 && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandBandSelection.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandNetworkSelection.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandSMS.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && !GUIContext.AppConManager.IsNetworkConnected && objDev.IsDeviceEnabled && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).SMSConfigured && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;
						menuCommandSIMOptions.Enabled = objDev.SelectedHDevIndex != -1 && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK && objDev.IsDeviceEnabled && !GUIContext.AppConManager.IsNetworkConnected && ((GallaRia.DotNet.Safari.Management.ISIM) objDev).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnErrFlag;	
					}
				}
				// The PIN sub-entries are refreshed only while SIM options is enabled; otherwise
				// they keep their last state behind the disabled parent. Each one calls
				// GetSIMStatus again, so a status change between calls can disable them
				// individually.
				if(menuCommandSIMOptions.Enabled)
				{
					menuCommandEnableSIMPIN.Enabled = ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK;
					menuCommandDisableSIMPIN.Enabled = ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK;
					menuCommandChangeSIMPIN.Enabled = ((GallaRia.DotNet.Safari.Management.ISIM) objDev).GetSIMStatus() == GallaRia.DotNet.Safari.Management.SIMStatus.SIM_OK;
				}

				//Band Selection
				if (menuCommandBandSelection.Enabled)
				{
					// The Hashtable keys are integer band identifiers and its values are display
					// names. An empty table hides the entry rather than showing an empty submenu.
					Hashtable htblBands = ((GallaRia.DotNet.Safari.Management.IBandSelection) objDev).getListOfBands();
					if (htblBands.Count > 0)
					{
						MenuCommand objCommand = null;
						int intSelBand = -1;
				
						// The submenu is cleared and rebuilt only while m_blnGPRSDone is false;
						// this method reads that field but never sets it. Clearing first keeps
						// repeated calls from stacking duplicate band items.
						if (!m_blnGPRSDone)
						{
							menuCommandBandSelection.Visible = true;
							menuCommandBandSelection.MenuCommands.Clear();
							try
							{
								// Status polling is suspended around getBand and resumed in
								// finally, so it restarts even when getBand throws. In that case
								// the exception is logged, intSelBand stays -1 and no band ends up
								// checked.
								GUIContext.AppConStatus.Suspend();
								intSelBand = ((GallaRia.DotNet.Safari.Management.IBandSelection) objDev).getBand();
							}
							catch (Exception e)
							{
								GUIContext.AppBugsHandler.Log(e,false);
							}
							finally
							{
								GUIContext.AppConStatus.Resume();
							}
							foreach(DictionaryEntry item in htblBands)
							{
								// Each item shows the table's value and is built with the key
								// parsed as an int. Items follow Hashtable enumeration order,
								// which is not sorted. If getBand returned 3, only the item whose
								// key is 3 is checked, and OnBand_Click handles a choice.
								objCommand = new MenuCommand(htblBands[item.Key].ToString(),null, int.Parse(item.Key.ToString()));
								objCommand.Click += new System.EventHandler(OnBand_Click);
								if ((int) item.Key == intSelBand) objCommand.Checked = true;
								menuCommandBandSelection.MenuCommands.Add(objCommand);
							}
						}
					}
					else
						menuCommandBandSelection.Visible = false;
				}
				else
				{
					// When band selection is disabled, the entry stays visible unless the device
					// reports no bands. A device that has bands but fails the state checks
					// therefore shows a greyed entry.
					if (objDev != null)
						if (((GallaRia.DotNet.Safari.Management.IBandSelection) objDev).getListOfBands().Count == 0)
							menuCommandBandSelection.Visible = false;
				}
			}
			else
			{
				// Without a GPRS wrapper every GPRS-dependent entry is disabled. The PIN
				// sub-entries keep their previous state under their disabled parent.
				menuCommandSwitchGPRS.Enabled = menuItemDisableGPRS.Enabled = false;
				menuCommandSMS.Enabled = false;
				menuCommandSIMOptions.Enabled = false;
				menuCommandNetworkSelection.Enabled = false;
				menuCommandBandSelection.Enabled = false;
			}

			//Check the WLAN Settings
			objDev = GUIFuncLib.getDevWrapper("WLAN");
			if (objDev != null) 
			{
				// Ad hoc Wi-Fi is governed by a preference only in Professional; every other
				// edition allows it.
				bool isWiFiAllowed;
				if (GUIContext.ZafariEdition == ZMEdition.Professional)
					isWiFiAllowed = GUIContext.TKitPreferences.AdHocWiFi;
				else
					isWiFiAllowed = true;

				if (GUIContext.AppConManager.ActiveDevice == null)
				{
					// With no active device, the WLAN switch needs only a selected adapter. The ad
					// hoc entry and imgButtonWiFi also need the device enabled, Wi-Fi allowed and
					// no network connection. For example, Professional with AdHocWiFi false keeps
					// the switch usable but disables both ad hoc controls.
					menuCommandSwitchWLAN.Enabled = menuItemDisableWLAN.Enabled = objDev.SelectedHDevIndex != -1;
					menuCommandAdHoc.Enabled = objDev.SelectedHDevIndex != -1 && objDev.IsDeviceEnabled && isWiFiAllowed && !GUIContext.AppConManager.IsNetworkConnected;
					imgButtonWiFi.Enabled = objDev.SelectedHDevIndex != -1 && objDev.IsDeviceEnabled && isWiFiAllowed && !GUIContext.AppConManager.IsNetworkConnected;
				}
				else
				{
					if (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
					{
						// With an active device of any bearer, the switch also requires no network
						// connection; the ad hoc rules are the same as in the no-device case.
						menuCommandSwitchWLAN.Enabled = menuItemDisableWLAN.Enabled = objDev.SelectedHDevIndex != -1 && !GUIContext.AppConManager.IsNetworkConnected;
						menuCommandAdHoc.Enabled = objDev.SelectedHDevIndex != -1 && objDev.IsDeviceEnabled && isWiFiAllowed && !GUIContext.AppConManager.IsNetworkConnected;
						imgButtonWiFi.Enabled = objDev.SelectedHDevIndex != -1 && objDev.IsDeviceEnabled && isWiFiAllowed && !GUIContext.AppConManager.IsNetworkConnected;
					}
					else
					{
						menuCommandSwitchWLAN.Enabled = menuItemDisableWLAN.Enabled = objDev.SelectedHDevIndex != -1 && !GUIContext.AppConManager.IsNetworkConnected;
						menuCommandAdHoc.Enabled = objDev.SelectedHDevIndex != -1 && objDev.IsDeviceEnabled && isWiFiAllowed && !GUIContext.AppConManager.IsNetworkConnected;
						imgButtonWiFi.Enabled = objDev.SelectedHDevIndex != -1 && objDev.IsDeviceEnabled && isWiFiAllowed && !GUIContext.AppConManager.IsNetworkConnected;
					}
				}
			}
			else
				menuCommandSwitchWLAN.Enabled = menuItemDisableWLAN.Enabled = false;


			//Check the Edition
			if (GUIContext.ZafariEdition == ZMEdition.Standard || GUIContext.ZafariEdition == ZMEdition.StandardForCloud || GUIContext.ZafariEdition == ZMEdition.OEM || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
			{
				// Switch locations is hidden for all four listed editions, so among the editions
				// named here only Professional shows it.
				menuCommandSwitchLocs.Visible = false;

				//Check for the OEM - LightSpeed
				if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed) 
					menuCommandBandSelection.Visible = false;
			}
		}

		/// <summary>
		/// Sets the WLAN switch pair from device presence alone. Both items are enabled exactly
		/// when a WLAN wrapper exists and has a selected hardware index, regardless of connection
		/// state. This differs from checkSettingsMenus, which also checks IsNetworkConnected once a
		/// device is active.
		/// </summary>
		private void checkForWLANRadio()
		{
			GallaRia.DotNet.Safari.Management.Device objDev = GUIFuncLib.getDevWrapper("WLAN");
			if (objDev != null)
			{
				if (objDev.SelectedHDevIndex != -1)
				{
					menuCommandSwitchWLAN.Enabled = true;
					menuItemDisableWLAN.Enabled   = true;
				}
				else
				{
					menuCommandSwitchWLAN.Enabled = false;
					menuItemDisableWLAN.Enabled   = false;
				}
			}
			else
			{
				menuCommandSwitchWLAN.Enabled = false;
				menuItemDisableWLAN.Enabled   = false;
			}
		}

		/// <summary>
		/// Sets the GPRS switch pair from the GPRS device wrapper. Both items are enabled only
		/// when that device exists, has a selected hardware
		/// index and IsInternetConnected returns false; a missing device or index -1 disables both.
		/// </summary>
		private void checkForGPRSRadio()
		{
			GallaRia.DotNet.Safari.Management.Device objDev = GUIFuncLib.getDevWrapper("GPRS");
			if (objDev != null)
			{
				if (objDev.SelectedHDevIndex != -1)
				{
					if(!GUIContext.AppConManager.IsInternetConnected())
					{
						menuCommandSwitchGPRS.Enabled = true;
						menuItemDisableGPRS.Enabled   = true;
					}
					else
					{
						menuCommandSwitchGPRS.Enabled = false;
						menuItemDisableGPRS.Enabled   = false;
					}
				}
				else
				{
					menuCommandSwitchGPRS.Enabled = false;
					menuItemDisableGPRS.Enabled   = false;
				}
			}
			else
			{
				menuCommandSwitchGPRS.Enabled = false;
				menuItemDisableGPRS.Enabled   = false;
			}
		}

		/// <summary>
		/// Create the Profile Manager menus.
		/// </summary>
		private void createProfileMgrMenus()
		{
			// The location entries are radio-checked items with no click handler here; they group
			// Home, Office and Roaming under the switch locations submenu.
			menuCommandSwitchLocs = new MenuCommand(GUIContext.ActiveLang.getString(Language.Common.Switch_Locations).Replace("L","&L"));
			menuCommandProfMgr.MenuCommands.Add(menuCommandSwitchLocs);

			menuCommandHome = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Home));
			menuCommandHome.RadioCheck = true;
			menuCommandSwitchLocs.MenuCommands.Add(menuCommandHome);
	
			menuCommandOffice = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Office));
			menuCommandOffice.RadioCheck = true;
			menuCommandSwitchLocs.MenuCommands.Add(menuCommandOffice);
	
			menuCommandRoaming = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Roaming));
			menuCommandRoaming.RadioCheck = true;
			menuCommandSwitchLocs.MenuCommands.Add(menuCommandRoaming);
	

			string strTmp;
			// Professional labels the entry AdHoc and places it in the switch locations submenu.
			// Other editions label it as public Wi-Fi and put it at the top level, which keeps it
			// reachable in the editions where switch locations is hidden below. One click handler
			// serves both.
			if(GUIContext.ZafariEdition == ZMEdition.Professional) strTmp= "&" + GUIContext.ActiveLang.getString(Language.Common.AdHoc);
			else strTmp = "&" + GUIContext.ActiveLang.getString(Language.Common.PublicWiFiCon);
			menuCommandAdHoc = new MenuCommand(strTmp);
			if(GUIContext.ZafariEdition == ZMEdition.Professional) menuCommandSwitchLocs.MenuCommands.Add(menuCommandAdHoc);
			else menuCommandProfMgr.MenuCommands.Add(menuCommandAdHoc);
			menuCommandAdHoc.Click += new System.EventHandler(menuCommandAdHoc_Click);


			menuCommandEditBespoke = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Edit_Bespoke_Applications));
			menuCommandEditBespoke.Click += new System.EventHandler(menuCommandEditBespoke_Click);
			menuCommandProfMgr.MenuCommands.Add(menuCommandEditBespoke);

			menuCommandWLANLocator = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.WLANLocator));
			menuCommandWLANLocator.Click += new System.EventHandler(menuCommandWLANLocator_Click);
			menuCommandProfMgr.MenuCommands.Add(menuCommandWLANLocator);

			menuCommandSwitchNetworks = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.SwitchNetworks));
			menuCommandProfMgr.MenuCommands.Add(menuCommandSwitchNetworks);

			menuCommandSwToGPRS = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.GPRS));
			menuCommandSwToGPRS.RadioCheck = true;
			menuCommandSwToGPRS.Click += new System.EventHandler(menuCommandSwToGPRS_Click);
			menuCommandSwitchNetworks.MenuCommands.Add(menuCommandSwToGPRS);
				
			menuCommandSwToUMTS = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.UMTS));
			menuCommandSwToUMTS.RadioCheck = true;
			menuCommandSwToUMTS.Click += new System.EventHandler(menuCommandSwToUMTS_Click);
			menuCommandSwitchNetworks.MenuCommands.Add(menuCommandSwToUMTS);

			menuCommandPreferences = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.Preferences));
			menuCommandPreferences.Click += new System.EventHandler(menuCommandPreferences_Click);
			menuCommandProfMgr.MenuCommands.Add(menuCommandPreferences);

			menuCommandAdministrator = new MenuCommand ("&" + GUIContext.ActiveLang.getString(Language.Common.AdminLogon));
			menuCommandAdministrator.Click += new System.EventHandler(menuCommandAdministrator_Click);
			menuCommandProfMgr.MenuCommands.Add(menuCommandAdministrator);
			
			menuCommandVPNMgr = new MenuCommand ("&" + "VPN Manager");
			menuCommandVPNMgr.Click += new System.EventHandler (menuCommandVPNMgr_Click);
			menuCommandProfMgr.MenuCommands.Add(menuCommandVPNMgr);
			
			// Professional keeps the admin entry but disables it when the stored
			// FlagsAdminPassword value is false. bool.Parse throws if the stored text is not a
			// boolean string.
			if (GUIContext.ZafariEdition == ZMEdition.Professional)
			{
				if(!bool.Parse(AppData.readKey("FlagsAdminPassword")))
					menuCommandAdministrator.Enabled = false;
			}
			else 	//for standard and OEM
				if(GUIContext.ZafariEdition == ZMEdition.Standard || GUIContext.ZafariEdition == ZMEdition.StandardForCloud || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
			{
				menuCommandAdministrator.Visible = false;
				menuCommandSwitchLocs.Visible = menuItemSwitchLoc.Visible = false;
				menuCommandEditBespoke.Visible = false;
				menuCommandAdministrator.Visible = false;
			}
			else
			{
				if(GUIContext.ZafariEdition == ZMEdition.OEM)
				{
					menuCommandAdministrator.Visible = false;
					menuCommandSwitchLocs.Visible = menuItemSwitchLoc.Visible = false;
					menuCommandEditBespoke.Visible = false;
					menuCommandAdministrator.Visible = false;
				}
			}

			// Switch networks is always hidden after creation, although checkProfileMgrMenus still
			// sets its Enabled state and the GPRS radio check.
			menuCommandSwitchNetworks.Visible = false;
		}

		/// <summary>
		/// Refreshes the profile menu from connection state, the stored admin flag and the GPRS
		/// device. createProfileMgrMenus must have run first, since every field read here is built
		/// there.
		/// </summary>
		internal void checkProfileMgrMenus()
		{
			menuCommandVPNMgr.Enabled = menuCommandSwitchLocs.Enabled = !GUIContext.AppConManager.IsNetworkConnected; //Disabling since when we connect to the network we cannot switch locations or do any other network activities
			// Admin logon is re-read from FlagsAdminPassword on each call. When the flag is false,
			// the entry is disabled, m_blnAdminLoggedIn is set true and its text switches to the
			// logoff label. A true flag enables the entry but leaves its text and
			// m_blnAdminLoggedIn as they are.
			menuCommandAdministrator.Enabled = bool.Parse(AppData.readKey("FlagsAdminPassword"));
			 
			if(!menuCommandAdministrator.Enabled)
			{
				m_blnAdminLoggedIn = true;
				menuCommandAdministrator.Text = "&" + GUIContext.ActiveLang.getString(Language.Common.AdminLogoff);
			}

			//Check for the OEM - LightSpeed
			if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed) 
				menuCommandWLANLocator.Visible = false;

			GallaRia.DotNet.Safari.Management.Device objDev = GUIFuncLib.getDevWrapper("GPRS");
			if (objDev != null) 
			{ 
				// Switch networks needs the device to report CanSwitchNetworks, be fully
				// initialized and have no network connection. The GPRS item is checked only when
				// GPRSStatus is GPRS_Attached, and the UMTS item's check is not touched here.
				menuCommandSwitchNetworks.Enabled = ((GallaRia.DotNet.Safari.Management.INetworkSelection)objDev).CanSwitchNetworks && 
					((GallaRia.DotNet.Safari.Management.ISIM)objDev).DeviceFullyInitialized && !GUIContext.AppConManager.IsNetworkConnected;
				menuCommandSwToGPRS.Checked = ((GallaRia.DotNet.Safari.Management.IGPRSNetworkStats)objDev).GPRSStatus == GallaRia.DotNet.Safari.Management.GSM_GPRS_Status.GPRS_Attached;
			}
			else
				menuCommandSwitchNetworks.Enabled = false;
			
		}
	}
}
