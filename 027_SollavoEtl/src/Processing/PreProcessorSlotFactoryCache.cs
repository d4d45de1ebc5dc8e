/*
 * Collects, through MEF, every slot factory exported with preprocessor naming metadata from the
 * session's extension container. The factories are lazy, so each is created only when its Value is
 * read. When the session has no extension cache, the imports are left unset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Sollavo.Etl.EtlExtension;
using Sollavo.Etl.EtlExtension.Metadata;
using Sollavo.Etl.Processing;
using Sollavo.Etl.Model;
using Sollavo.Core.Diagnostics;

namespace Sollavo.Etl.Processing
{
	public class PreProcessorSlotFactoryCache : IEtlExtensionCacheBuilder
	{
		[ImportMany]
		public IEnumerable<Lazy<ISlotFactory, IPreProcessorNamedMetadata>> CustomSlotFactories { get; set; }

		public void SatisfyImports(IEtlSession session)
		{
			if (session.ExtensionCache != null)
			{
				var container = session.ExtensionCache.Container;
				container.SatisfyImportsOnce(this);
			}
		}
	}
}
