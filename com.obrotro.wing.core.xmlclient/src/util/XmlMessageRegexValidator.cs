/*
 * Validates an XML message by walking its elements depth-first and checking each non-empty string
 * element against the regex stored under that element's tag. The rule map acts as an allow-list: a
 * tag with no rule fails the message just as a non-matching value does. The walk stops at the
 * first failure, and each failure is traced under the configured category.
 */
using com.obrotro.xml.rt;
using com.obrotro.wing.util;
using com.obrotro.xml.rt.enumeration;
using com.obrotro.wi.util;

namespace com.obrotro.wing.core.xmlclient.util
{
	public class XmlMessageRegexValidator : XmlMessageValidator
	{
		private readonly StringRegexMap validationRules;
		private readonly string traceCategory;

		public XmlMessageRegexValidator(StringRegexMap validationRules, string traceCategory)
		{
			this.validationRules = validationRules;
			this.traceCategory = traceCategory;
		}

		/// <summary>
		/// Uses an empty trace category.
		/// </summary>
		public XmlMessageRegexValidator(StringRegexMap validationRules)
			: this(validationRules, "")
		{
		}

		public virtual bool isValid(XmlMessage request)
		{
			XmlEnumeration requestEnum = XmlEnumerationFactory.getEnumeration(request);
			return this.validateMessage(requestEnum);
		}

		private bool validateMessage(XmlEnumeration xmlEnum)
		{
			bool isValid = true;
			try
			{
				// Empty strings and elements that are neither strings nor collections are skipped,
				// and collections are walked recursively. An enumeration error at any depth counts
				// as invalid.
				while (isValid && xmlEnum.hasMoreElements())
				{
					XmlElement elem = xmlEnum.nextElement();
					if (elem.isString() && !elem.isEmpty())
					{
						isValid = this.validateItem(elem.getTag(), elem.stringValue());
					}
					else if (elem.isCollection())
					{
						isValid = this.validateMessage(elem.getEnumeration());
					}
				}
			}
			catch (XmlEnumerationException e)
			{
				isValid = false;
				this.traceError("message enumeration failed, " + e.getMessage(), "", "");
			}
			return isValid;
		}

		private bool validateItem(string tag, string stringValue)
		{
			bool isValid = true;
			if (validationRules.containsKey(tag))
			{
				if (!validationRules.get(tag).isMatch(stringValue))
				{
					isValid = false;
					this.traceError("element failed to match rule", tag, stringValue);
				}
			}
			else
			{
				isValid = false;
				this.traceError("element not defined in rule set", tag, stringValue);
			}
			return isValid;
		}

		private void traceError(string reason, string tag, string stringValue)
		{
			if (Trace.enabled(this.traceCategory))
			{
				Trace.trace(this, "Validation failed, reason: " + reason + "; element: " + tag + "; value: " + stringValue);
			}
		}
	}
}
