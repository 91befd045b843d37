/*
 * Holds the path given with the common-files flag, checked when the option is built, and copies it
 * into the setup environment when acted on.
 */
namespace com.obrotro.wi.install.cli {
	using System;
	using ActionEnvironment = com.obrotro.wi.install.ActionEnvironment;
	using SiteLibException = com.obrotro.wi.install.SiteLibException;
	using Util = com.obrotro.wi.install.Util;
	
	public class CommonFilesPathOption:Option {
		public System.String commonFilesPath;
		
		/// <exception cref="SiteLibException" />
        public CommonFilesPathOption(System.String commonFilesPath) {
            // A bad path throws INVALID_FILE_PATH here, while the option is being built, so an
            // invalid path never yields an option.
            if (!Util.isValidFilePath(commonFilesPath)) {
                throw new SiteLibException(SiteLibException.INVALID_FILE_PATH, commonFilesPath);
            }
            this.commonFilesPath = commonFilesPath;
            return;
        }
        
        /// <exception cref="SiteLibException" />
		public override void  actOn(ActionEnvironment actEnv) {
			// The cast requires setup's own environment.
			SetupActionEnvironment setupActEnv = (SetupActionEnvironment) actEnv;
			setupActEnv.setCommonFilesPath(commonFilesPath);
			
			return ;
		}
		
		
		public override System.String ToString() {
			return "Common files path: " + commonFilesPath;
		}
	}
}
