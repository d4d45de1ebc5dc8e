/*
 * Exception for schema processing failures, with the usual constructor set. The protected
 * constructor lets runtime serialization rebuild it, as the Serializable attribute allows.
 */
using System;
using System.Xml;
using System.Xml.Schema;

namespace Sollavo.Etl.Xml.Schema
{
    [Serializable]
    public class XmlSchemaProcessorException : Exception
    {
        public XmlSchemaProcessorException() { }
        public XmlSchemaProcessorException(string message) : base(message) { }
        public XmlSchemaProcessorException(string message, Exception innerException) : base(message, innerException) { }
        protected XmlSchemaProcessorException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
