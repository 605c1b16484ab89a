/*
 * Shows a diagnostics dialog. On load, the left tree gets one child node for each connection type
 * whose wrapper has a hardware device selected. Choosing a node gathers that type's details into a
 * diagnostics object, flattens it into a DataTable and binds it to the read-only grid on the
 * right. The gathered object is kept in a field so Save writes exactly what was last shown, and
 * the remembered node blocks saving until a type has been picked. The grid's table style is built
 * once; it indents and bolds property rows by the level number in each row's first column.
 * Hardware queries run with the connection status monitor suspended, and failures are logged
 * rather than shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;


namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmDiagnostics : RoundForm
	{
		#region [ Private Fields ]

		/// <summary>
		/// Table currently bound to the grid; the cell formatter reads it by row index, so it must
		/// be the same table the grid shows.
		/// </summary>
		private DataTable m_dtSource;
		private System.Windows.Forms.DataGrid dgBearer;
		private System.Windows.Forms.TreeView tvwBearers;
		private FlexPanel flexPanelLeft;
		private FlexPanel flexPanelRight;
		private System.ComponentModel.Container components = null;
		private string strProfilePath = "";
		private System.Windows.Forms.SaveFileDialog saveFileDialogDiagnostics;
		private ImgButton imgButtonSave;
		private ImgButton imgButtonOK;
		/// <summary>
		/// Result of the last getDiagnosticsInfo call; Save serialises this object, not the grid
		/// contents.
		/// </summary>
		private DiagnosticsInfo objDiag;
		private System.Windows.Forms.Label lblStatus;

		/// <summary>
		/// Last tree node that carried a bearer tag; it stays null until one is chosen, and Save
		/// refuses to run while it is null.
		/// </summary>
		private TreeNode m_SelNode;

		#endregion

		#region [ Constructor ]

		public FrmDiagnostics()
		{
			InitializeComponent();
			Text = GUIContext.ActiveLang.getString(Common.Diagnostics);
			GUIFuncLib.initDialogImages(this, false);
			tvwBearers.Font = dgBearer.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			// This second assignment decides the final font of the tree and grid, and also sets
			// the status label's font.
			tvwBearers.Font = dgBearer.Font = lblStatus.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			lblStatus.ForeColor = Color.White;
			GUIFuncLib.initImgButton2(imgButtonOK);
			GUIFuncLib.initImgButton2(imgButtonSave);
			imgButtonOK.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);
			imgButtonSave.Caption = "&" + GUIContext.ActiveLang.getString(Common.Save);
			dgBearer.CaptionText = GUIContext.ActiveLang.getString(Common.Bearer);
			// Clearing the selection here means Save shows the "select a bearer" message until the
			// user picks a node.
			m_SelNode = null;
			dgBearer.ReadOnly = true;
		}

		#endregion

		#region [ Clean up resources used ]

		/// <summary>
		/// Disposes the designer component container only on an explicit dispose, then lets the
		/// base form release the controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region [ Designer generated code ]

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.flexPanelLeft = new FlexPanel();
			this.tvwBearers = new System.Windows.Forms.TreeView();
			this.flexPanelRight = new FlexPanel();
			this.dgBearer = new System.Windows.Forms.DataGrid();
			this.imgButtonOK = new ImgButton();
			this.imgButtonSave = new ImgButton();
			this.saveFileDialogDiagnostics = new System.Windows.Forms.SaveFileDialog();
			this.lblStatus = new System.Windows.Forms.Label();
			this.flexPanelLeft.SuspendLayout();
			this.flexPanelRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgBearer)).BeginInit();
			this.SuspendLayout();
			// 
			// flexPanelLeft
			// 
			this.flexPanelLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.flexPanelLeft.BorderColor = System.Drawing.Color.Black;
			this.flexPanelLeft.Controls.Add(this.tvwBearers);
			this.flexPanelLeft.DrawImage = null;
			this.flexPanelLeft.Location = new System.Drawing.Point(16, 32);
			this.flexPanelLeft.Name = "flexPanelLeft";
			this.flexPanelLeft.PanelShape = FlexPanelShape.Flat;
			this.flexPanelLeft.Size = new System.Drawing.Size(168, 304);
			this.flexPanelLeft.TabIndex = 3;
			// 
			// tvwBearers
			// 
			this.tvwBearers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.tvwBearers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tvwBearers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tvwBearers.ImageIndex = -1;
			this.tvwBearers.Location = new System.Drawing.Point(8, 8);
			this.tvwBearers.Name = "tvwBearers";
			this.tvwBearers.SelectedImageIndex = -1;
			this.tvwBearers.Size = new System.Drawing.Size(152, 288);
			this.tvwBearers.TabIndex = 0;
			this.tvwBearers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwBearers_AfterSelect);
			// 
			// flexPanelRight
			// 
			this.flexPanelRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.flexPanelRight.BorderColor = System.Drawing.Color.Black;
			this.flexPanelRight.Controls.Add(this.dgBearer);
			this.flexPanelRight.DrawImage = null;
			this.flexPanelRight.Location = new System.Drawing.Point(192, 32);
			this.flexPanelRight.Name = "flexPanelRight";
			this.flexPanelRight.PanelShape = FlexPanelShape.Flat;
			this.flexPanelRight.Size = new System.Drawing.Size(432, 304);
			this.flexPanelRight.TabIndex = 4;
			// 
			// dgBearer
			// 
			this.dgBearer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)));
			this.dgBearer.BackgroundColor = System.Drawing.Color.White;
			this.dgBearer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgBearer.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgBearer.CaptionText = "Bearer Name";
			this.dgBearer.ColumnHeadersVisible = false;
			this.dgBearer.DataMember = "";
			this.dgBearer.FlatMode = true;
			this.dgBearer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dgBearer.GridLineColor = System.Drawing.Color.Black;
			this.dgBearer.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgBearer.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgBearer.Location = new System.Drawing.Point(8, 8);
			this.dgBearer.Name = "dgBearer";
			this.dgBearer.SelectionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.dgBearer.SelectionForeColor = System.Drawing.Color.Black;
			this.dgBearer.Size = new System.Drawing.Size(416, 288);
			this.dgBearer.TabIndex = 0;
			this.dgBearer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgBearer_MouseDown);
			// 
			// imgButtonOK
			// 
			this.imgButtonOK.Caption = "&OK";
			this.imgButtonOK.CaptionAtBottom = false;
			this.imgButtonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOK.ImageOff = null;
			this.imgButtonOK.ImageOn = null;
			this.imgButtonOK.Location = new System.Drawing.Point(496, 364);
			this.imgButtonOK.Name = "imgButtonOK";
			this.imgButtonOK.ShowFocusRect = true;
			this.imgButtonOK.Size = new System.Drawing.Size(96, 20);
			this.imgButtonOK.TabIndex = 6;
			this.imgButtonOK.Click += new System.EventHandler(this.imgButtonOK_Click);
			// 
			// imgButtonSave
			// 
			this.imgButtonSave.Caption = "&Save";
			this.imgButtonSave.CaptionAtBottom = false;
			this.imgButtonSave.ImageOff = null;
			this.imgButtonSave.ImageOn = null;
			this.imgButtonSave.Location = new System.Drawing.Point(384, 364);
			this.imgButtonSave.Name = "imgButtonSave";
			this.imgButtonSave.ShowFocusRect = true;
			this.imgButtonSave.Size = new System.Drawing.Size(96, 20);
			this.imgButtonSave.TabIndex = 5;
			this.imgButtonSave.Click += new System.EventHandler(this.imgButtonSave_Click);
			// 
			// saveFileDialogDiagnostics
			// 
			this.saveFileDialogDiagnostics.DefaultExt = "xml";
			this.saveFileDialogDiagnostics.Filter = "Xml Files|*.xml";
			this.saveFileDialogDiagnostics.Title = "Save Diagnostics Information";
			// 
			// lblStatus
			// 
			this.lblStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblStatus.Location = new System.Drawing.Point(200, 364);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(160, 16);
			this.lblStatus.TabIndex = 7;
			// 
			// FrmDiagnostics
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(632, 400);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.imgButtonSave);
			this.Controls.Add(this.imgButtonOK);
			this.Controls.Add(this.flexPanelRight);
			this.Controls.Add(this.flexPanelLeft);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmDiagnostics";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Diagnostics";
			this.Load += new System.EventHandler(this.FrmDiagnostics_Load);
			this.Controls.SetChildIndex(this.flexPanelLeft, 0);
			this.Controls.SetChildIndex(this.flexPanelRight, 0);
			this.Controls.SetChildIndex(this.imgButtonOK, 0);
			this.Controls.SetChildIndex(this.imgButtonSave, 0);
			this.Controls.SetChildIndex(this.lblStatus, 0);
			this.flexPanelLeft.ResumeLayout(false);
			this.flexPanelRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgBearer)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region [ FrmDiagnostics Events ]

		/// <summary>
		/// The tree is filled once on load; the grid stays empty until a node is selected.
		/// </summary>
		private void FrmDiagnostics_Load(object sender, System.EventArgs e)
		{
			getBearers();
		}

		private void tvwBearers_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// The root node has no Tag, so selecting it leaves both the grid and m_SelNode as they
			// were.
			if (e.Node.Tag != null && e.Node.Tag.ToString() != "")
			{
				m_SelNode = e.Node;

				getDiagnosticsInfo(e.Node.Tag.ToString());
			}
		}

		/// <summary>
		/// Indents every row by its level and bolds a Display cell (column 2, after the two
		/// zero-width columns) when the next row is nested deeper. Row 0 is always bold. The last
		/// row is compared against a level of 1. Example: levels 0,1,2,2 make rows 0 and 1 bold,
		/// and rows 2 and 3 plain.
		/// </summary>
		private void dgftColumn_FormatCellEvent(object sender, DataGridFlatTextBoxEventArgs e)
		{
			int nPrefix = Int32.Parse(((DataRow)m_dtSource.Rows[e.Row]).ItemArray[0].ToString());
			int nNextPrefix;
			if (e.Row > 0 && e.Row < ((DataRowCollection)m_dtSource.Rows).Count - 1)
			{
				nNextPrefix = Int32.Parse(((DataRow)m_dtSource.Rows[e.Row + 1]).ItemArray[0].ToString());
			}
			else
			{
				// For row 0 and the last row, the next level is taken as 1.
				nNextPrefix = 1;
			}
			if (e.Col == 2)
			{
				if (nPrefix < nNextPrefix || e.Row == 0)
					e.CellFont = new Font(dgBearer.Font.Name, (float)dgBearer.Font.Size, FontStyle.Bold);
			}
			e.PrefixSpace = nPrefix;
		}

		private void imgButtonOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Offers the desktop as the folder and "&lt;bearer&gt;_Diagnostics.xml" as the file name,
		/// where the bearer is the grid caption set by the last selection.
		/// </summary>
		private void imgButtonSave_Click(object sender, System.EventArgs e)
		{
			if (m_SelNode == null)
			{
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.PleaseSelectBearer), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				DialogResult result;
				System.IO.DirectoryInfo dInfoAllUserApplicationData;

				// Despite the variable name, this is the current user's desktop folder.
				dInfoAllUserApplicationData = new System.IO.DirectoryInfo(System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory));
				saveFileDialogDiagnostics.InitialDirectory = dInfoAllUserApplicationData.FullName;
				saveFileDialogDiagnostics.FileName = dgBearer.CaptionText + "_Diagnostics.xml";
				result = saveFileDialogDiagnostics.ShowDialog();
				if (result == DialogResult.OK)
				{
					try
					{
						// The file chosen and confirmed in the dialog is replaced; a failed write is
						// logged and reported to the user.
						if (System.IO.File.Exists(saveFileDialogDiagnostics.FileName))
							System.IO.File.Delete(saveFileDialogDiagnostics.FileName);
						Diagnostics.saveDiagnosticsInfo(saveFileDialogDiagnostics.FileName, objDiag);
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.DiagInfoSaved), Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					catch (Exception ex)
					{
						GUIContext.AppBugsHandler.Log(ex, false);
						DisplayMessage.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Selects the whole row under the pointer when a cell is clicked, because the read-only
		/// grid would otherwise only move the current cell.
		/// </summary>
		private void dgBearer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point p = new Point(e.X, e.Y);
			DataGrid.HitTestInfo hittest = dgBearer.HitTest(p);
			if (hittest.Type == DataGrid.HitTestType.Cell)
			{
				dgBearer.CurrentCell = new DataGridCell(hittest.Row, hittest.Column);
				dgBearer.Select(hittest.Row);
			}
		}

		#endregion

		#region [ Private Methods ]

		/// <summary>
		/// Reads the browser version from the local machine registry and keeps the text up to one
		/// digit after the first dot. For example, a version of "9.0.8112" becomes "… 9.0". A
		/// missing key or value makes a cast or call throw, and the result is then an empty string.
		/// </summary>
		private string getBrowser()
		{
			string osVersion = "";
			Microsoft.Win32.RegistryKey key = null, subKey = null, subKey2 = null, subKey3;

			try
			{
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE");
				subKey = key.OpenSubKey("Microsoft");
				subKey2 = subKey.OpenSubKey("Internet Explorer");
				osVersion = "Internet Explorer " + (String)subKey2.GetValue("Version");
				osVersion = osVersion.Substring(0, (osVersion.IndexOf(".") + 2));
			}
			catch (Exception ex)
			{
				osVersion = "";
			}
			finally
			{
				if (subKey2 != null)
					subKey2.Close();
				if (subKey != null)
					subKey.Close();
				if (key != null)
					key.Close();
			}

			return osVersion;
		}

		/// <summary>
		/// Only wrappers with a selected hardware device (SelectedHDevIndex other than -1) get a
		/// node, and each node's Tag holds the bearer name used later for lookup.
		/// </summary>
		private void getBearers()
		{
			TreeNode rootNode = tvwBearers.Nodes.Add(GUIContext.ActiveLang.getString(Common.Diagnostics));
			foreach (object key in GUIContext.AppConManager.DeviceWrappers.Keys)
			{
				Device dev = (Device)GUIContext.AppConManager.DeviceWrappers[key];
				if (dev.SelectedHDevIndex != -1)
				{
					// In this edition and card combination, the wired and dial-up types are left
					// out of the list.
					if (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
					{
						if (dev.Bearer != "LAN" && dev.Bearer != "DIALUP")
						{
							TreeNode cNode = rootNode.Nodes.Add(dev.Bearer);
							cNode.Tag = dev.Bearer;
						}
					}
					else
					{
						TreeNode cNode = null;
						if (dev.Bearer == "GPRS")
						{
							if (GUIContext.SafariMainForm.IsNovatelCard())
							{
								// With a RoamingType of 1 the node is labelled "UMTS", but its Tag
								// stays "GPRS". The grid caption and file name therefore still say
								// GPRS.
								if (((IGPRSNetworkStats)dev).RoamingType == 1)
								{
									cNode = rootNode.Nodes.Add("UMTS");
									cNode.Tag = dev.Bearer;
								}
								else
								{
									cNode = rootNode.Nodes.Add(dev.Bearer);
									cNode.Tag = dev.Bearer;
								}
							}
							else
							{
								cNode = rootNode.Nodes.Add(dev.Bearer);
								cNode.Tag = dev.Bearer;
							}
						}
						else
						{
							cNode = rootNode.Nodes.Add(dev.Bearer);
							cNode.Tag = dev.Bearer;
						}
					}

				}
			}
			rootNode.ExpandAll();
		}

		/// <summary>
		/// Retrieve SSID for connected WLAN Card
		/// </summary>
		private string GetSSID()
		{
			string strSSID = "";
			strSSID = GUIContext.SafariMainForm.SSID;
			return strSSID;
		}

		/// <summary>
		/// Builds the diagnostics object for one bearer name. It starts from
		/// Diagnostics.getDiagnostics, fills in device, service, TCP/IP and environment fields from
		/// the live device wrapper, then flattens the object into the grid. The buttons stay
		/// disabled until the finally block, so Save cannot run on a half-filled object.
		/// </summary>
		private void getDiagnosticsInfo(string strBearer)
		{
			GPRSHardwareDevice objGPRSDevice = null;
			WLANHardwareDevice objWLANDevice = null;
			LANHardwareDevice objLANDevice = null;
			HardwareDevice objDialupDevice = null;
			Device objDevice;
			BearerNetwork[] netNetworks = null;
			BearerNetwork network = null;

			lblStatus.Text = GUIContext.ActiveLang.getString(Common.RetrievingDiag);
			// Lets the status label repaint before the slow hardware queries block the UI thread.
			System.Windows.Forms.Application.DoEvents();
			try
			{
				this.Cursor = Cursors.WaitCursor;
				imgButtonOK.Enabled = imgButtonSave.Enabled = false;
				tvwBearers.BeginUpdate();
				dgBearer.CaptionText = strBearer;

				objDiag = Diagnostics.getDiagnostics(strBearer);
				objGPRSDevice = null;
				Device objTempDevice = GUIFuncLib.getDevWrapper(strBearer);
				if (objTempDevice != null)
				{
					try
					{
						// The status monitor is paused while the device is queried. Resume in the
						// finally block is called even when it had not been started.
						if (GUIContext.AppConStatus.HasStarted)
							GUIContext.AppConStatus.Suspend();
						try
						{
							if (objTempDevice.Bearer == "GPRS")
							{
								if (objTempDevice.DeviceInitialized)
								{
									if (objTempDevice.SelectedHDevIndex != -1)
									{
										// A combined GPRS+WLAN device is read only after its SIM
										// side reports full initialisation; any other GPRS device
										// is read as soon as it is selected.
										if (objTempDevice.DetectedDevices[objTempDevice.SelectedHDevIndex].Manufacturer.IndexOf("GPRS+WLAN") >= 0)
										{
											if (((ISIM)objTempDevice).DeviceFullyInitialized)
											{
												objGPRSDevice = (GPRSHardwareDevice)objTempDevice.GetSelectedDevice();
											}
										}
										else
											objGPRSDevice = (GPRSHardwareDevice)objTempDevice.GetSelectedDevice();
									}
								}
							}
							else if (objTempDevice.Bearer == "WLAN")
								objWLANDevice = (WLANHardwareDevice)objTempDevice.GetSelectedDevice();
							else if (objTempDevice.Bearer == "DIALUP")
								objDialupDevice = objTempDevice.GetSelectedDevice();
							else if (objTempDevice.Bearer == "LAN")
								objLANDevice = (LANHardwareDevice)objTempDevice.GetSelectedDevice();
						}
						catch (Exception exv)
						{
							GUIContext.AppBugsHandler.Log(exv, false);
						}
						if (objTempDevice.DeviceInitialized)
						{
							try
							{
								if (objTempDevice.GetType().GetInterface("ISIM") != null)
								{
									// The service centre number is fetched only if the device
									// implements ISIM, is fully initialised, and the
									// "FlagUseDefaultSMSC" setting parses as true. A missing
									// setting makes bool.Parse throw, which is logged here.
									if (((ISIM)objTempDevice).DeviceFullyInitialized && bool.Parse(AppData.readKey("FlagUseDefaultSMSC")) == true)
										((ISIM)objTempDevice).GetServiceCentreNumber(ref ((GPRSServiceInfo)objDiag.Services).SMSCNo);
								}
							}
							catch (Exception ex)
							{
								GUIContext.AppBugsHandler.Log(ex, false);
							}
						}
						// Profile, signal and SSID values describe the live connection, so they
						// are copied only when the connected device's bearer matches the bearer
						// being inspected.
						if (GUIContext.AppConManager.IsNetworkConnected)
						{
							if (objTempDevice.Bearer == "GPRS")
							{
								if (GUIContext.AppConManager.ActiveDevice.Bearer == "GPRS")
								{
									((GPRSServiceInfo)objDiag.Services).Profile = GUIContext.SafariMainForm.ActualProfile;
								}
							}
							else if (objTempDevice.Bearer == "WLAN")
							{
								if (GUIContext.AppConManager.ActiveDevice.Bearer == "WLAN")
								{
									((WLANServiceInfo)objDiag.Services).SignalStrength = ((int)((IConnection)GUIContext.AppConManager.ActiveDevice).ConnectionStatistics.SignalStrength);
									((WLANServiceInfo)objDiag.Services).SSID = GetSSID();
									((WLANServiceInfo)objDiag.Services).Profile = GUIContext.SafariMainForm.ActualProfile;
								}
							}
							else if (objTempDevice.Bearer == "LAN")
							{
								if (GUIContext.AppConManager.ActiveDevice.Bearer == "LAN")
								{
									((LANServiceInfo)objDiag.Services).Profile = GUIContext.SafariMainForm.ActualProfile;
								}
							}
							else if (objTempDevice.Bearer == "DIALUP")
							{
								if (GUIContext.AppConManager.ActiveDevice.Bearer == "DIALUP")
								{
									((DialupServiceInfo)objDiag.Services).Profile = GUIContext.SafariMainForm.ActualProfile;
								}
							}
						}
					}
					catch (Exception ex)
					{
						this.Cursor = Cursors.Default;
						GUIContext.AppBugsHandler.Log(ex, false);
						// After a failure, the GPRS device fields below are skipped.
						objGPRSDevice = null;
					}
					finally
					{
						this.Cursor = Cursors.Default;
						GUIContext.AppConStatus.Resume();
					}
					if (objGPRSDevice != null)
					{
						((GPRSDeviceInfo)objDiag.Device).FirmWare = objGPRSDevice.Firmware;
						((GPRSDeviceInfo)objDiag.Device).DeviceDriverVer = objGPRSDevice.Driver;
						((GPRSDeviceInfo)objDiag.Device).DeviceType = objGPRSDevice.Manufacturer;
						// For these devices the stored IMEI carries extra text after a comma, so
						// only the part before it is kept; for example, "123456789012345,01"
						// becomes "123456789012345".
						if (objGPRSDevice.Manufacturer.IndexOf("WCM") >= 0)
							((GPRSDeviceInfo)objDiag.Device).IMEINo = objGPRSDevice.IMEINo.Substring(0, objGPRSDevice.IMEINo.IndexOf(","));
						else
							((GPRSDeviceInfo)objDiag.Device).IMEINo = objGPRSDevice.IMEINo;

						// Get Telephone No.
						((GPRSDeviceInfo)objDiag.Device).TelephoneNo = AppData.readKey("KeySMSTelephone");

					}

					if (objWLANDevice != null)
					{
						((WLANDeviceInfo)objDiag.Device).DeviceType = objWLANDevice.Manufacturer;
						((WLANDeviceInfo)objDiag.Device).DeviceDriverVer = objWLANDevice.DriverVersion;
						((WLANDeviceInfo)objDiag.Device).MACAddress = objWLANDevice.CardMacAddress;
					}

					if (objLANDevice != null)
					{
						((LANDeviceInfo)objDiag.Device).DeviceType = objLANDevice.Manufacturer;
						((LANDeviceInfo)objDiag.Device).DeviceDriverVer = objLANDevice.DriverVersion;
						((LANDeviceInfo)objDiag.Device).MACAddress = objLANDevice.CardMacAddress;

						// TCP/IP settings come from the first network that the LAN wrapper
						// reports.
						Device objDevice1 = GUIFuncLib.getDevWrapper("LAN");
						netNetworks = ((INetworkSelection)objDevice1).getListOfNetworks();
						if (netNetworks != null)
							network = (BearerNetwork)netNetworks[0];
						if (network != null)
						{
							try
							{
								((TCPIPDiagnosticsInfo)objDiag).TCPIPSettings.IPAddress = ((ILANNetwork)network).objTCPIPInfo.IPAddress;
								((TCPIPDiagnosticsInfo)objDiag).TCPIPSettings.SubnetMask = ((ILANNetwork)network).objTCPIPInfo.SubnetMask;
								((TCPIPDiagnosticsInfo)objDiag).TCPIPSettings.DefaultGateway = ((ILANNetwork)network).objTCPIPInfo.DefaultGateway;
								((TCPIPDiagnosticsInfo)objDiag).TCPIPSettings.DHCPServerAddress = ((ILANNetwork)network).objTCPIPInfo.DHCPServerAddress;
							}
							catch (Exception ex)
							{
								GUIContext.AppBugsHandler.Log(ex, false);
							}
						}
					}

					if (objDialupDevice != null)
					{
						((DialupDeviceInfo)objDiag.Device).DeviceType = objDialupDevice.Manufacturer;
						((DialupDeviceInfo)objDiag.Device).DeviceDriverVer = objDialupDevice.Driver;
					}
				}
				// Environment fields are filled for every bearer, even when no device wrapper was
				// found.
				objDiag.Environment.ZafariMobileVersion = GUIFuncLib.getZMVersion();
				objDiag.Environment.Browser = getBrowser();

				// The table is named "Bearer" so that the table style created in setGridStyle,
				// which maps to that name, applies to it.
				m_dtSource = CustomObjectConverter.ObjectToDataTable("Bearer", objDiag);
				GUIFuncLib.GetDisplayProperties(m_dtSource);
				// Hides the grid's empty new-row line.
				m_dtSource.DefaultView.AllowNew = false;
				dgBearer.SetDataBinding(m_dtSource, "");

				setGridStyle();
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				GUIContext.AppBugsHandler.Log(ex, false);
			}
			finally
			{
				this.Cursor = Cursors.Default;
				imgButtonOK.Enabled = imgButtonSave.Enabled = true;
				tvwBearers.EndUpdate();
				lblStatus.Text = "";
			}
		}

		/// <summary>
		/// Builds the table style only once, because TableStyles keeps it across later rebindings.
		/// Level and DataType get zero width, which hides them while keeping Display at column
		/// index 2, as the cell formatter expects.
		/// </summary>
		private void setGridStyle()
		{
			if (dgBearer.TableStyles.Count > 0)
				return;
			DataGridTableStyle tableStyle = new DataGridTableStyle();
			tableStyle.MappingName = "Bearer";
			tableStyle.GridLineStyle = DataGridLineStyle.None;
			tableStyle.RowHeadersVisible = false;
			tableStyle.BackColor = Color.White;

			DataGridTextBoxColumn column = new DataGridTextBoxColumn();
			column.MappingName = "Level";
			column.HeaderText = "Level";
			column.Width = 0;
			column.TextBox.BackColor = Color.White;
			tableStyle.GridColumnStyles.Add(column);

			column = new DataGridTextBoxColumn();
			column.MappingName = "DataType";
			column.HeaderText = "DataType";
			column.Width = 0;
			column.TextBox.BackColor = Color.White;
			tableStyle.GridColumnStyles.Add(column);

			DataGridFlatTextBoxColumn cs = new DataGridFlatTextBoxColumn(2,
				"Display",
				GUIContext.ActiveLang.getString(Common.Property),
				200,
				Color.White);
			cs.ReadOnly = true;
			cs.FormatCellEvent += new FormatCellDelegate(dgftColumn_FormatCellEvent);
			tableStyle.GridColumnStyles.Add(cs);

			column = new DataGridTextBoxColumn();
			column.MappingName = "Value";
			column.HeaderText = GUIContext.ActiveLang.getString(Common.Value);
			// With the designer grid width of 416, this gives 196, which fills the space left
			// after the 200-wide property column.
			column.Width = dgBearer.Width - 220;
			column.ReadOnly = true;
			column.TextBox.BackColor = Color.White;
			tableStyle.GridColumnStyles.Add(column);

			dgBearer.TableStyles.Add(tableStyle);
		}

		#endregion
	}
}
