/*
 * Shows a borderless splash form, prepares the shared encryption key and IV, opens the settings
 * file through AppData, sets the UI language, and one second after loading starts Zafari.exe from
 * beside this assembly. The form hides after a further delay, but its message loop keeps running.
 * Each time the child process exits, the handler reopens the settings and then applies pending
 * changes or rolls back through AutoUpdateComponent and relaunches, or else ends the application.
 * A watcher routine kills the child when it is found unresponsive on two checks in a row.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Reflection;
using BraneDor;


#endregion

namespace AppInit
{
	public class FrmMain : System.Windows.Forms.Form
	{

		private bool m_blnTrace;
		public bool Trace
		{
			
			get
			{
				return m_blnTrace;
			}

			set
			{
				m_blnTrace = value;
			}
		}
		
		/// <summary>
		/// Copied into AppData.EncryptAppData, so every save of the settings file is followed by
		/// encryption.
		/// </summary>
		private const bool BLN_ENCRYPTED = true;
		/// <summary>
		/// Milliseconds between watcher checks, so two unresponsive checks in a row lead to a kill
		/// about 5 seconds after the first one.
		/// </summary>
		private const int INT_WATCHER_SLEEP_INTERVAL = 5000;
		/// <summary>
		/// Milliseconds the splash stays on screen after the launch; this time is slept on the UI
		/// thread.
		/// </summary>
		private const int INT_INIT_DELAY = 8000;

		private System.Windows.Forms.Timer tmrLoad;

		private System.ComponentModel.IContainer components;
		private Process m_objZMProc;
		private Thread m_thrdWatcher;
		/// <summary>
		/// Replaced by a new instance in the Exited handler, and the constructor's UpdateError
		/// subscription is on this first instance only.
		/// </summary>
		private AutoUpdateComponent objAutoUpdate = new AutoUpdateComponent();
		
		public FrmMain( )
		{

			InitializeComponent( );

			ShowInTaskbar = false;
			
			objAutoUpdate.UpdateError					+= new UpdateErrorHandler( OnLocalUpdateError );

			// The key and IV must exist before the settings file is opened, because opening may
			// decrypt the file and saving encrypts it with SecurityHandler's key and IV.
			initSecurity( );

			AppData.EncryptAppData = BLN_ENCRYPTED;
			AppData.openDataFile( Path.Combine( Application.StartupPath, "AppData.xml" ) );

			// Set to False on every start and saved at once.
			AppData.writeKey( "FlagCleanShutdown", "False" );
			AppData.saveDataFile( );
			
			// Runs after the file is open because it reads KeyUserLanguage from it.
			setUICulture( );

			Text = GallaRia.DotNet.Safari.Language.LanguageManager.getLanguageManager().getString(GallaRia.DotNet.Safari.Language.Common.Zafari);

			lblStatus.Text = GallaRia.DotNet.Safari.Language.LanguageManager.getLanguageManager().getString(GallaRia.DotNet.Safari.Language.Common.Please_Wait) + "...";
		}
		#region Dispose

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
		#endregion

		private static void setUICulture()
		{
			try
			{
				// If the key is missing or is not a valid culture name, the exception is swallowed
				// and the thread keeps its current UI culture.
				System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(AppData.readKey("KeyUserLanguage"));
				GallaRia.DotNet.Safari.Language.LanguageManager.getLanguageManager().SelectedCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			}
			catch(Exception)
			{
			
			}
		}
		private static void initSecurity()
		{
			byte[] IV;
			byte[] securityKey;
			
			try
			{
				GallaRia.DotNet.Safari.Security.SecurityHandler.SecurityEncoding = typeof(System.Text.UTF8Encoding);
				GallaRia.DotNet.Safari.Security.SecurityHandler.HashEncoding = typeof(System.Text.UnicodeEncoding);
				// The derived key and IV are stored as static SecurityHandler values, which
				// AppData later uses for every decrypt and encrypt.
				securityKey = GallaRia.DotNet.Safari.Security.SecurityHandler.generateKeyIV_SHA1(@"<SECURITY_IV_16>", @"<SECURITY_SALT>", @"<SECURITY_APP_ID>", out IV);
				GallaRia.DotNet.Safari.Security.SecurityHandler.SecurityKey = securityKey;
				GallaRia.DotNet.Safari.Security.SecurityHandler.InitializationVector = IV;
			}
			catch(Exception)
			{
				System.Diagnostics.Trace.WriteLine("Security error !!!");
				Application.Exit();	
			}
		}

		private void WatcherTrace(string strMsg)
		{
			System.Diagnostics.Trace.WriteLine(".");
			System.Diagnostics.Trace.WriteLine(strMsg);
			System.Diagnostics.Trace.WriteLine(".");
		}

		private void ZMProcWatch()
		{
			try 
			{
				int intCounter = 0;

				while (true)
				{
					if (m_blnTrace) 
						WatcherTrace("Watcher is monitoring ZM...");

					// Ends the watcher quietly once the child has exited.
					if (m_objZMProc.HasExited)
						return;

					// As in .NET, a process without a known main window counts as responding (Mono's
					// Responding is always false, and it knows no window handle).
					if (m_objZMProc.MainWindowHandle != IntPtr.Zero && false == m_objZMProc.Responding) 
					{
						// Counts unresponsive checks in a row. For example, if the checks at 0 s
						// and 5 s both fail, the count goes 1 then 2, and the even count triggers
						// the kill. A responsive check resets the count to 0.
						intCounter ++;
						if ((intCounter % 2) == 0) 
						{
							if (m_blnTrace) 
								WatcherTrace("Watcher is killing ZM...");
                            m_objZMProc.Kill();
							// Throwing leaves the loop, and the catch below only traces the
							// message.
							throw new System.ApplicationException("ZM Terminated.");
						}
					}
					else 
					{
						if (intCounter > 0)
							intCounter = 0;
					}

					System.Threading.Thread.Sleep(INT_WATCHER_SLEEP_INTERVAL);
				} 
			}
			catch (Exception exc)
			{
				WatcherTrace("Watcher caught exception: " + exc.Message);
			}
		}

		#region Visual
		
		private System.Windows.Forms.PictureBox pctbxLogo;
		private System.Windows.Forms.Label lblStatus;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmMain));
			this.tmrLoad = new System.Windows.Forms.Timer(this.components);
			this.pctbxLogo = new System.Windows.Forms.PictureBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pctbxLogo.SuspendLayout();
			this.SuspendLayout();
			// 
			// tmrLoad
			// 
			this.tmrLoad.Interval = 1000;
			// 
			// pctbxLogo
			// 
			this.pctbxLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pctbxLogo.Controls.Add(this.lblStatus);
			this.pctbxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pctbxLogo.Image")));
			this.pctbxLogo.Location = new System.Drawing.Point(0, 0);
			this.pctbxLogo.Name = "pctbxLogo";
			this.pctbxLogo.Size = new System.Drawing.Size(450, 312);
			this.pctbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pctbxLogo.TabIndex = 1;
			this.pctbxLogo.TabStop = false;
			// 
			// lblStatus
			// 
			this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStatus.ForeColor = System.Drawing.Color.White;
			this.lblStatus.Location = new System.Drawing.Point(202, 285);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(240, 20);
			this.lblStatus.TabIndex = 3;
			this.lblStatus.Text = "Please wait...";
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FrmMain
			// 
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(450, 312);
			this.Controls.Add(this.pctbxLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FrmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Zafari Mobile";
			this.Load += new System.EventHandler(this.FrmMain_Load);
			this.pctbxLogo.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Startup
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			FrmMain frmMain = new FrmMain();

			string[] args = System.Environment.GetCommandLineArgs();

			if (args.Length > 1) 
			{
				// Watcher tracing is turned on only when the first argument is exactly /ZT.
				if (args[1] == "/ZT") 
					frmMain.Trace = true;
			}
			try 
			{
				Application.Run(frmMain);
			}
			catch(Exception)
			{
			}
		}

		#region Initial load
		private void FrmMain_Load(object sender, System.EventArgs e)
		{   
			// Tick is hooked up here rather than in InitializeComponent. With Interval 1000, the
			// launch happens one second after the form loads.
			tmrLoad.Tick +=new EventHandler(tmrLoad_Tick);
		
			tmrLoad.Enabled = true;
		}

		private void tmrLoad_Tick(object sender, EventArgs e)
		{
			// Disabled first so the timer fires only once.
			tmrLoad.Enabled = false;

			try 
			{
				LaunchZafari();
			}
			catch(Exception)
			{
			}

			// Sleeping here keeps the splash visible for 8 seconds before it hides. The message
			// loop keeps running afterwards, so Exited can relaunch the program.
			Thread.Sleep(INT_INIT_DELAY);
			Hide( );
		}

		#endregion

		#region Event handlers
		private void m_objZMProc_Exited ( object sender, EventArgs e )
		{
			try 
			{
				// unsubscribe from event
				m_objZMProc.Exited -= new EventHandler ( m_objZMProc_Exited );

				// abort the watcher thread...
				if (m_thrdWatcher.IsAlive) 
				{
					// Abort followed by Join makes sure the watcher has stopped before m_objZMProc
					// is replaced.
					m_thrdWatcher.Abort();
                    m_thrdWatcher.Join();
				}

				// Reopened because the settings may have changed while the child ran. readKey
				// returns an empty string for a missing key, and bool.Parse then throws into the
				// outer catch, which ends the application.
				AppData.openDataFile(Path.Combine(Application.StartupPath, "AppData.xml"));
				bool blnApplyChanges = bool.Parse(AppData.readKey("ApplyChanges"));
				
				objAutoUpdate = new AutoUpdateComponent();

				if (blnApplyChanges) 
				{
					try 
					{
						objAutoUpdate.ApplyChanges();
					}
					catch(Exception)
					{
					
					}
					
					// Both flags are cleared even when ApplyChanges failed, so a failed apply is
					// not retried on the next exit.
					AppData.writeKey("ApplyChanges", "False");
					AppData.writeKey("PendingUpdates", "False");
					AppData.saveDataFile();
					AppData.closeDataFile();

					// LaunchZafari subscribes this handler to the new process, so the exit, update
					// and relaunch cycle repeats.
					LaunchZafari();
				}
				else if(objAutoUpdate.IsRollBack)
				{
					try 
					{
						objAutoUpdate.RollBackUpdation();
					}
					catch(Exception)
					{
					
					}

					LaunchZafari();
				}
				else
				{
					// When there is nothing to apply or roll back, the child's exit also ends this
					// launcher.
					Application.Exit( );
				}
			}
			catch(Exception)
			{
				// The handler runs once the process has ended, and Kill on an ended process throws.
				if (!m_objZMProc.HasExited)
					m_objZMProc.Kill();
				m_objZMProc = null;
				Application.Exit( );
			}
		}

		private void OnLocalUpdateError(int intErrorCode, string strErrorMsg)
		{
			
			MessageBox.Show(strErrorMsg, "Auto Update", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
		}
		#endregion

		#region Process magement

		private void LaunchZafari()
		{
			m_objZMProc = new Process();

			// Zafari.exe is looked up beside this assembly, not in the working directory.
			m_objZMProc.StartInfo.FileName = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Zafari.exe");
			m_objZMProc.StartInfo.Arguments = "/START";
			m_objZMProc.Start();

			// ZMProcWatch reads m_objZMProc, so the watcher starts once the process is set; a thread
			// runs only once, so each launch gets a new one.
			m_thrdWatcher = new Thread(new ThreadStart(ZMProcWatch));
			m_thrdWatcher.Start();

			// Exited is raised on this form's thread, which owns the message loop that it ends or keeps.
			m_objZMProc.SynchronizingObject = this;
			m_objZMProc.EnableRaisingEvents = true;
			m_objZMProc.Exited += new EventHandler ( m_objZMProc_Exited );
			// Blocks until the child's message loop is idle, which holds the tick handler until
			// then.
			m_objZMProc.WaitForInputIdle();
		}
		#endregion
		#endregion

	}
}
