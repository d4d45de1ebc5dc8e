using System;
using System.Runtime.InteropServices;

namespace Sollavo.Etl.LorviLin.Interop
{
    /// <summary>
    /// Options stay as name and value strings so COM clients can set them without sharing .NET
    /// types.
    /// </summary>
    [Guid("7B84C7E4-ECE9-496F-8E56-84F3028034C2")]
    [ComVisible(true)]
    public interface IOptionsAdaptor
    {
        /// <summary>
        /// Sets or replaces an inner .NET Etl engine option.
        /// </summary>
        void SetOption(string name, string value);

        /// <summary>
        /// Call before GetOption when a name may be absent.
        /// </summary>
        bool OptionExists(string name);
        string GetOption(string name);
    }

    /// <summary>
    /// Not COM visible; gives .NET code typed access to the collected options.
    /// </summary>
    public interface IOptionsAdaptorReader : IOptionsAdaptor
    {
        Options Options { get; }
    }
}
