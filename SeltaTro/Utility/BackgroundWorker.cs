using System;
using System.ComponentModel;

namespace SeltaTro.Utility
{
    /// <summary>
    /// EMULATION of the BackgroundWorker for PocketPC when is doesn't exist
    /// </summary>
    public class BackgroundWorker : Component
    {
        /// <summary>
        /// Event type occurs during thread events (DoWork, WorkComplete)
        /// </summary>
        public delegate void ThreadEventHandler();

        /// <summary>
        /// Event type occurs when ReportProgress is called
        /// </summary>
        public delegate void ProgressEventHandler(Int32 progressPercentage, Object userState);
       
        /// <summary>
        /// A new thread is created for each run.
        /// </summary>
        private System.Threading.Thread thread;

        /// <summary>
        /// When this is null, ProgressChanged and WorkComplete run on the worker thread.
        /// </summary>
        private System.Windows.Forms.Control _InvokeThrough = null;
        /// <summary>
        /// InvokeThrough specifies the Control object through which work related events are tunnelled
        /// </summary>
        public System.Windows.Forms.Control InvokeThrough
        {
            get { return this._InvokeThrough; }
            set { this._InvokeThrough = value; }
        }

        private Boolean _IsBusy;
        /// <summary>
        /// Returns true if the worker thread is running
        /// </summary>
        public Boolean IsBusy
        {
            get { return _IsBusy; }
        }
        
        private Boolean _CancellationPending = false;
        /// <summary>
        /// If CancelAsync is called this becomes true until the thread terminates
        /// </summary>
        public Boolean CancellationPending
        {
            get { return this._CancellationPending; }
        }

        //Worker Events
        /// <summary>
        /// Occurs when RunWorkerAsync is called
        /// </summary>
        public event ThreadEventHandler DoWork;
        /// <summary>
        /// Occurs when ReportProgress is called
        /// </summary>
        public event ProgressEventHandler ProgressChanged;
        /// <summary>
        /// Occurs when DoWork exits
        /// </summary>
        public event ThreadEventHandler WorkComplete;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public BackgroundWorker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for Container
        /// </summary>
        /// <param name="container">The container</param>
        public BackgroundWorker(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        private void DoWorkComplete()
        {
            // The call re-enters itself through Invoke so the handler runs on the control's UI
            // thread. Invoke blocks the worker until the handler returns.
            if (InvokeThrough != null && InvokeThrough.InvokeRequired)
                InvokeThrough.Invoke(new ThreadEventHandler(DoWorkComplete));
            else
                if (WorkComplete != null) this.WorkComplete();
        }
        /// <summary>
        /// Progress uses the same path, so the worker waits for each progress handler to finish.
        /// </summary>
        private void DoReportProgress(Int32 progressPercentage, Object userState)
        {
            if (InvokeThrough != null && InvokeThrough.InvokeRequired)
                InvokeThrough.Invoke(new ProgressEventHandler(DoReportProgress), progressPercentage, userState);
            else
                if (ProgressChanged != null) ProgressChanged(progressPercentage, userState);
        }

        /// <summary>
        /// The thread will stop once it returns from whatever work it was doing, meanwhile
        /// CancellationPending becomes true
        /// </summary>
        public void CancelAsync()
        {
            this._CancellationPending = true;
        }

        /// <summary>
        /// Stops the thread immediately, don't use this to stop the thread, use CancelAsync instead
        /// </summary>
        public void Abort()
        {
            // The flags are set before the abort so IsBusy reads false at once. The finally in
            // WorkerThread then also clears CancellationPending.
            CancelAsync();
            _IsBusy = false;            
            thread.Abort();
        }

        private void WorkerThread()
        {
            try
            {
                _IsBusy = true;
                // WorkComplete is raised only when DoWork returns normally. An exception skips it,
                // but the finally still resets the flags.
                DoWork();
                DoWorkComplete();
            }
            finally
            {
                // Both flags are reset however the run ends (return, exception or abort), so a new
                // run can start.
                _CancellationPending = false;
                _IsBusy = false;
            }
        }

        /// <summary>
        /// reports progress to the main thread
        /// </summary>
        /// <param name="progressPercentage">the progress percentage</param>
        /// <param name="userState">the user state</param>
        public void ReportProgress(Int32 progressPercentage, Object userState)
        {
            DoReportProgress(progressPercentage, userState);
        }

        /// <summary>
        /// Reports progress in same thread as UI
        /// </summary>
        /// <param name="progressPercentage">The progress percentage.</param>
        public void ReportProgress(Int32 progressPercentage)
        {
            // Without InvokeThrough, the handler runs on whichever thread calls this.
            DoReportProgress(progressPercentage, null);
        }

        /// <summary>
        /// Begins execution of doWorkDelegate
        /// </summary>
        public void RunWorkerAsync()
        {
            // A call while a run is busy is ignored, not queued.
            if (!IsBusy)
            {
                _CancellationPending = false;
                _IsBusy = true;

                thread = new System.Threading.Thread(this.WorkerThread);
                thread.Start();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
