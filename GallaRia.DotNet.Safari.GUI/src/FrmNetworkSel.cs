/*
 * Lists the cellular networks seen by the "GPRS" device wrapper in a grid and lets the user
 * register on one manually. Each grid row keeps its BearerNetwork object in a hidden sixth column,
 * and selecting a row copies that object into m_objSelNetwork for the Select button to use. On
 * Load, a one-shot timer reads the selection mode after the form is shown and suspends
 * connection-status polling; closing the form resumes it. Every button handler disables the
 * controls while the device call runs and re-enables them in a finally block.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Management;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmNetworkSel : RoundForm
	{
		/// <summary>
		/// Rows bound to dgNetworks; created once in the constructor and disposed with the form.
		/// </summary>
		private DataTable m_dtSource;
		private System.Windows.Forms.DataGrid dgNetworks;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonQuery;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonSelect;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonAuto;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		private System.Windows.Forms.Label lblNetSelMode;
		/// <summary>
		/// Network behind the highlighted row, or null when nothing is picked or the list has just
		/// been re-queried; Select requires it to be non-null.
		/// </summary>
		private BearerNetwork m_objSelNetwork;
		private bool m_blnShown;
		/// <summary>
		/// Selection mode last read from the device; its ToString() result is also used as the
		/// language key for the mode label.
		/// </summary>
		private NetworkSelMode m_enNetSelMode;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private System.Windows.Forms.Label lblStatus;
		/// <summary>
		/// One-shot timer (500 ms in the designer) that defers the device query until the form is
		/// on screen.
		/// </summary>
		private System.Windows.Forms.Timer tmrGetDetails;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Column names come from the active language, so setGridStyle must map columns with the
		/// same getString calls. Column 5 is typed Object so it can hold the BearerNetwork itself.
		/// </summary>
		private void addNetworkHeader()
		{			
			m_dtSource = new DataTable("Networks");
			m_dtSource.Columns.Add(GUIContext.ActiveLang.getString(Common.NTS_NetNm), typeof(System.String));
			m_dtSource.Columns.Add(GUIContext.ActiveLang.getString(Common.NTS_ShtNm), typeof(System.String));
			m_dtSource.Columns.Add(GUIContext.ActiveLang.getString(Common.NTS_Status), typeof(System.String));
			m_dtSource.Columns.Add(GUIContext.ActiveLang.getString(Common.NTS_MCC), typeof(System.UInt32));
			m_dtSource.Columns.Add(GUIContext.ActiveLang.getString(Common.NTS_MNC), typeof(System.UInt32));
			m_dtSource.Columns.Add(GUIContext.ActiveLang.getString(Common.NTS_Network), typeof(System.Object));

			dgNetworks.DataSource = m_dtSource;
		}

		/// <summary>
		/// The early return keeps a second style from being added if this runs again. The style's
		/// MappingName "Networks" matches the DataTable name, so the grid uses it for m_dtSource.
		/// </summary>
		private void setGridStyle()
		{
            if (dgNetworks.TableStyles.Count > 0)
                return;

            DataGridTableStyle dgts = new DataGridTableStyle();
			dgts.MappingName = "Networks";
			dgts.GridLineStyle = DataGridLineStyle.None;
			dgts.RowHeadersVisible = false;
			dgts.BackColor = Color.White;
			dgts.ReadOnly = true;
			dgts.HeaderBackColor = Color.LightBlue;

			DataGridTextBoxColumn cs = new DataGridTextBoxColumn();

			cs.MappingName = GUIContext.ActiveLang.getString(Common.NTS_NetNm);
			cs.HeaderText = GUIContext.ActiveLang.getString(Common.NTS_NetNm);
			// The three visible columns share the grid width; at 528 pixels each gets 176, and the
			// last gets 171 to leave room for the border.
			cs.Width = dgNetworks.Width/3;
			cs.TextBox.BackColor=Color.White;
			cs.TextBox.Enabled = false;
			cs.NullText = "";
			dgts.GridColumnStyles.Add(cs);
			cs = new DataGridTextBoxColumn();
			
			cs.MappingName = GUIContext.ActiveLang.getString(Common.NTS_ShtNm);
			cs.HeaderText = GUIContext.ActiveLang.getString(Common.NTS_ShtNm);
			cs.Width = dgNetworks.Width/3;
			cs.TextBox.BackColor=Color.White;
			cs.TextBox.Enabled = false;
			cs.NullText = "";
			dgts.GridColumnStyles.Add(cs);
			cs = new DataGridTextBoxColumn();

			cs.MappingName = GUIContext.ActiveLang.getString(Common.NTS_Status);
			cs.HeaderText = GUIContext.ActiveLang.getString(Common.NTS_Status);
			cs.Width = dgNetworks.Width/3-5;
			cs.TextBox.BackColor=Color.White;
			cs.TextBox.Enabled = false;
			cs.NullText = "";
			dgts.GridColumnStyles.Add(cs);
			cs = new DataGridTextBoxColumn();

			cs.MappingName = GUIContext.ActiveLang.getString(Common.NTS_MCC);
			cs.HeaderText = GUIContext.ActiveLang.getString(Common.NTS_MCC);
			// Width 0 hides MCC, MNC and the network object while keeping them in the row.
			cs.Width = 0;
			cs.TextBox.BackColor=Color.White;
			cs.NullText = "";
			cs.TextBox.Enabled = false;
			dgts.GridColumnStyles.Add(cs);
			cs = new DataGridTextBoxColumn();

			cs.MappingName = GUIContext.ActiveLang.getString(Common.NTS_MNC);
			cs.HeaderText = GUIContext.ActiveLang.getString(Common.NTS_MNC);
			cs.Width = 0;
			cs.TextBox.BackColor=Color.White;
			cs.NullText = "";
			cs.TextBox.Enabled = false;
			dgts.GridColumnStyles.Add(cs);
			cs = new DataGridTextBoxColumn();

			cs.MappingName = "objNetwork";
			cs.HeaderText = "objNetwork";
			cs.Width = 0;
			cs.TextBox.BackColor=Color.White;
			cs.NullText = "";
			cs.TextBox.Enabled = false;
			dgts.GridColumnStyles.Add(cs);
			
			dgNetworks.TableStyles.Add(dgts);
		}

		public FrmNetworkSel()
		{
			InitializeComponent();

			Text = GUIContext.ActiveLang.getString(Common.Network_Selection);

			GUIFuncLib.initDialogImages(this, false);
			dgNetworks.Font = lblNetSelMode.Font = lblStatus.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			GUIFuncLib.initImgButton2(imgButtonQuery);
			GUIFuncLib.initImgButton2(imgButtonSelect);
			GUIFuncLib.initImgButton2(imgButtonAuto);
			GUIFuncLib.initImgButton2(imgButtonOk);
			GUIFuncLib.initImgButton2(imgButtonCancel);
			
			// The leading "&" gives each caption a keyboard access key.
			imgButtonSelect.Caption = "&" + GUIContext.ActiveLang.getString(Common.Select);
			imgButtonQuery.Caption = "&" + GUIContext.ActiveLang.getString(Common.Query);
			imgButtonAuto.Caption = "&" + GUIContext.ActiveLang.getString(Common.Automatic);
			imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok);
			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.Cancel);
			lblNetSelMode.Text = GUIContext.ActiveLang.getString(Common.NetworkSel_ModeIs) + "...";

			m_blnShown = false;

			// Must follow InitializeComponent, because it binds the new table to dgNetworks.
			addNetworkHeader();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            // The DataTable is not in components, so it is disposed here separately.
            m_dtSource.Dispose();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.dgNetworks = new System.Windows.Forms.DataGrid();
            this.imgButtonQuery = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonSelect = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonAuto = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.lblNetSelMode = new System.Windows.Forms.Label();
            this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrGetDetails = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgNetworks)).BeginInit();
            this.SuspendLayout();
            // 
            // dgNetworks
            // 
            this.dgNetworks.BackgroundColor = System.Drawing.Color.White;
            this.dgNetworks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dgNetworks.CaptionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(185)))), ((int)(((byte)(217)))));
            this.dgNetworks.CaptionVisible = false;
            this.dgNetworks.DataMember = "";
            this.dgNetworks.FlatMode = true;
            this.dgNetworks.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgNetworks.HeaderBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.dgNetworks.HeaderForeColor = System.Drawing.Color.White;
            this.dgNetworks.Location = new System.Drawing.Point(16, 32);
            this.dgNetworks.Name = "dgNetworks";
            this.dgNetworks.Size = new System.Drawing.Size(528, 280);
            this.dgNetworks.TabIndex = 3;
            this.dgNetworks.Click += new System.EventHandler(this.dgNetworks_Click);
            this.dgNetworks.CurrentCellChanged += new System.EventHandler(this.dgNetworks_CurrentCellChanged);
            // 
            // imgButtonQuery
            // 
            this.imgButtonQuery.AutoSize = false;
            this.imgButtonQuery.Caption = "&Query";
            this.imgButtonQuery.CaptionAtBottom = false;
            this.imgButtonQuery.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonQuery.ImageOff = null;
            this.imgButtonQuery.ImageOn = null;
            this.imgButtonQuery.Location = new System.Drawing.Point(184, 352);
            this.imgButtonQuery.Name = "imgButtonQuery";
            this.imgButtonQuery.ShowFocusRect = true;
            this.imgButtonQuery.Size = new System.Drawing.Size(81, 24);
            this.imgButtonQuery.TabIndex = 5;
            this.imgButtonQuery.Click += new System.EventHandler(this.imgButtonQuery_Click);
            // 
            // imgButtonSelect
            // 
            this.imgButtonSelect.AutoSize = false;
            this.imgButtonSelect.Caption = "&Select";
            this.imgButtonSelect.CaptionAtBottom = false;
            this.imgButtonSelect.Enabled = false;
            this.imgButtonSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonSelect.ImageOff = null;
            this.imgButtonSelect.ImageOn = null;
            this.imgButtonSelect.Location = new System.Drawing.Point(272, 352);
            this.imgButtonSelect.Name = "imgButtonSelect";
            this.imgButtonSelect.ShowFocusRect = true;
            this.imgButtonSelect.Size = new System.Drawing.Size(72, 24);
            this.imgButtonSelect.TabIndex = 6;
            this.imgButtonSelect.Click += new System.EventHandler(this.imgButtonSelect_Click);
            // 
            // imgButtonAuto
            // 
            this.imgButtonAuto.AutoSize = false;
            this.imgButtonAuto.Location = new System.Drawing.Point(80, 352);
            this.imgButtonAuto.Name = "imgButtonAuto";
            this.imgButtonAuto.ShowFocusRect = true;
            this.imgButtonAuto.Size = new System.Drawing.Size(96, 24);
            this.imgButtonAuto.TabIndex = 7;
            this.imgButtonAuto.Click += new System.EventHandler(this.imgButtonAuto_Click);
            // 
            // imgButtonOk
            // 
            this.imgButtonOk.AutoSize = false;
            this.imgButtonOk.Caption = "&Ok";
            this.imgButtonOk.CaptionAtBottom = false;
            this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonOk.ImageOff = null;
            this.imgButtonOk.ImageOn = null;
            this.imgButtonOk.Location = new System.Drawing.Point(352, 352);
            this.imgButtonOk.Name = "imgButtonOk";
            this.imgButtonOk.ShowFocusRect = true;
            this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
            this.imgButtonOk.TabIndex = 8;
            this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
            // 
            // lblNetSelMode
            // 
            this.lblNetSelMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNetSelMode.Location = new System.Drawing.Point(16, 320);
            this.lblNetSelMode.Name = "lblNetSelMode";
            this.lblNetSelMode.Size = new System.Drawing.Size(296, 16);
            this.lblNetSelMode.TabIndex = 4;
            this.lblNetSelMode.Text = "Network Selection mode...";
            // 
            // imgButtonCancel
            // 
            this.imgButtonCancel.AutoSize = false;
            this.imgButtonCancel.Caption = "&Cancel";
            this.imgButtonCancel.CaptionAtBottom = false;
            this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imgButtonCancel.ImageOff = null;
            this.imgButtonCancel.ImageOn = null;
            this.imgButtonCancel.Location = new System.Drawing.Point(464, 352);
            this.imgButtonCancel.Name = "imgButtonCancel";
            this.imgButtonCancel.ShowFocusRect = false;
            this.imgButtonCancel.Size = new System.Drawing.Size(88, 24);
            this.imgButtonCancel.TabIndex = 9;
            this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(344, 320);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(200, 16);
            this.lblStatus.TabIndex = 10;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tmrGetDetails
            // 
            this.tmrGetDetails.Interval = 500;
            this.tmrGetDetails.Tick += new System.EventHandler(this.tmrGetDetails_Tick);
            // 
            // FrmNetworkSel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
            this.ClientSize = new System.Drawing.Size(560, 392);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.imgButtonCancel);
            this.Controls.Add(this.lblNetSelMode);
            this.Controls.Add(this.imgButtonOk);
            this.Controls.Add(this.imgButtonSelect);
            this.Controls.Add(this.imgButtonAuto);
            this.Controls.Add(this.imgButtonQuery);
            this.Controls.Add(this.dgNetworks);
            this.DockPadding.Top = 24;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmNetworkSel";
            this.Text = "FrmNetworkSel";
            this.Load += new System.EventHandler(this.FrmNetworkSel_Load);
            this.Closed += new System.EventHandler(this.FrmNetworkSel_Closed);
            this.Controls.SetChildIndex(this.dgNetworks, 0);
            this.Controls.SetChildIndex(this.imgButtonQuery, 0);
            this.Controls.SetChildIndex(this.imgButtonSelect, 0);
            this.Controls.SetChildIndex(this.imgButtonAuto, 0);
            this.Controls.SetChildIndex(this.imgButtonOk, 0);
            this.Controls.SetChildIndex(this.lblNetSelMode, 0);
            this.Controls.SetChildIndex(this.imgButtonCancel, 0);
            this.Controls.SetChildIndex(this.lblStatus, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dgNetworks)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		/// <summary>
		/// Sets all six controls to blnValue, then recomputes Select on its own from whether rows
		/// exist and a network has been picked.
		/// </summary>
		private void enabledisableAll(bool blnValue)
		{
			dgNetworks.Enabled = imgButtonQuery.Enabled = imgButtonOk.Enabled = imgButtonSelect.Enabled = imgButtonAuto.Enabled = imgButtonCancel.Enabled = blnValue;
			if (m_dtSource != null)
				imgButtonSelect.Enabled = (m_dtSource.Rows.Count > 0) && (m_objSelNetwork != null);
		}

		private void setGridNetwork()
		{
			// While the grid is disabled (before a query or during one), clicks leave the current
			// selection untouched.
			if (dgNetworks.Enabled)
			{
				try
				{
					if (m_dtSource.Rows.Count > 0) 
					{		
						// The current cell's row number indexes the table's sorted default view;
						// any failure here, such as a bad index or cast, is logged and the
						// previous selection is kept.
						DataRow dr = m_dtSource.DefaultView[dgNetworks.CurrentCell.RowNumber].Row; 

						m_objSelNetwork = (BearerNetwork)dr.ItemArray[5];
				
						// Called again so Select becomes enabled now that a network is held.
						enabledisableAll(true);
					}
				}
				catch (Exception ex)
				{
					GUIContext.AppBugsHandler.Log(ex , false);
				}
			}
		}

		/// <summary>
		/// Controls stay disabled until the timer tick; without an active device only Ok and Cancel
		/// are enabled.
		/// </summary>
		private void FrmNetworkSel_Load(object sender, System.EventArgs e)
		{
			setGridStyle();
			enabledisableAll(false);

			tmrGetDetails.Enabled = true;

			dgNetworks.Enabled = false;
		}

		private void imgButtonQuery_Click(object sender, System.EventArgs e)
		{
			Device dvwrap;
			
			dvwrap = GUIFuncLib.getDevWrapper("GPRS");
		
			// The ignoreCase flag makes the interface lookup by name case-insensitive; without a
			// wrapper that supports network selection, the button does nothing.
			if ((dvwrap!=null) && (dvwrap.GetType().GetInterface(@"INetworkSelection",true)!=null))
			{
				try
				{				
					this.Cursor = Cursors.WaitCursor;
					lblStatus.Text = GUIContext.ActiveLang.getString(Common.QueryingNetworks);
					// Lets the cursor and status text repaint before the blocking query below.
					Application.DoEvents();

					enabledisableAll(false);
					// Clearing the selection together with the rows stops Select from acting on a
					// network that is no longer listed.
					m_objSelNetwork = null;
					m_dtSource.Clear();
					m_dtSource.Rows.Clear();				
					
					BearerNetwork[] ntwrks;

					try
					{
						// Blocks the UI thread for one second before asking the device for its
						// list.
						System.Threading.Thread.Sleep(1000);
						
						ntwrks = ((INetworkSelection)dvwrap).getListOfNetworks();
					}
					catch (Exception)
					{
						// Rethrown so the outer catch shows the list error, while the finally
						// below still resets the cursor first.
						throw ;
					}
					finally
					{
						this.Cursor = Cursors.Default;
						lblStatus.Text = "";
					}

					// A null list leaves the grid's enabled state unchanged, and an empty array
					// disables it.
					if(ntwrks != null)
					{
						if (ntwrks.Length > 0)
						{
							for (int i=0 ; i < ntwrks.Length ; i++)
							{
								// Networks with an empty long name are left out of the grid.
								if (ntwrks[i].LongName.Length > 0)
								{
									DataRow nwrow = m_dtSource.NewRow();

									nwrow[0] = ntwrks[i].LongName;
									nwrow[1] = ntwrks[i].ShortName;
									nwrow[2] = ntwrks[i].Status;
									// Every listed network must also implement IGPRSNetwork; a
									// failed cast goes to the outer catch and stops filling at
									// that row.
									nwrow[3] = ((IGPRSNetwork)ntwrks[i]).MCC;
									nwrow[4] = ((IGPRSNetwork)ntwrks[i]).MNC;
									nwrow[5] = ntwrks[i];
									m_dtSource.Rows.Add(nwrow);
								}
							}

							dgNetworks.Enabled = true;							
						}
						else
							dgNetworks.Enabled = false;
					}
				}
				catch (Exception ex)
				{
					GUIContext.AppBugsHandler.Log(ex , false);
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Error_LstNw),
						this.Text,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				}
				finally
				{
					this.Cursor = Cursors.Default;
					lblStatus.Text = "";
					// Runs on success and failure alike, so the form never stays disabled after a
					// query.
					enabledisableAll(true);
				}
			}
		}

		/// <summary>
		/// Ok and Cancel both just close; the Closed handler resumes status polling.
		/// </summary>
		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void imgButtonSelect_Click(object sender, System.EventArgs e)
		{
			if (m_objSelNetwork != null)
			{	
				try
				{
					this.Cursor = Cursors.WaitCursor;
					lblStatus.Text = GUIContext.ActiveLang.getString(Common.SelectingNetwork);
					Application.DoEvents();
					// Forbidden, Unknown and Weak networks are refused with their own message, and
					// no request is sent to the device.
					if (m_objSelNetwork.Status == NetworkStatus.Forbidden ||
						m_objSelNetwork.Status == NetworkStatus.Unknown||
						m_objSelNetwork.Status == NetworkStatus.Weak )
					{
						this.Cursor = Cursors.Default;
						lblStatus.Text = "";
						if (m_objSelNetwork.Status == NetworkStatus.Forbidden)
							DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Forbidden),
								this.Text,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						else if (m_objSelNetwork.Status == NetworkStatus.Unknown)
							DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Unknown),
								this.Text,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						else if (m_objSelNetwork.Status == NetworkStatus.Weak)
							DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Weak),
								this.Text,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
						Application.DoEvents();
						// Returning inside try still runs the finally block, which re-enables the
						// controls.
						return ;
					}
					enabledisableAll(false);
				
					imgButtonSelect.Enabled = false;
					GUIContext.AppBugsHandler.Log("FrmNetworkSel imgButttonSelect_Click", "Selecting network...");
					
					// If no wrapper is found, nothing is selected and no message is shown.
					Device dvwrap = GUIFuncLib.getDevWrapper("GPRS");

					if (dvwrap != null)
					{
						((INetworkSelection)dvwrap).selectNetwork(m_objSelNetwork);
					
						GUIContext.AppBugsHandler.Log("FrmNetworkSel imgButttonSelect_Click", "Fetching latest network status...");
						((IGPRSNetworkStats)dvwrap).getNetworkStats();			
						
						GUIContext.SafariMainForm.refreshNetworkName();

						DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Selected), this.Text, System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
					}
				}
				catch (Exception ex)
				{
					GUIContext.AppBugsHandler.Log(ex , false);
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Error_SelNw),
						this.Text,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
				}
				finally
				{
					this.Cursor = Cursors.Default;
					lblStatus.Text = "";
					enabledisableAll(true);
				}
			}
			else
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Error_NoNetworkSelected),this.Text,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();

		}

		/// <summary>
		/// Both grid events highlight the whole current row and then copy its network into
		/// m_objSelNetwork.
		/// </summary>
		private void dgNetworks_CurrentCellChanged(object sender, System.EventArgs e)
		{
			dgNetworks.Select(dgNetworks.CurrentRowIndex);
			setGridNetwork();
		}

		private void dgNetworks_Click(object sender, System.EventArgs e)
		{
			dgNetworks.Select(dgNetworks.CurrentRowIndex);
			setGridNetwork();
		}

		private void imgButtonAuto_Click(object sender, System.EventArgs e)
		{
			try
			{
				Device dvwrap = GUIFuncLib.getDevWrapper("GPRS");

				if (dvwrap != null)
				{
					enabledisableAll(false);
					if (m_enNetSelMode == NetworkSelMode.Manual)
						((INetworkSelection)dvwrap).selectNetwork(null);
					else
					{
						if(m_objSelNetwork == null)
							throw new ApplicationException(GUIContext.ActiveLang.getString(Common.NTS_Error_NoNetworkSelected));

						((INetworkSelection)dvwrap).selectNetwork(m_objSelNetwork);
					}

					Application.DoEvents();
					
					m_enNetSelMode = ((INetworkSelection)dvwrap).NetworkSelectionMode;	
			
					if (m_enNetSelMode == NetworkSelMode.Manual)
						lblNetSelMode.Text = GUIContext.ActiveLang.getString(Common.NetworkSel_ModeIs) + " " + GUIContext.ActiveLang.getString(Common.Manual); 
					else
						lblNetSelMode.Text = GUIContext.ActiveLang.getString(Common.NetworkSel_ModeIs) + " " + GUIContext.ActiveLang.getString(Common.Automatic); 
				}
			}
			catch (Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex , false);
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Common.NTS_Error_SelNwMd),
					this.Text,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				m_objSelNetwork = null;
				enabledisableAll(true);
			}
		}
	
		/// <summary>
		/// Pairs with the Suspend call in tmrGetDetails_Tick.
		/// </summary>
		private void FrmNetworkSel_Closed(object sender, System.EventArgs e)
		{
			GUIContext.AppConStatus.Resume();
		}

		private void tmrGetDetails_Tick(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			// Stopping the timer first makes the tick run only once.
			tmrGetDetails.Enabled = false;
			// With no active device, only Ok and Cancel are enabled and polling is never suspended.
			if (GUIContext.AppConManager.ActiveDevice != null)
			{		
				enabledisableAll(true);

				try
				{
					// Polling is suspended while the form is open so it does not compete with
					// these device calls; Closed resumes it.
					GUIContext.AppConStatus.Suspend();
					Device dvwrap = GUIFuncLib.getDevWrapper("GPRS");

					if (dvwrap != null)
						m_enNetSelMode = ((INetworkSelection)dvwrap).NetworkSelectionMode;
				}
				catch (Exception ex)
				{
					GUIContext.AppBugsHandler.Log(ex , false);
				}
				// Runs even if reading the mode failed, and then shows the mode held from before.
				lblNetSelMode.Text = GUIContext.ActiveLang.getString(Common.NetworkSel_ModeIs) + " " + GUIContext.ActiveLang.getString(m_enNetSelMode.ToString()); 
			}
			else
				imgButtonOk.Enabled = imgButtonCancel.Enabled = true;
			this.Cursor = Cursors.Default;
		}
	}
}
