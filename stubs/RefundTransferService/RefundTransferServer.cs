// Stand-in for the refund-transfer partner's web API (the <URL> of 034's XR config): it takes
// the JSON return data posted to <URL>api/melrilix, checks what a refund transfer needs (request
// id, EFIN, taxpayer SSN, name and birth date, the transfer chosen, a refund to transfer) and
// answers {txID, xrID, Message, Description, URL, PDF_filename}: Message "Valid" with a new record
// id, or "Invalid" with the reasons. A body that is not JSON is refused with 400, any other path
// gets 404.
// Run: mono RefundTransferService.exe <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stubs;

namespace RefundTransferService
{
    public sealed class RefundTransferServer : ListenerServer
    {
        long nextRecord = 700000;

        public RefundTransferServer(int port)
        {
            Start(port);
        }

        public static int Main(string[] args)
        {
            return Run(new RefundTransferServer(int.Parse(args[0])), "refund-transfer stand-in on http://127.0.0.1:" + args[0] + "/");
        }

        protected override void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            if (context.Request.HttpMethod != "POST" || context.Request.Url.AbsolutePath != "/api/melrilix")
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            JObject request;
            try { request = JObject.Parse(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()); }
            catch (JsonReaderException)
            {
                response.StatusCode = 400;
                response.StatusDescription = "Body is not JSON";
                response.Close();
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(Answer(request).ToString());
            response.ContentType = "application/json";
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        JObject Answer(JObject request)
        {
            Func<string, string> text = name => (string)request[name] ?? "";
            var problems = new List<string>();
            Guid txId;
            if (!Guid.TryParse(text("tx_id"), out txId) || txId == Guid.Empty) problems.Add("tx_id is not a request id");
            if (!Regex.IsMatch(text("taxrtn_efin"), "^[0-9]{6}$")) problems.Add("taxrtn_efin must be 6 digits");
            if (!Regex.IsMatch(text("rtnset_tin"), "^[0-9]{9}$")) problems.Add("rtnset_tin must be 9 digits");
            if (text("primary_firstname") == "" || text("primary_lastname") == "") problems.Add("primary name is required");
            if (request["primary_dob"] == null || request.Value<DateTime>("primary_dob").Year < 1900) problems.Add("primary_dob is required");
            if (text("xr_selected") != "Y") problems.Add("refund transfer not selected (xr_selected)");
            if (request["taxrtnf_refund"] == null || request.Value<decimal>("taxrtnf_refund") <= 0) problems.Add("no refund to transfer (taxrtnf_refund)");

            return new JObject
            {
                ["txID"] = text("tx_id"),
                ["xrID"] = problems.Count == 0 ? Interlocked.Increment(ref nextRecord).ToString() : null,
                ["Message"] = problems.Count == 0 ? "Valid" : "Invalid",
                ["Description"] = problems.Count == 0 ? "Record created for " + text("primary_lastname") : string.Join("; ", problems),
                ["URL"] = null,
                ["PDF_filename"] = null
            };
        }
    }
}
