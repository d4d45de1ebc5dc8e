using System;
using System.Collections;

namespace FenteDor.Diagnostics.Core
{
#if FENTEDOR_DIAGNOSTICS_OWN_TYPEDCOLLECTION // 045 builds the same TypedCollection
  /// <summary>
  /// Abstract <see cref="T:System.Collections.CollectionBase"/> class for typed collections
  /// </summary>
  public abstract class TypedCollection : System.Collections.CollectionBase
  {
    /// <summary>
    /// Checks the whether <paramref name="value"/> is valid type
    /// </summary>
    protected abstract void CheckType(object value);

    /// <summary>
    /// CollectionBase calls this hook before every insert, so an item of the wrong type never
    /// reaches the inner list.
    /// </summary>
    protected override void OnInsert( int index, object value )
    {
      CheckType( value );
    }
    /// <summary>
    /// Removal is checked too, so Remove with a non-IDiagnosticResult throws instead of silently
    /// finding nothing.
    /// </summary>
    protected override void OnRemove( int index, object value )
    {
      CheckType( value );
    }
    /// <summary>
    /// Only the new value is checked; the old value was already validated when it went in.
    /// </summary>
    protected override void OnSet( int index, object oldValue, object newValue )
    {
      CheckType( newValue );
    }
    protected override void OnValidate( object value )
    {
      CheckType( value );
    }
  }
#endif

  /// <summary>
  /// Implement COM-visible interface for working with collection of <see cref="IDiagnosticResult"/> objects
  /// </summary>
  public class DiagnosticResultsCollection : TypedCollection, IDiagnosticResultsCollection
  {
    /// <summary>
    /// Every add, insert, set and remove passes through here, including calls made through the
    /// untyped IList interface.
    /// </summary>
    protected override void CheckType( object value )
    {
      // A null value fails this test too, so nulls can never be stored.
      if( !(value is IDiagnosticResult) )
      {
        throw new ArgumentException( "value must be of DiagnosticRule type" );
      }
    }

    /// <summary>
    /// Gets the <see cref="IDiagnosticResult"/> at the specified index.
    /// </summary>
    /// <value>Instance of <see cref="IDiagnosticResult"/> object.</value>
    public IDiagnosticResult this[int index]
    {
      // The cast cannot fail because CheckType admits only IDiagnosticResult items.
      get{ return (IDiagnosticResult)List[index]; }
      // Assigning through List runs OnSet, so a null value throws ArgumentException.
      set { List[index] = value; }
    }

    /// <summary>
    /// Copies the elements of the collection of arrays in the specified index
    /// </summary>
    /// <param name="array">Array of <see cref="IDiagnosticResult"/> objects.</param>
    /// <param name="index">Index.</param>
    public void CopyTo( IDiagnosticResult[] array, int index )
    {
      ((ICollection)this).CopyTo( array, index );
    }

    /// <summary>
    /// Adds the specified result.
    /// </summary>
    /// <param name="result">Result instance.</param>
    public int Add( IDiagnosticResult result )
    {
      // Returns the zero-based position of the new item, as IList.Add does.
      return List.Add( result );
    }

    /// <summary>
    /// Searches for the specified <see cref="IDiagnosticResult"/> and returns the zero-based index of the first
    /// occurrence within the entire <see cref="DiagnosticResultsCollection"/>.
    /// </summary>
    /// <param name="result"><see cref="IDiagnosticResult"/> object to locate in the <see cref="DiagnosticResultsCollection"/>.</param>
    public int IndexOf( IDiagnosticResult result )
    {
      return List.IndexOf( result );
    }

    /// <summary>
    /// Inserts the <see cref="IDiagnosticResult"/> element into the <see cref="DiagnosticResultsCollection"/> at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which <paramref name="result"/> should be inserted.</param>
    /// <param name="result">The <see cref="IDiagnosticResult"/> object to insert. </param>
    public void Insert( int index, IDiagnosticResult result )
    {
      List.Insert( index, result );
    }

    /// <summary>
    /// Removes the specified result.
    /// </summary>
    /// <param name="result">Result to remove.</param>
    public void Remove( IDiagnosticResult result )
    {
      // Removing an item that is not in the list throws ArgumentException from CollectionBase.
      List.Remove( result );
    }

    /// <summary>
    /// Determines whether this instance contains the specified object.
    /// </summary>
    /// <param name="result">Instance of <see cref="IDiagnosticResult"/>.</param>
    public bool Contains( IDiagnosticResult result )
    {
      return List.Contains( result );
    }
  }
}
