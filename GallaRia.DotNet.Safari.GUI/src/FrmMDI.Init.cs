/*
 * Part of the main window: it turns the mobile-data radio off and tells the user, lays out the
 * permitted toolbar buttons and menus, and builds the tray-icon context menu. initVisibility
 * drives setup: it applies permissions through initMenus, positions the panels, wires the
 * image-button click handlers and then sets each button group's state. The tray menu copies its
 * texts and enabled flags from those buttons and menu commands, so they must already hold their
 * final values when it runs. disableGPRSDevice and the tray menu share one switch-radio label, and
 * m_enSwitchingDev is cleared whenever a switch attempt ends.
 */
using System;
using System.Windows.Forms;

using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Common;


using GallaRia.DotNet.Safari.SafariGUILib;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using GallaRia.DotNet.Safari.Management;

using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmMDI.
	/// </summary>
	public partial class FrmMDI : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		/// <summary>
		/// switch off the GPRS radio
		/// </summary>
		private void disableGPRSDevice()
		{
			try
			{
				// The card type is read before the radio is switched off, so the later label
				// choice uses the card as it was detected before the change.
				bool bNovatel = this.IsNovatelCard();
				Device objDev = GUIFuncLib.getDevWrapper("GPRS");
                objDev.DisableDevice();

				// Only a Novatel card whose RoamingType is 1 gets the UMTS wording; every other
				// card, Novatel or not, falls through to the GSM/GPRS wording.
				if (bNovatel && ((GallaRia.DotNet.Safari.Management.IGPRSNetworkStats)objDev).RoamingType == 1)
				{
					// The main menu command and the tray item get the same "switch on" text, so
					// both offer the reverse action once the radio is off.
					menuCommandSwitchGPRS.Text = menuItemDisableGPRS.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Switch_UMTS_Radio_on);
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.UMTS_RadioOff_Suc), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					menuCommandSwitchGPRS.Text = menuItemDisableGPRS.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Switch_GSM_GPRS_Radio_on);
					DisplayMessage.Show(GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.GPRS_RadioOff_Suc), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch(Exception ex)
			{
				// Failures are logged and no message box is shown, so the labels stay unchanged
				// when DisableDevice throws.
				GUIContext.AppBugsHandler.Log(ex, false);
			}
			finally
			{              
				// Runs on success and on failure alike, so a failed switch never leaves
				// m_enSwitchingDev stuck in a switching state.
				m_enSwitchingDev = DeviceSwitchingState.None;
			}

		}

		/// <summary>
		/// Initialise the toolbar buttons and menus as determined by the permissions
		/// </summary>
		private void initMenus()
		{
			// Each check hides or disables items according to the user's permissions, before
			// initVisibility sizes the panels around what is left.
			checkFileMenus();
			checkSettingsMenus();
			checkProfileMgrMenus();
			checkDeviceButtons();
		}

		/// <summary>
		/// Correctly initialise the buttons and menu items that are visible. 
		/// We need to use the available space on the main screen when we have to hide some button functionality.
		/// </summary>
		private void initVisibility()
		{
			// First thing: Check what the available privileges are for this user
			initMenus();

			//set the position of the main form container
			//This will dynamically resize sub-controls
			setContainerPanel();
			// Repositions the sub-toolbars relative to the last flex panel after setContainerPanel
			// has resized the main container.
			setPosOfSubToolBars(m_flexPanelLast);

			//---------------------set up the image buttons--------------------------
			initImageButtons();

			// Toggle visibility on a button that is associated with a server specific command.
			// If command has a value then we will configure that button
			createShortCutBar();

			//---------------------set up the indicator on the email button----------
			m_intUnreadMailsChanged = GUIContext.SafariMainForm.UnReadMails;
			// The unread count is also kept in m_intUnreadMailsChanged; for example, 3 unread
			// mails show "3" on the SMS indicator.
			indicatorSMS.Caption = m_intUnreadMailsChanged.ToString();
			// The receive timer starts only after the indicator has its initial count.
			this.tmrRecvSMS.Enabled = true;

			//---------------------set button states for Connect-----------------------
			setConnectButtons();
			// The application, messaging and support groups are set after the connect buttons, at
			// the end of setup.
			setApplicationButtons();
			setMessagingButtons();
			setSupportButtons();
		}


		/// <summary>
		/// routine to dissabled the GUI on the GPRS link.
		/// </summary>
		private void disableGPRSServices()
		{
		}
		private void enableGPRSServices()
		{
		}
		/// <summary>
		/// close last MDI-client form
		/// </summary>
		private void hideLastMDIClient()
		{
			// The main button container is shown again whether or not a client form was open.
			flexPanelContainer.Visible = true;
			if(m_objLastMDIClient!=null)
			{
				m_objLastMDIClient.Close();
                // The WiFi database is closed only when no WiFi search is running and the database
                // is open, so an active search keeps its data.
                if (!GUIContext.IsWiFiSearchOn && GUIContext.WiFiDB != null) GUIContext.CloseWiFiDB();

				// Cleared so that a second call does nothing beyond showing the container.
				m_objLastMDIClient = null;
			}
		}

		/// <summary>
		/// restore window from minimized state
		/// </summary>
		private void restoreFormState()
		{
			// Sub-toolbars are repositioned before the window leaves the minimized state.
			if (WindowState == FormWindowState.Minimized)
			{
				//恢复mdi client状态
				setPosOfSubToolBars(m_flexPanelLast);
				WindowState = FormWindowState.Normal;
			}	
			// Processes pending window messages, so the restore and repaint finish before the
			// caller continues.
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// context menu on notification tray icon
		/// </summary>
		private void initNotifyIconMenus()
		{
			// Tray item texts are copied from the localized button captions and menu commands,
			// keeping both in the same language.
			this.menuItemSMS.Text = imgButtonSMS.Caption;
			// Every lowercase "h" in the localized text gets an ampersand in front, which Windows
			// Forms treats as an access-key marker.
			this.menuItemShortCutMenu.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Shortcut_Bar).Replace(@"h",@"&h");
			this.menuItemDisableGPRS.Text = menuCommandSwitchGPRS.Text;
			this.menuItemDisableWLAN.Text = menuCommandSwitchWLAN.Text;
			this.menuItemSwitchLoc.Text   = menuCommandSwitchLocs.Text;
			this.menuItemConnect.Text = imgButtonConnect.Caption;
			// Disconnect uses its own localized string because the connect button caption shows
			// only one of the two states.
			this.menuItemDisconnect.Text      = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Disconnect);
			this.menuItemExit.Text   = menuCommandExit.Text;
			this.menuItemHome.Text   = menuCommandHome.Text;
			this.menuItemOffice.Text   = menuCommandOffice.Text;
			this.menuItemRoaming.Text   = menuCommandRoaming.Text;
			this.menuItemGPRS.Text   = imgButtonGPRS.Caption;
			this.menuItemWLAN.Text   = imgButtonWLAN.Caption;
			this.menuItemDialup.Text   = imgButtonDialUp.Caption;
			this.menuItemLAN.Text   = imgButtonLAN.Caption;
			// disable menu item according to buttons
			setNotifyIconMenusState();

			// Handlers are attached with +=, so calling this method twice would run each handler
			// twice per click.
			this.menuItemSMS.Click += new System.EventHandler(this.menuItemSMS_Click);
			this.menuItemShortCutMenu.Click += new System.EventHandler(this.menuItemShortCutMenu_Click);
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			this.menuItemDisableGPRS.Click += new System.EventHandler(this.menuItemDisableGPRS_Click);
			this.menuItemDisableWLAN.Click += new System.EventHandler(this.menuItemDisableWLAN_Click);
			this.menuItemGPRS.Click += new System.EventHandler(this.menuItemGPRS_Click);
			this.menuItemWLAN.Click += new System.EventHandler(this.menuItemWLAN_Click);
			this.menuItemDialup.Click += new System.EventHandler(this.menuItemDialup_Click);
			this.menuItemLAN.Click += new System.EventHandler(this.menuItemLAN_Click);
			this.menuItemDisconnect.Click += new System.EventHandler(this.menuItemDisconnect_Click);

			// Item visibility depends only on edition and card; for the LightSpeed card, only
			// connect, disconnect, the GPRS and WLAN items, SMS, the Home, Office and Roaming
			// items and Exit stay visible.
			if (GUIContext.ZafariEdition == ZMEdition.OEM)
			{
				if (GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
				{
					this.menuItemLAN.Visible = this.menuItemDialup.Visible = this.menuItemShortCutMenu.Visible = false;
					this.menuItemDisableGPRS.Visible = this.menuItemDisableWLAN.Visible = this.menuItemSwitchLoc.Visible = false;
				}
				// No other special OEM configuration
			}
		}

		/// <summary>
		/// set menus of NotifyIcon
		/// </summary>
		private void setNotifyIconMenusState()
		{
			// The connection state is inferred from the connect button's caption: if it reads the
			// localized "Disconnect" text, the link is treated as up.
			bool bConnected = imgButtonConnect.Caption == GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Disconnect);
			// Each tray item mirrors the enabled state of its matching button or menu command at
			// the moment of the call.
			this.menuItemSwitchLoc.Enabled = menuCommandSwitchLocs.Enabled;
			this.menuItemGPRS.Enabled = imgButtonGPRS.Enabled;
			this.menuItemWLAN.Enabled = imgButtonWLAN.Enabled;
			this.menuItemDialup.Enabled = imgButtonDialUp.Enabled;
			this.menuItemLAN.Enabled = imgButtonLAN.Enabled;
			// Exactly one of Connect and Disconnect is enabled at any time.
			this.menuItemDisconnect.Enabled = bConnected;
			this.menuItemConnect.Enabled = !bConnected;
		}

		/// <summary>
		/// initial image buttons
		/// </summary>
		private void initImageButtons()
		{
#region Connection
			// Handlers are attached with +=, so this method must run once per form, or each click
			// would fire its handler again.
			imgButtonGPRS.Click					+= new EventHandler(imgButtonGPRS_Click);
			imgButtonWLAN.Click					+= new EventHandler(imgButtonWLAN_Click);
			imgButtonDialUp.Click				+= new EventHandler(imgButtonDialUp_Click);
			imgButtonLAN.Click					+= new EventHandler(imgButtonLAN_Click);
            imgButtonWiFi.Click                 += new EventHandler(imgButtonWiFi_Click); // Wifi Settings

#endregion

#region Messaging
			imgButtonEmail.Click				+= new EventHandler(imgButtonEmail_Click);
			imgButtonSMS.Click					+= new EventHandler(imgButtonSMS_Click);
			imgButtonIM.Click					+= new EventHandler(imgButtonIM_Click);
			imgButtonMMS.Click                  += new EventHandler(imgButtonMMS_Click);

			// MMS starts disabled whatever the permissions are; something else must enable it
			// later.
			this.imgButtonMMS.Enabled = false; // initially set to false until configured

#endregion

#region Applications
			// Custom6 and Custom7 are wired here along with the other application buttons.
			imgButtonCustom6.Click				+= new EventHandler(imgButtonCustom6_Click);
			imgButtonCustom7.Click				+= new EventHandler(imgButtonCustom7_Click);
            imgButtonWeb.Click					+= new EventHandler(imgButtonWeb_Click);            		// Web Access  
            imgButtonIntranet.Click				+= new EventHandler(imgButtonIntranet_Click);           // Intranet Site
            imgButtonVPN.Click                  += new EventHandler(imgButtonVPN_Click);                //VPN
            imgButtonCustom1.Click              += new EventHandler(imgButtonCustom1_Click);            // Custom1
			imgButtonCustom2.Click              += new EventHandler(imgButtonCustom2_Click);            // Custom2
			imgButtonCustom3.Click              += new EventHandler(imgButtonCustom3_Click);
			imgButtonCustom4.Click              += new EventHandler(imgButtonCustom4_Click);
			imgButtonCustom5.Click              += new EventHandler(imgButtonCustom5_Click);
#endregion

#region Support
			// Support and WLAN locator buttons are wired last.
			imgButtonGUIHelp.Click				+= new EventHandler(imgButtonGUIHelp_Click);
			imgButtonITSupport.Click			+= new EventHandler(imgButtonITSupport_Click);
			imgButtonOnlineSupport.Click		+= new EventHandler(imgButtonOnlineSupport_Click);
			imgButtonUserGuide.Click			+= new EventHandler(imgButtonUserGuide_Click);
			imgButtonWLANLocator.Click			+= new EventHandler(imgButtonWLANLocator_Click);                // WLAN Locator
#endregion
		}
	}
}
