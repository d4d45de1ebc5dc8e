namespace MELREMEX.PdfMerge
{
    /// <summary>
    /// Describes the available display type of the destination
    /// </summary>
   internal enum DestinationDisplayType
   {
       /// <summary>
       /// Display is not overriden, xcoord, ycoord and zoom are set to nulls
       /// </summary>
       XYZ,
       /// <summary>
       /// Display will be parsed as a keyword (Fit, FitH, FitV, FitR, FitB, FitBH, FitBV) and legacy numbers can be added if needed
       /// </summary>
       Fit,
       /// <summary>
       /// The keyword fit is parsed, and the first numeric parameter is xcoord
       /// </summary>
       FitH,
       /// <summary>
       /// The keyword fit is parsed, and the first numeric parameter is ycoord
       /// </summary>
       FitV,
       /// <summary>
       /// The keyword fit is parsed, and two numeric paremeters are xmin, ymin
       /// </summary>
       FitR,
       /// <summary>
       /// The keyword fit is parsed
       /// </summary>
       FitB,
       /// <summary>
       /// The keyword fit is parsed, and the first numeric parameter is ytop
       /// </summary>
       FitBH,
       /// <summary>
       /// The keyword fit is parsed, and the first numeric parameter is xleft
       /// </summary>
       FitBV
   }
}
