/*
 * Shows a dialog that loads saved text-message preferences from AppData into its controls and, on
 * OK, sends validity, class, status request and an optional service-centre number to the "GPRS"
 * device through ISIM, then writes every value back unless a device call fails. Load fills the combos and text boxes. The
 * first activation starts a one-shot timer whose tick restores the default-centre checkbox, and
 * that change can query the device for the centre number. Device calls run between AppConStatus
 * Suspend and Resume, and failures are logged through AppBugsHandler; device setting failures are also shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Language;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// Dialog form built on RoundForm; all behaviour is driven by the event handlers that
	/// InitializeComponent wires to the form, the buttons, the text boxes, the default-centre
	/// checkbox and the timer.
	/// </summary>
	public class FrmSMSSettings : GallaRia.DotNet.Safari.SafariGUILib.RoundForm 
	{
		private System.Windows.Forms.Label lblAddSMSCNo;
		private System.Windows.Forms.CheckBox chkDefSMSC;
		private System.Windows.Forms.Label lblMsgValid;
		private System.Windows.Forms.Label lblMsgClass;
		private System.Windows.Forms.Label lblAddSIMTel;
		private System.Windows.Forms.Label lblSig;
		private System.Windows.Forms.CheckBox chkReqStatus;
		private System.Windows.Forms.TextBox txtSMSCNo;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxMsgValid;
		private GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flexComboBoxMsgClass;
		private System.Windows.Forms.TextBox txtSIMTelNo;
		private System.Windows.Forms.TextBox txtSig;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOk;
		private System.Windows.Forms.Label lblMsg;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		/// <summary>
		/// Service-centre number read from the device. It stays empty until a read succeeds, and a
		/// later check of the default box reuses it instead of querying again.
		/// </summary>
		private string  m_strSMSCNo ;
		/// <summary>
		/// Makes sure the timer starts only on the form's first activation.
		/// </summary>
		private bool m_blnActivated;

		/// <summary>
		/// Created with the components container, so Dispose(true) disposes it together with that
		/// container.
		/// </summary>
		private System.Windows.Forms.Timer tmrGetDetails;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Each item pairs a caption with a value string, and the saved key is matched against that
		/// value to restore the selection.
		/// </summary>
		private void addMsgComboItems()
        {
			// Both keys are read before any items exist, and are only used afterwards to pick the
			// matching item in each combo.
			string l_strValidity, l_strClass;
			l_strValidity = AppData.readKey("KeySMSValidity");
			l_strClass = AppData.readKey("KeySMSClass");
			// These value strings are what OK parses as an unsigned number, sends to the device
			// and saves under KeySMSValidity; changing one changes what is sent and breaks the
			// match with previously saved keys.
			flexComboBoxMsgValid.Items.AddRange(new object[]
													{
														new FlexListItem(GUIContext.ActiveLang.getString(Common.OneHour),"11",null),
														new FlexListItem(GUIContext.ActiveLang.getString(Common.OneDay),"167",null),
														new FlexListItem(GUIContext.ActiveLang.getString(Common.OneWeek),"193",null),
														new FlexListItem(GUIContext.ActiveLang.getString(Common.OneMonth),"196",null),
													});
			GUIFuncLib.findByValueInFlexCombo(flexComboBoxMsgValid, l_strValidity , true ) ;
            // Caption and value are the same digit here, so the combo's Text equals the selected
            // value.
            flexComboBoxMsgClass.Items.AddRange(new object[]
												{
													new FlexListItem("0","0",null),
													new FlexListItem("1","1",null),
													new FlexListItem("2","2",null),
													new FlexListItem("3","3",null),
												});
			GUIFuncLib.findByValueInFlexCombo(flexComboBoxMsgClass, l_strClass , true ) ;
		}

		public FrmSMSSettings()
		{
			// Must run first, because every control field is null until it is created here; the
			// localized texts and skin fonts below then overwrite the designer defaults.
			InitializeComponent();
			Text = GUIContext.ActiveLang .getString ( Common.SMS );
			GUIFuncLib .initDialogImages ( this , false ) ;
			lblMsg.Font = GUIContext .ActiveSkin .FONTS_MESSAGE_2 ;
			lblMsg.ForeColor = GUIContext .ActiveSkin .COLORS_FORE_MESSAGE_TEXT ;
			// Skin fonts replace the fixed designer fonts, so the layout sizes set in
			// InitializeComponent must leave room for them.
			chkReqStatus.Font = chkDefSMSC.Font = GUIContext .ActiveSkin .FONTS_SUB_MESSAGE ;
			lblAddSIMTel .Font = lblAddSMSCNo .Font = lblMsgClass .Font = lblMsgValid .Font = lblSig .Font = GUIContext .ActiveSkin .FONTS_SUB_MESSAGE ;
			txtSig .Font = txtSIMTelNo .Font = txtSMSCNo .Font = GUIContext .ActiveSkin .FONTS_DATA ;
			GUIFuncLib.initImgButton2(imgButtonOk);
			// Keeps the leading ampersand that the designer caption also carries, in front of the
			// localized word.
			imgButtonOk .Caption = "&" + GUIContext .ActiveLang.getString( Common .Ok ) ;
			GUIFuncLib.initImgButton2(imgButtonCancel);
			imgButtonCancel .Caption = "&" + GUIContext .ActiveLang.getString( Common .Cancel ) ;
			// Combos are styled here in the constructor, before Load adds their items.
			GUIFuncLib.initCombo(flexComboBoxMsgClass);
			GUIFuncLib.initCombo(flexComboBoxMsgValid);
			lblMsg.Text = GUIContext .ActiveLang.getString( Common .AmendSMSSettings ) ;
			chkDefSMSC.Text = GUIContext .ActiveLang.getString( Common .UseDef_SMSCNo ) ;
			lblAddSMSCNo .Text = GUIContext .ActiveLang.getString( Common .Add_SMSCNo ) ;
			lblAddSIMTel .Text = GUIContext .ActiveLang.getString( Common .Add_SIMTelNo ) ;
			lblMsgClass .Text = GUIContext .ActiveLang.getString( Common .MsgClass ) ;
			lblMsgValid .Text = GUIContext .ActiveLang.getString( Common .MsgValidOpt ) ;
			chkReqStatus .Text = GUIContext .ActiveLang.getString( Common .ReqStatus ) ;
			lblSig .Text = GUIContext .ActiveLang.getString( Common .Signature ) ;
			m_blnActivated = false ;
			// An empty string is the marker for "not read yet" that chkDefSMSC_CheckedChanged
			// tests before querying the device.
			m_strSMSCNo = "" ;
		}

		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Only the managed container is released here, and only on an explicit dispose; the
			// base class handles the rest.
			if (disposing) 
			{
				if(components != null)
				{
					components.Dispose();					
				}				
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Besides layout, this sets the input limits (25, 15 and 10 characters for the centre
		/// number, telephone and signature boxes) and the 500 ms timer interval used by the
		/// one-shot restore.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblAddSMSCNo = new System.Windows.Forms.Label();
			this.chkDefSMSC = new System.Windows.Forms.CheckBox();
			this.lblMsgValid = new System.Windows.Forms.Label();
			this.lblMsgClass = new System.Windows.Forms.Label();
			this.lblAddSIMTel = new System.Windows.Forms.Label();
			this.lblSig = new System.Windows.Forms.Label();
			this.chkReqStatus = new System.Windows.Forms.CheckBox();
			this.txtSMSCNo = new System.Windows.Forms.TextBox();			
			this.flexComboBoxMsgValid = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.flexComboBoxMsgClass = new GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox();
			this.txtSIMTelNo = new System.Windows.Forms.TextBox();
			this.txtSig = new System.Windows.Forms.TextBox();
			this.imgButtonOk = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblMsg = new System.Windows.Forms.Label();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.tmrGetDetails = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblAddSMSCNo
			// 
			this.lblAddSMSCNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAddSMSCNo.Location = new System.Drawing.Point(24, 97);
			this.lblAddSMSCNo.Name = "lblAddSMSCNo";
			this.lblAddSMSCNo.Size = new System.Drawing.Size(248, 16);
			this.lblAddSMSCNo.TabIndex = 5;
			this.lblAddSMSCNo.Text = "Add SMSC Service Centre Number";
			// 
			// chkDefSMSC
			// 
			this.chkDefSMSC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkDefSMSC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkDefSMSC.Location = new System.Drawing.Point(24, 64);
			this.chkDefSMSC.Name = "chkDefSMSC";
			this.chkDefSMSC.Size = new System.Drawing.Size(152, 24);
			this.chkDefSMSC.TabIndex = 4;
			this.chkDefSMSC.Text = "Use Default SMSC";
			this.chkDefSMSC.CheckedChanged += new System.EventHandler(chkDefSMSC_CheckedChanged);
			// 
			// lblMsgValid
			// 
			this.lblMsgValid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMsgValid.Location = new System.Drawing.Point(24, 129);
			this.lblMsgValid.Name = "lblMsgValid";
			this.lblMsgValid.Size = new System.Drawing.Size(248, 16);
			this.lblMsgValid.TabIndex = 7;
			this.lblMsgValid.Text = "Message Validity Option";
			// 
			// lblMsgClass
			// 
			this.lblMsgClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMsgClass.Location = new System.Drawing.Point(24, 161);
			this.lblMsgClass.Name = "lblMsgClass";
			this.lblMsgClass.Size = new System.Drawing.Size(248, 16);
			this.lblMsgClass.TabIndex = 9;
			this.lblMsgClass.Text = "Message Class";
			// 
			// lblAddSIMTel
			// 
			this.lblAddSIMTel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAddSIMTel.Location = new System.Drawing.Point(24, 193);
			this.lblAddSIMTel.Name = "lblAddSIMTel";
			this.lblAddSIMTel.Size = new System.Drawing.Size(272, 16);
			this.lblAddSIMTel.TabIndex = 11;
			this.lblAddSIMTel.Text = "Add SIM Telephone Number (Optional)";
			// 
			// lblSig
			// 
			this.lblSig.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSig.Location = new System.Drawing.Point(24, 225);
			this.lblSig.Name = "lblSig";
			this.lblSig.Size = new System.Drawing.Size(248, 16);
			this.lblSig.TabIndex = 13;
			this.lblSig.Text = "Signature";
			// 
			// chkReqStatus
			// 
			this.chkReqStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkReqStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkReqStatus.Location = new System.Drawing.Point(24, 256);
			this.chkReqStatus.Name = "chkReqStatus";
			this.chkReqStatus.Size = new System.Drawing.Size(152, 24);
			this.chkReqStatus.TabIndex = 15;
			this.chkReqStatus.Text = "Request a status";
			// 
			// txtSMSCNo
			// 
			this.txtSMSCNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSMSCNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSMSCNo.Location = new System.Drawing.Point(280, 96);
			this.txtSMSCNo.MaxLength = 25;
			this.txtSMSCNo.Name = "txtSMSCNo";
			this.txtSMSCNo.Size = new System.Drawing.Size(200, 22);
			this.txtSMSCNo.TabIndex = 6;
			this.txtSMSCNo.Text = "";
			this.txtSMSCNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// flexComboBoxMsgValid
			// 
			this.flexComboBoxMsgValid.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxMsgValid.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxMsgValid.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxMsgValid.CaptionImage = null;
			this.flexComboBoxMsgValid.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxMsgValid.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxMsgValid.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxMsgValid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxMsgValid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxMsgValid.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxMsgValid.HorizontalItemMargin = 0;
			this.flexComboBoxMsgValid.ImageWidth = 0;
			this.flexComboBoxMsgValid.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxMsgValid.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Shapebased;
			this.flexComboBoxMsgValid.Location = new System.Drawing.Point(280, 128);
			this.flexComboBoxMsgValid.Name = "flexComboBoxMsgValid";
			this.flexComboBoxMsgValid.Size = new System.Drawing.Size(200, 23);
			this.flexComboBoxMsgValid.TabIndex = 8;
			this.flexComboBoxMsgValid.VerticalItemMargin = 0;
			// 
			// flexComboBoxMsgClass
			// 
			this.flexComboBoxMsgClass.BackGroundColorDropDown = System.Drawing.SystemColors.Control;
			this.flexComboBoxMsgClass.BackGroundColorDropDownTwo = System.Drawing.Color.Empty;
			this.flexComboBoxMsgClass.BorderColor = System.Drawing.Color.Black;
			this.flexComboBoxMsgClass.CaptionImage = null;
			this.flexComboBoxMsgClass.DefaultBGColor = System.Drawing.Color.White;
			this.flexComboBoxMsgClass.DefaultSelColor = System.Drawing.Color.Cyan;
			this.flexComboBoxMsgClass.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.flexComboBoxMsgClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.flexComboBoxMsgClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.flexComboBoxMsgClass.ForeSelColor = System.Drawing.Color.Black;
			this.flexComboBoxMsgClass.HorizontalItemMargin = 0;
			this.flexComboBoxMsgClass.ImageWidth = 0;
			this.flexComboBoxMsgClass.IndicatorColor = System.Drawing.Color.Black;
			this.flexComboBoxMsgClass.ItemSelectionMode = GallaRia.DotNet.Safari.SafariGUILib.FlexListBoxSelMode.Shapebased;
			this.flexComboBoxMsgClass.Location = new System.Drawing.Point(280, 160);
			this.flexComboBoxMsgClass.Name = "flexComboBoxMsgClass";
			this.flexComboBoxMsgClass.Size = new System.Drawing.Size(200, 23);
			this.flexComboBoxMsgClass.TabIndex = 10;
			this.flexComboBoxMsgClass.VerticalItemMargin = 0;
			// 
			// txtSIMTelNo
			// 
			this.txtSIMTelNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSIMTelNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSIMTelNo.Location = new System.Drawing.Point(280, 192);
			this.txtSIMTelNo.MaxLength = 15;
			this.txtSIMTelNo.Name = "txtSIMTelNo";
			this.txtSIMTelNo.Size = new System.Drawing.Size(200, 22);
			this.txtSIMTelNo.TabIndex = 12;
			this.txtSIMTelNo.Text = "";
			this.txtSIMTelNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// txtSig
			// 
			this.txtSig.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSig.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSig.Location = new System.Drawing.Point(280, 224);
			this.txtSig.MaxLength = 10;
			this.txtSig.Name = "txtSig";
			this.txtSig.Size = new System.Drawing.Size(200, 22);
			this.txtSig.TabIndex = 14;
			this.txtSig.Text = "";
			this.txtSig.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// imgButtonOk
			// 
			this.imgButtonOk.AutoSize = false;
			this.imgButtonOk.Caption = "&OK";
			this.imgButtonOk.CaptionAtBottom = false;
			this.imgButtonOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOk.ImageOff = null;
			this.imgButtonOk.ImageOn = null;
			this.imgButtonOk.Location = new System.Drawing.Point(272, 296);
			this.imgButtonOk.Name = "imgButtonOk";
			this.imgButtonOk.ShowFocusRect = true;
			this.imgButtonOk.Size = new System.Drawing.Size(96, 24);
			this.imgButtonOk.TabIndex = 16;
			this.imgButtonOk.Click += new System.EventHandler(this.imgButtonOk_Click);
			// 
			// lblMsg
			// 
			this.lblMsg.Location = new System.Drawing.Point(24, 24);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(464, 40);
			this.lblMsg.TabIndex = 3;
			this.lblMsg.Text = "Please amend appropriate item and press OK";
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(376, 296);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(104, 24);
			this.imgButtonCancel.TabIndex = 17;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// tmrGetDetails
			// 
			this.tmrGetDetails.Interval = 500;
			this.tmrGetDetails.Tick += new System.EventHandler(this.tmrGetDetails_Tick);
			// 
			// FrmSMSSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(496, 336);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.imgButtonOk);
			this.Controls.Add(this.txtSig);
			this.Controls.Add(this.txtSIMTelNo);
			this.Controls.Add(this.flexComboBoxMsgClass);
			this.Controls.Add(this.flexComboBoxMsgValid);
			this.Controls.Add(this.txtSMSCNo);
			this.Controls.Add(this.chkReqStatus);
			this.Controls.Add(this.lblSig);
			this.Controls.Add(this.lblAddSIMTel);
			this.Controls.Add(this.lblMsgClass);
			this.Controls.Add(this.lblMsgValid);
			this.Controls.Add(this.chkDefSMSC);
			this.Controls.Add(this.lblAddSMSCNo);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmSMSSettings";
			this.Text = "FrmSMSSettings";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSMSSettings_Closing);
			this.Load += new System.EventHandler(this.FrmSMSSettings_Load);
			this.Activated += new System.EventHandler(this.FrmSMSSettings_Activated);
			this.Controls.SetChildIndex(this.lblAddSMSCNo, 0);
			this.Controls.SetChildIndex(this.chkDefSMSC, 0);
			this.Controls.SetChildIndex(this.lblMsgValid, 0);
			this.Controls.SetChildIndex(this.lblMsgClass, 0);
			this.Controls.SetChildIndex(this.lblAddSIMTel, 0);
			this.Controls.SetChildIndex(this.lblSig, 0);
			this.Controls.SetChildIndex(this.chkReqStatus, 0);
			this.Controls.SetChildIndex(this.txtSMSCNo, 0);
			this.Controls.SetChildIndex(this.flexComboBoxMsgValid, 0);
			this.Controls.SetChildIndex(this.flexComboBoxMsgClass, 0);
			this.Controls.SetChildIndex(this.txtSIMTelNo, 0);
			this.Controls.SetChildIndex(this.txtSig, 0);
			this.Controls.SetChildIndex(this.imgButtonOk, 0);
			this.Controls.SetChildIndex(this.lblMsg, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The default-centre flag is deliberately not restored here; the timer started in
		/// Activated does it after the form is shown, so the device query it can trigger does not
		/// delay the dialog's appearance.
		/// </summary>
		private void FrmSMSSettings_Load(object sender, System.EventArgs e)
		{
			addMsgComboItems();
			txtSig.Text = AppData.readKey("KeySIMSignature");
			txtSIMTelNo.Text = AppData.readKey("KeySMSTelephone");
			// The flag is saved as bool.ToString(), giving "True" or "False", which bool.Parse
			// reads back; any other stored text throws.
			chkReqStatus.Checked = bool .Parse (  AppData.readKey("FlagReqSMSStatus") );
		}

		private void FrmSMSSettings_Activated(object sender, System.EventArgs e)
		{
			// Activated fires every time the form regains focus, so without this flag each return
			// to the dialog would restart the timer and query the device again.
			if(! m_blnActivated )
			{
				// The tick handler disables the timer on its first run, so the checkbox restore
				// happens once, 500 ms after the form is first shown.
				tmrGetDetails .Enabled = true ;
				m_blnActivated = true ;
				Cursor  = Cursors.Default;
			}
		}

		/// <summary>
		/// Does nothing and leaves e.Cancel unset, so closing is never blocked.
		/// </summary>
		private void FrmSMSSettings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Closes without writing any key, so edits made in the controls are discarded.
			Close();
		}

		private void imgButtonOk_Click(object sender, System.EventArgs e)
		{
			uint l_intValidity  = 0 ;
			int l_intRes = 0 ;
			FlexListItem l_fliSelItem ;
			GallaRia .DotNet.Safari.Management .Device  l_devData ;
			// Starts at -1 so that a missing class selection is stored as "-1".
			int intClass = - 1 ;

			// With no device wrapper, nothing is sent or saved and the dialog simply closes.
			l_devData = GUIFuncLib.getDevWrapper("GPRS");
			if ( l_devData != null )
			{
				Cursor = Cursors.WaitCursor;
				try
				{
					if( flexComboBoxMsgClass.SelectedItem != null )
					{
						// The cast holds because addMsgComboItems adds only FlexListItem objects
						// to this combo.
						l_fliSelItem = (FlexListItem) flexComboBoxMsgClass.SelectedItem;
						// Stays -1 when no class is chosen; that value is stored and matches no
						// class item on the next load.
						intClass = int.Parse( l_fliSelItem.ItemValue .ToString() );
					}
					else
						intClass = -1 ;
					if( flexComboBoxMsgValid.SelectedItem != null )
					{
						l_fliSelItem = (FlexListItem) flexComboBoxMsgValid.SelectedItem;
						// The device block runs only when a validity item is selected; the other
						// keys are still saved afterwards.
						l_intValidity = uint .Parse ( l_fliSelItem.ItemValue );

						try
						{
							// Suspend is paired with the Resume in the finally block below.
							GUIContext.AppConStatus.Suspend();
							
							// The class is the value parsed from the selected item above.
							if ( chkReqStatus .Checked  )
								l_intRes = ((ISIM) l_devData ) .SetSMSValidity ( l_intValidity , true , intClass );
							else
								l_intRes = ((ISIM) l_devData ).SetSMSValidity ( l_intValidity , false , intClass );
							
							// A nonzero result throws, and the catch below logs and shows it. The
							// centre number is then not sent, the remaining keys are not saved and
							// the dialog stays open.
							if ( l_intRes == 0 )
							{
								// The validity is saved as soon as the device accepts it, so it
								// stays saved even if the centre-number call that follows fails.
								AppData.writeKey("KeySMSValidity" , l_intValidity .ToString() );
								AppData.saveDataFile();
							}
							else
								throw new ApplicationException ( GUIContext.ActiveLang.getString(Common.SMS_Validity_Error )+ l_intRes .ToString () ) ; 

							// The number is sent only when the default box is unchecked and the
							// text is non-empty after trimming.
							if(   chkDefSMSC .Checked == false && txtSMSCNo.Text.Trim().Length > 0 ) 
							{
								try
								{
									// Sends the trimmed text, so leading and trailing spaces typed
									// by the user never reach the device.
									l_intRes = ((ISIM) l_devData ).SetServiceCentreNumber( txtSMSCNo.Text.Trim() ) ;
									if ( l_intRes != 0 )
										throw new ApplicationException  ( GUIContext.ActiveLang.getString(Common.SMS_Setting_Error ) + l_intRes  .ToString  () ) ; 
								}
								catch(Exception) 
								{
									// Rethrows unchanged to the catch below, which logs the error,
									// shows its message and returns before the remaining keys are
									// written.
									throw;
								}
							}
						}
						catch ( Exception l_err )
						{
							GUIContext.AppBugsHandler.Log(l_err, false);
							// Restores the cursor before the message box so the wait cursor is not
							// shown while the user reads the error.
							Cursor = Cursors.Default;
							DisplayMessage.Show( l_err.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						finally
						{
							// Resume runs on every path, including after a logged failure.
							GUIContext.AppConStatus.Resume();
						}
					}
					
					// These keys are written only when the device calls succeeded or were not made.
					AppData.writeKey( "KeySMSClass" ,  intClass.ToString () ) ;
					// The signature is saved trimmed, while the telephone number on the next line
					// is saved exactly as typed.
					AppData.writeKey( "KeySIMSignature" ,  txtSig.Text.Trim ()) ;
					// Saved as "True" or "False", the form that tmrGetDetails_Tick later parses
					// with bool.Parse.
					AppData.writeKey( "FlagUseDefaultSMSC" , chkDefSMSC.Checked.ToString() ) ;
					AppData.writeKey( "KeySMSTelephone" , txtSIMTelNo.Text   );
					AppData.writeKey( "FlagReqSMSStatus", chkReqStatus .Checked .ToString ()   );
					// A second save after the one that follows a successful validity call,
					// persisting the remaining keys.
					AppData.saveDataFile();


					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SMS_Save), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch(Exception l_err)
				{
					// Catches failures from the outer steps, such as parsing, logs them and falls
					// through to Close.
					GUIContext.AppBugsHandler.Log(l_err, false);
				}
			}
			// Reached after a successful save, after a failure caught by the outer catch, and when
			// no GPRS device wrapper exists; only a failed device call returns earlier.
			Close();
		}

		void OnTextKeyDown(object sender , System.Windows.Forms.KeyEventArgs e)
		{
			// Enter moves focus to the next control, the same as Tab.
			if ( e.KeyCode ==  Keys.Enter )
				SendKeys .Send ("{TAB}");
		}

		/// <summary>
		/// When checked, fills the box with the device's centre number, read once and then cached.
		/// When unchecked, clears the box. A failed read or a missing device also leaves the box
		/// empty.
		/// </summary>
		private void chkDefSMSC_CheckedChanged(object sender, System.EventArgs e)
		{
			string l_strSMSCNo = "" ;
			int l_intRes = 0 ;
			GallaRia .DotNet.Safari.Management .Device l_devData ;
			if ( chkDefSMSC.Checked  )
			{
				// Each time the box is checked, the device wrapper is looked up again; if none
				// exists, the box is filled with an empty string.
				l_devData = GUIFuncLib.getDevWrapper("GPRS") ;
				if ( l_devData != null )
				{
					try
					{
						Cursor  = Cursors.WaitCursor;
						// If the device returned an empty number, the cache stays empty and the
						// next check queries the device again.
						if ( m_strSMSCNo == "" )
						{
							GUIContext.AppConStatus.Suspend();
							l_intRes = ((ISIM) l_devData ).GetServiceCentreNumber( ref l_strSMSCNo );
							if ( l_intRes != 0 )
								throw new ApplicationException( GUIContext.ActiveLang.getString(Common.SMS_Getting_Error) + l_intRes .ToString () );

							//save value
							m_strSMSCNo = l_strSMSCNo ;
						}
						else
							l_strSMSCNo = m_strSMSCNo ;
					}
					catch ( Exception l_err )
					{
						GUIContext.AppBugsHandler.Log(l_err, false);
						l_strSMSCNo = "" ;
					}
					finally
					{
						GUIContext.AppConStatus.Resume();
						Cursor  = Cursors.Default ;
					}
				}
				// Once the box is checked, OK does not send this text, so the number shown here is
				// for display only.
				txtSMSCNo .Text = l_strSMSCNo ;
			}
			else
				txtSMSCNo .Text =  "" ;
		}

		private void tmrGetDetails_Tick(object sender, System.EventArgs e)
		{
			// Disabled before anything else, so the timer stays stopped even if the parse below
			// throws.
			tmrGetDetails .Enabled = false ;
			Cursor = Cursors.WaitCursor ;
			// Setting Checked to true raises CheckedChanged, which queries the device. A saved
			// "False" leaves the box unchecked, so the event does not fire.
			chkDefSMSC.Checked = bool .Parse (AppData.readKey("FlagUseDefaultSMSC") );
			Cursor = Cursors.Default ;
		}
	}
}
