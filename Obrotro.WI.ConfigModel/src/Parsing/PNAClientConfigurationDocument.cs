using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Text;

namespace Obrotro.WI.ConfigModel.Parsing
{
	/// <summary>
	/// Class needed to process PNA Client configuration.
	/// </summary>
	public sealed class PNAClientConfigurationDocument
	{
		private XmlDocument document;	// The XML document object.
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public PNAClientConfigurationDocument()
		{
			// This starts with an empty document that has no root element until one is appended.
			document = new XmlDocument();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="source">The String containing the XML document to initialize the great XMLness with.</param>
		public PNAClientConfigurationDocument(string source)
		{
			ReadDocument(source);
		}

		/// <summary>
		/// Initializes the internal XML document with the contents of the supplied string.
		/// </summary>
		/// <param name="source">The String containing the XML document.</param>
		public void ReadDocument(string source)
		{
			document = new XmlDocument();
			// An empty string yields a document holding only the root element. A null source
			// throws here before any parsing.
			if (source.Length == 0)
			{
				// This adds the element directly under the document node, so it becomes the single
				// root element.
				Append(PNAClientKeys.ROOT_NAME);
			}
			else
			{
				StringReader reader = new StringReader(source);
				XmlTextReader textReader = new XmlTextReader(reader);
				// Attribute values are kept as written instead of being normalized while the text
				// is loaded.
				textReader.Normalization = false;
				// With no resolver, no external DTDs or entities are fetched while loading, so
				// parsing depends only on the supplied string.
				textReader.XmlResolver = null;
				try
				{
					document.Load(textReader);
				}
				catch (Exception)
				{
					// On failure the instance is reset to an empty document rather than keeping a
					// partly loaded one, and the parser's own exception is not passed on to the
					// caller.
					document = new XmlDocument();
					throw new ConfigurationException("XML parssing of PNA Client configuration failed.");
				}
			}
		}

		/// <summary>
		/// Gets a string representation of the configuration document.
		/// </summary>
		public string Config
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				StringWriter str = new StringWriter(sb);
				// Indented output with four spaces per level. The writer is closed before the
				// builder is read, so all buffered output is included.
				XmlTextWriter writer = new XmlTextWriter(str);
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 4;
				document.WriteTo(writer);
				writer.Close();
				str.Close();
				return sb.ToString();
			}
		}

		/// <summary>
		/// Checks if a node has any children.
		/// </summary>
		/// <param name="parent">The node to check.</param>
		/// <returns>true if the node has no children...</returns>
		public bool HasNoChildNodes(XmlNode parent)
		{
			// This counts every kind of child node, including text and comments, not only
			// elements.
			return (parent.ChildNodes.Count == 0);
		}

		#region Single node operations
		
		/// <summary>
		/// Gets a single node given the location specifier.
		/// </summary>
		/// <param name="where">The location</param>
		/// <returns>The XmlNode at the location</returns>
		public XmlNode GetSingleNode(string where)
		{
			return document.SelectSingleNode(where);
		}
		
		/// <summary>
		/// Gets a single node given the parent node and the child node name.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="child">The name of the child node.</param>
		/// <returns>The child node</returns>
		public XmlNode GetSingleNode(XmlNode parent, string child)
		{
			return parent.SelectSingleNode(child);
		}

		/// <summary>
		/// Remove a single node given the location specifier.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <returns>The result of the removal</returns>
		public bool RemoveSingleNode(string where)
		{
			return RemoveSingleNode(GetSingleNode(where));
		}

		/// <summary>
		/// Remove a given node from the DOM.
		/// </summary>
		/// <param name="node">The node to remove.</param>
		/// <returns>The result of the removal</returns>
		public bool RemoveSingleNode(XmlNode node)
		{
			bool result = false;
			if (node != null)
			{
				result = RemoveSingleNode(node.ParentNode, node);
			}
			return result;
		}

		/// <summary>
		/// Remove a given child node from a specified parent node.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="child">The child node.</param>
		/// <returns>The result of the removal</returns>
		private bool RemoveSingleNode(XmlNode parent, XmlNode child)
		{
			bool result = false;
			if (parent != null)
			{
				parent.RemoveChild(child);
				result = true;
			}
			return result;
		}

		#endregion
		
		#region Node operations
		
