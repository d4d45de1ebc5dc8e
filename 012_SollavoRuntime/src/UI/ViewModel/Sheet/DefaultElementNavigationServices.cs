/*
 * Keeps at most one navigator per navigator type; by default, Initialize registers only a tab
 * navigator over the items that support tab navigation.
 */
using System.Collections.Generic;
using System.Linq;
using Sollavo.Runtime.UI.ViewModel.Sheet.Elements;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
	public class DefaultElementNavigationServices : INavigationServices
	{
		protected void Add(NavigatorType navType, IElementNavigator navigator)
		{
			// Indexer assignment replaces a navigator already registered for the type instead of
			// throwing on a duplicate.
			_navigators[navType] = navigator;
		}

		public virtual void Initialize(IEnumerable<SheetViewModelElement> items)
		{
			Add(NavigatorType.Tab, new TabBasedElementNavigator(items.OfType<ISupportsTabNavigation>()));
		}

		public IElementNavigator GetNavigator(NavigatorType type)
		{
			IElementNavigator navigator;

			if (_navigators.TryGetValue(type, out navigator))
				return navigator;

			return null;
		}

		private readonly IDictionary<NavigatorType, IElementNavigator> _navigators
			= new Dictionary<NavigatorType, IElementNavigator>();
	}
}
