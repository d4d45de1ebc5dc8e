/*
 * An exception whose message is a format string, filled in with its arguments only when Message is
 * read.
 */
using System;
using System.Runtime.Serialization;

namespace Sollavo.Core
{
  public class LazyFormattedException : Exception
  {
    private readonly object[] _args;

    public LazyFormattedException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    public LazyFormattedException(string message, params object[] args)
      : base(message)
    {
      _args = args;
    }

    public LazyFormattedException(string message, Exception innerException, params object[] args)
      : base(message, innerException)
    {
      _args = args;
    }

    public override String Message
    {
      get
      {
        try
        {
          // A call with no args still passes an empty array, not null, so String.Format runs; a
          // placeholder like {0} without a matching argument then fails here.
          return _args == null ? base.Message : String.Format(base.Message, _args);
        }
        catch (FormatException e)
        {
          throw new FormatException("Error processing LazyFormattedException with message:" + base.Message, e);
        }
      }
    }
  }
}
