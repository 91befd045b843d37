namespace com.obrotro.wi.install.iis
{
    

/// <summary>
/// Contains constants for common Metabase properties.
/// 
/// </summary>
public class MetabaseProperties
{	
	/// <summary>
	/// The HTTP Custom Headers property, being an array of headers in the form "key:value".
	/// </summary>
	public const System.String HTTP_CUSTOM_HEADERS = "HttpCustomHeaders";
	
	/// <summary>
	/// Holds only constants; instances carry no state.
	/// </summary>
	public MetabaseProperties()
	{
	}
}
}