		/// <summary>
		/// Given a parent node returns the child node specified or creates it if it is not there.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="childName">The child node.</param>
		/// <returns>The child node</returns>
		public XmlNode GetChildNode(XmlNode parent, string childName)
		{
			// Only a missing child is created. An existing child is returned unchanged, so
			// repeated calls do not add duplicates.
			XmlNode result = GetSingleNode(parent, childName);
			if (result == null)
			{
				// The new child is added after the parent's existing children.
				result = Append(parent, childName);
			}
			return result;
		}
		
		/// <summary>
		/// Given a parent node's children, reordered them in the specified order.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="childNames">The names of the child node.</param>
		public void ReorderChildren(XmlNode parent, IEnumerable childNames)
		{
			// Children named in childNames are moved to the front, in the order the names are
			// listed. Children not named keep their relative order after them. A name that matches
			// nothing is skipped.
			XmlNode prevChild = null;
			foreach (string childName in childNames)
			{
				foreach (XmlNode node in CopyNodes(parent.SelectNodes(childName)))
				{
					// The node is detached before being reinserted, so each node appears only once
					// after the move.
					parent.RemoveChild(node);
					if (prevChild != null)
					{
						parent.InsertAfter(node, prevChild);
					}
					else
					{
						// The first node moved becomes the first child, and every later node is
						// chained after the previous one.
						parent.PrependChild(node);
					}
					prevChild = node;
				}
			}
		}

		/// <summary>
		/// Gets a list of nodes given a location specifier.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <returns>IEnumerable of nodes</returns>
		public IEnumerable GetNodes(string where)
		{
			// The matches are copied into a separate list, so callers can change the document
			// while enumerating the result.
			XmlNodeList list = document.SelectNodes(where);
			IEnumerable result = null;
			if (list != null)
			{
				ArrayList names = new ArrayList();
				foreach (XmlNode node in list)
				{
					names.Add(node);
				}
				result = names;
			}
			return result;
		}

		/// <summary>
		/// Removes multiple nodes given a location specifier.
		/// </summary>
		/// <param name="where">The location.</param>
		public void RemoveNodes(string where)
		{
			RemoveNodes(document.SelectNodes(where));
		}

		/// <summary>
		/// Removes a set of child nodes of a specifed parent node given a location specifier.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="name">The location relative to the parent.</param>
		public void RemoveNodes(XmlNode parent, string name)
		{
			RemoveNodes(parent.SelectNodes(name));
		}

		/// <summary>
		/// Each node is removed from its own parent, so the path may match nodes at different
		/// depths.
		/// </summary>
		private void RemoveNodes(XmlNodeList list)
		{
			if (list != null)
			{
				foreach (XmlNode node in CopyNodes(list))
				{
					RemoveSingleNode(node);
				}
			}
		}

		/// <summary>
		/// Copies the nodes of a list into a separate list, so the document can change while it is enumerated.
		/// </summary>
		private static ArrayList CopyNodes(XmlNodeList list)
		{
			ArrayList nodes = new ArrayList();
			foreach (XmlNode node in list)
			{
				nodes.Add(node);
			}
			return nodes;
		}
		#endregion
		
		#region Node value operations
		
		/// <summary>
		/// Gets the value in the node at the location specifier (trimmed).
		/// </summary>
		/// <param name="where">The location.</param>
		/// <returns>The value</returns>
		public string GetValue(string where)
		{
			// Returns null, not an empty string, when the path matches no node.
			return GetValue(document.SelectSingleNode(where));
		}

		/// <summary>
		/// Gets the value in the supplied node (trimmed).
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>The value</returns>
		public string GetValue(XmlNode node)
		{
			string result = null;
			if (node != null)
			{
				// InnerText joins the text of all descendants, so a node with child elements
				// returns their combined text.
				result = node.InnerText.Trim();
			}
			return result;
		}
		
		/// <summary>
		/// Gets the value in the child node (trimmed).
		/// </summary>
		/// <param name="node">The parent node.</param>
		/// <param name="element">The child node name.</param>
		/// <returns>The value</returns>
		public string GetValue(XmlNode node, string element)
		{
			if (node != null)
			{
				return GetValue(node.SelectSingleNode(element));
			}
			return null;
		}
		
		/// <summary>
		/// Sets a value at the location specified.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <param name="data">The value.</param>
		/// <returns>The node that was set</returns>
		public XmlNode SetValue(string where, string data)
		{
			return SetValue(document.SelectSingleNode(where), data);
		}

