namespace GallaRia.DotNet.Safari.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using GallaRia.DotNet.Safari.SafariGUILib;
	using GallaRia.DotNet.Safari.Language;
	using System.Data;


	/// <summary>
	/// Summary description for FrmWiFiSearchRes.
	/// </summary>
	public class FrmWiFiSearchRes : MDIClientForm
	{
		private FlexPanel flexPanelContainer;
		private System.Windows.Forms.Label lblSearchResults;
		private System.Windows.Forms.Label lblPrintResults;
		private System.Windows.Forms.Label lblNewSearch;
		private System.Windows.Forms.DataGrid dgResults;
		private System.Windows.Forms.Label lblCopyright;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string m_strZipCode;
		private string m_strLocation;
		private string m_strCity;
		private string m_strCountry;
		private string m_strProvider;
		private string m_strPrevCon;
		private string m_strLocType;
		private System.Windows.Forms.PrintDialog pdlgResults;
		private System.Windows.Forms.Timer tmrResults;
		private DGPrinter m_objDGPrint;
		private System.Drawing.Printing.PrintDocument m_objPDoc;
		private System.Data.DataView m_objDV;
		private int m_intColWidth;
		private string m_strLastMode;

		public FrmWiFiSearchRes()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			#region <<============CUSTOM CODE==============>>
			flexPanelContainer.BackgroundImage = Image.FromFile (System.IO.Path.Combine (System.IO.Path.Combine (Application.StartupPath, System.Configuration.ConfigurationSettings.AppSettings ["FolderWLanLocator"]), "WiFiResBG.gif"));

			this.lblCopyright.Text = GUIContext.ActiveLang.getString (Common.Copyright);
			this.Text = this.lblSearchResults.Text = GUIContext.ActiveLang.getString (Common.SearchResults);
			this.lblPrintResults.Text = GUIContext.ActiveLang.getString (Common.PrintResults);
			this.lblNewSearch.Text = GUIContext.ActiveLang.getString (Common.NewSearch);
			m_strZipCode = m_strLocation = m_strCity = m_strCountry = m_strProvider = m_strPrevCon = m_strLocType = "";
			#endregion <<============================================>>
		}
		
		public void setSearchParams( string strCountry, string strCity, 
			string strZipCode, string strLocation,  string strProvider, 
			string strPrevCon, string strLocType)
		{
			m_strZipCode = strZipCode;
			m_strLocation = strLocation;
			m_strCountry = strCountry;
			m_strCity = strCity;
			m_strCountry = strCountry;
			m_strProvider = strProvider;
			m_strPrevCon = strPrevCon;
			m_strLocType = strLocType;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(flexPanelContainer != null && flexPanelContainer.BackgroundImage != null)
				{
					Image imgBackground = flexPanelContainer.BackgroundImage;
					flexPanelContainer.BackgroundImage = null;
					imgBackground.Dispose();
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
			this.components = new System.ComponentModel.Container();
			this.flexPanelContainer = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.lblCopyright = new System.Windows.Forms.Label();
			this.dgResults = new System.Windows.Forms.DataGrid();
			this.lblNewSearch = new System.Windows.Forms.Label();
			this.lblPrintResults = new System.Windows.Forms.Label();
			this.lblSearchResults = new System.Windows.Forms.Label();
			this.tmrResults = new System.Windows.Forms.Timer(this.components);
			this.pdlgResults = new System.Windows.Forms.PrintDialog();
			this.flexPanelContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgResults)).BeginInit();
			this.SuspendLayout();
			// 
			// flexPanelContainer
			// 
			this.flexPanelContainer.BorderColor = System.Drawing.SystemColors.Control;
			this.flexPanelContainer.Controls.Add(this.lblCopyright);
			this.flexPanelContainer.Controls.Add(this.dgResults);
			this.flexPanelContainer.Controls.Add(this.lblNewSearch);
			this.flexPanelContainer.Controls.Add(this.lblPrintResults);
			this.flexPanelContainer.Controls.Add(this.lblSearchResults);
			this.flexPanelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.flexPanelContainer.DrawImage = null;
			this.flexPanelContainer.Location = new System.Drawing.Point(0, 0);
			this.flexPanelContainer.Name = "flexPanelContainer";
			this.flexPanelContainer.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rectangle;
			this.flexPanelContainer.Size = new System.Drawing.Size(778, 419);
			this.flexPanelContainer.TabIndex = 0;
			// 
			// lblCopyright
			// 
			this.lblCopyright.BackColor = System.Drawing.Color.Transparent;
			this.lblCopyright.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCopyright.ForeColor = System.Drawing.Color.White;
			this.lblCopyright.Location = new System.Drawing.Point(496, 376);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(272, 31);
			this.lblCopyright.TabIndex = 18;
			this.lblCopyright.Text = "Copyright 2002-2004 Wi-Fi Alliance. All rights reserved. ";
			// 
			// dgResults
			// 
			this.dgResults.AlternatingBackColor = System.Drawing.Color.Lavender;
			this.dgResults.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dgResults.BackgroundColor = System.Drawing.Color.LightGray;
			this.dgResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dgResults.CaptionBackColor = System.Drawing.Color.LightSteelBlue;
			this.dgResults.CaptionForeColor = System.Drawing.Color.MidnightBlue;
			this.dgResults.DataMember = "";
			this.dgResults.FlatMode = true;
			this.dgResults.Font = new System.Drawing.Font("Tahoma", 8F);
			this.dgResults.ForeColor = System.Drawing.Color.MidnightBlue;
			this.dgResults.GridLineColor = System.Drawing.Color.Gainsboro;
			this.dgResults.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgResults.HeaderBackColor = System.Drawing.Color.MidnightBlue;
			this.dgResults.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.dgResults.HeaderForeColor = System.Drawing.Color.WhiteSmoke;
			this.dgResults.LinkColor = System.Drawing.Color.Teal;
			this.dgResults.Location = new System.Drawing.Point(88, 56);
			this.dgResults.Name = "dgResults";
			this.dgResults.ParentRowsBackColor = System.Drawing.Color.Gainsboro;
			this.dgResults.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
			this.dgResults.SelectionBackColor = System.Drawing.Color.CadetBlue;
			this.dgResults.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
			this.dgResults.Size = new System.Drawing.Size(680, 312);
			this.dgResults.TabIndex = 3;
			// 
			// lblNewSearch
			// 
			this.lblNewSearch.BackColor = System.Drawing.Color.Transparent;
			this.lblNewSearch.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNewSearch.ForeColor = System.Drawing.Color.White;
			this.lblNewSearch.Location = new System.Drawing.Point(296, 384);
			this.lblNewSearch.Name = "lblNewSearch";
			this.lblNewSearch.Size = new System.Drawing.Size(184, 23);
			this.lblNewSearch.TabIndex = 2;
			this.lblNewSearch.Text = "New Search";
			this.lblNewSearch.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblNewSearch.Click += new System.EventHandler(this.lblNewSearch_Click);
			this.lblNewSearch.MouseEnter += new EventHandler (this.OnLabelMouseEnter);
			this.lblNewSearch.MouseLeave +=new EventHandler (this.OnLabelMouseLeave);
			// 
			// lblPrintResults
			// 
			this.lblPrintResults.BackColor = System.Drawing.Color.Transparent;
			this.lblPrintResults.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPrintResults.ForeColor = System.Drawing.Color.White;
			this.lblPrintResults.Location = new System.Drawing.Point(96, 384);
			this.lblPrintResults.Name = "lblPrintResults";
			this.lblPrintResults.Size = new System.Drawing.Size(184, 23);
			this.lblPrintResults.TabIndex = 1;
			this.lblPrintResults.Text = "Print Results";
			this.lblPrintResults.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPrintResults.Click += new System.EventHandler(this.lblPrintResults_Click);
			this.lblPrintResults.MouseEnter += new EventHandler (this.OnLabelMouseEnter);
			this.lblPrintResults.MouseLeave +=new EventHandler (this.OnLabelMouseLeave);
			// 
			// lblSearchResults
			// 
			this.lblSearchResults.BackColor = System.Drawing.Color.Transparent;
			this.lblSearchResults.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSearchResults.ForeColor = System.Drawing.Color.White;
			this.lblSearchResults.Location = new System.Drawing.Point(96, 11);
			this.lblSearchResults.Name = "lblSearchResults";
			this.lblSearchResults.Size = new System.Drawing.Size(304, 23);
			this.lblSearchResults.TabIndex = 0;
			this.lblSearchResults.Text = "Search Results";
			this.lblSearchResults.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tmrResults
			// 
			this.tmrResults.Interval = 1000;
			this.tmrResults.Tick += new System.EventHandler(this.tmrResults_Tick);
			// 
			// FrmWiFiSearchRes
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(778, 419);
			this.Controls.Add(this.flexPanelContainer);
			this.Name = "FrmWiFiSearchRes";
			this.Text = "FrmWiFiSearchRes";
			this.Load += new System.EventHandler(this.FrmWiFiSearchRes_Load);
			this.flexPanelContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgResults)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private static string escapeFilterValue( string strValue )
		{
			if ( strValue == null )
				return string.Empty;
			return strValue.Replace("'", "''");
		}

		private static string escapeLikeValue( string strValue )
		{
			if ( strValue == null )
				return string.Empty;
			System.Text.StringBuilder strbValue = new System.Text.StringBuilder();
			foreach ( char chValue in strValue )
			{
				if ( chValue == '*' || chValue == '%' || chValue == '[' || chValue == ']' )
					strbValue.Append('[').Append(chValue).Append(']');
				else if ( chValue == '\'' )
					strbValue.Append("''");
				else
					strbValue.Append(chValue);
			}
			return strbValue.ToString();
		}

		private void fetchResults()
		{
			DataView objDV = null;
			System.Text.StringBuilder strbFilter = new System.Text.StringBuilder();

			try
			{
				if ( m_strZipCode != "~" )
				{
					m_strLastMode = "G";
					if ( m_strZipCode != string.Empty && m_strZipCode != "~")
						strbFilter.Append( " strPostalCode like '" + escapeLikeValue(m_strZipCode) + "%'");
			
					if ( m_strLocType != string.Empty && m_strLocType != "~")
					{
						if ( strbFilter.Length > 0 )
							strbFilter.Append(" and ");
						strbFilter.Append( "LocType = '" + escapeFilterValue(m_strLocType) + "'");
					}

					if ( m_strProvider != string.Empty && m_strProvider != "~")
					{
						if ( strbFilter.Length > 0 )
							strbFilter.Append(" and ");
						strbFilter.Append("strProvider = '" + escapeFilterValue(m_strProvider) + "'");
					}

					if ( m_strCity != string.Empty && m_strCity != "~")
					{
						if ( strbFilter.Length > 0 )
							strbFilter.Append(" and ");
						strbFilter.Append("strCity = '" + escapeFilterValue(m_strCity) + "'");
					}

					if (m_strCountry != string.Empty && m_strCountry != "~" )
					{
						if ( strbFilter.Length > 0 )
							strbFilter.Append(" and ");
						strbFilter.Append("strCountry = '" + escapeFilterValue(m_strCountry) + "'");
					}

					objDV = new DataView(GUIContext.WiFiDB, strbFilter.ToString(), 
						"strLocation", DataViewRowState.CurrentRows);
				}
				else if ( m_strProvider != "~" )
				{
					m_strLastMode = "P";
					if ( m_strPrevCon != string.Empty )
					{
					}
					else
					{
						if ( m_strCountry != string.Empty && m_strCountry != "~" )
						{
							if ( strbFilter.Length > 0 )
								strbFilter.Append(" and ");
							strbFilter.Append("strCountry = '" + escapeFilterValue(m_strCountry) + "'");
						}
						if ( m_strProvider != string.Empty && m_strProvider != "~" )
						{
							if ( strbFilter.Length > 0 )
								strbFilter.Append(" and ");
							strbFilter.Append("strProvider = '" + escapeFilterValue(m_strProvider) + "'");
						}

						if ( m_strLocType != string.Empty && m_strLocType != "~" )
						{
							if ( strbFilter.Length > 0 )
								strbFilter.Append(" and ");
							strbFilter.Append("LocType = '" + escapeFilterValue(m_strLocType) + "'");
						}

					}
					objDV = new DataView(GUIContext.WiFiDB, strbFilter.ToString(), 
						"strLocation", DataViewRowState.CurrentRows);
				}

				objDV.AllowNew = false;
				objDV.AllowEdit = false;
				objDV.AllowDelete = false;
				m_objDV = objDV;
				dgResults.CaptionText = GUIContext.ActiveLang.getString (Common.FoundNLocs).Replace ("~N~", objDV.Count.ToString());
				Application.DoEvents();
				setGridStyle(objDV);
				dgResults.DataSource = objDV;
				m_intColWidth = 0;
				AutoSizeTable();
				if( dgResults.TableStyles[0].GridColumnStyles[dgResults.TableStyles[0].GridColumnStyles.Count-1].Width < dgResults.ClientSize.Width - SystemInformation.VerticalScrollBarWidth-m_intColWidth )
					dgResults.TableStyles[0].GridColumnStyles[dgResults.TableStyles[0].GridColumnStyles.Count-1].Width = dgResults.ClientSize.Width - SystemInformation.VerticalScrollBarWidth-m_intColWidth;
				dgResults.Refresh();
			}
			catch ( Exception oEx )
			{
				GUIContext.AppBugsHandler.Log (oEx, false);
			}
		}

		private void setGridStyle( DataView objDV)
		{
			if ( dgResults.TableStyles.Count > 0 )
				dgResults.TableStyles.Clear();

			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = objDV.Table.TableName;

			DataGridLinkColumn datLink= new DataGridLinkColumn( 1 );
			datLink.MappingName = "strLocation";
			datLink.HeaderText = GUIContext.ActiveLang.getString (Common.CompanyDet);
			datLink.Width = 200;
			ts.GridColumnStyles.Add (datLink);
			datLink.LinkClicked += new LinkLabelLinkClickedEventHandler(OnLinkClicked);

			DataGridTextBoxColumn tb = new DataGridTextBoxColumn();
			tb.MappingName = "strCity";
			tb.HeaderText = GUIContext.ActiveLang.getString (Common.Location);
			
			tb.Width = 200;
			ts.GridColumnStyles.Add (tb);

			tb = new DataGridTextBoxColumn();
			tb.MappingName = "strState";
			tb.HeaderText = GUIContext.ActiveLang.getString (Common.State);
			tb.Width = 200;
			ts.GridColumnStyles.Add (tb);

			tb = new DataGridTextBoxColumn();
			tb.MappingName = "strAddress1";
			tb.HeaderText = GUIContext.ActiveLang.getString (Common.StreetAddr);
			tb.Width = 200;
			ts.GridColumnStyles.Add (tb);

			ts.BackColor = Color.White;
			ts.LinkColor = Color.Green;
			ts.AlternatingBackColor = Color.FromArgb(230, 230, 230);
			ts.HeaderBackColor = Color.DarkBlue;
			ts.HeaderForeColor = Color.White;
			ts.GridLineColor = Color.LightBlue;
			dgResults.TableStyles.Add(ts);
		}

		public void AutoSizeTable()
		{
			int i,len;
			len = dgResults.TableStyles[0].GridColumnStyles.Count;
			for(i = 0 ;i < len; i++ )
				AutoSizeCol(i, len);
		}
 
		public void AutoSizeCol(int col, int intTotCols)
		{
			float widthStr = 0, widthHeader = 0;
			int rows = ((DataView)dgResults.DataSource).Count;
			Graphics g = Graphics.FromHwnd(dgResults.Handle);
			StringFormat nativeFormat = null;
			SizeF sizeF;
			try
			{
				nativeFormat =  new StringFormat(StringFormat.GenericTypographic);
				for( int i = 0; i < rows ; i++ ){
					sizeF = g.MeasureString(dgResults[i,col].ToString(), dgResults.Font,500, nativeFormat);
					if( sizeF.Width > widthStr ) widthStr = sizeF.Width;
				}
				widthHeader = g.MeasureString(dgResults.TableStyles[0].GridColumnStyles[col].HeaderText,
					dgResults.Font, 500, nativeFormat).Width;
			}
			finally
			{
				if ( nativeFormat != null )
					nativeFormat.Dispose();
				g.Dispose();
			}
			if(widthStr< (widthHeader+25)) widthStr = widthHeader + 25 ;
			dgResults.TableStyles[0].GridColumnStyles[col].Width = (int)widthStr;
			if( col < intTotCols - 1 )
				m_intColWidth += (int)widthStr;
		}

		private void OnLinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				DataRowView DataRowView1 = (DataRowView) ((GridLinkData) e.Link.LinkData).Value;

				FrmWiFiLoc objLocDetails = new FrmWiFiLoc(DataRowView1.Row ["strProvider"].ToString(),
					DataRowView1.Row["strLocation"].ToString(),
					DataRowView1.Row["LocType"].ToString(),
					DataRowView1.Row["strAddress1"].ToString(),
					DataRowView1.Row["strAddress2"].ToString(),
					DataRowView1.Row["strCity"].ToString(),
					DataRowView1.Row["strState"].ToString(),
					DataRowView1.Row["strPostalCode"].ToString(),
					DataRowView1.Row["strCountryName"].ToString(),
					DataRowView1.Row["strEmail"].ToString(),
					DataRowView1.Row["strPhone"].ToString(),
					DataRowView1.Row["strCoverage"].ToString());

				objLocDetails.ShowDialog(GUIContext.SafariMainForm);
			}
			catch ( Exception oEx )
			{
				GUIContext.AppBugsHandler.Log(oEx, false);
			}

		}

		private void lblPrintResults_Click(object sender, System.EventArgs e)
		{
			try
			{
				if ( m_objPDoc == null )
				{
					m_objPDoc = new System.Drawing.Printing.PrintDocument ();
					m_objPDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler (OnPrintPage);
					pdlgResults.Document = m_objPDoc;
				}
				if ( m_objDGPrint == null )
					m_objDGPrint = new DGPrinter (dgResults, m_objPDoc, m_objDV.Table);

				m_objDGPrint.PageNumber  = 1;
				m_objDGPrint.RowCount = 0;
				if ( pdlgResults.ShowDialog () == DialogResult.OK )
					m_objPDoc.Print ();

			}
			catch ( Exception oEx )
			{
				DisplayMessage.Show (GUIContext.ActiveLang.getString (Common.ErrorInPrinting), this.Text);
				GUIContext.AppBugsHandler.Log (oEx, false);
			}
		}

		private void OnPrintPage (object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			Graphics g = e.Graphics; 

			if ( m_objDGPrint.DrawDataGrid (g) )
			{
				e.HasMorePages = true;
				m_objDGPrint.PageNumber++;
			}

		}

		private void OnLabelMouseLeave (object sender, EventArgs e)
		{
			this.Cursor = Cursors.Default;
		}

		private void OnLabelMouseEnter (object sender, EventArgs e)
		{
			this.Cursor = Cursors.Hand;
		}

		private void lblNewSearch_Click(object sender, System.EventArgs e)
		{
			GUIContext.SafariMainForm.showWiFiSearch (m_strLastMode);
		}

		

		private void tmrResults_Tick(object sender, System.EventArgs e)
		{
			try
			{
				tmrResults.Enabled  = false;
				this.dgResults.CaptionText = GUIContext.ActiveLang.getString (Common.Please_Wait) + "...";
				Application.DoEvents ();
				GUIContext.OpenWiFiDB ();
				fetchResults();
			}
			catch ( Exception oEx )
			{
				GUIContext.AppBugsHandler.Log (oEx, false);
			}
			finally 
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void FrmWiFiSearchRes_Load(object sender, System.EventArgs e)
		{
			GUIContext.IsWiFiSearchOn = false;
			// Mono's DataGrid needs a bound list when it loses the focus, even before the results come.
			dgResults.DataSource = new DataTable();
			tmrResults.Enabled = true;
			this.Cursor = Cursors.WaitCursor;
		}
	}
}
