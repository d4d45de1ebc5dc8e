/*
 * Wraps a native allocation function that takes a size and returns a pointer. The delegate is
 * built once in the constructor, and Execute returns IntPtr.Zero without calling when the pointer
 * is zero.
 */
using System;

namespace FenteDor.Core.DelphiInterop
{
  public sealed class DephiGetMemWrapper : DelphiProcedureWrapper
  {

    private delegate IntPtr DelphiGetMem(int size);
    private readonly DelphiGetMem _getMem;


    public DephiGetMemWrapper(IntPtr procedure): base(procedure)
    {
      if (!HasNullPointer)
      {
        _getMem = (DelphiGetMem)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Procedure, typeof(DelphiGetMem));
      }
    }

    public IntPtr Execute(int size)
    {
      if (HasNullPointer) return IntPtr.Zero;
      return _getMem(size);
      
    }

    
  }

}
