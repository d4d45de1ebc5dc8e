/*
 * Creates formsets from nothing or from an id plus optional data, streams each creation, and maps
 * form names to master ids.
 */
namespace Sollavo.Runtime.Structure.Forms.Client
{
    using System;

    using Data;
    using Masters;

    public interface IFormsetFactory: IFormsetPreCalculateInterceptor
    {
        IFormset Create();

        IFormset Create(FormsetId id, IFormsetData data = null);
        IObservable<IFormset> Created { get; }

        FormMasterId GetFormMasterIdByName(string formName);
    }
}
