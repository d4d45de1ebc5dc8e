/*
 * Interns cell formats as indexed copies, each index being the copy's position in the table. Until
 * FindOrCreate first runs, AddUniqueFormat appends without checking for duplicates. FindOrCreate
 * then builds the lookup from the table, keeping the first of any equal formats, and from then on
 * AddUniqueFormat reuses an equal format.
 */
using System.Collections.Generic;


namespace Sollavo.Runtime.Presentation.Standard
{
   public class CellFormatCache
   {
      private readonly List<ICellFormat> _formatTable = new List<ICellFormat>();
      private Dictionary<ICellFormat, ICellFormat> _formats;

      public int Count
      {
         get { return _formatTable.Count; }
      }

      public ICellFormat AddUniqueFormat(ICellFormat fmt)
      {
         return _formats == null ? Add(fmt) : FindOrCreate(fmt);
      }

      private ICellFormat Add(ICellFormat fmt)
      {
         var newFormat = new CellFormat(fmt);
         newFormat.SetIndex(_formatTable.Count);
         _formatTable.Add(newFormat);
         return newFormat;
      }

      public ICellFormat GetFormatByIndex(int idx)
      {
         // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
         return _formatTable[idx];
      }

      public ICellFormat FindOrCreate(ICellFormat fmt)
      {
         if (_formats == null)
         {
            _formats = new Dictionary<ICellFormat, ICellFormat>(new CellFormatEqualityComparer());
            foreach (ICellFormat existingFormat in _formatTable)
            {
               if (!_formats.ContainsKey(existingFormat))
                  _formats.Add(existingFormat, existingFormat);
            }
         }

         ICellFormat returnFormat;
         // Matching follows CellFormatEqualityComparer; a miss adds a copy indexed at Count to
         // both the table and the lookup.
         if (!_formats.TryGetValue(fmt, out returnFormat))
         {
            var newFormat = new CellFormat(fmt);
            newFormat.SetIndex(_formatTable.Count);
            returnFormat = newFormat;
            _formatTable.Add(returnFormat);
            _formats.Add(returnFormat, returnFormat);
         }

         return returnFormat;
      }
   }
}
