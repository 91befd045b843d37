/*
 * Writes the given extra-parameters string to the registry through RegistryUtil, passing it on
 * unchanged. It must be the only option.
 */
namespace com.obrotro.wi.install.cli {
    public class WriteExtraParametersOption : Option {
        private string extraParamsStr;
        public WriteExtraParametersOption(string extraParamsStr) {
            this.extraParamsStr = extraParamsStr;
        }
        public override bool mustBeOnlyOption() {
            return true;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        public override void actOn(ActionEnvironment actEnv) {
            // Nothing is queued in actEnv; the write happens immediately.
            com.obrotro.wi.install.registry.RegistryUtil.writeExtraParameters(extraParamsStr);
        }
        public override string ToString() {
            return new java.lang.StringBuffer().append("Write extra parameters: ").append(extraParamsStr).ToString();
        }
    }
}
