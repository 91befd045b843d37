namespace com.obrotro.wi.util.path
{
	/// <summary>
	/// Thrown for a path that leaves its root through "..".
	/// </summary>
	public class InvalidPathException : java.lang.Exception
	{
		public InvalidPathException(System.String path) : base("Invalid path: " + path)
		{
		}
	}
}
