/*
 * COM contract for a long counter that callers can set directly through Current or advance with
 * IncrementSequence.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Taxes.ElectronicFiling
{
    [ComVisible(true)]
	[Guid("F13C7665-EFD5-30b4-823F-47A274D0BAF0")]
    public interface ISequenceProvider
    {
        long Current { get; set; }
        void IncrementSequence(long aIncrement);
    }
}
