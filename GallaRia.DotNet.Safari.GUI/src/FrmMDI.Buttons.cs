/*
 * Lays out and enables the main window's button strips, menus and shortcut bar, and attaches the
 * window's handlers to device and status events. Each set*Buttons method places a row of buttons
 * left to right, moving a running left edge on by a gap, the button width and a second gap, then
 * sizes its sub-panel from the result. Edition and OEM card checks, plus stored keys, decide which
 * buttons take part. enabledisableMenus switches the whole interface and relies on setCursor and
 * the admin flag kept by enableToolKit. The hook methods attach handlers that the matching unhook
 * methods remove by delegate equality.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.ServiceProcess;

using Microsoft.Win32;

using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Controls;



namespace GallaRia.DotNet.Safari.GUI
{
	#region FrmMDI
	/// <summary>
	/// The Main form
	/// </summary>
	public partial class FrmMDI : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		/// <summary>
		/// Sets the support buttons on/off
		/// </summary>
		internal void setSupportButtons()
		{
			// Any exception is logged without rethrowing, so a failed layout leaves the panel at
			// whatever width had been reached.
			try
			{
				int intTotalWidth = 0;
				// The left edge starts one gap in from the panel edge and the total starts at
				// zero, so after every button the left edge stays exactly one gap ahead of the
				// total.
				int intCurrentLeft = MAXSSIDSTORAGE;

				// The width is zeroed first so that a hidden or failing layout does not keep an
				// earlier, larger width.
				flexPanelSubSupport.Width = 0;
				//only for Standard, StandardForCloud, CallaBex and LightSpeed OEM, don't show 'IT Support'
				if (GUIContext.ZafariEdition == ZMEdition.Standard
					 || GUIContext.ZafariEdition == ZMEdition.StandardForCloud
					 || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex
					 || (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed))
					imgButtonITSupport.Visible = false;
				else
				{
					// AutoSize comes before Width is read, so the running sums use the width that
					// fits the caption.
					imgButtonITSupport.AutoSize = true;
					imgButtonITSupport.Visible = true;
					imgButtonITSupport.Left = intCurrentLeft;
					// Worked example with gap g and a button 80 wide: the button sits at g, the
					// total becomes 2g+80 and the next left edge becomes 3g+80.
					intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonITSupport.Width + MAXSSIDSTORAGE;
					intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonITSupport.Width + MAXSSIDSTORAGE;
				}

				//don't  wirelesslocate for lightspeed
				if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
					imgButtonWLANLocator.Visible = false;
				else
				{
					// Same advance as the IT support button; if that button was hidden, this one
					// takes the first slot at the initial left edge.
					imgButtonWLANLocator.AutoSize = true;
					imgButtonWLANLocator.Visible = true;
					imgButtonWLANLocator.Left = intCurrentLeft;
					intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonWLANLocator.Width + MAXSSIDSTORAGE;
					intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonWLANLocator.Width + MAXSSIDSTORAGE;
				}
				
				// The GUI help button is shown in every edition, so it always adds to the width.
				imgButtonGUIHelp.AutoSize = true;
				imgButtonGUIHelp.Visible = true;
				imgButtonGUIHelp.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonGUIHelp.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonGUIHelp.Width + MAXSSIDSTORAGE;

				//show 'user guide' for all editions
				imgButtonUserGuide.AutoSize = true;
				imgButtonUserGuide.Visible = true;
				imgButtonUserGuide.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonUserGuide.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonUserGuide.Width + MAXSSIDSTORAGE;
				//don't show online support at all for lightspeed
				if (GUIContext.ZafariEdition != ZMEdition.OEM || GUIContext.ZafariOEMCard != OEMCard.LightSpeed)
				{
					// The condition is the negation of the LightSpeed OEM check, so only that card
					// hides online support.
					imgButtonOnlineSupport.AutoSize = true;
					imgButtonOnlineSupport.Visible = true;
					imgButtonOnlineSupport.Left = intCurrentLeft;
					intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonOnlineSupport.Width + MAXSSIDSTORAGE;
					intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonOnlineSupport.Width + MAXSSIDSTORAGE;
				}
				else
					imgButtonOnlineSupport.Visible = false;

				// The width is the sum of all gap+width+gap blocks, which is one gap less than the
				// final left edge.
				flexPanelSubSupport.Width = intTotalWidth;
				//This is to push the support panel so it becomes ALWAYS visible (which was the case when the ITSUpport button was presetn) - ragardless
				//of the number of the buttons that are 'invidually' shown under it.
				if (GUIContext.ZafariEdition == ZMEdition.Standard) 
				{
					// For Standard the IT support button is hidden, but its Width is still read
					// here and used to shift the panel left by that amount.
					flexPanelSubSupport.Left = flexPanelSubSupport.Left - imgButtonITSupport.Width;
				}
			}
			catch (Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex, false);
			}
		}
				

		/// <summary>
		/// Sets the connect buttons on/off
		/// </summary>
		internal void setConnectButtons()
		{
			// Same running layout as setSupportButtons, but with no try/catch, so an exception
			// here reaches the caller.
			int intTotalWidth = 0;
			int intCurrentLeft = MAXSSIDSTORAGE;
			flexPanelSubConnect.Width = 0;

			// GPRS, WLAN and WiFi are placed in every edition; only dial-up and LAN depend on the
			// edition.
			imgButtonGPRS.Visible = true;
			imgButtonGPRS.Left = intCurrentLeft;
			intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonGPRS.Width + MAXSSIDSTORAGE;
			intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonGPRS.Width + MAXSSIDSTORAGE;

			imgButtonWLAN.Visible = true;
			imgButtonWLAN.Left = intCurrentLeft;
			intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonWLAN.Width + MAXSSIDSTORAGE;
			intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonWLAN.Width + MAXSSIDSTORAGE;

			imgButtonWiFi.Visible = true;
			imgButtonWiFi.Left = intCurrentLeft;
			intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonWiFi.Width + MAXSSIDSTORAGE;
			intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonWiFi.Width + MAXSSIDSTORAGE;

			// A single chained assignment hides both dial-up and LAN for the LightSpeed OEM card,
			// so neither adds to the width.
			if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
				imgButtonDialUp.Visible = imgButtonLAN.Visible = false;
			else
			{
				imgButtonDialUp.Visible = true;
				imgButtonDialUp.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonDialUp.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonDialUp.Width + MAXSSIDSTORAGE;

				imgButtonLAN.Visible = true;
				imgButtonLAN.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonLAN.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonLAN.Width + MAXSSIDSTORAGE;
			}

			// The expression reduces to intCurrentLeft, the left edge the next button would get.
			// With three buttons of widths a, b and c, that edge is 7g+a+b+c.
			flexPanelSubConnect.Width = intTotalWidth + (intCurrentLeft - intTotalWidth);

		}

		/// <summary>
		/// Sets the application buttons on/off
		/// </summary>
		internal void setApplicationButtons()
		{
			int intTotalWidth = 0;
			// This row starts 10 pixels in, not one gap in, so its left edges are not aligned with
			// the other strips.
			int intCurrentLeft = 10;
			flexPanelSubApplications.Width = 0;

			imgButtonWeb.AutoSize = true;
			imgButtonWeb.Visible = true;
			imgButtonWeb.Left = intCurrentLeft;
			// Web adds two gaps to the total, while every later button adds only one, even though
			// the left edge still moves on by two.
			intTotalWidth = intTotalWidth + MAXSSIDSTORAGE + imgButtonWeb.Width + MAXSSIDSTORAGE;
			intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonWeb.Width + MAXSSIDSTORAGE;
			
			imgButtonVPN.AutoSize = true;
			imgButtonVPN.Visible = true;
			imgButtonVPN.Left = intCurrentLeft;
			intTotalWidth = intTotalWidth + imgButtonVPN.Width + MAXSSIDSTORAGE;
			intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonVPN.Width + MAXSSIDSTORAGE;

			// The intranet button appears only in the Standard edition and only when its stored
			// key holds a non-empty value.
			if (GUIContext.ZafariEdition == ZMEdition.Standard)
			{
				if (AppData.readKey("KeyStdAppIntranet") != string.Empty)
				{
					imgButtonIntranet.AutoSize = true;
					imgButtonIntranet.Visible = true;

					imgButtonIntranet.Left = intCurrentLeft;
					intTotalWidth = intTotalWidth + imgButtonIntranet.Width + MAXSSIDSTORAGE;
					intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonIntranet.Width + MAXSSIDSTORAGE;
				}
				else
					imgButtonIntranet.Visible = false;
			} 
			else
				imgButtonIntranet.Visible = false;
			
			// A custom button is shown only when its key is non-empty. Its caption is then read
			// from the matching name key, with every ">" removed.
			if (AppData.readKey("KeyStdAppCustom1") != string.Empty)
			{
				imgButtonCustom1.AutoSize = true;
				imgButtonCustom1.Caption = AppData.readKey("KeyStdAppCustomName1").Replace(">","");
				imgButtonCustom1.Visible = true;
				imgButtonCustom1.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + imgButtonCustom1.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonCustom1.Width + MAXSSIDSTORAGE;
			}
			else
				imgButtonCustom1.Visible = false;

			if (AppData.readKey("KeyStdAppCustom2") != string.Empty)
			{
				imgButtonCustom2.AutoSize = true;
				imgButtonCustom2.Caption = AppData.readKey("KeyStdAppCustomName2").Replace(">","");
				imgButtonCustom2.Visible = true;
				imgButtonCustom2.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + imgButtonCustom2.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonCustom2.Width + MAXSSIDSTORAGE;
			}
			else
				imgButtonCustom2.Visible = false;

			// Custom3 is always hidden in this layout, whatever keys are stored.
			imgButtonCustom3.Visible = false;

			// Custom6 and Custom7 use the same rules as Custom1 and Custom2, taking the next slot
			// after whichever buttons before them were shown.
			if (AppData.readKey("KeyStdAppCustom6") != string.Empty)
			{
				imgButtonCustom6.AutoSize = true;
				imgButtonCustom6.Caption = AppData.readKey("KeyStdAppCustomName6").Replace(">","");
				imgButtonCustom6.Visible = true;
				imgButtonCustom6.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + imgButtonCustom6.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonCustom6.Width + MAXSSIDSTORAGE;
			}
			else
				imgButtonCustom6.Visible = false;

			if (AppData.readKey("KeyStdAppCustom7") != string.Empty)
			{
				imgButtonCustom7.AutoSize = true;
				imgButtonCustom7.Caption = AppData.readKey("KeyStdAppCustomName7").Replace(">","");
				imgButtonCustom7.Visible = true;
				imgButtonCustom7.Left = intCurrentLeft;
				intTotalWidth = intTotalWidth + imgButtonCustom7.Width + MAXSSIDSTORAGE;
				intCurrentLeft = intCurrentLeft + MAXSSIDSTORAGE + imgButtonCustom7.Width + MAXSSIDSTORAGE;
			}
			else
				imgButtonCustom7.Visible = false;

			// As in setConnectButtons, this reduces to the final left edge. It uses
			// intCurrentLeft, not the running total, because this row's total skips gaps.
			flexPanelSubApplications.Width = intTotalWidth + (intCurrentLeft - intTotalWidth);
		}

		/// <summary>
		/// Enables/disables the menus
		/// => Connect,Applications,Messaging & Support Buttons
		/// => File,Edit,View,Settings,Change Profile,Tools,Help
		/// => Toolkit menu based on admin privilages
		/// => The logo button</summary>
		/// <param name="blnValue">True to enable, false to disable</param>
		internal void enabledisableMenus(bool blnValue)
		{
			// The flag is stored before anything else so that other code sees the new connect
			// permission at once.
			m_blnCanConnect = blnValue;

			//this has to go after an enable check.
			imgButtonVPN.Enabled = GUIContext.AppConManager.IsNetworkConnected && (m_objVPNMgr == null || !m_objVPNMgr.ConnectActivityInProgress);
			// DoEvents lets pending window messages, such as repaints of the changed controls, run
			// before the next group of controls changes.
			Application.DoEvents();

			imgButtonConnect.Enabled = imgButtonApplications.Enabled = imgButtonMessaging.Enabled = imgButtonSupport.Enabled = blnValue;
			indicatorDialup.Enabled = indicatorGPRS.Enabled = indicatorLAN.Enabled = indicatorSMS.Enabled = indicatorVPN.Enabled = indicatorWLAN.Enabled = blnValue;
			// menuControlMDI must be enabled before setCursor runs below, because setCursor
			// ignores the default cursor while that menu is disabled.
			pctbxLogo.Enabled = menuControlMDI.Enabled = blnValue;
			
			Application.DoEvents();
			if (blnValue)
			{
				setCursor(Cursors.Default);
				// The check* routines run only on enable, so they can refine individual items
				// after the blanket enable above.
				checkDeviceButtons();
				checkFileMenus();
				checkSettingsMenus();
				checkProfileMgrMenus();
				checkHelpMenus();
				Application.DoEvents();
			}
			else
			{
				setCursor(Cursors.WaitCursor);
			}

			// bool.Parse throws unless the key text is "true" or "false", ignoring case. With the
			// flag set, the toolkit changes only while an admin is logged in; otherwise it keeps
			// its current state.
			if (bool.Parse(AppData.readKey("FlagsAdminPassword")))
			{
				if (m_blnAdminLoggedIn) menuCommandToolKit.Enabled  = blnValue;
			}
			else
				menuCommandToolKit.Enabled = blnValue;

			// The top-level menus are switched last, after the toolkit, and the window repaints
			// once more at the end.
			menuCommandFile.Enabled = menuCommandEdit.Enabled = 
				menuCommandView.Enabled = menuCommandSettings.Enabled =
				menuCommandProfMgr.Enabled = menuCommandHelp.Enabled = blnValue;
			Application.DoEvents();
		}

		/// <summary>
		/// Sets the passed cursor
		/// </summary>
		/// <param name="objCur">Cursor to set</param>
		internal void setCursor(Cursor objCur)
		{
			// While the menus are disabled, requests for the default or hand cursor are dropped,
			// so the wait cursor stays until enabling restores it.
			if (objCur == Cursors.Default || objCur == Cursors.Hand)
				if (!menuControlMDI.Enabled)
					return;
			// The cursor is set on both the form and the container panel, so it shows over the
			// child panels as well.
			this.Cursor = flexPanelContainer.Cursor = objCur;
		}

		internal void refreshNetworkName()
		{
			// The active device is read once into a local, so the null and bearer checks apply to
			// one object even if the active device changes. The cast below still reads the
			// property again.
			Device device = GUIContext.AppConManager.ActiveDevice;
			if (device != null && device.Bearer == "GPRS")
			{
				string network = ((INetworkSelection)GUIContext.AppConManager.ActiveDevice).ActiveNetwork;
				// With an empty network name, nothing is refreshed: the buttons, signal display
				// and caption keep their previous state.
				if (network != String.Empty)
				{
					checkDeviceButtons();
					SigStrengthOn();
					// The raw network value is logged before the name lookup, so a failing lookup
					// still leaves the value in the log.
					GUIContext.AppBugsHandler.Log("FrmMDI setIndicators", "Before GetNetworkName5:" + network);
					indicatorGPRS.Caption = SearchNetwork.GetNetworkName(network, true);
				}
			}
		}

		#region ShortCut Bar
		/// <summary>
		/// To add the list of applications mentioned in the BespokeApps.xml
		/// file to the ShortCut bar
		/// </summary>
		internal void createShortCutBar()
		{
			// The LightSpeed OEM card gets neither the menu item nor the bar, so no file is read
			// for it.
			if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
				menuItemShortCutMenu.Visible = collapsiblePanelSCBar.Visible = false;
			else
			{
				BespokeApps objAppsLoc;

				int i, intCnt, intX, intY, intWidth;
				Label objLabel;
				int intHeight = 20;//To set the height of the labels
				//Load the configuration from the file
				//Location of the BespokeApps.xml file : Path of the Safari directory with the file name


				objAppsLoc = BespokeApps.loadBespokeConfig(System.IO.Path.Combine(Application.StartupPath,"BespokeApps.xml"));

				//Y-axis value of the label to add
				intY = collapsiblePanelSCBar.DockPadding.Top+5;
				//X-axis value of the label to add
				intX = collapsiblePanelSCBar.ClientRectangle.Left+5;
				//Width of each label a to add
				intWidth = collapsiblePanelSCBar.Width-MAXSSIDSTORAGE;

				// The file is loaded before this try, so an exception while loading is not caught
				// here.
				try
				{
					//hide the pane before adding.
					collapsiblePanelSCBar.Visible = false;

					// The panel is collapsed and its Tag cleared before the rebuild, so no label
					// from an earlier build is kept as the animation marker.
					collapsiblePanelSCBar.CollapsePanel();
					collapsiblePanelSCBar.Tag = null;
					//Have to remove the controls
					collapsiblePanelSCBar.RemoveControls();

					//Initialize the semi-collapsable panel values
					collapsiblePanelSCBar.SemiHeight = 0;
					
					//Counter for counting the controls which are added
					//If we do not take this counter then with the empty string or
					//shortcut flag set to no the AppLine will be skipped
					intCnt = 0;

					// Entries with an empty name or with the shortcut flag off are skipped. intCnt
					// counts only the labels actually added, so label names and rows stay
					// contiguous.
					for(i=0;i<objAppsLoc.Count;i++)
					{
						// The ">" prefix is removed from the shown text but kept in Tag, so the
						// click handler can tell intranet entries apart from the stored location.
						if (objAppsLoc[i].strAppName != string.Empty && objAppsLoc[i].blnShortCut == true)
						{
							objLabel = new Label();

							objLabel.Name = "lblApp" + intCnt.ToString();
							// A new Font is built from the panel font's name and size, so the
							// label takes the typeface and size but not the style.
							objLabel.Font = new System.Drawing.Font(collapsiblePanelSCBar.Font.Name, collapsiblePanelSCBar.Font.Size);
                            objLabel.Text = objAppsLoc[i].strAppName.Replace(">",""); // strip the great than symbol used for intranet applications
							
							//if application is an intranet application store this value in the Tag property
							//This is done because when this application is clicked we have to do some extra stuff
							if (objAppsLoc[i].strAppName.StartsWith(">"))
								objLabel.Tag = ">" + objAppsLoc[i].strLocation;
							else
								objLabel.Tag = objAppsLoc[i].strLocation;

							// Every row is 20 high with a 5-pixel gap, so labels stand 25 pixels
							// apart. Label n, counting from zero, has its top at padding top + 5 +
							// 25n.
							objLabel.Height = intHeight;
							objLabel.Width = intWidth;
							//background color - white
							objLabel.BackColor = Color.White;

							//Mouse Events
							objLabel.MouseEnter += new EventHandler(AppShortCut_MouseEnter);
							// Each label gets its own handlers; they are removed only through the
							// panel's RemoveControls on the next rebuild.
							objLabel.MouseLeave += new EventHandler(AppShortCut_MouseLeave);
							objLabel.Click += new EventHandler(AppShortCut_Click);

							//To set the controls visible
							objLabel.Visible = true;

							//Adding the label to the pane
							collapsiblePanelSCBar.Controls.Add(objLabel);

							//Move the control to its location
							objLabel.Left = intX;
							// Position is set after the label is added to the panel, so the
							// coordinates are relative to that panel.
							objLabel.Top = intY;
						
							//Add the next label 20+5
							intY = intY + intHeight + 5;

							//Counter used for counting the controls added
							intCnt++;

							//At displaying of 5 apps we have to end the animation and display only 5 lines
							if (intCnt == 5)
							{
								// After the fifth label, intY equals padding top + 5 + 125, so the
								// semi height shows exactly five rows plus the bottom padding.
								collapsiblePanelSCBar.SemiHeight = intY + collapsiblePanelSCBar.DockPadding.Bottom;
							}
							//Store the last added text box object value in the tag because it is used to
							//create the animation from top to bottom area 
							//collapsiblePanelSCBar.Tag is shared and used by movecontrols method
							if (intCnt == 6)
							{
								// The sixth label is stored as the animation marker. With six
								// labels or fewer it is the last label, otherwise the first label
								// beyond the semi height.
								collapsiblePanelSCBar.Tag = objLabel;
							}
						}
					}
				
					// The full height covers every added label. With fewer than five labels the
					// semi height is still zero at this point, so it becomes the full height
					// below.
					collapsiblePanelSCBar.FullHeight = intY + collapsiblePanelSCBar.DockPadding.Bottom;
					//To display max 5 lines at animation
					if (collapsiblePanelSCBar.SemiHeight == 0)
						collapsiblePanelSCBar.SemiHeight = collapsiblePanelSCBar.FullHeight;
				}
				catch(Exception exp)
				{
					// The exception is logged and not rethrown, and the finally block still shows
					// the panel, so a partly built bar becomes visible.
					GUIContext.AppBugsHandler.Log(exp, false);
				}
				finally
				{
					//unhide the pane that was hidden
					collapsiblePanelSCBar.Visible = true;
				}
			}
		}
		#endregion

		#region event hooks
		/// <summary>
		/// Adds event hooks to the Device object instance
		/// </summary>
		internal void hookToConnectionEvents()
		{
			// Without an active device there is nothing to hook, and the Monitor calls below would
			// need a non-null object.
			if (GUIContext.AppConManager.ActiveDevice == null)
				return;

			try
			{
				// The device object itself is the lock, so these four subscriptions happen while
				// other code locking on the same device waits. Each call adds another handler, so
				// a second call without an unhook makes the events fire twice.
				Monitor.Enter(GUIContext.AppConManager.ActiveDevice);
				((IConnection)GUIContext.AppConManager.ActiveDevice).Connected += new System.EventHandler(this.OnConnected);
				((IConnection)GUIContext.AppConManager.ActiveDevice).Disconnected += new System.EventHandler(this.OnDisconnected);
				((IConnection)GUIContext.AppConManager.ActiveDevice).StateChanged += new  ConnectionStateChangeHandler(this.OnStateChanged);
				GUIContext.AppConManager.ActiveDevice.Error += new DeviceErrorEventHandler(this.OnError);
			}
			catch (Exception)
			{
			}
			finally
			{
				// Any exception from the subscriptions above is swallowed, and the lock is always
				// released here.
				Monitor.Exit(GUIContext.AppConManager.ActiveDevice);
			}
		}

		/// <summary>
		/// Adds event hooks for the DeviceStatus object instance
		/// </summary>
		internal void hookToSMSEvents()
		{
			if (GUIContext.AppConManager.ActiveDevice == null)
				return;

			// These handlers are on the shared status object, not on the device, but they are
			// added only when a device is active.
			GUIContext.AppConStatus.SMSArrived +=  new ZafariEventHandler(OnSMSReceived);
			GUIContext.AppConStatus.SMSSend += new GallaRia.DotNet.Safari.Management.ZafariEventHandler(this.OnSMSSend);
		}

		/// <summary>
		/// Adds event hooks for the DeviceStatus object instance
		/// </summary>
		internal void hookToStatusEvents()
		{
			// Unlike the other hook methods this one does not check for a device, and each call
			// adds another handler for every status event.
			GUIContext.AppConStatus.SignalStrengthChanged += new ZafariEventHandler(OnSignalStrengthChanged);
			GUIContext.AppConStatus.BytesTransferred += new ZafariEventHandler(OnBytesTransferred);
			GUIContext.AppConStatus.NetworkStateChanged += new ZafariNetworkStateChangedEventHandler(OnNetworkStateChanged);
			GUIContext.AppConStatus.SMSConfigured += new ZafariEventHandler(AppConStatus_SMSConfigured);
			GUIContext.AppConStatus.SpecificSignalStrengthChanged += new ZafariSpecificSignalStrengthHandler(OnSpecificSignalStrengthChanged);
			GUIContext.AppConStatus.NetworksAutoScanned += new GallaRia.DotNet.Safari.Management.ZafariNetworkAutoScanHandler(OnNetworksAutoScanned);
		}

		internal void unhookFromStatusEvents()
		{
			// Removing a freshly built delegate works because delegates compare equal by target
			// and method, so this removes one handler added by hookToStatusEvents.
			GUIContext.AppConStatus.SignalStrengthChanged -= new ZafariEventHandler(OnSignalStrengthChanged);
			GUIContext.AppConStatus.BytesTransferred -= new ZafariEventHandler(OnBytesTransferred);
			GUIContext.AppConStatus.NetworkStateChanged -= new ZafariNetworkStateChangedEventHandler(OnNetworkStateChanged);
			GUIContext.AppConStatus.SMSConfigured -= new ZafariEventHandler(AppConStatus_SMSConfigured);
			GUIContext.AppConStatus.SpecificSignalStrengthChanged -= new ZafariSpecificSignalStrengthHandler(OnSpecificSignalStrengthChanged);
			GUIContext.AppConStatus.NetworksAutoScanned -= new GallaRia.DotNet.Safari.Management.ZafariNetworkAutoScanHandler(OnNetworksAutoScanned);
		}

#region _ending previously hooked events.
		/// <summary>
		/// Releases event hooks added from the Device object
		/// </summary>
		internal void unHookFromConnectionEvents()
		{
			// After this null check the repeated checks on each line only matter if the active
			// device changes partway through the method.
			if (GUIContext.AppConManager.ActiveDevice == null)
				return;

			if (GUIContext.AppConManager.ActiveDevice != null)
			((IConnection)GUIContext.AppConManager.ActiveDevice).Connected -= new System.EventHandler(this.OnConnected);

			if (GUIContext.AppConManager.ActiveDevice != null)
			((IConnection)GUIContext.AppConManager.ActiveDevice).Disconnected -= new System.EventHandler(this.OnDisconnected);

			if (GUIContext.AppConManager.ActiveDevice != null)
			((IConnection)GUIContext.AppConManager.ActiveDevice).StateChanged -= new  ConnectionStateChangeHandler(this.OnStateChanged);

			// The Error handler is removed last and without its own null check, relying on the
			// check at the top.
			GUIContext.AppConManager.ActiveDevice.Error -= new DeviceErrorEventHandler(this.OnError);
		}

		/// <summary>
		/// Releases event hooks added from the DeviceStatus object
		/// </summary>
		internal void unHookFromSMSEvents()
		{
			// This follows the same device-present rule that hookToSMSEvents uses when it adds the
			// handler.
			if (GUIContext.AppConManager.ActiveDevice != null)
			{
				GUIContext.AppConStatus.SMSArrived -= new ZafariEventHandler(OnSMSReceived);
				GUIContext.AppConStatus.SMSSend -= new GallaRia.DotNet.Safari.Management.ZafariEventHandler(this.OnSMSSend);
			}
		}
		#endregion _ending previously hooked events.

		#endregion event hooks

		internal void enableToolKit(bool blnValue)
		{
			// This is the flag that enabledisableMenus reads when the admin password flag is set,
			// so it decides whether later menu enables reach the toolkit.
			m_blnAdminLoggedIn = blnValue;
			// The "&" prefix marks the first letter of the localized text as the menu mnemonic,
			// and the item switches between the logoff and logon strings.
			menuCommandToolKit.Enabled = blnValue;
			
			//so that admin menu toggles between logon & logoff
			if (blnValue)
				menuCommandAdministrator.Text = "&" + GUIContext.ActiveLang.getString(Common.AdminLogoff);
			else
				menuCommandAdministrator.Text = "&" + GUIContext.ActiveLang.getString(Common.AdminLogon);
		}
	}
	#endregion
}
