namespace Sollavo.Taxes.eSignature.Signix.Proxy {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:com:signix:schema:sdddc-1-1")]
    public class MemberInfoType {
        
        private string refIDField;
        
        private int workflowOrderField;
        
        private bool workflowOrderFieldSpecified;
        
        private string signixUserIdField;
        
        private string sSNField;
        
        private string dOBField;
        
        private string firstNameField;
        
        private string middleNameField;
        
        private string lastNameField;
        
        private string emailField;
        
        private string homePhoneField;
        
        private string streetField;
        
        private string apartmentField;
        
        private string cityField;
        
        private string stateField;
        
        private string zipcodeField;
        
        private string localeField;
        
        private MemberInfoTypeAllowedSigningModes allowedSigningModesField;
        
        private string serviceField;
        
        private YesNoType allowDelegationField;
        
        private bool allowDelegationFieldSpecified;
        
        private string mobileNumberField;
        
        private string sharedSecretHashField;
        
        private string sMSCountField;
        
        private string q1Field;
        
        private string a1Field;
        
        private string q2Field;
        
        private string a2Field;
        
        private string q3Field;
        
        private string a3Field;
        
        private string q4Field;
        
        private string a4Field;
        
        private string q5Field;
        
        private string a5Field;
        
        private string q6Field;
        
        private string a6Field;
        
        private string q7Field;
        
        private string a7Field;
        
        private string q8Field;
        
        private string a8Field;
        
        private string q9Field;
        
        private string a9Field;
        
        private string notaryStateField;
        
        private string notaryPublicREGField;
        
        private string notaryCommissionExpiresField;
        
        private string notaryInfoAddedField;

        private string inpersonAuthentication;

        public string RefID {
            get {
                return this.refIDField;
            }
            set {
                this.refIDField = value;
            }
        }
        
        public int WorkflowOrder {
            get {
                return this.workflowOrderField;
            }
            set {
                this.workflowOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WorkflowOrderSpecified {
            get {
                return this.workflowOrderFieldSpecified;
            }
            set {
                this.workflowOrderFieldSpecified = value;
            }
        }
        
        public string SignixUserId {
            get {
                return this.signixUserIdField;
            }
            set {
                this.signixUserIdField = value;
            }
        }
        
        public string SSN {
            get {
                return this.sSNField;
            }
            set {
                this.sSNField = value;
            }
        }
        
        public string DOB {
            get {
                return this.dOBField;
            }
            set {
                this.dOBField = value;
            }
        }
        
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        public string MiddleName {
            get {
                return this.middleNameField;
            }
            set {
                this.middleNameField = value;
            }
        }
        
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string HomePhone {
            get {
                return this.homePhoneField;
            }
            set {
                this.homePhoneField = value;
            }
        }
        
        public string Street {
            get {
                return this.streetField;
            }
            set {
                this.streetField = value;
            }
        }
        
        public string Apartment {
            get {
                return this.apartmentField;
            }
            set {
                this.apartmentField = value;
            }
        }
        
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string Zipcode {
            get {
                return this.zipcodeField;
            }
            set {
                this.zipcodeField = value;
            }
        }
        
        public string Locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }
        
        public MemberInfoTypeAllowedSigningModes AllowedSigningModes {
            get {
                return this.allowedSigningModesField;
            }
            set {
                this.allowedSigningModesField = value;
            }
        }
        
        public string Service {
            get {
                return this.serviceField;
            }
            set {
                this.serviceField = value;
            }
        }

        public string InpersonAuthentication
        {
            get
            {
                return this.inpersonAuthentication;
            }
            set
            {
                this.inpersonAuthentication = value;
            }
        }


        public YesNoType AllowDelegation {
            get {
                return this.allowDelegationField;
            }
            set {
                this.allowDelegationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowDelegationSpecified {
            get {
                return this.allowDelegationFieldSpecified;
            }
            set {
                this.allowDelegationFieldSpecified = value;
            }
        }
        
        public string MobileNumber {
            get {
                return this.mobileNumberField;
            }
            set {
                this.mobileNumberField = value;
            }
        }
        
        public string SharedSecretHash {
            get {
                return this.sharedSecretHashField;
            }
            set {
                this.sharedSecretHashField = value;
            }
        }
        
        public string SMSCount {
            get {
                return this.sMSCountField;
            }
            set {
                this.sMSCountField = value;
            }
        }
        
        public string Q1 {
            get {
                return this.q1Field;
            }
            set {
                this.q1Field = value;
            }
        }
        
        public string A1 {
            get {
                return this.a1Field;
            }
            set {
                this.a1Field = value;
            }
        }
        
        public string Q2 {
            get {
                return this.q2Field;
            }
            set {
                this.q2Field = value;
            }
        }
        
        public string A2 {
            get {
                return this.a2Field;
            }
            set {
                this.a2Field = value;
            }
        }
        
        public string Q3 {
            get {
                return this.q3Field;
            }
            set {
                this.q3Field = value;
            }
        }
        
        public string A3 {
            get {
                return this.a3Field;
            }
            set {
                this.a3Field = value;
            }
        }
        
        public string Q4 {
            get {
                return this.q4Field;
            }
            set {
                this.q4Field = value;
            }
        }
        
        public string A4 {
            get {
                return this.a4Field;
            }
            set {
                this.a4Field = value;
            }
        }
        
        public string Q5 {
            get {
                return this.q5Field;
            }
            set {
                this.q5Field = value;
            }
        }
        
        public string A5 {
            get {
                return this.a5Field;
            }
            set {
                this.a5Field = value;
            }
        }
        
        public string Q6 {
            get {
                return this.q6Field;
            }
            set {
                this.q6Field = value;
            }
        }
        
        public string A6 {
            get {
                return this.a6Field;
            }
            set {
                this.a6Field = value;
            }
        }
        
        public string Q7 {
            get {
                return this.q7Field;
            }
            set {
                this.q7Field = value;
            }
        }
        
        public string A7 {
            get {
                return this.a7Field;
            }
            set {
                this.a7Field = value;
            }
        }
        
        public string Q8 {
            get {
                return this.q8Field;
            }
            set {
                this.q8Field = value;
            }
        }
        
        public string A8 {
            get {
                return this.a8Field;
            }
            set {
                this.a8Field = value;
            }
        }
        
        public string Q9 {
            get {
                return this.q9Field;
            }
            set {
                this.q9Field = value;
            }
        }
        
        public string A9 {
            get {
                return this.a9Field;
            }
            set {
                this.a9Field = value;
            }
        }
        
        public string NotaryState {
            get {
                return this.notaryStateField;
            }
            set {
                this.notaryStateField = value;
            }
        }
        
        public string NotaryPublicREG {
            get {
                return this.notaryPublicREGField;
            }
            set {
                this.notaryPublicREGField = value;
            }
        }
        
        public string NotaryCommissionExpires {
            get {
                return this.notaryCommissionExpiresField;
            }
            set {
                this.notaryCommissionExpiresField = value;
            }
        }
        
        public string NotaryInfoAdded {
            get {
                return this.notaryInfoAddedField;
            }
            set {
                this.notaryInfoAddedField = value;
            }
        }
    }
}
