using System.Runtime.InteropServices;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    /// Represents an object of tax form.
    [ComVisible(true), Guid("3207d33f-edbb-47cb-a940-88b113cfd9d7")]
    public interface IFormId
    {
        ///
        /// Gets the name of the form.
        /// 
        /// 
        /// <example>For Corporation tax return the form name for Schedule B is "Schedule B (All)"</example>
        /// 
        string Name { get; }

        ///
        /// Gets the copy(repetition number) of the form.
        /// 
        /// <example>
        ///For Corporation tax return Schedule B has no copies, hence the copy
        ///value is always 0.
        ///</example>
        ///
        int Copy { get; }
    }
}
