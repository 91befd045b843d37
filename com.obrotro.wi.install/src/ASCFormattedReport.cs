/*
 * Builds single-line reports in the form id:param1,param2:message and escapes the separators so
 * the parts can be split apart again. The error reporter and the warner use it to write one line
 * per event.
 */
using System;
namespace com.obrotro.wi.install
{
	public class ASCFormattedReport
	{
		
		private ASCFormattedReport()
		{
		}
		
		public static System.String format(System.String id, System.String[] parameters, System.String localizedMessage)
		{
			
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			
			buffer.Append(escapeString(id));
			buffer.Append(":");
			
			for (int i = 0; i < parameters.Length; i++)
			{
				buffer.Append(escapeString(parameters[i]));
				if (i < parameters.Length - 1)
					buffer.Append(",");
			}
			
			buffer.Append(":");
			buffer.Append(escapeString(localizedMessage));
			
			// Line breaks are stripped after escaping, so each report stays on one line even when
			// the localized message spans several.
			return buffer.ToString().Replace("\n", "").Replace("\r", "");
		}
		
		private static System.String escapeString(System.String input)
		{
			
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			for (int i = 0; i < input.Length; i++)
			{
				char c = input[i];
				
				// A backslash is placed before each colon, comma or backslash, so "a:b" becomes
				// "a\:b" and a literal backslash is doubled.
				if (c == ':' || c == ',' || c == '\\')
					buffer.Append('\\');
				
				buffer.Append(c);
			}
			return buffer.ToString();
		}
	}
}
