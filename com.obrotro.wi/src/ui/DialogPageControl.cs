/*
 * Adds to PageControl a post URL string that starts empty; setPostURL throws ArgumentException on
 * null, so getPostURL never returns null.
 */
using System;
namespace com.obrotro.wi.ui
{
	using System;
	
	public class DialogPageControl:PageControl
	{
		
		private System.String postURL;
		
		public virtual System.String getPostURL()
		{
			return postURL;
		}
		public virtual void  setPostURL(System.String postURL)
		{
			if (postURL == null)
			{
				throw new System.ArgumentException("POST URL must be non-null");
			}
			this.postURL=postURL;
		}
		public DialogPageControl()
		{
			postURL="";
		}
	}
}
