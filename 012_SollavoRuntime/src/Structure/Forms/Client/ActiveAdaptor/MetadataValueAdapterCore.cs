/*
 * Forwards each IMetadataValue member to a wrapped metadata value, so reads and writes of Value
 * act directly on that inner instance.
 */
using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Values;


namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{


   [ReviewDesign("What is the value of this class?")]
   public class MetadataValueAdapterCore : IMetadataValue
   {


      readonly IMetadataValue _namedValue;


      public MetadataValueAdapterCore(IMetadataValue namedValue)
      {
         _namedValue = namedValue;
      }


      public MetadataKey Id
      {
         get { return _namedValue.Id; }
      }


      public Variant Value
      {
         get { return _namedValue.Value; }
         set { _namedValue.Value = value; }
      }


      public MetadataKey Key
      {
         // Key returns the inner value's Id, the same result as Id.
         get { return _namedValue.Id; }
      }


      public MetadataKey MetadataType
      {
         get { return _namedValue.MetadataType; }
      }


   }


}
