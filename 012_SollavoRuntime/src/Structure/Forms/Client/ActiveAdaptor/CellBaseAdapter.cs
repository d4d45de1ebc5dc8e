/*
 * Wraps an active cell as an ICellBase and exposes its uniform id and its formula as text. Setting
 * the formula either deletes it and clears the calculated value, or parses the text into a newly
 * created formula.
 */
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Active;



namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{
   using Parser = Sollavo.Runtime.Parser.Parser;
   public class CellBaseAdapter : RuntimeElementAdapter, ICellBase
   {


      readonly IActiveCell _innerCell;


      public CellBaseAdapter(IActiveCell inner)
         : base(inner)
      {
         _innerCell = inner;
      }





      public IUniformId UniformId { get { return _innerCell.UniformId; } }




      public string Formula
      {
         // A cell without a formula reads as an empty string, not null.
         get { return _innerCell.FormulaSlot.Formula == null ? string.Empty : _innerCell.UnparseFormula(); }
         set
         {
            // Null, whitespace-only text and a lone "=" all count as removing the formula.
            if (string.IsNullOrWhiteSpace(value) || value == "=")
            {
               // Delete the formula
               _innerCell.FormulaSlot.DeleteFormula();
               base.ClearCalculatedValue();
            }
            else
            {
               // Set the formula
               Parser.Parse(_innerCell.Formset.ParsingHost, _innerCell, _innerCell.FormulaSlot.CreateFormula(), value);
            }
         }
      }


   }



}
