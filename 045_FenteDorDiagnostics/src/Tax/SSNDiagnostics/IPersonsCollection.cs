using System;
using System.Runtime.InteropServices;

namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  /// <summary>
  /// COM-visible list read by index from 0 to Count - 1; an entry with no SSN is skipped.
  /// </summary>
  [ComVisible(true)]
  [Guid("1edd44f6-1414-4484-8823-b357c847e21b")]
  public interface IPersonsCollection
  {
    /// <summary>
    /// Number of persons 
    /// </summary>
    int Count
    {
      get;
    }

    /// <summary>
    /// Person indexer
    /// </summary>
    IPersonData this[int index]
    {
      get;
    }
  }
}
