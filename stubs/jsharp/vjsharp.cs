// Stand-in for the J# runtime's com.ms.vjsharp helpers that converted code calls: the compiler's
// marker attributes and the java.lang.Object/String methods applied to .NET objects and strings.
namespace com.ms.vjsharp.cor
{
    [global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = false)]
    public sealed class JavaFlagsAttribute : global::System.Attribute
    {
        public JavaFlagsAttribute(int flags) { Flags = flags; }
        public int Flags { get; private set; }
    }

    [global::System.AttributeUsage(global::System.AttributeTargets.All, AllowMultiple = false)]
    public sealed class JavaThrownExceptionsAttribute : global::System.Attribute
    {
        public JavaThrownExceptionsAttribute(string exceptions) { Exceptions = exceptions; }
        public string Exceptions { get; private set; }
    }
}

namespace com.ms.vjsharp.lang
{
    public static class ObjectImpl
    {
        /// <summary>Java's clone check: only objects marked cloneable may be copied.</summary>
        public static object clone(object o)
        {
            if (!(o is global::System.ICloneable)) throw new CloneNotSupportedException(o.GetType().FullName);
            return null;
        }
        public static java.lang.Class getClass(object o) { return java.lang.Class.FromType(o.GetType()); }
        /// <summary>Java's Object.toString: class name, '@', hash code in hex.</summary>
        public static string jloToString(object o) { return o.GetType().FullName + "@" + o.GetHashCode().ToString("x"); }
    }

    public class CloneNotSupportedException : java.lang.Exception
    {
        public CloneNotSupportedException(string message) : base(message) { }
    }

    /// <summary>java.lang.String methods on .NET strings. equalsIgnoreCase on a null string gives false.</summary>
    public static class StringImpl
    {
        public static char charAt(string s, int i) { return s[i]; }
        public static int length(string s) { return s.Length; }
        public static bool equalsIgnoreCase(string s, string other)
        {
            return s != null && other != null && string.Equals(s, other, global::System.StringComparison.OrdinalIgnoreCase);
        }
        public static bool startsWith(string s, string prefix) { return s.StartsWith(prefix, global::System.StringComparison.Ordinal); }
        public static string substring(string s, int begin) { return s.Substring(begin); }
        public static string substring(string s, int begin, int end) { return s.Substring(begin, end - begin); }
        public static string toLowerCase(string s) { return s.ToLower(); }
        public static string trim(string s) { return s.Trim(); }
        public static string replace(string s, char oldChar, char newChar) { return s.Replace(oldChar, newChar); }
    }
}
