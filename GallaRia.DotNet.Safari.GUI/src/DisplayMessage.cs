/*
 * Builds and shows a modal skinned dialog with a message, an optional icon and localized buttons,
 * then returns the DialogResult of the button that closed it. Each public Show overload first sets
 * the shared blnNoButton flag. The Inst helpers then build a fresh form held in a local and passed
 * along, for standard button sets with or without a timeout. The other helpers build the form in
 * the static objRoundForm field, for caller-supplied buttons. On every path the form is created
 * first, then the message box and the buttons are added, and the icon comes last because that step
 * may move the message text. A button click maps the button's trimmed caption back to a
 * DialogResult by comparing it with the language manager's localized strings, then closes the
 * form, which ends ShowDialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GallaRia.DotNet.Safari.GUI
{
	public class DisplayMessage
	{
		//Related to the Message Form
		private const int	LEFT_BLANK_TITLEBAR_WIDTH = 20;
		private const int	RIGHT_BLANK_TITLEBAR_WIDTH = 20;
		private const int	FORM_WIDTH = 400;
		private const int	FORM_HEIGHT = 200;

		//Related to the Message Text
		private const int	MSG_WIDTH = 315;
		private const int	MSG_TOP = 50;
		private const int	MSG_BOTTOM = 200;
		private const int	MSG_LEFT = 80;
		private const int	MSG_HGT = 80;
		
		//Related to the Buttons
		private const int	BTN_TOP = 160;
		private const int	BTN_LEFT = 265;
		private const int	BTN_HGT = 25;
		private const int	BTN_WIDTH = 110;
		private const int	BTN_WIDTH2 = 70;
		private const int	BTN_WIDTH3 = 90;

		//Related to the Icon
		private const int	ICON_LEFT = 10;
		private const int	ICON_TOP = 45;

		/// <summary>
		/// Set by every public entry point before building; true gives a disabled DispTextBox and
		/// no buttons. It is shared by all calls, so it must be assigned before the message text is
		/// created.
		/// </summary>
		private static bool blnNoButton;
		/// <summary>
		/// Form used by the caller-supplied-button path; ReturnHandle closes, disposes and clears
		/// it. The Inst helpers use their own local form instead.
		/// </summary>
		private static RoundForm objRoundForm;
		/// <summary>
		/// Holds the last message box created by either InitializeMessageText variant;
		/// DoImageAdjustments relies on it, whereas InstDoImageAdjustments finds its box by Tag.
		/// </summary>
		private static TextBox txtMessage;
		
		//Form control section
		private static System.Drawing.Image imgTitleBar = GUIContext.ActiveSkin.IMAGES_BACK_TITLEBAR;
		private static System.Drawing.Image imgCloseButtonOff = GUIContext.ActiveSkin.IMAGES_CLOSEOFF;
		private static System.Drawing.Image imgCloseButtonOn = GUIContext.ActiveSkin.IMAGES_CLOSEON;
		private static System.Drawing.Image imgButtonHover = GUIContext.ActiveSkin.IMAGES_BUTTONON;
		private static System.Drawing.Image imgButtonNormal= GUIContext.ActiveSkin.IMAGES_BUTTONOFF;
		private static System.Drawing.Image imgFormBackImage = GUIContext.ActiveSkin.IMAGES_BUTTONOFF;
		private static System.Drawing.Color clrFormBGColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;
		private static System.Drawing.Color clrFormBorderColor = GUIContext.ActiveSkin.COLORS_BORDER_FORM;

        /// <summary>
        /// Refreshed at the start of each show call; both click handlers use it to turn a caption
        /// back into a DialogResult, so it must be set before any button can be clicked.
        /// </summary>
        private static GallaRia.DotNet.Safari.Language.LanguageManager objLanguageManager;

		//Body of icons
		private static System.Drawing.Image imgInfoPath = GUIContext.ActiveSkin.IMAGES_EXCLAMATION;
		private static System.Drawing.Image imgErrorPath = GUIContext.ActiveSkin.IMAGES_ERROR;
		private static System.Drawing.Image imgExclamationPath = GUIContext.ActiveSkin.IMAGES_EXCLAMATION;
		private static System.Drawing.Image imgQuestionPath = GUIContext.ActiveSkin.IMAGES_QUESTION;

		private static System.Drawing.Font fntMessage = GUIContext.ActiveSkin.FONTS_MESSAGE_2;

		private static System.Threading.Timer timerDisplay;

		/// <summary>
		/// Click handler for buttons added through InitializeButton. The trimmed caption is
		/// compared with each localized standard caption in turn and the first match wins; for
		/// example, a custom button captioned with the localized Yes text yields DialogResult.Yes.
		/// A caption that matches none leaves DialogResult as it was. Either way the finally block
		/// closes and disposes the static form and clears the field.
		/// </summary>
		private static void ReturnHandle(object sender,EventArgs e)
		{
			try
			{
				ImgButton thisButton = (ImgButton)sender;
				string buttonCaption = thisButton.Caption.ToString().Trim();
				if(buttonCaption == objLanguageManager.getString(Common.Abort))
					objRoundForm.DialogResult = System.Windows.Forms.DialogResult.Abort;
				else if(buttonCaption == objLanguageManager.getString(Common.Retry))
					objRoundForm.DialogResult = System.Windows.Forms.DialogResult.Retry;
				else if(buttonCaption == objLanguageManager.getString(Common.Ok))
					objRoundForm.DialogResult = System.Windows.Forms.DialogResult.OK;
				else if(buttonCaption == objLanguageManager.getString(Common.Cancel))
					objRoundForm.DialogResult =  System.Windows.Forms.DialogResult.Cancel;
				else if(buttonCaption == objLanguageManager.getString(Common.Ignore))
					objRoundForm.DialogResult =  System.Windows.Forms.DialogResult.Ignore;
				else if(buttonCaption == objLanguageManager.getString(Common.Yes))
					objRoundForm.DialogResult =  System.Windows.Forms.DialogResult.Yes;
				else if(buttonCaption == objLanguageManager.getString(Common.No))
					objRoundForm.DialogResult =  System.Windows.Forms.DialogResult.No;
				thisButton = null;
			}
			catch(Exception exception)
			{
				GUIContext.AppBugsHandler.Log(exception,false);
			}
			finally
			{
				// The null check lets this cleanup run even when the field has already been
				// cleared.
				if(objRoundForm != null)
				{
					objRoundForm.Close();
					objRoundForm.Dispose();
				}
				objRoundForm = null;
			}
		}

		
        /// <summary>
        /// Timed entry point that forwards to the InstCallShow overload taking a display time in
        /// milliseconds.
        /// </summary>
        private static DialogResult CallShow(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons,int intDispTime)
		{
			return InstCallShow(strPrompt,strTitle,msgButtons,msgIcons,intDispTime);
		}
		
		/// <summary>
		/// Builds the dialog on a local form in the order form, text, buttons, icon. It arms a
		/// one-shot timer and then blocks in ShowDialog until a button or the timer closes the
		/// form. Any exception is logged, and the method returns DialogResult.None.
		/// </summary>
		private static DialogResult InstCallShow(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons,int intDispTime)
		{
			DialogResult returnValue = System.Windows.Forms.DialogResult.None;
			// This local shadows the static objRoundForm, so ReturnHandle's static cleanup never
			// touches this dialog.
			RoundForm objRoundForm;
			System.Threading.Timer roundTimer;
			TimerState state = new TimerState();
            
			try
			{
                objLanguageManager = GallaRia.DotNet.Safari.Language.LanguageManager.getLanguageManager();
                
				// The timer starts unarmed and is set to intDispTime milliseconds with period -1
				// once the form is built, so the callback fires at most once. CloseTimeBasedDialog
				// receives this same TimerState object, which is filled in on the following lines.
				roundTimer = new System.Threading.Timer(new TimerCallback(CloseTimeBasedDialog),state,Timeout.Infinite,-1);
				objRoundForm = InstInitializeRoundForm(strTitle);
				state.TimerForm = objRoundForm;
				state.TimerOriginator = roundTimer;
				
				InstInitializeMessageText(objRoundForm,strPrompt);
				// When blnNoButton is true, no buttons are added and the dialog relies on the
				// timer to close.
				if(!blnNoButton)
					InstShowMessageButtons(objRoundForm,msgButtons);
				InstDoImageAdjustments(objRoundForm,msgIcons);

                // Reading Handle forces the window handle to be created, so SetForegroundWindow
                // has a real window before ShowDialog displays it.
                IntPtr pCurHwnd = objRoundForm.Handle;
                WIN32_API.SetForegroundWindow(pCurHwnd);
				roundTimer.Change(intDispTime,-1);
				returnValue = objRoundForm.ShowDialog();
				roundTimer.Dispose();
				objRoundForm.Dispose();
			}
			catch(Exception exception)
			{
				GUIContext.AppBugsHandler.Log(exception,false);
			}
			return returnValue;
		}

		/// <summary>
		/// Timer callback that runs on a thread-pool thread. It disables further ticks with
		/// Change(-1, -1), disposes the timer and then closes the form on its own UI thread, which ends the ShowDialog
		/// call in InstCallShow. Each state field is checked for null first, and errors are logged,
		/// not rethrown.
		/// </summary>
		private static void CloseTimeBasedDialog(object state)
		{
			TimerState ts = null;
			
			try
			{
				ts = (TimerState)state;
				if(ts != null)
				{
					if(ts.TimerOriginator != null)
					{
						ts.TimerOriginator.Change(-1,-1);
						ts.TimerOriginator.Dispose();
					}
					
					if(ts.TimerForm != null)
						ts.TimerForm.BeginInvoke(new MethodInvoker(ts.TimerForm.Close));
				}
			}
			catch(Exception exception)
			{
				GUIContext.AppBugsHandler.Log(exception,false);
			}

		}


        private static DialogResult CallShow(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
		{
			return InstCallShow(strPrompt,strTitle,msgButtons,msgIcons);
		}

		/// <summary>
		/// Untimed entry point with the same build order as the timed overload but no timer and no
		/// catch, so exceptions reach the caller.
		/// </summary>
		private static DialogResult InstCallShow(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
		{
             objLanguageManager = GallaRia.DotNet.Safari.Language.LanguageManager.getLanguageManager();
             
			RoundForm objRoundForm = InstInitializeRoundForm(strTitle);
			InstInitializeMessageText(objRoundForm,strPrompt);
			if(!blnNoButton)
				InstShowMessageButtons(objRoundForm,msgButtons);
			InstDoImageAdjustments(objRoundForm,msgIcons);

            IntPtr pCurHwnd = objRoundForm.Handle;
            WIN32_API.SetForegroundWindow(pCurHwnd);
			DialogResult result = objRoundForm.ShowDialog();
			objRoundForm.Dispose();
			return result;
		}
		
		
		/// <summary>
		/// Caller-supplied buttons path, built on the static objRoundForm; ReturnHandle disposes
		/// that form after the click, and ShowDialog then returns the result it set.
		/// </summary>
		private static DialogResult ShowCustomButtons(string strPrompt, string strTitle, ImgButton[] CustomButtons, MessageBoxIcon msgIcons)
		{
            objLanguageManager = GallaRia.DotNet.Safari.Language.LanguageManager.getLanguageManager();
            
			// Order matters: the form must exist before the text and buttons are added to it, and
			// DoImageAdjustments runs last because it moves the text box held in txtMessage.
			InitializeRoundForm(strTitle);
			InitializeMessageText(strPrompt);
			GenerateCustomButtons(CustomButtons);
			DoImageAdjustments(msgIcons);

			return objRoundForm.ShowDialog();
		}
		
		/// <summary>
		/// Configures the static form at 440 by 200, centred on screen, topmost and hidden from the
		/// taskbar, with the skin's title bar, close-button and bottom images.
		/// </summary>
		private static void InitializeRoundForm(string strTitle)
		{
			objRoundForm = new RoundForm();
			objRoundForm.ShowInTaskbar = false;

			//Set Round Form Colors & Components
			objRoundForm.BorderColor = clrFormBorderColor;
			objRoundForm.ImageTitleBar = imgTitleBar;
			objRoundForm.ImageCloseButtonOff = imgCloseButtonOff;
			objRoundForm.ImageCloseButtonOn = imgCloseButtonOn;
			objRoundForm.Width = FORM_WIDTH  + 40;
			objRoundForm.Height = FORM_HEIGHT; 
			objRoundForm.Icon = GUIContext.ActiveSkin.IMAGES_ICON;
			objRoundForm.BottomImage = GUIContext.ActiveSkin.IMAGES_FORM_BOTTOM;
			objRoundForm.BackColor = System.Drawing.Color.White;
			objRoundForm.Text = strTitle;
			objRoundForm.TopMost = true;
			objRoundForm.StartPosition = FormStartPosition.CenterScreen ;
		}


		/// <summary>
		/// Same setup as InitializeRoundForm, but on a new local form that is returned, and with
		/// the skin caption font added; TopMost is not set here.
		/// </summary>
		private static RoundForm InstInitializeRoundForm(string strTitle)
		{
			RoundForm objRoundForm = new RoundForm();
			objRoundForm.CaptionFont = GUIContext.ActiveSkin.FONTS_CAPTION;
			objRoundForm.ShowInTaskbar = false;

			//Set Round Form Colors & Components
			objRoundForm.BorderColor = clrFormBorderColor;
			objRoundForm.ImageTitleBar = imgTitleBar;
			objRoundForm.ImageCloseButtonOff = imgCloseButtonOff;
			objRoundForm.ImageCloseButtonOn = imgCloseButtonOn;
			objRoundForm.Width = FORM_WIDTH  + 40;
			objRoundForm.Height = FORM_HEIGHT; 
			objRoundForm.Icon = GUIContext.ActiveSkin.IMAGES_ICON;
			objRoundForm.BottomImage = GUIContext.ActiveSkin.IMAGES_FORM_BOTTOM;
			objRoundForm.BackColor = System.Drawing.Color.White;
			objRoundForm.Text = strTitle;
			objRoundForm.StartPosition = FormStartPosition.CenterScreen ;
			return objRoundForm;
		}



		/// <summary>
		/// Creates the message box on the static form. A plain TextBox is used normally and a
		/// DispTextBox when blnNoButton is set, in which case the box is also disabled with no
		/// selection.
		/// </summary>
		private static void InitializeMessageText(string strPrompt)
		{

			txtMessage = null;

			if(!blnNoButton)
				txtMessage = new TextBox();
			else
				txtMessage = new DispTextBox();


			//Setup Message Text
			txtMessage.Top = MSG_TOP;
			txtMessage.Left = MSG_LEFT;	
			txtMessage.Multiline = true; 
			txtMessage.Font = fntMessage;
			txtMessage.BackColor = System.Drawing.Color.White;
			txtMessage.BorderStyle = BorderStyle.None ;
			txtMessage.Size = new System.Drawing.Size(MSG_WIDTH, MSG_HGT);
			txtMessage.Text = strPrompt;
			// Every key press is marked handled, so the user can select the message text but not
			// type into it.
			txtMessage.KeyPress += new KeyPressEventHandler(onTextKeyPress);

			if(blnNoButton)
			{
				txtMessage.Enabled = false;
				txtMessage.SelectionLength = 0;
			}

			// An empty context menu replaces the default edit menu, so right-clicking offers no
			// cut or paste.
			ContextMenu objTxtMsgContextMenu = new ContextMenu();
			txtMessage.ContextMenu = objTxtMsgContextMenu;

			//Add to the RoundForm
			objRoundForm.Controls.Add(txtMessage);
		}

		private static void InstInitializeMessageText(RoundForm objForm,string strPrompt)
		{

			txtMessage = null;

			if(!blnNoButton)
				txtMessage = new TextBox();
			else
				txtMessage = new DispTextBox();

			// InstDoImageAdjustments finds this box among the form's controls by this tag, so the
			// two must stay in step.
			txtMessage.Tag = "Display";
			//Setup Message Text
			txtMessage.Top = MSG_TOP;
			txtMessage.Left = MSG_LEFT;	
			txtMessage.Multiline = true; 
			txtMessage.Font = fntMessage;
			txtMessage.BackColor = System.Drawing.Color.White;
			txtMessage.BorderStyle = BorderStyle.None ;
			txtMessage.Size = new System.Drawing.Size(MSG_WIDTH, MSG_HGT);
			txtMessage.Text = strPrompt;
			txtMessage.KeyPress += new KeyPressEventHandler(onTextKeyPress);

			if(blnNoButton)
			{
				txtMessage.Enabled = false;
				txtMessage.SelectionLength = 0;
			}

			ContextMenu objTxtMsgContextMenu = new ContextMenu();
			txtMessage.ContextMenu = objTxtMsgContextMenu;

			//Add to the RoundForm
			objForm.Controls.Add(txtMessage);
		}

        /// <summary>
        /// Setting Handled stops the typed character from reaching the text box.
        /// </summary>
        private static void onTextKeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }
		
		/// <summary>
		/// No icon (MessageBoxIcon.None, whose name is "None") widens the text into the icon area:
		/// left 30 and width 365, so the right edge stays at 395. Any other value adds the picture
		/// box instead.
		/// </summary>
		private static void DoImageAdjustments(MessageBoxIcon msgIcons)
		{
			if(msgIcons.ToString() == "None" || msgIcons.ToString() == "0")
			{
				txtMessage.Left = 30;
				txtMessage.Width = 365;
			}
			else
				ShowImage(msgIcons);

		}

		/// <summary>
		/// Looks up the tagged message box on the given form instead of using the static field; if
		/// several match, the last one wins. If none is found, the no-icon case changes nothing.
		/// </summary>
		private static void InstDoImageAdjustments(RoundForm objForm,MessageBoxIcon msgIcons)
		{
			TextBox txtMessage = null;		
			// The Tag check only runs for TextBox controls, so buttons and the picture box are
			// skipped.
			foreach(System.Windows.Forms.Control obj in objForm.Controls)
				if(obj is System.Windows.Forms.TextBox && ((TextBox)obj).Tag.ToString() == "Display")
					txtMessage = (TextBox) obj;


			if(msgIcons.ToString() == "None" || msgIcons.ToString() == "0")
			{
				if(txtMessage != null)
				{
					txtMessage.Left = 30;
					txtMessage.Width = 365;
				}
			}
			else
				InstShowImage(objForm,msgIcons);
		}


		/// <summary>
		/// Sizes a button at 110 by 25, places it, wires its click to ReturnHandle and adds it to
		/// the static form; its caption later picks the result.
		/// </summary>
		private static void InitializeButton(ImgButton objImgButton, string strText, int intButtonTop, int intButtonLeft, int intTabIndex) 
		{
			GUIFuncLib.initImgButton2(objImgButton);
			objImgButton.Width = BTN_WIDTH;
			objImgButton.Height = BTN_HGT;
			objImgButton.Caption = strText;
			objImgButton.Top = intButtonTop;
			objImgButton.Left = intButtonLeft;
			objImgButton.TabIndex = intTabIndex;
			objImgButton.Click += new System.EventHandler(ReturnHandle);
			objRoundForm.Controls.Add(objImgButton);

		}

		/// <summary>
		/// Counterpart of InitializeButton for a given form; the click goes to InstReturnHandle,
		/// which finds the form from the button itself.
		/// </summary>
		private static void InstInitializeButton(RoundForm objForm,ImgButton objImgButton, string strText, int intButtonTop, int intButtonLeft, int intTabIndex) 
		{
			GUIFuncLib.initImgButton2(objImgButton);
			objImgButton.Width = BTN_WIDTH;
			objImgButton.Height = BTN_HGT;
			objImgButton.Caption = strText;
			objImgButton.Top = intButtonTop;
			objImgButton.Left = intButtonLeft;
			objImgButton.TabIndex = intTabIndex;
			objImgButton.Click += new System.EventHandler(InstReturnHandle);
			objForm.Controls.Add(objImgButton);
		}

		/// <summary>
		/// Same as the previous overload but with an explicit width, used for the narrower
		/// Yes/No/Cancel row.
		/// </summary>
		private static void InstInitializeButton(RoundForm objForm,ImgButton objImgButton, string strText,int intWidth, int intButtonTop, int intButtonLeft, int intTabIndex) 
		{
			GUIFuncLib.initImgButton2(objImgButton);
			objImgButton.Width = intWidth;
			objImgButton.Height = BTN_HGT;
			objImgButton.Caption = strText;
			objImgButton.Top = intButtonTop;
			objImgButton.Left = intButtonLeft;
			objImgButton.TabIndex = intTabIndex;
			objImgButton.Click += new System.EventHandler(InstReturnHandle);
			objForm.Controls.Add(objImgButton);
		}

		/// <summary>
		/// Places caller-supplied buttons at the same positions as the standard sets, keeping their
		/// own captions. Null entries are skipped, and arrays with a length other than one to three
		/// add no buttons. The result depends on a caption matching a localized standard caption in
		/// ReturnHandle.
		/// </summary>
		private static void GenerateCustomButtons(ImgButton[] CustomButtons)
		{
			switch(CustomButtons.Length)
			{
				case 1:
					if(CustomButtons[0] != null)
						InitializeButton(CustomButtons[0], CustomButtons[0].Caption,BTN_TOP, 280, 0);
					break;
				// With two buttons the lefts are 160 (BTN_TOP) and 280, so they span 160–270 and
				// 280–390 with a 10-pixel gap.
				case 2:
					if(CustomButtons[0] != null)
						InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, BTN_TOP, 0); 
					if(CustomButtons[1] != null)
						InitializeButton(CustomButtons[1], CustomButtons[1].Caption, BTN_TOP, 280, 1); 
					break;
				case 3:
					if(CustomButtons[0] != null)
						InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, 96, 0);
					if(CustomButtons[1] != null)
						InitializeButton(CustomButtons[1], CustomButtons[1].Caption, BTN_TOP, 208, 1);
					if(CustomButtons[2] != null)
						InitializeButton(CustomButtons[2], CustomButtons[2].Caption, BTN_TOP, 320, 2);
					break;
			}

		}


		/// <summary>
		/// Click handler for the Inst path. It gets the form through FindForm and maps the trimmed
		/// caption to a DialogResult in the same way as ReturnHandle. It then closes the form but
		/// does not dispose it, and any failure is logged.
		/// </summary>
		private static void InstReturnHandle(object sender,EventArgs e)
		{
			RoundForm objForm;
			try
			{
				// The cast expects the button to sit on a RoundForm; otherwise the exception is
				// logged and the form stays open.
				objForm = (RoundForm)((ImgButton)sender).FindForm();
				ImgButton thisButton = (ImgButton)sender;
				string buttonCaption = thisButton.Caption.ToString().Trim();
				if(buttonCaption == objLanguageManager.getString(Common.Abort))
					objForm.DialogResult = System.Windows.Forms.DialogResult.Abort;
				else if(buttonCaption == objLanguageManager.getString(Common.Retry))
					objForm.DialogResult = System.Windows.Forms.DialogResult.Retry;
				else if(buttonCaption == objLanguageManager.getString(Common.Ok))
					objForm.DialogResult = System.Windows.Forms.DialogResult.OK;
				else if(buttonCaption == objLanguageManager.getString(Common.Cancel))
					objForm.DialogResult =  System.Windows.Forms.DialogResult.Cancel;
				else if(buttonCaption == objLanguageManager.getString(Common.Ignore))
					objForm.DialogResult =  System.Windows.Forms.DialogResult.Ignore;
				else if(buttonCaption == objLanguageManager.getString(Common.Yes))
					objForm.DialogResult =  System.Windows.Forms.DialogResult.Yes;
				else if(buttonCaption == objLanguageManager.getString(Common.No))
					objForm.DialogResult =  System.Windows.Forms.DialogResult.No;
				thisButton = null;
				if(objForm != null)
					objForm.Close();
			}
			catch(Exception exception)
			{
				GUIContext.AppBugsHandler.Log(exception,false);
			}
			finally
			{
				objForm = null;
			}
		}
		
		/// <summary>
		/// Adds the localized standard button set for msgButtons to the static form, matching on
		/// the enum's name; any name not listed gets a single OK button.
		/// </summary>
		private static void ShowMessageButtons(MessageBoxButtons msgButtons)
		{
			switch(msgButtons.ToString())
			{
				case "AbortRetryIgnore":
					ImgButton Abort = new ImgButton();
					ImgButton Retry = new ImgButton();
					ImgButton Ignore = new ImgButton();
					// Three 110-wide buttons at lefts 96, 208 and 320 leave 2-pixel gaps and end
					// at 430, inside the 440-wide form.
					InitializeButton(Abort, objLanguageManager.getString(Common.Abort),BTN_TOP , 96, 0);
					InitializeButton(Retry, objLanguageManager.getString(Common.Retry),BTN_TOP, 208, 1);
					InitializeButton(Ignore, objLanguageManager.getString(Common.Ignore),BTN_TOP, 320, 2);
					break;
				case "OK":
					ImgButton OK = new ImgButton();
					InitializeButton(OK, objLanguageManager.getString(Common.Ok),BTN_TOP, 280, 0);
					break;
				case "OKCancel":
					ImgButton OK1 = new ImgButton();
					ImgButton Cancel = new ImgButton();
					InitializeButton(OK1, objLanguageManager.getString(Common.Ok),BTN_TOP, BTN_TOP, 0);
					InitializeButton(Cancel, objLanguageManager.getString(Common.Cancel),BTN_TOP, 280, 1);
					break;
				case "RetryCancel":
					ImgButton Retry1 = new ImgButton();
					ImgButton Cancel1 = new ImgButton();
					InitializeButton(Retry1, objLanguageManager.getString(Common.Retry),BTN_TOP, BTN_TOP, 0);
					InitializeButton(Cancel1, objLanguageManager.getString(Common.Cancel),BTN_TOP, 280, 1);
					break;
				case "YesNo": 
					ImgButton Yes2 = new ImgButton();
					ImgButton No2 = new ImgButton();
					InitializeButton(Yes2, objLanguageManager.getString(Common.Yes),BTN_TOP, BTN_TOP, 0);
					InitializeButton(No2, objLanguageManager.getString(Common.No),BTN_TOP, 280, 1);
					break;
				case "YesNoCancel":
					ImgButton Yes = new ImgButton();
					ImgButton No = new ImgButton();
					ImgButton Cancel2 = new ImgButton();
					InitializeButton(Yes, objLanguageManager.getString(Common.Yes),BTN_TOP, 96, 0);
					InitializeButton(No, objLanguageManager.getString(Common.No),BTN_TOP, 208, 1);
					InitializeButton(Cancel2, objLanguageManager.getString(Common.Cancel),BTN_TOP, 320, 2);
					break;
				default:
					ImgButton OK2 = new ImgButton();
					InitializeButton(OK2, objLanguageManager.getString(Common.Ok),BTN_TOP, 280, 0);
					break;
			}
		}
		




		/// <summary>
		/// Inst version of the standard button sets for a given form; YesNo and YesNoCancel use
		/// different positions and widths from ShowMessageButtons.
		/// </summary>
		private static void InstShowMessageButtons(RoundForm objForm,MessageBoxButtons msgButtons)
		{
			switch(msgButtons.ToString())
			{
				case "AbortRetryIgnore":
					ImgButton Abort = new ImgButton();
					ImgButton Retry = new ImgButton();
					ImgButton Ignore = new ImgButton();
					InstInitializeButton(objForm,Abort, objLanguageManager.getString(Common.Abort),BTN_TOP , 96, 0);
					InstInitializeButton(objForm,Retry, objLanguageManager.getString(Common.Retry),BTN_TOP, 208, 1);
					InstInitializeButton(objForm,Ignore, objLanguageManager.getString(Common.Ignore),BTN_TOP, 320, 2);
					break;
				case "OK":
					ImgButton OK = new ImgButton();
					InstInitializeButton(objForm,OK, objLanguageManager.getString(Common.Ok),BTN_TOP, 280, 0);
					break;
				case "OKCancel":
					ImgButton OK1 = new ImgButton();
					ImgButton Cancel = new ImgButton();
					InstInitializeButton(objForm,OK1, objLanguageManager.getString(Common.Ok),BTN_TOP, BTN_TOP, 0);
					InstInitializeButton(objForm,Cancel, objLanguageManager.getString(Common.Cancel),BTN_TOP, 280, 1);
					break;
				case "RetryCancel":
					ImgButton Retry1 = new ImgButton();
					ImgButton Cancel1 = new ImgButton();
					InstInitializeButton(objForm,Retry1, objLanguageManager.getString(Common.Retry),BTN_TOP, BTN_TOP, 0);
					InstInitializeButton(objForm,Cancel1, objLanguageManager.getString(Common.Cancel),BTN_TOP, 280, 1);
					break;
				case "YesNo": 
					ImgButton Yes2 = new ImgButton();
					ImgButton No2 = new ImgButton();
					// Yes spans 190–300 and No spans 310–420.
					InstInitializeButton(objForm,Yes2, objLanguageManager.getString(Common.Yes),BTN_TOP, 190, 0);
					InstInitializeButton(objForm,No2, objLanguageManager.getString(Common.No),BTN_TOP, 310, 1);
					break;
				case "YesNoCancel":
					ImgButton Yes = new ImgButton();
					ImgButton No = new ImgButton();
					ImgButton Cancel2 = new ImgButton();
					// With the narrow widths, Yes spans 196–266, No 268–338 and Cancel 340–430,
					// ending at the same right edge as the default three-button row.
					InstInitializeButton(objForm,Yes, objLanguageManager.getString(Common.Yes),BTN_WIDTH2, BTN_TOP, 196, 0);
					InstInitializeButton(objForm,No, objLanguageManager.getString(Common.No),BTN_WIDTH2, BTN_TOP, 268, 1);
					InstInitializeButton(objForm,Cancel2, objLanguageManager.getString(Common.Cancel),BTN_WIDTH3, BTN_TOP, 340, 2);
					break;
				default:
					ImgButton OK2 = new ImgButton();
					InstInitializeButton(objForm,OK2, objLanguageManager.getString(Common.Ok),BTN_TOP, 280, 0);
					break;
			}
		}
		/// <summary>
		/// Adds a 60 by 60 stretched picture box at (10, 45) to the static form and picks the skin
		/// image by icon name. Several MessageBoxIcon names share one value and ToString yields
		/// only one of them, so every alias has its own case. A name not listed leaves the picture
		/// box empty.
		/// </summary>
		private static void ShowImage(MessageBoxIcon msgIcons)
		{
			System.Drawing.Image objImgIcon = null;
			System.Windows.Forms.PictureBox objPictureBox = new System.Windows.Forms.PictureBox();
			objPictureBox.Left = ICON_LEFT;
			objPictureBox.Top = ICON_TOP;
			objRoundForm.Controls.Add(objPictureBox);

			switch(msgIcons.ToString())
			{
				case "Asterisk":
					objImgIcon = imgInfoPath;
					break;
				case "Information":
					objImgIcon = imgInfoPath;
					break;
				case "Error":
					objImgIcon = imgErrorPath;
					break;
				case "Hand":
					objImgIcon = imgErrorPath;
					break;
				case "Stop":
					objImgIcon = imgErrorPath;
					break;
				case "Exclamation":
					objImgIcon = imgExclamationPath;
					break;
				case "Warning":
					objImgIcon = imgExclamationPath;
					break;
				case "Question":
					objImgIcon = imgQuestionPath;
					break;
			}
			objPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			objPictureBox.Width = 60;
			objPictureBox.Height = 60;
			objPictureBox.Image = objImgIcon;
			objPictureBox.Focus();
		}

		/// <summary>
		/// Same as ShowImage but on a given form, except that any unlisted name falls back to the
		/// information image.
		/// </summary>
		private static void InstShowImage(RoundForm objForm, MessageBoxIcon msgIcons)
		{
			System.Drawing.Image objImgIcon = null;
			System.Windows.Forms.PictureBox objPictureBox = new System.Windows.Forms.PictureBox();
			objPictureBox.Left = ICON_LEFT;
			objPictureBox.Top = ICON_TOP;
			objForm.Controls.Add(objPictureBox);

			switch(msgIcons.ToString())
			{
				case "Asterisk":
					objImgIcon = imgInfoPath;
					break;
				case "Information":
					objImgIcon = imgInfoPath;
					break;
				case "Error":
					objImgIcon = imgErrorPath;
					break;
				case "Hand":
					objImgIcon = imgErrorPath;
					break;
				case "Stop":
					objImgIcon = imgErrorPath;
					break;
				case "Exclamation":
					objImgIcon = imgExclamationPath;
					break;
				case "Warning":
					objImgIcon = imgExclamationPath;
					break;
				case "Question":
					objImgIcon = imgQuestionPath;
					break;
				default:
					objImgIcon = imgInfoPath;
					break;
			}
			objPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			objPictureBox.Width = 60;
			objPictureBox.Height = 60;
			objPictureBox.Image = objImgIcon;
			objPictureBox.Focus();
		}


		/// <summary>
		/// Each public overload sets blnNoButton before building, since the flag is shared and
		/// would otherwise keep the previous call's value. This overload shows a single OK button
		/// and no icon.
		/// </summary>
		public static DialogResult Show(string strPrompt, string strTitle)
		{
			blnNoButton = false;
			return CallShow(strPrompt,strTitle, MessageBoxButtons.OK,MessageBoxIcon.None);
		}
		
		public static DialogResult Show(string strPrompt, string strTitle, MessageBoxButtons msgButtons)
		{
			blnNoButton = false;
			return CallShow(strPrompt,strTitle, msgButtons, MessageBoxIcon.None);
		}

		public static DialogResult Show(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
		{
			blnNoButton = false;
			return CallShow(strPrompt,strTitle, msgButtons, msgIcons);
		}

		/// <summary>
		/// The caller creates the ImgButton objects, and their captions decide which result is
		/// returned.
		/// </summary>
		public static DialogResult Show(string strPrompt, string strTitle, ImgButton[] CustomButtons, MessageBoxIcon msgIcons)
		{
			blnNoButton = false;
			return ShowCustomButtons(strPrompt,strTitle,CustomButtons,msgIcons);
		}

		/// <summary>
		/// The dialog closes itself after intDisplayTime milliseconds unless a button is pressed
		/// first.
		/// </summary>
		public static DialogResult Show(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons,int intDisplayTime)
		{
			blnNoButton = false;
			return CallShow(strPrompt,strTitle, msgButtons, msgIcons,intDisplayTime);
		}
		
		/// <summary>
		/// msgButtons is passed on but never used, because blnNoButton is true; the dialog closes
		/// when the timer fires after intDisplayTime milliseconds.
		/// </summary>
		public static DialogResult ShowWithoutButtton(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons,int intDisplayTime)
		{
			blnNoButton = true;
			return CallShow(strPrompt,strTitle, msgButtons, msgIcons,intDisplayTime);
		}

		/// <summary>
		/// Stops timerDisplay, closes the static form if one is open and disposes the timer; any
		/// exception is swallowed without logging.
		/// </summary>
		private static void ShowTimeBasedDialog(object state)
		{
			try
			{
				timerDisplay.Change(-1,-1);
				if(objRoundForm != null)
					objRoundForm.Close();
				timerDisplay.Dispose();
			}
			catch
			{
			}
		}


	}//end of class
}//end of Namespace
