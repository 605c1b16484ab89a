using System;
using System.Xml;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace BraneDor
{
	public class AutoUpdateComponent
	{
		//Events Handlers for specifed events

		public event UpdateErrorHandler UpdateError;
		public event InitSessionHandler InitSession;
		public event UpdatesAvailableHandler UpdatesAvailable;
		public event ChangesAppliedHandler ChangesApplied;
		public event UpdatesNotAvailableHandler UpdatesNotAvailable;
		public event DownloadingUpdateHandler DownloadingUpdate;
		public event UpdateDownloadedHandler DownLoaded;		
		public event InvalidURLHandler InvalidURL;
		public event SessionCompleteHandler AutoUpdateSessionComplete;
		int m_intCurrentBatchNo=0;
		//absolute paths of directories
		private string m_strPath=AppDomain.CurrentDomain.BaseDirectory ;

		//xml reference object
		private XmlDocument m_objXmlDoc=new XmlDocument();
		//Webservice proxy
		public Autoupdate.AutoUpdateWebService.AutoUpdateWebService proxywebservice=new Autoupdate.AutoUpdateWebService.AutoUpdateWebService(); 

		//private or protected variables
		private int m_intInterval;
		private static bool m_blnPendingUpdates;
		private bool m_blnRollBack;
		private bool m_blnConnected;
		private string m_strURL;
        string strConfigFile;
		private bool  m_blnCheckDownLoadOnStartup;
		private bool  m_blnCheckApplyChangesOnStartup;
		private bool m_CriticalUpdate;
		private bool m_blnZafariStartup;
		private long m_lngNextDownLoad;
		private long m_lngNextApplyChanges;
		private string m_strCulture;
		

		private System.ComponentModel.Container components = null;
		private string m_strProductKey;
		private int m_intEdition;
		private XmlNodeList m_objXmlNodeList;

		private static bool m_blnStarted;
		private static bool m_blnDownload;
		private static string m_strDownloadIds;
		
		private static bool m_blnErrorOccured=false;
		//methods of this component

		//the container is not used: the config is read as by the default constructor
		public AutoUpdateComponent(System.ComponentModel.IContainer container) : this()
		{
		}
		#region Events
		
		private void OnUpdateError(int intErrorCode,string strErrorMsg) //implementation of event raising
		{
			if(UpdateError!=null) //if there are subscribers
			{
				UpdateError(intErrorCode,strErrorMsg); //pass the event to all subscribers
			}
		}

		private void OnInitalizingSession() //implementation of event raising
		{
			if(InitSession!=null) //if there are subscribers
			{
				InitSession(); //pass the event to all subscribers
			}
		}

		private void OnInvalidURL() //implementation of event raising
		{
			try
			{
				if(InvalidURL!=null) //if there are subscribers
				{
					OnUpdateError(100,"Invalid URL");
					InvalidURL(); //pass the event to all subscribers
				}
			}
			catch(Exception e)
			{
				OnUpdateError(100,e.Message + Environment.NewLine + e.StackTrace);
			}			
		}

		private void OnAutoUpdateSessionComplete()
		{
			if(AutoUpdateSessionComplete!=null) //if there are subscribers
				AutoUpdateSessionComplete();
		}

        private void OnUpdateAvailable(XmlNode objNodeList,XmlNode objUpdateList) //implementation of event raising
		{
			try
			{
				bool blnStartDownloading=false;
				string strDownLoadUpdateIds="";
				long m_lngDownLoadTicks=0;
				bool m_blnCheckDownLoadsonStartup=false;

				if(UpdatesAvailable!=null) //if there are subscribers
				{
					UpdatesAvailable(objNodeList,out blnStartDownloading,out strDownLoadUpdateIds,out m_lngDownLoadTicks,out m_blnCheckDownLoadsonStartup); //pass the event to all subscribers
				
					m_blnDownload=blnStartDownloading;
					m_strDownloadIds=strDownLoadUpdateIds;
					m_lngNextDownLoad=m_lngDownLoadTicks;
					m_blnCheckDownLoadOnStartup=m_blnCheckDownLoadsonStartup;
				}
			}
			catch(Exception e)
			{
				OnUpdateError(100,e.Message + Environment.NewLine + e.StackTrace);
			}
			finally
			{
                objNodeList = objUpdateList;
			}
			
		}
		
		private void OnUpdateNotAvailable() //implementation of event raising
		{
			try
			{
				if(UpdatesNotAvailable!=null) //if there are subscribers
				{
					UpdatesNotAvailable(); //pass the event to all subscribers
				}
			}
			catch(Exception e)
			{
				OnUpdateError(100,e.Message + Environment.NewLine + e.StackTrace);
			}			
		}

		private void OnChangesApplied() //implementation of event raising
		{
			try
			{
				if(ChangesApplied!=null) //if there are subscribers
				{
					ChangesApplied(); //pass the event to all subscribers
				}
			}
			catch(Exception e)
			{
				OnUpdateError(100,e.Message + Environment.NewLine + e.StackTrace);
			}			
		}


		private void OnDownloadingUpdate() //implementation of event raising
		{
			try
			{
				if(DownloadingUpdate!=null) //if there are subscribers
				{
					DownloadingUpdate(); //pass the event to all subscribers
				}
			}
			catch(Exception e)
			{
				OnUpdateError(100,e.Message + Environment.NewLine + e.StackTrace);
			}			
		}

		private void OnSuccessfullyDownLoaded() //implementation of event raising
		{
			try
			{
				if(DownLoaded!=null) //if there are subscribers
				{
					m_intCurrentBatchNo ++;

					((XmlNode)m_objXmlNodeList.Item(0).Attributes["Pending"]).Value="True";
					((XmlNode)m_objXmlNodeList.Item(0).Attributes["BatchId"]).Value= m_intCurrentBatchNo.ToString();
					((XmlNode)m_objXmlNodeList.Item(0).Attributes["ApplyUpdate"]).Value="0";
					((XmlNode)m_objXmlNodeList.Item(0).Attributes["ApplyChangesonZafariStartup"]).Value="False";
					
					m_objXmlDoc.Save(strConfigFile);
					DownLoaded(); //pass the event to all subscribers
				}
			}
			catch(Exception e)
			{
				OnUpdateError(100,e.Message + Environment.NewLine + e.StackTrace);
			}
		}

		#endregion
		//properties	
	
	
		#region properties
		public string WebServiceURL
		{
			get{return m_strURL;}
			set{m_strURL=value;}
		}
		public int Interval
		{
			get{return m_intInterval;}
			set{m_intInterval=value;}
		}

        
		
		public bool Connected 
		{
			get{return m_blnConnected;}
			set{m_blnConnected=value;}
		}
		
		public bool PendingUpdates 
		{
			get{return m_blnPendingUpdates;}
			set{m_blnPendingUpdates=value;}
		}
		
		public bool CriticalUpdate
		{
			get{return m_CriticalUpdate;}
			set{m_CriticalUpdate=value;}
		}
		public bool CanStart
		{
			get{return m_blnStarted;}
		}
		
		public string ProductKey
		{
			get{return m_strProductKey;}
			set{m_strProductKey=value;}
		}
		
		public int Edition
		{
			get{return m_intEdition;}
			set{m_intEdition=value;}
		}
		
		public string Culture
		{
			get{return m_strCulture;}
			set{m_strCulture=value;}
		}
#endregion
		//Applies Changes later on 
		public void ReminderOfApplyChanges(long lngTicks,bool blnOnZafariStartup) 
		{
			if(lngTicks>0)
				((XmlNode)m_objXmlNodeList.Item(0).Attributes["ApplyUpdate"]).Value = lngTicks.ToString();
			((XmlNode)m_objXmlNodeList.Item(0).Attributes["ApplyChangesonZafariStartup"]).Value = blnOnZafariStartup.ToString();
			
			m_lngNextApplyChanges=lngTicks;
			m_blnCheckApplyChangesOnStartup=blnOnZafariStartup;
			m_objXmlDoc.Save(strConfigFile);
		}


		/// <summary>
		/// This function initilizes the membervariables as per the Config file
		/// </summary>
		public AutoUpdateComponent()
		{
			//
			// Required for designer support
			//

			InitializeComponent();
			strConfigFile= m_strPath +@"\AutoUpdateConfig.Xml";
            //local member variales like config file path, config data are being initialized
			m_objXmlDoc.Load(strConfigFile);                        
			
			m_objXmlNodeList=((XmlNode)m_objXmlDoc).SelectNodes("/AutoUpdateConfig/AutoUpdateConfigSettings");
            
			m_blnPendingUpdates = bool.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["Pending"]).Value);
			m_intCurrentBatchNo = int.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["BatchId"]).Value);
			m_lngNextDownLoad=long.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["DownLoadValue"]).Value);
			m_lngNextApplyChanges=long.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["ApplyUpdate"]).Value);
			m_blnCheckDownLoadOnStartup=bool.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["DownLoadonZafariStartup"]).Value);
			m_blnCheckApplyChangesOnStartup=bool.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["ApplyChangesonZafariStartup"]).Value);
			m_blnRollBack =bool.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["RollBack"]).Value);
			m_CriticalUpdate=bool.Parse(((XmlNode)m_objXmlNodeList.Item(0).Attributes["CriticalDownLoads"]).Value);
			m_blnZafariStartup=true;
		}


		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Core function to get updates
		/// </summary> 
		public void CheckUpdates()
		{
			XmlNode objNodeList =null;
			//local flag for checking next download time against next download ticks
			bool blnCheckDownLoadOnStartup=false;

			
			try
			{
				if(m_blnStarted) //started
				{				
					if(!m_blnPendingUpdates) //if there are no pending updates
					{
						if(m_strURL.Trim().Length>0) //url should not be empty
						{
							if (m_blnConnected) //internet connection should be there
							{
								//Getting Update Ids for Downloading only if further downloads not happend before current session. 
								//And checking with user specified option of startup down loads also
									
								blnCheckDownLoadOnStartup =false;
								if (m_blnCheckDownLoadOnStartup && m_blnZafariStartup )
								{
									blnCheckDownLoadOnStartup=true;
									m_blnZafariStartup=false;
								}
								else if(DateTime.Now.Ticks >= m_lngNextDownLoad && 
									!m_blnCheckDownLoadOnStartup )blnCheckDownLoadOnStartup=true;

								if(blnCheckDownLoadOnStartup)
								{

									//Setting params for proxy
									proxywebservice.Url=m_strURL;
									proxywebservice.Timeout = 60000;

									//InitilingSession

									Autoupdate.AutoUpdateWebService.InitSessionData objSessionData= new Autoupdate.AutoUpdateWebService.InitSessionData();

									OnInitalizingSession();
									//Passing Params
									objSessionData.ProductKey=m_strProductKey;
									objSessionData.Edition=m_intEdition.ToString();
									objSessionData.Culture = m_strCulture;
									System.Windows.Forms.Application.DoEvents();

									//Initializing Session
									proxywebservice.InitSession(objSessionData);
						
									System.Windows.Forms.Application.DoEvents();
									//for constructing installed versions file
									XmlDocument objXmlDocParam =new XmlDocument();
									string strXml="<Updates></Updates>";
									objXmlDocParam.Load(new StringReader(strXml));
									XmlDocument objInstallerUpdatesFile=new XmlDocument();
									XmlElement objXmlEle=(XmlElement)objInstallerUpdatesFile.DocumentElement;
									objInstallerUpdatesFile.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"Updates.XML"));
									System.Windows.Forms.Application.DoEvents();
									//Getting Updates
									objNodeList=proxywebservice.GetAvailableUpdates(objInstallerUpdatesFile.DocumentElement,m_intEdition.ToString(),"0",m_strCulture);
									System.Windows.Forms.Application.DoEvents();
									//if there are any pending updates
									if (objNodeList.ChildNodes.Count >0) 
									{
										
										//Raising UpdatesAvailable event
										//this returns the params for further flow
										OnUpdateAvailable(objNodeList,objNodeList);
												
										if(m_blnDownload) //if yes proceds for updation
										{
											
											((XmlNode)m_objXmlNodeList.Item(0).Attributes["CriticalDownLoads"]).Value ="False";
											m_objXmlDoc.Save(strConfigFile);
											m_CriticalUpdate=false;

											int i;                                  
											int intUpdateId;
																					
											//Downloading Updates.  var strDownloadIds is set in based on the events

											for (i=0;i<objNodeList.ChildNodes.Count;i++)
											{		
											
												System.Windows.Forms.Application.DoEvents();
												intUpdateId=int.Parse(((XmlNode)objNodeList.ChildNodes[i].Attributes["Id"]).Value);
                                            
												if(m_strDownloadIds.IndexOf("~" + intUpdateId + "~")>=0)		
												{
													OnDownloadingUpdate();                                                              
                                                     
													if(!m_blnStarted)
													{
														m_blnPendingUpdates=false;
														OnAutoUpdateSessionComplete();
														break;
													}
													else
													{
														System.Windows.Forms.Application.DoEvents();
														byte[] strReceivedXml =  proxywebservice.GetUpdate(intUpdateId);
														System.Windows.Forms.Application.DoEvents(); 

														if(!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive"))
															Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive");
														if(!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\Temp"))
															Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\Temp");
										
														CopyBytetoDisk(strReceivedXml,AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\Temp\\" ,
															intUpdateId.ToString() + "_" + ((XmlNode)objNodeList.ChildNodes[i].Attributes["FileName"]).Value);
							
														m_blnPendingUpdates=true;
										
														XmlElement  objXmlEle1=objXmlDocParam.CreateElement("Update");

														//Update the local config that what was the last critical update downloaded  
														if(((XmlNode)objNodeList.ChildNodes[i].Attributes["Priority"]).Value.ToLower()=="2")
														
														{
															((XmlNode)m_objXmlNodeList.Item(0).Attributes["CriticalDownLoads"]).Value ="True";
															m_objXmlDoc.Save(strConfigFile);
															m_CriticalUpdate = true;
														}

														//Create the temoparary XML File to store the updates.
														for (int k=0;k<= objNodeList.ChildNodes[i].Attributes.Count-1;k++)
															objXmlEle1.SetAttribute(((XmlNode)objNodeList.ChildNodes[i].Attributes[k]).Name,
																((XmlNode)objNodeList.ChildNodes[i].Attributes[k]).Value);

														objXmlEle1.SetAttribute("BatchId",m_intCurrentBatchNo.ToString());
														((XmlNode)objXmlDocParam.DocumentElement).AppendChild((XmlNode)objXmlEle1);

													}
												}
											}
											//if any update files are downloaded save XML and raise the event
											if(m_blnPendingUpdates)
											{
												objXmlDocParam.Save(AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\Temp\\Updates.Xml");
												OnSuccessfullyDownLoaded();
											}
											else
											{
												OnAutoUpdateSessionComplete();
											}
										}
										else//other wise exit and set DownLoadSconStartup to true for future down loads
										{
											((XmlNode)m_objXmlNodeList.Item(0).Attributes["DownLoadValue"]).Value=m_lngNextDownLoad.ToString();
											((XmlNode)m_objXmlNodeList.Item(0).Attributes["DownLoadValue"]).Value=m_lngNextDownLoad.ToString();
											((XmlNode)m_objXmlNodeList.Item(0).Attributes["DownLoadonZafariStartup"]).Value=m_blnCheckDownLoadOnStartup.ToString();
											m_objXmlDoc.Save(strConfigFile);
											OnAutoUpdateSessionComplete();
										}
									}
									else //if there are no pending down loads
									{
										OnUpdateNotAvailable();
										OnAutoUpdateSessionComplete();
									}
								}
								else // take care of if dlls need to be updated on startup and is set to only check the condition
								{
									OnAutoUpdateSessionComplete();
								}
									
							}
							else
							{
								OnAutoUpdateSessionComplete();
							}
						}
						else
						{
							OnInvalidURL();
							OnAutoUpdateSessionComplete();
						}
					}
					else
					{
						//Chck Whether Changes need to be applied based on next downloadvalues, user specified values & current timings.(local time)
						bool blnApplyChanges=false;
						if (m_blnCheckApplyChangesOnStartup && m_blnZafariStartup)
						{
							blnApplyChanges=true;
							m_blnZafariStartup=false;
						}
						else if(DateTime.Now.Ticks >= m_lngNextApplyChanges && 
							!m_blnCheckApplyChangesOnStartup ) blnApplyChanges=true;
						
						if(blnApplyChanges) 
							OnUpdateAvailable(objNodeList,null);
						else
							OnAutoUpdateSessionComplete();

					}

				}
				else
				{
					//if invoked without starting updation
					return ;
				}
			}
			catch(Exception)
			{
				throw;
			}

		}

		/// <summary>
		/// Component starting sessions
		/// </summary>
		public void Start()
		{
			lock(this)
			{
				m_blnStarted=true;
			}
		}

		/// <summary>
		/// Stop updations
		/// </summary>
		public void Stop()
		{
			lock(this)
			{			
				m_blnStarted=false;
			}
		}

		/// <summary>
		/// Copies bytes to Disk
		/// </summary>
		/// <param name="bytearr">Byte array</param>
		/// <param name="strDestinationPath">Path to save</param>
		/// <param name="strFileName">File name created</param>
		private static void CopyBytetoDisk(byte[] bytearr,string strDestinationPath,string strFileName)
		{
			try
			{
				string strFilePath=Path.Combine(strDestinationPath,strFileName);
				EnsureInsideFolder(strDestinationPath,strFilePath);
				FileStream objfilestream= new FileStream(strFilePath,FileMode.Create); 
                
								
				MemoryStream objmemstm=new MemoryStream(bytearr,0,bytearr.Length,true,true);
				objmemstm.WriteTo(objfilestream); 
				objfilestream.Close();

			} 
			catch(Exception )
			{
				throw;
			}
		}

		/// <summary>
		/// Throws if the path does not resolve to a location below the base folder
		/// </summary>
		/// <param name="strBasePath">Base folder</param>
		/// <param name="strPath">Path to check</param>
		private static void EnsureInsideFolder(string strBasePath,string strPath)
		{
			string strFullBase=Path.GetFullPath(strBasePath);
			if(!strFullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
				strFullBase+=Path.DirectorySeparatorChar;
			if(!Path.GetFullPath(strPath).StartsWith(strFullBase,StringComparison.OrdinalIgnoreCase))
				throw new IOException("Path is outside of " + strFullBase + ": " + strPath);
		}


		/// <summary>
		/// Core function for applying changes
		/// </summary>
		public void ApplyChanges()
		{		
			//lcoal variables
			string strFileName;
			string strversion;
			string strClientPath;
			string strPerviousVer;
			int intUpdateId;
			string strDestinationPath;
			XmlDocument objXmlDocParam = new XmlDocument();
			//new nodes for updates	 
			XmlNodeList objXmlNodelst;
			XmlNode objXmlNode;
			XmlElement objXmlEle1;

			//Other private local variables
			string strClientPath1;

			
			XmlDocument AvailableUpdates=new XmlDocument();

			try
			{
				//Creating XML doc objects
				AvailableUpdates.Load(AppDomain.CurrentDomain.BaseDirectory + "Updates.Xml");
				objXmlDocParam.Load(AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\Temp\\Updates.Xml");                 
				objXmlNodelst = ((XmlNode)objXmlDocParam).SelectNodes("/Updates/Update");					
                
                XmlDocument objXmlDoc=new XmlDocument();
                objXmlDoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"UpdatesApplied.Xml"));
                XmlElement objXmlEle;
                
				foreach (XmlNode objNode in objXmlNodelst)
				{                                               
				
					
					strFileName=((XmlNode)objNode.Attributes["FileName"]).Value;
					intUpdateId=int.Parse (((XmlNode)objNode.Attributes["Id"]).Value );
					
					objXmlNode=AvailableUpdates.GetElementById(intUpdateId.ToString());
					strClientPath1=((XmlNode)objNode.Attributes["ClientPath"]).Value + @"\";
					EnsureInsideFolder(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.BaseDirectory + strClientPath1 + strFileName);
					EnsureInsideFolder(AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\Temp\\", AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\Temp\\" + intUpdateId.ToString() + "_" + strFileName);
							
                    objXmlEle=objXmlDoc.CreateElement("UpdatesApplied");
					
					if(objXmlNode !=null) 
						strPerviousVer=((XmlNode)objXmlNode.Attributes["Version"]).Value;
					else //insert same all info applied into Updates.xml also
					{
                        objXmlEle1=AvailableUpdates.CreateElement("Update");
					    
						for(int m=0;m<=objNode.Attributes.Count -1 ;m++)
							objXmlEle1.SetAttribute(((XmlNode)objNode.Attributes[m]).Name,((XmlNode)objNode.Attributes[m]).Value);

						objXmlEle1.SetAttribute("BatchId",m_intCurrentBatchNo.ToString());
				
						((XmlNode)AvailableUpdates.DocumentElement).AppendChild((XmlNode)objXmlEle1);
						strPerviousVer="";
					}

					//Inserting XML node in UpdatesApplied node
					for(int m=0;m<=objNode.Attributes.Count -1 ;m++)
						objXmlEle.SetAttribute(((XmlNode)objNode.Attributes[m]).Name,((XmlNode)objNode.Attributes[m]).Value);

					objXmlEle.SetAttribute("DateTimeApplied",DateTime.Now.ToString());
					objXmlEle.SetAttribute("PerviousVersion",strPerviousVer);
					objXmlEle.SetAttribute("BatchId",m_intCurrentBatchNo.ToString());

					((XmlNode)objXmlDoc.DocumentElement).AppendChild((XmlNode)objXmlEle);
							
				
					//for each update Id in XMLDoc..a. copy to update_Id folder
					//b. apply the update as per clients collection in TOC   	
					strversion=((XmlNode)objNode.Attributes["Version"]).Value;                                        
					strClientPath=((XmlNode)objNode.Attributes["ClientPath"]).Value;						
						
					strDestinationPath=AppDomain.CurrentDomain.BaseDirectory + strClientPath1;

					//destination path where existing file will be updated
					if(!Directory.Exists(strDestinationPath))
						Directory.CreateDirectory(strDestinationPath);

					strDestinationPath= AppDomain.CurrentDomain.BaseDirectory +  "UpdateArchive\\" + intUpdateId +@"\" + strPerviousVer;
                    //destination path where origianl backup files will be saved
					
					
					if(!Directory.Exists(strDestinationPath))
						Directory.CreateDirectory(strDestinationPath);
											
					if(strPerviousVer.Length>0)
					{
						string strSrcPath= AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\" + intUpdateId +"\\" + strPerviousVer + "\\" +  strFileName;
						if(File.Exists(strSrcPath))
							File.Delete(strSrcPath);
							
						//moving origianl files to old update folder
						File.Copy(AppDomain.CurrentDomain.BaseDirectory + strClientPath1 + strFileName,strDestinationPath + "\\" + strFileName,true );
						((XmlNode)objXmlNode.Attributes["Version"]).Value=strversion;
					}
					else
					{
						strDestinationPath= AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\" + intUpdateId + @"\OriginalFiles";
						if(!Directory.Exists(strDestinationPath))Directory.CreateDirectory(strDestinationPath);
						string strSrcPath= AppDomain.CurrentDomain.BaseDirectory + "UpdateArchive\\" + intUpdateId + "\\OriginalFiles\\" + strFileName;
						if(File.Exists(strSrcPath))
							File.Delete(strSrcPath);
						if(File.Exists(AppDomain.CurrentDomain.BaseDirectory + strClientPath1 + strFileName))
							File.Move(AppDomain.CurrentDomain.BaseDirectory + strClientPath1 + strFileName,strDestinationPath + "\\" + strFileName);
					}
					//Apply updates 
					File.Copy(AppDomain.CurrentDomain.BaseDirectory +  "UpdateArchive\\Temp\\" + intUpdateId.ToString() + "_" + strFileName, AppDomain.CurrentDomain.BaseDirectory + strClientPath1 + strFileName,true );  

				}

				//Saving XML docs
				AvailableUpdates.Save(AppDomain.CurrentDomain.BaseDirectory + "Updates.Xml");
				objXmlDoc.Save(AppDomain.CurrentDomain.BaseDirectory + "UpdatesApplied.Xml");

				//Changing info in config file
				m_blnPendingUpdates=false;
				((XmlNode)m_objXmlNodeList.Item(0).Attributes["Pending"]).Value="False";
				
				((XmlNode)m_objXmlNodeList.Item(0).Attributes["RollBack"]).Value="False";				
				m_objXmlDoc.Save(strConfigFile);

				//Raising changes applied event.
				OnChangesApplied();
                
			}
			catch(Exception )
			{
				throw;
			}
			finally
			{
				objXmlDocParam=null;
				AvailableUpdates =null;
				OnAutoUpdateSessionComplete();
			}
            
		}

		public string RootPath
		{
			get{return m_strPath;}
			set{m_strPath=value;}
		}
		public void RollBackUpdation()
		{
			XmlDocument objXmlDoc=new XmlDocument();
			XmlNodeList objXmlDocNodeList;
			
			string strSrcPath="";
			string strTargetPatch="";
			int intBatchId=0;
			int intMaxBatch=0;

			objXmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\UpdatesApplied.XML");
			objXmlDocNodeList=((XmlNode)objXmlDoc).SelectNodes("/Updates/UpdatesApplied");			

			for(int i=0;i<objXmlDocNodeList.Count;i++)
			{
				intBatchId=int.Parse(((XmlNode)objXmlDocNodeList.Item(i).Attributes["BatchId"]).Value);
				if(intBatchId>intMaxBatch) intMaxBatch=intBatchId;
			}

			objXmlDocNodeList=((XmlNode)objXmlDoc).SelectNodes("//UpdatesApplied[@BatchId='" + intMaxBatch + "']") ;//the max batchid is to be passed here;

			for(int i=0;i<objXmlDocNodeList.Count;i++)
			{
				try
				{
					
					strTargetPatch=AppDomain.CurrentDomain.BaseDirectory + ((XmlNode)objXmlDocNodeList.Item(i).Attributes["ClientPath"]).Value.Trim()  + @"\" + ((XmlNode)objXmlDocNodeList.Item(i).Attributes["FileName"]).Value.Trim();					
					strSrcPath= AppDomain.CurrentDomain.BaseDirectory + @"UpdateArchive\" + ((XmlNode)objXmlDocNodeList.Item(i).Attributes["Id"]).Value.Trim()  + @"\" + ((((XmlNode)objXmlDocNodeList.Item(i).Attributes["PerviousVersion"]).Value.Trim()).Length==0 ? "OriginalFiles": ((XmlNode)objXmlDocNodeList.Item(i).Attributes["PerviousVersion"]).Value.Trim() ) + @"\" + ((XmlNode)objXmlDocNodeList.Item(i).Attributes["FileName"]).Value.Trim();
				
					if(File.Exists(strTargetPatch))File.Delete(strTargetPatch);
					if(File.Exists(strSrcPath))File.Copy(strSrcPath,strTargetPatch,true );                  
					// The backup is deleted only once it is copied back, so a failed delete or copy
					// keeps it, and its folder with it.
					if(File.Exists(strSrcPath))File.Delete(strSrcPath);
				}
				catch(Exception ex)
				{
					this.OnUpdateError(200,ex.Message+ex.StackTrace);
				}
				finally
				{
					strSrcPath= AppDomain.CurrentDomain.BaseDirectory + @"UpdateArchive\" + ((XmlNode)objXmlDocNodeList.Item(i).Attributes["Id"]).Value.Trim()  + @"\" + ((((XmlNode)objXmlDocNodeList.Item(i).Attributes["PerviousVersion"]).Value.Trim()).Length==0 ? "OriginalFiles": ((XmlNode)objXmlDocNodeList.Item(i).Attributes["PerviousVersion"]).Value.Trim() );
					if(Directory.Exists(strSrcPath) && Directory.GetFileSystemEntries(strSrcPath).Length==0)Directory.Delete(strSrcPath);
					objXmlDoc.DocumentElement.RemoveChild(objXmlDocNodeList.Item(i));
				}
			}
			objXmlDoc.Save(AppDomain.CurrentDomain.BaseDirectory + "\\UpdatesApplied.XML");
			objXmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Updates.XML");
			objXmlDocNodeList=((XmlNode)objXmlDoc).SelectNodes("//Update[@BatchId='" + intMaxBatch + "']") ;

			for(int i=0;i<objXmlDocNodeList.Count;i++)
			{
				try
				{
					objXmlDoc.DocumentElement.RemoveChild(objXmlDocNodeList.Item(i));
				}
				catch(Exception ex)
				{
					this.OnUpdateError(200,ex.Message+ex.StackTrace);
				}					
					
			}
			objXmlDoc.Save(AppDomain.CurrentDomain.BaseDirectory + "\\Updates.XML");
			
		}

		public bool IsRollBack
		{
			get{return m_blnRollBack;}
			set{m_blnRollBack=value;}
		}
	}
    public delegate void ChangesAppliedHandler();

	public delegate void DownloadingUpdateHandler();

	public delegate void InitSessionHandler();

	public delegate void InvalidURLHandler();

	public delegate void SessionCompleteHandler();

	public delegate void UpdateDownAbortedHandler();

	public delegate void UpdateDownloadedHandler();

	public delegate void UpdateErrorHandler(int intErrorCode,string strErrorMsg);

	public delegate void UpdatesAvailableHandler(XmlNode nodeList,out bool blnStartDownloading,out string strDownLoadUpdateIds,out long lngDownLoadTicks,out bool blnCheckDownLoadsonStartup);

	public delegate void UpdatesNotAvailableHandler();
}
