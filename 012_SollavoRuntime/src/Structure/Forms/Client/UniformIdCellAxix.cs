namespace Sollavo.Runtime.Structure.Forms.Client
{
    /// <summary>
    /// What the last part of a uniform ID describes
    /// </summary>
    public enum UniformIdCellAxix : ushort
    {
        /// <summary>
        /// A numeric matrix position, e.g. $2$2 -> Cell B
        /// </summary>
        Matrix = 1,

        /// <summary>
        /// The name of the cell
        /// </summary>
        Named,
    }
}
