/*
 * Attribute that carries one category name, fixed when it is created and never empty.
 */
using System;

namespace Obrotro.DeliveryServices.Logging.Attributes
{
    public class LoggingCategoryAttribute : Attribute
    {
        public LoggingCategoryAttribute(string name)
        {
            // Both a null and an empty name are rejected with ArgumentOutOfRangeException, not
            // ArgumentNullException.
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentOutOfRangeException("name");
            }

            Name = name;
        }

        public string Name { get; private set; }
    }
}
