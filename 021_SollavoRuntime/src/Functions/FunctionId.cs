/*
 * Identifies a function by an integer: two ids are equal when their numbers match, and id 7 prints
 * as FuncId7.
 */
using System;

namespace Sollavo.Runtime.Functions
{
  public class FunctionId : IEquatable<FunctionId>
  {
    private readonly int _idNumber;

    public FunctionId(int idNumber)
    {
      _idNumber = idNumber;
    }

    public int IdNumber
    {
      get { return _idNumber; }
    }

    public override int GetHashCode()
    {
      return _idNumber.GetHashCode();
    }

    public bool Equals(FunctionId other)
    {
      // A null argument is never equal.
      return other != null && _idNumber == other._idNumber;
    }

    public override string ToString()
    {
      return "FuncId" + _idNumber;
    }
  }
}
