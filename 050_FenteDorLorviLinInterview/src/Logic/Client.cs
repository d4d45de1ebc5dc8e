/*
 * Holds one interview client's answers: a taxpayer SSN and names, a set of section objects (filing
 * status, location, address, dependents, income types and so on) that the constructor creates, and
 * one logic object per state code that exists only for states named in the loaded data. When the
 * shared InterviewVariables data document is present, the constructor reads nine state-entry nodes
 * from the main sheet. It copies each upper-cased value into a matching static InterviewVariables
 * field and passes each non-empty one to LoadStateForms, which creates the logic object for that
 * code. The ...Screen properties expose those objects and return null for any state not loaded.
 */
using System;



using FenteDor.LorviLin.Interview.Logic.States;


namespace FenteDor.LorviLin.Interview.Logic
{
    /// <summary>
    /// All state here is per instance except the nine entry values, which the constructor writes
    /// into static InterviewVariables fields shared by every Client built while a data document is
    /// loaded.
    /// </summary>
    public class Client : XMLBean
    {
        /// <summary>
        /// Starts as an empty string, not null; the SSN setter stores whatever it is given.
        /// </summary>
        private string ssn;
        /// <summary>
        /// Each section object from here down to typesOfIncome is created by the constructor, so
        /// its property returns a non-null value until a caller assigns null through the setter.
        /// </summary>
        private FilingStatus filingStatus;
        private Location location;
        private Address address;
        private SpecialProcessing specialProcessing;
        private GeneralQuestions generalQuestions;
        private Dependents dependents;
        private Assets assets;
        private Adjustments adjustments;
        private ExtraQuestions extraQuestions;
        private TypesOfIncome typesOfIncome;
        /// <summary>
        /// Both name fields start as empty strings rather than null.
        /// </summary>
        private string taxpayerFirstName;
        private string taxpayerLastName;

        // State Forms
        private ALLogic AL;
        /// <summary>
        /// One field per state logic type, 42 in all counting AL above; each stays null until
        /// LoadStateForms matches its code or its ...Screen setter assigns it.
        /// </summary>
        private ARLogic AR;
        private AZLogic AZ;
        private CALogic CA;
        private COLogic CO;
        private CTLogic CT;
        private DCLogic DC;
        private DELogic DE;
        private GALogic GA;
        private HILogic HI;
        private IALogic IA;
        private IDLogic ID;
        private ILLogic IL;
        private INLogic IN;
        private KSLogic KS;
        private KYLogic KY;
        private LALogic LA;
        private MALogic MA;
        private MDLogic MD;
        private MELogic ME;
        private MILogic MI;
        private MNLogic MN;
        private MOLogic MO;
        private MSLogic MS;
        private MTLogic MT;
        private NCLogic NC;
        private NDLogic ND;
        private NELogic NE;
        private NJLogic NJ;
        private NMLogic NM;
        private NYLogic NY;
        private OHLogic OH;
        private OKLogic OK;
        private ORLogic OR;
        private PALogic PA;
        private RILogic RI;
        private SCLogic SC;
        private UTLogic UT;
        private VALogic VA;
        private VTLogic VT;
        private WILogic WI;
        private WVLogic WV;


