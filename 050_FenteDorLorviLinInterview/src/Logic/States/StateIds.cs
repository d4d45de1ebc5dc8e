namespace FenteDor.LorviLin.Interview.Logic.States
{
    /// <summary>
    /// The Michigan package and form numbers of its J-file lines. No file gives them; like the
    /// other states' lines (AZ 1503, GA 5503, LA 9503) the package number ends in 503.
    /// </summary>
    public enum packageId { MI = 2203 }

    public enum formId { MI = 1 }
}
