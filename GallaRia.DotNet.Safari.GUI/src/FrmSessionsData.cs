/*
 * Builds a dialog with one vertical bar for each known device whose bearer is mobile, dial-up or
 * wireless, laid out side by side in a scrolling inner panel. The constructor localizes the
 * captions and runs initControls to create the bars. It then runs getSessions, which reloads the
 * shared session store through the main form. Each bar's value and tooltip are filled from the
 * per-network log data, found through the network type stored in the bar's Tag. Reset clears every
 * network's current-month counters, saves them and calls getSessions again; Export writes a
 * current-month row and a last-session row per network to a CSV file on the desktop. Every handler
 * catches any exception and hands it to the application's bug logger, so a failure leaves the
 * dialog open with whatever had been filled in so far.
 */
#region NameSpaces
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Security;
using GallaRia.DotNet.Safari.SafariGUILib;
#endregion

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Summary description for FrmSessionsData.
	/// </summary>
	public class FrmSessionsData : RoundForm
	{
		#region Members
		private System.Windows.Forms.Panel pnlOuter;
		
		private System.Windows.Forms.Panel pnlInner;

		private System.Windows.Forms.ToolTip toolTipSessions;

		/// <summary>
		/// Top of the scale for volume bars, in whole megabytes; getSessions clamps larger usage to
		/// this value so the bar never overflows.
		/// </summary>
		private const int INT_GPRS_DIALUP_UMTS_MAX = 100;
		/// <summary>
		/// Top of the scale for LAN and WLAN bars, in minutes; getSessions clamps longer connection
		/// time to this value.
		/// </summary>
		private const int INT_WLAN_LAN_MAX = 300;

		private ImgButton imgButtonOk;
		private ImgButton imgButtonExportCSV;
		private ImgButton imgButtonReset;
		#endregion

		private System.ComponentModel.IContainer components;

		public FrmSessionsData()
		{	
			// The designer controls must exist before the image, caption and tooltip setup below
			// touches them.
			InitializeComponent();
			GUIFuncLib.initDialogImages(this, true);
			this.Text = GUIContext.ActiveLang.getString(Common.Usage_Data);
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonExportCSV);
			GUIFuncLib.initImgButton2(imgButtonReset);
			imgButtonOk.Caption = GUIContext.ActiveLang.getString(Common.Ok);
			imgButtonExportCSV.Caption = GUIContext.ActiveLang.getString(Common.Export);
			imgButtonReset.Caption = GUIContext.ActiveLang.getString(Common.Reset);

			// AutomaticDelay is set first because setting it also resets the other delays; the two
			// lines after it then override those derived values (times in milliseconds).
			toolTipSessions.AutomaticDelay = 3000;
			toolTipSessions.AutoPopDelay = 30000;
			toolTipSessions.InitialDelay = 500;

			// initControls must run before getSessions, because getSessions walks
			// pnlInner.Controls and reads the network type from each bar's Tag.
			initControls();
			getSessions();
		}

		/// <summary>
		/// Only bars subscribe to this handler, so the cast to VProgressBar holds.
		/// </summary>
		private void OnMouseEnter(object sender, System.EventArgs e)
		{
			((VProgressBar)sender).Cursor = Cursors.Hand;
		}
		private void OnMouseLeave(object sender, System.EventArgs e)
		{
			((VProgressBar)sender).Cursor = Cursors.Default;
		}
		
		#region init Controls
		private void initControls()
		{
			// i is the left edge of the next bar. pnlheight serves both as the gap between bars
			// and as the combined top and bottom margin. With width 120, bars start at x = 10,
			// 170, 330 and so on.
			int i = 10;
			int width = 120;
			int pnlheight = 40;
			
			// The inner panel's width starts at 40 and grows by 160 for each bar added below.
			pnlInner.Width = pnlheight;							
			
			VProgressBar objVBar;
			ArrayList alData;

			string sC = GUIContext.ActiveLang.getString(Common.MB);
			string sM = GUIContext.ActiveLang.getString(Common.Mins);
			
			foreach(object key in GUIContext.AppConManager.DeviceWrappers.Keys)
			{
				// A bar and its mouse handlers are created for every device, but only bars that
				// get a caption in the switch are added to the panel.
				objVBar = new VProgressBar();
				objVBar.MouseEnter +=new EventHandler(OnMouseEnter);
				objVBar.MouseLeave +=new EventHandler(OnMouseLeave);

				alData = new System.Collections.ArrayList();
				
				// The switch on Bearer is case-sensitive, so only these exact uppercase names
				// produce a bar.
				switch(((Management.Device)GUIContext.AppConManager.DeviceWrappers[key]).Bearer)
				{
					case "GPRS":
						objVBar.Caption = GUIContext.ActiveLang.getString(Common.GPRS_UMTS);
						objVBar.Tag = Security.ZMSessionService.TypeOfNetwork.Gprs;
						// Eleven scale labels from 10 to 110 MB are set, while the bar's maximum
						// is 100.
						alData.Add("10 " + sC);
						alData.Add("20 " + sC);
						alData.Add("30 " + sC);
						alData.Add("40 " + sC);
						alData.Add("50 " + sC);
						alData.Add("60 " + sC);
						alData.Add("70 " + sC);
						alData.Add("80 " + sC);
						alData.Add("90 " + sC);
						alData.Add("100 " + sC);
						alData.Add("110 " + sC);
						objVBar.MaximumValue = INT_GPRS_DIALUP_UMTS_MAX;
						break;
					case "WLAN":
						objVBar.Caption = GUIContext.ActiveLang.getString(Common.WLAN);
						objVBar.Tag = Security.ZMSessionService.TypeOfNetwork.Wlan;
						alData.Add("30 " + sM);
						alData.Add("60 " + sM);
						alData.Add("90 " + sM);
						alData.Add("120 " + sM);
						alData.Add("150 " + sM);
						alData.Add("180 " + sM);
						alData.Add("210 " + sM);
						alData.Add("240 " + sM);
						alData.Add("270 " + sM);
						alData.Add("300 " + sM);
						alData.Add("330 " + sM);
						objVBar.MaximumValue = INT_WLAN_LAN_MAX;
						break;
					// LAN sets no caption, so the check below never adds a bar for it.
					case "LAN":
						break;
					case "DIALUP":
						// OEM editions get no dial-up bar; with no caption set, the bar is dropped
						// below.
						if(GUIContext.ZafariEdition != ZMEdition.OEM)
						{
							objVBar.Caption = GUIContext.ActiveLang.getString(Common.Dialup);
							objVBar.Tag = Security.ZMSessionService.TypeOfNetwork.Dialup;
							alData.Add("10 " + sC);
							alData.Add("20 " + sC);
							alData.Add("30 " + sC);
							alData.Add("40 " + sC);
							alData.Add("50 " + sC);
							alData.Add("60 " + sC);
							alData.Add("70 " + sC);
							alData.Add("80 " + sC);
							alData.Add("90 " + sC);
							alData.Add("100 " + sC);
							alData.Add("110 " + sC);
							objVBar.MaximumValue = INT_GPRS_DIALUP_UMTS_MAX;
						}
						break;
					case "UMTS":
						if(GUIContext.ZafariEdition != ZMEdition.OEM)
						{
							objVBar.Caption = GUIContext.ActiveLang.getString(Common.UMTS);
							objVBar.Tag = Security.ZMSessionService.TypeOfNetwork.Umts;
							alData.Add("10 " + sC);
							alData.Add("20 " + sC);
							alData.Add("30 " + sC);
							alData.Add("40 " + sC);
							alData.Add("50 " + sC);
							alData.Add("60 " + sC);
							alData.Add("70 " + sC);
							alData.Add("80 " + sC);
							alData.Add("90 " + sC);
							alData.Add("100 " + sC);
							alData.Add("110 " + sC);
							objVBar.MaximumValue = INT_GPRS_DIALUP_UMTS_MAX;
						}
						break;
				}
																
				// This skips bars for LAN, for unmatched bearers and for types excluded in OEM
				// editions.
				if(objVBar.Caption.Length > 0)
				{					
					objVBar.CaptionAlignment = StringAlignment.Near;
					// This caption-only tooltip is replaced by the usage tooltip that getSessions
					// builds.
					toolTipSessions.SetToolTip(objVBar, objVBar.Caption);
					
					objVBar.Font = GUIContext.ActiveSkin.FONTS_SUB_CONTROL_2;
					objVBar.Captions = alData;
					// This is one less than the label count, so 10 for the eleven labels set
					// above.
					objVBar.ShowCaptions = alData.Count - 1;

					initVProgressBar(objVBar);
										
					pnlInner.Controls.Add(objVBar);
					objVBar.Left = i;
					// Top is 20 and Height is the panel height minus 40, leaving 20 pixels above
					// and below; with the designer height of 258 the bar is 218 high.
					objVBar.Top = pnlheight / 2;					
					objVBar.Height = pnlInner.Height - pnlheight;					
					objVBar.Width = width;
					
					// The panel widens by the bar width plus the gap, matching the step of i.
					pnlInner.Width += width + pnlheight;
					i += width + pnlheight;
				}
			}
		}

		private void initVProgressBar(VProgressBar objVBar)
		{
			objVBar.BoxBackColor = Color.SkyBlue;
			objVBar.BoxColor = Color.DarkBlue;
			objVBar.BoxHeight = 8;
			objVBar.BoxWidth = 12;
			objVBar.Margin = 2;			
		}		
		#endregion
		
		#region Get Sessions
		/// <summary>
		/// Refreshes the value and tooltip of every bar already in pnlInner from freshly loaded
		/// session data. It is run once at construction and again after a reset.
		/// </summary>
		private void getSessions()
		{			
		    try
		    {
				// This reload runs first so that GUINetSessions reflects the latest stored
				// counters.
				GUIContext.SafariMainForm.loadSessions();
		        
				NetworkSessions netSessions = GUIContext.GUINetSessions;

				// The parse is case-insensitive and throws if the active bearer is not a
				// TypeOfNetwork name. A throw here sends control to the catch before any bar is
				// updated.
				Security.ZMSessionService.TypeOfNetwork vtNetwork = (Security.ZMSessionService.TypeOfNetwork) Enum.Parse(typeof(Security.ZMSessionService.TypeOfNetwork), GUIContext.AppConManager.ActiveDevice.Bearer, true);
				
				long nBytes;
				int nMins;
				int iDefaultSession;
				
				GUISessionLogsData gSessionLogsData;
				
				string sUnit;
				
				string sText;
				string sTime;
				
				foreach(Control cVBar in pnlInner.Controls)
				{
					sUnit = "";
					
					if(cVBar is VProgressBar)
					{
						// The Tag casts depend on initControls having put a TypeOfNetwork in the
						// Tag of every bar it added.
						if((Security.ZMSessionService.TypeOfNetwork)cVBar.Tag == Security.ZMSessionService.TypeOfNetwork.Dialup ||
							(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag == Security.ZMSessionService.TypeOfNetwork.Gprs ||
							(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag == Security.ZMSessionService.TypeOfNetwork.Umts)
						{
							// Received plus sent is divided by 1024 twice using integer division,
							// which gives whole megabytes; 3,000,000 gives 2929, then 2.
							nBytes = (netSessions[(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag].CurrentMonth.VolumeRecd + netSessions[(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag].CurrentMonth.VolumeSent) / 1024 / 1024;
							// The tooltip shows the raw sent and received values with this unit,
							// not the megabyte figure used for the bar.
							sUnit = GUIContext.ActiveLang.getString(Common.Bytes);
                            
							// The clamp to 100 also makes the cast to int below hold.
							if (nBytes > INT_GPRS_DIALUP_UMTS_MAX)
								((VProgressBar)cVBar).CurrentValue = INT_GPRS_DIALUP_UMTS_MAX;
							else
								((VProgressBar)cVBar).CurrentValue = (int)nBytes;
						}
						else if((Security.ZMSessionService.TypeOfNetwork)cVBar.Tag == Security.ZMSessionService.TypeOfNetwork.Lan ||
							(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag == Security.ZMSessionService.TypeOfNetwork.Wlan)
						{
							// Minutes between the month's BeganOn and EndOn, cut to a whole number
							// by the int cast; 90.8 minutes gives 90.
							nMins = (int) (new TimeSpan(netSessions[(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag].CurrentMonth.EndOn.Ticks - netSessions[(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag].CurrentMonth.BeganOn.Ticks)).TotalMinutes;

							sUnit = GUIContext.ActiveLang.getString(Common.Packets);
							if (nMins > INT_WLAN_LAN_MAX)
								((VProgressBar)cVBar).CurrentValue = INT_WLAN_LAN_MAX;
							else
								((VProgressBar)cVBar).CurrentValue = nMins;
						}
						
						sText = "";

						gSessionLogsData = netSessions[(Security.ZMSessionService.TypeOfNetwork)cVBar.Tag];
						
						iDefaultSession = 0;
						
						sText = ((VProgressBar)cVBar).Caption + Environment.NewLine + Environment.NewLine;
						
						sText = sText + GUIContext.ActiveLang.getString(Common.Current_Month) + Environment.NewLine;
						// Cutting at the last '.' drops the fractional seconds from the TimeSpan
						// text, so "01:30:15.5000000" becomes "01:30:15".
						sTime = new TimeSpan(gSessionLogsData.CurrentMonth.EndOn.Ticks - gSessionLogsData.CurrentMonth.BeganOn.Ticks).ToString();
						if(sTime.LastIndexOf(".") > 0) sTime = sTime.Substring(0, sTime.LastIndexOf("."));
						sText = sText + GUIContext.ActiveLang.getString(Common.Time_Connected) + ": " + sTime + Environment.NewLine;
						sText = sText + GUIContext.ActiveLang.getString(Common.Sent) + ": " + gSessionLogsData.CurrentMonth.VolumeSent.ToString() + " " + sUnit + Environment.NewLine;
						sText = sText + GUIContext.ActiveLang.getString(Common.Receive) + ": " + gSessionLogsData.CurrentMonth.VolumeRecd.ToString() + " " + sUnit;
										
						#region Last Sessions
						// The last-key cache is refreshed before the lookup below reads it.
						gSessionLogsData.Sessions.RefreshLastKey();
						
						// The flag passed to GetLastSessionKey depends on whether a connection is
						// up on this bar's network.
						if(GUIContext.AppConManager.IsNetworkConnected && vtNetwork == (Security.ZMSessionService.TypeOfNetwork)cVBar.Tag)
							iDefaultSession = gSessionLogsData.Sessions.GetLastSessionKey(true);
						else
							iDefaultSession = gSessionLogsData.Sessions.GetLastSessionKey(false);
						
						if(gSessionLogsData.Sessions.Count > 0)
						{
							// A last session is listed only if its key is nonzero, the entry
							// exists and its EndOn has been set.
							if((iDefaultSession != 0) && (gSessionLogsData.Sessions[iDefaultSession] != null) && (gSessionLogsData.Sessions[iDefaultSession].EndOn != DateTime.MinValue))
							{
								sText = sText + Environment.NewLine + Environment.NewLine + GUIContext.ActiveLang.getString(Common.LastSession) + Environment.NewLine;
								sTime = new TimeSpan(gSessionLogsData.Sessions[iDefaultSession].EndOn.Ticks - gSessionLogsData.Sessions[iDefaultSession].BeganOn.Ticks).ToString();
								if(sTime.LastIndexOf(".") > 0) sTime = sTime.Substring(0, sTime.LastIndexOf("."));
								sText = sText + GUIContext.ActiveLang.getString(Common.Time_Connected) + ": " + sTime + Environment.NewLine;

								sText = sText + GUIContext.ActiveLang.getString(Common.Sent) + ": " + gSessionLogsData.Sessions[iDefaultSession].VolumeSent.ToString() + " " + sUnit + Environment.NewLine;
								sText = sText + GUIContext.ActiveLang.getString(Common.Receive) + ": " + gSessionLogsData.Sessions[iDefaultSession].VolumeRecd.ToString() + " " + sUnit;
							}
						}
						#endregion
						
						// This replaces the caption-only tooltip set by initControls.
						toolTipSessions.SetToolTip(cVBar, sText);
					
					}
				}
															
			}
			catch(Exception err)
			{
				// The error is logged and not rethrown, so the dialog stays usable with the bars
				// filled so far.
				GUIContext.AppBugsHandler.Log(err, false);
			}			 
		}		
		#endregion
		
		#region Control Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Base disposal runs on both the disposing and the finalizer path.
			base.Dispose(disposing);
		}

		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pnlOuter = new System.Windows.Forms.Panel();
            this.pnlInner = new System.Windows.Forms.Panel();
            this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.toolTipSessions = new System.Windows.Forms.ToolTip(this.components);
            this.imgButtonExportCSV = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonReset = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.pnlOuter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOuter
            // 
            this.pnlOuter.AutoScroll = true;
            this.pnlOuter.AutoScrollMargin = new System.Drawing.Size(25, 25);
            this.pnlOuter.AutoScrollMinSize = new System.Drawing.Size(50, 50);
            this.pnlOuter.BackColor = System.Drawing.Color.Transparent;
            this.pnlOuter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOuter.Controls.Add(this.pnlInner);
            this.pnlOuter.DockPadding.Bottom = 2;
            this.pnlOuter.DockPadding.Left = 2;
            this.pnlOuter.DockPadding.Right = 2;
            this.pnlOuter.DockPadding.Top = 2;
            this.pnlOuter.Location = new System.Drawing.Point(8, 32);
            this.pnlOuter.Name = "pnlOuter";
            this.pnlOuter.Size = new System.Drawing.Size(568, 264);
            this.pnlOuter.TabIndex = 4;
            // 
            // pnlInner
            // 
            this.pnlInner.AutoScroll = true;
            this.pnlInner.AutoScrollMinSize = new System.Drawing.Size(50, 50);
            this.pnlInner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInner.Location = new System.Drawing.Point(2, 2);
            this.pnlInner.Name = "pnlInner";
            this.pnlInner.Size = new System.Drawing.Size(562, 258);
            this.pnlInner.TabIndex = 0;
            // 
            // imgButtonOk
            // 
            this.imgButtonOk.AutoSize = false;
            this.imgButtonOk.Caption = "&Ok";
            this.imgButtonOk.CaptionAtBottom = false;
            this.imgButtonOk.ImageOff = null;
            this.imgButtonOk.ImageOn = null;
            this.imgButtonOk.Location = new System.Drawing.Point(448, 328);
            this.imgButtonOk.Name = "imgButtonOk";
            this.imgButtonOk.ShowFocusRect = false;
            this.imgButtonOk.Size = new System.Drawing.Size(120, 24);
            this.imgButtonOk.TabIndex = 5;
            this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
            // 
            // imgButtonExportCSV
            // 
            this.imgButtonExportCSV.AutoSize = false;
            this.imgButtonExportCSV.Caption = "&Export to CSV";
            this.imgButtonExportCSV.CaptionAtBottom = false;
            this.imgButtonExportCSV.ImageOff = null;
            this.imgButtonExportCSV.ImageOn = null;
            this.imgButtonExportCSV.Location = new System.Drawing.Point(320, 328);
            this.imgButtonExportCSV.Name = "imgButtonExportCSV";
            this.imgButtonExportCSV.ShowFocusRect = false;
            this.imgButtonExportCSV.Size = new System.Drawing.Size(120, 24);
            this.imgButtonExportCSV.TabIndex = 6;
            this.imgButtonExportCSV.Click += new System.EventHandler(this.imgButtonExportCSV_Click);
            // 
            // imgButtonReset
            // 
            this.imgButtonReset.AutoSize = false;
            this.imgButtonReset.Caption = "&Reset";
            this.imgButtonReset.CaptionAtBottom = false;
            this.imgButtonReset.ImageOff = null;
            this.imgButtonReset.ImageOn = null;
            this.imgButtonReset.Location = new System.Drawing.Point(192, 328);
            this.imgButtonReset.Name = "imgButtonReset";
            this.imgButtonReset.ShowFocusRect = false;
            this.imgButtonReset.Size = new System.Drawing.Size(120, 24);
            this.imgButtonReset.TabIndex = 7;
            this.imgButtonReset.Click += new System.EventHandler(this.imgButtonReset_Click);
            // 
            // FrmSessionsData
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(584, 368);
            this.Controls.Add(this.imgButtonReset);
            this.Controls.Add(this.imgButtonExportCSV);
            this.Controls.Add(this.imgButtonOk);
            this.Controls.Add(this.pnlOuter);
            this.DockPadding.Top = 22;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmSessionsData";
            this.Text = "FrmSessionsData";
            this.Controls.SetChildIndex(this.pnlOuter, 0);
            this.Controls.SetChildIndex(this.imgButtonOk, 0);
            this.Controls.SetChildIndex(this.imgButtonExportCSV, 0);
            this.Controls.SetChildIndex(this.imgButtonReset, 0);
            this.pnlOuter.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
		
		#region Close
		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		
		#region Reset Session Counters
		/// <summary>
		/// Clears the current-month counters of every network only after the user answers Yes to
		/// the confirmation.
		/// </summary>
		private void imgButtonReset_Click(object sender, System.EventArgs e)
		{
			try
			{
				DialogResult drT;
				drT = DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.ResetUsageCounters), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if(drT == DialogResult.Yes)
				{
					// The reset is applied to freshly loaded data. It is then saved, and
					// getSessions redraws the bars and tooltips from the store again.
					GUIContext.SafariMainForm.loadSessions();
					NetworkSessions netSessions = GUIContext.GUINetSessions;
					// Each enum name is parsed back to its value; networks with no log data return
					// null and are skipped.
					foreach (string sTemp in Enum.GetNames(typeof(Security.ZMSessionService.TypeOfNetwork)))
						if (netSessions[(Security.ZMSessionService.TypeOfNetwork)Enum.Parse(typeof(Security.ZMSessionService.TypeOfNetwork), sTemp, true)] != null)
							netSessions[(Security.ZMSessionService.TypeOfNetwork)Enum.Parse(typeof(Security.ZMSessionService.TypeOfNetwork), sTemp, true)].CurrentMonth.Reset();

					GUIContext.SafariMainForm.saveSessions(false);
					getSessions();
				}
				
				
			}
			catch(Exception err)
			{
				GUIContext.AppBugsHandler.Log(err, false);
			}
		}
		#endregion
		
		#region Export to CSV
		private void imgButtonExportCSV_Click(object sender, System.EventArgs e)
		{			
			try
			{
				// Rows are filled through the same localized column names, which must all differ,
				// because DataTable rejects a duplicate column name.
				DataTable dtCSV = new DataTable();

				dtCSV.Columns.Add(GUIContext.ActiveLang.getString(Common.Session), typeof(string));
				dtCSV.Columns.Add(GUIContext.ActiveLang.getString(Common.Network), typeof(string));
				dtCSV.Columns.Add(GUIContext.ActiveLang.getString(Common.Time_Connected), typeof(string));
				dtCSV.Columns.Add(GUIContext.ActiveLang.getString(Common.Sent), typeof(string));
				dtCSV.Columns.Add(GUIContext.ActiveLang.getString(Common.Receive), typeof(string));
				
				GUIContext.SafariMainForm.loadSessions();
		        
				NetworkSessions netSessions = GUIContext.GUINetSessions;
				
				DataRow drCSV;
				GUISessionLogsData gSessionLogsData;
				string sTime;

				foreach(object vtNetwork in Enum.GetValues(typeof(Security.ZMSessionService.TypeOfNetwork)))
				{
					gSessionLogsData = netSessions[(Security.ZMSessionService.TypeOfNetwork)vtNetwork];
					// OEM editions leave out dial-up, LAN and UMTS from the export.
					if(GUIContext.ZafariEdition == ZMEdition.OEM)
						if((Security.ZMSessionService.TypeOfNetwork)vtNetwork == Security.ZMSessionService.TypeOfNetwork.Dialup ||
							(Security.ZMSessionService.TypeOfNetwork)vtNetwork == Security.ZMSessionService.TypeOfNetwork.Lan ||
							(Security.ZMSessionService.TypeOfNetwork)vtNetwork == Security.ZMSessionService.TypeOfNetwork.Umts) continue;

					if(gSessionLogsData != null)
					{
						drCSV = dtCSV.NewRow();
						drCSV[GUIContext.ActiveLang.getString(Common.Session)] = GUIContext.ActiveLang.getString(Common.Current_Month);
						// The network name comes from the log data's own NetworkType, and the
						// volume units come from its VolumeUnit rather than from the tooltip's
						// unit labels.
						drCSV[GUIContext.ActiveLang.getString(Common.Network)] = ((Security.ZMSessionService.TypeOfNetwork)gSessionLogsData.NetworkType).ToString();
						sTime = new TimeSpan(gSessionLogsData.CurrentMonth.EndOn.Ticks - gSessionLogsData.CurrentMonth.BeganOn.Ticks).ToString();
						if(sTime.LastIndexOf(".") > 0) sTime = sTime.Substring(0, sTime.LastIndexOf("."));
						drCSV[GUIContext.ActiveLang.getString(Common.Time_Connected)] = sTime;
						drCSV[GUIContext.ActiveLang.getString(Common.Sent)] = gSessionLogsData.CurrentMonth.VolumeSent.ToString() + " " + gSessionLogsData.VolumeUnit;
						drCSV[GUIContext.ActiveLang.getString(Common.Receive)] = gSessionLogsData.CurrentMonth.VolumeRecd.ToString() + " " + gSessionLogsData.VolumeUnit;
						dtCSV.Rows.Add(drCSV);

						// Networks without a session list get only the current-month row.
						if(gSessionLogsData.Sessions != null)
						{
							gSessionLogsData.Sessions.RefreshLastKey();
							if(gSessionLogsData.Sessions.Count > 0)
							{
								drCSV = dtCSV.NewRow();
								drCSV[GUIContext.ActiveLang.getString(Common.Session)] = GUIContext.ActiveLang.getString(Common.LastSession);
								drCSV[GUIContext.ActiveLang.getString(Common.Network)] = ((Security.ZMSessionService.TypeOfNetwork)gSessionLogsData.NetworkType).ToString();
								// The export takes the entry at LastKey without the tooltip's
								// nonzero-key and EndOn checks, so a session whose EndOn is unset
								// is still exported.
								sTime = new TimeSpan(gSessionLogsData.Sessions[gSessionLogsData.Sessions.LastKey].EndOn.Ticks - gSessionLogsData.Sessions[gSessionLogsData.Sessions.LastKey].BeganOn.Ticks).ToString();
								if(sTime.LastIndexOf(".") > 0) sTime = sTime.Substring(0, sTime.LastIndexOf("."));
								drCSV[GUIContext.ActiveLang.getString(Common.Time_Connected)] = sTime;
								drCSV[GUIContext.ActiveLang.getString(Common.Sent)] = gSessionLogsData.Sessions[gSessionLogsData.Sessions.LastKey].VolumeSent.ToString() + " " + gSessionLogsData.VolumeUnit;
								drCSV[GUIContext.ActiveLang.getString(Common.Receive)] = gSessionLogsData.Sessions[gSessionLogsData.Sessions.LastKey].VolumeRecd.ToString() + " " + gSessionLogsData.VolumeUnit;
								dtCSV.Rows.Add(drCSV);
							}
						}
					}
				}
				// The file name is fixed, and the folder is the current user's desktop.
				GUIFuncLib.DataTableToCSV(dtCSV, Path.Combine(new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)).FullName, "Sessions.csv"));

				// The success message is shown only if building and writing the table did not
				// throw.
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.UsageExported), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				
			}
			catch(Exception err)
			{
				GUIContext.AppBugsHandler.Log(err, false);
			}
		}				
		#endregion

	}
}
