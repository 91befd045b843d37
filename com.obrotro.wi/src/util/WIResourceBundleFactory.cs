/*
 * Builds per-locale resource bundles from properties files and caches them by locale. Each file is
 * looked up first through the environment adaptor's "ResourceFiles" resources, then in an optional
 * backup directory. The files found are linked so that each more specific file has the less
 * specific one as its parent. If no file is found for a locale, an IOException is thrown.
 */
using System;
using com.obrotro.wing;
using com.obrotro.wing.util;
namespace com.obrotro.wi.util
{
	[Serializable]
	public class WIResourceBundleFactory:ResourceBundleFactory, java.io.Serializable
	{
		override public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override string  ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		private StaticEnvironmentAdaptor envAdaptor = null;
		/// <summary>
		/// Maps each locale to its built bundle. Access is locked on the map itself, and entries
		/// are never removed.
		/// </summary>
		private java.util.HashMap bundleCache = new java.util.HashMap();
		/// <summary>
		/// Kept without a trailing separator so that the path join in getResourceBundle adds
		/// exactly one.
		/// </summary>
		private System.String backupLocation = null;
		private System.String bundleName = null;
		/// <summary> Hide the default constructor</summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public WIResourceBundleFactory()
		{
		}
		/// <summary>
		/// Both arguments are required; a null for either throws.
		/// </summary>
		public WIResourceBundleFactory(System.String bundleName, StaticEnvironmentAdaptor envAdaptor):base(true)
		{
			if (bundleName == null || envAdaptor == null)
			{
				throw new java.lang.IllegalArgumentException("Cannot have null arguments");
			}
			this.bundleName = bundleName;
			this.envAdaptor = envAdaptor;
		}
		/// <exception cref="java.io.IOException">
		/// </exception>
		public override java.util.ResourceBundle getResourceBundle(java.util.Locale locale)
		{
			// A null locale returns null and is not cached.
			if (locale == null)
				return null;
			// The lock is released while files load. Two threads can build the same locale at
			// once, and the later put replaces the earlier entry.
			lock (bundleCache)
			{
				if (bundleCache.containsKey(locale))
				{
					return (_ResourceBundle) bundleCache.get(locale);
				}
			}
			System.String language = locale.getLanguage();
			System.String country = locale.getCountry();
			// Example: bundle "X" with locale en_US and an empty variant gives X.properties,
			// X_en.properties, X_en_US.properties, then X_en_US_.properties.
			System.String[] fileList = new System.String[]{
				bundleName + ".properties",
				bundleName + "_" + language + ".properties",
				bundleName + "_" + language + "_" + country + ".properties",
				bundleName + "_" + language + "_" + country + "_" + locale.getVariant() + ".properties"};
			_ResourceBundle bundleToUse = null;
			// Files are tried from least to most specific. Each found file wraps the previous
			// bundle as its parent, so the returned bundle is the most specific one found and
			// falls back through its parents.
			for (int i = 0; i < fileList.Length; i++)
			{
				java.io.InputStream stream = null;
				try
				{
					stream = envAdaptor.getResourceStream("ResourceFiles", "/" + fileList[i]);
					// The backup directory is used only when the environment resource is missing.
					if (stream == null && backupLocation != null)
					{
						stream = IOUtilities.fileInputStream(backupLocation + java.io.File.separator + fileList[i]);
					}
					if (stream != null)
					{
						bundleToUse = new _ResourceBundle(bundleToUse, stream, false);
					}
				}
				finally
				{
					// Runs for every file attempt, including when parsing throws.
					IOUtilities.close(stream);
				}
			}
			// Reached only when none of the four files exists in either place.
			if (bundleToUse == null)
			{
				throw new java.io.IOException("Resource bundle could not be created");
			}
			lock (bundleCache)
			{
				bundleCache.put(locale, bundleToUse);
			}
			return bundleToUse;
		}
		virtual public System.String getBackupLocation()
		{
			return backupLocation;
		}
		/// <summary> Sets the remote backup location.  This is for the cases where we go
		/// over the network to get language packs that only exist in the central
		/// location.
		/// 
		/// </summary>
		/// <param name="loc">Remote/central directory for storing language packs.
		/// </param>
		virtual public void  setBackupLocation(System.String loc)
		{
			// Removes one trailing separator, so "packs/" becomes "packs", while null or other
			// values are stored unchanged.
			if (loc != null && loc.EndsWith(java.io.File.separator))
			{
				backupLocation = loc.Substring(0, (loc.Length - 1) - (0));
			}
			else
			{
				backupLocation = loc;
			}
		}
		/// <summary>
		/// A UTF-8 property bundle whose optional parent holds the less specific file. Keys stay
		/// case-sensitive because getResourceBundle passes false.
		/// </summary>
		private class _ResourceBundle : UTF8PropertyResourceBundle
		{
			/// <exception cref="java.io.IOException">
			/// </exception>
			public _ResourceBundle(_ResourceBundle parent, java.io.InputStream stream, bool keysIgnoreCase):base(stream, keysIgnoreCase)
			{
				if (parent != null)
				{
					setParent(parent);
				}
			}
			override public object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			public override string  ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			}
		}
	}
}
