/*
 * Launch behavior for documents: it runs a player application's launch and then replaces the
 * command line with the document's URL, so the player is started on that document.
 */
namespace com.obrotro.wing.core.ftaprovider
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/mpssource/MPSLaunch;")]
	public class FTALaunch : com.obrotro.wing.core.mpssource.MPSLaunch
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.obrotro.wing.core.mpssource.MPSLaunch mpslaunch;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		public System.String docURL;

		public FTALaunch(com.obrotro.wing.core.mpssource.MPSLaunch m, System.String d) : base()
		{
			if (m == null || d == null)
			{
				throw new java.lang.IllegalArgumentException("FTALaunch: constructor cannot have null argument");
			}
			this.mpslaunch = m;
			this.docURL = d;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("3;com/obrotro/wing/AccessTokenException;com/obrotro/wing/SourceIOException;com/obrotro/wing/ResourceUseException;")]
		public virtual com.obrotro.wing.CommonAppLaunchInfo launch(java.util.HashMap @params, Context env, com.obrotro.wing.AppLaunchParams appLaunchParams)
		{
			// Whatever command line the wrapped launch produced is discarded and replaced.
			com.obrotro.wing.CommonAppLaunchInfo launchInfo = this.mpslaunch.launch(@params, env, appLaunchParams);
			launchInfo.setCommandLine(this.docURL);
			return launchInfo;
		}
	}
}
