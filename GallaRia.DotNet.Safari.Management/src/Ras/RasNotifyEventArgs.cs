/*
 * Carries to Notify handlers whether a RAS change was a connection or a disconnection.
 */
using System;

namespace GallaRia.DotNet.Safari.Management.Ras
{
   
    public class RasNotifyEventArgs : EventArgs
	{
        public RasNotification Notification;
        /// <summary>
        /// Leaves Notification at the enum's default value.
        /// </summary>
        public RasNotifyEventArgs() : base()
        {
        }
        public RasNotifyEventArgs(RasNotification notification) : base() 
        {
            Notification = notification;
        }
	}

}