		/// <summary>
		/// Sets a value in a node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="data">The value.</param>
		/// <returns>The node that was set</returns>
		public XmlNode SetValue(XmlNode node, string data)
		{
			if (node != null)
			{
				// Setting InnerText replaces every existing child of the node with a single text
				// node.
				node.InnerText = data;
			}
			return node;
		}
		
		/// <summary>
		/// Gets an array of values given a location specifier.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <returns>List of values</returns>
		public string[] GetValues(string where)
		{
			XmlNodeList list = document.SelectNodes(where);
			string[] result = null;
			if (list != null)
			{
				// The result is an empty array, not null, when nothing matches. Each value is
				// trimmed like GetValue.
				StringCollection names = new StringCollection();
				foreach (XmlNode node in list)
				{
					names.Add(node.InnerText.Trim());
				}
				result = new string[names.Count];
				names.CopyTo(result, 0);
			}
			return result;
		}

		/// <summary>
		/// Sets multiple values (in sibling nodes) at the specified location.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <param name="data">The values.</param>
		/// <returns>IEnumerable containing the newly created nodes</returns>
		public IEnumerable SetValues(string where, IEnumerable data)
		{
			IEnumerable created = null;
			// The path is split at its last slash into a parent path and a child name. For
			// example, "a/b/c" gives parent "a/b" and name "c". A path with no slash, or with only
			// a leading one such as "/c", returns null and changes nothing.
			int length = where.LastIndexOf('/');
			if (length > 0)
			{
				created = SetValues(where.Substring(0, length), where.Substring(length + 1), data);
			}
			return created;
			
		}

		/// <summary>
		/// The parent is the first node matched by the parent path. If nothing matches, the public
		/// overload receives null and returns null.
		/// </summary>
		private IEnumerable SetValues(string where, string name, IEnumerable data)
		{
			return SetValues(document.SelectSingleNode(where), name, data);
		}

		/// <summary>
		/// Sets multiple values (in sibling nodes) relative to the specified parent node.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="name">The location relative to the parent node.</param>
		/// <param name="data">The values.</param>
		/// <returns>IEnumerable containing the newly created nodes</returns>
		public IEnumerable SetValues(XmlNode parent, string name, IEnumerable data)
		{
			IEnumerable created = null;
			if (parent != null)
			{
				XmlNodeList list = parent.SelectNodes(name);
				XmlNode sibling = null;
				if (list != null && list.Count > 0)
				{
					// The sibling is captured before the old nodes are removed, so the new nodes
					// go back where the last match stood. Example: with children a, x, x, b and
					// name "x", the sibling is b, and the new x nodes are placed before b. If the
					// matches are not adjacent, all new nodes end up together before the node that
					// followed the last match.
					sibling = list.Item(list.Count - 1).NextSibling;
					foreach (XmlNode node in list)
					{
						parent.RemoveChild(node);
					}
				}
				
				ArrayList nodes = new ArrayList();
				// A null data removes the existing matches and returns an empty list, which clears
				// the values.
				if (data != null)
				{
					// With no following sibling (or no earlier matches), the new nodes go at the
					// end of the parent.
					if (sibling == null)
					{
						foreach (string data2 in data)
						{
							nodes.Add(Append(parent, name, data2));
						}
					}
					else
					{
						foreach (string data2 in data)
						{
							// Inserting each value before the same fixed sibling keeps the values
							// in their given order.
							nodes.Add(InsertBefore(parent, sibling, name, data2));
						}
					}
				}
				created = nodes;
			}
			return created;
		}

		#endregion
		
		#region Attribute operations
		
		/// <summary>
		/// Gets an attribute given a location and attribute name.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <param name="name">The attribute name.</param>
		/// <returns>The attribute</returns>
		public XmlAttribute GetAttribute(string where, string name)
		{
			return GetAttribute(document.SelectSingleNode(where), name);
		}

		/// <summary>
		/// Gets an attributein a node given the attribute name.
		/// </summary>
		/// <param name="node">The node containing the attribute.</param>
		/// <param name="name">The attribute name.</param>
		/// <returns>The attribute</returns>
		public XmlAttribute GetAttribute(XmlNode node, string name)
		{
			XmlAttribute result = null;
			if (node != null)
			{
				result = node.Attributes[name];
			}
			return result;
		}
		
