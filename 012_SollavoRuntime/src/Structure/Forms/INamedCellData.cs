using System;
using Sollavo.Core.Collections;
using Sollavo.Core.Metadata;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Core.Values.Proxy;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.Structure.Forms
{
    /// <summary>
    /// A named cell of a formset, form or sheet: its values and its metadata.
    /// </summary>
    public interface INamedCellData : ICellData, INamedValue<CalcValue>, IMetadataItemProvider, IHasUniformId, ISupportsKeyChange<string>
    {
        new CalcValue Value { get; set; }
    }

    public interface INamedCellData<out TParent, TParentKey> : INamedCellData, INavigableChild<TParent, TParentKey, string>
        where TParent : INavigable<TParentKey>
        where TParentKey : IComparable<TParentKey>, IEquatable<TParentKey>
    {
    }
}
