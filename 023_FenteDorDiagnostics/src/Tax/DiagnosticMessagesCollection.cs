/*
 * Ordered list of diagnostic messages addressed by 1-based id; only the static factory creates it,
 * and code in the same assembly fills the internal list.
 */
using System;
using System.Collections;
using System.Xml.XPath;
using FenteDor.Diagnostics.Core;

namespace FenteDor.Diagnostics.Tax
{
    public class DiagnosticMessagesCollection : IEnumerable
	{
		private DiagnosticMessagesCollection()
		{
		}

        public static DiagnosticMessagesCollection NewTaxExclusionsICollection()
		{
            DiagnosticMessagesCollection exclusions = new DiagnosticMessagesCollection();
			exclusions._messages = new ArrayList(1000);
			return exclusions;
		}

		public IEnumerator GetEnumerator()
		{
			return _messages.GetEnumerator();
		}

        /// <summary>
        /// Id n maps to element n - 1, so id 1 is the first message; an id that is zero, negative
        /// or greater than Count throws DiagnosticException giving the id and the count.
        /// </summary>
        public DiagnosticMessage this[int exclusionId]
		{
			get
			{
				if (exclusionId > 0 && exclusionId <= _messages.Count)
				{
                    return (DiagnosticMessage) _messages[exclusionId - 1];
				}

                throw new DiagnosticException(string.Format(System.Globalization.CultureInfo.CurrentCulture, 
                    "Exclusion/Warning index is out of range. Idx = {0}, max value = {1}", exclusionId, _messages.Count));
			}
		}

		internal ArrayList _messages;
    }
}
