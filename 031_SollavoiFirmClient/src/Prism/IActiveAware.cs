/*
 * Declares a settable active flag and an event for changes to it.
 */
using System;

namespace Prism
{
    interface IActiveAware
    {
        bool IsActive { get; set; }
        event EventHandler IsActiveChanged;
    }
}
