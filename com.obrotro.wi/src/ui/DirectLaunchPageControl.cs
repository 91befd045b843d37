/*
 * Holds a single app availability flag that is false until setAppAvailable is called; the class
 * does not extend PageControl.
 */
namespace com.obrotro.wi.ui
{
	public class DirectLaunchPageControl
	{
		private bool appAvailable;
		
		public DirectLaunchPageControl()
		{
			appAvailable = false;
		}
		public virtual bool getAppAvailable()
		{
			return appAvailable;
		}
		
		public virtual void  setAppAvailable(bool value)
		{
			appAvailable = value;
		}
    }
}
