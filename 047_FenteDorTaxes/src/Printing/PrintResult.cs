/*
 * Data holder pairing a print request's Guid with a byte payload and an IsException flag, marked
 * serializable and given a public parameterless constructor.
 */
using System;
using System.Xml.Serialization;

namespace FenteDor.Taxes.Printing
{
    [Serializable()]
    public class PrintResult
    {
        #region Constructors

        public PrintResult()
        {
        }
        #endregion

        #region Properties

        public Guid RequestId { get; set; }
        
        public bool IsException { get; set; }
        
        public byte[] Data { get; set; }

        #endregion
    }
}
