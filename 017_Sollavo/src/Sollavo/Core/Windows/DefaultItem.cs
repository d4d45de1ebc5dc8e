/*
 * Pairs two values. ToString shows only the first value, and returns an empty string when that
 * value is null.
 */
using System.Windows.Controls;
using System.Windows;

namespace Sollavo.Core.Windows
{
    public class DefaultItem<TSource1, TSource2>
    {
        public DefaultItem(TSource1 src1, TSource2 src2)
        {
            Source1 = src1;
            Source2 = src2;
        }
        public TSource1 Source1 { get; protected set; }
        public TSource2 Source2 { get; protected set; }
       
        public override string ToString()
        {
            // For a value-type TSource1 the boxed value is never null, so this branch applies only
            // to references.
            if (ReferenceEquals(Source1, null)) return string.Empty;
            return Source1.ToString();
        }
    }
  
}
