/*
 * A HashMap whose string keys are lowercased on both put and get, so "Help" and "HELP" reach the
 * same entry. Non-string keys pass through unchanged.
 */
using System;
namespace com.obrotro.wi.install.cli
{
	public class CaseInsensitiveHashMap:java.util.HashMap
	{
		public override System.Object get(System.Object key)
		{
			if (key is System.String)
			{
				key = ((System.String)key).ToLower();
			}
			return base.get(key);
		}
		
		public override System.Object put(System.Object key, System.Object value)
		{
			if (key is System.String)
			{
				key = ((System.String)key).ToLower();
			}
			return base.put(key, value);
		}
		
		public override bool containsKey(System.Object key)
		{
			// Goes through the lowercasing get, so a key stored with a null value reports as
			// absent.
			return (get(key) == null)?false:true;
		}
	}
}
