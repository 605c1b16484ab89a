/*
 * Collects a message text and a semicolon-separated list of phone numbers, turns them into
 * ShortMessage records and hands them to an SMSManager that stores them in the outbox or drafts
 * folder. Recipients are typed (digits, '+', ';') or added by Enter or double-click on contact
 * nodes in the tree. The constructor chooses the text length per part from the selected GPRS
 * device and the edition, with room kept for the signature. Send and Save set the target folder
 * and intType, then run StartProcess through an asynchronous delegate whose callback closes the
 * form. The constructor suspends GUIContext.AppConStatus asynchronously and the Closed handler
 * resumes it, so the two pair over the dialog's lifetime.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;

//library references
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;
using GallaRia.DotNet.Safari.Management;

namespace GallaRia.DotNet.Safari.GUI
{
	/// <summary>
	/// This Class Provides Functionalities for user to enter all SMS related information (SMS Message and Recipient)
	/// required for sending an SMS.
	/// </summary>
	public class FrmSendSMS : RoundForm
	{
		#region EVENTS & DELEGATES
	
		/// <summary>
		/// This delegate represents method for sending and message
		/// </summary>
		private delegate void SendSMS();
        private delegate void ThreadSuspend();

		#endregion

		#region ACCESSORS

		/// <summary>
		/// When false, GetSIMSignature and ReturnSMObject leave the signature out; the length
		/// reserved for it in the constructor is not given back.
		/// </summary>
		public bool Message_With_Signature 
		{
			get{ return m_Signature_Message;}
			set{ m_Signature_Message=value;}
		}


		#endregion

		#region CONTROLS

		public TextBox txtMessage;
		private Label lblMessage;
		private ImgButton imgButtonNew;
		private ImgButton imgButtonSave;
		private Label lblPhoneNo;
		public TextBox txtPhoneNo;
		private ImgButton imgButtonSend;
		private FlexPanel PanelContactTree;
		private TreeView tvwContacts;
		private Label lblContactsTitle;
		private Label lblLeft;
		private Label lblStatus;
        private Button button1;
		private bool m_Signature_Message = true;

		#endregion

		#region PRIVATE VARIABLES

		private Container components = null;
		/// <summary>
		/// Upper bound on the message text, used both as the text box MaxLength and as the base of
		/// the remaining-characters counter.
		/// </summary>
		private const int MSGLENGTH=750;
		private int intNoofChar = MSGLENGTH;
		/// <summary>
		/// Separator used both when appending numbers and when splitting the recipient list in
		/// ReturnSMObject.
		/// </summary>
		private const string strPhoneSeparator = ";";	
		private ToolTip tpContact;
		/// <summary>
		/// Resolved once at construction from the startup folder and the FolderMessages app
		/// setting; a missing setting makes construction throw, because ToString is called on the
		/// null lookup result.
		/// </summary>
		private string MessageFolderPath = Application.StartupPath+ "\\" +
			ConfigurationSettings.AppSettings["FolderMessages"].ToString() + "\\";
		/// <summary>
		/// 0 sends to the outbox and 1 saves to drafts; the button handlers set it before the
		/// worker starts, and StartProcess reads it.
		/// </summary>
		private int intType = 0;
		/// <summary>
		/// Created fresh for each Send or Save with its folder already set; StartProcess drops it
		/// after a non-concatenated save.
		/// </summary>
		private SMSManager objSMSManager = null;
		private ImgButton imgButtonClose;
        /// <summary>
        /// Characters of text per split part; the constructor replaces it with the device-specific
        /// length minus the signature length, and the part counter and ReturnSMObject read it.
        /// </summary>
        private float PERSMSLENGTH = 147;
		private float PERPDUSMSLENGTH=57;
		public CheckBox chkConcMsg;
		string strSMSMSGEND="contd..";
		/// <summary>
		/// Length of the signature prefix as measured at construction; it is subtracted from the
		/// per-part length so that each split part has room for the signature.
		/// </summary>
		int intSIMSignatureLength=0;
		string strSIMSignatureData="";
		private int intOldContactIndex = -1;
        
		#endregion

		#region CONSTRUCTOR 
        
		public FrmSendSMS()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
			// Must run before the length setup below, because it sets the visibility and checked
			// state of chkConcMsg, which later steps read.
			InitControls();
			//Populating the contacts Tree
			GUIImportExport.LoadContactsTree(tvwContacts);
			// Starts AppConStatus.Suspend on a pool thread without waiting for it;
			// FrmSendSMS_Closed resumes it.
			SuspendThread();
			tpContact =new ToolTip();
			m_Signature_Message=true;
			// m_Signature_Message is true at this point, so this always measures the configured
			// signature; for example, a setting of X gives "From: (X) ", 10 characters.
			string strSignature=GetSIMSignature();
			intSIMSignatureLength=strSignature.Length;
			PERSMSLENGTH=getPerSMSLength();
			// Example: the default device length of 147 and a 10-character signature leave 137
			// characters of text per part, while the PDU branch gives 57 - 10 = 47.
			if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed)||(GUIFuncLib.IsPDUApplicable()))
				PERSMSLENGTH=PERPDUSMSLENGTH-intSIMSignatureLength;
			else
				PERSMSLENGTH=PERSMSLENGTH-intSIMSignatureLength;
		}

		#endregion

		#region CLEANUP CODE

		/// <summary>
		/// Clean up any resources being used
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region "Windows Form Designer generated code"

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer
		/// might need to override this method.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.lblMessage = new System.Windows.Forms.Label();
			this.imgButtonNew = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonSave = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.lblPhoneNo = new System.Windows.Forms.Label();
			this.txtPhoneNo = new System.Windows.Forms.TextBox();
			this.imgButtonSend = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.PanelContactTree = new GallaRia.DotNet.Safari.SafariGUILib.FlexPanel();
			this.lblContactsTitle = new System.Windows.Forms.Label();
			this.tvwContacts = new System.Windows.Forms.TreeView();
			this.lblLeft = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
			this.imgButtonClose = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.chkConcMsg = new System.Windows.Forms.CheckBox();
			this.PanelContactTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtMessage
			// 
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtMessage.Location = new System.Drawing.Point(9, 56);
			this.txtMessage.MaxLength = MSGLENGTH;
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(249, 119);
			this.txtMessage.TabIndex = 5;
			this.txtMessage.Text = "";
			this.txtMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateMessage);
			this.txtMessage.TextChanged += new System.EventHandler(this.txtMessage_TextChanged);
			// 
			// lblMessage
			// 
			this.lblMessage.BackColor = System.Drawing.Color.Transparent;
			this.lblMessage.Location = new System.Drawing.Point(9, 36);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(79, 18);
			this.lblMessage.TabIndex = 3;
			this.lblMessage.Text = "Message";
			// 
			// imgButtonNew
			// 
			this.imgButtonNew.AutoSize = false;
			this.imgButtonNew.Caption = "";
			this.imgButtonNew.CaptionAtBottom = false;
			this.imgButtonNew.ImageOff = null;
			this.imgButtonNew.ImageOn = null;
			this.imgButtonNew.Location = new System.Drawing.Point(9, 182);
			this.imgButtonNew.Name = "imgButtonNew";
			this.imgButtonNew.ShowFocusRect = false;
			this.imgButtonNew.Size = new System.Drawing.Size(60, 22);
			this.imgButtonNew.TabIndex = 6;
			this.imgButtonNew.Click += new System.EventHandler(this.imgButtonNew_Click);
			// 
			// imgButtonSave
			// 
			this.imgButtonSave.AutoSize = false;
			this.imgButtonSave.Caption = "";
			this.imgButtonSave.CaptionAtBottom = false;
			this.imgButtonSave.Enabled = false;
			this.imgButtonSave.ImageOff = null;
			this.imgButtonSave.ImageOn = null;
			this.imgButtonSave.Location = new System.Drawing.Point(182, 182);
			this.imgButtonSave.Name = "imgButtonSave";
			this.imgButtonSave.ShowFocusRect = false;
			this.imgButtonSave.Size = new System.Drawing.Size(76, 22);
			this.imgButtonSave.TabIndex = 7;
			this.imgButtonSave.Click += new System.EventHandler(this.imgButtonSave_Click);
			// 
			// lblPhoneNo
			// 
			this.lblPhoneNo.BackColor = System.Drawing.Color.Transparent;
			this.lblPhoneNo.Location = new System.Drawing.Point(9, 232);
			this.lblPhoneNo.Name = "lblPhoneNo";
			this.lblPhoneNo.Size = new System.Drawing.Size(224, 18);
			this.lblPhoneNo.TabIndex = 8;
			this.lblPhoneNo.Text = "Send message to";
			// 
			// txtPhoneNo
			// 
			this.txtPhoneNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPhoneNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPhoneNo.Location = new System.Drawing.Point(9, 248);
			this.txtPhoneNo.MaxLength = 0;
			this.txtPhoneNo.Name = "txtPhoneNo";
			this.txtPhoneNo.Size = new System.Drawing.Size(249, 22);
			this.txtPhoneNo.TabIndex = 9;
			this.txtPhoneNo.Text = "";
			this.txtPhoneNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidatePhoneNumbers);
			this.txtPhoneNo.TextChanged += new System.EventHandler(this.txtPhoneNo_TextChanged);
			// 
			// imgButtonSend
			// 
			this.imgButtonSend.AutoSize = false;
			this.imgButtonSend.Caption = "";
			this.imgButtonSend.CaptionAtBottom = false;
			this.imgButtonSend.Enabled = false;
			this.imgButtonSend.ImageOff = null;
			this.imgButtonSend.ImageOn = null;
			this.imgButtonSend.Location = new System.Drawing.Point(182, 280);
			this.imgButtonSend.Name = "imgButtonSend";
			this.imgButtonSend.ShowFocusRect = false;
			this.imgButtonSend.Size = new System.Drawing.Size(76, 22);
			this.imgButtonSend.TabIndex = 11;
			this.imgButtonSend.Click += new System.EventHandler(this.imgButtonSend_Click);
			// 
			// PanelContactTree
			// 
			this.PanelContactTree.BackColor = System.Drawing.Color.White;
			this.PanelContactTree.BorderColor = System.Drawing.SystemColors.Control;
			this.PanelContactTree.Controls.Add(this.lblContactsTitle);
			this.PanelContactTree.Controls.Add(this.tvwContacts);
			this.PanelContactTree.DrawImage = null;
			this.PanelContactTree.Location = new System.Drawing.Point(276, 36);
			this.PanelContactTree.Name = "PanelContactTree";
			this.PanelContactTree.PanelShape = GallaRia.DotNet.Safari.SafariGUILib.FlexPanelShape.Rectangle;
			this.PanelContactTree.Size = new System.Drawing.Size(265, 235);
			this.PanelContactTree.TabIndex = 21;
			// 
			// lblContactsTitle
			// 
			this.lblContactsTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(174)), ((System.Byte)(206)));
			this.lblContactsTitle.Location = new System.Drawing.Point(1, 1);
			this.lblContactsTitle.Name = "lblContactsTitle";
			this.lblContactsTitle.Size = new System.Drawing.Size(262, 19);
			this.lblContactsTitle.TabIndex = 0;
			this.lblContactsTitle.Text = "Message";
			this.lblContactsTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tvwContacts
			// 
			this.tvwContacts.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tvwContacts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tvwContacts.ImageIndex = -1;
			this.tvwContacts.Location = new System.Drawing.Point(4, 26);
			this.tvwContacts.Name = "tvwContacts";
			this.tvwContacts.SelectedImageIndex = -1;
			this.tvwContacts.Size = new System.Drawing.Size(256, 201);
			this.tvwContacts.TabIndex = 1;
			this.tvwContacts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tvwContacts_KeyPress);
			this.tvwContacts.DoubleClick += new System.EventHandler(this.tvwContacts_DoubleClick);
			this.tvwContacts.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwContacts_AfterSelect);
			this.tvwContacts.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvwContacts_MouseMove);
			// 
			// lblLeft
			// 
			this.lblLeft.BackColor = System.Drawing.Color.Transparent;
			this.lblLeft.Location = new System.Drawing.Point(79, 36);
			this.lblLeft.Name = "lblLeft";
			this.lblLeft.Size = new System.Drawing.Size(179, 18);
			this.lblLeft.TabIndex = 4;
			this.lblLeft.Text = "Message";
			this.lblLeft.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblStatus
			// 
			this.lblStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblStatus.Location = new System.Drawing.Point(11, 280);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(128, 18);
			this.lblStatus.TabIndex = 10;
			this.lblStatus.Text = "Wait...........";
			this.lblStatus.Visible = false;
			// 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(127, 255);
            this.button1.Name = "button1";
            this.button1.TabIndex = 12;
            this.button1.Text = "button1";
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
			// imgButtonClose
			// 
			this.imgButtonClose.AutoSize = false;
			this.imgButtonClose.Caption = "";
			this.imgButtonClose.CaptionAtBottom = false;
			this.imgButtonClose.ImageOff = null;
			this.imgButtonClose.ImageOn = null;
			this.imgButtonClose.Location = new System.Drawing.Point(451, 280);
			this.imgButtonClose.Name = "imgButtonClose";
			this.imgButtonClose.ShowFocusRect = false;
			this.imgButtonClose.Size = new System.Drawing.Size(76, 22);
			this.imgButtonClose.TabIndex = 22;
			this.imgButtonClose.Click += new System.EventHandler(this.imgButtonClose_Click);
			// 
			// chkConcMsg
			// 
			this.chkConcMsg.Checked = true;
			this.chkConcMsg.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkConcMsg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkConcMsg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkConcMsg.Location = new System.Drawing.Point(10, 209);
			this.chkConcMsg.Name = "chkConcMsg";
			this.chkConcMsg.Size = new System.Drawing.Size(249, 19);
			this.chkConcMsg.TabIndex = 23;
			this.chkConcMsg.Text = "Concatanate Message";
			this.chkConcMsg.Click += new System.EventHandler(this.chkConcMsg_Click);
			// 
			// FrmSendSMS
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(566, 363);
			this.Controls.Add(this.chkConcMsg);
			this.Controls.Add(this.imgButtonClose);
            this.Controls.Add(this.button1);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblLeft);
			this.Controls.Add(this.PanelContactTree);
			this.Controls.Add(this.imgButtonSend);
			this.Controls.Add(this.txtPhoneNo);
			this.Controls.Add(this.lblPhoneNo);
			this.Controls.Add(this.imgButtonSave);
			this.Controls.Add(this.imgButtonNew);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.txtMessage);
			this.DockPadding.Top = 24;
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmSendSMS";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmSendSMS";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSendSMS_Closing);
			this.Closed += new System.EventHandler(this.FrmSendSMS_Closed);
			this.Activated += new System.EventHandler(this.FrmSendSMS_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmSendSMS_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmSendSMS_KeyDown);
			this.Controls.SetChildIndex(this.txtMessage, 0);
			this.Controls.SetChildIndex(this.lblMessage, 0);
			this.Controls.SetChildIndex(this.imgButtonNew, 0);
			this.Controls.SetChildIndex(this.imgButtonSave, 0);
			this.Controls.SetChildIndex(this.lblPhoneNo, 0);
			this.Controls.SetChildIndex(this.txtPhoneNo, 0);
			this.Controls.SetChildIndex(this.imgButtonSend, 0);
			this.Controls.SetChildIndex(this.PanelContactTree, 0);
			this.Controls.SetChildIndex(this.lblLeft, 0);
			this.Controls.SetChildIndex(this.lblStatus, 0);
            this.Controls.SetChildIndex(this.button1, 0);
			this.Controls.SetChildIndex(this.imgButtonClose, 0);
			this.Controls.SetChildIndex(this.chkConcMsg, 0);
			this.PanelContactTree.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region EVENT HANDLERS

		private void FrmSendSMS_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void FrmSendSMS_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		private void FrmSendSMS_Closed(object sender, System.EventArgs e)
		{
			// Pairs with the Suspend started by SuspendThread in the constructor.
			GUIContext.AppConStatus.Resume();
		}

		private void FrmSendSMS_Activated(object sender, System.EventArgs e)
		{
		}

		private void tvwContacts_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Shows the phone number of the contact under the cursor as the tooltip; a node with
			// no Contact in its Tag clears the tooltip.
			TreeNode objNode = tvwContacts.GetNodeAt(e.X, e.Y);
			if (objNode != null)
			{
				int index = objNode.Index;

				if(index != -1)
				if (objNode != null)
				{
					Contact obj = (Contact)objNode.Tag;
					if (obj != null)
						tpContact.SetToolTip(tvwContacts,obj.Phone_Number);
					else
						tpContact.SetToolTip(tvwContacts,"");
				}
				else
					tpContact.SetToolTip(tvwContacts,"");
			}
		}

		/// <summary>
		/// Takes the device selected in the GPRS wrapper and returns 98 when its description
		/// contains "WCM", PERPDUSMSLENGTH for the listed manufacturer or description matches or
		/// for the OEMCard.LightSpeed edition, and 147 otherwise. It also returns 147 when there is
		/// no wrapper or no selection. The edition test forms a single term of the OR because
		/// &amp;&amp; binds tighter than ||.
		/// </summary>
		private float getPerSMSLength()
		{
			Device wrapper;
			HardwareDevice selectedDevice;
			float intlocalPerSMSLength=147;

			wrapper = GUIFuncLib.getDevWrapper("GPRS");
			if(wrapper != null && wrapper.SelectedHDevIndex != -1)
			{
				selectedDevice = wrapper.DetectedDevices[wrapper.SelectedHDevIndex];			
				if (selectedDevice.DeviceDesc.IndexOf("WCM") >= 0 )
					intlocalPerSMSLength = 98;
				else if (selectedDevice.Manufacturer.IndexOf("Sony Ericsson")>=0 ||
					selectedDevice.DeviceDesc.IndexOf("GPRS+WLAN")>=0 ||
					GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed)
					intlocalPerSMSLength = PERPDUSMSLENGTH;
			}
			return intlocalPerSMSLength;
		}

		public void BlankMSGLength()
		{
			// Sets the raw device value back, without subtracting the signature length as the
			// constructor does.
			PERSMSLENGTH=getPerSMSLength();
		}

		#endregion

		#region HELPERS

		/// <summary>
		/// This method initializes all GUI controls
		/// </summary>
		private void InitControls()
		{
			GUIFuncLib.initDialogImages(this,false);

			//Setting the custom Font for all controls
			this.Text = GUIContext.ActiveLang.getString(Common.SENDSMS_Title);
			this.lblContactsTitle.Text = GUIContext.ActiveLang.getString(Common.SENDSMS_FolderList);
			this.lblMessage.Text = GUIContext.ActiveLang.getString(Common.SENDSMS_Message);
			this.lblPhoneNo.Text = GUIContext.ActiveLang.getString(Common.SENDSMS_SendMsgTo);
			this.lblContactsTitle.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			this.lblMessage.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.lblPhoneNo.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.tvwContacts.Font = this.lblLeft.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			this.chkConcMsg.Font =GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
            
			this.txtPhoneNo.Font = GUIContext.ActiveSkin.FONTS_DATA;
			this.txtMessage.Font = new Font("Arial MS Unicode", 9);  
			this.lblStatus.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			//Initializing Img Buttons
			GUIFuncLib.initImgButton2(this.imgButtonClose);
			GUIFuncLib.initImgButton2(this.imgButtonSave);
			GUIFuncLib.initImgButton2(this.imgButtonSend);
			GUIFuncLib.initImgButton2(this.imgButtonNew);

			this.imgButtonNew.Caption = "&" + GUIContext.ActiveLang.getString(Common.SENDSMS_New);
			this.imgButtonSave.Caption = "&" + GUIContext.ActiveLang.getString(Common.SENDSMS_Save);
			this.imgButtonSend.Caption = "&" + GUIContext.ActiveLang.getString(Common.SENDSMS_Send);
			imgButtonClose.Caption= "&" + GUIContext.ActiveLang.getString(Common.SendSMS_Close);

			this.chkConcMsg.Text = GUIContext.ActiveLang.getString(Common.SMS_Concatanate);
			
			this.txtMessage.Text = "";
			this.txtPhoneNo.Text = "";			
			this.txtMessage.Focus();
			//Reseting Message Variables
			txtMessage.MaxLength=MSGLENGTH;
			
			// Concatenation is offered, and on by default, only for PDU-capable devices or the
			// OEMCard.LightSpeed edition; elsewhere it is hidden and unchecked, so every
			// chkConcMsg.Checked test takes the split path.
			if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed) || (GUIFuncLib.IsPDUApplicable()))
			{
				this.chkConcMsg.Visible=true;
				this.chkConcMsg.Checked=true;
			}
			else
			{
				this.chkConcMsg.Visible=false;
				this.chkConcMsg.Checked=false;
			}
			
			// Initial counter: all 750 characters left and zero parts, in the same
			// "remaining(parts)" form that txtMessage_TextChanged writes.
			lblLeft.Text = "" + MSGLENGTH + "(0)";
		}

		/// <summary>
		/// This method checks wether aphone number is valid or not
		/// </summary>
		/// <param name="strPhoneNumber"></param>
		/// <returns></returns>
		private bool ValidNumber(string strPhoneNumber)
		{
			// Matches a single digit anywhere, since \s* adds nothing to a match test, so a number
			// passes if it contains at least one digit.
			System.Text.RegularExpressions.Regex regexExp = new System.Text.RegularExpressions.Regex(@"[0-9]\s*");

			return regexExp.IsMatch(strPhoneNumber);
		}

		/// <summary>
		/// This method adds a phone number to the recipient list
		/// </summary>
		/// <param name="strNumber"></param>
		private void AddPhoneNumbers(string strNumber)
		{
			// A blank box is replaced rather than appended to, so the list never starts with a
			// separator; numbers already in the list are not checked for, so adding a contact
			// twice adds it twice.
			if(this.txtPhoneNo.Text.Trim() == "")
				this.txtPhoneNo.Text = strNumber;
			else
				this.txtPhoneNo.Text +=  strPhoneSeparator + strNumber ;
		}

		private bool SaveMessage(SMSFolderType FolderType)
		{
			return true;
		}

		/// <summary>
		/// This method reads the AppData to Check if Signature Enabled and
		/// to get the Signature data
		/// </summary>
		/// <returns></returns>
		public string GetSIMSignature()
		{
			// Returns "" when signatures are off or the KeySIMSignature setting is blank;
			// otherwise it wraps the trimmed setting as "From: (value) " with a trailing space.
			string strSignatureData="";
			if(m_Signature_Message ==false)
				return strSignatureData;
			else
			{
				strSignatureData=AppData.readKey("KeySIMSignature").Trim();
				if(strSignatureData.Length > 0)
					strSignatureData="From: (" +  AppData.readKey("KeySIMSignature").Trim() + ") ";
			}
			return strSignatureData;
		}

		private PDUExtract[] GetPDUMessages(string strPhone,
			string strFullMessage,out DCScheme enScheme)
		{
			// Any character above 0x7F in the whole text selects UCS2, and none selects
			// DefaultAlphabet. The text is then converted into concatenated PDU segments for one
			// recipient, with the message class parsed case-insensitively from the KeySMSClass
			// setting.
			enScheme=DCScheme.UCS2;
			if(System.Text.RegularExpressions.Regex.Matches(strFullMessage,"[^\\x00-\\x7F]").Count == 0)
				enScheme=DCScheme.DefaultAlphabet;
			else
				enScheme=DCScheme.UCS2;
			PDUExtract[] objPDUMessages=
				SMSInfo.ConvertToConcatenatedPDU(strPhone,
				strFullMessage,
				enScheme, 110,
				(MsgClass)(Enum.Parse(typeof(MsgClass), AppData.readKey("KeySMSClass"), true)));
			return objPDUMessages;
		}

		/// <summary>
		/// This method returns a short message object which will 
		/// be accessed while sending or saving to mdb 
		/// </summary>
		/// <returns></returns>
		private ShortMessage[] ReturnSMObject()
		{
			// Builds messages along one of two paths, chosen by edition, PDU capability and
			// chkConcMsg. In the concatenated path, each recipient's signature plus text becomes
			// PDU segments that are saved at once through objSMSManager, and only the last
			// recipient's array is returned. In the split path, the text is cut into parts for
			// every recipient and collected into one array that the caller saves.
			PDUExtract[] objPDUMessages=null;
			string strSignature="";
			if(m_Signature_Message ==true)
				strSignature=GetSIMSignature();
			DCScheme enScheme=0;
			
			ShortMessage[] objSM = null;
			//Placing each SMS into an array of ShortMessage Objects
			int intCharLen =  txtMessage.Text.Length;
			// Part count for the split path, taken from the text alone because the signature's
			// room is already out of PERSMSLENGTH; float division gives, for example, 300 / 137 =
			// 2.19, which rounds up to 3.
			double dblcount = Math.Ceiling(Convert.ToDouble(intCharLen/PERSMSLENGTH));

			// Split keeps empty entries, for example from "1;;2"; the loop below skips them.
			string[] objAry = txtPhoneNo.Text.Trim().Split(strPhoneSeparator.ToCharArray());

			// The split path sizes one array as parts times recipient entries, for example 3 parts
			// and 2 numbers give 6 slots, which intConCount fills in order.
			if(! (GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed && chkConcMsg.Checked) && 
				!(GUIFuncLib.IsPDUApplicable() && chkConcMsg.Checked))
				objSM = new ShortMessage[(int)Math.Ceiling(Convert.ToDouble(txtMessage.Text.Length/PERSMSLENGTH)) * objAry.Length];
			int intConCount=0;
			int intcount=0;
			for(int k=0; k< objAry.Length; k++)
			{
				if(objAry[k].Trim() != "")
				{
					if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed && chkConcMsg.Checked
						) || (GUIFuncLib.IsPDUApplicable() && chkConcMsg.Checked))
					{

						// The signature is placed before the text ahead of encoding, so it counts
						// toward the segments.
						objPDUMessages=GetPDUMessages(objAry[k],strSignature+ txtMessage.Text,out enScheme);
						intcount=objPDUMessages.Length;
						if(objPDUMessages!=null)
						{
							// One CTID base per recipient, built from the current time and shared
							// by all of that recipient's segments.
							string strCTID = System.DateTime.Now.ToString() + "-" + System.DateTime.Now.Millisecond +
								"-" + System.DateTime.Now.Ticks.ToString();
							objSM = new ShortMessage[objPDUMessages.Length];
							for(int y = 0; y <= objPDUMessages.Length - 1; y++)
							{
								objSM[y] = new ShortMessage();
								objSM[y].From = "";
								objSM[y].To = objAry[k].ToString();
								objSM[y].SMSMessage = objPDUMessages[y].OriginalMsg;
								objSM[y].Read = 0;
								DateTime objDateTime = DateTime.Now;
								String strDatetime = objDateTime.ToString("HH:mm:ss dd-MM-yyyy");
								objSM[y].Recvd_Sent_Date = strDatetime;
								objSM[y].MSGID = "";
								objSM[y].Acknowledge = "";
								objSM[y].DataEncoding=enScheme;
								objSM[y].PDUMessage = objPDUMessages[y].PDUString;
								// The suffix holds the total count and the 1-based position, for
								// example "|3|1", "|3|2", "|3|3" for three segments, so the
								// segments can be grouped and ordered.
								objSM[y].CTID=strCTID +
									"|" + intcount.ToString() + "|" + (y + 1);
							}
							if(objSM !=null)
								objSMSManager.SaveMessage(objSM);
						}
					}
					else
					{
						//Copying into temporary Stuff
						string strTempMessage=txtMessage.Text.ToString();
						string strSMSMSGSTART="";

						// Each pass takes the next chunk from the front of strTempMessage and then
						// removes it, so the text is used up in order and the last chunk is
						// whatever remains.
						for(int i = 0; i < dblcount; i++)
						{
							string strMessage="";
								
							// With concatenation off on PDU-capable devices or the
							// OEMCard.LightSpeed edition, chunks are PERPDUSMSLENGTH minus the
							// signature length instead of PERSMSLENGTH.
							if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed)||GUIFuncLib.IsPDUApplicable())
							{
								strMessage=strTempMessage.Substring(0,strTempMessage.Length >=PERPDUSMSLENGTH-intSIMSignatureLength
									?(int)PERPDUSMSLENGTH-intSIMSignatureLength:strTempMessage.Length);
							}
							else
							{
								strMessage=strTempMessage.Substring(0,strTempMessage.Length > PERSMSLENGTH
									?(int)PERSMSLENGTH:strTempMessage.Length);
							}
							strSMSMSGSTART="";
							// Parts are numbered only when there is more than one; for example,
							// the first of three becomes "(1 of 3)->" followed by the signature, a
							// space and the chunk, and the result is trimmed when stored.
							if(dblcount>1)
								strSMSMSGSTART="(" +(i+1) +" of " + dblcount +")->";
							strMessage=strSMSMSGSTART +strSignature + " "+ strMessage;
							objSM[intConCount] = new ShortMessage();
							objSM[intConCount].From = "";
							objSM[intConCount].To = objAry[k].ToString();
							objSM[intConCount].SMSMessage = strMessage.Trim();
							objSM[intConCount].Read = 0;
							DateTime objDateTime = DateTime.Now;
							String strDatetime = objDateTime.ToString("HH:mm:ss dd-MM-yyyy");
							objSM[intConCount].Recvd_Sent_Date = strDatetime;
							objSM[intConCount].MSGID = "";
							objSM[intConCount].Acknowledge = "";
							// Uses the same length and comparison as the Substring above, so
							// exactly the chunk just taken is removed.
							if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed)||GUIFuncLib.IsPDUApplicable())
								strTempMessage=strTempMessage.Remove(0,strTempMessage.Length >=PERPDUSMSLENGTH-intSIMSignatureLength 
									? (int)PERPDUSMSLENGTH-intSIMSignatureLength:strTempMessage.Length);
							else
								strTempMessage=strTempMessage.Remove(0,strTempMessage.Length > PERSMSLENGTH
									? (int)PERSMSLENGTH:strTempMessage.Length);
								
							// On those devices each part becomes its own UCS2 PDU with an empty
							// CTID; otherwise no PDU is built and the part is marked
							// DefaultAlphabet.
							if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed) || GUIFuncLib.IsPDUApplicable())
							{
								objSM[intConCount].DataEncoding = DCScheme.UCS2;
								objSM[intConCount].PDUMessage= SMSInfo.ConvertToPDU(objAry[k].ToString(), strMessage.Trim(), DCScheme.UCS2,
									(MsgClass)(Enum.Parse(typeof(MsgClass), AppData.readKey("KeySMSClass"), true)));
							}
							else
							{
								objSM[intConCount].DataEncoding = DCScheme.DefaultAlphabet;
								objSM[intConCount].PDUMessage="";
							}
							objSM[intConCount].CTID = "";
							intConCount++;
						}
					}
				}
			}
			return (objSM);
		}

		#endregion

		#region CONTROL HANDLERS

		/// <summary>
		/// Lets digits, ';', '+' and backspace (char 8) through and swallows every other typed key.
		/// </summary>
		private void ValidatePhoneNumbers(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//Validating PhoneNumbers
			if((e.KeyChar>= '0'  && e.KeyChar<= '9') || e.KeyChar == ';' || e.KeyChar == '+' || e.KeyChar == (char)8 /*Back space*/)
				e.Handled = false;
			else
				e.Handled = true;
		}

		/// <summary>
		/// Swallows Enter (CR and LF), so the multiline box never receives line breaks.
		/// </summary>
		private void ValidateMessage(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
				//Validating Message
			if(e.KeyChar == (char)13 || e.KeyChar == (char)10) //Key for Character  (Enter) 
				e.Handled = true;
		}

		private void FrmSendSMS_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == Keys.F1)
				GUIFuncLib.ShowHelp(this);
		}

		/// <summary>
		/// Send and Save are enabled only while both the recipients box and the message box hold
		/// non-blank text; both TextChanged handlers call this.
		/// </summary>
		private void ChangeSMSButtonsStatus()
		{
			if(this.txtPhoneNo.Text.Trim().Length>0 && txtMessage.Text.Trim().Length>0 && !this.lblStatus.Visible)
			{
				this.imgButtonSend.Enabled = true;
				this.imgButtonSave.Enabled = true;
			}
			else
			{
				this.imgButtonSend.Enabled = false;
				this.imgButtonSave.Enabled = false;
			}
		}

		private void imgButtonNew_Click(object sender, System.EventArgs e)
		{
			txtMessage.Text = "";
		}

		/// <summary>
		/// Shows the characters left out of 750 and, when not concatenating, the number of split
		/// parts in parentheses; for example, 200 characters at 137 per part show "550(2)". It then
		/// refreshes the buttons.
		/// </summary>
		private void txtMessage_TextChanged(object sender, System.EventArgs e)
		{
			// This local hides the field, so the caller must pass the message box as sender, as
			// chkConcMsg_Click does.
			TextBox txtMessage=(TextBox)sender;
			if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed && chkConcMsg.Checked)||
				(GUIFuncLib.IsPDUApplicable() && chkConcMsg.Checked))
				lblLeft.Text = "" + ( MSGLENGTH - txtMessage.Text.Length ) + " ";
			else
				lblLeft.Text = "" + ( MSGLENGTH - txtMessage.Text.Length ) + "(" +
					Math.Ceiling(Convert.ToDouble(txtMessage.Text.Length/PERSMSLENGTH )) + ")";
			ChangeSMSButtonsStatus();
		}

		private void txtPhoneNo_TextChanged(object sender, System.EventArgs e)
		{
			ChangeSMSButtonsStatus();
		}

		/// <summary>
		/// Enter on a contact node adds the contact's stripped number if it contains a digit; nodes
		/// without a Contact Tag are ignored.
		/// </summary>
		private void tvwContacts_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			string strPhone="";
			if(e.KeyChar == (char)13)
			{
				TreeView objTre = (TreeView)sender;
				if(objTre.SelectedNode != null && objTre.SelectedNode.Tag != null)
				{
					Contact objCont = (Contact) objTre.SelectedNode.Tag;
					strPhone = FormatPhoneNumber(objCont.Phone_Number);
					if (ValidNumber(strPhone))
						AddPhoneNumbers(strPhone);
				}
				objTre = null;
			}
		}

		/// <summary>
		/// Removes parentheses, hyphens and spaces and keeps every other character; for example,
		/// "(12) 3-4" becomes "1234".
		/// </summary>
		private string FormatPhoneNumber(string strPhone)
		{	
			System.Text.StringBuilder strBulder =
				new System.Text.StringBuilder(strPhone);
			strBulder.Replace("(", "");
			strBulder.Replace(")", "");
			strBulder.Replace("-", "");
			strBulder.Replace(" ", "");
			return strBulder.ToString();
		}

		/// <summary>
		/// Same as pressing Enter in the tree: the selected contact's number is stripped, checked
		/// and appended.
		/// </summary>
		private void tvwContacts_DoubleClick(object sender, System.EventArgs e)
		{
			string strPhone="";
			TreeView objTre = (TreeView)sender;
				if(objTre.SelectedNode != null && objTre.SelectedNode.Tag != null)
				{
					Contact objCont = (Contact) objTre.SelectedNode.Tag;
					strPhone = FormatPhoneNumber(objCont.Phone_Number);
					if (ValidNumber(strPhone))
						AddPhoneNumbers(strPhone);
				}
			objTre = null;
		}

		/// <summary>
		/// Targets the drafts folder and sets intType to 1 before the worker starts, because
		/// StartProcess reads both.
		/// </summary>
		private void imgButtonSave_Click(object sender, System.EventArgs e)
		{
			string strTempM=GUIContext.ActiveLang.getString(Common.SENDSMS_SentQuestion);
			string strTempT=GUIContext.ActiveLang.getString(Common.SENDSMS_Title);

			objSMSManager = new SMSManager();
			objSMSManager.SMSFolderPath = MessageFolderPath;
			objSMSManager.MessagesFolder = SMSFolderType.DRAFT;   //Drafts
			intType = 1;
			this.StartThread();
		}

		/// <summary>
		/// Targets the outbox with intType 0; the result is preset to Yes, so this branch always
		/// runs.
		/// </summary>
		public void imgButtonSend_Click(object sender, System.EventArgs e)
		{
			string strTempT=GUIContext.ActiveLang.getString(Common.SENDSMS_Outbox);
			string strTempM=GUIContext.ActiveLang.getString(Common.SENDSMS_Title);

			DialogResult intResult =  DialogResult.Yes;
			if(intResult == DialogResult.Yes)
			{
				objSMSManager = new SMSManager();
				objSMSManager.SMSFolderPath = MessageFolderPath;
				objSMSManager.MessagesFolder = SMSFolderType.OUTBOX;//OutBox
				intType = 0;
				this.StartThread();
			}
		}

		#endregion
		
		#region THREAD PROCEDURES

		/// <summary>
		/// Shows the wait label and disables Send and Save while the worker runs, so a second
		/// request cannot start; HideStatus reverses this.
		/// </summary>
		private void ShowStatus()
		{
			this.lblStatus.Visible = true;
			this.imgButtonSave.Enabled  = false;
			this.imgButtonSend.Enabled  = false;
		}

		private void HideStatus()
		{
			this.lblStatus.Visible = false;
			this.imgButtonSave.Enabled  = true;
			this.imgButtonSend.Enabled  = true;
		}

		/// <summary>
		/// Completion callback on the worker's thread. If StartProcess threw, only the status is
		/// hidden; otherwise the status is hidden and the dialog closes after every send or save.
		/// Both are done on the UI thread while the dialog has its window; a draft sent from the
		/// SMS window never shows one.
		/// </summary>
		private void EndProcess(IAsyncResult iAResult)
		{
			if(this.InvokeRequired && this.IsHandleCreated)
			{
				this.BeginInvoke(new AsyncCallback(this.EndProcess), new object[] { iAResult });
				return;
			}
			FrmSendSMS.SendSMS delSMS = (FrmSendSMS.SendSMS)((AsyncResult)iAResult).AsyncDelegate;
			try
			{
				delSMS.EndInvoke(iAResult);
			}
			catch(Exception)
			{
				HideStatus();
				return;
			}
			HideStatus();
			this.Close();
		}

        private void SuspendThread()
        {
            // Started and left running: the IAsyncResult is never ended or waited on.
            ThreadSuspend thdSuspend = new ThreadSuspend(this.SuspendActiceStatus);
            IAsyncResult asynDelegate = thdSuspend.BeginInvoke(null, null);
        }

        private void SuspendActiceStatus()
        {
            //Suspend Active Status
            GUIContext.AppConStatus.Suspend();
        }

		private void ImplementSMSAsync()
		{
			// Runs StartProcess asynchronously with EndProcess as its callback; ShowStatus must
			// already have run.
			FrmSendSMS.SendSMS delSMS = new SendSMS(this.StartProcess);
		
			AsyncCallback clientCallBack = new AsyncCallback(this.EndProcess);

			IAsyncResult asynDelegate = 
				delSMS.BeginInvoke(clientCallBack, null);		
		}

		private void StartProcess()
		{
			// Both cases behave the same, and the folder differs only through the objSMSManager
			// set by the button handler. In concatenated mode ReturnSMObject saves each recipient
			// itself and its result is dropped; otherwise the array it returns is saved here.
			switch(intType)
			{
				case 0: //Sending
					if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed && chkConcMsg.Checked)||
						(GUIFuncLib.IsPDUApplicable() && chkConcMsg.Checked))
						ReturnSMObject();
					else
					{
						objSMSManager.SaveMessage(this.ReturnSMObject());
						objSMSManager = null;
					}
					break;
				case 1: //Saving
					if((GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard==OEMCard.LightSpeed && chkConcMsg.Checked)||
						(GUIFuncLib.IsPDUApplicable() && chkConcMsg.Checked))
						ReturnSMObject();
					else
					{
						objSMSManager.SaveMessage(this.ReturnSMObject());
						objSMSManager = null;
					}
					break;
			}
		}

		private void StartThread()
		{
			// The buttons are disabled before the background call begins.
			this.ShowStatus();
			this.ImplementSMSAsync();
		}

		#endregion

		private void tvwContacts_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{

		}

		private bool IsValidMessage(string strMessage)
		{
			Regex regex;
			try
			{
				// When multilingual SMS is not allowed, a message is valid only if every character
				// is at most 0xFF, and an exception while reading the preference makes it invalid;
				// when multilingual SMS is allowed, every message is valid.
				if (!GUIContext.AppPreferences.SafariPreferences.AllowMultilingualSMS)
				{
					//extended second byte of unicode character
					regex = new Regex(@"[^\x00-\xFF]");
					return !regex.Match(strMessage).Success;
				}
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		  // The button is hidden from the start; its click calls
		  // AppConManager.TempInitializeModem.
		  GUIContext.AppConManager.TempInitializeModem();
		}

		private void imgButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void chkConcMsg_Click(object sender, System.EventArgs e)
		{
			// Toggling concatenation changes the form of the counter, so the text-changed handler
			// is run again with the message box as sender to satisfy its cast.
			sender=this.txtMessage;
			this.txtMessage_TextChanged(sender,e);
		}

		
}
}
