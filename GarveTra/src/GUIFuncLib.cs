/*
 * Static helpers that dress Windows Forms controls in the active skin, reorder checked list
 * entries and open help. Each init method copies fonts, images and colors from
 * GUIContext.ActiveSkin onto one control, so the skin has to be in place before a form or button
 * is initialised. initFormImages suits subforms hidden from the taskbar and centred on screen,
 * while initDialogImages suits taskbar-visible dialogs with a background and bottom image, centred
 * on their parent. findByValueInFlexCombo and ShowHelp work only on the control or form passed in
 * and keep no state of their own.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Configuration;

using GallaRia.DotNet.Safari.SafariGUILib;
namespace GarveTra
{
	/// <summary>
	/// Summary description for GUIFuncLib.
	/// </summary>
	public class GUIFuncLib
	{
		/// <summary>
		/// Height forced onto buttons by initImgButton2; initImgButton leaves the height as
		/// designed.
		/// </summary>
		public const int INT_STD_BUTTON_HEIGHT = 24;
		public static System.Diagnostics.Process m_procEmail = null;

		//Swap the selected row with the up or down row
		public static void swapCheckedListItems(CheckedListBox chklstSource,int intIndex1, int intIndex2)
		{
			object objSwap;
			// Both check states are read before any item moves, so each state can be put back on
			// its item at its new index; for example, swapping 2 and 3 when only 2 is checked
			// leaves only 3 checked.
			CheckState cs1 = chklstSource.GetItemCheckState(intIndex1);
			CheckState cs2 = chklstSource.GetItemCheckState(intIndex2);
			objSwap = chklstSource.Items[intIndex2];
			chklstSource.Items[intIndex2] = chklstSource.Items[intIndex1];
			chklstSource.SetItemCheckState(intIndex2, cs1);
			chklstSource.Items[intIndex1] = objSwap;
			chklstSource.SetItemCheckState(intIndex1, cs2);
		}//End of swapCheckedListItems

		public static void  initFormImages(RoundForm frmObj,bool blnIsDialog)
		{
			frmObj.ShowInTaskbar = false;		//Set ShowInTaskbar = FALSE to ensure form does not appear on Taskbar

			frmObj.CaptionFont = GUIContext.ActiveSkin.FONTS_CAPTION;
			frmObj.ImageTitleBar = GUIContext.ActiveSkin.IMAGES_BACK_TITLEBAR;
			frmObj.ImageMinimizeButtonOff = GUIContext.ActiveSkin.IMAGES_MINIMIZED_OFF;
			frmObj.ImageMinimizeButtonOn = GUIContext.ActiveSkin.IMAGES_MINIMIZED_ON;
			frmObj.ImageMaximizeButtonOff = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF1;
			frmObj.ImageMaximizeButtonOn = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON1;
			frmObj.ImageMaximizeButtonOffMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF2;
			frmObj.ImageMaximizeButtonOnMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON2;
			frmObj.ImageCloseButtonOff = GUIContext.ActiveSkin.IMAGES_CLOSEOFF;
			frmObj.ImageCloseButtonOn = GUIContext.ActiveSkin.IMAGES_CLOSEON;
			frmObj.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_FORM;
			frmObj.BackColor=GUIContext.ActiveSkin.COLORS_BACK_SUBFORM;

			frmObj.Icon = GUIContext.ActiveSkin.IMAGES_ICON;
			frmObj.StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Unlike initFormImages, this shows the form in the taskbar, adds the skin background and
		/// bottom images, uses a white back color and centres on the parent instead of the screen.
		/// </summary>
		public static void  initDialogImages(RoundForm frmObj,bool blnIsDialog)
		{
			frmObj.ShowInTaskbar = true;		//Set ShowInTaskbar = true to ensure form appears on Taskbar
			frmObj.BackgroundImage = GUIContext.ActiveSkin.IMAGES_BACK_FORM;

			frmObj.CaptionFont = GUIContext.ActiveSkin.FONTS_CAPTION;
			frmObj.ImageTitleBar = GUIContext.ActiveSkin.IMAGES_BACK_TITLEBAR;
			frmObj.ImageMinimizeButtonOff = GUIContext.ActiveSkin.IMAGES_MINIMIZED_OFF;
			frmObj.ImageMinimizeButtonOn = GUIContext.ActiveSkin.IMAGES_MINIMIZED_ON;
			frmObj.ImageMaximizeButtonOff = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF1;
			frmObj.ImageMaximizeButtonOn = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON1;
			frmObj.ImageMaximizeButtonOffMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_OFF2;
			frmObj.ImageMaximizeButtonOnMinimized = GUIContext.ActiveSkin.IMAGES_MAXIMIZED_ON2;
			frmObj.ImageCloseButtonOff = GUIContext.ActiveSkin.IMAGES_CLOSEOFF;
			frmObj.ImageCloseButtonOn = GUIContext.ActiveSkin.IMAGES_CLOSEON;
			frmObj.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_FORM;
			frmObj.BackColor=Color.White;

			frmObj.Icon = GUIContext.ActiveSkin.IMAGES_ICON;
			frmObj.BottomImage = GUIContext.ActiveSkin.IMAGES_FORM_BOTTOM;
			frmObj.StartPosition = FormStartPosition.CenterParent;
		}

		public static void initImgButton(ImgButton objButton)
		{
			objButton.ImageOff = GUIContext.ActiveSkin.IMAGES_BUTTONOFF;
			objButton.ImageOn = GUIContext.ActiveSkin.IMAGES_BUTTONON;
			objButton.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
			objButton.ShowFocusRect = true;
		}

		/// <summary>
		/// Second button style: fixed height and the second on/off image pair, without touching
		/// ShowFocusRect.
		/// </summary>
		public static void initImgButton2(ImgButton objButton)
		{
			objButton.Height = INT_STD_BUTTON_HEIGHT;
			objButton.ImageOff = GUIContext.ActiveSkin.IMAGES_BUTTON_OFF2;
			objButton.ImageOn = GUIContext.ActiveSkin.IMAGES_BUTTON_ON2;
			objButton.Font = GUIContext.ActiveSkin.FONTS_CONTROL;
		}

		public static void initCombo(FlexComboBox flCombo)
		{
			flCombo.BackGroundColorDropDown = Color.Silver;
			flCombo.BackGroundColorDropDownTwo = Color.White;
			flCombo.Font = GUIContext.ActiveSkin.FONTS_COMBO;
			flCombo.ForeColor = GUIContext.ActiveSkin.COLORS_FORE_CONTROL_TEXT;
			flCombo.DefaultBGColor = GUIContext.ActiveSkin.COLORS_BACK_COMBOBOX_ITEM;
			flCombo.DefaultSelColor = GUIContext.ActiveSkin.COLORS_BACK_COMBOBOX_SELECTED;
			flCombo.ForeSelColor = GUIContext.ActiveSkin.COLORS_FORE_COMBOBOX_SELECTED;
		}

		/// <summary>
		/// Recursive method to set menus as OwnerDraw Menu. The menu items selection can be changed by using custom color assigned to the menu item
		/// This is call everytime a menu is loaded
		/// </summary>
		/// <param name="mnuItem"></param>
		/// <param name="blnValue"></param>
		public static void setMenuOwnerDraw(System.Windows.Forms.MenuItem mnuItem, bool blnValue)
		{
			mnuItem.OwnerDraw = blnValue;
			// Each level sets its children directly and recurses only into children that have
			// their own submenus, so the whole tree below mnuItem ends up with the same OwnerDraw
			// value.
			if(mnuItem.MenuItems.Count > 0)
			{
				foreach(System.Windows.Forms.MenuItem obj in mnuItem.MenuItems)
				{
					obj.OwnerDraw = blnValue;
					if (obj.MenuItems.Count > 0) setMenuOwnerDraw(obj,blnValue);
				}
			}
		}

		/// <summary>
		/// Interate thru the items in flCombo assuming the FlexItemObject to find item with the ItemValue same as the strValue
		/// </summary>
		/// <param name="flCombo"></param>
		/// <param name="strValue"></param>
		/// <param name="blnSelAlso">Select the item found or not</param>
		/// <returns></returns>
		public static int findByValueInFlexCombo(GallaRia.DotNet.Safari.SafariGUILib.FlexComboBox flCombo, string strValue, bool blnSelAlso)
		{
			// Starts at Items.Count and stays there when no ItemValue matches, so a miss returns
			// Items.Count and selects nothing.
			int intSel = flCombo.Items.Count;

			for(int intI = 0; intI < flCombo.Items.Count; intI++)
			{
				// Every item must be a FlexListItem or the cast throws InvalidCastException; the
				// comparison is ordinal and case-sensitive, so "abc" does not match "ABC".
				GallaRia.DotNet.Safari.SafariGUILib.FlexListItem obj = (GallaRia.DotNet.Safari.SafariGUILib.FlexListItem)flCombo.Items[intI];
				if (obj.ItemValue  == strValue)
				{
					intSel = intI;
					break;
				}
			}
			// With an empty list, index 0 is not below a Count of 0, so nothing is selected and 0
			// is still returned.
			if (intSel < flCombo.Items.Count)
			{
				if(blnSelAlso)
					flCombo.SelectedIndex = intSel;
			}
			return intSel;
		}//End of method

		/// <summary>
		/// ShowHelp for a form based on Helppage attribute set in RoundForm when form loads
		/// </summary>
		/// <param name="objRoundForm"></param>
		public static void ShowHelp(RoundForm objRoundForm)
		{
			string strHelpFile;
			// The FolderHelp app setting is taken relative to the startup folder unless it is an
			// absolute path, which Path.Combine then returns alone; a missing key makes ToString
			// throw NullReferenceException.
			strHelpFile = Path.Combine(Application.StartupPath,ConfigurationSettings.AppSettings["FolderHelp"].ToString());
			// The form's caption is used as the keyword looked up in the help index, so renaming a
			// form's title changes which help topic opens.
			Help.ShowHelp(objRoundForm,strHelpFile,HelpNavigator.KeywordIndex ,objRoundForm.Text );
		}
	}
}
