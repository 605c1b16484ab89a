/*
 * Shows a borderless splash window and, the first time it is activated, runs the startup sequence
 * from a timer callback. The sequence waits for device detection to finish and may ask for a
 * location. It stops if any device wrapper reports several detected devices and the user picks
 * none. Otherwise it activates the wrapper for a GPRS device and may reload the saved profile and
 * bearer to activate a device with them. During activation, device initialization events go to a
 * handler that updates the status label and asks for the SIM PIN or PUK. State shared between the
 * steps lives in GUIContext, such as the connection manager, the preferences and the main form's
 * GPRSActivated and AutoConnect flags.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Resources;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.Security;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmSplash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pctbxLogo;
		private System.Windows.Forms.Label lblStatus;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Activated fires each time the form regains focus, for example after each modal dialog it
		/// opens closes, so this flag makes sure the startup timer is created only once.
		/// </summary>
		private bool m_blnShown;
		/// <summary>
		/// Calls beginProcess on a thread-pool thread, which hands the work to the UI thread. It is
		/// held in a field so beginProcess can stop it before doing its work.
		/// </summary>
		private System.Threading.Timer m_tmrProc;

		public FrmSplash()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Skin and language come from GUIContext, so they must be set up before this form is
			// constructed.
			this.Icon = GUIContext.ActiveSkin.IMAGES_ICON;
			this.lblStatus.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			this.m_blnShown = false;

			String strVersion = AppData.readKey("KeyZafariVersion");
            this.Text = GUIFuncLib.getZMVersion();
			this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.Please_Wait) + "...";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pctbxLogo = new System.Windows.Forms.PictureBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pctbxLogo.SuspendLayout();
            this.SuspendLayout();
            // 
            // pctbxLogo
            // 
            this.pctbxLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctbxLogo.Controls.Add(this.lblStatus);
            this.pctbxLogo.Location = new System.Drawing.Point(0, 0);
            this.pctbxLogo.Name = "pctbxLogo";
            this.pctbxLogo.Size = new System.Drawing.Size(448, 312);
            this.pctbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pctbxLogo.TabIndex = 0;
            this.pctbxLogo.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ForeColor = System.Drawing.Color.White;
            this.lblStatus.Location = new System.Drawing.Point(200, 285);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(240, 20);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.Text = "";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmSplash
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(448, 312);
            this.Controls.Add(this.pctbxLogo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSplash";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmSplash";
            this.Load += new System.EventHandler(this.FrmSplash_Load);
            this.Activated += new System.EventHandler(this.FrmSplash_Activated);
            this.pctbxLogo.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void FrmSplash_Load(object sender, EventArgs e)
		{
			// The splash image comes from the active skin. StretchImage scales it to the 448x312
			// picture box that fills the form.
			this.pctbxLogo.Image = GUIContext.ActiveSkin.IMAGES_SPLASH;
            this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.Please_Wait) + "...";
		}

		private void FrmSplash_Activated(object sender, EventArgs e)
		{
			if(this.m_blnShown == false)
			{
				this.m_blnShown = true;
				// The first call comes one second after activation, so the form can paint before
				// the blocking work starts. The two-second period would call beginProcess again,
				// so beginProcess disables the timer first.
				this.m_tmrProc = new System.Threading.Timer(new TimerCallback(this.beginProcess), null, 1000, 2000);
			}
		}

		private void beginProcess(Object state)
		{
			// The work below drives the form's controls and dialogs, so the timer's call is passed
			// on to the form's own thread.
			if (this.InvokeRequired)
			{
				this.m_tmrProc.Change(Timeout.Infinite, Timeout.Infinite);
				this.BeginInvoke(new TimerCallback(this.beginProcess), new object[] { state });
				return;
			}
			// Stops further ticks before the long-running work. Otherwise a second callback would
			// start another startup run two seconds later.
			this.m_tmrProc.Change(Timeout.Infinite, Timeout.Infinite);
			this.m_tmrProc = null;

			int i=0;
			ArrayList arDevs;
			bool blnIsMultiDevice;
			bool blnAlready, blnDevActivated, blnDevForDefLstPresent, blnGPRSDevPresent;
			HardwareDevice hwDev=null;
			Device wrapper=null;
			String strLastUsedProfile="", strLastUsedBearer="";
			bool blnOEMDevNotSupported = false;

			// All flags start false. The Closing region picks its branch from them in a fixed
			// order: OEM not supported, then multi-device, then already connected, then normal
			// close.
			blnAlready=blnDevActivated=blnDevForDefLstPresent=blnGPRSDevPresent=blnIsMultiDevice=blnOEMDevNotSupported=false;

			#region Processing

			this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.DetectDevs);
			// Polls IsDetectingDevice once a second and logs each poll. There is no timeout, so
			// startup waits for as long as detection runs.
			while(GUIContext.AppConManager.IsDetectingDevice)
			{
				Thread.Sleep(1000);
				Application.DoEvents();
				GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Detecting devices...");
			}
			GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Detecting devices complete.");

			this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.EnumDevs);

			// Added later to take care of manual detection of device
			while (GUIDevThread.IsThreadRunning) {
				Thread.Sleep(1000);
				Application.DoEvents();
			}

			blnOEMDevNotSupported = GUIDevThread.OEMNotSupported;

			arDevs = GUIContext.AppConManager.Devices;

			if(GUIContext.AppConManager.Devices != null)
			{
                // The location dialog is shown modally, only in the Client edition when
                // AskLocAtStartup is set, and before any device handling.
                if (GUIContext.ZafariEdition == ZMEdition.Client)
                {
                    if (GUIContext.AppPreferences.SafariPreferences.AskLocAtStartup == true)
                    {
                        FrmAskLoc frmLoc = new FrmAskLoc();
                        frmLoc.ShowDialog(this);
                        frmLoc.Dispose();
                        Application.DoEvents();
                    }
                }

				foreach(HardwareDevice dev in GUIContext.AppConManager.Devices)
				{
					GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Device=" + dev.DeviceDesc + " Bearer=" + dev.Bearer);
				}

				// When the OEM device is unsupported or the list is empty, no activation happens.
				// The closing step then depends only on the OEM flag and the
				// CreateDefaultConnectionOnStart preference.
				if(blnOEMDevNotSupported == false && arDevs.Count > 0)
				{
					GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Checking for extra devs...");

					// The loop stops at the first wrapper with more than one detected device. That
					// leaves wrapper pointing at it, and the closing message uses its Bearer.
					foreach(Object key in GUIContext.AppConManager.DeviceWrappers.Keys)
					{
						wrapper = (Device)GUIContext.AppConManager.DeviceWrappers[key];

						if(wrapper.getDetectedDevCount() > 1)
						{
							blnIsMultiDevice = true;
							break;
						}
					}

					if(blnIsMultiDevice == true)
					{
						try
						{
							// If the user selects a device, blnIsMultiDevice is cleared. If no
							// device is selected or the dialog throws, the flag stays true, which
							// leads to the MoreDevsPresent message and termination.
							FrmDevList frmDevList = new FrmDevList();
							frmDevList.ShowDialog(this);

							// Device for Default list not present
							blnIsMultiDevice = !frmDevList.IsDevSelected;
							frmDevList.Dispose();
						}
						catch(Exception exc)
						{
							GUIContext.AppBugsHandler.Log(exc, false);
							blnIsMultiDevice = true;
						}
					}

					if(blnIsMultiDevice == false)
					{
						GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Checking Internet connection state...");

						blnAlready = false;

						// No need to proceed if already connected
						if(blnAlready == false)
						{
							// Check if there is a GPRS device available
							blnDevForDefLstPresent = false;
							// Leaves hwDev at the first device whose Bearer is exactly "GPRS". If
							// there is none, hwDev holds the last device, but the flag stays
							// false.
							for(i=0; i<arDevs.Count; i++)
							{
								hwDev = (HardwareDevice)arDevs[i];

								if(hwDev.Bearer == "GPRS")
								{
									blnDevForDefLstPresent = true;
									break;
								}
							}

							GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Device for GPRS available is " + blnDevForDefLstPresent.ToString());
							if(blnDevForDefLstPresent == true)
							{
								// Check if this hw device is active in any wrapper
								foreach(Object key in GUIContext.AppConManager.DeviceWrappers.Keys)
								{
									// Leaves wrapper at the one that reports hwDev as detected. If
									// none matches, wrapper keeps the last wrapper enumerated, and
									// that is the one activated.
									wrapper = (Device)GUIContext.AppConManager.DeviceWrappers[key];

									if(wrapper.isDetectedDevice(hwDev) == true)
									{
										blnDevForDefLstPresent = true;
										break;
									}
								}

								blnDevActivated = false;
								try
								{
									// The handler is attached only for this activation, so SIM
									// prompts belong to it. The finally block detaches it even
									// when ActivateDevice throws. A new delegate instance removes
									// the old one because delegates compare by target and method.
									wrapper.DeviceInitializing += new DeviceInitEventHandler(this.objDevWrapper_DeviceInitializing);
									blnDevActivated = GUIContext.AppConManager.ActivateDevice(wrapper.Name);
								}
									
								catch(Exception exc)
								{ 
									GUIContext.AppBugsHandler.Log(exc, false);
								}
								finally
								{
									wrapper.DeviceInitializing -= new DeviceInitEventHandler(this.objDevWrapper_DeviceInitializing);
								}

								if(blnDevActivated == true) 
								{
									this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.DevActivated);
								
									// Recording success on the main form lets the profile step
									// below set the active profile without activating the GPRS
									// device again.
									GUIContext.SafariMainForm.GPRSActivated = true;
								}
							}

							if(GUIContext.AppPreferences.SafariPreferences.CreateDefaultConnectionOnStart == true)
							{
								GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Creating default connection...");

                                this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.GettingProfInfo);
                                // The saved profile name and bearer come from AppData. An empty
                                // profile name skips the restore, leaving blnDevForDefLstPresent
                                // as the GPRS check set it.
                                strLastUsedProfile = AppData.readKey("KeyLastProfile");
                                if (strLastUsedProfile != string.Empty)
                                {
                                    strLastUsedBearer = AppData.readKey("KeyLastBearer");

                                    blnDevForDefLstPresent = false;

                                    // Example: if KeyLastBearer is "GPRS" and arDevs[1] has Bearer
                                    // "GPRS", the loop stops at i=1 with hwDev = arDevs[1] and the
                                    // flag set to true.
                                    for (i = 0; i < arDevs.Count; i++)
                                    {
                                        hwDev = (HardwareDevice)arDevs[i];

                                        if (hwDev.Bearer == strLastUsedBearer)
                                        {
                                            blnDevForDefLstPresent = true;
                                            break;
                                        }
                                    }

                                    GUIContext.AppBugsHandler.Log("FrmSplash beginProcess", "Device for last bearer available is " + blnDevForDefLstPresent.ToString());
                                    if (blnDevForDefLstPresent == true)
                                    {
                                        // Check if this hw device is active in any wrapper
                                        foreach (Object key in GUIContext.AppConManager.DeviceWrappers.Keys)
                                        {
                                            wrapper = (Device)GUIContext.AppConManager.DeviceWrappers[key];

                                            if (wrapper.isDetectedDevice(hwDev) == true)
                                            {
                                                blnDevForDefLstPresent = true;
                                                break;
                                            }
                                        }

                                        this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.SelDevs);
                                        // The profile is loaded with the ProfileType of the
                                        // connection manager's entry for the chosen wrapper's
                                        // name.
                                        SafariProfile objProfile = ProfilesManager.getProfilesManager().loadProfile(strLastUsedProfile, GUIContext.AppConManager[wrapper.Name].ProfileType);
                                        this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.ActivatingDevice);

                                        // Example: the last bearer is "GPRS" and GPRSActivated was
                                        // set above, so only setActiveProfile runs. In every other
                                        // case the device is activated with the profile, without
                                        // the SIM-prompt handler attached.
                                        if (strLastUsedBearer == "GPRS")
                                        {
                                            if (GUIContext.SafariMainForm.GPRSActivated == true)
                                            {
                                                GUIContext.AppConManager.setActiveProfile(objProfile);
                                                blnDevActivated = true;
                                            }
                                            else
                                                blnDevActivated = GUIContext.AppConManager.ActivateDevice(wrapper.Name, objProfile);
                                        }
                                        else
                                            blnDevActivated = GUIContext.AppConManager.ActivateDevice(wrapper.Name, objProfile);

                                        // The status text and AutoConnect are set after either
                                        // path, only when blnDevActivated is true.
                                        if (blnDevActivated == true)
                                        {
                                            this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.DevActivated);
                                            GUIContext.SafariMainForm.AutoConnect = true;
                                        }
                                    }
                                }
							}

							// The status monitor is connected only when a matching device was
							// found and the manager has an active device. AppConStatus gets that
							// device and is then set as StatusOfMonitor.
							if(blnDevForDefLstPresent == true && GUIContext.AppConManager.ActiveDevice != null)
							{
								GUIContext.AppConStatus.DeviceWrapper = GUIContext.AppConManager.ActiveDevice;

								this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.LoadingUI);
								GUIContext.AppConManager.StatusOfMonitor = GUIContext.AppConStatus;
							}
						}
					}
				}
			}

			#endregion Processing

			#region Closing

			// The first three branches each show a message, set IsTerminating, close the splash
			// and end the application.
			if(blnOEMDevNotSupported == true)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.OEMNotSupportedDevice).Replace("~B~", GUIContext.ActiveLang.getString(Common.GPRS)), GUIContext.ActiveLang.getString(Common.Zafari)); 
				GUIContext.IsTerminating = true;
				this.Close();
				GUIContext.terminateApp();
			}
			else if(blnIsMultiDevice == true)
			{
				// The ~B~ placeholder is replaced with the bearer of the wrapper found to have
				// several detected devices.
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.MoreDevsPresent).Replace("~B~", wrapper.Bearer), GUIContext.ActiveLang.getString(Common.Zafari)); 
				GUIContext.IsTerminating = true;
				this.Close();
				GUIContext.terminateApp();
			}
			else if(blnAlready == true)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.AlreadyConnected), GUIContext.ActiveLang.getString(Common.Zafari), MessageBoxButtons.OK);
				GUIContext.IsTerminating = true;
				this.Close();
				GUIContext.terminateApp();
			}
			else // No need to proceed if already connected
			{
				// Warns when a default connection was requested but no device was flagged. For
				// example, a saved profile whose bearer matches no device leaves the flag false.
				if(blnDevForDefLstPresent == false && GUIContext.AppPreferences.SafariPreferences.CreateDefaultConnectionOnStart == true)
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.BeforeConSelProfile), GUIContext.ActiveLang.getString(Common.Zafari), MessageBoxButtons.OK);

				this.Close();
			}

			#endregion Closing
		}

		/// <summary>
		/// Maps each initialization state to a status text. For PIN and PUK it shows FrmSIMPin
		/// modally and sets blnCanContinue only when the dialog returns OK. SIM_Not_Found and
		/// GPRS_Attach_Failed leave blnCanContinue as the caller passed it, and every other state
		/// sets it to true.
		/// </summary>
		private void objDevWrapper_DeviceInitializing(DeviceInitStatus enState, ref bool blnCanContinue)
		{
			FrmSIMPin frmSIMPin;
			DialogResult enDlgRes;

			switch(enState)
			{
				case DeviceInitStatus.GPRS_SIM_PIN_REQD:
					this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.SIM_PIN_Reqd);
                    
			        // The Common key passed in selects what the dialog asks for: Enter here,
			        // Enter_PUK in the PUK case.
			        frmSIMPin = new FrmSIMPin(Common.Enter);
			        enDlgRes = frmSIMPin.ShowDialog(this);
			        frmSIMPin.Dispose();

			        if(enDlgRes == DialogResult.OK)
						blnCanContinue = true;
			        else
						blnCanContinue = false;
			        break;
				case DeviceInitStatus.GPRS_SIM_PUK_REQD:
					this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.SIM_PUK_Reqd);

					frmSIMPin = new FrmSIMPin(Common.Enter_PUK);
					enDlgRes = frmSIMPin.ShowDialog(this);
					frmSIMPin.Dispose();
					
					if(enDlgRes == DialogResult.OK)
						blnCanContinue = true;
					else
						blnCanContinue = false;
					break;
				case DeviceInitStatus.GPRS_SIM_NOT_PRESENT:
					this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.SIM_Not_Found);
					break;
				case DeviceInitStatus.GPRS_CONFIGURING_SMS:
					this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.ConfigSMS);
					blnCanContinue = true;
					break;
				case DeviceInitStatus.GPRS_SEARCHING_GPRS:
					this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.SearchingGSM);
					blnCanContinue = true;
					break;
				case DeviceInitStatus.GPRS_NOT_ALLOWED:
					// Shows the attach-failure message with the form's title as its caption, then
					// leaves the short status text on the label.
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.CouldNotAttachGPRSMsg), this.Text);
					this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.CouldNotAttachGPRS);
					break;
			    default:
					this.lblStatus.Text = GUIContext.ActiveLang.getString(Common.ActivatingDevice);
					blnCanContinue = true;
                    break;
			}
		}
	}
}
