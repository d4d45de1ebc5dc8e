using System.Xml.XPath;

namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// The state of the one interview that runs at a time: the call's arguments, the return's
    /// export document, the residency states and the forms to remove.
    /// </summary>
    public static class InterviewVariables
    {
        public static bool training;
        public static string efin;
        public static string taxpayerId;
        public static string interviewStates;
        /// <summary>Form numbers, each followed by "|", that the desktop program removes from the return.</summary>
        public static string formsToRemove;
        public static XPathDocument dataDocument;
        public static XPathNavigator nav;
        public static string FullYear1, FullYear2, PartYear1, PartYear2;
        public static string NonRes1, NonRes2, NonRes3, NonRes4, NonRes5;
    }
}
