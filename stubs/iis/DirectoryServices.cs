// Stand-in for what the ADSI providers IIS:// and WinNT:// give System.DirectoryServices.DirectoryEntry:
// IIS metabase keys and local groups, kept in the IIS stand-in's XML store (see IisStore). Only the
// members that the site manager calls. Errors are COMExceptions, as ADSI reports them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using IisStandIn;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        private const int E_NOT_FOUND = unchecked((int)0x80070002);
        private const int E_PROPERTY_NOT_FOUND = unchecked((int)0x8000500D);
        private const int E_EXISTS = unchecked((int)0x800700B7);

        private readonly string path;
        private readonly bool winNT;
        private readonly string key;          // IIS: metabase key path; WinNT: group name, or null for the computer
        private string newClass;              // set while the object is created and not yet committed
        private readonly Dictionary<string, object> pending = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public DirectoryEntry(string path)
        {
            this.path = path;
            if (path.StartsWith("IIS://", StringComparison.OrdinalIgnoreCase))
            {
                string rest = path.Substring(6).TrimEnd('/');
                int slash = rest.IndexOf('/');
                key = slash < 0 ? "" : rest.Substring(slash + 1);
            }
            else if (path.StartsWith("WinNT://", StringComparison.OrdinalIgnoreCase))
            {
                winNT = true;
                string rest = path.Substring(8);
                int comma = rest.IndexOf(',');
                if (comma >= 0) rest = rest.Substring(0, comma);
                int slash = rest.IndexOf('/');
                key = slash < 0 ? null : rest.Substring(slash + 1);
            }
            else
                throw new COMException("Unknown directory provider: " + path, unchecked((int)0x80005000));
        }

        /// <summary>Wraps an ADSI object that a method returned, such as a group member.</summary>
        public DirectoryEntry(object adsObject) : this(((AdsObject)adsObject).Path) { }

        private DirectoryEntry(string path, string newClass) : this(path) { this.newClass = newClass; }

        public string Path { get { return path; } }

        public string Name
        {
            get
            {
                if (winNT) return key ?? path.Substring(8).Split(',')[0];
                int slash = key.LastIndexOf('/');
                return key.Substring(slash + 1);
            }
        }

        public string SchemaClassName
        {
            get
            {
                if (newClass != null) return newClass;
                if (winNT) return key == null ? "Computer" : "Group";
                return (string)Node(true).Attribute("class");
            }
        }

        public DirectoryEntries Children { get { return new DirectoryEntries(this); } }

        public static bool Exists(string path)
        {
            try { return new DirectoryEntry(path).Find(false) != null; }
            catch (COMException) { return false; }
        }

        /// <summary>The store element of this object, or null (or a COMException) when it does not exist.</summary>
        private XElement Find(bool mustExist)
        {
            return Find(IisStore.Use(false, root => root), mustExist);
        }

        private XElement Find(XElement root, bool mustExist)
        {
            XElement found;
            if (winNT)
                found = key == null ? root.Element("groups")
                    : root.Element("groups").Elements("group").FirstOrDefault(g => string.Equals((string)g.Attribute("name"), key, StringComparison.OrdinalIgnoreCase));
            else
                found = root.Element("metabase").Elements("key").FirstOrDefault(k => string.Equals((string)k.Attribute("path"), key, StringComparison.OrdinalIgnoreCase));
            if (found == null && mustExist)
                throw new COMException("The system cannot find the path specified: " + path, E_NOT_FOUND);
            return found;
        }

        private XElement Node(bool mustExist) { return Find(mustExist); }

        public object InvokeGet(string propertyName)
        {
            if (string.Equals(propertyName, "Name", StringComparison.OrdinalIgnoreCase)) return Name;
            object value;
            if (pending.TryGetValue(propertyName, out value)) return value;
            XElement node = Node(true);
            XElement p = winNT ? null : node.Elements("p").FirstOrDefault(e => string.Equals((string)e.Attribute("name"), propertyName, StringComparison.OrdinalIgnoreCase));
            if (winNT && string.Equals(propertyName, "Description", StringComparison.OrdinalIgnoreCase)) return (string)node.Attribute("description");
            if (p == null) throw new COMException("The property " + propertyName + " was not found on " + path, E_PROPERTY_NOT_FOUND);
            return IisStore.GetValue(p);
        }

        public void InvokeSet(string propertyName, params object[] args)
        {
            pending[propertyName] = args.Length == 1 ? args[0] : args;
        }

        /// <summary>ADSI methods: Put and Get on any object; Add, Remove and Members on a group.</summary>
        public object Invoke(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "Put": InvokeSet((string)args[0], args[1]); return null;
                case "Get": return InvokeGet((string)args[0]);
                case "SetInfo": CommitChanges(); return null;
            }
            if (!winNT || key == null) throw new COMException("Unknown method " + methodName, unchecked((int)0x80020006));
            switch (methodName)
            {
                case "Members":
                    return IisStore.Use(false, root => Find(root, true).Elements("member").Select(m => (object)new AdsObject((string)m.Attribute("path"))).ToList());
                case "Add":
                case "Remove":
                    string member = (string)args[0];
                    return IisStore.Use(true, root =>
                    {
                        XElement group = Find(root, true);
                        XElement existing = group.Elements("member").FirstOrDefault(m => string.Equals((string)m.Attribute("path"), member, StringComparison.OrdinalIgnoreCase));
                        if (methodName == "Add")
                        {
                            if (existing != null) throw new COMException("The specified account name is already a member of the group.", unchecked((int)0x80070562));
                            group.Add(new XElement("member", new XAttribute("path", member)));
                        }
                        else
                        {
                            if (existing == null) throw new COMException("The specified account name is not a member of the group.", unchecked((int)0x80070561));
                            existing.Remove();
                        }
                        return (object)null;
                    });
            }
            throw new COMException("Unknown method " + methodName, unchecked((int)0x80020006));
        }

        /// <summary>Writes the pending property values, creating the object first when it is new.</summary>
        public void CommitChanges()
        {
            IisStore.Use(true, root =>
            {
                XElement node = Find(root, newClass == null);
                if (newClass != null)
                {
                    if (node != null) throw new COMException("The object already exists: " + path, E_EXISTS);
                    if (winNT)
                        root.Element("groups").Add(node = new XElement("group", new XAttribute("name", key)));
                    else
                    {
                        string parent = key.Contains('/') ? key.Substring(0, key.LastIndexOf('/')) : "";
                        if (!root.Element("metabase").Elements("key").Any(k => string.Equals((string)k.Attribute("path"), parent, StringComparison.OrdinalIgnoreCase)))
                            throw new COMException("The parent of " + path + " does not exist", E_NOT_FOUND);
                        root.Element("metabase").Add(node = IisStore.Key(key, newClass));
                    }
                }
                foreach (KeyValuePair<string, object> change in pending)
                {
                    if (winNT) { node.SetAttributeValue(change.Key.ToLowerInvariant(), change.Value); continue; }
                    XElement p = node.Elements("p").FirstOrDefault(e => string.Equals((string)e.Attribute("name"), change.Key, StringComparison.OrdinalIgnoreCase));
                    if (p == null) node.Add(p = new XElement("p", new XAttribute("name", change.Key)));
                    IisStore.SetValue(p, change.Value);
                }
                return 0;
            });
            pending.Clear();
            newClass = null;
        }

        /// <summary>Deletes this object and everything below it.</summary>
        public void DeleteTree()
        {
            IisStore.Use(true, root =>
            {
                XElement node = Find(root, true);
                if (!winNT)
                    foreach (XElement below in root.Element("metabase").Elements("key").Where(k => ((string)k.Attribute("path")).StartsWith(key + "/", StringComparison.OrdinalIgnoreCase)).ToList())
                        below.Remove();
                node.Remove();
                return 0;
            });
        }

        internal IEnumerable<DirectoryEntry> ChildEntries()
        {
            // For a computer, this stub lists only its groups. The real WinNT provider also lists
            // the computer's user accounts among its children.
            if (winNT)
                return IisStore.Use(false, root => root.Element("groups").Elements("group").Select(g => new DirectoryEntry(GroupPath((string)g.Attribute("name")))).ToList());
            return IisStore.Use(false, root => root.Element("metabase").Elements("key")
                .Select(k => (string)k.Attribute("path"))
                .Where(p => p.StartsWith(key + "/", StringComparison.OrdinalIgnoreCase) && p.IndexOf('/', key.Length + 1) < 0)
                .Select(p => new DirectoryEntry(ChildPath(p.Substring(key.Length + 1)))).ToList());
        }

        private string ComputerName { get { return path.Substring(8).Split(',', '/')[0]; } }
        private string GroupPath(string name) { return "WinNT://" + ComputerName + "/" + name; }
        internal string ChildPath(string name) { return winNT ? GroupPath(name) : path.TrimEnd('/') + "/" + name; }

        internal DirectoryEntry NewChild(string name, string schemaClassName) { return new DirectoryEntry(ChildPath(name), schemaClassName); }

        /// <summary>
        /// Releases nothing here, unlike the real DirectoryEntry, whose Dispose frees its bound
        /// ADSI object.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>The children of a directory object.</summary>
    public class DirectoryEntries : IEnumerable
    {
        private readonly DirectoryEntry parent;
        internal DirectoryEntries(DirectoryEntry parent) { this.parent = parent; }

        /// <summary>A new child; it is written by its CommitChanges.</summary>
        public DirectoryEntry Add(string name, string schemaClassName) { return parent.NewChild(name, schemaClassName); }

        public DirectoryEntry Find(string name) { return Find(name, null); }

        public DirectoryEntry Find(string name, string schemaClassName)
        {
            DirectoryEntry child = new DirectoryEntry(parent.ChildPath(name));
            if (!DirectoryEntry.Exists(child.Path) || (schemaClassName != null && !string.Equals(child.SchemaClassName, schemaClassName, StringComparison.OrdinalIgnoreCase)))
                throw new COMException("There is no such object: " + child.Path, unchecked((int)0x80072030));
            return child;
        }

        public void Remove(DirectoryEntry entry) { entry.DeleteTree(); }

        public IEnumerator GetEnumerator() { return parent.ChildEntries().GetEnumerator(); }
    }

    /// <summary>An ADSI object handed out by a method (a group member), known by its path.</summary>
    internal sealed class AdsObject
    {
        internal readonly string Path;
        internal AdsObject(string path) { Path = path; }
    }
}
