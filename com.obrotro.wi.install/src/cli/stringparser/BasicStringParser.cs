/*
 * Splits a raw string into tokens one character at a time. parseString gives each unescaped
 * character to the subclass's handleChar first. Characters it does not consume are appended to the
 * current token, except a backslash, which makes the next character literal. Subclasses end tokens
 * by calling appendStr and add characters with appendChar.
 */
namespace com.obrotro.wi.install.cli.stringparser {
    public abstract class BasicStringParser {
        /// <summary>
        /// strs and escaped persist across calls, so one instance should parse one string; a second
        /// parseString call appends to the same list.
        /// </summary>
        private java.util.List strs;
        private bool escaped;
        private java.lang.StringBuffer currentStrBuf;
        [com.ms.vjsharp.cor.JavaFlags(1024)]
        public abstract bool handleChar(char nextChar);
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public BasicStringParser() {
            strs = new java.util.ArrayList();
            escaped = false;
            currentStrBuf = new java.lang.StringBuffer();
        }
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void appendStr() {
            string currentStr = currentStrBuf.ToString();
            // Empty tokens are dropped, so consecutive separators produce nothing.
            if (com.ms.vjsharp.lang.StringImpl.length(currentStr) > 0) {
                strs.@add((object)currentStr);
                currentStrBuf = new java.lang.StringBuffer();
            }
        }
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual void appendChar(char nextChar) {
            currentStrBuf.append(nextChar);
        }
        [com.ms.vjsharp.cor.JavaFlags(0)]
        public virtual java.util.List parseString(string rawStr) {
            int index = 0;
            while (index < com.ms.vjsharp.lang.StringImpl.length(rawStr)) {
                char nextChar = com.ms.vjsharp.lang.StringImpl.charAt(rawStr, index++);
                // An escaped character bypasses handleChar, so a backslash before a quote or space
                // puts that character into the token literally.
                if (escaped) {
                    appendChar(nextChar);
                    escaped = false;
                } else if (!handleChar(nextChar)) {
                    if (nextChar == '\\') {
                        escaped = true;
                        continue;
                    }
                    appendChar(nextChar);
                }
            }
            // Flushes the last token. A trailing backslash only sets escaped and adds nothing.
            appendStr();
            return strs;
        }
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            return base.MemberwiseClone();
        }
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
        }
    }
}
