using System.ServiceModel;

namespace Sollavo.Aldeno.Comm
{
    /// <summary>
    /// e-file Center Service
    /// </summary>
    [ServiceContract()]
    public interface IAldenoService
    {
        /// <summary>
        /// Requests to send e-files to e-file Center.
        /// </summary>
        /// <param name="clientInfo">The ClientInfo object containing the information necessary to check for 
        /// client approval to submit files to e-file Center ( ClientId, Efin, ProductId )</param>
        /// <returns>
        /// ClientInfoResponse.Check the OperationSuccessful and OperationErrorMessage properties 
        /// for more information about the success of the operation.
        /// </returns>
        [OperationContract()]
        ClientInfoResponse RequestClientApproval(ClientInfo clientInfo);

        /// <summary>
        /// Sends files to e-file Center.
        /// </summary>
        /// <param name="packageInfo">The information about the submitting client including Id and Efin, the byte array
        /// containing the images of every file being submitted in one submission and a hash of that data.</param>
        /// <remarks>
        /// Order of information in Data, which will be necessary to use when pulling individual files out of the 
        /// submission.Files of the same category(eTIN, ETS)are divided by a carriage return line feed
        /// ( "\x0D\x0A").
        /// 
        /// ETS Submission
        /// 1) Row 1 to submit (AUTH - Authorization File )
        /// 2) Row 2 to submit (ATS - Acknowledgement File/Indicator)
        /// 
        /// eTIN Submission
        /// 1) Row 1 to submit (.XML, the actual EFILE return in plain text)
        /// 2) Row 2 to submit (.ctl, file containing the size of the EFILE return)
        /// 3) Row 3 to submit (.ACK, acknowledgement file indicator)
        /// 4) Row 4 to submit (.DOC file sent by client which is to go with the EFILE in CDF)
        /// 
        /// Please submit each category of file (eTIN and ETS) as a separate submission as the transmitter handles
        /// the two differently.
        /// </remarks>
        /// <returns>
        /// SubmissionResponse.Check the OperationSuccessful and OperationErrorMessage properties 
        /// for more information about the success of the operation.
        /// </returns>
        [OperationContract()]
        SubmissionResponse SubmitPackage(PackageInfo packageInfo);

        /// <summary>
        /// Requests the acknowledgements for files that have been sent.
        /// </summary>
        /// <param name="ackRequest"></param>
        /// <remarks>
        /// AckRequest contain:
        /// ClientId
        /// Efin
        /// ProductId
        /// Type ( list of  acks, files, or acks and files ), 
        /// HighWaterMark ( mostly for debugging - but the date time to indicate where in the list of acks to search from ).
        /// </remarks>
        /// <returns>
        /// AckResponse.Check the OperationSuccessful and OperationErrorMessage properties 
        /// for more information about the success of the operation.
        /// </returns>
        [OperationContract()]
        AckResponse RequestAcks(AckRequest ackRequest);

        /// <summary>
        /// Recieve files from e-file Center.
        /// </summary>
        /// <remarks>
        /// IF any files have been returned, the ackResponse will contain a byte array of the responseFiles and
        /// the number of files in the byte array Please note that the file name is returned as well.
        /// The filename returned contains the path within the e-fileCenter directory (e.g.
        /// "20050718\\186414.xml"). TWO strives to maintain this same directory structure within the client
        /// directories. In the example given, the return file should be placed at [ClientDirectory]\responses
        /// \20050718\186414.xml before sending the acknowledgement.
        /// 
        /// Order of information in AcknowledgementResponse.ResponseData,which will be necessary to use when
        /// pulling individual files out of the response. Did not use Carrage Return Line Feed "\x0D\x0A"  
        /// because this could kill binary PDF responses.
        /// 1) SentFileName1 - "20040419\123456.xml"
        /// 2) RetFileSize1
        /// 3) DataSize1
        /// 4) SentFileName2 - "20040419\123456.xml.ets"
        /// 5) RetFileSize2
        /// 6) DataSize2
        /// </remarks>
        [OperationContract()]
        AckResponse RequestDownloads(AckRequest ackRequest);

