using System;
using System.Collections.Generic;
using System.Data;
using FenteDor.Forms.Core;
using FenteDor.Forms.Properties;

namespace FenteDor.Forms.Views
{
	/// <summary>
	/// ViewStoreHelper class
	/// </summary>
	internal class ViewStoreHelper
	{
		#region Private Members
		ViewStoreDataSet _data = new ViewStoreDataSet();
		DataView _viewsById;
		DataView _viewsByName;
		DataView _familiesByName;
		DataView _familiesByModule;
		#endregion
		#region Constructors

		/// <summary>
		/// Private constructor used by <see cref="O:Create"/>
		/// </summary>
		private ViewStoreHelper()
		{
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Create the indexed dataviews used to resolve lookups
		/// </summary>
		void CreateDataViews()
		{
			// families by name
			_familiesByName = _data.DefaultViewManager.CreateDataView(_data.ViewFamilies);
			_familiesByName.Sort = "Name";

			// families by require module name
			_familiesByModule = _data.DefaultViewManager.CreateDataView(_data.ViewFamilyModules);
			_familiesByModule.Sort = "ModuleName";

			// members by id
			_viewsById = _data.DefaultViewManager.CreateDataView(_data.ViewFamilyMembers);
			_viewsById.Sort = "Id";

			// members by family name
			_viewsByName = _data.DefaultViewManager.CreateDataView(_data.ViewFamilyMembers);
			// Sorting on family, name and culture lets a lookup find one member by all three keys.
			_viewsByName.Sort = "FamilyName, Name, Culture";
		}

		/// <summary>
		/// Loads the family data into the <see cref="ViewStoreDataSet"/>
		/// </summary>
		private void LoadFamilyData(ViewStoreDataSet newDataSet, IViewFamilyData item)
		{
			ViewFamily family = item.GetViewFamily();
			ViewStoreDataSet.ViewFamiliesRow familyRow = newDataSet.ViewFamilies.FindById(family.Id);
			// Data items with the same family Id are merged. Members from later items are added to
			// the first family object, and its culture stays.
			if (familyRow == null)
			{
				familyRow = newDataSet.ViewFamilies.AddViewFamiliesRow(family.Id, family.PackageName, family.Name, family, item, item.Culture); 
			}
			else
			{
				// merge, the culture will not change
				ViewFamily current = familyRow.ViewFamily;
				foreach (ViewDescriptor viewdescriptor in family.Members)
				{
					current.Members.Add(viewdescriptor);
				}
			}
			foreach (string moduleName in family.DependentModules)
			{
				// A module is recorded only once per family, so duplicate module names do not add
				// duplicate rows.
				if (newDataSet.ViewFamilyModules.FindByFamilyIdModuleName(family.Id, moduleName) == null)
				{
					newDataSet.ViewFamilyModules.AddViewFamilyModulesRow(familyRow, moduleName);
				}
			}
			ICollection<ViewDefinition> definitions = item.GetViewDefinitions();
			foreach (ViewDefinition definition in definitions)
			{
                newDataSet.ViewFamilyMembers.AddViewFamilyMembersRow(familyRow, definition.Id, definition.Culture, definition.PackageName, definition.FamilyName, definition.Name,
                    definition.PrimaryForm, definition.GetDescriptor(), definition);
			}
			return;
		} 

		/// <summary>
		/// Loads all data.  Uses the <see cref="ViewDataProvider"/> class
		/// to load all available <see cref="IViewFamilyData"/> instances
		/// </summary>
		void LoadData()
		{
			try
			{
				foreach (IViewFamilyData item in ViewDataProvider.GetViewFamilyDataItems())
				{
					LoadFamilyData(_data, item);
				}
				// Accepts all rows at once, after every family has loaded.
				_data.AcceptChanges();
			}
			catch (Exception e)
			{
				// Any failure in loading is wrapped in a ViewException with the original as the
				// inner exception.
				throw new ViewException(Resources.ViewStoreLoadError, e);
			}
		}

		/// <summary>
		/// Called by <see cref="O:Create"/> to setup the helper
		/// </summary>
		void Setup()
		{
			LoadData();
			// Views are created after loading, so their sort indexes are built over the full data.
			CreateDataViews();
		}
		#endregion
		#region Public Properties
		/// <summary>
		/// Gets the underlying data
		/// </summary>
		public ViewStoreDataSet Data
		{
			get { return _data; }
		}
		/// <summary>
		/// Gets the <see cref="DataView"/> of family members sorted by id
		/// </summary>
		public DataView ViewsById
		{
			get { return _viewsById; }
		}

		/// <summary>
		/// Gets the <see cref="DataView"/> of family members sorted by name
		/// </summary>
		public DataView ViewsByName
		{
			get { return _viewsByName; }
		}

		/// <summary>
		/// Gets the <see cref="DataView"/> of families sorted by name
		/// </summary>
		public DataView FamiliesByName
		{
			get { return _familiesByName; }
		}

		/// <summary>
		/// Gets the <see cref="DataView"/> of members sorted by the required module name
		/// </summary>
		public DataView FamiliesByModule
		{
			get { return _familiesByModule; }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Creates the <see cref="ViewStoreHelper"/>
		/// </summary>
		/// <returns>Returns an instance of a <see cref="ViewStoreHelper"/></returns>
		public static ViewStoreHelper Create()
		{
			ViewStoreHelper helper = new ViewStoreHelper();
			helper.Setup();
			return helper;
		}
		#endregion
	}
}
