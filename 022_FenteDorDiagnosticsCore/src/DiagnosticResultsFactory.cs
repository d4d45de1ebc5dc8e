using System;
namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// Implementation of <see cref="IDiagnosticResult"/> creation.
	/// </summary>
  public class DiagnosticResultsFactory
  {
    #region private data
    /// <summary>
    /// Group numbering starts at 1 after the first NextGroup; results created before any NextGroup
    /// get group 0.
    /// </summary>
    private int _groupId;
    private int _resultId;
    #endregion

    /// <summary>
    /// Resets this current object state to default.
    /// </summary>
    public void Reset()
    {
      _groupId = 0;
      _resultId = 0;
    }

		
    /// <summary>
		/// Starts new diagnostic result group.
    /// </summary>
		/// <returns>New group Id.</returns>
    public int NextGroup()
    {
      // Starting a group also restarts result numbering, so Id is unique only within its group.
      // For example, two results then NextGroup give ids 0,1 in group 0 and id 0 in group 1.
      _groupId++;
      _resultId = 0;
      return _groupId;
    }

		/// <summary>
		/// Creates the result.
		/// </summary>
		/// <param name="type">The type result.</param>
		/// <param name="message">String message.</param>
		/// <returns>New <see cref="IDiagnosticResult"/> object instance.</returns>
    public DiagnosticResult CreateResult( ResultType type, string message )
		{
			DiagnosticResult dr = new DiagnosticResult();

			// Post-increment, so the first result in each group gets Id 0.
			dr.Id = _resultId++;
			dr.GroupId = _groupId;
			dr.Type = type;
			dr.Message = message;
			dr.Link = null;

			return dr;
		}
	}
}
