/*
 * Builds the File menu's Import, Export and Exit commands with their contact import/export
 * submenus, then refreshes which submenu items are enabled or visible. createFileMenus creates the
 * MenuCommand fields and wires their Click handlers. It must run before checkFileMenus, which
 * reads those fields. checkFileMenus gates the SIM items on the GPRS device, SIM state and
 * connection, and the Outlook items on whether Outlook is found. It always hides Lotus Notes, and
 * hides the Outlook items for one OEM card.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;


using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Management;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;
using System.Runtime.ExceptionServices;

namespace GallaRia.DotNet.Safari.GUI
{
	public partial class FrmMDI
	{
		private void createFileMenus()
		{
			// Items appear in the order they are added. The leading & makes the first letter of
			// the localized caption the mnemonic.
			menuCommandImport								= new MenuCommand("&" + GUIContext.ActiveLang.getString(Common.Import));
			menuCommandFile.MenuCommands.Add(menuCommandImport);

			menuCommandExport								= new MenuCommand("&" + GUIContext.ActiveLang.getString(Common.Export));
			menuCommandFile.MenuCommands.Add(menuCommandExport);

			// Replace inserts & before every occurrence of the letter and is case-sensitive, so a
			// caption "Exit" becomes "E&xit". If the localized text lacks that letter, no mnemonic
			// is set.
			menuCommandExit									= new MenuCommand(GUIContext.ActiveLang.getString(Common.Exit).Replace("x", "&x"));
			menuCommandExit.Click							+= new EventHandler(menuCommandExit_Click);
			menuCommandFile.MenuCommands.Add(menuCommandExit);


			menuCommandImpFromFile							= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_From_File).Replace("F", "&F"));
			menuCommandImpFromFile.Click					+= new EventHandler(menuCommandImpFromFile_Click);
			menuCommandImport.MenuCommands.Add(menuCommandImpFromFile);

			menuCommandImpFromSIM							= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_From_SIM_Card).Replace("S", "&S"));
			menuCommandImpFromSIM.Click						+= new EventHandler(menuCommandImpFromSIM_Click);
			menuCommandImport.MenuCommands.Add(menuCommandImpFromSIM);

			menuCommandImpFromOutlook						= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_From_Outlook).Replace("O", "&O"));
			menuCommandImpFromOutlook.Click					+= new EventHandler(menuCommandImpFromOutlook_Click);
			menuCommandImport.MenuCommands.Add(menuCommandImpFromOutlook);

			menuCommandImpFromOutlookExpress				= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_From_Outlook_Express).Replace("u", "&u"));
			menuCommandImpFromOutlookExpress.Click			+= new EventHandler(menuCommandImpFromOutlookExpress_Click);
			menuCommandImport.MenuCommands.Add(menuCommandImpFromOutlookExpress);

			
			// Lotus Notes items are created disabled, and checkFileMenus also hides them.
			menuCommandImpFromLotusNotes					= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_From_Lotus_Notes).Replace("L", "&L"));
			menuCommandImpFromLotusNotes.Enabled			= false;
			menuCommandImpFromLotusNotes.Click				+= new EventHandler(menuCommandImpFromLotusNotes_Click);
			menuCommandImport.MenuCommands.Add(menuCommandImpFromLotusNotes);



			menuCommandExpToFile							= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_To_File).Replace("F", "&F"));
			menuCommandExpToFile.Click						+= new EventHandler(menuCommandExpToFile_Click);
			menuCommandExport.MenuCommands.Add(menuCommandExpToFile);

			menuCommandExpToSIM								= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_To_SIM_Card).Replace("S", "&S"));
			menuCommandExpToSIM.Click						+= new EventHandler(menuCommandExpToSIM_Click);
			menuCommandExport.MenuCommands.Add(menuCommandExpToSIM);

			menuCommandExpToOutlook							= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_To_Outlook).Replace("O", "&O"));
			menuCommandExpToOutlook.Click					+= new EventHandler(menuCommandExpToOutlook_Click);
			menuCommandExport.MenuCommands.Add(menuCommandExpToOutlook);

			menuCommandExpToLotusNotes						= new MenuCommand(GUIContext.ActiveLang.getString(Common.Contacts_To_Lotus_Notes).Replace("L", "&L"));
			menuCommandExpToLotusNotes.Enabled				= false;
			menuCommandExpToLotusNotes.Click				+= new EventHandler(menuCommandExpToLotusNotes_Click);
			menuCommandExport.MenuCommands.Add(menuCommandExpToLotusNotes);
		}

		private void checkFileMenus()
		{
			bool	blnInitialized;

			blnInitialized	= true;
            Device objDevice;

            objDevice = GUIFuncLib.getDevWrapper(ProfileDetails.GPRS);
            // SIM import and export need a selected device, a completed SIM operation, an enabled
            // and fully initialized device, SMSConfigured, and CanCallSIMFuncs true.
            // blnInitialized is always true, so that last test is just the flag itself.
            if (objDevice != null)
			{
				menuCommandImpFromSIM.Enabled	= menuCommandExpToSIM.Enabled = 
					objDevice.SelectedHDevIndex != -1 && ((ISIM)objDevice).GetSIMStatus() == SIMStatus.SIM_OK && 
					objDevice.IsDeviceEnabled && ((ISIM)objDevice).SMSConfigured && ((ISIM)objDevice).DeviceFullyInitialized && GUIContext.AppConStatus.CanCallSIMFuncs == blnInitialized;
			}
			else
			{
				menuCommandImpFromSIM.Enabled	= menuCommandExpToSIM.Enabled = false;
			}

            // This second pass can only narrow the result: SIM access is withdrawn while a network
            // is connected over GPRS. ActiveDevice is read only when IsNetworkConnected is true,
            // so it must be non-null whenever a connection is reported.
            if (menuCommandImpFromSIM.Enabled)
				menuCommandImpFromSIM.Enabled	= menuCommandExpToSIM.Enabled = 
					GUIContext.AppConManager.IsNetworkConnected== false || ! (GUIContext.AppConManager.ActiveDevice.Bearer == ProfileDetails.GPRS);

			// A wizard instance is created only to ask IsOutlookExists. The Outlook Express item
			// is not gated by that answer.
			ImportExportWizard objWizard							= new ImportExportWizard();
			menuCommandImpFromOutlook.Enabled						= menuCommandExpToOutlook.Enabled	= ((IOutlook)objWizard).IsOutlookExists();

			// Lotus Notes items are hidden on every call.
			menuCommandImpFromLotusNotes.Visible					= menuCommandExpToLotusNotes.Visible	= false;

			objWizard												= null;
			// For the OEM edition with the LightSpeed card, the Outlook and Outlook Express items
			// are hidden, and nothing in this method makes them visible again.
			if(GUIContext.ZafariEdition == ZMEdition.OEM)
			{
				if(GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
				{
					menuCommandImpFromOutlook.Visible						= menuCommandExpToOutlook.Visible	= false;
					menuCommandImpFromOutlookExpress.Visible				=  false;
				}
			}
		}
	}
}
