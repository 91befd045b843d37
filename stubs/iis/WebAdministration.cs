// Stand-in for Microsoft.Web.Administration (IIS 7 configuration), over the IIS stand-in's XML store:
// sites and application pools are the store's metabase keys, configuration sections its <section>
// elements. Only the members that the site manager calls. A section that the store's schema does not
// know throws a COMException, as IIS does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using IisStandIn;

namespace Microsoft.Web.Administration
{
    /// <summary>Reads the store when created; CommitChanges writes all changes back at once.</summary>
    public class ServerManager : IDisposable
    {
        internal readonly XDocument doc;
        public ServerManager() { doc = IisStore.Load(); }

        internal IEnumerable<XElement> Keys(string cls)
        {
            return doc.Root.Element("metabase").Elements("key").Where(k => string.Equals((string)k.Attribute("class"), cls, StringComparison.OrdinalIgnoreCase));
        }

        public Configuration GetApplicationHostConfiguration() { return new Configuration(doc.Root.Element("config")); }

        public SiteCollection Sites
        {
            get
            {
                return new SiteCollection(Keys("IIsWebServer").Select(k => new Site(k)).ToList());
            }
        }

        public ApplicationPoolCollection ApplicationPools
        {
            get { return new ApplicationPoolCollection(Keys("IIsApplicationPool").Select(k => new ApplicationPool(k)).ToList()); }
        }

        public void CommitChanges() { IisStore.Save(doc); }

        /// <summary>
        /// Releases nothing here, unlike the real ServerManager, which frees the COM objects of its
        /// configuration system.
        /// </summary>
        public void Dispose() { }
    }

    public class Configuration
    {
        private readonly XElement config;
        internal Configuration(XElement config) { this.config = config; }

        public ConfigurationSection GetSection(string sectionPath) { return GetSection(sectionPath, ""); }

