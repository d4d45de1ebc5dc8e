/*
 * Exception raised for malformed Delphi-format data, such as a string buffer whose length prefix
 * exceeds its declared size. The args overloads fill the message with string.Format using the
 * current culture.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDor.Core.DelphiInterop
{
  [Serializable]
  public class DelphiInteropException : Exception
  {
    
    public DelphiInteropException() { }

    public DelphiInteropException(string message)
      : base(message) { }
    
    public DelphiInteropException(string message, params object[] args)
      : base(string.Format(System.Globalization.CultureInfo.CurrentCulture, message, args)) { }
    
    /// <summary>
    /// A lone Exception argument binds here rather than to the params overload.
    /// </summary>
    public DelphiInteropException(string message, Exception inner)
      : base(message, inner) { }

    public DelphiInteropException(string message, Exception inner, params object[] args)
      : base(string.Format(System.Globalization.CultureInfo.CurrentCulture, message, args), inner) { }
    
    protected DelphiInteropException(SerializationInfo info, StreamingContext context)
      : base(info, context) { }

  }

}
