namespace Sollavo.Runtime.Formulas.Active.Evaluation
{
  /// <summary>
  ///		Evaluating a formula may be affected or not by outdated values.
  ///		Outdated values may appear in formulas:
  ///     (a) referring to a cyclic reference
  ///     (b) having the value of an execution, which for any reason,
  ///         shouldn't be changed by "reextecuting".
  /// </summary>
  public enum FormulaEvaluationResult
  {
    /// <summary>The value has changed</summary>
    ValueChanged,

    /// <summary>The value hasn't changed</summary>
    ValueUnchanged,

    /// <summary>The value is not comparable</summary>
    ValueUncompared,

    /// <summary>The value should be ignored (i.e. not applied nor compared)</summary>
    NoValueReturned,
  }
}
