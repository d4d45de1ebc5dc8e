namespace Sollavo.Runtime.Presentation
{
    /// <summary>
    /// Makes a new, empty form presentation.
    /// </summary>
    public interface IFormPresentationFactory
    {
        IFormPresentation Create(string name);
    }
}
