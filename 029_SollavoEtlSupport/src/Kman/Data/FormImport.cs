/*
 * Plain data holder naming a package, a form, and the template names to import from and to.
 */
namespace Sollavo.Etl.Support.Kman.Data
{
    public class FormImport
    {
        public string PackageName { get; set; }
        public string FormName { get; set; }
        public string ImportFromTemplateName { get; set; }
        public string ImportToTemplateName { get; set; }
    }
}
