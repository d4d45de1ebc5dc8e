namespace Sollavo.Runtime.Structure.Forms.Data
{
    using Core.UniformId;

    /// <summary>
    /// A node with a modified state, loosely based on the same concept in databases.
    /// </summary>
    public interface IHasModifiedFlag
    {
        /// <summary>
        /// Whether the data contained in this node has been modified outside the application.
        /// Note that this flag does not really apply to <see cref="INamedCellData"/>, where
        /// edits and mods are tracked, but is defined in the shared interface.
        /// </summary>
        bool Modified { get; }

        /// <summary>
        /// Force the data node to indicated modified state, propagating upward
        /// in the tree to reset the state of the <see cref="IFormsetData"/>,
        /// and anything below it in the prime <see cref="UniformIdHandling.MatchChild(IUniformId, char)"/>
        /// used to identify the tree node we are talking about; for example, a <see cref="ISheetData"/> would
        /// set a the <see cref="IFormData"/> and then the <see cref="IFormsetData#SetModified"/> modified flag to true.
        /// </summary>
        void SetModified();

        /// <summary>
        /// Throw out any changes not committed yet.
        /// </summary>
        void ClearModified();
    }
}
