/*
 * Gives a cell whose reads and writes can go to different objects: the public members forward to a
 * private inner trampoline, whose getters go through the base's Read target and whose setters and
 * ClearOverride go through its Write target. TrampolineBase picks those targets from the factory
 * and the read-only implementation given to the constructor. Metadata gets its own trampoline, so
 * metadata reads and writes are split in the same way.
 */
using System;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Tables;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;

namespace Sollavo.Runtime.UI.ViewModel.Sheet.DesignTime
{
    public class CellBaseWithTrampoline : TrampolineBase<ICellBase>, ICellBase
    {
        public CellBaseWithTrampoline(Func<ICellBase> factory, ICellBase readOnlyImp) :
            base(factory, readOnlyImp)
        {
            // Inner is created only after the base constructor has run, so the base has its
            // factory and read-only cell before the inner trampoline is given this wrapper.
            Inner = new CellBaseTrampoline(this);
        }

        public IUniformId UniformId => Inner.UniformId;
        public IMetadata Metadata => Inner.Metadata;
        public RuntimeValue EnteredValue => Inner.EnteredValue;
        public RuntimeValue CalculatedValue { get => Inner.CalculatedValue; set => Inner.CalculatedValue = value; }
        public RuntimeValue Value { get => Inner.Value; set => Inner.Value = value; }
        public bool IsOverridden => Inner.IsOverridden;
        public bool IsCalculated => Inner.IsCalculated;

        public void ClearOverride() => Inner.ClearOverride();
        
        public string Formula { get => Inner.Formula; set => Inner.Formula = value; }

        /// <summary>
        /// Left empty, so no extra setup is applied to the ICellBase that the base passes in.
        /// </summary>
        protected override void InitializeObject(ICellBase inner)
        {
        }

        private class CellBaseTrampoline : TrampolineBaseInner, ICellBase
        {
            private readonly IMetadata _metadataWithTrampoline;

            internal CellBaseTrampoline(TrampolineBase<ICellBase> wrapper) : base(wrapper)
            {
                // Write.Metadata sits inside a lambda, so the write side is fetched only when
                // MetadataWithTrampoline calls it. Read.Metadata is evaluated once, here, at
                // construction.
                _metadataWithTrampoline = new MetadataWithTrampoline(() => Write.Metadata, Read.Metadata);
            }
            
            public IUniformId UniformId => Read.UniformId;
            
            public IMetadata Metadata => _metadataWithTrampoline;
            
            public RuntimeValue EnteredValue => Read.EnteredValue;
            
            /// <summary>
            /// The getter and setter go to different targets, so a value set here is read back from
            /// Read and not from the object that took the write.
            /// </summary>
            public RuntimeValue CalculatedValue { get => Read.CalculatedValue; set => Write.CalculatedValue = value; }
            
            public RuntimeValue Value { get => Read.Value; set => Write.Value = value; }
            
            public bool IsOverridden => Read.IsOverridden;
            
            public bool IsCalculated => Read.IsCalculated;
            
            public void ClearOverride() => Write.ClearOverride();
            
            public string Formula { get => Read.Formula; set => Write.Formula = value; }
        }
        
    }
}
