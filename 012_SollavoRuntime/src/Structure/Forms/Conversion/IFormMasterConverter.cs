namespace Sollavo.Runtime.Structure.Forms.Conversion
{
    using System;
    
    using Masters;
    using Static;
    using Presentation;

    /// <summary>
    /// Conversion mechanism; converts the provided master to the current format.
    /// </summary>
    public interface IFormMasterConverter
    {
        /// <summary>
        /// Converts the master in place, building presentation and calculation parts through the
        /// given factories.
        /// </summary>
        void Convert(IStoredFormMaster master, IFormPresentationFactory formPresentationFactory, IStaticCalcFormFactory staticCalcFormFactory);
    }
}
