// Stand-in for the J# runtime's java.util package: only the collection and tokenizer members that the
// site manager and setup call.
namespace java.util
{
    using SysArrayList = global::System.Collections.ArrayList;

    public interface Iterator
    {
        bool hasNext();
        object next();
        void remove();
    }

    public interface Collection
    {
        int size();
        bool isEmpty();
        bool contains(object o);
        bool add(object o);
        bool addAll(Collection c);
        Iterator iterator();
        object[] toArray();
        object[] toArray(object[] a);
    }

    public interface List : Collection
    {
        object get(int index);
        object set(int index, object o);
        object remove(int index);
    }

    public interface Set : Collection { }

    public interface Map
    {
        object get(object key);
        object put(object key, object value);
        object remove(object key);
        bool containsKey(object key);
        void putAll(Map m);
        Set keySet();
        Collection values();
        int size();
        bool isEmpty();
    }

    /// <summary>Iterates over a snapshot-free list view; remove() deletes the last element returned.</summary>
    internal sealed class ListIterator : Iterator
    {
        private readonly SysArrayList items;
        private int next_;
        private int last = -1;
        internal ListIterator(SysArrayList items) { this.items = items; }
        public bool hasNext() { return next_ < items.Count; }
        /// <summary>
        /// next() does not notice changes made to the list by other means, while Java's ArrayList
        /// iterator is fail-fast and throws ConcurrentModificationException.
        /// </summary>
        public object next()
        {
            if (next_ >= items.Count) throw new NoSuchElementException();
            last = next_++;
            return items[last];
        }
        public void remove()
        {
            if (last < 0) throw new global::System.InvalidOperationException();
            items.RemoveAt(last);
            next_ = last;
            last = -1;
        }
    }

    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
    }

    public abstract class AbstractCollection : Collection
    {
        internal readonly SysArrayList items = new SysArrayList();
        public virtual int size() { return items.Count; }
        public virtual bool isEmpty() { return items.Count == 0; }
        public virtual bool contains(object o) { return items.Contains(o); }
        public abstract bool add(object o);
        public virtual bool addAll(Collection c)
        {
            bool changed = false;
            for (Iterator it = c.iterator(); it.hasNext(); ) changed |= add(it.next());
            return changed;
        }
        public virtual Iterator iterator() { return new ListIterator(items); }
        public virtual object[] toArray() { return items.ToArray(); }
        /// <summary>The result has the runtime element type of the given array, as in Java.</summary>
        public virtual object[] toArray(object[] a)
        {
            object[] result = a.Length >= items.Count ? a
                : (object[])global::System.Array.CreateInstance(a.GetType().GetElementType(), items.Count);
            items.CopyTo(result);
            if (result.Length > items.Count) result[items.Count] = null;
            return result;
        }
        public override string ToString()
        {
            var sb = new global::System.Text.StringBuilder("[");
            for (int i = 0; i < items.Count; i++) sb.Append(i == 0 ? "" : ", ").Append(items[i]);
            return sb.Append("]").ToString();
        }
    }

    public class ArrayList : AbstractCollection, List
    {
        public ArrayList() { }
        /// <summary>
        /// The capacity is ignored here, while Java's ArrayList throws IllegalArgumentException for
        /// a negative capacity.
        /// </summary>
        public ArrayList(int capacity) { }
        public ArrayList(Collection c) { addAll(c); }
        public override bool add(object o) { items.Add(o); return true; }
        public virtual void add(int index, object o) { items.Insert(index, o); }
        public virtual object get(int index) { return items[index]; }
        public virtual object set(int index, object o) { object old = items[index]; items[index] = o; return old; }
        public virtual object remove(int index) { object old = items[index]; items.RemoveAt(index); return old; }
        public virtual bool remove(object o) { int i = items.IndexOf(o); if (i < 0) return false; items.RemoveAt(i); return true; }
        public virtual int indexOf(object o) { return items.IndexOf(o); }
        public virtual void clear() { items.Clear(); }
    }

    /// <summary>The key set of a HashMap: a copy of its keys in the map's order.</summary>
    internal sealed class KeySet : AbstractCollection, Set
    {
        internal KeySet(SysArrayList keys) { items.AddRange(keys); }
        public override bool add(object o) { throw new java.lang.UnsupportedOperationException(); }
    }

    internal sealed class ValueCollection : AbstractCollection
    {
        internal ValueCollection(global::System.Collections.ICollection values) { items.AddRange(values); }
        public override bool add(object o) { throw new java.lang.UnsupportedOperationException(); }
    }

    /// <summary>A map that keeps its keys in insertion order and allows null values.</summary>
    public class HashMap : Map
    {
        /// <summary>
        /// Keys are kept in the order of their first put, so keySet, values and ToString follow
        /// that order, unlike Java's HashMap, whose iteration order is unspecified.
        /// </summary>
        private readonly SysArrayList keys = new SysArrayList();
        private readonly global::System.Collections.Hashtable table = new global::System.Collections.Hashtable();
        private static readonly object NullKey = new object();

        private static object K(object key) { return key ?? NullKey; }

        public HashMap() { }
        public HashMap(Map m) { putAll(m); }
        public virtual object get(object key) { return table[K(key)]; }
        public virtual object put(object key, object value)
        {
            object k = K(key);
            object old = table[k];
            if (!table.ContainsKey(k)) keys.Add(key);
            table[k] = value;
            return old;
        }
        public virtual object remove(object key)
        {
            object k = K(key);
            if (!table.ContainsKey(k)) return null;
            object old = table[k];
            table.Remove(k);
            keys.Remove(key);
            return old;
        }
        public virtual bool containsKey(object key) { return table.ContainsKey(K(key)); }
        public virtual void putAll(Map m)
        {
            for (Iterator it = m.keySet().iterator(); it.hasNext(); )
            {
                object key = it.next();
                put(key, m.get(key));
            }
        }
        /// <summary>
        /// The key set is a copy, so removing through its iterator leaves the map unchanged, unlike
        /// Java, whose key set is a view backed by the map.
        /// </summary>
        public virtual Set keySet() { return new KeySet(keys); }
        public virtual Collection values()
        {
            var vals = new SysArrayList();
            foreach (object key in keys) vals.Add(table[K(key)]);
            return new ValueCollection(vals);
        }
        public virtual int size() { return keys.Count; }
        public virtual bool isEmpty() { return keys.Count == 0; }
        public override string ToString()
        {
            var sb = new global::System.Text.StringBuilder("{");
            for (int i = 0; i < keys.Count; i++) sb.Append(i == 0 ? "" : ", ").Append(keys[i]).Append('=').Append(table[K(keys[i])]);
            return sb.Append("}").ToString();
        }
    }

    public static class Arrays
    {
        public static List asList(object[] a)
        {
            // The list is a copy that can grow and does not write back to the array, unlike Java's
            // fixed-size list backed by the array.
            var list = new ArrayList();
            foreach (object o in a) list.add(o);
            return list;
        }
    }

    public static class Collections
    {
        /// <summary>Sorts by the elements' natural order (IComparable).</summary>
        public static void sort(List list)
        {
            object[] arr = list.toArray();
            // Array.Sort is not stable, and the invariant comparer orders strings by culture
            // rules, while Java's sort is stable and String.compareTo orders strings by UTF-16
            // code unit.
            global::System.Array.Sort(arr, global::System.Collections.Comparer.DefaultInvariant);
            for (int i = 0; i < arr.Length; i++) list.set(i, arr[i]);
        }
    }

    /// <summary>Splits a string into tokens at any of the delimiter characters; empty tokens are skipped.</summary>
    public class StringTokenizer
    {
        private readonly string str;
        private readonly string delims;
        private int pos;

        public StringTokenizer(string str) : this(str, " \t\n\r\f") { }
        public StringTokenizer(string str, string delims)
        {
            if (str == null) throw new global::System.NullReferenceException();
            this.str = str;
            this.delims = delims;
        }
        private void skipDelims() { while (pos < str.Length && delims.IndexOf(str[pos]) >= 0) pos++; }
        public bool hasMoreTokens() { skipDelims(); return pos < str.Length; }
        public string nextToken()
        {
            skipDelims();
            if (pos >= str.Length) throw new NoSuchElementException();
            int start = pos;
            while (pos < str.Length && delims.IndexOf(str[pos]) < 0) pos++;
            return str.Substring(start, pos - start);
        }
        public int countTokens()
        {
            int save = pos, n = 0;
            while (hasMoreTokens()) { nextToken(); n++; }
            pos = save;
            return n;
        }
    }
}
