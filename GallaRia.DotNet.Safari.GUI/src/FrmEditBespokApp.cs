/*
 * Builds one editable row per custom program slot, lets the user browse for an executable, and
 * writes the rows back to BespokeApps.xml in the startup folder. On Load, loadApps reads the
 * stored entries, pads them to the KeyMaxBespokeApps count and calls addAppControls for each one.
 * addAppControls adds exactly four controls per row to pnlInner: the shortcut checkbox, the name
 * box, the location box and the browse button. saveApps depends on that order. It reads the
 * controls back in steps of four. The OK handler saves, rebuilds the main form's shortcut bar and
 * closes.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using GallaRia.DotNet.Safari.SafariGUILib;
	using System.IO;
	using System.Drawing.Drawing2D;
	using GallaRia.DotNet.Safari.Language;


	/// <summary>
	/// Summary description for FrmEditBespokApp.
	/// </summary>
	public class FrmEditBespokApp : RoundForm
	{				
		//member fields
        private Panel pnlOuter;
		private Panel pnlInner;
		private ImgButton imgButtonOk;		
		private Label lblAdd;
		private Label lblAppName;
		private Label lblLocation;
		private OpenFileDialog openFileDialogApp;
		/// <summary>
		/// Set by the constructor after InitializeComponent. It is read only from Load onward, so
		/// it is already set when the rows are built.
		/// </summary>
		private bool m_blnIsAdmin;
		private Label lblMsg;
		
		private void loadApps()
		{
			BespokeApps oBspApps= BespokeApps.loadBespokeConfig(Path.Combine(Application.StartupPath, "BespokeApps.xml"));
			int i;
			
			int cnt = int.Parse(AppData.readKey("KeyMaxBespokeApps"));
			// Padding guarantees at least cnt rows, which saveApps needs because it indexes
			// exactly cnt*4 controls. Stored entries beyond cnt still get rows but are never
			// saved.
			while(oBspApps.Count < cnt)
			{
				oBspApps.Add(new BespokeAppConfig(m_blnIsAdmin));
			}
			for(i = 0;i < oBspApps.Count;i++)
			{
				//Bespoke application which is mandatory that cannot be edited:
				//When the app is blank (ie not used) then make it mandatory 
				//so that it cannot be edited.
				if(m_blnIsAdmin==true)
				{
					// For an admin, empty slots become mandatory. That value is kept in the
					// checkbox Tag and saved for any slot the admin then fills in.
					if(oBspApps[i].strAppName == "" && oBspApps[i].strLocation == "")
						oBspApps[i].blnIsMandatory = true;
				}
				
				addAppControls(i,oBspApps[i].blnShortCut,oBspApps[i].strAppName,oBspApps[i].strLocation,oBspApps[i].blnIsMandatory);	
  			}
		}
		private void saveApps()
		{
			try
			{
				int i,j;			
				int cnt = int.Parse(AppData.readKey("KeyMaxBespokeApps"));
				// Each row contributes four controls, so with cnt = 5 the loop visits indexes 0,
				// 4, 8, 12 and 16.
				j = cnt * 4;
				//Iterate through all bespoke app entry panels and save each valid entry.
				
				int added=0;
				System.Windows.Forms.CheckBox chkBox;System.Windows.Forms.TextBox txtAppId;System.Windows.Forms.TextBox txtAppLocation;
				BespokeApps oBspApps= new BespokeApps();
				for(i = 0;i < j;i = i + 4)
				{
					chkBox = (System.Windows.Forms.CheckBox)pnlInner.Controls[i];
					txtAppId= (System.Windows.Forms.TextBox)pnlInner.Controls[i + 1];
					txtAppLocation= (System.Windows.Forms.TextBox)pnlInner.Controls[i + 2];					
					// A row is kept only when both name and location are non-empty. Half-filled
					// rows are dropped without warning.
					if(txtAppLocation.Text.Length > 0 && txtAppId.Text.Length > 0)
					{
						//add and leave the mandatory entries
						if(m_blnIsAdmin==true)
						{
							// For admins, addAppControls always sets Tag to the row's mandatory
							// flag, so the parse sees a boolean.
							oBspApps.Add(new BespokeAppConfig(txtAppId.Text,txtAppLocation.Text,chkBox.Checked,bool.Parse(chkBox.Tag.ToString())));
						}
						else
						{
							//to make sure its not admin assigned controls mandatory attributre
							oBspApps.Add(new BespokeAppConfig(txtAppId.Text,txtAppLocation.Text,chkBox.Checked,!chkBox.Enabled));
						}
						added++;
					}
				}
				// Refills the list to cnt with blank entries. For example, cnt = 5 with two valid
				// rows saves two entries and three blanks.
				while(added < cnt)
				{
					oBspApps.Add(new BespokeAppConfig());
					added++;
				}
				BespokeApps.saveBespokeConfig(Path.Combine(Application.StartupPath, "BespokeApps.xml"),oBspApps);
				oBspApps.Clear();
				oBspApps = null;
			}
			catch(Exception ex)
			{
				// The exception is logged and rethrown, so the OK handler keeps the form open.
				GUIContext.AppBugsHandler.Log(ex,false);
				throw;
			}
		}
		private void addAppControls(int intIndex,bool blnShortCut,string strId,string strLocation,bool blnIsMandatory)
		{
			CheckBox chkBox = new CheckBox();
			chkBox.Name = "chkShortCut" + intIndex;
			chkBox.Text = "";			
			chkBox.Width = lblAdd.Width / 2;
			chkBox.FlatStyle = FlatStyle.Flat;
			chkBox.Font = pnlInner.Font;
			chkBox.Checked = blnShortCut;
			pnlInner.Controls.Add(chkBox);
			// pnlInner.Top is 0 from the designer, so row n starts at n times the checkbox height.
			chkBox.Top = pnlInner.Top + intIndex * chkBox.Height;
			chkBox.Left = lblAdd.Left / 2;
			

			//Bespoke application which is mandatory that cannot be edited:
			//admin should be able to uncheck
			if(m_blnIsAdmin==false)
			{
				if(blnIsMandatory == true)
				{
					chkBox.Enabled = false;
					chkBox.Tag = true;
				}
			}
			else
			{
				chkBox.Tag = blnIsMandatory;
			}

			TextBox txtAppName = new TextBox();
			txtAppName.Name = "txtAppName" + intIndex;
			txtAppName.Text = strId;
			txtAppName.Width = lblAppName.Width;
			txtAppName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtAppName.Font = GUIContext.ActiveSkin.FONTS_DATA;
			txtAppName.MaxLength = 20;
            
            
			pnlInner.Controls.Add(txtAppName);
			txtAppName.Top = chkBox.Top;
			// Header labels sit on the form, while this box sits inside pnlInner. pnlOuter starts
			// at the same x as lblAdd, so subtracting lblAdd.Left lines the column up under its
			// header.
			txtAppName.Left = lblAppName.Left - lblAdd.Left;

			//Bespoke application which is mandatory that cannot be edited:
			if(m_blnIsAdmin==false)
			{
				if(blnIsMandatory == true)
					txtAppName.ReadOnly = true;
			}

			TextBox txtLoc = new TextBox();
			txtLoc.Name = "txtLocation" + intIndex;
			// Collapses doubled backslashes in the stored path into single ones for display.
			txtLoc.Text = strLocation.Replace(@"\\",@"\");
			txtLoc.Width = lblLocation.Width;
			txtLoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			txtLoc.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			pnlInner.Controls.Add(txtLoc);
			txtLoc.Top = chkBox.Top;
			txtLoc.Left = lblLocation.Left - lblAdd.Left;
			//Bespoke application which is mandatory that cannot be edited:
			if(m_blnIsAdmin==false)
			{
				if(blnIsMandatory == true)
					txtLoc.ReadOnly = true;
			}

			ImgButton imgButton = new ImgButton(GUIContext.ActiveLang.getString(Common.Browse),null,null);
			imgButton.Name = "imgButtonBrowse" + intIndex;
			GUIFuncLib.initImgButton2(imgButton);
			imgButton.Height = txtAppName.Height;
			imgButton.Width = 80;
			imgButton.ShowFocusRect = true;
			pnlInner.Controls.Add(imgButton);
			imgButton.Top = chkBox.Top;
			// The click handler uses this reference to find which location box to fill.
			imgButton.Tag = txtLoc;
			imgButton.Left = txtLoc.Left + txtLoc.Width + 20;
			imgButton.Click += new EventHandler(imgButtonBrowse_Click);
			//Bespoke application which is mandatory that cannot be edited:
			if(m_blnIsAdmin==false)
			{
				if(blnIsMandatory == true)
					imgButton.Enabled = false;
			}
			//increase size of panel	as required
			if(pnlInner.Height <= chkBox.Top + chkBox.Height)			
				pnlInner.Height +=  chkBox.Height;

		}
		
		private System.ComponentModel.Container components = null;

		public FrmEditBespokApp(bool blnIsAdmin)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			lblMsg.Font = GUIContext.ActiveSkin.FONTS_MESSAGE_2;
			lblMsg.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_MESSAGE_TEXT;
			lblMsg.Text = GUIContext.ActiveLang.getString(Common.Bespoke_Applications_Message);

			lblAdd.Text = GUIContext.ActiveLang.getString(Common.AddToShortcutBar);
			lblAppName.Text = GUIContext.ActiveLang.getString(Common.ApplicationName);
			lblLocation.Text = GUIContext.ActiveLang.getString(Common.Location);
			
			lblAdd.Font = lblAppName.Font = lblLocation.Font = GUIContext.ActiveSkin.FONTS_SUBTOOLBAR;
			pnlInner.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;			

			
			//Text
			Text = GUIContext.ActiveLang.getString(Common.Edit_Bespoke_Applications); 
			GUIFuncLib.initDialogImages(this,false);
			GUIFuncLib.initImgButton2(imgButtonOk);
			imgButtonOk.Caption = "&" + GUIContext.ActiveLang.getString(Common.Ok); 
			m_blnIsAdmin=blnIsAdmin;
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
			this.pnlOuter = new System.Windows.Forms.Panel();
			this.pnlInner = new System.Windows.Forms.Panel();
			this.lblAdd = new System.Windows.Forms.Label();
			this.lblAppName = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.openFileDialogApp = new System.Windows.Forms.OpenFileDialog();
			this.lblMsg = new System.Windows.Forms.Label();
			this.pnlOuter.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlOuter
			// 
			this.pnlOuter.AutoScroll = true;
			this.pnlOuter.Controls.Add(this.pnlInner);
			this.pnlOuter.Location = new System.Drawing.Point(16, 104);
			this.pnlOuter.Name = "pnlOuter";
			this.pnlOuter.Size = new System.Drawing.Size(552, 200);
			this.pnlOuter.TabIndex = 7;
			// 
			// pnlInner
			// 
			this.pnlInner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pnlInner.Location = new System.Drawing.Point(0, 0);
			this.pnlInner.Name = "pnlInner";
			this.pnlInner.Size = new System.Drawing.Size(528, 24);
			this.pnlInner.TabIndex = 0;
			// 
			// lblAdd
			// 
			this.lblAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAdd.Location = new System.Drawing.Point(16, 72);
			this.lblAdd.Name = "lblAdd";
			this.lblAdd.Size = new System.Drawing.Size(104, 32);
			this.lblAdd.TabIndex = 4;
			this.lblAdd.Text = "Add to Shortcut Bar";
			this.lblAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblAppName
			// 
			this.lblAppName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAppName.Location = new System.Drawing.Point(112, 80);
			this.lblAppName.Name = "lblAppName";
			this.lblAppName.Size = new System.Drawing.Size(136, 16);
			this.lblAppName.TabIndex = 5;
			this.lblAppName.Text = "Application Name";
			this.lblAppName.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// lblLocation
			// 
			this.lblLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLocation.Location = new System.Drawing.Point(256, 80);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(184, 16);
			this.lblLocation.TabIndex = 6;
			this.lblLocation.Text = "Location";
			this.lblLocation.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(448, 326);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = false;
			this.imgButtonOk.Size = new System.Drawing.Size(96, 20);
			this.imgButtonOk.TabIndex = 8;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// openFileDialogApp
			// 
			this.openFileDialogApp.AddExtension = false;
			this.openFileDialogApp.DefaultExt = "exe";
			this.openFileDialogApp.Filter = "Executable Files|*.exe";
			this.openFileDialogApp.Title = "Select Application";
			// 
			// lblMsg
			// 
			this.lblMsg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMsg.Location = new System.Drawing.Point(20, 40);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(524, 24);
			this.lblMsg.TabIndex = 3;
			this.lblMsg.Text = "Edit Bespoke Applications, enter its name and location";
			// 
			// FrmEditBespokApp
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(584, 360);
			this.Controls.Add(this.lblAdd);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.lblLocation);
			this.Controls.Add(this.lblAppName);
			this.Controls.Add(this.pnlOuter);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmEditBespokApp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmEditBespokApp";
			this.Load += new System.EventHandler(this.FrmEditBespokApp_Load);
			this.Controls.SetChildIndex(this.pnlOuter, 0);
			this.Controls.SetChildIndex(this.lblAppName, 0);
			this.Controls.SetChildIndex(this.lblLocation, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.lblMsg, 0);
			this.Controls.SetChildIndex(this.lblAdd, 0);
			this.pnlOuter.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FrmEditBespokApp_Load(object sender, System.EventArgs e)
		{
			loadApps();
		}

		private void imgButtonBrowse_Click(object sender, System.EventArgs e)
		{		
			//check if browse pressed
			ImgButton imgButton = (ImgButton)sender;
			DialogResult result = openFileDialogApp.ShowDialog(this);
			if(result == DialogResult.OK)
			{
				// A cancelled dialog or an empty file name leaves the existing location unchanged.
				if(openFileDialogApp.FileName.Length > 0)
				{					
					TextBox txtBox = (TextBox) imgButton.Tag;
					txtBox.Text = openFileDialogApp.FileName;
				}				
			}				
		}		

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				saveApps();
			}
			catch(Exception ex)
			{
				DisplayMessage.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
            // The bar is rebuilt after saving so that it reflects the new entries.
            GUIContext.SafariMainForm.createShortCutBar();
			Close();			
		}
	}//end of class
	

}//end of namespace
