namespace com.obrotro.wi.install
{
	/// <summary>
	/// One kind of site library error: the key of its localized message and the exit code that
	/// the tool ends with.
	/// </summary>
	public class SiteLibErrorCode
	{
		public readonly System.String errorString;
		public readonly int exitCode;

		public SiteLibErrorCode(System.String errorString, int exitCode)
		{
			this.errorString = errorString;
			this.exitCode = exitCode;
		}

		public override System.String ToString()
		{
			return errorString + " (" + exitCode + ")";
		}
	}
}
