/*
 * Public factory giving code outside the assembly a way to build the internal FormPresentation.
 */
namespace Sollavo.Runtime.Presentation.Standard
{
	public class StandardFormPresentationFactory : IFormPresentationFactory
	{
		public IFormPresentation Create(string name)
		{
			return new FormPresentation(name);
		}
	}
}
