/*
 * Pairs a formset id with its formset data; both values are set only by the constructor.
 */
using Sollavo.Runtime.Structure.Forms.Data;


namespace Sollavo.Runtime.Structure.Forms.Client
{


   public sealed class PersistableFormsetData : IPersistableFormsetData
   {


      public PersistableFormsetData(FormsetId id, IFormsetData data)
      {
         Id = id;
         Data = data;
      }


      public FormsetId Id { get; private set; }


      public IFormsetData Data { get; private set; }


   }


}
