/*
 * Keeps the page address from the constructor and loads it only when the window is activated, not
 * when it is built. The resize handler moves the browser to the top-left corner and sizes it from
 * the window, replacing the designer position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using GallaRia.DotNet.Safari.SafariGUILib;
using AxSHDocVw;

namespace GallaRia.DotNet.Safari.GUI
{
    public class FrmWebInsideZM : MDIClientForm
    {
        private System.ComponentModel.Container components = null;
        private AxWebBrowser axWebBrowserUser;
        private string m_strPath;
        private bool m_bLoaded = false;
        /// <summary>
        /// Stays null and is passed by reference for all four optional navigation arguments.
        /// </summary>
        private object objParam = null;
        public FrmWebInsideZM(string strPath)
        {
            InitializeComponent();

            // Nothing is loaded here, so a bad address only fails on activation.
            m_strPath = strPath;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmWebInsideZM));
            this.axWebBrowserUser = new AxSHDocVw.AxWebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).BeginInit();
            this.SuspendLayout();
            // 
            // axWebBrowserUser
            // 
            this.axWebBrowserUser.Enabled = true;
            this.axWebBrowserUser.Location = new System.Drawing.Point(54, 31);
            this.axWebBrowserUser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWebBrowserUser.OcxState")));
            this.axWebBrowserUser.Size = new System.Drawing.Size(572, 243);
            this.axWebBrowserUser.TabIndex = 36;
            // 
            // FrmWebInsideZM
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(680, 296);
            this.Controls.Add(this.axWebBrowserUser);

            this.Name = "FrmWebInsideZM";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FrmActWeb";
            this.Resize += new System.EventHandler(this.FrmWebInsideZM_Resize);
            this.Activated += new System.EventHandler(this.FrmWebInsideZM_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.axWebBrowserUser)).EndInit();
            this.ResumeLayout(false);
        }
        #region Miscellaneous Controls' Events

        private void FrmWebInsideZM_Resize(object sender, System.EventArgs e)
        {      
            axWebBrowserUser.Top=0;
            axWebBrowserUser.Left=0;
            axWebBrowserUser.Width=this.ClientSize.Width;
            axWebBrowserUser.Height=this.ClientSize.Height;
        }

        private void FrmWebInsideZM_Activated(object sender, System.EventArgs e)
        {
            try
            {
                // Loads the page on the first successful activation only, so returning to this
                // window keeps its in-page state.
                if (m_bLoaded)
                    return;
                axWebBrowserUser.Navigate(m_strPath, ref objParam, ref objParam, ref objParam, ref objParam); 
                m_bLoaded = true;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so activation continues and the browser keeps
                // whatever it showed before.
                GUIContext.AppBugsHandler.Log(ex, false);
            }
        }

        #endregion
    }
}
