/*
 * Diagnostic link that carries only a module id. CreateModuleLink throws ArgumentNullException for
 * an empty id as well as for a null one.
 */
using System;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
	public class ModuleLink : IModuleLink, IDiagnosticLink
	{
		private string  _moduleId = string.Empty;

		public ModuleLink()
		{
		}

		public static ModuleLink CreateModuleLink( string moduleId )
		{
			if( moduleId == null || moduleId.Length == 0 )
				throw new ArgumentNullException( "moduleId" );

			ModuleLink link = new ModuleLink();
			link._moduleId = moduleId;

			return link;
		}

		#region IDiagnosticLink Members

		public string ModuleName
		{
			get { return _moduleId; }
			// Unlike the factory method, the setter accepts any value, including null.
			set { _moduleId = value; }
		}

		#endregion

	}
}
