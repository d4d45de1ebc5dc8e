/*
 * Serializable print request bundling a Guid, a label, PrintStartInfo settings and raw binder
 * bytes, all settable and initially unset.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace FenteDor.Taxes.Printing
{
    [Serializable()]
    public class PrintRequest
    {
        public Guid Id { get; set; }
        public string Label { get; set; }
        public PrintStartInfo StartInfo { get; set; }
        public byte[] BinderData { get; set; }

        public PrintRequest()
        {
        }
    }
}
