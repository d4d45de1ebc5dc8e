/*
 * Holds one shared raw value built from the text "Reflected".
 */
namespace Sollavo.Runtime.Calculation.Values
{
   public static class RuntimeConstants
   {
      public static RawValue ReflectedFieldName = RawValue.Create(@"Reflected");
   }
}
