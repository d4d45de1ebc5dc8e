/*
 * Pairs a product with an e-file type and an optional MEF flag, and defines equality on the pair
 * alone.
 */
using Sollavo.Taxes.DataModel;

namespace Sollavo.Aldeno.Core.DataModel
{
    public class ProductAndEfileType
    {
        public virtual Product Product { get; set; }

        public virtual EfileType EfileType { get; set; }

        public virtual bool? IsMef { get; set; }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            var other = obj as ProductAndEfileType;
            if (other == null)
            {
                return false;
            }
            // IsMef takes no part here, so two instances with the same Product and EfileType are
            // equal whatever their IsMef values are.
            return this.Product == other.Product && this.EfileType == other.EfileType;
        }

        public override int GetHashCode()
        {
            return Product.Id << 15 + (int)EfileType;
        }
    }
}
