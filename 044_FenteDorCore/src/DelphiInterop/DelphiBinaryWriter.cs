/*
 * Writes the layouts that DelphiBinaryReader reads: strings as a length byte plus ASCII bytes,
 * fixed buffers padded with zeros, true as 255, and dates as fractional days since 30 December
 * 1899.
 */
using System;
using System.IO;
using System.Text;

namespace FenteDor.Core.DelphiInterop
{
  public class DelphiBinaryWriter : BinaryWriter
  {
    private readonly Encoder _encoder = Encoding.ASCII.GetEncoder();

    public DelphiBinaryWriter(Stream input)
      : base(input)
    {
      
    }

    public override void Write(string value)
    {

      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      byte length = (byte)value.Length;
      
      // write the length
      base.Write(length);

      // convert to bytes
      int charUsed;
      int bytesUsed;
      bool completed;

      byte[] bytes = new byte[length];
      _encoder.Convert(value.ToCharArray(), 0, length, bytes, 0, length, true, out charUsed, out bytesUsed, out completed);
      
      // write the string data
      if (length > 0)
      {
        Write(bytes);
      }


    }

    public void WriteStringBuffer(string value, int length)
    {
      if (value == null)
      {
        value = string.Empty;
      }

      // Text is cut to the smaller of length and 255, the largest count a one-byte prefix can
      // hold.
      if (value.Length > Math.Min(length, 255))
      {
        value = value.Substring(0, Math.Min(length, 255));
      }

      // This goes through the Write(string) override, so the prefix byte comes first.
      this.Write(value);

      if (value.Length < length)
      {
        // Pads the record to length + 1 bytes, so "abc" with length 10 writes the byte 3, the
        // three letters and seven zeros, 11 bytes in all.
        byte[] blanks = new byte[length - value.Length];
        Write(blanks);
      }

    }

    public void WriteShortString(string value)
    {
      WriteStringBuffer(value, 255);
    }

    public override void Write(bool value)
    {
      byte actual = (value) ? Convert.ToByte(255) : Convert.ToByte(0);
      base.Write(actual);
    }

    public void Write(DateTime value)
    {
      DateTime delphiStartDate = new DateTime(1899, 12, 30);
      TimeSpan days = value.Subtract(delphiStartDate);
      double totalDays = days.TotalDays;

      base.Write(totalDays);
    }


  }

}
