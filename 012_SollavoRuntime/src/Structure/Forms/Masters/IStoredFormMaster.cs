/*
 * Stored form master, identified by id, that loads and saves its static calculation form and its
 * form presentation separately. Each save takes an optional callback that is given the saved data
 * and the descriptor.
 */
namespace Sollavo.Runtime.Structure.Forms.Masters
{
    using System;

    using Core;

    using Presentation;
    using Static;

    public interface IStoredFormMaster : IIdentifiable<FormMasterId>
    {
        IFormMasterDescriptor Descriptor { get; }

        void UpdateDescriptor(IFormMasterDescriptor descriptor);

        IStaticCalcForm LoadStaticCalcs();

        void SaveStaticCalcs(IStaticCalcForm data, Action<IStaticCalcForm, IFormMasterDescriptor> updateFormMasterDescriptor = null);

        IFormPresentation LoadFormPresentation();

        void SaveFormPresentation(IFormPresentation data, Action<IFormPresentation, IFormMasterDescriptor> updateFormMasterDescriptor = null);
    }
}
