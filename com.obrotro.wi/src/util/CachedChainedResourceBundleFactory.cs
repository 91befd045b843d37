/*
 * Wraps the chained resource bundle lookup with a per-locale cache. Each locale is resolved
 * through the base factory, and later calls for the same locale return the stored bundle.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using com.obrotro.wing.util;
using com.ms.vjsharp.lang;

namespace com.obrotro.wi.util {
	public class CachedChainedResourceBundleFactory:ChainedResourceBundleFactory {
		private System.Collections.Hashtable bundleCache;
		
		public CachedChainedResourceBundleFactory(com.obrotro.wing.util.ResourceBundleFactory[] factories):base(factories) {
			bundleCache = new System.Collections.Hashtable();
		}

		///<exception cref="System.IO.IOException" />
		public override java.util.ResourceBundle getResourceBundle(java.util.Locale locale) {
			// Hashtable keys cannot be null, so a null locale returns before the cache is touched.
			if (locale == null) return null;

			System.Object readLock;
			// Check the cached copy first.
			readLock = bundleCache;
			System.Threading.Monitor.Enter(readLock);
			try {
				// The lock is released before the base lookup runs. Two threads that miss on the
				// same locale may therefore both call the base factory, and the later write
				// replaces the earlier entry.
				if (bundleCache.ContainsKey(locale)) return (java.util.ResourceBundle)bundleCache[locale];
			}
			finally {
				System.Threading.Monitor.Exit(readLock);
			}
			
			java.util.ResourceBundle bundle = base.getResourceBundle(locale);
			
			// Cache the result
			System.Object writeLock;
			writeLock = bundleCache;
			System.Threading.Monitor.Enter(writeLock);
			try {
				// A null bundle from the base factory is stored as well. ContainsKey then finds
				// the key, so that locale is answered with null without a second base lookup.
				bundleCache[locale] = bundle;
			}
			finally {
				System.Threading.Monitor.Exit(writeLock);
			}
			
			return bundle;
		}
	}
}
