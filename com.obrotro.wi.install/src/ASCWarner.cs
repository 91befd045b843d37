/*
 * Records warnings in memory. Each warn call localizes the warning string with its parameters and
 * appends an escaped id:params:message line built by ASCFormattedReport. It then logs the
 * localized text at warning severity, and dump returns the collected lines.
 */
using System;
using com.obrotro.wi.install.logging;
namespace com.obrotro.wi.install
{
	public class ASCWarner:Warner
	{
		private java.io.StringWriter sw;
		private java.io.PrintWriter pw;
		
		public ASCWarner()
		{
			sw = new java.io.StringWriter();
			pw = new java.io.PrintWriter(sw, true);
		}
		
		public  override void  warn(ActionEnvironment actEnv, com.obrotro.wi.install.warn.Warning warning, System.String[] warnParams)
		{
			
			System.String localizedWarning = actEnv.getLocalizedString(warning.getWarningString(), warnParams);
			
			pw.println(ASCFormattedReport.format(warning.getWarningString(), warnParams, localizedWarning));
			
			Logger.getLogger().log(this, localizedWarning, MessageSeverity.WARNING);
		}
		
		public virtual System.String dump()
		{
			return sw.ToString();
		}
	}
}
