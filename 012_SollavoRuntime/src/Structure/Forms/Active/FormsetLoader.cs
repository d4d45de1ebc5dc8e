using System.Collections.Generic;
using Sollavo.Runtime.Structure.Forms.Client;
using Sollavo.Runtime.Structure.Forms.Data;
using Sollavo.Runtime.Structure.Forms.StoredFormset;
namespace Sollavo.Runtime.Structure.Forms.Active
{
    /// <summary>
    /// A strategy to load a <see cref="IActiveFormset"/> instance from a given <see cref="IStoredFormset"/>.
    /// </summary>
    public class FormsetLoader : IFormsetLoader
    {
        private readonly IActiveFormsetFactory _factory;
        private readonly IFormMasterVersionNormalizer _masterVersionNormalizer;

        public FormsetLoader(IActiveFormsetFactory factory)
            : this(factory, new FormMasterVersionNormalizer())
        {
        }

        public FormsetLoader(IActiveFormsetFactory factory, IFormMasterVersionNormalizer masterVersionNormalizer)
        {
            _factory = factory;
            _masterVersionNormalizer = masterVersionNormalizer;
        }

        /// <summary>
        /// Loads a <see cref="IActiveFormset"/> instance from given data.
        /// </summary>
        /// <param name="storedFormset">The stored formset.</param>
        /// <returns>A <see cref="IActiveFormset"/> instance.</returns>
        public IActiveFormset Load(IStoredFormset storedFormset)
        {
            // Returns null when the stored formset holds no data, which is reported as a missing
            // key.
            var data = storedFormset.LoadSecure();
            if (data == null)
                throw new KeyNotFoundException("StoredFormset does not formsetdata");

            // Master versions are normalized before the active formset sees the data; the factory
            // then receives the id parsed from the normalized data.
            data = _masterVersionNormalizer.NormalizeMasterVersions(data);
            IActiveFormset act = _factory.Create(FormsetId.Parse(data.Id));
            act.InitializeFormsetData(data);
            return act;
        }
    }
}
