/*
 * Presents a dialog offering a phone book import from the SIM card or from the mail client's
 * contacts, each opening a modal FrmImportStatus window. The constructor builds the controls, then
 * InitControls localizes captions, applies skin images and fonts, and decides which rows are
 * enabled or visible from device state, the mail client check and the product edition. Each click
 * handler calls a Start method that writes the import type and a zero CompareMessage into static
 * fields on GUIImportExport before opening the status window. That shared static state is the only
 * thing in this class that tells the status window which source to import.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	//Custom References
	using GallaRia.DotNet.Safari.Modules;
	using GallaRia.DotNet.Safari.Management;
	using GallaRia.DotNet.Safari.SafariGUILib;
	using GallaRia.DotNet.Safari.Language;

	/// <summary>
	/// Summary description for frmPhoneBookUpdate.
	/// </summary>
	public class frmPhoneBookUpdate : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButton1;
		private System.Windows.Forms.Label lblLNUpdate;
		private System.Windows.Forms.Label lblSimUpdate;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonSimUpdate;
		private System.Windows.Forms.Label lblOutlookUpdate;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexButton flexButtonOutlookUpdate;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmPhoneBookUpdate()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it overwrites the designer captions and
			// fonts, and it reads control fields that would still be null before then.
			InitControls();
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

		#region Private Methods

		private void InitControls()
		{
			GUIFuncLib.initDialogImages(this,false);
			this.Text = GUIContext.ActiveLang.getString(Common.PhoneBookUpdate_Title);

			this.imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.SendSMS_Close);
			GUIFuncLib.initImgButton2(this.imgButtonCancel);

			this.lblOutlookUpdate.Text = GUIContext.ActiveLang.getString(Common.PhoneBookUpdate_Out_Update);
			this.lblSimUpdate.Text     = GUIContext.ActiveLang.getString(Common.PhoneBookUpdate_SIM_Update);
			this.lblLNUpdate.Text      = GUIContext.ActiveLang.getString(Common.PhoneBookUpdate_LNUpdate);
			
			this.lblOutlookUpdate.Font = this.lblSimUpdate.Font = this.lblLNUpdate.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			this.flexButtonOutlookUpdate.CaptionImage = GUIContext.ActiveSkin.IMAGES_OUTLOOK_UPDATES;
			this.flexButtonSimUpdate.CaptionImage     = GUIContext.ActiveSkin.IMAGES_SIM_UPDATES;
			this.flexButton1.CaptionImage             = GUIContext.ActiveSkin.IMAGES_LOTUS_UPDATES;

			
			Device phDevObj;
			ImportExportWizard objIE = new ImportExportWizard() ;
			// A null result means no device wrapper was found for "GPRS", which drops to the final
			// else and disables the SIM row.
			phDevObj = GUIFuncLib.getDevWrapper("GPRS");
			if (phDevObj!=null)
			{
				// With a "GPRS" bearer the SIM row also needs IsNetworkConnected to be false. For
				// example, an initialized device with a READY SIM and a connected GPRS bearer
				// gives false, while the same device with another bearer gives true.
				if (GUIContext.AppConManager.ActiveDevice!=null)
				{
					if (GUIContext.AppConManager.ActiveDevice.Bearer=="GPRS")
						this.lblSimUpdate.Enabled=this.flexButtonSimUpdate.Enabled = ((ISIM)phDevObj).DeviceFullyInitialized&&(((ISIM)phDevObj).GetSIMStatus()==SIMStatus.SIM_OK) && GUIContext.AppConManager.IsNetworkConnected==false;
					else
                        this.lblSimUpdate.Enabled=this.flexButtonSimUpdate.Enabled = ((ISIM)phDevObj).DeviceFullyInitialized&&(((ISIM)phDevObj).GetSIMStatus()==SIMStatus.SIM_OK);
				}
				else
					this.lblSimUpdate.Enabled=this.flexButtonSimUpdate.Enabled = ((ISIM)phDevObj).DeviceFullyInitialized&&(((ISIM)phDevObj).GetSIMStatus()==SIMStatus.SIM_OK);
			}
			else
				this.lblSimUpdate.Enabled=this.flexButtonSimUpdate.Enabled =false;


			// The wizard object is created only for this check, and the cast throws if it does not
			// implement IOutlook.
			if (((IOutlook)objIE).IsOutlookExists()) 
			{
				this.flexButtonOutlookUpdate.Enabled=true;
				this.lblOutlookUpdate.Enabled=true;
			}
			else
			{
				this.flexButtonOutlookUpdate.Enabled=false;
				this.lblOutlookUpdate.Enabled=false;
				// Only this label is greyed explicitly; the SIM label relies on Enabled alone.
				this.lblOutlookUpdate.ForeColor=Color.DimGray;
			}
			objIE=null;

			// The lblLNUpdate and flexButton1 row is always hidden, whatever the skin or edition.
			this.lblLNUpdate.Visible=false;
			this.flexButton1.Visible=false;
			// This hides the mail client row after its Enabled state was set above, so that state
			// no longer matters for this edition and card.
			if((GUIContext.ZafariEdition == ZMEdition.OEM) && (GUIContext.ZafariOEMCard == OEMCard.LightSpeed))
			{
				this.lblOutlookUpdate.Visible = false;
				this.flexButtonOutlookUpdate.Visible = false;
			}
		}

		private void StartOutlookUpdate()
		{
			// Differs from StartSIMUpdate only in the ImportType value.
			GUIImportExport.ImportType=ImportExportContactCategory.FROMOUTLOOK;
			GUIImportExport.CompareMessage=0;
			FrmImportStatus FrmImport = new FrmImportStatus();
			
			GUIFuncLib.initDialogImages(FrmImport,true);
			FrmImport.Font = GUIContext.ActiveSkin.FONTS_DEFAULT;

			FrmImport.Font = new Font("Verdana",8) ;

			// ShowDialog blocks until the status window closes, and this dialog stays open behind
			// it.
			Font importFont = FrmImport.Font;
			FrmImport.ShowDialog();
			FrmImport.Dispose();
			importFont.Dispose();
		}

		private void StartSIMUpdate()
		{
			GUIImportExport.ImportType=ImportExportContactCategory.FROMSIM;
			GUIImportExport.CompareMessage=0;
			FrmImportStatus FrmImport = new FrmImportStatus();
			
			GUIFuncLib.initDialogImages(FrmImport,true);
			FrmImport.Font = GUIContext.ActiveSkin.FONTS_DEFAULT;

			FrmImport.Font = new Font("Verdana",8) ;

			Font importFont = FrmImport.Font;
			FrmImport.ShowDialog();
			FrmImport.Dispose();
			importFont.Dispose();
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmPhoneBookUpdate));
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.flexButton1 = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.lblLNUpdate = new System.Windows.Forms.Label();
			this.lblSimUpdate = new System.Windows.Forms.Label();
			this.flexButtonSimUpdate = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.lblOutlookUpdate = new System.Windows.Forms.Label();
			this.flexButtonOutlookUpdate = new GallaRia.DotNet.Safari.SafariGUILib.FlexButton();
			this.SuspendLayout();
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.ButtonStyle = GallaRia.DotNet.Safari.SafariGUILib.ButtonStyleOptions.Normal;
			this.imgButtonCancel.Caption = "Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.ColorText = System.Drawing.Color.Empty;
			this.imgButtonCancel.CompactStyle = false;
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(202, 175);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = false;
			this.imgButtonCancel.Size = new System.Drawing.Size(92, 25);
			this.imgButtonCancel.TabIndex = 12;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// flexButton1
			// 
			this.flexButton1.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButton1.Caption = "";
			this.flexButton1.CaptionImage = ((System.Drawing.Image)(resources.GetObject("flexButton1.CaptionImage")));
			this.flexButton1.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.Top;
			this.flexButton1.Enabled = false;
			this.flexButton1.Location = new System.Drawing.Point(32, 120);
			this.flexButton1.Margin = 4;
			this.flexButton1.Name = "flexButton1";
			this.flexButton1.Size = new System.Drawing.Size(32, 32);
			this.flexButton1.TabIndex = 18;
			// 
			// lblLNUpdate
			// 
			this.lblLNUpdate.BackColor = System.Drawing.Color.Transparent;
			this.lblLNUpdate.Location = new System.Drawing.Point(59, 128);
			this.lblLNUpdate.Name = "lblLNUpdate";
			this.lblLNUpdate.Size = new System.Drawing.Size(193, 18);
			this.lblLNUpdate.TabIndex = 17;
			this.lblLNUpdate.Text = "Lotus Notes Updates";
			// 
			// lblSimUpdate
			// 
			this.lblSimUpdate.BackColor = System.Drawing.Color.Transparent;
			this.lblSimUpdate.Location = new System.Drawing.Point(59, 90);
			this.lblSimUpdate.Name = "lblSimUpdate";
			this.lblSimUpdate.Size = new System.Drawing.Size(193, 18);
			this.lblSimUpdate.TabIndex = 16;
			this.lblSimUpdate.Text = "SIM Updates";
			// 
			// flexButtonSimUpdate
			// 
			this.flexButtonSimUpdate.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonSimUpdate.Caption = "";
			this.flexButtonSimUpdate.CaptionImage = ((System.Drawing.Image)(resources.GetObject("flexButtonSimUpdate.CaptionImage")));
			this.flexButtonSimUpdate.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.Top;
			this.flexButtonSimUpdate.Location = new System.Drawing.Point(32, 80);
			this.flexButtonSimUpdate.Margin = 4;
			this.flexButtonSimUpdate.Name = "flexButtonSimUpdate";
			this.flexButtonSimUpdate.Size = new System.Drawing.Size(32, 32);
			this.flexButtonSimUpdate.TabIndex = 15;
			this.flexButtonSimUpdate.Click += new System.EventHandler(this.flexButtonSimUpdate_Click);
			// 
			// lblOutlookUpdate
			// 
			this.lblOutlookUpdate.BackColor = System.Drawing.Color.Transparent;
			this.lblOutlookUpdate.Location = new System.Drawing.Point(59, 48);
			this.lblOutlookUpdate.Name = "lblOutlookUpdate";
			this.lblOutlookUpdate.Size = new System.Drawing.Size(193, 18);
			this.lblOutlookUpdate.TabIndex = 14;
			this.lblOutlookUpdate.Text = "Outlook Updates";
			// 
			// flexButtonOutlookUpdate
			// 
			this.flexButtonOutlookUpdate.ActiveBorderColor = System.Drawing.Color.Black;
			this.flexButtonOutlookUpdate.Caption = "";
			this.flexButtonOutlookUpdate.CaptionImage = ((System.Drawing.Image)(resources.GetObject("flexButtonOutlookUpdate.CaptionImage")));
			this.flexButtonOutlookUpdate.Direction = GallaRia.DotNet.Safari.SafariGUILib.CaptionDirection.Top;
			this.flexButtonOutlookUpdate.Location = new System.Drawing.Point(32, 40);
			this.flexButtonOutlookUpdate.Margin = 4;
			this.flexButtonOutlookUpdate.Name = "flexButtonOutlookUpdate";
			this.flexButtonOutlookUpdate.Size = new System.Drawing.Size(32, 32);
			this.flexButtonOutlookUpdate.TabIndex = 13;
			this.flexButtonOutlookUpdate.Click += new System.EventHandler(this.flexButtonOutlookUpdate_Click);
			this.flexButtonOutlookUpdate.Paint += new System.Windows.Forms.PaintEventHandler(this.flexButtonOutlookUpdate_Paint);
			// 
			// frmPhoneBookUpdate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(332, 214);
			this.Controls.Add(this.flexButton1);
			this.Controls.Add(this.lblLNUpdate);
			this.Controls.Add(this.lblSimUpdate);
			this.Controls.Add(this.flexButtonSimUpdate);
			this.Controls.Add(this.lblOutlookUpdate);
			this.Controls.Add(this.flexButtonOutlookUpdate);
			this.Controls.Add(this.imgButtonCancel);
			this.DockPadding.Top = 24;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "frmPhoneBookUpdate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmPhoneBookUpdate";
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.flexButtonOutlookUpdate, 0);
			this.Controls.SetChildIndex(this.lblOutlookUpdate, 0);
			this.Controls.SetChildIndex(this.flexButtonSimUpdate, 0);
			this.Controls.SetChildIndex(this.lblSimUpdate, 0);
			this.Controls.SetChildIndex(this.lblLNUpdate, 0);
			this.Controls.SetChildIndex(this.flexButton1, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Events

		/// <summary>
		/// Neither Start method rechecks availability, so the Enabled gating in InitControls is the
		/// only guard before an import.
		/// </summary>
		private void flexButtonOutlookUpdate_Click(object sender, System.EventArgs e)
		{
			this.StartOutlookUpdate();
		}
		private void flexButtonSimUpdate_Click(object sender, System.EventArgs e)
		{
			this.StartSIMUpdate();
		}
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		
		private void flexButtonOutlookUpdate_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		#endregion
	}
}
