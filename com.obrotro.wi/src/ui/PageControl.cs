/*
 * Base for page controls. It gives each instance its own name-keyed attribute map; setting under a
 * null name throws, and reading a null or absent name returns null.
 */
using System;
using System.Collections;

namespace com.obrotro.wi.ui {

	using IllegalArgumentException = java.lang.IllegalArgumentException;

	public class PageControl
	{
		private IDictionary attributes;

		public virtual void setAttribute(string name, object value)
		{
			if (name == null) {
				throw new IllegalArgumentException(
					"Attribute name must be non-null");
			}
			// The Hashtable indexer adds or replaces the entry, and a null value is stored.
			attributes[name] = value;
		}

		public virtual object getAttribute(string name)
		{
			if (name == null) {
				return null;
			}
			return attributes[name];
		}

		public PageControl():base()
		{
			attributes = new Hashtable();
		}
	}
}
