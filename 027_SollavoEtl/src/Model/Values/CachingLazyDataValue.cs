/*
 * Reads the base lazy value at most once per instance, casting it to T and returning that stored
 * result on every later Value or TypedValue read.
 */
using System;

namespace Sollavo.Etl.Model.Values
{
   public class CachingLazyDataValue<T> : LazyDataValue<T>
   {
      public CachingLazyDataValue(Func<T> valueFunc) : base(valueFunc)
      {
      }

      private bool _resolved;
      private T _value;

      public override object Value
      {
         get
         {
            EnsureResolved();
            return _value;
         }
      }
      protected T TypedValue
      {
         get { EnsureResolved();  return _value; }
      }

      private void EnsureResolved()
      {
         if (_resolved) return;
         _value = (T)base.Value;
         // The flag, not the stored value, marks resolution, so a null or default result is cached
         // as well.
         _resolved = true;
      }
   }

   /// <summary>
   /// Fixes the value type to object.
   /// </summary>
   public class CachingLazyDataValue : CachingLazyDataValue<object>
   {
      public CachingLazyDataValue(Func<object> valueFunc) : base(valueFunc)
      {
      }
   }
}
