/*
 * Marker attribute with no members or data; only its presence on a target matters.
 */
using System;

namespace Obrotro.DeliveryServices.Logging.Attributes
{
    public class IgnoreLoggingConstantAttribute : Attribute
    {
        public IgnoreLoggingConstantAttribute()
        {
        }
    }
}
