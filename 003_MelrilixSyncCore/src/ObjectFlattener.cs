namespace Melrilix.SyncCore
{
    using System;
    using System.Collections.Specialized;

    /// <summary>
    /// Provides Methods for converting a complex object into a collection of Name/Value pairs (Meant for preparing content for an HTTP 'POST')
    /// </summary>
    public static class ObjectFlattener
    {
        /// <summary>
        /// Recursively loops through an objects sub-objects to create a NameValueCollection representation of the Object, depending on the serializer settings.
        /// </summary>
        /// <param name="obj">Object to 'Flatten'</param>
        /// <param name="nv">NameValue Collection that holds the returned name/value pairs</param>
        /// <param name="prefix">Prefix for name values (recursive concatenation)</param>
        public static void Flatten(object obj, NameValueCollection nv, string prefix = null)
        {
            if (obj == null)
            {
                return;
            }

            Type t = obj.GetType();
            var tprops = t.GetProperties();

            object objval;
            foreach (var p in tprops)
            {
                if (p.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                // Value types and strings become leaves; every other property type is recursed
                // into.
                if (p.PropertyType.IsValueType || p.PropertyType == typeof(string))
                {
                    if (!p.CanRead)
                    {
                        continue;
                    }

                    objval = p.GetValue(obj, null);
                    // A null string becomes an empty value, so the name is still posted.
                    var pval = (objval ?? string.Empty).ToString();

                    // Names are dotted paths; trimming removes the leading dot at the top level,
                    // e.g. prefix null and property Name give "Name", prefix "Address" gives
                    // "Address.Name".
                    nv.Add((prefix + "." + p.Name).Trim('.'), pval);
                    continue;
                }

                // Must be some sort of Object
                objval = p.GetValue(obj, null);
                if (objval == null)
                {
                    continue;
                }

                // Nothing guards against reference cycles; an object graph that points back to
                // itself recurses until the stack overflows.
                Flatten(objval, nv, (prefix + "." + p.Name).Trim('.'));
            }
        }
    }
}
