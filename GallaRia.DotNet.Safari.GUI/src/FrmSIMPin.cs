/*
 * Runs one SIM security dialog in one of five modes chosen by the string passed to the
 * constructor: enter the PIN, enable or disable the PIN lock, change the PIN, or unlock with the
 * PUK. The constructor lays out and labels the controls for that mode and stores it in
 * m_strOption. The option button's click handler validates the text boxes, fetches the GPRS
 * device, casts it to ISIM and calls EnterPin, EnableSimLock or ChangePin. Failed PIN attempts are
 * counted in intPinCtr. Once it reaches 2, the same form relabels itself for PUK entry and
 * replaces m_strOption, so the mode and the counter are the state every click reads.
 */
namespace GallaRia.DotNet.Safari.GUI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using GallaRia.DotNet.Safari.SafariGUILib;
	using GallaRia.DotNet.Safari.Management;
	using GallaRia.DotNet.Safari.Language;

	/// <summary>
	/// Summary description for FrmSIMPin.
	/// </summary>
	public class FrmSIMPin : GallaRia.DotNet.Safari.SafariGUILib.RoundForm
	{
		#region Data Members

		private System.Windows.Forms.TextBox txtSIMPin;
		private System.Windows.Forms.TextBox txtSIMPinConf;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonCancel;
		private GallaRia.DotNet.Safari.SafariGUILib.ImgButton imgButtonOption;
		private System.Windows.Forms.CheckBox chkSIMPin;
		private System.Windows.Forms.Label lblSIMPin;
		private System.Windows.Forms.Label lblSIMPinConf;
		
		/// <summary>
		/// Failed PIN attempts. While it is below 3, clicks take the PIN path; at 3 or more they go
		/// to the PUK branch. The Enter_PUK mode, and the switch to it, set it to 3 so the next
		/// click already sends the PUK.
		/// </summary>
		private int intPinCtr;
		/// <summary>
		/// Failed PUK attempts, incremented when the device rejects a PUK entry.
		/// </summary>
		private int intPukCtr;
		/// <summary>
		/// Current mode, compared against the Common option strings by every branch of the click
		/// handler; it becomes Common.Enter_PUK when the dialog switches to PUK entry.
		/// </summary>
		string m_strOption;
		private System.Windows.Forms.Label lblNewPin;
		private System.Windows.Forms.TextBox txtNewPin;
		private int intSIM_PIN_Attempts;
		/// <summary>
		/// Designer component container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors and Destructors

		public FrmSIMPin(String strOption)
		{
			InitializeComponent();

			intPinCtr = 0;
			intPukCtr = 0;

			// Title is the localized "SIM Pin" text followed by the localized name of the chosen
			// option.
			this.Text = GUIContext.ActiveLang.getString(Common.SIM_Pin) + " " + GUIContext.ActiveLang.getString(strOption);
			GUIFuncLib.initDialogImages(this, false);

			// Chained assignment gives every label, text box and the checkbox the skin's
			// sub-message font, replacing the fonts set in InitializeComponent.
			lblNewPin.Font				= lblSIMPinConf.Font				= lblSIMPin.Font				= chkSIMPin.Font		= 
			lblSIMPin.Font				= lblSIMPinConf.Font				= txtSIMPin.Font				= txtSIMPinConf.Font	= 
			txtNewPin.Font				= GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonOption);

			imgButtonCancel.Caption = "&" + GUIContext.ActiveLang.getString(Common.Cancel);
			if(strOption == Common.Enable)
			{
				imgButtonOption.Caption	= "&" + GUIContext.ActiveLang.getString(Common.Enable);
				chkSIMPin.Text = GUIContext.ActiveLang.getString(Common.Enable) + " " + GUIContext.ActiveLang.getString(Common.SIM_Pin);
				// Enable and Disable need only the current PIN and its confirmation, so the
				// new-PIN row is both hidden and disabled.
				txtNewPin.Visible	= lblNewPin.Visible		= false;
				txtNewPin.Enabled	= lblNewPin.Enabled		= false;
				lblSIMPin.Text	= GUIContext.ActiveLang.getString(Common.EnterSimPin);
				lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.ConfirmSIMPIN);
			}
			else if(strOption == Common.Disable)
			{
				imgButtonOption.Caption	= "&" + GUIContext.ActiveLang.getString(Common.Disable);
				chkSIMPin.Text = GUIContext.ActiveLang.getString(Common.Disable) + " " + GUIContext.ActiveLang.getString(Common.SIM_Pin);
				txtNewPin.Visible	= lblNewPin.Visible		= false;
				txtNewPin.Enabled	= lblNewPin.Enabled		= false;
				lblSIMPin.Text	= GUIContext.ActiveLang.getString(Common.EnterSimPin);
				lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.ConfirmSIMPIN);
			}
			else if(strOption == Common.Change)
			{
				// Replace puts an ampersand before every lowercase "h" in the localized word, not
				// only the first, unlike the other modes, which prefix the whole caption.
				imgButtonOption.Caption	= GUIContext.ActiveLang.getString(Common.Change).Replace("h", "&h");
				chkSIMPin.Text = GUIContext.ActiveLang.getString(Common.Change) + " " + GUIContext.ActiveLang.getString(Common.SIM_Pin);
				lblSIMPin.Text	= GUIContext.ActiveLang.getString(Common.EnterSimPin);
				lblNewPin.Text	= GUIContext.ActiveLang.getString(Common.EnterNewSimPin);
				lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.ConfirmSIMPIN);
			}
			else if(strOption == Common.Enter)
			{
				imgButtonOption.Caption	= "&" + GUIContext.ActiveLang.getString(Common.Enter);
				// Enter mode shows only the PIN box. Hiding the confirmation box also skips the
				// confirm-length and match checks in the click handler, because those test
				// txtSIMPinConf.Visible. Hiding Cancel leaves the option button as the only way
				// out.
				chkSIMPin.Visible = false;
				txtNewPin.Visible	= lblNewPin.Visible		= false;
				txtNewPin.Enabled	= lblNewPin.Enabled		= false;
				txtSIMPinConf.Visible = lblSIMPinConf.Visible = false; 
				imgButtonCancel.Visible = false;

			}
			else if(strOption == Common.Enter_PUK)
			{
				imgButtonOption.Caption	= "&" + GUIContext.ActiveLang.getString(Common.Enter_PUK);
				chkSIMPin.Visible = false;
				txtNewPin.Visible	= lblNewPin.Visible		= false;
				txtNewPin.Enabled	= lblNewPin.Enabled		= false;
				// In PUK mode the lower box is labelled for the PUK and the upper box for the PIN;
				// the PUK branch of the click handler reads them in that order.
				lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.Enter_PUK);
				lblSIMPin.Text	= GUIContext.ActiveLang.getString(Common.EnterSimPin);
				imgButtonCancel.Visible = false;
				// A value of 3 fails the intPinCtr < 3 test, so the first click goes straight to
				// the PUK branch.
				intPinCtr = 3;
			}

			

			// Stored last, after the layout is chosen; all later branching reads this field, not
			// the parameter.
			m_strOption = strOption;
		}
		#endregion

		#region Windows Form Designer generated code


		/// <summary>
		/// Releases the designer container only on an explicit dispose, then lets the base form
		/// dispose its controls.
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

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblSIMPin = new System.Windows.Forms.Label();
			this.lblSIMPinConf = new System.Windows.Forms.Label();
			this.txtSIMPin = new System.Windows.Forms.TextBox();
			this.txtSIMPinConf = new System.Windows.Forms.TextBox();
			this.imgButtonCancel = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.imgButtonOption = new GallaRia.DotNet.Safari.SafariGUILib.ImgButton();
			this.chkSIMPin = new System.Windows.Forms.CheckBox();
			this.lblNewPin = new System.Windows.Forms.Label();
			this.txtNewPin = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblSIMPin
			// 
			this.lblSIMPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSIMPin.Location = new System.Drawing.Point(32, 74);
			this.lblSIMPin.Name = "lblSIMPin";
			this.lblSIMPin.Size = new System.Drawing.Size(192, 16);
			this.lblSIMPin.TabIndex = 4;
			this.lblSIMPin.Text = "Enter SIM Pin";
			// 
			// lblSIMPinConf
			// 
			this.lblSIMPinConf.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSIMPinConf.Location = new System.Drawing.Point(32, 108);
			this.lblSIMPinConf.Name = "lblSIMPinConf";
			this.lblSIMPinConf.Size = new System.Drawing.Size(192, 16);
			this.lblSIMPinConf.TabIndex = 6;
			this.lblSIMPinConf.Text = "Confirm SIM Pin";
			// 
			// txtSIMPin
			// 
			this.txtSIMPin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSIMPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSIMPin.Location = new System.Drawing.Point(232, 72);
			this.txtSIMPin.MaxLength = 8;
			this.txtSIMPin.Name = "txtSIMPin";
			this.txtSIMPin.PasswordChar = '*';
			this.txtSIMPin.Size = new System.Drawing.Size(168, 22);
			this.txtSIMPin.TabIndex = 5;
			this.txtSIMPin.Text = "";
			this.txtSIMPin.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// txtSIMPinConf
			// 
			this.txtSIMPinConf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSIMPinConf.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtSIMPinConf.Location = new System.Drawing.Point(232, 104);
			this.txtSIMPinConf.MaxLength = 8;
			this.txtSIMPinConf.Name = "txtSIMPinConf";
			this.txtSIMPinConf.PasswordChar = '*';
			this.txtSIMPinConf.Size = new System.Drawing.Size(168, 22);
			this.txtSIMPinConf.TabIndex = 7;
			this.txtSIMPinConf.Text = "";
			this.txtSIMPinConf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextKeyDown);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(200, 181);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(96, 20);
			this.imgButtonCancel.TabIndex = 8;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonOption
			// 
			this.imgButtonOption.AutoSize = false;
			this.imgButtonOption.Caption = "&Enable";
			this.imgButtonOption.CaptionAtBottom = false;
			this.imgButtonOption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imgButtonOption.ImageOff = null;
			this.imgButtonOption.ImageOn = null;
			this.imgButtonOption.Location = new System.Drawing.Point(304, 181);
			this.imgButtonOption.Name = "imgButtonOption";
			this.imgButtonOption.ShowFocusRect = true;
			this.imgButtonOption.Size = new System.Drawing.Size(96, 20);
			this.imgButtonOption.TabIndex = 9;
			this.imgButtonOption.Click += new System.EventHandler(this.imgButtonOption_Click);
			// 
			// chkSIMPin
			// 
			this.chkSIMPin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.chkSIMPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkSIMPin.Location = new System.Drawing.Point(32, 32);
			this.chkSIMPin.Name = "chkSIMPin";
			this.chkSIMPin.Size = new System.Drawing.Size(304, 24);
			this.chkSIMPin.TabIndex = 3;
			this.chkSIMPin.Text = "Enable &SIM Pin";
			// 
			// lblNewPin
			// 
			this.lblNewPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNewPin.Location = new System.Drawing.Point(32, 142);
			this.lblNewPin.Name = "lblNewPin";
			this.lblNewPin.Size = new System.Drawing.Size(192, 16);
			this.lblNewPin.TabIndex = 10;
			this.lblNewPin.Text = "Enter New SIM Pin";
			// 
			// txtNewPin
			// 
			this.txtNewPin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNewPin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtNewPin.Location = new System.Drawing.Point(232, 136);
			this.txtNewPin.MaxLength = 8;
			this.txtNewPin.Name = "txtNewPin";
			this.txtNewPin.PasswordChar = '*';
			this.txtNewPin.Size = new System.Drawing.Size(168, 22);
			this.txtNewPin.TabIndex = 11;
			this.txtNewPin.Text = "";
			// 
			// FrmSIMPin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(408, 216);
			this.Controls.Add(this.txtNewPin);
			this.Controls.Add(this.lblNewPin);
			this.Controls.Add(this.chkSIMPin);
			this.Controls.Add(this.imgButtonOption);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.txtSIMPinConf);
			this.Controls.Add(this.txtSIMPin);
			this.Controls.Add(this.lblSIMPinConf);
			this.Controls.Add(this.lblSIMPin);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmSIMPin";
			this.Text = "FrmSIMPin";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmSIMPin_Closing);
			this.Load += new System.EventHandler(this.FrmSIMPin_Load);
			this.Controls.SetChildIndex(this.lblSIMPin, 0);
			this.Controls.SetChildIndex(this.lblSIMPinConf, 0);
			this.Controls.SetChildIndex(this.txtSIMPin, 0);
			this.Controls.SetChildIndex(this.txtSIMPinConf, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonOption, 0);
			this.Controls.SetChildIndex(this.chkSIMPin, 0);
			this.Controls.SetChildIndex(this.lblNewPin, 0);
			this.Controls.SetChildIndex(this.txtNewPin, 0);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		private void imgButtonOption_Click(object sender, System.EventArgs e)
		{
			Device dev		= null;
			int		   intStatus;
			// Together with MaxLength = 8 on the text boxes, this limits accepted PIN entries to 4
			// to 8 characters.
			int minPinLen = 4;

			// Enter_PUK matches neither this branch nor the Change branch, so entries in PUK mode
			// reach the device without length or match checks.
			if(m_strOption == Common.Enter || m_strOption == Common.Enable.ToString() || m_strOption == Common.Disable)
			{
				// The visible checkbox must be ticked to confirm the action. In Enter mode it is
				// hidden, so this check is skipped.
				if(chkSIMPin.Visible && !chkSIMPin.Checked)
				{
					if(m_strOption == Common.Enable)
						DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.ReconfSimEnable) , Text , MessageBoxButtons.OK , MessageBoxIcon.Information );
					else if(m_strOption == Common.Disable)
						DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.ReconfSimDisable) , Text , MessageBoxButtons.OK , MessageBoxIcon.Information );
					chkSIMPin.Focus();
					return;
				}
				if(txtSIMPin.Text.Length < minPinLen)
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Digit_4) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
					txtSIMPin.Focus();
					return;
				}
				// Confirmation checks apply only when the confirmation box is visible. Example: in
				// Enter mode a 4-character PIN passes with an empty confirmation box.
				if(txtSIMPinConf.Text.Length < minPinLen  && txtSIMPinConf.Visible)
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Digit_4) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
					txtSIMPinConf.Focus();
					return;
				}
				if(txtSIMPin.Text != txtSIMPinConf.Text && txtSIMPinConf.Visible)
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Enter_Valid_Pin) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
					txtSIMPin.Focus();
					return;
				}
			}
			else if(m_strOption == Common.Change)
			{
				// Change requires the ticked checkbox, a current PIN of at least 4 characters
				// confirmed exactly, and a new PIN of at least 4 characters. The new PIN has no
				// confirmation of its own.
				if(chkSIMPin.Visible && !chkSIMPin.Checked)
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.ReconfSimChange) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
					chkSIMPin.Focus();
					return;
				}				
				if(txtSIMPin.Text.Length < minPinLen )
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Digit_4) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
					txtSIMPin.Focus();
					return;
				}
				if(txtSIMPinConf.Text.Length < minPinLen )
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Digit_4) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error);
					txtSIMPinConf.Focus();
					return;
				}
				if(txtSIMPin.Text != txtSIMPinConf.Text)
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Enter_Valid_Pin) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error);
					txtSIMPin.Focus();
					return;
				}
				if(txtNewPin.Text.Length < minPinLen )
				{
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Digit_4) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
					txtNewPin.Focus();
					return;
				}
			}
			
			// If no GPRS device wrapper is returned, the click ends here with no message.
			dev		 = GUIFuncLib.getDevWrapper("GPRS");

			if(dev != null)
			{
				bool blnSuspended = m_strOption == Common.Enable || m_strOption == Common.Disable || m_strOption == Common.Change;
				try
				{
					// Connection status handling is suspended only for the lock-changing modes.
					// The finally block resumes it, or starts it if it never started.
					if(blnSuspended)
						GUIContext.AppConStatus.Suspend();

					if(intPinCtr < 3)
					{
						// Enter mode sends the trimmed PIN with a null second argument. The other
						// modes send the untrimmed PIN only when the SIM reports SIM_PIN. When it
						// does not, intStatus is 0 and the flow goes straight to the lock
						// operation.
						if(m_strOption == Common.Enter)
							if(intPinCtr < 3)
								intStatus	= ((ISIM)dev).EnterPin( txtSIMPin.Text.Trim() , null);
							else
								intStatus	= ((ISIM)dev).EnterPin( txtSIMPin.Text , txtSIMPinConf.Text);
						else if(((ISIM)dev).GetSIMStatus() == SIMStatus.SIM_PIN_REQD )
							intStatus	= ((ISIM)dev).EnterPin( txtSIMPin.Text , null);
						else
							intStatus	= 0;

						// A nonzero status means the device rejected the PIN. This path, the failed
						// lock operations below and the outer catch advance intPinCtr.
						if(intStatus !=0)
						{
							DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Ivalid_Pin) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
							intPinCtr++;
						}
						else
						{
							if(m_strOption == Common.Enable)
							{
								try
								{
									// EnableSimLock(true, pin) turns the lock on. On a nonzero
									// result the connection manager's last error is logged; on
									// success the status handling is restarted and the dialog
									// closes.
									if( ((ISIM)dev).EnableSimLock( true , txtSIMPin.Text ) != 0)
									{
										GUIContext.AppBugsHandler.Log("FrmSIMPin imgButtonOptionClick" , GUIContext.AppConManager.GetError().ToString());
										DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_En_Error) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
										intPinCtr++;
									}
									else
									{
										DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_En_Suc) , Text , MessageBoxButtons.OK , MessageBoxIcon.Information );
										if(GUIContext.AppConStatus.HasStarted)
											GUIContext.AppConStatus.Resume();
										else
											GUIContext.AppConStatus.Start();
										this.Close();
										
									}
								}
								catch(Exception ex)
								{
									GUIContext.AppBugsHandler.Log( ex , false);
									DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_En_Error) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
									intPinCtr++;
								}
							}
							else if(m_strOption == Common.Disable)
							{
								try
								{
									// Same pattern as Enable, with false passed to turn the lock
									// off.
									if( ((ISIM)dev).EnableSimLock(false , txtSIMPin.Text ) != 0)
									{
										GUIContext.AppBugsHandler.Log("FrmSIMPin imgButtonOptionClick" , GUIContext.AppConManager.GetError().ToString());
										DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_Ds_Error) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
										intPinCtr++;
									}
									else
									{
										DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_Ds_Suc) , Text , MessageBoxButtons.OK , MessageBoxIcon.Information );
										if(GUIContext.AppConStatus.HasStarted)
											GUIContext.AppConStatus.Resume();
										else
											GUIContext.AppConStatus.Start();
										this.Close();
									}
								}
								catch(Exception ex)
								{
									GUIContext.AppBugsHandler.Log( ex , false);
									DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_Ds_Error) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
									intPinCtr++;
								}
							}
							else if(m_strOption == Common.Change)
							{
								try
								{
									// The current PIN from the first box is replaced by the new
									// PIN. Unlike the other branches, this catch logs the
									// connection manager's error rather than the exception.
									if( ((ISIM)dev).ChangePin(txtSIMPin.Text , txtNewPin.Text) != 0)  
									{
										GUIContext.AppBugsHandler.Log("FrmSIMPin imgButtonOptionClick" , GUIContext.AppConManager.GetError().ToString());
										DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_CH_Error) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
										intPinCtr++;
									}
									else
									{
										DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_CH_Suc) , Text , MessageBoxButtons.OK , MessageBoxIcon.Information );
										if(GUIContext.AppConStatus.HasStarted)
											GUIContext.AppConStatus.Resume();
										else
											GUIContext.AppConStatus.Start();
										this.Close();
									}
								}
								catch(Exception )
								{
									GUIContext.AppBugsHandler.Log("FrmSIMPin imgButtonOptionClick" , GUIContext.AppConManager.GetError().ToString());
									DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_PIN_CH_Error) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
									intPinCtr++;
								}
							}
							else if(m_strOption == Common.Enter)
							{
								// Success in Enter mode sets DialogResult to OK before closing;
								// the PUK branch's success path is the other place that does this.
								DialogResult = DialogResult.OK;
								this.Close();
							}
						}

						// Trace from 0: two rejected PINs bring intPinCtr to 2, and this block
						// relabels the form for PUK entry and sets it to 3, so the next click
						// reaches the PUK branch.
						if(intPinCtr == 2) //need to enter PUK.
						{
							lblSIMPin.Text = GUIContext.ActiveLang.getString(Common.SIM_En_PUK);
							lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.SIM_En_PIN);

							imgButtonOption.Caption	= "&" + GUIContext.ActiveLang.getString(Common.Enter_PUK);
							chkSIMPin.Visible = false;
							txtNewPin.Visible	= lblNewPin.Visible		= false;
							txtNewPin.Enabled	= lblNewPin.Enabled		= false;
							lblSIMPinConf.Visible = lblSIMPin.Visible = true;
							txtSIMPinConf.Visible = true;
							lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.Enter_PUK);
							lblSIMPin.Text	= GUIContext.ActiveLang.getString(Common.EnterSimPin);
							imgButtonCancel.Visible = false;

							// The title names PUK entry, the mode the next line switches to.
							this.Text	= GUIContext.ActiveLang.getString(Common.SIM_Pin) + 
											" " + 
											GUIContext.ActiveLang.getString(Common.Enter_PUK);

							m_strOption = Common.Enter_PUK;
							intPinCtr = 3;
						}
					}
					else
					{
						// The lower box, labelled for the PUK, is passed first, and the upper PIN
						// box second.
						intStatus = ((ISIM)dev).EnterPin(txtSIMPinConf.Text , txtSIMPin.Text );
						if(intStatus != 0)
						{
							DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Inv_Pin_Puk) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
							intPukCtr++;
						}
						else
						{
							DialogResult = DialogResult.OK;
							this.Close();
						}
					}
				}
				catch(Exception)
				{
					// An exception counts as a failed attempt. The switch test runs before the
					// increment, so an exception at count 2 relabels the form and raises the count
					// to 3, and the next click uses the PUK branch.
					if(intPinCtr == 2) //need to enter PUK.
					{
						lblSIMPin.Text = GUIContext.ActiveLang.getString(Common.SIM_En_PUK);
						lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.SIM_En_PIN);

						imgButtonOption.Caption	= "&" + GUIContext.ActiveLang.getString(Common.Enter_PUK);
						chkSIMPin.Visible = false;
						txtNewPin.Visible	= lblNewPin.Visible		= false;
						txtNewPin.Enabled	= lblNewPin.Enabled		= false;
						lblSIMPinConf.Visible = lblSIMPin.Visible = true;
						txtSIMPinConf.Visible = true;
						lblSIMPinConf.Text = GUIContext.ActiveLang.getString(Common.Enter_PUK);
						lblSIMPin.Text	= GUIContext.ActiveLang.getString(Common.EnterSimPin);
						imgButtonCancel.Visible = false;

						this.Text	= GUIContext.ActiveLang.getString(Common.SIM_Pin) + 
										" " + 
										GUIContext.ActiveLang.getString(Common.Enter_PUK);

						m_strOption = Common.Enter_PUK;
					}
					intPinCtr++;
					DisplayMessage.Show( GUIContext.ActiveLang.getString(Common.SIM_Enter_Error) , Text , MessageBoxButtons.OK , MessageBoxIcon.Error );
				}
				finally
				{
					// Runs after every device call in the lock-changing modes, including after
					// success paths that already resumed or started the status handling before
					// closing.
					if(blnSuspended)
						if(GUIContext.AppConStatus.HasStarted)
							GUIContext.AppConStatus.Resume();
						else
							GUIContext.AppConStatus.Start();
				}
			}
		}

		private void FrmSIMPin_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Pressing Enter in the PIN or confirmation box sends a Tab to move focus to the next
		/// control instead of submitting. txtNewPin has no such handler.
		/// </summary>
		private void OnTextKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
				SendKeys.Send("{TAB}");
		}
		#endregion

		/// <summary>
		/// Closes without setting DialogResult. This button is hidden in the Enter and PUK modes.
		/// </summary>
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FrmSIMPin_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{

		}
	}
}
