using System;
using Sollavo.Core;
using Sollavo.Core.UniformId;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    /// <summary>
    /// Defines the types of element navigation that an application supports.
    /// </summary>
    public class NavigatorType : IEquatable<NavigatorType>, IComparable<NavigatorType>
    {
        /// <summary>
        /// Gets or sets the element navigator type's Id.
        /// </summary>
        /// <value>
        /// The element navigator type's Id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the element navigator type.
        /// </summary>
        /// <value>
        /// The name of the element navigator type.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero This
        /// instance precedes <paramref name="other"/> in the sort order.
        /// Zero This instance occurs in the same position in the sort order as <paramref name="other"/>.
        /// Greater than zero This instance follows <paramref name="other"/> in the sort order.
        /// </returns>
        public int CompareTo(NavigatorType other)
        {
            // Ordering follows the Guid comparison of Id alone, and Name plays no part. other must
            // not be null, because its Id is read directly.
            return Id.CompareTo(other.Id);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
        /// <filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type match is required, so an instance of a derived type never equals a
            // NavigatorType through this overload.
            if (obj.GetType() != typeof(NavigatorType)) return false;
            return Equals((NavigatorType)obj);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        /// <param name="other">An object to compare with this object.</param>
        public bool Equals(NavigatorType other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Identity is the Id alone: two instances with the same Id but different Names are
            // equal.
            return other.Id.Equals(Id);
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override int GetHashCode()
        {
            // The hash uses only Id, which keeps it consistent with Equals. Id is settable, so
            // changing it while the instance is a key in a dictionary or set would leave it under
            // the wrong hash.
            return Id.GetHashCode();
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator ==(NavigatorType left, NavigatorType right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal, then
            // calls the overridden Equals. == and != therefore never throw on null operands.
            return Equals(left, right);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// The result of the operator.
        /// </returns>
        public static bool operator !=(NavigatorType left, NavigatorType right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Default tab navigator
        /// </summary>
        public static NavigatorType Tab = new NavigatorType { Id = Guid.Parse("{BE9AAC5F-7879-45C5-840D-4D46E70ED105}"), Name = "Tab" };
    }
}
