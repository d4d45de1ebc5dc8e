/*
 * Serializable print result: a request Guid, exception flag and raw data bytes.
 */
using System;

namespace FenteDor.Taxes.Printing
{
    [Serializable()]
    public class PrintResponse
    {
        public Guid RequestId { get; set; }
        public bool IsException { get; set; }
        public byte[] Data { get; set; }
    }
}
