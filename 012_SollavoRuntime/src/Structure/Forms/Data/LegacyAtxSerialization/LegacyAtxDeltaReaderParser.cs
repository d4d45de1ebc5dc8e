/*
 * Turns the legacy delta XML stream into formset, form, sheet and cell data in a single forward
 * pass. Parse walks the nodes: start elements set context fields (current form, sheet, cell,
 * array, row and column counters), text nodes are kept in _data, and end elements commit comments
 * and arrays and then clear context. Element order matters. mxBook must come before dlBookDelta,
 * because the form key and master come from its attributes. Cells inside a dlSheet belong to that
 * sheet until it closes. dlRec and dlCol elements fill the array opened by dlArray, and the
 * closing dlArray stores that array on the named cell.
 */
extern alias Interactive;
using System;
using System.Collections.Generic;
using System.Xml;
using Interactive::System.Linq;
using Sollavo.Core;
using Sollavo.Core.Metadata;
using Sollavo.Core.Matrix;
using Sollavo.Core.UniformId;
using Sollavo.Core.Values;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Calculation.ValueArray;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Common;
using Sollavo.Runtime.Structure.Forms.Data.Standard;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Data.LegacyAtxSerialization
{
	public class LegacyAtxDeltaReaderParser
	{
		private string _tableName;
		private string _masterName;
		private string _customMaster;
		private string _productionYear;
		private string _cellName;
		private string _cellRef;
		private string _data;
		private IFormsetData _formset;
		private IFormData _form;

		public IFormsetData Formset
		{
            get { return _formset; }
            set 
            {
                _formset = value; 
            }
		}
		public IFormData Form { get { return _form; } }

		private ISheetData _sheet;
		private INamedCellData _cell;
		private IArrayCreator _arrayCreator;
		private ICellDataArray _array;

		private int _arrCol;
		private int _arrRow;

		private bool _isDerivedArray;

		private bool _bList;

		private readonly IDictionary<int, string> _commentTypes = new Dictionary<int, string>();

		private XmlTextReader _reader;
		
		public LegacyAtxDeltaReaderParser(XmlTextReader reader, IArrayCreator arrayCreator)
		{
			_reader = reader;
			// This placeholder formset is used unless a caller assigns Formset before Parse.
			_formset = new FormsetData("MyFormset");
			_arrayCreator = arrayCreator;
		}

		public void Parse()
		{
			while (_reader.Read())
			{
				if (_reader.NodeType == XmlNodeType.Element)
				{
					ProcessStartElement();
				}
				else if (_reader.NodeType == XmlNodeType.EndElement)
				{
					ProcessEndElement();
				}
				else if (_reader.NodeType == XmlNodeType.Text)
				{
					// Both element handlers reset _data, so it holds only the text written
					// directly before the next tag.
					_data = _reader.Value;
				}
			}
		}

		private string GetAttribute(string att)
		{
			return _reader.GetAttribute(att);
		}

		private void GetAttributeWithAction( string att, Action<string> action )
		{
			var value = _reader.GetAttribute(att);
			// The action runs only when the attribute has a non-empty value.
			if (!value.IsEmpty())
			{
				action(value);
			}
		}

		private static bool NotEmpty(string str)
		{
			// The null check comes first, so IsEmpty is never called on null.
			return str != null && !str.IsEmpty();
		}

		private static bool AsBoolean(string s)
		{
			// Only the exact string "T" counts as true; "t" or "True" give false.
			return s != null && "T" == s;
		}

		public void ProcessStartElement()
		{
			_data = "";
			if (_reader.Name == "dlCell")
			{
				_cellName = GetAttribute("name");
				_cellRef = GetAttribute("ref");
				// _cell is cleared before the name check, so a nameless dlCell leaves no cell for
				// a following dlComment to attach to.
				_cell = null;

				if (!NotEmpty(_cellName))
				{
					return;
				}

				// Inside a dlSheet the cell belongs to that sheet; otherwise it is a form-level
				// cell, which needs a preceding dlBookDelta to have set _form.
				if (_sheet != null)
				{
					bool created;
					_cell = _sheet.Cells.GetOrCreateItem(_cellName, out created);
				}
				else
				{
					bool created;
					_cell = _form.Cells.GetOrCreateItem(_cellName, out created);
				}

				// its a calced value
				var cv = false;
				var cvAtt = GetAttribute("cv");
				if (cvAtt != null)
				{
					cv = AsBoolean(cvAtt);
				}
				var op = GetAttribute("op");
				var del = false;
				// With op="del" the cell is still looked up or created, but no value is assigned.
				if (op != null && op == "del")
				{
					del = true;
				}

				if (!del)
				{
					var val = GetAttribute("val");
					if (val != null && !val.IsEmpty())
					{
                        // cv="T" routes the value to CalculatedValue; without it the value goes to
                        // Value.
                        if (cv)
                        {
                            _cell.CalculatedValue = RuntimeValueProxy.Proxy.CreateFromMxPrefixedString(val);
                        }
                        else
                        {
                            _cell.Value = RuntimeValueProxy.Proxy.CreateFromMxPrefixedString(val);
						}					
					}
				}	
			}
			else if (_reader.Name == "dlArray")
			{
				ProcessArrayStart();
			}
			else if (_reader.Name == "dlCol")
			{
				ProcessArrayColumnStart();
			}
			else if (_reader.Name == "dlColDef")
			{
				ProcessArrayColumnDefStart();
			}
			else if (_reader.Name == "dlRec")
			{
				ProcessArrayRowStart();
			}
			else if (_reader.Name == "mxValue")
			{
				// contains no more information than is already captured
			}
			else if (_reader.Name == "mxData")
			{
				// topmost element. Contains no info.
			}
			else if (_reader.Name == "dlSheet")
			{
				_cell = null;

				bool created;
				_sheet = _form.Sheets.GetOrCreateItem(GetAttribute("name"), out created);
			}
            else if (_reader.Name == "mxBook")
            {
                _tableName = GetAttribute("book");
                _masterName = GetAttribute("master");
                var type = GetAttribute("type");
                // A type of "rev", in any letter case, stops the parse with an exception.
                if (type.EqualsIgnoreCase("rev")) throw new Exception("Revisions are not supported");
                
                _customMaster = GetAttribute("custom");
                _productionYear = GetAttribute("year"); 
            }
			else if (_reader.Name == "dlBookDelta")
			{
				if (_formset == null) throw new Exception("Formset must be initialized.");

				bool created;
				_form = _formset.Forms.GetOrCreateItem(_tableName.TableNameToFormKey(), out created);

				// Creates the form master for the form
                _form.MasterId = FormMasterId.Create(
                    _productionYear == null ? 1 : int.Parse(_productionYear),
					_masterName.Replace( ".VTS", "" ));
			}
            else if (_reader.Name == "dlList")
            {
                _bList = true;
            }
            // This element appears before the comments.  It provides access to the comment type based on the type index.
            else if (_reader.Name == "dlCommentTypes")
            {
                _commentTypes.Clear();
            }
            else if (_reader.Name == "dlCommentType")
            {
                var idx = GetAttribute("idx");
                var name = GetAttribute("name");
                if (idx != null && name != null)
                {
                    // A repeated idx makes Add throw; entries missing idx or name are skipped.
                    _commentTypes.Add(int.Parse(idx), name);
                }
            }
		}

		private void ProcessArrayRowStart()
		{
			// reset col counter
			_arrCol = 0;

			string rowStr = GetAttribute("rec");
			if (NotEmpty(rowStr))
			{
				// An explicit rec sets the row; otherwise the row advances by one. After dlArray
				// resets it to 0, the first unnumbered dlRec is row 1, and rec="5" followed by an
				// unnumbered dlRec gives row 6.
				_arrRow = int.Parse(rowStr);
			}
			else
			{
				_arrRow++;
			}
		}

		private void ProcessArrayColumnDefStart()
		{
			// Ignore the column defs in "Details" data.
			if (!_bList)
			{
				// The counter advances first, and a col attribute overrides it, so unnumbered
				// definitions take consecutive columns.
				_arrCol++;

				string colStr = GetAttribute("col");
				if (NotEmpty(colStr))
				{
					_arrCol = int.Parse(colStr);
				}

				//Only set the column name if the column is defined.  A column would be defined based on the dlCol
				if (_arrCol <= _array.NumCols)
				{
					var name = GetAttribute("name");
					if (NotEmpty(name))
					{
						_array.SetColumnName(_arrCol, name);
					}
				}
			}

		}

		private void ProcessArrayColumnStart()
		{
			ICellDataArray arr = _array;

			var row = _arrRow;

			if (GetAttribute("sub") != null)
			{
				// Any sub attribute, even an empty one, aborts the parse.
				throw new Exception("Invalid attribute off since detail arrays are not supported in NextGen.");
			}

			var colStr = GetAttribute("col");
			if (colStr != null && !colStr.IsEmpty())
			{
				_arrCol = int.Parse(colStr);
			}
			else
			{
				_arrCol++;
			}

			int col = _arrCol;

			string val = GetAttribute("val");
			string ovr = GetAttribute("ovr");
			string tags = GetAttribute("tags");

			// Attributes without val, ovr or tags create no cell, but they still advance the
			// column counter.
			if (NotEmpty(val) || NotEmpty(ovr) || NotEmpty(tags))
			{
				bool created;
				var cell = _array.GetOrCreateItem(MatrixPos.Create(row, col), out created);

				//Only capture the data if the data fits in the array size.
				if (row <= arr.NumRows && col <= arr.NumCols)
				{
					if (NotEmpty(val))
					{
						var valRaw = RuntimeValueProxy.Proxy.CreateFromMxPrefixedString(val);

						if (_isDerivedArray)
						{
							cell.CalculatedValue = valRaw;
						}
						else
						{
							cell.Value = valRaw;
						}
					}

					// ovr is applied after val. In a data array it replaces val in Value; in a
					// derived array val stays in CalculatedValue and ovr goes to Value.
					if (NotEmpty(ovr))
					{
						var ovrRaw = RuntimeValueProxy.Proxy.CreateFromMxPrefixedString(ovr);
						cell.Value = ovrRaw;
					}
				}
			}
		}

		private void ProcessArrayStart()
		{
			var type = GetAttribute("type");

            if (type != null)
            {
                // Only data and derived change the flag; other types, or no type, keep the flag
                // from the previous array.
                switch (type)
                {
                    case "generic":
                    case "detail":
                    case "range":
                        break;
                    case "data":
                        _isDerivedArray = false;
                        break;
                    case "derived":
                        _isDerivedArray = true;
                        break;
                }
            }

			var name = GetAttribute("name");
			if (NotEmpty(name))
			{
				_cellName = name;
			}
			else
			{
				// Without a name no array is created, so _array stays null (it is cleared at each
				// closing dlArray) and nothing is stored when the array closes.
				return;
			}

			var numRows = 0;
			var rowsStr = GetAttribute("rows");
			if (NotEmpty(rowsStr))
			{
				numRows = int.Parse(rowsStr);
			}

			var numCols = 0;
			var colsStr = GetAttribute("cols");
			if (NotEmpty(colsStr))
			{
				numCols = int.Parse(colsStr);
			}

			var numSubs = 1;
			var subsizeStr = GetAttribute("subsize");
			if (NotEmpty(subsizeStr))
			{
				numSubs = int.Parse(subsizeStr);
			}

			_arrRow = 0;
			_arrCol = 0;

			// Sub-rows widen the row count; e.g. rows=3, subsize=2, cols=4 makes a 6 by 4 array.
			int realNumRows = numRows * numSubs;
			_array = _isDerivedArray ? _arrayCreator.CreateCellDataArray( realNumRows, numCols ) : _arrayCreator.CreateDataArray(realNumRows, numCols);

		}

		public void ProcessEndElement()
		{
			if (_reader.Name == "mxBook")
			{
				// The book context is cleared when mxBook closes, so cells after it have no form
				// until a new dlBookDelta.
				_tableName = "";
				_masterName = "";
				_productionYear = "";
				_form = null;
			}
			else if (_reader.Name == "dlComment")
			{
			    if (_cell != null)
			    {
					bool created;
					var commentMetadata = _cell.MetadataValues.GetOrCreateItem(StandardRuntimeMetadata.UserComment, out created);

                    // The comment text is stored only when the metadata item is an
                    // IValue<Variant>; otherwise it is dropped.
                    var commentValue = commentMetadata as IValue<Variant>;
                    if (commentValue != null)
                    {
                        commentValue.Value = _data;
				    }									
				}
			}
            else if (_reader.Name == "dlList")
            {
                _bList = false;
            }
			else if (_reader.Name == "dlArray")
			{
				if (_array != null)
				{
					if (_sheet != null)
					{
						bool created;
						// _cellName is the name saved by the matching dlArray start, unless a
						// nested dlCell replaced it.
						_cell = _sheet.Cells.GetOrCreateItem(_cellName, out created);
					}
					else
					{
						bool created;
						_cell = _form.Cells.GetOrCreateItem(_cellName, out created);
					}

					// The whole array becomes the cell's calculated value, whether the array was
					// data or derived.
					_cell.CalculatedValue = RuntimeValueProxy.Proxy.CreateValue(_array);

				}
				
				_array = null;
			}
			else if (_reader.Name == "dlSheet")
			{
				// Cells after the closing dlSheet attach to the form again.
				_sheet = null;
			}

			_data = "";
		}
	}
}
