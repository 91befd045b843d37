/*
 * Splits a command-line string into arguments at spaces, with double quotes grouping spaces into
 * one argument. For example, a "b c" d gives ["a", "b c", "d"].
 */
namespace com.obrotro.wi.install.cli.stringparser {
    public class OptionStringParser : BasicStringParser {
        private bool quoted;
        public static string[] parse(string rawStr) {
            // A fresh parser is made for each call because parser state carries over between
            // parseString calls.
            java.util.List strs = new OptionStringParser().parseString(rawStr);
            return (string[])(object)(object[])strs.toArray((object[])new string[0]);
        }
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public OptionStringParser() {
            quoted = false;
        }
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public override bool handleChar(char nextChar) {
            bool handled = false;
            if (nextChar == ' ') {
                if (quoted) {
                    appendChar(nextChar);
                } else {
                    appendStr();
                }
                handled = true;
            } else if (nextChar == '"') {
                // Quotes toggle the quoted state and are dropped from the output. An unclosed
                // quote keeps spaces for the rest of the string, and only the space character
                // separates arguments, so tabs are kept.
                quoted ^= true;
                handled = true;
            }
            return handled;
        }
    }
}
