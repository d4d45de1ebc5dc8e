/*
 * Base for descriptor classes that copy their fields from one source item, plus a helper that
 * collects each describable input's descriptor.
 */
namespace FenteDor.Forms.Core
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class Descriptor<T>
    {
        public abstract void PopulateFrom(T item);

        internal static IEnumerable<TOutput> ConvertToDescriptors<TInput, TOutput>(IEnumerable<TInput> inputList) where TInput : IDescribable<TOutput>
        {
            // The list is filled eagerly, so GetDescriptor runs once per input, and results keep
            // the input order.
            List<TOutput> descriptorList = new List<TOutput>();
            foreach (TInput input in inputList)
            {
                descriptorList.Add(input.GetDescriptor());
            }
            return descriptorList;
        }
    }
}
