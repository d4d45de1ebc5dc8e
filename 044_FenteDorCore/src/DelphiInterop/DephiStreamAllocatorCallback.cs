/*
 * Wraps a native callback that takes a stream instance and a new size and returns a pointer to
 * that stream's memory, which SaveToNativeStream then fills.
 */
using System;

namespace FenteDor.Core.DelphiInterop
{
  public sealed class DephiStreamAllocatorCallback : DelphiProcedureWrapper
  {
    private delegate IntPtr DelphiStreamAllocator(IntPtr streamInstance, int newStreamSize);
    private readonly DelphiStreamAllocator _streamAllocator;


    public DephiStreamAllocatorCallback(IntPtr procedure) : base(procedure)
    {
      if (!HasNullPointer)
      {
        _streamAllocator = (DelphiStreamAllocator)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(Procedure, typeof(DelphiStreamAllocator));
      }
    }

    public IntPtr Execute(IntPtr streamInstance, int newStreamSize)
    {
      // With a zero pointer no delegate was built, so IntPtr.Zero is returned without calling.
      if (HasNullPointer) return IntPtr.Zero;
      return _streamAllocator(streamInstance, newStreamSize);
    }

  }

}
