using System;

namespace com.obrotro.wi.install.cli
{
	/// <summary>QuietOption extends Option and provides the '-q'
	/// command line option.</summary>
	/// <seealso cref="Option">
	/// </seealso>
	/// <seealso cref="OptionFactory">
	/// </seealso>
	public class QuietOption : Option
	{
		/// <summary>Some Options must be the only options on the command line.</summary>
		/// <seealso cref="Option#mustBeOnlyOption">
		/// </seealso>
		public override bool ignoresOnlyOption()
		{
			// Quiet may sit next to an option that must otherwise be the only one on the command
			// line.
			return true;
		}
		
		/// <seealso cref="Option#actOn">
		/// </seealso>
		public override void  actOn(ActionEnvironment actEnv)
		{
			actEnv.setInteractive(false);
		}
		
		public override String ToString()
		{
			return "Quiet";
		}
	}
}
