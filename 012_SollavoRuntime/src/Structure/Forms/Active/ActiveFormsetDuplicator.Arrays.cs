using System;
using Sollavo.Core;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Reference;

namespace Sollavo.Runtime.Structure.Forms.Active
{
    public partial class ActiveFormsetDuplicator
    {
        /// <summary>
        /// A cell data array is copied through the value array it holds.
        /// </summary>
        private IValueArray DuplicateArray(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, ICellDataArray source)
        {
            return DuplicateArray(sourceNavigator, destNavigator, destRefCreator, ((IHasInner<IValueArray>)source).Inner);
        }

        /// <summary>
        /// An array reference holds the live array object of the engine that made it; no class of
        /// the forms runtime makes one, so none is copied here.
        /// </summary>
        private RawValue DuplicateArrayRef(INavigableByUniformId sourceNavigator, INavigableByUniformId destNavigator, IReferenceCreator destRefCreator, IValueArrayRef source)
        {
            throw new NotSupportedException("An array reference is copied by the engine that made it");
        }
    }
}
