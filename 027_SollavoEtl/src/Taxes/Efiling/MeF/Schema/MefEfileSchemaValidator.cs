/*
 * Validates an XML string against a schema set and records each reported problem as an IEtlError
 * that carries the value id (vid) in effect at that moment. Validate streams the text through a
 * validating XmlReader. The handler drops messages about vendor-namespace attributes and defers
 * errors raised on attributes; other messages get pattern and documentation text appended. With
 * mapping on, reading an element's vid attribute updates the current id and flushes the deferred
 * errors under it. Anything still deferred at the end is flushed with the last id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Sollavo.Core.Diagnostics;
using Sollavo.Etl.Taxes.Restrictions;
using Sollavo.Etl.Xml.Oop;
using Sollavo.Etl.Xml.Schema;
using XmlReader = System.Xml.XmlReader;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    public class MefEfileSchemaValidator
    {
        private static readonly ILog Log = LogFactory.GetCurrentClassLogger();
        /// <summary>
        /// Start of validator messages that name an attribute in the vendor namespace. These are
        /// ignored, so markup such as vid does not itself produce errors.
        /// </summary>
        private const string SollavoAttributeError = "The 'http://www.taxvendor.example/efile/mef:";
        private readonly XmlSchemaSet _schema;
        private readonly string _xml;
        /// <summary>
        /// The current value id; errors raised before any vid has been read carry 0.
        /// </summary>
        private int _vid;

        public MefEfileSchemaValidator(XmlSchemaSet schema, string xml)
        {
            _schema = schema;
            _xml = xml;
            Errors = new List<IEtlError>();
            PendingValidationEventArgs = new List<ValidationEventArgs>();
        }

        /// <summary>
        /// Validate method used to validate MeF xml.
        /// </summary>
        /// <param name="doValueToNodeMapping"></param>
        public void Validate(bool doValueToNodeMapping = false)
        {
            var validationSettings = new XmlReaderSettings();
            validationSettings.Schemas.Add(_schema);
            validationSettings.ValidationType = ValidationType.Schema;
            validationSettings.ValidationEventHandler += ValidationEventHandler;
            
            try
            {
                // Reset on each call so that a second run does not start with the last id from the
                // previous one.
                _vid = 0;
                var validateXmlReader = XmlReader.Create(new StringReader(_xml), validationSettings);
                while (validateXmlReader.Read())
                {
                    if (doValueToNodeMapping && validateXmlReader.NodeType == XmlNodeType.Element)
                    {
                        // MoveToAttribute moves the reader onto the attribute; MoveToElement
                        // afterwards puts it back so that Read continues from the element.
                        if (validateXmlReader.MoveToAttribute("vid", "http://www.taxvendor.example/efile/mef"))
                        {
                            // A vid that is not numeric makes Convert.ToInt32 throw. The finally
                            // block still detaches the handler.
                            _vid = Convert.ToInt32(validateXmlReader.Value);
                            // Deferred attribute errors go to the next vid read. For example, two
                            // pending errors followed by vid="7" are both recorded with id 7.
                            foreach (var pendingValidationEventArg in PendingValidationEventArgs)
                            {
                                AddError(pendingValidationEventArg.Message, pendingValidationEventArg.Severity);
                            }
                            PendingValidationEventArgs.Clear();
                        }
                        validateXmlReader.MoveToElement();
                    }
                }
                // Leftovers are flushed with the last id. With mapping off, _vid stays 0, so every
                // deferred attribute error ends up here with id 0.
                foreach (var pendingArg in PendingValidationEventArgs)
                {
                    AddError(pendingArg.Message, pendingArg.Severity);
                }
                PendingValidationEventArgs.Clear();
            }
            finally
            {
                validationSettings.ValidationEventHandler -= ValidationEventHandler;
            }
        }

        public IList<IEtlError> Errors { get; private set; }
        private IList<ValidationEventArgs> PendingValidationEventArgs { get; set; }

        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (e.Message.StartsWith(SollavoAttributeError))/* This validation error is reported when SOLLAVO specific attribute is used in returnData */
            {
                 return;
            }
            var xmlReader = sender as XmlReader;
            // Attribute errors are held back rather than recorded at once, so that they can take
            // the element's vid, which has not been read yet.
            if (xmlReader != null && xmlReader.NodeType == XmlNodeType.Attribute)
            {
                PendingValidationEventArgs.Add(e);
                return;
            }

            var messageBuilder = new StringBuilder(e.Message);
            var pattern = SchemaDescriptorHelper.GetPattern(xmlReader);
            if (pattern!=null && pattern.Any())
            {
                foreach (var p in pattern)
                {
                    // Each non-null pattern goes on its own line, after "\n\r - Must fit the
                    // pattern: "; null entries add nothing.
                    messageBuilder.Append(p == null ? "" : "\n\r - Must fit the pattern: " + p);
                }
            }

            var documentation = SchemaDescriptorHelper.GetDocumentation(xmlReader);
            if (documentation!=null && documentation.Any())
            {
                foreach (var d in documentation)
                {
                    messageBuilder.Append(d == null ? "" : "\n\r - " + d);
                }
            }

            AddError(messageBuilder.ToString(), e.Severity);
        }

        private void AddError(string message, XmlSeverityType severity)
        {
            // The severity is stored by its enum name, for example "Error" or "Warning".
            Errors.Add(new EtlError(message, severity.ToString(), new ValueIdErrorReference(_vid), null));
        }
    }
}
