namespace Sollavo.Runtime.Calculation.Values
{
   public static class RuntimeConstants
   {
      /// <summary>
      /// Shared, created once at type initialisation.
      /// </summary>
      public static Sollavo.Core.Values.RawValue ReflectedFieldName = RuntimeValueProxy.Create(@"Reflected");
   }
}
