/*
 * Keeps a registry of runtime functions keyed by FunctionId, plus two maps that translate between
 * ids and canonical names so a function can be found either way. Add writes all three maps and
 * moves the id counter past any id it sees, so GetNewFunctionId hands out an id above every id
 * added so far. Each lookup either throws KeyNotFoundException or returns the default value when
 * the key is missing, as the caller chooses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sollavo.Runtime.Functions {
	public class GenericRuntimeFunctionLibrary<TValue>
		: IRuntimeFunctionLibrary<TValue>
		where TValue : class {

		#region private attributes

		private readonly IDictionary<FunctionId, IRuntimeFunction<TValue>> _library = new Dictionary<FunctionId, IRuntimeFunction<TValue>>();
		/// <summary>
		/// Name lookups ignore case under the invariant culture, so "sum" and "SUM" find the same
		/// id; _functionNames keeps the spelling passed to Add.
		/// </summary>
		private readonly IDictionary<string, FunctionId> _functionIds = new Dictionary<string, FunctionId>(StringComparer.InvariantCultureIgnoreCase);
		private readonly IDictionary<FunctionId, string> _functionNames = new Dictionary<FunctionId, string>();
		private int _nextIdNumber = 1;

		#endregion

		#region constructors

		public GenericRuntimeFunctionLibrary() {
			_nextIdNumber = 1;
		}
		public GenericRuntimeFunctionLibrary(int startingIdNum) {
			_nextIdNumber = startingIdNum;
		}

		#endregion

		public IRuntimeFunction<TValue> Lookup(FunctionId id, bool throwIfNotFound) {
			IRuntimeFunction<TValue> f;
			if (!_library.TryGetValue(id, out f)) {
				if (throwIfNotFound) {
					throw new KeyNotFoundException("The function {0} was not found in the library.".FormatWith(id.IdNumber));
				}
			}

			// When the id is missing and throwIfNotFound is false, f is still null from
			// TryGetValue.
			return f;
		}

		public IRuntimeFunction<TValue> Add(FunctionId id, string canonicalName, IRuntimeFunction<TValue> function) {
			// Example: with _nextIdNumber at 3, adding id 7 moves it to 8; adding id 2 leaves it
			// at 3.
			if (id.IdNumber >= _nextIdNumber) {
				_nextIdNumber = id.IdNumber + 1;
			}
			// A name or id already present makes Dictionary.Add throw ArgumentException.
			_functionIds.Add(canonicalName, id);
			_functionNames.Add(id, canonicalName);
			_library.Add(id, function);
			
			return function;
		}

		public FunctionId GetFunctionId(string functionName, bool throwIfNotFound) {
			FunctionId id;
			if (!_functionIds.TryGetValue(functionName, out id)) {
				if (throwIfNotFound) {
					var msg = "The function named {0} was not found in the library.".FormatWith(functionName);
					throw new KeyNotFoundException(msg);
				}
			}

			return id;
		}

		public string GetFunctionName(FunctionId functionId, bool throwIfNotFound) {
			string name;
			if (!_functionNames.TryGetValue(functionId, out name)) {
				if (throwIfNotFound) {
					throw new KeyNotFoundException("The given function id {0} was not found in the library.".FormatWith(functionId.IdNumber));
				}
			}

			return name;
		}
		
		public FunctionId GetNewFunctionId() {
			// Post-increment: a library built with the default constructor returns ids 1, then 2,
			// and so on.
			return new FunctionId(_nextIdNumber++);
		}

		public IEnumerable<Tuple<FunctionId, string, IRuntimeFunction<TValue>>> AllFunctions {
			get {
				return _library.Select(f => new Tuple<FunctionId, string, IRuntimeFunction<TValue>>(f.Key, _functionNames[f.Key], f.Value));
			}
		}
	}
}
