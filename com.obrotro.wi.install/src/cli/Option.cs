namespace com.obrotro.wi.install.cli
{
	/// <summary>
	/// Base class for one command-line option. Each subclass applies its effect to the shared
	/// ActionEnvironment.
	/// </summary>
	public abstract class Option
	{
		public Option()
		{
		}

		#region Public Methods

		/// <summary>
		/// Invokes the action this object defines for the given action environment.
		/// </summary>
		/// <param name="actEnv">the action environment for this action</param>
		/// <exception cref="SiteLibException">if the action cannot be set for the action environment</exception>
		public abstract void actOn(ActionEnvironment actEnv);

		/// <summary>
		/// Indicates whether this particular option must be the only option on a command line.
		/// </summary>
		/// <returns>true if the option must be the only option, false otherwise</returns>
		public virtual bool mustBeOnlyOption()
		{
			return false;
		}

		/// <summary>
		/// Indicates whether this particular option will allow another option to outrank it 
		/// if it is set as the only option.
		/// </summary>
		/// <returns>true if this option allows any other option to outrank it when set as the only one</returns>
		public virtual bool ignoresOnlyOption()
		{
			return false;
		}

		/// <summary>
		/// Performs an action after everything else has been done.
		/// </summary>
		/// <param name="actEnv">the action environment for this action</param>
		/// <exception cref="SiteLibException">if the action cannot be set for the action environment</exception>
		public virtual void postSiteProcessAction(ActionEnvironment actEnv)
		{
		}
		#endregion
	}
}
