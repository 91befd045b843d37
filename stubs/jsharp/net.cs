// Stand-in for the J# runtime's java.net package: URL parsing and the local host name.
namespace java.net
{
    public class MalformedURLException : java.io.IOException
    {
        public MalformedURLException(string message) : base(message) { }
    }

    public class UnknownHostException : java.io.IOException
    {
        public UnknownHostException(string message) : base(message) { }
    }

    /// <summary>A URL of the form protocol:rest; the protocol must be one that Java knows.</summary>
    public sealed class URL
    {
        private static readonly string[] KnownProtocols = { "http", "https", "ftp", "file", "jar", "mailto" };
        private readonly global::System.Uri uri;
        private readonly string protocol;

        public URL(string spec)
        {
            if (spec == null) throw new MalformedURLException("null");
            int colon = spec.IndexOf(':');
            if (colon <= 0) throw new MalformedURLException("no protocol: " + spec);
            protocol = spec.Substring(0, colon).ToLowerInvariant();
            if (global::System.Array.IndexOf(KnownProtocols, protocol) < 0) throw new MalformedURLException("unknown protocol: " + protocol);
            if (!global::System.Uri.TryCreate(spec, global::System.UriKind.Absolute, out uri)) throw new MalformedURLException(spec);
        }
        public string getProtocol() { return protocol; }
        public string getHost() { return uri.Host; }
        /// <summary>
        /// Gives -1 even for a written default port such as :80; Java gives -1 only when no port is
        /// written.
        /// </summary>
        public int getPort() { return uri.IsDefaultPort ? -1 : uri.Port; }
        public string getPath() { return uri.AbsolutePath; }
        public override string ToString() { return uri.OriginalString; }
    }

    public sealed class InetAddress
    {
        private readonly string hostName;
        private InetAddress(string hostName) { this.hostName = hostName; }
        public static InetAddress getLocalHost()
        {
            try { return new InetAddress(global::System.Net.Dns.GetHostName()); }
            catch (global::System.Net.Sockets.SocketException e) { throw new UnknownHostException(e.Message); }
        }
        public string getHostName() { return hostName; }
    }
}
