namespace FenteDor.Diagnostics.Core
{
    ///
    /// Represents defines an object that can preform a diagnostic step.
    /// 
    public interface IDiagnosticsStep
    {
        ///
        /// Preforms a diagnostic step.
        /// 
        void Perform();
    }
}