        /// <summary>
        /// Request software updates.  Get back the software updates for each module specified in the moduleVersions parameter.
        /// </summary>
        /// <param name="clientId">An ID that uniquely identifies the installed client application requesting updates. The requesting application should pass the same value as the ClientInfo.ClientId property.</param>
        /// <param name="moduleVersions">A value representing the installed software and what version they should be updated to.</param>
        /// <param name="softwareVersion">The current software version (Major.Intermediate.Minor.Build).</param>
        /// <returns>A ProductUpdateResponse object containing the status of the request.</returns>
        [OperationContract()]
        ProductUpdateResponse PrepareUpdates(int clientId, string moduleVersions, string softwareVersion);

        /// <summary>
        /// Requests the status of the e-file Center system
        /// </summary>
        /// <remarks>
        /// The status of the entire system to make sure that it is available for receipt of packages from calling clients.
        /// System statuses include Online, Isolation, and Offline. If requesting a package from the system, it must be Online to
        /// successfully receive a Package request.  Although Isolation should not be a common state and should only occur during
        /// a portion off heavy processing periods at the e-Center application, this status is specifically set to inform calling
        /// applications to query back for status often. The Offline status is exactly what it sounds like.  The system is offline and
        /// will not accept e-file submissions or return acknowledgements to the calling e-file client system.
        /// </remarks>
        /// <returns>
        /// SystemStatus. See remarks for system status details.
        /// </returns>
        [OperationContract()]
        SystemStatus RequestSystemStatus();

        /// <summary>
        /// Resets the download counter so that pending files will be sent to the client the next time an anknowledgement request
        /// is sent from e-file Center.  This reset is only valid until the next acknowledgement request after the reset.
        /// The e-file Center system maintains the total number of files downloaded for each download request. The method resets
        /// the file counter for that Id.
        /// </summary>
        /// <param name="clientInfo">The client's Id, Efin, and Product Id</param>
        /// <param name="downloadId">The number of files, indentified by downloadId, to reset back to sending to the client. For instance there were
        /// 11 files that were previously sent from eCenter to the client identified by the download Id. The client would
        /// like to get them again, calle this ResetDownload method and pass a value of 11 for downloadId</param>
        [OperationContract()]
        void ResetDownload(ClientInfo clientInfo, int downloadId);

        /// <summary>
        /// Description: Test a connection for a list of products, retrieve software licenses and preparer enrollment data.
        ///
        /// Usage: Call Client Connect once and retain state information about registered products and enrolled preparers.
        /// </summary>  
        /// <param name="clientConnectRequest"></param>
        /// <returns></returns>
        [OperationContract()]
        ClientConnectResponse ClientConnect(ClientConnectRequest clientConnectRequest);

        /// <summary>
        /// Request TWO's alive status code.
        /// </summary>
        /// <returns>True if TWO is alive, otherwise false.</returns>
        /// <remarks>
        /// The response value is interpretted as a boolean value if it is >= 1.  The range is 1 to 10.
        /// </remarks>
        [OperationContract()]
        bool IsTWOAlive();

        /// <summary>
        /// Requests to send e-files to e-file Center.
        /// </summary>
        /// <param name="packageInfo">The information about the submitting client including Id and Efin, the byte array
        /// containing the images of every file being submitted in one submission and a hash of that data.</param>
        /// <remarks>
        /// Order of information in Data, which will be necessary to use when pulling individual files out of the 
        /// submission.Files of the same category(eTIN, ETS)are divided by a carriage return line feed
        /// ( "\x0D\x0A").
        /// 
        /// ETS Submission
        /// 1) Row 1 to submit (AUTH - Authorization File )
        /// 2) Row 2 to submit (ATS - Acknowledgement File/Indicator)
        /// 
        /// eTIN Submission
        /// 1) Row 1 to submit (.XML, the actual EFILE return in plain text)
        /// 2) Row 2 to submit (.ctl, file containing the size of the EFILE return)
        /// 3) Row 3 to submit (.ACK, acknowledgement file indicator)
        /// 4) Row 4 to submit (.DOC file sent by client which is to go with the EFILE in CDF)
        /// 
        /// Please submit each category of file (eTIN and ETS) as a separate submission as the transmitter handles
        /// the two differently.
        /// </remarks>
        /// <returns>
        /// SubmissionResponse.Check the OperationSuccessful and OperationErrorMessage properties 
        /// for more information about the success of the operation.
        /// </returns>
        [OperationContract()]
        SubmissionResponse SubmitTWOSafetyNetPackage(PackageInfo packageInfo);
    }
}
