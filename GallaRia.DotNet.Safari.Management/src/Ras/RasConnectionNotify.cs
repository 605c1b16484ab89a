/*
 * Raises Notify when the number of active RAS connections goes up or down. Both constructors
 * register _NotifyEvent with RasConnectionNotification for connect and disconnect changes. Setting
 * Enabled to true starts a worker thread that waits on the stop and notify events. On each notify
 * signal it re-enumerates, compares the count with the previous snapshot and raises Connection or
 * Disconnection, marshalling through SynchronizingObject when one needs it. Disabling, or Dispose,
 * sets the stop event and joins the thread.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Threading;


namespace GallaRia.DotNet.Safari.Management.Ras
{
    public class RasConnectionNotify : Component
    {
        /// <summary>
        /// When set and InvokeRequired is true, handlers run through its BeginInvoke instead of on
        /// the worker thread.
        /// </summary>
        private ISynchronizeInvoke _SynchronizingObject;
        /// <summary>
        /// Only the length of this snapshot is compared; which connections it holds is never
        /// examined.
        /// </summary>
        private RasConnection[] _OldConns;
        /// <summary>
        /// Auto-reset, so each signal from RAS wakes the loop exactly once.
        /// </summary>
        private AutoResetEvent _NotifyEvent = new AutoResetEvent(false);
        private Thread _NotifyThread;
        /// <summary>
        /// Manual-reset, so it stays signalled until the next StartNotify resets it.
        /// </summary>
        private ManualResetEvent _StopEvent = new ManualResetEvent(false);
        private bool _Enabled = false;

        #region Component Designer generated code
        /// <summary>
        /// Unlike the parameterless constructor, this one also takes a snapshot up front; RunNotify
        /// replaces it anyway when the thread starts.
        /// </summary>
        public RasConnectionNotify(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
            if (!DesignMode) 
            {
                _OldConns = RasConnectionEnumerator.GetConnections();
                // The -1 handle is INVALID_HANDLE_VALUE, which the API takes to mean every
                // connection rather than one.
                Ras.RasCheck(Ras.RasConnectionNotification(
                    (IntPtr)(-1), ((WaitHandle)this._NotifyEvent).Handle,
                    RASNOTIFICATION.RASCN_Connection | RASNOTIFICATION.RASCN_Disconnection));
            }
        }


        public RasConnectionNotify()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
            if (!DesignMode)
            {
                Ras.RasCheck(
                    Ras.RasConnectionNotification((IntPtr)(-1),
                    ((WaitHandle)this._NotifyEvent).Handle,
                    RASNOTIFICATION.RASCN_Connection |
                    RASNOTIFICATION.RASCN_Disconnection
                    )
                    );
            }
        }

        #region Component Designer generated code
        
        //Required by the Component Designer
        
        private System.ComponentModel.Container components = null;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion

        // Events
        public event RasNotifyEventHandler Notify;

        // Properties
        [BrowsableAttribute(false), DescriptionAttribute("get or set SynchronizingObject")]
            public ISynchronizeInvoke SynchronizingObject 
            {
            get 
            {
				// Return the ISynchronizeInvoke object or Nothing if one isn't provided.
				if (_SynchronizingObject == null && base.DesignMode) 
                {
                    // In the designer the root component, typically the form, becomes the default
                    // target, so designed components marshal to it.
                    IDesignerHost host = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
                    if (host != null) 
                    {
                        _SynchronizingObject = host.RootComponent as ISynchronizeInvoke;
                    }
                }
                return _SynchronizingObject;
            }
            set 
            {
                _SynchronizingObject = value;
            }
        }

        [BrowsableAttribute(true)]
        public bool Enabled 
        {
            get 
            {
                // Will be set to False if disposed.
                return _Enabled;
            }
            set 
            {
                // Returning early on an unchanged value keeps a second true from starting a second
                // worker thread.
                if (value == _Enabled) return;
                _Enabled = value;
                // In design mode only the flag is stored; no thread is started or stopped.
                if (!DesignMode) 
                {
                    if (_Enabled) 
                    {
                        StartNotify();
                    }
                    else 
                    {
                        StopNotify();
                    }
                }
            }
        }
        /// <summary>
        /// Creates a new foreground thread each time, which keeps the process alive until stopped.
        /// </summary>
        private void StartNotify() 
        {
            // Clears a stop left signalled by an earlier run; otherwise the new loop would exit at
            // once.
            _StopEvent.Reset();
            _NotifyThread = new Thread(new ThreadStart(RunNotify));
            _NotifyThread.Start();
        }
        /// <summary>
        /// Dereferences _NotifyThread, so it needs a running thread. Calling it directly leaves
        /// _Enabled true, and setting Enabled to false afterwards would call it again.
        /// </summary>
        public void StopNotify() 
        {
            _StopEvent.Set();
            _NotifyThread.Join();
            _NotifyThread = null;
        }
        private void RunNotify() 
        {
            // Stop is at index 0. WaitAny returns the lowest signalled index, so a pending stop
            // wins over a pending notify and ends the loop.
            WaitHandle[] wh = new WaitHandle[]{this._StopEvent, this._NotifyEvent};
            lock(this) 
            {
                _OldConns = RasConnectionEnumerator.GetConnections();
            }

            while (WaitHandle.WaitAny(wh) != 0) 
            {
                lock(this) 
                {
                    RasConnection[] newConns = RasConnectionEnumerator.GetConnections();
                    // Example: going from 1 to 2 connections raises Connection, and 2 to 1 raises
                    // Disconnection. A drop and a new dial between two wakes leave the count
                    // unchanged and raise nothing.
                    if (newConns.Length > _OldConns.Length) 
                    {
                        OnNotify(new RasNotifyEventArgs(RasNotification.Connection));
                    }
                    else if (newConns.Length < _OldConns.Length) 
                    {
                        OnNotify(new RasNotifyEventArgs(RasNotification.Disconnection));
                    }
                    // The snapshot is replaced even when no event fired.
                    _OldConns = newConns;
                }
            }
        }
        /// <summary>
        /// Runs on the worker thread while the lock is held. BeginInvoke queues the handler to the
        /// target thread without waiting for it to run.
        /// </summary>
        private void OnNotify(RasNotifyEventArgs e) 
        {
            // Copied to a local so a handler removed between the null check and the call can't
            // leave a null delegate.
            RasNotifyEventHandler handler = Notify;
            if (handler != null) 
            {
                // Reads the field, not the property, so the designer fallback never applies here.
                if (_SynchronizingObject != null && _SynchronizingObject.InvokeRequired) 
                {
                // Marshal to the correct thread
                _SynchronizingObject.BeginInvoke(handler,
                    new Object[]{this, e});
                } 
                else 
                {
                    handler(this, e);
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Stops the worker before base disposal, whether or not disposing is true.
            Enabled = false;
            base.Dispose (disposing);
        }

	}



}
