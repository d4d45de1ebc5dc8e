/*
 * Wraps a COM-backed binder mediator. It copies the return mediators into a managed list once, at
 * construction, and forwards every other member to the wrapped object. Lookups by module name and
 * enumeration use the copied list, and PackageName is returned upper-cased. Release must be called
 * when finished, to drop the COM references held by the wrapper and the list.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class LorviLinBinderMediator : IBinderMediator
	{
		public LorviLinBinderMediator(IBinderMediator binderMediator)
		{
			if (binderMediator == null)
			{
				throw new ArgumentNullException("binderMediator");  
			}

			_binderMediator = binderMediator;

			// The enumerator is driven by hand so that finally can reach it and release its
			// underlying COM object even if copying fails.
			IEnumerator enumerator = ((IEnumerable) _binderMediator).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					IReturnMediator returnMediator = (IReturnMediator) enumerator.Current;
					_returnMediators.Add(returnMediator);
				}
			}
			finally
			{
				// The enumerator must be an ICustomAdapter wrapping the COM enumerator; any other
				// type throws InvalidCastException here.
				ICustomAdapter adapter = (ICustomAdapter) enumerator;
				Marshal.ReleaseComObject(adapter.GetUnderlyingObject());
			}
		}

		public void Release()
		{
			// The binder mediator reference is released once. Each return mediator is released in
			// a loop until its count reaches zero, which fully detaches its runtime callable
			// wrapper, so none of them can be used afterwards.
			Marshal.ReleaseComObject(_binderMediator);
			
			foreach (IReturnMediator returnMediator in _returnMediators)
			{
				while(Marshal.ReleaseComObject(returnMediator) > 0);
			}
		}

		#region IBinderMediator Members

		public void PerformExclusions(string moduleName, IReturnConditionsRegistrator registrator)
		{
			_binderMediator.PerformExclusions(moduleName, registrator);
		}

		public void CheckRestrictedEntries(string moduleName, IReturnConditionsRegistrator registrator)
		{
			_binderMediator.CheckRestrictedEntries(moduleName, registrator);
		}

		public void PerformWarnings(string moduleName, IReturnConditionsRegistrator registrator)
		{
			_binderMediator.PerformWarnings(moduleName, registrator);
		}

		public void CheckOverriddenEntries(IReturnConditionsRegistrator registrator)
		{
			_binderMediator.CheckOverriddenEntries(registrator);
		}

		public void CheckEstimatedEntries(IReturnConditionsRegistrator registrator)
		{
			_binderMediator.CheckEstimatedEntries(registrator);
		}

		public string GetFormName(string moduleName, int formId)
		{
			return _binderMediator.GetFormName(moduleName, formId);
		}

		public string GetEntryName(string moduleName, int formId, int entryId)
		{
			return _binderMediator.GetEntryName(moduleName, formId, entryId);
		}

		public string GetEntryRefeence(string moduleName, int formId, int entryId)
		{
			return _binderMediator.GetEntryRefeence(moduleName, formId, entryId);
		}

		public string GetEntryRefeence(string moduleName, string formName, string entryName)
		{
			return _binderMediator.GetEntryRefeence(moduleName, formName, entryName);
		}

		public bool IsFederalPaper
		{
            get
            {
                return _binderMediator.IsFederalPaper;
            }
		}

		public IReturnMediator FederalReturn
		{
			get
			{
				return _binderMediator.FederalReturn; 
			}
		}

		/// <summary>
		/// Case-insensitive linear search over the copied list; returns null when no return
		/// matches.
		/// </summary>
		public IReturnMediator this[string moduleName]
		{
			get
			{
				foreach (IReturnMediator returnMediator in _returnMediators)
				{
					if (String.Compare(returnMediator.ModuleName, moduleName, true) == 0)
					{
						return returnMediator;
					}
				}

				return null;
			}
		}

		public bool IsRegistrationValid
		{
			get
			{
				return _binderMediator.IsRegistrationValid;
			}
		}
		public bool IsAuthorizationValid
		{
			get
			{
				return _binderMediator.IsAuthorizationValid;
			}
		}
        public string EFIN
        {
            get
            {
                return _binderMediator.EFIN;
            }
        }
		public string PackageName
		{
			get
			{
                // ToUpper follows the current culture's casing rules.
                return _binderMediator.PackageName.ToUpper();
			}
		}
        public string TIN
        {
            get
            {
                return _binderMediator.TIN;
            }
        }
		public int ReturnCount
		{
			get
			{
				return _binderMediator.ReturnCount;
			}
		}

		#endregion

		public IEnumerator GetEnumerator()
		{
			return _returnMediators.GetEnumerator();
		}


		/// <summary>
		/// Only the initial size of the copied list; it grows as needed.
		/// </summary>
		private const int cInitialCapacity = 32;
		private IBinderMediator _binderMediator;
		private ArrayList _returnMediators = new ArrayList(cInitialCapacity);
	}
}
