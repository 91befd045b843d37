namespace com.obrotro.wi.install.gui {
	using System;
	using Label = System.Windows.Forms.Label;
	using ProgressBar = System.Windows.Forms.ProgressBar;
	using Form = System.Windows.Forms.Form;
	using WinFormControl = System.Windows.Forms.Control;
	using WinFormControlCollection = System.Windows.Forms.Control.ControlCollection;
	using SetupActionEnvironment = com.obrotro.wi.install.SetupActionEnvironment;
	using ProgressPoints = com.obrotro.wi.install.progress.ProgressPoints;
	using ProgressPointsStack = com.obrotro.wi.install.progress.ProgressPointsStack;
	using Container = System.ComponentModel.Container;
	
    /// <summary>
    /// this class is the 'please wait' box, which 'IISOps' constructs.
    /// </summary>
    public class PleaseWait : Form, ProgressPoints
    {
        /// <summary>
        /// Each public update method re-queues itself on the dialog's thread with BeginInvoke, so
        /// any thread may call it. The call returns before the update is made.
        /// </summary>
        public delegate void SimpleDelegate();
        public delegate void SetMessageTextDelegate(System.String messageKey);
        public delegate void ProgressPointsDelegate(int points);

        public virtual void  setMessageText(System.String messageKey)
        {
            if (label1.InvokeRequired)
            {
                SetMessageTextDelegate d = new SetMessageTextDelegate(this.setMessageText);
                // On the dialog's thread InvokeRequired is false, so the queued call takes the
                // else branch.
                label1.BeginInvoke(d, new object[] { messageKey });
            }
            else
            {
                label1.Text = setupActEnv.getLocalizedString(messageKey);
                // Refresh repaints at once instead of waiting for the message loop.
                label1.Refresh();
            }
        }
		
		public virtual void  insertProgressPoints(int points)
        {
            if (progressBar1.InvokeRequired)
            {
                ProgressPointsDelegate d = new ProgressPointsDelegate(this.insertProgressPoints);
                progressBar1.BeginInvoke(d, new object[] { points });
            }
            else
            {
                // The first insert starts a new stack and resets the bar to its minimum. Later
                // inserts, until the stack completes, are added to the existing stack.
                if (progressPointsStack == null)
                {
                    progressPointsStack = new ProgressPointsStack(points);
                    progressBar1.Value = progressBar1.Minimum;
                    progressBar1.Refresh();
                }
                else
                {
                    progressPointsStack.insertPoints(points);
                }
            }
        }
		
		public virtual void  crossProgressPoint(int point)
        {
            if (progressBar1.InvokeRequired)
            {
                ProgressPointsDelegate d = new ProgressPointsDelegate(this.crossProgressPoint);
                progressBar1.BeginInvoke(d, new object[] { point });
            }
            else
            {
                // This needs insertProgressPoints to have run first, because the stack is null
                // before then and after completion.
                progressPointsStack.crossProgressPoint(point);
                // The stack maps its position onto the bar range, which is 0 to 1000 from the
                // designer settings.
                progressBar1.Value 
                    = (int) progressPointsStack.getCurrentPosition(progressBar1.Minimum, progressBar1.Maximum);
                progressBar1.Refresh();
                // Once the stack is complete, dropping it makes the next insertProgressPoints
                // start fresh and reset the bar.
                if (progressPointsStack.isComplete())
                {
                    //point of no return
                    progressPointsStack = null;
                }
            }
		}
		
		private com.obrotro.wi.install.SetupActionEnvironment setupActEnv;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Null means no progress sequence is running.
		/// </summary>
		private ProgressPointsStack progressPointsStack = null;
		
		/// <param name="messageKey">the key of the localized message to show in the dialog</param>
		public PleaseWait(SetupActionEnvironment setupActEnv, System.String messageKey)
		{
			// Required for designer support
			InitializeComponent();
			
			this.setupActEnv = setupActEnv;
			
            // Creating the handle in the constructor lets other threads use InvokeRequired and
            // BeginInvoke before the form is shown. Mono's windows must be made on the thread
            // that shows them, the manager thread, so there they are made when it shows them.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                CreateHandle();
            }

			this.Text = setupActEnv.getLocalizedString("WindowTitle");
			label1.Text = setupActEnv.getLocalizedString(messageKey);
			
			return ;
        }


        /// <summary>
        /// Guards against a second handle, since the constructor calls CreateHandle and Windows
        /// Forms may call it again when showing the form.
        /// </summary>
        private bool handleCreated = false;
        protected override void CreateHandle()
        {
            if (!handleCreated)
            {
                base.CreateHandle();
                // this is a workaround to get around the fact that
                // by default windows forms only creates a handle when you
                // show a window, or when you explictly create a handle.
                // We want the window handle now
                IntPtr initCreateHandle = Handle;
                handleCreated = true;
            }
        }
		
        /// <summary>
        /// Closes this dialog, so that an action can continue. Uses the 'invoke' trick to
        /// tidily decouple the Manager thread from the Dialog myself.
        /// </summary>
        public virtual void  closeDialog()
        {
            
            /** The control in question is going to be disposed. 
              * When a Form is disposed the handle is destroyed. This means we're getting a cross thread
              * action  to destroy the window handle (perfectly ok for win win forms) but
              * the main thread will then try and send it messages to repaint itself. This is BAD.
              * 
              * The answer is to introduce a new thread, to avoid the sending thread's loop crashing into
              * the the window handle in between, but we can't do this if we're on the same thread.
              * 
              * BeginInvoke('method') is a .Net 1.0 option that essentially does this for us.
              * 
              */
            Form pw = this;
            // Off the dialog's thread, Close is queued to its own thread, and BeginInvoke returns
            // without waiting for the close.
            if (pw.InvokeRequired)
            {
                SimpleDelegate d = new SimpleDelegate(this.Close);
                pw.BeginInvoke(d);
            }
            else
                // revert to the normal code, which is OK if we're on the same thread.
                Close();
        }
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void  Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		

#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void  InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PleaseWait));
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Maximum = 1000;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Step = 1;
			// 
			// PleaseWait
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.Name = "PleaseWait";
			this.ResumeLayout(false);
		}
#endregion
	}
}
