/*
 * Turns a data element set into MeF return XML and stores the result as UTF-16 bytes in a
 * MefTargetSerializationStorage. The schema set is looked up by `_schemaName` in the engine's
 * "Default" repository, and a MefModelBuilder built from it is filled with the elements. The model
 * is serialized twice, in a fixed order. The first pass (flag true) is stored as
 * DecoratedEfileData, then schema-validated with value-id mapping, and its errors are mapped back
 * through a visitor into session errors. The second pass (flag false) is stored as EfileData, and
 * its ReturnTs value is reported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Sollavo.Core;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.IO;
using Sollavo.Etl.Storage;
using Sollavo.Etl.Taxes.Efiling.MeF.Model;
using Sollavo.Etl.Taxes.Efiling.MeF.Model.Visitors;
using Sollavo.Etl.Taxes.Efiling.MeF.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF
{
    public class MefTargetContentWriter: ITargetContentWriter
    {
        /// <summary>
        /// Key passed to the schema repository; it also appears in the error message and exception
        /// when the lookup yields null.
        /// </summary>
        private readonly string _schemaName;
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();

        public MefTargetContentWriter(string schemaName)
        {
            _schemaName = schemaName;
        }

        private System.Xml.Schema.XmlSchemaSet GetSchemaSet(IEtlSession session)
        {
            // Asks the engine for the repository registered under the name "Default"; a null
            // schema set from it is handled by Write, which throws.
            var schemaKeyRepository = session.Engine.GetService<IItemRepository<string, System.Xml.Schema.XmlSchemaSet>>("Default");
            return schemaKeyRepository.GetItem(_schemaName);
        }

        public void Write(IEtlSession session, IEtlTarget target, object storage, IDataElementSet data)
        {
            // Any storage that is not a MefTargetSerializationStorage is logged and ignored, with
            // no exception and no session error.
            var serializationStorage = storage as MefTargetSerializationStorage;
            if (serializationStorage == null)
            {
                Log.Error(@"An invalid storage was passed to the writer.");
                return;
            }

            using (Measure.TimeAndReport(Log, "WriteContent"))
            {
                // An empty set is only logged: nothing is stored and no session error is added.
                if (!data.Elements.Any())
                {
                    Log.Error("An empty DataElementSet was passed to the writer.");
                    return;
                }
                var schemaSet = Measure.TimeAndReport(Log, "GetSchemaSet", () => GetSchemaSet(session));
                if (schemaSet == null)
                {
                    Log.Error("GetSchemaSet failed to retrieve schema {0}. Most likely a configuration error.",_schemaName);
                    session.Errors.Add(new EtlError("Unable to resolve Schema.", "ERROR"));
                    // A missing schema set is the only case here that throws, and the session
                    // error is recorded before the throw.
                    throw new InvalidOperationException("Unable to retrieve "+ _schemaName+" schema or schema manifest");
                }
                var mefTaxModelBuilder = MefModelBuilder.CreateFromSchemaSet(schemaSet);
                mefTaxModelBuilder.AddRange(data.Elements);
                session.Add(ReportItem.Create("SchemaVersion", mefTaxModelBuilder.SchemaInfo.SchemaVersion));

                var settings = new XmlWriterSettings { Indent = true };

                // Only this first serialization (flag true) is validated, with Validate(true), so
                // that each schema error can be tied to a value id.
                var returnXmlIdCodes = Measure.TimeAndReport(Log, "CreateXml.WithIdCodes", () => mefTaxModelBuilder.ToXml(session, target, settings, true));
                // Encoding.Unicode is UTF-16 little-endian, so each char becomes two bytes;
                // GetBytes writes no byte order mark.
                serializationStorage.DecoratedEfileData = Encoding.Unicode.GetBytes(returnXmlIdCodes);

                //Validate and evaluate errors using "_Id" Codes
                var validator = new MefEfileSchemaValidator(schemaSet, returnXmlIdCodes);
                Measure.TimeAndReport(Log, "ValidateXml", () => validator.Validate(true));
                var errors = validator.Errors.ToList();
                if (errors.Any())
                {
                    var finalErrors = new List<IEtlError>();
                    // The visitor receives the raw validator errors and fills finalErrors. Only
                    // finalErrors reach the session; validator.Errors is not added directly.
                    var slotErrors = new SlotErrorCollectingVisitor(errors, finalErrors);
                    mefTaxModelBuilder.Visit(slotErrors);
                    session.Errors.AddRange(finalErrors);
                }
                //End Validation 

                var returnXml = Measure.TimeAndReport(Log, "CreateXml.ForJurisdiction", () => mefTaxModelBuilder.ToXml(session, target, settings, false));
                session.Add(ReportItem.Create("ReturnTimeStamp", GetReturnTimeStamp(returnXml)));// Add RetrunTimeStamp Report Item;
                serializationStorage.EfileData = Encoding.Unicode.GetBytes(returnXml);
            }
        }
      
        /// <summary>
        /// Loads the whole string into an XmlDocument and binds the prefix "efile" to the IRS efile
        /// namespace for the XPath. It returns the text of the first Return/ReturnHeader/ReturnTs,
        /// or an empty string when there is none; LoadXml throws on malformed XML.
        /// </summary>
        private string GetReturnTimeStamp(string xml)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("efile", @"http://www.irs.gov/efile");
            doc.LoadXml(xml);
            var returnTimeStampNode = doc.DocumentElement.SelectSingleNode(@"//efile:Return/efile:ReturnHeader/efile:ReturnTs", ns);
            return returnTimeStampNode != null ? returnTimeStampNode.InnerText : string.Empty;

        }

    }
}
