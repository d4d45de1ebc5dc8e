namespace Sollavo.Runtime.Structure.Forms.Active
{
    using System;
    using Core;

    /// <summary>
    /// A calculated value slot kept under a key, such as a cell's named secondary values.
    /// </summary>
    public interface IIdentifiableCalculatedValueSlot<TKey> : ICalculatedValueSlot, IIdentifiable<TKey>
        where TKey : IComparable<TKey>, IEquatable<TKey>
    {
    }
}
