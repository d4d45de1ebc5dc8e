/*
 * Holds the MEF-imported set of named post-processor visitors for MefValueNode trees;
 * SatisfyImports fills it from the session's extension container, and leaves it untouched when the
 * session has no extension cache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Sollavo.Etl.EtlExtension;
using Sollavo.Etl.EtlExtension.Metadata;
using Sollavo.Etl.Model;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Model
{
    public class PostProcessorExtensionCache : IEtlExtensionCacheBuilder
    {
        /// <summary>
        /// Each entry is created lazily, and its metadata can be read without instantiating the
        /// visitor.
        /// </summary>
        [ImportMany]
        public IEnumerable<Lazy<IValueNodeVisitor<MefValueNode>, IPostProcessorNamedMetadata>>
          CustomVisitorFactories { get; set; }

        public void SatisfyImports(IEtlSession session)
        {
            if (session.ExtensionCache != null)
            {
                // SatisfyImportsOnce composes this object a single time and does not register it
                // for later recomposition.
                AttributedModelServices.SatisfyImportsOnce(session.ExtensionCache.Container, this);
            }
        }
    }
}
