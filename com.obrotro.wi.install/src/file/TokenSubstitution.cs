/*
 * Replaces every occurrence of a fixed tag in a text with a replacement string, matching the tag
 * exactly and case-sensitively.
 */
using System;

namespace com.obrotro.wi.install.@file
{
    public class TokenSubstitution : FileCustomization
    {
        private string tag;
        private string replacement;

        public TokenSubstitution(string tag, string replacement)
        {
            this.tag = tag;
            this.replacement = replacement;
        }

        public virtual string performCustomization(string inLine)
        {
            System.Text.StringBuilder outLine = new System.Text.StringBuilder();
            int pos = 0;
            int next = 0;
            do {
                next = inLine.IndexOf(tag, pos, StringComparison.Ordinal);
                if (next == -1)
                    outLine.Append(inLine.Substring(pos));
                else {
                    outLine.Append(inLine.Substring(pos, next - pos));
                    outLine.Append(replacement);
                    // The search resumes after the matched tag, so text inside the replacement is
                    // never rescanned. For "a@X@b@X@", with tag "@X@" and replacement "1", the
                    // result is "a1b1".
                    pos = next + tag.Length;
                }
            }
            while (next != -1 && pos < inLine.Length);
            return outLine.ToString();
        }

        public override string ToString()
        {
            return tag + " => " + replacement;
        }
    }
}
