using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace WebServiceComms
{
  // The value lists of the transmission manifest schema.
  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum JurisdictionClassType
  {
    StateUnknown,
    StateAlabama,
    StateAS,
    StateArizona,
    StateArkansas,
    StateCalifornia,
    StateColorado,
    StateConnecticut,
    StateDelaware,
    StateDC,
    StateFM,
    StateFlorida,
    StateGeorgia,
    StateGU,
    StateHawaii,
    StateIdaho,
    StateIllinois,
    StateIndiana,
    StateIowa,
    StateKansas,
    StateKentucky,
    StateLouisiana,
    StateMaine,
    StateMH,
    StateMaryland,
    StateMassachusetts,
    StateMichigan,
    StateMinnesota,
    StateMississippi,
    StateMissouri,
    StateMontana,
    StateNebraska,
    StateNevada,
    StateNewHampshire,
    StateNewJersey,
    StateNewMexico,
    StateNewYork,
    StateNorthCarolina,
    StateNorthDakota,
    StateMP,
    StateOhio,
    StateOklahoma,
    StateOregon,
    StatePW,
    StatePennsylvania,
    StatePR,
    StateRhodeIsland,
    StateSouthCarolina,
    StateSouthDakota,
    StateTennessee,
    StateTexas,
    StateUS,
    StateUtah,
    StateVermont,
    StateVI,
    StateVirginia,
    StateWashington,
    StateWestVirginia,
    StateWisconsin,
    StateWyoming,
    StateB,
    StateO,
    StateN,
    StateEF,
    StateNYC,
    StateK,
    StateL,
    StateQ,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum ReturnTypeClassType
  {
    UNKNOWN,
    Individual,
    Corporate,
    Partnership,
    NonProfit,
    InformationReturns,
    Payroll,
    Fiduciary,
    SCORP,
    BankApp,
    EmployeeBenefit,
    Privilege,
    Unincorporated,
    NonResident,
    CorpFeeReport,
    OtherBusiness,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum ReturnSubTypeClassType
  {
    Return,
    Extension,
    Correction,
    rsub_Annual_940,
    rsub_Quarterly,
    Pin,
    rsub_Annual_944,
    rsub_Other,
    SBT,
    rsub_Property,
    rsub_JFiler,
    Return_990,
    rsub_Payment,
    Period,
    Amended,
    AmendedShort,
    GrantorFIDTV,
    rsub_Annual_943,
    rsub_Annual_945,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum ServiceCenterClassType
  {
    Andover,
    KansasCity,
    Fresno,
    Philadelphia,
    Austin,
    Ogden,
    Ogden1041,
    MA,
    MN,
    PA,
    NJ,
    ME,
    CA,
    TX,
    UnknownCenter,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum RefundTypeClassType
  {
    rfd_Unknown,
    rfd_Refund_Check,
    rfd_Paper_Check,
    rfd_Anticipation_Loan,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum ProcessingSiteCodeClassType
  {
    sc_Andover,
    sc_Kansas_City,
    sc_Fresno,
    sc_Philadelphia,
    sc_Austin,
    sc_Ogden,
    sc_Massachusetts,
    sc_Minnesotta,
    sc_Pennsylvania,
    sc_New_Jersey,
    sc_Maine,
    sc_California,
    sc_Texas,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum TextLanguageClassType
  {
    English,
    Spanish,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum DisbursementClassType
  {
    DisbursementClassUnknown,
    DisbursementClassCheck,
    DisbursementClassACH,
    DisbursementClassProduct,
    DisbursementClassPaper,
    DisbursementClassBalance,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum PackageDataType
  {
    PDT_Other,
    PDT_1040,
    PDT_1041,
    PDT_1065,
    PDT_1099,
    PDT_1120S,
    PDT_1120X,
    PDT_5500,
    PDT_940,
    PDT_941,
    PDT_943,
    PDT_944,
    PDT_945,
    PDT_94X,
    PDT_990,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum ExtensionType
  {
    Undefined,
    ExtFederal,
    ExtBusiness,
    ExtOther,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum VersionDataType
  {
    None,
    Form,
    File,
    EfileEngine,
  }

  /// <remarks/>
  [GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
  [Serializable()]
  [XmlType(Namespace="")]
  public enum ProcessingDirectiveType
  {
    Live,
    Training,
    QATest,
    DeveloperTest,
    BankTest,
    ATSTest,
    PATSTest,
  }
}
