/*
 * Resolves a form master id to its static calc form through a form master repository. It returns
 * null when no master matches, and otherwise loads the matched master's static calcs.
 */
using System;
using Sollavo.Runtime.Structure.Forms.Masters;

namespace Sollavo.Runtime.Structure.Forms.Static
{
	public class DefaultMasterRepositoryStaticCalcFormResolver : IStaticCalcFormResolver
	{
		private readonly IFormMasterRepository _repository;

		public DefaultMasterRepositoryStaticCalcFormResolver(IFormMasterRepository repository)
		{
			_repository = repository;
		}

		public IStaticCalcForm Resolve(FormMasterId id)
		{
			IStoredFormMaster storedMaster = null;
			// A direct lookup needs period, version and a year above 1. Otherwise the masters are
			// scanned in order, and the first one whose name matches ignoring case and whose given
			// parts are equal wins. Example: year 0, version 3 and no period match the first
			// master of that name with version 3, in any year.
			if (!id.Period.HasValue || !id.Version.HasValue || id.Year <= 1)
			{
				foreach (var master in _repository.Masters.Items)
				{
					if (!master.Id.Name.EqualsIgnoreCase(id.Name)) continue;
					if (id.Year > 1 && master.Id.Year != id.Year) continue;
					if (id.Version.HasValue && master.Id.Version != id.Version) continue;
					if (id.Period.HasValue && master.Id.Period != id.Period) continue;

					storedMaster = master;
					break;
				}
			}
			else
			{
				storedMaster = _repository.Masters.GetItem(id);
			}

			return storedMaster == null
				? null
				: storedMaster.LoadStaticCalcs();
		}
	}
}
