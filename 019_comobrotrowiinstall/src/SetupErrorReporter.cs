namespace com.obrotro.wi.install
{
	/// <summary>
	/// The error reporter of a site manager run started by setup (-fromsetup).
	/// NOTE (issue 5): it reports as the plain reporter until issue 6 gives it setup's own way.
	/// </summary>
	public class SetupErrorReporter : ErrorReporter
	{
	}
}
