using System.Configuration;

namespace Obrotro.DeliveryServices.Configuration
{
    /// <summary>
    /// A BaseObjectElement with a name, its key when several stand in one ObjectCollection.
    /// </summary>
    public class ObjectElement : BaseObjectElement
    {
        private const string NAME_PROPERTY_NAME = "name";

        [ConfigurationProperty(NAME_PROPERTY_NAME, IsRequired = false, IsKey = true)]
        public string Name
        {
            get
            {
                return this[NAME_PROPERTY_NAME] as string;
            }
            set
            {
                this[NAME_PROPERTY_NAME] = value;
            }
        }
    }
}
