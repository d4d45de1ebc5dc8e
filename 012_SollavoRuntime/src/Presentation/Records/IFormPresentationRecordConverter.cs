namespace Sollavo.Runtime.Presentation.Records
{
    /// <summary>
    /// Turns a form presentation into the record that is stored (and read back through
    /// RecordBasedFormPresentationFactory).
    /// </summary>
    public interface IFormPresentationRecordConverter
    {
        FormPresentationRecord Convert(IFormPresentation presentation);
    }
}
