/*
 * Reads packed references from a binary stream through UniformIdCache and passes Context along for
 * resolving them. UniformIdCache must be set before LoadPackedReference is called.
 */
using System.IO;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Reference;



namespace Sollavo.Runtime.Structure.Forms.Common
{


   public class CachedIdHelper
   {


      public IReference LoadPackedReference(BinaryReader reader)
      {
         return UniformIdCache.ReadReferenceFromBinaryReader(reader, Context);
      }




      public UniformIdCache UniformIdCache { get; set; }




      public IUniformId Context { get; set; }


   }


}
