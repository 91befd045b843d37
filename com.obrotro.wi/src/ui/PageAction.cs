/*
 * Holds a target URL together with a flag that says whether to go there by redirect; both are
 * fixed once the object is built.
 */
namespace com.obrotro.wi.ui
{
	
	public sealed class PageAction
	{
		private System.String url = null;
		private bool useRedirect = false;
		
		public PageAction(System.String url, bool useRedirect)
		{
			// Rejects a null or empty URL, so getURL never returns either one.
			if (url == null || url.Equals(""))
			{
				throw new java.lang.IllegalArgumentException("URL must be non-null and non-empty");
			}
			this.url = url;
			this.useRedirect = useRedirect;
		}
		
		public System.String getURL()
		{
			return url;
		}
		
		public bool getUseRedirect()
		{
			return useRedirect;
		}
	}
}
