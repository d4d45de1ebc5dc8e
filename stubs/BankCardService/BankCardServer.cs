// Stand-in for the bank's card-account XML service (the BaseUrl of 033's <SvcReqConfig>): it
// takes an MtvnSvcReq envelope (mtvnCWSvcReq) with CBAcctNbrGen, MBPass and CBNewCrdAcct steps
// and answers an MtvnSvcRes envelope (mtvnCWSvcRes) built from what it was sent: it checks the
// envelope and the BasicAuth credentials, checks the new-account fields, numbers new cards and
// deposit accounts in sequence, and reports each refusal as an ApplMsg of its step.
// Run: mono BankCardService.exe <port> <user id> <password>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Stubs;

namespace BankCardService
{
    public sealed class BankCardServer : ListenerServer
    {
        static readonly XNamespace Req = "mtvnCWSvcReq";
        static readonly XNamespace Res = "mtvnCWSvcRes";
        readonly string userId, password;
        long nextAccount;

        public BankCardServer(int port, string userId, string password)
        {
            this.userId = userId;
            this.password = password;
            Start(port);
        }

        public static int Main(string[] args)
        {
            return Run(new BankCardServer(int.Parse(args[0]), args[1], args[2]), "bank stand-in on http://127.0.0.1:" + args[0] + "/");
        }

        protected override void Handle(HttpListenerContext context)
        {
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            XDocument reply;
            try { reply = Answer(XDocument.Parse(body)); }
            catch (System.Xml.XmlException)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString());
            context.Response.ContentType = "text/xml";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        XDocument Answer(XDocument request)
        {
            var envelope = request.Element(Req + "MtvnSvcReq");
            var uuid = (string)envelope?.Element(Req + "MsgUUID");
            var srcId = (string)envelope?.Element(Req + "PrcsParms")?.Element(Req + "SrcID");
            if (string.IsNullOrEmpty(uuid) || string.IsNullOrEmpty(srcId))
                return new XDocument(new XElement(Res + "MtvnSvcRes",
                    new XElement(Res + "MtvnSvcVer", "1.0"), new XElement(Res + "MsgUUID", uuid),
                    new XElement(Res + "ErrCde", "10004"), new XElement(Res + "ErrMsg", "Required element not found: MsgUUID or PrcsParms/SrcID")));

            string cardNumber = null;
            var services = envelope.Elements(Req + "Svc").Select(svc => AnswerService(svc, ref cardNumber)).ToList();
            return new XDocument(new XElement(Res + "MtvnSvcRes",
                new XElement(Res + "MtvnSvcVer", "1.0"), new XElement(Res + "MsgUUID", uuid),
                services, new XElement(Res + "ErrCde", "0"), new XElement(Res + "ErrMsg", "")));
        }

        XElement AnswerService(XElement svc, ref string cardNumber)
        {
            var parms = svc.Element(Req + "SvcParms");
            var applId = (string)parms.Element(Req + "ApplID");
            var svcId = (string)parms.Element(Req + "SvcID");
            var auth = svc.Element(Req + "Security")?.Element(Req + "BasicAuth");
            var data = svc.Element(Req + "MsgData")?.Elements().FirstOrDefault();
            var messages = new List<XElement>();
            var result = new List<XElement>();
            XNamespace ns = data == null ? XNamespace.None : data.Name.Namespace.NamespaceName.Replace("ReqData", "ResData");

            Action<string, string, string> refuse = (nbr, text, field) => messages.Add(new XElement(ns + "ApplMsg",
                new XElement(ns + "ApplMsgApplId", applId), new XElement(ns + "ApplMsgNbr", nbr),
                new XElement(ns + "ApplMsgTxt", text), new XElement(ns + "ApplMsgErrInd", "E"), new XElement(ns + "ApplMsgFld", field)));

            if ((string)auth?.Element(Req + "UsrID") != userId || (string)auth?.Element(Req + "Pwd") != password)
                refuse("1001", "Invalid user ID or password", "UsrID");
            else if (data == null)
                refuse("10004", "Required element not found", "MsgData");
            else if (svcId == "CBAcctNbrGen")
            {
                var prefix = (string)data.Element(data.Name.Namespace + "E130016");
                if (prefix == null || !Regex.IsMatch(prefix, "^[0-9]{9}$"))
                    refuse("1002", "Card prefix must be 9 digits", "E130016");
                else
                {
                    cardNumber = prefix + NextNumber().ToString("D7");
                    result.AddRange(data.Elements().Select(e => new XElement(ns + e.Name.LocalName, e.Value)));
                    result.Add(new XElement(ns + "E130013", cardNumber));
                }
            }
            else if (svcId == "MBPass")
                result.Add(new XElement(ns + "MBPasDataLst", data.Descendants(data.Name.Namespace + "MBPasData")
                    .Select(p => new XElement(ns + "MBPasData", p.Elements().Select(e => new XElement(ns + e.Name.LocalName, e.Value))))));
            else if (svcId == "CBNewCrdAcct")
            {
                Func<string, string> field = name => ((string)data.Element(data.Name.Namespace + name) ?? "").Replace("-", "").Trim();
                foreach (var check in new[] { Tuple.Create("E130023", ".+", "Last name is required"), Tuple.Create("E130024", ".+", "First name is required"),
                    Tuple.Create("E130029", ".+", "Address is required"), Tuple.Create("E130031", ".+", "City is required"),
                    Tuple.Create("E130032", "^[A-Z]{2}$", "State must be two letters"), Tuple.Create("E130034", "^[0-9]{5}([0-9]{4})?$", "Zip must be 5 or 9 digits"),
                    Tuple.Create("E130145", "^[0-9]{9}$", "SSN must be 9 digits"), Tuple.Create("E130147", "^[0-9]{6}$", "Date of birth must be yyMMdd") })
                    if (!Regex.IsMatch(field(check.Item1), check.Item2))
                        refuse("1003", check.Item3, check.Item1);
                if (cardNumber == null)
                    refuse("1004", "No card number was generated for this request", "E130013");
                if (messages.Count == 0)
                {
                    var account = "5" + NextNumber().ToString("D10");
                    var card = cardNumber;
                    result.AddRange(data.Elements().Select(e => new XElement(ns + e.Name.LocalName,
                        e.Name.LocalName == "E130013" ? card : e.Name.LocalName == "E130035" ? account : e.Value)));
                }
            }
            else
                refuse("1005", "Unknown service " + svcId, "SvcID");

            var errCde = messages.Count == 0 ? "0" : "-1";
            var resData = data == null ? null : new XElement(ns + data.Name.LocalName.Replace("ReqData", "ResData"),
                result, new XElement(ns + "ErrCde", errCde), messages.Count == 0 ? null : new XElement(ns + "ApplMsgLst", messages));
            return new XElement(Res + "Svc",
                new XElement(Res + "SvcParms", new XElement(Res + "ApplID", applId), new XElement(Res + "SvcID", svcId),
                    new XElement(Res + "SvcVer", (string)parms.Element(Req + "SvcVer")), new XElement(Res + "RqstUUID", Guid.NewGuid().ToString())),
                new XElement(Res + "MsgData", resData),
                new XElement(Res + "ErrCde", errCde), new XElement(Res + "ErrMsg", messages.Count == 0 ? "" : "Application error"));
        }

        long NextNumber()
        {
            return Interlocked.Increment(ref nextAccount);
        }
    }
}
