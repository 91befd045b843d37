/*
 * Captures command output in memory instead of printing it. write and writeLine go through a
 * PrintWriter into a StringWriter, and dump returns everything written so far.
 */
using System;
namespace com.obrotro.wi.install
{
	public class ASCOutputWriter:OutputWriter
	{
        public java.io.StringWriter sw;
        public java.io.PrintWriter pw;
		
		public ASCOutputWriter()
		{
			sw = new java.io.StringWriter();
			pw = new java.io.PrintWriter(sw, true);
		}
		
		public override void write(System.String output)
		{
			pw.print(output);
		}
		
		public override void writeLine()
		{
			pw.println();
		}
		
		public override void writeLine(System.String output)
		{
			pw.println(output);
		}
		
		public virtual System.String dump()
		{
			return sw.ToString();
		}
	}
}
