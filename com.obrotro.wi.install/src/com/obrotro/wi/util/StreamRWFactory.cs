namespace com.obrotro.wi.util
{
	/// <summary>
	/// Creates the readers and writers for configuration and template files in a given Java
	/// encoding ("UTF8", "Unicode", ...). A byte order mark at the start of a file is skipped on
	/// reading; none is written.
	/// </summary>
	public class StreamRWFactory
	{
		private StreamRWFactory()
		{
		}

		public static java.io.InputStreamReader getInputStreamReader(java.io.InputStream input, System.String encoding)
		{
			return new java.io.InputStreamReader(input, encoding);
		}

		public static java.io.OutputStreamWriter getOutputStreamWriter(java.io.OutputStream output, System.String encoding)
		{
			return new java.io.OutputStreamWriter(output, encoding);
		}
	}
}
