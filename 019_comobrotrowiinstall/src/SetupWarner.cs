namespace com.obrotro.wi.install
{
	/// <summary>
	/// The warner of a site manager run started by setup (-fromsetup).
	/// NOTE (issue 5): it warns as the plain warner until issue 6 gives it setup's own way.
	/// </summary>
	public class SetupWarner : Warner
	{
	}
}
