namespace Sollavo.Taxes.BankProducts.Xr.XRProcessor {
    
    
    /// <summary>
    ///   A strongly-typed resource class for the strings in XRResources.resx.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class XRResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Sollavo.Taxes.BankProducts.Xr.XRProcessor.XRResources", typeof(XRResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Culture the XR date and time are written in.
        /// </summary>
        internal static string CultureUS {
            get {
                return ResourceManager.GetString("CultureUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Text sent for a logical field that is false.
        /// </summary>
        internal static string FalseFormattedBoolResult {
            get {
                return ResourceManager.GetString("FalseFormattedBoolResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Marker file in the working folder that switches the encryptor to the QA address.
        /// </summary>
        internal static string QAXRTestFile {
            get {
                return ResourceManager.GetString("QAXRTestFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Text sent for a logical field that is true.
        /// </summary>
        internal static string TrueFormattedBoolResult {
            get {
                return ResourceManager.GetString("TrueFormattedBoolResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Date and time format of the XR service.
        /// </summary>
        internal static string XrDateTimeFormat {
            get {
                return ResourceManager.GetString("XrDateTimeFormat", resourceCulture);
            }
        }
    }
}
