// Stand-in for the J# runtime's java.io package: files, streams, readers and writers as the site
// manager and setup call them. Errors of the file system surface as java.io.IOException.
namespace java.io
{
    using SysIO = global::System.IO;

    public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, global::System.Exception cause) : base(message, cause) { }

        /// <summary>Runs a file system call, turning its errors into IOException.</summary>
        internal static T Wrap<T>(global::System.Func<T> call)
        {
            try { return call(); }
            catch (SysIO.FileNotFoundException e) { throw new FileNotFoundException(e.Message); }
            catch (SysIO.DirectoryNotFoundException e) { throw new FileNotFoundException(e.Message); }
            catch (SysIO.IOException e) { throw new IOException(e.Message, e); }
            catch (global::System.UnauthorizedAccessException e) { throw new IOException(e.Message, e); }
            catch (global::System.ArgumentException e) { throw new IOException(e.Message, e); }
            catch (global::System.NotSupportedException e) { throw new IOException(e.Message, e); }
        }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }

    public interface FileFilter
    {
        bool accept(File pathname);
    }

    /// <summary>A file system path. Both '/' and '\' separate names, as on Windows.</summary>
    public class File : global::System.IComparable
    {
        public static readonly string separator = SysIO.Path.DirectorySeparatorChar.ToString();
        public static readonly char separatorChar = SysIO.Path.DirectorySeparatorChar;
        private readonly string path;

        public File(string path)
        {
            if (path == null) throw new global::System.NullReferenceException();
            this.path = path;
        }
        public File(string parent, string child) : this(parent == null ? child : Join(parent, child)) { }
        public File(File parent, string child) : this(parent == null ? child : Join(parent.path, child)) { }

        private static string Join(string parent, string child)
        {
            if (parent.Length == 0 || parent.EndsWith("/") || parent.EndsWith("\\")) return parent + child;
            return parent + separator + child;
        }

        public string getPath() { return path; }
        public string getName()
        {
            int i = global::System.Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
            return path.Substring(i + 1);
        }
        public string getParent()
        {
            int i = global::System.Math.Max(path.LastIndexOf('/'), path.LastIndexOf('\\'));
            // Gives null for a path whose only separator is its first character, so "/a" has no
            // parent here, while Java's File gives "/" for it.
            return i <= 0 ? null : path.Substring(0, i);
        }
        public File getParentFile() { string p = getParent(); return p == null ? null : new File(p); }
        public string getAbsolutePath() { return SysIO.Path.GetFullPath(path); }
        public File getAbsoluteFile() { return new File(getAbsolutePath()); }
        /// <summary>
        /// Only makes the path absolute and normalizes it. Unlike Java's getCanonicalPath, it does
        /// not resolve symbolic links, so two paths to one file can give different results.
        /// </summary>
        public string getCanonicalPath() { return IOException.Wrap(() => SysIO.Path.GetFullPath(path)); }
        /// <summary>The full path: Mono maps a relative path with '\\' (MONO_IOMAP) only in its full form.</summary>
        private string Local { get { return SysIO.Path.GetFullPath(path); } }
        public bool exists() { return SysIO.File.Exists(Local) || SysIO.Directory.Exists(Local); }
        public bool isDirectory() { return SysIO.Directory.Exists(Local); }
        public bool isFile() { return SysIO.File.Exists(Local); }
        /// <summary>
        /// Any existing file or directory counts as readable here; Java's canRead also checks that
        /// the process may read it.
        /// </summary>
        public bool canRead() { return exists(); }
        public long length() { return isFile() ? new SysIO.FileInfo(Local).Length : 0L; }
        public bool delete()
        {
            try
            {
                if (SysIO.File.Exists(Local)) { SysIO.File.Delete(Local); return true; }
                if (SysIO.Directory.Exists(Local) && SysIO.Directory.GetFileSystemEntries(Local).Length == 0) { SysIO.Directory.Delete(Local); return true; }
            }
            catch (global::System.Exception) { }
            return false;
        }
        public bool mkdirs()
        {
            if (isDirectory()) return false;
            try { SysIO.Directory.CreateDirectory(Local); return true; } catch (global::System.Exception) { return false; }
        }
        public string[] list()
        {
            if (!isDirectory()) return null;
            string[] entries = SysIO.Directory.GetFileSystemEntries(Local);
            for (int i = 0; i < entries.Length; i++) entries[i] = new File(entries[i]).getName();
            return entries;
        }
        public File[] listFiles() { return listFiles(null); }
        /// <summary>Null when this is not a directory that can be read.</summary>
        public File[] listFiles(FileFilter filter)
        {
            string[] names = list();
            if (names == null) return null;
            var result = new global::System.Collections.Generic.List<File>();
            foreach (string name in names)
            {
                File f = new File(this, name);
                if (filter == null || filter.accept(f)) result.Add(f);
            }
            return result.ToArray();
        }
        /// <summary>
        /// Compares by ordinal, case-sensitively, as Equals and GetHashCode also do. On Windows,
        /// Java's File compares and matches paths ignoring case, so "A.txt" and "a.txt" are equal
        /// there but not here.
        /// </summary>
        public int CompareTo(object obj) { return string.CompareOrdinal(path, ((File)obj).path); }
        public override bool Equals(object obj) { return obj is File && ((File)obj).path == path; }
        public override int GetHashCode() { return path.GetHashCode(); }
        public override string ToString() { return path; }
    }

    public abstract class InputStream
    {
        internal SysIO.Stream stream;
        public virtual void close() { IOException.Wrap(() => { stream.Dispose(); return 0; }); }
    }

    public class FileInputStream : InputStream
    {
        public FileInputStream(string name) { stream = IOException.Wrap(() => (SysIO.Stream)new SysIO.FileStream(name, SysIO.FileMode.Open, SysIO.FileAccess.Read, SysIO.FileShare.ReadWrite)); }
        public FileInputStream(File file) : this(file.getPath()) { }
    }

    public abstract class OutputStream
    {
        internal SysIO.Stream stream;
        public virtual void close() { IOException.Wrap(() => { stream.Dispose(); return 0; }); }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name) : this(name, false) { }
        public FileOutputStream(string name, bool append)
        {
            stream = IOException.Wrap(() => (SysIO.Stream)new SysIO.FileStream(name, append ? SysIO.FileMode.Append : SysIO.FileMode.Create, SysIO.FileAccess.Write, SysIO.FileShare.Read));
        }
        public FileOutputStream(File file) : this(file.getPath(), false) { }
    }

    internal static class Charsets
    {
        /// <summary>Maps a Java charset name ("UTF8", "UTF-16LE", "Cp1252", "Unicode") to an encoding without a byte order mark.</summary>
        internal static global::System.Text.Encoding forName(string name)
        {
            string n = name.Replace("-", "").Replace("_", "").ToUpperInvariant();
            switch (n)
            {
                case "UTF8": return new global::System.Text.UTF8Encoding(false);
                // Java's "UTF-16" and "Unicode" write big-endian with a byte order mark; here they
                // write little-endian without one, exactly as "UTF-16LE" does.
                case "UTF16":
                case "UNICODE":
                case "UTF16LE":
                case "UNICODELITTLEUNMARKED": return new global::System.Text.UnicodeEncoding(false, false);
                case "UTF16BE":
                case "UNICODEBIGUNMARKED": return new global::System.Text.UnicodeEncoding(true, false);
                case "ASCII":
                case "USASCII": return global::System.Text.Encoding.ASCII;
            }
            if (n.StartsWith("CP")) return global::System.Text.Encoding.GetEncoding(int.Parse(n.Substring(2)));
            try { return global::System.Text.Encoding.GetEncoding(name); }
            catch (global::System.ArgumentException) { throw new UnsupportedEncodingException(name); }
        }
    }

    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException(string message) : base(message) { }
    }

    public abstract class Reader
    {
        public abstract int read(char[] cbuf, int off, int len);
        public virtual int read(char[] cbuf) { return read(cbuf, 0, cbuf.Length); }
        public abstract void close();
    }

    public class InputStreamReader : Reader
    {
        internal readonly SysIO.StreamReader reader;
        public InputStreamReader(InputStream input) : this(input, "UTF8") { }
        public InputStreamReader(InputStream input, string charsetName)
        {
            // The true argument lets a byte order mark at the start of the stream pick the
            // encoding and be skipped, overriding charsetName. Java's InputStreamReader keeps the
            // named charset and reads a UTF-8 mark as the character U+FEFF.
            reader = new SysIO.StreamReader(input.stream, Charsets.forName(charsetName), true);
        }
        public override int read(char[] cbuf, int off, int len)
        {
            int n = IOException.Wrap(() => reader.Read(cbuf, off, len));
            return n == 0 && len > 0 ? -1 : n;
        }
        public virtual bool ready() { return IOException.Wrap(() => reader.Peek() >= 0); }
        public override void close() { IOException.Wrap(() => { reader.Dispose(); return 0; }); }
    }

    public class BufferedReader : Reader
    {
        private readonly Reader input;
        private readonly SysIO.TextReader text;
        public BufferedReader(Reader input)
        {
            this.input = input;
            InputStreamReader isr = input as InputStreamReader;
            text = isr != null ? (SysIO.TextReader)isr.reader : null;
            if (text == null) throw new global::System.ArgumentException("BufferedReader needs an InputStreamReader");
        }
        /// <summary>The next line without its terminator, or null at the end.</summary>
        public virtual string readLine() { return IOException.Wrap(() => text.ReadLine()); }
        public virtual bool ready() { return IOException.Wrap(() => text.Peek() >= 0); }
        public override int read(char[] cbuf, int off, int len) { return input.read(cbuf, off, len); }
        public override void close() { input.close(); }
    }

    public abstract class Writer
    {
        public abstract void write(string s, int off, int len);
        public virtual void write(string s) { write(s, 0, s.Length); }
        public abstract void flush();
        public abstract void close();
    }

    public class OutputStreamWriter : Writer
    {
        private readonly SysIO.StreamWriter writer;
        public OutputStreamWriter(OutputStream output) : this(output, "UTF8") { }
        public OutputStreamWriter(OutputStream output, string charsetName)
        {
            writer = new SysIO.StreamWriter(output.stream, Charsets.forName(charsetName));
        }
        public override void write(string s, int off, int len) { IOException.Wrap(() => { writer.Write(s.Substring(off, len)); return 0; }); }
        public override void flush() { IOException.Wrap(() => { writer.Flush(); return 0; }); }
        public override void close() { IOException.Wrap(() => { writer.Dispose(); return 0; }); }
    }

    public class StringWriter : Writer
    {
        private readonly global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
        public override void write(string s, int off, int len) { sb.Append(s, off, len); }
        public override void flush() { }
        public override void close() { }
        public override string ToString() { return sb.ToString(); }
    }

    /// <summary>Prints text and lines to a writer. Like Java's, it never throws; checkError() tells of a failure.</summary>
    public class PrintWriter : Writer
    {
        private readonly Writer output;
        private readonly bool autoFlush;
        private bool error;
        public PrintWriter(Writer output) : this(output, false) { }
        public PrintWriter(Writer output, bool autoFlush) { this.output = output; this.autoFlush = autoFlush; }
        public override void write(string s, int off, int len)
        {
            try { output.write(s, off, len); } catch (IOException) { error = true; }
        }
        public virtual void print(string s) { write(s ?? "null"); }
        public virtual void println() { write(global::System.Environment.NewLine); if (autoFlush) flush(); }
        public virtual void println(string s) { print(s); println(); }
        public virtual bool checkError() { flush(); return error; }
        public override void flush() { try { output.flush(); } catch (IOException) { error = true; } }
        public override void close() { try { output.close(); } catch (IOException) { error = true; } }
    }
}
