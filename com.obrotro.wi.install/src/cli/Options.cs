using System.Collections;
using com.obrotro.wi.install.cli.stringparser;

namespace com.obrotro.wi.install.cli
{
	/// <summary>An Options instance encapsulates a list of {@link Option} instances.</summary>
	/// <seealso cref="Option">
	/// </seealso>
	/// <seealso cref="OptionFactory">
	/// </seealso>
	public class Options
	{
		public Options(System.String argString, ActionEnvironment actEnv)
		{
			// The single string is split into arguments first, then handled exactly like the array
			// form.
			buildOptionList(OptionStringParser.parse(argString), actEnv);
		}
		
		public Options(System.String[] args, ActionEnvironment actEnv)
		{
			buildOptionList(args, actEnv);
		}

		public java.util.List optionList;

		private void  buildOptionList(System.String[] args, ActionEnvironment actEnv)
		{
			
			optionList = new java.util.ArrayList();
			SiteLibException siteLibException = null;
			int i;
			
			for (i = 0; i < args.Length; i++)
			{
				// A lone "-" ends option parsing. Anything after it is only read by the flag that
				// collects the remaining arguments.
				if (args[i].Equals("-"))
				{
					break;
				}
				try
				{
					// Every index is tried, including parameter words. Those return null, because
					// getOption gives null for non-flags.
					Option o = actEnv.getOptionFactory().getOption(args, i, actEnv);
					if (o != null)
						optionList.add(o);
				}
				catch (SiteLibException e)
				{
					// Parsing goes on after a failure so every option still gets its side effects.
					// Only the first error is rethrown afterwards.
					if (siteLibException == null)
						siteLibException = e;
				}
			}
			if (siteLibException != null)
				throw siteLibException;
			
			// verify that any options that must be the only options do,
			// in fact, seem to be the only options..
			bool foundOnlyOption = false;
			// This starts as true and is ANDed with each other option's answer. A single option
			// that does not ignore the rule makes it false.
			bool foundEverythingElseIgnoresOnlyOptions = true;
			java.util.Iterator opts = optionList.iterator();
			while (opts.hasNext())
			{
				Option opt = (Option) opts.next();
				if (opt.mustBeOnlyOption())
				{
					if (foundOnlyOption)
						throw new SiteLibException(SiteLibException.MUST_HAVE_SINGLE_OPTION);
					foundOnlyOption = true;
				}
				else
				{
					foundEverythingElseIgnoresOnlyOptions &= opt.ignoresOnlyOption();
				}
			}
			
			// An option that must stand alone can only be joined by options that ignore that rule.
			// Two such options are rejected by the loop above.
			if (foundOnlyOption && !foundEverythingElseIgnoresOnlyOptions)
				throw new SiteLibException(SiteLibException.MUST_HAVE_SINGLE_OPTION);
		}
		
		public Options(java.util.List optionList)
		{
			this.optionList = optionList;
		}
		
		/// <summary>Have each of the Options in this Option set act on the supplied
		/// ActionEnvironment.</summary>
		public virtual void  actOn(ActionEnvironment actEnv)
		{
			// The environment gets this set before any option acts, so each option can look at the
			// others.
			actEnv.setOptions(this);
			
			java.util.Iterator opts = optionList.iterator();
			while (opts.hasNext())
			{
				Option o = (Option) opts.next();
				o.actOn(actEnv);
			}
		}
		
		/// <summary>The postSiteProcessAction function is called after all the sites have
		/// been completed, in the event that other options should do other
		/// stuff after all the sites have been processed.
		/// </summary>
		public virtual void postSiteProcessAction(ActionEnvironment actEnv)
		{
			java.util.Iterator opts = optionList.iterator();
			while (opts.hasNext())
			{
				Option o = (Option) opts.next();
				o.postSiteProcessAction(actEnv);
			}
		}
		
		public override System.String ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			java.util.Iterator os = optionList.iterator();
			while (os.hasNext())
			{
				Option o = (Option) os.next();
				sb.Append(o.ToString());
				if (os.hasNext())
				{
					sb.Append(", ");
				}
			}
			return sb.ToString();
		}
	}
}
