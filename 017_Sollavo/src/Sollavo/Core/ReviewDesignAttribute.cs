using System;

namespace Sollavo.Core {
  /// <summary>
  /// Indicates that a design discussed with the standards/architecture/
  /// r&amp;d group requires follow up.
  /// </summary>
  public class ReviewDesignAttribute : Attribute {
    /// <summary>
    /// With no AttributeUsage, it may be applied to any target, once per target.
    /// </summary>
    public ReviewDesignAttribute(string text) {
      Text = text;
    }

    public string Text { get; private set; }
  }
}
