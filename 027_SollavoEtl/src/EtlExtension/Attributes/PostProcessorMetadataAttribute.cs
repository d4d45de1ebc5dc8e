/*
 * Marks a class as a MEF export of IVisitorFactory and, as a metadata attribute, adds its
 * VisitorFactoryName property to that export's metadata so importers can tell the factories apart
 * by name.
 */
using Sollavo.Etl.Taxes.Efiling.MeF.Model;
using System;
using System.ComponentModel.Composition;

namespace Sollavo.Etl.EtlExtension.Attributes
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class PostProcessorMetadataAttribute : ExportAttribute
    {
        public PostProcessorMetadataAttribute(string visitorFactoryName)
            : base(typeof(IVisitorFactory))
        {
            VisitorFactoryName = visitorFactoryName;
        }

        public string VisitorFactoryName { get; private set; }
    }
}
