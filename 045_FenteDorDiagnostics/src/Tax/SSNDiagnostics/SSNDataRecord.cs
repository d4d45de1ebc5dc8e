/*
 * Holds one area record from the SSN data file: its area, a state byte and one group byte per
 * supported year. SSNDatabase indexes the bytes by year minus StartOfSupportedYearsRange. A null
 * array is rejected.
 */
using System;


namespace FenteDor.Diagnostics.Tax.SSNDiagnostics
{
  class SSNDataRecord
  {
    private ushort _area;
    private byte _state;
    private byte[] _ssnGroups;

    public SSNDataRecord(byte state, ushort area, byte[] ssnGroups)
    {
      if (ssnGroups == null)
        throw new ArgumentNullException("yearsRange is null");

      _state = state;
      _area = area;
      _ssnGroups =  ssnGroups;
    }

    public ushort Area
    {
      get { return _area;}
    }

    public byte State
    {
      get { return _state; }
    }

    public int Length
    {
      get { return _ssnGroups.Length; }
    }

    public byte this[int index]
    {
      get { return _ssnGroups[index]; }
    }
  }
}
