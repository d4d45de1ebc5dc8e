namespace FenteDor.LorviLin.Reports.Properties {
    
    // The reports' application settings: folders beside the program, control-file XPaths,
    // report parameter names, setup-file keys and the database connection.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"ACK")]
        public string ACKReportType => ((string)(this["ACKReportType"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/ReportAccess/")]
        public string AccessFileExpression => ((string)(this["AccessFileExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"actack.rpt")]
        public string AckRptFileName => ((string)(this["AckRptFileName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"actacktrn.rpt")]
        public string AckTrainingRptFileName => ((string)(this["AckTrainingRptFileName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"LorviLin")]
        public string AppName => ((string)(this["AppName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Avery5266SSN")]
        public string Avery5266SSN => ((string)(this["Avery5266SSN"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789_.")]
        public string Base64String => ((string)(this["Base64String"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"CC")]
        public string CCorpPkgAbbr => ((string)(this["CCorpPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"DELETE FROM IPOFiles")]
        public string ClearIPOFilesCommandText => ((string)(this["ClearIPOFilesCommandText"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"US")]
        public string ClientOrgPkgAbbr => ((string)(this["ClientOrgPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"clorg.rpt")]
        public string ClientOrganizerLetterFileName => ((string)(this["ClientOrganizerLetterFileName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Daily Collection Report")]
        public string DCRReportTitle => ((string)(this["DCRReportTitle"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"DCR")]
        public string DCRReportType => ((string)(this["DCRReportType"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"actdcr.rpt")]
        public string DCRRptFileName => ((string)(this["DCRRptFileName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Daily Collection Report")]
        public string DCRTitle => ((string)(this["DCRTitle"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"DymoName")]
        public string DymoNamePrefix => ((string)(this["DymoNamePrefix"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Dymo")]
        public string DymoPrefix => ((string)(this["DymoPrefix"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"DymoSSN")]
        public string DymoSSNPrefix => ((string)(this["DymoSSNPrefix"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"BB")]
        public string EmplBenefitPkgAbbr => ((string)(this["EmplBenefitPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"EE")]
        public string EstateTaxPkgAbbr => ((string)(this["EstateTaxPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"XX")]
        public string ExemptOrgPkgAbbr => ((string)(this["ExemptOrgPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"FF")]
        public string FiduciaryPkgAbbr => ((string)(this["FiduciaryPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"2015")]
        public string FourDigitYear => ((string)(this["FourDigitYear"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"GG")]
        public string GiftTaxPkgAbbr => ((string)(this["GiftTaxPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"US")]
        public string IndividualPkgAbbr => ((string)(this["IndividualPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"INSERT INTO IPOFiles (Wkst_Id, TIN, File_Name, TP_Name, Spouse_Name, RMO_EFIN, File_Date) VALUES (?, ?, ?, ?, ?, ?, ?)")]
        public string InsertCommandText => ((string)(this["InsertCommandText"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Address")]
        public string LabelColumnAddress => ((string)(this["LabelColumnAddress"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"City")]
        public string LabelColumnCity => ((string)(this["LabelColumnCity"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Bus_Business_Name")]
        public string LabelColumnCmpnyName => ((string)(this["LabelColumnCmpnyName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Care_Of_Address")]
        public string LabelColumnCoAddress => ((string)(this["LabelColumnCoAddress"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Filing_Status")]
        public string LabelColumnFilingStatus => ((string)(this["LabelColumnFilingStatus"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Foreign_Country")]
        public string LabelColumnFrnCountry => ((string)(this["LabelColumnFrnCountry"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Foreign_State")]
        public string LabelColumnFrnState => ((string)(this["LabelColumnFrnState"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Package")]
        public string LabelColumnPackageID => ((string)(this["LabelColumnPackageID"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"First_Name")]
        public string LabelColumnPrimaryFirstName => ((string)(this["LabelColumnPrimaryFirstName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Last_Name")]
        public string LabelColumnPrimaryLastName => ((string)(this["LabelColumnPrimaryLastName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Spouse_First_Name")]
        public string LabelColumnSpouseFirstName => ((string)(this["LabelColumnSpouseFirstName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Spouse_Last_Name")]
        public string LabelColumnSpouseLastName => ((string)(this["LabelColumnSpouseLastName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"State")]
        public string LabelColumnState => ((string)(this["LabelColumnState"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Form_Id")]
        public string LabelColumnTIN => ((string)(this["LabelColumnTIN"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Work_Phone")]
        public string LabelColumnWorkPhone => ((string)(this["LabelColumnWorkPhone"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Zip")]
        public string LabelColumnZip => ((string)(this["LabelColumnZip"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Label")]
        public string LabelFileName => ((string)(this["LabelFileName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"MailingLabels/Report")]
        public string LabelsExpression => ((string)(this["LabelsExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Driver={{SQLite3}};Database=LorviLin{0}.db")]
        public string LorviLinConnectionString => ((string)(this["LorviLinConnectionString"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Control/")]
        public string LorviLinControlFolder => ((string)(this["LorviLinControlFolder"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Help/")]
        public string LorviLinHelpFolder => ((string)(this["LorviLinHelpFolder"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"./")]
        public string LorviLinInstallationFolder => ((string)(this["LorviLinInstallationFolder"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Proforma/")]
        public string LorviLinProformaFolder => ((string)(this["LorviLinProformaFolder"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"reportaccess.xml")]
        public string LorviLinReportAccessFile => ((string)(this["LorviLinReportAccessFile"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"reports.xml")]
        public string LorviLinReportControlFile => ((string)(this["LorviLinReportControlFile"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"LorviLinReports/Report")]
        public string LorviLinReportsExpression => ((string)(this["LorviLinReportsExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Programs/")]
        public string LorviLinReportsFolder => ((string)(this["LorviLinReportsFolder"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Reports/LorviLinReports")]
        public string LorviLinReportsParentExpression => ((string)(this["LorviLinReportsParentExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Reports")]
        public string LorviLinReportsRootExpression => ((string)(this["LorviLinReportsRootExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Spooler/")]
        public string LorviLinSpoolerFolder => ((string)(this["LorviLinSpoolerFolder"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Driver={{SQLite3}};Database=LorviLinTraining{0}.db")]
        public string LorviLinTrainingConnectionString => ((string)(this["LorviLinTrainingConnectionString"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"LorviLinTraining{0}")]
        public string LorviLinTrainingDSN => ((string)(this["LorviLinTrainingDSN"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Users/")]
        public string LorviLinUserFolder => ((string)(this["LorviLinUserFolder"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"MM")]
        public string MiscPkgAbbr => ((string)(this["MiscPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Name")]
        public string NamePrefix => ((string)(this["NamePrefix"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"NonReturningClientLabels/Report")]
        public string NonReturningClientLabelsExpression => ((string)(this["NonReturningClientLabelsExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"NonReturningClientLog/Report")]
        public string NonReturningClientLogExpression => ((string)(this["NonReturningClientLogExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"nonreturningclientlabels")]
        public string NonReturningLabelsType => ((string)(this["NonReturningLabelsType"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"PP")]
        public string PartnershipPkgAbbr => ((string)(this["PartnershipPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"phone")]
        public string PhoneNumberSectionName => ((string)(this["PhoneNumberSectionName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"C Corporation")]
        public string PkgTxtCCorp => ((string)(this["PkgTxtCCorp"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Employee Benefit Plan")]
        public string PkgTxtEmplBenefit => ((string)(this["PkgTxtEmplBenefit"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Exempt Organization")]
        public string PkgTxtExemptOrg => ((string)(this["PkgTxtExemptOrg"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Fiduciary")]
        public string PkgTxtFiduciary => ((string)(this["PkgTxtFiduciary"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Partnership")]
        public string PkgTxtPartnership => ((string)(this["PkgTxtPartnership"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"S Corporation")]
        public string PkgTxtSCorp => ((string)(this["PkgTxtSCorp"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Printer")]
        public string PrinterDestination => ((string)(this["PrinterDestination"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"DymoSSN")]
        public string QueryDymoSSNText => ((string)(this["QueryDymoSSNText"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"QL")]
        public string QueryLabelPrefix => ((string)(this["QueryLabelPrefix"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"QueryLabels/Report")]
        public string QueryLabelsExpression => ((string)(this["QueryLabelsExpression"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"querylabels")]
        public string QueryLabelsReportType => ((string)(this["QueryLabelsReportType"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"CompanyName")]
        public string ReportCompanyNameParameter => ((string)(this["ReportCompanyNameParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Contact")]
        public string ReportContactParameter => ((string)(this["ReportContactParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"CurrentPkg")]
        public string ReportCurrentPkgParam => ((string)(this["ReportCurrentPkgParam"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"EFIN")]
        public string ReportEFINParameter => ((string)(this["ReportEFINParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@".rpt")]
        public string ReportFileExtension => ((string)(this["ReportFileExtension"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"MailWkstNum")]
        public string ReportMailParameter => ((string)(this["ReportMailParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"WkstNum")]
        public string ReportParameter => ((string)(this["ReportParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Phone")]
        public string ReportPhoneParameter => ((string)(this["ReportPhoneParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"RALWkstNum")]
        public string ReportRALParameter => ((string)(this["ReportRALParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"RejectWkstNum")]
        public string ReportRejectParameter => ((string)(this["ReportRejectParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"RjtFormFeed")]
        public string RjtFormFeedIniKey => ((string)(this["RjtFormFeedIniKey"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"RjtFormFeed")]
        public string RjtFormFeedParameter => ((string)(this["RjtFormFeedParameter"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"EndOfSeason")]
        public string RptXMLEOSTag => ((string)(this["RptXMLEOSTag"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"filename")]
        public string RptXMLFileNameAttribute => ((string)(this["RptXMLFileNameAttribute"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Package")]
        public string RptXMLPkgTag => ((string)(this["RptXMLPkgTag"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Report")]
        public string RptXMLReportTag => ((string)(this["RptXMLReportTag"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"title")]
        public string RptXMLTitleAttribute => ((string)(this["RptXMLTitleAttribute"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"SS")]
        public string SCorpPkgAbbr => ((string)(this["SCorpPkgAbbr"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"SELECT RMO_EFIN FROM TaxYear WHERE TIN = ?")]
        public string SelectEFINCommandText => ((string)(this["SelectEFINCommandText"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"SELECT First_Name, Spouse_First_Name FROM Filer WHERE TIN = ?")]
        public string SelectTPNameCommandText => ((string)(this["SelectTPNameCommandText"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Company")]
        public string SetupFileCompanyKeyName => ((string)(this["SetupFileCompanyKeyName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Contact")]
        public string SetupFileContactKeyName => ((string)(this["SetupFileContactKeyName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"EFIN")]
        public string SetupFileEFINKeyName => ((string)(this["SetupFileEFINKeyName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Phone")]
        public string SetupFilePhoneKeyName => ((string)(this["SetupFilePhoneKeyName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"ReportPrinter")]
        public string SetupFileReportPrinterName => ((string)(this["SetupFileReportPrinterName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Setup")]
        public string SetupFileSetupSection => ((string)(this["SetupFileSetupSection"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Transmission")]
        public string SetupFileTransmissionSection => ((string)(this["SetupFileTransmissionSection"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"SSN")]
        public string SocialSecurityNumberAbbreviation => ((string)(this["SocialSecurityNumberAbbreviation"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"template.rpt")]
        public string TemplateReportFileName => ((string)(this["TemplateReportFileName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Copies")]
        public string UserSetupCopiesName => ((string)(this["UserSetupCopiesName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"Labels")]
        public string UserSetupIniSection => ((string)(this["UserSetupIniSection"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"LABELMYTYPE")]
        public string UserSetupLabelTypeName => ((string)(this["UserSetupLabelTypeName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"PrintPhone")]
        public string UserSetupPrintPhone => ((string)(this["UserSetupPrintPhone"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"StartCol")]
        public string UserSetupStartingColName => ((string)(this["UserSetupStartingColName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"StartRow")]
        public string UserSetupStartingRowName => ((string)(this["UserSetupStartingRowName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"LORVILIN_WKST")]
        public string WorkstationEnvName => ((string)(this["WorkstationEnvName"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"LabelStore")]
        public string XMLLabelStorageFileName => ((string)(this["XMLLabelStorageFileName"]));
    }
}
