/*
 * Validates an XML string against a schema set and records each validation problem as an EtlError
 * tagged with a value id. When mapping is requested, reading the vid attribute on an element sets
 * the current id. Errors raised while the reader sits on an attribute are held until the next vid
 * is read, so they take that id rather than the earlier one. Errors is never cleared, so calling
 * Validate twice appends to the same list.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

using Sollavo.Core.Diagnostics;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    public class MefEfileSchemaValiator
    {
        public MefEfileSchemaValiator(
            XmlSchemaSet schema
            , string xml
            )
        {
            _schema = schema;
            _xml = xml;
            Errors = new List<IEtlError>();
            PendingValidationEventArgs = new List<ValidationEventArgs>();
        }

        public void Validate(bool doValueToNodeMapping = false)
        {
            var settings = new XmlReaderSettings();
            settings.Schemas.Add(_schema);
            settings.ValidationType = ValidationType.Schema;
            settings.ValidationEventHandler += ValidationEventHandler;
            try
            {
                // Reset on each run, so errors raised before any vid attribute is read are tagged
                // with 0.
                _vid = 0;
                using (XmlReader reader = XmlReader.Create(new StringReader(_xml), settings))
                {
                    while (reader.Read())
                    {
                        if (doValueToNodeMapping && reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.MoveToAttribute("vid", "http://www.efile-vendor.example/efile/mef"))
                            {
                                // A vid value that is not a valid Int32 throws out of Validate.
                                _vid = System.Convert.ToInt32(reader.Value);
                                foreach (ValidationEventArgs e in this.PendingValidationEventArgs)
                                {
                                    this.AddError(e.Message, e.Severity);
                                }
                                this.PendingValidationEventArgs.Clear();
                            }
                            // Returns the reader to the element so the next Read advances past it
                            // normally.
                            reader.MoveToElement();
                        }
                    }
                    // Attribute errors still held when reading ends take the last vid seen.
                    foreach (ValidationEventArgs e in this.PendingValidationEventArgs)
                    {
                        this.AddError(e.Message, e.Severity);
                    }
                    this.PendingValidationEventArgs.Clear();
                }
            }
            finally
            {
                // Detached even when reading throws, so the handler is not left attached to the
                // settings.
                settings.ValidationEventHandler -= ValidationEventHandler;
            }
        }

        public IList<IEtlError> Errors { get; private set; }

        private IList<ValidationEventArgs> PendingValidationEventArgs { get; set; }

        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Messages beginning with the vendor namespace attribute prefix are dropped entirely,
            // neither recorded nor held.
            if (e.Message.StartsWith(SollavoAttributeError))
                return;

            XmlReader reader = sender as XmlReader;
            if (reader != null && reader.NodeType == XmlNodeType.Attribute)
            {
                this.PendingValidationEventArgs.Add(e);
                return;
            }

            this.AddError(e.Message, e.Severity);
        }

        private void AddError(string message, XmlSeverityType severity)
        {
            // Each error takes whatever _vid holds at the moment it is added, so the order of
            // calls decides its tag.
            this.Errors.Add(
                new EtlError(
                message
                , severity.ToString()
                , new ValueIdErrorReference(_vid)
                , null
                ));
        }

        private const string SollavoAttributeError = "The 'http://www.efile-vendor.example/efile/mef:";
                
        private readonly XmlSchemaSet _schema;
        private readonly string _xml;

        private int _vid;

        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
    }
}
