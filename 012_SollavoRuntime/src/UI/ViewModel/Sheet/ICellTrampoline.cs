/*
 * Internal holder for a settable delegate that resolves a uniform id to a cell.
 */
using System;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;

namespace Sollavo.Runtime.UI.ViewModel.Sheet
{
    internal interface ICellTrampoline
    {
        Func<IUniformId, ICellBase> Trampoline { get; set; }
    }
}
