using System;

namespace FenteDor.Diagnostics.Core
{
	/// <summary>
	/// Implements <see cref="IDiagnosticResult"/> interface.
	/// </summary>
  public class DiagnosticResult : IDiagnosticResult
	{
		public DiagnosticResult()
		{			
		}

    #region IDiagnosticResult
		
    /// <summary>
    /// All fields start at their defaults (zero, null and ResultType.None) until the factory sets
    /// them.
    /// </summary>
    private int _id;
    private int _groupId;
    private IDiagnosticLink _link;
    private string _message;
    private ResultType _type;

		/// <summary>
		/// Gets or sets the <see cref="IDiagnosticLink"/> for the result.
		/// </summary>
    public IDiagnosticLink Link
    {
      get { return _link; }
      set { _link = value; }
    }
		/// <summary>
		/// Gets or sets the result message.
		/// </summary>
    /// <value>String with some error or informational message.</value>
    public string Message
    {
      get{ return _message; }
      set { _message = value; }
    }

		/// <summary>
		/// Gets or sets the id of the result.
		/// </summary>
    public int Id
    {
      get{ return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Results from the same DiagnosticResultsFactory group share this value; together with Id it
    /// identifies one result.
    /// </summary>
    public int GroupId
    {
      get {return _groupId; }
      set { _groupId = value; }
    }
    /// <summary>
    /// The interface exposes only getters, so COM clients can read these values but cannot set
    /// them.
    /// </summary>
    public ResultType Type
    {
      get { return _type; }
      set { _type = value; }
    }
    #endregion
  }
}
