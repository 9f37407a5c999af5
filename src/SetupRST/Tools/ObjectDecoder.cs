/*
 * Renders an object as text for log messages. Null becomes "Null", objects with their own ToString
 * print as-is, and sequences print each element separated by spaces. Other objects list each
 * public property with its value, and any exception falls back to ToString.
 */
using Interfaces.Utils;
using System;
using System.Collections;
using System.Reflection;
using System.Text;

namespace SetupRST.Tools
{
    public class ObjectDecoder : IObjectDecoder
    {
        public string DecodeObjData(object obj)
        {
            if (obj == null)
            {
                return "Null";
            }
            try
            {
                if (IsPrimitiveType(obj))
                {
                    return obj.ToString();
                }
                StringBuilder toReturn = new StringBuilder();
                var list = obj as IEnumerable;
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        // A null element becomes the string "Null", which the primitive check then
                        // prints directly.
                        toReturn.Append(GetObjectPropertiesAndValues(item ?? "Null") + " ");
                    }
                }
                else
                {
                    toReturn.Append(GetObjectPropertiesAndValues(obj));
                }
                return toReturn.ToString();
            }
            catch (Exception)
            {
                return obj.ToString();
            }
        }

        private bool IsPrimitiveType(object obj)
        {
            string objString = obj.GetType().ToString();
            // An object counts as "primitive" when ToString differs from its full type name. For
            // example, 5 prints "5", which differs from "System.Int32", while a class without an
            // override prints its type name. Strings pass this test, so they are not enumerated
            // character by character.
            return objString != obj.ToString();
        }

        private string GetObjectPropertiesAndValues(object obj)
        {
            if (IsPrimitiveType(obj))
            {
                return obj.ToString();
            }
            var toReturn = new StringBuilder();
            PropertyInfo[] properties = obj.GetType().GetProperties();
            if (properties == null || properties.Length == 0)
            {
                toReturn.Append(obj.ToString());
            }
            else
            {
                foreach (var prop in properties)
                {
                    // An indexer property or a getter that throws escapes to DecodeObjData's
                    // catch, so the whole result falls back to obj.ToString().
                    toReturn.Append("{" + prop.Name + " : " + (prop.GetValue(obj) ?? "Null").ToString() + "} ");
                }
            }
            return toReturn.ToString();
        }
    }
}
