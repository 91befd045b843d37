/*
 * Static helpers that work on non-generic IEnumerable sequences by stepping their enumerators
 * directly. They test for emptiness, count elements, test membership by reference or by string
 * value, take the first element and copy into an ArrayList. Each call starts a fresh enumeration,
 * so a sequence that can be enumerated only once is used up by the first helper applied to it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Obrotro.WI.SnapIn.Util
{
    public class IEnumerableHelper
    {
        /// <summary>
        /// Every member is static, so no instance is ever created.
        /// </summary>
        private IEnumerableHelper()
        {
        }


        public static bool IsEmpty(IEnumerable collection)
        {
            bool result = true;

            // A null collection counts as empty, and so does one whose GetEnumerator returns null.
            // Otherwise a single MoveNext call decides, so at most the first element is read.
            if (collection != null)
            {
                IEnumerator enumerator = collection.GetEnumerator();
                
                if (enumerator != null)
                {
                    result = !enumerator.MoveNext();
                }
            }

            return result;
        }


        public static bool Contains(IEnumerable collection, Object lookForThis)
        {
            bool result = false;

            foreach (Object item in collection)
            {
                // Both operands are typed object, so == compares references: a boxed number, or an
                // equal but separate string instance, is not found.
                if (item == lookForThis)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        

        public static bool Contains(IEnumerable collection, string lookForThis, bool ignoreCase)
        {
            bool result = false;

            // Each element is cast to string, so a collection holding any other type throws
            // InvalidCastException.
            foreach (string item in collection)
            {
                if (ignoreCase)
                {
                    // Case is ignored by upper-casing both sides before the comparison, so "Site"
                    // matches "SITE".
                    if (item.ToUpper() != lookForThis.ToUpper())
                    {
                        continue;
                    }
                    
                    result = true;
                    break;
                }
                else
                {
                    if (item != lookForThis)
                    {
                        continue;
                    }

                    result = true;
                    break;
                }
            }

            return result;
        }

        public static ArrayList CopyToList(IEnumerable src)
        {
            ArrayList copy = new ArrayList();
            // Element references are copied in enumeration order, so the elements themselves are
            // shared with the source.
            foreach (object item in src)
            {
                copy.Add(item);
            }

            return copy;
        }


        /// <summary>
        /// Obtaining any element of an IEnumerable collection.
        /// 
        /// If the collection is not empty, this method will return the first (using as enumerator.MoveNext() returning true )
        /// element in the collection, otherwise null is returned.</summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        public static object GetFirst(IEnumerable collection)
        {
            object obj = null;
            IEnumerator enumerator = collection.GetEnumerator();

            // An empty collection and one whose first element is null both give null.
            if (enumerator.MoveNext())
            {
                obj = enumerator.Current;
            }

            return obj;
        }

        // this was added to disambiguate the use of Count() on an IEnumerable, which would return 0 if IEnumerator.MoveNext() returns false
        public static int Count( IEnumerable collection )
        {
            int count = 0;

            // A null collection gives 0 here, unlike Contains, CopyToList and GetFirst, whose
            // foreach or GetEnumerator call fails on null. Otherwise every element is stepped
            // through.
            if ( collection != null )
            {
                IEnumerator enumerator = collection.GetEnumerator( );

                while ( enumerator.MoveNext( ) )
                {
                    count++;
                }
            }

            return count;
        }
    }
}
