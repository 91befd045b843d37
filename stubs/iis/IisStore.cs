// Stand-in for IIS (a host that is not available here): one small XML file holds what IIS keeps in its
// metabase and applicationHost.config, and the local groups of the WinNT provider. Its place is given by
// the variable IIS_STORE (default: <local application data>/iis-standin/store.xml). The store is seeded
// with one web site, id 1, "Default Web Site", http on port 80, with ASP.NET 2.0 registered, and the
// built-in local group "Performance Monitor Users".
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;

namespace IisStandIn
{
    public static class IisStore
    {
        public const string StoreVariable = "IIS_STORE";

        public static string StorePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(StoreVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "iis-standin"), "store.xml");
                return path;
            }
        }

        private static readonly object gate = new object();

        /// <summary>Runs an action on the store document and saves it afterwards when asked to.</summary>
        internal static T Use<T>(bool save, Func<XElement, T> action)
        {
            lock (gate)
            {
                if (!File.Exists(StorePath))
                    throw new System.Runtime.InteropServices.COMException("IIS is not installed (no store at " + StorePath + ")", unchecked((int)0x80070003));
                XDocument doc = XDocument.Load(StorePath);
                T result = action(doc.Root);
                if (save) doc.Save(StorePath);
                return result;
            }
        }

        /// <summary>Loads the whole store, for a caller that saves its changes at once (ServerManager).</summary>
        internal static XDocument Load() { return Use(false, root => root.Document); }

        internal static void Save(XDocument doc) { lock (gate) { doc.Save(StorePath); } }

        /// <summary>The web root of site 1: a folder beside the store.</summary>
        public static string WwwRoot { get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(StorePath)), "wwwroot"); } }

        /// <summary>ASP.NET 2.0's ISAPI path for one bitness, where its registration puts it.</summary>
        private static string AspNetIsapi(bool x64)
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), x64 ? "Microsoft.NET\\Framework64\\v2.0.50727" : "Microsoft.NET\\Framework\\v2.0.50727");
            return Path.Combine(dir, "aspnet_isapi.dll");
        }

        /// <summary>Creates the seeded store (unless it exists) and registers IIS 7 with ASP.NET in the registry as IIS setup does.</summary>
        public static void Install()
        {
            lock (gate)
            {
                string store = StorePath;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(store)));
                Directory.CreateDirectory(WwwRoot);
                if (!File.Exists(store))
                    Seed().Save(store);
            }
            using (RegistryKey inetStp = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\InetStp"))
            {
                inetStp.SetValue("MajorVersion", 7, RegistryValueKind.DWord);
                inetStp.SetValue("MinorVersion", 0, RegistryValueKind.DWord);
                inetStp.SetValue("PathWWWRoot", WwwRoot);
                using (RegistryKey components = inetStp.CreateSubKey("Components"))
                {
                    components.SetValue("ASPNET", 1, RegistryValueKind.DWord);
                    components.SetValue("Metabase", 1, RegistryValueKind.DWord);
                    components.Flush();
                }
                inetStp.Flush();
            }
        }

        /// <summary>Removes the registration and the store.</summary>
        public static void Uninstall()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\InetStp", false);
            lock (gate) { if (File.Exists(StorePath)) File.Delete(StorePath); }
        }

        private static XDocument Seed()
        {
            string isapi32 = AspNetIsapi(false), isapi64 = AspNetIsapi(true);
            string verbs = ",1,GET,HEAD,POST,DEBUG";
            XElement metabase = new XElement("metabase",
                Key("W3SVC", "IIsWebService",
                    PropList("ScriptMaps", ".aspx," + isapi32 + verbs, ".aspx," + isapi64 + verbs),
                    PropList("InProcessIsapiApps", isapi32, isapi64)),
                Key("W3SVC/AppPools", "IIsApplicationPools", Prop("Enable32bitAppOnWin64", false)),
                Key("W3SVC/AppPools/DefaultAppPool", "IIsApplicationPool", Prop("AppPoolState", 2), Prop("AppPoolIdentityType", 2)),
                Key("W3SVC/1", "IIsWebServer",
                    Prop("ServerComment", "Default Web Site"),
                    Prop("ServerBindings", new object[] { ":80:" }),
                    Prop("SecureBindings", new object[0]),
                    Prop("SSLStoreName", ""),
                    Prop("ServerState", 2)),
                Key("W3SVC/1/ROOT", "IIsWebVirtualDir",
                    Prop("Path", WwwRoot),
                    Prop("AppRoot", "/LM/W3SVC/1/ROOT"),
                    Prop("AppPoolId", "DefaultAppPool"),
                    Prop("AccessSSLFlags", 0),
                    Prop("AccessFlags", 513),
                    Prop("AuthFlags", 1),
                    Prop("DirBrowseFlags", 0x4000001E),
                    Prop("DefaultDoc", "Default.htm,Default.asp,index.htm,index.html,iisstart.htm,default.aspx")));
            XElement config = new XElement("config",
                new XElement("schema", "system.webServer/handlers"),
                new XElement("schema", "system.webServer/security/access"),
                new XElement("schema", "system.applicationHost/sites"),
                new XElement("section", new XAttribute("path", "system.webServer/handlers"), new XAttribute("location", ""),
                    new XElement("add", new XAttribute("name", "PageHandlerFactory-ISAPI-2.0"), new XAttribute("path", "*.aspx"),
                        new XAttribute("verb", "GET,HEAD,POST,DEBUG"), new XAttribute("modules", "IsapiModule"),
                        new XAttribute("scriptProcessor", isapi32), new XAttribute("preCondition", "classicMode,runtimeVersionv2.0,bitness32")),
                    new XElement("add", new XAttribute("name", "PageHandlerFactory-ISAPI-2.0-64"), new XAttribute("path", "*.aspx"),
                        new XAttribute("verb", "GET,HEAD,POST,DEBUG"), new XAttribute("modules", "IsapiModule"),
                        new XAttribute("scriptProcessor", isapi64), new XAttribute("preCondition", "classicMode,runtimeVersionv2.0,bitness64"))));
            // Windows' built-in local groups that the site manager adds accounts to.
            XElement groups = new XElement("groups", new XElement("group", new XAttribute("name", "Performance Monitor Users")));
            return new XDocument(new XElement("iis", metabase, config, groups));
        }

        internal static XElement Key(string path, string cls, params object[] props)
        {
            return new XElement("key", new XAttribute("path", path), new XAttribute("class", cls), props);
        }

        internal static XElement Prop(string name, object value)
        {
            XElement p = new XElement("p", new XAttribute("name", name));
            SetValue(p, value);
            return p;
        }

        internal static XElement PropList(string name, params string[] values) { return Prop(name, (object)values.Cast<object>().ToArray()); }

        /// <summary>Stores a value: a single string, int, bool or MIME map, or an array of them.</summary>
        internal static void SetValue(XElement p, object value)
        {
            p.RemoveNodes();
            p.SetAttributeValue("multi", value is object[] ? "1" : null);
            object[] values = value as object[] ?? new object[] { value };
            foreach (object v in values)
            {
                IISOle.MimeMapClass mime = v as IISOle.MimeMapClass;
                if (mime != null) p.Add(new XElement("v", new XAttribute("t", "m"), mime.Extension + "," + mime.MimeType));
                else if (v is bool) p.Add(new XElement("v", new XAttribute("t", "b"), (bool)v ? "true" : "false"));
                else if (v is int || v is long || v is uint) p.Add(new XElement("v", new XAttribute("t", "i"), Convert.ToInt64(v)));
                else p.Add(new XElement("v", Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
            }
        }

        internal static object GetValue(XElement p)
        {
            object[] values = p.Elements("v").Select(v => ReadOne(v)).ToArray();
            return (string)p.Attribute("multi") == "1" ? values : values.FirstOrDefault();
        }

        private static object ReadOne(XElement v)
        {
            switch ((string)v.Attribute("t"))
            {
                case "b": return v.Value == "true";
                case "i": return (int)long.Parse(v.Value);
                case "m":
                    int comma = v.Value.IndexOf(',');
                    return new IISOle.MimeMapClass { Extension = v.Value.Substring(0, comma), MimeType = v.Value.Substring(comma + 1) };
                default: return v.Value;
            }
        }

        /// <summary>"IisStandIn.exe install" installs the stand-in IIS; "uninstall" removes it.</summary>
        public static int Main(string[] args)
        {
            string verb = args.Length > 0 ? args[0] : "";
            if (verb == "install") { Install(); Console.WriteLine("IIS stand-in installed; store: " + StorePath); return 0; }
            if (verb == "uninstall") { Uninstall(); Console.WriteLine("IIS stand-in removed"); return 0; }
            Console.Error.WriteLine("usage: IisStandIn.exe install|uninstall   (store: $" + StoreVariable + ", now " + StorePath + ")");
            return 1;
        }
    }
}

namespace IISOle
{
    /// <summary>Stand-in for the IIS ADSI provider's MimeMap object: one extension and its MIME type.</summary>
    public class MimeMapClass
    {
        public string Extension { get; set; }
        public string MimeType { get; set; }
    }
}
