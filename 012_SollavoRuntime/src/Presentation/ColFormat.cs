/*
 * Immutable column format holding a width and a hidden flag, compared by value and converted to
 * and from ColFormatDelta. ToDelta fills both fields and Apply rebuilds a format from a delta, so
 * ToDelta followed by Apply gives an equal but separate instance. ColFormatDelta.ToColFormat and
 * FormPresentation.DuplicateColFormat both rely on that round trip.
 */
using System;
using Sollavo.Core;
using Sollavo.Core.Layout;
using Sollavo.Runtime.Presentation.Delta;

namespace Sollavo.Runtime.Presentation
{
	public class ColFormat : IEquatable<ColFormat>, IComparable<ColFormat>
	{
		public ColFormat(Dimension width, bool hidden = false)
		{
			_width = width;
			_hidden = hidden;
		}

		public Dimension Width
		{
			get { return _width; }
		}

		/// <summary>
		/// Width used for layout: a hidden column takes zero width while Width keeps its stored
		/// value, so unhiding restores the original size.
		/// </summary>
		public Dimension DisplayWidth
		{
			get { return Hidden ? Dimension.Zero : _width; }
		}

		public bool Hidden
		{
			get { return _hidden; }
		}

		public static ColFormat Default
		{
			// Builds a new instance on each read from DefaultWidth as it is at that moment, so
			// reassigning the static field changes later defaults but not formats already made.
			get { return new ColFormat(DefaultWidth, false); }
		}

		#region IComparable<ColFormat> Members

		public int CompareTo(ColFormat other)
		{
			// Returns 0 for equal formats and -1 for all others.
			return Equals(other) ? 0 : -1;
		}

		#endregion

		#region IEquatable<ColFormat> Members

		public bool Equals(ColFormat other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			return other.Width.Equals(Width) && other.Hidden.Equals(Hidden);
		}

		#endregion

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// The exact-type check means a subclass instance never equals a ColFormat, even with
			// the same width and flag.
			if (obj.GetType() != typeof (ColFormat))
			{
				return false;
			}
			return Equals((ColFormat)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// unchecked lets the multiplied hash wrap on overflow instead of throwing.
				return (Width.GetHashCode()*397) ^ Hidden.GetHashCode();
			}
		}

		/// <summary>
		/// Fields missing from the delta fall back to DefaultWidth and not hidden, not to this
		/// instance's values, so the result depends only on the delta: a delta holding only
		/// Hidden=true gives a hidden column of DefaultWidth whatever the receiver's width was.
		/// </summary>
		public ColFormat Apply(ColFormatDelta delta)
		{
			var width = (delta.Width.HasValue) ? delta.Width.Value : DefaultWidth;
			var hidden = (delta.Hidden.HasValue) ? delta.Hidden.Value : false;
			return new ColFormat(width, hidden);
		}

		public ColFormatDelta ToDelta()
		{
			return new ColFormatDelta
			{
				Width = Optional.Create(Width),
				Hidden = Optional.Create(Hidden)
			};
		}

		/// <summary>
		/// Shared, writable default, read whenever Default is built and whenever Apply finds no
		/// width in the delta.
		/// </summary>
		public static Dimension DefaultWidth = Dimension.FromInches(1);
		private readonly bool _hidden;
		private readonly Dimension _width;
	}
}
