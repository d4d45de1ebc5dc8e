namespace FenteDor.LorviLin.Interview.Properties {
    
    // The interview's application settings: the tax year, the ODBC data source names (the year
    // follows the DSN, a space between), the SQL of the zip code and EIN lookups (values passed as
    // ODBC parameters), the XPaths of the forms in the return's export file, and mileage texts.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/F1040S1")]
        public string Form1040S1 => ((string)(this["Form1040S1"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/F3903")]
        public string Form3903Path => ((string)(this["Form3903Path"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/IRAWksht")]
        public string FormIRAWkshtPath => ((string)(this["FormIRAWkshtPath"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/F1099G")]
        public string Form1099G => ((string)(this["Form1099G"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/F1099R")]
        public string Form1099RPath => ((string)(this["Form1099RPath"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/F4684")]
        public string Form4684Path => ((string)(this["Form4684Path"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/F8863")]
        public string Form8863Path => ((string)(this["Form8863Path"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/AZ140Page1")]
        public string FormAZ140Page1 => ((string)(this["FormAZ140Page1"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/AZ8453")]
        public string FormAZ18453J => ((string)(this["FormAZ18453J"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/CT1Page1")]
        public string FormCT1Page1 => ((string)(this["FormCT1Page1"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/CT1Page2")]
        public string FormCT1Page2 => ((string)(this["FormCT1Page2"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/CT1Page4")]
        public string FormCT1Page4 => ((string)(this["FormCT1Page4"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/GA500Page1")]
        public string FormGA500Page1 => ((string)(this["FormGA500Page1"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/GA500Page2")]
        public string FormGA500Page2 => ((string)(this["FormGA500Page2"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/GA500Page3")]
        public string FormGA500Page3 => ((string)(this["FormGA500Page3"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/GA500Page4")]
        public string FormGA500Page4 => ((string)(this["FormGA500Page4"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/Interview")]
        public string FormInterviewSheetPath => ((string)(this["FormInterviewSheetPath"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/LA540Page1")]
        public string FormLA540Page1 => ((string)(this["FormLA540Page1"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/LA540Page4")]
        public string FormLA540Page4 => ((string)(this["FormLA540Page4"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/LA540Page7")]
        public string FormLA540Page7 => ((string)(this["FormLA540Page7"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/LA540PageW")]
        public string FormLA540PageW => ((string)(this["FormLA540PageW"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/MI1040Page1")]
        public string FormMI1040Page1 => ((string)(this["FormMI1040Page1"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/MICR7Page1")]
        public string FormMICR7Page1 => ((string)(this["FormMICR7Page1"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/MainSheet")]
        public string FormMainSheetPath => ((string)(this["FormMainSheetPath"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/STMB1")]
        public string FormSTMB1Path => ((string)(this["FormSTMB1Path"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/STMB2")]
        public string FormSTMB2Path => ((string)(this["FormSTMB2Path"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/SchA")]
        public string FormSchAPath => ((string)(this["FormSchAPath"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/SchC")]
        public string FormSchCPath => ((string)(this["FormSchCPath"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/W2G")]
        public string FormW2GPath => ((string)(this["FormW2GPath"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Return/W2")]
        public string FormW2Path => ((string)(this["FormW2Path"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"2015")]
        public string FourDigitYear => ((string)(this["FourDigitYear"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"/Index")]
        public string IndexEntry => ((string)(this["IndexEntry"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"DSN=LorviLin")]
        public string LorviLinDSN => ((string)(this["LorviLinDSN"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"DSN=LorviLinTraining")]
        public string LorviLinTrainingDSN => ((string)(this["LorviLinTrainingDSN"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"2. Travel, including lodging, from your old home to your new home (car miles at {0} cents a mile):")]
        public string MileageRateAdjustmentText => ((string)(this["MileageRateAdjustmentText"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"21")]
        public string MileageRateInCents => ((string)(this["MileageRateInCents"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"SELECT name, ein, address, careof, city, state, zip FROM Employers WHERE ein = ?")]
        public string SelectEINDataCommandText => ((string)(this["SelectEINDataCommandText"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"5")]
        public string SingleDigitYear => ((string)(this["SingleDigitYear"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"SELECT zip, city, state FROM ZipCodes WHERE zip = ?")]
        public string ZipCodeGetSQL => ((string)(this["ZipCodeGetSQL"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"INSERT INTO ZipCodes (city, state, zip) VALUES (?, ?, ?)")]
        public string ZipCodeInsertSQL => ((string)(this["ZipCodeInsertSQL"]));
        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"UPDATE ZipCodes SET city = ?, state = ? WHERE zip = ?")]
        public string ZipCodeUpdateSQL => ((string)(this["ZipCodeUpdateSQL"]));
    }
}
