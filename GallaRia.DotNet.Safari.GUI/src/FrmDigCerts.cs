/*
 * Builds an empty five-column DataTable in the constructor and binds it to the grid. On Load it
 * adds a table style with four localized, read-only columns and starts a one-shot timer. When the
 * timer fires, it fills the table from the "ROOT" store under a wait cursor, and any failure is
 * logged instead of thrown. The dialog result starts as Cancel, and only the OK button changes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using GallaRia.DotNet.Safari.Security;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Displays the Digital Certificates retrieved.
	/// </summary>
	public class FrmDigCerts : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private System.Windows.Forms.DataGrid dgCertificates;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		private System.Windows.Forms.Timer tmrGetCertificates;
		private System.ComponentModel.IContainer components;

		System.Data.DataTable m_dtSource;	//Datasource for the datagrid

		public FrmDigCerts()
		{
			InitializeComponent();
			// Set before the dialog is shown, so closing it any way other than OK reports Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Text = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.DigitalCertificates);
			GUIFuncLib.initDialogImages(this, true);
			this.dgCertificates.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			GUIFuncLib.initImgButton2(this.imgButtonOk);
			GUIFuncLib.initImgButton2(this.imgButtonCancel);
			// The leading ampersand matches the designer's default captions, so the localized text
			// keeps the same prefix.
			this.imgButtonOk.Caption = "&"+GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Ok);
			this.imgButtonCancel.Caption = "&"+GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.Cancel);
			// Must follow InitializeComponent because it assigns dgCertificates.DataSource.
			setDataSource();			
		}


		protected override void Dispose( bool disposing )
		{
			// components owns tmrGetCertificates, which was created with it as its container, so
			// this also disposes the timer.
			if( disposing && components != null ) components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dgCertificates = new System.Windows.Forms.DataGrid();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.tmrGetCertificates = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dgCertificates)).BeginInit();
			this.SuspendLayout();
			// 
			// dgCertificates
			// 
			this.dgCertificates.BackgroundColor = System.Drawing.Color.White;
			this.dgCertificates.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgCertificates.CaptionBackColor = System.Drawing.Color.FromArgb(((System.Byte)(197)), ((System.Byte)(185)), ((System.Byte)(217)));
			this.dgCertificates.CaptionVisible = false;
			this.dgCertificates.DataMember = "";
			this.dgCertificates.FlatMode = true;
			this.dgCertificates.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dgCertificates.HeaderBackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.dgCertificates.HeaderForeColor = System.Drawing.Color.White;
			this.dgCertificates.Location = new System.Drawing.Point(8, 40);
			this.dgCertificates.Name = "dgCertificates";
			this.dgCertificates.Size = new System.Drawing.Size(616, 256);
			this.dgCertificates.TabIndex = 4;
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(520, 328);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 10;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(400, 328);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(104, 24);
			this.imgButtonOk.TabIndex = 9;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// tmrGetCertificates
			// 
			this.tmrGetCertificates.Interval = 1000;
			this.tmrGetCertificates.Tick += new System.EventHandler(this.tmrGetCertificates_Tick);
			this.tmrGetCertificates.Enabled = false;
			// 
			// FrmDigCerts
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 360);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.dgCertificates);
			this.DockPadding.Top = 22;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmDigCerts";
			this.Text = "FrmDigCerts";
			this.Load += new System.EventHandler(this.FrmDigCerts_Load);
			this.Controls.SetChildIndex(this.dgCertificates, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			((System.ComponentModel.ISupportInitialize)(this.dgCertificates)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Create the datasource for the datagrid.
		/// </summary>
		private void setDataSource()
		{
			// The table name "Certificates" must equal the MappingName in setGridStyle, or the
			// grid ignores the style and shows every column with default headers.
			m_dtSource = new System.Data.DataTable("Certificates");
			m_dtSource.Columns.Add("IssuedTo",System.Type.GetType("System.String"));
			m_dtSource.Columns.Add("IssuedBy",System.Type.GetType("System.String"));
			m_dtSource.Columns.Add("ExpiresOn",System.Type.GetType("System.DateTime"));
			m_dtSource.Columns.Add("FriendlyName",System.Type.GetType("System.String"));
			// Has no column style, so it is never displayed, and getCertificates always fills it
			// with DBNull.
			m_dtSource.Columns.Add("Store",typeof(System.Object));

			//Assign datasource here
			dgCertificates.DataSource = m_dtSource;
		}

		/// <summary>
		/// Retrievse the certificates and stores them in the DataTable.
		/// </summary>
		private void getCertificates()
		{
			try
			{
				CustomX509CertificatesCollection certs = ZMCryptoAPI.EnumerateCustomCertificates("ROOT");
				// A null or empty result leaves the current rows untouched, and only a non-empty
				// result replaces them.
				if(certs != null && certs.Count>0)
				{
					m_dtSource.Clear();
					m_dtSource.Rows.Clear();
					foreach(CustomX509Certificate cert in certs)
					{
						System.Data.DataRow row = m_dtSource.NewRow();
						row[0] = cert.IssuedTo;
						row[1] = cert.IssuedBy;
						row[2] = cert.ExpiryOn.ToShortDateString();
						row[3] = cert.FriendlyName;
						row[4] = DBNull.Value;
						m_dtSource.Rows.Add(row);
					}
				}
			}
			catch(Exception ex)
			{
				// Rows added before the exception stay in the table.
				GUIContext.AppBugsHandler.Log(ex, false);
			}
		}

		/// <summary>
		/// Defines the style for the datagrid.
		/// </summary>
		private void setGridStyle()
		{
			// Returns early once a style exists, so repeated calls never add a second style for
			// the same table.
			if(dgCertificates.TableStyles.Count>0)
				return;
			DataGridTableStyle style = new DataGridTableStyle();
			style.MappingName = "Certificates";
			style.GridLineStyle = DataGridLineStyle.None;
			style.RowHeadersVisible = false;
			style.BackColor = Color.White;
			style.ReadOnly = true;
			style.HeaderBackColor = Color.LightBlue;

			DataGridTextBoxColumn tc = new DataGridTextBoxColumn();
			tc.MappingName = "IssuedTo";
			tc.HeaderText = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.IssuedTo);
			// With the designed grid width of 616, each column is 616/4 - 5 = 149, so the four
			// columns span 596 and leave 20 pixels spare.
			tc.Width = dgCertificates.Width/4 - 5;
			tc.TextBox.BackColor = Color.White;
			// Together with style.ReadOnly, this keeps the cells from being edited.
			tc.TextBox.Enabled = false;
			tc.NullText = "";
			style.GridColumnStyles.Add(tc);

			tc = new DataGridTextBoxColumn();
			tc.MappingName = "IssuedBy";
			tc.HeaderText = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.IssuedBy);
			tc.Width = dgCertificates.Width/4 - 5;
			tc.TextBox.BackColor = Color.White;
			tc.TextBox.Enabled = false;
			tc.NullText = "";
			style.GridColumnStyles.Add(tc);

			tc = new DataGridTextBoxColumn();
			tc.MappingName = "ExpiresOn";
			tc.HeaderText = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.ExpiresOn);
			tc.Width = dgCertificates.Width/4 - 5;
			tc.TextBox.BackColor = Color.White;
			tc.TextBox.Enabled = false;
			tc.NullText = "";
			style.GridColumnStyles.Add(tc);

			tc = new DataGridTextBoxColumn();
			tc.MappingName = "FriendlyName";
			tc.HeaderText = GUIContext.ActiveLang.getString(GallaRia.DotNet.Safari.Language.Common.FriendlyName);
			tc.Width = dgCertificates.Width/4 - 5;
			tc.TextBox.BackColor = Color.White;
			tc.TextBox.Enabled = false;
			tc.NullText = "";
			style.GridColumnStyles.Add(tc);

			dgCertificates.TableStyles.Add(style);
		}

		private void FrmDigCerts_Load(object sender, System.EventArgs e)
		{
			setGridStyle();
			// Loading waits one 1000 ms tick, so it starts only after Load has returned.
			tmrGetCertificates.Enabled = true;
		}

		private void tmrGetCertificates_Tick(object sender, System.EventArgs e)
		{
			// Disabled first so the table loads once rather than on every tick.
			tmrGetCertificates.Enabled = false;
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			getCertificates();
			// Always reached because getCertificates catches every Exception.
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

	}
}
