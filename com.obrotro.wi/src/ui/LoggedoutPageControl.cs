namespace com.obrotro.wi.ui
{
	/// <summary>
	/// Whether the logged-out page offers to close the window. Defaults to false.
	/// </summary>
	public class LoggedoutPageControl:PageControl
	{
		
		private bool showCloseWindow;
		
		public virtual bool getShowCloseWindow()
		{
			return showCloseWindow;
		}
		
		public virtual void  setShowCloseWindow(bool value)
		{
			showCloseWindow = value;
		}
		
		public LoggedoutPageControl()
		{
			showCloseWindow = false;
		}
	}
}
