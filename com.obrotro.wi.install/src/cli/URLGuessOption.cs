/*
 * Prints the URL guessed for one IIS location to the output writer. Because mustBeOnlyOption
 * returns true, it cannot be combined with other options.
 */
namespace com.obrotro.wi.install.cli {
    public class URLGuessOption : Option {
        private com.obrotro.wi.install.iis.IISLocation loc;
        public URLGuessOption(com.obrotro.wi.install.iis.IISLocation loc) {
            this.loc = loc;
        }
        public override bool mustBeOnlyOption() {
            return true;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/obrotro/wi/install/SiteLibException;")]
        public override void actOn(ActionEnvironment actEnv) {
            // Only writes the result; nothing is registered with actEnv.
            OutputWriter.getOutputWriter().writeLine(com.obrotro.wi.install.iis.IISUtil.guessURL(loc));
        }
        public override string ToString() {
            return new java.lang.StringBuffer().append("URLGuess ").append(loc.ToString()).ToString();
        }
    }
}
