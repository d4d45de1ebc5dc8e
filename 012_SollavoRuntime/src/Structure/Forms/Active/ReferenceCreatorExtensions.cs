/*
 * Adds an overload that builds a matrix cell reference from a sheet id and a grid position: the
 * cell's id is made as a MatrixCell child of the sheet, then the creator's own overload is called.
 */
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Reference;
using Sollavo.Runtime.Structure.Forms.Common;



namespace Sollavo.Runtime.Structure.Forms.Active
{


   public static class ReferenceCreatorExtensions
   {


      public static IMatrixCellReference CreateMatrixCellReference(this IReferenceCreator creator, IUniformId context, IUniformId sheet, MatrixPos position, bool rowAbs, bool colAbs)
      {
         return creator.CreateMatrixCellReference(context, sheet.CreateChildId(FormsetUniformIdAxis.MatrixCell, position), rowAbs, colAbs);
      }


   }


}
