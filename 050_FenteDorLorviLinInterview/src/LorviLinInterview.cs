/*
 * Runs one interview dialog per CreateInterview call. It resets the shared static
 * InterviewVariables state, stores the caller's training flag, identifiers and state list, and
 * loads a matching Export file as an XPath document when a taxpayer ID is given. It then shows a
 * new MainForm modally and returns InterviewVariables.formsToRemove, which each call first clears.
 */
using System;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Threading;
using System.IO;
using System.Globalization;
using System.Resources;
using FenteDor.LorviLin.JFileEncryption;
using FenteDor.LorviLin.Interview.Logic;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace FenteDor.LorviLin.Interview
{
    public class LorviLinInterview: ILorviLinInterview
    {
        /// <summary>
        /// CreateInterview replaces this instance on every call, so a reference taken earlier may
        /// still point to a previous form.
        /// </summary>
        public static MainForm mainForm
        {
            get { return _mainForm; }
            set { _mainForm = value; }
        }

        private static MainForm _mainForm = new MainForm();

        [STAThread]
        public string CreateInterview(bool training, string efin, string tin, string interviewStates)
        {
            // Cleared first so that a run with no matching export file does not reuse the previous
            // call's document.
            InterviewVariables.dataDocument = null;

            InterviewVariables.FullYear1 = string.Empty;
            InterviewVariables.FullYear2 = string.Empty;
            InterviewVariables.PartYear1 = string.Empty;
            InterviewVariables.PartYear2 = string.Empty;
            InterviewVariables.NonRes1 = string.Empty;
            InterviewVariables.NonRes2 = string.Empty;
            InterviewVariables.NonRes3 = string.Empty;
            InterviewVariables.NonRes4 = string.Empty;
            InterviewVariables.NonRes5 = string.Empty;

            mainForm = new MainForm();
            // Fixes en-US on the calling thread, so formatting and UI resources do not depend on
            // machine settings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            InterviewVariables.training = training;
            InterviewVariables.efin = string.Empty;
            InterviewVariables.formsToRemove = string.Empty;
            InterviewVariables.interviewStates = interviewStates;
            if (!string.IsNullOrEmpty(efin))
            {
                InterviewVariables.efin = efin;
            }
            InterviewVariables.taxpayerId = string.Empty;
            if (!string.IsNullOrEmpty(tin))
            {
                InterviewVariables.taxpayerId = tin;

                JFileEncryptor jFileEncryption = new JFileEncryptor();
                // Dashes are stripped before encoding, so 12-345-6789 and 123456789 map to the
                // same file name.
                string encryptedFileName = "I." + Properties.Settings.Default.SingleDigitYear + "." + MainForm.EncodeTinToBase32(tin.Replace("-", string.Empty)) + ".exp";
                if (File.Exists(Path.Combine("Export", encryptedFileName)))
                {
                    InterviewVariables.dataDocument = new XPathDocument(Path.Combine("Export", encryptedFileName));
                    InterviewVariables.nav = InterviewVariables.dataDocument.CreateNavigator();
                }
            }

            System.Windows.Forms.Application.EnableVisualStyles();
            // Blocks until the dialog closes, so the return value is read only after the form is
            // done.
            mainForm.ShowDialog();
            return InterviewVariables.formsToRemove;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ShowWindow(IntPtr handle, int nCmd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool SetForegroundWindow(IntPtr handle);
    }
}
