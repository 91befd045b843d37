namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System;
    using System.Windows.Forms;
    
    using Obrotro.WI.SnapIn.Util;

  /// <summary>
  /// listview subclass that exposes an event for itemselectionchanged after the selection settles down for awhile
  /// </summary>
  public class ListViewEx : ListView
  {
    #region events
    /// <summary>
    /// event that is raised when the selection remains stable without change for a prolong period
    /// </summary>
    public event EventHandler ItemSelectionIdle;
    #endregion

    #region members
    private Timer _selectionTimer;
    private bool _selectionChangePending;
    #endregion

    #region ctors
    /// <summary>
    /// create our subclass
    /// </summary>
    public ListViewEx()
    {
      _selectionTimer = new Timer(); // Note: Timer is System.Windows.Forms.Timer
      // 400 ms of no further selection changes counts as settled.
      _selectionTimer.Interval = 400;
      _selectionTimer.Tick += new EventHandler(SelectionTimer_Tick);
    }
    #endregion

    #region properties
    /// <summary>
    /// returns if we have a pending selection event actively being notified to others
    /// </summary>
    public bool IsSelectionChangePending
    {
      get { return _selectionChangePending; }
    }
    #endregion

    #region overrides
		/// <summary>
		/// initialize to turn on double buffering and apply Vista list styles
		/// </summary>
		protected override void OnCreateControl()
		{
			// always let the base do the right thing
			base.OnCreateControl();

			// The list view messages and themes exist only in the Windows controls (not under Mono).
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				// enable double buffering on the control
				UserInterfaceHelper.EnableListViewDoubleBuffering(this);

				// aplpy default vista theme via call unmanaged method
				UserInterfaceHelper.SetWindowTheme(this, "explorer", null);
			}
		}

    /// <summary>
    /// handler for selection changes on the listview, restarts the idle timer
    /// </summary>
    /// <param name="e">selection arguments</param>
    protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
    {
      // Timer is already running on rapid changes, so the countdown does not restart; the event
      // fires 400 ms after the first change in a burst.
      _selectionTimer.Enabled = true;
      _selectionChangePending = true;
      // The normal ItemSelectionChanged still fires for every change; only ItemSelectionIdle is
      // delayed.
      base.OnItemSelectionChanged(e);
    }
    #endregion

    #region events
    /// <summary>
    /// fire the pending event after a certain time frame .
    /// </summary>
    /// <param name="sender">timer</param>
    /// <param name="e">standard arguments</param>
    private void SelectionTimer_Tick(object sender, EventArgs e)
    {
      // Stopping here makes the timer one-shot, so one idle event is raised per burst of changes.
      _selectionTimer.Enabled = false; 
      // Cleared before raising the event, so handlers see no change pending.
      _selectionChangePending = false;
      this.OnItemSelectionIdle();
    }

    /// <summary>
    /// raise the ItemSelectionIdle event
    /// </summary>
    private void OnItemSelectionIdle()
    {
      // Copying the delegate to a local first would avoid a race if a handler unsubscribes between
      // the check and the call.
      if (ItemSelectionIdle != null)
      {
        ItemSelectionIdle(this, EventArgs.Empty);
      }
    }
    #endregion
  }
}
