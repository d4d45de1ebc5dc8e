/*
 * Base for wrappers around native function pointers; it keeps the raw pointer and reports whether
 * it is zero, so subclasses can skip calling it.
 */
using System;

namespace FenteDor.Core.DelphiInterop
{

  
  public class DelphiProcedureWrapper
  {
    internal IntPtr _procedure = IntPtr.Zero;
    internal IntPtr Procedure 
    {
      get {

        return _procedure;
  
      }
     
    }

    public DelphiProcedureWrapper(IntPtr procedure)
    {
      _procedure = procedure;
    }

    public bool HasNullPointer
    {
      get
      {
        return (Procedure == IntPtr.Zero);
      }
    }
  }

}
