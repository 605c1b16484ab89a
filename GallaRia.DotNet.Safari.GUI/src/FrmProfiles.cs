/*
 * Shows connection profiles kept as XML files in per-bearer folders, and lets the user create,
 * edit, view, delete and pick a default profile for each bearer. Loading waits for the first
 * activation: a 500 ms one-shot timer fills the default-profile grid and then builds the tree
 * under Pre-Defined and User-Defined branches. Node tags carry the state: ProfileData on bearer
 * nodes, SpecProfileData on profile nodes, and the string "0" on branch nodes. Selection and
 * right-click store the target node in m_tnodeLast, which every action reads. Each action ends in
 * initState, which clears the shared fields and refreshes the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Configuration;
using System.Reflection;
using System.Threading;
using System.Text.RegularExpressions;
using GallaRia.DotNet.Safari.Language;
using GallaRia.DotNet.Safari.Modules;
using GallaRia.DotNet.Safari.SafariGUILib;


namespace GallaRia.DotNet.Safari.GUI
{
	public class FrmProfiles : RoundForm
	{
		private System.Windows.Forms.TreeView tvwProfiles;
		/// <summary>
		/// Table bound to the grid for property editing; its ColumnChanging handler is detached and
		/// the field set to null by initState and initTreeView.
		/// </summary>
		private DataTable           m_dtSource;
		/// <summary>
		/// Profile object being created, edited or viewed; always cast to SafariProfile when used.
		/// </summary>
		private object              m_objProfile;
        /// <summary>
        /// Root of the PreDefined and UserDefined folders, built from the startup folder and the
        /// FolderProfile app setting.
        /// </summary>
        private string              m_strProfilesPath;
		private System.Windows.Forms.DataGridTableStyle dgstyleProfiles;        
		private CustomDataGrid dgProfile;
		/// <summary>
		/// Node chosen by the last selection, right-click or double-click; the New, Edit, View,
		/// Delete and Set-default actions cast its Tag, and initState resets it to null.
		/// </summary>
		private System.Windows.Forms.TreeNode m_tnodeLast;
		/// <summary>
		/// Bearer node that receives the saved profile: the bearer itself for New, the profile's
		/// parent for Edit and View.
		/// </summary>
		private System.Windows.Forms.TreeNode m_tnodeSave;
		private System.Type m_typProfile;
		/// <summary>
		/// Makes sure the Activated handler starts loading only once.
		/// </summary>
		private bool m_blnActivated;
		/// <summary>
		/// Becomes true only after a save completes; the OK button reads it to decide whether to
		/// close.
		/// </summary>
		private bool m_blnSaved;
		private FlexPanel flexPanelLeft;
		private FlexPanel flexPanelRight;
		private ImgButton imgButtonCancel;
		private ImgButton imgButtonOK;
		private System.Windows.Forms.ContextMenu ctMenuProfile;
		private System.Windows.Forms.MenuItem menuItemNew;
		private System.Windows.Forms.MenuItem menuItemEdit;
		private System.Windows.Forms.MenuItem menuItemDelete;
		private ImgButton imgButtonSave;
		private System.Windows.Forms.MenuItem menuItemView;
		private ImgButton imgButtonNew;
		/// <summary>
		/// One-shot 500 ms timer (interval set in InitializeComponent) that does the slow loading
		/// after the form is shown.
		/// </summary>
		private System.Windows.Forms.Timer tmrGetDetails;
		private System.Windows.Forms.MenuItem menuItemSetDefault;
		private System.Windows.Forms.Label lblStdProf;
		private ImgButton imgButtonDelete;
		private System.ComponentModel.IContainer components;
		 
		/// <summary>
		/// Sets the profile path, then applies localized texts, skin fonts and colours, and
		/// edition-specific visibility to the controls that InitializeComponent created.
		/// </summary>
		public FrmProfiles()
		{
			InitializeComponent();
            // The indexer returns null for a missing FolderProfile key, so ToString throws here
            // and the form cannot be built without that setting.
            m_strProfilesPath = Path.Combine( Application.StartupPath , ConfigurationSettings.AppSettings["FolderProfile"].ToString());
            // Decides whether closing the form rebuilds the main form's location profile menus.
            m_blnDeleted = false;

            GUIFuncLib.initDialogImages(this,false);
				
			this.Text = GUIContext.ActiveLang.getString(Language.Common.Profile_Manager);
			dgProfile.CaptionText = GUIContext.ActiveLang.getString(Language.Common.Bearer);
			dgProfile.BackColor = Color.White;
			dgProfile.Font = new Font(GUIContext.ActiveSkin.FONTS_SUB_MESSAGE.Name,GUIContext.ActiveSkin.FONTS_SUB_MESSAGE.Size - 2);
 
			menuItemDelete.Text = GUIContext.ActiveLang.getString(Language.Common.Delete);
			menuItemEdit.Text = GUIContext.ActiveLang.getString(Language.Common.Edit);
			menuItemNew.Text = GUIContext.ActiveLang.getString(Language.Common.New);
			menuItemView.Text = GUIContext.ActiveLang.getString(Language.Common.View);
			menuItemSetDefault.Text = GUIContext.ActiveLang.getString(Language.Common.SetAsDefault);
			// Professional hides "Set as default"; initState also skips the default grid for that
			// edition.
			if(GUIContext.ZafariEdition == ZMEdition.Professional)
				menuItemSetDefault.Visible = false;

			// The chained assignment gives both controls the skin font, replacing the smaller grid
			// font set a few lines above.
			tvwProfiles.Font = dgProfile.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;

			flexPanelLeft.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_CONTROL;
			flexPanelRight.BorderColor = GUIContext.ActiveSkin.COLORS_BORDER_CONTROL;

			imgButtonOK.Caption = GUIContext.ActiveLang.getString(Language.Common.Profile_Close);
			// The leading "&" matches the access-key form of the designer captions ("&Cancel",
			// "&Save").
			imgButtonCancel.Caption = "&"+GUIContext.ActiveLang.getString(Language.Common.Profile_Cancel); 
			imgButtonSave.Caption = "&"+GUIContext.ActiveLang.getString(Language.Common.Profile_Save); 
			imgButtonNew.Caption = "&"+GUIContext.ActiveLang.getString(Language.Common.New); 
			imgButtonDelete.Caption = "&" + GUIContext.ActiveLang.getString(Language.Common.Delete);
			

			GUIFuncLib.initImgButton2(imgButtonCancel);
			GUIFuncLib.initImgButton2(imgButtonOK);
			GUIFuncLib.initImgButton2(imgButtonSave);
			GUIFuncLib.initImgButton2(imgButtonNew);
			GUIFuncLib.initImgButton2(imgButtonDelete);
			lblStdProf.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			// These four editions are the same set that tmrGetDetails_Tick uses to fill the
			// default-profile grid, so the hint text matches what the grid shows.
			if(GUIContext.ZafariEdition == ZMEdition.Standard
				|| GUIContext.ZafariEdition == ZMEdition.StandardForCloud
                || GUIContext.ZafariEdition == ZMEdition.OEM
                || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
				lblStdProf.Text = GUIContext.ActiveLang.getString(Language.Common.StandardProfSel);
			else
				lblStdProf.Text = GUIContext.ActiveLang.getString(Language.Common.ProfessionalProfSel);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container, which owns the timer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		//---------------------------------------------------------------
		private void addProfileNodes()
		{
			// The tag "0" marks a branch node; showContextMenu parses it to zero, so branch nodes
			// that have children get no menu.
			TreeNode tnodeRoot = tvwProfiles.Nodes.Add("Profiles");
			tnodeRoot.Tag = "0";
			
			TreeNode tnodePre = tnodeRoot.Nodes.Add("Pre-Defined");
			tnodePre.Tag = "0";
			TreeNode tnodeUser = tnodeRoot.Nodes.Add("User-Defined");
			tnodeUser.Tag  = "0" ;

			// Pre-Defined is filled first; DoEvents lets the form repaint between the two folder
			// scans.
			addBearerNodes(Path.Combine(m_strProfilesPath,"PreDefined"),tnodePre);
			Application.DoEvents();
			addBearerNodes(Path.Combine(m_strProfilesPath,"UserDefined"),tnodeUser);
			// Root and User-Defined open expanded, while Pre-Defined stays collapsed.
			tnodeRoot.Expand();
			tnodeUser.Expand();
		}

		/// <summary>
		/// Adds one node per bearer folder under tnodeParent and one child per loadable XML
		/// profile. It first creates any missing bearer folders, so every supported bearer appears
		/// even when it has no files.
		/// </summary>
		private void addBearerNodes(string strPath, TreeNode tnodeParent)
		{
			// Paired with EndUpdate at the end, which also runs when the folder is missing, so the
			// tree is never left in update mode.
			tvwProfiles.BeginUpdate();

			if(Directory.Exists (strPath))
			{
				string[] strBearerNames,strBearers,strFiles;
				Type[] typs;
				string strName;
				int k,i;
				TreeNode tnode,tnodeNew;
				 ProfileData pdat;
				 string strBearer; string strStd;

				// A LightSpeed OEM card uses the bearer list as it is; every other setup gets
				// "UMTS" added. For example, {GPRS, LAN} becomes {GPRS, LAN, UMTS}.
				if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
				{
					strBearers = GUIContext.AppConManager.Bearers;
				}
				else
				{
					// One extra slot for the UMTS entry.
					int k1 = GUIContext.AppConManager.Bearers.Length+1;
					strBearers = new string[k1];
					
					for(k =0; k<GUIContext.AppConManager.Bearers.Length;k++)
						strBearers[k] = GUIContext.AppConManager.Bearers[k];
					
					// When the copy loop ends, k equals Bearers.Length, which is the extra last
					// slot.
					strBearers[k] = "UMTS";
				}

				// Blanked entries are skipped below, so no folder is created for them.
				k =0;
				for(;k<strBearers.Length;k++)
				{
					// LightSpeed hides LAN, DIALUP and UMTS, compared in upper case.
					if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
					{
						if(strBearers[k].ToUpper() == "LAN" || strBearers[k].ToUpper() == "DIALUP"  
							|| strBearers[k].ToUpper() == "UMTS")
							strBearers[k] = "";
					}
					// Folders are always created with upper-case names, which is why the UMTS test
					// further down can compare with "UMTS" exactly.
					if(strBearers[k] != string.Empty)
					{
						if(!Directory.Exists(Path.Combine(strPath,strBearers[k].ToUpper())))
						{
							Directory.CreateDirectory(Path.Combine(strPath,strBearers[k].ToUpper()));
						}
					}
				}


				// Lists every subfolder, including ones for unsupported bearers; the match loop
				// below filters those out.
				strBearerNames = Directory.GetDirectories(strPath);
				k = 0;
				for(;k < strBearerNames.Length ;k++)
				{
					if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
					{
						// Applies the same LightSpeed exclusions to the folder's last path
						// segment.
						if(strBearerNames[k].Substring(strBearerNames[k].LastIndexOf(Path.DirectorySeparatorChar)+1).ToUpper() == "LAN"
							|| strBearerNames[k].Substring(strBearerNames[k].LastIndexOf(Path.DirectorySeparatorChar)+1).ToUpper() == "DIALUP"
							|| strBearerNames[k].Substring(strBearerNames[k].LastIndexOf(Path.DirectorySeparatorChar)+1).ToUpper() == "UMTS")
							strBearerNames[k] = "";
					}
					if(strBearerNames[k] != string.Empty )
					{
						if ((File.GetAttributes( strBearerNames[k] ) & FileAttributes.Directory) 
							== FileAttributes.Directory )  
						{
							strStd = "";
							strBearer = "";
							//if Supported Bearers then add
							i = 0;
							// Leaves i equal to Bearers.Length when no bearer matches the folder
							// name; strBearer ends up holding that name either way.
							for(;i < GUIContext.AppConManager.Bearers.Length;i++)
							{
								strBearer  = strBearerNames[k];
								strBearer  = strBearer.Substring(strBearer.LastIndexOf(Path.DirectorySeparatorChar)+1);
								if(strBearer.ToUpper() == GUIContext.AppConManager.Bearers[i].ToUpper())
								{
									break;
								}
							}
							// UMTS is accepted even though it is not in the bearer list; any other
							// folder must match a supported bearer.
							if(strBearer == "UMTS" || i < GUIContext.AppConManager.Bearers.Length)
							{
								if(strBearer == "UMTS")
								{
									tnodeNew = tnodeParent.Nodes.Add(strBearerNames[k].Substring(strBearerNames[k].LastIndexOf(Path.DirectorySeparatorChar)+1).ToUpper()) ;//Get the Bearer
									// UMTS profiles use the GPRS profile type.
									typs = GUIContext.AppConManager.GetProfileType("GPRS");
									// With no registered type, the node gets a null TypeOfProfile,
									// and the loadProfile calls for its files are then given null.
									if(typs.Length > 0)
										pdat = new ProfileData(strBearerNames[k],typs[0]);
									else 
										pdat = new ProfileData(strBearerNames[k],null);
								}
								else
								{	
									tnodeNew = tnodeParent.Nodes.Add(strBearerNames[k].Substring(strBearerNames[k].LastIndexOf(Path.DirectorySeparatorChar)+1).ToUpper()) ;//Get the Bearer
									typs = GUIContext.AppConManager.GetProfileType(tnodeNew.Text);
									if(typs.Length > 0)
										pdat = new ProfileData(strBearerNames[k],typs[0]);
									else 
										pdat = new ProfileData(strBearerNames[k],null);
								}
								if(tnodeParent.Text == "Pre-Defined")
									tnodeNew.Tag = pdat ;
								else
									tnodeNew.Tag = pdat ;
						
								//Get standard profile for this bearer and check
								if(GUIContext.ZafariEdition != ZMEdition.Professional)
									strStd = ProfilesManager.getProfilesManager().getStdProfile(tnodeNew.Text.ToUpper());

								// Only .xml files are treated as profiles.
								strFiles = Directory.GetFiles(strBearerNames[k] ,"*.xml");

								for(i=0 ; i< strFiles.Length; i++)
								{
									try
									{
										// The node shows the ProfileName stored in the file, not
										// the file name; a file that fails to load is logged and
										// gets no node.
										strName = ProfilesManager.getProfilesManager().loadProfile(strFiles[i] ,((ProfileData)tnodeNew.Tag).TypeOfProfile).ProfileName;
						
										tnode = tnodeNew.Nodes.Add(strName);
										// The bearer's default profile is shown in bold; the match
										// is an exact comparison of full path strings.
										if(GUIContext.ZafariEdition != ZMEdition.Professional)
											if(strStd == strFiles[i])
												tnode.NodeFont = new Font(tvwProfiles.Font.Name, tvwProfiles.Font.Size, System.Drawing.FontStyle.Bold);
						 
										// Pre-Defined profiles are marked view-only; the index is
										// the bearer node's position under its branch.
										if(tnodeParent.Text == "Pre-Defined")
											tnode.Tag = new SpecProfileData(strFiles[i],tnodeNew.Index,true);//tnodeNew.Index  to get back Bearer node
										else
											tnode.Tag = new SpecProfileData(strFiles[i],tnodeNew.Index,false);
									}
									catch(Exception ex)
									{
										GUIContext.AppBugsHandler.Log(ex,false);
									}
								}
							}
						}
					}
				}
			}

			tvwProfiles.EndUpdate();
		}


		/// <summary>
		/// Shows the right-click menu for the node under the mouse. A user-defined bearer node
		/// offers only New. An editable profile offers Edit, Delete, View and Set default, and a
		/// view-only profile offers View and Set default.
		/// </summary>
		private void showContextMenu(System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode tnode = tvwProfiles.GetNodeAt(e.X,e.Y);

			if (tnode != null && tnode.Tag != null)
			{
				if (tnode.Tag is ProfileData)
				{
					// Pre-Defined bearer nodes show no menu, because no profile can be created
					// there.
					if (tnode.Parent.Text != "Pre-Defined")
					{
						m_tnodeLast           = tnode;
						menuItemNew.Enabled   = true;
						menuItemEdit.Enabled  = menuItemDelete.Enabled = menuItemView.Enabled = false;
						menuItemSetDefault.Enabled = false;
						ctMenuProfile.Show(tvwProfiles, new System.Drawing.Point(e.X, e.Y));
					}
				}
				else if (tnode.Tag is SpecProfileData && (tnode.GetNodeCount(true) == 0 || Int32.Parse(tnode.Tag.ToString()) > 0))
				{
					m_tnodeLast = tnode;

					if (!((SpecProfileData)tnode.Tag).OnlyView)
					{
						menuItemNew.Enabled   = false;
						menuItemEdit.Enabled  = menuItemDelete.Enabled = menuItemView.Enabled = true;
						menuItemSetDefault.Enabled = true;
					}
					else
					{
						menuItemView.Enabled  = true;
						menuItemEdit.Enabled  = menuItemDelete.Enabled = menuItemNew.Enabled = false;
						menuItemSetDefault.Enabled = true;
					}
					ctMenuProfile.Show(tvwProfiles, new System.Drawing.Point(e.X, e.Y));
				}
			}
		}

		/// <summary>
		/// Builds a Network/Profile table with one row per shown bearer plus UMTS, and binds it to
		/// the grid as the default-profile view. Any failure is logged and leaves the grid as it
		/// was.
		/// </summary>
		private void getStdProfiles()
		{
			try
			{   
				DataTable dtStds = new DataTable("StdProfiles");
				dtStds.Columns.Add("Network",Type.GetType("System.String"));
				dtStds.Columns.Add("Profile",Type.GetType("System.String"));
                
				DataRow dr;
				string strStd;
				int k1;
				string[] strBearers;
				int k;

				// Unlike addBearerNodes, UMTS is added here even for LightSpeed; the exclusion
				// below then blanks it.
				k1 = GUIContext.AppConManager.Bearers.Length + 1;
				strBearers = new string[k1];
				for (k =0; k<GUIContext.AppConManager.Bearers.Length;k++)
							strBearers[k] = GUIContext.AppConManager.Bearers[k];
				strBearers[k] = "UMTS";
				k =0;
				for(;k<strBearers.Length;k++)
				{
					// These are exact, case-sensitive matches against the bearer names.
					if(GUIContext.ZafariEdition == ZMEdition.OEM && GUIContext.ZafariOEMCard == OEMCard.LightSpeed)
					{
						if(strBearers[k] == "LAN" || strBearers[k] == "DIALUP" || strBearers[k] == "UMTS")
							strBearers[k] = "";
					}
					if( strBearers[k] != string.Empty )
					{
						dr = dtStds.NewRow();
						dr["Network"] = strBearers[k];
                        // An empty string means the bearer has no default; otherwise the value is
                        // the file path that loadProfile reads below.
                        strStd = ProfilesManager.getProfilesManager().getStdProfile(strBearers[k]);
                        if (strStd == string.Empty)
							dr["Profile"] = GUIContext.ActiveLang.getString(Language.Common.NoDefSelected);
						else
						{
							try
							{
								// UMTS loads with the GPRS type. If no type exists, [0] throws,
								// the error is logged and the row shows "no default selected".
								if(strBearers[k]=="UMTS")
									dr["Profile"] = ProfilesManager.getProfilesManager().loadProfile(strStd,GUIContext.AppConManager.GetProfileType("GPRS")[0]).ProfileName;
								else
									dr["Profile"] = ProfilesManager.getProfilesManager().loadProfile(strStd,GUIContext.AppConManager.GetProfileType(strBearers[k])[0]).ProfileName;
							}
							catch(Exception ex)
							{
								GUIContext.AppBugsHandler.Log(ex,false);
								dr["Profile"] = GUIContext.ActiveLang.getString(Language.Common.NoDefSelected);
							}
						}
						dtStds.Rows.Add(dr);
					}						
				}
				
				if(dtStds != null)
				{
					// Hides the grid's new-row line; the table name "StdProfiles" is the mapping
					// name that setStdGridStyle uses.
					dtStds.DefaultView.AllowNew = false;
					dgProfile.SetDataBinding(dtStds,"");
					// A Tag other than New or Edit makes OK and Cancel skip the save prompt.
					dgProfile.Tag = "StdProfiles";
					setStdGridStyle();
				}
			}
			catch(Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex,false);
			}
		}

        
		/// <summary>
		/// Removes the profile in m_tnodeLast in this order: location references, last-connection
		/// keys, the bearer default, the active device profile, then the file, the node and the
		/// menus. Nothing but initState runs when the file no longer exists.
		/// </summary>
		private void deleteProfile()
		{
			string strPath;
			// m_tnodeLast must be a profile node whose parent is a bearer node carrying
			// ProfileData.
			ProfileData pdat = (ProfileData)m_tnodeLast.Parent.Tag;
			strPath = ((SpecProfileData)m_tnodeLast.Tag).OldFileName;

			if(File.Exists(strPath))
			{
				ProfilesManager.getProfilesManager().deleteFromLocationProfiles(strPath);

				// When the stored value under KeyLastProfile equals this path, the three Last keys
				// are cleared and written to disk.
				if(AppData.readKey("KeyLastProfile") == strPath)
				{
					AppData.writeKey("KeyLastBearer","");
					AppData.writeKey("KeyLastLocation","");
					AppData.writeKey("KeyLastProfile","");
					AppData.saveDataFile();
				}

				// Drops the bearer's default only when it points to this file.
				if(ProfilesManager.getProfilesManager().getStdProfile(m_tnodeLast.Parent.Text.ToUpper()) == strPath)
					ProfilesManager.getProfilesManager().deleteFromStdProfile(m_tnodeLast.Parent.Text);

				//Reset the GUIContext.AppConManager.ActiveDevice.Profile
				try
				{
					// The profile is loaded before File.Delete because its name and VPN type must
					// be read from the file. A failure here is logged and the deletion still goes
					// on.
					if(GUIContext.AppConManager.ActiveDevice != null)
					{
						SafariProfile obj1;
						obj1 = ProfilesManager.getProfilesManager().loadProfile(strPath,pdat.TypeOfProfile);

						if(GUIContext.AppConManager.ActiveDevice.Profile.ProfileName == obj1.ProfileName 
							&& GUIContext.AppConManager.ActiveDevice.Profile.TypeOfVPN == obj1.TypeOfVPN)
							GUIContext.AppConManager.ActiveDevice.Profile = null;

					}
				}
				catch(Exception ex1)
				{
					GUIContext.AppBugsHandler.Log(ex1,false);
				}

				File.Delete(strPath);
				m_tnodeLast.Remove();

				// Delete passes an empty new path.
				updateLocProfileMenus(strPath,"",ProfileAction.Deleted);
                m_blnDeleted = true;
			}
			initState();
		}

		/// <summary>
		/// The main form's menus are rebuilt only when updateLocProfiles reports a change.
		/// </summary>
		private void updateLocProfileMenus(string strOldPath,string strNewPath,ProfileAction enAction)
		{
			if(ProfilesManager.getProfilesManager().updateLocProfiles(strOldPath,strNewPath,enAction ))
				GUIContext.SafariMainForm.setLocationProfileMenus();
		}

		/// <summary>
		/// Bolds m_tnodeLast, resets its siblings to the tree font, and stores its file path as the
		/// default under the upper-cased bearer name. The finally block refreshes the grid even
		/// when storing fails.
		/// </summary>
		private void setDefaultStdProfile()
		{
			try
			{
				foreach( TreeNode tnode in m_tnodeLast.Parent.Nodes )
				{
					if(tnode != m_tnodeLast)
						tnode.NodeFont = tvwProfiles.Font;
					else
						m_tnodeLast.NodeFont = new Font(tvwProfiles.Font.Name, tvwProfiles.Font.Size, System.Drawing.FontStyle.Bold);
				}         				
				ProfilesManager.getProfilesManager().setStdProfile(m_tnodeLast.Parent.Text.ToUpper(),((SpecProfileData)m_tnodeLast.Tag).OldFileName);
			}
			catch(Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex,false);
			}
			finally
			{
				getStdProfiles();         
			}
		}

		private void unboldProfileNode(string strBearer)
		{

			TreeNode tnode = tvwProfiles.Nodes[1];
		}

		/// <summary>
		/// Opens the editor for the profile in m_tnodeLast and chooses the dialog from the bearer's
		/// profile type. OK passes the dialog's Tag, parsed as a bool, to saveProfile2 as the "set
		/// as default" choice. Any other result resets the state.
		/// </summary>
		private void editProfile()
		{
			dgProfile.Tag  = "Edit";
			m_tnodeSave = m_tnodeLast.Parent;
			ProfileData pdat = (ProfileData)m_tnodeSave.Tag;

			m_typProfile = pdat.TypeOfProfile;
			dgProfile.CaptionText = GUIContext.ActiveLang.getString(Language.Common.Edit);
			m_objProfile = ProfilesManager.getProfilesManager().loadProfile( ((SpecProfileData)m_tnodeLast.Tag).OldFileName,m_typProfile );
			if(m_objProfile != null)
			{
				DialogResult dlgResult;

				Form objForm = null;

				dlgResult = DialogResult.Cancel;
				// Type.ToString gives the namespace-qualified name, such as "GPRS.GPRSPROFILE"; a
				// type matching none of these leaves objForm null, which counts as Cancel.
				if(m_typProfile.ToString().ToUpper() =="GPRS.GPRSPROFILE") //GPRS profile
				{				
					// The last argument is true when the bearer node is UMTS, so the GPRS dialog
					// knows which bearer it is editing.
					objForm = new FrmGPRSProf(((SafariProfile)m_objProfile) , UserAction.EditUpdate ,GUIContext.ActiveLang.getString(Language.Common.Edit),( m_tnodeSave.Text == "UMTS"));
				}
				else if(m_typProfile.ToString().ToUpper() =="LAN.LANPROFILE") //LAN profile
				{
					objForm = new FrmLANProf(((SafariProfile)m_objProfile) , UserAction.EditUpdate,GUIContext.ActiveLang.getString(Language.Common.Edit));
				}
				else if(m_typProfile.ToString().ToUpper() =="DIALUP.DIALUPPROFILE") //Dailup profile
				{
					objForm = new FrmDialupProf(((SafariProfile)m_objProfile) , UserAction.EditUpdate,GUIContext.ActiveLang.getString(Language.Common.Edit));
				}
				else if(m_typProfile.ToString().ToUpper() =="WLAN.WLANPROFILE") //WLAN profile
				{
					objForm = new FrmWLANProf(((SafariProfile)m_objProfile) , UserAction.EditUpdate,GUIContext.ActiveLang.getString(Language.Common.Edit));
				}
				if(objForm != null)
					dlgResult = objForm.ShowDialog(this);

				if(dlgResult == DialogResult.OK)
					saveProfile2(UserAction.EditUpdate, Boolean.Parse(objForm.Tag.ToString()));
				else
					initState();
			}
		}

		/// <summary>
		/// Same dialog choice as editProfile, but in View mode; the dialog result is ignored and
		/// the state is always reset.
		/// </summary>
		private void viewProfile()
		{
			dgProfile.Tag  = "View";
			m_tnodeSave = m_tnodeLast.Parent;
			ProfileData pdat = (ProfileData)m_tnodeSave.Tag;

			m_typProfile = pdat.TypeOfProfile;
			dgProfile.CaptionText = GUIContext.ActiveLang.getString(Language.Common.View);
			m_objProfile = ProfilesManager.getProfilesManager().loadProfile( ((SpecProfileData)m_tnodeLast.Tag).OldFileName,m_typProfile );
			if(m_objProfile != null)
			{
				DialogResult dlgResult;

				Form objForm = null;

				dlgResult = DialogResult.Cancel;
				if(m_typProfile.ToString().ToUpper() =="GPRS.GPRSPROFILE") //GPRS profile
				{				
					objForm = new FrmGPRSProf(((SafariProfile)m_objProfile) , UserAction.View ,GUIContext.ActiveLang.getString(Language.Common.View), m_tnodeSave.Text == "UMTS");
				}
				else if(m_typProfile.ToString().ToUpper() =="LAN.LANPROFILE") //LAN profile
				{
					objForm = new FrmLANProf(((SafariProfile)m_objProfile) , UserAction.View,GUIContext.ActiveLang.getString(Language.Common.View));
				}
				else if(m_typProfile.ToString().ToUpper() =="DIALUP.DIALUPPROFILE") //Dailup profile
				{
					objForm = new FrmDialupProf(((SafariProfile)m_objProfile) , UserAction.View,GUIContext.ActiveLang.getString(Language.Common.View));
				}
				else if(m_typProfile.ToString().ToUpper() =="WLAN.WLANPROFILE") //WLAN profile
				{
					objForm = new FrmWLANProf(((SafariProfile)m_objProfile) , UserAction.View,GUIContext.ActiveLang.getString(Language.Common.View));
				}
				if(objForm != null)
					dlgResult = objForm.ShowDialog(this);

				initState();
			}
		}

		/// <summary>
		/// m_tnodeLast must be a bearer node here; a new profile object of its type is made with
		/// the type's parameterless constructor and handed to the matching dialog.
		/// </summary>
		private void newProfile()
		{
			// For New, the bearer node itself is the save target, not its parent.
			m_tnodeSave = m_tnodeLast;
			ProfileData pdat = (ProfileData)m_tnodeLast.Tag;

			m_objProfile = Activator.CreateInstance(pdat.TypeOfProfile);
			m_typProfile = pdat.TypeOfProfile;
			dgProfile.CaptionText = GUIContext.ActiveLang.getString(Language.Common.New);
			
			if(m_objProfile != null)
			{
				DialogResult dlgResult;

				Form objForm = null;

				dlgResult = DialogResult.Cancel;
				if(m_typProfile.ToString().ToUpper() =="GPRS.GPRSPROFILE") //GPRS profile
				{				
					objForm = new FrmGPRSProf(((SafariProfile)m_objProfile) , UserAction.NewCreate, GUIContext.ActiveLang.getString(Language.Common.New) ,(m_tnodeSave.Text == "UMTS") );
				}
				else if(m_typProfile.ToString().ToUpper() =="LAN.LANPROFILE") //LAN profile
				{
					objForm = new FrmLANProf(((SafariProfile)m_objProfile) ,  UserAction.NewCreate, GUIContext.ActiveLang.getString(Language.Common.New) );
				}
				else if(m_typProfile.ToString().ToUpper() =="DIALUP.DIALUPPROFILE") //Dailup profile
				{
					objForm = new FrmDialupProf(((SafariProfile)m_objProfile) , UserAction.NewCreate, GUIContext.ActiveLang.getString(Language.Common.New));
				}
				else if(m_typProfile.ToString().ToUpper() =="WLAN.WLANPROFILE") //WLAN profile
				{
					objForm = new FrmWLANProf(((SafariProfile)m_objProfile) , UserAction.NewCreate ,GUIContext.ActiveLang.getString(Language.Common.New));
				}
				if(objForm != null)
					dlgResult = objForm.ShowDialog(this);

				if(dlgResult == DialogResult.OK)
					saveProfile2(UserAction.NewCreate, Boolean.Parse(objForm.Tag.ToString()));
				else
					initState();
			}
		}


		/// <summary>
		/// Checks a proposed grid value against the type named in the row's DataType column. It
		/// sets row and column errors when the check fails and clears them when it passes.
		/// </summary>
		private void m_dtSource_ColumnChanging(object sender ,System.Data.DataColumnChangeEventArgs e)
		{
			//Validate the value
			Type typ = Type.GetType(e.Row["DataType"].ToString());
			bool validValue = false;  String strDisp="";

			try
			{
				validValue = CustomObjectConverter.isValidValue(e.ProposedValue.ToString(), typ);
			}
			catch(Exception ex)
			{
				validValue = false;
                // Only these message keys are translated; any other exception text is shown as it
                // is.
                if (ex.Message == "STR_ERR_BOOL" || ex.Message == "STR_ERR_ENUM" || ex.Message == "STR_ERR_BOOL"||ex.Message == "STR_ERR_INT")
                    strDisp = GUIContext.ActiveLang.getString(ex.Message);
                else
                    strDisp = ex.Message;
			}

			if(!validValue)
			{
				if(typ.IsEnum)
				{
					e.Row.RowError = GUIContext.ActiveLang.getString(Language.Common.PleaseEnterValidValue);
					// For enums, the allowed names are added to the error, for example "...
					// {None,Auto,Manual}".
					e.Row.SetColumnError(e.Column, strDisp +" {" + string.Join(",", Enum.GetNames(typ) ) +"}");
				}
				else
				{
					e.Row.RowError = GUIContext.ActiveLang.getString(Language.Common.PleaseEnterValidValue);
					e.Row.SetColumnError(e.Column, strDisp); 
				}
			}
				
			else
				e.Row.ClearErrors();
		}



		/// <summary>
		/// Layout for the default-profile table: two read-only columns, each half the grid width,
		/// the second 20 px narrower. A 440 px grid gives 220 and 200.
		/// </summary>
		private void setStdGridStyle()
		{
			if( dgProfile.TableStyles.Count > 0)
				dgProfile.TableStyles.Clear();

			dgstyleProfiles = new System.Windows.Forms.DataGridTableStyle();
			// Must equal the DataTable name "StdProfiles", or the grid ignores this style.
			dgstyleProfiles.MappingName = "StdProfiles";
			dgstyleProfiles.GridLineStyle = DataGridLineStyle.Solid;
			dgstyleProfiles.RowHeadersVisible = false;
			dgstyleProfiles.BackColor = Color.White;

			DataGridFlatTextBoxColumn dgftColumn = new DataGridFlatTextBoxColumn(0, "Network", GUIContext.ActiveLang.getString(Language.Common.Network), dgProfile.Width/2, Color.White);
			dgftColumn.ReadOnly = true;
			dgftColumn.TextBox.Enabled= false;			
			dgftColumn.TextBox.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			// In this view m_dtSource is null, so the format handler changes nothing.
			dgftColumn.FormatCellEvent += new FormatCellDelegate(this.dgftColumn_FormatCellEvent);
			
			dgstyleProfiles.GridColumnStyles.Add(dgftColumn);
			
			dgftColumn = new DataGridFlatTextBoxColumn(1, "Profile", GUIContext.ActiveLang.getString(Language.Common.Profile), dgProfile.Width/2 -20, Color.White);
			dgftColumn.ReadOnly = true;
			dgftColumn.TextBox.Enabled	= false;
			dgftColumn.TextBox.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			dgftColumn.FormatCellEvent += new FormatCellDelegate(this.dgftColumn_FormatCellEvent);

			dgstyleProfiles.GridColumnStyles.Add(dgftColumn);

			dgProfile.CaptionText = GUIContext.ActiveLang.getString(Language.Common.DefConProfile);

			dgProfile.TableStyles.Add(dgstyleProfiles);
		}


		/// <summary>
		/// Layout for the property table: the Level and DataType columns are hidden at width 0,
		/// Display is 200 px, and Value is either an editable combo column or a read-only text
		/// column.
		/// </summary>
		private void setGridStyle(bool blnViewOnly)
		{
			if( dgProfile.TableStyles.Count > 0)
				dgProfile.TableStyles.Clear();

			dgstyleProfiles = new System.Windows.Forms.DataGridTableStyle();
			dgstyleProfiles.MappingName = "Profile";
			dgstyleProfiles.GridLineStyle = DataGridLineStyle.Solid;
			dgstyleProfiles.RowHeadersVisible = false;
			dgstyleProfiles.BackColor = Color.White;


			//------------- Level Column---------------
			DataGridTextBoxColumn dtbcColumn = new DataGridTextBoxColumn();
			dtbcColumn.MappingName = "Level";
			dtbcColumn.HeaderText = "Level";
			// Width 0 keeps the column bound, so the handlers can read the level without showing
			// it.
			dtbcColumn.Width = 0;
			dtbcColumn.TextBox.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			dtbcColumn.TextBox.BackColor = Color.White;

			dgstyleProfiles.GridColumnStyles.Add(dtbcColumn);
			//------------- Data Type Column --------
			dtbcColumn = new DataGridTextBoxColumn();
			dtbcColumn.MappingName = "DataType";
			dtbcColumn.HeaderText = "DataType";
			dtbcColumn.ReadOnly = true;
			dtbcColumn.Width = 0;
			dtbcColumn.TextBox.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
			dtbcColumn.TextBox.BackColor = Color.White;
			dgstyleProfiles.GridColumnStyles.Add(dtbcColumn);

			//------------ First Column --------
			DataGridFlatTextBoxColumn dgftColumn = new DataGridFlatTextBoxColumn(2, "Display", GUIContext.ActiveLang.getString(Language.Common.Property), 200, Color.White);
			dgftColumn.ReadOnly = true;
			dgftColumn.TextBox.Enabled = false;
			dtbcColumn.TextBox.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;


			dgftColumn.FormatCellEvent += new FormatCellDelegate(this.dgftColumn_FormatCellEvent);
			dgstyleProfiles.GridColumnStyles.Add(dgftColumn);

			//---------------- Second Column ---------------- 


			if(!blnViewOnly)
			{
				// In edit mode the combo column is used; a 440 px grid makes it 215 px wide.
				DataGridComboBoxColumn dgCom = new DataGridComboBoxColumn(3);				

				dgCom.MappingName = "Value";
				dgCom.HeaderText = GUIContext.ActiveLang.getString(Language.Common.Value);
				dgCom.Width = dgProfile.Width - 225;
				
				dgCom.CellComboBox.Font = dgProfile.Font; 
				
				dgCom.ComboBoxFill +=new ComboFillDelegate(this.dgCom_ComboBoxFill);//Fill code
				dgCom.ComboSelectControl +=new ComboControlSelectDelegate(this.dgCom_ComboSelectControl);			
				
				dgstyleProfiles.GridColumnStyles.Add(dgCom);

				
				// Tab is handled by the grid only in edit mode.
				dgProfile.DisableTAB = true;
			}
			else
			{		
				dtbcColumn = new DataGridTextBoxColumn();
				dtbcColumn.MappingName = "Value";
				dtbcColumn.HeaderText = GUIContext.ActiveLang.getString(Language.Common.Value);
				dtbcColumn.Width = dgProfile.Width - 220;
				dtbcColumn.TextBox.BackColor = Color.White;
				dtbcColumn.TextBox.TabIndex = 0; 
				dtbcColumn.ReadOnly = true;
				dtbcColumn.TextBox.Font = GUIContext.ActiveSkin.FONTS_SUB_MESSAGE;
				dtbcColumn.TextBox.Enabled = false;
				
				// Even in view mode, keystrokes pass through TextBox_KeyPress.
				dtbcColumn.TextBox.KeyPress+=new KeyPressEventHandler(this.TextBox_KeyPress);

				dgstyleProfiles.GridColumnStyles.Add(dtbcColumn);
				dgProfile.DisableTAB = false;
			}


			dgProfile.TableStyles.Add(dgstyleProfiles);
		}


		private void dgComboColumn_SpecialKeyPressed(object sender, KeyEventArgs e)
		{}

		/// <summary>
		/// Validates and writes m_objProfile according to the grid Tag ("New" or "Edit"), then
		/// updates the tree. Any early return leaves m_blnSaved false, so the OK button keeps the
		/// form open.
		/// </summary>
		private void saveProfile()
		{
			try
			{
				TreeNode tnodeNew;
				SafariProfile objProfile = (SafariProfile)m_objProfile;
				ProfileData pdat= (ProfileData)m_tnodeSave.Tag;
				string strPath;

                // Rejects any character other than ASCII letters, digits, whitespace and
                // underscore; "Home 1" passes, "Home-1" fails at the hyphen.
                Regex objRegEx = new Regex( "[^a-zA-Z0-9\\s_]" );

				bool blnVal = false ;

				if(objProfile.ProfileName.Length == 0)
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.PleaseEnterProfName), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
                else if (objRegEx.IsMatch(objProfile.ProfileName.ToString()))
				{
                    DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.Profile_Error), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if(dgProfile.Tag.ToString() == "New")
				{
					//if file exists then already exists
                    if (File.Exists(Path.Combine(Path.Combine(Path.Combine(ProfilesManager.ProfilesRootPath, "UserDefined"), m_tnodeSave.Text), objProfile.ProfileName + ".xml")))
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.ProfileAlreadyExists), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);					
						return ;
					}
				}
				else if(dgProfile.Tag.ToString() == "Edit")
				{
					blnVal = false;
					// For Edit, a duplicate is any sibling, other than the node being edited,
					// whose file base name equals the new profile name.
					foreach( TreeNode tnode in m_tnodeSave.Nodes )
					{
						if(tnode != m_tnodeLast)
						{
							if(Path.GetFileNameWithoutExtension(((SpecProfileData)tnode.Tag).OldFileName) == objProfile.ProfileName)
							{
								blnVal = true;
								break;

							}							
						}
					}         				

					if(blnVal)
					{
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.ProfileAlreadyExists), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);					
						return ;
					}
				}


				// The bearer node's text is compared with the localized WLAN string.
				if(m_tnodeSave.Text == GUIContext.ActiveLang.getString(Language.Common.WLAN))
				{
					try
					{
						MethodInfo mtdInfo = objProfile.GetType().GetMethod("validateProfile");
						// A null target means validateProfile is called as a static method; its
						// inner exception message becomes part of a localized message key.
						mtdInfo.Invoke(null, new object[] { objProfile });
					}
					catch(Exception ex1)
					{ 
						DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.WLAN +"_" + ex1.InnerException.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);					
						return ;
					}

				}

				if(dgProfile.Tag.ToString() == "New")
					ProfilesManager.getProfilesManager().saveProfile(pdat.PathOfProfile,(SafariProfile)m_objProfile ,true);
				else if(dgProfile.Tag.ToString() == "Edit")
				{
					// When the name changed, the old file is moved to the path built from the new
					// name before saving, so the old path no longer holds a file.
					strPath = Path.Combine(pdat.PathOfProfile,((SafariProfile)m_objProfile).ProfileName) + ".xml";
					if(File.Exists(((SpecProfileData)m_tnodeLast.Tag).OldFileName) && ((SpecProfileData)m_tnodeLast.Tag).OldFileName != strPath)
						File.Move(((SpecProfileData)m_tnodeLast.Tag).OldFileName ,strPath );
					ProfilesManager.getProfilesManager().saveProfile(pdat.PathOfProfile,(SafariProfile)m_objProfile ,true);

					// The menus get the old path while the tag still holds it; only after that is
					// OldFileName overwritten.
					updateLocProfileMenus(((SpecProfileData)m_tnodeLast.Tag).OldFileName,strPath,ProfileAction.Edited);

					((SpecProfileData)m_tnodeLast.Tag).OldFileName = strPath;
				}

				if(dgProfile.Tag.ToString() == "New")
				{
					tnodeNew = new TreeNode(objProfile.ProfileName);
					tnodeNew.Tag = new SpecProfileData( Path.Combine(pdat.PathOfProfile,objProfile.ProfileName + ".xml"),m_tnodeSave.Index,false);
					tvwProfiles.BeginUpdate();
					m_tnodeSave.Nodes.Add(tnodeNew);
					tvwProfiles.EndUpdate();
				}
				else if(dgProfile.Tag.ToString() == "Edit")
				{
					tvwProfiles.BeginUpdate();
					m_tnodeLast.Text = objProfile.ProfileName;
					tvwProfiles.EndUpdate();
				}
				
				initState();

				// Set after initState, so the OK handler sees true only when every step above ran.
				m_blnSaved = true;
			}
			catch(Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex,false);
			}
		}

		/// <summary>
		/// Writes the profile returned by an editor dialog, without the name checks saveProfile
		/// makes, and adds or renames its tree node. When blnSelAsDefault is set, it also makes the
		/// profile the bearer default.
		/// </summary>
		private void saveProfile2(UserAction enAction, bool blnSelAsDefault)
		{
			
			try
			{
				TreeNode tnodeNew;
				SafariProfile objProfile = (SafariProfile)m_objProfile;
				ProfileData pdat= (ProfileData)m_tnodeSave.Tag;
				string strPath;
				
				if(enAction == UserAction.NewCreate)
					ProfilesManager.getProfilesManager().saveProfile(pdat.PathOfProfile,objProfile ,true);
				else if(enAction == UserAction.EditUpdate)
				{
					// A rename moves the old file to folder + new name + ".xml" before saving.
					strPath = Path.Combine(pdat.PathOfProfile,objProfile.ProfileName) + ".xml";
					if(File.Exists(((SpecProfileData)m_tnodeLast.Tag).OldFileName) && ((SpecProfileData)m_tnodeLast.Tag).OldFileName != strPath)
						File.Move(((SpecProfileData)m_tnodeLast.Tag).OldFileName ,strPath );
					ProfilesManager.getProfilesManager().saveProfile(pdat.PathOfProfile,(SafariProfile)m_objProfile ,true);

					updateLocProfileMenus(((SpecProfileData)m_tnodeLast.Tag).OldFileName,strPath,ProfileAction.Edited);

					((SpecProfileData)m_tnodeLast.Tag).OldFileName = strPath;
				}

				if(enAction ==  UserAction.NewCreate)
				{
					tnodeNew = new TreeNode(objProfile.ProfileName);
					tnodeNew.Tag = new SpecProfileData( Path.Combine(pdat.PathOfProfile,objProfile.ProfileName + ".xml"),m_tnodeSave.Index,false);
					tvwProfiles.BeginUpdate();
					m_tnodeSave.Nodes.Add(tnodeNew);
					tvwProfiles.EndUpdate();
					// Points m_tnodeLast at the new node, so setDefaultStdProfile marks it and not
					// the bearer.
					m_tnodeLast = tnodeNew;
				}
				else if(enAction ==  UserAction.EditUpdate)
				{
					tvwProfiles.BeginUpdate();
					m_tnodeLast.Text = objProfile.ProfileName;
					tvwProfiles.EndUpdate();
				}
				
				// Must run before initState, which clears m_tnodeLast, the node that
				// setDefaultStdProfile reads.
				if(blnSelAsDefault)
					setDefaultStdProfile();  // set the selected node as Default profile

				initState();

				m_blnSaved = true;				
			}
			catch(Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex,false);
			}
		}


		/// <summary>
		/// Clears only the grid binding and the edited object; the node fields and buttons are left
		/// as they are.
		/// </summary>
		private void initTreeView()
		{
			if(m_dtSource != null)
				m_dtSource.ColumnChanging -=new System.Data.DataColumnChangeEventHandler(this.m_dtSource_ColumnChanging);
					
			dgProfile.DataSource = null;
			m_dtSource = null;
			m_objProfile = null;
		}

		/// <summary>
		/// Returns the form to its idle state: an empty grid Tag, no bound table or edited profile,
		/// no target nodes, and Save and Cancel disabled. Outside Professional the default grid is
		/// rebuilt.
		/// </summary>
		private void initState()
		{
			dgProfile.Tag = "";

			// A new delegate removes the earlier handler, because delegates are equal when their
			// target and method are the same.
			if(m_dtSource != null)
				m_dtSource.ColumnChanging -=new System.Data.DataColumnChangeEventHandler(this.m_dtSource_ColumnChanging);
					
			dgProfile.DataSource = null;
			m_dtSource = null;
			m_objProfile = null;
			// Expanding the bearer node makes a newly added profile visible.
			if(m_tnodeSave != null)
				m_tnodeSave.ExpandAll();
			m_tnodeSave = null;
			m_tnodeLast = null;
			dgProfile.CaptionText = GUIContext.ActiveLang.getString(Language.Common.Bearer);
			
			imgButtonSave.Enabled = false;
			imgButtonCancel.Enabled = false;
			if(GUIContext.ZafariEdition != ZMEdition.Professional)
				getStdProfiles();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates and places the tree, the grid, the buttons and the context menu, and wires every
		/// event handler used in this form.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.flexPanelLeft = new FlexPanel();
			this.tvwProfiles = new System.Windows.Forms.TreeView();
			this.flexPanelRight = new FlexPanel();
			this.lblStdProf = new System.Windows.Forms.Label();
			this.dgProfile = new CustomDataGrid();
			this.imgButtonCancel = new ImgButton();
			this.imgButtonOK = new ImgButton();
			this.ctMenuProfile = new System.Windows.Forms.ContextMenu();
			this.menuItemNew = new System.Windows.Forms.MenuItem();
			this.menuItemEdit = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItemView = new System.Windows.Forms.MenuItem();
			this.menuItemSetDefault = new System.Windows.Forms.MenuItem();
			this.imgButtonSave = new ImgButton();
			this.imgButtonNew = new ImgButton();
			this.tmrGetDetails = new System.Windows.Forms.Timer(this.components);
			this.imgButtonDelete = new ImgButton();
			this.flexPanelLeft.SuspendLayout();
			this.flexPanelRight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgProfile)).BeginInit();
			this.SuspendLayout();
			// 
			// flexPanelLeft
			// 
			this.flexPanelLeft.BorderColor = System.Drawing.Color.Black;
			this.flexPanelLeft.Controls.Add(this.tvwProfiles);
			this.flexPanelLeft.DrawImage = null;
			this.flexPanelLeft.Location = new System.Drawing.Point(8, 32);
			this.flexPanelLeft.Name = "flexPanelLeft";
			this.flexPanelLeft.PanelShape = FlexPanelShape.Rectangle;
			this.flexPanelLeft.Size = new System.Drawing.Size(184, 336);
			this.flexPanelLeft.TabIndex = 3;
			// 
			// tvwProfiles
			// 
			this.tvwProfiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tvwProfiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tvwProfiles.HideSelection = false;
			this.tvwProfiles.ImageIndex = -1;
			this.tvwProfiles.Location = new System.Drawing.Point(8, 8);
			this.tvwProfiles.Name = "tvwProfiles";
			this.tvwProfiles.SelectedImageIndex = -1;
			this.tvwProfiles.Size = new System.Drawing.Size(168, 320);
			this.tvwProfiles.TabIndex = 0;
			this.tvwProfiles.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwProfiles_MouseDown);
			this.tvwProfiles.DoubleClick += new System.EventHandler(this.tvwProfiles_DoubleClick);
			this.tvwProfiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwProfiles_AfterSelect);
			// 
			// flexPanelRight
			// 
			this.flexPanelRight.BorderColor = System.Drawing.Color.Black;
			this.flexPanelRight.Controls.Add(this.lblStdProf);
			this.flexPanelRight.Controls.Add(this.dgProfile);
			this.flexPanelRight.DrawImage = null;
			this.flexPanelRight.Location = new System.Drawing.Point(192, 32);
			this.flexPanelRight.Name = "flexPanelRight";
			this.flexPanelRight.PanelShape = FlexPanelShape.Rectangle;
			this.flexPanelRight.Size = new System.Drawing.Size(456, 336);
			this.flexPanelRight.TabIndex = 4;
			// 
			// lblStdProf
			// 
			this.lblStdProf.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStdProf.Location = new System.Drawing.Point(8, 280);
			this.lblStdProf.Name = "lblStdProf";
			this.lblStdProf.Size = new System.Drawing.Size(440, 48);
			this.lblStdProf.TabIndex = 1;
			this.lblStdProf.Text = "To change a default profile setting";
			// 
			// dgProfile
			// 
			this.dgProfile.BackgroundColor = System.Drawing.Color.White;
			this.dgProfile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dgProfile.CaptionFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dgProfile.CaptionText = "Bearer Name";
			this.dgProfile.ColumnHeadersVisible = false;
			this.dgProfile.DataMember = "";
			this.dgProfile.FlatMode = true;
			this.dgProfile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dgProfile.GridLineColor = System.Drawing.Color.Black;
			this.dgProfile.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgProfile.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgProfile.Location = new System.Drawing.Point(8, 8);
			this.dgProfile.Name = "dgProfile";
			this.dgProfile.SelectionBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
			this.dgProfile.SelectionForeColor = System.Drawing.Color.Black;
			this.dgProfile.Size = new System.Drawing.Size(440, 264);
			this.dgProfile.TabIndex = 0;
			this.dgProfile.CurrentCellChanged += new System.EventHandler(this.dgProfile_CurrentCellChanged);
			// 
			// imgButtonCancel
			// 
			this.imgButtonCancel.AutoSize = false;
			this.imgButtonCancel.Caption = "&Cancel";
			this.imgButtonCancel.CaptionAtBottom = false;
			this.imgButtonCancel.Enabled = false;
			this.imgButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonCancel.ImageOff = null;
			this.imgButtonCancel.ImageOn = null;
			this.imgButtonCancel.Location = new System.Drawing.Point(488, 390);
			this.imgButtonCancel.Name = "imgButtonCancel";
			this.imgButtonCancel.ShowFocusRect = true;
			this.imgButtonCancel.Size = new System.Drawing.Size(72, 20);
			this.imgButtonCancel.TabIndex = 8;
			this.imgButtonCancel.Click += new System.EventHandler(this.imgButtonCancel_Click);
			// 
			// imgButtonOK
			// 
			this.imgButtonOK.AutoSize = false;
			this.imgButtonOK.Caption = "&OK";
			this.imgButtonOK.CaptionAtBottom = false;
			this.imgButtonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonOK.ImageOff = null;
			this.imgButtonOK.ImageOn = null;
			this.imgButtonOK.Location = new System.Drawing.Point(564, 390);
			this.imgButtonOK.Name = "imgButtonOK";
			this.imgButtonOK.ShowFocusRect = true;
			this.imgButtonOK.Size = new System.Drawing.Size(64, 20);
			this.imgButtonOK.TabIndex = 6;
			this.imgButtonOK.Click += new System.EventHandler(this.imgButtonOK_Click);
			// 
			// ctMenuProfile
			// 
			this.ctMenuProfile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemNew,
																						  this.menuItemEdit,
																						  this.menuItemDelete,
																						  this.menuItemView,
																						  this.menuItemSetDefault});
			// 
			// menuItemNew
			// 
			this.menuItemNew.Index = 0;
			this.menuItemNew.Text = "&New";
			this.menuItemNew.Click += new System.EventHandler(this.menuItemNew_Click);
			// 
			// menuItemEdit
			// 
			this.menuItemEdit.Index = 1;
			this.menuItemEdit.Text = "&Edit";
			this.menuItemEdit.Click += new System.EventHandler(this.menuItemEdit_Click);
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 2;
			this.menuItemDelete.Text = "&Delete";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			// 
			// menuItemView
			// 
			this.menuItemView.Index = 3;
			this.menuItemView.Text = "&View";
			this.menuItemView.Click += new System.EventHandler(this.menuItemView_Click);
			// 
			// menuItemSetDefault
			// 
			this.menuItemSetDefault.Index = 4;
			this.menuItemSetDefault.Text = "&Set as Default";
			this.menuItemSetDefault.Click += new System.EventHandler(this.menuItemSetDefault_Click);
			// 
			// imgButtonSave
			// 
			this.imgButtonSave.AutoSize = false;
			this.imgButtonSave.Caption = "&Save";
			this.imgButtonSave.CaptionAtBottom = false;
			this.imgButtonSave.Enabled = false;
			this.imgButtonSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonSave.ImageOff = null;
			this.imgButtonSave.ImageOn = null;
			this.imgButtonSave.Location = new System.Drawing.Point(416, 390);
			this.imgButtonSave.Name = "imgButtonSave";
			this.imgButtonSave.ShowFocusRect = true;
			this.imgButtonSave.Size = new System.Drawing.Size(64, 20);
			this.imgButtonSave.TabIndex = 7;
			this.imgButtonSave.Click += new System.EventHandler(this.imgButtonSave_Click);
			// 
			// imgButtonNew
			// 
			this.imgButtonNew.AutoSize = false;
			this.imgButtonNew.Caption = "&New";
			this.imgButtonNew.CaptionAtBottom = false;
			this.imgButtonNew.Enabled = false;
			this.imgButtonNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonNew.ImageOff = null;
			this.imgButtonNew.ImageOn = null;
			this.imgButtonNew.Location = new System.Drawing.Point(224, 390);
			this.imgButtonNew.Name = "imgButtonNew";
			this.imgButtonNew.ShowFocusRect = true;
			this.imgButtonNew.Size = new System.Drawing.Size(72, 20);
			this.imgButtonNew.TabIndex = 5;
			this.imgButtonNew.Click += new System.EventHandler(this.imgButtonNew_Click);
			// 
			// tmrGetDetails
			// 
			this.tmrGetDetails.Interval = 500;
			this.tmrGetDetails.Tick += new System.EventHandler(this.tmrGetDetails_Tick);
			// 
			// imgButtonDelete
			// 
			this.imgButtonDelete.AutoSize = false;
			this.imgButtonDelete.Caption = "&Delete";
			this.imgButtonDelete.CaptionAtBottom = false;
			this.imgButtonDelete.Enabled = false;
			this.imgButtonDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imgButtonDelete.ImageOff = null;
			this.imgButtonDelete.ImageOn = null;
			this.imgButtonDelete.Location = new System.Drawing.Point(304, 390);
			this.imgButtonDelete.Name = "imgButtonDelete";
			this.imgButtonDelete.ShowFocusRect = true;
			this.imgButtonDelete.Size = new System.Drawing.Size(72, 20);
			this.imgButtonDelete.TabIndex = 9;
			this.imgButtonDelete.Click += new System.EventHandler(this.imgButtonDelete_Click);
			// 
			// FrmProfiles
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(8, 19);
			this.ClientSize = new System.Drawing.Size(656, 424);
			this.Controls.Add(this.imgButtonDelete);
			this.Controls.Add(this.imgButtonNew);
			this.Controls.Add(this.imgButtonSave);
			this.Controls.Add(this.imgButtonCancel);
			this.Controls.Add(this.imgButtonOK);
			this.Controls.Add(this.flexPanelRight);
			this.Controls.Add(this.flexPanelLeft);
			this.DockPadding.Top = 24;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "FrmProfiles";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Profiles Manager";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmProfiles_Closing);
			this.Load += new System.EventHandler(this.FrmProfiles_Load);
			this.Activated += new System.EventHandler(this.FrmProfiles_Activated);
			this.Controls.SetChildIndex(this.flexPanelLeft, 0);
			this.Controls.SetChildIndex(this.flexPanelRight, 0);
			this.Controls.SetChildIndex(this.imgButtonOK, 0);
			this.Controls.SetChildIndex(this.imgButtonCancel, 0);
			this.Controls.SetChildIndex(this.imgButtonSave, 0);
			this.Controls.SetChildIndex(this.imgButtonNew, 0);
			this.Controls.SetChildIndex(this.imgButtonDelete, 0);
			this.flexPanelLeft.ResumeLayout(false);
			this.flexPanelRight.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgProfile)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Event handling code
		
		/// <summary>
		/// Resets the flags each time the form loads.
		/// </summary>
		private void FrmProfiles_Load(object sender, System.EventArgs e)
		{
			m_blnActivated = false;
			m_blnSaved = false;
		}

		/// <summary>
		/// On the first activation only, fixes the grid height and starts the timer, so loading
		/// begins after the form is on screen.
		/// </summary>
		private void FrmProfiles_Activated(object sender, System.EventArgs e)
		{
			if(!m_blnActivated)
			{				
				m_blnActivated = true;
				dgProfile.Height = 265;
				tmrGetDetails.Enabled = true ;
			}
		}

		private void EndOfNodeLoading(IAsyncResult objAsyncResult)
		{
		}

		/// <summary>
		/// Double-clicking a user-defined profile leaf opens its editor; bearer nodes and
		/// Pre-Defined profiles are ignored.
		/// </summary>
		private void tvwProfiles_DoubleClick(object sender, System.EventArgs e)
		{
			TreeNode tnode = tvwProfiles.SelectedNode;

			
			if(tnode != null &&  tnode.Tag != null)
			{
				if(tnode.Tag is ProfileData)
				{
					return;
				}
				else if(tnode.Tag is SpecProfileData && tnode.Parent.Parent.Text != "Pre-Defined")
				{
					if(tnode.GetNodeCount(true) == 0 &&  tnode.Parent.Text.IndexOf("Defiend")<1 )
					{
						m_tnodeLast = tnode;
						editProfile();
					}
				}
			}
		}

		/// <summary>
		/// initState runs first and clears m_tnodeLast, which is set again only for bearer nodes.
		/// Under Pre-Defined, New and Delete stay disabled; a user bearer enables New, and a user
		/// profile enables Delete.
		/// </summary>
		private void tvwProfiles_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			initState();

			TreeNode tnode = e.Node;

			if(tnode != null)
			{
				if(tnode.Tag != null)
				{
					if(tnode.Tag is ProfileData)
					{
						m_tnodeLast = tnode;
						// A "Pre" substring in the parent branch's text marks the Pre-Defined
						// branch.
						if(tnode.Parent.Text.IndexOf("Pre") >= 0)
						{
							imgButtonNew.Enabled = false;
							imgButtonDelete.Enabled = false;
						}
						else
						{
							imgButtonNew.Enabled = true;
							imgButtonDelete.Enabled = false;
						}
					}
					else if(tnode.Tag is SpecProfileData )
					{
						if(tnode.Parent.Parent.Text.IndexOf("Pre") >= 0)
						{
							imgButtonNew.Enabled = false;
							imgButtonDelete.Enabled = false;
						}
						else
						{
							imgButtonNew.Enabled = false;
							imgButtonDelete.Enabled = true;
						}
					}
					else
					{
						imgButtonNew.Enabled = false;
						imgButtonDelete.Enabled = false;
						m_tnodeLast = null;
					}

				}
				else
				{					
					imgButtonNew.Enabled = false;
					imgButtonDelete.Enabled = false;
					m_tnodeLast = null;
				}
			}
			else
				m_tnodeLast = null;
		}

		/// <summary>
		/// Only the right button opens the menu; showContextMenu finds the node by hit-testing the
		/// mouse position.
		/// </summary>
		private void tvwProfiles_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Right)
				showContextMenu(e);
		}

		/// <summary>
		/// m_tnodeLast was set by showContextMenu just before the menu opened.
		/// </summary>
		private void menuItemNew_Click(object sender, System.EventArgs e)
		{
			if(m_tnodeLast.Tag is ProfileData)
				newProfile(); 		
		}
		/// <summary>
		/// Falls back to the selected node when nothing is stored, and only a bearer node can start
		/// a new profile.
		/// </summary>
		private void imgButtonNew_Click(object sender, System.EventArgs e)
		{
			if(m_tnodeLast == null)
			{
				if( tvwProfiles.SelectedNode != null)
					m_tnodeLast = tvwProfiles.SelectedNode;
				else
				{
					DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SelBearerCreateProfile), Text, MessageBoxButtons.OK);
					return;
				}
			}

			if(m_tnodeLast.Tag is ProfileData)
				newProfile(); 		
			else
				DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.SelBearerCreateProfile), Text, MessageBoxButtons.OK);
		}


		private void menuItemEdit_Click(object sender, System.EventArgs e)
		{
			editProfile();
		}

		private void menuItemSetDefault_Click(object sender, System.EventArgs e)
		{
			setDefaultStdProfile();
		}


		private void menuItemView_Click(object sender, System.EventArgs e)
		{
			viewProfile();
		}
		
		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			deleteProfile();
		}

		
		/// <summary>
		/// Indents each Display cell by its Level and bolds heading rows. For levels [0,0,1,1,0],
		/// row 0 is always bold, row 1 is bold because the next level 1 is greater than 0, and rows
		/// 2 to 4 are not. The last row compares with 1.
		/// </summary>
		private void dgftColumn_FormatCellEvent(object sender, DataGridFlatTextBoxEventArgs e)
		{
			if(m_dtSource != null)
			{
				// ItemArray[0] is the Level column.
				int i = Int32.Parse(m_dtSource.Rows[e.Row].ItemArray[0].ToString());
				int n;
				if(e.Row>0 && e.Row < m_dtSource.Rows.Count - 1)
					n = Int32.Parse(m_dtSource.Rows[e.Row+1].ItemArray[0].ToString());
				else
					n = 1;

				if(e.Col == 2 )
				{
					if(i < n || e.Row == 0)
						e.CellFont = new Font(dgProfile.Font.Name,dgProfile.Font.Size,System.Drawing.FontStyle.Bold);
				}

				e.PrefixSpace = i;
			}
		}

		/// <summary>
		/// The else branches bind to the nearest if. With New or Edit, Yes saves and closes only
		/// when the save succeeded, and No closes without saving. Any other Tag closes at once.
		/// </summary>
		private void imgButtonOK_Click(object sender, System.EventArgs e)
		{

			if(dgProfile.Tag != null)
			{
				if(dgProfile.Tag.ToString() == "New" || dgProfile.Tag.ToString() == "Edit")
				if(DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.Profile_ConfirmSave), this.Text , MessageBoxButtons.YesNo,MessageBoxIcon.Question) ==  DialogResult.Yes)
				{
					m_blnSaved = false;
					saveProfile();
					if(m_blnSaved)
					{ 
						m_blnSaved = false;
						this.Close();
					}
				}
				else
					this.Close();
				else
					this.Close();
			}
			else
				this.Close();
		}

		/// <summary>
		/// DoEvents lets pending messages run before the save reads the profile.
		/// </summary>
		private void imgButtonSave_Click(object sender, System.EventArgs e)
		{
			Application.DoEvents();
			saveProfile();
		}

		/// <summary>
		/// Offers to save a New or Edit in progress, then always returns to the idle state.
		/// </summary>
		private void imgButtonCancel_Click(object sender, System.EventArgs e)
		{
			if(dgProfile.Tag.ToString() == "New" || dgProfile.Tag.ToString() == "Edit")
			{
				DialogResult dr = DisplayMessage.Show(GUIContext.ActiveLang.getString(Language.Common.Profile_ConfirmSave), this.Text , MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(dr ==  DialogResult.Yes)
				{
					Application.DoEvents();
					saveProfile();
				}
			}
			initState();
		}

        /// <summary>
        /// Set by deleteProfile; the Closing handler then rebuilds the main form's menus once.
        /// </summary>
        bool m_blnDeleted;

		private void FrmProfiles_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            if (m_blnDeleted)
				GUIContext.SafariMainForm.setLocationProfileMenus();

		}
		#endregion

		/// <summary>
		/// Swallows keystrokes in level-0 rows whose DataType is not System.String. A level-0 Int32
		/// row takes no typing, while a level-0 String row does.
		/// </summary>
		private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(m_dtSource.Rows[dgProfile.CurrentCell.RowNumber].ItemArray.GetValue(0).ToString() == "0")
				if(m_dtSource.Rows[dgProfile.CurrentCell.RowNumber].ItemArray.GetValue(1).ToString() != "System.String")
					e.Handled = true;
		}

		/// <summary>
		/// Moves focus out of columns 0–2 into the Value column 3. If the next row is a heading,
		/// because its level is lower than the row after it, focus moves down one row. For example,
		/// at row 4 with row 5 at level 0 and row 6 at level 1, focus goes to (5,3). Setting
		/// CurrentCell fires this handler again, and column 3 ends the loop.
		/// </summary>
		private void dgProfile_CurrentCellChanged(object sender, System.EventArgs e)
		{
			//This happends for the second column
			//With a level 0 column which cannnot be edited
			//If the next column is not level 1 then move to the next row
			//else move right on the same

			try
			{
				if(m_dtSource != null)
					if(dgProfile.CurrentCell.ColumnNumber == 0 
						|| dgProfile.CurrentCell.ColumnNumber == 1
						|| dgProfile.CurrentCell.ColumnNumber == 2)
						if(dgProfile.CurrentCell.RowNumber < m_dtSource.Rows.Count - 2)
							if(Int32.Parse(m_dtSource.Rows[dgProfile.CurrentCell.RowNumber + 1]["Level"].ToString()) 
								< Int32.Parse(m_dtSource.Rows[dgProfile.CurrentCell.RowNumber +2]["Level"].ToString())
								)
								dgProfile.CurrentCell = new DataGridCell(dgProfile.CurrentCell.RowNumber+1,3);
							else
							{
								dgProfile.CurrentCell = new DataGridCell(dgProfile.CurrentCell.RowNumber,3);
								return;
							}				
						else
						{
							dgProfile.CurrentCell = new DataGridCell(dgProfile.CurrentCell.RowNumber,3);
							return;
						}
				
			}
			catch(Exception ex)
			{
				GUIContext.AppBugsHandler.Log(ex,false);
			}
		}

		/// <summary>
		/// The timer is disabled first, so loading runs once; the edition test matches the one the
		/// constructor uses for its hint label.
		/// </summary>
		private void tmrGetDetails_Tick(object sender, System.EventArgs e)
		{
			tmrGetDetails.Enabled = false;
			this.Cursor = Cursors.WaitCursor;

			if(GUIContext.ZafariEdition == ZMEdition.Standard 
				|| GUIContext.ZafariEdition == ZMEdition.StandardForCloud
                || GUIContext.ZafariEdition == ZMEdition.OEM
                || GUIContext.ZafariEdition == ZMEdition.Custom_CallaBex)
			{
				getStdProfiles();
                Application.DoEvents();
				dgProfile.Refresh();
			}
			
			addProfileNodes();  
			
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Uses the selected node because AfterSelect does not store profile nodes in m_tnodeLast;
		/// deletion starts without a confirmation prompt.
		/// </summary>
		private void imgButtonDelete_Click(object sender, System.EventArgs e)
		{
			TreeNode tnode = tvwProfiles.SelectedNode;

			if(tnode != null &&  tnode.Tag != null)
			{
				if(tnode.Tag is SpecProfileData)
				{
					m_tnodeLast = tnode;
					deleteProfile();
				}
			}
		}

		/// <summary>
		/// Enum and Boolean rows get the combo list; other rows get the text box with the KeyPress
		/// filter, removed before it is added so a reused box never has the handler twice.
		/// </summary>
		private void dgCom_ComboSelectControl(int intRow, int intCol, out bool blnCtrl, TextBox txtCtrl)
		{
			Type typ = Type.GetType(m_dtSource.Rows[intRow]["DataType"].ToString());
			if(typ.IsEnum || typ == Type.GetType("System.Boolean") )
				blnCtrl = true;
			else
				blnCtrl = false;			

			if(!blnCtrl)
			{	
				txtCtrl.KeyPress-=  new KeyPressEventHandler(this.TextBox_KeyPress);
				txtCtrl.KeyPress+=new KeyPressEventHandler(this.TextBox_KeyPress);

			}
		}

		private void txtCtrl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}

		/// <summary>
		/// Fills the combo with enum names or True/False; any other type leaves it empty.
		/// </summary>
		private void dgCom_ComboBoxFill(FlexComboBox cmb)
		{
			Type typ = Type.GetType(m_dtSource.Rows[dgProfile.CurrentCell.RowNumber]["DataType"].ToString());
			cmb.Items.Clear();

			int j;
			if(typ.IsEnum)
			{
				string[] strVal = Enum.GetNames(typ);
				for( j =0 ; j< strVal.GetLength(0);j++)
				{
					FlexListItem fleVal = new FlexListItem(strVal[j],strVal[j],null);
					cmb.Items.Add(fleVal);
				}
			}
			else if(typ == typeof(Boolean))
			{
					FlexListItem fleVal = new FlexListItem("True","True",null);
					cmb.Items.Add(fleVal);
					fleVal = new FlexListItem("False","False",null);
					cmb.Items.Add(fleVal);
			}
		}


		#region Private classes

		/// <summary>
		/// Tag of a bearer node: the bearer folder and its profile type, which is null when no type
		/// is registered.
		/// </summary>
		private class ProfileData
		{
			public string PathOfProfile;
			public Type   TypeOfProfile;
			public ProfileData()
			{
				PathOfProfile = "";
				TypeOfProfile = null;
			}
			public ProfileData(string strPath,Type typProfile)
			{
				PathOfProfile = strPath;
				TypeOfProfile = typProfile;
			}
		}

		/// <summary>
		/// Tag of a profile node; OldFileName is updated after a rename, and OnlyView marks
		/// Pre-Defined profiles.
		/// </summary>
		private class SpecProfileData
		{
			public string OldFileName;
			public int BearerNodeIndex;
			public bool OnlyView;
			public SpecProfileData()
			{
				OldFileName = "";
				BearerNodeIndex = -1;
				OnlyView = false;
			}
			public SpecProfileData(string strOldFileName,int intBearerNodeIndex,bool blnOnlyView)
			{
				OldFileName = strOldFileName;
				BearerNodeIndex = intBearerNodeIndex;
				OnlyView = blnOnlyView;
			}

		}
		#endregion
	}
}
