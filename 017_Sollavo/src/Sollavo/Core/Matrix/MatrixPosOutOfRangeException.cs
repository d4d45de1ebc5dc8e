/*
 * An exception type carrying only a message, derived from InvalidOperationException.
 */
using System;

namespace Sollavo.Core.Matrix
{
  public class MatrixPosOutOfRangeException : InvalidOperationException
  {
    public MatrixPosOutOfRangeException(string s) : base(s)
    {
    }
  }
}
