/*
 * Describes an e-file submission to COM clients through read-only properties: jurisdiction,
 * service center, return type and period, identifiers, origin network details, electronic
 * postmark, a link flag and item data through IInAdaptor.
 */
using System;
using System.Runtime.InteropServices;
using Sollavo.Taxes.Transmission.TransmissionPackage.Adaptors;

namespace Sollavo.Taxes.Transmission.TransmissionPackage.ParamInterfaces
{
    [ComVisible(true)]
    [Guid("0A0C31F2-CBD9-4dd8-B09B-ED121D2BD802")]
    public interface IEfileParams
    {
        string Jurisdiction { get; }
        string IrsServiceCenterId { get; }
        string AldenoReturnTypeId { get; }
        int PeriodId { get; }
        IInAdaptor ItemData { get; }
        string SubmissionId { get; }
        /// <summary>
        /// IPAddress and MACAddress are plain strings, so this contract checks no address format.
        /// </summary>
        string IPAddress {	get;}
        DateTime IPTime { get; }
        string MACAddress {	get;}
        string PTIN {	get;}
        DateTime ElectronicPostmark { get; }
        bool IsLinked { get; }
    }
}
