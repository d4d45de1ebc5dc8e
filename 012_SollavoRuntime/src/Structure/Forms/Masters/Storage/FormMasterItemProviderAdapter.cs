/*
 * Presents stored containers as stored form masters. Keys are converted in both directions between
 * container keys and form master ids by the storage extensions, and each container item is wrapped
 * in a container-based form master adaptor. The function library, presentation factory, calc
 * factory and array creator are not used by this class itself; they are kept only so that they can
 * be handed to every wrapped master.
 */
using System;
using Sollavo.Core.Collections;
using Sollavo.Core.Storage;
using Sollavo.Runtime.Functions;
using Sollavo.Runtime.Calculation.Values.Services;
using Sollavo.Runtime.Presentation;
using Sollavo.Runtime.Structure.Forms.Static;

namespace Sollavo.Runtime.Structure.Forms.Masters.Storage
{
    /// <summary>
    /// Read-Only <see cref="IItemProvider{FormMasterId,IStoredFormMaster}"/> that provides a view of <see cref="IStoredFormMaster"/>
    /// items within an underlying contianer provider
    /// </summary>
    public class FormMasterItemProviderAdapter 
        : ItemProviderAdapter<ContainerKey, FormMasterId, IContainer, IStoredFormMaster>
    {
        /// <summary>
        /// These four services are captured at construction and passed unchanged to every adaptor
        /// built in WrapItem.
        /// </summary>
        private readonly IRuntimeFunctionLibrary _functionLibrary;
        private readonly Func<IFormPresentation> _formPresentationFactory;
        private readonly Func<FormMasterId, IStaticCalcForm> _calcFactory;
        private readonly IArrayCreator _arrayCreator;

        public FormMasterItemProviderAdapter(IItemProvider<ContainerKey, IContainer> inner, IRuntimeFunctionLibrary functionLibrary, Func<IFormPresentation> formPresentationFactory, Func<FormMasterId, IStaticCalcForm> calcFactory, IArrayCreator arrayCreator)
            : base(inner)
        {
            this._functionLibrary = functionLibrary;
            this._arrayCreator = arrayCreator;
            _formPresentationFactory = formPresentationFactory;
            _calcFactory = calcFactory;
        }

        /// <summary>
        /// A new adaptor is built on each call, so reading the same container twice gives two
        /// distinct objects.
        /// </summary>
        protected override IStoredFormMaster WrapItem(IContainer innerItem)
        {
            return new ContainerBasedFormMasterAdaptor(innerItem, _functionLibrary, _formPresentationFactory, _calcFactory, _arrayCreator);
        }

        protected override FormMasterId WrapKey(ContainerKey innerKey)
        {
            // Parses the container's dotted item id, e.g. Tax.1.0.3, into a form master id.
            return innerKey.ToFormMasterId();
        }

        /// <summary>
        /// The "Master" type is the stored masters' type, as in ContainerItemDescriptorAdapter.
        /// </summary>
        protected override ContainerKey UnWrapKey(FormMasterId outerKey)
        {
            // Lookups by id go to the Master-type container whose item id is the dotted storage
            // text of that id.
            return outerKey.ToContainerKey("Master");
        }
    }
}
