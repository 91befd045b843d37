namespace Obrotro.WI.SnapIn.Forms.Controls.Design
{
    using System;
    using System.ComponentModel.Design;

    /// <summary>
    /// Collection editor for an array of address strings.
    /// </summary>
    public class SpecialAddressesEditor : CollectionEditor
    {
        public SpecialAddressesEditor( Type type )
            : base( type )
        {
        }

        /// <summary>
        /// Items added in the editor are plain strings.
        /// </summary>
        protected override Type CreateCollectionItemType()
        {
            return typeof( string );
        }

        protected override object CreateInstance( Type itemType )
        {
            // Placeholder text that each new entry starts with until the user edits it.
            return "<new address>";
        }

        protected override object[] GetItems( object editValue )
        {	// array of string can be boxed as array of Object
            // The edited value is cast to string[], so any other type throws InvalidCastException
            // here.
            string[] strArray = (string[])editValue;
            object[] itemsArray = new object[ strArray.Length ];
            // Copies into an object[] so that the base editor never writes back into the caller's
            // array.
            Array.Copy( strArray, itemsArray, itemsArray.Length );

            return itemsArray;
        }

        protected override object SetItems( object editValue, object[] value )
        {	// editValue is not used; a new array is built from the edited items.
            // Array.Copy throws InvalidCastException if any edited item isn't a string.
            string[] strArray = new string[ value.Length ];
            Array.Copy( value, strArray, value.Length );

            return strArray;
        }
    }
}
