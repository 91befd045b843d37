/*
 * Names a claims principal factory through a required "type" attribute and an optional "path"
 * attribute. Both are returned as raw strings; nothing here parses them or loads the type.
 */
using System.Configuration;

namespace Obrotro.DeliveryServices.Security.Claims.Configuration
{
	public class ClaimsPrincipalFactorySection : ConfigurationSection
	{
		private const string FACTORY_TYPE_PROPERTY_NAME = "type";
		private const string FACTORY_PATH_PROPERTY_NAME = "path";

		[ConfigurationProperty(FACTORY_TYPE_PROPERTY_NAME, IsRequired = true)]
		public string FactoryType
		{
			get
			{
				return this[FACTORY_TYPE_PROPERTY_NAME] as string;
			}
			set
			{
				this[FACTORY_TYPE_PROPERTY_NAME] = value;
			}
		}

		[ConfigurationProperty(FACTORY_PATH_PROPERTY_NAME, IsRequired = false)]
		public string FactoryPath
		{
			get
			{
				return this[FACTORY_PATH_PROPERTY_NAME] as string;
			}
			set
			{
				this[FACTORY_PATH_PROPERTY_NAME] = value;
			}
		}
	}
}
