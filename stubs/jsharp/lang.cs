// Stand-in for the J# runtime's java.lang package: only the members that the site manager and setup call.
namespace java.lang
{
    using SysString = global::System.String;

    /// <summary>The runtime class of an object, named as Java names it.</summary>
    public sealed class Class
    {
        private readonly global::System.Type type;
        private Class(global::System.Type type) { this.type = type; }
        public static Class FromType(global::System.Type type) { return new Class(type); }
        /// <summary>
        /// Type.FullName joins a nested type to its outer type with '+', while Java names nested
        /// classes with '$'.
        /// </summary>
        public SysString getName() { return type.FullName; }
        public override SysString ToString() { return "class " + getName(); }
    }

    public class Throwable : global::System.Exception
    {
        public Throwable() { }
        public Throwable(SysString message) : base(message) { }
        public Throwable(SysString message, global::System.Exception cause) : base(message, cause) { }
        public Throwable(global::System.Exception cause) : base(cause == null ? null : cause.ToString(), cause) { }
        public virtual SysString getMessage() { return Message; }
        public virtual global::System.Exception getCause() { return InnerException; }
        public virtual object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(SysString message) : base(message) { }
        public Exception(SysString message, global::System.Exception cause) : base(message, cause) { }
        public Exception(global::System.Exception cause) : base(cause) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(SysString message) : base(message) { }
        public RuntimeException(SysString message, global::System.Exception cause) : base(message, cause) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(SysString message) : base(message) { }
    }

    public class UnsupportedOperationException : RuntimeException
    {
        public UnsupportedOperationException() { }
        public UnsupportedOperationException(SysString message) : base(message) { }
    }

    /// <summary>A growable string, as java.lang.StringBuffer.</summary>
    public sealed class StringBuffer
    {
        private readonly global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
        public StringBuffer() { }
        public StringBuffer(SysString s) { sb.Append(s); }
        public StringBuffer append(SysString s) { sb.Append(s ?? "null"); return this; }
        public StringBuffer append(object o) { sb.Append(o == null ? "null" : o.ToString()); return this; }
        public StringBuffer append(char c) { sb.Append(c); return this; }
        public StringBuffer append(char[] chars, int offset, int len) { sb.Append(chars, offset, len); return this; }
        public StringBuffer append(int i) { sb.Append(i); return this; }
        public StringBuffer append(long l) { sb.Append(l); return this; }
        public StringBuffer append(bool b) { sb.Append(b ? "true" : "false"); return this; }
        public int length() { return sb.Length; }
        public override SysString ToString() { return sb.ToString(); }
    }

    public sealed class Boolean
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        private readonly bool value;
        public Boolean(bool value) { this.value = value; }
        public bool booleanValue() { return value; }
        public static Boolean valueOf(bool b) { return b ? TRUE : FALSE; }
        public override bool Equals(object obj) { return obj is Boolean && ((Boolean)obj).value == value; }
        public override int GetHashCode() { return value ? 1231 : 1237; }
        public override SysString ToString() { return value ? "true" : "false"; }
    }

    public sealed class Integer
    {
        private readonly int value;
        public Integer(int value) { this.value = value; }
        public int intValue() { return value; }
        public override bool Equals(object obj) { return obj is Integer && ((Integer)obj).value == value; }
        public override int GetHashCode() { return value; }
        public override SysString ToString() { return value.ToString(global::System.Globalization.CultureInfo.InvariantCulture); }
    }

    public static class Double
    {
        /// <summary>Parses as Java does, whatever the current culture: "." is the decimal point.</summary>
        public static double parseDouble(SysString s)
        {
            if (s == null) throw new global::System.NullReferenceException();
            // Java also accepts a trailing type suffix such as "1.5d" or "2f" and hexadecimal
            // forms. With NumberStyles.Float these throw FormatException here, not Java's
            // NumberFormatException.
            return global::System.Double.Parse(s.Trim(), global::System.Globalization.NumberStyles.Float, global::System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A thread whose body is the overridable run().</summary>
    public class Thread
    {
        private readonly global::System.Threading.Thread thread;
        public Thread()
        {
            thread = new global::System.Threading.Thread(run);
            try { thread.SetApartmentState(global::System.Threading.ApartmentState.STA); } catch (global::System.Exception) { }
        }
        public virtual void run() { }
        public void start() { thread.Start(); }
        public void join() { thread.Join(); }
        public void setName(SysString name) { thread.Name = name; }
        /// <summary>
        /// This is null until setName is called, whereas Java gives every new thread a name such as
        /// "Thread-0".
        /// </summary>
        public SysString getName() { return thread.Name; }
        public bool isAlive() { return thread.IsAlive; }
    }
}

namespace java.lang.System
{
    /// <summary>Standard output, as java.lang.System.out.</summary>
    public static class @out
    {
        public static void print(string s) { global::System.Console.Out.Write(s); global::System.Console.Out.Flush(); }
        public static void println() { global::System.Console.Out.WriteLine(); }
        public static void println(string s) { global::System.Console.Out.WriteLine(s); }
    }
}
