/*
 * Rewrites text line by line so that each line starting with "property=" gets the new value, while
 * other lines and the line-ending characters stay as they were. performCustomization walks the
 * text one '\n'-terminated line at a time and uses getIndexOrEOS to find the next '\r' and '\n',
 * or the end of the string when there is none.
 */
using System;

namespace com.obrotro.wi.install.@file
{
    public class PropertySetValue : FileCustomization
    {
        private string property, newValue;

        public PropertySetValue(string property,
                                string newValue)
        {
            this.property = property;
            this.newValue = newValue;
        }

        public virtual string performCustomization(string inLine)
        {
            System.Text.StringBuilder outLine = new System.Text.StringBuilder();
            string propEq = this.property + "=";
            int start = 0;
            do
            {
                int end1 = getIndexOrEOS(inLine, '\r', start);
                int end2 = getIndexOrEOS(inLine, '\n', start);
                // The line body ends at whichever of '\r' and '\n' comes first, so a "\r\n" ending
                // is not part of the text being matched. The prefix match is exact and
                // case-sensitive, so a line with a leading space does not match.
                int end = end1 >= end2 ? end2 : end1;
                if (inLine.Substring(start, end - start).StartsWith(propEq, StringComparison.Ordinal))
                {
                    outLine.Append(propEq);
                    outLine.Append(newValue);
                    // Keeps the '\r' of a "\r\n" ending. For "a=1\r\nb=2", with property "a" and
                    // value "9", the result is "a=9\r\nb=2".
                    if (end1 < end2)
                        outLine.Append(inLine.Substring(end1, end2 - end1));
                }
                else
                {
                    outLine.Append(inLine.Substring(start, end2 - start));
                }
                // A '\n' is written back only where the input had one, so a last line without a
                // newline stays without one.
                if (end2 < inLine.Length)
                    outLine.Append('\n');
                start = end2 + 1;
            }
            while (start < inLine.Length);
            return outLine.ToString();
        }

        /// <summary>
        /// Returns the index of chr at or after offset (a negative offset counts as 0), or
        /// str.Length when chr is absent or offset is past the end.
        /// </summary>
        public virtual int getIndexOrEOS(string str,
                                         char chr,
                                         int offset)
        {
            int idx = offset > str.Length ? -1 : str.IndexOf(chr, Math.Max(offset, 0));
            if (idx == -1)
                return str.Length;
            else
                return idx;
        }
    }
}
