/*
 * Validator that accepts every XML message without inspecting it.
 */
using com.obrotro.xml.rt;

namespace com.obrotro.wing.core.xmlclient.util
{
	public class XmlMessageAcceptingValidator : XmlMessageValidator
	{
		public virtual bool isValid(XmlMessage request)
		{
			return true;
		}
	}
}