		/// <summary>
		/// Gets the value of an attribute given a location and attributes name.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <param name="name">The attribute name.</param>
		/// <returns>The attribute's value</returns>
		public string GetAttributeValue(string where, string name)
		{
			return GetAttributeValue(document.SelectSingleNode(where), name);
		}

		/// <summary>
		/// Gets an attribute's value given an attribute name in a node.
		/// </summary>
		/// <param name="node">The node containing the attribute.</param>
		/// <param name="name">The attribute name.</param>
		/// <returns>The attribute's value</returns>
		public string GetAttributeValue(XmlNode node, string name)
		{
			XmlAttribute attr = GetAttribute(node, name);
			string result = null;
			if (attr != null)
			{
				// InnerText of an attribute is its value text.
				result = attr.InnerText;
			}
			return result;
		}
		
		/// <summary>
		/// Sets an attribute's value supplying the location and attribute name.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <param name="name">The attribute name.</param>
		/// <param name="data">The value to set.</param>
		/// <returns>The updated attribute</returns>
		public XmlAttribute SetAttributeValue(string where, string name, string data)
		{
			return SetAttributeValue(document.SelectSingleNode(where), name, data);
		}

		/// <summary>
		/// Sets an attribute given the node and attribute name.
		/// </summary>
		/// <param name="node">The node containing the attribute.</param>
		/// <param name="name">The attribute name.</param>
		/// <param name="data">The value to set.</param>
		/// <returns>The updated attribute</returns>
		public XmlAttribute SetAttributeValue(XmlNode node, string name, string data)
		{
			XmlAttribute result = null;
			if (node != null)
			{
				// The attribute is created only when it is missing, so this works both for
				// updating and for adding.
				XmlAttribute attr = node.Attributes[name];
				if (attr == null)
				{
					attr = document.CreateAttribute(name);
					node.Attributes.Append(attr);
				}
				attr.InnerText = data;
				result = attr;
			}
			return result;
		}
		
		/// <summary>
		/// Sets an attribute that was already obtained.
		/// </summary>
		/// <param name="attr">The attribute to set.</param>
		/// <param name="data">The value to set it to.</param>
		/// <returns>true on success</returns>
		public bool SetAttributeValue(XmlAttribute attr, string data)
		{
			bool result = false;
			if (attr != null)
			{
				attr.InnerText = data;
				result = true;
			}
			return result;
		}
		
		/// <summary>
		/// Creates an empty attribute in the specified node and returns it.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="name">The attribute name.</param>
		/// <returns>The attribute</returns>
		public XmlAttribute AppendAttribute(XmlNode node, string name)
		{
			XmlAttribute result = null;
			if (node != null)
			{
				XmlAttribute attr = document.CreateAttribute(name);
				// If the node already has an attribute with this name, the collection replaces it
				// with the new empty one.
				node.Attributes.Append(attr);
				result = attr;
			}
			return result;
		}

		/// <summary>
		/// Removes an attribute given the location and attribute name.
		/// </summary>
		/// <param name="where">The location.</param>
		/// <param name="name">The attribute name.</param>
		/// <returns>true if the node was found</returns>
		public bool RemoveAttribute(string where, string name)
		{
			return RemoveAttribute(document.SelectSingleNode(where), name);
		}

		/// <summary>
		/// Removes an attribute given the node containing it and the attribute name.
		/// </summary>
		/// <param name="node">The node containing the attribute.</param>
		/// <param name="name">The attribute name.</param>
		/// <returns>true if the node was found</returns>
		public bool RemoveAttribute(XmlNode node, string name)
		{
			bool result = false;
			if (node != null)
			{
				// The result reports whether the node was found, not whether the attribute
				// existed.
				XmlAttributeCollection attrs = node.Attributes;
				XmlAttribute attr = attrs[name];
				if (attr != null)
				{
					attrs.Remove(attr);
				}
				result = true;
			}
			return result;
		}
		
		/// <summary>
		/// Removes an attribute given the attribute.
		/// </summary>
		/// <param name="attr">The attribute to remove.</param>
		/// <returns>true if the attribute was removed</returns>
		public bool RemoveAttribute(XmlAttribute attr)
		{
			bool result = false;
			// An attribute that is not attached to an element has no owner, so it is left
			// untouched and false is returned.
			XmlNode owner = attr.OwnerElement;
			if (owner != null)
			{
				owner.Attributes.Remove(attr);
				result = true;
			}
			return result;
		}
		#endregion
		
		#region Element addition/insertion
		
