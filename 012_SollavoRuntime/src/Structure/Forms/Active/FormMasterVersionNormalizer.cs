namespace Sollavo.Runtime.Structure.Forms.Active
{
    /// <summary>
    /// A master version normalizer that does nothing:
    /// the formset data is returned unchanged.
    /// </summary>
    public class FormMasterVersionNormalizer : IFormMasterVersionNormalizer
    {
        #region IFormMasterVersionNormalizer Members

        /// <summary>
        /// Returns the same instance it receives, so callers must not assume they get a copy.
        /// </summary>
        public Data.IFormsetData NormalizeMasterVersions(Data.IFormsetData formsetData)
        {
            return formsetData;
        }

        #endregion
    }
}
