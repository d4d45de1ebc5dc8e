// ReSharper disable UnusedMember.Global
namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    /// <summary>
    /// Each class below pairs an identifier with a schema version. Both values come from constants
    /// in Strings. A class keeps only its own pair, so changing one entry never touches the others.
    /// These pairs have the same shape as MBPass and CBAcctNbrGen, whose Id and SchemaVersion fill
    /// the service parameters of a step. OE, RC, IS, EN, AT, TSCC, CW, CB, TP, MRF and MB follow
    /// that same pattern. The values are compile-time constants, so each getter always returns the
    /// same value and nothing can change it at run time. To add another service, add a class of the
    /// same shape that reads its own pair of constants from Strings.
    /// </summary>
    public static class OE
        {
        public static string Id
            {
            get
                {
                const string result = Strings.OE;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.OE1;
                return result;
                }
            }
        }

    public static class RC
        {
        public static string Id
            {
            get
                {
                const string result = Strings.RC;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.RC1;
                return result;
                }
            }
        }

    public static class IS
        {
        public static string Id
            {
            get
                {
                const string result = Strings.IS;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.IS1;
                return result;
                }
            }
        }

    public static class EN
        {
        public static string Id
            {
            get
                {
                const string result = Strings.EN;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.EN1;
                return result;
                }
            }
        }

    public static class AT
        {
        public static string Id
            {
            get
                {
                const string result = Strings.AT;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.AT1;
                return result;
                }
            }
        }

    public static class TSCC
        {
        public static string Id
            {
            get
                {
                const string result = Strings.TSCC;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.TSCC1;
                return result;
                }
            }
        }

    public static class CW
        {
        public static string Id
            {
            get
                {
                const string result = Strings.CW;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.CW1;
                return result;
                }
            }
        }

    /// <summary>
    /// The identifier reads Strings.CB_ID rather than Strings.CB.
    /// </summary>
    public static class CB
        {
        public static string Id
            {
            get
                {
                const string result = Strings.CB_ID;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.CB1;
                return result;
                }
            }
        }

    public static class TP
        {
        public static string Id
            {
            get
                {
                const string result = Strings.TP;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.TP1;
                return result;
                }
            }
        }

    public static class MRF
        {
        public static string Id
            {
            get
                {
                const string result = Strings.MRF;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.MRF1;
                return result;
                }
            }
        }

    public static class MB
        {
        public static string Id
            {
            get
                {
                const string result = Strings.MB;
                return result;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                const string result = Strings.MB1;
                return result;
                }
            }
        }
    }