		private XmlNode NewElement(string name, string data)
		{
			// The element is created by this document, which allows it to be inserted into the
			// tree.
			XmlNode result = document.CreateElement(name);
			result.InnerText = data;
			return result;
		}

		/// <summary>
		/// Appends a node to the root of the DOM.
		/// </summary>
		/// <param name="name">The new node's name.</param>
		/// <returns>The newly created node</returns>
		public XmlNode Append(string name)
		{
			// A document may hold only one root element, so this succeeds only while the document
			// has no root element.
			return document.AppendChild(document.CreateElement(name));
		}

		/// <summary>
		/// Appends a new node to the a specified parent node.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="name">The new node's name.</param>
		/// <returns>The newly created node</returns>
		public XmlNode Append(XmlNode parent, string name)
		{
			XmlNode node = null;
			if (parent != null)
			{
				node = document.CreateElement(name);
				parent.AppendChild(node);
			}
			return node;
		}

		/// <summary>
		/// Appends a new node with the specified value to the a specified parent node.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="name">The new node's name.</param>
		/// <param name="data">The new node's value.</param>
		/// <returns>The newly created node</returns>
		public XmlNode Append(XmlNode parent, string name, string data)
		{
			XmlNode node = null;
			if (parent != null)
			{
				node = NewElement(name, data);
				parent.AppendChild(node);
			}
			return node;
		}

		/// <summary>
		/// Prepends a new node with the specified value to the a specified parent node.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="name">The new node's name.</param>
		/// <param name="data">The new node's value.</param>
		/// <returns>The newly created node</returns>
		public XmlNode Prepend(XmlNode parent, string name, string data)
		{
			XmlNode node = null;
			if (parent != null)
			{
				node = NewElement(name, data);
				parent.PrependChild(node);
			}
			return node;
		}

		/// <summary>
		/// Inserts a new node with the specified value after the specified node.
		/// </summary>
		/// <param name="sibling">The preceding sibling node.</param>
		/// <param name="name">The new node's name.</param>
		/// <param name="data">The new node's value.</param>
		/// <returns>The newly created node</returns>
		public XmlNode InsertAfter(XmlNode sibling, string name, string data)
		{
			XmlNode node = null;
			if (sibling != null)
			{
				// A sibling that is not attached to a parent yields null and nothing is inserted.
				node = InsertAfter(sibling.ParentNode, sibling, name, data);
			}
			return node;
		}
		
		/// <summary>
		/// Inserts a new node with the specified value between two nodes of the same parent.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="sibling">The node to insert after.</param>
		/// <param name="name">The new node's name.</param>
		/// <param name="data">The new node's value.</param>
		/// <returns>The newly created node</returns>
		private XmlNode InsertAfter(XmlNode parent, XmlNode sibling, string name, string data)
		{
			XmlNode node = null;
			if (parent != null)
			{
				node = NewElement(name, data);
				// The sibling must be a child of parent. The public overload guarantees this by
				// passing the sibling's own parent.
				parent.InsertAfter(node, sibling);
			}
			return node;
		}

		/// <summary>
		/// Inserts a new node with the specified value before the specified node.
		/// </summary>
		/// <param name="sibling">The following sibling node.</param>
		/// <param name="name">The new node's name.</param>
		/// <param name="data">The new node's value.</param>
		/// <returns>The newly created node</returns>
		public XmlNode InsertBefore(XmlNode sibling, string name, string data)
		{
			XmlNode node = null;
			if (sibling != null)
			{
				// A sibling that is not attached to a parent yields null and nothing is inserted.
				node = InsertBefore(sibling.ParentNode, sibling, name, data);
			}
			return node;
		}
		
		/// <summary>
		/// Inserts a new node with the specified value between two nodes of the same parent.
		/// </summary>
		/// <param name="parent">The parent node.</param>
		/// <param name="sibling">The node to insert before.</param>
		/// <param name="name">The new node's name.</param>
		/// <param name="data">The new node's value.</param>
		/// <returns>The newly created node</returns>
		private XmlNode InsertBefore(XmlNode parent, XmlNode sibling, string name, string data)
		{
			XmlNode node = null;
			if (parent != null)
			{
				node = NewElement(name, data);
				// Same rule as InsertAfter: the sibling must belong to the given parent.
				parent.InsertBefore(node, sibling);
			}
			return node;
		}
		#endregion
	}
}
