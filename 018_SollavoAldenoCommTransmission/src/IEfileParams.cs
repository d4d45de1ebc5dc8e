/*
 * A COM-visible, read-only contract for an e-file item. It holds string identifiers, including
 * SubmissionId, an integer PeriodId, and an IInAdaptor that supplies the item data.
 */
using System;
using System.Runtime.InteropServices;

namespace Sollavo.Aldeno.Comm.Transmission
{
	[Guid("0A0C31F2-CBD9-4dd8-B09B-ED121D2BD802"), ComVisible(true)]
	public interface IEfileParams
	{
        string Jurisdiction { get;}
        
        string IrsServiceCenterId { get;}
        
        string AldenoReturnTypeId { get;}

        int PeriodId { get;}

        IInAdaptor ItemData{ get;}

        string SubmissionId { get;}
	}
}
