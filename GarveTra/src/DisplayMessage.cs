/*
 * Shows a skinned, localized replacement for MessageBox on a RoundForm. Every public Show overload
 * goes through CallShow or ShowCustomButtons. These build the form, a read-only message text, the
 * buttons and an optional icon, in that order, and then block in ShowDialog. Each button click
 * goes to ReturnHandle, which turns the caption back into a DialogResult by comparing it with the
 * active language's strings, and then closes the form. All state lives in static fields, so each
 * call replaces the form held by the previous one. The timed overload closes the form from a
 * System.Threading.Timer callback.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.SafariGUILib;

namespace GarveTra
{
    // Border Widths so that the Form should appear as if it is a a round form
    // Need this offset in the Width Specifications
    public class DisplayMessage
    {
        #region Global Declartion

        /// <summary>
        /// Extra width added on both sides, so the form is 405 + 20 + 20 = 445 pixels wide.
        /// </summary>
        private const int LEFT_BLANK_TITLEBAR_WIDTH = 20;
        private const int RIGHT_BLANK_TITLEBAR_WIDTH = 20;

        // Constant for the Height and the Width of the Message Box
        private const int FORM_WIDTH = 405;
        private const int FORM_HEIGHT = 200;

        // Constant for the Properties of the MessageBox
        private const int MSG_WIDTH = 320;
        /// <summary>
        /// The message area is 320 by 80 at (80, 50). This leaves the strip on the left free for
        /// the 60 by 60 icon at (10, 45).
        /// </summary>
        private const int MSG_TOP = 50;
        private const int MSG_BOTTOM = 200;
        private const int MSG_LEFT = 80;
        private const int MSG_HGT = 80;

        /// <summary>
        /// All buttons sit on the row at y 160, and their left edges are offsets from BTN_LEFT. For
        /// example, a lone button is at 267 + 48 = 315, and its right edge at 395 stays inside the
        /// 445-wide form.
        /// </summary>
        private const int BTN_TOP = 160;
        private const int BTN_LEFT = 267;
        private const int BTN_HGT = 25;
        private const int BTN_WIDTH = 80;

        // Constant for the Icon Display
        private const int ICON_LEFT = 10;
        private const int ICON_TOP = 45;

        // Border Colour
        private static Color clrFormBorderColor = GUIContext.ActiveSkin.COLORS_BORDER_FORM;
        // Equates to Form Form of Main Window
        private static RoundForm objRoundForm = null;

        /// <summary>
        /// Shared with DoImageAdjustments, which moves and widens it after it has been created.
        /// </summary>
        private static TextBox txtMessage = null;

        // Get the Title Bar Image
        private static Image imgTitleBar = GUIContext.ActiveSkin.IMAGES_BACK_TITLEBAR;
        /// <summary>
        /// These skin images and colours are read once, when the class is first used.
        /// GUIContext.ActiveSkin must therefore be set before the first call, and later changes to
        /// it do not reach these fields.
        /// </summary>
        private static Image imgCloseButtonOff = GUIContext.ActiveSkin.IMAGES_CLOSEOFF;
        private static Image imgCloseButtonOn = GUIContext.ActiveSkin.IMAGES_CLOSEON;

        private static Image imgButtonHover = GUIContext.ActiveSkin.IMAGES_BUTTONON;
        private static Image imgButtonNormal = GUIContext.ActiveSkin.IMAGES_BUTTONOFF;
        private static Image imgFormBackImage = GUIContext.ActiveSkin.IMAGES_BUTTONOFF;

        private static Color clrFormBGColor = GUIContext.ActiveSkin.COLORS_BACK_CONTROL;

        // Find the respective .bmp images
        private static Image imgInfoPath = GUIContext.ActiveSkin.IMAGES_EXCLAMATION;
        private static Image imgErrorPath = GUIContext.ActiveSkin.IMAGES_ERROR;
        private static Image imgExclamationPath = GUIContext.ActiveSkin.IMAGES_EXCLAMATION;
        private static Image imgQuestionPath = GUIContext.ActiveSkin.IMAGES_QUESTION;

        private static Font fntMessage = GUIContext.ActiveSkin.FONTS_MESSAGE_2;
        /// <summary>
        /// Fetched again on every show from LanguageManager.getLanguageManager(). The button
        /// captions themselves come from GUIContext.ActiveLang.
        /// </summary>
        private static LanguageManager objLanguageManager = null;

        /// <summary>
        /// Set only by the timed Show overload, and disposed by its own callback or when the box closes.
        /// </summary>
        private static System.Threading.Timer timerDisplay;

        #endregion

        #region Private Events
        /// <summary>
        /// Decides the result from the caption, not from which button was clicked. A custom button
        /// must carry one of the localized captions to give a specific result; a caption that
        /// matches none leaves DialogResult unset before Close.
        /// </summary>
        private static void ReturnHandle(Object sender, System.EventArgs e)
        {
            ImgButton objBtn = (ImgButton)sender;
            string strBtntext = objBtn.Caption.ToString().Trim();

            // Captions are trimmed before they are compared, and the first match in this chain
            // wins.
            if (strBtntext == GUIContext.ActiveLang.getString(Common.Abort))
               objRoundForm.DialogResult = DialogResult.Abort;
            else if (strBtntext == GUIContext.ActiveLang.getString(Common.Retry))
                objRoundForm.DialogResult = DialogResult.Retry;
            else if (strBtntext == GUIContext.ActiveLang.getString(Common.Ok))
                objRoundForm.DialogResult = DialogResult.OK;
            else if (strBtntext == GUIContext.ActiveLang.getString(Common.Cancel))
                objRoundForm.DialogResult = DialogResult.Cancel;
            else if (strBtntext == GUIContext.ActiveLang.getString(Common.Ignore))
                objRoundForm.DialogResult = DialogResult.Ignore;
            else if (strBtntext == GUIContext.ActiveLang.getString(Common.Yes))
                objRoundForm.DialogResult = DialogResult.Yes;
            else if (strBtntext == GUIContext.ActiveLang.getString(Common.No))
                objRoundForm.DialogResult = DialogResult.No;

            // Clearing objRoundForm after Close tells a pending timer callback that the box is
            // already gone.
            objBtn = null;
            objRoundForm.Close();
            objRoundForm = null;
        }

        /// <summary>
        /// Do not hanlde any Keypress in the textbox
        /// </summary>
        private static void onTextKeyPress(Object sender, KeyPressEventArgs e)
        {
            // Every typed character is marked handled, so the box shows the prompt but cannot be
            // typed into.
            e.Handled = true;
        }

        #endregion

        #region Initialize Form and its Controls
        /// <summary>
        /// This function initializes the Form on which the specified file's contents
        /// are Displayed along with the captions 
        /// </summary>
        private static void InitializeRoundForm(string strTitle)
        {
            // Initialize the Win Form which we are going to display on the 
            // entire client area
            // This is the internal window which is displayed
            objRoundForm = new RoundForm();

            // Don't show in Taskbar
            objRoundForm.ShowInTaskbar = false;

            objRoundForm.BorderColor = clrFormBorderColor;
            objRoundForm.ImageTitleBar = imgTitleBar;
            objRoundForm.ImageCloseButtonOff = imgCloseButtonOff;
            objRoundForm.ImageCloseButtonOn = imgCloseButtonOn;

            objRoundForm.Width = FORM_WIDTH + LEFT_BLANK_TITLEBAR_WIDTH + RIGHT_BLANK_TITLEBAR_WIDTH;
            objRoundForm.Height = FORM_HEIGHT;
            objRoundForm.Icon = GUIContext.ActiveSkin.IMAGES_ICON;

            objRoundForm.BottomImage = GUIContext.ActiveSkin.IMAGES_FORM_BOTTOM;
            objRoundForm.BackColor = System.Drawing.Color.White;
            objRoundForm.Text = strTitle;

            objRoundForm.StartPosition = FormStartPosition.CenterScreen;
            
        }

        /// <summary>
        /// Initialize the TextBox where the Message is supposed to be displayed in the MessageBox
        /// </summary>
        private static void InitializeMessageText(string strPrompt)
        {
            // A borderless, white, multiline TextBox, so long prompts wrap within 320 by 80 and
            // blend with the white form.
            txtMessage = new TextBox();
            txtMessage.Top = MSG_TOP;
            txtMessage.Left = MSG_LEFT;
            txtMessage.Multiline = true;
            txtMessage.Font = fntMessage;
            txtMessage.BackColor = Color.White;
            txtMessage.BorderStyle = BorderStyle.None;
            txtMessage.Size = new Size(MSG_WIDTH, MSG_HGT);
            txtMessage.Text = strPrompt;
            txtMessage.ReadOnly = true;

            // Not allow the context menu for the Text
            txtMessage.KeyPress += new KeyPressEventHandler(onTextKeyPress);
            // An empty menu replaces the default one, so a right-click offers no edit commands.
            ContextMenu strContextMenu = new ContextMenu();
            txtMessage.ContextMenu = strContextMenu;

            // Add the Textbox to the Form
            objRoundForm.Controls.Add(txtMessage);
        }

        /// <summary>
        /// Must run after InitializeMessageText. With no icon, the text moves left to 30 and widens
        /// to 370, ending at 400 inside the 445-wide form. Any other value adds the icon through
        /// ShowImage and keeps the text at 80.
        /// </summary>
        private static void DoImageAdjustments(MessageBoxIcon msgIcons)
        {
            switch (msgIcons.ToString())
            {
                case "None":
                case "0":
                    txtMessage.Left = 30;
                    txtMessage.Width = 370;
                    break;

                default:
                    ShowImage(msgIcons);        // Also do the Appropriate Image Adjustments
                    break;
            }
        }

        /// <summary>
        /// This function is used
        /// </summary>
        private static DialogResult CallShow(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
        {
            objLanguageManager = LanguageManager.getLanguageManager();

            // Initialize the MessageBox Specific Properties
            InitializeRoundForm(strTitle);
            // The order matters. The form must exist before the text and buttons are added to it,
            // and the text must exist before DoImageAdjustments moves it.
            InitializeMessageText(strPrompt);
            ShowMessageButtons(msgButtons);
            DoImageAdjustments(msgIcons);

            // Set the MessageBox to the Topmost
            objRoundForm.TopMost = true;

            // Blocks until a button, the close box or the timer ends the modal loop, then returns
            // the form's DialogResult.
            RoundForm objForm = objRoundForm;
            DialogResult objResult = objForm.ShowDialog();
            objForm.Dispose();
            return objResult;
        }

        /// <summary>
        /// Initialize the CallCustom to handle myration of buttons
        /// Depends on what has been passed
        /// </summary>
        private static DialogResult ShowCustomButtons(string strPrompt, string strTitle, ImgButton[] CustomButtons, MessageBoxIcon msgIcons)
        {
            // Uses the same build steps as CallShow but with caller-made buttons, and this path
            // does not make the form topmost.
            objLanguageManager = LanguageManager.getLanguageManager();

            // Initialize the MessageBox Specific Properties
            InitializeRoundForm(strTitle);
            InitializeMessageText(strPrompt);
            GenerateCustomButtons(CustomButtons);
            DoImageAdjustments(msgIcons);

            return objRoundForm.ShowDialog();
        }

        /// <summary>
        /// Initialize the Buttons that are displayed in the Message Box
        /// depending on whether you want to provide the freedom to change the
        /// Text of the Buttons on the fly depending on the language
        /// </summary>
        private static void InitializeButton(ImgButton objImgButton, string strText, int intButtonTop, int intButtonLeft, int intTabIndex)
        {
            // Set the GUI functions Specific to 2GMVS MessageBox
			GUIFuncLib.initImgButton2(objImgButton);
            // Set Up the Specific Buttons
            objImgButton.Width = 80;
            objImgButton.Height = BTN_HGT;
            objImgButton.Caption = strText;
            objImgButton.Top = intButtonTop;
            objImgButton.Left = intButtonLeft;
            objImgButton.TabIndex = intTabIndex;
            // Every button, standard or custom, reports through ReturnHandle and becomes a child
            // of the current form.
            objImgButton.Click -= new System.EventHandler(ReturnHandle);
            objImgButton.Click += new System.EventHandler(ReturnHandle);

            // Add it to the Continer
            objRoundForm.Controls.Add(objImgButton);
        }

        /// <summary>
        /// This subroutine is called when you explicitly want to display buttons
        /// by passing a structure of user defined buttons 
        /// </summary>
        private static void GenerateCustomButtons(ImgButton[] CustomButtons)
        {
            // We provide a minumum of one button to a maximum of 3
            switch (CustomButtons.Length)
            {
                // Only arrays of one to three buttons are laid out; any other length adds no
                // buttons. A null entry is skipped while the others keep their slots. With three
                // buttons the left edges are 267 − 76 = 191, then 273 and 355; each is 80 wide, so
                // they stand two pixels apart.
                case 1:
                    if (CustomButtons[0] != null)
                        InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, BTN_LEFT + 48, 0);
                    break;

                // Two buttons sit at 225 and 315, ten pixels apart. The second takes the place of
                // a lone button.
                case 2:
                    if (CustomButtons[0] != null)
                        InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, BTN_LEFT - 42, 0);

                    if (CustomButtons[1] != null)
                        InitializeButton(CustomButtons[1], CustomButtons[1].Caption, BTN_TOP, BTN_LEFT + 48, 1);
                    break;

                case 3:
                    if (CustomButtons[0] != null)
                        InitializeButton(CustomButtons[0], CustomButtons[0].Caption, BTN_TOP, BTN_LEFT - 76, 0);

                    if (CustomButtons[1] != null)
                        InitializeButton(CustomButtons[1], CustomButtons[1].Caption, BTN_TOP, BTN_LEFT + 6, 1);

                    if (CustomButtons[2] != null)
                        InitializeButton(CustomButtons[2], CustomButtons[2].Caption, BTN_TOP, BTN_LEFT + 88, 2);
                    break;
            }
        }

        /// <summary>
        /// Depending on the parameter passed to the function
        /// display the Button in the MessageBox
        /// </summary>
        /// <param name="msgButtons">Param passed as the Constant to buttons to display</param>
        private static void ShowMessageButtons(MessageBoxButtons msgButtons)
        {
            switch (msgButtons.ToString())
            {
                case "AbortRetryIgnore":
                    ImgButton img1 = new ImgButton();
                    ImgButton img2 = new ImgButton();
                    ImgButton img3 = new ImgButton();
                    // Three buttons at 191, 273 and 355, with tab order running left to right.
                    InitializeButton(img1, GUIContext.ActiveLang.getString("Abort"), BTN_TOP, BTN_LEFT - 76, 0);
                    InitializeButton(img2, GUIContext.ActiveLang.getString("Retry"), BTN_TOP, BTN_LEFT + 6, 1);
                    InitializeButton(img3, GUIContext.ActiveLang.getString("Ignore"), BTN_TOP, BTN_LEFT + 88, 2);
                    break;

                case "OK":
                    ImgButton imgOK = new ImgButton();

                    InitializeButton(imgOK, GUIContext.ActiveLang.getString("Ok"), BTN_TOP, BTN_LEFT + 48, 0);

                    // The lone OK button is widened to 120 after layout, so it spans 315 to 435.
                    imgOK.Width += 40;
                    break;

                case "OKCancel":
                    ImgButton imgOK1, imgCancel3;
                    imgOK1 = new ImgButton();
                    imgCancel3 = new ImgButton();
                    // Two-button layouts put the first button at 225 and the second at 315, with
                    // tab order 0 then 1.
                    InitializeButton(imgOK1, GUIContext.ActiveLang.getString("Ok"), BTN_TOP, BTN_LEFT - 42, 0);
                    InitializeButton(imgCancel3, GUIContext.ActiveLang.getString("Cancel"), BTN_TOP, BTN_LEFT + 48, 1);
                    break;

                case "RetryCancel":
                    ImgButton imgRetry4, imgCancel4;
                    imgRetry4 = new ImgButton();
                    imgCancel4 = new ImgButton();
                    InitializeButton(imgRetry4, GUIContext.ActiveLang.getString("Retry"), BTN_TOP, BTN_LEFT - 42, 0);
                    InitializeButton(imgCancel4, GUIContext.ActiveLang.getString("Cancel"), BTN_TOP, BTN_LEFT + 48, 1);
                    break;

                case "YesNo":
                    ImgButton imgYes, imgNo;
                    imgYes = new ImgButton();
                    imgNo = new ImgButton();
                    InitializeButton(imgYes, GUIContext.ActiveLang.getString("Yes"), BTN_TOP, BTN_LEFT - 42, 0);
                    InitializeButton(imgNo, GUIContext.ActiveLang.getString("No"), BTN_TOP, BTN_LEFT + 48, 1);
                    break;

                case "YesNoCancel":
                    ImgButton imgYes1, imgNo1, imgCancel1;
                    imgYes1 = new ImgButton();
                    imgNo1 = new ImgButton();
                    imgCancel1 = new ImgButton();
                    InitializeButton(imgYes1, GUIContext.ActiveLang.getString(Common.Yes), BTN_TOP, BTN_LEFT - 76, 0);
                    InitializeButton(imgNo1, GUIContext.ActiveLang.getString(Common.No), BTN_TOP, BTN_LEFT + 6, 1);
                    InitializeButton(imgCancel1, GUIContext.ActiveLang.getString(Common.Cancel), BTN_TOP, BTN_LEFT + 88, 2);
                    break;

                // By default we show only OK
                default:
                    // Reached only for a value outside the named layouts, such as an integer cast
                    // to MessageBoxButtons. The button sits at 305 and keeps its width of 80.
                    ImgButton imgDef = new ImgButton();
                    InitializeButton(imgDef, GUIContext.ActiveLang.getString("Ok"), BTN_TOP, BTN_LEFT + 38, 0);
                    break;
            }
        }
        #endregion

        #region Display Functions

        /// <summary>
        /// Depending on the Icons passed to the function, shows up 
        /// the icons that need to be displayed
        /// </summary>
        private static void ShowImage(MessageBoxIcon msgIcons)
        {
            Image imgIcon = null;
            // The picture box is added before its image is chosen. An undefined icon value matches
            // no case and leaves an empty 60 by 60 area.
            PictureBox objPictureBox = new PictureBox();
            objPictureBox.Left = ICON_LEFT;
            objPictureBox.Top = ICON_TOP;

            objRoundForm.Controls.Add(objPictureBox);
            switch (msgIcons.ToString())
            {
                // Display the same icon for Information and Asterisk
                // Display the same icon for Warning and Exclamation as well
                // Show the same icon for Error, Hand, Stop
                case "Asterisk":
                // MessageBoxIcon gives Asterisk and Information a single value, and likewise Hand,
                // Stop and Error, and Exclamation and Warning. ToString may yield any name in a
                // group, so each case lists all of them.
                case "Information":
                    // imgInfoPath holds the skin's exclamation image, so this group shows the same
                    // picture as Exclamation and Warning.
                    imgIcon = imgInfoPath;
                    break;

                case "Error":
                case "Hand":
                case "Stop":
                    imgIcon = imgErrorPath;
                    break;

                case "Exclamation":
                case "Warning":
                    imgIcon = imgExclamationPath;
                    break;

                case "Question":
                    imgIcon = imgQuestionPath;
                    break;
            }
            // StretchImage scales the skin image, whatever its size, into the 60 by 60 box.
            objPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            objPictureBox.Width = 60;
            objPictureBox.Height = 60;
            objPictureBox.Image = imgIcon;

        }
        #endregion

        #region Public Functions
        /// <summary>
        /// This is overloaded function which displays the Prompt and the title
        /// </summary>
        public static DialogResult Show(string strPrompt, string strTitle)
        {
            return (CallShow(strPrompt, strTitle, MessageBoxButtons.OK, MessageBoxIcon.None));
        }

        /// <summary>
        /// This is an overloaded function which displays the Prompt along with the title and MessageBox Buttons
        /// </summary>
        public static DialogResult Show(string strPrompt, string strTitle, MessageBoxButtons msgButtons)
        {
            return (CallShow(strPrompt, strTitle, msgButtons, MessageBoxIcon.None));
        }

        /// <summary>
        /// This is an overloaded function which displays the Prompt along with the title, MessageBox Buttons and the images
        /// to display
        /// </summary>
        public static DialogResult Show(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons)
        {
            return (CallShow(strPrompt, strTitle, msgButtons, msgIcons));
        }

        /// <summary>
        /// This is a overloaded functions which displays the Prompt along with the title, icons to display and the 
        /// custom buttons that need to displayed
        /// </summary>
        public static DialogResult Show(string strPrompt, string strTitle, ImgButton[] CustomButtons, MessageBoxIcon msgIcons)
        {
            // The buttons come from the caller and are added to the form as they are. Their Click
            // gets ReturnHandle in addition to any handler already attached.
            return (ShowCustomButtons(strPrompt, strTitle, CustomButtons, msgIcons));
        }

        /// <summary>
        /// Display a Timer which will display a MessageBox for the specified duration
        /// All params similar to the Show Functions
        /// </summary>
        public static DialogResult Show(string strPrompt, string strTitle, MessageBoxButtons msgButtons, MessageBoxIcon msgIcons, int intDisplayTime)
        {
            // intDisplayTime is in milliseconds and serves as both due time and period. The
            // callback stops the repeating period on its first run.
            timerDisplay = new System.Threading.Timer(new TimerCallback(ShowTimeBasedDialog), null, intDisplayTime, intDisplayTime);

            // Returns whatever the form holds when it closes, whether a button or the timer closed
            // it.
            DialogResult objResult = CallShow(strPrompt, strTitle, msgButtons, msgIcons);
            timerDisplay.Dispose();

            return (objResult);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Calling Change with -1 and -1 stops further ticks before
        /// anything else happens. If the user has already answered, ReturnHandle has set
        /// objRoundForm to null, so only the timer is disposed. Any exception is swallowed.
        /// </summary>
        private static void ShowTimeBasedDialog(Object state)
        {
            try
            {
                // Change the Timer's Dueclock
                timerDisplay.Change(-1,-1);

                // Trying to close the Message as auto Message
                RoundForm objForm = objRoundForm;
                if (objForm != null)
                    objForm.BeginInvoke(new MethodInvoker(objForm.Close));

                // Dipose off the Timer
                timerDisplay.Dispose();
            }
            catch
            {
            }
        }
        #endregion
    }
}
