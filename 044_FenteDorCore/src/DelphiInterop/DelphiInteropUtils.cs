/*
 * Moves bytes across the native boundary: GetManagedBytes copies dataSize bytes from a native
 * pointer into a new array, and SaveToNativeStream has a native callback size the stream, then
 * copies the data to the pointer it returns.
 */
using System;

namespace FenteDor.Core.DelphiInterop
{
  public static class DelphiInteropUtils
  {
    public static byte[] GetManagedBytes(IntPtr data, int dataSize)
    {

      byte[] result = new byte[dataSize];
      System.Runtime.InteropServices.Marshal.Copy(data, result, 0, dataSize);
      return result;
    
    }

    public static void SaveToNativeStream(byte[] data, IntPtr streamAllocator, IntPtr streamInstance)
    {
      DephiStreamAllocatorCallback callback = new DephiStreamAllocatorCallback(streamAllocator);
      
      IntPtr streamMemPointer = callback.Execute(streamInstance, data.Length);

      System.Runtime.InteropServices.Marshal.Copy(data, 0, streamMemPointer, data.Length);
    }
  }
}
