/*
 * Holds an error code and its description as two strings.
 */
namespace ELDETEC.Integrations.ResearchAndLearning
{
	public class ErrorMessage
	{
		public string Error { get; set; }
		public string Error_description { get; set; }
	}
}
