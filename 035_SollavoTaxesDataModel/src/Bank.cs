/*
 * Declares the Bank entries as static instances, each built with a one-character Id, a name, a
 * description and an AldenoType code. In every entry the Id and the AldenoType code are the same
 * character. Implicit conversions turn a Bank into its Id string and turn an Id string back into a
 * Bank through the generated base's ParseId.
 */
using System;

namespace Sollavo.Taxes.DataModel
{
    [Serializable]
    public class Bank : GeneratedNameDescAldenoType<string, Bank>
    {
        public static readonly Bank UNDEFINED = new Bank("?", "Unknown", "", "?");
        public static readonly Bank SFSRAC = new Bank("B", "SOLLAVOBank", "", "B");
        public static readonly Bank SantaBarbara = new Bank("N", "SantaBarbara", "", "N");
        public static readonly Bank Republic = new Bank("O", "RefundsNow", "", "O");
        public static readonly Bank FeeCollect = new Bank("F", "FeeCollect", "", "F");
        public static readonly Bank RefundAdvantage = new Bank("L", "RABank", "", "L");
        public static readonly Bank EPS = new Bank("E", "EPS", "", "E");
        public static readonly Bank PayLater = new Bank("P", "PayLater", "", "P");
		public static readonly Bank PayDash = new Bank("V", "PayDash", "", "V");

        protected Bank() {}

        /// <summary>
        /// Deserialization only passes through to the base, since Bank keeps no extra state to
        /// rebuild.
        /// </summary>
        protected Bank(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        protected Bank(string id, string name, string description, string aldenoType) : base(id)
        {
            Name = name;
            Description = description;
            AldenoType = aldenoType;
        }

        /// <summary>
        /// Reads bank.Id directly, so converting a null Bank throws NullReferenceException.
        /// </summary>
        public static implicit operator string(Bank bank)
        {
            return bank.Id;
        }

        public static implicit operator Bank(string id)
        {
            return Generated<string, Bank>.ParseId(id);
        }
    }
}
