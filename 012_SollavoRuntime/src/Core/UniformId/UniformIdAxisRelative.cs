namespace Sollavo.Core.UniformId
{
    /// <summary>
    /// An axis that names a position relative to the id it is resolved from (the current form,
    /// sheet, ...); it carries no value.
    /// </summary>
    public abstract class UniformIdAxisRelative : UniformIdAxisNull
    {
        protected UniformIdAxisRelative(int id, string axisName)
            : base(id, axisName)
        {
        }

        public override bool IsRelative
        {
            get { return true; }
        }
    }
}
