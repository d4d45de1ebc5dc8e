/*
 * Serves an open active form as a form master. The first LoadFormPresentation builds a
 * presentation with one entry per sheet, and binds each spreadsheet cell position to the cell's
 * static-model id. After that, the form's SheetCreated and SheetDeleted streams keep the
 * presentation in step. Id and static calcs are read straight from the form. Descriptor access and
 * every save throw NotSupportedException.
 */
using System;
using System.Reactive.Linq;
using Sollavo.Core.Metadata;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Active;
using Sollavo.Runtime.Structure.Forms.Masters;
using Sollavo.Runtime.Structure.Forms.Static;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Static.Standard;
using Sollavo.Runtime.Presentation.Standard;
using Sollavo.Runtime.Calculation.Formulas.Static;


namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{


   public partial class DesignTimeMaster : IStoredFormMaster
   {


      readonly IActiveForm _form;
      /// <summary>
      /// Null until the first LoadFormPresentation; from then on the same instance is returned and
      /// changed by the sheet events.
      /// </summary>
      IFormPresentation _formPresentation;
      readonly IFormPresentationFactory _presentationFactory = new StandardFormPresentationFactory();


      public DesignTimeMaster(IActiveForm form)
      {
         _form = form;
      }


      void InitFormPresentation()
      {
         // The early return stops the presentation from being rebuilt and the sheet subscriptions
         // from being added a second time.
         if (_formPresentation != null)
         {
            return;
         }


         _formPresentation = _presentationFactory.Create(_form.Id.Name);


         // Build up the sheets
         SetupSheets(_form);


         // Update the presentation as sheets changes
         _form.SheetCreated.Subscribe(SheetCreated);
         _form.SheetDeleted.Subscribe(SheetDeleted);
      }


      void SetupSheets(IActiveForm form)
      {
         foreach (var sheet in form.Sheets.Items)
         {
            // Existing sheets go through the same handler that later handles newly created ones.
            SheetCreated(sheet);
         }
      }


      void SheetCreated(IActiveSheet newSheet)
      {
         bool created;
         // The created flag is ignored, so cells are bound in the same way whether the sheet
         // presentation is new or already existed.
         var newPresentation = _formPresentation.Sheets.GetOrCreateItem(newSheet.Name, out created);


         foreach (var itemWithPos in newSheet.SpreadsheetCells.ItemsWithPosition())
         {
            IMatrixCellPresentation cellPresentation = newPresentation.SpreadsheetCells.GetItem(itemWithPos.Position, true);
            // The context for the static-model id is the cell id's parent's parent, two levels
            // above the cell.
            cellPresentation.BoundCellId = StaticModelReferenceCreator.ToStaticModelId(itemWithPos.Item.UniformId, itemWithPos.Item.UniformId.Parent.Parent);
         }
      }


      void SheetDeleted(string name)
      {
         // Only the sheet name arrives from SheetDeleted, so the presentation entry is removed by
         // name.
         _formPresentation.Sheets.Delete(name);
      }




      public IFormPresentation LoadFormPresentation()
      {
         // Builds the presentation if needed; repeated calls return the same object.
         InitFormPresentation();
         return _formPresentation;
      }


      /// <summary>
      /// The master the open form was made from.
      /// </summary>
      public FormMasterId Id
      {
         get { return _form.MasterId; }
      }


      /// <summary>
      /// The open form's static calcs, as the form holds them.
      /// </summary>
      public IStaticCalcForm LoadStaticCalcs()
      {
         return _form.Calcs;
      }


      // A design-time master stands for an open form: it has no stored descriptor and saves nothing.
      public IFormMasterDescriptor Descriptor
      {
         get { throw new NotSupportedException("A design-time master is not stored and has no descriptor."); }
      }


      public void UpdateDescriptor(IFormMasterDescriptor descriptor)
      {
         throw new NotSupportedException("A design-time master is not stored.");
      }


      public void SaveStaticCalcs(IStaticCalcForm data, Action<IStaticCalcForm, IFormMasterDescriptor> updateFormMasterDescriptor = null)
      {
         throw new NotSupportedException("A design-time master is not stored.");
      }


      public void SaveFormPresentation(IFormPresentation data, Action<IFormPresentation, IFormMasterDescriptor> updateFormMasterDescriptor = null)
      {
         throw new NotSupportedException("A design-time master is not stored.");
      }


   }


}
