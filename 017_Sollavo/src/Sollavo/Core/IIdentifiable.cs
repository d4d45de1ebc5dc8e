/*
 * Describes an object with an Id whose type can be compared for both equality and ordering.
 */
using System;

namespace Sollavo.Core
{
    public interface IIdentifiable<out T> where T : IComparable<T>, IEquatable<T>
    {
        T Id { get; }
    }
}
