// ReSharper disable UnusedMember.Global
namespace Sollavo.Taxes.BankProducts.WELSAVO.Proxy
    {
    /// <summary>
    /// Pairs a service id with a schema version, both read from Strings. Id returns Strings.OE and
    /// SchemaVersion returns Strings.OE1. CBAcctNbrGen and MBPass have the same shape but hold
    /// literal values.
    /// </summary>
    public static class OE
        {
        public static string Id
            {
            get
                {
                return Strings.OE;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.OE1;
                }
            }
        }

    /// <summary>
    /// Same pattern as OE: Id returns Strings.RC and SchemaVersion returns Strings.RC1, so the
    /// values must be edited in Strings.
    /// </summary>
    public static class RC
        {
        public static string Id
            {
            get
                {
                return Strings.RC;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.RC1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.IS and SchemaVersion returns Strings.IS1, following the name-plus-1
    /// pattern.
    /// </summary>
    public static class IS
        {
        public static string Id
            {
            get
                {
                return Strings.IS;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.IS1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.EN and SchemaVersion returns Strings.EN1.
    /// </summary>
    public static class EN
        {
        public static string Id
            {
            get
                {
                return Strings.EN;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.EN1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.AT and SchemaVersion returns Strings.AT1.
    /// </summary>
    public static class AT
        {
        public static string Id
            {
            get
                {
                return Strings.AT;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.AT1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.TSCC and SchemaVersion returns Strings.TSCC1.
    /// </summary>
    public static class TSCC
        {
        public static string Id
            {
            get
                {
                return Strings.TSCC;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.TSCC1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.CW and SchemaVersion returns Strings.CW1.
    /// </summary>
    public static class CW
        {
        public static string Id
            {
            get
                {
                return Strings.CW;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.CW1;
                }
            }
        }

    /// <summary>
    /// Unlike the other classes here, Id reads Strings.CB_ID rather than Strings.CB. SchemaVersion
    /// still follows the name-plus-1 pattern with Strings.CB1.
    /// </summary>
    public static class CB
        {
        public static string Id
            {
            get
                {
                return Strings.CB_ID;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.CB1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.TP and SchemaVersion returns Strings.TP1.
    /// </summary>
    public static class TP
        {
        public static string Id
            {
            get
                {
                return Strings.TP;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.TP1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.MRF and SchemaVersion returns Strings.MRF1.
    /// </summary>
    public static class MRF
        {
        public static string Id
            {
            get
                {
                return Strings.MRF;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.MRF1;
                }
            }
        }

    /// <summary>
    /// Id returns Strings.MB and SchemaVersion returns Strings.MB1. FCProcessor's second
    /// transaction takes its id and version from MBPass instead.
    /// </summary>
    public static class MB
        {
        public static string Id
            {
            get
                {
                return Strings.MB;
                }
            }

        public static string SchemaVersion
            {
            get
                {
                return Strings.MB1;
                }
            }
        }
    }
