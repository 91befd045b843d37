/*
 * Defines a pair of integers, Min and Max, and a type converter that lets the designer and the
 * property grid edit it. The converter turns a string of two numbers split by the culture's list
 * separator into an OctetRange, and turns a range back into such a string. It serializes a value
 * as a call to the (int, int) constructor. It also shows Min and Max as editable sub-properties,
 * and editing either one rebuilds the whole value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    // Represents a range between a minimum and a maximum value.
    [Serializable, TypeConverter(typeof(OctetRangeConverter))]
    public struct OctetRange
    {
        // The empty range, (0,0).
        public static readonly OctetRange Empty;

        /// <summary>
        /// The constructor and setters store values as given, so Min may exceed Max.
        /// </summary>
        private int min;
        private int max;

        // Create a range based on the specified integer values.
        public OctetRange(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        // Create the operator== function. 
        public static bool operator ==(OctetRange sz1, OctetRange sz2)
        {
            return sz1.min == sz2.min && sz1.max == sz2.max;
        }

        // Create the operator!= function. 
        public static bool operator !=(OctetRange sz1, OctetRange sz2)
        {
            return sz1.min != sz2.min || sz1.max != sz2.max;
        }


        // Specify whether this range is empty.
        [Browsable(false)]
        public bool IsEmpty
        {
            get
            {
                // True only for (0, 0), which is the default value of the struct and the value
                // Empty holds.
                return min == 0 && max == 0;
            }
        }

        // Define the Min property.
        public int Min
        {
            get
            {
                return min;
            }

            set
            {
                min = value;
            }
        }

        // Define the Max property.
        public int Max
        {
            get
            {
                return max;
            }

            set
            {
                max = value;
            }
        }

        // Define the Equals function.
        public override bool Equals(object obj)
        {
            if (!(obj is OctetRange))
                return false;
            OctetRange comp = (OctetRange)obj;
            return (comp.min == this.min) &&
                   (comp.max == this.max);
        }

        // Define the GetHashCode function.
        public override int GetHashCode()
        {
            // XOR of the two fields: (3, 5) gives 3 ^ 5 = 6. Equal ranges always give equal
            // hashes, as Equals requires.
            return min ^ max;
        }

        // Define the ToString function.
        public override string ToString()
        {
            // Always uses ", " regardless of culture; the converter's ConvertTo is the
            // culture-aware form.
            return min.ToString() + ", " + max.ToString();
        }

    }

    public class OctetRangeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only strings are accepted directly; other source types fall back to the base rules.
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }


        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // we can convert only to InstanceDescriptor

            if (destinationType == typeof(InstanceDescriptor))
            {
                // String output needs no entry here, because the base TypeConverter already
                // reports string as a target.
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }


        // Override the ConvertFrom method of the TypeConverter.
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Empty or whitespace-only input yields null rather than a range.
                string s = ((string)value).Trim();

                // return empty if 
                if (s.Length == 0)
                    return null;

                // use culture if provided, otherwise use current culture
                if (culture == null)
                    culture = CultureInfo.CurrentCulture;

                // Only the first character of the list separator is used to split.
                char[] chrs = new char[] { culture.TextInfo.ListSeparator[0] };

                // split string "80, 20" into ["80"]["20"]
                string[] formats = s.Split(chrs);

                int[] intFormat = new int[formats.Length];

                TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));

                for (int i = 0; i < intFormat.Length; i++)
                {
                    // Each piece goes through the culture-aware int converter, and a piece that is
                    // not a number makes it throw. Example with separator ',': "80, 20" splits
                    // into ["80", " 20"] and becomes (80, 20).
                    intFormat[i] = (int)intConverter.ConvertFromString(context, culture, formats[i]);
                }

                // Exactly two numbers are required; "1,2,3" or "5" ends in ArgumentException.
                if (intFormat.Length == 2)
                {
                    return new OctetRange(intFormat[0], intFormat[1]);
                }
                else
                    throw new ArgumentException("Invalid OctetRange string format.");

            }
            return base.ConvertFrom(context, culture, value);
        }



        // Override the ConvertTo method of the TypeConverter.
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if (destinationType == typeof(string) && value is OctetRange)
            {

                // take the integer points
                OctetRange octetRange = (OctetRange)value;

                if (culture == null)
                    culture = CultureInfo.CurrentCulture;


                // Joins the two numbers with the list separator plus a space, so (80, 20) under
                // ',' becomes "80, 20", which ConvertFrom reads back.
                return
                           String.Join(
                               culture.TextInfo.ListSeparator + " ",
                               new string[] {

                                   TypeDescriptor.GetConverter(
                                   typeof(int)).ConvertToString(
                                   context, culture, octetRange.Min),

                                   TypeDescriptor.GetConverter(
                                   typeof(int)).ConvertToString(context,
                                   culture, octetRange.Max)
                               });
            }

            if ((destinationType == typeof(InstanceDescriptor)) && (value is OctetRange))
            {
                OctetRange octetRange = (OctetRange)value;
                // Finds the public (int, int) constructor so that designer code can recreate the
                // value as new OctetRange(min, max).
                ConstructorInfo ctor = typeof(OctetRange).GetConstructor(new Type[] { typeof(int), typeof(int) });

                if (ctor != null)
                {
                    return new InstanceDescriptor(ctor, new object[] { octetRange.Min, octetRange.Max });
                }
            }


            return base.ConvertTo(context, culture, value, destinationType);
        }


        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            // Called by the property grid after Min or Max is edited; it builds a new value from
            // the dictionary entries keyed "Min" and "Max".
            return new OctetRange(
               (int)propertyValues["Min"],
              (int)propertyValues["Max"]);

        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {

            return true;

        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection propertyDescriptorCollection =
            TypeDescriptor.GetProperties(typeof(OctetRange), attributes);

            // Fixes the sub-property order to Min then Max, instead of whatever order the
            // descriptor returns.
            return propertyDescriptorCollection.Sort(new string[] { "Min", "Max" });
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