        /// <summary>The section at a location path ("Default Web Site/app"); created empty when first asked for.</summary>
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            if (!config.Elements("schema").Any(s => s.Value == sectionPath))
                throw new COMException("Filename: \r\nError: Cannot read configuration file\r\nUnrecognized configuration path '" + sectionPath + "'", unchecked((int)0x80070013));
            string location = (locationPath ?? "").TrimEnd('/');
            XElement section = config.Elements("section").FirstOrDefault(s => (string)s.Attribute("path") == sectionPath
                && string.Equals((string)s.Attribute("location"), location, StringComparison.OrdinalIgnoreCase));
            if (section == null)
                config.Add(section = new XElement("section", new XAttribute("path", sectionPath), new XAttribute("location", location)));
            return new ConfigurationSection(section);
        }
    }

    /// <summary>An element with attributes; values are read back as strings.</summary>
    public class ConfigurationElement
    {
        internal readonly XElement element;
        internal ConfigurationElement(XElement element) { this.element = element; }

        public object this[string attributeName]
        {
            get { return GetAttributeValue(attributeName); }
            set { SetAttributeValue(attributeName, value); }
        }

        /// <summary>
        /// This stub gives every value back as a string, or as null when the attribute is unset.
        /// Microsoft.Web.Administration returns the type its schema defines, such as a bool or an
        /// integer, and gives the schema default for an unset attribute.
        /// </summary>
        public object GetAttributeValue(string attributeName) { return (string)element.Attribute(attributeName); }

        public void SetAttributeValue(string attributeName, object value)
        {
            element.SetAttributeValue(attributeName, value is bool ? ((bool)value ? "true" : "false") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public class ConfigurationSection : ConfigurationElement
    {
        internal ConfigurationSection(XElement element) : base(element) { }
        public ConfigurationElementCollection GetCollection() { return new ConfigurationElementCollection(element); }
    }

    /// <summary>The &lt;add&gt; entries of a section, in order.</summary>
    public class ConfigurationElementCollection : ConfigurationElement, IEnumerable
    {
        internal ConfigurationElementCollection(XElement element) : base(element) { }
        public int Count { get { return element.Elements("add").Count(); } }
        public ConfigurationElement CreateElement() { return new ConfigurationElement(new XElement("add")); }
        /// <summary>
        /// No duplicate check is made here. The real collection throws a COMException when an entry
        /// with the same unique key is already present.
        /// </summary>
        public ConfigurationElement AddAt(int index, ConfigurationElement item)
        {
            List<XElement> adds = element.Elements("add").ToList();
            if (index < adds.Count) adds[index].AddBeforeSelf(item.element);
            else element.Add(item.element);
            return item;
        }
        public IEnumerator GetEnumerator() { return element.Elements("add").Select(e => new ConfigurationElement(e)).ToList().GetEnumerator(); }
    }

    /// <summary>A web site: an IIsWebServer key of the store.</summary>
    public class Site : ConfigurationElement
    {
        internal Site(XElement key) : base(key) { }
        private object Prop(string name)
        {
            XElement p = element.Elements("p").FirstOrDefault(e => string.Equals((string)e.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
            return p == null ? null : IisStore.GetValue(p);
        }
        public long Id { get { string path = (string)element.Attribute("path"); return long.Parse(path.Substring(path.LastIndexOf('/') + 1)); } }
        public string Name { get { return (string)Prop("ServerComment"); } }
        public BindingCollection Bindings
        {
            get
            {
                var list = new List<Binding>();
                foreach (object b in (Prop("ServerBindings") as object[]) ?? new object[0]) list.Add(new Binding("http", (string)b));
                foreach (object b in (Prop("SecureBindings") as object[]) ?? new object[0]) list.Add(new Binding("https", (string)b));
                return new BindingCollection(list);
            }
        }
    }

    public class Binding
    {
        internal Binding(string protocol, string information) { Protocol = protocol; BindingInformation = information; }
        public string Protocol { get; private set; }
        public string BindingInformation { get; private set; }
    }

    public class BindingCollection : IEnumerable
    {
        private readonly List<Binding> bindings;
        internal BindingCollection(List<Binding> bindings) { this.bindings = bindings; }
        public int Count { get { return bindings.Count; } }
        public IEnumerator GetEnumerator() { return bindings.GetEnumerator(); }
    }

    public class SiteCollection : IEnumerable
    {
        private readonly List<Site> sites;
        internal SiteCollection(List<Site> sites) { this.sites = sites; }
        public int Count { get { return sites.Count; } }
        public IEnumerator GetEnumerator() { return sites.GetEnumerator(); }
    }

    /// <summary>An application pool: an IIsApplicationPool key; its attributes are the key's properties.</summary>
    public class ApplicationPool
    {
        private readonly XElement key;
        internal ApplicationPool(XElement key) { this.key = key; }
        public string Name { get { string path = (string)key.Attribute("path"); return path.Substring(path.LastIndexOf('/') + 1); } }
        /// <summary>
        /// Any attribute name is accepted and stored as a key property here. The real
        /// ApplicationPool throws for a name that its schema does not define.
        /// </summary>
        public void SetAttributeValue(string attributeName, object value)
        {
            XElement p = key.Elements("p").FirstOrDefault(e => string.Equals((string)e.Attribute("name"), attributeName, StringComparison.OrdinalIgnoreCase));
            if (p == null) key.Add(p = new XElement("p", new XAttribute("name", attributeName)));
            bool flag;
            IisStore.SetValue(p, value is string && bool.TryParse((string)value, out flag) ? (object)flag : value);
        }
    }

    public class ApplicationPoolCollection : IEnumerable
    {
        private readonly List<ApplicationPool> pools;
        internal ApplicationPoolCollection(List<ApplicationPool> pools) { this.pools = pools; }
        /// <summary>The pool of that name, or null.</summary>
        public ApplicationPool this[string name] { get { return pools.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); } }
        public IEnumerator GetEnumerator() { return pools.GetEnumerator(); }
    }
}
