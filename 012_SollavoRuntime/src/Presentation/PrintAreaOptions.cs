using System;

namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Print flags of a print area. The text stream stores them by name, so a member keeps its
    /// name once written.
    /// </summary>
    [Flags]
    public enum PrintAreaOptions
    {
        None = 0
    }
}
