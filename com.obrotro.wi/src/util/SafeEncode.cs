/*
 * Declares SafeEncode with a private static string array and an empty public constructor.
 */
namespace com.obrotro.wi.util
{
	public class SafeEncode
	{
        private static readonly string[] urlEncodingArray = { "#", "%23", "+", "%2B","%"," " };

        public SafeEncode()
		{
		}
    }
}
