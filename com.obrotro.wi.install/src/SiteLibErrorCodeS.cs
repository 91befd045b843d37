namespace com.obrotro.wi.install
{
	/// <summary>
	/// A silent error: the error reporter only logs it and does not show it to the user.
	/// </summary>
	public class SiteLibErrorCodeS : SiteLibErrorCode
	{
		public SiteLibErrorCodeS(System.String errorString, int exitCode) : base(errorString, exitCode)
		{
		}
	}
}
