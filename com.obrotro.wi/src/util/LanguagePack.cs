/*
 * Describes one installed language pack by its locale, a display name and the resource location it
 * came from, and gives packs value equality and an ordering. The constructor and both setters
 * reject null, so once construction succeeds every field holds a value. Packs sort by friendly
 * name, then by the locale's string form, then by the location's string form.
 */
using System;
using com.obrotro.wi.types;
using com.obrotro.wing.util;
using com.ms.vjsharp.lang;
using Object = com.ms.vjsharp.lang.ObjectImpl;

namespace com.obrotro.wi.util {
	sealed public class LanguagePack:java.lang.Comparable
	{
		private java.util.Locale locale = null;
		private System.String friendlyName = null;
		private ResourceLocation location = null;
		
		public LanguagePack(java.util.Locale locale, System.String friendlyName, ResourceLocation location) {
			if (locale == null || friendlyName == null || location == null)
				throw new java.lang.IllegalArgumentException("Arguments cannot be null");
			
			this.locale = locale;
			this.friendlyName = friendlyName;
			this.location = location;
		}
		
		public java.util.Locale getLocale() {
			return locale;
		}
		
		public System.String getFriendlyName() {
			return friendlyName;
		}
		
		public void  setFriendlyName(System.String friendlyName) {
			if (friendlyName == null)
				throw new java.lang.IllegalArgumentException("Friendly name must not be null");
			
			this.friendlyName = friendlyName;
		}
		
		public ResourceLocation getLocation() {
			return location;
		}
		
		public void  setLocation(ResourceLocation location) {
			if (location == null)
				throw new java.lang.IllegalArgumentException("Location must not be null");
			
			this.location = location;
		}
		
		public  override System.Boolean Equals(System.Object o) {
			if (o == null || !(o is LanguagePack))
				return false;
			
			
			LanguagePack other = (LanguagePack) o;
			// Packs are equal only when locale, friendly name and location all match under
			// Objects.equals.
			return Objects.equals(locale, other.locale) && Objects.equals(friendlyName, other.friendlyName) && Objects.equals(location, other.location);
		}
		
		public  override System.Int32 GetHashCode() {
			System.Int32 localeCode       = locale.GetHashCode();
			System.Int32 friendlyNameCode = friendlyName != null?StringImpl.hashCode(friendlyName):0;
			
			System.Int32 locationCode     = (location == null)?0:location is System.String?location.GetHashCode():Object.hashCode(location);
			
			// Combines the three field hashes with XOR.
			return localeCode ^ friendlyNameCode ^ locationCode;
		}
		
		/// <summary>
		/// An argument that is not a LanguagePack makes the cast throw. Example: a pack named
		/// "Deutsch" sorts before one named "English" on the name alone. Two packs both named
		/// "English" fall through to their locale strings, so "en" sorts before "en_US".
		/// </summary>
		public  System.Int32 compareTo(System.Object o) {
			if (this == o) return 0;
			
			LanguagePack other = (LanguagePack) o;
			
			System.Int32 friendlyResult = StringImpl.compareTo(friendlyName, other.friendlyName);
			if (friendlyResult != 0)
				return friendlyResult;
			
			System.Int32 localeResult = StringImpl.compareTo(Utilities.localeToString(locale), Utilities.localeToString(other.locale));
			if (localeResult != 0)
				return localeResult;
			
			return StringImpl.compareTo(location.ToString(), other.location.ToString());
		}
		
		/// <summary>
		/// Produces three newline-terminated lines labelled Locale, Friendly Name and Location.
		/// </summary>
		public override System.String ToString() {
			System.String result = "Locale: " + Utilities.localeToString(locale) + "\n";
			result += "Friendly Name: " + friendlyName + "\n";
			result += "Location: " + location.ToString() + "\n";
			
			return result;
		}
	}
}
