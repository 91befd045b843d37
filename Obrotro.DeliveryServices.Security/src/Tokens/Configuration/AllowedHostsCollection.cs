/*
 * A keyed collection of allowed host entries that can hand back its hostnames as a plain list.
 */
using Obrotro.DeliveryServices.Configuration.Abstractions;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Obrotro.DeliveryServices.Security.Tokens.Configuration
{
	[ConfigurationCollection(typeof(AllowedHostElement))]
	public class AllowedHostsCollection : ConfigurationElementCollection<string, AllowedHostElement>
	{
		/// <summary>
		/// Copies the hostnames into a new list in collection order, so changes to the list do not
		/// touch the configuration.
		/// </summary>
		public ICollection<string> AllowedHosts()
		{
			List<string> list = new List<string>(this.Count);
			foreach (AllowedHostElement el in this)
			{
				list.Add(el.Hostname);
			}
			return list;
		}
	}
}