        /// <summary>
        /// Strings start empty and all section objects are created first; the state-entry step that
        /// follows touches only the state fields and the static InterviewVariables values.
        /// </summary>
        public Client()
        {
            ssn = string.Empty;
            taxpayerFirstName = string.Empty;
            taxpayerLastName = string.Empty;
            filingStatus = new FilingStatus();
            location = new Location();
            address = new Address();
            specialProcessing = new SpecialProcessing();
            generalQuestions = new GeneralQuestions();
            dependents = new Dependents();
            typesOfIncome = new TypesOfIncome();
            assets = new Assets();
            adjustments = new Adjustments();
            extraQuestions = new ExtraQuestions();

            // Without a data document nothing is read, every state field stays null, and the
            // static entry fields keep their earlier values. The test is on dataDocument while the
            // reads go through nav, so nav has to be usable whenever dataDocument is set.
            if (FenteDor.LorviLin.Interview.Logic.InterviewVariables.dataDocument != null)
            {
                // Reads the EntryRES node under the configured main-sheet path and upper-cases its
                // inner markup, because LoadStateForms matches codes case-sensitively: a stored
                // "ca" becomes "CA" and creates a CALogic. The node has to exist, since InnerXml
                // is read straight off the SelectSingleNode result.
                FenteDor.LorviLin.Interview.Logic.InterviewVariables.FullYear1 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryRES").InnerXml.ToUpper();
                // Empty entries are skipped. A value that is not empty but matches no case, such
                // as " CA" with a leading space, still reaches LoadStateForms and changes nothing
                // there.
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.FullYear1))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.FullYear1);
                }

                // The second full-year slot is handled like the first. If it repeats the same
                // code, LoadStateForms replaces the instance made for the first slot with a new
                // one.
                FenteDor.LorviLin.Interview.Logic.InterviewVariables.FullYear2 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryRES2").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.FullYear2))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.FullYear2);
                }

                // The slot kind only decides which static field receives the value. Every slot
                // feeds the same LoadStateForms call, so a part-year "NJ" creates the same NJLogic
                // a full-year "NJ" would.
                FenteDor.LorviLin.Interview.Logic.InterviewVariables.PartYear1 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryPY1").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.PartYear1))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.PartYear1);
                }

                // PartYear2 is assigned even when the entry is empty, so the static field holds
                // this read's value and not one left by an earlier Client.
                FenteDor.LorviLin.Interview.Logic.InterviewVariables.PartYear2 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryPY2").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.PartYear2))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.PartYear2);
                }

                // Up to five nonresident codes are read, NR1 through NR5, in that order. The order
                // matters only when codes repeat, because the last slot naming a state makes the
                // instance that is kept.
                FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes1 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryNR1").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes1))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes1);
                }

                FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes2 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryNR2").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes2))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes2);
                }

                FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes3 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryNR3").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes3))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes3);
                }

                FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes4 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryNR4").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes4))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes4);
                }

                // This is the last slot. After it, the non-null state fields are exactly the
                // matched codes from all nine slots: for example RES "NY", PY1 "NJ" and NR1 "PA"
                // leave NY, NJ and PA set and every other state field null.
                FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes5 = FenteDor.LorviLin.Interview.Logic.InterviewVariables.nav.SelectSingleNode(FenteDor.LorviLin.Interview.Properties.Settings.Default.FormMainSheetPath + "/EntryNR5").InnerXml.ToUpper();
                if (!string.IsNullOrEmpty(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes5))
                {
                    this.LoadStateForms(FenteDor.LorviLin.Interview.Logic.InterviewVariables.NonRes5);
                }
            }
        }



        /// <summary>
        /// Loads the State Forms Based on the State abbr
        /// </summary>
        /// <param name="aStateABBR"></param>
        private void LoadStateForms(string aStateABBR)
        {
            // The match on the two-letter code is exact and case-sensitive. There is no default
            // branch, so a code without a case, for example "TX", leaves every field as it was.
            // Each match assigns a new instance and drops any earlier one for that state,
            // including one set through its ...Screen setter.
            switch (aStateABBR)
            {
                case "AL":
                    AL = new ALLogic();
                    break;
                case "AR":
                    AR = new ARLogic();
                    break;
                case "AZ":
                    AZ = new AZLogic();
                    break;
                case "CA":
                    CA = new CALogic();
                    break;
                case "CO":
                    CO = new COLogic();
                    break;
                case "CT":
                    CT = new CTLogic();
                    break;
                case "DC":
                    DC = new DCLogic();
                    break;
                case "DE":
                    DE = new DELogic();
                    break;
                case "GA":
                    GA = new GALogic();
                    break;
                case "HI":
                    HI = new HILogic();
                    break;
                case "IA":
                    IA = new IALogic();
                    break;
                case "ID":
                    ID = new IDLogic();
                    break;
                case "IL":
                    IL = new ILLogic();
                    break;
                case "IN":
                    IN = new INLogic();
                    break;
                case "KS":
                    KS = new KSLogic();
                    break;
                case "KY":
                    KY = new KYLogic();
                    break;
                case "LA":
                    LA = new LALogic();
                    break;
                case "MA":
                    MA = new MALogic();
                    break;
                case "MD":
                    MD = new MDLogic();
                    break;
                case "ME":
                    ME = new MELogic();
                    break;
                case "MI":
                    MI = new MILogic();
                    break;
                case "MN":
                    MN = new MNLogic();
                    break;
                case "MO":
                    MO = new MOLogic();
                    break;
                case "MS":
                    MS = new MSLogic();
                    break;
                case "MT":
                    MT = new MTLogic();
                    break;
                case "NC":
                    NC = new NCLogic();
                    break;
                case "ND":
                    ND = new NDLogic();
                    break;
                case "NE":
                    NE = new NELogic();
                    break;
                case "NJ":
                    NJ = new NJLogic();
                    break;
                case "NM":
                    NM = new NMLogic();
                    break;
                case "NY":
                    NY = new NYLogic();
                    break;
                case "OH":
                    OH = new OHLogic();
                    break;
                case "OK":
                    OK = new OKLogic();
                    break;
                case "OR":
                    OR = new ORLogic();
                    break;
                case "PA":
                    PA = new PALogic();
                    break;
                case "RI":
                    RI = new RILogic();
                    break;
                case "SC":
                    SC = new SCLogic();
                    break;
                case "UT":
                    UT = new UTLogic();
                    break;
                case "VA":
                    VA = new VALogic();
                    break;
                case "VT":
                    VT = new VTLogic();
                    break;
                case "WI":
                    WI = new WILogic();
                    break;
                case "WV":
                    WV = new WVLogic();
                    break;
            }
        }



        /// <summary>
        /// There is no validation or reformatting on set, and nothing in this class applies
        /// Constants.REGEX_SSN to the value.
        /// </summary>
        public string SSN
        {
            get
            {
                return ssn;
            }
            set
            {
                ssn = value;
            }
        }


        /// <summary>
        /// The setter replaces the whole section object. A null assigned here is returned as null
        /// by the getter, since nothing in this class recreates it.
        /// </summary>
        public FilingStatus FilingStatus
        {
            get
            {
                return filingStatus;
            }
            set
            {
                filingStatus = value;
            }
        }


        /// <summary>
        /// Location and Address are separate objects, each created in the constructor; replacing
        /// one leaves the other untouched.
        /// </summary>
        public Location Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }


        public Address Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }


        /// <summary>
        /// Like the other section properties, this is a plain pass-through with no check on the
        /// assigned value.
        /// </summary>
        public SpecialProcessing SpecialProcessing
        {
            get
            {
                return specialProcessing;
            }
            set
            {
                specialProcessing = value;
            }
        }


        public GeneralQuestions GeneralQuestions
        {
            get
            {
                return generalQuestions;
            }
            set
            {
                generalQuestions = value;
            }
        }


        /// <summary>
        /// The getter returns whatever the field holds at the time, so it reflects any replacement
        /// made through the setter.
        /// </summary>
        public Dependents Dependents
        {
            get
            {
                return dependents;
            }
            set
            {
                dependents = value;
            }
        }


        public Assets Assets
        {
            get
            {
                return assets;
            }
            set
            {
                assets = value;
            }
        }


        public Adjustments Adjustments
        {
            get
            {
                return adjustments;
            }
            set
            {
                adjustments = value;
            }
        }


        public ExtraQuestions ExtraQuestions
        {
            get
            {
                return extraQuestions;
            }
            set
            {
                extraQuestions = value;
            }
        }
        /// <summary>
        /// TypesOfIncome is created in the constructor before Assets and Adjustments. Each of those
        /// constructors is called without arguments, so that order has no effect on their starting
        /// state.
        /// </summary>
        public TypesOfIncome TypesOfIncome
        {
            get
            {
                return typesOfIncome;
            }
            set
            {
                typesOfIncome = value;
            }
        }

        #region "State form accessors"

        /// <summary>
        /// Returns null unless AL was named in one of the nine entries or assigned here, so callers
        /// must check for null before use. LoadStateForms runs only from the constructor, so
        /// clearing a state through any ...Screen setter lasts for the rest of this Client's life
        /// unless a setter assigns it again.
        /// </summary>
        public ALLogic ALScreen
        {
            get
            {
                return AL;
            }

            set
            {
                AL = value;
            }
        }

        public ARLogic ARScreen
        {
            get
            {
                return AR;
            }

            set
            {
                AR = value;
            }
        }

        public AZLogic AZScreen
        {
            get
            {
                return AZ;
            }

            set
            {
                AZ = value;
            }
        }

        /// <summary>
        /// A caller can assign an existing CALogic here to share it between clients. The
        /// constructor would instead create a fresh one when "CA" appears in the entries.
        /// </summary>
        public CALogic CAScreen
        {
            get
            {
                return CA;
            }

            set
            {
                CA = value;
            }
        }

        public COLogic COScreen
        {
            get
            {
                return CO;
            }

            set
            {
                CO = value;
            }
        }

        public CTLogic CTScreen
        {
            get
            {
                return CT;
            }

            set
            {
                CT = value;
            }
        }

        public DCLogic DCScreen
        {
            get
            {
                return DC;
            }

            set
            {
                DC = value;
            }
        }

        public DELogic DEScreen
        {
            get
            {
                return DE;
            }

            set
            {
                DE = value;
            }
        }

        public GALogic GAScreen
        {
            get
            {
                return GA;
            }

            set
            {
                GA = value;
            }
        }

        public HILogic HIScreen
        {
            get
            {
                return HI;
            }

            set
            {
                HI = value;
            }
        }

        public IALogic IAScreen
        {
            get
            {
                return IA;
            }

            set
            {
                IA = value;
            }
        }

        public IDLogic IDScreen
        {
            get
            {
                return ID;
            }

            set
            {
                ID = value;
            }
        }

        public ILLogic ILScreen
        {
            get
            {
                return IL;
            }

            set
            {
                IL = value;
            }
        }

        public INLogic INScreen
        {
            get
            {
                return IN;
            }

            set
            {
                IN = value;
            }
        }

        public KSLogic KSScreen
        {
            get
            {
                return KS;
            }

            set
            {
                KS = value;
            }
        }

        public KYLogic KYScreen
        {
            get
            {
                return KY;
            }

            set
            {
                KY = value;
            }
        }

        public LALogic LAScreen
        {
            get
            {
                return LA;
            }

            set
            {
                LA = value;
            }
        }

        public MALogic MAScreen
        {
            get
            {
                return MA;
            }

            set
            {
                MA = value;
            }
        }

        public MDLogic MDScreen
        {
            get
            {
                return MD;
            }

            set
            {
                MD = value;
            }
        }

        public MELogic MEScreen
        {
            get
            {
                return ME;
            }

            set
            {
                ME = value;
            }
        }

        public MILogic MIScreen
        {
            get
            {
                return MI;
            }

            set
            {
                MI = value;
            }
        }

        public MNLogic MNScreen
        {
            get
            {
                return MN;
            }

            set
            {
                MN = value;
            }
        }

        public MOLogic MOScreen
        {
            get
            {
                return MO;
            }

            set
            {
                MO = value;
            }
        }

        public MSLogic MSScreen
        {
            get
            {
                return MS;
            }

            set
            {
                MS = value;
            }
        }

        public MTLogic MTScreen
        {
            get
            {
                return MT;
            }

            set
            {
                MT = value;
            }
        }

        public NCLogic NCScreen
        {
            get
            {
                return NC;
            }

            set
            {
                NC = value;
            }
        }

        public NDLogic NDScreen
        {
            get
            {
                return ND;
            }

            set
            {
                ND = value;
            }
        }

        public NELogic NEScreen
        {
            get
            {
                return NE;
            }

            set
            {
                NE = value;
            }
        }

        public NJLogic NJScreen
        {
            get
            {
                return NJ;
            }

            set
            {
                NJ = value;
            }
        }

        public NMLogic NMScreen
        {
            get
            {
                return NM;
            }

            set
            {
                NM = value;
            }
        }

        /// <summary>
        /// For example, EntryNR2 holding "ny" loads NY, and this getter returns it. Only the object
        /// is kept, so the getter cannot tell which slot or slot kind named the state.
        /// </summary>
        public NYLogic NYScreen
        {
            get
            {
                return NY;
            }

            set
            {
                NY = value;
            }
        }

        public OHLogic OHScreen
        {
            get
            {
                return OH;
            }

            set
            {
                OH = value;
            }
        }

        public OKLogic OKScreen
        {
            get
            {
                return OK;
            }

            set
            {
                OK = value;
            }
        }

        public ORLogic ORScreen
        {
            get
            {
                return OR;
            }

            set
            {
                OR = value;
            }
        }

        public PALogic PAScreen
        {
            get
            {
                return PA;
            }

            set
            {
                PA = value;
            }
        }

        public RILogic RIScreen
        {
            get
            {
                return RI;
            }

            set
            {
                RI = value;
            }
        }

        public SCLogic SCScreen
        {
            get
            {
                return SC;
            }

            set
            {
                SC = value;
            }
        }

        public UTLogic UTScreen
        {
            get
            {
                return UT;
            }

            set
            {
                UT = value;
            }
        }

        /// <summary>
        /// Setting a value here when "VA" was never in the entries still makes VAScreen non-null;
        /// nothing ties the presence of an object back to the entry fields.
        /// </summary>
        public VALogic VAScreen
        {
            get
            {
                return VA;
            }

            set
            {
                VA = value;
            }
        }


        public VTLogic VTScreen
        {
            get
            {
                return VT;
            }

            set
            {
                VT = value;
            }
        }

        public WILogic WIScreen
        {
            get
            {
                return WI;
            }

            set
            {
                WI = value;
            }
        }

        /// <summary>
        /// This is the last of the 42 state accessors, which match the 42 fields and the 42 switch
        /// cases one to one. A new state needs a field, a case and an accessor added together, or
        /// its object is never created or can't be reached.
        /// </summary>
        public WVLogic WVScreen
        {
            get
            {
                return WV;
            }

            set
            {
                WV = value;
            }
        }

        #endregion



        /// <summary>
        /// Starts empty. Together with TaxpayerLastName it is kept apart from every section object,
        /// and neither value is checked against Constants.REGEX_NAME in this class.
        /// </summary>
        public string TaxpayerFirstName
        {
            get
            {
                return taxpayerFirstName;
            }
            set
            {
                taxpayerFirstName = value;
            }
        }

        /// <summary>
        /// Like the first name, this is a plain pass-through with no trimming or case change.
        /// </summary>
        public string TaxpayerLastName
        {
            get
            {
                return taxpayerLastName;
            }
            set
            {
                taxpayerLastName = value;
            }
        }


    }
}
