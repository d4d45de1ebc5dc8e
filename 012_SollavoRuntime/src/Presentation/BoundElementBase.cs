/*
 * Keeps a presentation element tied to the calculation cell behind it. A subclass supplies
 * BindingId, and UpdateBinding resolves it through the calc-model adaptor given at construction,
 * caching the resolved id and the cell. Callers must call UpdateBinding before reading BoundCell
 * or BoundElement. Equality and hashing both use the pair of binding id and resolved id.
 */
using System;
using Sollavo.Core.UniformId;


namespace Sollavo.Runtime.Presentation
{
   public abstract class BoundElementBase : IBoundElement
   {
      protected readonly ICalcModelAdaptor CalcModelAdaptor;

      protected BoundElementBase(ICalcModelAdaptor calcModelAdaptor)
      {
         CalcModelAdaptor = calcModelAdaptor;
      }

      public IUniformId ResolvedBindingId { get; private set; }

      public int RecordNumber { get; set; }

      public Calculation.Values.ICellBase BoundCell { get; private set; }

      public virtual Calculation.Values.IRuntimeElement BoundElement
      {
         get { return BoundCell; }
      }

      public abstract IUniformId BindingId { get; }

      /// <summary>
      /// A null BindingId clears both cached values. Otherwise the id is resolved on first use or
      /// when Matches fails against the last resolved id; an id that still matches keeps the cached
      /// cell without asking the adaptor.
      /// </summary>
      public void UpdateBinding()
      {
         IUniformId bindingId = BindingId;
         if (bindingId == null)
         {
            ResolvedBindingId = null;
            BoundCell = null;
            return;
         }
         if (ResolvedBindingId == null || !bindingId.Matches(ResolvedBindingId))
         {
            Calculation.Values.ICellBase boundCell;
            ResolvedBindingId = CalcModelAdaptor.ResolveBackingCell(bindingId, out boundCell);
            BoundCell = boundCell;
         }
      }

      public virtual bool Equals(IBoundElement other)
      {
         if (ReferenceEquals(null, other)) return false;
         if (ReferenceEquals(this, other)) return true;
         return Equals(other.BindingId, BindingId) && Equals(other.ResolvedBindingId, ResolvedBindingId);
      }

      public virtual int CompareTo(IBoundElement other)
      {
         throw new NotSupportedException();
      }

      #region Overrides of Object

      public override bool Equals(Object obj)
      {
         if (ReferenceEquals(null, obj)) return false;
         if (ReferenceEquals(this, obj)) return true;
         if (!(obj is IBoundElement)) return false;
         return Equals((IBoundElement) obj);
      }

      public override Int32 GetHashCode()
      {
         unchecked
         {
            // Uses the same two ids as Equals, so elements that are equal also hash alike.
            return ((BindingId != null ? BindingId.GetHashCode() : 0)*397) ^
                   (ResolvedBindingId != null ? ResolvedBindingId.GetHashCode() : 0);
         }
      }
      #endregion
   }
}
