namespace com.obrotro.wi.install.file
{
	using System;
	using System.Resources;
	using System.Reflection;
	using System.Globalization;
	using System.Collections;
	using java.io;
	using java.util;
	using com.obrotro.wi.install;

	/// <summary> This class processes the HTML template files and performs
	/// a token substitution on them with localized values dictated by
	/// the HTML resource bundles.
	/// 
	/// </summary>
	public class HtmlTokenSubstitution : FileCustomization
	{
		/// <summary>
		/// This is the manifest resource base name. The satellite lookup adds the culture to it.
		/// </summary>
		private const System.String RESOURCE_BASE = "Resources.HtmlToken";
		private List custs = new java.util.ArrayList();
		
		/// <summary> Constructor.
		/// 
		/// </summary>
		/// <param name="culture">        The locale to use when framing the resource bundle. 
		/// </param>
		/// <throws>  IOException </throws>
		/// <summary>            If errors occur while reading the resource bundles 
		/// </summary>
		public HtmlTokenSubstitution(CultureInfo culture)
		{
			if (culture == null)
			{
				// A null culture is rejected before any resource lookup takes place.
				throw new java.lang.IllegalArgumentException("Culture cannot be null");
			}

			ResourceSet resources = null;
			try
			{
				Assembly myAssembly = this.GetType().Assembly;
				ResourceManager resourceManager = new ResourceManager(RESOURCE_BASE, myAssembly);
				// The two true arguments create the set if needed and fall back to parent
				// cultures. This means a specific culture such as fr-CA can be served by the fr or
				// neutral resources.
				resources = resourceManager.GetResourceSet(culture, true, true);
			}
			catch (System.Exception e)
			{
				// Resource lookup failures are rethrown as IOException so that they match the
				// documented contract.
				throw new IOException("Error while preparing HTML token substitution", e);
			}

			if (resources == null)
			{
				throw new IOException("No HTML token resources found for culture " + culture.Name);
			}

			//Create the customizations
			IEnumerator resEnum = resources.GetEnumerator();
			while (resEnum.MoveNext())
			{
				System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry) resEnum.Current;
				System.String key = (System.String) (de.Key);
				System.String val = (System.String) (de.Value);
				// Each resource key K becomes the token "[K]" and is replaced with its localized
				// value.
				custs.add(new TokenSubstitution("[" + key + "]", val));
			}
		}
		
		/// <summary> Perform all the registered customizations.
		/// 
		/// </summary>
		/// <param name="inLine">        The input line which need to be altered.
		/// </param>
		/// <returns> The modified line.
		/// </returns>
		public virtual System.String performCustomization(System.String inLine)
		{
			/* Do all the customization in the order the customizations
			* were registered.
			*/
			System.String outMsg = inLine;
			// Substitutions are applied in sequence, so a value inserted earlier can be altered by
			// a later token.
			Iterator iter = custs.iterator();
			while (iter.hasNext())
			{
				FileCustomization fc = (FileCustomization) (System.Object) iter.next();
				outMsg = fc.performCustomization(outMsg);
			}
			return outMsg;
		}
	}
}
