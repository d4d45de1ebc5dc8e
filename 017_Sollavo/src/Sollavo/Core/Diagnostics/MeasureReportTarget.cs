/*
 * Names a destination for timing reports and may wrap the action that writes there. Equality and
 * hashing use only the Name, compared without regard to case, so two targets with the same name
 * but different actions are equal.
 */
using System;
using System.Diagnostics;

namespace Sollavo.Core.Diagnostics
{
  public class MeasureReportTarget : IEquatable<MeasureReportTarget>
  {
    private readonly Action<string, Stopwatch> _reportAction;

    public bool Equals(MeasureReportTarget other)
    {
      if (ReferenceEquals(null, other))
        return false;
      if (ReferenceEquals(this, other))
        return true;
      return other.Name.Equals(Name, StringComparison.OrdinalIgnoreCase);
    }

    public MeasureReportTarget(string name)
      : this(name, null)
    {
      Name = name;
    }

    public MeasureReportTarget(string name, Action<string, Stopwatch> reportAction)
    {
      _reportAction = reportAction;
      Name = name;
    }

    public string Name { get; private set; }

    
    public virtual void Report(string context, Stopwatch stopwatch)
    {
      // A target built with only a name has no action, so Report does nothing.
      if (_reportAction == null)
        return;
      _reportAction(context, stopwatch);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      // This exact type check makes Equals(object) return false when obj is a subclass, even with
      // a matching name, though the typed Equals would still compare names.
      if (obj.GetType() != typeof (MeasureReportTarget))
        return false;
      return Equals((MeasureReportTarget) obj);
    }

    public override int GetHashCode()
    {
      return (Name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(Name) : 0);
    }

    public static bool operator ==(MeasureReportTarget left, MeasureReportTarget right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(MeasureReportTarget left, MeasureReportTarget right)
    {
      return !Equals(left, right);
    }
  }
}
