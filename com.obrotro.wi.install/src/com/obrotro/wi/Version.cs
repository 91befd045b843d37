namespace com.obrotro.wi
{
	/// <summary>
	/// The version of this product. Its registry keys are named after the three-part version
	/// number, e.g. "SOFTWARE\Obrotro\Web Interface\5.3.0".
	/// </summary>
	public class Version
	{
		public const System.String FULL_VERSION = "5.3.0.34";

		private Version()
		{
		}

		public static com.obrotro.wi.util.VersionNumber getVersionNumber()
		{
			return new com.obrotro.wi.util.VersionNumber(FULL_VERSION, 3);
		}
	}
}
