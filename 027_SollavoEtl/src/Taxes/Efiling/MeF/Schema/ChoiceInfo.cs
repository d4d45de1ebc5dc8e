/*
 * Describes an xsd choice group: its occurrence bounds, its enclosing choice, and a counter that
 * numbers the cases of the choice. Instance ids come from one static counter, and Null is a
 * sentinel meaning "no choice".
 */
using System.Xml.Schema;

namespace Sollavo.Etl.Taxes.Efiling.MeF.Schema
{
    public class ChoiceInfo
    {
        /// <summary>
        /// Shared by every instance in the process, so ids keep rising across all schemas loaded,
        /// starting at 1.
        /// </summary>
        private static int _choiceId;

        private ChoiceInfo(int id, ChoiceInfo parentChoice)
        {
            Id = id;
            ParentChoice = parentChoice;
        }

        public ChoiceInfo()
        {
            Id = ++_choiceId;
        }

        public int Id { get; private set; }

        public int MinOccurs { get; set; }
        public bool IsRequired { get { return MinOccurs >= 1; } }
        public int MaxOccurs { get; set; }
        public bool IsUnbounded { get { return (MaxOccurs == int.MaxValue); } }

        public int CaseCount { get; private set; }

        /// <summary>
        /// Sentinel with id -1, built through the private constructor so that it does not consume a
        /// counter value; IsNull compares ids against it.
        /// </summary>
        public static readonly ChoiceInfo Null = new ChoiceInfo(-1, null);

        public ChoiceInfo ParentChoice { get; set; }

        /// <summary>
        /// Case ids are per choice and start at 1: the first call returns 1, the second returns 2.
        /// </summary>
        public int GetNextCaseId()
        {
            CaseCount++;
            return CaseCount;
        }

        public bool IsNull { get { return Id == Null.Id; } }
    }
}
